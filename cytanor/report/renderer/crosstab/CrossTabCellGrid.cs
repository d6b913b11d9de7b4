/*
 * Lays out a cross-tab as a grid of single cells stored in blocks: each CrossTabCell2 holds a run
 * of thickness cells, side by side across columns when the descriptor's IsVisible is true and
 * stacked down rows otherwise. The constructor derives the grid's column and row counts from the
 * block array. It then runs ResetSizes, which binds every cell to this grid, its column and its
 * row and gives it edge lines. ComputeSizes then measures each cell's borders and content, and
 * ComputeTotals runs last. GetCell and ResetSizes share the same block-and-offset arithmetic, so
 * the two must change together.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.crosstab
{
    [SourceFile("SourceFile")]
    public class CrossTabCellGrid : CrossTabLayout
    {
        /// <summary>
        /// Indexed as [blockRow][blockColumn]; it stays null when the constructor got no blocks or
        /// a thickness at or below zero, and in that case nothing is allocated or sized.
        /// </summary>
        private CrossTabCell2[][] cellBlocks;

        /// <summary>
        /// Maps a cell position to its block and the offset inside that block. With IsVisible true
        /// and thickness 3, column 7 of row 1 is cells[1] of cellBlocks[1][2] (7 / 3 = 2, 7 % 3 =
        /// 1). Otherwise row 7 of column 1 is cells[1] of cellBlocks[2][1]. Positions outside the
        /// counts return null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 62, 162, 104, 104, 125, 104, 104, 105, 110, 
            111, 110, 140, 110, 111, 110, 172
        })]
        internal override CrossTabCell GetCell(int column, int row)
        {
            int columnCount = getColumnCount();
            int rowCount = getRowCount();
            if (column >= 0 && column < columnCount && row >= 0 && row < rowCount)
            {
                CrossTabCellBorders borders = GetDescriptor();
                int thickness = borders.GetThickness();
                if (borders.IsVisible())
                {
                    CrossTabCell2 columnBlock = cellBlocks[row][column / thickness];
                    return columnBlock.GetCells()[column % thickness];
                }
                CrossTabCell2 rowBlock = cellBlocks[row / thickness][column];
                return rowBlock.GetCells()[row % thickness];
            }
            return null;
        }

        /// <summary>
        /// Takes its base array from the parameterless GetRowHeights and returns null when that
        /// array is null; otherwise it passes the array, the start and end bounds, and the
        /// descriptor's right, diagonal-up and bottom widths to ArrayUtil.SliceWithOffsets and
        /// returns that result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 72, 162, 104, 100, 163, 104, 104, 104, 137
        })]
        internal virtual int[] GetColumnWidths(int start, int end)
        {
            int[] sizes = GetRowHeights();
            if (sizes == null)
            {
                return null;
            }
            CrossTabCellBorders borders = GetDescriptor();
            int rightWidth = borders.GetRightWidth();
            int bottomWidth = borders.GetBottomWidth();
            int diagonalWidth = borders.GetDiagonalUpWidth();
            return ArrayUtil.SliceWithOffsets(sizes, start, end, rightWidth, diagonalWidth, bottomWidth);
        }

        /// <summary>
        /// Same shape as GetColumnWidths, but the base array comes from the parameterless
        /// GetColumnWidths, and the left, diagonal-down and top widths are passed; a null base
        /// array gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 66, 66, 104, 100, 163, 104, 104, 104, 137
        })]
        internal virtual int[] GetRowHeights(int start, int end)
        {
            int[] sizes = GetColumnWidths();
            if (sizes == null)
            {
                return null;
            }
            CrossTabCellBorders borders = GetDescriptor();
            int leftWidth = borders.GetLeftWidth();
            int topWidth = borders.GetTopWidth();
            int diagonalWidth = borders.GetDiagonalDownWidth();
            return ArrayUtil.SliceWithOffsets(sizes, start, end, leftWidth, diagonalWidth, topWidth);
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to it are seen by GetCell and
        /// ResetSizes.
        /// </summary>
        [LineNumberTable(356)]
        public virtual CrossTabCell2[][] GetCellBlocks()
        {
            return cellBlocks;
        }

        /// <summary>
        /// With 2 block rows of 4 blocks each and thickness 3, IsVisible true gives 12 columns by 2
        /// rows, and false gives 4 columns by 6 rows. The width comes from the first block row
        /// only, while GetCell and ResetSizes index every block row up to that width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 136, 66, 171, 99, 99, 114, 104, 102, 100, 
            105, 140, 234, 69, 105, 104, 136, 103, 103, 137
        })]
        internal CrossTabCellGrid(CrossTabCell2[][] blocks, CrossTabCellBorders borders, CrossTabLayout2 layout) : base(borders, layout)
        {
            int columnCount = 0;
            int rowCount = 0;
            // Null or empty blocks, or a thickness at or below zero, leave both counts at zero,
            // which skips the allocation and sizing below.
            if (blocks != null && blocks.Length > 0 && borders.GetThickness() > 0)
            {
                cellBlocks = blocks;
                columnCount = blocks[0].Length;
                rowCount = blocks.Length;
                if (borders.IsVisible())
                {
                    columnCount *= borders.GetThickness();
                }
                else
                {
                    rowCount *= borders.GetThickness();
                }
            }
            if (columnCount > 0 && rowCount > 0)
            {
                // Cells are bound to their positions and given lines by ResetSizes before
                // ComputeSizes measures them, and ComputeTotals runs only after all per-cell
                // measuring.
                AllocateColumns(columnCount);
                AllocateRows(rowCount);
                ResetSizes();
                ComputeSizes();
                ComputeTotals();
            }
        }

        /// <summary>
        /// Walks every position row by row and finds its cell with the same arithmetic as GetCell.
        /// index is the cell's offset inside its block: with thickness 3, offsets 0, 1 and 2 are
        /// first, middle and last, and with thickness 1 every cell is both first and last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 128, 66, 104, 104, 104, 104, 107, 162, 105, 
            108, 140, 100, 100, 99, 104, 111, 112, 111, 109, 
            101, 132, 104, 132, 102, 111, 112, 111, 109, 101, 
            132, 104, 164, 105, 106, 106, 245, 33, 44, 236, 100
        })]
        internal override void ResetSizes()
        {
            int columnCount = getColumnCount();
            int rowCount = getRowCount();
            CrossTabCellBorders borders = GetDescriptor();
            int thickness = borders.GetThickness();
            // A thickness of zero would make the block division and modulo below throw, so this
            // guard must stay ahead of the loops.
            if (columnCount == 0 || rowCount == 0 || thickness <= 0)
            {
                return;
            }
            bool horizontal = borders.IsVisible();
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    CrossTabCell3 cell;
                    int index;
                    if (horizontal)
                    {
                        index = column % thickness;
                        CrossTabCell2 columnBlock = cellBlocks[row][column / thickness];
                        cell = columnBlock.GetCells()[index];
                    }
                    else
                    {
                        index = row % thickness;
                        CrossTabCell2 rowBlock = cellBlocks[row / thickness][column];
                        cell = rowBlock.GetCells()[index];
                    }
                    bool firstInBlock = index == 0;
                    bool lastInBlock = index == thickness - 1;
                    cell.SetLayout(this);
                    cell.SetColumn(column);
                    cell.SetRow(row);
                    AssignGridLines(cell, column, row, columnCount, rowCount, horizontal, firstInBlock, lastInBlock);
                }
            }
        }

        /// <summary>
        /// Measures each cell in row-major order: its four borders first, then its content against
        /// its column and its row. It has the same early return as ResetSizes and casts each cell
        /// to CrossTabCell3, the type ResetSizes works with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 81, 130, 104, 104, 104, 104, 107, 194, 108, 
            108, 146, 107, 107, 107, 107, 107, 235, 56, 44, 236, 83
        })]
        internal override void ComputeSizes()
        {
            int columnCount = getColumnCount();
            int rowCount = getRowCount();
            CrossTabCellBorders borders = GetDescriptor();
            int thickness = borders.GetThickness();
            if (columnCount == 0 || rowCount == 0 || thickness <= 0)
            {
                return;
            }
            for (int row = 0; row < rowCount; row++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    // Positions here stay inside the counts, so GetCell does not return null.
                    CrossTabCell3 cell = (CrossTabCell3)GetCell(column, row);
                    MeasureTopBorder(cell, row);
                    MeasureLeftBorder(cell, column);
                    MeasureBottomBorder(cell, row);
                    MeasureRightBorder(cell, column);
                    MeasureColumnContent(cell, column);
                    MeasureRowContent(cell, row);
                }
            }
        }

        /// <summary>
        /// Chooses the four edge lines of one cell. Edges start with the descriptor's inner
        /// formats: diagonal-up for top and bottom, diagonal-down for left and right. An edge on
        /// the grid's outer boundary gets GetRight in the top row, GetLeft in the left column,
        /// GetBottom in the bottom row and GetTop in the right column. Edges between cells of the
        /// same block are hidden and their line is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 113, 129, 74, 99, 100, 100, 100, 100, 131, 
            100, 132, 104, 132, 104, 196, 105, 106, 106, 106, 
            138, 135, 100, 138, 101, 138, 101, 138, 104, 175, 
            135, 100, 104, 100, 138, 101, 138, 100, 104, 143, 
            100, 104, 100, 138, 100, 101, 138, 104, 175, 104, 
            104, 100, 138, 100, 101, 138, 201, 100, 104, 100, 
            138, 101, 138, 100, 104, 143, 100, 104, 100, 101, 
            138, 101, 138, 101, 172, 104, 104, 100, 101, 138, 
            100, 101, 234, 69, 105, 105, 105, 107
        })]
        private void AssignGridLines(CrossTabCell3 cell, int column, int row, int columnCount, int rowCount, bool horizontal, bool firstInBlock, bool lastInBlock)
        {
            bool topRow = row == 0;
            bool leftColumn = column == 0;
            bool bottomRow = row == rowCount - 1;
            bool rightColumn = column == columnCount - 1;
            CrossTabCellBorders borders = GetDescriptor();
            CrossTabGridLineFormat topLine = borders.GetDiagonalUp();
            CrossTabGridLineFormat leftLine = borders.GetDiagonalDown();
            CrossTabGridLineFormat bottomLine = borders.GetDiagonalUp();
            CrossTabGridLineFormat rightLine = borders.GetDiagonalDown();
            // Thickness 1: each cell is its own block, so only the outer-boundary edges change and
            // no edge is hidden.
            if (firstInBlock && lastInBlock)
            {
                if (topRow)
                {
                    topLine = borders.GetRight();
                }
                if (leftColumn)
                {
                    leftLine = borders.GetLeft();
                }
                if (bottomRow)
                {
                    bottomLine = borders.GetBottom();
                }
                if (rightColumn)
                {
                    rightLine = borders.GetTop();
                }
            }
            else if (horizontal)
            {
                // In a horizontal block of three, the first cell hides its right edge, the middle
                // cell hides both sides and the last cell hides its left edge, so the block reads
                // as one wide cell. The column count is a multiple of thickness, so column 0
                // always holds a first cell and the rightmost column a last cell. For that reason
                // only those branches check leftColumn or rightColumn.
                if (firstInBlock)
                {
                    cell.SetRightVisible(false);
                    if (topRow)
                    {
                        topLine = borders.GetRight();
                    }
                    if (leftColumn)
                    {
                        leftLine = borders.GetLeft();
                    }
                    rightLine = null;
                    if (bottomRow)
                    {
                        bottomLine = borders.GetBottom();
                    }
                }
                else if (lastInBlock)
                {
                    cell.SetLeftVisible(false);
                    if (topRow)
                    {
                        topLine = borders.GetRight();
                    }
                    leftLine = null;
                    if (bottomRow)
                    {
                        bottomLine = borders.GetBottom();
                    }
                    if (rightColumn)
                    {
                        rightLine = borders.GetTop();
                    }
                }
                else
                {
                    cell.SetLeftVisible(false);
                    cell.SetRightVisible(false);
                    if (topRow)
                    {
                        topLine = borders.GetRight();
                    }
                    leftLine = null;
                    if (bottomRow)
                    {
                        bottomLine = borders.GetBottom();
                    }
                    rightLine = null;
                }
            }
            else if (firstInBlock)
            {
                // Vertical blocks follow the same pattern down the rows. The first cell hides its
                // bottom edge, the last its top and the middle both. The top row always holds
                // first cells and the bottom row last cells, so only those branches check topRow
                // or bottomRow.
                cell.SetBottomVisible(false);
                if (topRow)
                {
                    topLine = borders.GetRight();
                }
                if (leftColumn)
                {
                    leftLine = borders.GetLeft();
                }
                bottomLine = null;
                if (rightColumn)
                {
                    rightLine = borders.GetTop();
                }
            }
            else if (lastInBlock)
            {
                cell.SetTopVisible(false);
                topLine = null;
                if (leftColumn)
                {
                    leftLine = borders.GetLeft();
                }
                if (bottomRow)
                {
                    bottomLine = borders.GetBottom();
                }
                if (rightColumn)
                {
                    rightLine = borders.GetTop();
                }
            }
            else
            {
                cell.SetTopVisible(false);
                cell.SetBottomVisible(false);
                topLine = null;
                if (leftColumn)
                {
                    leftLine = borders.GetLeft();
                }
                bottomLine = null;
                if (rightColumn)
                {
                    rightLine = borders.GetTop();
                }
            }
            // All four lines are written after the visibility changes, so every cell gets an
            // explicit value for each edge, null where the edge is hidden.
            cell.SetLeftLine(leftLine);
            cell.SetRightLine(rightLine);
            cell.SetTopLine(topLine);
            cell.SetBottomLine(bottomLine);
        }

        /// <summary>
        /// In this grid a span lookup is the plain GetCell lookup, including its null for
        /// out-of-range positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(348)]
        internal override CrossTabCell GetSpanCell(int column, int row)
        {
            return GetCell(column, row);
        }

        /// <summary>
        /// Returns null whatever the position.
        /// </summary>
        [LineNumberTable(364)]
        internal override CrossTabCell FindCell(int column, int row)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever the position, like FindCell.
        /// </summary>
        [LineNumberTable(372)]
        internal override CrossTabCell FindSpanCell(int column, int row)
        {
            return null;
        }
    }
}
