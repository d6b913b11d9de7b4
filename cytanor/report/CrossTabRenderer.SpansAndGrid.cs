/*
 * Builds the row layout and cell grids that the cross-tab renderer writes to a spreadsheet. Top
 * and bottom bounds of cell boxes are paired into row bands. ApplySpanWidths inserts extra bounds
 * so that each band has enough grid rows for its height. AssignColumnIndices then merges
 * near-duplicate bounds into row indexes, and EnsureCellGrid sizes the cell, style and merge grids
 * from those indexes. Renderers with a nonzero subreportId use the parent's root grid and bound
 * list. The other methods reset per-section state, read border settings from the root element and
 * build a watermark cell that fits the current column positions.
 */
namespace cytanor.report
{
    using System;
    using java.util;
    using cytanor.lib.list;
    using cytanor.font;
    using cytanor.report.config;
    using cytanor.report.renderer;
    using cytanor.report.renderer.crosstab;

    internal partial class CrossTabRenderer : ReportRendererBase, ICrossTabLayoutBuilder
    {
        /// <summary>
        /// Passes each section box's top bound (opening) and bottom bound (closing) to AddLine,
        /// then walks the bounds in the order AddLine left them, keeping a running count from
        /// GetOpenCount. A run starts at a bound when none is open. Each later bound forms a
        /// RowBand with the bound before it, and the run ends when the count returns to zero. For
        /// example, if two overlapping boxes give bounds at 0, 50, 100 and 150 that count +1, +1,
        /// -1 and -1, the result is the bands (0,50), (50,100) and (100,150).
        /// </summary>
        private Vector BuildSpanPairs()
        {
            Vector pairs = new Vector();
            Vector bounds = new Vector();
            for (int i = 0; i < SectionEntries.size(); i++)
            {
                CellBox box = (CellBox)SectionEntries.get(i);
                AddLine(box.TopBound, bounds, true);
                AddLine(box.BottomBound, bounds, false);
            }

            CellBounds start = null;
            int count = 0;
            for (int i = 0; i < bounds.size(); i++)
            {
                CellBounds current = (CellBounds)bounds.elementAt(i);
                if (start == null)
                {
                    // start is set back to null only when the count reaches zero, so a nonzero
                    // count here means the bound counts are out of balance.
                    if (count != 0)
                    {
                        throw new java.lang.RuntimeException("xls: invalid row count: " + count);
                    }

                    count += CellBounds.GetOpenCount(current);
                    start = current;
                }
                else
                {
                    pairs.add(new RowBand(start, current));
                    count += CellBounds.GetOpenCount(current);
                    // A negative count means more closing than opening bounds have been seen so
                    // far in this run.
                    if (count < 0)
                    {
                        throw new java.lang.RuntimeException("invalid count " + count);
                    }

                    if (count == 0)
                    {
                        start = null;
                    }
                    else
                    {
                        start = current;
                    }
                }
            }

            return pairs;
        }

        /// <summary>
        /// Recurses through parent renderers for as long as subreportId is nonzero, so every
        /// subreport works in the top-level renderer's FontMetrics writer.
        /// </summary>
        internal virtual XlsWorkbookWriter GetRootGrid()
        {
            if (subreportId != 0)
            {
                return ((CrossTabRenderer)GetParentRenderer()).GetRootGrid();
            }

            return FontMetrics;
        }

        private bool IsAtEnd()
        {
            ReportRowProcessor source = GetDataSource();
            // The null check runs first, so getRowCount and isLast are never called on a missing
            // row source.
            return source.GetRowSource() == null || source.GetRowSource().getRowCount() == 0 ||
                   source.GetRowSource().isLast();
        }

        private ArrayList GetColumnList()
        {
            return GetRootGrid().GetExtendedFormats();
        }

        internal virtual Hashtable GetComponentSpans()
        {
            return RowStyleMap;
        }

        internal virtual Hashtable GetPendingSpans()
        {
            return ColumnStyleMap;
        }

        private bool HasPageBreak()
        {
            return HasPendingRowOps;
        }

        internal virtual SpanTracker GetWidths()
        {
            return CellFormatter;
        }

        /// <summary>
        /// Recurses to the parent until IsMainReport is true, so the whole renderer tree shares one
        /// image cache.
        /// </summary>
        private HashMap GetImageCache()
        {
            if (!IsMainReport())
            {
                return ((CrossTabRenderer)GetParentRenderer()).GetImageCache();
            }

            return ImageCache;
        }

