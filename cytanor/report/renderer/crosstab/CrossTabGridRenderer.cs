/*
 * Draws a laid-out cross-tab grid through a controller in two passes. LayoutCell stores the layout
 * and origin and resets three maps. CollectGridLines then walks every grid position, adding each
 * cell's top and left edges, plus bottom and right edges in the last row and column, to line maps
 * keyed by format, where segments meeting end to end in the same direction are joined. It also
 * adds each cell's rectangle to a background map keyed by color. DrawGrid then opens the cross tab
 * on the controller, fills the backgrounds, renders description and content cells, closes the
 * cross tab, and issues the merged lines before closing the summary.
 */
namespace cytanor.report.renderer.crosstab
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class CrossTabGridRenderer : global::cytanor.report.renderer.crosstab.CrossTabTableBuilder
	{
		/// <summary>
		/// Receives every drawing call; DrawGrid fixes the order of its Begin and End calls.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.renderer.doc.controller.ICrossTabGridController controller;

		/// <summary>
		/// layout, origin and the three maps are overwritten on each LayoutCell call and are only
		/// meaningful during that call's CollectGridLines and DrawGrid.
		/// </summary>
		private global::cytanor.report.renderer.crosstab.CrossTabGridLayout layout;

		private int originX;

		private int originY;

		/// <summary>
		/// Color value mapped to the region made of all cell rectangles with that color, so each
		/// color is filled with one shape.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Integer;Lcom/solrivik/report/renderer/crosstab/k$b;>;")]
		private global::java.util.Map backgrounds;

		/// <summary>
		/// Format mapped to its horizontal segments; merging only happens between segments in the
		/// same list, that is, under formats that are equal as map keys.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Lcom/solrivik/report/CrossTabGridLineFormat;Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/k$a;>;>;")]
		private global::java.util.Map horizontalLines;

		/// <summary>
		/// Same as horizontalLines, but filled by AddVerticalLine and drawn after all horizontal
		/// lines.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Lcom/solrivik/report/CrossTabGridLineFormat;Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/k$a;>;>;")]
		private global::java.util.Map verticalLines;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTab crossTab;

		/// <summary>
		/// Passes the cell layout to the base builder; the cross tab is kept only to hand it to
		/// RenderCrossTab.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 130, 106, 104, 
			104
		})]
		public CrossTabGridRenderer(global::cytanor.report.CrossTab crossTab, global::cytanor.report.renderer.crosstab.CrossTabLayout2 cellLayout, global::cytanor.report.renderer.doc.controller.ICrossTabGridController controller) : base(cellLayout)
		{
			this.controller = controller;
			this.crossTab = crossTab;
		}

		/// <summary>
		/// Only chooses the map; GridLineSegment decides orientation from the coordinates, not from
		/// which map the line is in.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 72, 130, 118
		})]
		private void AddHorizontalLine(int x1, int y1, int x2, int y2, global::cytanor.report.CrossTabGridLineFormat format)
		{
			this.AddLine(x1, y1, x2, y2, format, this.horizontalLines);
		}

		/// <summary>
		/// Records one edge under its format. It creates the segment list on first use, then merges
		/// the line into the first stored segment it continues, or else appends it as a new
		/// segment.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(IIIILcom/solrivik/report/CrossTabGridLineFormat;Ljava/util/Map<Lcom/solrivik/report/CrossTabGridLineFormat;Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/k$a;>;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 65, 66, 115, 194, 
			112, 105, 103, 209, 112, 
			127, 16, 106, 106, 130, 
			131, 127, 8
		})]
		private void AddLine(int x1, int y1, int x2, int y2, global::cytanor.report.CrossTabGridLineFormat format, global::java.util.Map lines)
		{
			// A null format or a fully transparent color would draw nothing, so no segment is
			// stored for it.
			if (format == null || global::cytanor.lib.util.ColorUtils.getAlpha(format.color) == 0)
			{
				return;
			}
			global::java.util.List list = (global::java.util.List)lines.get(format);
			if (list == null)
			{
				list = new global::java.util.ArrayList();
				lines.put(format, list);
			}
			global::java.awt.geom.Line2D.Float line = new global::java.awt.geom.Line2D.Float(x1, y1, x2, y2);
			global::java.util.Iterator iterator = list.iterator();
			// Example: stored (0,10)-(50,10) plus new (50,10)-(80,10) become one segment
			// (0,10)-(80,10). Only one pass is made, so two stored segments bridged by a new line
			// stay separate.
			while (iterator.hasNext())
			{
				global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment segment = (global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment)iterator.next();
				if (segment.CanMerge(line))
				{
					segment.Merge(line);
					return;
				}
			}
			// No stored segment shares an endpoint in the same direction, so the line starts its
			// own segment.
			list.add(new global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment(line, format));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 69, 130, 118
		})]
		private void AddVerticalLine(int x1, int y1, int x2, int y2, global::cytanor.report.CrossTabGridLineFormat format)
		{
			this.AddLine(x1, y1, x2, y2, format, this.verticalLines);
		}

		/// <summary>
		/// Walks the grid row by row, tracking the pixel offset of the current position. For each
		/// non-null cell it works out a span, so that edges and background cover every spanned
		/// column and row. Spanned cells use their own spans, description cells span GetRowLevels
		/// columns and GetColumnLevels rows, and any other cell covers one position.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 123, 162, 99, 163, 
			107, 107, 112, 104, 100, 
			100, 106, 106, 106, 106, 
			108, 106, 106, 138, 107, 
			139, 110, 206, 153, 185, 
			141, 106, 123, 38, 198, 
			141, 106, 123, 38, 230, 
			69, 150, 231, 20, 234, 
			110, 103, 227, 16, 234, 
			114
		})]
		private void CollectGridLines(int[] columnWidths, int[] rowHeights)
		{
			int offsetX = 0;
			int offsetY = 0;
			for (int row = 0; row < rowHeights.Length; row++)
			{
				for (int column = 0; column < columnWidths.Length; column++)
				{
					global::cytanor.report.renderer.crosstab.CrossTabCell cell = this.layout.GetCell(column, row);
					if (cell != null)
					{
						int columnSpan = 1;
						int rowSpan = 1;
						if (cell is global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)
						{
							global::cytanor.report.renderer.crosstab.CrossTabSpannedCell spanned = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)cell;
							columnSpan = spanned.GetColumnSpan();
							rowSpan = spanned.GetRowSpan();
						}
						else
						{
							if (cell is global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout)
							{
								global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout description = (global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout)cell;
								columnSpan = description.GetRowLevels();
								rowSpan = description.GetColumnLevels();
							}
						}
						// Position is the origin plus the widths and heights of earlier columns
						// and rows. Example: widths {40,60}, heights {20,30} and origin (10,5) put
						// the cell at column 1, row 1 at (50,25).
						int x = this.originX + offsetX;
						int y = this.originY + offsetY;
						// With the example widths, a cell spanning two columns from column 0 gets
						// 40 + 60 = 100.
						int width = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(columnWidths, column, column + columnSpan);
						int height = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(rowHeights, row, row + rowSpan);
						// Top and left edges sit at the cell's own origin; an edge shared with a
						// neighbour below or to the right comes from that neighbour's top or left
						// line, not from this cell.
						this.AddHorizontalLine(x, y, x + width, y, cell.GetTopLine());
						this.AddVerticalLine(x, y, x, y + height, cell.GetLeftLine());
						// Only a cell whose span reaches the last row adds a bottom edge, moved up
						// by its line size so that it stays inside the grid: y 25, height 30 and
						// size 2 put the line at y 53.
						if (row + rowSpan - 1 == rowHeights.Length - 1)
						{
							int bottomSize = cell.GetBottomLineSize();
							this.AddHorizontalLine(x, y + height - bottomSize, x + width, y + height - bottomSize, cell.GetBottomLine());
						}
						// The right edge is inset the same way: x 50, width 60 and size 2 give a
						// line at x 108.
						if (column + columnSpan - 1 == columnWidths.Length - 1)
						{
							int rightSize = cell.GetRightLineSize();
							this.AddVerticalLine(x + width - rightSize, y, x + width - rightSize, y + height, cell.GetRightLine());
						}
						// The background covers the full spanned rectangle, including the area
						// under the edges.
						this.AddBackground(x, y, width, height, cell.getBackColor());
					}
					// Offsets advance for every position, even where GetCell returns null, so
					// later cells keep their grid positions; offsetX restarts at each row.
					offsetX += columnWidths[column];
				}
				offsetY += rowHeights[row];
				offsetX = 0;
			}
		}

		/// <summary>
		/// Emits the drawing in a fixed order: BeginCrosstab, RenderCrossTab for the whole grid,
		/// background fills, BeginSummary, one call per description or content cell, EndCrosstab,
		/// all horizontal and then all vertical lines, and EndSummary. It returns what
		/// RenderCrossTab returned. A ReportException thrown along the way leaves the later closing
		/// calls unmade.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 106, 66, 172, 107, 
			107, 191, 2, 105, 127, 
			8, 122, 163, 172, 100, 
			100, 109, 109, 114, 104, 
			106, 139, 106, 138, 127, 
			4, 114, 138, 106, 106, 
			112, 176, 110, 141, 110, 
			173, 138, 106, 116, 180, 
			242, 72, 106, 174, 138, 
			114, 138, 106, 103, 167, 
			105, 141, 105, 173, 138, 
			116, 148, 242, 72, 106, 
			174, 170, 234, 159, 174, 
			236, 160, 84, 106, 228, 
			159, 170, 236, 160, 89, 
			172, 127, 11, 127, 2, 
			122, 99, 163, 127, 11, 
			127, 2, 122, 99, 131, 
			140
		})]
		private int DrawGrid(int[] columnWidths, int[] rowHeights)
		{
			this.controller.BeginCrosstab();
			// The grid's full size; widths {40,60} and heights {20,30} give 100 by 50.
			int totalWidth = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(columnWidths, 0, columnWidths.Length);
			int totalHeight = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(rowHeights, 0, rowHeights.Length);
			int result = this.controller.RenderCrossTab(this.originX, this.originY, totalWidth, totalHeight, this.crossTab);
			// LayoutCell sets backgrounds before this runs; each color region is filled with a
			// single DrawShape call.
			if (this.backgrounds != null)
			{
				global::java.util.Iterator iterator = this.backgrounds.values().iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.BackgroundRegion region = (global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.BackgroundRegion)iterator.next();
					this.controller.DrawShape(region.GetShape(), region.getColor());
				}
			}
			this.controller.BeginSummary();
			int offsetX = 0;
			int offsetY = 0;
			for (int row = 0; row < rowHeights.Length; row++)
			{
				for (int column = 0; column < columnWidths.Length; column++)
				{
					global::cytanor.report.renderer.crosstab.CrossTabCell cell = this.layout.GetCell(column, row);
					if (cell != null)
					{
						if (cell is global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout)
						{
							// Description cells are drawn at the grid origin rather than at the
							// cell offset, with a border adornment built from the cell.
							global::cytanor.report.renderer.doc.Adornment adornment = this.BuildBorderFormat(cell);
							global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout description = (global::cytanor.report.renderer.crosstab.CrossTabDescriptionLayout)cell;
							global::cytanor.report.CrossTabDescriptionSection descriptionSection = description.getDescriptionSection();
							this.controller.DrawDescription(descriptionSection, description.getHeight(), adornment, this.originX, this.originY);
						}
						else if (cell is global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)
						{
							global::cytanor.report.renderer.crosstab.CrossTabSpannedCell spanned = (global::cytanor.report.renderer.crosstab.CrossTabSpannedCell)cell;
							int columnSpan = spanned.GetColumnSpan();
							int rowSpan = spanned.GetRowSpan();
							// Size covers the whole span. When the span reaches the last column or
							// row, the right or bottom line size is removed, so content ends where
							// CollectGridLines placed those inset lines.
							int width = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(columnWidths, column, column + columnSpan);
							int height = global::cytanor.report.renderer.crosstab.ArrayUtil.SumRange(rowHeights, row, row + rowSpan);
							if (column + columnSpan - 1 == columnWidths.Length - 1)
							{
								width -= spanned.GetRightLineSize();
							}
							if (row + rowSpan - 1 == rowHeights.Length - 1)
							{
								height -= spanned.GetBottomLineSize();
							}
							// Bounds are read before PlaceInInsets and set back afterwards,
							// whether or not the element is suppressed, so the cell keeps its
							// bounds whatever placement set.
							global::java.awt.Rectangle bounds = spanned.GetBounds();
							global::java.awt.Insets insets = spanned.getInsets();
							// Content is placed at the grid position shifted by the cell's left
							// and top insets; the width and height passed on are not reduced by
							// those insets here.
							int cellX = this.originX + offsetX + insets.left;
							int cellY = this.originY + offsetY + insets.top;
							global::cytanor.report.Element element = spanned.PlaceInInsets(cellX, cellY, width, height);
							// A suppressed element is still placed but is not passed to the
							// controller.
							if (!global::cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressed(element))
							{
								this.controller.RenderElement(element);
							}
							spanned.SetBounds(bounds);
						}
						else
						{
							// Single-position cells follow the same steps, using one column width
							// and one row height; cells of any other type draw nothing in this
							// pass.
							if (cell is global::cytanor.report.renderer.crosstab.CrossTabCell3)
							{
								global::cytanor.report.renderer.crosstab.CrossTabCell3 single = (global::cytanor.report.renderer.crosstab.CrossTabCell3)cell;
								global::java.awt.Insets singleInsets = single.getInsets();
								int singleWidth = columnWidths[column];
								int singleHeight = rowHeights[row];
								if (column == columnWidths.Length - 1)
								{
									singleWidth -= single.GetRightLineSize();
								}
								if (row == rowHeights.Length - 1)
								{
									singleHeight -= single.GetBottomLineSize();
								}
								global::java.awt.Rectangle singleBounds = single.GetBounds();
								int singleX = this.originX + offsetX + singleInsets.left;
								int singleY = this.originY + offsetY + singleInsets.top;
								global::cytanor.report.Element singleElement = single.PlaceInInsets(singleX, singleY, singleWidth, singleHeight);
								if (!global::cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressed(singleElement))
								{
									this.controller.RenderElement(singleElement);
								}
								single.SetBounds(singleBounds);
							}
						}
					}
					offsetX += columnWidths[column];
				}
				offsetY += rowHeights[row];
				offsetX = 0;
			}
			// Lines are issued after EndCrosstab and after every cell, so they follow all cell
			// content in the controller's call order; the order of lists taken from a HashMap is
			// not fixed.
			this.controller.EndCrosstab();
			global::java.util.Iterator horizontalIterator = this.horizontalLines.values().iterator();
			while (horizontalIterator.hasNext())
			{
				global::java.util.List list = (global::java.util.List)horizontalIterator.next();
				global::java.util.Iterator segmentIterator = list.iterator();
				while (segmentIterator.hasNext())
				{
					global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment segment = (global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment)segmentIterator.next();
					this.controller.DrawGridLine(segment.GetLine(), segment.GetFormat());
				}
			}
			// Vertical segments are sent only after every horizontal one.
			global::java.util.Iterator verticalIterator = this.verticalLines.values().iterator();
			while (verticalIterator.hasNext())
			{
				global::java.util.List verticalList = (global::java.util.List)verticalIterator.next();
				global::java.util.Iterator verticalSegmentIterator = verticalList.iterator();
				while (verticalSegmentIterator.hasNext())
				{
					global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment verticalSegment = (global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.GridLineSegment)verticalSegmentIterator.next();
					this.controller.DrawGridLine(verticalSegment.GetLine(), verticalSegment.GetFormat());
				}
			}
			this.controller.EndSummary();
			return result;
		}

		/// <summary>
		/// Adds a cell rectangle to the region for its color, creating the region on first use; a
		/// color of -1 adds nothing. Colors are keyed by their int value, so cells with the same
		/// value share one region and one fill call.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 57, 66, 102, 130, 
			137, 112, 115, 100, 152, 
			138
		})]
		private void AddBackground(int x, int y, int width, int height, int color)
		{
			if (color == -1)
			{
				return;
			}
			global::java.lang.Integer key = global::java.lang.Integer.valueOf(color);
			global::java.awt.geom.Rectangle2D.Float rectangle = new global::java.awt.geom.Rectangle2D.Float(x, y, width, height);
			global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.BackgroundRegion region = (global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.BackgroundRegion)this.backgrounds.get(key);
			if (region == null)
			{
				this.backgrounds.put(key, new global::cytanor.report.renderer.crosstab.CrossTabGridRenderer.BackgroundRegion(rectangle, color));
			}
			else
			{
				region.AddRectangle(rectangle);
			}
		}

		/// <summary>
		/// Entry point from the base builder. It stores the layout and origin and gives each call
		/// fresh maps so nothing carries over from an earlier grid. It must collect before drawing,
		/// because DrawGrid only reads what CollectGridLines filled.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 128, 98, 104, 104, 
			136, 104, 136, 108, 108, 
			140, 105
		})]
		protected internal override int LayoutCell(global::cytanor.report.renderer.crosstab.CrossTabGridLayout gridLayout, int x, int y)
		{
			this.layout = gridLayout;
			this.originX = x;
			this.originY = y;
			int[] columnWidths = gridLayout.ColumnWidths();
			int[] rowHeights = gridLayout.RowHeights();
			this.backgrounds = new global::java.util.HashMap();
			this.horizontalLines = new global::java.util.HashMap();
			this.verticalLines = new global::java.util.HashMap();
			this.CollectGridLines(columnWidths, rowHeights);
			return this.DrawGrid(columnWidths, rowHeights);
		}

		/// <summary>
		/// Casts the untyped layout and delegates; a value of another type throws
		/// InvalidCastException before LayoutCell runs.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::IKVM.Attributes.NameSig("a", "(Lcytanor.report.renderer.crosstab.x;II)I")]
		protected internal int LayoutCellUntyped(object gridLayout, int x, int y)
		{
			return this.LayoutCell((global::cytanor.report.renderer.crosstab.CrossTabGridLayout)gridLayout, x, y);
		}

		/// <summary>
		/// The fill area of one color, built up as a single path of rectangles.
		/// </summary>
		internal class BackgroundRegion : global::java.lang.Object
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private readonly global::java.awt.geom.GeneralPath path;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private readonly int color;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 32, 130, 105, 109, 
				104
			})]
			internal BackgroundRegion(global::java.awt.geom.Rectangle2D rectangle, int color)
			{
				this.path = new global::java.awt.geom.GeneralPath(rectangle);
				this.color = color;
			}

			/// <summary>
			/// connect is true when the rectangle intersects the path so far; GeneralPath then
			/// joins the rectangle's first point to the current path with a line instead of
			/// starting a new subpath.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 29, 66, 110, 112
			})]
			internal virtual void AddRectangle(global::java.awt.geom.Rectangle2D rectangle)
			{
				bool connect = this.path.intersects(rectangle);
				this.path.append(rectangle, connect);
			}

			[global::IKVM.Attributes.LineNumberTable(461)]
			internal virtual global::java.awt.Shape GetShape()
			{
				return this.path;
			}

			[global::IKVM.Attributes.LineNumberTable(469)]
			internal virtual int getColor()
			{
				return this.color;
			}
		}

		/// <summary>
		/// A line that grows as pieces with the same format are merged into it; Merge changes the
		/// Line2D in place, so GetLine returns the grown line.
		/// </summary>
		internal class GridLineSegment : global::java.lang.Object
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private readonly global::cytanor.report.CrossTabGridLineFormat format;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private readonly global::java.awt.geom.Line2D line;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private readonly bool horizontal;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 50, 98, 105, 104, 
				104, 110
			})]
			internal GridLineSegment(global::java.awt.geom.Line2D line, global::cytanor.report.CrossTabGridLineFormat format)
			{
				this.line = line;
				this.format = format;
				this.horizontal = this.IsHorizontal(line);
			}

			[global::IKVM.Attributes.LineNumberTable(380)]
			internal virtual global::cytanor.report.CrossTabGridLineFormat GetFormat()
			{
				return this.format;
			}

			[global::IKVM.Attributes.LineNumberTable(388)]
			internal virtual global::java.awt.geom.Line2D GetLine()
			{
				return this.line;
			}

			/// <summary>
			/// True when the lines meet head to tail in either direction and are both horizontal or
			/// both not. (0,10)-(50,10) and (50,10)-(80,10) merge; (0,10)-(50,10) and
			/// (0,10)-(-30,10) only share a start point and do not.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 41, 162, 127, 18, 
				127, 4, 163
			})]
			internal virtual bool CanMerge(global::java.awt.geom.Line2D other)
			{
				if (this.line.getP2().equals(other.getP1()) || this.line.getP1().equals(other.getP2()))
				{
					if (this.horizontal && this.IsHorizontal(other))
					{
						return true;
					}
					if (!this.horizontal && !this.IsHorizontal(other))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Extends the end when other starts where this line ends, or else extends the start
			/// when other ends where this line starts; if neither endpoint matches, the line stays
			/// unchanged.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 37, 66, 121, 127, 
				0, 121, 159, 0
			})]
			internal virtual void Merge(global::java.awt.geom.Line2D other)
			{
				if (this.line.getP2().equals(other.getP1()))
				{
					this.line.setLine(this.line.getP1(), other.getP2());
					return;
				}
				if (this.line.getP1().equals(other.getP2()))
				{
					this.line.setLine(other.getP1(), this.line.getP2());
				}
			}

			/// <summary>
			/// Equal y values count as horizontal, so a zero-length line counts as horizontal and
			/// any sloped line is grouped with the vertical ones in CanMerge.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(397)]
			private bool IsHorizontal(global::java.awt.geom.Line2D other)
			{
				return other.getY1() == other.getY2();
			}
		}
	}
}
