/*
 * Lays out a crosstab from a description section, column and row header lists, and a matrix of
 * body cells. It builds a section renderer, two header layouts and a cell grid through factories,
 * passing each this object and the row-totals flag. The constructor then calls AdjustSizes and
 * then ApplyCellBackColors. AdjustSizes sets the corner section's levels and size, merges border
 * widths shared by headers and body, and recomputes totals. ApplyCellBackColors blends header
 * colours into the body cells. ApplyValueToElement keeps one reusable value-bearing copy of each
 * field element, so rendering can show computed values.
 */
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using cytanor.report.rowsource;
using java.lang;
using java.util;
using Object = java.lang.Object;

namespace cytanor.report.renderer.crosstab
{
    public class CrossTabLayout2 : Object
    {
        /// <summary>
        /// Returns -1 without a document style. After ApplyCellBackColors has run with column
        /// totals, the style itself holds -1.
        /// </summary>
        internal virtual int GetBackColor()
        {
            int backColor = -1;
            if (this.documentStyle != null)
            {
                backColor = this.documentStyle.getBackColor();
            }
            return backColor;
        }
        internal virtual bool IsFitToPage()
        {
            return this.metrics.HasColumnTotals();
        }
        /// <summary>
        /// Forwards to metrics.ComputeSpan; the flag goes through an int and comes back unchanged.
        /// </summary>
        public virtual int GetStyleIndex(int index, bool flag)
        {
            int flagValue = flag ? 1 : 0;
            return this.metrics.ComputeSpan(index, flagValue != 0);
        }
        /// <summary>
        /// Non-field elements are returned unchanged. For a field element, the row source is first
        /// moved to row. The same cached copy is then returned for that design element on every
        /// call, with its value overwritten, so a caller holding the copy across calls sees only
        /// the latest value.
        /// </summary>
        internal virtual Element ApplyValueToElement(Element element, object value, int row)
        {
            if (element is FieldElement)
            {
                this.rowSource.MoveTo(row);
                FieldElement fieldElement = (FieldElement)element;
                FieldElement valueElement = (FieldElement)this.fieldElementCache.get(fieldElement);
                // On first use, gets a copy from ReportRuntimeSupport and gives it a new
                // ValueField with the design field's value type.
                if (valueElement == null)
                {
                    valueElement = (FieldElement)ReportRuntimeSupport.GetOwnerElement(fieldElement);
                    ValueField valueField = new ValueField();
                    valueField.setValueType(fieldElement.getField().getValueType());
                    // A group-name value field is linked both ways with the outer group of the
                    // field's group and keeps the field type.
                    if (fieldElement.getField().getType() == Field.GROUP_NAME_FIELD)
                    {
                        Group outerGroup = ReportRuntimeSupport.GetOuterGroup(fieldElement.getField().getGroup());
                        valueField.setGroup(outerGroup);
                        outerGroup.setField(valueField);
                        valueField.SetType(fieldElement.getField().getType());
                    }
                    valueElement.setField(valueField);
                    // The copy shows its value field's value, not the label of a crosstab design element.
                    valueElement.InCrossTab = false;
                    this.fieldElementCache.put(fieldElement, valueElement);
                }
                ValueField cachedField = (ValueField)valueElement.getField();
                cachedField.setValue(value);
                return valueElement;
            }
            return element;
        }
        internal virtual CrossTabModelDescription GetSurface()
        {
            return this.description;
        }
        internal virtual BoxStyle GetDocumentStyle()
        {
            return this.documentStyle;
        }
        internal virtual CrossTabCellLayout GetColumnAxis()
        {
            return this.columnAxis;
        }
        internal virtual CrossTabCellLayout GetRowAxis()
        {
            return this.rowAxis;
        }
        public virtual CrossTabCellGrid GetCellMatrix()
        {
            return this.cellMatrix;
        }
        internal virtual CrossTabStyle GetOptions()
        {
            return this.style;
        }
        /// <summary>
        /// Each body cell takes the sort-order colour of the last-level column header span for its
        /// block index i and the last-level row header span for index j. It blends both with the
        /// base colour and sets the result on every part. The axis that carries the data fields
        /// steps by dataFieldCount. For example, with 2 data fields and horizontal summaries, j=3
        /// reads the row header span at 6.
        /// </summary>
        private void ApplyCellBackColors()
        {
            int columnCount = this.columnAxis.getColumnCount();
            int rowCount = this.rowAxis.getRowCount();
            int columnStep = 1;
            int rowStep = 1;
            if (this.style.GetSummaryHorizontal())
            {
                rowStep = this.dataFieldCount;
            }
            else
            {
                columnStep = this.dataFieldCount;
            }
            int baseColor = -1;
            // When column totals exist, the document back colour is taken into the cell blend and
            // cleared on the style, if there is one.
            if (this.metrics.HasColumnTotals())
            {
                if (this.documentStyle != null)
                {
                    baseColor = this.documentStyle.getBackColor();
                    this.documentStyle.setBackColor(-1);
                }
            }
            // These flags tell which edge block is the extra row or column used when totals are
            // hidden.
            int columnHeadersFirst = this.style.GetShowColumnHeaders() ? 1 : 0;
            int rowHeadersFirst = this.style.GetShowRowHeaders() ? 1 : 0;
            int noRowTotals = this.style.GetShowRowTotals() ? 0 : 1;
            int noColumnTotals = this.style.GetShowColumnTotals() ? 0 : 1;
            CrossTabCell2[][] cells = this.cellMatrix.GetCellBlocks();
            if (cells == null)
            {
                return;
            }
            int cellColor;
            for (int i = 0; i < cells.Length; i++)
            {
                CrossTabSpannedCell columnHeader = (CrossTabSpannedCell)this.columnAxis.GetSpanCell(columnCount - 1, i * columnStep);
                int columnColor = columnHeader.GetSortOrder();

                for (int j = 0; j < cells[0].Length; j++)
                {
                    CrossTabCell2 cell = cells[i][j];
                    CrossTabSpannedCell rowHeader = (CrossTabSpannedCell)this.rowAxis.GetSpanCell(j * rowStep, rowCount - 1);
                    int rowColor = rowHeader.GetSortOrder();
                    int inTotalRow = 0;
                    int inTotalColumn = 0;
                    // A block is in the total row when row totals are hidden and i is the first
                    // block with column headers shown, or the last otherwise. The total column is
                    // checked the same way for j, and only inside that case. Only a total-row cell
                    // outside the total column blends the row colour before the column colour.
                    if (noRowTotals != 0 && ((i == 0 && columnHeadersFirst != 0) || (i == cells.Length - 1 && columnHeadersFirst == 0)))
                    {
                        inTotalRow = 1;
                        if (noColumnTotals != 0 && ((j == 0 && rowHeadersFirst != 0) || (j == cells[0].Length - 1 && rowHeadersFirst == 0)))
                        {
                            inTotalColumn = 1;
                        }
                    }
                    if (inTotalRow != 0 && inTotalColumn == 0)
                    {
                        int mixedColor = OdFormatter.BlendArgbColors(baseColor, rowColor);
                        cellColor = OdFormatter.BlendArgbColors(mixedColor, columnColor);
                    }
                    else
                    {
                        int mixedColor2 = OdFormatter.BlendArgbColors(baseColor, columnColor);
                        cellColor = OdFormatter.BlendArgbColors(mixedColor2, rowColor);
                    }
                    // A result of -1 means no colour, so the parts keep their own.
                    if (cellColor != -1)
                    {
                        CrossTabCell3[] parts = cell.GetCells();
                        CrossTabCell3[] partList = parts;
                        int partCount = partList.Length;
                        int l = 0;
                        while (l < partCount)
                        {
                            CrossTabCell3 part = partList[l];
                            part.setBackColor(cellColor);
                            l++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The corner section gets row levels from the column header count and column levels from
        /// the row header count. At one level, its width is the sum of the column axis widths and
        /// its height the sum of the row axis heights. It stops if the body grid has no widths or
        /// heights.
        /// </summary>
        private void AdjustSizes()
        {
            int[] columnWidths = this.columnAxis.GetColumnWidths();
            int[] columnHeights = this.columnAxis.GetRowHeights();
            int[] rowWidths = this.rowAxis.GetColumnWidths();
            int[] rowHeights = this.rowAxis.GetRowHeights();
            this.headerColumnCount = this.columnAxis.getColumnCount();
            this.headerRowCount = this.rowAxis.getRowCount();
            if (this.headerColumnCount > 0 && this.headerRowCount > 0)
            {
                int width = this.description.getWidth();
                int height = this.description.getHeight();
                CrossTabDescriptionLayout corner = this.description.GetSectionAt(0, 0);
                corner.SetRowLevels(Math.max(this.headerColumnCount, 1));
                corner.SetColumnLevels(Math.max(this.headerRowCount, 1));
                if (this.headerColumnCount > 0 && corner.GetRowLevels() == 1)
                {
                    width = ArrayUtil.SumRange(columnWidths, 0, columnWidths.Length);
                }
                if (this.headerRowCount > 0 && corner.GetColumnLevels() == 1)
                {
                    height = ArrayUtil.SumRange(rowHeights, 0, rowHeights.Length);
                }
                this.description.setWidth(width);
                this.description.setHeight(height);
            }
            int[] cellWidths = this.cellMatrix.GetColumnWidths();
            int[] cellHeights = this.cellMatrix.GetRowHeights();
            if (cellWidths == null || cellWidths.Length == 0 || cellHeights == null || cellHeights == null || cellHeights.Length == 0)
            {
                return;
            }
            // Border widths shared by a header and the body are set to the larger of the two. Top
            // and left borders match the first entry of each header group, while bottom and right
            // borders match the last.
            ArrayUtil.MaxEachAligned(this.columnAxis.GetTopBorders(), this.cellMatrix.GetTopBorders());
            ArrayUtil.MaxEachAligned(this.rowAxis.GetLeftBorders(), this.cellMatrix.GetLeftBorders());
            ArrayUtil.MaxEachReversed(this.columnAxis.GetBottomBorders(), this.cellMatrix.GetBottomBorders());
            ArrayUtil.MaxEachReversed(this.rowAxis.GetRightBorders(), this.cellMatrix.GetRightBorders());
            // Totals are recomputed after the borders merge, before the widths and heights are
            // read.
            this.cellMatrix.ComputeTotals();
            this.columnAxis.ComputeTotals();
            this.rowAxis.ComputeTotals();
            int[] totalCellWidths = this.cellMatrix.GetColumnWidths();
            int[] totalCellHeights = this.cellMatrix.GetRowHeights();
            int[] rowHeaderWidths = this.rowAxis.GetColumnWidths();
            int[] columnHeaderHeights = this.columnAxis.GetRowHeights();
            // Sums the body widths and heights into the arrays returned for the row header widths
            // and column header heights. Body lengths must be multiples of those, or
            // IllegalArgumentException is thrown.
            ArrayUtil.SumIntoGroups(totalCellWidths, rowHeaderWidths);
            ArrayUtil.SumIntoGroups(totalCellHeights, columnHeaderHeights);
        }
        /// <summary>
        /// The document style is the style's render target. The row-totals flag is read once and
        /// shared by all four factories. ApplyCellBackColors may clear the document style's back
        /// colour.
        /// </summary>
        public CrossTabLayout2(CrossTabDescriptionSection section, List columnHeaders, List rowHeaders, CrossTabCell2[][] cells, int dataFieldCount, CrossTabStyle style, IRowSource rowSource, ICrossTabMetrics metrics)
        {
            this.fieldElementCache = new HashMap();
            this.style = style;
            this.rowSource = rowSource;
            this.metrics = metrics;
            this.documentStyle = style.GetRenderTarget();
            this.dataFieldCount = dataFieldCount;
            bool hasRowTotals = metrics.HasRowTotals();
            this.description = SectionRendererFactory.CreateSectionRenderer(section, dataFieldCount, style, this, hasRowTotals);
            this.columnAxis = CrossTabHeaderFactory.CreateHeader(columnHeaders, false, dataFieldCount, style, this, hasRowTotals);
            this.rowAxis = CrossTabHeaderFactory.CreateHeader(rowHeaders, true, dataFieldCount, style, this, hasRowTotals);
            this.cellMatrix = CrossTabRendererFactory.CreateRenderer(cells, dataFieldCount, style, this, hasRowTotals);
            this.AdjustSizes();
            this.ApplyCellBackColors();
        }
        private CrossTabModelDescription description;
        private CrossTabCellLayout columnAxis;
        private CrossTabCellLayout rowAxis;
        private CrossTabCellGrid cellMatrix;
        private BoxStyle documentStyle;
        private CrossTabStyle style;
        private IRowSource rowSource;
        private int headerColumnCount;
        private int headerRowCount;
        private int dataFieldCount;
        private ICrossTabMetrics metrics;
        /// <summary>
        /// Maps each design FieldElement to its reusable copy carrying a ValueField.
        /// </summary>
        private Map fieldElementCache;
    }
}
