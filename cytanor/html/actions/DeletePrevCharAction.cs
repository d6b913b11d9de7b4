/*
 * Deletes the selection, or else the character before the caret, in the editor pane taken from the
 * action event, but only when that pane is editable. A surrogate pair that ends at the caret is
 * removed as one code point. Whenever nothing is removed, the look and feel gives error feedback.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class DeletePrevCharAction : SolrivikHtmlAction
	{
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeletePrevCharAction() : base("delete-previous")
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 105, 99, 146, 104, 104,
			105, 105, 103, 122, 104, 105, 132, 102,
			110, 107, 139, 127, 6, 196, 110, 99,
			104, 116, 105, 183, 35, 163, 100, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane htmlEditor = base.getHtmlEditor(e);
			// Stays true until something is removed, so a BadLocationException also ends in error
			// feedback.
			bool flag = true;
			if (htmlEditor != null && htmlEditor.isEditable())
			{
				try
				{
					Document document = htmlEditor.getDocument();
					Caret caret = htmlEditor.getCaret();
					int dot = caret.getDot();
					int mark = caret.getMark();
					// A selection is removed in full whichever end holds the caret, for example
					// dot 8 and mark 3 remove offsets 3 to 7.
					if (dot != mark)
					{
						document.remove(java.lang.Math.min(dot, mark), java.lang.Math.abs(dot - mark));
						flag = false;
					}
					else
					{
						// At offset zero there is nothing before the caret to delete.
						if (dot > 0)
						{
							int num = 1;
							// Two characters can only be read when at least two precede the caret,
							// so the caret at offset 1 deletes just one.
							if (dot > 1)
							{
								// Reads the two characters before the caret so that a surrogate
								// pair ending at the caret is removed whole.
								string text = document.getText(dot - 2, 2);
								int num2 = (int)text[0];
								int num3 = (int)text[1];
								if (num2 >= 55296 && num2 <= 56319 && num3 >= 56320 && num3 <= 57343)
								{
									num = 2;
								}
							}
							// With the caret at 5 and a pair at offsets 3 and 4, this removes
							// offsets 3 and 4.
							document.remove(dot - num, num);
							flag = false;
						}
						else if (mark == 0 && dot == 0 && document.getLength() == 1)
						{
							// With the caret at the start of a one-character document, that single
							// character after it is removed.
							document.remove(0, 1);
							flag = false;
						}
					}
				}
				catch (BadLocationException)
				{
				}
			}
			// Feedback still goes out when no editor was found, with a null component.
			if (flag)
			{
				UIManager.getLookAndFeel().provideErrorFeedback(htmlEditor);
			}
		}
		[HideFromJava]
		protected DeletePrevCharAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		private const long serialVersionUID = 1L;
	}
}
