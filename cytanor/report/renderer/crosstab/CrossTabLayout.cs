/*
 * Lays out and renders a cross-tab grid. The factories build header layouts (flat or nested), a
 * one-cell section description and the model, which has empty rows and columns pruned first when
 * the style asks for it. CrossTabLayout keeps per-column and per-row arrays of border and content
 * sizes; the measure methods only ever raise these, and ComputeTotals then adds them into column
 * widths and row heights. RenderCrossTab points the session at the cross-tab model, builds or
 * reuses a table builder stored on the renderer, and places table pieces in a loop while wrapping
 * leaves room. It restores the previous data provider in a finally block. CrossTabCellRenderer
 * sends the grid and then each cell to a controller.
 */
using java.lang;
using cytanor.report;
using cytanor.report.i18n;
using cytanor.report.renderer;

namespace cytanor.report.renderer.crosstab
{
    /// <summary>
    /// Builds the description model for a cross-tab description section.
    /// </summary>
    internal class SectionRendererFactory
    {
        /// <summary>
        /// Returns a description built on a one-by-one cell descriptor, and prints it to the log
        /// stream when debugging is on.
        /// </summary>
        internal static CrossTabModelDescription CreateSectionRenderer(CrossTabDescriptionSection section, int level, CrossTabStyle style, CrossTabLayout2 layout, bool option)
        {
            // One column and one row, no grid line formats, borders off and zero spacing; only the
            // level, the summary setting from the style and the option flag vary.
            CrossTabCellBorders borders = new CrossTabCellBorders(1, 1, level, style.GetSummaryHorizontal(), null, null, null, null, null, null, false, 0, 0, option);
            CrossTabModelDescription description = new CrossTabModelDescription(section, borders, layout);
            if (BaseUtils.isDebug())
            {
                description.PrintDescription(BaseUtils.getLogStream());
            }

            return description;
        }
    }

