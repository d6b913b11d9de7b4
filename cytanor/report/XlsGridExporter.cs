/*
 * Maps a cross-tab's grid cells onto spreadsheet columns and rows by passing each cell to a
 * CrossTabRenderer. LayoutGrid must run first: it stores the column index table and row heights
 * and builds the horizontal grid lines that the write methods index by row and by row + rowSpan.
 * Each write turns a grid column and span into a start column and a count of extra columns, picks
 * a background color and a flag, then calls RenderText or RenderValue. A cross-tab cell that
 * renders nothing is recorded as an empty range instead. The prepare, finish and reset hooks do
 * nothing.
 */
namespace cytanor.report
{
    using cytanor.report.renderer.doc;
    using cytanor.report.renderer.doc.controller;
    using IKVM.Attributes;
    using java.awt;
    using java.lang;

    [SourceFile("SourceFile")]
    public class XlsGridExporter : java.lang.Object, ICrossTabCellController
    {
        private CrossTabRenderer renderer;
        /// <summary>
        /// Column index table taken from the renderer in LayoutGrid; GetSizeAt uses it to turn grid
        /// columns into output columns.
        /// </summary>
        private int[] columnSizes;
        private int[] rowHeights;
        private int headerColumnCount;
        private int headerRowCount;
        private BoxStyle boxStyle;
        /// <summary>
        /// Holds one entry per row boundary, so there are rowHeights.Length + 1 entries; row r
        /// spans rowBounds[r] to rowBounds[r + rowSpan].
        /// </summary>
        private CrossTabRenderer.CellBounds[] rowBounds;

        internal XlsGridExporter(CrossTabRenderer renderer, int headerColumnCount, int headerRowCount)
        {
            this.renderer = renderer;
            this.headerColumnCount = headerColumnCount;
            this.headerRowCount = headerRowCount;
        }

        /// <summary>
        /// In body rows, returns false for data columns and for the last header column when there
        /// are several header columns. In header rows, returns false only for the last header row
        /// when there are several. With 2 header columns and 2 header rows, cell (column 1, row 1)
        /// gives false and (column 0, row 0) gives true.
        /// </summary>
        private bool IsRegularCell(int column, int row, int rowSpan)
        {
            int num = 1;
            if (row >= this.headerRowCount)
            {
                if (column >= this.headerColumnCount)
                {
                    num = 0;
                }
                else if ((column == (this.headerColumnCount - 1)) && (this.headerColumnCount != 1))
                {
                    num = 0;
                }
            }
            else if ((row == (this.headerRowCount - 1)) && (this.headerRowCount != 1))
            {
                num = 0;
            }
            return (num != 0);
        }

        /// <summary>
        /// Must be called before any write. columnWidths is used only for its length, to find the
        /// output column of the last grid column. When that column lies beyond the renderer's group
        /// level, it becomes the last cross-tab column.
        /// </summary>
        public virtual void LayoutGrid(int x, int y, int[] columnWidths, int[] rowHeights, BoxStyle boxStyle, string firstLabel, string secondLabel)
        {
            this.columnSizes = this.renderer.GetCrossTabIndexes();
            this.rowHeights = rowHeights;
            this.boxStyle = boxStyle;
            int num = this.renderer.GetGroupLevel();
            int num2 = this.renderer.GetSizeAt(columnWidths.Length - 1, this.columnSizes);
            if (num2 > num)
            {
                this.renderer.SetLastCrossTabColumn(num2);
            }
            this.rowBounds = new CrossTabRenderer.CellBounds[rowHeights.Length + 1];
            // Example: y = 10, section offset 5 and heights {20, 30} give grid lines at 15, 35 and
            // 65.
            int num3 = y + this.renderer.GetSectionOffset();
            this.rowBounds[0] = this.renderer.GetOrCreateGridLine(num3, 3);
            for (int i = 0; i < rowHeights.Length; i++)
            {
                num3 += rowHeights[i];
                this.rowBounds[i + 1] = this.renderer.GetOrCreateGridLine(num3, 3);
            }
            // The first and last lines are flagged as the grid's edges.
            this.rowBounds[0].MarkGridStart();
            this.rowBounds[this.rowBounds.Length - 1].MarkGridEnd();
        }

        public virtual void PrepareCell()
        {
        }

        public virtual void FinishCell()
        {
        }

