/*
 * Writes a widget annotation directly inside its parent. After the base annotation entries it adds
 * /Subtype/Widget and an /MK entry holding one-component gray border and background colours. The
 * constructor fixes those colours and the flags. The font is only stored and handed back through
 * GetFontLayout.
 */
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive
{
	public class WidgetAppearance : Annotation
	{
		private FontLayout font;

		private float backgroundGray;

		private float borderGray;

		private bool hasColors;

		public WidgetAppearance(PdfContext context, double x, double y, double width, double height, BoxStyle style, FontLayout font, int flags)
			: base(context, PdfObject.ObjectKind.Direct, x, y, width, height)
		{
			// Default colours: white background, black border.
			backgroundGray = 1f;
			borderGray = 0f;
			hasColors = true;
			this.font = font;
			// Sets this annotation's flags value to 132.
			SetFlags(132);
		}

		public virtual FontLayout GetFontLayout()
		{
			return font;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			// Base entries are written first, so the widget keys follow them in the same
			// dictionary.
			base.WriteBody(ms);
			if (hasColors)
			{
				// /MK gives border (BC) and background (BG) as one-component gray arrays.
				ms.writeASCII("/Subtype/Widget/MK<</BC[");
				ms.writeDoubleAsString(borderGray, 1, true);
				ms.writeASCII("]/BG[");
				ms.writeDoubleAsString(backgroundGray, 1, true);
				ms.writeASCII("]>>\n");
			}
			else
			{
				// Without colours, /Subtype/Widget is still written with an empty /MK dictionary.
				ms.writeASCII("/Subtype/Widget/MK<<>>");
				ms.writeASCII("\n");
			}
		}
	}
}
