/*
 * Lays out a header as a single run of cells. ResetSizes flattens the nested header tree in place
 * into its leaves and gives each leaf its depth as a sequence number, which scales its
 * indentation. It then places the leaves one per column when horizontal or one per row otherwise,
 * each with outer or inner lines. ComputeSizes then feeds each leaf's borders and size,
 * indentation included, into the column and row measures, so it needs ResetSizes to have run
 * first. GetCell maps slot coordinates back to list positions.
 */
namespace cytanor.report.renderer.crosstab
{
	internal class FlatCrossTabLayout : global::cytanor.report.renderer.crosstab.CrossTabCellLayout
	{
		/// <summary>
		/// This is the header list passed in. ResetSizes clears and refills this same list object
		/// with the flattened leaves, so every holder of the list sees the change.
		/// </summary>
		private global::java.util.List cells;

		private int indentStep;

		/// <summary>
		/// A header laid out flat: the header cells of all levels one after another, each level
		/// indented by the step. Headers on top run horizontally.
		/// </summary>
		internal FlatCrossTabLayout(global::java.util.List headers, bool top, int indentStep, global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders, global::cytanor.report.renderer.crosstab.CrossTabLayout2 layout)
			: base(top, borders, layout)
		{
			this.cells = headers;
			this.indentStep = indentStep;
		}

