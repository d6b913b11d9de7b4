/*
 * Inserts an indent in an editable, enabled HTML editor, replacing any selection. The indent is
 * eight spaces in a Solrivik HTML document and a tab character otherwise, styled with the editor
 * kit's input attributes. If the editor is missing, read-only or disabled, or the edit throws
 * BadLocationException, keyboard focus moves to the next component instead.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class TabKeyAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 162, 110 })]
		public TabKeyAction()
			: base("tabKeyAction")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 105, 125, 104, 104, 104, 104, 105,
			168, 101, 139, 127, 15, 98, 195, 109, 101, 136
		})]
		public override void actionPerformed(ActionEvent e)
		{
			javax.swing.JEditorPane htmlEditor = getHtmlEditor(e);
			if (htmlEditor != null && ((JTextComponent)htmlEditor).isEditable() && ((Component)htmlEditor).isEnabled())
			{
				int selectionStart = ((JTextComponent)htmlEditor).getSelectionStart();
				int selectionEnd = ((JTextComponent)htmlEditor).getSelectionEnd();
				Document document = ((JTextComponent)htmlEditor).getDocument();
				string text = "\t";
				if (document is SolrivikHtmlDocument)
				{
					text = "        ";
				}
				try
				{
					if (selectionStart != selectionEnd)
					{
						// The selection is removed first so the insert at its start replaces it. A
						// selection 4–9 removes five characters, then the indent goes in at 4.
						document.remove(selectionStart, selectionEnd - selectionStart);
					}
					document.insertString(selectionStart, text, ((StyledEditorKit)htmlEditor.getEditorKit()).getInputAttributes());
					// Success returns here; only the fallthrough cases reach the focus transfer.
					return;
				}
				catch (BadLocationException)
				{
				}
			}
			// The current focus owner, not necessarily the editor, hands focus on.
			Component focusOwner = ((KeyboardFocusManager)FocusManager.getCurrentManager()).getFocusOwner();
			if (focusOwner != null)
			{
				focusOwner.transferFocus();
			}
		}

		[HideFromJava]
		protected TabKeyAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
