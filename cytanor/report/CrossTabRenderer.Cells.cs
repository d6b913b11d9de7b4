/*
 * Builds the cells and row layout for the cross-tab xls export. WriteCell turns the pending text
 * into CellBox blocks. That text is either the collected lines or the single row buffer. It
 * registers each box, writes its borders and advances the running vertical offsets BorderTopRow
 * and BorderLeftColumn. ReadGroupProperties, ReadCellTruncate and InitCurrencyFormat copy user
 * properties and locale data into instance and static fields that the rest of the renderer reads.
 * LayoutCells runs ResetCoordinates and then band building, and adds extra row boundaries where a
 * band is taller than its rows can hold. After that it works out each section entry's adjusted
 * height. BeginRecord and EndRecord patch a word in recordStream, so they must bracket the records
 * written between them.
 */
using System;
using cytanor.config;
using cytanor.lib.list;
using cytanor.report.renderer.crosstab;

namespace cytanor.report
{
    internal partial class CrossTabRenderer : ReportRendererBase, cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder
    {
        /// <summary>
        /// Cuts each list in RowBandArrays down to the length given at the same position in counts,
        /// and skips null lists. RowBandArrays must have an entry for every position of counts. A
        /// list shorter than its count is logged as an error and left unchanged.
        /// </summary>
        private void TrimCellRows(int[] counts)
        {
            int i = 0;
            while (i < counts.Length)
            {
                java.util.ArrayList arrayList = this.RowBandArrays[i];
                if (arrayList != null)
                {
                    int count = counts[i];
                    if (arrayList.size() < count)
                    {
                        BaseUtils.error("xls export: reset element cells failed");
                    }
                    else
                    {
                        // Removes the tail in place. With a list of size 5 and a count of 3, the
                        // elements at positions 3 and 4 are dropped.
                        arrayList.subList(count, arrayList.size()).clear();
                    }
                }
                i++;
            }
            return;
        }

