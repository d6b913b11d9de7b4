/*
 * Moves the caret, or extends the selection, to the start or end of the visual row that holds it.
 * getRowBeginEnd steps one offset at a time away from the caret. It skips offsets that
 * ElementUtils rejects as edit positions and stops once the view rectangle at the new offset no
 * longer overlaps the original row vertically. actionPerformed applies the result with
 * setCaretPosition or moveCaretPosition. The static modelToView asks the first child of the root
 * view as an HtmlRootView and falls back to the component's own mapping.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.utils;
using cytanor.html.views;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class BeginEndLineAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// True extends the selection from the mark; false moves the caret alone.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool select;

		/// <summary>
		/// True walks backward to the row start; false walks forward to the row end.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool begin;

		[LineNumberTable(new byte[] { 159, 131, 97, 69, 106, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BeginEndLineAction(string name, bool begin, bool select)
			: base(name)
		{
			int num = (begin ? 1 : 0);
			int num2 = (select ? 1 : 0);
			this.begin = num != 0;
			this.select = num2 != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 65, 67, 105, 100, 131, 104, 104, 105,
			108, 132, 132, 100, 102, 137, 102, 135, 114, 116,
			159, 17
		})]
		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		public static int getRowBeginEnd(JTextComponent textComp, int offs, bool begin)
		{
			int num = (begin ? 1 : 0);
			Rectangle rectangle = textComp.modelToView(offs);
			if (rectangle == null)
			{
				// An offset with no view rectangle has no row, so -1 is returned.
				return -1;
			}
			Document document = textComp.getDocument();
			int length = document.getLength();
			// Top and bottom of the caret's row; later offsets count as on the row while their
			// rectangle overlaps this band.
			int num2 = rectangle.y;
			int num3 = num2 + rectangle.height;
			int num4 = 0;
			while (true)
			{
				// Reset on every pass, so it holds only the steps of the last pass. It is positive
				// when walking back and negative when walking forward.
				num4 = 0;
				do
				{
					if (num != 0)
					{
						offs += -1;
						num4++;
						continue;
					}
					offs++;
					num4--;
				}
				while (!ElementUtils.isValidEditPosition(offs, document) && offs >= 0 && offs <= length);
				rectangle = ((offs > length || offs < 0) ? null : textComp.modelToView(offs));
				// Keep walking while the new offset is still on the row, or while it is in range
				// but has no rectangle; stop on leaving the row or the document.
				if ((rectangle != null && num3 > rectangle.y && num2 < rectangle.y + rectangle.height) || (rectangle == null && offs <= length && offs >= 0))
				{
					continue;
				}
				break;
			}
			// Undoes the last pass to land on the last offset still on the row. With the caret at
			// 10 and a row starting at 5, the walk reaches 4 on the previous row with one step,
			// giving 4+1=5. At the document start it reaches -1 and returns 0.
			return offs + num4;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 105, 135, 104, 111, 105, 138, 218,
			3, 98, 172
		})]
		public override void actionPerformed(ActionEvent ev)
		{
			javax.swing.JEditorPane htmlEditor = getHtmlEditor(ev);
			if (htmlEditor != null)
			{
				try
				{
					int num = ((JTextComponent)htmlEditor).getCaretPosition();
					num = getRowBeginEnd(htmlEditor, num, begin);
					if (select)
					{
						((JTextComponent)htmlEditor).moveCaretPosition(num);
					}
					else
					{
						((JTextComponent)htmlEditor).setCaretPosition(num);
					}
					return;
				}
				catch (BadLocationException)
				{
				}
				// Reached only when BadLocationException was caught, because success returns
				// first.
				UIManager.getLookAndFeel().provideErrorFeedback(htmlEditor);
			}
		}

		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 66, 121, 136, 100, 213, 255, 3, 73,
			127, 17, 131
		})]
		public static Rectangle modelToView(JTextComponent textComp, int offs)
		{
			try
			{
				HtmlRootView htmlRootView = (HtmlRootView)textComp.getUI().getRootView(textComp).getView(0);
				Insets margin = textComp.getMargin();
				// The allocation starts at the margin and is int.MaxValue wide and tall, so the
				// view is not clipped by the component size.
				Rectangle rectangle = ((margin != null) ? new Rectangle(margin.left, margin.top, int.MaxValue, int.MaxValue) : new Rectangle(0, 0, int.MaxValue, int.MaxValue));
				return (Rectangle)htmlRootView.nativeModelToView(offs, rectangle, Position.Bias.Forward);
			}
			catch (System.Exception exception)
			{
				// A caught exception that maps to a Java exception, such as a failed cast of view
				// 0, falls back to the component's modelToView; anything else is rethrown.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				return textComp.modelToView(offs);
			}
		}

		[HideFromJava]
		protected BeginEndLineAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