        internal virtual string GetReportTitle()
        {
            return CurrentText;
        }

        /// <summary>
        /// For each band of kind-1 row entries, works out how many grid rows of 255 units its
        /// height needs. When the band's depth is less than that, extra CellBounds are inserted
        /// into RowBandList, spread over the band's merge cells. Bands go last to first, and cells
        /// within a band also go last to first, so an insertion at a higher index doesn't shift the
        /// stored index of a cell that is still to be handled.
        /// </summary>
        private void ApplySpanWidths()
        {
            Vector bands = CollectSpanGroups();
            PrepareRowBands(bands);
            for (int bandIndex = bands.size() - 1; bandIndex >= 0; bandIndex--)
            {
                RowBand band = (RowBand)bands.elementAt(bandIndex);
                // The band's free height is its bottom boundary minus its top boundary minus
                // its offset. The result is converted to rows of 255 units each.
                int height = CellBounds.GetPosition(RowBand.GetEndBound(band)) - CellBounds.GetPosition(RowBand.GetStartBound(band)) - RowBand.GetOffset(band);
                int rows = height / 255;
                // For example, a height of 600 gives 2 rows with 90 left over, and since 90 > 40
                // this becomes 3 rows. A height of 530 leaves 20 over and stays at 2 rows.
                if (height % 255 > 40)
                {
                    rows++;
                }

                // missing is the number of rows needed beyond the band's current depth. If it is
                // zero or negative, the band is left as it is.
                int missing = rows - RowBand.GetDepth(band);
                if (missing > 0)
                {
                    int cellCount = RowBand.GetEntries(band).size();
                    int total = 0;
                    for (int i = 0; i < cellCount; i++)
                    {
                        MergeCell cell = (MergeCell)RowBand.GetEntries(band).elementAt(i);
                        total += MergeCell.GetEnd(cell) - MergeCell.GetStart(cell);
                    }

                    // average is the total cell span per missing row. Each cell's share is its
                    // span divided by average, rounded to the nearest whole number by adding
                    // average/2, and capped at what remains to assign. For example, spans of 300
                    // and 100 with missing 2 give an average of 200. The first cell's share is
                    // (300+100)/200 = 2, and the loop stops there because all rows are assigned.
                    int average = total / missing;
                    int assigned = 0;
                    for (int i = 0; i < cellCount && assigned < missing; i++)
                    {
                        MergeCell cell = (MergeCell)RowBand.GetEntries(band).elementAt(i);
                        int size = MergeCell.GetEnd(cell) - MergeCell.GetStart(cell);
                        int share = average == -1 ? -(size + average / 2) : (size + average / 2) / average;
                        MergeCell.SetSplitCount(cell, Math.Min(share, missing - assigned));
                        assigned += MergeCell.GetSplitCount(cell);
                    }

                    // Rounding down can leave rows unassigned. These are handed out one per cell,
                    // starting from the first cell.
                    int remaining = missing - assigned;
                    if (remaining != 0)
                    {
                        for (int i = 0; i < cellCount && remaining > 0; i++)
                        {
                            MergeCell cell = (MergeCell)RowBand.GetEntries(band).elementAt(i);
                            MergeCell.IncrementSplitCount(cell);
                            remaining--;
                        }
                    }

                    for (int i = cellCount - 1; i >= 0; i--)
                    {
                        MergeCell cell = (MergeCell)RowBand.GetEntries(band).elementAt(i);
                        if (MergeCell.GetSplitCount(cell) > 0)
                        {
                            // Splits the cell's span into splitCount+1 equal steps and inserts a
                            // bound at each inner step, directly after the cell's index. For
                            // example, start 0, end 300 and split 2 give a step of 100, with
                            // bounds at 100 and 200 placed at index+1 and index+2.
                            int step = (MergeCell.GetEnd(cell) - MergeCell.GetStart(cell)) / (MergeCell.GetSplitCount(cell) + 1);
                            for (int k = 1; k <= MergeCell.GetSplitCount(cell); k++)
                            {
                                int position = MergeCell.GetStart(cell) + step * k;
                                RowBandList.add(MergeCell.GetIndex(cell) + k, new CellBounds(position));
                            }
                        }
                    }

                    RowBand.AssignDepth(band, RowBand.GetDepth(band) + missing);
                }
            }

            // For each kind-1 entry, adds up offset plus depth*255 over the bands that start at or
            // after the entry's top. It stops at the first band whose end lies beyond the entry's
            // bottom. AdjustedHeight is the entry's span minus this sum.
            for (int i = 0; i < RowEntries.size(); i++)
            {
                BlockElement entry = (BlockElement)RowEntries.get(i);
                if (BlockElement.GetKind(entry) == 1)
                {
                    int skipped = 0;
                    for (int k = 0; k < bands.size(); k++)
                    {
                        RowBand band = (RowBand)bands.elementAt(k);
                        if (CellBounds.GetPosition(entry.BottomBound) < CellBounds.GetPosition(RowBand.GetEndBound(band)))
                        {
                            break;
                        }

                        if (CellBounds.GetPosition(entry.TopBound) <= CellBounds.GetPosition(RowBand.GetStartBound(band)))
                        {
                            skipped += RowBand.GetOffset(band) + RowBand.GetDepth(band) * 255;
                        }
                    }

                    // When the top and bottom boundaries are the same object there is no span, so
                    // the entry keeps its own height.
                    if (entry.BottomBound != entry.TopBound)
                    {
                        ((CellBox)entry).AdjustedHeight = CellBounds.GetPosition(entry.BottomBound) - CellBounds.GetPosition(entry.TopBound) - skipped;
                    }
                    else
                    {
                        ((CellBox)entry).AdjustedHeight = entry.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Same pairing as BuildSpanPairs, but only over kind-1 row entries whose merged height is
        /// non-zero.
        /// </summary>
        private Vector CollectSpanGroups()
        {
            Vector groups = new Vector();
            Vector bounds = new Vector();
            for (int i = 0; i < RowEntries.size(); i++)
            {
                BlockElement entry = (BlockElement)RowEntries.get(i);
                if (BlockElement.GetKind(entry) == 1 && CellBox.GetMergedHeight((CellBox)entry) != 0)
                {
                    AddLine(entry.TopBound, bounds, true);
                    AddLine(entry.BottomBound, bounds, false);
                }
            }

            CellBounds start = null;
            int count = 0;
            for (int i = 0; i < bounds.size(); i++)
            {
                CellBounds current = (CellBounds)bounds.elementAt(i);
                if (start == null)
                {
                    if (count != 0)
                    {
                        throw new java.lang.RuntimeException("xls: invalid row count: " + count);
                    }

                    count += CellBounds.GetOpenCount(current);
                    start = current;
                }
                else
                {
                    groups.add(new RowBand(start, current));
                    count += CellBounds.GetOpenCount(current);
                    if (count < 0)
                    {
                        throw new java.lang.RuntimeException("invalid count " + count);
                    }

                    if (count == 0)
                    {
                        start = null;
                    }
                    else
                    {
                        start = current;
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Acts only when the data source's column count differs from LastRowIndex. It checks the
        /// cell flag of the last column. If that flag is not 1 and the count grew by more than one,
        /// it also checks every column above LastRowIndex, from the top down. A flag of 1 rereads
        /// the group name and stores the new count. Otherwise LastRowIndex stays the same, and the
        /// same check runs again on the next call.
        /// </summary>
        private void TrackRowChanges()
        {
            int columnCount = GetDataSource().GetColumnCount();
            if (columnCount != LastRowIndex)
            {
                bool changed = GetDataSource().GetRowSource().GetCellFlag(columnCount - 1) == 1;
                if (!changed && columnCount > LastRowIndex + 1)
                {
                    for (int i = columnCount - 1; i > LastRowIndex; i--)
                    {
                        if (GetDataSource().GetRowSource().GetCellFlag(i) == 1)
                        {
                            changed = true;
                            break;
                        }
                    }
                }

                if (changed)
                {
                    ReadGroupName();
                    // IsRowOpen is true only when more than one column is present.
                    IsRowOpen = columnCount > 1;
                    LastRowIndex = columnCount;
                }
            }
        }

        private void ReadGroupName()
        {
            // Only the third group (index 2) supplies the label. With two or fewer groups,
            // CachedLabel is cleared to null.
            if (GetGroups().Length > 2)
            {
                Group group = GetGroups()[2];
                GroupField nameField = group.getGroupNameField();
                try
                {
                    object value = GetDataSource().GetFieldValue(false, nameField);
                    if (value is string)
                    {
                        CachedLabel = (string)value;
                    }
                    else
                    {
                        CachedLabel = value.ToString();
                    }
                }
                catch (Exception e)
                {
                    BaseUtils.printStackTrace(e);
                }
            }
            else
            {
                CachedLabel = null;
            }
        }

        private void SetUnlimitedPaperHeight()
        {
            // int.MaxValue removes any paper height limit.
            getReportProperties().setPaperHeight(int.MaxValue);
        }

        /// <summary>
        /// Measures the current watermark text in Courier New at size 280, style 1. If the font
        /// metrics throw, it falls back to 280 per character. It then picks how many columns the
        /// cell spans, based on the column positions held by GetWidths.
        /// </summary>
        private ExcelCell CreateWatermarkCell()
        {
            string watermark = LicenseKeyInfo.getCurrent().getWaterMark();
            int textWidth;
            try
            {
                string family = FontMapper.ResolveFamily("Courier New");
                java.awt.FontMetrics metrics = FontManager.getFontMetrics(FontManager.getFont(family, 1, 280));
                textWidth = metrics.stringWidth(watermark);
            }
            catch (Exception)
            {
                BaseUtils.warning("Excel export: font metrics not defined");
                textWidth = 280 * watermark.Length;
            }

            // The font is registered in the root grid so that its index is valid in the workbook
            // shared with subreports.
            int fontIndex = GetRootGrid().FindOrAddFont(0, "Courier New", 0, false, 1, 280);
            int columnSpan = 1;
            if (GetWidths() == null)
            {
                SetColumnPositions(new SpanTracker());
            }

            // With no positions, 0 is added and the span is 2*width/800 columns, but at least 1.
            // With one position that is smaller than 2*width, 2*width is appended, and the span is
            // 2 only when the first position is nonzero.
            if (GetWidths().size() == 0)
            {
                GetWidths().AppendPosition(0);
                columnSpan = Math.Max(1, 2 * textWidth / 800);
            }
            else if (GetWidths().size() == 1)
            {
                if (GetWidths().GetPosition(0) < 2 * textWidth)
                {
                    GetWidths().AppendPosition(2 * textWidth);
                    if (GetWidths().GetPosition(0) != 0)
                    {
                        columnSpan = 2;
                    }
                }
            }
            else
            {
                // With several positions, startColumn is the first index after 0 whose position
                // exceeds 1.5 times the text width, and endColumn is the next index past 2 times
                // the width. For example, width 100 and positions 0, 120, 180, 250 give start 2,
                // end 3 and a span of 3. If no start is found, 2*width is appended and the span
                // reaches that new last index. If no end is found, the span reaches the last
                // existing index.
                int startColumn = 0;
                int endColumn = 0;
                for (int i = 0; i < GetWidths().size(); i++)
                {
                    if (startColumn == 0)
                    {
                        if (textWidth * 3 / 2 < GetWidths().GetPosition(i))
                        {
                            startColumn = i;
                        }
                    }
                    else if (textWidth * 2 < GetWidths().GetPosition(i))
                    {
                        endColumn = i;
                        break;
                    }
                }

                if (startColumn == 0)
                {
                    GetWidths().AppendPosition(2 * textWidth);
                    columnSpan = GetWidths().size() - 1;
                }
                else
                {
                    if (endColumn == 0)
                    {
                        endColumn = GetWidths().size() - 1;
                    }

                    columnSpan = endColumn;
                }
            }

            int[] styles = BuildStyleIndexes(0, 0, 11, 1, false, true, true, fontIndex, 0, 0, 16777215, 1, 1, 1, 1,
                                             columnSpan);
            ExcelCell cell = new ExcelCell(-1, 280, styles, 11, watermark);
            cell.Column = 0;
            // The cell starts at column 0, and RepeatCount counts the columns it covers beyond the
            // first.
            cell.RepeatCount = columnSpan - 1;
            return cell;
        }

        /// <summary>
        /// Reads LevelCount from the direct parent only, with no recursion further up.
        /// </summary>
        internal virtual int GetGroupLevel()
        {
            if (GetParentRenderer() != null)
            {
                return ((CrossTabRenderer)GetParentRenderer()).LevelCount;
            }

            return LevelCount;
        }

        /// <summary>
        /// Slots 0–3 of LineStyleOffsets hold the left, top, right and bottom line styles. Slots
        /// 4–7 hold the matching fore color, or -1 when that side's style is 0. Slot 8 holds the
        /// line width. The right and bottom offsets of the root element's LayoutState2 go into
        /// FirstSpanRow and FirstSpanColumn.
        /// </summary>
        private void LoadBorderValues()
        {
            BorderProperties border = (BorderProperties)(object)GetRootElement();
            LineStyleOffsets[0] = BorderFormulas.GetLeftLineStyle(border);
            LineStyleOffsets[1] = BorderFormulas.GetTopLineStyle(border);
            LineStyleOffsets[2] = BorderFormulas.GetRightLineStyle(border);
            LineStyleOffsets[3] = BorderFormulas.GetBottomLineStyle(border);
            for (int i = 0; i < 4; i++)
            {
                LineStyleOffsets[i + 4] = LineStyleOffsets[i] == 0 ? -1 : BorderFormulas.GetForeColor(border);
            }

            LineStyleOffsets[8] = BorderFormulas.GetLineWidth(border);
            FirstSpanRow = ((LayoutState2)GetRootElement().CustomData).GetRightOffset();
            FirstSpanColumn = ((LayoutState2)GetRootElement().CustomData).GetBottomOffset();
            SpanEndRow = BorderFormulas.GetBackColor(border);
        }

        /// <summary>
        /// Empties CollectedLines and CellFonts, creating CellFonts on first use, and then resets
        /// the text buffer.
        /// </summary>
        private void ResetState()
        {
            CollectedLines.setSize(0);
            if (CellFonts != null)
            {
                CellFonts.setSize(0);
            }
            else
            {
                CellFonts = new IntList();
            }

            ResetTextBuffer();
        }

        /// <summary>
        /// With a captured CurrentBorderInfo, BorderRightColumn is resolved from it. If the pending
        /// spans also hold an array for the root element, BorderColor is resolved from that array
        /// and BorderThickness becomes the gap between the two, clamped at 0. Without
        /// CurrentBorderInfo, BorderColor is placed one past FirstSpanRow plus FirstSpanColumn,
        /// which matches the gap formula. For example, 3 and 2 give a BorderColor of 6, and 6-3-1 =
        /// 2.
        /// </summary>
        private void ComputeSpanRange()
        {
            if (CurrentBorderInfo != null)
            {
                BorderRightColumn = CellArray.Resolve(CurrentBorderInfo, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth);
                CellArray pending = (CellArray)GetPendingSpans().get(GetRootElement());
                if (pending != null)
                {
                    BorderColor = CellArray.Resolve(pending, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth);
                    BorderThickness = BorderColor - BorderRightColumn - 1;
                }

                if (BorderThickness < 0)
                {
                    BorderThickness = 0;
                }
            }
            else
            {
                BorderRightColumn = FirstSpanRow;
                BorderThickness = FirstSpanColumn;
                BorderColor = BorderRightColumn + BorderThickness + 1;
            }

            BorderTopRow = GetRootElement().YPosition + ActiveSectionIndex;
            IsBold = true;
        }

        /// <summary>
        /// Sets the CurrentBorderInfo that decides which branch ComputeSpanRange takes.
        /// </summary>
        private void CaptureCurrentSpan()
        {
            CurrentBorderInfo = GetSpanArray((object)GetRootElement(), true);
        }

        private void ClearCollections()
        {
            SyncColumnMarks();
            ClearRowSpans();
        }

        /// <summary>
        /// A subreport adopts its parent's RowBandList, creating it when it is null, so the bounds
        /// from both renderers collect in one list. The main report instead clears its list and
        /// LeftRowBand.
        /// </summary>
        private void SyncColumnMarks()
        {
            if (subreportId != 0)
            {
                CrossTabRenderer parent = (CrossTabRenderer)GetParentRenderer();
                if (parent.RowBandList == null)
                {
                    parent.RowBandList = new ArrayList();
                }

                RowBandList = parent.RowBandList;
            }
            else
            {
                RowBandList.clear();
                LeftRowBand = null;
            }
        }

        private void ClearRowSpans()
        {
            // Only the main report empties RowEntries and SectionEntries.
            if (subreportId == 0)
            {
                RowEntries.clear();
                if (SectionEntries != null)
                {
                    SectionEntries.clear();
                }
            }
        }

        private bool HasSingleColumnMark()
        {
            return RowBandList != null && RowBandList.size() == 1;
        }

        /// <summary>
        /// Gives each bound in RowBandList a row index, starting at 0. A kind-1 bound that lies
        /// less than 150 units after a kind-2 bound is moved to that bound's position and shares
        /// its index. For example, a kind-2 bound at 1000 followed by a kind-1 bound at 1100 share
        /// one index, but a kind-1 bound at 1200 would get a new one. Each new index also appends
        /// its position to RowBreakList.
        /// </summary>
        private void AssignColumnIndices()
        {
            int index = -1;
            CellBounds previous = null;
            for (int i = 0; i < RowBandList.size(); i++)
            {
                CellBounds current = (CellBounds)RowBandList.get(i);
                if (i != 0 && CellBounds.GetKind(previous) == 2 && CellBounds.GetKind(current) == 1 &&
                    CellBounds.GetPosition(current) > CellBounds.GetPosition(previous) &&
                    CellBounds.GetPosition(current) - CellBounds.GetPosition(previous) < 150)
                {
                    CellBounds.SetPosition(current, CellBounds.GetPosition(previous));
                }
                else
                {
                    index++;
                    RowBreakList.addElement(CellBounds.GetPosition(current));
                }

                CellBounds.SetIndex(current, index);
                previous = current;
            }

            for (int i = 0; i < RowEntries.size(); i++)
            {
                BlockElement entry = (BlockElement)RowEntries.get(i);
                SetBlockRows(entry);
            }

            if (SectionEntries != null)
            {
                Iterator iterator = SectionEntries.iterator();
                while (iterator.hasNext())
                {
                    BlockElement entry = (BlockElement)iterator.next();
                    SetBlockRows(entry);
                }
            }

            // MaxSpanIndex takes the last index assigned, raised to 1 when that index is 0.
            MaxColumnIndex = 0;
            MaxSpanIndex = index;
            if (MaxSpanIndex == 0)
            {
                MaxSpanIndex = 1;
            }
        }

        /// <summary>
        /// The column count is MaxRowIndex minus DefaultShade. All three grids are reallocated when
        /// CellGrid is missing or has fewer rows or columns than needed. Otherwise the existing
        /// entries are cleared in place and the grids keep their sizes. StyleGrid gets one extra
        /// row and MergeGrid one extra column.
        /// </summary>
        private void EnsureCellGrid()
        {
            int columns = MaxRowIndex - DefaultShade;
            if (CellGrid == null || CellGrid.Length < MaxSpanIndex || CellGrid[0].Length < columns)
            {
                CellGrid = CreateGrid<CellGridEntry>(MaxSpanIndex, columns);
                StyleGrid = CreateGrid<BorderCache>(MaxSpanIndex + 1, columns);
                MergeGrid = CreateGrid<BorderCache>(MaxSpanIndex, columns + 1);
            }
            else
            {
                for (int row = 0; row < CellGrid.Length; row++)
                {
                    for (int column = 0; column < CellGrid[row].Length; column++)
                    {
                        if (CellGrid[row][column] != null)
                        {
                            CellGridEntry.Clear(CellGrid[row][column]);
                        }
                    }
                }

                for (int row = 0; row < StyleGrid.Length; row++)
                {
                    for (int column = 0; column < StyleGrid[row].Length; column++)
                    {
                        if (StyleGrid[row][column] != null)
                        {
                            BorderCache.Reset(StyleGrid[row][column]);
                        }
                    }
                }

                for (int row = 0; row < MergeGrid.Length; row++)
                {
                    for (int column = 0; column < MergeGrid[row].Length; column++)
                    {
                        if (MergeGrid[row][column] != null)
                        {
                            BorderCache.Reset(MergeGrid[row][column]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Allocates a jagged array whose entries all start out null or default. EnsureCellGrid
        /// checks for null before clearing.
        /// </summary>
        private static T[][] CreateGrid<T>(int rows, int columns)
        {
            T[][] grid = new T[rows][];
            for (int i = 0; i < rows; i++)
            {
                grid[i] = new T[columns];
            }

            return grid;
        }

        /// <summary>
        /// Stamps border lines for every row entry, then anchors an image for every section box
        /// when SectionEntries exists.
        /// </summary>
        private void ProcessRowSpans()
        {
            for (int i = 0; i < RowEntries.size(); i++)
            {
                BlockElement entry = (BlockElement)RowEntries.get(i);
                StampBorderLines(entry);
            }

            if (SectionEntries != null)
            {
                for (int i = 0; i < SectionEntries.size(); i++)
                {
                    CellBox box = (CellBox)SectionEntries.get(i);
                    AnchorImage((BlockElement)box);
                }
            }
        }
    }
}
