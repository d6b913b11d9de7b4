/*
 * Reads report data out of a zip archive whose entries sit under a "CoreData/" prefix. The
 * constructor opens the archive and reads an optional "timezone" entry to build a source-zone
 * calendar. fetchData opens the entry named by the renderer's core file key and parses it with
 * ReadTable. ReadTable decodes values through TypedDataInputStream and ReadValue, and hands the
 * column names and rows to the collector. fetchData then reads the companion ".properties" entry
 * to set sorting. Date values pass through ToLocalTime, which mutates the two shared Calendar
 * fields, so decoding on one instance is not reentrant.
 */
namespace cytanor.report.database.coredata
{
	using global::cytanor.report;
	using global::cytanor.report.database;
	using global::cytanor.report.database.fetch;
	using global::cytanor.report.formula.number;
	using global::java.io;
	using global::java.lang;
	using global::java.math;
	using global::java.sql;
	using global::java.util;
	using global::java.util.zip;
	
	public class CoreDataSource : Object, ITableReader
	{
		/// <summary>
		/// Reads one tag byte and then that tag's payload. A tag outside the cases below, including
		/// -1 at end of stream, reaches the IOException after the switch.
		/// </summary>
		private object ReadValue(CoreDataSource.TypedDataInputStream input)
		{
			int type = input.read();
			switch (type)
			{
			case 0:
				return null;
			case 1:
				return java.lang.Boolean.valueOf(input.readBoolean());
			case 2:
				return new Float(input.readFloat());
			case 3:
				return new java.lang.Double(input.readDouble());
			case 4:
				return java.lang.Byte.valueOf(input.readByte());
			case 5:
				return Short.valueOf(input.readShort());
			case 6:
				return Integer.valueOf(input.readInt());
			case 7:
				return new Long(input.readLong());
			case 8:
				return input.ReadLengthPrefixedString();
			case 9:
				// Time, Timestamp and Date values carry millis in the archive's zone; ToLocalTime
				// rebases them so the wall-clock reading is preserved.
				return new Time(this.ToLocalTime(input.readLong()));
			case 10:
				return new Timestamp(this.ToLocalTime(input.readLong()));
			case 11:
				return new global::java.util.Date(this.ToLocalTime(input.readLong()));
			case 12:
			{
				int length = input.readInt();
				return CoreDataSource.ReadBytes(input, length);
			}
			case 14:
			{
				// The scale comes first, then a length and the two's-complement big-endian bytes
				// of the unscaled value; e.g. scale 2 with bytes {0x04, 0xD2} (1234) yields 12.34.
				int scale = input.readInt();
				byte[] unscaled = CoreDataSource.ReadBytes(input, input.readInt());
				return new BigDecimal(new BigInteger(unscaled), scale);
			}
			case 16:
				return FormulaNumber.FromDouble(input.readDouble(), true);
			case 32:
			{
				// Each bound carries its own tag and is decoded recursively, so a bound may be
				// null or another range.
				object start = this.ReadValue(input);
				object end = this.ReadValue(input);
				return new FormulaRange(start, end);
			}
			}
			string message = "Datatype not supported! :" + type;
			throw new IOException(message);
		}
		
		/// <summary>
		/// Copies in chunks of at most 8192 bytes, so a huge declared length is not allocated
		/// before the data proves to exist. It loops because read may return fewer bytes than
		/// asked, and -1 means the stream ended early. A length of 0 yields an empty array.
		/// </summary>
		private static byte[] ReadBytes(DataInputStream input, int length)
		{
			if (length < 0)
			{
				throw new IOException("Invalid length: " + length);
			}
			byte[] buffer = new byte[Math.min(length, 8192)];
			ByteArrayOutputStream output = new ByteArrayOutputStream(buffer.Length);
			int remaining = length;
			while (remaining > 0)
			{
				int count = input.read(buffer, 0, Math.min(remaining, buffer.Length));
				if (count < 0)
				{
					throw new EOFException();
				}
				output.write(buffer, 0, count);
				remaining -= count;
			}
			return output.toByteArray();
		}
		