        /// <summary>
        /// Uses the width of the last column as the default, and falls back to 800 when the cross
        /// tab has no columns.
        /// </summary>
        private int GetDefaultWidth(CrossTab ct)
        {
            CrossTabHeaderList columns = ct.getColumns();
            if (columns.size() > 0)
            {
                return columns.@get(columns.size() - 1).getWidth();
            }
            return 800;
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later writes to that array are seen
        /// through ColumnOffsets.
        /// </summary>
        internal virtual void SetRowHeights(int[] heights)
        {
            this.ColumnOffsets = heights;
        }

        private void WriteCell(int index, bool extendToRow)
        {
            // Used as a flag: 1 when the cell must stretch down to the end of the root element,
            // which also enables its bottom border line.
            int extend = (!extendToRow) ? 0 : 1;
            int align = 0;
            string cell = (string)null;
            int width = 49;
            IntList fonts;
            int richText;
            // In collecting mode the text comes from CollectedLines, and nothing is emitted when
            // no lines were gathered.
            if (this.IsCollecting)
            {
                if (this.CollectedLines.size() == 0)
                {
                    return;
                }
                // Fonts are passed only when at least one was collected; an empty list is passed
                // as null.
                fonts = (this.CellFonts.size() != 0) ? this.CellFonts : null;
                richText = 0;
                align = this.WriteSharedStrings(this.CollectedLines, fonts, richText != 0);
                // Here the width comes from the collected lines and replaces the default 49 that
                // plain text keeps.
                width = CrossTabRenderer.ComputeLineWidth(this.CollectedLines);
            }
            else
            {
                if (this.RowBuffer.length() == 0)
                {
                    return;
                }
                // In plain mode the whole RowBuffer becomes the cell value, and an empty buffer
                // emits nothing.
                cell = this.RowBuffer.toString();
            }
            CrossTabRenderer.BlockOwner owner = new CrossTabRenderer.BlockOwner(this, this.CurrentSheetIndex, TextPropertiesCodec.ResolveTextRotation((TextProperties)this.GetRootElement()), index, width);
            int height = this.BorderBottomRow;
            int mergedHeight = height;
            // In mergecells mode the merge heights are summed. Wrapping is turned on when the sum
            // exceeds 255 or more than one cell index was counted, and only a sum above 255
            // replaces the height. For example, heights 200 and 100 give 300, so height and
            // mergedHeight both become 300.
            if (java.lang.String.instancehelper_equals("mergecells", this.CellMode))
            {
                int totalHeight = 0;
                if (this.MergeHeights != null)
                {
                    for (int k = 0; k < this.MergeHeights.size(); k++)
                    {
                        totalHeight += ((java.lang.Integer)this.MergeHeights.@get(k)).intValue();
                    }
                    if (totalHeight > 255 || this.CellIndexCounter > 1)
                    {
                        CrossTabRenderer.BlockOwner.SetWrap(owner, true);
                        if (totalHeight > 255)
                        {
                            mergedHeight = (height = totalHeight);
                        }
                    }
                }
            }
            else if (java.lang.String.instancehelper_equals("linebreak", this.CellMode))
            {
                // Linebreak mode always wraps, whatever the heights are.
                CrossTabRenderer.BlockOwner.SetWrap(owner, true);
            }
            if (extend != 0)
            {
                // Stretches the height to reach the bottom of the root element, and never shrinks
                // it. With RowHeightSum 1000, element height 300 and BorderTopRow 1100 this gives
                // 200, so a height of 255 stays 255.
                int rowHeight = this.RowHeightSum + this.GetRootElement().getHeight() - this.BorderTopRow;
                if (rowHeight > height)
                {
                    height = rowHeight;
                }
            }
            int color = this.BorderColor;
            LayoutState2 layoutState = (LayoutState2)this.GetRootElement().CustomData;
            // Collected text is passed as kind 51 with a null value, because its lines were
            // already handed to WriteSharedStrings. Plain text is kind 11 and carries the buffer
            // string.
            CrossTabRenderer.CellBox cab = new CrossTabRenderer.CellBox(this, owner, (object)cell, this.IsCollecting ? 51 : 11, align, this.SpanEndRow, this.BorderRightColumn, color, this.BorderTopRow, height, cytanor.report.renderer.GeneralPropertyFormulas.GetHyperlinkUrl(this.GetRootElement()), layoutState.IsExpanded(), false);
            // Fit-to-width is set only for grouped output with shrinkToFit on, and only for root
            // elements of type 35 or 36.
            if (this.IsGrouped && this.shrinkToFit)
            {
                int type = this.GetRootElement().type;
                if (type == 35 || type == 36)
                {
                    cab.SetFitWidth(true);
                }
            }
            // The same box is added twice, once through the default overload and once with
            // argument 2.
            this.AddBlock(cab);
            this.AddBlock((CrossTabRenderer.BlockElement)cab, 2);
            // The base height keeps the unmerged BorderBottomRow. A merged height is recorded only
            // when mergecells summed past 255, and LayoutCells later adds its excess over 255 to
            // the band offset.
            CrossTabRenderer.CellBox.SetBaseHeight(cab, this.BorderBottomRow);
            if (java.lang.String.instancehelper_equals("mergecells", this.CellMode) && mergedHeight > 255)
            {
                CrossTabRenderer.CellBox.SetMergedHeight(cab, mergedHeight);
            }
            BorderProperties borderProperties = (BorderProperties)this.GetRootElement();
            // The top line is drawn only when a border is pending, and the bottom line only when
            // extending to the row. The left line, right line, colour and width always come from
            // the element's border properties.
            int topLine = (!this.HasPendingBorder) ? 0 : cytanor.report.renderer.BorderFormulas.GetTopLineStyle(borderProperties);
            int bottomLine = (extend == 0) ? 0 : cytanor.report.renderer.BorderFormulas.GetBottomLineStyle(borderProperties);
            CrossTabRenderer.BlockStyle.ApplyBorder(this.BorderCellWriterState, cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(borderProperties), topLine, cytanor.report.renderer.BorderFormulas.GetRightLineStyle(borderProperties), bottomLine, cytanor.report.renderer.BorderFormulas.GetForeColor(borderProperties), cytanor.report.renderer.BorderFormulas.GetLineWidth(borderProperties));
            this.WriteBlock(this.BorderCellWriterState, this.BorderRightColumn, this.BorderColor, cab.TopBound, cab.BottomBound, false);
            // Both running offsets advance by the height actually used. In mergecells mode that is
            // the merged or extended height; otherwise it is BorderBottomRow, even when the box
            // was extended.
            if (java.lang.String.instancehelper_equals("mergecells", this.CellMode))
            {
                this.BorderTopRow += height;
                this.BorderLeftColumn += height;
            }
            else
            {
                this.BorderTopRow += this.BorderBottomRow;
                this.BorderLeftColumn += this.BorderBottomRow;
            }
            // Without a header, an empty kind-21 box of height BorderBottomRow is placed under the
            // cell. Its top and bottom lines are cleared before writing, and the offsets advance
            // again.
            if (!this.HasHeader)
            {
                cab = new CrossTabRenderer.CellBox(this, owner, (object)null, 21, 0, this.SpanEndRow, this.BorderRightColumn, this.BorderColor, this.BorderTopRow, this.BorderBottomRow, cytanor.report.renderer.GeneralPropertyFormulas.GetHyperlinkUrl(this.GetRootElement()), layoutState.IsExpanded(), false);
                this.AddBlock(cab);
                this.AddBlock((CrossTabRenderer.BlockElement)cab, 2);
                CrossTabRenderer.BlockStyle.SetTopLine(this.BorderCellWriterState, 0);
                CrossTabRenderer.BlockStyle.SetBottomLine(this.BorderCellWriterState, 0);
                this.WriteBlock(this.BorderCellWriterState, this.BorderRightColumn, this.BorderColor, cab.TopBound, cab.BottomBound, false);
                this.BorderTopRow += this.BorderBottomRow;
                this.BorderLeftColumn += this.BorderBottomRow;
            }
            // Clears the buffer that was used, so the next WriteCell starts from empty text and
            // fonts.
            if (this.IsCollecting)
            {
                if (this.CellFonts != null)
                {
                    this.CellFonts.clear();
                }
                if (this.CollectedLines != null)
                {
                    this.CollectedLines.clear();
                }
            }
            else if (this.RowBuffer != null)
            {
                this.RowBuffer.setLength(0);
            }
            return;
        }

        /// <summary>
        /// Sets CurrentColumn for section s. It creates the section's LayoutState2 on first use and
        /// takes its stored group index unless that index is -1. The derived value is not written
        /// back, so it is recomputed on each call.
        /// </summary>
        private void UpdateGroupLevel(Section s)
        {
            if (s.CustomData == null)
            {
                s.CustomData = new LayoutState2();
            }
            this.CurrentColumn = ((LayoutState2)s.CustomData).GetGroupIndex();
            if (this.CurrentColumn == -1)
            {
                // Example: group number 3 on a type-32 section becomes 4, then 3 after the
                // decrement and 2 when paginated, and is then capped at CurrentRowIndex. A type-31
                // section with group number 2, no pagination and CurrentRowIndex 3 goes 2, then 1,
                // then 17.
                this.CurrentColumn = s.GetGroupNumber();
                if (s.type == 32)
                {
                    this.CurrentColumn++;
                }
                if (this.CurrentColumn > 0)
                {
                    this.CurrentColumn--;
                }
                if (this.IsPaginated && this.CurrentColumn > 0)
                {
                    this.CurrentColumn--;
                }
                if (this.CurrentColumn > this.CurrentRowIndex)
                {
                    this.CurrentColumn = this.CurrentRowIndex;
                }
                if (s.type == 31 && this.CurrentColumn < this.CurrentRowIndex)
                {
                    this.CurrentColumn += 16;
                }
            }
            return;
        }

        /// <summary>
        /// Reads firstgroupassheets and grouplevel into IsPaginated and CurrentRowIndex. Reports
        /// without groups leave every field as it was.
        /// </summary>
        private void ReadGroupProperties()
        {
            int groupCount = base.getGroupCount();
            if (groupCount < 1)
            {
                return;
            }
            try
            {
                java.util.Properties userProperties = base.getEngine().getUserProperties();
                if (userProperties != null)
                {
                    string property = userProperties.getProperty("firstgroupassheets", "false");
                    this.IsPaginated = java.lang.String.instancehelper_equals("true", property);
                    string groupLevel = userProperties.getProperty("grouplevel", "0");
                    try
                    {
                        // A grouplevel value that is not a number is logged, and CurrentRowIndex
                        // keeps its previous value.
                        this.CurrentRowIndex = java.lang.Integer.parseInt(groupLevel);
                    }
                    catch (java.lang.NumberFormatException)
                    {
                        BaseUtils.error("xls export can't parse int : " + groupLevel);
                    }
                }
                else
                {
                    this.CurrentRowIndex = 0;
                    this.IsPaginated = false;
                }
                if (this.CurrentRowIndex >= 1 || this.IsPaginated)
                {
                    // The level is capped at the group count, or at one less when the first group
                    // becomes sheets, then limited to 7. Example: 5 groups, level 9 and paginated
                    // give 4 with ForceRowBreak set. 10 groups, level 9 and not paginated give 9,
                    // then 7.
                    int val = (!this.IsPaginated) ? groupCount : (groupCount - 1);
                    if (this.CurrentRowIndex > val)
                    {
                        this.CurrentRowIndex = val;
                    }
                    if (this.CurrentRowIndex > 0)
                    {
                        // ForceRowBreak is only ever set here, never cleared.
                        this.ForceRowBreak = true;
                    }
                    if (this.CurrentRowIndex >= 8)
                    {
                        this.CurrentRowIndex = 7;
                    }
                }
            }
            catch (Exception ex)
            {
                BaseUtils.error("xls export : can't read user properties " + java.lang.Throwable.instancehelper_getMessage(ex));
            }
            return;
        }

        /// <summary>
        /// Takes the default locale's currency format and stores its symbol in CurrentText and its
        /// maximum fraction digits in PageCounter. It then sorts the negative pattern into
        /// GridThickness, GridStyle and the static ShowGridLines. GridThickness stays 3 when the
        /// pattern has neither a minus sign nor a pair of parentheses.
        /// </summary>
        private void InitCurrencyFormat()
        {
            try
            {
                // If the currency format is not a DecimalFormat, this cast throws before any field
                // is set, and the failure is only logged in debug mode.
                java.text.DecimalFormat decimalFormat = (java.text.DecimalFormat)java.text.NumberFormat.getCurrencyInstance(this.defaultLocale);
                java.text.DecimalFormatSymbols decimalFormatSymbols = decimalFormat.getDecimalFormatSymbols();
                this.CurrentText = decimalFormatSymbols.getCurrencySymbol();
                this.PageCounter = decimalFormat.getMaximumFractionDigits();
                char minusSign = decimalFormatSymbols.getMinusSign();
                string prefix = decimalFormat.getNegativePrefix();
                string suffix = decimalFormat.getNegativeSuffix();
                this.GridThickness = 3;
                int prefixCurrency = java.lang.String.instancehelper_indexOf(prefix, this.CurrentText);
                int suffixCurrency = java.lang.String.instancehelper_indexOf(suffix, this.CurrentText);
                int prefixMinus = java.lang.String.instancehelper_indexOf(prefix, (int)minusSign);
                int suffixMinus = java.lang.String.instancehelper_indexOf(suffix, (int)minusSign);
                int openParen = java.lang.String.instancehelper_indexOf(prefix, 40);
                int closeParen = java.lang.String.instancehelper_indexOf(suffix, 41);
                if (prefixMinus != -1 || suffixMinus != -1)
                {
                    if (prefixCurrency != -1)
                    {
                        if (prefixMinus != -1)
                        {
                            // The symbol and the minus are both in the prefix. A prefix of "$-"
                            // has the symbol first and gives 0; "-$" gives 1.
                            if (prefixCurrency < prefixMinus)
                            {
                                this.GridThickness = 0;
                            }
                            else
                            {
                                this.GridThickness = 1;
                            }
                        }
                        else
                        {
                            this.GridThickness = 0;
                        }
                    }
                    else if (prefixMinus != -1)
                    {
                        // The minus is in the prefix and the symbol in the suffix. ShowGridLines
                        // is set only when the symbol is past the first character of the suffix,
                        // and GridThickness stays 3.
                        if (suffixCurrency > 0)
                        {
                            CrossTabRenderer.ShowGridLines = true;
                        }
                    }
                    else
                    {
                        // The minus is only in the suffix. A suffix of "-$" gives thickness 2 and
                        // style 2, and ShowGridLines is set only when something lies between minus
                        // and symbol. When the suffix has no symbol its index is -1, so nothing
                        // changes.
                        if (suffixMinus < suffixCurrency)
                        {
                            this.GridThickness = 2;
                            if (suffixCurrency > suffixMinus + 1)
                            {
                                // ShowGridLines is static, so this setting is shared by every
                                // renderer, and this method never resets it to false.
                                CrossTabRenderer.ShowGridLines = true;
                            }
                            this.GridStyle = 2;
                        }
                    }
                }
                else if (openParen != -1 && closeParen != -1)
                {
                    // Parentheses mark negatives. Style 3 is used, and thickness 1 only when the
                    // symbol is in the prefix.
                    if (prefixCurrency != -1)
                    {
                        this.GridThickness = 1;
                    }
                    this.GridStyle = 3;
                }
            }
            catch (Exception)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("xls export: cannot cast in decimal format");
                }
            }
            return;
        }