    /// <summary>
    /// Renders one cross-tab element, possibly over several calls, using a table builder that stays
    /// on the element renderer between calls.
    /// </summary>
    public class CrossTabRenderer
    {
        /// <summary>
        /// Returns the total height used in this call, which is the sum of each placed piece's
        /// height plus the starting y spacing. It returns 0 when nothing fits.
        /// </summary>
        public virtual int RenderCrossTab(cytanor.report.renderer.@base.CrossTabRenderer renderer, int height, IRowSourceHolder rowSourceHolder, ICrossTabLayoutBuilder layoutBuilder, ICrossTabMetrics metrics)
        {
            CrossTab crossTab = (CrossTab)renderer.GetElement();
            cytanor.report.renderer.@base.RenderSession renderSession = cytanor.report.renderer.@base.RenderSession.getCurrent();
            IGroupedRows dataProvider = renderSession.getDataProvider(rowSourceHolder);
            // The value read here is passed to MoveTo in the finally block, so the outer row
            // source ends where it was read, even on an exception.
            int savedRow = dataProvider.GetRowSource().GetColumnCount();
            int totalHeight = 0;
            try
            {
                cytanor.report.crosstab.CrossTabRowSource rowSource = renderer.GetCrossTabModel();
                // Swaps the session's data provider to the cross-tab model for the duration of
                // rendering; the finally block puts the original provider back.
                renderSession.setDataProvider(rowSource);
                CrossTabTableBuilder builder = renderer.GetCrossTabCellRenderer();
                // The builder is created only once, on the first call, from the layout the model
                // renders, and is kept on the renderer. Later calls continue with the same builder
                // until the table ends.
                if (builder == null)
                {
                    CrossTabLayout2 layout = rowSource.Render(metrics);
                    builder = layoutBuilder.CreateLayout(crossTab, layout, metrics);
                    renderer.SetCrossTabCellRenderer(builder);
                }

                int x;
                // && binds tighter than ||, so this reads (HasNoNextColumn && !keepRowsTogether)
                // || HasRowTotals. In that case the element's own x is used; otherwise only the
                // left border width is used as the offset.
                if (builder.HasNoNextColumn() && !renderer.IsKeepRowsTogether() || metrics.HasRowTotals())
                {
                    x = crossTab.getX();
                }
                else
                {
                    x = BorderFormulas.GetLeftBorderWidth(crossTab);
                }

                int y;
                if (builder.HasNoNextRow() && !renderer.IsKeepColumnsTogether())
                {
                    y = crossTab.getY();
                }
                else
                {
                    y = BorderFormulas.GetTopBorderWidth(crossTab);
                    // The offset that is dropped is handed back as height. For example, with getY
                    // 40 and a top border of 2, y becomes 2 and height grows by 38.
                    height += crossTab.getY() - y;
                }

                bool wrapEnabled = crossTab.getOptions().getWrapEnabled();
                int sectionY = ((ReportComponent)crossTab.getParent()).getY();
                // Here the height and the absolute row (section y plus y) are saved on the
                // renderer; the else branch reads them back, so a later call starts from the same
                // place.
                if (builder.HasNoNextColumn())
                {
                    renderer.SetColumnIndex(height);
                    renderer.SetRowIndex(sectionY + y);
                }
                else
                {
                    // The saved height is restored, and the saved absolute row is turned back into
                    // a y that is relative to the section.
                    if (!builder.HasNoNextRow() || builder.IsCellCompleted() || !wrapEnabled)
                    {
                        height = renderer.GetColumnIndex();
                        y = renderer.GetRowIndex() - sectionY;
                    }
                }

                // The spacing is fixed at the starting y and added to every placed piece,
                // including pieces placed after y has moved on.
                int spacing = y;
                int parentWidth = ReportHelpers.GetWidth((ReportComponent)crossTab.getParent());
                // The available width is the parent's width minus the chosen left offset.
                int availableWidth = parentWidth - x;
                bool rendered = false;
                bool repeat;
                // Each pass asks the builder for a piece that fits in the remaining height less
                // the border display width. A positive result counts as placed and adds its height
                // plus spacing to the total.
                do
                {
                    int availableHeight = height - BorderFormulas.GetBorderDisplayWidth(crossTab);
                    int consumed = 0;
                    int tableHeight = builder.ProcessTable(x, y, availableWidth, availableHeight);
                    if (tableHeight > 0)
                    {
                        rendered = true;
                        consumed = tableHeight + spacing;
                        totalHeight += consumed;
                    }

                    // The loop repeats only when wrapping is on, the height left after this piece
                    // is at least this piece's height, HasNoNextRow holds and neither error is
                    // set. For example, with height 500, a piece of 120 and spacing 10, 130 is
                    // consumed. Since 370 is at least 120, the next pass starts 130 lower with a
                    // height of 370.
                    if (wrapEnabled && height - consumed >= tableHeight && builder.HasNoNextRow() && !builder.HasWidthError() && !builder.HasHeightError())
                    {
                        repeat = true;
                        height -= consumed;
                        y += consumed;
                    }
                    else
                    {
                        repeat = false;
                    }
                }
                while (repeat);

                // When nothing was placed, each error first turns on the matching keep-together
                // flag for the next attempt. If that flag is already on, the error throws instead.
                // Both checks can act in the same call.
                if (!rendered)
                {
                    if (builder.HasWidthError())
                    {
                        if (!renderer.IsKeepRowsTogether())
                        {
                            renderer.SetKeepRowsTogether(true);
                        }
                        else
                        {
                            throw ReportExceptionFactory.createReportException(ReportErrorCode.ftf, new object[0]);
                        }
                    }

                    if (builder.HasHeightError())
                    {
                        if (!renderer.IsKeepColumnsTogether())
                        {
                            renderer.SetKeepColumnsTogether(true);
                        }
                        else
                        {
                            throw ReportExceptionFactory.createReportException(ReportErrorCode.ftf, new object[0]);
                        }
                    }
                }

                // When the table has ended, the inverse flag is set on the element and the builder
                // is dropped, so the next render starts with a new layout.
                bool finished = builder.IsEndOfTable();
                ElementUtil.SetInverseFlag(crossTab, finished);
                if (finished)
                {
                    renderer.SetCrossTabCellRenderer(null);
                }
            }
            finally
            {
                // This runs on success and on exception alike, so the session never keeps pointing
                // at the cross-tab model.
                renderSession.setDataProvider(dataProvider);
                dataProvider.GetRowSource().MoveTo(savedRow);
            }

            // The result is 0 when no piece was placed in any pass.
            return totalHeight;
        }
    }

