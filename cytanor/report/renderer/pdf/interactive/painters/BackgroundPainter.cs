/*
 * Paints a form field's background. It fills a rectangle and draws a box border over the whole
 * bounds, skipping each one when its color is -1, and then writes an empty marked-content text
 * block.
 */
using java.awt;
using java.lang;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf;
using cytanor.report.renderer.pdf.model;

namespace cytanor.report.renderer.pdf.interactive.painters;

public class BackgroundPainter : Object, IInteractivePainter
{
	public BackgroundPainter()
	{
	}

	public virtual void Paint(PdfPageRenderer renderer, Rectangle bounds, BoxStyle style, PdfFormField field, FontLayout layout)
	{
		if (style.getBackColor() != -1)
		{
			renderer.GetCurrentStream().FillRect(0, 0, bounds.width, bounds.height, style.getBackColor());
		}
		if (style.getForeColor() != -1)
		{
			renderer.GetCurrentStream().DrawBox(0, 0, bounds.width, bounds.height, style, null, null, false);
		}
		PdfContentWriter obj = renderer.GetCurrentStream().CurrentLayer();
		// These calls nest in matched pairs and must close in the reverse order of opening.
		obj.BeginMarkedContent();
		obj.SaveGraphicsState();
		obj.BeginText();
		obj.EndText();
		obj.RestoreGraphicsState();
		obj.EndMarkedContent();
	}

	public virtual void SetSelected(bool selected)
	{
	}
}
