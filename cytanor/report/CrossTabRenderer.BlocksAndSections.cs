using System;
using cytanor.lib.list;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.doc;

namespace cytanor.report
{
	// The grid steps of the XLS writer that the other pieces call: registering blocks in the
	// section bands, turning grid lines into rows, stamping borders and fills into the grid,
	// building cell formats, and writing finished rows to the sheet.
	internal partial class CrossTabRenderer
	{
		// ------------------------------------------------------------ block registration

		/// <summary>
		/// Registers a new block. In grouped shrink-to-fit mode a fit-width cell also marks where
		/// its own content ends below its top line; FlushPendingLayout makes that a line of its
		/// own or attaches it to the next line.
		/// </summary>
		private void AddBlock(BlockElement be)
		{
			if (this.IsGrouped && this.shrinkToFit && be is CellBox && CellBox.IsFitWidth((CellBox)be) && be.TopBound != null)
			{
				CellBounds pending = new CellBounds(CellBounds.GetPosition(be.TopBound) + be.Height);
				pending.SetAnchor(be.TopBound);
				this.PendingRowBands.add(pending);
			}
		}

		/// <summary>Adds the block to the band of the given level (0 to 2).</summary>
		private void AddBlock(BlockElement be, int level)
		{
			if (this.RowBandArrays[level] == null)
			{
				this.RowBandArrays[level] = new java.util.ArrayList();
			}
			this.RowBandArrays[level].add(be);
		}

		/// <summary>Takes the block out of its band again: it has no rows to cover.</summary>
		private void CloseBlock(BlockElement be, int level)
		{
			if (this.RowBandArrays[level] != null)
			{
				this.RowBandArrays[level].remove(be);
			}
		}

		/// <summary>Takes the block's columns from the component's laid-out span.</summary>
		private void TakeColumnsFromSpan(BlockElement be, ReportComponent rc)
		{
			CellArray cells = this.GetSpanArray((object)rc, true);
			if (cells != null)
			{
				be.Left = CellArray.Resolve(cells, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth);
				CellArray end = (CellArray)this.GetPendingSpans().get(rc);
				be.Right = (end != null) ? CellArray.Resolve(end, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth) : be.Left + 1;
			}
			else
			{
				LayoutState2 state = (LayoutState2)rc.CustomData;
				be.Left = state.GetRightOffset();
				be.Right = state.GetSpanCount();
			}
		}

		/// <summary>The span array recorded for the key: its start (true) or its end.</summary>
		private CellArray GetSpanArray(object key, bool start)
		{
			java.util.Hashtable map = start ? this.GetComponentSpans() : this.GetPendingSpans();
			if (map == null || key == null)
			{
				return null;
			}
			return (CellArray)map.get(key);
		}

		/// <summary>
		/// Queues the border of a block as a border region over the columns and lines given;
		/// primary content goes to band 1, the rest to band 2.
		/// </summary>
		private void QueueBorderRegion(BlockStyle style, int left, int right, CellBounds top, CellBounds bottom, bool deg, bool first, bool last, bool primary)
		{
			if (BlockStyle.GetLeftStyle(style) == 0 && BlockStyle.GetRightStyle(style) == 0 && BlockStyle.GetTopStyle(style) == 0 && BlockStyle.GetBottomStyle(style) == 0)
			{
				return;
			}
			if (left < 0 || right <= left || top == null || bottom == null)
			{
				return;
			}
			CellRegionWriter region = new CellRegionWriter(this, null, -1, left, right, top, bottom, null, false);
			BlockStyle copy = style.Copy();
			// A block that continues on the next line keeps its top edge only on its first part
			// and its bottom edge only on its last part.
			if (!first)
			{
				BlockStyle.SetTopLine(copy, 0);
			}
			if (!last)
			{
				BlockStyle.SetBottomLine(copy, 0);
			}
			region.SetStyle(copy);
			region.Ud = deg;
			this.AddBlock(region, primary ? 1 : 2);
		}

		/// <summary>The span arrays where laid-out components start.</summary>
		internal virtual void SetStartCells(java.util.Hashtable map)
		{
			this.RowStyleMap = map;
		}

		/// <summary>The span arrays where laid-out components end.</summary>
		internal virtual void SetEndCells(java.util.Hashtable map)
		{
			this.ColumnStyleMap = map;
		}

		/// <summary>The column positions shared with the column layout.</summary>
		internal virtual void SetColumnPositions(SpanTracker tracker)
		{
			this.CellFormatter = tracker;
		}

