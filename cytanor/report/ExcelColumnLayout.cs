/*
 * Builds the grid of spreadsheet column boundaries for a report, its subreports and its
 * cross-tabs, and hands the resulting widths to the main renderer. ComputeLayout runs two passes
 * over the same report tree: pass 0 records the left and right edge of each visible element,
 * background section and framed subreport in the shared SpanTracker, and pass 1 turns those
 * recorded positions into column indexes and span counts. Between the passes the first column is
 * anchored at zero, cross-tab columns and row labels are fitted into the grid, and over-wide
 * columns are split. Each element's positions live in a LayoutState2 kept in its CustomData,
 * created in pass 0 and read in pass 1, so the passes must run in that order.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.renderer;

namespace cytanor.report
{
	[Serializable]
	public class ExcelColumnLayout : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Root renderer. It receives the final widths and cross-tab layouts, and it gets the start
		/// and end cell maps when a subreport uses multiple columns.
		/// </summary>
		private CrossTabRenderer mainRenderer;

		/// <summary>
		/// Sorted set of column boundary positions shared with every renderer that is not on
		/// demand. Pass 0 adds to it, and later steps look up indexes in it.
		/// </summary>
		private SpanTracker columns;

		/// <summary>
		/// One Excel width per gap between neighbouring boundaries. It has 256 slots filled with
		/// -1, and only as many as there are gaps get overwritten.
		/// </summary>
		private int[] columnWidths;

		/// <summary>
		/// Maps each section to the element list that sortAndFilterSectionElements returned in pass
		/// 0, so pass 1 can put the elements back in that order.
		/// </summary>
		private java.util.Hashtable sortedElements;

		/// <summary>
		/// Cross-tabs found in pass 0, in the order they were met. The table index used in the
		/// cross-tab arrays below follows this order.
		/// </summary>
		private java.util.ArrayList crossTabs;

		/// <summary>
		/// Holds one row-label position array per cross-tab. BuildCrossTabLayouts rewrites the
		/// entries to column indexes and then drops the list.
		/// </summary>
		private IntArrayList crossTabColumnPositions;

		/// <summary>
		/// Boundaries of the cross-tab data columns, spaced crossTabColumnWidth apart and stepping
		/// leftward from the rightmost one.
		/// </summary>
		private SpanTracker crossTabColumns;

		/// <summary>
		/// For each entry in crossTabColumns, the index of the same position in columns.
		/// </summary>
		private int[] crossTabColumnIndexes;

		/// <summary>
		/// One column index array per cross-tab: its start column, then its row-label columns, then
		/// its data columns.
		/// </summary>
		private IntArrayList crossTabLayouts;

		/// <summary>
		/// Width taken from the last column header of the first cross-tab. It stays -1 until
		/// InitializeCrossTabMetrics finds a header.
		/// </summary>
		private int crossTabColumnWidth;

		/// <summary>
		/// Column index of the last cross-tab data column, or -1 when there are no cross-tabs.
		/// </summary>
		private int lastCrossTabColumnIndex;

		/// <summary>
		/// Horizontal cell margin of the first cross-tab, doubled so it covers both sides. It is
		/// added to every row-label width.
		/// </summary>
		private int cellMargins;

		/// <summary>
		/// Multi-column cell maps, keyed by component. They are created by the first multi-column
		/// report, then shared with that report and, for a subreport, with the main renderer.
		/// </summary>
		private java.util.Hashtable startCells;

		private java.util.Hashtable endCells;

		/// <summary>
		/// Elements skipped in pass 0 because they overlap or fall outside the column limit. Each
		/// section drops them after its element loop.
		/// </summary>
		private java.util.List removedElements;

		private java.util.ArrayList processedElements;

		/// <summary>
		/// Maps a subreport renderer to the section that holds its subreport element. It lets
		/// elements inside the subreport register the parent section with the main renderer.
		/// </summary>
		internal java.util.Map subreportSections;

		/// <summary>
		/// Starts every width slot at -1 and gives the renderer the same SpanTracker, so the
		/// boundaries it later reads are the ones built here.
		/// </summary>
		internal ExcelColumnLayout(CrossTabRenderer renderer)
		{
			sortedElements = new java.util.Hashtable();
			crossTabColumnWidth = -1;
			lastCrossTabColumnIndex = -1;
			removedElements = null;
			processedElements = new java.util.ArrayList();
			subreportSections = new java.util.HashMap();
			mainRenderer = renderer;
			columnWidths = new int[256];
			for (int i = 0; i < 256; i++)
			{
				columnWidths[i] = -1;
			}
			columns = new SpanTracker();
			renderer.SetColumnPositions(columns);
		}

		/// <summary>
		/// Pass 0 gathers raw positions, and the cross-tab step adds its own positions to the grid.
		/// Pass 1 then resolves positions to indexes, and widths are computed only once the grid is
		/// complete.
		/// </summary>
		internal virtual void ComputeLayout()
		{
			LayoutReport(mainRenderer, 0, 0, 0, -1, null, -1);
			AdjustFirstColumn();
			LayoutCrossTabs();
			LayoutReport(mainRenderer, 0, 0, 1, -1, null, -1);
			ComputeColumnWidths();
			mainRenderer.SetSource(columnWidths, crossTabLayouts, crossTabColumnWidth, lastCrossTabColumnIndex);
		}

		/// <summary>
		/// Acts only in pass 0, so a cross-tab is recorded once even though both passes reach it.
		/// The collections are created on first use, and every cross-tab gets wrapping and repeated
		/// row labels.
		/// </summary>
		internal virtual void AddCrossTab(int pass, CrossTabRenderer report, CrossTab crossTab)
		{
			if (pass == 0)
			{
				if (crossTabs == null)
				{
					crossTabs = new java.util.ArrayList();
					crossTabColumnPositions = new IntArrayList();
					crossTabColumns = new SpanTracker();
					crossTabLayouts = new IntArrayList();
				}
				report.SetCrossTabs(crossTabs);
				crossTabs.add(crossTab);
				CrossTabOptions options = crossTab.getOptions();
				options.setWrapEnabled(true);
				options.setRepeatRowLabels(true);
			}
		}

		/// <summary>
		/// Lays out each section of a visible area and adds up their return values into offsetY. A
		/// suppress flag hides the area only when no suppress formula exists, because a formula can
		/// decide at run time. The drill-down engine uses its own pair of flags.
		/// </summary>
		private int LayoutArea(Area area, int offsetX, int offsetY, int pass, int maxWidth, CrossTabRenderer.CellArray cells, int fixedWidth)
		{
			bool visible = mainRenderer.getEngine().isDrillDownEngine()
				? !(area.isSuppressOnDrillDown() && area.getSuppressOnDrillDownFormula() == null)
				: !(area.isSuppress() && area.getSuppressFormula() == null);
			if (visible)
			{
				for (int i = 0; i < area.Sections.Length; i++)
				{
					Section section = area.Sections[i];
					offsetY += LayoutSection(section, offsetX, offsetY, pass, maxWidth, cells, fixedWidth);
				}
			}
			return offsetY;
		}

		/// <summary>
		/// Computes the right edge of each row label. Without indenting, each nonzero width from
		/// index 1 is added to a running x that starts at the cross-tab's left offset; for example,
		/// offset 500 and widths [300,400,0,600] give [800,900,-1,1500]. A missing label is marked
		/// -1, and index 0 is worked out on its own. With indenting there are only two slots,
		/// filled from the first two nonzero widths.
		/// </summary>
		private int[] ComputeRowLabelPositions(CrossTab crossTab, int[] widths)
		{
			bool indent = crossTab.getRows().getIndentLabel();
			int count = !indent ? widths.Length : 2;
			if (count == 0)
			{
				return null;
			}
			int[] positions = new int[count];
			LayoutState2 state = (LayoutState2)crossTab.CustomData;
			if (indent)
			{
				int filled = 0;
				for (int i = 0; i < widths.Length; i++)
				{
					if (widths[i] != 0)
					{
						// Indented labels all share one width, so each slot is an offset plus a
						// width rather than a running sum.
						positions[filled++] = state.GetLeftOffset() + widths[i];
						if (filled == count)
						{
							break;
						}
					}
				}
				// When only one nonzero width was found, the second slot copies the first.
				if (filled < count)
				{
					positions[count - 1] = positions[count - 2];
				}
			}
			else
			{
				int x = state.GetLeftOffset();
				bool anyColumn = false;
				for (int i = 1; i < widths.Length; i++)
				{
					if (widths[i] != 0)
					{
						x += widths[i];
						positions[i] = x;
						anyColumn = true;
					}
					else
					{
						positions[i] = -1;
					}
				}
				// Label 0 ends at its own width. When it has no width and no other label exists,
				// the first column header's x position stands in for it. When other labels exist,
				// it is marked -1.
				if (widths[0] != 0)
				{
					positions[0] = state.GetLeftOffset() + widths[0];
				}
				else if (!anyColumn)
				{
					if (crossTab.getColumns().size() > 0 && crossTab.getColumns().get(0).getX() > 0)
					{
						positions[0] = state.GetLeftOffset() + crossTab.getColumns().get(0).getX();
					}
					else
					{
						BaseUtils.error("Cannot set column 0 : no data available");
					}
				}
				else
				{
					positions[0] = -1;
				}
			}
			return positions;
		}

		/// <summary>
		/// Does the per-section work of both passes. In pass 0 it sets the column limit and
		/// multi-column cells, registers the section edges when the section has a background, and
		/// registers the left and right edge of each element, row by row. In pass 1 it resolves
		/// each registered component into column indexes through ResolveSpan, and then restores the
		/// element order saved in pass 0. It returns 0 on every path.
		/// </summary>
		private int LayoutSection(Section section, int offsetX, int offsetY, int pass, int maxWidth, CrossTabRenderer.CellArray cells, int fixedWidth)
		{
			bool suppressed = mainRenderer.getEngine().isDrillDownEngine()
				? section.isSuppressOnDrillDown() && section.getSuppressOnDrillDownFormula() == null
				: section.isSuppress() && section.getSuppressFormula() == null;
			int columnLimit = -1;
			bool useCells = false;
			CrossTabRenderer sectionRenderer = (CrossTabRenderer)section.Renderer;
			if (pass == 0)
			{
				// The sorted list is kept so pass 1 can call RestoreElementOrder. Elements in pass
				// 0 are visited in the order that getElements returns.
				java.util.List sorted = section.sortAndFilterSectionElements(80, true, true);
				if (sorted != null)
				{
					sortedElements.put(section, sorted);
				}
				if (sectionRenderer.IsRegionVisible(section))
				{
					// The current row of a subreport is capped by the width passed from its
					// parent.
					if (maxWidth > 0 && sectionRenderer.subreportId != 0)
					{
						sectionRenderer.SetCurrentRow(Math.Min(maxWidth, sectionRenderer.GetCurrentRow()));
					}
					columnLimit = sectionRenderer.getReportProperties().ColumnWidth;
					// Multi-column formatting gives each repeated column a start x, spaced by the
					// padding that InitializeMultiColumn set.
					if (sectionRenderer.getReportProperties().FormatMultipleColumns)
					{
						InitializeMultiColumn(sectionRenderer);
						int[] starts = new int[sectionRenderer.GetCurrentColumn()];
						for (int i = 0; i < starts.Length; i++)
						{
							starts[i] = offsetX + sectionRenderer.GetPadding() * i;
						}
						if (cells == null)
						{
							cells = new CrossTabRenderer.CellArray(0);
						}
						cells.SetColumns(starts, false);
					}
				}
				// The limit is the report's column width, capped by maxWidth when maxWidth is
				// positive. If that yields -1, the section width is used.
				if (columnLimit == -1 || (maxWidth > 0 && columnLimit > maxWidth))
				{
					columnLimit = maxWidth;
				}
				if (columnLimit == -1)
				{
					columnLimit = section.width;
				}
				useCells = cells != null;
				// A background section claims its whole width as one span, from offsetX to offsetX
				// plus fixedWidth, or plus columnLimit when fixedWidth is -1.
				if (!suppressed && HasBackground(section))
				{
					section.CustomData = new LayoutState2();
					int width = fixedWidth == -1 ? columnLimit : fixedWidth;
					if (useCells)
					{
						mainRenderer.ApplyCellValues(section, offsetX, true, cells, columnLimit);
						mainRenderer.ApplyCellValues(section, offsetX + width, false, cells, columnLimit);
					}
					else
					{
						((LayoutState2)section.CustomData).SetLeftOffset(columns.AddPosition(offsetX, 160));
						((LayoutState2)section.CustomData).SetTopOffset(columns.AddPosition(offsetX + width, 160));
					}
				}
			}
			else
			{
				// Pass 1 resolves the section's own span from the positions stored in pass 0.
				processedElements.clear();
				if (!suppressed && HasBackground(section))
				{
					ResolveSpan(section);
				}
			}
			int lastY = -1;
			Element previous = null;
			bool closePrevious = true;
			bool pendingEnd = false;
			int previousX = 0;
			bool previousIsLine = false;
			Element[] elements = section.getElements();
			int count = elements.Length;
			// Trailing always-suppressed elements are dropped from the count, so the last counted
			// element is one that gets laid out and closes the row.
			while (count > 0 && elements[count - 1].Suppress && elements[count - 1].getSuppressFormula() == null)
			{
				count--;
			}
			// A suppressed section still lays out elements of type 37 or 38 whose end section is
			// another section, so they stay in the grid. If there are none, the section
			// contributes nothing.
			if (suppressed)
			{
				java.util.ArrayList lines = new java.util.ArrayList();
				for (int i = 0; i < elements.Length; i++)
				{
					Element element = elements[i];
					if (element.Suppress && element.getSuppressFormula() == null)
					{
						continue;
					}
					if (element.type == 37 || element.type == 38)
					{
						AbstractLineElement line = (AbstractLineElement)element;
						if (line.getEndSection() != section)
						{
							lines.add(element);
						}
					}
				}
				if (lines.size() > 0)
				{
					count = lines.size();
					elements = new Element[count];
					for (int i = 0; i < count; i++)
					{
						elements[i] = (Element)lines.get(i);
					}
				}
				else
				{
					return 0;
				}
			}
			for (int index = 0; index < count; index++)
			{
				bool isLine = false;
				bool isLineOrBox = false;
				Element element = elements[index];
				// A suppressed element in the middle is simply skipped. The trimming above should
				// leave none at the end, so one found there is reported as an error.
				if (element.Suppress && element.getSuppressFormula() == null)
				{
					if (index == count - 1)
					{
						BaseUtils.error("the last element in the section list is suppressed");
					}
					continue;
				}
				if (pass == 0)
				{
					element.CustomData = new LayoutState2();
				}
				switch (element.type)
				{
				case 37:
				case 38:
					if (pass == 0)
					{
						// Elements of type 37 and 38 store a second point, so their width and
						// height are derived from it before any edge is used.
						element.width = ((AbstractLineElement)element).getX2() - element.XPosition;
						element.Height = ((AbstractLineElement)element).getY2() - element.YPosition;
					}
					isLine = element.type == 37;
					isLineOrBox = true;
					break;
				case 35:
					break;
				case 36:
					if (pass == 0)
					{
						// A field whose value type is 4, 6, 7 or 8 gets HorAlign 3 when no
						// alignment is set. Other fields get HorAlign 1 when none is set or when
						// the renderer forces it.
						if (IsRightAlignedField((FieldElement)element))
						{
							if (element.HorAlign == 0)
							{
								element.HorAlign = 3;
							}
						}
						else if (element.HorAlign == 0 || mainRenderer.ForceLeftAlignment())
						{
							element.HorAlign = 1;
						}
					}
					break;
				case 39:
				{
					// A subreport is laid out recursively at its own position plus the current
					// offsets. It only gets its own span when it draws a frame or is on demand. It
					// then closes the element before it and continues, so it never becomes the
					// previous element itself.
					Subreport subreport = (Subreport)element;
					CrossTabRenderer subRenderer = FindSubreport(subreport);
					if (subRenderer == null)
					{
						// FindSubreport has already reported the missing renderer, so the element
						// is skipped.
						continue;
					}
					if (pass == 0)
					{
						if (!subRenderer.isOnDemand())
						{
							subRenderer.SetColumnPositions(columns);
						}
						subRenderer.SetLeftOffset2(subreport.XPosition);
						if (HasVisibleFrame(subreport) || subRenderer.isOnDemand())
						{
							int x = subreport.XPosition;
							if (useCells)
							{
								mainRenderer.ApplyCellValues(subreport, x, true, cells, columnLimit);
								mainRenderer.ApplyCellValues(subreport, x + subreport.getWidth(), false, cells, columnLimit);
							}
							else
							{
								((LayoutState2)subreport.CustomData).SetLeftOffset(columns.AddPosition(x, 160));
								((LayoutState2)subreport.CustomData).SetTopOffset(columns.AddPosition(x + subreport.getWidth(), 160));
							}
						}
					}
					else if (HasVisibleFrame(subreport) || subRenderer.isOnDemand())
					{
						ResolveSpan(subreport);
					}
					if (!subRenderer.getReportProperties().FormatMultipleColumns)
					{
						subRenderer.getReportProperties().MultiColumnEnabled = false;
					}
					subRenderer.hasMultiColumn = subRenderer.getReportProperties().ColumnWidth > 0 && subRenderer.getReportProperties().MultiColumnEnabled;
					if (!subRenderer.isOnDemand())
					{
						LayoutReport(subRenderer, element.XPosition + offsetX, element.YPosition + offsetY, pass, columnLimit, cells, subreport.getWidth());
					}
					if (closePrevious && previous != null && previous.type != 49)
					{
						if (useCells)
						{
							mainRenderer.ApplyCellValues(previous, previous.getWidth(), false, cells, columnLimit);
						}
						else
						{
							((LayoutState2)previous.CustomData).SetTopOffset(columns.AddPosition(previousX + previous.getWidth(), 160));
						}
					}
					pendingEnd = false;
					continue;
				}
				case 49:
					AddCrossTab(pass, sectionRenderer, (CrossTab)element);
					break;
				case 42:
				case 46:
				case 48:
				case 68:
					// These element types turn on wrapping. They register the section with the
					// main renderer, or register the parent section when they sit inside a
					// subreport.
					mainRenderer.SetWrapEnabled(true);
					if (section.Renderer.IsMainReport())
					{
						mainRenderer.AddSection(section);
					}
					else
					{
						Section parent = (Section)subreportSections.get(section.Renderer);
						if (parent == null)
						{
							BaseUtils.error("parent section is not defined");
						}
						else
						{
							mainRenderer.AddSection(parent);
						}
					}
					break;
				default:
					continue;
				}
				// Pass 1 only resolves spans. All position work below belongs to pass 0.
				if (pass == 1)
				{
					ResolveSpan(element);
					processedElements.add(element);
					continue;
				}
				if (pass != 0)
				{
					continue;
				}
				bool verticalLine = isLine && element.getWidth() == 0;
				// In multi-column mode, an element that starts past the column limit is skipped,
				// and one that crosses the limit is shortened to fit.
				if (useCells && columnLimit != -1)
				{
					if (element.XPosition > columnLimit)
					{
						pendingEnd = true;
						SkipElement(element);
						continue;
					}
					if (element.XPosition + element.getWidth() > columnLimit)
					{
						element.width = columnLimit - element.XPosition;
					}
				}
				int left = element.XPosition + offsetX;
				int right = left + element.getWidth();
				LayoutState2 state = (LayoutState2)element.CustomData;
				// The first element at a new y position starts a new row. It registers its left
				// edge, and the element before it is closed at its own right edge, snapped near
				// that element's left boundary.
				if (element.YPosition != lastY)
				{
					lastY = element.YPosition;
					if (useCells)
					{
						mainRenderer.ApplyCellValues(element, element.XPosition, true, cells, columnLimit);
					}
					else
					{
						state.SetLeftOffset(columns.AddPosition(left, 160));
					}
					if (closePrevious && previous != null && previous.type != 49)
					{
						if (useCells)
						{
							mainRenderer.ApplyCellValues(previous, previous.getWidth(), false, cells, columnLimit);
						}
						else
						{
							LayoutState2 previousState = (LayoutState2)previous.CustomData;
							previousState.SetTopOffset(columns.AddPositionNear(previousX + previous.getWidth(), previousState.GetLeftOffset(), 0, 160));
						}
					}
					pendingEnd = false;
					previousX = left;
					previousIsLine = isLineOrBox;
				}
				else
				{
					// Within a row, the tolerance is the smaller element width, capped at 80. For
					// example, with widths 100 and 50 the tolerance is 50, and an element whose
					// right edge lies within 100 of the previous element's left edge is treated as
					// an overlap and skipped, unless either element is of type 37 or 38.
					int tolerance = Math.Min(Math.Min(previous.getWidth(), element.getWidth()), 80);
					if (Math.Abs(previousX - right) < tolerance * 2 && previous.type != 37 && previous.type != 38 && element.type != 37 && element.type != 38)
					{
						SkipElement(element);
						continue;
					}
					int previousRight = previousX + previous.getWidth();
					if (useCells)
					{
						mainRenderer.ApplyCellValues(element, element.XPosition, true, cells, columnLimit);
					}
					else if (!previousIsLine && left - previousX > 20)
					{
						state.SetLeftOffset(columns.AddPositionNear(left, previousX, tolerance, 160));
					}
					else
					{
						state.SetLeftOffset(columns.AddPosition(left, 160));
					}
					if (closePrevious)
					{
						// The previous element keeps its own right edge when a gap of over 160
						// separates it from this element and it is itself wider than 160.
						// Otherwise it ends where this element starts, so the two share a boundary
						// instead of making a thin column.
						if (Math.Abs(left - previousRight) > 160 && previous.getWidth() > 160 && previous.type != 39)
						{
							if (useCells)
							{
								mainRenderer.ApplyCellValues(previous, previous.getWidth(), false, cells, columnLimit);
							}
							else
							{
								((LayoutState2)previous.CustomData).SetTopOffset(columns.AddPosition(previousRight, 160));
							}
						}
						else if (useCells)
						{
							CrossTabRenderer.CellArray start = (CrossTabRenderer.CellArray)startCells.get(element);
							endCells.put(previous, start);
						}
						else
						{
							((LayoutState2)previous.CustomData).SetTopOffset(state.GetLeftOffset());
						}
					}
					previousX = left;
					previousIsLine = isLineOrBox;
					pendingEnd = false;
				}
				// The last counted element closes its own right edge. Types 37 and 46 add it
				// directly, and other types snap it near their start.
				if (index == count - 1 && element.type != 49)
				{
					if (useCells)
					{
						sectionRenderer.ApplyCellValues(element, element.getWidth(), false, cells, columnLimit);
					}
					else
					{
						int start = state.GetLeftOffset();
						if (element.type != 37)
						{
							if (element.type == 46)
							{
								state.SetTopOffset(columns.AddPosition(right, 160));
							}
							else
							{
								state.SetTopOffset(columns.AddPositionNear(right, start, 0, 160));
							}
						}
						else
						{
							state.SetTopOffset(columns.AddPosition(right, 160));
						}
					}
				}
				previous = element;
				closePrevious = element.type != 49;
				// A vertical line of width 0 ends where it starts. It also clears closePrevious,
				// so the next element does not move its end.
				if (element.type == 37 && verticalLine)
				{
					closePrevious = false;
					if (useCells)
					{
						CrossTabRenderer.CellArray start = (CrossTabRenderer.CellArray)startCells.get(element);
						endCells.put(element, start);
					}
					else
					{
						state.SetTopOffset(state.GetLeftOffset());
					}
				}
			}
			if (pass == 1)
			{
				java.util.List sorted = (java.util.List)sortedElements.get(section);
				if (sorted != null)
				{
					section.RestoreElementOrder(sorted);
				}
			}
			else
			{
				// A pending end means the last laid-out element was followed only by skipped
				// elements, so its right edge is still open and is closed here.
				if (pendingEnd && previous != null && previous.type != 49 && closePrevious)
				{
					if (useCells)
					{
						mainRenderer.ApplyCellValues(previous, previous.getWidth(), false, cells, columnLimit);
					}
					else
					{
						((LayoutState2)previous.CustomData).SetTopOffset(columns.AddPosition(previousX + previous.getWidth(), 160));
					}
				}
				// Skipped elements are removed only after the loop, so the section's element list
				// is not changed while it is being walked.
				RemoveSkippedElements(section);
			}
			return 0;
		}

		/// <summary>
		/// Runs once per report that has a nonzero column width and multiple columns enabled. It
		/// fits as many columns as the page allows; for example, width 2000, gap 100 and page 9000
		/// give (9000+100)/2100 = 4 columns. It creates the shared start and end cell maps on first
		/// use.
		/// </summary>
		private void InitializeMultiColumn(CrossTabRenderer report)
		{
			if (report.getReportProperties().ColumnWidth == 0 || !report.getReportProperties().MultiColumnEnabled)
			{
				return;
			}
			// A nonzero current column means this report was already set up.
			if (report.GetCurrentColumn() != 0)
			{
				return;
			}
			int columnWidth = report.getReportProperties().ColumnWidth + report.getReportProperties().ColumnGap;
			report.SetPadding(columnWidth);
			int pageWidth = report.GetCurrentRow();
			if (pageWidth < columnWidth)
			{
				BaseUtils.warning("excel export: multilabel width is greater as page width");
			}
			int columnCount = (pageWidth + report.getReportProperties().ColumnGap) / columnWidth;
			report.SetCurrentColumn(columnCount);
			if (startCells == null)
			{
				startCells = new java.util.Hashtable();
				endCells = new java.util.Hashtable();
			}
			report.SetStartCells(startCells);
			report.SetEndCells(endCells);
			if (report.subreportId != 0)
			{
				mainRenderer.SetStartCells(startCells);
				mainRenderer.SetEndCells(endCells);
			}
		}

		/// <summary>
		/// Visits the areas in print order: report header, page header, group headers from outer to
		/// inner, details, group footers from inner to outer, report footer, page footer. Only
		/// groups that have both a field and the relevant area are included.
		/// </summary>
		private int LayoutReport(CrossTabRenderer report, int offsetX, int offsetY, int pass, int maxWidth, CrossTabRenderer.CellArray cells, int fixedWidth)
		{
			if (report.reportHeaderArea != null)
			{
				offsetY = LayoutArea(report.reportHeaderArea, offsetX, offsetY, pass, maxWidth, cells, fixedWidth);
			}
			if (report.pageHeaderArea != null)
			{
				offsetY = LayoutArea(report.pageHeaderArea, offsetX, offsetY, pass, maxWidth, cells, fixedWidth);
			}
			for (int i = 0; i < report.GetGroups().Length; i++)
			{
				Group group = report.GetGroups()[i];
				if (group.getField() != null && group.Header != null)
				{
					offsetY = LayoutArea(group.Header, offsetX, offsetY, pass, maxWidth, cells, fixedWidth);
				}
			}
			int y = LayoutArea(report.detailArea, offsetX, offsetY, pass, maxWidth, cells, fixedWidth);
			int end = report.GetGroups().Length;
			// Walks the groups backwards. Each group with a footer lays out the qualifying footers
			// between it and the last group already handled, so every qualifying footer is visited
			// once, innermost first.
			for (int i = report.GetGroups().Length - 1; i >= 0; i--)
			{
				Group group = report.GetGroups()[i];
				if (group.getField() != null && group.Footer != null)
				{
					for (int j = end - 1; j >= i; j--)
					{
						Group inner = report.GetGroups()[j];
						if (inner.getField() != null && inner.Footer != null)
						{
							y = LayoutArea(inner.Footer, offsetX, y, pass, maxWidth, cells, fixedWidth);
						}
					}
					end = i;
				}
			}
			if (report.reportFooterArea != null)
			{
				y = LayoutArea(report.reportFooterArea, offsetX, y, pass, maxWidth, cells, fixedWidth);
			}
			if (report.pageFooterArea != null)
			{
				y = LayoutArea(report.pageFooterArea, offsetX, y, pass, maxWidth, cells, fixedWidth);
			}
			return y;
		}

		/// <summary>
		/// Returns null when no multi-column report has created the cell maps, which sends
		/// ResolveSpan down its plain-position branch.
		/// </summary>
		private CrossTabRenderer.CellArray GetCellArray(object key, bool start)
		{
			if (start)
			{
				if (startCells == null)
				{
					return null;
				}
				return (CrossTabRenderer.CellArray)startCells.get(key);
			}
			if (endCells == null)
			{
				return null;
			}
			return (CrossTabRenderer.CellArray)endCells.get(key);
		}

		/// <summary>
		/// When more than one label exists and the gap is over 160, the gap is spread as growing
		/// shifts over the positive positions from index 1. For example, gap 600 over 3 labels
		/// gives step 200, and 1000, 2000, 3000 become 1200, 2400, 3600. Whatever remains up to
		/// target is then added to the chosen index.
		/// </summary>
		private int DistributeWidth(int[] positions, int difference, int target, int count, int index, bool indent)
		{
			if (count > 1 && Math.Abs(difference) > 160)
			{
				int step = difference / count;
				if (step != 0)
				{
					int last = 0;
					int shift = 0;
					for (int i = 1; i < positions.Length; i++)
					{
						if (positions[i] > 0)
						{
							shift += step;
							positions[i] += shift;
							last = positions[i];
						}
					}
					difference = target - last;
				}
			}
			positions[index] += difference;
			return positions[index];
		}

		/// <summary>
		/// Turns the pixel positions into column indexes. Each table's start position becomes an
		/// index in crossTabColumns, and each cross-tab column becomes an index in columns. Each
		/// table's layout array is then assembled, and the helper lists are released, so this must
		/// run exactly once per layout.
		/// </summary>
		private void BuildCrossTabLayouts(int[] positions, int[] labelCounts)
		{
			for (int i = 0; i < positions.Length; i++)
			{
				int index = crossTabColumns.IndexOf(positions[i]);
				if (index == -1)
				{
					BaseUtils.error("index out of bound in table " + i);
				}
				positions[i] = index;
			}
			crossTabColumnIndexes = new int[crossTabColumns.size()];
			int column = -1;
			for (int i = 0; i < crossTabColumns.size(); i++)
			{
				int position = crossTabColumns.GetPosition(i);
				column = columns.IndexOf(position);
				if (column == -1)
				{
					BaseUtils.error("index out of bound in table " + i);
				}
				crossTabColumnIndexes[i] = column;
			}
			lastCrossTabColumnIndex = column;
			for (int table = 0; table < crossTabColumnPositions.size(); table++)
			{
				int[] labels = crossTabColumnPositions.elementAt(table);
				int labelCount = labelCounts[table];
				// The size is the start column plus one slot per label plus every cross-tab
				// column. One more slot is added when no label exists but label 0 has a position.
				int size = 1 + labelCount + crossTabColumns.size() - 1;
				if (labelCount == 0 && labels[0] > 0)
				{
					size++;
				}
				int[] layout = new int[size];
				int next = 0;
				layout[next++] = GetCrossTabStartColumn(table);
				int end = labels.Length - 1;
				for (int i = 1; i < end; i++)
				{
					int position = labels[i];
					if (position != -1)
					{
						int labelColumn = columns.IndexOf(position);
						if (labelColumn == -1)
						{
							BaseUtils.error("index of row label " + i + " of table " + table + " = -1");
						}
						labels[i] = labelColumn;
						layout[next++] = labelColumn;
					}
				}
				// A table's data columns run from its own first cross-tab column to the rightmost
				// one. Narrower tables therefore start further into crossTabColumns.
				for (int i = positions[table]; i < crossTabColumns.size(); i++)
				{
					layout[next++] = crossTabColumnIndexes[i];
				}
				crossTabLayouts.addElement(layout);
			}
			crossTabColumnPositions = null;
			crossTabColumns = null;
		}

		/// <summary>
		/// Moves each table's row-label end to the first cross-tab column at or right of it,
		/// falling back to the last column. A gap of a full column width or more is reported. For
		/// non-indented tables the shift is spread over the labels by DistributeWidth, and each
		/// label position is added to the grid.
		/// </summary>
		private void AlignCrossTabColumns(int[] positions, int[] labelCounts, int[] widestIndexes)
		{
			for (int table = 0; table < positions.Length; table++)
			{
				int[] labels = crossTabColumnPositions.elementAt(table);
				int right = positions[table];
				int column = 0;
				int columnCount = crossTabColumns.size();
				for (; column < columnCount; column++)
				{
					if (right <= crossTabColumns.GetPosition(column))
					{
						if (right <= crossTabColumns.GetPosition(column) - crossTabColumnWidth)
						{
							BaseUtils.error("xls export : wrong column distance table " + table);
						}
						break;
					}
				}
				if (column == columnCount && columnCount > 0)
				{
					column = columnCount - 1;
				}
				int columnPosition = crossTabColumns.GetPosition(column);
				bool indent = ((CrossTab)crossTabs.get(table)).getRows().getIndentLabel();
				if (indent)
				{
					positions[table] = columnPosition;
				}
				else
				{
					int difference = columnPosition - right;
					positions[table] = DistributeWidth(labels, difference, columnPosition, labelCounts[table], widestIndexes[table], indent);
					if (labelCounts[table] >= 2)
					{
						int last = !indent ? labels.Length - 1 : labels.Length;
						int tolerance = 160;
						int lastPosition = -1;
						int index = last;
						while (index >= 0)
						{
							if ((lastPosition = labels[index]) > 0)
							{
								break;
							}
							index--;
						}
						// Labels are added from right to left. A label within 160 of the rightmost
						// one gets a tolerance just below their distance, so it is not merged into
						// the rightmost column.
						for (int i = index - 1; i > 0; i--)
						{
							if (labels[i] > 0)
							{
								if (!indent && lastPosition - labels[i] <= tolerance)
								{
									tolerance = lastPosition - labels[i] - 2;
								}
								labels[i] = columns.AddPosition(labels[i], tolerance);
								tolerance = 160;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts a component's stored positions into indexes. RightOffset gets the start column,
		/// SpanCount the end column, and BottomOffset the count of columns between them; for
		/// example, start 3 and end 6 give 2 and 6. An end at or before the start collapses to a
		/// single column. Multi-column components use their resolved cell arrays instead.
		/// </summary>
		private void ResolveSpan(ReportComponent component)
		{
			CrossTabRenderer.CellArray start = GetCellArray(component, true);
			LayoutState2 state = (LayoutState2)component.CustomData;
			if (start != null)
			{
				start.Resolve(columns);
				state.SetRightOffset(start.GetColumnIndex());
				CrossTabRenderer.CellArray end = (CrossTabRenderer.CellArray)endCells.get(component);
				int endColumn;
				if (end != null)
				{
					end.Resolve(columns);
					endColumn = end.GetColumnIndex();
				}
				else
				{
					endColumn = columns.IndexOf(state.GetTopOffset());
				}
				if (endColumn > state.GetRightOffset())
				{
					state.SetBottomOffset(endColumn - state.GetRightOffset() - 1);
					state.SetSpanCount(endColumn);
				}
				else
				{
					state.SetBottomOffset(0);
					state.SetSpanCount(state.GetRightOffset());
				}
			}
			else
			{
				state.SetRightOffset(columns.IndexOf(state.GetLeftOffset()));
				int endColumn;
				// A cross-tab has no stored right edge, so its end is the last boundary at or
				// before its left offset plus its width, and never before its start.
				if (component.type != 49)
				{
					endColumn = columns.IndexOf(state.GetTopOffset());
				}
				else
				{
					int candidate = columns.IndexAtOrBefore(state.GetLeftOffset() + component.getWidth());
					endColumn = candidate < state.GetRightOffset() ? state.GetRightOffset() : candidate;
				}
				if (endColumn > state.GetRightOffset())
				{
					state.SetSpanCount(endColumn);
					state.SetBottomOffset(endColumn - state.GetRightOffset() - 1);
				}
				else
				{
					state.SetBottomOffset(0);
					state.SetSpanCount(state.GetRightOffset());
				}
			}
		}

		/// <summary>
		/// Matches a subreport element to a renderer by subreport id. A match inherits the
		/// on-demand flag and the main renderer's current row, and its parent section is recorded.
		/// A missing match logs an error and returns null.
		/// </summary>
		private CrossTabRenderer FindSubreport(Subreport subreport)
		{
			CrossTabRenderer found = null;
			for (int i = 0; i < mainRenderer.subReports.size(); i++)
			{
				CrossTabRenderer candidate = (CrossTabRenderer)mainRenderer.subReports.get(i);
				if (candidate.subreportId == subreport.SubreportId)
				{
					found = candidate;
					if (subreport.isOnDemand())
					{
						found.setOnDemand(true);
					}
					break;
				}
			}
			if (found == null)
			{
				BaseUtils.error("xls export: subreport not found");
			}
			else
			{
				found.SetCurrentRow(mainRenderer.GetCurrentRow());
				Section parent = subreport.ParentSection;
				subreportSections.put(found, parent);
			}
			return found;
		}

		/// <summary>
		/// For each cross-tab, stores the label positions, the number of real labels from index 1,
		/// the widest label end and its index. If no label from index 1 is set, label 0 gives the
		/// widest end.
		/// </summary>
		private void CollectCrossTabColumns(int[] positions, int[] labelCounts, int[] widestIndexes)
		{
			for (int table = 0; table < crossTabs.size(); table++)
			{
				CrossTab crossTab = (CrossTab)crossTabs.get(table);
				// Metrics come from the first cross-tab only, so every table shares one column
				// width and one margin.
				if (table == 0)
				{
					InitializeCrossTabMetrics(crossTab);
				}
				int[] widths = ComputeRowLabelWidths(crossTab);
				int[] labels = ComputeRowLabelPositions(crossTab, widths);
				int labelCount = 0;
				int widest = 0;
				int widestIndex = 0;
				for (int i = 1; i < labels.Length; i++)
				{
					if (labels[i] != -1)
					{
						labelCount++;
						if (labels[i] > widest)
						{
							widest = labels[i];
							widestIndex = i;
						}
					}
				}
				if (widestIndex == 0)
				{
					if (labels[0] != -1)
					{
						widest = labels[0];
					}
					else
					{
						BaseUtils.error("excel export: first column position not defined");
					}
				}
				labelCounts[table] = labelCount;
				positions[table] = widest;
				widestIndexes[table] = widestIndex;
				crossTabColumnPositions.addElement(labels);
			}
		}

		/// <summary>
		/// A subreport draws a frame when its background is non-transparent or set by formula, or
		/// when it has a fore color together with any border style, each of which may also come
		/// from a formula.
		/// </summary>
		private bool HasVisibleFrame(Subreport subreport)
		{
			java.awt.Color background = ColorUtils.toJavaColor(subreport.getBackColor());
			if ((background != null && background.getAlpha() != 0)
				|| subreport.BackColorFormula != null
				|| ((subreport.ForeColor != -1 || subreport.ForeColorFormula != null)
					&& (subreport.LeftLineStyle != 0 || subreport.LeftLineStyleFormula != null
						|| subreport.TopLineStyle != 0 || subreport.TopLineStyleFormula != null
						|| subreport.RightLineStyle != 0 || subreport.RightLineStyleFormula != null
						|| subreport.BottomLineStyle != 0 || subreport.BottomLineStyleFormula != null)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Column index of a cross-tab's left offset, as stored for it in pass 0.
		/// </summary>
		private int GetCrossTabStartColumn(int table)
		{
			CrossTab crossTab = (CrossTab)crossTabs.get(table);
			return columns.IndexOf(((LayoutState2)crossTab.CustomData).GetLeftOffset());
		}

		/// <summary>
		/// Only the value types 4, 6, 7 and 8 count, and only when the field's own type is neither
		/// 10 nor 12.
		/// </summary>
		private bool IsRightAlignedField(FieldElement fieldElement)
		{
			if (fieldElement.getField() != null)
			{
				int valueType = fieldElement.getField().getValueType();
				switch (valueType)
				{
				case 4:
				case 6:
				case 7:
				case 8:
					if (fieldElement.getField().type != 10 && fieldElement.getField().type != 12)
					{
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Sets the right edge shared by all cross-tabs: a new boundary at the widest label end
		/// when that lies 160 or more past the current last one. From there it steps left by the
		/// column width while the narrowest label end still fits; for example, right 10000, width
		/// 1500 and min 6000 give 10000, 8500 and 7000.
		/// </summary>
		private void CreateCrossTabColumns(int[] positions)
		{
			int right = columns.size() <= 0 ? 0 : columns.GetPosition(columns.size() - 1);
			int min = positions[0];
			int max = min;
			for (int i = 1; i < positions.Length; i++)
			{
				if (positions[i] > max)
				{
					max = positions[i];
				}
				else if (positions[i] < min)
				{
					min = positions[i];
				}
			}
			if (max >= right + 160)
			{
				right = max;
				columns.AppendPosition(right);
			}
			crossTabColumns = new SpanTracker();
			crossTabColumns.AppendPosition(right);
			int position = right;
			while (crossTabColumnWidth > 0 && min <= position - crossTabColumnWidth)
			{
				position -= crossTabColumnWidth;
				int column = columns.AddPosition(position, 160);
				// Storing the value returned from columns keeps each cross-tab boundary equal to a
				// boundary that columns actually holds, which BuildCrossTabLayouts later looks up.
				crossTabColumns.AddPosition(column, 0);
			}
		}

		internal virtual void InitializeCrossTabMetrics(CrossTab crossTab)
		{
			if (crossTabColumnWidth == -1)
			{
				CrossTabHeaderList headers = crossTab.getColumns();
				cellMargins = crossTab.getOptions().getCellMarginsX() * 2;
				if (headers.size() != 0)
				{
					crossTabColumnWidth = headers.get(headers.size() - 1).getWidth();
				}
			}
		}

		/// <summary>
		/// Each label width is the width of its field element, or failing that of its text, plus
		/// the cell margins. Suppressed labels, a first label under a suppressed grand total, and
		/// labels with no width give 0. With indenting, every nonzero width becomes the largest
		/// width plus its indent; for example, widths 1000, 800 and 600 with indent 200 become 1000
		/// each.
		/// </summary>
		private int[] ComputeRowLabelWidths(CrossTab crossTab)
		{
			CrossTabHeaderList rows = crossTab.getRows();
			int[] widths = new int[rows.size()];
			int maxIndentedWidth = 0;
			int level = 0;
			for (int i = 0; i < widths.Length; i++)
			{
				CrossTabHeader header = rows.get(i);
				if (BorderMetrics.HasSuppressGroupLabel(header) || (i == 0 && BorderMetrics.HasSuppressTotal(rows.getGrandTotal())))
				{
					widths[i] = 0;
				}
				else
				{
					if (header.getFieldElement() != null)
					{
						widths[i] = header.getFieldElement().getWidth() + cellMargins;
					}
					else if (header.getText() != null && header.getText().getWidth() > 0)
					{
						widths[i] = header.getText().getWidth() + cellMargins;
					}
					else
					{
						BaseUtils.warning(new java.lang.StringBuilder().append("width  of row[").append(i).append("] not defined ").append(header.getText()).toString());
						widths[i] = 0;
					}
					if (rows.getIndentLabel())
					{
						int width = widths[i] + level * rows.getIndentLabelSize();
						if (width > maxIndentedWidth)
						{
							maxIndentedWidth = width;
						}
						level++;
					}
				}
			}
			if (rows.getIndentLabel())
			{
				for (int i = 0; i < widths.Length; i++)
				{
					if (widths[i] != 0)
					{
						widths[i] = maxIndentedWidth;
					}
				}
			}
			return widths;
		}

		/// <summary>
		/// Removes only the skipped elements that this section holds. A failed removal is logged as
		/// a warning, and the list is cleared afterwards for the next section.
		/// </summary>
		private void RemoveSkippedElements(Section section)
		{
			if (removedElements != null)
			{
				for (int i = 0; i < removedElements.size(); i++)
				{
					Element element = (Element)removedElements.get(i);
					try
					{
						if (section.contains(element))
						{
							section.remove(element);
						}
					}
					catch (Exception ex)
					{
						Exception mapped = IKVM.Runtime.ByteCodeHelper.MapException<Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						BaseUtils.warning(mapped);
					}
				}
				removedElements.clear();
			}
		}

		/// <summary>
		/// True when the section's background is non-transparent or comes from a formula.
		/// </summary>
		private bool HasBackground(Section section)
		{
			java.awt.Color background = ColorUtils.toJavaColor(section.getBackColor());
			if ((background != null && background.getAlpha() != 0) || section.BackColorFormula != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// When the first boundary lies more than 200 from the left edge, a boundary at 0 is added,
		/// so the first column starts at the sheet edge.
		/// </summary>
		private void AdjustFirstColumn()
		{
			if (columns.size() > 0)
			{
				int first = columns.GetPosition(0);
				if (first > 200)
				{
					columns.AddPosition(0, 0);
				}
			}
		}

		/// <summary>
		/// The order matters. Cross-tab columns must exist before wide gaps are split, and label
		/// alignment needs the split grid. With no cross-tabs, only the split runs.
		/// </summary>
		private void LayoutCrossTabs()
		{
			if (crossTabs != null)
			{
				int count = crossTabs.size();
				if (count != 0)
				{
					int[] positions = new int[count];
					int[] labelCounts = new int[count];
					int[] widestIndexes = new int[count];
					CollectCrossTabColumns(positions, labelCounts, widestIndexes);
					CreateCrossTabColumns(positions);
					SplitWideColumns();
					AlignCrossTabColumns(positions, labelCounts, widestIndexes);
					BuildCrossTabLayouts(positions, labelCounts);
					return;
				}
			}
			SplitWideColumns();
		}

		private void ComputeColumnWidths()
		{
			// More than 256 boundaries exceed the sheet's column count, so layout stops with a
			// ReportException.
			if (columns != null && columns.size() > 256)
			{
				string message = "The maximal column count in the Excel-97 is 256. The calculated column count for this report is greater: " + columns.size();
				throw new ReportException(message, crossTabColumnWidth);
			}
			int previous = 0;
			int index = 0;
			for (int i = 0; i < columns.size(); i++)
			{
				int position = columns.GetPosition(i);
				if (i == 0)
				{
					previous = columns.GetPosition(i);
				}
				else
				{
					// Each width is the gap between neighbouring boundaries in Excel units; for
					// example, boundaries 0, 1440 and 3000 give widths for 1440 and 1560.
					columnWidths[index++] = CrossTabRenderer.ConvertToExcelWidth(position - previous);
					previous = position;
				}
			}
		}

		/// <summary>
		/// Adds a boundary every 15000 inside any gap wider than that; for example, a gap of 32000
		/// gets two new boundaries and keeps 2000 at the end. Walking from the right keeps the
		/// lower indexes still to be visited valid as boundaries are inserted.
		/// </summary>
		private void SplitWideColumns()
		{
			for (int i = columns.size() - 2; i >= 0; i--)
			{
				int distance = columns.GetPosition(i + 1) - columns.GetPosition(i);
				int position = columns.GetPosition(i);
				while (distance > 15000)
				{
					position += 15000;
					columns.AddPosition(position, 160);
					distance -= 15000;
				}
			}
		}

		/// <summary>
		/// The list is created on first use, and RemoveSkippedElements empties it after each
		/// section.
		/// </summary>
		private void SkipElement(Element element)
		{
			if (removedElements == null)
			{
				removedElements = new java.util.ArrayList();
			}
			removedElements.add(element);
		}

		/// <summary>
		/// Writes the object's state through the runtime's serialization helper.
		/// </summary>
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		/// <summary>
		/// Restores state written by GetObjectData.
		/// </summary>
		protected ExcelColumnLayout(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