    /// <summary>
    /// Grid sizing base. The border and content arrays are indexed by column or by row and stay
    /// null until AllocateColumns and AllocateRows are called. Subclasses supply cell lookup and
    /// size measuring; ComputeTotals then fills columnWidths and rowHeights from the border and
    /// content arrays.
    /// </summary>
    public abstract class CrossTabLayout
    {
        private CrossTabCellBorders cellBorders;

        private int[] columnWidths;

        private int[] rowHeights;

        private int[] topBorders;

        private int[] leftBorders;

        private int[] bottomBorders;

        private int[] rightBorders;

        /// <summary>
        /// Largest measured content width per column; it only grows, through UpdateColumnContent.
        /// </summary>
        private int[] columnContent;

        /// <summary>
        /// Largest measured content height per row; it only grows, through UpdateRowContent.
        /// </summary>
        private int[] rowContent;

        /// <summary>
        /// This gap is added to a left or right border size only when that side is visible;
        /// verticalGap does the same for the top and bottom.
        /// </summary>
        private int horizontalGap;

        private int verticalGap;

        /// <summary>
        /// Multiplies the row array length in getRowCount; columnFactor does the same for columns.
        /// Both stay 0 when the constructor gets no descriptor.
        /// </summary>
        private int rowFactor;

        private int columnFactor;

        private CrossTabLayout2 structure;

        private bool transposed;

        /// <summary>
        /// Taken from the structure's GetBackColor; it is -1 when there is no structure.
        /// </summary>
        private int dataLevel;

        /// <summary>
        /// Keeps the largest value per index and never lowers it. An unallocated array or an
        /// out-of-range index throws.
        /// </summary>
        internal virtual void UpdateColumnContent(int value, int index)
        {
            int current = this.columnContent[index];
            bool flag = current < value;
            if (flag)
            {
                this.columnContent[index] = value;
            }
        }

        /// <summary>
        /// This is the row counterpart of UpdateColumnContent: it keeps the largest value per index
        /// and never lowers it.
        /// </summary>
        internal virtual void UpdateRowContent(int value, int index)
        {
            int current = this.rowContent[index];
            bool flag = current < value;
            if (flag)
            {
                this.rowContent[index] = value;
            }
        }

        /// <summary>
        /// The count is the array length times the factor. For example, 4 widths with a factor of 2
        /// give 8. Unallocated arrays give 0.
        /// </summary>
        internal virtual int getColumnCount()
        {
            int count = (this.columnWidths != null) ? this.columnWidths.Length : 0;
            return count * this.columnFactor;
        }

        internal virtual int getRowCount()
        {
            int count = (this.rowHeights != null) ? this.rowHeights.Length : 0;
            return count * this.rowFactor;
        }

        /// <summary>
        /// When q is null, the gaps and factors stay 0, so getColumnCount and getRowCount return 0
        /// even after the arrays are allocated.
        /// </summary>
        internal CrossTabLayout(CrossTabCellBorders q, CrossTabLayout2 s)
        {
            this.cellBorders = q;
            this.structure = s;
            bool flag = q != null;
            if (flag)
            {
                this.horizontalGap = q.GetWidth();
                this.verticalGap = q.GetHeight();
                this.rowFactor = q.GetOriginY();
                this.columnFactor = q.GetOriginX();
            }

            bool flag2 = s != null;
            if (flag2)
            {
                this.transposed = s.IsFitToPage();
                this.dataLevel = s.GetBackColor();
            }
            else
            {
                this.transposed = false;
                this.dataLevel = -1;
            }
        }

        internal abstract CrossTabCell GetCell(int i1, int i2);

        internal abstract CrossTabCell GetSpanCell(int i1, int i2);

        internal abstract CrossTabCell FindCell(int i1, int i2);

        internal abstract CrossTabCell FindSpanCell(int i1, int i2);

        internal abstract void ResetSizes();

        internal abstract void ComputeSizes();