        private void WriteEmptyRecord()
        {
            // Writes a fixed record: the short 252, then a zero short and two zero ints, through
            // the stream's inverse writers.
            this.recordStream.writeInversShort(252);
            this.recordStream.writeInversShort(0);
            this.recordStream.writeInverseInt(0);
            this.recordStream.writeInverseInt(0);
            return;
        }

        private void BeginRecord()
        {
            // Patches the previous record, writing the counter BorderStartColumn into the word at
            // its start plus 2. It then records where the new record begins and resets the
            // counter. On the first call, the starting values of these fields decide which word is
            // patched.
            this.recordStream.replaceWord(this.BorderStartColumn, this.BorderStartRow + 2);
            this.BorderStartRow = this.recordStream.size();
            this.recordStream.writeInversShort(60);
            // The word at offset 2 of this record is the one the next BeginRecord or EndRecord
            // overwrites with the final counter.
            this.recordStream.writeInversShort(8224);
            this.BorderStartColumn = 0;
        }

        private void EndRecord()
        {
            // Patches the last open record the same way BeginRecord does. Without this call that
            // record keeps the word written at its start.
            this.recordStream.replaceWord(this.BorderStartColumn, this.BorderStartRow + 2);
            return;
        }

        /// <summary>
        /// Creates RowBuffer on first use and otherwise empties it, so WriteCell's plain mode
        /// starts with no text.
        /// </summary>
        private void ResetTextBuffer()
        {
            if (this.RowBuffer == null)
            {
                this.RowBuffer = new java.lang.StringBuilder();
            }
            else
            {
                this.RowBuffer.setLength(0);
            }
            return;
        }

