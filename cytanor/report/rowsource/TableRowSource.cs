/*
 * Loads the rows of a JDBC result set into memory at construction and keeps only the rows the data
 * view does not filter out. Cursor, value and sort calls are then forwarded to an ArrayRowSource
 * over those rows. When construction completes, the result set and the statement have both been
 * closed.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.rowsource
{
	[Implements(new string[] { "cytanor.report.rowsource.l", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	[global::System.Serializable]
	public class TableRowSource : global::java.lang.Object, IRowSource, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// fields, dataView and hasDetailRows are set before ReadData runs, because ReadData uses
		// them for every row. The final ArrayRowSource replaces any one-row source that ReadData
		// left in rowSource.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 105, 105, 104, 109, 117,
			109
		})]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		public TableRowSource(global::java.sql.ResultSet rs, global::java.sql.Statement s, global::cytanor.report.IReportDataView dataView, global::cytanor.report.list.DatabaseFieldList fields)
		{
			this.fields = fields;
			this.dataView = dataView;
			this.hasDetailRows = dataView.HasDetailRows();
			this.rowSource = new ArrayRowSource(this.ReadData(rs, s), dataView);
			global::cytanor.report.BaseUtils.debugMemory("TableRowSource afterFetchingData");
		}
		// Reads rows until the result set is exhausted and returns the kept rows as an array. When
		// the data view has detail rows, each row is first wrapped in a one-row ArrayRowSource and
		// set on the data view so IsFiltered can judge it; filtered rows are counted as discarded
		// and are not kept.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 102, 98, 103, 99, 131, 116, 105,
			110, 113, 108, 108, 133, 137, 116, 114,
			141, 110, 101, 166, 108, 110, 223, 2,
			183, 245, 77, 100, 219, 3, 99, 136,
			250, 43, 99, 252, 78, 100, 219, 3,
			99, 136, 235, 46, 127, 17, 104, 255,
			46, 74, 100, 219, 3, 99, 136, 232,
			58, 100, 219, 3, 99, 232, 50, 104,
			99, 191, 24, 234, 69, 100, 219, 3,
			99, 136
		})]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		private object[][] ReadData(global::java.sql.ResultSet rs, global::java.sql.Statement s)
		{
			global::java.util.ArrayList rows = new global::java.util.ArrayList();
			int discarded = 0;
			int fetched = 0;
			try
			{
				RowReader reader = new RowReader(rs, this.dataView, this.fields);
				// One-element array reused for each row, so that the row can be handed to
				// ArrayRowSource as a single-row table.
				object[][] current = new object[1][];
				int pageLimit = this.dataView.GetPageIndex();
				// A page index above zero caps the number of kept rows, and zero or below means no
				// cap. The check runs after the add, so with a cap of 100 the 101st kept row
				// raises the report error carrying the cap.
				int maxRows = (pageLimit > 0) ? pageLimit : int.MaxValue;
				while (rs.next())
				{
					current[0] = reader.ReadRow(rs);
					fetched++;
					if (this.hasDetailRows)
					{
						this.rowSource = new ArrayRowSource(current, this.dataView);
						this.dataView.SetRowSource(this.rowSource);
						this.dataView.SetCurrentRow(1);
						if (this.dataView.IsFiltered())
						{
							discarded++;
							continue;
						}
					}
					rows.add(current[0]);
					if (rows.size() > maxRows)
					{
						throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.frf, new object[]
						{
							global::java.lang.Integer.valueOf(maxRows)
						});
					}
				}
				// A failure to close the result set is only logged, so the rows already read are
				// still returned.
				try
				{
					rs.close();
				}
				catch (global::java.sql.SQLException closeError)
				{
					global::cytanor.report.BaseUtils.printStackTrace(closeError);
				}
				global::cytanor.report.BaseUtils.info(new global::java.lang.StringBuilder().append("Data fetched. Records:").append(fetched).append(" Discarded:").append(discarded).toString());
				global::cytanor.report.statistic.Accumulator.countRecords(fetched, discarded);
				return (object[][])rows.toArray(new object[0][]);
			}
			catch (global::System.Exception error)
			{
				// Out-of-memory errors are logged with the fetched and discarded counts and then
				// rethrown; any other exception passes through unchanged.
				global::java.lang.OutOfMemoryError outOfMemory = ByteCodeHelper.MapException<global::java.lang.OutOfMemoryError>(error, ByteCodeHelper.MapFlags.None);
				if (outOfMemory == null)
				{
					throw;
				}
				global::cytanor.report.BaseUtils.error(ReportExceptionFactory.createReportExceptionWithCauseOutOfMemoryError(new global::java.lang.StringBuilder().append("ReadResultSetData. Fetched records: ").append(fetched).append(" discarded:").append(discarded).toString(), outOfMemory));
				throw outOfMemory;
			}
			finally
			{
				// The statement, when present, is closed on every path, including failures, and a
				// close error is logged rather than thrown.
				try
				{
					if (s != null)
					{
						s.close();
					}
				}
				catch (global::java.sql.SQLException closeError)
				{
					global::cytanor.report.BaseUtils.printStackTrace(closeError);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(53)]
		public virtual bool isFirst()
		{
			return this.rowSource.isFirst();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(61)]
		public virtual bool isLast()
		{
			return this.rowSource.isLast();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(69)]
		public virtual bool next()
		{
			return this.rowSource.next();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		public virtual bool previous()
		{
			return this.rowSource.previous();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 110
		})]
		public virtual void Reset()
		{
			this.rowSource.Reset();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 98, 111
		})]
		public virtual void MoveTo(int i)
		{
			this.rowSource.MoveTo(i);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(101)]
		public virtual int GetColumnCount()
		{
			return this.rowSource.GetColumnCount();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(109)]
		public virtual int GetVisibleRowCount()
		{
			return this.rowSource.GetVisibleRowCount();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public virtual int getRowCount()
		{
			return this.rowSource.getRowCount();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(125)]
		public virtual object getObject(int i)
		{
			return this.rowSource.getObject(i);
		}
		// Without a data view there is nothing to prepare, so it warns and returns false instead
		// of delegating.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 66, 105, 107, 131
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual bool TryAdvance()
		{
			bool result;
			bool flag = this.dataView == null;
			if (flag)
			{
				global::cytanor.report.BaseUtils.warning("Renderer may not have been initialized");
				result = false;
			}
			else
			{
				result = this.rowSource.TryAdvance();
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 105, 66, 111
		})]
		public virtual void SetSortOrder(int[] iarr)
		{
			this.rowSource.SetSortOrder(iarr);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(221)]
		public virtual byte GetCellFlag(int i)
		{
			return this.rowSource.GetCellFlag(i);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(229)]
		public virtual int GetCurrentIndex()
		{
			return this.rowSource.GetCurrentIndex();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 83, 98, 110
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void Rewind()
		{
			this.rowSource.Rewind();
		}
		// Returns the field list given to the constructor, not one taken from the wrapped source.
		[LineNumberTable(245)]
		public virtual global::cytanor.report.list.DatabaseFieldList GetColumnInfo()
		{
			return this.fields;
		}
		// Releases nothing; the result set and statement were already closed while the constructor
		// read the data.
		[LineNumberTable(251)]
		public virtual void close()
		{
		}
		// Restores fields through Java-style serialization.
		[HideFromJava]
		protected TableRowSource(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		private global::cytanor.report.IReportDataView dataView;
		// Holds all row data after construction; every navigation and value call forwards to it.
		private ArrayRowSource rowSource;
		private bool hasDetailRows;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.report.list.DatabaseFieldList fields;
	}
}
