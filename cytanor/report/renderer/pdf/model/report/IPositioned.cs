namespace cytanor.report.renderer.pdf.model.report
{
	/// <summary>A position (an offset of the page renderer).</summary>
	public interface IPositioned
	{
		int getX();
		int getY();
	}
}