		internal override void ResetSizes()
		{
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			int ticks = borders.GetThickness();
			// An empty layout, or a thickness of 0 or less, leaves all cells untouched and
			// allocates nothing.
			if (this.cells == null || this.cells.isEmpty() || ticks <= 0)
			{
				return;
			}
			this.FlattenCells(this.cells);
			int size = this.cells.size();
			if (size > 0)
			{
				if (this.IsHorizontal())
				{
					this.AllocateColumns(size);
					this.AllocateRows(1);
				}
				else
				{
					this.AllocateColumns(1);
					this.AllocateRows(size);
				}
			}
			global::cytanor.report.CrossTabGridLineFormat topLine = borders.GetRight();
			global::cytanor.report.CrossTabGridLineFormat bottomLine = borders.GetBottom();
			global::cytanor.report.CrossTabGridLineFormat leftLine = borders.GetLeft();
			global::cytanor.report.CrossTabGridLineFormat rightLine = borders.GetTop();
			global::cytanor.report.CrossTabGridLineFormat innerVerticalLine = borders.GetDiagonalDown();
			global::cytanor.report.CrossTabGridLineFormat innerHorizontalLine = borders.GetDiagonalUp();
			bool transposed = this.IsTransposed();
			int dataLevel = this.GetDataLevel();
			bool horizontal = this.IsHorizontal();
			bool visible = borders.IsVisible();
			// Take four leaves laid out horizontally. The first gets the outer left line and the
			// last gets the outer right line. Every edge between neighbours gets the inner
			// vertical line on both sides.
			for (int i = 0; i < size; i++)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)this.cells.get(i);
				((global::cytanor.report.renderer.crosstab.CrossTabCell)cell).SetLayout(this);
				cell.SetIndentLeft(!horizontal);
				// Indentation grows with depth: with a step of 10, a leaf at sequence 2 is
				// indented 20.
				int indentation = this.indentStep * cell.GetSequence();
				cell.setIndentation(indentation);
				if (transposed)
				{
					int backColor = cell.getBackColor();
					int blendedColor = global::cytanor.report.renderer.od.OdFormatter.BlendArgbColors(dataLevel, backColor);
					cell.setBackColor(blendedColor);
				}
				int column = 0;
				int row = 0;
				int columnSpan = 1;
				int rowSpan = 1;
				if (horizontal)
				{
					column = i;
					// When horizontal with visible borders, positions are scaled by the thickness.
					// With ticks 2, leaf 3 starts at column 6 and spans 2 columns.
					if (visible)
					{
						column *= ticks;
						columnSpan = ticks;
					}
					cell.SetTopLine(topLine);
					cell.SetBottomLine(bottomLine);
					if (i == 0)
					{
						cell.SetLeftLine(leftLine);
					}
					else
					{
						cell.SetLeftLine(innerVerticalLine);
					}
					if (i == size - 1)
					{
						cell.SetRightLine(rightLine);
					}
					else
					{
						cell.SetRightLine(innerVerticalLine);
					}
				}
				else
				{
					row = i;
					// Vertically, the scaling applies when borders are not visible. With ticks 2,
					// leaf 3 starts at row 6 and spans 2 rows.
					if (!visible)
					{
						row *= ticks;
						rowSpan = ticks;
					}
					cell.SetLeftLine(leftLine);
					cell.SetRightLine(rightLine);
					if (i == 0)
					{
						cell.SetTopLine(topLine);
					}
					else
					{
						cell.SetTopLine(innerHorizontalLine);
					}
					if (i == size - 1)
					{
						cell.SetBottomLine(bottomLine);
					}
					else
					{
						cell.SetBottomLine(innerHorizontalLine);
					}
				}
				cell.SetColumn(column);
				cell.SetRow(row);
				cell.SetColumnSpan(columnSpan);
				cell.SetRowSpan(rowSpan);
			}
		}

		internal override void ComputeSizes()
		{
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			int ticks = borders.GetThickness();
			if (this.cells == null || this.cells.isEmpty() || ticks <= 0)
			{
				return;
			}
			int size = this.cells.size();
			for (int i = 0; i < size; i++)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)this.cells.get(i);
				// Measuring uses the unscaled index i, one logical column or row per leaf, which
				// matches the counts given to AllocateColumns and AllocateRows.
				if (this.IsHorizontal())
				{
					this.MeasureTopBorder(cell, 0);
					this.MeasureLeftBorder(cell, i);
					this.MeasureBottomBorder(cell, 0);
					this.MeasureRightBorder(cell, i);
					int width = cell.ElementWidth();
					// Horizontal leaves share one row, so their indentation adds to the row
					// height. In the vertical branch it adds to the width of the single column
					// instead.
					int height = cell.getIndentation() + cell.ElementHeight();
					this.UpdateColumnContent(width, i);
					this.UpdateRowContent(height, 0);
				}
				else
				{
					this.MeasureTopBorder(cell, i);
					this.MeasureLeftBorder(cell, 0);
					this.MeasureBottomBorder(cell, i);
					this.MeasureRightBorder(cell, 0);
					int width = cell.getIndentation() + cell.ElementWidth();
					int height = cell.ElementHeight();
					this.UpdateColumnContent(width, 0);
					this.UpdateRowContent(height, i);
				}
			}
		}

		/// <summary>
		/// Walks the tree depth-first and appends every leaf, in order, to result, setting its
		/// sequence to its depth. A size-locked leaf that has a parent is replaced by that parent,
		/// which takes depth minus one and the leaf's element height.
		/// </summary>
		private void CollectLeaves(global::java.util.List result, global::java.util.List list, int level, global::cytanor.report.renderer.crosstab.CrossTabSpannedCell parent)
		{
			// At the top level, any size-locked cell in the list raises the base level to 1.
			// Unlocked top-level leaves then get sequence 1 and a locked one gets 0.
			if (level == 0)
			{
				int index = list.size() - 1;
				while (index >= 0)
				{
					global::cytanor.report.renderer.crosstab.CrossTabSpannedCell lastCell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)list.get(index);
					if (lastCell.IsSizeLocked())
					{
						level++;
						break;
					}
					index--;
				}
			}
			for (int i = 0; i < list.size(); i++)
			{
				global::cytanor.report.renderer.crosstab.CrossTabSpannedCell cell = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)list.get(i);
				global::java.util.List subCells = cell.GetSubCells();
				if (subCells == null || subCells.isEmpty())
				{
					if (cell.IsSizeLocked() && parent != null)
					{
						result.add(parent);
						parent.SetSequence(level - 1);
						parent.SetElementHeight(cell.ElementHeight());
					}
					else
					{
						result.add(cell);
						if (cell.IsSizeLocked() && parent == null)
						{
							cell.SetSequence(level - 1);
						}
						else
						{
							cell.SetSequence(level);
						}
					}
				}
				else
				{
					this.CollectLeaves(result, subCells, level + 1, cell);
				}
			}
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell GetCell(int x, int y)
		{
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = this.GetDescriptor();
			// The step is the descriptor's OriginY when borders are not visible, and OriginX
			// otherwise. Only positions at multiples of the step map to a cell.
			int step = (!borders.IsVisible() ? borders.GetOriginY() : borders.GetOriginX());
			// A positive x is read as a column in row 0. With step 2 and enough columns, (4, 0)
			// returns the third cell and (3, 0) returns null. When x is 0, y is read as a row
			// instead.
			if (x > 0)
			{
				if (y == 0 && x >= 0 && x < this.getColumnCount() * step && x % step == 0)
				{
					return (global::cytanor.report.renderer.crosstab.CrossTabCell)this.cells.get(x / step);
				}
			}
			else if (x == 0 && y >= 0 && y < this.getRowCount() * step && y % step == 0)
			{
				return (global::cytanor.report.renderer.crosstab.CrossTabCell)this.cells.get(y / step);
			}
			return null;
		}

		private void FlattenCells(global::java.util.List list)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			this.CollectLeaves(arrayList, list, 0, null);
			list.clear();
			list.addAll(arrayList);
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell GetSpanCell(int x, int y)
		{
			return this.GetCell(x, y);
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell FindCell(int x, int y)
		{
			return null;
		}

		internal override global::cytanor.report.renderer.crosstab.CrossTabCell FindSpanCell(int x, int y)
		{
			return null;
		}
	}
}
