/*
 * Paints a round toggle of 240 by 240 units: a filled and outlined circle, plus an inner dot when
 * SetSelected last received true.
 */
using java.awt;
using java.lang;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf;

namespace cytanor.report.renderer.pdf.interactive.painters;

public class CheckPainter : Object, IInteractivePainter
{
	private bool selected;

	public CheckPainter()
	{
	}

	public virtual void SetSelected(bool selected)
	{
		this.selected = selected;
	}

	public virtual void Paint(PdfPageRenderer renderer, Rectangle bounds, BoxStyle style, PdfFormField field, FontLayout layout)
	{
		renderer.GetCurrentStream().FillEllipse(0, 0, 240, 240, 12566463);
		renderer.GetCurrentStream().StrokeEllipse(0, 0, 240, 240, 0, 1.0);
		if (selected)
		{
			// The 100-unit dot starts at 70, so its center at 120 matches the center of the outer
			// circle.
			int x = 70;
			int y = 70;
			renderer.GetCurrentStream().FillEllipse(x, y, 100, 100, 0);
		}
	}
}
