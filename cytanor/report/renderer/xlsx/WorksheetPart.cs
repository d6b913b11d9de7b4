/*
 * Writes one worksheet part, xl/worksheets/sheetN.xml, from the XlsxWriter's column widths and the
 * XlsxTable for that sheet. The constructor decides which sheet carries the selected tab.
 * WriteContent streams elements in the order the SpreadsheetML schema requires: sheet properties,
 * dimension, views, format defaults, column widths, rows with their cells, then merges,
 * hyperlinks, page setup and drawing references. Attributes written right after StartElement or
 * EmptyElement attach to that element, so each must come before its children.
 */
using cytanor.report;
using java.lang;
using java.util;

#nullable disable
namespace cytanor.report.renderer.xlsx
{
  internal class WorksheetPart : PartWriterBase
  {
    private int sheetIndex;
    /// <summary>
    /// True unless auto filter is on and strings are present, in which case the layout's group
    /// content decides; WriteContent selects sheet 1 when this is true and sheet 2 otherwise.
    /// </summary>
    private bool firstSheetSelected = true;

    internal WorksheetPart(XlsxWriter writer, int sheetIndex)
      : base(writer, new StringBuilder().append("xl/worksheets/sheet").append(sheetIndex).append(".xml").toString(), "worksheet")
    {
      this.sheetIndex = sheetIndex;
      if (!writer.IsAutoFilter() || writer.GetStrings().isEmpty())
        return;
      this.firstSheetSelected = ((XlsxLayoutRenderer) writer.GetContext().getLayout()).HasGroupContent();
    }

