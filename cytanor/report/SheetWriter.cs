using cytanor.shared.utils;

namespace cytanor.report
{
	/// <summary>
	/// One worksheet of the XLS workbook being written. While the sheet is open the renderer
	/// writes the cell records of its rows into its aux stream; closing the sheet (hd) wraps them
	/// as a worksheet substream (BOF, the cells, WINDOW2, EOF) and stores it as the next page of
	/// the document output, which BuildWorkbook places behind the workbook globals (with no
	/// index entries to patch). A sheet takes at most 65536 rows, counted from its first row.
	/// </summary>
	internal sealed class SheetWriter : java.lang.Object
	{
		/// <summary>The rows a BIFF8 worksheet holds.</summary>
		private const int MaxRows = 65536;

		private readonly XlsWorkbookWriter workbook;

		private readonly string name;

		private readonly int index;

		/// <summary>The first report row on this sheet, -1 while it has none.</summary>
		private int firstRow;

		private bool closed;

		internal SheetWriter(XlsWorkbookWriter workbook, string name, int index)
		{
			this.workbook = workbook;
			this.name = name;
			this.index = index;
			firstRow = -1;
		}

		/// <summary>Opens the sheet: it starts without rows.</summary>
		internal void Open()
		{
			firstRow = -1;
			closed = false;
		}

		/// <summary>
		/// Whether the rows startRow to endRow (exclusive) go on this sheet: always the first rows
		/// of a sheet, later ones while the sheet stays within its row limit. The group-per-sheet
		/// setting is the caller's to apply (it asks for a new sheet).
		/// </summary>
		internal bool TakesRows(bool groupPerSheet, int startRow, int endRow)
		{
			if (closed)
			{
				return false;
			}
			if (firstRow < 0)
			{
				firstRow = startRow;
				return true;
			}
			return endRow - firstRow <= MaxRows;
		}

		/// <summary>Whether the row still fits on this sheet.</summary>
		internal bool RowFits(int row)
		{
			return !closed && (firstRow < 0 || row - firstRow < MaxRows);
		}

		/// <summary>Closes the sheet and stores it as the next page of the document; a second call does nothing.</summary>
		internal void Close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			CrossTabRenderer renderer = workbook.context;
			MemoryStream sheet = new MemoryStream();
			workbook.WriteBofRecord(sheet, 2);
			renderer.auxStream.writeTo(sheet);
			renderer.auxStream.reset();
			// WINDOW2: gridlines, headers, zeros, default gridline colour, outline symbols and the
			// sheet selected; top row and left column 0.
			sheet.writeInversShort(0x023E);
			sheet.writeInversShort(18);
			sheet.writeInversShort(0x06B6);
			sheet.writeInversShort(0);
			sheet.writeInversShort(0);
			sheet.writeInverseInt(64);
			sheet.writeInversShort(0);
			sheet.writeInversShort(0);
			sheet.writeInverseInt(0);
			workbook.WriteEof(sheet);
			workbook.sheetPageTables.add(new int[] { 0, 0 });
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("xls export: sheet " + index + " '" + name + "' closed with " + sheet.size() + " bytes");
			}
			renderer.WritePageStream(sheet, index);
		}
	}
}