        public virtual void ResetCell()
        {
        }

        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void WriteElement(Element element, int column, int row, int columnSpan, int rowSpan, Adornment adornment, Insets insets)
        {
            // Counts the extra columns spanned beyond the first. If GetSizeAt returns 2 for the
            // column and 5 for column + columnSpan, the cell starts at 2 and spans 2 more. A
            // negative count is logged and clamped to 0.
            int num = this.renderer.GetSizeAt(column, this.columnSizes);
            int num2 = this.renderer.GetSizeAt(column + columnSpan, this.columnSizes);
            int num3 = (num2 - num) - 1;
            if (num3 < 0)
            {
                BaseUtils.error(new StringBuilder().append(" xls export col count<0 r,c=(").append(row).append(',').append(column).append(")  col count=").append(num3).toString());
                num3 = 0;
            }
            int backColor = adornment.getBackColor();
            // A value of -1 means the adornment has no color of its own, so the box style's
            // background is used.
            if (backColor == -1)
            {
                backColor = this.boxStyle.getBackColor();
            }
            switch (element.getType())
            {
                case 0x23:
                {
                    Text text2 = (Text) element;
                    // Text gets the flag true except in the last header row, when there are
                    // several, and in body rows of a non-first column with a one-row span.
                    bool flag = true;
                    if (row < this.headerRowCount)
                    {
                        if ((row == (this.headerRowCount - 1)) && (this.headerRowCount != 1))
                        {
                            flag = false;
                        }
                    }
                    else if ((column != 0) && (rowSpan == 1))
                    {
                        flag = false;
                    }
                    this.renderer.RenderText(num, num3, text2, backColor, adornment, this.rowBounds[row].getY(), this.rowHeights[row], flag, this.rowBounds[row], this.rowBounds[row + rowSpan]);
                    return;
                }
                case 0x24:
                {
                    FieldElement element2 = (FieldElement) element;
                    // Field values use the IsRegularCell rule for the same flag.
                    bool flag2 = this.IsRegularCell(column, row, rowSpan);
                    this.renderer.RenderValue(num, num3, rowSpan, element2, backColor, adornment, this.rowBounds[row].getY(), this.rowHeights[row], flag2, this.rowBounds[row], this.rowBounds[row + rowSpan]);
                    return;
                }
            }
        }

        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void WriteCrossTab(CrossTabDescriptionSection section, int column, int row, int columnSpan, int rowSpan, int index, Adornment adornment)
        {
            int num = this.renderer.GetSizeAt(column, this.columnSizes);
            int num2 = this.renderer.GetSizeAt(column + columnSpan, this.columnSizes);
            int num3 = (num2 - num) - 1;
            if (num3 < 0)
            {
                BaseUtils.error(new StringBuilder().append(" xls export col count<0 r,c=(").append(row).append(',').append(column).append(")  col count=").append(num3).toString());
                num3 = 0;
            }
            int backColor = adornment.getBackColor();
            int y = this.rowBounds[row].getY();
            // Height is the distance to the next grid line, so it covers one row even when rowSpan
            // is larger.
            int height = this.rowBounds[row + 1].getY() - this.rowBounds[row].getY();
            int num6 = rowSpan;
            int reportElementsCount = section.getReportElementsCount();
            bool flag = false;
            // Walks the section elements in order and stops after the first unsuppressed text or
            // field is rendered; elements whose suppress formula evaluates true are skipped. A box
            // met before that point replaces the background color when its formula color is not
            // -1, so its position relative to the text or field matters.
            for (int i = 0; (i < reportElementsCount) && !flag; i++)
            {
                Element reportElement = section.getReportElement(i);
                if (!FormulaEvaluator.EvaluateBool(reportElement.getSuppressFormula(), reportElement.isSuppress(), reportElement.getField()))
                {
                    switch (reportElement.getType())
                    {
                        case 0x23:
                        {
                            Text text2 = (Text) reportElement;
                            // Text here is always rendered with the flag true, while fields below
                            // pass false.
                            this.renderer.RenderText(num, num3, text2, backColor, adornment, y, height, true, this.rowBounds[row], this.rowBounds[row + num6]);
                            flag = true;
                            break;
                        }
                        case 0x24:
                        {
                            FieldElement element2 = (FieldElement) reportElement;
                            this.renderer.RenderValue(num, num3, rowSpan, element2, backColor, adornment, y, height, false, this.rowBounds[row], this.rowBounds[row + rowSpan]);
                            flag = true;
                            break;
                        }
                        case 0x26:
                        {
                            Box box = (Box) reportElement;
                            int num7 = cytanor.report.renderer.BorderFormulas.GetBackColor(box);
                            if (num7 != -1)
                            {
                                backColor = num7;
                            }
                            break;
                        }
                    }
                }
            }
            // If no text or field was rendered, the cell area is still registered with its
            // background color and adornment.
            if (!flag)
            {
                this.renderer.AddRenderedRange(num, num3, row, rowSpan, backColor, adornment, this.rowBounds[row].getY(), this.rowHeights[row], this.rowBounds[row], this.rowBounds[row + rowSpan]);
            }
        }

        /// <summary>
        /// Always reports zero sections.
        /// </summary>
        public virtual int CountSections(CrossTab crossTab) => 
            0;
    }
}
