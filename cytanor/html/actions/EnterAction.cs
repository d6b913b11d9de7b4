/*
 * Handles Enter in an HTML editor. For a Solrivik HTML document it deletes any selection, splits
 * the paragraph at the selection start with performParagraphBreak, and restores the earlier typing
 * attributes unless the caret ended a link. It then sends every caret listener a caret event built
 * from the new selection. Other cases go to the optional default action given to the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.editor;
using cytanor.html.css;
using cytanor.html.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using Action = javax.swing.Action;

namespace cytanor.html.actions
{
	[Serializable]
	public class EnterAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Action defaultAction;

		/// <summary>
		/// Reassigned from the event on every call.
		/// </summary>
		private JEditorPane editor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 162, 110, 104 })]
		public EnterAction(Action defaultAction)
			: base("insert-break")
		{
			this.defaultAction = defaultAction;
		}

		[LineNumberTable(new byte[] { 159, 128, 162, 110, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnterAction()
			: base("insert-break")
		{
			defaultAction = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 110, 108, 110, 115, 162, 109, 111,
			101, 145, 109, 204, 114, 105, 106, 122, 111, 245,
			71, 109, 101, 202, 110, 101, 127, 5, 122, 42,
			201, 162, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent ev)
		{
			editor = getHtmlEditor(ev);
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
					// After deletion, selectionStart is still the place where the break goes.
					editor.replaceSelection("");
				}
				Document document = ((JTextComponent)editor).getDocument();
				if (document is SolrivikHtmlDocument)
				{
					SolrivikHtmlEditorKit solrivikHtmlEditorKit = (SolrivikHtmlEditorKit)editor.getEditorKit();
					MutableAttributeSet inputAttributes = solrivikHtmlEditorKit.getInputAttributes();
					// Copy of the typing attributes taken before the break so they can be merged
					// back afterward.
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet(inputAttributes);
					// The leaf holding the character before the caret, clamped to offset 0 at the
					// document start.
					Element leafAt = ElementUtils.getLeafAt(document.getRootElements()[0], ((selectionStart <= 0) ? 0 : (selectionStart - 1)));
					Element element = ElementUtils.findParentByTag(leafAt, cytanor.html.css.HTML.Tag.A);
					// Zero only when the caret sits exactly at the end offset of an enclosing
					// link; then the saved attributes are not merged back after the break.
					int num2 = ((element == null || selectionStart != element.getEndOffset()) ? 1 : 0);
					((SolrivikHtmlDocument)document).performParagraphBreak(selectionStart);
					if (num2 != 0)
					{
						inputAttributes.addAttributes(simpleAttributeSet);
					}
					// The listeners are called directly with a SimpleCaretEvent carrying the
					// selection as it stands after the break.
					CaretListener[] caretListeners = ((JTextComponent)editor).getCaretListeners();
					if (caretListeners != null)
					{
						BaseEditor.SimpleCaretEvent simpleCaretEvent = new BaseEditor.SimpleCaretEvent(editor, ((JTextComponent)editor).getSelectionStart(), ((JTextComponent)editor).getSelectionEnd());
						CaretListener[] array = caretListeners;
						foreach (CaretListener caretListener in array)
						{
							caretListener.caretUpdate(simpleCaretEvent);
						}
					}
					return;
				}
			}
			// A read-only editor returns early, so only a missing editor or a non-Solrivik
			// document gets here.
			if (defaultAction != null)
			{
				((ActionListener)defaultAction).actionPerformed(ev);
			}
		}

		[HideFromJava]
		protected EnterAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
