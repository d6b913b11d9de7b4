/*
 * Lays out cross-tab cell borders by folding a column or row index down by the border descriptor's
 * thickness before reading insets or searching break offsets. The horizontal flag and the
 * descriptor's visibility decide which index is folded. The offset methods multiply the found
 * index back by the same thickness, so callers get it in unfolded units.
 */
using java.awt;

namespace cytanor.report.renderer.crosstab
{
	internal abstract class CrossTabCellLayout : CrossTabLayout
	{
		private readonly bool horizontal;

		internal virtual bool IsHorizontal()
		{
			return horizontal;
		}

		internal CrossTabCellLayout(bool horizontal, CrossTabCellBorders borders, CrossTabLayout2 layout) : base(borders, layout)
		{
			this.horizontal = horizontal;
		}

		internal override Insets GetInsets(int column, int row)
		{
			bool visible = GetDescriptor().IsVisible();
			int thickness = GetDescriptor().GetThickness();
			// With thickness 3, column 7 becomes 2; thickness -1 negates the index instead, and a
			// thickness of 0 reaches the integer division and throws.
			if (IsHorizontal() && visible)
			{
				int quotient;
				if (thickness == -1)
				{
					quotient = -column;
				}
				else quotient = column / thickness;

				column = quotient;
			}
			if (!IsHorizontal() && !visible)
			{
				int quotient;
				if (thickness == -1)
				{
					quotient = -row;
				}
				else quotient = row / thickness;

				row = quotient;
			}
			int top = GetTopBorder(row);
			int left = GetLeftBorder(column);
			int bottom = GetBottomBorder(row);
			int right = GetRightBorder(column);
			return new Insets(top, left, bottom, right);
		}

		internal virtual int GetOffsetForward(int index, int length, int start, int end)
		{
			CrossTabCellBorders borders = GetDescriptor();
			int thickness = borders.GetThickness();
			bool visible = borders.IsVisible();
			if (visible)
			{
				int quotient;
				if (thickness == -1)
				{
					quotient = -index;
				}
				else quotient = index / thickness;

				index = quotient;
			}
			int[] sizes = GetColumnWidths();
			int leading = borders.GetLeftWidth();
			int width = borders.GetDiagonalDownWidth();
			int trailing = borders.GetTopWidth();
			// Searches the column widths using the left, diagonal-down and top border widths; with
			// thickness 2, index 5 folds to 2, and a found index of 3 is returned as 6.
			int result = ArrayUtil.FindBreakIndex(sizes, index, length, leading, width, trailing, start, end);
			if (visible)
			{
				result *= thickness;
			}
			return result;
		}

		/// <summary>
		/// Mirrors GetOffsetForward over the row heights and the right, diagonal-up and bottom
		/// widths, but folds only when the descriptor is not visible.
		/// </summary>
		internal virtual int GetOffsetBackward(int index, int length, int start, int end)
		{
			CrossTabCellBorders borders = GetDescriptor();
			int thickness = borders.GetThickness();
			bool visible = borders.IsVisible();
			if (!visible)
			{
				int quotient;
				if (thickness == -1)
				{
					quotient = -index;
				}
				else quotient = index / thickness;

				index = quotient;
			}
			int[] sizes = GetRowHeights();
			int leading = borders.GetRightWidth();
			int width = borders.GetDiagonalUpWidth();
			int trailing = borders.GetBottomWidth();
			int result = ArrayUtil.FindBreakIndex(sizes, index, length, leading, width, trailing, start, end);
			if (!visible)
			{
				result *= thickness;
			}
			return result;
		}
	}
}