		private CoreDataSource.CoreDataTable ReadTable(InputStream inputStream)
		{
			CoreDataSource.TypedDataInputStream input = new CoreDataSource.TypedDataInputStream(new BufferedInputStream(inputStream));
			// The 16-byte header is skipped unread. After it come the column count, UTF names, row
			// count, values per row, then rows of tagged values.
			input.skipBytes(16);
			CoreDataSource.CoreDataTable table = new CoreDataSource.CoreDataTable();
			int columnCount = input.readInt();
			if (columnCount < 0)
			{
				throw new IOException("Invalid column count: " + columnCount);
			}
			ArrayList names = new ArrayList();
			for (int i = 0; i < columnCount; i++)
			{
				names.add(input.readUTF());
			}
			string[] columnNames = new string[names.size()];
			for (int i = 0; i < columnNames.Length; i++)
			{
				columnNames[i] = (string)names.get(i);
			}
			CoreDataSource.CoreDataTable.SetColumnNames(table, columnNames);
			int rowCount = input.readInt();
			// Every row holds valueCount values, independent of columnCount.
			int valueCount = input.readInt();
			if (rowCount < 0 || valueCount < 0)
			{
				throw new IOException("Invalid table size: " + rowCount + " x " + valueCount);
			}
			ArrayList rowList = new ArrayList();
			// Equal non-null values are replaced by the first equal instance seen, so repeated
			// strings or numbers share one object. Matching uses equals/hashCode, so a Float 1.0
			// and a Double 1.0 stay distinct.
			HashMap sharedValues = new HashMap();
			for (int j = 0; j < rowCount; j++)
			{
				ArrayList row = new ArrayList();
				for (int k = 0; k < valueCount; k++)
				{
					object value = this.ReadValue(input);
					if (value != null)
					{
						object shared = sharedValues.get(value);
						if (shared != null)
						{
							value = shared;
						}
						else
						{
							sharedValues.put(value, value);
						}
					}
					row.add(value);
				}
				rowList.add(row.toArray());
			}
			object[][] rows = new object[rowList.size()][];
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i] = (object[])rowList.get(i);
			}
			CoreDataSource.CoreDataTable.SetRows(table, rows);
			return table;
		}
		
		private CoreData.OrderedProperties LoadProperties(string str)
		{
			InputStream input = this.OpenEntry(str);
			// Remembers the body's exception so that CloseStream can attach a close error to it
			// instead of replacing it.
			global::System.Exception failure = null;
			try
			{
				CoreData.OrderedProperties properties = new CoreData.OrderedProperties();
				properties.load(input);
				return properties;
			}
			catch (global::System.Exception exception)
			{
				failure = exception;
				throw;
			}
			finally
			{
				CoreDataSource.CloseStream(input, failure);
			}
		}
		
		/// <summary>
		/// When there is no prior failure, a close error propagates normally. When there is one,
		/// the close error is added as suppressed so the original exception is what the caller
		/// sees.
		/// </summary>
		private static void CloseStream(InputStream input, global::System.Exception failure)
		{
			if (input == null)
			{
				return;
			}
			if (failure == null)
			{
				input.close();
				return;
			}
			try
			{
				input.close();
			}
			catch (global::System.Exception closeError)
			{
				Throwable.instancehelper_addSuppressed(failure, closeError);
			}
		}
		
		private InputStream OpenEntry(string str)
		{
			ZipEntry entry = zipFile.getEntry("CoreData/" + str);
			if (entry == null)
			{
				string message = "Entry not found: " + str;
				throw new FileNotFoundException(message);
			}
			return zipFile.getInputStream(entry);
		}
		
		/// <summary>
		/// Reads the millis as a wall-clock time in the source zone and copies the CopiedFields
		/// values into the default-zone calendar. For example, 12:00 in the archive's zone becomes
		/// 12:00 local, whatever the offset difference.
		/// </summary>
		private long ToLocalTime(long l)
		{
			this.sourceCalendar.setTimeInMillis(l);
			foreach (int field in CoreDataSource.CopiedFields)
			{
				this.localCalendar.set(field, this.sourceCalendar.get(field));
			}
			return this.localCalendar.getTimeInMillis();
		}
		
		public CoreDataSource(File file)
		{
			zipFile = new ZipFile(file);
			try
			{
				InputStream input = this.OpenEntry("timezone");
				StringBuilder name = new StringBuilder();
				int ch;
				// Each byte becomes one char, so the zone name is read as single-byte text.
				while ((ch = input.read()) != -1)
				{
					name.append((char)ch);
				}
				input.close();
				timeZone = TimeZone.getTimeZone(name.toString());
			}
			catch (FileNotFoundException)
			{
				// Without a "timezone" entry the source zone equals the local zone, and
				// ToLocalTime leaves instants unchanged.
				timeZone = TimeZone.getDefault();
			}
			sourceCalendar = Calendar.getInstance(timeZone);
			localCalendar = Calendar.getInstance();
		}
		
		public virtual void fetchData(Engine engine, FetchTables fetchTables, DataCollector collector)
		{
			ReportRendererBase renderer = ReportRuntimeSupport.GetEngineHolder(engine);
			// The primary formula is cleared before any data is fetched.
			renderer.SetPrimaryFormula(null);
			try
			{
				string key = CoreData.getCoreFileKey(renderer);
				InputStream dataStream = this.OpenEntry(key);
				global::System.Exception dataFailure = null;
				try
				{
					CoreDataSource.CoreDataTable table = this.ReadTable(dataStream);
					TableData data = new TableData(CoreDataSource.CoreDataTable.GetColumnNames(table), CoreDataSource.CoreDataTable.GetRows(table));
					List fields = ReportRowProcessor.FindFields(CoreDataSource.CoreDataTable.GetColumnNames(table), renderer);
					((TableJoiner)collector).addJoinedData(fetchTables.getTableSources(), data, fields, true, true, true, null);
				}
				catch (global::System.Exception exception)
				{
					dataFailure = exception;
					throw;
				}
				finally
				{
					CoreDataSource.CloseStream(dataStream, dataFailure);
				}
				
				// This entry is read only after the rows have been passed to the collector. If it
				// is missing, the FileNotFoundException is wrapped below like any other
				// IOException.
				InputStream propertiesStream = this.OpenEntry(key + ".properties");
				global::System.Exception propertiesFailure = null;
				try
				{
					Properties properties = new Properties();
					properties.load(propertiesStream);
					// Sorting is disabled only when the property is exactly "true". An absent
					// property or any other value leaves sorting enabled.
					renderer.GetDataSource().SetSortEnabled(!"true".Equals(properties.getProperty("sortExecutedOnDB", "false")));
				}
				catch (global::System.Exception exception)
				{
					propertiesFailure = exception;
					throw;
				}
				finally
				{
					CoreDataSource.CloseStream(propertiesStream, propertiesFailure);
				}
			}
			catch (IOException exception)
			{
				// Only IOExceptions are wrapped into report exceptions; other exceptions propagate
				// unchanged.
				throw ReportExceptionFactory.createReportExceptionWithCause(exception);
			}
		}
		
		/// <summary>
		/// Each string key/value pair becomes a ColumnInfo, with the value parsed as an int, in the
		/// iteration order of OrderedProperties. A non-numeric value throws NumberFormatException.
		/// </summary>
		public virtual List ReadColumns(string str)
		{
			CoreData.OrderedProperties properties = this.LoadProperties(CoreData.createTableFileName(str));
			List result;
			if (properties != null)
			{
				ArrayList arrayList = new ArrayList();
				Iterator iterator = properties.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					if (entry.getKey() is string && entry.getValue() is string)
					{
						arrayList.add(new ColumnInfo((string)entry.getKey(), Integer.parseInt((string)entry.getValue())));
					}
				}
				result = arrayList;
			}
			else
			{
				result = Collections.emptyList();
			}
			return result;
		}
		
		/// <summary>
		/// Errors while closing the archive are ignored.
		/// </summary>
		public virtual void close()
		{
			try
			{
				this.zipFile.close();
			}
			catch (IOException)
			{
			}
		}
		
		static CoreDataSource()
		{
			// Only these wall-clock fields are carried across zones; milliseconds are included so
			// sub-second precision survives.
			CopiedFields = new int[]
			{
				Calendar.YEAR,
				Calendar.MONTH,
				Calendar.DAY_OF_MONTH,
				Calendar.HOUR_OF_DAY,
				Calendar.MINUTE,
				Calendar.SECOND,
				Calendar.MILLISECOND
			};
		}
		
		private static readonly int[] CopiedFields;
		
		private ZipFile zipFile;
		
		private Calendar localCalendar;
		
		private Calendar sourceCalendar;
		
		private TimeZone timeZone;
		
		public class TypedDataInputStream : DataInputStream
		{
			internal TypedDataInputStream(InputStream inputStream) : base(inputStream)
			{
			}
			
			/// <summary>
			/// A negative length yields null, and 0 yields an empty string. Each char takes two
			/// bytes via readChar. The initial capacity is capped at 8192.
			/// </summary>
			public virtual string ReadLengthPrefixedString()
			{
				int length = this.ReadCompressedInt();
				string result;
				if (length < 0)
				{
					result = null;
				}
				else
				{
					StringBuilder chars = new StringBuilder(Math.min(length, 8192));
					for (int i = 0; i < length; i++)
					{
						chars.append(this.readChar());
					}
					result = chars.toString();
				}
				return result;
			}
			
			/// <summary>
			/// The position of the highest set bit in the first byte gives the size. A set bit
			/// among the top four positions means a non-negative value of 1 to 4 bytes, and a set
			/// bit among the lower four means a negative, sign-extended value of 1 to 4 bytes. For
			/// example, 0x81 gives 1; 0x40 followed by 0x05 gives 5; 0x0C gives (0x0C^0x08)-8 = -4.
			/// A first byte of 0 returns -1.
			/// </summary>
			protected internal int ReadCompressedInt()
			{
				int first = this.read() & 255;
				if (first == 0)
				{
					return -1;
				}
				int mask = 128;
				int length = 1;
				while (length < 8 && (first & mask) != mask)
				{
					mask >>= 1;
					length++;
				}
				int value;
				if (length > 4)
				{
					length -= 4;
					value = (first ^ mask) - mask;
				}
				else
				{
					value = first ^ mask;
				}
				for (int j = 1; j < length; j++)
				{
					value = value << 8 | this.read() & 255;
				}
				return value;
			}
		}
		
		/// <summary>
		/// A plain holder for parsed column names and rows, set and read through the static
		/// helpers.
		/// </summary>
		public class CoreDataTable : Object
		{
			public CoreDataTable()
			{
			}
			
			internal static string[] GetColumnNames(CoreDataSource.CoreDataTable table)
			{
				return table.columnNames;
			}
			
			internal static string[] SetColumnNames(CoreDataSource.CoreDataTable table, string[] value)
			{
				table.columnNames = value;
				return value;
			}
			
			internal static object[][] SetRows(CoreDataSource.CoreDataTable table, object[][] value)
			{
				table.rows = value;
				return value;
			}
			
			internal static object[][] GetRows(CoreDataSource.CoreDataTable table)
			{
				return table.rows;
			}
			
			private string[] columnNames;
			
			private object[][] rows;
		}
	}
}
