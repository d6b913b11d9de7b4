/*
 * Writes a spreadsheet table: a table:table element holding one column element per given width,
 * followed by any stored cell ranges. CreateCellRange hands out SheetRenderers whose row offsets
 * continue from the previous call, and WriteOpen and WriteAttributes must be called as a pair.
 */
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class TableElement : StyledElement
	{
		private List columnElements;

		private readonly string tableName;

		private List cellRanges;

		private int[] columnWidths;

		private int rowOffset;

		internal virtual int[] GetColumns()
		{
			return columnWidths;
		}

		/// <summary>
		/// Each call starts the new range at the current rowOffset and then advances it by the row
		/// count. E.g. ranges of 3 and 2 rows start at rows 0 and 3. It throws if no column widths
		/// are set.
		/// </summary>
		internal virtual SheetRenderer CreateCellRange(int[] rowHeights)
		{
			if (columnWidths == null)
			{
				throw new IllegalArgumentException("No columns given!");
			}
			OdsWriter writer = GetWriter();
			SheetRenderer result = new SheetRenderer(writer, columnWidths, rowHeights, tableName, rowOffset);
			rowOffset += rowHeights.Length;
			return result;
		}

		internal TableElement(OdsWriter writer, string tableName, TableStyleElement style, int[] columnWidths)
			: base(writer, style)
		{
			columnElements = new ArrayList();
			cellRanges = new ArrayList();
			rowOffset = 0;
			this.tableName = tableName;
			SetColumns(columnWidths);
		}

		/// <summary>
		/// Keeps the width array itself and creates one TableColumnElement per entry.
		/// </summary>
		private void SetColumns(int[] widths)
		{
			columnWidths = widths;
			OdsWriter writer = GetWriter();
			int index = 0;
			while (index < widths.Length)
			{
				TableColumnElement column = new TableColumnElement(writer, widths[index]);
				columnElements.add(column);
				index++;
			}
		}

		/// <summary>
		/// Leaves table:table open after writing the columns and ranges, with printing turned off.
		/// WriteAttributes closes it.
		/// </summary>
		internal override void WriteOpen()
		{
			OdsWriter writer = GetWriter();
			IStyleOwner style = GetStyle();
			writer.StartElement("table:table");
			writer.WriteAttribute("table:name", tableName);
			writer.WriteAttribute("table:style-name", style.getName());
			writer.WriteAttribute("table:print", "false");
			Iterator iterator = columnElements.iterator();
			while (iterator.hasNext())
			{
				TableColumnElement column = (TableColumnElement)iterator.next();
				column.WriteElement();
			}
			Iterator rangeIterator = cellRanges.iterator();
			while (rangeIterator.hasNext())
			{
				SheetRenderer range = (SheetRenderer)rangeIterator.next();
				range.WriteElement();
			}
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.EndElement();
		}
	}
}
