/*
 * Builds a grid from column widths and row heights by turning them into cumulative edge positions
 * and creating one RangeSegment per row band, with each band given the shared column edge array.
 * Callers then find RenderNodes by pixel position or by index, merge a rectangle of nodes into one
 * styled cell, and apply colors, borders and alignment to whatever a region query returns. Every
 * query walks `rows` in band order, so results follow band order and then the order of cells
 * within each band. The constructor fills `rows`, the edge arrays and the totals, and every other
 * method reads that shared state.
 */
using java.lang;
using java.util;

#pragma warning disable 1591

namespace cytanor.report.renderer.od.Spreadsheet
{

	internal class GridLayout : global::java.lang.Object
	{

		/// <summary>
		/// Takes each band lying wholly inside the vertical range (start &gt;= y and end &lt;= y +
		/// height) and collects the nodes whose GetColumn equals x. For example, with y=10 and
		/// height=20, a band from 10 to 30 is included and a band from 0 to 10 is not.
		/// </summary>
		internal virtual global::java.util.List CellsByRightEdge(int x, int y, int height) {
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() >= y && row.GetEndIndex() <= y + height) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetColumn() == x)
							result.add(cell);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// One RangeSegment per row band, in the order they were created. List position i holds the
		/// segment built with index i, which lets MergeRegion and ShrinkParentSpan reach a band
		/// directly with rows.get.
		/// </summary>
		private global::java.util.ArrayList rows;

		private readonly int columnCount;

		private readonly int rowCount;

		/// <summary>
		/// Cumulative column positions, with columnCount + 1 entries running from 0 to totalWidth;
		/// widths {10, 20} give {0, 10, 30}.
		/// </summary>
		private readonly int[] columnEdges;

		private readonly int[] rowEdges;

		private readonly int totalWidth;

		private readonly int totalHeight;

		/// <summary>
		/// When a node already points to a merged parent, trims the parent's TableCell spans so the
		/// parent stops where this node is, then detaches the nodes the parent no longer covers.
		/// </summary>
		private void ShrinkParentSpan(RenderNode node)
		{
			RenderNode parent = node.GetParentElement();
			if (parent == null) {
				return;
			}
			int span = node.GetSpan();
			int parentSpan = parent.GetSpan();
			// A nonzero difference in GetSpan means the node lies to the right of the parent, so
			// the column span is cut; zero means they share that value, so the row span is cut to
			// the gap in GetSheetEndRow. For example, parent GetSpan 2 and node GetSpan 4 set the
			// column span to 2.
			int columnOffset = span - parentSpan;
			int parentRow = parent.GetSheetEndRow();
			TableCell cell = parent.GetCellStyle();
			// The old spans are read before either setter runs, so the loop below still covers the
			// parent's full former extent.
			int columnSpan = cell.GetColumnSpan();
			int rowSpan = cell.GetRowSpan();
			int endRow;
			int rowOffset;
			if (columnOffset == 0) {
				endRow = node.GetSheetEndRow();
				rowOffset = endRow - parentRow;
				cell.SetRowSpan(rowOffset);
			}
			else {
				rowOffset = 0;
				cell.SetColumnSpan(columnOffset);
			}
			// Visits the formerly covered block from the new offsets up to the old spans,
			// addressing bands from the parent's GetSheetEndRow and cells from its GetSpan.
			var r = rowOffset;
			while (true) {
				if (r >= rowSpan)
					break;
				var row = (RangeSegment)rows.get(parentRow + r);
				var cells = row.GetCells();
				var c = columnOffset;
				while (true) {
					if (c >= columnSpan)
						break;
					var other = (RenderNode)cells.get(parentSpan + c);
					// Only nodes still pointing at this parent are released; nodes owned by
					// another parent are left alone.
					if (other.GetParentElement() == parent)
						other.SetParentElement(null);
					c++;
				}
				r++;
			}
		}

		/// <summary>
		/// Linear search from `start` for an exact edge value, so a position that falls between
		/// edges is rejected. With edges {0, 10, 30}, value 10 gives 1, while 15 throws with the
		/// message followed by 15.
		/// </summary>
		private int IndexOf(int[] edges, int start, int value, string message)
		{
			var index = start;
			while (true) {
				if (index >= edges.Length)
					break;
				if (edges[index] == value)
					return index;
				index++;
			}
			throw new IllegalArgumentException(new global::java.lang.StringBuilder().append(message).append(value).toString());
		}

