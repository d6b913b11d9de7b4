/*
 * Builds the RTF for a crosstab laid out on a fixed grid. The constructor turns column widths into
 * running right edges. A caller then drives each row with WriteRowStart or WriteRowEdges, one
 * WriteCell per cell, and FinishRow, and EndTable closes an owned table and hands it to the page
 * buffer. Cell definitions and cell paragraph text collect in two per-row buffers, which FinishRow
 * copies into the table stream in that order and then empties. WriteBorders works separately over
 * a grid of MergedCell objects and draws borders as line shapes, merging neighbouring cells of
 * equal style and color into one segment, with GetBorderWidth supplying the widths that are halved
 * to move lines inward.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;

using cytanor.report.renderer.doc;
using cytanor.report.renderer.rtf.crosstab;

namespace cytanor.report.renderer.rtf
{
    [SourceFile("SourceFile")]
    public class RtfCrosstabWriter : java.lang.Object
    {
        /// <summary>
        /// Byte forms of the RTF control words \lin, \rin, \intbl and \cell, filled once by the
        /// static constructor; LeftIndentCode and CellEndCode are internal, the other two private.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static byte[] LeftIndentCode;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] RightIndentCode;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] InTableCode;

        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static byte[] CellEndCode;

        /// <summary>
        /// Receives the finished table in EndTable, supplies the color table through FieldWriter,
        /// and is passed on to MergedCell, the cell queue and each line shape.
        /// </summary>
        private RtfDocumentWriter documentWriter;

        /// <summary>
        /// tableLeft and tableTop are added to the X and Y values this writer emits; column edges
        /// and row positions are kept relative to the table, and these offsets turn them into page
        /// positions.
        /// </summary>
        private int tableLeft;

        private int tableTop;

        /// <summary>
        /// Height of each row, indexed by rowIndex; its length is the row count WriteBorders walks.
        /// The constructor stores the caller's array itself, not a copy.
        /// </summary>
        private int[] rowHeights;

        /// <summary>
        /// Right edge of each column relative to tableLeft, as a running sum of the widths: widths
        /// 100, 200, 300 give 100, 300, 600. A cell's left edge is the previous entry, or 0 for
        /// column 0, and its right edge is the entry of its last spanned column.
        /// </summary>
        private int[] columnEdges;

        /// <summary>
        /// Built from the document writer and this writer; WriteCell calls it before each cell and
        /// again for cells spanning several rows, FinishRow calls it before the row is copied out,
        /// and EndTable clears it.
        /// </summary>
        private CellQueue cellQueue;

        /// <summary>
        /// Output for the whole table. It exists only when the constructor's ownTable is true, and
        /// EndTable sets it to null, so a second EndTable adds nothing to the page buffer.
        /// </summary>
        private cytanor.shared.utils.MemoryStream tableStream;

        /// <summary>
        /// Cell definitions of the current row, written by MergedCell.WriteMergedCell; FinishRow
        /// copies it to tableStream ahead of rowBuffer.
        /// </summary>
        private cytanor.shared.utils.MemoryStream cellBuffer;

        /// <summary>
        /// Paragraph starts and properties of the current row's cells; FinishRow copies it after
        /// cellBuffer and then empties it.
        /// </summary>
        private cytanor.shared.utils.MemoryStream rowBuffer;

        /// <summary>
        /// Zero-based row being written; only FinishRow advances it, and EndTable resets it to 0.
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// Writes row headers and row ends into tableStream; like tableStream, it is created only
        /// for an owned table.
        /// </summary>
        private RtfTableRowWriter rowWriter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Sets up a writer for one table. Column widths become running right edges, and an owned
        /// table gets its own stream, opened with a single byte that EndTable later balances, plus
        /// a row writer over that stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 127, 65, 68, 233, 44, 108, 236, 84, 137,
		104, 104, 105, 110, 99, 104, 103, 10, 231, 69,
		100, 108, 110, 183, 207
	})]
        internal RtfCrosstabWriter(int left, int top, int[] columnWidths, int[] rowHeights, RtfDocumentWriter writer, bool ownTable)
        {
            this.cellBuffer = new cytanor.shared.utils.MemoryStream();
            this.rowBuffer = new cytanor.shared.utils.MemoryStream();
            this.documentWriter = writer;
            this.tableLeft = left;
            this.tableTop = top;
            this.rowHeights = rowHeights;
            this.columnEdges = new int[columnWidths.Length];
            // Running sum: the entry for column i is the combined width of columns 0 through i; an
            // empty width array gives an empty edge array.
            var edge = 0;
            for (int i = 0; i < columnWidths.Length; i++)
            {
                edge += columnWidths[i];
                this.columnEdges[i] = edge;
            }
            // Without ownTable, tableStream and rowWriter both stay null, so EndTable sends
            // nothing to the page buffer.
            if (ownTable)
            {
                this.tableStream = new cytanor.shared.utils.MemoryStream();
                this.tableStream.write(123);
                this.rowWriter = new RtfTableRowWriter(this.tableStream);
            }
            this.cellQueue = new CellQueue(writer, this);
        }

        /// <summary>
        /// Ends the table. An owned stream is closed and passed whole to the document writer's page
        /// buffer at position 0. After that, rowIndex goes back to 0, tableStream is dropped and
        /// the queue is cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 120, 98, 105, 110, 147, 104, 136, 142
	})]
        internal virtual void EndTable()
        {
            if (this.tableStream != null)
            {
                // Closing byte matching the one written in the constructor; it follows the last
                // row and is written before the stream is handed on.
                this.tableStream.write(125);
                this.documentWriter.AddToPageBuffer(0, tableStream);
            }
            this.rowIndex = 0;
            this.tableStream = null;
            this.cellQueue.clear();
        }

        /// <summary>
        /// Starts the current row with a header for rowIndex, placed at tableLeft and given that
        /// row's height; it goes through rowWriter, which exists only for an owned table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 115, 162, 127, 9
	})]
        internal virtual void WriteRowStart()
        {
            rowWriter.WriteRowHeader(rowIndex, tableLeft, 0, rowHeights[rowIndex]);
        }

        /// <summary>
        /// Adds one cell to the current row. Its definition goes to cellBuffer and the start of its
        /// paragraph goes to rowBuffer; the cell's text and terminator are not written here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 107, 162, 238, 70, 110, 110, 100, 105, 100,
		105, 229, 69, 157, 102, 206, 150, 113, 177, 100,
		100, 101, 106, 138, 154
	})]
        internal virtual void WriteCell(int column, int row, int columnSpan, int rowSpan, Adornment adornment, Insets insets, int writeMode, int reserved)
        {
            // Called before WriteMergedCell, so anything the queue writes for positions ahead of
            // this cell lands before the cell's own definition.
            this.cellQueue.FlushCellsBefore(row, column);
            // Right edge of the last spanned column: with edges 100, 300, 600, column 1 with span
            // 2 gives columnEdges[2] = 600.
            var cellRight = this.columnEdges[column + columnSpan - 1];
            // Only a cell that reaches the last column and has a non-zero right border style is
            // pulled in by that border's width; for example, 600 with a 20-wide border becomes
            // 580.
            if (column + columnSpan == this.columnEdges.Length)
            {
                var rightStyle = adornment.getRightStyle();
                if (rightStyle != 0)
                {
                    var rightWidth = adornment.getRightLineWidth();
                    cellRight -= rightWidth;
                }
            }
            // Adding tableLeft makes the right edge absolute; every cell built here passes false
            // as the last argument.
            var cell = new MergedCell(row, column, columnSpan, rowSpan, cellRight + this.tableLeft, adornment, false);
            // Only cells covering more than one row go to AddContinuationCells; a single-row cell
            // is written once and is not kept.
            if (rowSpan > 1)
            {
                this.cellQueue.AddContinuationCells(cell);
            }
            cell.WriteMergedCell(this.cellBuffer, this.documentWriter, writeMode);
            // The cell paragraph opens with the default-paragraph token and the in-table marker,
            // ahead of its indents and color.
            this.rowBuffer.write(RtfTokens.ParagraphDefaultToken);
            this.rowBuffer.write(InTableCode);
            var leftIndent = 0;
            var rightIndent = 0;
            // Null insets mean no indent, so \lin and \rin are both written with 0.
            if (insets != null)
            {
                leftIndent = insets.left;
                rightIndent = insets.right;
            }
            // int.MinValue as width makes WriteCellProperties leave out the line-spacing part,
            // which it writes only for a positive width.
            this.WriteCellProperties(this.rowBuffer, adornment, leftIndent, rightIndent, -2147483648);
        }

        /// <summary>
        /// Completes the current row. The row's cell definitions are copied to tableStream before
        /// its paragraph text and are followed by the row end, because an RTF row lists its cell
        /// definitions before the cells' content. Both buffers are emptied before rowIndex moves
        /// on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 113, 130, 117, 114, 114, 108, 108, 108, 111
	})]
        internal virtual void FinishRow()
        {
            // Position (rowIndex + 1, 0) lies just past the last column of this row, so the queue
            // is called for every position left in the row.
            this.cellQueue.FlushCellsBefore(this.rowIndex + 1, 0);
            this.cellBuffer.writeTo(this.tableStream);
            this.rowBuffer.writeTo(this.tableStream);
            this.rowWriter.WriteRowEnd();
            // The buffers are reset only after both copies and the row end, so the next row starts
            // empty and nothing from this row is lost.
            this.cellBuffer.reset();
            this.rowBuffer.reset();
            this.rowIndex++;
        }

        /// <summary>
        /// Writes a complete in-table cell ending into ms: default paragraph, \intbl, then \cell.
        /// It is static and uses only the class's control-word bytes, so it runs without a writer
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 87, 162, 108, 108, 110
	})]
        public static void WriteCellTerminator(cytanor.shared.utils.MemoryStream ms)
        {
            ms.write(RtfTokens.ParagraphDefaultToken);
            ms.write(InTableCode);
            ms.write(CellEndCode);
        }

        /// <summary>
        /// Writes a cell's paragraph properties into ms in a fixed order: line spacing when width
        /// is positive, the \lin value, the \rin value, then the background color pattern if there
        /// is one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 93, 98, 102, 108, 137, 108, 104, 108, 137,
		104, 136, 101, 108, 250, 69
	})]
        private void WriteCellProperties(cytanor.shared.utils.MemoryStream ms, Adornment adornment, int leftIndent, int rightIndent, int width)
        {
            if (width > 0)
            {
                ms.write(RtfWriter2.LineSpacingToken);
                ms.writeIntAsString(width);
            }
            ms.write(LeftIndentCode);
            ms.writeIntAsString(leftIndent);
            ms.write(RightIndentCode);
            ms.writeIntAsString(rightIndent);
            // A back color that ColorTableWriter maps to -1 writes no pattern. Any other color is
            // registered with the field writer, and the index it returns is written after the
            // pattern token.
            var backColor = adornment.getBackColor();
            var rtfColor = ColorTableWriter.ToRtfColor(backColor);
            if (rtfColor != -1)
            {
                ms.write(ColorTableWriter.ColorPatternToken);
                ms.writeIntAsString(documentWriter.FieldWriter().RegisterColor(rtfColor));
            }
        }

        /// <summary>
        /// Returns the line width of one side of cells[row][column]. It returns 0 for a null grid,
        /// a row past the last, a column past row 0's length, a null cell or a cell without style.
        /// It also returns 0 for a side name that is not a constant, for Default, and for a side
        /// whose style is not above 0 or whose color is -1. For example, Top with style 1 and width
        /// 20 gives 20, which callers halve to 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		158, 246, 98, 219, 131, 108, 100, 131, 135, 186,
		3, 162, 159, 10, 142, 108, 200, 139, 105, 200,
		139, 105, 200, 139, 105, 232, 69
	})]
        internal static int GetBorderWidth(string side, int row, int column, MergedCell[][] cells)
        {
            // The column bound is taken from row 0's length, not from the row being read.
            if (cells == null || cells.Length - 1 < row || cells[0].Length - 1 < column || cells[row][column] == null)
            {
                return 0;
            }
            var adornment = cells[row][column].GetCellStyle();
            if (adornment == null)
            {
                return 0;
            }
            var alignment = CellAlignment.Default;
            // valueOf throws IllegalArgumentException for an unknown side name. Catching it leaves
            // Default, whose map entry is 0 and matches no case, so the method falls through to
            // return 0.
            try
            {
                alignment = CellAlignment.valueOf(side);
            }
            catch (IllegalArgumentException)
            {
            }
            // OrdinalMap turns the constant's ordinal into a case number: Top 1, Bottom 2, Left 3,
            // Right 4.
            switch (RtfCrosstabWriter.AlignmentSwitchMap.OrdinalMap[alignment.ordinal()])
            {
                case 1:
                    // A width counts only if the side has a positive style and a color other than
                    // -1; otherwise the case breaks and the method returns 0.
                    if (adornment.getTopStyle() > 0 && adornment.getTopBorderColor() != -1)
                    {
                        return adornment.getTopLineWidth();
                    }
                    break;
                case 2:
                    if (adornment.getBottomStyle() > 0 && adornment.getBottomBorderColor() != -1)
                    {
                        return adornment.getBottomLineWidth();
                    }
                    break;
                case 3:
                    if (adornment.getLeftStyle() > 0 && adornment.getLeftBorderColor() != -1)
                    {
                        return adornment.getLeftLineWidth();
                    }
                    break;
                case 4:
                    if (adornment.getRightStyle() > 0 && adornment.getRightBorderColor() != -1)
                    {
                        return adornment.getRightLineWidth();
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Works like WriteRowStart but goes through WriteFloatingRowHeader, which also receives
        /// tableTop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 116, 66, 127, 15
	})]
        internal virtual void WriteRowEdges()
        {
            this.rowWriter.WriteFloatingRowHeader(this.rowIndex, tableLeft, tableTop, 0, rowHeights[rowIndex]);
        }

        /// <summary>
        /// Returns the live buffer, not a copy; whatever a caller writes into it becomes part of
        /// the current row's text when FinishRow copies it out.
        /// </summary>
        [LineNumberTable(241)]
        public virtual cytanor.shared.utils.MemoryStream GetRowBuffer()
        {
            return this.rowBuffer;
        }

        /// <summary>
        /// Returns the live definition buffer; anything added to it is copied into tableStream
        /// ahead of the row text at FinishRow and then cleared.
        /// </summary>
        [LineNumberTable(233)]
        public virtual cytanor.shared.utils.MemoryStream GetCellBuffer()
        {
            return this.cellBuffer;
        }

        /// <summary>
        /// Returns the array itself, so changing it changes the edges that WriteCell and
        /// WriteBorders use.
        /// </summary>
        [LineNumberTable(249)]
        public virtual int[] GetColumnEdges()
        {
            return this.columnEdges;
        }

        /// <summary>
        /// Draws border lines as separate shapes into ms, in four passes: the top line of each row,
        /// the bottom line of the last row, a left line per column, and the right side of the last
        /// column. Each pass keeps a run of neighbouring cells whose style and color match, draws
        /// it when a cell breaks the match, and draws the last run after the loop. Thickness comes
        /// from the cell that starts a run and never breaks it. A null grid draws nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
	{
		159, 78, 130, 100, 226, 70, 99, 131, 163, 99,
		100, 100, 100, 100, 100, 100, 100, 100, 100, 114,
		105, 106, 50, 169, 134, 110, 110, 115, 100, 100,
		100, 114, 106, 134, 111, 111, 101, 134, 106, 106,
		106, 101, 100, 100, 196, 111, 111, 113, 134, 101,
		104, 113, 113, 230, 69, 105, 236, 69, 116, 223,
		13, 104, 100, 100, 164, 101, 100, 134, 101, 113,
		147, 110, 241, 5, 237, 127, 116, 191, 13, 100,
		239, 159, 175, 236, 160, 85, 100, 100, 108, 101,
		100, 101, 132, 143, 106, 134, 111, 111, 101, 134,
		106, 106, 106, 101, 100, 100, 132, 107, 113, 134,
		213, 116, 191, 13, 100, 100, 164, 101, 134, 142,
		113, 101, 229, 22, 237, 109, 116, 223, 13, 99,
		100, 100, 100, 100, 100, 100, 114, 105, 134, 102,
		142, 110, 110, 110, 101, 134, 100, 100, 100, 100,
		100, 100, 122, 111, 106, 106, 50, 169, 134, 111,
		111, 101, 134, 106, 106, 106, 101, 101, 101, 133,
		111, 113, 106, 50, 169, 134, 101, 106, 50, 233,
		69, 102, 212, 255, 16, 69, 101, 101, 165, 101,
		100, 101, 141, 170, 104, 101, 106, 50, 201, 148,
		101, 134, 100, 106, 50, 169, 228, 159, 185, 237,
		160, 74, 102, 175, 255, 19, 159, 158, 236, 160,
		104, 108, 108, 108, 116, 100, 100, 100, 100, 114,
		106, 134, 111, 111, 101, 134, 106, 106, 106, 101,
		101, 101, 133, 109, 106, 50, 169, 134, 244, 69,
		223, 13, 101, 101, 165, 101, 134, 136, 241, 22,
		237, 108, 223, 15
	})]
        internal virtual void WriteBorders(MergedCell[][] cells, cytanor.shared.utils.MemoryStream ms)
        {
            if (cells == null)
            {
                return;
            }
            // Run state shared by the first two passes: the style, thickness and color of the
            // current run, with color -1 meaning none.
            var style = 0;
            var thickness = 0;
            var color = -1;
            // rowY is the top of the current row relative to tableTop; after the first pass it
            // equals the table height, which the bottom pass uses. Horizontal shapes always get
            // height 0.
            var rowY = 0;
            var horizontalLineHeight = 0;
            var rowSpan = 1;
            // columnSpan is the column step; when a null cell is skipped it keeps the value from
            // the previous cell, even one in an earlier row.
            var columnSpan = 1;
            for (int row = 0; row < this.rowHeights.Length; row++)
            {
                // A null first cell marks a row covered by a row span from above; the grid lines
                // still advance by this row's height so later rows get the right Y.
                if (cells[row][0] == null)
                {
                    // The grid line position still advances by this row's height, even though
                    // nothing is drawn for the row.
                    rowY += this.rowHeights[row];
                }
                else
                {
                    rowSpan = cells[row][0].GetRowSpan();
                    // lineStart and lineEnd are the current run's X range relative to tableLeft.
                    // lastColumn is the column just after the cell that started the latest run and
                    // chooses the offset of the row's last shape.
                    var lineStart = 0;
                    var lineEnd = 0;
                    var lastColumn = 0;
                    for (int column = 0; column < this.columnEdges.Length; column += columnSpan)
                    {
                        if (cells[row][column] == null)
                        {
                            continue;
                        }
                        columnSpan = cells[row][column].GetColumnSpan();
                        var adornment = cells[row][column].GetCellStyle();
                        if (adornment == null)
                        {
                            continue;
                        }
                        var cellThickness = adornment.getTopLineWidth();
                        var cellColor = adornment.getTopBorderColor();
                        var cellStyle = adornment.getTopStyle();
                        // Column 0 seeds the run, so that cell matches it unless it is first in
                        // group.
                        if (column == 0)
                        {
                            style = cellStyle;
                            thickness = cellThickness;
                            color = cellColor;
                        }
                        var firstInGroup = cells[row][column].IsFirstInGroup();
                        // A matching cell extends the run to its right edge. A first-in-group cell
                        // never extends it; if the run is still empty, the run moves to that
                        // cell's right edge. For example, with edges 100, 300, 600 and column 0
                        // first in group, the run sits at 100..100, and a matching column 1 then
                        // stretches it to 300.
                        if (cellStyle == style && cellColor == color && !firstInGroup)
                        {
                            lineEnd = this.columnEdges[column + columnSpan - 1];
                        }
                        else if (firstInGroup && lineEnd - lineStart == 0)
                        {
                            lineStart = this.columnEdges[column + columnSpan - 1];
                            lineEnd = this.columnEdges[column + columnSpan - 1];
                        }
                        else
                        {
                            // A mismatch ends the run. It is drawn only with a positive length, a
                            // non-zero style, a color other than -1 and a positive thickness,
                            // lowered by half the top width of the cell that broke it.
                            if (lineEnd - lineStart > 0 && style != 0 && color != -1 && thickness > 0)
                            {
                                var offset = GetBorderWidth("Top", row, column, cells) / 2;
                                RtfShapeWriter.WriteLineShape(this.tableLeft + lineStart, this.tableTop + rowY + offset, lineEnd - lineStart, horizontalLineHeight, style, thickness, color, this.documentWriter,
                                    ms);
                            }
                            // The new run takes this cell's values. A first-in-group cell starts
                            // an empty run at its own right edge; any other cell starts a run
                            // covering itself from the previous column's edge.
                            lastColumn = column + columnSpan;
                            style = cellStyle;
                            thickness = cellThickness;
                            color = cellColor;
                            if (column == 0)
                            {
                                lineStart = 0;
                                lineEnd = 0;
                            }
                            else if (firstInGroup)
                            {
                                lineStart = this.columnEdges[column + columnSpan - 1];
                                lineEnd = this.columnEdges[column + columnSpan - 1];
                            }
                            else
                            {
                                lineStart = this.columnEdges[column - 1];
                                lineEnd = this.columnEdges[column + columnSpan - 1];
                            }
                        }
                    }
                    // The row's remaining run is passed to WriteLineShape without the checks used
                    // inside the loop. Its offset comes from the cell at lastColumn, and
                    // GetBorderWidth returns 0 when that is past the grid, for example column 3 in
                    // a three-column grid.
                    var lastOffset = GetBorderWidth("Top", row, lastColumn, cells) / 2;
                    RtfShapeWriter.WriteLineShape(this.tableLeft + lineStart, this.tableTop + rowY + lastOffset, lineEnd - lineStart, horizontalLineHeight, style, thickness, color, this.documentWriter, ms);
                    rowY += this.rowHeights[row];
                }
            }
            // Bottom pass over the last row only. The run state carries over from the top pass
            // until column 0 reseeds it. segmentRow and segmentColumn locate the cell whose bottom
            // width sets the offset of the run being drawn.
            var bottomStart = 0;
            var bottomEnd = 0;
            var lastRow = this.rowHeights.Length - 1;
            var segmentRow = lastRow;
            var segmentColumn = 0;
            var bottomSpan = 1;
            for (int column = 0; column < this.columnEdges.Length; column += bottomSpan)
            {
                if (cells[lastRow][column] == null)
                {
                    continue;
                }
                bottomSpan = cells[lastRow][column].GetColumnSpan();
                var adornment = cells[lastRow][column].GetCellStyle();
                if (adornment == null)
                {
                    continue;
                }
                var cellThickness = adornment.getBottomLineWidth();
                var cellColor = adornment.getBottomBorderColor();
                var cellStyle = adornment.getBottomStyle();
                if (column == 0)
                {
                    style = cellStyle;
                    thickness = cellThickness;
                    color = cellColor;
                }
                // Here first-in-group cells get no special handling; only style and color decide
                // whether the run continues.
                if (cellStyle == style && cellColor == color)
                {
                    bottomEnd = this.columnEdges[column + bottomSpan - 1];
                }
                else
                {
                    // Unlike the top pass, this check does not test the run's length, only its
                    // style, color and thickness.
                    if (style != 0 && color != -1 && thickness > 0)
                    {
                        // rowY is now the table height, so subtracting half the bottom width
                        // raises the line into the table. With rows 300 and 200 and a 20-wide
                        // border, the line sits at tableTop + 490.
                        var offset = GetBorderWidth("Bottom", segmentRow, segmentColumn, cells) / 2;
                        RtfShapeWriter.WriteLineShape(this.tableLeft + bottomStart, this.tableTop + rowY - offset, bottomEnd - bottomStart, horizontalLineHeight, style, thickness, color, this.documentWriter,
                            ms);
                    }
                    style = cellStyle;
                    thickness = cellThickness;
                    color = cellColor;
                    if (column == 0)
                    {
                        bottomStart = 0;
                    }
                    else
                    {
                        // A new run starts at the left edge of the cell that broke the match and
                        // ends at that cell's right edge.
                        bottomStart = this.columnEdges[column - 1];
                    }
                    bottomEnd = this.columnEdges[column + bottomSpan - 1];
                    segmentRow = lastRow;
                    segmentColumn = column;
                }
            }
            var bottomOffset = GetBorderWidth("Bottom", segmentRow, segmentColumn, cells) / 2;
            RtfShapeWriter.WriteLineShape(this.tableLeft + bottomStart, this.tableTop + rowY - bottomOffset, bottomEnd - bottomStart, horizontalLineHeight, style, thickness, color, this.documentWriter, ms);
            // Left-line pass, column by column; vertical shapes always get width 0. A column whose
            // row-0 cell is null or has no style is skipped, but its left edge is still stored in
            // lineX before the style check.
            var verticalStyle = 0;
            var verticalThickness = 0;
            var verticalColor = -1;
            var lineX = 0;
            var verticalLineWidth = 0;
            for (int column = 0; column < this.columnEdges.Length; column++)
            {
                if (cells[0][column] == null)
                {
                    continue;
                }
                if (column > 0)
                {
                    lineX = this.columnEdges[column - 1];
                }
                var firstAdornment = cells[0][column].GetCellStyle();
                if (firstAdornment == null)
                {
                    continue;
                }
                // Per-column state. lineY is the top of the run, segmentHeight its height,
                // skippedHeight the rows of skipped first-in-group cells, and topOffset half the
                // top width of the cell that started the run.
                var lineY = 0;
                var segmentHeight = 0;
                var skippedHeight = 0;
                var topOffset = 0;
                var cellRowSpan = 1;
                // The X offset is half the left width of the row-1 cell for column 0 and of the
                // row-0 cell for other columns; a grid with no row 1 gives 0.
                var leftOffset = GetBorderWidth("Left", (column != 0) ? 0 : 1, column, cells) / 2;
                for (int row = 0; row < this.rowHeights.Length; row += cellRowSpan)
                {
                    // A null cell moves lineY down by the previous cell's span, the same step the
                    // loop then takes.
                    if (cells[row][column] == null)
                    {
                        for (int i = 0; i < cellRowSpan; i++)
                        {
                            lineY += this.rowHeights[row + i];
                        }
                        continue;
                    }
                    cellRowSpan = cells[row][column].GetRowSpan();
                    var adornment = cells[row][column].GetCellStyle();
                    if (adornment == null)
                    {
                        continue;
                    }
                    var cellThickness = adornment.getLeftLineWidth();
                    var cellColor = adornment.getLeftBorderColor();
                    var cellStyle = adornment.getLeftStyle();
                    if (row == 0)
                    {
                        verticalStyle = cellStyle;
                        verticalThickness = cellThickness;
                        verticalColor = cellColor;
                    }
                    var firstInGroup = cells[row][column].IsFirstInGroup();
                    // Matching cells add the heights of all the rows they cover to the run.
                    if (cellStyle == verticalStyle && cellColor == verticalColor && !firstInGroup)
                    {
                        for (int i = 0; i < cellRowSpan; i++)
                        {
                            segmentHeight += this.rowHeights[row + i];
                        }
                    }
                    else
                    {
                        // A first-in-group cell is kept out of every line. Its rows go into
                        // skippedHeight and, further down, into lineY, and the run that follows it
                        // starts empty.
                        if (firstInGroup)
                        {
                            for (int i = 0; i < cellRowSpan; i++)
                            {
                                skippedHeight += this.rowHeights[row + i];
                            }
                        }
                        // Inside the loop, a run is drawn only after row 0, with a positive height
                        // and a visible style, and its height is not reduced by topOffset.
                        if (segmentHeight > 0 && row > 0 && verticalStyle != 0 && verticalColor != -1 && verticalThickness > 0)
                        {
                            RtfShapeWriter.WriteLineShape(this.tableLeft + lineX + leftOffset, this.tableTop + lineY + topOffset, verticalLineWidth, segmentHeight, verticalStyle, verticalThickness,
                                verticalColor, this.documentWriter, ms);
                        }
                        verticalStyle = cellStyle;
                        verticalThickness = cellThickness;
                        verticalColor = cellColor;
                        // At row 0, only a first-in-group cell reaches this branch, because
                        // seeding makes any other styled row-0 cell match; lineY then starts below
                        // it at skippedHeight.
                        if (row == 0)
                        {
                            if (firstInGroup)
                            {
                                lineY = skippedHeight;
                            }
                            else
                            {
                                lineY = segmentHeight;
                            }
                        }
                        else
                        {
                            // Example with rows 300, 200, 400, styles A, A, B and no
                            // first-in-group cell: rows 0 and 1 form a run of 500 drawn from lineY
                            // 0. Row 2 then moves lineY to 500, sets topOffset from its top
                            // border, and starts a run of 400.
                            lineY += segmentHeight;
                            if (firstInGroup)
                            {
                                for (int i = 0; i < cellRowSpan; i++)
                                {
                                    lineY += this.rowHeights[row + i];
                                }
                            }
                            topOffset = GetBorderWidth("Top", row, column, cells) / 2;
                        }
                        if (firstInGroup)
                        {
                            segmentHeight = 0;
                        }
                        else
                        {
                            segmentHeight = 0;
                            for (int i = 0; i < cellRowSpan; i++)
                            {
                                segmentHeight += this.rowHeights[row + i];
                            }
                            skippedHeight = 0;
                        }
                    }
                }
                // The column's last run has its height reduced by topOffset. A run of 400 with a
                // 20-wide top border therefore starts at lineY + 10, spans 390 and still ends at
                // lineY + 400.
                if (segmentHeight > 0 && verticalStyle != 0 && verticalColor != -1 && verticalThickness > 0)
                {
                    RtfShapeWriter.WriteLineShape(this.tableLeft + lineX + leftOffset, this.tableTop + lineY + topOffset, verticalLineWidth, segmentHeight - topOffset, verticalStyle, verticalThickness,
                        verticalColor, this.documentWriter, ms);
                }
            }
            // Right-edge pass over the last column. X is the table's right edge minus half the
            // right width of the bottom-right cell, and that one offset is used for the whole
            // edge; for example, edge 600 and width 20 give tableLeft + 590.
            var finalRow = this.rowHeights.Length - 1;
            var finalColumn = this.columnEdges.Length - 1;
            var rightEdge = this.columnEdges[finalColumn];
            var rightOffset = GetBorderWidth("Right", finalRow, finalColumn, cells) / 2;
            var rightLineWidth = 0;
            var rightY = 0;
            var rightHeight = 0;
            var rightSpan = 1;
            // The loop steps by each cell's row span, and a null cell keeps the previous span.
            // Style state carries over from the left pass until a styled row-0 cell reseeds it.
            for (int row = 0; row < this.rowHeights.Length; row += rightSpan)
            {
                if (cells[row][finalColumn] == null)
                {
                    continue;
                }
                rightSpan = cells[row][finalColumn].GetRowSpan();
                var adornment = cells[row][finalColumn].GetCellStyle();
                if (adornment == null)
                {
                    continue;
                }
                var cellThickness = adornment.getRightLineWidth();
                var cellColor = adornment.getRightBorderColor();
                var cellStyle = adornment.getRightStyle();
                if (row == 0)
                {
                    verticalStyle = cellStyle;
                    verticalThickness = cellThickness;
                    verticalColor = cellColor;
                }
                // A styled row-0 cell always takes this branch after seeding; matching cells
                // extend the run by every row they cover.
                if (cellStyle == verticalStyle && cellColor == verticalColor)
                {
                    for (int i = 0; i < rightSpan; i++)
                    {
                        rightHeight += this.rowHeights[row + i];
                    }
                }
                else
                {
                    // On a change, a run is drawn only after row 0 and only with a visible style;
                    // rightY then moves to where that run ended.
                    if (row > 0 && verticalStyle != 0 && verticalColor != -1 && verticalThickness > 0)
                    {
                        RtfShapeWriter.WriteLineShape(this.tableLeft + rightEdge - rightOffset, this.tableTop + rightY, rightLineWidth, rightHeight, verticalStyle, verticalThickness, verticalColor,
                            this.documentWriter, ms);
                    }
                    verticalStyle = cellStyle;
                    verticalThickness = cellThickness;
                    verticalColor = cellColor;
                    if (row == 0)
                    {
                        rightY = 0;
                    }
                    else
                    {
                        rightY += rightHeight;
                    }
                    // A new right run starts with the full height of the rows the cell covers,
                    // so a cell spanning rows of 300 and 200 starts at 500.
                    rightHeight = 0;
                    for (int i = 0; i < rightSpan; i++)
                    {
                        rightHeight += this.rowHeights[row + i];
                    }
                }
            }
            // The final run is drawn with the values left in the run state, without the checks
            // applied inside the loop.
            RtfShapeWriter.WriteLineShape(this.tableLeft + rightEdge - rightOffset, this.tableTop + rightY, rightLineWidth, rightHeight, verticalStyle, verticalThickness, verticalColor, this.documentWriter, ms);
        }

        /// <summary>
        /// Builds the byte forms of the four RTF control words once for the class: \lin and \rin
        /// set the left and right paragraph indents, \intbl marks a paragraph inside a table, and
        /// \cell ends a cell.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		159, 137, 98, 112, 144, 112
	})]
        static RtfCrosstabWriter()
        {
            LeftIndentCode = BaseUtils.getBytes("\\lin");
            RightIndentCode = BaseUtils.getBytes("\\rin");
            InTableCode = BaseUtils.getBytes("\\intbl");
            CellEndCode = BaseUtils.getBytes("\\cell");
        }

        /// <summary>
        /// Maps CellAlignment ordinals to the case numbers GetBorderWidth switches on; entries that
        /// are never set stay 0 and match no case.
        /// </summary>
        [SpecialName]
        [InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
        [EnclosingMethod(null, null, null)]
        [Modifiers(Modifiers.Synthetic | Modifiers.Synchronized)]
        internal class AlignmentSwitchMap : java.lang.Object
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
            internal static int[] OrdinalMap;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void InitializeSwitchMap()
            {
            }

            [LineNumberTable(625)]
            static AlignmentSwitchMap()
            {
                // Sized by the number of enum constants, five here; Default is never assigned and
                // keeps 0.
                OrdinalMap = new int[CellAlignment.values().Length];
                // Each entry has its own try, so a NoSuchFieldError for one constant leaves only
                // that slot at 0 while the others are still filled.
                try
                {
                    OrdinalMap[CellAlignment.Top.ordinal()] = 1;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[CellAlignment.Bottom.ordinal()] = 2;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[CellAlignment.Left.ordinal()] = 3;
                }
                catch (NoSuchFieldError)
                {
                }
                try
                {
                    OrdinalMap[CellAlignment.Right.ordinal()] = 4;
                }
                catch (NoSuchFieldError)
                {
                }
            }
        }

        /// <summary>
        /// Border side selected by the string that GetBorderWidth receives; its constants are
        /// Default, Left, Right, Top and Bottom, with ordinals 0 to 4 in that order.
        /// </summary>
        [Serializable]
        [InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/rtf/k$a;>;")]
        [Modifiers(Modifiers.Synchronized | Modifiers.Final | Modifiers.Enum)]
        internal sealed class CellAlignment : java.lang.Enum
        {
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CellAlignment Default;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CellAlignment Left;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CellAlignment Right;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CellAlignment Top;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static CellAlignment Bottom;

            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static CellAlignment[] valuesArray;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void InitializeEnum()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(596)]
            public static CellAlignment[] values()
            {
                // Returns a clone, so changing the result leaves valuesArray intact.
                return (CellAlignment[]) CellAlignment.valuesArray.Clone();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(596)]
            public static CellAlignment valueOf(string name)
            {
                // Looks up a constant by exact name through java.lang.Enum.valueOf, which throws
                // IllegalArgumentException for a name that is not a constant; GetBorderWidth
                // catches that and falls back to Default.
                return (CellAlignment) java.lang.Enum.valueOf(ClassLiteral<CellAlignment>.Value,
                    name);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [Signature("()V")]
            [LineNumberTable(596)]
            private CellAlignment(string name, int index)
                : base(name, index)
            {
                GC.KeepAlive(this);
            }

            [LineNumberTable(new byte[]
	{
		158, 249, 98, 63, 50
	})]
            static CellAlignment()
            {
                // The names match the strings that WriteBorders passes to GetBorderWidth, and the
                // ordinals follow declaration order; values() returns the constants in the same
                // order.
                Default = new CellAlignment("Default", 0);
                Left = new CellAlignment("Left", 1);
                Right = new CellAlignment("Right", 2);
                Top = new CellAlignment("Top", 3);
                Bottom = new CellAlignment("Bottom", 4);
                valuesArray = new CellAlignment[]
                {
			CellAlignment.Default,
			CellAlignment.Left,
			CellAlignment.Right,
			CellAlignment.Top,
			CellAlignment.Bottom
                };
            }
        }
    }
}
