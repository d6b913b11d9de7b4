/*
 * Paints a field's background and a full four-sided border over its rectangle, skipping each part
 * whose colour is -1. The selection state is ignored.
 */
namespace cytanor.report.renderer.pdf.interactive.painters
{
	public class BorderPainter : global::java.lang.Object
		, IInteractivePainter
	{
		public BorderPainter()
		{
		}

		public virtual void Paint(global::cytanor.report.renderer.pdf.PdfPageRenderer k, global::java.awt.Rectangle r, global::cytanor.report.renderer.doc.BoxStyle c, PdfFormField g, global::cytanor.font.layout.FontLayout layoutFont)
		{
			if (c.getBackColor() != -1)
			{
				k.GetCurrentStream().FillRect(0, 0, r.width, r.height, c.getBackColor());
			}
			int lineColor = c.getForeColor() == -1 ? 0 : c.getForeColor();
			if (c.getForeColor() != -1)
			{
				// The border uses a new style with all four sides on, the original line width and
				// the fore colour.
				global::cytanor.report.renderer.doc.BoxStyle c2 = new global::cytanor.report.renderer.doc.BoxStyle(1, 1, 1, 1, c.getLineWidth(), lineColor, -1, 0, 0, 0, 0);
				k.GetCurrentStream().DrawBox(0, 0, r.width, r.height, c2, null, null, false);
			}
		}

		public virtual void SetSelected(bool b)
		{
		}
	}
}