		/// <summary>
		/// Returns the first node whose GetColumn equals x, taken from the first band that starts
		/// at y, or null when nothing matches.
		/// </summary>
		internal virtual RenderNode CellEndingAt(int x, int y)
		{
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() == y) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetColumn() == x) {
							return cell;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same scan as CellEndingAt but matches on GetRow instead; SetText chooses between the
		/// two.
		/// </summary>
		internal virtual RenderNode CellStartingAt(int x, int y) {
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() == y) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetRow() == x) {
							return cell;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the first entry of rowEdges from index 1 that is &gt;= position and returns the
		/// index before it. With {0, 10, 30}, position 10 gives 0, 11 gives 1, and anything past 30
		/// gives the array length minus one.
		/// </summary>
		public virtual int ColumnIndexAt(int position) {
			int index = 1;
			for (; index < rowEdges.Length; index++) {
				if (rowEdges[index] >= position) {
					break;
				}
			}
			return index - 1;
		}

		/// <summary>
		/// All bounds are checked before any scan, so a bad rectangle throws and no list is built.
		/// With totalWidth 30, x=10 and width=25 fail because 35 &gt; 30.
		/// </summary>
		internal virtual global::java.util.List CellsInRegion(int x, int y, int width, int height)
		{
			if (width <= 0) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("The width must not be null or smaller (").append(width).append(")!").toString());
			}
			if (height <= 0) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("The height must not be null or smaller (").append(height).append(")!").toString());
			}
			if (x < 0 || y < 0) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("The position must not less than 0 (x:").append(x).append("|y:").append(y).append(")!").toString());
			}
			if (x + width > totalWidth) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("The width outside range! (exp:").append(totalWidth).append(";act:").append(x + width).append(")").toString());
			}
			if (y + height > totalHeight) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("The height outside range! (exp:").append(totalHeight).append(";act:").append(y + height).append(")").toString());
			}
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() >= y && row.GetEndIndex() <= y + height) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						// Nodes are kept when GetRow >= x and GetColumn <= x + width, within bands
						// that lie wholly inside the vertical range.
						if (cell.GetRow() >= x && cell.GetColumn() <= x + width)
							result.add(cell);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Works on indices rather than pixels, and both ranges include their ends, so a count of 0
		/// selects exactly one band index or GetSpan value. rowIndex 2 with rowCount 1 takes bands
		/// 2 and 3.
		/// </summary>
		internal virtual global::java.util.List CellsInArea(int column, int rowIndex, int columnCount, int rowCount)
		{
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetIndex() >= rowIndex && row.GetIndex() <= rowIndex + rowCount) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetSpan() >= column && cell.GetSpan() <= column + columnCount)
							result.add(cell);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Uses only the first band starting exactly at y and stops after it. The result is empty
		/// when y is not a band start.
		/// </summary>
		internal virtual global::java.util.List CellsInRowSpan(int x, int y, int width)
		{
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() == y) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetRow() >= x && cell.GetColumn() <= x + width) {
							result.add(cell);
						}
					}
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Like CellsInRowSpan, but matches the band whose end equals y.
		/// </summary>
		internal virtual global::java.util.List CellsInBottomRow(int x, int y, int width)
		{
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetEndIndex() == y) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetRow() >= x && cell.GetColumn() <= x + width) {
							result.add(cell);
						}
					}
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the borders of the first node in CellsInArea order that has any, or null if none
		/// do.
		/// </summary>
		private CellBorders FindBorders(int column, int rowIndex, int columnCount, int rowCount)
		{
			var cells = this.CellsInArea(column, rowIndex, columnCount, rowCount);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				var borders = cell.GetBorders();
				if (borders != null)
					return borders;
			}
			return null;
		}

		/// <summary>
		/// Mirrors CellsByRightEdge but matches on GetRow == x.
		/// </summary>
		internal virtual global::java.util.List CellsByLeftEdge(int x, int y, int height)
		{
			var result = new global::java.util.ArrayList();
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				if (row.GetStartIndex() >= y && row.GetEndIndex() <= y + height) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						if (cell.GetRow() == x)
							result.add(cell);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds prefix sums of the sizes. Empty arrays give edges {0}, totals of 0 and no bands.
		/// Every band receives the same columnEdges array instance.
		/// </summary>
		internal GridLayout(int[] columnWidths, int[] rowHeights)
		{
			rows = new global::java.util.ArrayList();
			columnCount = columnWidths.Length;
			columnEdges = new int[columnWidths.Length + 1];
			rowCount = rowHeights.Length;
			rowEdges = new int[rowHeights.Length + 1];
			int x = 0;
			columnEdges[0] = 0;
			int column = 0;
			while (true)
			{
				if (column >= columnWidths.Length)
					break;
				x += columnWidths[column];
				columnEdges[column + 1] = x;
				column++;
			}
			totalWidth = x;
			int y = 0;
			rowEdges[0] = 0;
			int row = 0;
			while (true)
			{
				if (row >= rowHeights.Length)
					break;
				y += rowHeights[row];
				rowEdges[row + 1] = y;
				row++;
			}
			totalHeight = y;
			int index = 0;
			while (true) {
				if (index >= rowEdges.Length - 1)
					break;
				// Band i spans rowEdges[i] to rowEdges[i + 1], so there is one band fewer than
				// there are edges.
				var segment = new RangeSegment(rowEdges[index], rowEdges[index + 1], columnEdges, index);
				rows.add(segment);
				index++;
			}
		}

		internal virtual void MergeRegion(int x, int y, int width, int height, TableCell cell)
		{
			if (width <= 0 || height <= 0) {
				throw new IllegalArgumentException("Cell width or height must not be null or smaller!");
			}
			if (x < 0 || y < 0) {
				throw new IllegalArgumentException("Position must not less than 0!");
			}
			if (x + width > totalWidth) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("Element width outside range! (exp:").append(totalWidth).append(";act:").append(x + width).append(")").toString());
			}
			if (y + height > totalHeight) {
				throw new IllegalArgumentException(new global::java.lang.StringBuilder().append("Element height outside range! (exp:").append(totalHeight).append(";act:").append(y + height).append(")").toString());
			}
			// Each rectangle side must land exactly on an edge, or IndexOf throws. Each end search
			// starts at the matching start index, so with {0, 10, 30}, x=0 and width=30 give
			// columns 0 to 2.
			int startColumn = this.IndexOf(columnEdges, 0, x, "TextBox x1 not found: ");
			int endColumn = this.IndexOf(columnEdges, startColumn, x + width, "TextBox x2 not found: ");
			int startRow = this.IndexOf(rowEdges, 0, y, "TextBox y1 not found: ");
			int endRow = this.IndexOf(rowEdges, startRow, y + height, "TextBox y2 not found: ");
			RenderNode parent = null;
			int rowIndex = startRow;
			while (true) {
				if (rowIndex >= endRow)
					break;
				var row = (RangeSegment)rows.get(rowIndex);
				var cells = row.GetCells();
				int columnIndex = startColumn;
				while (true) {
					if (columnIndex >= endColumn)
						break;
					var node = (RenderNode)cells.get(columnIndex);
					// The loops begin at the top-left index, so that node is handled first and
					// `parent` is set before any other node is linked to it.
					if (columnIndex == startColumn && rowIndex == startRow) {
						// Shrinking runs before the new style is set, so it acts on any merge the
						// top-left node belonged to before this call.
						this.ShrinkParentSpan(node);
						// The passed TableCell itself is changed: it gets spans equal to the edge
						// counts covered, such as 2 columns by 1 row.
						cell.SetColumnSpan(endColumn - startColumn);
						cell.SetRowSpan(endRow - startRow);
						node.SetCellStyle(cell);
						parent = node;
					}
					else {
						node.SetParentElement(parent);
					}
					columnIndex++;
				}
				rowIndex++;
			}
		}

		internal virtual void SetText(int x, int y, string text, bool fromStart)
		{
			// fromStart picks CellStartingAt, and otherwise CellEndingAt is used. When no node is
			// found, the text is dropped and nothing is thrown.
			var node = !fromStart ? CellEndingAt(x, y) : CellStartingAt(x, y);
			if (node != null) {
				node.SetText(text);
			}
		}

		internal virtual RenderNode CellAtPoint(int x, int y)
		{
			var rowIterator = rows.iterator();
			while (true) {
				if (!rowIterator.hasNext())
					break;
				var row = (RangeSegment)rowIterator.next();
				// Bands are half-open [start, end), except that the last band (GetIndex ==
				// rowCount - 1) also accepts y equal to its end, so y == totalHeight still finds a
				// band.
				if (row.GetStartIndex() <= y && y < row.GetEndIndex() ||
					y == row.GetEndIndex() && row.GetIndex() == rowCount - 1) {
					var cellIterator = row.GetCells().iterator();
					while (true) {
						if (!cellIterator.hasNext())
							break;
						var cell = (RenderNode)cellIterator.next();
						// Uses the same half-open rule on GetRow and GetColumn, with the end
						// accepted only for the node whose GetSpan is columnCount - 1. If no node
						// matches, later bands are still scanned before null is returned.
						if (cell.GetRow() <= x && x < cell.GetColumn() ||
							x == cell.GetColumn() && cell.GetSpan() == columnCount - 1) {
							return cell;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the live list, so any change the caller makes also changes the grid.
		/// </summary>
		internal virtual global::java.util.ArrayList GetRows()
		{
			return rows;
		}

		/// <summary>
		/// Replaces each node's background with OdFormatter.BlendArgbColors(existing, color). An
		/// invalid region throws in CellsInRegion before any node is changed.
		/// </summary>
		internal virtual void AdjustCellWidth(int x, int y, int width, int height, int color)
		{
			var cells = this.CellsInRegion(x, y, width, height);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				int background = cell.GetBackgroundColor();
				int blended = cytanor.report.renderer.od.OdFormatter.BlendArgbColors(background, color);
				cell.SetBackgroundColor(blended);
			}
		}

		/// <summary>
		/// Replaces each node's borders with the result of CellBorders.WithWidth(existing, true,
		/// borderWidth).
		/// </summary>
		internal virtual void SetBorderWidth(int x, int y, int width, int height, int borderWidth)
		{
			var cells = this.CellsInRegion(x, y, width, height);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				var borders = cell.GetBorders();
				var changed = CellBorders.WithWidth(borders, true, borderWidth);
				cell.SetBorders(changed);
			}
		}

		/// <summary>
		/// Hands the rotation value to SetHorizontalAlign on every node the region query returns.
		/// </summary>
		internal virtual void SetStyle(int x, int y, int width, int height, TableCellStyle.TextRotation rotation)
		{
			var cells = this.CellsInRegion(x, y, width, height);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				cell.SetHorizontalAlign(rotation);
			}
		}

		/// <summary>
		/// Hands the alignment value to SetVerticalAlign on every node the region query returns.
		/// </summary>
		internal virtual void SetStyleByKey(int x, int y, int width, int height, TableCellStyle.TextAlignment alignment)
		{
			var cells = this.CellsInRegion(x, y, width, height);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				cell.SetVerticalAlign(alignment);
			}
		}

		/// <summary>
		/// `sides` is a bit mask: 2 calls AddBorderEdge on nodes in the band ending at y, and 1
		/// calls RemoveBorderEdge on nodes in the band starting at y. A value of 3 does both.
		/// </summary>
		internal virtual void ApplyBorder(int x, int y, int width, CellBorders.BorderStyle style, int size, int color, int sides)
		{
			if ((sides & 2) != 0) {
				var bottomCells = this.CellsInBottomRow(x, y, width);
				var bottomIterator = bottomCells.iterator();
				while (true) {
					if (!bottomIterator.hasNext())
						break;
					var cell = (RenderNode)bottomIterator.next();
					cell.AddBorderEdge(style, size, color);
				}
			}
			if ((sides & 1) != 0) {
				var topCells = this.CellsInRowSpan(x, y, width);
				var topIterator = topCells.iterator();
				while (true) {
					if (!topIterator.hasNext())
						break;
					RenderNode cell = (RenderNode)topIterator.next();
					cell.RemoveBorderEdge(style, size, color);
				}
			}
		}

		/// <summary>
		/// Same bit mask as ApplyBorder but on vertical lines: 2 calls ReplaceBorderEdge on nodes
		/// with GetColumn == x, and 1 calls ToggleBorderEdge on nodes with GetRow == x.
		/// </summary>
		internal virtual void RemoveBorder(int x, int y, int height, CellBorders.BorderStyle style, int size, int color, int sides)
		{
			if ((sides & 2) != 0) {
				var rightCells = this.CellsByRightEdge(x, y, height);
				var rightIterator = rightCells.iterator();
				while (true) {
					if (!rightIterator.hasNext())
						break;
					var cell = (RenderNode)rightIterator.next();
					cell.ReplaceBorderEdge(style, size, color);
				}
			}
			if ((sides & 1) != 0)
			{
				var leftCells = this.CellsByLeftEdge(x, y, height);
				var leftIterator = leftCells.iterator();
				while (true) {
					if (!leftIterator.hasNext())
						break;
					RenderNode cell = (RenderNode)leftIterator.next();
					cell.ToggleBorderEdge(style, size, color);
				}
			}
		}

		internal virtual void ClearOuterBorders(int x, int y, int width, int height)
		{
			var cells = this.CellsInRegion(x, y, width, height);
			var cellIterator = cells.iterator();
			while (true) {
				if (!cellIterator.hasNext())
					break;
				var cell = (RenderNode)cellIterator.next();
				int left = cell.GetRow();
				int top = cell.GetSheetStartRow();
				int right = cell.GetColumn();
				int bottom = cell.GetSheetStartColumn();
				// Each value that lies strictly inside the region bounds sends style None with
				// size 0 and color 0 to the matching edge method. A value equal to the region
				// bound leaves that edge unchanged.
				if (left > x)
					cell.ToggleBorderEdge(CellBorders.BorderStyle.None, 0, 0);
				if (right < x + width)
					cell.ReplaceBorderEdge(CellBorders.BorderStyle.None, 0, 0);
				if (top > y)
					cell.RemoveBorderEdge(CellBorders.BorderStyle.None, 0, 0);
				if (bottom < y + height)
					cell.AddBorderEdge(CellBorders.BorderStyle.None, 0, 0);
			}
		}

		internal virtual CellBorders ComputeFormat(int column, int rowIndex, int columnCount, int rowCount)
		{
			bool hasSpecial = false;
			int specialValue = -1;
			CellBorders.BorderSide left = null;
			// A column count of 0 limits this to nodes whose GetSpan equals `column`, across bands
			// rowIndex to rowIndex + rowCount.
			var cells = this.CellsInArea(column, rowIndex, 0, rowCount);
			var cellIterator = cells.iterator();
			RenderNode cell;
			CellBorders borders;
			while (true) {
				if (!cellIterator.hasNext())
					break;
				cell = (RenderNode)cellIterator.next();
				borders = cell.GetBorders();
				if (borders != null) {
					left = borders.GetLeft();
					// The loop stops at the first node with borders. The special style is taken
					// only when that node has GetSpan == column and GetSheetEndRow == rowIndex and
					// its borders report one; otherwise specialValue stays -1.
					if (cell.GetSpan() != column || cell.GetSheetEndRow() != rowIndex || !borders.HasSpecialStyle()) {
						break;
					}
					hasSpecial = true;
					specialValue = borders.GetSpecialStyle();
					break;
				}
			}
			if (left == null) {
				left = CellBorders.BorderSide.None;
			}
			// FindBorders returns null when no cell in the strip has borders; the right, top and
			// bottom steps then fall back to no border on that side.
			CellBorders rightBorders = this.FindBorders(column + columnCount, rowIndex, 0, rowCount);
			CellBorders.BorderSide right = rightBorders?.GetRight();
			if (right == null) {
				right = CellBorders.BorderSide.None;
			}
			CellBorders topBorders = this.FindBorders(column, rowIndex, columnCount, 0);
			CellBorders.BorderSide top = topBorders?.GetTop();
			if (top == null) {
				top = CellBorders.BorderSide.None;
			}
			// The bottom side comes from the single index rowIndex + rowCount, and the top side
			// from rowIndex.
			CellBorders bottomBorders = this.FindBorders(column, rowIndex + rowCount, columnCount, 0);
			CellBorders.BorderSide bottom = bottomBorders?.GetBottom();
			if (bottom == null) {
				bottom = CellBorders.BorderSide.None;
			}
			return CellBorders.Create(top, bottom, left, right, hasSpecial, specialValue);
		}

		/// <summary>
		/// Returns the internal array itself, so writes to it change the edges that MergeRegion and
		/// the index lookups use.
		/// </summary>
		internal virtual int[] GetColumnEdges()
		{
			return columnEdges;
		}

		internal virtual int[] GetRowEdges()
		{
			return rowEdges;
		}

		/// <summary>
		/// Mirrors ColumnIndexAt, but searches columnEdges.
		/// </summary>
		public virtual int RowIndexAt(int position)
		{
			int index = 1;
			for (; index < columnEdges.Length; index++) {
				if (columnEdges[index] >= position) {
					break;
				}
			}
			return index - 1;
		}

		public virtual void ClearRowAt(int position)
		{
			// The position is turned into a band index through the rowEdges lookup. A position
			// past the last edge gives an index equal to the band count, and rows.get throws
			// IndexOutOfBoundsException for that index.
			int index = ColumnIndexAt(position);
			((RangeSegment)rows.get(index)).IncrementFirstCount();
		}

		public virtual void ResetRowAt(int position)
		{
			// Uses the same index lookup as ClearRowAt, but calls IncrementSecondCount on that
			// band instead.
			int index = ColumnIndexAt(position);
			((RangeSegment)rows.get(index)).IncrementSecondCount();
		}
	}

}
