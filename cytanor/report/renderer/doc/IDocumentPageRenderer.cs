namespace cytanor.report.renderer.doc
{
	/// <summary>A surface that is told where pages start and end and how wide the columns are.</summary>
	public interface IDocumentPageRenderer
	{
		void ApplyColumnWidths(int[] widths, bool flag);
		void BeginPage();
		void EndPage();
	}
}
