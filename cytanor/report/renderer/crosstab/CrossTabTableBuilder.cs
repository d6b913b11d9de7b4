using cytanor.report;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.crosstab
{
	/// <summary>
	/// Puts a crosstab's grid on the pages slice by slice: each call of ProcessTable lays out the
	/// part of the grid that fits the space given, starting where the last slice stopped. A slice
	/// whose columns did not all fit is continued to the right (on the same rows), then the next
	/// rows are continued from the first column, until the table ends. Subclasses write a slice
	/// out (LayoutCell).
	/// </summary>
	public abstract class CrossTabTableBuilder : java.lang.Object
	{
		private readonly CrossTabLayout2 layout;
		private int startColumn;
		private int startRow;
		private int columnPage;
		private int rowPage;
		private bool cellCompleted;
		private bool endOfTable;
		private bool widthError;
		private bool heightError;

		protected CrossTabTableBuilder(CrossTabLayout2 layout)
		{
			this.layout = layout;
		}

		/// <summary>Writes one slice of the grid at the position and returns its height.</summary>
		protected internal abstract int LayoutCell(CrossTabGridLayout grid, int x, int y);

		/// <summary>
		/// Lays out the next slice in the space given and returns its height; 0 when not even one
		/// column (HasWidthError) or one row (HasHeightError) fits.
		/// </summary>
		public virtual int ProcessTable(int x, int y, int availableWidth, int availableHeight)
		{
			CrossTabGridLayout grid = new CrossTabGridLayout(layout, startColumn, startRow, columnPage, rowPage, availableWidth, availableHeight);
			widthError = grid.HasEmptyColumns();
			heightError = grid.HasEmptyRows();
			if (widthError || heightError)
				return 0;
			int height = LayoutCell(grid, x, y);
			cellCompleted = grid.HasTruncatedRows();
			int anchorColumn = grid.AnchorColumnIndex();
			int anchorRow = grid.AnchorRowIndex();
			if (anchorColumn < 0 && anchorRow < 0)
			{
				endOfTable = true;
				startColumn = 0;
				startRow = 0;
			}
			else
			{
				if (anchorColumn > 0)
					columnPage++;
				else
				{
					columnPage = 0;
					rowPage++;
				}
				startColumn = anchorColumn;
				startRow = anchorRow;
			}
			return height;
		}

		/// <summary>Whether the next slice starts at the first column (no columns left over to the right).</summary>
		public virtual bool HasNoNextColumn() => startColumn == 0;

		/// <summary>
		/// Whether the next slice starts at the first row (no rows left over below); false once the
		/// table has ended, as no slice follows (the renderer stacks wrapped slices while this holds).
		/// </summary>
		public virtual bool HasNoNextRow() => startRow == 0 && !endOfTable;

		/// <summary>Whether the last slice was cut at the end of the space, so its rows did not all fit.</summary>
		public virtual bool IsCellCompleted() => cellCompleted;

		/// <summary>Whether the last slice ended the table.</summary>
		public virtual bool IsEndOfTable() => endOfTable;

		public virtual bool HasWidthError() => widthError;

		public virtual bool HasHeightError() => heightError;

		/// <summary>The border of a cell as drawn: each side's style, width and colour (none where the side is hidden), and the back colour.</summary>
		protected internal virtual Adornment BuildBorderFormat(CrossTabCell cell)
		{
			CrossTabGridLineFormat top = cell.IsTopVisible() ? cell.GetTopLine() : null;
			CrossTabGridLineFormat left = cell.IsLeftVisible() ? cell.GetLeftLine() : null;
			CrossTabGridLineFormat bottom = cell.IsBottomVisible() ? cell.GetBottomLine() : null;
			CrossTabGridLineFormat right = cell.IsRightVisible() ? cell.GetRightLine() : null;
			return new Adornment(
				top == null ? 0 : top.style, left == null ? 0 : left.style, bottom == null ? 0 : bottom.style, right == null ? 0 : right.style,
				top == null ? 0 : cell.GetTopLineSize(), left == null ? 0 : cell.GetLeftLineSize(), bottom == null ? 0 : cell.GetBottomLineSize(), right == null ? 0 : cell.GetRightLineSize(),
				top == null ? 0 : top.color, left == null ? 0 : left.color, bottom == null ? 0 : bottom.color, right == null ? 0 : right.color,
				cell.getBackColor());
		}
	}
}
