/*
 * Turns the current row of a JDBC ResultSet into an object array, converting driver-specific
 * values into plain Java values. The constructor reads the column types once from the result set
 * metadata. When a field list is given, it also decides which 1-based columns are read. ReadRow
 * then calls ReadColumnValue for each column and leaves skipped columns null. ReadColumnValue is
 * static and can also be called on its own.
 */
using IKVM.Attributes;
using cytanor.report.list;

namespace cytanor.report.rowsource
{
	public class RowReader : java.lang.Object
	{
		private readonly int[] columnTypes;

		private readonly int columnCount;

		private readonly bool timestampAsDate;

		/// <summary>
		/// Holds 1-based column numbers to read; null means every column is read.
		/// </summary>
		private cytanor.lib.list.IntList requiredColumns;

		/// <summary>
		/// i1 is the JDBC type code, i2 the 1-based column index, and flag turns timestamps into
		/// dates; blobs and clobs are read out in full as byte arrays or strings.
		/// </summary>
		[Throws(new string[] { "java.sql.SQLException" })]
		public static object ReadColumnValue(int i1, java.sql.ResultSet rs, int i2, bool flag)
		{
			object @object;
			if (i1 == java.sql.Types.BLOB)
			{
				try
				{
					java.sql.Blob blob = rs.getBlob(i2);
					@object = (blob != null) ? blob.getBytes(1L, (int)blob.length()) : null;
				}
				catch (System.Exception)
				{
					// If reading the column as a Blob throws, the value is fetched through
					// getObject and converted only when it turns out to be a Blob.
					@object = rs.getObject(i2);
					if (@object is java.sql.Blob)
					{
						java.sql.Blob blob2 = (java.sql.Blob)@object;
						@object = blob2.getBytes(1L, (int)blob2.length());
					}
				}
			}
			else if (i1 == java.sql.Types.CLOB || i1 == java.sql.Types.NCLOB)
			{
				java.sql.Clob clob = rs.getClob(i2);
				@object = (clob != null) ? clob.getSubString(1L, (int)clob.length()) : null;
			}
			else
			{
				@object = rs.getObject(i2);
				if (@object != null)
				{
					switch (i1)
					{
						case -102:
						case -101:
						case java.sql.Types.TIMESTAMP:
							// A driver may return its own type for these columns, so any value
							// that is not a java.util.Date is read again through the typed getter.
							if (!(@object is java.util.Date))
							{
								@object = rs.getTimestamp(i2);
							}
							break;
						case java.sql.Types.DATE:
							if (!(@object is java.util.Date))
							{
								@object = rs.getDate(i2);
							}
							break;
						case java.sql.Types.TIME:
							if (!(@object is java.util.Date))
							{
								@object = rs.getTime(i2);
							}
							break;
						case java.sql.Types.NCHAR:
						case java.sql.Types.CHAR:
							if (@object is string)
							{
								string text = (string)@object;
								// Only trailing whitespace is removed: "ab  " gives a last index
								// of 1 and so "ab", while an all-whitespace string gives -1 and so
								// the empty string.
								if (text.Length > 0)
								{
									int lastNonWhitespace = -1;
									for (int num4 = 0; num4 < text.Length; num4++)
									{
										if (!java.lang.Character.isWhitespace(text[num4]))
										{
											lastNonWhitespace = num4;
										}
									}
									@object = text.Substring(0, lastNonWhitespace + 1);
								}
							}
							break;
					}
				}
				// When getObject gave null for an OTHER column, the value is retried as raw bytes.
				if (@object == null && i1 == java.sql.Types.OTHER)
				{
					@object = rs.getBytes(i2);
				}
				if (@object is java.sql.Blob)
				{
					java.sql.Blob blob = (java.sql.Blob)@object;
					@object = blob.getBytes(1L, (int)blob.length());
				}
				// Streams are read fully into bytes and closed; a read failure is logged only when
				// debugging is on.
				if (@object is java.io.InputStream)
				{
					try
					{
						java.io.InputStream stream = (java.io.InputStream)@object;
						@object = cytanor.lib.util.IOFunctions.readBytes(stream);
						stream.close();
					}
					catch (java.io.IOException e2)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Could not read InputStream. caused by:");
							BaseUtils.debug(e2);
						}
					}
				}
				// A null for these string-like types is retried through getString.
				if (@object == null && (i1 == -10 || i1 == java.sql.Types.NVARCHAR || i1 == java.sql.Types.ROWID))
				{
					@object = rs.getString(i2);
				}
			}
			// java.sql.Timestamp extends java.util.Date, so it passes the checks above. Here it is
			// replaced by a date built from its year, month and day, and the time is dropped.
			if (@object is java.sql.Timestamp && flag)
			{
				java.sql.Timestamp timestamp = (java.sql.Timestamp)@object;
				@object = new java.sql.Date(timestamp.getYear(), timestamp.getMonth(), timestamp.getDate());
			}
			return @object;
		}

		/// <summary>
		/// Expects the view's field list to hold at least as many entries as the result set has
		/// columns.
		/// </summary>
		[Throws(new string[] { "java.sql.SQLException" })]
		public RowReader(java.sql.ResultSet rs, IReportDataView dataView, DatabaseFieldList requiredFields)
		{
			this.timestampAsDate = dataView.GetColumnMetadata().CutsTimestampsToDates();
			java.sql.ResultSetMetaData metaData = rs.getMetaData();
			this.columnCount = metaData.getColumnCount();
			this.requiredColumns = null;
			java.util.List fields = dataView.GetColumnMetadata().GetFields();
			// The view's field list may hold extra leading entries; the last columnCount entries line up
			// with the result set columns.
			int offset = fields.size() - this.columnCount;
			if (requiredFields != null)
			{
				for (int col = 0; col < this.columnCount; col++)
				{
					string name = ((Field)fields.get(offset + col)).getName();
					// A column is kept when its field name is in requiredFields or when its field
					// is not a DatabaseField.
					if (requiredFields.ContainsName(name) || !(fields.get(offset + col) is DatabaseField))
					{
						if (this.requiredColumns == null)
						{
							this.requiredColumns = new cytanor.lib.list.IntList();
						}
						this.requiredColumns.addElement(col + 1);
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new java.lang.StringBuilder().append("[RowReader] read out column ").append(name).toString());
						}
					}
					else if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new java.lang.StringBuilder().append("[RowReader] ignore read out column ").append(name).toString());
					}
				}
				// If fewer columns matched than requiredFields lists, the filter is dropped and
				// every column is read. The same happens when nothing matched, since
				// requiredColumns then stays null.
				if (this.requiredColumns != null && requiredFields.Size() > this.requiredColumns.size())
				{
					BaseUtils.error("[RowReader] There are not all required columns in the ResultSet.");
					this.requiredColumns = null;
				}
			}
			this.columnTypes = new int[this.columnCount];
			for (int col = 1; col <= this.columnCount; col++)
			{
				this.columnTypes[col - 1] = metaData.getColumnType(col);
			}
		}

		/// <summary>
		/// Expects rs to be on a current row; array slot n-1 holds column n.
		/// </summary>
		[Throws(new string[] { "java.sql.SQLException" })]
		public virtual object[] ReadRow(java.sql.ResultSet rs)
		{
			object[] array = new object[this.columnCount];
			for (int num = 1; num <= this.columnCount; num++)
			{
				if (this.requiredColumns != null && !this.requiredColumns.contains(num))
				{
					array[num - 1] = null;
				}
				else
				{
					array[num - 1] = ReadColumnValue(this.columnTypes[num - 1], rs, num, this.timestampAsDate);
				}
			}
			return array;
		}

		internal virtual int getColumnCount()
		{
			return this.columnCount;
		}
	}
}
