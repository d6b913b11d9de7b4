/*
 * Paints a submit button: the background and border come from the style, then a label is centred
 * in the rectangle. The label is the field's second option, or "SUBMIT" when there is none or it
 * is blank. If the padded label does not fit, the font is shrunk once so that it fits.
 */
namespace cytanor.report.renderer.pdf.interactive.painters
{
	public class SubmitLabelPainter : global::java.lang.Object
		, IInteractivePainter
	{
		public SubmitLabelPainter()
		{
		}

		public virtual void Paint(global::cytanor.report.renderer.pdf.PdfPageRenderer k, global::java.awt.Rectangle r, global::cytanor.report.renderer.doc.BoxStyle c, PdfFormField g, global::cytanor.font.layout.FontLayout layoutFont)
		{
			string[] list = g.GetOptions();
			// The options array must be non-null; fewer than two options fall back to the default
			// label.
			string text = list.Length <= 1 ? null : list[1];
			if (text == null || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text)) == 0)
			{
				text = "SUBMIT";
			}
			int backColor = c.getBackColor();
			if (backColor != -1)
			{
				k.GetCurrentStream().FillRect(0, 0, r.width, r.height, backColor);
			}
			if (c.getForeColor() != -1)
			{
				k.GetCurrentStream().DrawBox(0, 0, r.width, r.height, c, null, null, false);
			}
			global::cytanor.font.layout.FontMetrics metrics = layoutFont.GetMetrics();
			// A padding of 40 is added to both the label width and the label height.
			int width = metrics.stringWidth(text) + 40;
			int height = metrics.getAscent() + metrics.getDescent() + 40;
			if (width > r.width || height > r.height)
			{
				// For example, a 2000-wide label in a 1000-wide rectangle gives scale 0.5 when the
				// height fits, so a 10-point font becomes 5 points with layout size 100.
				float scale = global::java.lang.Math.min(r.width / (float)width, r.height / (float)height);
				float size = scale * metrics.GetPointSize();
				global::java.awt.Font font = metrics.GetFont().deriveFont(size);
				global::cytanor.font.layout.FallbackLayout.EnsureStaticInit();
				global::cytanor.font.layout.FallbackLayout scaled = new global::cytanor.font.layout.FallbackLayout(font, metrics.getName(), global::IKVM.Runtime.ByteCodeHelper.f2i(size) * 20);
				metrics = scaled;
				width = scaled.stringWidth(text) + 40;
				height = scaled.getAscent() + scaled.getDescent() + 40;
				int color = layoutFont.getColor();
				int style = scaled.getStyle();
				layoutFont = new global::cytanor.font.layout.FontLayout(scaled, color, style);
			}
			// x is clamped to 0 when the label is still wider than the rectangle. y is the
			// baseline, one ascent below the top of the centred label box.
			int x = (r.width - width) / 2;
			int y = (r.height - height) / 2 + metrics.getAscent();
			if (x < 0)
			{
				x = 0;
			}
			global::cytanor.report.layout.TextRun run = new global::cytanor.report.layout.TextRun(text, layoutFont);
			try
			{
				k.DrawLayoutElement(run, x, y, 0);
			}
			catch (global::cytanor.report.ReportException e)
			{
				// Drawing failures are printed and swallowed, leaving the background and border in
				// place.
				global::cytanor.report.BaseUtils.printStackTrace(e);
			}
		}

		public virtual void SetSelected(bool b)
		{
		}
	}
}
