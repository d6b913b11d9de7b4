/*
 * Decides which part of the cross-table fits on one page, then hands out that page's cells with
 * their outer lines replaced. The constructor reads the grid size, the border line formats and
 * widths, and the band options from the CrossTabLayout2 structure, then runs Calculate. Calculate
 * fills in the size arrays, totals, next-page anchor and flags, and the getters only return those
 * results. GetCell and the Decorate methods depend on the header and page counts that Calculate
 * sets. Decoration replaces lines on a clone instead of on the cell it was given.
 */
#pragma warning disable 626, 1591
namespace cytanor.report.renderer.crosstab
{
	/// <summary>
	/// Works out the rows and columns of the cross-table that fit on one page, starting at
	/// startColumn and startRow. It also records their sizes, where the next page starts, and
	/// whether anything was cut off. All of this is computed once, in the constructor.
	/// </summary>
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class CrossTabGridLayout : global::java.lang.Object
	{
		/// <summary>
		/// Source of the axes, the cell grid, the surface, the options and the document style.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private CrossTabLayout2 layout;
		/// <summary>
		/// Grid position where this page starts; 0 on the first page in each direction, which also
		/// brings the headers onto the page when bands are off.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int startRow;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int startColumn;
		/// <summary>
		/// When true, the column axis header columns are placed on every page across, not only when
		/// startColumn is 0.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private bool showRowBands;
		/// <summary>
		/// When true, the row axis header rows are placed on every page down, not only when
		/// startRow is 0.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private bool showColumnBands;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int columnPage;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int rowPage;
		/// <summary>
		/// Page space before Calculate takes the header sizes off it.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int availableWidth;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int availableHeight;
		/// <summary>
		/// Number of leading page columns taken by the column axis header, or 0 when the header is
		/// not on this page; set only in Calculate.
		/// </summary>
		private int headerColumnCount;
		/// <summary>
		/// Number of leading page rows taken by the row axis header, or 0 when that header is not
		/// on this page.
		/// </summary>
		private int headerRowCount;
		/// <summary>
		/// Total column count of the cell grid, compared with the fitting count to tell whether
		/// everything fit across.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridColumnCount;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridRowCount;
		/// <summary>
		/// Header widths followed by the widths of the fitting grid columns; stays null when no
		/// grid column fits.
		/// </summary>
		private int[] columnWidths;
		private int width;
		private int[] rowHeights;
		private int height;
		/// <summary>
		/// Length of columnWidths with the header columns included, so the last page column is
		/// columnCount - 1.
		/// </summary>
		private int columnCount;
		private int rowCount;
		/// <summary>
		/// Start of the next page, or -1 when nothing is left over; set in Calculate.
		/// </summary>
		private int anchorRow;
		private int anchorColumn;
		/// <summary>
		/// The line formats below are read once from the axis and grid border descriptors and used
		/// by the Decorate methods.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat columnAxisRight;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat columnAxisBottom;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat rowAxisLeft;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat rowAxisTop;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat gridLeft;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat gridTop;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat gridRight;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTabGridLineFormat gridBottom;
		/// <summary>
		/// The line widths below are passed to the offset searches in Calculate.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridLeftWidth;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridTopWidth;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridRightWidth;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int gridBottomWidth;
		/// <summary>
		/// Set when no grid column fits in the width left after the header.
		/// </summary>
		private bool hasEmptyColumns;
		private bool hasEmptyRows;
		private bool hasTruncatedRows;
		/// <summary>
		/// Replaces lines on grid cells at the edges of the page's grid area. The first grid row
		/// gets gridRight as its top line, the last page row gets gridBottom, the first grid column
		/// gets gridLeft and the last page column gets gridTop as its right line. At most one clone
		/// is made and reused for all four edges, and a cell on no edge comes back unchanged. With
		/// headerRowCount 2 and rowCount 6, rows 2 and 5 change but rows 3 and 4 do not.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 58, 98, 131, 106, 104, 173, 108, 
			100, 136, 173, 106, 100, 136, 173, 108, 100, 136, 141, 100, 
			131 })]
		internal virtual global::cytanor.report.renderer.crosstab.CrossTabCell DecorateCell(global::cytanor.report.renderer.crosstab.CrossTabCell cell, int column, int row)
		{
			global::cytanor.report.renderer.crosstab.CrossTabCell result = null;
			if (row == headerRowCount)
			{
				result = cell.CloneCell();
				result.ReplaceTopLine(gridRight);
			}
			if (row == rowCount - 1)
			{
				if (result == null)
				{
					result = cell.CloneCell();
				}
				result.ReplaceBottomLine(gridBottom);
			}
			if (column == headerColumnCount)
			{
				if (result == null)
				{
					result = cell.CloneCell();
				}
				result.ReplaceLeftLine(gridLeft);
			}
			if (column == columnCount - 1)
			{
				if (result == null)
				{
					result = cell.CloneCell();
				}
				result.ReplaceRightLine(gridTop);
			}
			if (result != null)
			{
				return result;
			}
			else
			{
				return cell;
			}
		}
		
		/// <summary>
		/// For a span in the header columns, the first grid row gets columnAxisRight as its top
		/// line, and a span ending on the last page row gets columnAxisBottom. Each change clones
		/// again, so a span touching both edges is cloned twice, the second clone made from the
		/// first. With rowCount 6, a span of 2 starting on row 4 ends on the last row, because 4 +
		/// 2 equals 6.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 69, 98, 131, 106, 109, 173, 113, 
			109, 141 })]
		internal virtual global::cytanor.report.renderer.crosstab.CrossTabSpannedCell DecorateHorizontalSpan(global::cytanor.report.renderer.crosstab.CrossTabSpannedCell span, int row)
		{
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell result = span;
			if (row == headerRowCount)
			{
				result = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)result.CloneCell();
				result.ReplaceTopLine(columnAxisRight);
			}
			if (row + span.GetRowSpan() == rowCount)
			{
				result = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)result.CloneCell();
				result.ReplaceBottomLine(columnAxisBottom);
			}
			return result;
		}
		
		/// <summary>
		/// Mirrors DecorateHorizontalSpan for spans in the header rows, checking the first grid
		/// column and whether column plus column span reaches columnCount.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 64, 130, 131, 106, 109, 173, 113, 
			109, 141 })]
		internal virtual global::cytanor.report.renderer.crosstab.CrossTabSpannedCell DecorateVerticalSpan(global::cytanor.report.renderer.crosstab.CrossTabSpannedCell span, int column)
		{
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell result = span;
			if (column == headerColumnCount)
			{
				result = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)result.CloneCell();
				result.ReplaceLeftLine(rowAxisLeft);
			}
			if (column + span.GetColumnSpan() == columnCount)
			{
				result = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)result.CloneCell();
				result.ReplaceRightLine(rowAxisTop);
			}
			return result;
		}
		
		/// <summary>
		/// Runs once, from the constructor. It takes the header sizes off the available space and
		/// asks the axes how many grid columns and rows fit from the start position. It then builds
		/// the size arrays with the header sizes first, and finally sets the totals, the next-page
		/// anchor and the flags.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {
"cytanor.report.ReportException"})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 109, 130, 104, 136, 109, 173, 100, 
			145, 138, 105, 205, 100, 145, 138, 105, 173, 100, 100, 110, 
			127, 7, 174, 117, 104, 102, 114, 112, 131, 200, 124, 134, 
			114, 112, 131, 136, 163, 119, 183, 113, 122, 122, 110, 206, 
			139, 139, 104, 171, 105, 173, 107, 136 })]
		private void Calculate()
		{
			int remainingWidth = availableWidth;
			int remainingHeight = availableHeight;
			global::cytanor.report.renderer.crosstab.CrossTabCellLayout columnAxis = layout.GetColumnAxis();
			global::cytanor.report.renderer.crosstab.CrossTabCellLayout rowAxis = layout.GetRowAxis();
			int[] axisWidths = null;
			// The header is counted on the first page across, or on every page when bands are
			// shown. Otherwise headerColumnCount stays 0 and grid positions start at column 0.
			if (startColumn == 0 || showRowBands)
			{
				remainingWidth -= columnAxis.getWidth();
				axisWidths = columnAxis.GetColumnWidths();
				headerColumnCount = columnAxis.getColumnCount();
			}
			int[] axisHeights = null;
			if (startRow == 0 || showColumnBands)
			{
				remainingHeight -= rowAxis.getHeight();
				axisHeights = rowAxis.GetRowHeights();
				headerRowCount = rowAxis.getRowCount();
			}
			int fittingColumns = 0;
			int fittingRows = 0;
			global::cytanor.report.renderer.crosstab.CrossTabModelDescription surface = layout.GetSurface();
			// With no header in one of the directions on the first page, the whole table is
			// treated as a single surface cell.
			if ((headerColumnCount > 0 && headerRowCount > 0) || startColumn != 0 || startRow != 0)
			{
				global::cytanor.report.renderer.crosstab.CrossTabCellGrid grid = layout.GetCellMatrix();
				// The result is used as the number of grid columns that fit from startColumn,
				// given the width left and the grid's left and top line widths.
				fittingColumns = rowAxis.GetOffsetForward(startColumn, remainingWidth, gridLeftWidth, gridTopWidth);
				// When no grid column fits, columnWidths stays null, so width, height and the
				// counts below keep their default of 0.
				if (fittingColumns > 0)
				{
					int[] gridWidths = grid.GetRowHeights(startColumn, fittingColumns);
					// Header widths come first, so page columns below headerColumnCount are header
					// columns; axisWidths is null here when the header is not on this page.
					columnWidths = global::cytanor.report.renderer.crosstab.ArrayUtil.ConcatArrays(axisWidths, gridWidths);
				}
				else
				{
					hasEmptyColumns = true;
				}
				fittingRows = columnAxis.GetOffsetBackward(startRow, remainingHeight, gridRightWidth, gridBottomWidth);
				if (fittingRows > 0)
				{
					int[] gridHeights = grid.GetColumnWidths(startRow, fittingRows);
					rowHeights = global::cytanor.report.renderer.crosstab.ArrayUtil.ConcatArrays(axisHeights, gridHeights);
				}
				else
				{
					hasEmptyRows = true;
				}
			}
			else
			{
				// Both fitting counts stay 0 in this branch, and the anchor and truncation steps
				// below still compare them with the grid size.
				columnWidths = new int[] {
					surface.getWidth()
				};
				rowHeights = new int[] {
					surface.getHeight()
				};
			}
			// The totals are only set when both directions produced sizes. For example, widths
			// {30, 50, 50} give width 130 and columnCount 3.
			if (columnWidths != null && rowHeights != null)
			{
				width = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(columnWidths, 0, columnWidths.Length);
				height = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(rowHeights, 0, rowHeights.Length);
				columnCount = columnWidths.Length;
				rowCount = rowHeights.Length;
			}
			// The anchor marks where the next page begins. If some columns did not fit, the next
			// page continues to the right on the same start row. If all columns fit but some rows
			// did not, it continues down from column 0. If everything fit, the anchor stays at -1.
			if (fittingColumns >= gridColumnCount)
			{
				if (fittingRows < gridRowCount)
				{
					anchorColumn = 0;
					anchorRow = fittingRows;
				}
			}
			else
			{
				anchorColumn = fittingColumns;
				anchorRow = startRow;
			}
			// Any row that did not fit counts as truncated, including the case where no row fit at
			// all.
			if (fittingRows < gridRowCount)
			{
				hasTruncatedRows = true;
			}
		}
		
		/// <summary>
		/// Anchors are set to -1 first and are only overwritten by Calculate.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {
"cytanor.report.ReportException"})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 121, 98, 233, 27, 104, 232, 101, 
			104, 104, 104, 105, 105, 105, 105, 104, 109, 173, 104, 104, 
			109, 173, 105, 106, 110, 174, 105, 110, 110, 110, 110, 110, 
			110, 110, 142, 105, 110, 142, 105 })]
		internal CrossTabGridLayout(global::cytanor.report.renderer.crosstab.CrossTabLayout2 layout, int startColumn, int startRow, int columnPage, int rowPage, int availableWidth, int availableHeight)
		{
			anchorRow = -1;
			anchorColumn = -1;
			this.layout = layout;
			this.startColumn = startColumn;
			this.startRow = startRow;
			this.columnPage = columnPage;
			this.rowPage = rowPage;
			this.availableWidth = availableWidth;
			this.availableHeight = availableHeight;
			global::cytanor.report.renderer.crosstab.CrossTabCellGrid grid = layout.GetCellMatrix();
			gridColumnCount = grid.getColumnCount();
			gridRowCount = grid.getRowCount();
			global::cytanor.report.renderer.crosstab.CrossTabCellLayout columnAxis = layout.GetColumnAxis();
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders columnAxisBorders = columnAxis.GetDescriptor();
			columnAxisRight = columnAxisBorders.GetRight();
			columnAxisBottom = columnAxisBorders.GetBottom();
			global::cytanor.report.renderer.crosstab.CrossTabCellLayout rowAxis = layout.GetRowAxis();
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders rowAxisBorders = rowAxis.GetDescriptor();
			rowAxisLeft = rowAxisBorders.GetLeft();
			rowAxisTop = rowAxisBorders.GetTop();
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders gridBorders = grid.GetDescriptor();
			gridRight = gridBorders.GetRight();
			gridRightWidth = gridBorders.GetRightWidth();
			gridLeft = gridBorders.GetLeft();
			gridLeftWidth = gridBorders.GetLeftWidth();
			gridBottom = gridBorders.GetBottom();
			gridBottomWidth = gridBorders.GetBottomWidth();
			gridTop = gridBorders.GetTop();
			gridTopWidth = gridBorders.GetTopWidth();
			global::cytanor.report.renderer.crosstab.CrossTabStyle options = layout.GetOptions();
			showRowBands = options.GetShowRowBands();
			showColumnBands = options.GetShowColumnBands();
			// Must stay last, since Calculate reads the start position, the space, the grid
			// counts, the line widths and the band flags set above.
			Calculate();
		}
		
		/// <summary>
		/// Returns the cell to draw at a page position, or null when nothing starts there. The
		/// header corner, or the whole table when it is a single surface, gives the surface section
		/// only at 0,0. Header columns give spans from the column axis, header rows give spans from
		/// the row axis, and every other position gives the grid cell, each decorated for the page
		/// edges. With startRow 10 and headerRowCount 2, page row 3 maps to grid row 11.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 86, 130, 99, 115, 115, 159, 9, 107, 
			107, 108, 140, 170, 109, 153, 135, 110, 114, 110, 210, 101, 
			119, 102, 109, 159, 2, 139, 140, 110, 114, 110, 210, 101, 
			119, 102, 109, 159, 2, 139, 131, 118, 100, 171 })]
		internal virtual global::cytanor.report.renderer.crosstab.CrossTabCell GetCell(int column, int row)
		{
			global::cytanor.report.renderer.crosstab.CrossTabCell cell = null;
			int isHeaderColumn = column >= 0 && column < headerColumnCount ? 1 : 0;
			int isHeaderRow = row >= 0 && row < headerRowCount ? 1 : 0;
			int isEmptyTab = (headerColumnCount <= 0 || headerRowCount <= 0) && startColumn == 0 && startRow == 0 ? 1 : 0;
			int absoluteColumn = startColumn + column;
			int absoluteRow = startRow + row;
			int gridColumn = absoluteColumn - headerColumnCount;
			int gridRow = absoluteRow - headerRowCount;
			// Page positions are turned into grid positions by adding the start offset and
			// removing the header count.
			if ((isHeaderColumn != 0 && isHeaderRow != 0) || isEmptyTab != 0)
			{
				if (column == 0 && row == 0)
				{
					cell = layout.GetSurface().GetSectionAt(0, 0);
				}
			}
			else
			{
				if (isHeaderColumn != 0)
				{
					global::cytanor.report.renderer.crosstab.CrossTabCellLayout columnAxis = layout.GetColumnAxis();
					// Header column spans are looked up by page column and grid row.
					global::cytanor.report.renderer.crosstab.CrossTabSpannedCell span = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)columnAxis.GetSpanCell(column, gridRow);
					// When no span starts here, the first grid row of the page also picks up a
					// span that began on an earlier page, so its text is not lost.
					if (span == null && row == headerRowCount)
					{
						span = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)columnAxis.FindSpanCell(column, gridRow);
					}
					if (span != null)
					{
						// A span that runs past the page's last row is shortened. For example, a
						// span of 4 rows starting on row 5 of a 7-row page has an overflow of 2,
						// so only 2 rows stay visible.
						int overflow = row + (span.GetRowSpan() - 1) - (rowCount - 1);
						if (overflow > 0)
						{
							int visibleRows = span.GetRowSpan() - overflow;
							span = span.WithBounds(span.getColumn(), span.getRow(), span.GetColumnSpan(), visibleRows);
						}
						cell = DecorateHorizontalSpan(span, row);
					}
				}
				else if (isHeaderRow != 0)
				{
					global::cytanor.report.renderer.crosstab.CrossTabCellLayout rowAxis = layout.GetRowAxis();
					// Header row spans are looked up by grid column and page row; when none starts
					// here, the first grid column also looks one up with FindCell.
					global::cytanor.report.renderer.crosstab.CrossTabSpannedCell span = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)rowAxis.GetSpanCell(gridColumn, row);
					if (span == null && column == headerColumnCount)
					{
						span = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)rowAxis.FindCell(gridColumn, row);
					}
					if (span != null)
					{
						// A span that runs past the page's last column is shortened in the same
						// way as the row case above.
						int overflow = column + (span.GetColumnSpan() - 1) - (columnCount - 1);
						if (overflow > 0)
						{
							int visibleColumns = span.GetColumnSpan() - overflow;
							span = span.WithBounds(span.getColumn(), span.getRow(), visibleColumns, span.GetRowSpan());
						}
						cell = DecorateVerticalSpan(span, column);
					}
				}
				else
				{
					// A null grid cell is returned as null without decoration.
					cell = layout.GetCellMatrix().GetCell(gridColumn, gridRow);
					if (cell != null)
					{
						cell = DecorateCell(cell, column, row);
					}
				}
			}
			return cell;
		}
		
		/// <summary>
		/// Sum of rowHeights, or 0 when Calculate left either size array unset.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(394)]
		public virtual int getHeight()
		{
			return height;
		}
		
		/// <summary>
		/// Passes through the structure's document style.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(402)]
		public virtual global::cytanor.report.renderer.doc.BoxStyle GetDocumentElement()
		{
			return layout.GetDocumentStyle();
		}
		
		/// <summary>
		/// Returns the stored array itself, not a copy, or null when no grid column fit.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(458)]
		internal virtual int[] ColumnWidths()
		{
			return columnWidths;
		}
		
		/// <summary>
		/// Returns the stored array itself, not a copy, or null when no grid row fit.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(466)]
		internal virtual int[] RowHeights()
		{
			return rowHeights;
		}
		
		/// <summary>
		/// Calculate sets both anchors together, so this and AnchorColumnIndex are either both -1
		/// or both set.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(474)]
		internal virtual int AnchorRowIndex()
		{
			return anchorRow;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(482)]
		internal virtual int AnchorColumnIndex()
		{
			return anchorColumn;
		}
		
		/// <summary>
		/// True only after the grid branch of Calculate found no fitting column; HasEmptyRows does
		/// the same for rows.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(498)]
		internal virtual bool HasEmptyColumns()
		{
			return hasEmptyColumns;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(506)]
		internal virtual bool HasEmptyRows()
		{
			return hasEmptyRows;
		}
		
		/// <summary>
		/// True whenever fewer grid rows fit than the grid has, even when the anchor points to the
		/// right rather than down.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(514)]
		internal virtual bool HasTruncatedRows()
		{
			return hasTruncatedRows;
		}
	}
}
#pragma warning restore 626, 1591
