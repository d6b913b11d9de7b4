/*
 * Inserts a horizontal rule at the caret of an HTML editor. A read-only editor gets error feedback
 * and no change. Otherwise any selected text is deleted first, and insertHRule runs at the former
 * selection start; other document types get only the deletion.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class HRuleAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Reassigned from the event on every call.
		/// </summary>
		private JEditorPane editor;

		[LineNumberTable(new byte[] { 159, 133, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HRuleAction()
			: base("InsertHR")
		{
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 105, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(string key)
		{
			if ((object)key == "ShortDescription")
			{
				return SolrivikHtmlAction.getTranslation("hr");
			}
			return base.getValue(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 110, 108, 110, 115, 162, 109, 111,
			101, 145, 109, 105, 111, 162
		})]
		public override void actionPerformed(ActionEvent e)
		{
			editor = getHtmlEditor(e);
			if (editor != null)
			{
				if (!((JTextComponent)editor).isEditable())
				{
					UIManager.getLookAndFeel().provideErrorFeedback(editor);
					return;
				}
				int selectionStart = ((JTextComponent)editor).getSelectionStart();
				int selectionEnd = ((JTextComponent)editor).getSelectionEnd();
				int num = selectionEnd - selectionStart;
				if (num > 0)
				{
					// Removing the selection leaves selectionStart as the insertion offset.
					editor.replaceSelection("");
				}
				Document document = ((JTextComponent)editor).getDocument();
				if (document is SolrivikHtmlDocument)
				{
					((SolrivikHtmlDocument)document).insertHRule(selectionStart);
				}
			}
		}

		[HideFromJava]
		protected HRuleAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
