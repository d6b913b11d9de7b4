/*
 * Represents one row of a vertically merged cell below its first row. It copies column, width and
 * style from the MergedCell, and its row is the merged cell's row plus the offset. It writes
 * \clvmrg to join the cell above, never draws a top border, and draws the bottom border only on
 * the span's last row.
 */
namespace cytanor.report.renderer.rtf.crosstab
{
	public class ContinuationCell : CellBase
	{
		private MergedCell mergedCell;

		public ContinuationCell(MergedCell cell, int offset) : base(cell.getRow() + offset, cell.getColumn(), cell.GetCellWidth(), cell.GetCellStyle())
		{
			this.mergedCell = cell;
		}

		public virtual void WriteContinuation(cytanor.shared.utils.MemoryStream ms, RtfDocumentWriter document, int rotation)
		{
			ms.writeASCII("\\clvmrg");
			this.WriteBorders(document, ms);
			this.WriteCellWidth(ms);
		}

		internal virtual void WriteCellTerminator(cytanor.shared.utils.MemoryStream ms)
		{
			RtfCrosstabWriter.WriteCellTerminator(ms);
		}

		/// <summary>
		/// Orders by row first, then by column within the same row.
		/// </summary>
		internal virtual bool IsBefore(int row, int column)
		{
			if (this.getRow() == row)
			{
				return this.getColumn() < column;
			}
			return this.getRow() < row;
		}

		public override bool HasTopEdge()
		{
			return false;
		}

		public override bool HasBottomEdge()
		{
			// The last spanned row is row + span − 1. For a merge at row 2 with span 3, only the
			// continuation at row 4 draws a bottom border.
			return this.getRow() == this.mergedCell.getRow() + this.mergedCell.GetRowSpan() - 1;
		}
	}
}