		internal virtual void SetCrossTabs(java.util.ArrayList crossTabs)
		{
			this.CrossTabList = crossTabs;
		}

		/// <summary>The last sheet column a cross tab reaches; kept on the main renderer.</summary>
		internal virtual void SetLastCrossTabColumn(int column)
		{
			if (this.GetParentRenderer() != null)
			{
				((CrossTabRenderer)this.GetParentRenderer()).SetLastCrossTabColumn(column);
				return;
			}
			this.LevelCount = column;
		}

		/// <summary>The vertical offset of the section being rendered.</summary>
		internal virtual int GetSectionOffset()
		{
			return this.ActiveSectionIndex;
		}

		/// <summary>Whether laid-out text is aligned left whatever its own alignment (set by aB).</summary>
		internal virtual bool ForceLeftAlignment()
		{
			return this.IsMerged;
		}

		/// <summary>Whether each first-level group gets a sheet of its own.</summary>
		internal virtual bool IsGroupPerSheet()
		{
			return this.IsPaginated;
		}

		// ------------------------------------------------------------ sections and subreports

		/// <summary>Gives the section's lines their rows when it drew lines of its own.</summary>
		private void AssignSectionLineRows(SectionRenderer renderer)
		{
			Section section = renderer.GetSection();
			this.GetOrCreateGridLine(this.ActiveSectionIndex, 1);
			this.GetOrCreateGridLine(this.ActiveSectionIndex + section.getHeight(), 2);
		}

		/// <summary>Ends the section's own blocks at the section's bottom line.</summary>
		private void CompleteSection(SectionRenderer renderer, int height)
		{
			if (this.TopCellRegion != null && this.TopCellRegion.BottomBound == null)
			{
				this.CloseBlock(this.TopCellRegion, 2);
				this.TopCellRegion = null;
			}
		}

		/// <summary>The main report writes the rows of every finished section.</summary>
		private void ReleaseSection(SectionRenderer renderer)
		{
			if (this.subreportId == 0)
			{
				this.FlushPendingLayout(true);
			}
		}

		/// <summary>
		/// A subreport's blocks join the parent's bands, since the parent writes the rows; its
		/// background region then ends at its last line.
		/// </summary>
		private void RenderSubreportContent(CrossTabRenderer child, Subreport s)
		{
			for (int level = 0; level < child.RowBandArrays.Length; level++)
			{
				java.util.ArrayList blocks = child.RowBandArrays[level];
				if (blocks == null || blocks.size() == 0)
				{
					continue;
				}
				for (int i = 0; i < blocks.size(); i++)
				{
					this.AddBlock((BlockElement)blocks.get(i), level);
				}
				blocks.clear();
			}
			this.CloseSubreportRegion(child, s);
		}

		/// <summary>
		/// Closes the subreport's background region at the subreport's last line (also when the
		/// subreport ends without rendering).
		/// </summary>
		private void CloseSubreportRegion(CrossTabRenderer child, Subreport s)
		{
			if (this.TopCellRegion == null)
			{
				return;
			}
			int bottom = child.ColumnShift + s.getHeight();
			CellBounds end = (child.LeftRowBand != null && CellBounds.GetPosition(child.LeftRowBand) > bottom) ? child.LeftRowBand : this.GetOrCreateGridLine(bottom, 2);
			if (end == this.TopCellRegion.TopBound)
			{
				this.CloseBlock(this.TopCellRegion, 2);
			}
			else
			{
				this.TopCellRegion.BottomBound = end;
			}
			this.TopCellRegion = null;
		}

		// ------------------------------------------------------------ row bands

		/// <summary>
		/// Adds a line to the position-sorted list once and counts it as the start (+1) or end
		/// (-1) of one more block.
		/// </summary>
		private void AddLine(CellBounds bounds, java.util.Vector list, bool start)
		{
			if (!list.contains(bounds))
			{
				CellBounds.SetOpenCount(bounds, 0);
				int index = list.size();
				while (index > 0 && CellBounds.GetPosition((CellBounds)list.elementAt(index - 1)) > CellBounds.GetPosition(bounds))
				{
					index--;
				}
				list.insertElementAt(bounds, index);
			}
			CellBounds.AddOpen(bounds, start ? 1 : -1);
		}