        /// <summary>
        /// Overwrites each width with left border plus content plus right border, for example 2 +
        /// 30 + 1 = 33, and each height the same way from the top and bottom borders. The arrays
        /// must be the same length, which AllocateColumns and AllocateRows ensure.
        /// </summary>
        public virtual void ComputeTotals()
        {
            bool flag = this.columnWidths != null;
            if (flag)
            {
                int index = 0;
                while (true)
                {
                    bool flag2 = index < this.columnWidths.Length;
                    if (!flag2)
                    {
                        break;
                    }

                    this.columnWidths[index] = this.leftBorders[index] + this.columnContent[index] + this.rightBorders[index];
                    index++;
                }
            }

            bool flag3 = this.rowHeights != null;
            if (flag3)
            {
                int index2 = 0;
                while (true)
                {
                    bool flag2 = index2 < this.rowHeights.Length;
                    if (!flag2)
                    {
                        break;
                    }

                    this.rowHeights[index2] = this.topBorders[index2] + this.rowContent[index2] + this.bottomBorders[index2];
                    index2++;
                }
            }
        }

        /// <summary>
        /// The size is LeftBorderSize plus the top line size, plus the vertical gap when the top is
        /// visible. The largest size seen for the row is kept.
        /// </summary>
        internal virtual void MeasureTopBorder(CrossTabCell3 q, int i)
        {
            BorderProperties borderProperties = (BorderProperties)q.getElement();
            int size = q.LeftBorderSize(borderProperties) + q.GetTopLineSize();
            bool flag = q.IsTopVisible();
            if (flag)
            {
                size += this.verticalGap;
            }

            bool flag2 = this.topBorders[i] < size;
            if (flag2)
            {
                this.topBorders[i] = size;
            }
        }

        /// <summary>
        /// The size is RightBorderSize plus the left line size, plus the horizontal gap when the
        /// left side is visible. The largest size seen for the column is kept.
        /// </summary>
        internal virtual void MeasureLeftBorder(CrossTabCell3 q, int i)
        {
            BorderProperties borderProperties = (BorderProperties)q.getElement();
            int size = q.RightBorderSize(borderProperties) + q.GetLeftLineSize();
            bool flag = q.IsLeftVisible();
            if (flag)
            {
                size += this.horizontalGap;
            }

            bool flag2 = this.leftBorders[i] < size;
            if (flag2)
            {
                this.leftBorders[i] = size;
            }
        }

        /// <summary>
        /// Unlike the top and left measures, no line size is added here: only TopBorderSize plus
        /// the gap when the bottom is visible. The largest size is kept.
        /// </summary>
        internal virtual void MeasureBottomBorder(CrossTabCell3 q, int i)
        {
            BorderProperties borderProperties = (BorderProperties)q.getElement();
            int size = q.TopBorderSize(borderProperties);
            bool flag = q.IsBottomVisible();
            if (flag)
            {
                size += this.verticalGap;
            }

            bool flag2 = this.bottomBorders[i] < size;
            if (flag2)
            {
                this.bottomBorders[i] = size;
            }
        }

        /// <summary>
        /// The size is BottomBorderSize plus the horizontal gap when the right side is visible,
        /// with no line size added. The largest size is kept.
        /// </summary>
        internal virtual void MeasureRightBorder(CrossTabCell3 q, int i)
        {
            BorderProperties borderProperties = (BorderProperties)q.getElement();
            int size = q.BottomBorderSize(borderProperties);
            bool flag = q.IsRightVisible();
            if (flag)
            {
                size += this.horizontalGap;
            }

            bool flag2 = this.rightBorders[i] < size;
            if (flag2)
            {
                this.rightBorders[i] = size;
            }
        }

        /// <summary>
        /// Raises the column's content size to the cell element's width if that is larger.
        /// </summary>
        internal virtual void MeasureColumnContent(CrossTabCell3 q, int i)
        {
            this.UpdateColumnContent(q.ElementWidth(), i);
        }

        /// <summary>
        /// Raises the row's content size to the cell element's height if that is larger.
        /// </summary>
        internal virtual void MeasureRowContent(CrossTabCell3 q, int i)
        {
            this.UpdateRowContent(q.ElementHeight(), i);
        }

