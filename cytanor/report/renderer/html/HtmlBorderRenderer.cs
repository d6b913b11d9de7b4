/*
 * HtmlBorderRenderer draws shadow strips beside a box as HTML, using style names from the
 * context's style sheet. RenderBorder picks the strip geometry from the mode, and WriteShadowBox
 * turns each strip into styled, empty markup.
 */
using System;

namespace cytanor.report.renderer.html
{
	public class HtmlBorderRenderer : global::java.lang.Object
	{
		private readonly HtmlRenderContext context;

		internal HtmlBorderRenderer(HtmlRenderContext context)
		{
			this.context = context;
		}

		internal virtual void RenderBorder(cytanor.report.renderer.doc.BoxStyle box, int left, int top, int boxWidth, int boxHeight, int mode, cytanor.shared.utils.MemoryStream ms)
		{
			int borderStyle = box.getForeColor();
			// Only modes 5, 6 and 7 write anything. Any other mode leaves the stream unchanged.
			switch (mode)
			{
			case 5:
			{
				int x = left + boxWidth;
				// Mode 5 draws one strip along the right edge. It starts 75 units below the top,
				// so its height is boxHeight-75.
				int y = top + 75;
				int width = 75;
				int height = boxHeight - 75;
				WriteShadowBox(ms, borderStyle, x, y, width, height);
				break;
			}
			case 6:
			{
				int x = left + boxWidth;
				int y = top;
				int width = 75;
				int height = boxHeight;
				WriteShadowBox(ms, borderStyle, x, y, width, height);
				break;
			}
			case 7:
			{
				int x = left + boxWidth;
				int y = top;
				int width = 75;
				int height = boxHeight;
				WriteShadowBox(ms, borderStyle, x, y, width, height);
				// Mode 7 adds a bottom strip, shifted 75 units right, under the full-height right
				// strip.
				int x2 = left + 75;
				int y2 = top + boxHeight;
				int width2 = boxWidth;
				int height2 = 75;
				WriteShadowBox(ms, borderStyle, x2, y2, width2, height2);
				break;
			}
			}
		}

		private void WriteShadowBox(cytanor.shared.utils.MemoryStream ms, int color, int x, int y, int width, int height)
		{
			byte firstStyle = 0;
			byte secondStyle = 0;
			int firstValue = 0;
			int secondValue = 0;
			int depth = 0;
			bool flag = false;
			CellBox cellBox = new CellBox(x, width, height, depth, firstStyle, secondStyle, firstValue, secondValue, flag ? true : false);
			// The vertical position becomes the key for the border style. The horizontal position
			// and the size go into the CellBox used for the image style.
			ItemKey itemKey = new ItemKey(y);
			string name = context.GetStyleSheet().GetBorderStyle(itemKey);
			string name2 = context.GetStyleSheet().GetImageStyle(cellBox);
			// The box's fore colour is ORed with this constant to form the shadow block's colour.
			int shadowColor = 2130706432 | color;
			cytanor.report.renderer.doc.BoxStyle shadowStyle = new cytanor.report.renderer.doc.BoxStyle(shadowColor);
			string name3 = context.GetStyleSheet().GetBlockStyle(shadowStyle);
			context.OpenDecoration(name, name2, name3, ms, null);
			// The decoration is closed at once, so the shadow holds no content.
			ms.writeASCII("</div></div>");
			HtmlDocumentWriter.WriteNewLine(ms);
		}
	}
}