		/// <summary>
		/// Two close lines may be joined unless a block lies wholly between them, which would then
		/// have no row.
		/// </summary>
		private bool CanJoinLines(CellBounds current, CellBounds previous)
		{
			for (int i = 0; i < this.RowEntries.size(); i++)
			{
				BlockElement be = (BlockElement)this.RowEntries.get(i);
				if (be.TopBound == previous && be.BottomBound == current)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Lists each band's existing rows as segments and counts them.</summary>
		private void PrepareRowBands(java.util.Vector bands)
		{
			for (int b = 0; b < bands.size(); b++)
			{
				RowBand band = (RowBand)bands.elementAt(b);
				int first = this.RowBandList.indexOf(RowBand.GetStartBound(band));
				int last = this.RowBandList.indexOf(RowBand.GetEndBound(band));
				int depth = 0;
				for (int i = first; i >= 0 && i < last; i++)
				{
					CellBounds top = (CellBounds)this.RowBandList.get(i);
					CellBounds bottom = (CellBounds)this.RowBandList.get(i + 1);
					RowBand.GetEntries(band).add(new MergeCell(CellBounds.GetPosition(top), CellBounds.GetPosition(bottom), i));
					depth++;
				}
				RowBand.AssignDepth(band, depth);
			}
		}

		/// <summary>A merged cell adds its extra height to every band it covers.</summary>
		private void AssignToRowBands(CellBox box, java.util.Vector bands)
		{
			if (CellBox.GetMergedHeight(box) == 0)
			{
				return;
			}
			for (int b = 0; b < bands.size(); b++)
			{
				RowBand band = (RowBand)bands.elementAt(b);
				if (CellBounds.GetPosition(box.TopBound) <= CellBounds.GetPosition(RowBand.GetStartBound(band)) && CellBounds.GetPosition(box.BottomBound) >= CellBounds.GetPosition(RowBand.GetEndBound(band)))
				{
					if (RowBand.GetChildren(band) == null)
					{
						RowBand.AssignChildren(band, new java.util.Vector());
					}
					RowBand.GetChildren(band).add(box);
				}
			}
		}

		// ------------------------------------------------------------ grid

		private int cE(int column)
		{
			return column - this.DefaultShade;
		}

		private CellGridEntry EntryAt(int row, int column)
		{
			CellGridEntry entry = this.CellGrid[row][column];
			if (entry == null)
			{
				entry = new CellGridEntry();
				this.CellGrid[row][column] = entry;
			}
			return entry;
		}

		/// <summary>Image cells are kept apart: they are anchored to a cell, not laid out.</summary>
		private bool IsImageCell(BlockElement be)
		{
			return BlockElement.GetKind(be) == 1 && ((CellBox)be).valueType == -1731;
		}

		/// <summary>The block's rows come from its lines; the grid covers all blocks' columns.</summary>
		private void SetBlockRows(BlockElement be)
		{
			be.TopRow = (be.TopBound != null) ? CellBounds.GetIndex(be.TopBound) : 0;
			be.BottomRow = (be.BottomBound != null) ? CellBounds.GetIndex(be.BottomBound) : be.TopRow;
			if (be.Left < 0)
			{
				return;
			}
			if (be.Left < this.DefaultShade)
			{
				this.DefaultShade = be.Left;
			}
			int right = Math.Max(be.Right, be.Left + 1);
			if (right > this.MaxRowIndex)
			{
				this.MaxRowIndex = right;
			}
		}

		/// <summary>Stamps a block's border lines into the grids (lines and border regions).</summary>
		private void StampBorderLines(BlockElement be)
		{
			int kind = BlockElement.GetKind(be);
			if (be.Left < 0 || be.TopRow < 0)
			{
				return;
			}
			int firstColumn = this.cE(be.Left);
			int lastColumn = this.cE(Math.Max(be.Right, be.Left + 1));
			if (kind == 3)
			{
				LineWriteOperation line = (LineWriteOperation)be;
				int style = LineWriteOperation.GetColumnIndex(line);
				if (LineWriteOperation.IsPinned(line))
				{
					// A vertical line is the left edge of its column over its rows.
					for (int row = be.TopRow; row < be.BottomRow && row < this.MergeGrid.Length; row++)
					{
						this.SetBorderEdge(this.MergeGrid, row, firstColumn, style, be.color);
					}
				}
				else
				{
					for (int column = firstColumn; column < lastColumn; column++)
					{
						this.SetBorderEdge(this.StyleGrid, be.TopRow, column, style, be.color);
					}
				}
				return;
			}
			if (kind != 2 || be.style == null)
			{
				return;
			}
			BlockStyle bs = be.style;
			for (int column = firstColumn; column < lastColumn; column++)
			{
				if (BlockStyle.GetTopStyle(bs) != 0)
				{
					this.SetBorderEdge(this.StyleGrid, be.TopRow, column, BlockStyle.GetTopStyle(bs), BlockStyle.GetTopColor(bs));
				}
				if (BlockStyle.GetBottomStyle(bs) != 0)
				{
					this.SetBorderEdge(this.StyleGrid, be.BottomRow, column, BlockStyle.GetBottomStyle(bs), BlockStyle.GetBottomColor(bs));
				}
			}
			for (int row = be.TopRow; row < be.BottomRow; row++)
			{
				if (BlockStyle.GetLeftStyle(bs) != 0)
				{
					this.SetBorderEdge(this.MergeGrid, row, firstColumn, BlockStyle.GetLeftStyle(bs), BlockStyle.GetLeftColor(bs));
				}
				if (BlockStyle.GetRightStyle(bs) != 0)
				{
					this.SetBorderEdge(this.MergeGrid, row, lastColumn, BlockStyle.GetRightStyle(bs), BlockStyle.GetRightColor(bs));
				}
			}
		}

		/// <summary>Sets one border edge: its line style, colour and weight.</summary>
		private void SetBorderEdge(BorderCache[][] grid, int row, int column, int style, int color)
		{
			if (row < 0 || row >= grid.Length || column < 0 || column >= grid[row].Length)
			{
				return;
			}
			if (grid[row][column] == null)
			{
				grid[row][column] = new BorderCache();
			}
			BorderCache.AssignCursor(grid[row][column], style);
			BorderCache.AssignLastIndex(grid[row][column], color);
			BorderCache.AssignDone(grid[row][column], false);
		}

		/// <summary>Anchors an image to the grid cell at its top left.</summary>
		private void AnchorImage(BlockElement be)
		{
			if (be.TopRow < 0 || be.TopRow >= this.CellGrid.Length || be.Left < 0)
			{
				return;
			}
			int column = this.cE(be.Left);
			if (column < 0 || column >= this.CellGrid[be.TopRow].Length)
			{
				return;
			}
			BlockElement.SetPlacement(be, be.Left, Math.Max(be.Right, be.Left + 1), be.TopRow, Math.Max(be.BottomRow, be.TopRow + 1));
			CellGridEntry.AddImage(this.EntryAt(be.TopRow, column), (CellBox)be);
		}

		/// <summary>Gives the block the grid cells from (r0, c0) to (r1, c1), both inclusive.</summary>
		private void AssignCells(BlockElement be, int r0, int c0, int r1, int c1, BorderCache[][] mergeGrid, BorderCache[][] styleGrid)
		{
			if (r1 < r0)
			{
				r1 = r0;
			}
			if (c1 < c0)
			{
				c1 = c0;
			}
			for (int row = r0; row <= r1 && row < this.CellGrid.Length; row++)
			{
				for (int column = c0; column <= c1 && column < this.CellGrid[row].Length; column++)
				{
					CellGridEntry entry = this.EntryAt(row, column);
					CellGridEntry.SetElement(entry, be, true);
					// A cell's own back colour is the fill of its grid cells.
					if (be.color != -1)
					{
						CellGridEntry.SetStyle(entry, be.color);
					}
				}
			}
			this.PageWidth = c1 - c0 + 1;
			this.PageHeight = r1 - r0 + 1;
		}

		/// <summary>
		/// Finds the free part of a block whose anchor cell is taken: the first free cell in its
		/// range and the free cells right of and below it. Null when none is free.
		/// </summary>
		private java.awt.Rectangle FindFreePart(BlockElement be, bool escape, bool extend, BorderCache[][] mergeGrid, BorderCache[][] styleGrid)
		{
			int firstColumn = this.cE(be.Left);
			int lastColumn = this.cE(be.Right);
			for (int row = be.TopRow; row < be.BottomRow && row < this.CellGrid.Length; row++)
			{
				for (int column = firstColumn; column < lastColumn && column < this.CellGrid[row].Length; column++)
				{
					if (this.IsFree(row, column))
					{
						int endColumn = column;
						while (extend && endColumn + 1 < lastColumn && endColumn + 1 < this.CellGrid[row].Length && this.IsFree(row, endColumn + 1))
						{
							endColumn++;
						}
						int endRow = row;
						while (extend && endRow + 1 < be.BottomRow && endRow + 1 < this.CellGrid.Length && this.IsRowFree(endRow + 1, column, endColumn))
						{
							endRow++;
						}
						this.AssignCells(be, row, column, endRow, endColumn, mergeGrid, styleGrid);
						// The rectangle is in sheet columns, like the block's own columns.
						return new java.awt.Rectangle(column + this.DefaultShade, row, endColumn - column + 1, endRow - row + 1);
					}
				}
			}
			return null;
		}

		private bool IsFree(int row, int column)
		{
			CellGridEntry entry = this.CellGrid[row][column];
			return entry == null || CellGridEntry.GetElement(entry) == null;
		}

		private bool IsRowFree(int row, int firstColumn, int lastColumn)
		{
			for (int column = firstColumn; column <= lastColumn; column++)
			{
				if (!this.IsFree(row, column))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The border edges of a spanning cell's columns on one row.</summary>
		private SpanInfo GetSpanBorders(int row, int column, int width, int height)
		{
			SpanInfo info = new SpanInfo();
			SpanInfo.Resize(info, width);
			int[] topStyles = SpanInfo.GetFlags(info);
			int[] topColors = SpanInfo.GetRanks(info);
			int[] bottomStyles = SpanInfo.GetWeights(info);
			int[] bottomColors = SpanInfo.GetTargets(info);
			for (int i = 0; i < width; i++)
			{
				int c = column + i;
				topStyles[i] = this.GetStyleSpan(row, c);
				topColors[i] = this.GetStyleOrigin(row, c);
				bottomStyles[i] = this.GetStyleSpan(row + height, c);
				bottomColors[i] = this.GetStyleOrigin(row + height, c);
				this.ClearStyleSpanFlag(row, c);
				this.ClearStyleSpanFlag(row + height, c);
			}
			SpanInfo.SetReady(info, true);
			return info;
		}

		/// <summary>
		/// One cell format per column of a spanning cell: the block's font, number format and
		/// alignment with the borders that lie on that column.
		/// </summary>
		private int[] GetColumnFormats(SpanInfo info, BlockOwner owner, int fill)
		{
			int width = SpanInfo.GetSize(info);
			int[] result = new int[width];
			bool lastRow = SpanInfo.IsLocked(info);
			for (int i = 0; i < width; i++)
			{
				int left = (i == 0) ? SpanInfo.GetCapacity(info) : 0;
				int leftColor = (i == 0) ? SpanInfo.GetHeadIndex(info) : -1;
				int right = (i == width - 1) ? SpanInfo.GetTailIndex(info) : 0;
				int rightColor = (i == width - 1) ? SpanInfo.GetLastPosition(info) : -1;
				int top = SpanInfo.GetFlags(info)[i];
				int topColor = SpanInfo.GetRanks(info)[i];
				int bottom = lastRow ? SpanInfo.GetWeights(info)[i] : 0;
				int bottomColor = lastRow ? SpanInfo.GetTargets(info)[i] : -1;
				int lines = StyleRecord.PackNibbles(left, right, top, bottom);
				int lineColors = this.FontMetrics.BuildAlignmentFlags(left != 0 ? leftColor : -1, right != 0 ? rightColor : -1, false, false);
				int mask = this.FontMetrics.BuildXfMask(top != 0 ? topColor : -1, bottom != 0 ? bottomColor : -1, -1, 0, (fill != -1) ? 1 : 0);
				int fillIndex = this.FontMetrics.GetXfIndex(fill, -1, false);
				int font = (owner != null) ? owner.fontIndex : 0;
				int format = (owner != null) ? owner.formatIndex : 0;
				int align = (owner != null) ? StyleRecord.ComputeLayoutFlags(owner.alignment, owner.verticalCenter ? 1 : 0, owner.rotation, owner.wrap) : 0;
				result[i] = this.GetExtendedFormatIndex(font, format, 1, align, 0, lines, lineColors, mask, fillIndex);
			}
			return result;
		}

		/// <summary>The index of the extended format with these settings, added when new.</summary>
		private int GetExtendedFormatIndex(int font, int format, int protect, int align, int attr, int lines, int lineColors, int flags, int fill)
		{
			java.util.ArrayList styles = this.GetColumnList();
			for (int i = 0; i < styles.size(); i++)
			{
				StyleRecord style = (StyleRecord)styles.get(i);
				if (style.MatchesFull(font, format, protect, align, attr, lines, lineColors, flags, fill))
				{
					return i + 15;
				}
			}
			styles.add(new StyleRecord(font, format, protect, align, attr, lines, lineColors, flags, fill));
			return styles.size() - 1 + 15;
		}

		/// <summary>The format of a plain cell with a fill colour (-1 for none).</summary>
		private int GetFillFormat(int fill)
		{
			int fillIndex = this.FontMetrics.GetXfIndex(fill, -1, false);
			int mask = this.FontMetrics.BuildXfMask(-1, -1, -1, 0, (fill != -1) ? 1 : 0);
			return this.GetExtendedFormatIndex(0, 0, 1, 0, 0, 0, 0, mask, fillIndex);
		}

		/// <summary>Drops a row that stayed empty.</summary>
		private void DropEmptyRow(int row)
		{
			this.PendingCrossTabs.remove(row);
		}

		/// <summary>
		/// Writes the finished rows to the current sheet, each row's cells in column order; the
		/// rows then start over. Once a page was completed without a licence (WriteState set
		/// IsSheetStarted), the last flush adds the watermark row.
		/// </summary>
		private void FlushPendingCrossTabs(int count, bool all)
		{
			if (this.FontMetrics == null)
			{
				return;
			}
			if (all && this.IsSheetStarted && !this.watermarkWritten)
			{
				this.PendingCrossTabs.add(Math.Min(count, this.PendingCrossTabs.size()), this.CreateWatermarkCell());
				count++;
				this.watermarkWritten = true;
			}
			int rows = Math.Min(count, this.PendingCrossTabs.size());
			if (rows > 0)
			{
				// With "firstgroupassheets" every first-level group starts a sheet named after it.
				bool newSheet = this.IsPaginated && this.nextSheetRow > 0 && this.CachedLabel != null && !java.lang.String.instancehelper_equals(this.CachedLabel, this.sheetLabel);
				this.FontMetrics.EnsureSheet(this.nextSheetRow, this.nextSheetRow + rows, newSheet, this.CachedLabel);
				this.sheetLabel = this.CachedLabel;
				if (newSheet)
				{
					this.sheetFirstRow = this.nextSheetRow;
				}
			}
			for (int i = 0; i < rows; i++)
			{
				ExcelCell cell = (ExcelCell)this.PendingCrossTabs.get(i);
				for (; cell != null; cell = cell.Owner)
				{
					// Rows are counted from the first row of the current sheet.
					cell.SetRow(this.nextSheetRow - this.sheetFirstRow);
					cell.WriteCell(this.auxStream);
				}
				this.nextSheetRow++;
			}
			if (all)
			{
				this.PendingCrossTabs.clear();
			}
			else
			{
				this.PendingCrossTabs.subList(0, rows).clear();
			}
		}

		// ------------------------------------------------------------ text and values

		/// <summary>Line ends become plain line feeds and tabs spaces; null when nothing changed.</summary>
		private string NormalizeLineEnds(string text)
		{
			if (text.IndexOf('\r') == -1 && text.IndexOf('\t') == -1)
			{
				return null;
			}
			return this.ReplaceLineEndsAndTabs(text);
		}

		private string ReplaceLineEndsAndTabs(string text)
		{
			return text.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\t', ' ');
		}

		private int GetTextHash(string text)
		{
			return java.lang.String.instancehelper_hashCode(text);
		}

		/// <summary>The shared string with this hash and these font runs, or -1.</summary>
		private int FindSharedString(int hash, IntList fonts)
		{
			int[] runs = (fonts == null || fonts.size() == 0) ? null : fonts.toArray();
			for (int i = 0; i < this.MergedRowList.size(); i++)
			{
				if (this.MergedRowList.elementAt(i) != hash)
				{
					continue;
				}
				int[] other = (int[])this.MergedIndexList.elementAt(i);
				if (runs == null ? other == null : (other != null && java.util.Arrays.equals(runs, other)))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Writes count characters from start, two bytes each when wide.</summary>
		private void WriteChars(cytanor.shared.utils.MemoryStream ms, java.lang.StringBuilder text, int start, int count, bool wide)
		{
			for (int i = start; i < start + count; i++)
			{
				char ch = text.charAt(i);
				if (wide)
				{
					ms.writeInversShort(ch);
				}
				else
				{
					ms.write(ch & 0xFF);
				}
			}
		}

		/// <summary>Text cells use the text number format.</summary>
		private static int ComputeLineWidth(StringList lines)
		{
			return 49;
		}

		/// <summary>
		/// The number of text lines the element may show: -1 (no limit) when it grows freely,
		/// its can-grow count when that limits it, otherwise the lines that fit its height.
		/// </summary>
		private int GetVisibleLineCount(bool canGrow, int canGrowCount, cytanor.report.layout.LayoutList list, int height)
		{
			if (canGrow && canGrowCount == 0)
			{
				return -1;
			}
			if (canGrow)
			{
				return canGrowCount;
			}
			java.util.ArrayList items = list.GetItems();
			int rows = 0;
			int used = 0;
			for (int i = 0; items != null && i < items.size(); i++)
			{
				if (items.get(i) is cytanor.report.layout.TextLine)
				{
					used += ((cytanor.report.layout.TextLine)items.get(i)).getHeight();
					if (used > height)
					{
						break;
					}
					rows++;
				}
			}
			return rows;
		}

		/// <summary>Sheet names: at most 31 characters, none of : \ / ? * [ ].</summary>
		private string ToSheetName(string title)
		{
			java.lang.StringBuilder name = new java.lang.StringBuilder();
			string text = java.lang.String.instancehelper_trim(title);
			for (int i = 0; i < text.Length && name.length() < 31; i++)
			{
				char ch = text[i];
				name.append(":\\/?*[]".IndexOf(ch) == -1 ? ch : '_');
			}
			return name.toString();
		}

		/// <summary>
		/// Tells the column layout about the cell distribution before it runs: with "mergecells"
		/// the lines of a text are merged into one cell, which the layout aligns left
		/// (ForceLeftAlignment).
		/// </summary>
		private void SetCellDistribution(string mode)
		{
			this.IsMerged = java.lang.String.instancehelper_equals("mergecells", mode);
		}

		/// <summary>The workbook font of a text element.</summary>
		private int GetFontIndex(AbstractFontElement afe)
		{
			cytanor.font.layout.FontMetrics font = this.CreateLayout(afe.getFontName(), afe.getFontStyle(), afe.getFontSize(), null);
			return this.FindFontIndex(font, afe.getForeColor() & 16777215, afe.getFontStyle());
		}

		/// <summary>The number of header levels of a cross-tab axis.</summary>
		private int GetHeaderLevelCount(CrossTabHeaderList headers)
		{
			return headers.size();
		}

		/// <summary>The sheet columns of the cross tab with the given index.</summary>
		private int[] GetCrossTabColumns(int index)
		{
			if (this.RowIndexList == null || index >= this.RowIndexList.size())
			{
				return null;
			}
			return this.RowIndexList.elementAt(index);
		}

		/// <summary>The mapped XLS family of a Java font name.</summary>
		private string MapFontFamily(string name)
		{
			if (name == null)
			{
				return null;
			}
			string lower = java.lang.String.instancehelper_toLowerCase(name);
			if (lower == "serif" && FontMappings[0] != null)
			{
				return FontMappings[0];
			}
			if (lower == "sansserif" && FontMappings[1] != null)
			{
				return FontMappings[1];
			}
			if (lower == "monospaced" && FontMappings[2] != null)
			{
				return FontMappings[2];
			}
			return name;
		}

		/// <summary>Numbers with a manual format or decimals keep their number format.</summary>
		private bool IsNumberFormatted(AbstractValueElement ave)
		{
			int formatType = FormulaEvaluator.EvaluateInt(ave.getNumberFormatTypeFormula(), ave.getNumberFormatType(), ave.getField());
			return formatType != 0;
		}

		/// <summary>The decimals a number shows.</summary>
		private int GetDecimals(java.lang.Number number)
		{
			if (number is java.lang.Integer || number is java.lang.Long || number is java.lang.Short || number is java.lang.Byte)
			{
				return 0;
			}
			java.math.BigDecimal value = (number is java.math.BigDecimal) ? (java.math.BigDecimal)number : new java.math.BigDecimal(number.doubleValue());
			int scale = value.stripTrailingZeros().scale();
			return Math.Max(0, Math.Min(scale, 15));
		}

		/// <summary>Built-in number formats: 1 is "0", 2 is "0.00".</summary>
		private int GetNumberFormatIndex(java.lang.Number number)
		{
			return this.GetDecimals(number) == 0 ? 1 : 2;
		}

		/// <summary>
		/// The cell value type of a value, as WriteField decides it: 6 number (also for a field of
		/// value type 7), 9 date, 10 time, 15 date and time, 8 boolean, 11 text.
		/// </summary>
		private int GetCellValueType(Field field, object value)
		{
			if (value is java.lang.Number || (field != null && field.valueType == 7))
			{
				return 6;
			}
			if (value is java.sql.Date)
			{
				return 9;
			}
			if (value is java.sql.Time)
			{
				return 10;
			}
			if (value is java.util.Date)
			{
				return 15;
			}
			if (value is java.lang.Boolean)
			{
				return 8;
			}
			return 11;
		}

		/// <summary>
		/// Dates in the form the cell writer takes. The cell writer reads the wall-clock fields in
		/// the default time zone, so the instant is moved to show the report's time zone there; a
		/// date-only value (9) becomes a SQL date, a timestamp keeps its nanoseconds.
		/// </summary>
		private object ConvertDate(java.util.Date date, int valueType)
		{
			long time = date.getTime();
			java.util.TimeZone zone = this.getTimeZone();
			if (zone != null)
			{
				time += zone.getOffset(time) - java.util.TimeZone.getDefault().getOffset(time);
			}
			if (valueType == 9)
			{
				return new java.sql.Date(time);
			}
			if (date is java.sql.Timestamp)
			{
				java.sql.Timestamp timestamp = new java.sql.Timestamp(time);
				timestamp.setNanos(((java.sql.Timestamp)date).getNanos());
				return timestamp;
			}
			return new java.util.Date(time);
		}

		// ------------------------------------------------------------ images and lines

		/// <summary>Places an image of a picture element; returns the element's bottom.</summary>
		private int PlaceImage(java.awt.Image image, PictureElementState state)
		{
			Element element = state.GetElement();
			this.UpdateRowAnchor(element);
			if (image != null)
			{
				this.WriteImage(image, element.XPosition, element.YPosition, element.getWidth(), element.getHeight(), element, GeneralPropertyFormulas.GetToolTipText(element), false, true);
			}
			return element.YPosition + element.getHeight();
		}

		/// <summary>
		/// Adds an image cell anchored at the element's columns and lines; primary content goes to
		/// band 1, the rest to band 2.
		/// </summary>
		private void WriteImage(java.awt.Image image, int x, int y, int width, int height, Element element, string toolTip, bool absolute, bool primary)
		{
			// y is a sheet position when absolute, else a position in the current section.
			int top = absolute ? y : y + this.ActiveSectionIndex;
			CellArray cells = this.GetSpanArray((object)element, true);
			int left;
			int right;
			if (cells != null)
			{
				left = CellArray.Resolve(cells, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth);
				CellArray end = (CellArray)this.GetPendingSpans().get(element);
				right = (end != null) ? CellArray.Resolve(end, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth) : left + 1;
			}
			else if (element.CustomData is LayoutState2)
			{
				left = ((LayoutState2)element.CustomData).GetRightOffset();
				right = ((LayoutState2)element.CustomData).GetSpanCount();
			}
			else
			{
				return;
			}
			// The image is kept in the shared cache under its number, which the image cell carries;
			// ImageCount counts the images since the last value cell.
			java.util.HashMap cache = this.GetImageCache();
			int number = cache.size();
			cache.put(java.lang.String.valueOf(number), image);
			this.ImageCount++;
			this.HasPendingMergeOps = true;
			CellBox box = new CellBox(this, null, image, -1731, number, -1, left, right, top, height, GeneralPropertyFormulas.GetHyperlinkUrl(element), false, false);
			box.UX = width;
			box.UV = x;
			box.UW = y;
			this.AddBlock(box);
			this.AddBlock(box, primary ? 1 : 2);
		}

		/// <summary>A line element drawn in this section, as a border.</summary>
		private void DrawBorderLine(int x1, int y1, int x2, int y2, AbstractLineElement ale, bool inSection, bool first, bool last)
		{
			if (ale.type == 38)
			{
				this.DrawLine(x1, y1 + this.ActiveSectionIndex, x2, y2 + this.ActiveSectionIndex, (Line)(object)ale, inSection);
			}
			else
			{
				this.RenderBoxBorder(x1, y1 + this.ActiveSectionIndex, x2, y2 + this.ActiveSectionIndex, (BorderProperties)ale, first, last, inSection);
			}
		}
	}
}