        /// <summary>
        /// i1 indexes the column arrays (left and right) and i2 the row arrays (top and bottom).
        /// Insets take their arguments in the order top, left, bottom, right.
        /// </summary>
        internal virtual java.awt.Insets GetInsets(int i1, int i2)
        {
            int top = this.topBorders[i2];
            int left = this.leftBorders[i1];
            int bottom = this.bottomBorders[i2];
            int right = this.rightBorders[i1];
            return new java.awt.Insets(top, left, bottom, right);
        }

        /// <summary>
        /// The width comes from the descriptor given to the constructor; a null descriptor throws
        /// here.
        /// </summary>
        internal virtual int GetLineWidth(CrossTabGridLineFormat ctglf)
        {
            return this.cellBorders.GetBorderWidth(ctglf);
        }

        /// <summary>
        /// Replaces all four column arrays with new zeroed arrays of the same length, dropping any
        /// earlier measurements.
        /// </summary>
        protected internal virtual void AllocateColumns(int i)
        {
            this.columnWidths = new int[i];
            this.leftBorders = new int[i];
            this.rightBorders = new int[i];
            this.columnContent = new int[i];
        }

        /// <summary>
        /// This is the row counterpart of AllocateColumns: it replaces all four row arrays with new
        /// zeroed arrays.
        /// </summary>
        protected internal virtual void AllocateRows(int i)
        {
            this.rowHeights = new int[i];
            this.topBorders = new int[i];
            this.bottomBorders = new int[i];
            this.rowContent = new int[i];
        }

        /// <summary>
        /// Prints the class's simple name followed by str, then the scaled counts, and then the raw
        /// array lengths and contents; an unallocated array prints as null with length 0.
        /// </summary>
        internal virtual void DumpState(string str, java.io.PrintStream ps)
        {
            ps.println(new StringBuilder().append(Object.instancehelper_getClass(this).getSimpleName()).append(str).toString());
            ps.println(new StringBuilder().append("\tcolumnCount: ").append(this.getColumnCount()).toString());
            ps.println(new StringBuilder().append("\trowCount: ").append(this.getRowCount()).toString());
            int columnLength = 0;
            bool flag = this.columnWidths != null;
            if (flag)
            {
                columnLength = this.columnWidths.Length;
            }

            int rowLength = 0;
            bool flag2 = this.rowHeights != null;
            if (flag2)
            {
                rowLength = this.rowHeights.Length;
            }

            ps.println(new StringBuilder().append("\tcolumnWidths[").append(columnLength).append("]: ").append(java.util.Arrays.toString(this.columnWidths)).toString());
            ps.println(new StringBuilder().append("\trowHeights[").append(rowLength).append("]: ").append(java.util.Arrays.toString(this.rowHeights)).toString());
        }

        /// <summary>
        /// This is the raw sum of column widths and is not scaled by columnFactor, unlike
        /// getColumnCount; it is 0 before allocation.
        /// </summary>
        internal virtual int getWidth()
        {
            bool flag = this.columnWidths == null;
            int result;
            if (flag)
            {
                result = 0;
            }
            else
            {
                result = ArrayUtil.SumRange(this.columnWidths, 0, this.columnWidths.Length);
            }

            return result;
        }

        /// <summary>
        /// This is the raw sum of row heights and is not scaled by rowFactor; it is 0 before
        /// allocation.
        /// </summary>
        internal virtual int getHeight()
        {
            bool flag = this.rowHeights == null;
            int result;
            if (flag)
            {
                result = 0;
            }
            else
            {
                result = ArrayUtil.SumRange(this.rowHeights, 0, this.rowHeights.Length);
            }

            return result;
        }

        /// <summary>
        /// Returns the internal array itself, so any writes to it change this layout.
        /// </summary>
        internal virtual int[] GetColumnWidths()
        {
            return this.columnWidths;
        }

        internal virtual int[] GetRowHeights()
        {
            return this.rowHeights;
        }

        internal virtual CrossTabCellBorders GetDescriptor()
        {
            return this.cellBorders;
        }

        protected internal virtual int GetTopBorder(int i)
        {
            return this.topBorders[i];
        }

