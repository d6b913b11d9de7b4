/*
 * Deletes the selection, or else the character after the caret, in an editable editor pane, and
 * treats a UTF-16 surrogate pair as one character. The look and feel's error feedback is given
 * instead when nothing is removed: the editor is missing or read-only, the caret is at the end, or
 * the document reports a bad location.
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
	public class DeleteNextCharAction : SolrivikHtmlAction
	{
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeleteNextCharAction() : base("delete-next")
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 105, 99, 146, 104, 104,
			105, 105, 103, 122, 104, 110, 132, 109,
			108, 107, 139, 159, 6, 196, 107, 183,
			35, 163, 100, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane htmlEditor = base.getHtmlEditor(e);
			// Stays true unless a removal succeeds, and it decides whether error feedback is given
			// at the end.
			bool flag = true;
			if (htmlEditor != null && htmlEditor.isEditable())
			{
				try
				{
					Document document = htmlEditor.getDocument();
					Caret caret = htmlEditor.getCaret();
					int dot = caret.getDot();
					int mark = caret.getMark();
					if (dot != mark)
					{
						// The selection may run either way: dot 5 and mark 2 remove 3 characters
						// from offset 2.
						document.remove(java.lang.Math.min(dot, mark), java.lang.Math.abs(dot - mark));
						flag = false;
					}
					else
					{
						if (dot < document.getLength())
						{
							int num = 1;
							// Two characters are read only when both exist. A high surrogate
							// followed by a low surrogate is removed as one unit, so the pair is
							// never split.
							if (dot < document.getLength() - 1)
							{
								string text = document.getText(dot, 2);
								int num2 = (int)text[0];
								int num3 = (int)text[1];
								if (num2 >= 55296 && num2 <= 56319 && num3 >= 56320 && num3 <= 57343)
								{
									num = 2;
								}
							}
							document.remove(dot, num);
							flag = false;
						}
					}
				}
				catch (BadLocationException)
				{
				}
			}
			if (flag)
			{
				UIManager.getLookAndFeel().provideErrorFeedback(htmlEditor);
			}
		}
		[HideFromJava]
		protected DeleteNextCharAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		private const long serialVersionUID = 1L;
	}
}
