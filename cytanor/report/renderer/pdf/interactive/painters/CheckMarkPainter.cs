/*
 * Paints a box in the field's style, then a fixed 320 by 320 frame. When SetSelected(true) has
 * been called, it also draws the string "4" in a 12-point ZapfDingbats font, roughly centred in
 * that frame. The selection flag persists across Paint calls on the same painter.
 */
namespace cytanor.report.renderer.pdf.interactive.painters
{
	public class CheckMarkPainter : global::java.lang.Object
		, IInteractivePainter
	{
		private bool selected;

		public CheckMarkPainter()
		{
		}

		public virtual void Paint(global::cytanor.report.renderer.pdf.PdfPageRenderer k, global::java.awt.Rectangle r, global::cytanor.report.renderer.doc.BoxStyle c, PdfFormField g, global::cytanor.font.layout.FontLayout layoutFont)
		{
			k.GetCurrentStream().DrawBox(0, 0, r.width, r.height, c, null, null, false);
			global::cytanor.report.renderer.doc.BoxStyle frame = new global::cytanor.report.renderer.doc.BoxStyle(1, 1, 1, 1, 20, 0, 12566463, 0, 0, 0, 0);
			k.GetCurrentStream().DrawBox(0, 0, 320, 320, frame, null, null, false);
			if (!selected)
			{
				return;
			}
			string s = "4";
			int fontSize = 12;
			global::java.awt.Font font = new global::java.awt.Font("ZapfDingbats", 0, fontSize);
			global::cytanor.font.layout.FallbackLayout metrics = new global::cytanor.font.layout.FallbackLayout(font, "ZapfDingbats", fontSize * 20);
			// Baseline is the ascent plus half the space left in 320, minus 20; for example,
			// ascent 200 gives 200 + 60 - 20 = 240.
			int y = metrics.getAscent() + (320 - metrics.getAscent()) / 2 - 20;
			global::java.awt.font.FontRenderContext fontRenderContext = new global::java.awt.font.FontRenderContext(null, true, true);
			global::java.awt.geom.Rectangle2D stringBounds = font.getStringBounds(s, fontRenderContext);
			// The glyph width is scaled by 20, reduced by 80, then centred; for example, width 9
			// gives (320 - 180 - 80) / 2 = 30.
			int x = (320 - global::IKVM.Runtime.ByteCodeHelper.d2i(stringBounds.getWidth()) * 20 - 80) / 2;
			global::cytanor.font.layout.FontLayout markFont = new global::cytanor.font.layout.FontLayout(metrics, 0, 0);
			global::cytanor.report.layout.TextRun run = new global::cytanor.report.layout.TextRun(s, markFont);
			try
			{
				k.DrawLayoutElement(run, x, y, 0);
			}
			catch (global::cytanor.report.ReportException e)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e);
			}
		}

		public virtual void SetSelected(bool b)
		{
			selected = b;
		}
	}
}
