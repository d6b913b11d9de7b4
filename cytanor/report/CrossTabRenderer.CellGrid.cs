/*
 * Turns a cross-tab's block elements into spreadsheet cells. Elements leave the row bands for
 * RowEntries, or for SectionEntries when they are image cells. Each element claims grid cells in
 * CellGrid. A row-by-row walk of that grid then emits content cells, border-only cells, and
 * finally image cells plus filler cells for the extra rows an image covers. Border data sit in two
 * grids: StyleGrid is read at rows j and j+1 for a cell's top and bottom edges, and MergeGrid at
 * columns c and c+1 for its left and right edges. Renderers with a nonzero subreportId pass
 * grid-line and current-index requests up to their parent, and CloneRenderer hands a clone this
 * renderer's row list and workbook writer.
 */
using cytanor.config;
using System;

namespace cytanor.report
{
	internal partial class CrossTabRenderer : ReportRendererBase, cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder
	{
		/// <summary>
		/// Places every element of RowEntries except kind 3 on CellGrid; only kind-2 elements also
		/// write into MergeGrid.
		/// </summary>
		private void ApplyCellLayout()
		{
			for (int i = 0; i < RowEntries.size(); i++)
			{
				BlockElement element = (BlockElement)RowEntries.get(i);
				if (BlockElement.GetKind(element) != 3)
				{
					BorderCache[][] mergeGrid = ((BlockElement.GetKind(element) == 2) ? MergeGrid : null);
					// The block below runs only when the element got a grid position. If its
					// stored row or column differs from TopRow/Left, an error is logged but processing
					// still goes on with TopRow/Left.
					if (BlockElement.RegisterOnGrid(element, CellGrid, mergeGrid, StyleGrid))
					{
						if (BlockElement.GetPlacedRow(element) != element.TopRow || BlockElement.GetPlacedColumn(element) != element.Left)
						{
							BaseUtils.error("xls export : values are not initialised");
						}
						// Grid lookups go through cE, so the grid column may differ from the
						// element's Left.
						int column = cE(element.Left);
						CellGridEntry entry = CellGrid[element.TopRow][column];
						// The anchor counts as taken when another element holds it, unless that
						// element is a kind-1 CellBox with value type -1731, the type
						// BuildCellGrid's images pass requires.
						if (element != CellGridEntry.GetElement(entry) && (BlockElement.GetKind(CellGridEntry.GetElement(entry)) != 1 || ((CellBox)CellGridEntry.GetElement(entry)).valueType != -1731))
						{
							bool escape = false;
							int extend = 1;
							// On a clash the element is moved to a free rectangle. When none is
							// found, its placement is left cleared, and BuildCellGrid then has no
							// placed position for it.
							java.awt.Rectangle rectangle = FindFreePart(element, escape, extend != 0, mergeGrid, StyleGrid);
							BlockElement.ClearPlacement(element);
							if (rectangle != null)
							{
								// SetPlacement takes start column, end column, start row and end
								// row, so the rectangle's x and width become columns and its y and
								// height become rows.
								BlockElement.SetPlacement(element, rectangle.x, rectangle.x + rectangle.width, rectangle.y, rectangle.y + rectangle.height);
							}
						}
						else
						{
							// The anchor cell is free or already this element's own, so the
							// element takes the full range from TopRow to BottomRow-1 and from Left to
							// Right-1. Its placed columns are sheet columns, as checked above.
							int lastColumn = cE(element.Right);
							AssignCells(element, element.TopRow, column, element.BottomRow - 1, lastColumn - 1, mergeGrid, StyleGrid);
							BlockElement.ClearPlacement(element);
							BlockElement.SetPlacement(element, element.Left, element.Left + PageWidth, element.TopRow, element.TopRow + PageHeight);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills PendingCrossTabs with one null slot per row, emits cells row by row through
		/// InsertRowNode, then drops every row whose slot is still null at the end.
		/// </summary>
		private void BuildCellGrid()
		{
			if (PendingCrossTabs == null)
			{
				PendingCrossTabs = new java.util.ArrayList();
			}
			else
			{
				PendingCrossTabs.clear();
			}
			for (int i = MaxColumnIndex; i < MaxSpanIndex; i++)
			{
				PendingCrossTabs.add(null);
			}
			// rowStart and rowEnd are the row's bounds from RowBreakList. With breaks [0, 255,
			// 510], row 1 gets 255..510, row 2 gets 510..510, and a row past the list gets 0..0.
			for (int j = MaxColumnIndex; j < MaxSpanIndex; j++)
			{
				int isLastRow = ((j < MaxSpanIndex - 1) ? 0 : 1);
				int rowStart = 0;
				int rowEnd = 0;
				if (j < RowBreakList.size())
				{
					rowStart = RowBreakList.elementAt(j);
					if (j < RowBreakList.size() - 1)
					{
						rowEnd = RowBreakList.elementAt(j + 1);
					}
					else
					{
						rowEnd = rowStart;
					}
				}
				for (int column = DefaultShade; column < MaxRowIndex; column++)
				{
					int isLastColumn = ((column < MaxRowIndex - 1) ? 0 : 1);
					int gridColumn = cE(column);
					CellGridEntry entry = CellGrid[j][gridColumn];
					BorderCache mergeBorder = MergeGrid[j][gridColumn];
					BorderCache styleBorder = StyleGrid[j][gridColumn];
					cytanor.report.ExcelCell cell;
					// Owned entries produce a cell only at the element's placed column. The other
					// columns it spans are skipped, so RepeatCount alone carries the width.
					if (entry != null && CellGridEntry.GetElement(entry) != null && CellGridEntry.IsOwned(entry))
					{
						if (column != BlockElement.GetPlacedColumn(CellGridEntry.GetElement(entry)))
						{
							continue;
						}
						// Span borders are computed once, on the element's first row. Later rows
						// of the same element reuse that SpanInfo.
						if (j == BlockElement.GetPlacedRow(CellGridEntry.GetElement(entry)))
						{
							int width = BlockElement.GetPlacedEndColumn(CellGridEntry.GetElement(entry)) - BlockElement.GetPlacedColumn(CellGridEntry.GetElement(entry));
							int height = BlockElement.GetPlacedEndRow(CellGridEntry.GetElement(entry)) - BlockElement.GetPlacedRow(CellGridEntry.GetElement(entry));
							BlockElement.SetSpanInfo(CellGridEntry.GetElement(entry), GetSpanBorders(j, gridColumn, width, height));
						}
						// SpanInfo is locked only on the element's last placed row, so it stays
						// unlocked while lower rows are still to come.
						if (j == BlockElement.GetPlacedEndRow(CellGridEntry.GetElement(entry)) - 1)
						{
							SpanInfo.SetLocked(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), true);
						}
						else
						{
							SpanInfo.SetLocked(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), false);
						}
						SpanInfo.SetCapacity(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), GetBorderWidth(j, gridColumn));
						SpanInfo.SetHeadIndex(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), GetSpanOrigin(j, gridColumn));
						ClearMergeSpanFlag(j, gridColumn);
						// The right edge is read at gridColumn plus the span size. For example, a
						// 3-column span starting at grid column 5 reads its tail border at column
						// 8.
						SpanInfo.SetTailIndex(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), GetBorderWidth(j, gridColumn + SpanInfo.GetSize(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)))));
						SpanInfo.SetLastPosition(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), GetSpanOrigin(j, gridColumn + SpanInfo.GetSize(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)))));
						ClearMergeSpanFlag(j, gridColumn + SpanInfo.GetSize(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry))));
						int[] sizes = GetColumnFormats(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry)), BlockElement.GetOwner(CellGridEntry.GetElement(entry)), CellGridEntry.GetStyle(entry));
						int minFlags = 0;
						// An entry without content is handled as kind 2, which gives an empty cell
						// with value type 21 that is marked invalid further down.
						switch (CellGridEntry.HasContent(entry) ? BlockElement.GetKind(CellGridEntry.GetElement(entry)) : 2)
						{
						case 1:
						{
							CellBox box = (CellBox)CellGridEntry.GetElement(entry);
							int valueType = box.valueType;
							cytanor.report.ExcelCell.Initialize();
							cell = new cytanor.report.ExcelCell(rowStart, rowEnd, sizes, valueType, box.value, box.GetUrl(), box.IsExpanded(), box.CK);
							cell.NumericValue = box.UT;
							// A -1731 value is logged and given no cell here; such boxes are
							// emitted only through the images lists in the pass below.
							if (valueType == -1731)
							{
								BaseUtils.error("xls export: image reference found");
								continue;
							}
							break;
						}
						case 2:
						{
							int valueType = 21;
							cytanor.report.ExcelCell.Initialize();
							cell = new cytanor.report.ExcelCell(rowStart, rowEnd, sizes, valueType, null, CellGridEntry.GetElement(entry).GetUrl(), CellGridEntry.GetElement(entry).IsExpanded(), false);
							break;
						}
						default:
							continue;
						}
						if (CellGridEntry.GetElement(entry) != null)
						{
							cell.IsComplete = CellGridEntry.GetElement(entry).Ud;
							// RepeatCount counts the extra columns, one less than the span size.
							cell.RepeatCount = SpanInfo.GetSize(BlockElement.GetSpanInfo(CellGridEntry.GetElement(entry))) - 1;
						}
						cell.Column = column;
						if (CellGridEntry.HasContent(entry))
						{
							// Flags holds the extra rows. Placed rows 4 to 7 give 7 - 4 - 1 = 2,
							// and a negative result is clamped to 0.
							cell.Flags = BlockElement.GetPlacedEndRow(CellGridEntry.GetElement(entry)) - BlockElement.GetPlacedRow(CellGridEntry.GetElement(entry)) - 1;
							if (cell.Flags < 0 && minFlags == 0)
							{
								cell.Flags = 0;
							}
						}
						else
						{
							cell.IsValid = false;
						}
					}
					else
					{
						// A border counts as visible only if its cache exists, is not yet marked
						// done, has a nonzero cursor and a last index other than -1.
						int mergeVisible = ((mergeBorder != null && !BorderCache.IsDone(mergeBorder) && BorderCache.GetCursor(mergeBorder) != 0 && BorderCache.GetLastIndex(mergeBorder) != -1) ? 1 : 0);
						int styleVisible = ((styleBorder != null && !BorderCache.IsDone(styleBorder) && BorderCache.GetCursor(styleBorder) != 0 && BorderCache.GetLastIndex(styleBorder) != -1) ? 1 : 0);
						int edgeVisible = 0;
						// On the last row only the border below is checked. The right-hand border
						// is checked only on the last column of the other rows. Both reads need
						// the grids to hold one more row and one more column than are walked.
						if (isLastRow != 0)
						{
							BorderCache bottomBorder = StyleGrid[j + 1][gridColumn];
							edgeVisible = ((bottomBorder != null && BorderCache.GetCursor(bottomBorder) != 0 && BorderCache.GetLastIndex(bottomBorder) != -1) ? 1 : 0);
						}
						else if (edgeVisible == 0 && isLastColumn != 0)
						{
							BorderCache rightBorder = MergeGrid[j][gridColumn + 1];
							edgeVisible = ((rightBorder != null && BorderCache.GetCursor(rightBorder) != 0 && BorderCache.GetLastIndex(rightBorder) != -1) ? 1 : 0);
						}
						int cellStyle = ((entry == null) ? (-1) : CellGridEntry.GetStyle(entry));
						// A cell with no style and no visible border gets no cell, so its row may
						// stay empty and be dropped.
						if (cellStyle == -1 && mergeVisible == 0 && styleVisible == 0 && edgeVisible == 0)
						{
							continue;
						}
						// Edge values go in the order left, top, right, bottom: MergeGrid at
						// columns c and c+1, StyleGrid at rows j and j+1.
						BlockStyle.ApplyBorder(BorderCellWriterState, GetBorderWidth(j, gridColumn), GetStyleSpan(j, gridColumn), GetBorderWidth(j, gridColumn + 1), GetStyleSpan(j + 1, gridColumn), GetSpanOrigin(j, gridColumn), GetStyleOrigin(j, gridColumn), GetSpanOrigin(j, gridColumn + 1), GetStyleOrigin(j + 1, gridColumn), GetSpanExtent(j, gridColumn), GetStyleExtent(j, gridColumn), GetSpanExtent(j, gridColumn + 1), GetStyleExtent(j + 1, gridColumn));
						int styleIndex = ComputeBlockStyleIndex(BorderCellWriterState, cellStyle);
						cell = new cytanor.report.ExcelCell(styleIndex);
						cell.Column = column;
						cell.RowSpan = rowStart;
						cell.ColumnSpan = rowEnd;
						// Marking the four border caches done makes the visibility test above fail
						// for them. A border shared with a neighbouring cell therefore cannot make
						// that neighbour emit again.
						MarkCellsDirty(j, gridColumn);
					}
					if (ForceRowBreak)
					{
						cell.SetIndent(GetCurrentRowIndex());
					}
					InsertRowNode(j, cell);
				}
			}
			// Images pass: every box in an entry's images list must have value type -1731,
			// otherwise the export aborts with a RuntimeException.
			for (int k = MaxColumnIndex; k < MaxSpanIndex; k++)
			{
				int rowStart = 0;
				int rowEnd = 0;
				if (k < RowBreakList.size())
				{
					rowStart = RowBreakList.elementAt(k);
					if (k < RowBreakList.size() - 1)
					{
						rowEnd = RowBreakList.elementAt(k + 1);
					}
					else
					{
						rowEnd = rowStart;
					}
				}
				for (int l = DefaultShade; l < MaxRowIndex; l++)
				{
					int gridColumn = cE(l);
					CellGridEntry entry = CellGrid[k][gridColumn];
					if (entry == null || CellGridEntry.GetImages(entry) == null)
					{
						continue;
					}
					int index = 0;
					while (index < CellGridEntry.GetImages(entry).size())
					{
						CellBox box = (CellBox)CellGridEntry.GetImages(entry).get(index);
						int valueType = box.valueType;
						if (valueType != -1731)
						{
							string text = new java.lang.StringBuilder().append("xls export: invalid type ").append(valueType).toString();
							throw new java.lang.RuntimeException(text);
						}
						// Spans are stored as counts of extra cells. A box placed over rows 3 to 6
						// gives rowSpan 2, so rows 4 and 5 are checked for fillers.
						int columnSpan = BlockElement.GetPlacedEndColumn(box) - BlockElement.GetPlacedColumn(box) - 1;
						int rowSpan = BlockElement.GetPlacedEndRow(box) - BlockElement.GetPlacedRow(box) - 1;
						cytanor.report.ExcelCell imageCell = new cytanor.report.ExcelCell(rowStart, rowEnd, null, valueType, null);
						imageCell.NumericValue = box.UT;
						imageCell.SetAlignment(box.AdjustedHeight);
						imageCell.SetNumberFormat(box.UX);
						imageCell.SetProtection(box.UV);
						imageCell.SetIndentation(box.UW);
						imageCell.Column = l;
						imageCell.Row = k;
						imageCell.RepeatCount = columnSpan;
						imageCell.Flags = rowSpan;
						InsertRowNode(k, imageCell);
						int lastRow = k + rowSpan;
						for (int m = k + 1; m <= lastRow; m++)
						{
							// A filler is inserted only when a covered row has no cell yet, so the
							// drop loop below keeps it. RowBreakList must reach row m here,
							// because it is read without a size check.
							if (PendingCrossTabs.get(m) == null)
							{
								int alignment = -1;
								int spanStart = RowBreakList.elementAt(m);
								int spanEnd;
								if (m < RowBreakList.size() - 1)
								{
									spanEnd = RowBreakList.elementAt(m + 1);
								}
								else
								{
									spanEnd = spanStart;
								}
								int styleIndex = GetFillFormat(alignment);
								int[] ialign = new int[1] { styleIndex };
								cytanor.report.ExcelCell fillerCell = new cytanor.report.ExcelCell(spanStart, spanEnd, ialign, valueType, null);
								InsertRowNode(m, fillerCell);
							}
						}
						index++;
					}
				}
			}
			// Going from the last slot down means any change a drop makes at one index only
			// affects slots already visited.
			for (int row = PendingCrossTabs.size() - 1; row >= 0; row--)
			{
				if (PendingCrossTabs.get(row) == null)
				{
					DropEmptyRow(row);
				}
			}
		}

		/// <summary>
		/// Top-level only: moves every element from the row bands into RowEntries, or into
		/// SectionEntries for image cells, clears the bands and returns how many were moved. It
		/// returns 0 with an error when either target list is not empty.
		/// </summary>
		private int FlushSectionRows()
		{
			if (subreportId == 0)
			{
				if (RowEntries.size() != 0)
				{
					BaseUtils.error(new java.lang.StringBuilder().append("xls export: element container size: ").append(RowEntries.size()).toString());
					return 0;
				}
				if (SectionEntries != null && SectionEntries.size() != 0)
				{
					BaseUtils.error(new java.lang.StringBuilder().append("xls export: image container size: ").append(SectionEntries.size()).toString());
					return 0;
				}
				int total = 0;
				int band = 0;
				while (band < RowBandArrays.Length)
				{
					java.util.ArrayList arrayList = RowBandArrays[band];
					int size = ((arrayList == null) ? 0 : arrayList.size());
					total += size;
					band++;
				}
				// A missing LeftRowBand while elements are waiting is logged only; the move still
				// goes ahead.
				if (LeftRowBand == null && total > 0)
				{
					BaseUtils.error("xls export: invalid section state row = null");
				}
				for (int i = 0; i < RowBandArrays.Length; i++)
				{
					java.util.ArrayList bandList = RowBandArrays[i];
					int count = ((bandList == null) ? 0 : bandList.size());
					if (count == 0)
					{
						continue;
					}
					// SectionEntries is created here only when HasPendingMergeOps is set.
					if (HasPendingMergeOps && SectionEntries == null)
					{
						SectionEntries = new java.util.ArrayList();
					}
					for (int j = 0; j < bandList.size(); j++)
					{
						BlockElement element = (BlockElement)bandList.get(j);
						if (IsImageCell(element))
						{
							SectionEntries.add((CellBox)element);
						}
						else
						{
							RowEntries.add(element);
						}
					}
					bandList.clear();
				}
				return total;
			}
			return 0;
		}

		/// <summary>
		/// Gives the same total as FlushSectionRows but leaves the bands untouched.
		/// </summary>
		private int CountSectionRows()
		{
			int count = 0;
			for (int i = 0; i < RowBandArrays.Length; i++)
			{
				java.util.ArrayList arrayList = RowBandArrays[i];
				int size = ((arrayList == null) ? 0 : arrayList.size());
				count += size;
			}
			return count;
		}

		private int[] GetSectionSizes()
		{
			// The result array is fixed at three entries, so RowBandArrays must not hold more than
			// three bands.
			int[] sizes = new int[3];
			for (int i = 0; i < RowBandArrays.Length; i++)
			{
				sizes[i] = ((RowBandArrays[i] != null) ? RowBandArrays[i].size() : 0);
			}
			return sizes;
		}

		/// <summary>
		/// Nested renderers climb the parent chain, so every level returns the top-level renderer's
		/// CurrentColumn.
		/// </summary>
		private int GetCurrentRowIndex()
		{
			if (subreportId != 0)
			{
				return ((CrossTabRenderer)GetParentRenderer()).GetCurrentRowIndex();
			}
			return CurrentColumn;
		}

		/// <summary>
		/// Reads XLS_CELLDISTRIBUTION into the static CachedTag, which ReadCellDistributionProperty
		/// uses as its default.
		/// </summary>
		private static void LoadCellDistributionSetting()
		{
			CachedTag = (string)ConfigKey.XLS_CELLDISTRIBUTION.getCurrent();
		}

		/// <summary>
		/// CellMode starts from CachedTag. The user property "celldistribution" overrides it
		/// case-insensitively and is stored in lower case, so "MergeCells" becomes "mergecells". An
		/// unknown value or a failed read is only logged, and the value set so far is kept.
		/// </summary>
		private void ReadCellDistributionProperty()
		{
			CellMode = CachedTag;
			try
			{
				java.util.Properties userProperties = getEngine().getUserProperties();
				if (userProperties != null)
				{
					string property = userProperties.getProperty("celldistribution");
					if (property != null)
					{
						if (java.lang.String.instancehelper_equalsIgnoreCase("mergecells", property))
						{
							CellMode = "mergecells";
						}
						else if (java.lang.String.instancehelper_equalsIgnoreCase("multicells", property))
						{
							CellMode = "multicells";
						}
						else if (java.lang.String.instancehelper_equalsIgnoreCase("oneline", property))
						{
							CellMode = "oneline";
						}
						else if (java.lang.String.instancehelper_equalsIgnoreCase("singlecell", property))
						{
							CellMode = "singlecell";
						}
						else if (java.lang.String.instancehelper_equalsIgnoreCase("staticlayout", property))
						{
							CellMode = "staticlayout";
						}
						else if (java.lang.String.instancehelper_equalsIgnoreCase("linebreak", property))
						{
							CellMode = "linebreak";
						}
						else
						{
							BaseUtils.error(new java.lang.StringBuilder().append(" invalid value of text mode property: ").append(property).toString());
						}
					}
				}
			}
			catch (Exception e)
			{
				BaseUtils.error(new java.lang.StringBuilder().append("xls export : can't read user properties ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
			}
		}

		private void UpdateRowAnchor(Element e)
		{
			RowHeightSum = e.YPosition + ActiveSectionIndex;
		}

		/// <summary>
		/// The image is sized as the element's width and height divided by 15 using integer
		/// division, so 3000 by 1500 gives 200 by 100. Any failure, including an element that is
		/// not a Chart2, sets the engine error message and returns null.
		/// </summary>
		internal virtual java.awt.Image RenderChartImage(Element e)
		{
			try
			{
				java.awt.Image result = cytanor.report.util.ImageUtils.CreateTransparentImage(e.getWidth() / 15, e.getHeight() / 15);
				java.awt.Graphics graphics = result.getGraphics();
				((Chart2)e).RenderChart((java.awt.Graphics2D)graphics);
				return result;
			}
			catch (Exception e2)
			{
				getEngine().setErrorMsg(java.lang.Throwable.instancehelper_getMessage(e2));
				BaseUtils.printStackTrace(e2);
				return null;
			}
		}

		/// <summary>
		/// Maps line kind i1 and value i2 to a style. Kinds 1 and 3 pick among three styles by i2
		/// ranges of 20 or less, 21 to 40, and over 40; for example, kind 1 with 30 gives
		/// DefaultColumnWidth. Kinds 2 and 4 are fixed, kind 0 gives 0, and any other kind is
		/// logged and thrown.
		/// </summary>
		private int MapLineStyle(int i1, int i2)
		{
			int style = DefaultRowHeight;
			switch (i1)
			{
			case 1:
				if (i2 > 20)
				{
					if (i2 > 40)
					{
						style = MinColumnWidth;
					}
					else
					{
						style = DefaultColumnWidth;
					}
				}
				break;
			case 2:
				style = LINE_STYLE_DOUBLE;
				break;
			case 3:
				if (i2 <= 20)
				{
					style = LINE_STYLE_DASHED;
				}
				else if (i2 > 40)
				{
					style = ColumnSpanCounter;
				}
				else
				{
					style = MinRowHeight;
				}
				break;
			case 4:
				style = LINE_STYLE_DOTTED;
				break;
			case 0:
				style = 0;
				break;
			default:
			{
				style = 0;
				BaseUtils.error(new java.lang.StringBuilder().append("XLS-Export: unknown line style ").append(i1).toString());
				string text = "line  ... style";
				throw new java.lang.RuntimeException(text);
			}
			}
			return style;
		}

		/// <summary>
		/// Returns the grid line for position i1 and ORs i2 into its kind. Nested renderers ask the
		/// parent. Either way, LeftRowBand ends up as the line with the greatest position seen.
		/// </summary>
		internal virtual CellBounds GetOrCreateGridLine(int i1, int i2)
		{
			CellBounds bounds;
			if (subreportId != 0)
			{
				bounds = ((CrossTabRenderer)GetParentRenderer()).GetOrCreateGridLine(i1, i2);
				if (LeftRowBand == null || CellBounds.GetPosition(LeftRowBand) < CellBounds.GetPosition(bounds))
				{
					LeftRowBand = bounds;
				}
			}
			else
			{
				if (RowBandList == null)
				{
					RowBandList = new java.util.ArrayList();
				}
				// LevelMap caches lines by exact position, so a repeat request for the same i1
				// skips the scan.
				bounds = (CellBounds)LevelMap.get(i1);
				if (bounds == null)
				{
					int count = RowBandList.size();
					int index;
					// RowBandList is kept in ascending position order and scanned from the end. A
					// line within 80 of i1 is reused. With lines at [100, 400], a request for 450
					// reuses 400, and 250 stops at 100 and is inserted between them.
					for (index = count - 1; index >= 0; index--)
					{
						CellBounds candidate = (CellBounds)RowBandList.get(index);
						if (i1 < CellBounds.GetPosition(candidate) - 80)
						{
							continue;
						}
						if (i1 > CellBounds.GetPosition(candidate) + 80)
						{
							break;
						}
						CellBounds target = candidate;
						CellBounds.e(target, CellBounds.GetKind(target) | i2);
						if (LeftRowBand == null || CellBounds.GetPosition(LeftRowBand) < CellBounds.GetPosition(candidate))
						{
							LeftRowBand = candidate;
						}
						LevelMap.put(i1, candidate);
						return candidate;
					}
					bounds = new CellBounds(i1);
					CellBounds.e(bounds, i2);
					LevelMap.put(i1, bounds);
					// The new line goes right after the index where the scan stopped; an index of
					// -1 puts it first. This keeps the list ordered for later scans.
					if (index == count - 1)
					{
						RowBandList.add(bounds);
					}
					else
					{
						RowBandList.add(index + 1, bounds);
					}
				}
				else
				{
					CellBounds existing = bounds;
					CellBounds.e(existing, CellBounds.GetKind(existing) | i2);
				}
			}
			if (LeftRowBand == null || CellBounds.GetPosition(bounds) > CellBounds.GetPosition(LeftRowBand))
			{
				LeftRowBand = bounds;
			}
			return bounds;
		}

		/// <summary>
		/// Marks the top and bottom StyleGrid caches and the left and right MergeGrid caches of
		/// cell (i1, i2) as done, skipping empty slots.
		/// </summary>
		private void MarkCellsDirty(int i1, int i2)
		{
			if (StyleGrid[i1][i2] != null)
			{
				BorderCache.AssignDone(StyleGrid[i1][i2], true);
			}
			if (StyleGrid[i1 + 1][i2] != null)
			{
				BorderCache.AssignDone(StyleGrid[i1 + 1][i2], true);
			}
			if (MergeGrid[i1][i2] != null)
			{
				BorderCache.AssignDone(MergeGrid[i1][i2], true);
			}
			if (MergeGrid[i1][i2 + 1] != null)
			{
				BorderCache.AssignDone(MergeGrid[i1][i2 + 1], true);
			}
		}

		/// <summary>
		/// Returns the MergeGrid cursor at the cell's left edge, or 0 when no cache is there.
		/// Passing i2 + 1 gives the right edge.
		/// </summary>
		private int GetBorderWidth(int i1, int i2)
		{
			int result = 0;
			if (MergeGrid[i1][i2] != null)
			{
				result = BorderCache.GetCursor(MergeGrid[i1][i2]);
			}
			return result;
		}

		/// <summary>
		/// Setup shared by all renderers runs first. The workbook writer, column layout, cell
		/// distribution mode, collections and sheet name are built only when subreportId is 0.
		/// </summary>
		protected internal override void CreateElementWriter()
		{
			CellPainter = RichTextLayouter.Create(this, new LineLayouter(false, true));
			SetSuppressOutput(true);
			this.SetPageLimit(1);
			BorderCellWriterState = new BlockStyle(this);
			FirstRow2 = getReportProperties().getPaperHeight();
			ColumnCursor = getReportProperties().getPaperWidth();
			CellTextBuffer = new java.lang.StringBuilder();
			if (IsReady)
			{
				SetUnlimitedPaperHeight();
			}
			SetFitToPage(false);
			if (subreportId == 0)
			{
				FontMetrics = new XlsWorkbookWriter(this, 8);
				ActiveIndex = FontMetrics.AddStringEntry(GetReportTitle());
				PageSetup = new ExcelColumnLayout(this);
				if (!getReportProperties().labelAcrossThenDown)
				{
					getReportProperties().Xz = false;
				}
				// CellMode has to be read before SetCellDistribution and before the column layout
				// is computed. PageSetup is released right after use.
				ReadCellDistributionProperty();
				SetCellDistribution(CellMode);
				PageSetup.ComputeLayout();
				PageSetup = null;
				cytanor.report.ElementValueHelper.OnExportStarted();
				RowBandList = new java.util.ArrayList();
				RowEntries = new java.util.ArrayList();
				ClearCollections();
				LevelMap = new cytanor.lib.list.IntObjectMap();
				ReadGroupProperties();
				ReadCellTruncate();
				try
				{
					string reportTitle = getEngine().getReportTitle();
					if (reportTitle != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(reportTitle)) != 0)
					{
						Label = ToSheetName(reportTitle);
					}
				}
				catch (Exception e)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("Report titel is not set");
						BaseUtils.printStackTrace(e);
					}
				}
				if (IsGrouped && shrinkToFit)
				{
					PendingRowBands = new java.util.ArrayList();
				}
				ImageCache = new java.util.HashMap();
			}
		}

		/// <summary>
		/// A clone shares this renderer's row slots and workbook writer through direct field
		/// assignment. Rows it inserts therefore land in the same PendingCrossTabs that
		/// BuildCellGrid fills and prunes.
		/// </summary>
		protected internal override ReportRendererBase CloneRenderer()
		{
			CrossTabRenderer renderer = new CrossTabRenderer(this);
			renderer.PendingCrossTabs = PendingCrossTabs;
			renderer.FontMetrics = FontMetrics;
			renderer.recordStream = recordStream;
			renderer.MergedRowList = MergedRowList;
			renderer.MergedIndexList = MergedIndexList;
			renderer.BorderRowList = BorderRowList;
			renderer.BorderColumnList = BorderColumnList;
			renderer.SetColumnPositions(CellFormatter);
			renderer.ColumnWidths = ColumnWidths;
			renderer.SetRowHeights(ColumnOffsets);
			renderer.SetCrossTabs(CrossTabList);
			renderer.FirstRow2 = FirstRow2;
			renderer.ColumnCursor = ColumnCursor;
			renderer.IsReady = IsReady;
			renderer.FirstRow = FirstRow;
			return renderer;
		}

		/// <summary>
		/// Always continuous: this renderer never reports paged mode.
		/// </summary>
		protected internal override bool IsContinuousMode()
		{
			return true;
		}
	}
}
