using java.awt;

namespace cytanor.report.renderer.doc
{
	/// <summary>A surface that lays out blocks in a grid (crosstabs, spreadsheet cells).</summary>
	public interface ITableRenderer
	{
		void DrawGrid(int x, int y, int[] widths, int[] heights, BoxStyle style, string text1, string text2);
		void EndBlock();
		void FlushBlock();
		void ResetBlock();
		void DrawBlock(int column, int row, int columnSpan, int rowSpan, Adornment adornment, BoxStyle style, Insets insets, int value1, int value2, string text1, string text2);
		void BeginBlock();
	}
}