        protected internal virtual int GetLeftBorder(int i)
        {
            return this.leftBorders[i];
        }

        protected internal virtual int GetBottomBorder(int i)
        {
            return this.bottomBorders[i];
        }

        protected internal virtual int GetRightBorder(int i)
        {
            return this.rightBorders[i];
        }

        internal virtual CrossTabLayout2 GetStructure()
        {
            return this.structure;
        }

        internal virtual int[] GetTopBorders()
        {
            return this.topBorders;
        }

        internal virtual int[] GetLeftBorders()
        {
            return this.leftBorders;
        }

        internal virtual int[] GetBottomBorders()
        {
            return this.bottomBorders;
        }

        internal virtual int[] GetRightBorders()
        {
            return this.rightBorders;
        }

        internal virtual bool IsTransposed()
        {
            return this.transposed;
        }

        internal virtual int GetDataLevel()
        {
            return this.dataLevel;
        }
    }

    /// <summary>
    /// Builds the header layout for either the top side or the left side of a cross-tab.
    /// </summary>
    internal class CrossTabHeaderFactory
    {
        /// <summary>
        /// Spacing is taken from the style only when borders are shown. Six grid line formats are
        /// chosen only when the grid is shown: entries 6 to 11 for the top and 0 to 5 for the left.
        /// For the top, the array must have at least 12 entries.
        /// </summary>
        internal static CrossTabCellLayout CreateHeader(java.util.List headers, bool top, int levelCount, CrossTabStyle style, CrossTabLayout2 layout, bool option)
        {
            bool showBorders = false;
            int rowSpacing = 0;
            int columnSpacing = 0;
            bool flag3 = style.GetShowBorders();
            if (flag3)
            {
                showBorders = true;
                rowSpacing = style.GetRowSpacing();
                columnSpacing = style.GetColumnSpacing();
            }

            CrossTabGridLineFormat crossTabGridLineFormat = null;
            CrossTabGridLineFormat crossTabGridLineFormat2 = null;
            CrossTabGridLineFormat crossTabGridLineFormat3 = null;
            CrossTabGridLineFormat crossTabGridLineFormat4 = null;
            CrossTabGridLineFormat crossTabGridLineFormat5 = null;
            CrossTabGridLineFormat crossTabGridLineFormat6 = null;
            bool flag4 = style.GetShowGrid();
            if (flag4)
            {
                CrossTabGridLineFormat[] array = style.GetGridLineFormats();
                if (top)
                {
                    crossTabGridLineFormat = array[10];
                    crossTabGridLineFormat2 = array[11];
                    crossTabGridLineFormat3 = array[8];
                    crossTabGridLineFormat4 = array[9];
                    crossTabGridLineFormat5 = array[6];
                    crossTabGridLineFormat6 = array[7];
                }
                else
                {
                    crossTabGridLineFormat = array[4];
                    crossTabGridLineFormat2 = array[5];
                    crossTabGridLineFormat3 = array[2];
                    crossTabGridLineFormat4 = array[3];
                    crossTabGridLineFormat5 = array[0];
                    crossTabGridLineFormat6 = array[1];
                }
            }

            int columns = 1;
            int rows = 1;
            bool plain = false;
            int plainLimit = 0;
            // The top header spans levelCount columns and the left header spans levelCount rows.
            // The flat layout is used when GetShowSubtotals is set (top) or GetKeepTogether is set
            // (left), and its limit comes from GetMaxRowsPerPage or GetPadding.
            if (top)
            {
                columns = levelCount;
                bool flag7 = style.GetShowSubtotals();
                if (flag7)
                {
                    plain = true;
                    plainLimit = style.GetMaxRowsPerPage();
                }
            }
            else
            {
                rows = levelCount;
                bool flag8 = style.GetKeepTogether();
                if (flag8)
                {
                    plain = true;
                    plainLimit = style.GetPadding();
                }
            }

            CrossTabCellBorders borders = new CrossTabCellBorders(columns, rows, levelCount, style.GetSummaryHorizontal(), crossTabGridLineFormat, crossTabGridLineFormat2, crossTabGridLineFormat3, crossTabGridLineFormat4, crossTabGridLineFormat5, crossTabGridLineFormat6, showBorders, rowSpacing, columnSpacing, option);
            CrossTabCellLayout header;
            if (plain)
            {
                header = new FlatCrossTabLayout(headers, top, plainLimit, borders, layout);
            }
            else
            {
                header = new NestedCrossTabLayout(headers, top, borders, layout);
            }

            // Sizes are computed before totals, as the body grid does.
            header.ResetSizes();
            header.ComputeSizes();
            // Totals are read from the border and content arrays that ComputeSizes filled; calling
            // this earlier would add up zeros or unallocated arrays.
            header.ComputeTotals();

            // The dump label combines the kind and the side, for example "PlainHeaderTop" or
            // "HierarchicalHeaderLeft".
            bool flag9 = BaseUtils.isDebug();
            if (flag9)
            {
                string kind;
                if (plain)
                {
                    kind = "PlainHeader";
                }
                else
                {
                    kind = "HierarchicalHeader";
                }

                string str;
                if (top)
                {
                    str = new StringBuilder().append(kind).append("Top").toString();
                }
                else
                {
                    str = new StringBuilder().append(kind).append("Left").toString();
                }

                header.DumpState(str, BaseUtils.getLogStream());
            }

            return header;
        }
    }

