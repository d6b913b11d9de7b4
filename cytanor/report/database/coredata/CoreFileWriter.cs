/*
 * Captures a report's engine and row data into a new core file, which is then opened as a file
 * system with entries kept under a CoreData folder. The constructor must run first: it reserves a
 * uniquely named file, saves the engine into it and sets the path that every later file-system
 * call reopens. WriteBinaryCore then encodes field names and row values into a memory buffer
 * through WriteData and WriteValue, and stores the buffer plus a small properties entry under a
 * key. SaveProperties, SaveUserProperties and CoreFileExists reopen the same file to add or probe
 * entries.
 */
using cytanor.report;
using cytanor.report.formula.number;
using cytanor.report.list;
using cytanor.report.rowsource;
using cytanor.shared.utils;
using java.io;
using java.math;
using java.net;
using java.nio.file;
using java.nio.file.attribute;
using java.text;
using java.util;

namespace cytanor.report.database.coredata
{
	public class CoreFileWriter : java.lang.Object
	{
		/// <summary>
		/// Shared formatter for the file-name timestamp; set once by the static constructor.
		/// </summary>
		private static DateFormat dateFormat;

		/// <summary>
		/// Set by CreateCoreFile and read by OpenFileSystem, so no entry can be read or written
		/// until the constructor has reached CreateCoreFile.
		/// </summary>
		private Path corePath;

		public static void DoNothing()
		{
		}

		/// <summary>
		/// Stream layout: field count N, N UTF names, row count, N again, then for each row the
		/// tagged values of the kept fields in field-list order. Example: fields [SQL a, formula b,
		/// database c] with c in the column info give N=2, names a and c, and each row encodes
		/// column indexes 0 and 2.
		/// </summary>
		private void WriteData(ReportRendererBase f, MemoryStream ms)
		{
			List list = f.GetFields();
			IRowSource rowSource = f.GetDataSource().GetRowSource2();
			DatabaseFieldList columns = rowSource.GetColumnInfo();
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < list.size(); i++)
			{
				Field field = (Field)list.get(i);
				if (IsDataField(columns, field, f))
				{
					// The field object itself is renamed, because writeUTF cannot encode a null
					// name.
					if (field.getName() == null)
					{
						field.setName("null");
					}
					arrayList.add(field);
				}
			}
			ms.writeInt(arrayList.size());
			for (int j = 0; j < arrayList.size(); j++)
			{
				Field field2 = (Field)arrayList.get(j);
				ms.writeUTF(field2.getName());
			}
			ms.writeInt(rowSource.getRowCount());
			ms.writeInt(arrayList.size());
			List list2 = f.GetFields();
			for (int row = 0; row < rowSource.getRowCount(); row++)
			{
				rowSource.MoveTo(row);
				// Every field is visited, so each row holds one value per header column.
				int count = list2.size();
				for (int column = 0; column < count; column++)
				{
					Field field3 = (Field)list2.get(column);
					if (arrayList.contains(field3))
					{
						object value = rowSource.getObject(column);
						WriteValue(ms, value);
					}
				}
			}
		}

		/// <summary>
		/// SQL fields are always kept; database fields are kept when the row source reports no
		/// column info or lists the field; every other kind is dropped.
		/// </summary>
		private static bool IsDataField(DatabaseFieldList g, Field f, ReportRendererBase h)
		{
			if (f is SQLField)
			{
				return true;
			}
			if (f is DatabaseField)
			{
				if (g == null)
				{
					return true;
				}
				return g.Contains((DatabaseField)f);
			}
			return false;
		}

