/*
 * Reads space-separated log files from a directory and serves them as a report data source that
 * does not use JDBC. getTables lists the directory's .log files. getReportData opens the
 * configured file and gives the engine a WeblogResultSet that reads it line by line. The result
 * set takes column names from '#Fields:' lines and splits every other non-empty line that does not
 * start with '#' into string values. All splitting goes through the owner's SplitFields, so every
 * parsed line writes into the one shared fields array of the DatabaseWeblog instance. Header names
 * are copied out of it, but each row's array is kept only until the next split.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using java.sql;
using java.util;
using Exception = java.lang.Exception;
using Math = System.Math;
using Object = java.lang.Object;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseWeblog : Database
	{
		/// <summary>
		/// Output array of SplitFields, replaced or reused on each call. It starts with 20 slots
		/// and after each split is trimmed to exactly that split's count, so a following split with
		/// the same count overwrites this same array in place.
		/// </summary>
		private string[] fields;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Splits text at each space into fields and keeps an empty string between adjacent spaces.
		/// Example: "GET /a 200" finds spaces at 3 and 6 and stores "GET" and "/a". The tail "200"
		/// is added after the loop, and fields is trimmed from 20 slots to 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 92, 98, 103, 114, 139,
			106, 112, 168, 117, 172, 106,
			139, 107, 113, 137, 180, 139,
			105, 113, 169
		})]
		private void SplitFields(string text)
		{
			var start = 0;
			var index = 0;
			var count = 0;
			while (true)
			{
				if ((index = String.instancehelper_indexOf(text, 32, index)) <= 0)
				{
					break;
				}
				// Capacity is doubled when the next field would not fit.
				if (count >= fields.Length)
				{
					var array = new string[count * 2];
					ByteCodeHelper.arraycopy_fast(fields, 0, array, 0, count);
					fields = array;
				}
				fields[count] = String.instancehelper_substring(text, start, index);
				count++;
				index += 1;
				start = index;
			}
			// Text after the last space becomes the final field; a trailing space leaves start
			// equal to the length, so no empty last field is added.
			if (start < String.instancehelper_length(text))
			{
				if (count >= fields.Length)
				{
					// Grows by a single slot, since at most one more field is stored.
					var array2 = new string[count + 1];
					ByteCodeHelper.arraycopy_fast(fields, 0, array2, 0, count);
					fields = array2;
				}
				fields[count] = String.instancehelper_substring(text, start);
				count++;
			}
			// Trimming to the exact count lets callers use fields.Length as the number of values
			// on the line.
			if (count != fields.Length)
			{
				var array3 = new string[count];
				ByteCodeHelper.arraycopy_fast(fields, 0, array3, 0, count);
				fields = array3;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 233, 160, 216
		})]
		public DatabaseWeblog()
		{
			// Initial capacity for SplitFields; after the first split the array's length follows
			// the most recent line.
			fields = new string[20];
		}

		[LineNumberTable(26)]
		public override bool useJdbcDriver()
		{
			return false;
		}

		/// <summary>
		/// The catalog is used as a directory path. Every file whose name ends in .log, ignoring
		/// case, is listed as a table under its name exactly as it appears.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 136, 104, 103,
			104, 107, 106, 111, 234, 60,
			231, 71, 110, 106
		})]
		protected internal override ResultSet getTables(Datasource ds, string catalog)
		{
			var directory = new File(catalog);
			var array = directory.listFiles();
			var arrayList = new ArrayList();
			var j = 0;
			while (j < array.Length)
			{
				var name = array[j].getName();
				var text = String.instancehelper_toLowerCase(name);
				var flag = String.instancehelper_endsWith(text, ".log");
				
				if (flag)
				{
					arrayList.add(name);
				}
				j++;
			}
			var array2 = new string[arrayList.size()];
			arrayList.toArray(array2);
			return DatabaseMetaDataFactory.getTables(array2, catalog);
		}

		/// <summary>
		/// Resolves the log file from the first datasource: its catalog is the directory, and the
		/// identifier of its first table source is the file name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 115, 185, 104,
			105, 105, 116, 127, 20, 138,
			105, 111, 138, 139, 191, 3,
			3, 99, 142
		})]
		
		public override void getReportData(Engine engine, string configs)
		{
			var globalDir = engine.getDatabaseTables().getDatasource(0).getCatalog();
			var fileName = engine.getDatabaseTables().getDatasource(0).getTableSource(0).getDatabaseIdentifier();
			try
			{
				var weblogDirectory = new File(globalDir);
				var weblogFile = new File(weblogDirectory, fileName);
				// If the file is not found directly, the report file path and directory path are
				// joined as plain strings and the parent of the result is searched. Example:
				// report "/r/a.rpt" and directory "logs" give "/r/a.rptlogs", whose parent "/r" is
				// used.
				if (!weblogFile.exists())
				{
					// A sub-engine takes the report file from its parent engine.
					Engine reportEngine = !engine.isSubEngine() ? engine : engine.getParent();
					var parent = new File(new StringBuilder().append(reportEngine.getReportFile().getPath()).append(weblogDirectory).toString()).getParentFile();
					weblogFile = new File(parent, fileName);
				}
				// The stream stays open here; the result set owns it and closes it in close().
				var fileInputStream = new FileInputStream(weblogFile);
				var bufferedInputStream = new BufferedInputStream(fileInputStream, 65536);
				var dataInputStream = new DataInputStream(bufferedInputStream);
				var resultSet = (ResultSet)new DatabaseWeblog.WeblogResultSet(this, dataInputStream);
				engine.setData(resultSet);
			}
			catch (global::System.Exception ex)
			{
				// Errors that map to a Java exception are wrapped as a report exception; when the
				// mapping gives null, the original is rethrown unchanged.
				Exception ex2 = ByteCodeHelper.MapException<Exception>(ex, 0);
				if (ex2 == null)
				{
					throw;
				}
				var ex3 = ex2;
				throw ReportExceptionFactory.createReportExceptionWithCause(ex3);
			}
		}

		[LineNumberTable(242)]
		public override bool getReportDataPerInstance()
		{
			return true;
		}

		/// <summary>
		/// Lets the nested result set run SplitFields on its owner. Pair it with GetFields, which
		/// returns the array the last split wrote.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(19)]
		internal static void SetFields(DatabaseWeblog databaseWeblog, string paramString)
		{
			databaseWeblog.SplitFields(paramString);
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(19)]
		internal static string[] GetFields(DatabaseWeblog databaseWeblog)
		{
			return databaseWeblog.fields;
		}

		[HideFromJava]
		static DatabaseWeblog() => Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseWeblog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Answers calls on a dynamic ResultSetMetaData proxy for the header names. Column indexes
		/// are 1-based, so index 1 reads element 0 and index 0 fails with an out-of-range index.
		/// </summary>
		internal class ColumnMetaDataHandler : Object, InvocationHandler
		{
			private string[] columnNames;

			private int[] columnTypes;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal DatabaseWeblog owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 99, 162, 112, 104, 110,
				112
			})]
			public ColumnMetaDataHandler(DatabaseWeblog databaseWeblog, string[] paramArrayOfString)
			{
				this.owner = databaseWeblog;
				columnNames = paramArrayOfString;
				columnTypes = new int[paramArrayOfString.Length];
				// Every column reports the same type code, 12.
				Arrays.fill(columnTypes, 12);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 97, 162, 136, 110, 149,
				110, 152, 110, 191, 5
			})]
			public virtual object invoke(object proxy, Method method, object[] args)
			{
				string name = method.getName();
				if (String.instancehelper_equals("getColumnCount", name))
				{
					return new Integer(this.columnNames.Length);
				}
				if (String.instancehelper_equals("getColumnName", name))
				{
					return this.columnNames[((Integer)args[0]).intValue() - 1];
				}
				if (String.instancehelper_equals("getColumnType", name))
				{
					return new Integer(this.columnTypes[((Integer)args[0]).intValue() - 1]);
				}
				// Every other method, including equals, hashCode and toString that the proxy
				// routes here, throws SQLException.
				throw new SQLException(new StringBuilder().append("unsupported method call:").append(name).toString());
			}
		}

		/// <summary>
		/// Reads the log stream forward only, producing one data row per call to next().
		/// </summary>
		internal class WeblogResultSet : database.ListResultSet
		{
			[Modifiers(Modifiers.Final)]
			internal DataInputStream reader;

			/// <summary>
			/// Set from the latest '#Fields:' line; null until a header is read, and empty if the
			/// stream ends before one.
			/// </summary>
			internal string[] columnNames;

			/// <summary>
			/// Points at the owner's shared fields array, so a row stays valid only until the next
			/// split.
			/// </summary>
			internal string[] currentRow;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal DatabaseWeblog owner;

			[SpecialName]
			private static ikvm.@internal.CallerID callerId;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 123, 162, 112, 104
			})]
			internal WeblogResultSet(DatabaseWeblog databaseWeblog, DataInputStream dataInputStream)
			{
				this.owner = databaseWeblog;
				reader = dataInputStream;
			}

			/// <summary>
			/// Consumes lines until a '#Fields:' line is found and discards any data lines met on
			/// the way. Does nothing if columnNames is already set. Reaching end of stream first
			/// leaves an empty header.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 105, 130, 108, 109, 100,
				109, 130, 107, 108, 110, 106,
				109, 223, 7, 102
			})]
			private void ReadHeader()
			{
				while (true)
				{
					if (columnNames != null)
					{
						break;
					}
					string text = reader.readLine();
					if (text == null)
					{
						columnNames = new string[0];
						return;
					}
					if (String.instancehelper_length(text) == 0)
					{
						continue;
					}
					if (String.instancehelper_charAt(text, 0) == '#')
					{
						if (String.instancehelper_startsWith(text, "#Fields:"))
						{
							// Offset 9 skips the 8 characters of '#Fields:' plus the one after
							// them, so '#Fields: date time' gives 'date time'.
							string fieldsLine = String.instancehelper_substring(text, 9);
							DatabaseWeblog.SetFields(owner, fieldsLine);
							// Cloned because the next SplitFields call may overwrite the shared
							// array in place.
							columnNames = (string[])DatabaseWeblog.GetFields(owner).Clone();
						}
					}
				}
			}

			/// <summary>
			/// Skips empty and '#' lines and returns false at end of stream. A '#Fields:' line met
			/// here replaces the column names, so a later header switches the column set partway
			/// through the file.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 120, 66, 109, 107, 107,
				108, 110, 106, 109, 223, 7,
				109, 114, 159, 2, 99, 136,
				136
			})]
			public override bool next()
			{
				try
				{
					string text;
					while (true)
					{
						text = reader.readLine();
						if (text == null)
						{
							return false;
						}
						if (String.instancehelper_length(text) == 0)
						{
							continue;
						}
						if (String.instancehelper_charAt(text, 0) != '#')
						{
							break;
						}
						if (String.instancehelper_startsWith(text, "#Fields:"))
						{
							string text2 = String.instancehelper_substring(text, 9);
							DatabaseWeblog.SetFields(owner, text2);
							columnNames = (string[])DatabaseWeblog.GetFields(owner).Clone();
						}
					}
					DatabaseWeblog.SetFields(owner, text);
					currentRow = DatabaseWeblog.GetFields(owner);
					return true;
				}
				catch (global::System.Exception ex)
				{
					// I/O and other Java errors are logged in debug mode and rethrown as
					// SQLException carrying only the message.
					Exception mapped = ByteCodeHelper.MapException<Exception>(ex, 0);
					if (mapped == null)
					{
						throw;
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(mapped);
					}
					throw new SQLException(Throwable.instancehelper_getMessage(mapped));
				}
			}

			/// <summary>
			/// If called before next(), this first consumes the header from the stream; once
			/// columnNames is set it reads nothing more.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 113, 66, 103, 159, 58,
				98, 136, 135
			})]
			public override ResultSetMetaData getMetaData()
			{
				try
				{
					this.ReadHeader();
					object result = Proxy.newProxyInstance(ikvm.@internal.ClassLiteral<ResultSetMetaData>.Value.getClassLoader(GetCallerId()), new Class[]
					{
						ikvm.@internal.ClassLiteral<ResultSetMetaData>.Value
					}, new DatabaseWeblog.ColumnMetaDataHandler(this.owner, this.columnNames), GetCallerId());
					return (ResultSetMetaData)result;
				}
				catch (global::System.Exception ex)
				{
					Exception mapped = ByteCodeHelper.MapException<Exception>(ex, 0);
					if (mapped == null)
					{
						throw;
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(mapped);
					}
					throw new SQLException(Throwable.instancehelper_getMessage(mapped));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 110, 162, 121
			})]
			public override object getObject(int colIdx)
			{
				// Values are the raw split strings. colIdx is 1-based, and an index past the row's
				// field count fails with an out-of-range index.
				if (currentRow == null)
				{
					throw new SQLException("No current row");
				}
				return currentRow[colIdx - 1];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 108, 162, 254, 70, 227,
				59, 98, 104, 135, 151
			})]
			public override void close()
			{
				try
				{
					reader.close();
				}
				catch (IOException ex)
				{
					IOException mapped = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					if (mapped == null)
					{
						throw;
					}
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(mapped);
					}
					throw new SQLException(Throwable.instancehelper_getMessage(mapped));
				}
			}

			/// <summary>
			/// Created on first use and then reused for the class-loader lookup and proxy creation
			/// in getMetaData.
			/// </summary>
			internal static ikvm.@internal.CallerID GetCallerId()
			{
				if (callerId == null)
				{
					callerId = new DatabaseWeblog.WeblogResultSet.CallerIdImpl();
				}
				return callerId;
			}

			internal sealed class CallerIdImpl : ikvm.@internal.CallerID
			{
				internal CallerIdImpl()
				{
				}
			}
		}
	}
}