    /// <summary>
    /// A table builder that writes a laid-out grid through a cell controller: first the grid, then
    /// the cells row by row, then a closing call.
    /// </summary>
    public class CrossTabCellRenderer : CrossTabTableBuilder
    {
        private cytanor.report.renderer.doc.controller.ICrossTabCellController controller;

        private CrossTab crossTab;

        public CrossTabCellRenderer(CrossTab ct, CrossTabLayout2 s, cytanor.report.renderer.doc.controller.ICrossTabCellController ab) : base(s)
        {
            this.crossTab = ct;
            this.controller = ab;
        }

        /// <summary>
        /// This is the last step of LayoutCell and runs after every cell has been written.
        /// </summary>
        internal virtual void CloseCrossTab()
        {
            this.controller.PrepareCell();
        }

        /// <summary>
        /// Visits cells row by row, calling FinishCell before each row and ResetCell after it. Null
        /// cells are skipped, and for each cell the first matching type in the if/else chain
        /// decides how it is written.
        /// </summary>
        internal virtual void RenderCells(CrossTabGridLayout s)
        {
            int[] rowHeights = s.RowHeights();
            int[] columnWidths = s.ColumnWidths();
            int row = 0;
            while (true)
            {
                if (row >= rowHeights.Length)
                {
                    break;
                }

                this.controller.FinishCell();
                int column = 0;
                while (true)
                {
                    if (column >= columnWidths.Length)
                    {
                        break;
                    }

                    CrossTabCell cell = s.GetCell(column, row);
                    bool flag3 = cell != null;
                    if (flag3)
                    {
                        cytanor.report.renderer.doc.Adornment adornment = this.BuildBorderFormat(cell);
                        if (cell is CrossTabDescriptionLayout)
                        {
                            CrossTabDescriptionLayout descriptionLayout = (CrossTabDescriptionLayout)cell;
                            CrossTabDescriptionSection descriptionSection = descriptionLayout.getDescriptionSection();
                            // A description cell is always written at position 0,0, whatever
                            // column and row it was found in, along with its levels and height.
                            this.controller.WriteCrossTab(descriptionSection, 0, 0, descriptionLayout.GetRowLevels(), descriptionLayout.GetColumnLevels(), descriptionLayout.getHeight(), adornment);
                        }
                        else if (cell is CrossTabSpannedCell)
                        {
                            CrossTabSpannedCell spannedCell = (CrossTabSpannedCell)cell;
                            int columnSpan = spannedCell.GetColumnSpan();
                            int rowSpan = spannedCell.GetRowSpan();
                            // The span size adds up the widths and heights it covers. For example,
                            // column 2 with a span of 3 adds widths 2, 3 and 4. A span that
                            // reaches the last column or last row loses that cell's right or
                            // bottom line size.
                            int width = ArrayUtil.SumRange(columnWidths, column, column + columnSpan);
                            int height = ArrayUtil.SumRange(rowHeights, row, row + rowSpan);
                            bool flag6 = column + columnSpan - 1 == columnWidths.Length - 1;
                            if (flag6)
                            {
                                width -= spannedCell.GetRightLineSize();
                            }

                            bool flag7 = row + rowSpan - 1 == rowHeights.Length - 1;
                            if (flag7)
                            {
                                height -= spannedCell.GetBottomLineSize();
                            }

                            // The bounds read before placement are set back on the cell after it
                            // is written, and their origin is used for placement.
                            java.awt.Rectangle bounds = spannedCell.GetBounds();
                            Element element = spannedCell.PlaceInInsets(bounds.x, bounds.y, width, height);
                            this.controller.WriteElement(element, column, row, spannedCell.GetColumnSpan(), spannedCell.GetRowSpan(), adornment, spannedCell.getInsets());
                            spannedCell.SetBounds(bounds);
                        }
                        else if (cell is CrossTabCell3)
                        {
                            CrossTabCell3 simpleCell = (CrossTabCell3)cell;
                            // A simple cell is written with a span of one column and one row.
                            this.controller.WriteElement(simpleCell.getElement(), column, row, 1, 1, adornment, simpleCell.getInsets());
                        }
                    }

                    column++;
                }

                this.controller.ResetCell();
                row++;
            }
        }

