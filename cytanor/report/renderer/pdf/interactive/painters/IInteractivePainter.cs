using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.pdf.interactive.painters
{
	/// <summary>Paints the appearance of a form field (selected or not) into its appearance stream.</summary>
	public interface IInteractivePainter
	{
		void Paint(PdfPageRenderer renderer, java.awt.Rectangle bounds, BoxStyle style, PdfFormField field, cytanor.font.layout.FontLayout layout);
		void SetSelected(bool selected);
	}
}
