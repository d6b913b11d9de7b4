/*
 * Inserts a soft line break at the caret of an HTML editor as HTML markup. Where the markup goes
 * depends on whether the caret is at the end of its block and whether a link ends there. Only a
 * SolrivikHtmlDocument is edited. Any other document, and any mapped Java exception during the
 * edit, ends in the look and feel's error feedback.
 */
#pragma warning disable 109, 1591

namespace cytanor.html.actions
{
	[global::System.Serializable]
	public class SoftBreakAction : cytanor.html.actions.SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;
		private const string BREAK = "</BR>";
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 162, 110 })]
		public SoftBreakAction()
		: base("insert-softbreak")
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 132, 162, 105, 104, 108, 136, 104, 111, 101, 134, 111, 106, 106, 110, 127, 10, 101, 101, 144, 176, 101, 143, 143, 101, 159, 10, 98, 
99, 200, 108 })]
		public override void actionPerformed(global::java.awt.@event.ActionEvent ev)
		{
			global::javax.swing.JEditorPane htmlEditor = this.getHtmlEditor(ev);
			global::javax.swing.text.Document document = ((global::javax.swing.text.JTextComponent)htmlEditor).getDocument();
			if (document is cytanor.html.SolrivikHtmlDocument)
			{
				int caretPosition = ((global::javax.swing.text.JTextComponent)htmlEditor).getCaretPosition();
				try
				{
					cytanor.html.SolrivikHtmlDocument solrivikHtmlDocument = (cytanor.html.SolrivikHtmlDocument)document;
					// No leaf at the caret ends the action silently, without the error feedback
					// given below.
					global::javax.swing.text.Element leafAt = cytanor.html.utils.ElementUtils.getLeafAt(document.getDefaultRootElement(), caretPosition);
					if (leafAt == null)
					{
						return;
					}
					global::javax.swing.text.Element element = cytanor.html.utils.ElementUtils.findParentByTag(leafAt, cytanor.html.css.HTML.Tag.A);
					global::javax.swing.text.Element element2 = cytanor.html.utils.ElementUtils.findNextHigherBlock(leafAt);
					int endOffset = element2.getEndOffset();
					// num is 1 when the caret sits one before the block's end offset. For example,
					// a block ending at 21 with the caret at 20.
					int num = ((caretPosition != endOffset - 1) ? 0 : 1);
					// num2 is 1 when an enclosing link ends right after the caret. At block end
					// that means the link ends at caret + 1; otherwise the link ends at the caret
					// itself.
					int num2 = ((element != null && ((num != 0 && element.getEndOffset() == caretPosition + 1) || (num == 0 && element.getEndOffset() == caretPosition))) ? 1 : 0);
					if (num2 != 0)
					{
						if (num != 0)
						{
							// At block end with the link ending there, two breaks are appended at
							// the block's end instead of being pasted at the caret.
							solrivikHtmlDocument.insertBeforeEnd(element2, "</BR></BR>");
						}
						else
						{
							// Mid-block, the single break is inserted right after the link element
							// rather than at the caret.
							solrivikHtmlDocument.insertAfterEnd(element, "</BR>");
						}
					}
					else
					{
						if (num != 0)
						{
							// At block end a second break is pasted at the same position, so two
							// breaks are inserted in total.
							solrivikHtmlDocument.pasteHTML("</BR>", caretPosition, caretPosition, null);
						}
						solrivikHtmlDocument.pasteHTML("</BR>", caretPosition, caretPosition, null);
					}
					// After a block-end insertion the caret is stepped back by one position from
					// where the paste left it.
					if (num != 0)
					{
						((global::javax.swing.text.JTextComponent)htmlEditor).setCaretPosition(((global::javax.swing.text.JTextComponent)htmlEditor).getCaretPosition() - 1);
					}
					return;
				}
				catch (global::System.Exception ex)
				{
					// A .NET exception that does not map to a Java exception is rethrown. A mapped
					// one is logged, and control falls through to the error feedback.
					global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					global::java.lang.Exception ex3 = ex2;
					global::cytanor.html.utils.Logger.error(ex3);
				}
			}
			// Reached after a failure or when the document is not a SolrivikHtmlDocument; the look
			// and feel signals the error to the user.
			global::javax.swing.UIManager.getLookAndFeel().provideErrorFeedback(htmlEditor);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected SoftBreakAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}
	}
}