        /// <summary>
        /// Returns true when s is the first section of its parent Area, or when every section
        /// before it is suppressed. For example, s at index 2 with sections 0 and 1 suppressed
        /// returns true.
        /// </summary>
        private bool IsSectionSuppressed(Section s)
        {
            int index = -1;
            try
            {
                index = s.indexOf();
            }
            catch (Exception)
            {
                // When indexOf throws, index stays -1, the error is logged and the method returns
                // false.
                BaseUtils.error("section not found in area " + s);
            }
            if (index > 0)
            {
                object parent = s.getParent();
                // A section at an index above 0 whose parent is not an Area always returns false.
                if (parent is Area)
                {
                    Area area = (Area)parent;
                    int allSuppressed = 1;
                    for (int i = 0; i < index; i++)
                    {
                        if (!area.Sections[i].isSuppress())
                        {
                            allSuppressed = 0;
                            break;
                        }
                    }
                    if (allSuppressed != 0)
                    {
                        index = 0;
                    }
                }
            }
            return index == 0;
        }

        private static void LoadDefaultCellTruncate()
        {
            // Loads the configured celltruncate default into the static HasWideChars, which
            // ReadCellTruncate uses as its starting value.
            CrossTabRenderer.HasWideChars = ((java.lang.Boolean)ConfigKey.XLS_CELLTRUNCATE.getCurrent()).booleanValue();
        }