		/// <summary>
		/// Each value is a one-byte type tag followed by its payload, and readers depend on these
		/// tag numbers. The order of checks matters: the first matching type wins.
		/// </summary>
		public virtual void WriteValue(MemoryStream ms, object obj)
		{
			if (obj == null)
			{
				ms.write(0);
				return;
			}
			if (obj is java.lang.Boolean)
			{
				ms.write(1);
				ms.writeBoolean(((java.lang.Boolean)obj).booleanValue());
				return;
			}
			if (obj is java.lang.Float)
			{
				ms.write(2);
				ms.writeFloat(((java.lang.Float)obj).floatValue());
				return;
			}
			if (obj is java.lang.Double)
			{
				ms.write(3);
				ms.writeDouble(((java.lang.Double)obj).doubleValue());
				return;
			}
			if (obj is java.lang.Byte)
			{
				ms.write(4);
				ms.writeByte(((java.lang.Byte)obj).intValue());
				return;
			}
			if (obj is java.lang.Short)
			{
				ms.write(5);
				ms.writeShort(((java.lang.Short)obj).shortValue());
				return;
			}
			if (obj is java.lang.Integer)
			{
				ms.write(6);
				ms.writeInt(((java.lang.Integer)obj).intValue());
				return;
			}
			if (obj is java.lang.Long)
			{
				ms.write(7);
				ms.writeLong(((java.lang.Long)obj).longValue());
				return;
			}
			if (obj is string)
			{
				ms.write(8);
				ms.writeStringJava2((string)obj);
				return;
			}
			// Time and Timestamp are tested before java.util.Date, their base class, so they keep
			// their own tags instead of tag 11.
			if (obj is java.sql.Time)
			{
				ms.write(9);
				ms.writeLong(((java.sql.Time)obj).getTime());
				return;
			}
			if (obj is java.sql.Timestamp)
			{
				ms.write(10);
				ms.writeLong(((java.sql.Timestamp)obj).getTime());
				return;
			}
			if (obj is java.util.Date)
			{
				ms.write(11);
				ms.writeLong(((java.util.Date)obj).getTime());
				return;
			}
			if (obj is byte[])
			{
				ms.write(12);
				byte[] array = (byte[])obj;
				ms.writeInt(array.Length);
				ms.write(array);
				return;
			}
			// Stored as scale, byte length and the two's-complement unscaled value; for example
			// 12.34 gives scale 2, unscaled 1234, bytes 0x04 0xD2, length 2.
			if (obj is BigDecimal)
			{
				ms.write(14);
				BigDecimal bigDecimal = (BigDecimal)obj;
				ms.writeInt(bigDecimal.scale());
				byte[] array = bigDecimal.unscaledValue().toByteArray();
				ms.writeInt(array.Length);
				ms.write(array);
				return;
			}
			// Placed ahead of the generic Number case so currency values keep tag 16.
			if (FormulaNumber.IsCurrencyValue(obj))
			{
				ms.write(16);
				ms.writeDouble(((FormulaNumber)obj).doubleValue());
				return;
			}
			// Written recursively as its two endpoints, each with its own tag, so nested ranges
			// work the same way.
			if (obj is FormulaRange)
			{
				ms.write(32);
				WriteValue(ms, ((FormulaRange)obj).getFrom());
				WriteValue(ms, ((FormulaRange)obj).getTo());
				return;
			}
			// Any other Number reuses tag 3 as a double, so values beyond double precision are
			// rounded.
			if (obj is java.lang.Number)
			{
				ms.write(3);
				ms.writeDouble(((java.lang.Number)obj).doubleValue());
				return;
			}
			// Unknown types fall back to their string form under tag 8 and are logged as errors.
			ms.write(8);
			ms.writeStringJava2(obj.ToString());
			BaseUtils.error("[WriteCoreFile] Unknown datatype: " + ikvm.runtime.Util.getClassFromObject(obj));
		}

		/// <summary>
		/// Writes the properties as a CoreData entry named by str; I/O failures are logged in debug
		/// mode and rethrown.
		/// </summary>
		public virtual void SaveProperties(string str, Properties p)
		{
			try
			{
				FileSystem fileSystem = OpenFileSystem();
				try
				{
					OutputStream outputStream = Files.newOutputStream(fileSystem.getPath("CoreData", new string[1]
					{
						str
					}), new OpenOption[0]);
					try
					{
						p.store(outputStream, "");
					}
					finally
					{
						outputStream.close();
					}
				}
				finally
				{
					fileSystem.close();
				}
			}
			catch (IOException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
				throw;
			}
		}

		/// <summary>
		/// The file name is "CCcore.", the report name, a 15-digit timestamp, three random digits
		/// and ".rpt".
		/// </summary>
		public CoreFileWriter(ReportRendererBase f)
		{
			Engine engine = f.getEngine();
			URL reportFile = engine.getReportFile();
			// The URL path is percent-decoded before its last segment is taken, so escaped
			// characters in the report name come out plain.
			string name = new File(URLDecoder.decode(reportFile.getPath(), "UTF-8")).getName();
			if (name.Length == 0)
			{
				name = engine.getReportTitle();
				if (name == null)
				{
					name = "";
				}
			}
			// "sales.rpt" becomes "sales", so the name does not carry the extension twice.
			if (name.EndsWith(".rpt", System.StringComparison.Ordinal))
			{
				name = name.Substring(0, name.Length - 4);
			}
			File file;
			// createNewFile fails if the name already exists, so the loop retries with a fresh
			// timestamp and random suffix until it reserves an unused file.
			do
			{
				file = new File(CoreDirectory.GetCoreDirectory(), "CCcore." + name + '.' + dateFormat.format(new java.util.Date()) + java.lang.String.format("%03d", new object[1]
				{
					java.lang.Integer.valueOf(new java.util.Random().nextInt(1000))
				}) + ".rpt");
			}
			while (!file.createNewFile());
			string parent = file.getParent();
			if (parent == null)
			{
				if (BaseUtils.isError())
				{
					BaseUtils.error("The core file prefix is invalid and contains no path info: \"" + CoreDirectory.GetCoreFileName() + "\".");
				}
				if (BaseUtils.isInfo())
				{
					BaseUtils.info("Could not capture data.");
				}
				return;
			}
			// The engine is saved into the reserved file before CreateCoreFile reopens that same
			// file to add the CoreData entries.
			RenderDataCache.saveEngine(file, engine);
			engine.relocateFile(reportFile);
			CreateCoreFile(file);
		}

