/*
 * Lays out a header as nested groups on a slot grid. ResetSizes measures the tree, allocates
 * logical columns and rows, and builds a grid scaled by the thickness along one axis. LayoutCells
 * then places each cell over its children and records it in every slot it covers. ComputeSizes
 * measures the cells children first, converting scaled positions back to logical ones. The lookup
 * methods read the grid, so ResetSizes must run before them.
 */
using IKVM.Runtime;

namespace cytanor.report.renderer.crosstab
{
	internal class NestedCrossTabLayout : global::cytanor.report.renderer.crosstab.CrossTabCellLayout
	{
		private global::java.util.List rootCells;

		/// <summary>
		/// The grid is indexed [row][column]. Each slot holds the cell that covers it, so one cell
		/// fills as many slots as its spans cover.
		/// </summary>
		private global::cytanor.report.renderer.crosstab.CrossTabSpannedCell[][] grid;

		/// <summary>A header laid out as nested groups. Headers on top run horizontally.</summary>
		internal NestedCrossTabLayout(global::java.util.List headers, bool top, global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders, global::cytanor.report.renderer.crosstab.CrossTabLayout2 layout)
			: base(top, borders, layout)
		{
			this.rootCells = headers;
		}

		internal override void ResetSizes()
		{
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			int ticks = borders.GetThickness();
			if (this.rootCells == null || this.rootCells.isEmpty() || ticks <= 0)
			{
				return;
			}
			// Take roots A (with children B and C) and D: they measure 3 leaves wide and 2 levels
			// deep. Laid out horizontally with visible borders and thickness 2, that gives 3
			// columns and 2 rows, but a grid of 2 rows by 6 columns.
			global::java.awt.Dimension dimension = global::cytanor.report.renderer.crosstab.NestedCrossTabLayout.MeasureRoot(this.rootCells);
			bool visible = borders.IsVisible();
			bool horizontal = this.IsHorizontal();
			int columns;
			int rows;
			int columnCount;
			int rowCount;
			if (horizontal)
			{
				columns = ByteCodeHelper.d2i(dimension.getWidth());
				rows = ByteCodeHelper.d2i(dimension.getHeight());
				columnCount = columns;
				rowCount = rows;
				if (visible)
				{
					columnCount *= ticks;
				}
			}
			else
			{
				// Vertically the axes swap: depth gives the columns and leaf count gives the rows.
				// The rows are scaled only when borders are not visible.
				columns = ByteCodeHelper.d2i(dimension.getHeight());
				rows = ByteCodeHelper.d2i(dimension.getWidth());
				columnCount = columns;
				rowCount = rows;
				if (!visible)
				{
					rowCount *= ticks;
				}
			}
			this.AllocateColumns(columns);
			this.AllocateRows(rows);
			this.grid = new global::cytanor.report.renderer.crosstab.CrossTabSpannedCell[rowCount][];
			for (int i = 0; i < rowCount; i++)
			{
				this.grid[i] = new global::cytanor.report.renderer.crosstab.CrossTabSpannedCell[columnCount];
			}
			this.LayoutCells(this.rootCells, columnCount, rowCount, 0, 0, horizontal);
		}

		internal override void ComputeSizes()
		{
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			int ticks = borders.GetThickness();
			if (this.rootCells == null || this.rootCells.isEmpty() || ticks <= 0)
			{
				return;
			}
			this.MeasureCells(this.rootCells);
		}

