/*
 * Removes crosstab rows and columns whose cells hold only empty values, keeping the nested header
 * lists and the two-dimensional cell grid in step. PruneRows and PruneColumns start at the last
 * grid index and walk their header tree backward, recursing into sub-lists. Each leaf entry maps
 * to one grid row or column, and the shared index falls by one per leaf. Removing a leaf drops
 * both its list entry and its grid line, and a parent left with no children is dropped too.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.crosstab;

[SourceFile("SourceFile")]
internal class CrossTabEmptyLineRemover : java.lang.Object
{
	[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
	private List rowList;

	[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
	private List columnList;

	private CrossTabCell2[][] cellGrid;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 118, 66, 104, 113, 3, 231, 69 })]
	private bool AreAllEmpty(CrossTabCell3[] cells)
	{
		int index = 0;
		while (true)
		{
			if (index >= cells.Length)
			{
				return true;
			}
			if (!IsEmptyValue(cells[index].getValue()))
			{
				break;
			}
			index++;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 115, 130, 100, 131, 123, 131, 123, 131 })]
	private bool IsEmptyValue(object obj)
	{
		if (obj == null)
		{
			return true;
		}
		if (obj is Number && ((Number)obj).doubleValue() == 0.0)
		{
			return true;
		}
		if (obj is string && java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string)obj)))
		{
			return true;
		}
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;I)I")]
	[LineNumberTable(new byte[]
	{
		159, 132, 98, 99, 113, 110, 104, 109,
		107, 145, 105, 168, 108, 107, 100, 107,
		115, 100, 227, 61, 233, 70, 101, 104,
		105, 163, 230, 38, 234, 93, 159, 1,
		106, 137
	})]
	private int RemoveEmptyRows(List list, int i)
	{
		bool removed = false;
		// i is the grid row of the current leaf; walking backward means removing an entry or grid
		// row never shifts the indexes still to be visited.
		for (int index = list.size() - 1; index >= 0; index--)
		{
			CrossTabSpannedCell cell = (CrossTabSpannedCell)list.get(index);
			List children;
			if ((children = cell.GetSubCells()) != null && children.size() > 0)
			{
				i = RemoveEmptyRows(children, i);
				if (cell.GetSubCells().size() == 0)
				{
					list.remove(index);
					removed = true;
				}
				// Skips the i-- below because the recursive call already lowered i once per leaf
				// beneath this entry.
				continue;
			}
			// Size-locked leaves are never removed here, but they still use up one grid row index.
			if (!cell.IsSizeLocked())
			{
				CrossTabCell2[] row = cellGrid[i];
				bool allEmpty = true;
				for (int j = 0; j < row.Length; j++)
				{
					if (!AreAllEmpty(row[j].GetCells()))
					{
						allEmpty = false;
						break;
					}
				}
				if (allEmpty)
				{
					RemoveRow(i);
					list.remove(index);
					removed = true;
				}
			}
			i--;
		}
		// Example: leaves at grid rows 4, 5 and 6 with i = 6. If rows 5 and 6 are empty they go
		// and i ends at 3. A lone remaining size-locked entry is then removed along with grid row
		// i + 1 = 4.
		if (removed && list.size() == 1 && ((CrossTabSpannedCell)list.get(0)).IsSizeLocked())
		{
			RemoveRow(i + 1);
			list.remove(0);
		}
		return i;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;I)I")]
	[LineNumberTable(new byte[]
	{
		159, 108, 130, 99, 113, 110, 104, 109,
		107, 145, 105, 168, 105, 100, 111, 121,
		100, 227, 61, 233, 70, 101, 104, 105,
		163, 230, 39, 234, 92, 159, 1, 106,
		137
	})]
	private int RemoveEmptyColumns(List list, int i)
	{
		bool removed = false;
		for (int index = list.size() - 1; index >= 0; index--)
		{
			CrossTabSpannedCell cell = (CrossTabSpannedCell)list.get(index);
			List children;
			if ((children = cell.GetSubCells()) != null && children.size() > 0)
			{
				i = RemoveEmptyColumns(children, i);
				if (cell.GetSubCells().size() == 0)
				{
					list.remove(index);
					removed = true;
				}
				continue;
			}
			if (!cell.IsSizeLocked())
			{
				bool allEmpty = true;
				// Same walk as RemoveEmptyRows, but the test reads column i from every row of the
				// grid.
				for (int j = 0; j < cellGrid.Length; j++)
				{
					if (!AreAllEmpty(cellGrid[j][i].GetCells()))
					{
						allEmpty = false;
						break;
					}
				}
				if (allEmpty)
				{
					RemoveColumn(i);
					list.remove(index);
					removed = true;
				}
			}
			i--;
		}
		if (removed && list.size() == 1 && ((CrossTabSpannedCell)list.get(0)).IsSizeLocked())
		{
			RemoveColumn(i + 1);
			list.remove(0);
		}
		return i;
	}

	[LineNumberTable(new byte[] { 159, 121, 66, 112, 112, 117, 104 })]
	private void RemoveRow(int i)
	{
		// Builds a grid one row shorter by copying the rows before and after i; the row arrays
		// themselves are carried over, not copied.
		CrossTabCell2[][] rows = new CrossTabCell2[cellGrid.Length - 1][];
		ByteCodeHelper.arraycopy(cellGrid, 0, rows, 0, i);
		ByteCodeHelper.arraycopy(cellGrid, i + 1, rows, i, rows.Length - i);
		cellGrid = rows;
	}

	[LineNumberTable(new byte[] { 159, 97, 66, 109, 106, 107, 107, 112, 234, 59, 231, 71 })]
	private void RemoveColumn(int i)
	{
		for (int j = 0; j < cellGrid.Length; j++)
		{
			CrossTabCell2[] row = cellGrid[j];
			// Each row is replaced by a copy missing index i, so all rows keep the same length.
			CrossTabCell2[] shortened = new CrossTabCell2[row.Length - 1];
			ByteCodeHelper.arraycopy(row, 0, shortened, 0, i);
			ByteCodeHelper.arraycopy(row, i + 1, shortened, i, shortened.Length - i);
			cellGrid[j] = shortened;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[Signature("(Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;[[Lcom/solrivik/report/renderer/crosstab/v;)V")]
	[LineNumberTable(new byte[] { 159, 137, 98, 105, 104, 104, 104 })]
	internal CrossTabEmptyLineRemover(List rows, List columns, CrossTabCell2[][] grid)
	{
		rowList = rows;
		columnList = columns;
		cellGrid = grid;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 135, 162, 119 })]
	internal virtual void PruneRows()
	{
		RemoveEmptyRows(rowList, cellGrid.Length - 1);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 111, 130, 107, 153 })]
	internal virtual void PruneColumns()
	{
		// The column count comes from the first row, so an empty grid is left as it is.
		if (cellGrid.Length > 0)
		{
			RemoveEmptyColumns(columnList, cellGrid[0].Length - 1);
		}
	}

	[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
	[LineNumberTable(194)]
	internal virtual List GetRowList()
	{
		return rowList;
	}

	[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
	[LineNumberTable(202)]
	internal virtual List GetColumnList()
	{
		return columnList;
	}

	[LineNumberTable(210)]
	internal virtual CrossTabCell2[][] GetCellGrid()
	{
		return cellGrid;
	}
}
