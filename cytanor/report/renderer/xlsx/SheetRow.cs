/*
 * Lays out one spreadsheet row as a list of LayoutBox cells whose start and end positions are
 * running sums of the column widths. It also records the row's vertical span, group id and outline
 * level for WorksheetPart, which reads the cells back by position through GetCell.
 */
using cytanor.report.renderer.doc;
using java.awt;
using java.lang;
using java.util;

#nullable disable
namespace cytanor.report.renderer.xlsx
{
  internal class SheetRow : Object
  {
    private int outlineLevel;
    private ArrayList cells = new ArrayList();
    private int startIndex = 0;
    private int endIndex = 0;
    private int height = 0;
    private int groupId = 1;

    /// <summary>
    /// Columns firstColumn..lastColumn get the given format, and every later column gets a copy
    /// with fill id 0 and its own style index. No cell is made for columns before firstColumn, so
    /// list positions match column numbers only when firstColumn is 0.
    /// </summary>
    internal SheetRow(int firstColumn, int lastColumn, int startIndex, int endIndex, int[] columnWidths, int groupId, CellFormat format, DrawingPart2 drawing)
    {
      this.startIndex = startIndex;
      this.endIndex = endIndex;
      this.height = endIndex - startIndex;
      int position = 0;
      int end = 0;
      CellFormat emptyFormat = format.CreateCopy();
      emptyFormat.SetColumnWidth(0);
      int styleIndex = drawing.GetStyleIndex(emptyFormat);
      emptyFormat.SetStyleIndex(styleIndex);
      int column;
      LayoutBox cell;
      // With widths {100, 200, 300}, firstColumn 0 and lastColumn 1, the cells span 0-100 and
      // 100-300 and the trailing empty cell spans 300-600; lastColumn must be below
      // columnWidths.Length.
      for (column = firstColumn;; ++column)
      {
        if (column <= lastColumn)
        {
          end += columnWidths[column];
          cell = new LayoutBox(this, position, end, column);
          position += columnWidths[column];
          cell.SetFormat(format);
          this.cells.add(cell);
        }
        else
          break;
      }
      int index2 = lastColumn + 1;
      while (index2 < columnWidths.Length)
      {
        end += columnWidths[index2];
        LayoutBox emptyCell = new LayoutBox(this, position, end, index2);
        position += columnWidths[index2];
        emptyCell.SetFormat(emptyFormat);
        this.cells.add(emptyCell);
        ++index2;
      }
      this.groupId = groupId;
    }

    internal SheetRow(int startIndex, int endIndex, int[] columnWidths, int groupId, CellFormat format)
    {
      this.startIndex = startIndex;
      this.endIndex = endIndex;
      this.height = endIndex - startIndex;
      int position = 0;
      int end = 0;
      for (int index = 0; index < columnWidths.Length; ++index)
      {
        end += columnWidths[index];
        LayoutBox cell = new LayoutBox(this, position, end, index);
        position += columnWidths[index];
        cell.SetFormat(format);
        this.cells.add(cell);
      }
      this.groupId = groupId;
    }

    internal virtual int GetStartIndex() => this.startIndex;

    internal virtual int GetEndIndex() => this.endIndex;

    public virtual void SetOutlineLevel(int level)
    {
      // Levels outside 0..9 become 0, and WorksheetPart leaves a level of 0 out of the row.
      if (level < 0 || level > 9)
        level = 0;
      this.outlineLevel = level;
    }

    internal virtual int GetGroupId() => this.groupId;

    internal virtual LayoutBox GetCell(int index)
    {
      // An index outside the list gives null, and WorksheetPart then writes no cell for that
      // column.
      return index < 0 || index >= this.cells.size() ? null : (LayoutBox) this.cells.get(index);
    }

    internal virtual int getHeight() => this.height;

    internal virtual int GetOutlineLevel() => this.outlineLevel;
  }
}
