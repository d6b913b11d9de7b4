/*
 * Reads a JDBC result set on a background thread in fixed-size batches and hands them to a
 * consumer through a one-slot buffer. run calls ReadBatch until stopped. Each batch goes through
 * PutRows, which waits while the previous batch is still untaken, and the consumer collects it
 * with TakeRows. Both sides poll with 100 ms waits, notify each other and stop waiting once
 * stopped is set. shutdown ends the loop, cancels a running read and closes the statement and
 * result set.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.rowsource
{
	public class ResultSetReader : java.lang.Object, java.lang.Runnable
	{
		private readonly int batchSize;
		/// <summary>
		/// The hand-off slot, where null means empty; it is touched only inside the synchronized
		/// PutRows and TakeRows.
		/// </summary>
		private object[][] rows;
		private bool stopped;
		private readonly java.sql.Statement statement;
		private readonly java.sql.ResultSet resultSet;
		private RowReader rowReader;
		private bool reading;

		private void ReadBatch()
		{
			object[][] batch = new object[batchSize][];
			int count = 0;
			bool end = false;
			reading = true;
			try
			{
				int index = 0;
				while (true)
				{
					if (index >= batchSize)
						break;
					if (resultSet.next())
					{
						batch[index] = rowReader.ReadRow(resultSet);
					}
					else
					{
						count = index;
						end = true;
						break;
					}
					index++;
				}
			}
			catch (java.sql.SQLException ex)
			{
				// Once stopped, errors such as those caused by shutdown's cancel or close are
				// dropped without logging.
				if (stopped)
					return;
				BaseUtils.printStackTrace(ex);
				// On an error the connection is closed and the reader stops without handing
				// over the partly filled batch.
				closeConnection();
				stopped = true;
				return;
			}
			finally
			{
				reading = false;
			}
			// A batch shorter than batchSize, possibly empty, signals that the result set ran out.
			if (end)
			{
				object[][] trimmed = new object[count][];
				int index = 0;
				while (true)
				{
					if (index >= trimmed.Length)
						break;
					trimmed[index] = batch[index];
					index++;
				}
				batch = trimmed;
			}
			PutRows(batch);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void PutRows(object[][] batch)
		{
			while (true)
			{
				// After a stop the wait ends and the slot is overwritten even if it was not taken.
				if (rows == null || stopped)
				{
					break;
				}
				java.lang.Object.instancehelper_wait(this, 100L);
			}
			rows = batch;
			java.lang.Object.instancehelper_notify(this);
		}

		private void closeConnection()
		{
			if (statement != null)
			{
				try
				{
					statement.close();
				}
				catch (Exception ex)
				{
					if (BaseUtils.isParanoid())
						BaseUtils.paranoid(ex);
				}
			}
			try
			{
				resultSet.close();
			}
			catch (Exception ex)
			{
				if (BaseUtils.isParanoid())
					BaseUtils.paranoid(ex);
			}
		}

		internal ResultSetReader(int batchSize, IReportDataView context, java.sql.Statement statement, java.sql.ResultSet resultSet)
		{
			stopped = false;
			this.batchSize = batchSize;
			this.statement = statement;
			this.resultSet = resultSet;
			rowReader = new RowReader(resultSet, context, null);
		}

		internal int getColumnCount()
		{
			return rowReader.getColumnCount();
		}

		public virtual void run()
		{
			try
			{
				while (true)
				{
					if (stopped)
						break;
					ReadBatch();
				}
			}
			catch (java.lang.InterruptedException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
		}

		internal virtual void shutdown()
		{
			stopped = true;
			// Cancel is tried only while ReadBatch is reading; its errors are ignored because the
			// connection is closed next.
			if (reading && statement != null)
			{
				try
				{
					statement.cancel();
				}
				catch (java.sql.SQLException)
				{
				}
			}
			closeConnection();
			if (BaseUtils.isDebug())
				BaseUtils.debug("ResultSetReader deactivated");
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual object[][] TakeRows()
		{
			while (true)
			{
				// Returns null when stopped with the slot empty; notify wakes a PutRows that is
				// waiting to fill the slot.
				if (rows != null || stopped)
					break;
				java.lang.Object.instancehelper_wait(this, 100L);
			}
			object[][] batch = rows;
			rows = null;
			java.lang.Object.instancehelper_notify(this);
			return batch;
		}
	}
}