        /// <summary>
        /// Passes the origin, the column widths, the row heights, the grid's document element, and
        /// the cross-tab's hyperlink and tooltip to the controller.
        /// </summary>
        internal virtual void RenderGrid(CrossTabGridLayout s, int i1, int i2)
        {
            this.controller.LayoutGrid(i1, i2, s.ColumnWidths(), s.RowHeights(), s.GetDocumentElement(), GeneralPropertyFormulas.GetHyperlinkUrl(this.crossTab), GeneralPropertyFormulas.GetToolTipText(this.crossTab));
        }

        /// <summary>
        /// Writes the grid, then the cells, then closes, always in that order. The result is 0 for
        /// a zero-height grid; otherwise it is the height plus CountSections, so a height of 200
        /// with 3 sections gives 203.
        /// </summary>
        protected internal override int LayoutCell(CrossTabGridLayout s, int i1, int i2)
        {
            this.RenderGrid(s, i1, i2);
            this.RenderCells(s);
            this.CloseCrossTab();
            int height = s.getHeight();
            int result;
            if (height == 0)
            {
                result = 0;
            }
            else
            {
                result = height + this.controller.CountSections(this.crossTab);
            }

            return result;
        }

        /// <summary>
        /// An untyped entry point that casts its argument, so anything other than a
        /// CrossTabGridLayout throws.
        /// </summary>
        protected internal int LayoutCellUntyped(object s, int i1, int i2) => this.LayoutCell((CrossTabGridLayout)s, i1, i2);
    }

    /// <summary>
    /// Creates the cross-tab model, pruning it first when the style asks for that.
    /// </summary>
    public class CrossTabModelFactory
    {
        /// <summary>
        /// Row pruning runs when GetShowEmptyCells is set and column pruning when GetAlignLabels is
        /// set, with rows pruned first. The lists and the cell grid are then replaced by the pruned
        /// ones; otherwise the inputs are passed on unchanged.
        /// </summary>
        public static CrossTabLayout2 CreateModel(CrossTabDescriptionSection ctds, java.util.List l1, java.util.List l2, CrossTabCell2[][] arr, int i, CrossTabStyle b, cytanor.report.rowsource.IRowSource q, ICrossTabMetrics s)
        {
            bool removeRows = b.GetShowEmptyCells();
            bool removeColumns = b.GetAlignLabels();
            bool flag3 = removeRows || removeColumns;
            if (flag3)
            {
                CrossTabEmptyLineRemover remover = new CrossTabEmptyLineRemover(l1, l2, arr);
                if (removeRows)
                {
                    remover.PruneRows();
                }

                if (removeColumns)
                {
                    remover.PruneColumns();
                }

                l1 = remover.GetRowList();
                l2 = remover.GetColumnList();
                arr = remover.GetCellGrid();
            }

            return new CrossTabLayout2(ctds, l1, l2, arr, i, b, q, s);
        }
    }
}
