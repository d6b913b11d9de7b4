/*
 * Reads query rows from a ResultSetReader that runs as a background task and holds them in a
 * sliding ObjectArrayBuffer, fetching more as the cursor nears the buffer's end. The constructor
 * sizes the buffer from the report's row buffer size, with a minimum of 3, and has the reader
 * deliver blocks of a third of that size. FetchNextBlock takes blocks until at least one row is
 * added. When the view has detail rows, each row is first checked against the data view's filter.
 * close shuts the reader down, and after that no further fetch takes place.
 */
using java.lang;
using java.sql;
using cytanor.report.list;
using Object = java.lang.Object;

namespace cytanor.report.rowsource
{
	public class BufferRowSource : Object, IRowSource
	{
		private int rowIndex;

		private IReportDataView dataView;

		private readonly int columnCount;

		private readonly bool hasDetailRows;

		private ResultSetReader reader;

		private cytanor.lib.list.ObjectArrayBuffer buffer;

		private int discardedCount;

		private int recordCount;

		public BufferRowSource(ResultSet rs, Statement s, IReportDataView a)
		{
			rowIndex = -1;
			discardedCount = 0;
			recordCount = 0;
			dataView = a;
			hasDetailRows = a.HasDetailRows();
			int num = 0;
			try
			{
				num = a.getEngine().getReportProperties().getRowBufferSize();
			}
			catch (ReportException)
			{
			}
			// A size below 3 would give the reader a block size of zero: a configured 0, or a
			// failed lookup that leaves num at 0, becomes 3, so blocks hold 1 row.
			if (num < 3)
			{
				num = 3;
			}
			reader = new ResultSetReader(num / 3, a, s, rs);
			columnCount = reader.getColumnCount();
			a.GetColumnMetadata().StartBackgroundTask(reader);
			buffer = new cytanor.lib.list.ObjectArrayBuffer(num);
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("BufferRowSource size: " + ((object)num).ToString());
			}
		}

		public virtual void close()
		{
			if (reader != null)
			{
				reader.shutdown();
			}
			reader = null;
		}

		private void FetchNextBlock()
		{
			if (reader == null)
			{
				return;
			}
			int lastRow = buffer.getLastRow();
			// Loops until the buffer's last row changes, so a block whose rows are all filtered
			// out does not end the fetch. Only a null or empty block ends it, and that also closes
			// the reader.
			while (lastRow == buffer.getLastRow())
			{
				object[][] rows = null;
				try
				{
					rows = reader.TakeRows();
				}
				catch (InterruptedException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				if (rows == null || rows.Length == 0)
				{
					BaseUtils.info("Data fetched with BufferRowSource. Records:" + ((object)recordCount).ToString() + " Discarded:" + ((object)discardedCount).ToString());
					close();
					return;
				}
				recordCount += rows.Length;
				// The filter is checked through the view, so the new block is set as its row
				// source and SetCurrentRow is given i + 1 for row i before IsFiltered is asked.
				dataView.SetRowSource(new ArrayRowSource(rows, dataView));
				for (int i = 0; i < rows.Length; i++)
				{
					if (hasDetailRows)
					{
						dataView.SetCurrentRow(i + 1);
						if (!dataView.IsFiltered())
						{
							buffer.addElement(rows[i]);
						}
						else
						{
							discardedCount++;
						}
					}
					else
					{
						buffer.addElement(rows[i]);
					}
				}
				// Puts this source back as the view's row source once filtering of the block is
				// done.
				dataView.SetRowSource(this);
			}
		}

		public virtual bool isFirst()
		{
			return rowIndex == 0;
		}

		public virtual bool isLast()
		{
			return rowIndex == buffer.getLastRow();
		}

		public virtual bool next()
		{
			// Prefetches once the cursor passes two thirds of the buffer size beyond its first
			// row, or reaches the last row. With first row 0 and size 9, a fetch starts when
			// rowIndex exceeds 6.
			if (rowIndex > buffer.getFirstRow() + 2 * buffer.size() / 3 || rowIndex == buffer.getLastRow())
			{
				FetchNextBlock();
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Fetch data. Current row: " + ((object)rowIndex).ToString());
				}
			}
			int current = rowIndex;
			rowIndex = current + 1;
			// True while the row moved to is at most the last buffered row, checked after any
			// fetch. Once nothing more is fetched, the cursor still steps one past the end.
			return current < buffer.getLastRow();
		}

		public virtual bool previous()
		{
			// Only warns; the cursor moves even when the target row is no longer held.
			if (rowIndex - 1 < buffer.getFirstRow())
			{
				BaseUtils.warning("This row is not in buffer");
			}
			int firstRow = buffer.getFirstRow();
			int current = rowIndex;
			rowIndex = current - 1;
			return firstRow < current;
		}

		public virtual void Reset()
		{
			this.rowIndex = buffer.getLastRow();
		}

		public virtual void MoveTo(int rowIndex)
		{
			if (rowIndex < buffer.getFirstRow() || rowIndex > buffer.getLastRow())
			{
				// An index of -1 stands for the position before the first row, so it is set
				// without a warning.
				if (rowIndex != -1)
				{
					BaseUtils.warning("Row: " + ((object)rowIndex).ToString() + " is not in buffer. Buffer first row: " +
					                  ((object)buffer.getFirstRow()).ToString() + ", last row: " +
					                  ((object)buffer.getLastRow()).ToString());
				}
			}
			this.rowIndex = rowIndex;
		}

		public virtual int GetColumnCount()
		{
			return this.rowIndex;
		}

		public virtual int getRowCount()
		{
			return buffer.getLastRow() + 1;
		}

		public virtual int GetVisibleRowCount()
		{
			return this.columnCount;
		}

		public virtual object getObject(int i)
		{
			// Returns null for a cursor outside the buffered range or a column index out of range,
			// rather than throwing.
			if (buffer.size() == 0 || rowIndex < buffer.getFirstRow() || rowIndex > buffer.getLastRow())
			{
				return null;
			}
			if (i < 0 || i >= this.columnCount)
			{
				return null;
			}
			return buffer.elementAt(rowIndex)[i];
		}

		public virtual bool TryAdvance()
		{
			return false;
		}

		public virtual void SetSortOrder(int[] iarr)
		{
		}

		public virtual byte GetCellFlag(int i)
		{
			if (i == 0)
			{
				return 1;
			}
			return 0;
		}

		public virtual int GetCurrentIndex()
		{
			return buffer.getLastRow() + 1;
		}

		public virtual void Rewind()
		{
		}

		public virtual DatabaseFieldList GetColumnInfo()
		{
			return null;
		}

	}
}
