/*
 * Finds a saved data file for a report or subreport, decodes it, and either hands its columns and
 * rows to the engine and a table joiner or returns only its column names with field types. The
 * file name comes from report properties. BuildCoreFileName fills a Properties map,
 * BuildPropertyString orders and joins it, and encode percent-escapes the result. FindCoreFile
 * then probes several directories. LoadCoreFile and ReadColumns detect the format from the first
 * bytes and dispatch to a restricted Java deserializer or to ReadCoreTable, which reads tagged
 * values through ReadTypedValue. Shared static tables are set up in the static constructor.
 */
using java.io;
using java.lang;
using java.math;
using java.net;
using java.sql;
using java.util;
using java.util.function;

namespace cytanor.report
{
	public class CoreDataSource : Object, cytanor.report.database.coredata.ITableReader
	{
		/// <summary>
		/// Holds one table decoded by ReadCoreTable: column names, rows of typed values and the
		/// flags int read last. The setters return the value they store.
		/// </summary>
		internal class CoreTable : Object
		{
			private string[] columns;

			private object[][] rows;

			private int flags;

			internal static int GetFlags(CoreTable table)
			{
				return table.flags;
			}

			internal static int SetFlags(CoreTable table, int value)
			{
				table.flags = value;
				return value;
			}

			internal static string[] SetColumns(CoreTable table, string[] value)
			{
				table.columns = value;
				return value;
			}

			internal static object[][] SetRows(CoreTable table, object[][] value)
			{
				table.rows = value;
				return value;
			}

			internal static string[] GetColumns(CoreTable table)
			{
				return table.columns;
			}

			internal static object[][] GetRows(CoreTable table)
			{
				return table.rows;
			}

			internal CoreTable()
			{
			}
		}

		/// <summary>
		/// Orders objects by descending hashCode: a larger hash sorts first and equal hashes
		/// compare as 0. BuildPropertyString uses it so key order follows hash values rather than
		/// Properties enumeration order, except among keys with equal hashes.
		/// </summary>
		internal sealed class HashCodeComparer : Object, Comparator
		{
			/// <summary>
			/// These explicit members forward Comparator's default methods to the shared default
			/// implementations; only compare holds logic of its own.
			/// </summary>
			Comparator java.util.Comparator.thenComparing(Comparator u)
			{
				return Comparator.__DefaultMethods.thenComparing(this, u);
			}

			Comparator java.util.Comparator.reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			Comparator java.util.Comparator.thenComparing(Function u, Comparator cq)
			{
				return Comparator.__DefaultMethods.thenComparing(this, u, cq);
			}

			Comparator java.util.Comparator.thenComparing(Function u)
			{
				return Comparator.__DefaultMethods.thenComparing(this, u);
			}

			Comparator java.util.Comparator.thenComparingInt(ToIntFunction u)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, u);
			}

