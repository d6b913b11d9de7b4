/*
 * Declares how a crosstab is written into a grid. The grid is laid out from column widths and row
 * heights; then elements and crosstab description sections are placed by column, row and span.
 * Prepare, finish and reset calls surround each cell.
 */
using cytanor.report;
using java.awt;

namespace cytanor.report.renderer.doc.controller
{
	/// <summary>Writes a crosstab's cells into a grid-laid-out surface.</summary>
	public interface ICrossTabCellController
	{
		void LayoutGrid(int x, int y, int[] columnWidths, int[] rowHeights, BoxStyle boxStyle, string firstLabel, string secondLabel);
		void PrepareCell();
		void FinishCell();
		void ResetCell();
		void WriteElement(Element element, int column, int row, int columnSpan, int rowSpan, Adornment adornment, Insets insets);
		void WriteCrossTab(CrossTabDescriptionSection section, int column, int row, int columnSpan, int rowSpan, int index, Adornment adornment);
		int CountSections(CrossTab crossTab);
	}
}
