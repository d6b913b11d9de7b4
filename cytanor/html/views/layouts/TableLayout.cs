/*
 * Lays out a table view as a grid, in two stages. preLayout collects the header, body and footer
 * rows in that order. It puts each cell at the first free column of its row, keeping track of the
 * places that row-spanning cells cover. It also pre-lays out each cell and works out minimum and
 * preferred widths per column; these add up to the table's own minimum and preferred width.
 * layoutWidth then fixes the table width, and layout shares that width among the columns, lays
 * each cell out at its width, grows rows to fit their cells and sets each cell's position and
 * size. The cell places kept in childPositions serve later for mapping between model and view and
 * for hit testing.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using java.awt;
using javax.swing.text;
using Position = javax.swing.text.Position;

namespace cytanor.html.views.layouts
{
	/// <summary>
	/// Layout of a table: the cells of the header, body and footer rows are set in a grid (cells
	/// spanning rows and columns take the places they cover); the columns get at least their
	/// minimum width and grow towards their preferred width as the table's width allows; a row is
	/// as high as its highest cell, and every cell is stretched to the height of its rows. Cells
	/// stand apart by the border spacing (none when borders collapse).
	/// </summary>
	public class TableLayout : Layout
	{
		/// <summary>
		/// The table view whose element supplies the styles and row structure, and which receives
		/// the content size after layoutWidth and after layout.
		/// </summary>
		private readonly TableView table;

		/// <summary>
		/// Bounds of the grid from the last layout call, returned by getSpan; an empty rectangle
		/// until layout has run.
		/// </summary>
		private Rectangle span = new Rectangle();

		/// <summary>
		/// Number of grid columns: the furthest column, span included, that any cell reached in
		/// preLayout.
		/// </summary>
		private int columnCount;

		/// <summary>
		/// Rows from header, body and footer together, counted even when a row has no cells with
		/// content.
		/// </summary>
		private int rowCount;

		/// <summary>
		/// Minimum width per column from preLayout, box gain included; layout reads these arrays,
		/// so preLayout must run first.
		/// </summary>
		private int[] minColumnWidths = new int[0];

		/// <summary>
		/// Preferred width per column, never below the matching minimum once preLayout has
		/// finished.
		/// </summary>
		private int[] prefColumnWidths = new int[0];

		public TableLayout(TableView table)
			: base(table)
		{
			this.table = table;
		}

		/// <summary>The place of a cell in the table: its row and column, the rows and columns it spans, and the painters of its row and column backgrounds.</summary>
		public class CellPositionInfo : PositionInfo
		{
			/// <summary>
			/// Top-left grid place of the cell; rowSpan and columnSpan are at least 1, and rowSpan
			/// never reaches past the last row.
			/// </summary>
			internal int row;
			internal int column;
			internal int rowSpan;
			internal int columnSpan;
			private IBoxPainter rowPainter;
			private IBoxPainter columnPainter;

			public CellPositionInfo(TableLayout layout, BoxView cell, int row, int column, int rowSpan, int columnSpan, IBoxPainter rowPainter, IBoxPainter columnPainter)
				: base(layout, cell)
			{
				this.row = row;
				this.column = column;
				this.rowSpan = rowSpan;
				this.columnSpan = columnSpan;
				this.rowPainter = rowPainter;
				this.columnPainter = columnPainter;
			}

			public virtual IBoxPainter getRowPainter()
			{
				return rowPainter;
			}

			public virtual IBoxPainter getColumnPainter()
			{
				return columnPainter;
			}
		}

		/// <summary>True when the table's borders collapse (border-collapse: collapse).</summary>
		public virtual bool isBorderCollapse()
		{
			BorderCollapseValue value = StyleResolver.getAttributeValue(table.getElement(), AttributeFinder.BORDER_COLLAPSE) as BorderCollapseValue;
			return value != null && value.getCollapseType() == BorderCollapseValue.COLLAPSE;
		}

		/// <summary>
		/// Spacing in pixels, used around the grid and between cells: 0 when borders collapse, else
		/// the CSS border-spacing, else the cellspacing attribute, else 2; a negative value counts
		/// as 0.
		/// </summary>
		private int getSpacing()
		{
			if (isBorderCollapse())
			{
				return 0;
			}
			LengthUnit spacing = StyleResolver.getAttributeValue(table.getElement(), AttributeFinder.BORDER_SPACING) as LengthUnit;
			if (spacing == null)
			{
				spacing = table.getElement().getAttributes().getAttribute(cytanor.html.css.HTML.Attribute.CELLSPACING) as LengthUnit;
			}
			return spacing == null ? 2 : System.Math.Max(0, (int)spacing.getValue());
		}

		/// <summary>Builds the grid of cells from the table's structure and the columns' minimum and preferred widths.</summary>
		public override void preLayout()
		{
			// Cleared first so that a repeated preLayout starts from an empty grid instead of
			// adding to the cells of the run before.
			childPositions.clear();
			java.util.ArrayList rows = new java.util.ArrayList();
			TableView.TableContainer container = table.getTableContainer();
			// Header, body and footer rows in this order give the row indexes, so header rows are
			// always at the top of the grid.
			addRows(rows, container.getHeader());
			addRows(rows, container.getBody());
			addRows(rows, container.getFooter());
			// Column elements of all column groups, flattened in order, so index c holds the
			// element of grid column c when the table declares one.
			java.util.List columnElements = new java.util.ArrayList();
			java.util.List groups = container.getColDescription();
			if (groups != null)
			{
				for (int g = 0; g < groups.size(); g++)
				{
					java.util.List columns = ((TableView.TableColumnGroupInfo)groups.get(g)).getColumns();
					for (int c = 0; c < columns.size(); c++)
					{
						columnElements.add(((TableView.TableColumnInfo)columns.get(c)).getSource());
					}
				}
			}
			// occupied[r] holds the columns of row r that cells from rows above still cover.
			java.util.ArrayList occupied = new java.util.ArrayList();
			columnCount = 0;
			rowCount = rows.size();
			for (int r = 0; r < rows.size(); r++)
			{
				TableView.TableRowInfo row = (TableView.TableRowInfo)rows.get(r);
				// Rows without a source element get no row background painter.
				IBoxPainter rowPainter = row.getSource() == null ? null : table.getBoxPainter(row.getSource());
				java.util.List cells = row.getCells();
				int col = 0;
				for (int c = 0; c < cells.size(); c++)
				{
					TableView.TableCellInfo cell = (TableView.TableCellInfo)cells.get(c);
					BoxView content = cell.getContent();
					// Cells without content are skipped and take no grid place, so the next cell
					// may use this column.
					if (content == null)
					{
						continue;
					}
					// Moves past columns covered from above: a cell in row 0 at column 0 with
					// rowspan 2 marks row 1 column 0, so the first cell of row 1 lands at column
					// 1.
					while (isOccupied(occupied, r, col))
					{
						col++;
					}
					int colspan = System.Math.Max(1, cell.getColspan());
					int rowspan = System.Math.Max(1, cell.getRowspan());
					// A rowspan reaching past the last row is cut: rowspan 5 in the second to last
					// row becomes 2.
					rowspan = System.Math.Min(rowspan, rows.size() - r);
					for (int rr = r; rr < r + rowspan; rr++)
					{
						for (int cc = col; cc < col + colspan; cc++)
						{
							occupy(occupied, rr, cc);
						}
					}
					if (content.getParent() != table)
					{
						content.setParent(table);
					}
					// Pre-layout must run before the cell's minimum and preferred spans are asked
					// for in the width passes below.
					content.performPreLayout();
					// Only grid columns with a declared column element get a column painter; a
					// spanning cell takes the painter of its first column.
					IBoxPainter columnPainter = col < columnElements.size() ? table.getBoxPainter((Element)columnElements.get(col)) : null;
					childPositions.add(new CellPositionInfo(this, content, r, col, rowspan, colspan, rowPainter, columnPainter));
					col += colspan;
					columnCount = System.Math.Max(columnCount, col);
				}
			}
			minColumnWidths = new int[columnCount];
			prefColumnWidths = new int[columnCount];
			// Single-column cells first, then spanning cells share what they need more.
			for (int pass = 0; pass < 2; pass++)
			{
				for (int i = 0; i < childPositions.size(); i++)
				{
					CellPositionInfo info = (CellPositionInfo)childPositions.get(i);
					// Pass 0 takes only single-column cells and pass 1 only spanning ones, so a
					// spanning cell adds width only where the columns it covers are still too
					// narrow.
					if ((pass == 0) != (info.columnSpan == 1))
					{
						continue;
					}
					// The box gain makes the column widths cover the cell's box outside its
					// content; it is 0 when the cell has no box.
					int gain = info.view.getBox() == null ? 0 : info.view.getBox().getTotalWidthGain();
					int min = (int)System.Math.Ceiling(info.view.getMinimumSpan(View.X_AXIS)) + gain;
					int pref = System.Math.Max(min, (int)System.Math.Ceiling(info.view.getPreferredSpan(View.X_AXIS)) + gain);
					LengthUnit cellWidth = info.view.getWidthUnit();
					// An absolute CSS width replaces the preferred width but never goes below the
					// minimum; auto and non-absolute widths keep the content's preferred width.
					if (cellWidth != null && !cellWidth.isAuto() && cellWidth.isAbsolute())
					{
						pref = System.Math.Max(min, (int)System.Math.Round(cellWidth.calculateValue(1f, info.view)) + gain);
					}
					share(minColumnWidths, info.column, info.columnSpan, min);
					share(prefColumnWidths, info.column, info.columnSpan, pref);
				}
			}
			int spacing = getSpacing();
			// There are columnCount + 1 spacings: one before the first column, one between each
			// pair and one after the last; 3 columns at spacing 2 give 8.
			int min2 = spacing * (columnCount + 1);
			int pref2 = spacing * (columnCount + 1);
			for (int c = 0; c < columnCount; c++)
			{
				// Keeps preferred at least minimum in every column, which the two separate share
				// calls do not ensure by themselves.
				prefColumnWidths[c] = System.Math.Max(prefColumnWidths[c], minColumnWidths[c]);
				min2 += minColumnWidths[c];
				pref2 += prefColumnWidths[c];
			}
			minimumWidth = min2;
			preferredWidth = pref2;
			setPreLayouted();
		}

		private static void addRows(java.util.ArrayList rows, TableView.TableRowGroup group)
		{
			if (group != null)
			{
				rows.addAll(group.getRows());
			}
		}

		private static bool isOccupied(java.util.ArrayList occupied, int row, int col)
		{
			// Rows past the end of the list have nothing covered yet, so a query does not grow the
			// list.
			return row < occupied.size() && ((java.util.BitSet)occupied.get(row)).get(col);
		}

		private static void occupy(java.util.ArrayList occupied, int row, int col)
		{
			// The list grows lazily up to the covered row, and each new row starts with no columns
			// covered.
			while (occupied.size() <= row)
			{
				occupied.add(new java.util.BitSet());
			}
			((java.util.BitSet)occupied.get(row)).set(col);
		}

		/// <summary>Makes the columns [first, first+count) together at least value wide, the missing width shared evenly.</summary>
		private static void share(int[] widths, int first, int count, int value)
		{
			// Example: widths [10, 0, 0], first 0, count 3, value 40: have is 10 and missing 30,
			// and the loop adds 10, 10 and 10, giving [20, 10, 10].
			int have = 0;
			for (int c = first; c < first + count; c++)
			{
				have += widths[c];
			}
			// When the columns already reach value, missing is zero or negative and nothing
			// changes.
			int missing = value - have;
			for (int c = first; missing > 0 && c < first + count; c++)
			{
				// Each column takes the missing width divided by the columns still left, so
				// rounding remainders fall to later columns and exactly missing is added in total.
				int part = missing / (first + count - c);
				widths[c] += part;
				missing -= part;
			}
		}

		/// <summary>An auto-width table is as wide as its content wants, within the room it has; a set width is kept.</summary>
		public override void layoutWidth()
		{
			// For tables this call does nothing, as calculateCollapsedMargins is overridden empty
			// below.
			calculateCollapsedMargins();
			int available = adjustWidth();
			LengthUnit widthUnit = table.getWidthUnit();
			int content = preferredWidth;
			if (widthUnit == null || widthUnit.isAuto())
			{
				// Auto width is the preferred width clamped to the room but never below the
				// minimum: with minimum 200 and preferred 300, room 500 gives 300 and room 150
				// gives 200, wider than the room.
				width = System.Math.Max(System.Math.Min(available, content), minimumWidth);
			}
			else
			{
				// A set width takes all the room that adjustWidth reports, again never below the
				// minimum.
				width = System.Math.Max(available, minimumWidth);
			}
			setCurrentWidth(width);
			table.setContentWidth(width);
		}

		public override void predictWidth(int width)
		{
			// Takes the width as given, with none of the minimum or room checks of layoutWidth.
			this.width = width;
			setCurrentWidth(width);
		}

		public override Rectangle layout(bool hard)
		{
			int spacing = getSpacing();
			// The columns share the width left after all spacings; this uses the width set by
			// layoutWidth or predictWidth, so one of them must run first.
			int[] columnWidths = columnWidthsFor(width - spacing * (columnCount + 1));
			int[] rowHeights = new int[rowCount];
			// Pass 0 lays out the single-row cells and sizes their rows; pass 1 then lets
			// row-spanning cells enlarge the last row they cover.
			for (int pass = 0; pass < 2; pass++)
			{
				for (int i = 0; i < childPositions.size(); i++)
				{
					CellPositionInfo info = (CellPositionInfo)childPositions.get(i);
					if ((pass == 0) != (info.rowSpan == 1))
					{
						continue;
					}
					if (pass == 0)
					{
						// A cell spanning columns also covers the spacings between them: two
						// columns of 50 at spacing 2 give 102.
						int cellWidth = spacing * (info.columnSpan - 1);
						for (int c = info.column; c < info.column + info.columnSpan; c++)
						{
							cellWidth += columnWidths[c];
						}
						int gain = info.view.getBox() == null ? 0 : info.view.getBox().getTotalWidthGain();
						// The content width leaves out the box gain and is never negative.
						int contentWidth = System.Math.Max(0, cellWidth - gain);
						if (info.view is BlockView)
						{
							((BlockView)info.view).predictWidth(contentWidth);
						}
						else
						{
							info.view.setContentWidth(contentWidth);
						}
						info.view.performLayout(true);
						info.width = cellWidth;
					}
					// Compares the height the cell needs with the height its rows and inner
					// spacings give so far.
					int need = info.view.getOuterHeight();
					int have = spacing * (info.rowSpan - 1);
					for (int r = info.row; r < info.row + info.rowSpan; r++)
					{
						have += rowHeights[r];
					}
					if (need > have)
					{
						// Only the last covered row grows: a cell needing 100 over rows of 30 and
						// 40 at spacing 2 has 72, so the second row becomes 68.
						rowHeights[info.row + info.rowSpan - 1] += need - have;
					}
				}
			}
			for (int i = 0; i < childPositions.size(); i++)
			{
				CellPositionInfo info = (CellPositionInfo)childPositions.get(i);
				// x is the leading spacing plus each earlier column and the spacing after it; y is
				// built the same way from the row heights.
				int x = spacing;
				for (int c = 0; c < info.column; c++)
				{
					x += columnWidths[c] + spacing;
				}
				int y = spacing;
				for (int r = 0; r < info.row; r++)
				{
					y += rowHeights[r] + spacing;
				}
				int height = spacing * (info.rowSpan - 1);
				for (int r = info.row; r < info.row + info.rowSpan; r++)
				{
					height += rowHeights[r];
				}
				info.x = x;
				info.y = y;
				info.height = height;
				// The cell fills the rows it spans, so its background and borders do too.
				info.view.setSize(info.width, height);
			}
			// Grid height is the leading spacing plus each row and the spacing after it: rows 30
			// and 68 at spacing 2 give 102.
			int total = spacing;
			for (int r = 0; r < rowCount; r++)
			{
				total += rowHeights[r] + spacing;
			}
			// A table without rows is 0 high, without the lone spacing.
			if (rowCount == 0)
			{
				total = 0;
			}
			// setFinalHight settles the CSS height from adjustHeight against the grid height; the
			// table's content size then takes the resulting current height.
			int cssHeight = adjustHeight();
			span = new Rectangle(0, 0, width, total);
			setFinalHight(cssHeight, total, span);
			table.setSizeContent(width, getCurrentHeight());
			return span;
		}

		/// <summary>Column widths for the room: the minimum widths, the rest shared towards the preferred widths, what is left after that in proportion to them.</summary>
		private int[] columnWidthsFor(int room)
		{
			// Works on a copy so the minimum widths stay for later layouts. Example: minimums [20,
			// 30], preferred [50, 30] and room 100 leave 50 with 30 wanted, so the first column
			// gets all 30, giving [50, 30]. The other 20 splits as 20·50/80 = 12 and 20·30/80 = 7,
			// and the last column takes the remainder 1, giving [62, 38].
			int[] widths = (int[])minColumnWidths.Clone();
			int left = room;
			int wanted = 0;
			for (int c = 0; c < columnCount; c++)
			{
				left -= widths[c];
				wanted += prefColumnWidths[c] - minColumnWidths[c];
			}
			// When the room does not cover the minimums, the columns keep their minimum widths and
			// the grid comes out wider than the room.
			if (left <= 0 || columnCount == 0)
			{
				return widths;
			}
			if (wanted > 0)
			{
				int give = System.Math.Min(left, wanted);
				int given = 0;
				for (int c = 0; c < columnCount; c++)
				{
					// Long arithmetic keeps the product from overflowing int; each share rounds
					// down and the last column takes the remainder, so exactly give is handed out.
					int part = (int)((long)give * (prefColumnWidths[c] - minColumnWidths[c]) / wanted);
					widths[c] += part;
					given += part;
				}
				widths[columnCount - 1] += give - given;
				left -= give;
			}
			if (left > 0)
			{
				int prefTotal = 0;
				for (int c = 0; c < columnCount; c++)
				{
					prefTotal += prefColumnWidths[c];
				}
				int given = 0;
				for (int c = 0; c < columnCount; c++)
				{
					// With all preferred widths zero, the rest is split evenly, the remainder
					// again going to the last column.
					int part = prefTotal > 0 ? (int)((long)left * prefColumnWidths[c] / prefTotal) : left / columnCount;
					widths[c] += part;
					given += part;
				}
				widths[columnCount - 1] += left - given;
			}
			return widths;
		}

		public override void layoutVerticalAlign(int align, int baselineOffset)
		{
			// The align argument is not used; every cell aligns its content with the same baseline
			// offset.
			for (int i = 0; i < childPositions.size(); i++)
			{
				((PositionInfo)childPositions.get(i)).view.performLayoutVAlign(baselineOffset);
			}
		}

		public override Rectangle getSpan()
		{
			return span;
		}

		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			Rectangle bounds = a.getBounds();
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				// The first cell whose offset range holds pos maps it, inside a rectangle placed
				// at the cell's offset from the table's origin; a position in no cell returns the
				// table's shape unchanged.
				if (pos >= info.view.getStartOffset() && pos < info.view.getEndOffset())
				{
					Rectangle cell = new Rectangle(bounds.x + info.x, bounds.y + info.y, info.view.getOuterWidth(), info.view.getOuterHeight());
					return info.view.modelToView(pos, cell, b);
				}
			}
			return a;
		}

		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			Rectangle bounds = a.getBounds();
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				Rectangle cell = new Rectangle(bounds.x + info.x, bounds.y + info.y, info.view.getOuterWidth(), info.view.getOuterHeight());
				// The first cell whose rectangle holds the point maps it; a point between cells or
				// outside the grid gives the table's start offset.
				if (cell.contains((int)x, (int)y))
				{
					return info.view.viewToModel(x, y, cell, biasReturn);
				}
			}
			return table.getStartOffset();
		}

		public override ViewPositionInfo getViewForPosition(Point position, Rectangle a)
		{
			return BlockLayout.findViewAt(childPositions, position, a);
		}

		protected internal override void calculateCollapsedMargins()
		{
		}
	}
}