			Comparator java.util.Comparator.thenComparingLong(ToLongFunction u)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, u);
			}

			Comparator java.util.Comparator.thenComparingDouble(ToDoubleFunction u)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, u);
			}

			bool Comparator.equals(object u)
			{
				return Object.instancehelper_equals(this, u);
			}

			internal HashCodeComparer()
			{
			}

			/// <summary>
			/// Example: "r" hashes to 114 and "h" to 104, so compare("r","h") returns -1 and "r" is
			/// placed before "h".
			/// </summary>
			public int compare(object o1, object o2)
			{
				if (Object.instancehelper_hashCode(o1) < Object.instancehelper_hashCode(o2))
				{
					return 1;
				}
				if (Object.instancehelper_hashCode(o1) == Object.instancehelper_hashCode(o2))
				{
					return 0;
				}
				return -1;
			}
		}

		// Only value types that core files are expected to hold may be deserialized.
		internal sealed class RestrictedObjectInputStream : ObjectInputStream
		{
			/// <summary>
			/// Prefixes that a class name must start with, tested ordinally on the element class
			/// name after array wrapping is removed.
			/// </summary>
			private static readonly string[] AllowedPackages = new string[] { "java.lang.", "java.math.", "java.sql.", "java.util.", "cytanor.report." };

			internal RestrictedObjectInputStream(InputStream input)
				: base(input)
			{
			}

			/// <summary>
			/// Array descriptors are unwrapped first. "[I" leaves one letter, a primitive element,
			/// and resolves at once. "[[Ljava.lang.String;" loses its brackets, the leading L and
			/// the trailing ; to become java.lang.String before the prefix test. A name matching no
			/// prefix raises InvalidClassException, which aborts readObject.
			/// </summary>
			protected override Class resolveClass(ObjectStreamClass desc)
			{
				string name = desc.getName();
				string elementName = name.TrimStart('[');
				if (elementName.Length != name.Length && elementName.Length == 1)
				{
					return base.resolveClass(desc);
				}
				if (elementName.Length != name.Length && elementName.StartsWith("L", System.StringComparison.Ordinal) && elementName.EndsWith(";", System.StringComparison.Ordinal))
				{
					elementName = elementName.Substring(1, elementName.Length - 2);
				}
				foreach (string prefix in AllowedPackages)
				{
					if (elementName.StartsWith(prefix, System.StringComparison.Ordinal))
					{
						return base.resolveClass(desc);
					}
				}
				throw new InvalidClassException(name, "Class not allowed in core file");
			}
		}

		/// <summary>
		/// Lowercase hex digits for the %XX escapes written by encode.
		/// </summary>
		private static char[] HexDigits;

		private static Comparator HashComparator;

		/// <summary>
		/// Keys that BuildPropertyString skips along with "password". Only the presence of a key
		/// matters; the stored values are never read.
		/// </summary>
		private static HashMap IgnoredKeys;

		/// <summary>
		/// Used by ReadColumns; fetchData takes its renderer from the engine it is given instead.
		/// </summary>
		private ReportRendererBase renderer;

		public static void InitializeStatics()
		{
		}

		public CoreDataSource(ReportRendererBase u)
		{
			renderer = u;
		}

		private static File FindFile(string str)
		{
			File file = new File(str);
			if (!file.exists() || !file.isFile())
			{
				try
				{
					URI uRI = new URI(new StringBuilder().append("file:///").append(str).toString());
					file = new File(uRI);
				}
				catch (URISyntaxException)
				{
				}
				catch (IllegalArgumentException)
				{
				}
			}
			if (file.exists() && file.isFile())
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("using file: ").append(file).toString());
				}
				return file;
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new StringBuilder().append("not found: ").append(file).toString());
			}
			return null;
		}

		/// <summary>
		/// Probes four candidates in order and returns the first that exists. Example: for report
		/// URL path /reports/sales.rpt, ID 0 and name N, the candidates are the core directory name
		/// followed by 0.N, then /reports/0.N, then /reports/CCcore.0.N, then
		/// /reports/core/CCcore.0.N.
		/// </summary>
		private static File FindCoreFile(Engine e, int i, string str)
		{
			File file = FindFile(new StringBuilder().append(cytanor.report.database.coredata.CoreDirectory.GetCoreFileName()).append(i).append(".")
				.append(str)
				.toString());
			if (file == null)
			{
				Engine engine = e;
				string path = engine.ReportModel.reportUrl.getPath();
				try
				{
					// Only this candidate uses the URL-decoded path. The two later candidates use
					// the raw URL path, so escapes such as %20 remain in them.
					path = URLDecoder.decode(path, "UTF-8");
				}
				catch (UnsupportedEncodingException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				// 47 is '/'. The part after the last slash is dropped, which leaves the report's
				// directory; a path with no slash is used whole.
				int num = String.instancehelper_lastIndexOf(path, 47);
				if (-1 != num)
				{
					path = String.instancehelper_substring(path, 0, num);
				}
				file = FindFile(new StringBuilder().append(path).append("/").append(i)
					.append(".")
					.append(str)
					.toString());
			}
			if (file == null)
			{
				Engine engine2 = e;
				string path2 = engine2.ReportModel.reportUrl.getPath();
				int num2 = String.instancehelper_lastIndexOf(path2, 47);
				if (-1 != num2)
				{
					path2 = String.instancehelper_substring(path2, 0, num2);
				}
				file = FindFile(new StringBuilder().append(path2).append("/CCcore.").append(i)
					.append(".")
					.append(str)
					.toString());
			}
			if (file == null)
			{
				Engine engine3 = e;
				string path3 = engine3.ReportModel.reportUrl.getPath();
				int num3 = String.instancehelper_lastIndexOf(path3, 47);
				if (-1 != num3)
				{
					path3 = String.instancehelper_substring(path3, 0, num3);
				}
				file = FindFile(new StringBuilder().append(path3).append("/core/CCcore.").append(i)
					.append(".")
					.append(str)
					.toString());
			}
			return file;
		}

		private void LoadCoreTable(Engine e, DataInputStream dis, cytanor.report.database.fetch.FetchTables ft, cytanor.report.database.fetch.TableJoiner u)
		{
			try
			{
				CoreTable table = ReadCoreTable(dis);
				// Bit 0x10 of the trailing flags becomes the boolean argument of setData; no other
				// flag bit is read here.
				int num = ((CoreTable.GetFlags(table) & 0x10) == 16) ? 1 : 0;
				e.setData(CoreTable.GetColumns(table), CoreTable.GetRows(table), num != 0);
				ReportRendererBase bc = ReportRuntimeSupport.GetEngineHolder(e);
				// The same columns and rows are also passed to the joiner along with the report's
				// matching fields, and filtering is then switched on in the data source.
				u.addJoinedData(ft.getTableSources(), new cytanor.report.database.TableData(CoreTable.GetColumns(table), CoreTable.GetRows(table)), ReportRowProcessor.FindFields(CoreTable.GetColumns(table), bc), true, true, true, null);
				bc.GetDataSource().SetFilterEnabled(true);
			}
			catch (OutOfMemoryError ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		private void LoadCoreFile(Engine e, File f, cytanor.report.database.fetch.FetchTables ft, cytanor.report.database.fetch.TableJoiner u)
		{
			DataInputStream dataInputStream = new DataInputStream(new BufferedInputStream(new FileInputStream(f)));
			// mark(8) lets reset() return to the first byte after the probe below reads at most
			// four bytes.
			dataInputStream.mark(8);
			int version;
			int first = dataInputStream.read();
			// A headerless table starts with its column count as a big-endian int. A first byte of
			// 0 means a count below 2^24, so the byte is pushed back for ReadCoreTable.
			if (first == 0)
			{
				version = 2;
				dataInputStream.reset();
			}
			else if (first == 67 && dataInputStream.read() == 79 && dataInputStream.read() == 82 && dataInputStream.read() == 69)
			{
				// Bytes 67 79 82 69 are ASCII "CORE". The int after them is the version, and the
				// stream is not reset, so reading continues past the header.
				version = dataInputStream.readInt();
			}
			else if (first == 172)
			{
				// 172 is 0xAC, the first byte of the Java serialization stream magic, so the file
				// is read with ObjectInputStream.
				version = 1;
				dataInputStream.reset();
			}
			else
			{
				// Any other first byte, or a partial "CORE" match, gives version 0 and the
				// rejection below.
				version = 0;
				dataInputStream.reset();
			}
			// A "CORE" header carrying version 0 is also rejected as invalid, and any version
			// other than 1 or 2 is reported as unknown.
			switch (version)
			{
			case 0:
				dataInputStream.close();
				throw new IOException("Invalid Core File");
			case 1:
				LoadSerializedData(e, dataInputStream, ft, u);
				break;
			case 2:
				LoadCoreTable(e, dataInputStream, ft, u);
				break;
			default:
				dataInputStream.close();
				throw new IOException(new StringBuilder().append("Unknown Core File format (version ").append(version).append(")")
					.toString());
			}
			dataInputStream.close();
		}

		/// <summary>
		/// Version 1 holds two serialized objects in order: the String[] column names, then the
		/// Object[][] rows. Closing the ObjectInputStream in finally also closes the stream beneath
		/// it.
		/// </summary>
		private void LoadSerializedData(Engine e, InputStream @is, cytanor.report.database.fetch.FetchTables ft, cytanor.report.database.fetch.TableJoiner u)
		{
			ObjectInputStream objectInputStream = new RestrictedObjectInputStream(@is);
			try
			{
				string[] array = (string[])objectInputStream.readObject();
				object[][] array2 = (object[][])objectInputStream.readObject();
				ReportRendererBase bc = ReportRuntimeSupport.GetEngineHolder(e);
				u.addJoinedData(ft.getTableSources(), new cytanor.report.database.TableData(array, array2), ReportRowProcessor.FindFields(array, bc), true, true, true, null);
				ReportRuntimeSupport.GetEngineHolder(e).GetDataSource().SetFilterEnabled(true);
			}
			catch (ClassNotFoundException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			catch (OutOfMemoryError ex2)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex2);
			}
			finally
			{
				objectInputStream.close();
			}
		}

		public static string BuildCoreFileName(ReportRendererBase u, bool b)
		{
			int num = (b ? 1 : 0);
			Properties p = new Properties();
			// This hash stands in for each null prompt value, so nulls still change the summed
			// hash below.
			int num2 = String.instancehelper_hashCode("CCEmptyPrompt");
			// In the main report (subreportId 0), r is the report file's name. Prompt values are
			// added only for on-demand reports, and b has no effect in this branch.
			if (u.subreportId == 0)
			{
				try
				{
					p.put("r", new File(u.getEngine().getReportFile().getFile()).getName());
				}
				catch (System.Exception ex)
				{
					BaseUtils.printStackTrace(ex);
					// If the engine's report file cannot be read, the file part of the report URL
					// is used as r instead.
					p.put("r", u.reportUrl.getFile());
				}
				if (u.isOnDemand())
				{
					for (int i = 0; i < u.GetPromptFields().Length; i++)
					{
						PromptField promptField = u.GetPromptFields()[i];
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new StringBuilder().append("Prompt[").append(i).append("]=")
								.append(String.valueOf(promptField.getValue()))
								.toString());
						}
						p.put("p", String.valueOf(promptField.getValue()));
					}
				}
			}
			else
			{
				// A subreport prefixes r with its own title and uses the parent report's file
				// name, so subreports of one parent differ by title.
				try
				{
					StringBuilder stringBuilder = new StringBuilder().append(u.getSummaryInfo().getReportTitle());
					p.put("r", stringBuilder.append(new File(u.GetParentRenderer().getEngine().getReportFile().getFile()).getName()).toString());
				}
				catch (System.Exception ex2)
				{
					BaseUtils.printStackTrace(ex2);
					p.put("r", new StringBuilder().append(u.getSummaryInfo().getReportTitle()).append(u.GetParentRenderer().reportUrl.getFile()).toString());
				}
				// With b set, all prompt values are folded into one sum. Array values add each
				// element's hash, and nulls add num2. The int addition wraps on overflow, and
				// toHexString prints the sum as unsigned hex, so -1 becomes ffffffff.
				if (num != 0)
				{
					int num3 = 0;
					for (int j = 0; j < u.GetPromptFields().Length; j++)
					{
						PromptField promptField2 = u.GetPromptFields()[j];
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new StringBuilder().append("[CCcore] Prompt[").append(j).append("]=")
								.append(String.valueOf(promptField2.getValue()))
								.toString());
						}
						object value = promptField2.value;
						if (value is object[])
						{
							object[] array = (object[])value;
							for (int k = 0; k < array.Length; k++)
							{
								if (array[k] == null)
								{
									num3 += num2;
								}
								else
								{
									num3 += Object.instancehelper_hashCode(array[k]);
								}
							}
						}
						else if (value == null)
						{
							num3 += num2;
						}
						else
						{
							num3 += Object.instancehelper_hashCode(value);
						}
					}
					p.put("h", Integer.toHexString(num3));
				}
				else
				{
					for (int l = 0; l < u.GetPromptFields().Length; l++)
					{
						PromptField promptField3 = u.GetPromptFields()[l];
						p.put("p", String.valueOf(promptField3.getValue()));
					}
				}
			}
			// Example: r=sales.rpt and h=1f join as "rsales.rpth1f", because r's hash of 114 sorts
			// before h's 104; encode leaves that string unchanged. Every '*' that encode keeps is
			// then replaced by 'A'.
			string text = BuildPropertyString(p).toString();
			string text2 = encode(text);
			string text3 = String.instancehelper_replace(text2, '*', 'A');
			if (BaseUtils.isInfo())
			{
				BaseUtils.info(new StringBuilder().append("get binary core called: ").append(text3).toString());
			}
			return text3;
		}

		/// <summary>
		/// Layout: an int column count, that many UTF column names, an int row count, an int value
		/// count per row, rows times values tagged values, then an int of flags.
		/// </summary>
		private CoreTable ReadCoreTable(DataInputStream dis)
		{
			CoreTable table = new CoreTable();
			int num = dis.readInt();
			// Negative counts are rejected before any lists are filled.
			if (num < 0)
			{
				throw new IOException("Invalid Core File");
			}
			ArrayList columnList = new ArrayList();
			for (int i = 0; i < num; i++)
			{
				columnList.add(dis.readUTF());
			}
			CoreTable.SetColumns(table, (string[])columnList.toArray(new string[columnList.size()]));
			int num2 = dis.readInt();
			// num3 is the number of values in each row; it is read separately from the column
			// count.
			int num3 = dis.readInt();
			if (num2 < 0 || num3 < 0)
			{
				throw new IOException("Invalid Core File");
			}
			ArrayList rowList = new ArrayList();
			for (int j = 0; j < num2; j++)
			{
				ArrayList values = new ArrayList();
				for (int k = 0; k < num3; k++)
				{
					values.add(ReadTypedValue(dis));
				}
				rowList.add(values.toArray());
			}
			object[][] array = (object[][])rowList.toArray(new object[rowList.size()][]);
			CoreTable.SetRows(table, array);
			CoreTable.SetFlags(table, dis.readInt());
			return table;
		}

		/// <summary>
		/// Packs every kept key into the front num slots of the array, sorts only those slots by
		/// descending hash, then appends each key directly followed by its value, with no
		/// separators.
		/// </summary>
		internal static StringBuilder BuildPropertyString(Properties p)
		{
			StringBuilder stringBuilder = new StringBuilder();
			object[] array = new object[p.size()];
			Enumeration enumeration = p.keys();
			int num = 0;
			while (enumeration.hasMoreElements())
			{
				object obj = enumeration.nextElement();
				// Dropping "password" and the ignored keys keeps them from changing the resulting
				// file name.
				if (!Object.instancehelper_equals(obj, "password") && IgnoredKeys.get(obj) == null)
				{
					array[num] = obj;
					num++;
				}
			}
			Arrays.sort(array, 0, num, HashComparator);
			for (int i = 0; i < num; i++)
			{
				stringBuilder.append(array[i]).append(p.get(array[i]));
			}
			return stringBuilder;
		}

		/// <summary>
		/// Reads one tag byte, then the value it announces. At end of stream read() returns -1,
		/// which falls to the unsupported-type exception, as do unlisted tags such as 15.
		/// </summary>
		public static object ReadTypedValue(DataInputStream dis)
		{
			int num = dis.read();
			switch (num)
			{
			case 0:
				return null;
			case 1:
				return Boolean.valueOf(dis.readBoolean());
			case 2:
				return new Float(dis.readFloat());
			case 3:
				return new Double(dis.readDouble());
			case 4:
				return new Byte(dis.readByte());
			case 5:
				return new Short(dis.readShort());
			case 6:
				return new Integer(dis.readInt());
			case 7:
				return new Long(dis.readLong());
			case 8:
				return dis.readUTF();
			case 9:
				// Tags 9 to 11 store milliseconds since the epoch as a long.
				return new Time(dis.readLong());
			case 10:
				return new Timestamp(dis.readLong());
			case 11:
				return new java.util.Date(dis.readLong());
			case 12:
			{
				int length = dis.readInt();
				return ReadByteArray(dis, length);
			}
			case 13:
				// new BigDecimal(double) keeps the double's exact binary value, so 0.1 becomes
				// 0.1000000000000000055511151231257827021181583404541015625.
				return new BigDecimal(dis.readDouble());
			case 14:
			{
				// The scale comes first, then the unscaled value as big-endian two's-complement
				// bytes. Example: scale 2 with bytes 04 D2 (1234) gives 12.34.
				int scale = dis.readInt();
				int length2 = dis.readInt();
				byte[] array2 = ReadByteArray(dis, length2);
				return new BigDecimal(new BigInteger(array2), scale);
			}
			case 16:
				return cytanor.report.formula.number.FormulaNumber.FromDouble(dis.readDouble(), true);
			case 32:
			{
				// Ranges may nest: each bound is itself a tagged value, and min is read before
				// max.
				object min = ReadTypedValue(dis);
				object max = ReadTypedValue(dis);
				return new FormulaRange(min, max);
			}
			default:
				throw new IOException(new StringBuilder().append("Datatype not supported! :").append(num).toString());
			}
		}

		/// <summary>
		/// Copies exactly length bytes in chunks of at most 8192. Memory grows only with the bytes
		/// actually present, so a large declared length on a short stream ends in EOFException. A
		/// length of 0 returns an empty array without reading.
		/// </summary>
		private static byte[] ReadByteArray(DataInputStream dis, int length)
		{
			if (length < 0)
			{
				throw new IOException("Invalid Core File");
			}
			ByteArrayOutputStream output = new ByteArrayOutputStream(Math.min(length, 8192));
			byte[] buffer = new byte[Math.min(length, 8192)];
			int remaining = length;
			while (remaining > 0)
			{
				int count = dis.read(buffer, 0, Math.min(remaining, buffer.Length));
				if (count < 0)
				{
					throw new EOFException();
				}
				output.write(buffer, 0, count);
				remaining -= count;
			}
			return output.toByteArray();
		}

		/// <summary>
		/// Escapes str for use as a file name. A space becomes '+', and letters, digits, '*', '-',
		/// '.' and '_' pass through unchanged.
		/// </summary>
		public static string encode(string str)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = String.instancehelper_length(str);
			for (int i = 0; i < num; i++)
			{
				int num2 = String.instancehelper_charAt(str, i);
				if (num2 == 32)
				{
					stringBuilder.append('+');
				}
				else if (num2 == 42 || num2 == 45 || num2 == 46 || num2 == 95)
				{
					stringBuilder.append((char)num2);
				}
				else if ((48 <= num2 && num2 <= 57) || (97 <= num2 && num2 <= 122) || (65 <= num2 && num2 <= 90))
				{
					stringBuilder.append((char)num2);
				}
				else if (num2 < 128)
				{
					stringBuilder.append('%');
					stringBuilder.append(HexDigits[num2 >> 4 & 0xF]);
					stringBuilder.append(HexDigits[num2 & 0xF]);
				}
				else
				{
					// A non-ASCII char becomes an escaped &#N; reference with its decimal code, so
					// 'é' (233) gives %26%23233%3B. Each UTF-16 char is handled on its own, so a
					// surrogate pair yields two references.
					stringBuilder.append("%26%23");
					stringBuilder.append(num2);
					stringBuilder.append("%3B");
				}
			}
			return stringBuilder.toString();
		}

		public virtual void fetchData(Engine engine, cytanor.report.database.fetch.FetchTables fetchTables, cytanor.report.database.fetch.DataCollector collector)
		{
			ReportRendererBase bc = ReportRuntimeSupport.GetEngineHolder(engine);
			bc.SetPrimaryFormula(null);
			string text = BuildCoreFileName(bc, true);
			// A subreport (report ID not 0) searches relative to its parent engine's report URL
			// and uses its own ID as the number in the file name.
			File file = FindCoreFile((engine.getReportID() != 0) ? bc.GetParentRenderer().getEngine() : engine, engine.getReportID(), text);
			if (file == null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("core file: ").append(text)
						.append(" not found. Try old core names")
						.toString());
				}
				// Second attempt: for a subreport, the b=false name carries the prompt values
				// themselves instead of their summed hash.
				text = BuildCoreFileName(bc, false);
				file = FindCoreFile((engine.getReportID() != 0) ? bc.GetParentRenderer().getEngine() : engine, engine.getReportID(), text);
			}
			if (file == null)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(new FileNotFoundException(new StringBuilder().append("core file: ").append(text).toString()));
			}
			try
			{
				// collector must be a TableJoiner, or the cast fails before any file is opened.
				LoadCoreFile(engine, file, fetchTables, (cytanor.report.database.fetch.TableJoiner)collector);
			}
			catch (IOException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		public virtual void close()
		{
		}

		/// <summary>
		/// Uses the same lookup as fetchData. A missing file yields an empty list instead of an
		/// exception, and only the column names are decoded. The str argument is not read.
		/// </summary>
		public virtual List ReadColumns(string str)
		{
			renderer.SetPrimaryFormula(null);
			Engine engine = renderer.getEngine();
			string text = BuildCoreFileName(renderer, true);
			File file = FindCoreFile((engine.getReportID() != 0) ? renderer.GetParentRenderer().getEngine() : engine, engine.getReportID(), text);
			if (file == null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("core file: ").append(text)
						.append(" not found. Try old core names")
						.toString());
				}
				string text2 = BuildCoreFileName(renderer, false);
				file = FindCoreFile((engine.getReportID() != 0) ? renderer.GetParentRenderer().getEngine() : engine, engine.getReportID(), text2);
				if (file == null)
				{
					return Collections.emptyList();
				}
			}
			DataInputStream dataInputStream = new DataInputStream(new BufferedInputStream(new FileInputStream(file)));
			string[] array;
			try
			{
				dataInputStream.mark(8);
				int version;
				int first = dataInputStream.read();
				if (first == 0)
				{
					version = 2;
					dataInputStream.reset();
				}
				else if (first == 67 && dataInputStream.read() == 79 && dataInputStream.read() == 82 && dataInputStream.read() == 69)
				{
					version = dataInputStream.readInt();
				}
				else if (first == 172)
				{
					version = 1;
					dataInputStream.reset();
				}
				else
				{
					version = 0;
					dataInputStream.reset();
				}
				// Version 0 has no case here, so an unrecognized file ends in the unknown-format
				// exception. Version 1 reads only the first serialized object, the column names.
				switch (version)
				{
				case 1:
				{
					ObjectInputStream objectInputStream = new RestrictedObjectInputStream(dataInputStream);
					try
					{
						array = (string[])objectInputStream.readObject();
					}
					catch (ClassNotFoundException)
					{
						throw new IOException("Parse failure");
					}
					finally
					{
						objectInputStream.close();
					}
					break;
				}
				case 2:
				{
					// A version 2 file is decoded whole, even though only its columns are used.
					CoreTable table = ReadCoreTable(dataInputStream);
					array = CoreTable.GetColumns(table);
					break;
				}
				default:
					throw new IOException(new StringBuilder().append("Unknown Core File format (version ").append(version).append(")")
						.toString());
				}
			}
			finally
			{
				dataInputStream.close();
			}
			ArrayList arrayList = new ArrayList();
			cytanor.report.list.DatabaseFieldList fieldList = renderer.GetRecordList();
			foreach (string column in array)
			{
				string text3 = column;
				// The field is looked up by the full column name before the part up to the first
				// '.' is dropped, so "Orders.Amount" becomes "Amount". A type of -1 marks a column
				// with no matching field.
				DatabaseField databaseField = fieldList.GetFieldByName(text3);
				if (String.instancehelper_indexOf(text3, 46) != -1)
				{
					text3 = String.instancehelper_substring(text3, String.instancehelper_indexOf(text3, 46) + 1);
				}
				int num2 = ((databaseField != null) ? databaseField.getValueType() : (-1));
				arrayList.add(new cytanor.report.database.ColumnInfo(text3, num2));
			}
			return arrayList;
		}

		static CoreDataSource()
		{
			HexDigits = new char[16]
			{
				'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
				'a', 'b', 'c', 'd', 'e', 'f'
			};
			HashComparator = new HashCodeComparer();
			// A capacity of 25 fits all the keys below. Parameters outside this set, other than
			// "password", change the computed file name.
			IgnoredKeys = new HashMap(25);
			IgnoredKeys.put("context", "context");
			IgnoredKeys.put("grouptree", "grouptree");
			IgnoredKeys.put("cmd", "cmd");
			IgnoredKeys.put("init", "init");
			IgnoredKeys.put("vgen", "vgen");
			IgnoredKeys.put("locale", "locale");
			IgnoredKeys.put("vfmt", "vfmt");
			IgnoredKeys.put("page", "page");
			IgnoredKeys.put("viewer", "viewer");
			IgnoredKeys.put("pversion", "pversion");
			IgnoredKeys.put("promptonrefresh", "promptonrefresh");
			IgnoredKeys.put("incomplete_page", "incomplete_page");
			IgnoredKeys.put("incomplete_page_count", "incomplete_page_count");
			IgnoredKeys.put("ttl_info", "ttl_info");
			IgnoredKeys.put("content", "content");
			IgnoredKeys.put("http_server", "http_server");
			IgnoredKeys.put("http_server_port", "http_server_port");
			IgnoredKeys.put("http_server_base", "http_server_base");
			IgnoredKeys.put("application_context", "application_context");
			IgnoredKeys.put("selectprompt", "selectprompt");
			IgnoredKeys.put("http_method", "http_method");
			IgnoredKeys.put("http_url", "http_url");
			IgnoredKeys.put("cookie", "cookie");
			IgnoredKeys.put("getscheduleinprocessreport", "getscheduleinprocessreport");
			IgnoredKeys.put("PropertyChecker", "PropertyChecker");
		}
	}
}
