namespace cytanor.report.renderer.doc
{
	/// <summary>Marks the surfaces of the page formats (pdf, ps, java).</summary>
	public interface IDocumentRenderer
	{
	}
}