    protected internal override void WriteContent()
    {
      XlsxWriter writer = this.GetPartWriter();
      writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
      writer.WriteAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
      writer.WriteAttribute("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
      writer.StartElement("sheetPr");
      writer.EmptyElement("pageSetUpPr");
      writer.WriteAttribute("fitToPage", "1");
      writer.EndElement();
      writer.EmptyElement("dimension");
      writer.WriteAttribute("ref", "A1");
      writer.StartElement("sheetViews");
      writer.EmptyElement("sheetView");
      writer.WriteAttribute("workbookViewId", "0");
      if (this.sheetIndex == 1 && this.firstSheetSelected)
        writer.WriteAttribute("tabSelected", "1");
      else if (this.sheetIndex == 2 && !this.firstSheetSelected)
        writer.WriteAttribute("tabSelected", "1");
      writer.EndElement();
      writer.EmptyElement("sheetFormatPr");
      writer.WriteAttribute("defaultRowHeight", "15");
      writer.WriteAttribute("baseColWidth", "10");
      int[] columnWidths = writer.GetColumnWidths();
      if (columnWidths == null)
        columnWidths = new int[0];
      if (columnWidths.Length > 0)
      {
        writer.StartElement("cols");
        int min = 1;
        int max = 0;
        int width = columnWidths[0];
        int index = 0;
        // Runs of equal adjacent widths become one col element; when a width differs, the run is
        // written and the index steps back so the differing column starts the next run. Widths
        // {300, 300, 600} give min 1 max 2, then min 3 max 3, and the last run is written when the
        // loop reaches the final column.
        while (index < columnWidths.Length)
        {
          if (columnWidths[index] == width)
          {
            ++max;
            // On the last column the loop falls through to write the run instead of advancing.
            if (index + 1 < columnWidths.Length)
            {
              ++index;
              continue;
            }
          }
          writer.EmptyElement("col");
          // A width of 300 gives 300 / 15 / 7 ≈ 2.857; any result below 0.01 is raised to 0.01.
          double excelWidth = width / 15.0 / 7.0;
          if (excelWidth < 0.01)
            excelWidth = 0.01;
          writer.WriteAttribute("min", String.valueOf(min));
          writer.WriteAttribute("max", String.valueOf(max));
          writer.WriteDoubleAttribute("width", excelWidth);
          writer.WriteAttribute("customWidth", "1");
          width = columnWidths[index];
          min = max + 1;
          if (index + 1 < columnWidths.Length || max < columnWidths.Length)
            --index;
          ++index;
        }
        writer.EndElement();
      }
      {
        bool noRows = true;
        ArrayList rows = null;
        // Tables are looked up by zero-based position while sheetIndex starts at 1; a missing
        // table, or one without bands, gives an empty sheetData.
        XlsxTable table = writer.GetRow(this.sheetIndex - 1);
        if (table != null)
        {
          rows = table.GetBands();
          noRows = rows.isEmpty();
        }
        if (noRows)
        {
          writer.EmptyElement("sheetData");
        }
        else
        {
          writer.StartElement("sheetData");
          int rowNumber = 0;
          Iterator iterator = rows.iterator();
          while (iterator.hasNext())
          {
            SheetRow row = (SheetRow) iterator.next();
            // Row numbers start at 1 and follow band order, not the band's start or end index.
            ++rowNumber;
            writer.StartElement("row");
            if (row.GetOutlineLevel() > 0)
              writer.WriteAttribute("outlineLevel", String.valueOf(row.GetOutlineLevel()));
            writer.WriteAttribute("spans", new StringBuilder().append("1:").append(columnWidths.Length).toString());
            writer.WriteTwipsAttribute("ht", row.getHeight());
            writer.WriteAttribute("customHeight", "1");
            writer.WriteAttribute("r", String.valueOf(rowNumber));
            // Every row covers all columns; GetCell returns null past the row's cell list, and
            // such columns get no c element.
            for (int column = 0; column < columnWidths.Length; ++column)
            {
              LayoutBox cell = row.GetCell(column);
              if (cell != null)
              {
                writer.StartElement("c");
                writer.WriteAttribute("r", new StringBuilder().append(XlsxTable.ColumnName(column)).append(rowNumber).toString());
                writer.WriteAttribute("s", String.valueOf(cell.GetStyleIndex()));
                // The t attribute must be written before the v or is child. Types not listed below
                // leave a c element that holds only its reference and style.
                switch (cell.getValueType())
                {
                  case 6:
                    writer.StartElement("v");
                    // If the string form of the value is blank, the v element is left empty.
                    if (cell.GetStringValue().Trim().Length != 0)
                      writer.WriteEscapedCharacters(String.valueOf(cell.getValue()));
                    writer.EndElement();
                    break;
                  case 8:
                    writer.WriteAttribute("t", "b");
                    writer.StartElement("v");
                    writer.WriteEscapedCharacters(String.valueOf((int) cell.getValue()));
                    writer.EndElement();
                    break;
                  case 9:
                  case 10:
                  case 15:
                    writer.WriteAttribute("t", "n");
                    writer.StartElement("v");
                    writer.WriteEscapedCharacters(String.valueOf(cell.getValue()));
                    writer.EndElement();
                    break;
                  case 11:
                    // Empty text breaks out before t is written, so the cell keeps its style but
                    // has no value.
                    if (!XlsxTextBodyWriter.HasNonEmptyText(cell.GetElements()))
                      break;
                    writer.WriteAttribute("t", "inlineStr");
                    writer.StartElement("is");
                    writer.StartElement("t");
                    XlsxTextBodyWriter.WritePlainText(cell.GetElements(), writer);
                    writer.EndElement();
                    writer.EndElement();
                    break;
                  case 35:
                    if (cell.GetElements() == null || cell.GetElements().isEmpty())
                      break;
                    writer.WriteAttribute("t", "inlineStr");
                    writer.StartElement("is");
                    TextCellDistribution.WriteTextRuns(cell.GetElements(), writer);
                    writer.EndElement();
                    break;
                  default:
                    break;
                }
                writer.EndElement();
              }
            }
            writer.EndElement();
          }
          writer.EndElement();
        }
        // The schema orders mergeCells and hyperlinks after sheetData, and drawing before
        // legacyDrawing at the end.
        if (table != null)
        {
          table.WriteMergeCells(writer);
          table.WriteHyperlinks(writer);
        }
        new PageSetupWriter(writer);
        // The fixed r:id values rId2 and rId4 must resolve in this sheet's relationship part.
        if (writer.HasOutlineFlag(this.sheetIndex))
        {
          writer.EmptyElement("drawing");
          writer.WriteAttribute("r:id", "rId2");
        }
        if (table != null && table.GetComments() != null)
        {
          writer.EmptyElement("legacyDrawing");
          writer.WriteAttribute("r:id", "rId4");
        }
      }
    }
  }
}
