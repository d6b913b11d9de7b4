/*
 * Toggles list formatting over the selected paragraphs of a SolrivikHtmlDocument, in the numbered
 * or bullet form fixed at construction, and gives a translated short description that matches that
 * form.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.utils;
using IKVM;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class ListAction : SolrivikHtmlAction
	{
		/// <summary>Turns the paragraphs into a numbered or a bullet list.</summary>
		public ListAction(bool numberedList) : base(numberedList ? SolrivikHtmlEditorKit.NUMBERED_LIST_ACTION : SolrivikHtmlEditorKit.BULLET_LIST_ACTION)
		{
			this.numberedList = numberedList;
		}

		[HideFromJava]
		protected ListAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 105, 105, 142, 174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(string key)
		{
			// Only the short description is replaced, and every other key goes to the base action.
			if (key != "ShortDescription")
			{
				return base.getValue(key);
			}
			if (this.numberedList)
			{
				return SolrivikHtmlAction.getTranslation("numbered_list");
			}
			return SolrivikHtmlAction.getTranslation("bulled_list");
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 105, 119, 104, 104, 136,
			255, 11, 69, 227, 60, 99, 105, 200
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane htmlEditor = base.getHtmlEditor(e);
			if (htmlEditor != null)
			{
				Document document = htmlEditor.getDocument();
				if (document is SolrivikHtmlDocument)
				{
					// With no selection, start equals end, so changeListStatus gets a length of
					// zero at the caret.
					int selectionStart = htmlEditor.getSelectionStart();
					int selectionEnd = htmlEditor.getSelectionEnd();
					try
					{
						((SolrivikHtmlDocument)document).changeListStatus(selectionStart, selectionEnd - selectionStart, this.numberedList);
					}
					catch (BadLocationException ex)
					{
						// A bad location is only logged, and only when logging at level 1 is on.
						// The action itself reports nothing to the user.
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
				}
			}
		}
		private const long serialVersionUID = 1L;
		/// <summary>
		/// Chooses the action name, the description and the list form used.
		/// </summary>
		private bool numberedList;
	}
}