        private void ReadCellTruncate()
        {
            // Starts from the static default. The celltruncate user property overrides it only
            // when it is exactly "true" or "false"; any other value keeps the default.
            this.IsFirstPass = CrossTabRenderer.HasWideChars;
            try
            {
                java.util.Properties userProperties = base.getEngine().getUserProperties();
                if (userProperties != null)
                {
                    string property = userProperties.getProperty("celltruncate");
                    if (property != null)
                    {
                        if (java.lang.String.instancehelper_equals("true", property))
                        {
                            this.IsFirstPass = true;
                        }
                        else if (java.lang.String.instancehelper_equals("false", property))
                        {
                            this.IsFirstPass = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BaseUtils.error("xls export : can't read user properties " + java.lang.Throwable.instancehelper_getMessage(ex));
            }
            return;
        }

        /// <summary>
        /// Lays out the collected blocks row by row. The span pairs from BuildSpanPairs act as row
        /// bands. The steps run in this order: coordinates reset, cells flagged as spanning rows,
        /// cells assigned to bands, band offsets summed, row boundaries added to tall bands, and
        /// adjusted heights set.
        /// </summary>
        private void LayoutCells()
        {
            this.MergeAdjacentRows(false);
            java.util.Vector vector = this.BuildSpanPairs();
            // Bound indexes must be current before the index differences below are compared.
            this.ResetCoordinates();
            this.PrepareRowBands(vector);
            java.util.Iterator iterator = vector.iterator();
            while (iterator.hasNext())
            {
                CrossTabRenderer.RowBand element = (CrossTabRenderer.RowBand)iterator.next();
                for (int i = 0; i < this.RowEntries.size(); i++)
                {
                    CrossTabRenderer.BlockElement entry = (CrossTabRenderer.BlockElement)this.RowEntries.@get(i);
                    // Only kind-1 entries are considered, and the cast to CellBox further on
                    // relies on that.
                    if (CrossTabRenderer.BlockElement.GetKind(entry) != 1)
                    {
                        continue;
                    }
                    // The cell's top must fall in the band's half-open range, from its start bound
                    // up to but not including its end bound.
                    if (CrossTabRenderer.CellBounds.GetPosition(entry.TopBound) >= CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetStartBound(element)) && CrossTabRenderer.CellBounds.GetPosition(entry.TopBound) < CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetEndBound(element)))
                    {
                        // A cell covering two or more row indexes is flagged when a later entry
                        // overlaps it horizontally and starts exactly one row index below its top.
                        // The strict comparisons mean that touching edges do not count as overlap.
                        if (CrossTabRenderer.CellBounds.GetIndex(entry.BottomBound) - CrossTabRenderer.CellBounds.GetIndex(entry.TopBound) >= 2 && i + 1 < this.RowEntries.size())
                        {
                            for (int j = i + 1; j < this.RowEntries.size(); j++)
                            {
                                CrossTabRenderer.BlockElement other = (CrossTabRenderer.BlockElement)this.RowEntries.@get(j);
                                if (other.Left < entry.Right && other.Right > entry.Left && CrossTabRenderer.CellBounds.GetIndex(other.TopBound) == CrossTabRenderer.CellBounds.GetIndex(entry.TopBound) + 1)
                                {
                                    CrossTabRenderer.CellBox.SetSpansRows((CrossTabRenderer.CellBox)entry, true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            for (int index = 0; index < this.RowEntries.size(); index++)
            {
                CrossTabRenderer.BlockElement block = (CrossTabRenderer.BlockElement)this.RowEntries.@get(index);
                if (CrossTabRenderer.BlockElement.GetKind(block) == 1)
                {
                    this.AssignToRowBands((CrossTabRenderer.CellBox)block, vector);
                }
            }
            // The offset is re-read on each pass, so the excess of every merged child adds up.
            // Merged heights 300 and 400 add 45 and then 145, 190 in all.
            int k = 0;
            while (k < vector.size())
            {
                CrossTabRenderer.RowBand band = (CrossTabRenderer.RowBand)vector.elementAt(k);
                java.util.Vector mergedCells = CrossTabRenderer.RowBand.GetChildren(band);
                if (mergedCells != null)
                {
                    for (int l = 0; l < mergedCells.size(); l++)
                    {
                        int extraHeight = CrossTabRenderer.RowBand.GetOffset(band);
                        CrossTabRenderer.CellBox cab = (CrossTabRenderer.CellBox)mergedCells.elementAt(l);
                        CrossTabRenderer.RowBand.AssignOffset(band, extraHeight + (CrossTabRenderer.CellBox.GetMergedHeight(cab) - 255));
                    }
                }
                k++;
            }
            // Bands and their segments are walked from last to first. When stored segment indexes
            // ascend, an insertion then never shifts a position still to be used.
            for (int b = vector.size() - 1; b >= 0; b--)
            {
                CrossTabRenderer.RowBand band = (CrossTabRenderer.RowBand)vector.elementAt(b);
                int bandHeight = CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetEndBound(band)) - CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetStartBound(band)) - CrossTabRenderer.RowBand.GetOffset(band);
                // Rows needed are whole multiples of 255, plus one more when the remainder exceeds
                // 40. A band of 600 needs 3 rows; a band of 530 needs 2.
                int rows = bandHeight / 255;
                if (bandHeight % 255 > 40)
                {
                    rows++;
                }
                int missing = rows - CrossTabRenderer.RowBand.GetDepth(band);
                if (missing > 0)
                {
                    java.util.Vector segments = CrossTabRenderer.RowBand.GetEntries(band);
                    int count = segments.size();
                    int totalSpan = 0;
                    for (int s = 0; s < count; s++)
                    {
                        CrossTabRenderer.MergeCell segment = (CrossTabRenderer.MergeCell)segments.elementAt(s);
                        totalSpan += CrossTabRenderer.MergeCell.GetEnd(segment) - CrossTabRenderer.MergeCell.GetStart(segment);
                    }
                    // Each segment gets roughly its span divided by share, rounded and capped at
                    // the rows still missing. With a total span of 900 and 3 missing rows, share
                    // is 300, so spans of 500 and 400 get 2 and 1.
                    int share = totalSpan / missing;
                    int assigned = 0;
                    for (int s = 0; s < count && assigned < missing; s++)
                    {
                        CrossTabRenderer.MergeCell segment = (CrossTabRenderer.MergeCell)segments.elementAt(s);
                        int span = CrossTabRenderer.MergeCell.GetEnd(segment) - CrossTabRenderer.MergeCell.GetStart(segment);
                        int splits = (span + share / 2) / share;
                        CrossTabRenderer.MergeCell.SetSplitCount(segment, Math.Min(splits, missing - assigned));
                        assigned += CrossTabRenderer.MergeCell.GetSplitCount(segment);
                    }
                    // Rows left over after rounding go one per segment, starting from the first.
                    int rest = missing - assigned;
                    for (int s = 0; s < count && rest > 0; s++)
                    {
                        CrossTabRenderer.MergeCell segment = (CrossTabRenderer.MergeCell)segments.elementAt(s);
                        CrossTabRenderer.MergeCell.IncrementSplitCount(segment);
                        rest--;
                    }
                    for (int s = count - 1; s >= 0; s--)
                    {
                        CrossTabRenderer.MergeCell segment = (CrossTabRenderer.MergeCell)segments.elementAt(s);
                        if (CrossTabRenderer.MergeCell.GetSplitCount(segment) > 0)
                        {
                            // Evenly spaced new bounds go inside the segment. A segment starting
                            // at 100 with a span of 600 and 2 splits gets bounds at 300 and 500,
                            // inserted just after its index.
                            int step = (CrossTabRenderer.MergeCell.GetEnd(segment) - CrossTabRenderer.MergeCell.GetStart(segment)) / (CrossTabRenderer.MergeCell.GetSplitCount(segment) + 1);
                            for (int split = 1; split <= CrossTabRenderer.MergeCell.GetSplitCount(segment); split++)
                            {
                                int position = CrossTabRenderer.MergeCell.GetStart(segment) + step * split;
                                CrossTabRenderer.CellBounds bounds = new CrossTabRenderer.CellBounds(position);
                                this.RowBandList.add(CrossTabRenderer.MergeCell.GetIndex(segment) + split, bounds);
                            }
                        }
                    }
                    CrossTabRenderer.RowBand.AssignDepth(band, CrossTabRenderer.RowBand.GetDepth(band) + missing);
                }
            }
            // For each section entry, sums the offset plus depth times 255 of every band that
            // starts at or below its top. The loop stops at the first band ending below its
            // bottom, and the sum is subtracted from the entry's pixel height. A box from 0 to
            // 1000 covering one band with offset 190 and depth 3 gets 1000 - 955 = 45.
            int entryIndex = 0;
            while (entryIndex < this.SectionEntries.size())
            {
                CrossTabRenderer.CellBox box = (CrossTabRenderer.CellBox)this.SectionEntries.@get(entryIndex);
                int covered = 0;
                for (int bandIndex = 0; bandIndex < vector.size(); bandIndex++)
                {
                    CrossTabRenderer.RowBand band = (CrossTabRenderer.RowBand)vector.elementAt(bandIndex);
                    if (CrossTabRenderer.CellBounds.GetPosition(box.BottomBound) < CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetEndBound(band)))
                    {
                        break;
                    }
                    if (CrossTabRenderer.CellBounds.GetPosition(box.TopBound) <= CrossTabRenderer.CellBounds.GetPosition(CrossTabRenderer.RowBand.GetStartBound(band)))
                    {
                        covered += CrossTabRenderer.RowBand.GetOffset(band) + CrossTabRenderer.RowBand.GetDepth(band) * 255;
                    }
                }
                if (box.BottomBound != box.TopBound)
                {
                    box.AdjustedHeight = CrossTabRenderer.CellBounds.GetPosition(box.BottomBound) - CrossTabRenderer.CellBounds.GetPosition(box.TopBound) - covered;
                }
                else
                {
                    // A box whose top and bottom bounds are the same keeps its own Height.
                    box.AdjustedHeight = box.Height;
                }
                entryIndex++;
            }
            return;
        }

        /// <summary>
        /// Rebuilds bound indexes. It clears each bound's used count and marks the top and bottom
        /// bounds of every kind-1 entry. Then each bound gets the running total of used counts up
        /// to and including itself, so counts 1, 0 and 2 give indexes 1, 1 and 3.
        /// </summary>
        private void ResetCoordinates()
        {
            for (int i = 0; i < this.RowBandList.size(); i++)
            {
                CrossTabRenderer.CellBounds bounds = (CrossTabRenderer.CellBounds)this.RowBandList.@get(i);
                CrossTabRenderer.CellBounds.SetUsed(bounds, 0);
            }
            for (int j = 0; j < this.RowEntries.size(); j++)
            {
                CrossTabRenderer.BlockElement block = (CrossTabRenderer.BlockElement)this.RowEntries.@get(j);
                if (CrossTabRenderer.BlockElement.GetKind(block) == 1)
                {
                    CrossTabRenderer.CellBounds.MarkStart(block.TopBound);
                    CrossTabRenderer.CellBounds.MarkEnd(block.BottomBound);
                }
            }
            int index = 0;
            for (int k = 0; k < this.RowBandList.size(); k++)
            {
                CrossTabRenderer.CellBounds elem = (CrossTabRenderer.CellBounds)this.RowBandList.@get(k);
                index += CrossTabRenderer.CellBounds.GetUsedCount(elem);
                CrossTabRenderer.CellBounds.SetIndex(elem, index);
            }
            return;
        }
    }
}
