namespace cytanor.report.renderer.doc
{
	/// <summary>A surface that writes a whole document of its own (spreadsheets).</summary>
	public interface IDocumentWriter
	{
		LayoutMode GetResult();
		bool IsOpen();
	}
}