		/// <summary>
		/// Grows the dimension in place: height becomes the deepest level reached, counting from 1,
		/// and width gains 1 per leaf. A null or empty list returns the dimension unchanged.
		/// </summary>
		internal static global::java.awt.Dimension MeasureNestedSize(global::java.awt.Dimension dimension, global::java.util.List list, int level)
		{
			if (list == null || list.isEmpty())
			{
				return dimension;
			}
			level++;
			if (level > dimension.getHeight())
			{
				dimension.setSize(dimension.getWidth(), level);
			}
			for (int i = 0; i < list.size(); i++)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)list.get(i);
				global::java.util.List subCells = cell.GetSubCells();
				if (subCells == null || subCells.isEmpty())
				{
					dimension.setSize(dimension.getWidth() + 1, dimension.getHeight());
				}
				else
				{
					dimension = global::cytanor.report.renderer.crosstab.NestedCrossTabLayout.MeasureNestedSize(dimension, subCells, level);
				}
			}
			return dimension;
		}

		/// <summary>
		/// Places one sibling list starting at (column, row) and returns its width in unscaled
		/// leaves; the recursive calls read only that width. Each cell's sequence is its depth: the
		/// row when horizontal, the column otherwise.
		/// </summary>
		internal virtual global::java.awt.Dimension LayoutCells(global::java.util.List list, int tableNumColumns, int tableNumRows, int column, int row, bool alignTitlesToAxis)
		{
			bool transposed = this.IsTransposed();
			int dataLevel = this.GetDataLevel();
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			int ticks = borders.GetThickness();
			bool visible = borders.IsVisible();
			int leafCount = 0;
			int nestedWidth = 0;
			int size = list.size();
			int i = 0;
			while (i < size)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)list.get(i);
				((global::cytanor.report.renderer.crosstab.CrossTabCell)cell).SetLayout(this);
				cell.SetSequence(row);
				cell.SetIndentLeft(alignTitlesToAxis);
				if (transposed)
				{
					int backColor = cell.getBackColor();
					int blendedColor = global::cytanor.report.renderer.od.OdFormatter.BlendArgbColors(dataLevel, backColor);
					cell.setBackColor(blendedColor);
				}
				global::java.util.List subCells = cell.GetSubCells();
				int subWidth = 0;
				global::java.awt.Dimension dimension;
				int rowSpan;
				int columnSpan;
				if (alignTitlesToAxis)
				{
					cell.SetSequence(row);
					if (subCells != null && !subCells.isEmpty())
					{
						// Horizontally, a parent sits one row above its children, which start in
						// the same column. The parent spans one row and the children's total
						// width, scaled by the thickness when borders are visible, so width 2
						// becomes 4 slots.
						dimension = this.LayoutCells(subCells, tableNumColumns, tableNumRows, column, row + 1, alignTitlesToAxis);
						subWidth = ByteCodeHelper.d2i(dimension.getWidth());
						rowSpan = 1;
					}
					else
					{
						leafCount++;
						// A horizontal leaf stretches down to the last row, so a shallow leaf
						// fills the depth left below it; in the example, D spans both rows.
						rowSpan = tableNumRows - row;
					}
					columnSpan = global::java.lang.Math.max(subWidth, 1);
					if (visible)
					{
						columnSpan *= ticks;
					}
				}
				else
				{
					cell.SetSequence(column);
					if (subCells != null && !subCells.isEmpty())
					{
						global::java.awt.Dimension subDimension = this.LayoutCells(subCells, tableNumColumns, tableNumRows, column + 1, row, alignTitlesToAxis);
						subWidth = ByteCodeHelper.d2i(subDimension.getWidth());
						columnSpan = 1;
					}
					else
					{
						leafCount++;
						// Vertically the roles swap: a leaf spans the remaining columns, a parent
						// spans one column, and the row span is scaled only when borders are not
						// visible.
						columnSpan = tableNumColumns - column;
					}
					rowSpan = global::java.lang.Math.max(subWidth, 1);
					if (!visible)
					{
						rowSpan *= ticks;
					}
				}
				cell.SetColumn(column);
				cell.SetColumnSpan(columnSpan);
				cell.SetRow(row);
				cell.SetRowSpan(rowSpan);
				// Edges on the table's outer boundary get the descriptor's outer lines. All other
				// edges get the inner lines: DiagonalDown for vertical edges and DiagonalUp for
				// horizontal ones.
				if (column == 0)
				{
					cell.SetLeftLine(borders.GetLeft());
				}
				else
				{
					cell.SetLeftLine(borders.GetDiagonalDown());
				}
				if (column + columnSpan == tableNumColumns)
				{
					cell.SetRightLine(borders.GetTop());
				}
				else
				{
					cell.SetRightLine(borders.GetDiagonalDown());
				}
				if (row + rowSpan == tableNumRows)
				{
					cell.SetBottomLine(borders.GetBottom());
				}
				else
				{
					cell.SetBottomLine(borders.GetDiagonalUp());
				}
				if (row == 0)
				{
					cell.SetTopLine(borders.GetRight());
				}
				else
				{
					cell.SetTopLine(borders.GetDiagonalUp());
				}
				if (alignTitlesToAxis)
				{
					column += columnSpan;
				}
				else
				{
					row += rowSpan;
				}
				nestedWidth += subWidth;
				this.RegisterCell(cell);
				i++;
			}
			return new global::java.awt.Dimension(leafCount + nestedWidth, row);
		}

		/// <summary>
		/// Fills every slot in the cell's scaled span; a span running past the grid throws
		/// IndexOutOfRangeException.
		/// </summary>
		private void RegisterCell(global::cytanor.report.renderer.crosstab.CrossTabSpannedCell parent)
		{
			int column = parent.getColumn();
			int row = parent.getRow();
			int columnSpan = parent.GetColumnSpan();
			int rowSpan = parent.GetRowSpan();
			for (int i = row; i < row + rowSpan; i++)
			{
				for (int j = column; j < column + columnSpan; j++)
				{
					this.grid[i][j] = parent;
				}
			}
		}

		private void MeasureCell(global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell)
		{
			bool visible = this.GetDescriptor().IsVisible();
			int ticks = this.GetDescriptor().GetThickness();
			int column = cell.getColumn();
			int columnSpan = cell.GetColumnSpan();
			int row = cell.getRow();
			int rowSpan = cell.GetRowSpan();
			// Scaled coordinates are divided back into logical ones. When horizontal with visible
			// borders and thickness 2, a cell at column 4 spanning 2 is measured as column 2
			// spanning 1.
			if (this.IsHorizontal() && visible)
			{
				column /= ticks;
				if (columnSpan > 1)
				{
					columnSpan /= ticks;
				}
			}
			if (!this.IsHorizontal() && !visible)
			{
				row /= ticks;
				if (rowSpan > 1)
				{
					rowSpan /= ticks;
				}
			}
			this.MeasureTopBorder(cell, row);
			this.MeasureLeftBorder(cell, column);
			this.MeasureBottomBorder(cell, row + rowSpan - 1);
			this.MeasureRightBorder(cell, column + columnSpan - 1);
			// Only cells covering a single logical column size that column, so group headers
			// spanning several columns do not widen it. A size-locked cell counts only when the
			// layout has one column; rows follow the same rule below.
			if (columnSpan == 1 && (!cell.IsSizeLocked() || (cell.IsSizeLocked() && this.getColumnCount() == 1)))
			{
				this.MeasureColumnContent(cell, column);
			}
			if (rowSpan == 1 && (!cell.IsSizeLocked() || (cell.IsSizeLocked() && this.getRowCount() == 1)))
			{
				this.MeasureRowContent(cell, row);
			}
		}

		/// <summary>
		/// Works post-order, measuring children before their parent. Each cell's GetSubCells must
		/// return a list here, empty for a leaf.
		/// </summary>
		private void MeasureCells(global::java.util.List list)
		{
			if (list == null || list.isEmpty())
			{
				return;
			}
			for (int i = 0; i < list.size(); i++)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)list.get(i);
				global::java.util.List subCells = cell.GetSubCells();
				if (!subCells.isEmpty())
				{
					this.MeasureCells(subCells);
				}
				this.MeasureCell(cell);
			}
		}

		internal static global::java.awt.Dimension MeasureRoot(global::java.util.List list)
		{
			return global::cytanor.report.renderer.crosstab.NestedCrossTabLayout.MeasureNestedSize(new global::java.awt.Dimension(), list, 0);
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell GetCell(int x, int y)
		{
			// Returns a cell only at its top-left slot; slots it merely covers give null.
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = this.grid[y][x];
			if (cell.getColumn() == x && cell.getRow() == y)
			{
				return cell;
			}
			return null;
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell GetSpanCell(int x, int y)
		{
			return this.grid[y][x];
		}

		/// <summary>
		/// Works only on a cell's first row. It returns the cell's WithBounds result starting at
		/// (x, y), with the column span reduced by the columns already passed; a cell at column 2
		/// spanning 4, found from column 3, spans 3.
		/// </summary>
		internal override global::cytanor.report.renderer.crosstab.CrossTabCell FindCell(int x, int y)
		{
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = this.grid[y][x];
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell result = null;
			if (y == cell.getRow())
			{
				int columnSpan = cell.GetColumnSpan() - (x - cell.getColumn());
				result = cell.WithBounds(x, y, columnSpan, cell.GetRowSpan());
			}
			return result;
		}

		/// <summary>
		/// Mirrors FindCell along rows: it works only in the cell's first column, with the row span
		/// reduced by the rows already passed.
		/// </summary>
		internal override global::cytanor.report.renderer.crosstab.CrossTabCell FindSpanCell(int x, int y)
		{
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = this.grid[y][x];
			global::cytanor.report.renderer.crosstab.CrossTabSpannedCell result = null;
			if (x == cell.getColumn())
			{
				int rowSpan = cell.GetRowSpan() - (y - cell.getRow());
				result = cell.WithBounds(x, y, cell.GetColumnSpan(), rowSpan);
			}
			return result;
		}
	}
}