		private void CreateCoreFile(File f)
		{
			// Must be set before OpenFileSystem is called on the next line.
			corePath = f.toPath();
			FileSystem fileSystem = OpenFileSystem();
			try
			{
				Files.createDirectories(fileSystem.getPath("CoreData", new string[0]), new FileAttribute[0]);
				OutputStream outputStream = Files.newOutputStream(fileSystem.getPath("CoreData", new string[1]
				{
					"timezone"
				}), new OpenOption[0]);
				try
				{
					// Records the default time zone ID as UTF-8 so stored time values can be read
					// in the right zone.
					outputStream.write(System.Text.Encoding.UTF8.GetBytes(java.util.TimeZone.getDefault().getID()));
				}
				finally
				{
					outputStream.close();
				}
			}
			finally
			{
				fileSystem.close();
			}
		}

		/// <summary>
		/// Each call opens a new file-system view of the core file, and every caller closes it in a
		/// finally block.
		/// </summary>
		private FileSystem OpenFileSystem()
		{
			return FileSystems.newFileSystem(corePath, (java.lang.ClassLoader)null);
		}

		/// <summary>
		/// Any failure, including I/O, is wrapped into a report exception.
		/// </summary>
		public virtual void WriteBinaryCore(ReportRendererBase f)
		{
			try
			{
				string coreFileKey = CoreData.getCoreFileKey(f);
				if (BaseUtils.isInfo())
				{
					BaseUtils.info("write binary core called: " + coreFileKey);
				}
				if (f.GetFields() == null)
				{
					if (BaseUtils.isInfo())
					{
						BaseUtils.info("writing core file failed because of no received data");
					}
					return;
				}
				MemoryStream memoryStream = new MemoryStream();
				// Sixteen zero bytes are reserved ahead of the encoded data.
				memoryStream.write(new byte[16]);
				WriteData(f, memoryStream);
				memoryStream.close();
				FileSystem fileSystem = OpenFileSystem();
				try
				{
					Path path = fileSystem.getPath("CoreData", new string[1]
					{
						coreFileKey
					});
					// An existing entry with this key is left as it is, so duplicate calls write
					// nothing.
					if (Files.exists(path, new LinkOption[0]))
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Core path '" + path + "' already exists. Duplicate will be skipped.");
						}
					}
					else
					{
						OutputStream outputStream = Files.newOutputStream(path, new OpenOption[0]);
						try
						{
							outputStream.write(memoryStream.getBuffer());
						}
						finally
						{
							outputStream.close();
						}
						OutputStream propertiesStream = Files.newOutputStream(fileSystem.getPath("CoreData", new string[1]
						{
							coreFileKey + ".properties"
						}), new OpenOption[0]);
						try
						{
							Properties properties = new Properties();
							// Stores true when the data source has sorting disabled, that is, when
							// the database is taken to have sorted the rows.
							properties.setProperty("sortExecutedOnDB", java.lang.Boolean.toString(!f.GetDataSource().IsSortEnabled()));
							properties.store(propertiesStream, "");
						}
						finally
						{
							propertiesStream.close();
						}
					}
				}
				finally
				{
					fileSystem.close();
				}
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Works on a clone, so the caller's object is never changed.
		/// </summary>
		public virtual void SaveUserProperties(Properties p)
		{
			Properties properties = (Properties)p.clone();
			Enumeration enumeration = properties.keys();
			while (enumeration.hasMoreElements())
			{
				// getProperty returns null for keys whose value is not a String, so only
				// string-valued entries reach user.properties.
				string text = (string)enumeration.nextElement();
				string property = properties.getProperty(text);
				if (property == null)
				{
					properties.remove(text);
				}
			}
			SaveProperties("user.properties", properties);
		}

		/// <summary>
		/// Any I/O error while opening the file is treated as the entry not existing.
		/// </summary>
		public virtual bool CoreFileExists(string str)
		{
			try
			{
				FileSystem fileSystem = OpenFileSystem();
				try
				{
					return Files.exists(fileSystem.getPath("CoreData", new string[1]
					{
						str
					}), new LinkOption[0]);
				}
				finally
				{
					fileSystem.close();
				}
			}
			catch (IOException)
			{
				return false;
			}
		}

		static CoreFileWriter()
		{
			// Fifteen digits, down to milliseconds, for example 240105134501123.
			dateFormat = new SimpleDateFormat("yyMMddHHmmssSSS");
		}
	}
}
