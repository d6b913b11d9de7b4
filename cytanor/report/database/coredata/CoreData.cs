/*
 * Handles reports whose zip archive holds a "CoreData" directory. onLoadingReportWithCoreData
 * reads the archive's user properties, applies them to the engine and points every datasource of
 * the main report and its subreports at one "Core" configuration backed by DatabaseCore. It then
 * records the source URL under "coreDataSourceFile". isCoreDataEngine later tests for that marker,
 * and onEngineSavedInDesigner reads it to copy the CoreData tree into the saved archive.
 * getCoreFileKey names each report's data entry, using calculateVariableHash and toNormalizedLong
 * so that subreports with different prompt values get different keys. OrderedProperties is a
 * Properties variant whose entries keep insertion order.
 */
namespace cytanor.report.database.coredata
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class CoreData : global::java.lang.Object
	{
		public const int VERSION = 2;

		/// <summary>
		/// Used by isCoreDataFile as an entry-name prefix, and by onEngineSavedInDesigner as the
		/// root of the tree it copies between archives.
		/// </summary>
		public const string DATA_DIRECTORY = "CoreData";

		public const string TIMEZONE_ENTRY = "timezone";

		/// <summary>
		/// getCoreFileKey returns this same literal for the report with id 0.
		/// </summary>
		public const string MAIN_ENTRY = "maindata";

		/// <summary>
		/// getCoreFileKey uses this same literal as the start of every subreport key.
		/// </summary>
		public const string SUB_ENTRY_PREFIX = "subdata_";

		public const string PROPERTIES_SUFFIX = ".properties";

		public const string SORT_EXECUTED_PROP = "sortExecutedOnDB";

		/// <summary>
		/// Joined with DATA_DIRECTORY, this gives the archive entry "CoreData/user.properties" that
		/// onLoadingReportWithCoreData reads.
		/// </summary>
		public const string USER_PROPERTIES = "user.properties";

		/// <summary>
		/// Name given to the single DataSourceConfiguration that onLoadingReportWithCoreData
		/// assigns to every datasource.
		/// </summary>
		public const string CORE_DATASOURCE = "Core";

		/// <summary>
		/// Type codes are not contiguous: 13, 15 and 17 to 31 are unused, and the last three codes
		/// are 14, 16 and 32.
		/// </summary>
		public const int TYPE_NULL = 0;

		public const int TYPE_BOOL = 1;

		public const int TYPE_FLOAT = 2;

		public const int TYPE_DOUBLE = 3;

		public const int TYPE_BYTE = 4;

		public const int TYPE_SHORT = 5;

		public const int TYPE_INT = 6;

		public const int TYPE_LONG = 7;

		public const int TYPE_STRING = 8;

		public const int TYPE_TIME = 9;

		public const int TYPE_TIMESTAMP = 10;

		public const int TYPE_DATE = 11;

		public const int TYPE_BYTE_ARRAY = 12;

		public const int TYPE_BIGDECIMAL = 14;

		public const int TYPE_CURRENCY = 16;

		public const int TYPE_RANGE = 32;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 86, 130, 109, 135, 103, 109, 109, 164, 103,
			105, 109, 104, 205, 110, 142, 140, 109, 114, 110,
			106, 53, 169, 105, 106, 112, 111, 49, 9, 255,
			10, 72, 3, 99, 200, 105, 101, 143, 191, 9,
			3, 99, 136
		})]
		public static void onLoadingReportWithCoreData(Engine engine, global::cytanor.report.parser.RFReader reader, global::java.net.URL url)
		{
			// A null buffer means the archive has no such entry. The whole configuration block is
			// then skipped, but the source URL is still recorded below.
			byte[] entryBuffer = reader.getEntryBuffer("CoreData/user.properties");
			if (entryBuffer != null)
			{
				try
				{
					global::java.util.Properties userProperties = new global::java.util.Properties();
					userProperties.load(new global::java.io.ByteArrayInputStream(entryBuffer));
					// When "subreport_ondemand" is present, its packed value is split into
					// separate keys. Its "subreport" key is dropped, the rest is merged into the
					// user properties and the packed key is removed. Areas 1 and 4 are then
					// suppressed.
					string text = userProperties.getProperty("subreport_ondemand");
					if (text != null)
					{
						global::java.util.Properties properties = new global::java.util.Properties();
						ReportRuntimeSupport.ParseParameters(text, properties, false);
						properties.remove("subreport");
						userProperties.putAll(properties);
						userProperties.remove("subreport_ondemand");
						engine.getArea(1).setSuppress(true);
						engine.getArea(4).setSuppress(true);
					}
					// The merged properties are applied before any datasource is rewired, so the
					// subreport_ondemand expansion above must come first.
					ReportRuntimeSupport.ApplyReportProperties(null, engine, userProperties, null, null, true);
					// One configuration instance is shared by every datasource of the main report
					// and of each subreport. All of them therefore resolve to DatabaseCore under
					// the name "Core".
					global::cytanor.report.config.datasource.DataSourceConfiguration configuration = new global::cytanor.report.config.datasource.DataSourceConfiguration(CORE_DATASOURCE);
					configuration.setDatabaseClassname(global::ikvm.@internal.ClassLiteral<DatabaseCore>.Value.getName());
					int datasourceCount = engine.getDatabaseTables().getDatasourceCount();
					for (int i = 0; i < datasourceCount; i++)
					{
						engine.getDatabaseTables().getDatasource(i).setDataSourceConfiguration(configuration);
					}
					int subReportCount = engine.getSubReportCount();
					for (int j = 0; j < subReportCount; j++)
					{
						DatabaseTables databaseTables = engine.getSubReport(j).getDatabaseTables();
						for (int k = 0; k < databaseTables.getDatasourceCount(); k++)
						{
							databaseTables.getDatasource(k).setDataSourceConfiguration(configuration);
						}
					}
				}
				catch (global::java.io.IOException t)
				{
					BaseUtils.warning(t);
				}
				catch (ReportException t2)
				{
					BaseUtils.warning(t2);
				}
			}
			try
			{
				// User properties are created if they are absent, so the marker key can always be
				// stored. isCoreDataEngine and onEngineSavedInDesigner both depend on this key.
				global::java.util.Properties properties2 = engine.getUserProperties();
				if (properties2 == null)
				{
					engine.setUserProperties(properties2 = new global::java.util.Properties());
				}
				properties2.setProperty("coreDataSourceFile", url.toString());
			}
			catch (ReportException obj)
			{
				BaseUtils.warning(obj);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(327)]
		public static string createTableFileName(string table)
		{
			// The pattern \W+ strips every character that is not a letter, digit or underscore.
			// For example, "Order Details" gives "table_OrderDetails.columns". Names that differ
			// only in such characters, like "a-b" and "ab", map to the same file name, and an
			// all-symbol name gives "table_.columns".
			global::java.lang.StringBuilder val = new global::java.lang.StringBuilder();
			val.append("table_");
			val.append(global::java.lang.String.instancehelper_replaceAll(table, "\\W+", ""));
			val.append(".columns");
			return val.toString();
		}

		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/bc<*>;)Ljava/lang/String;")]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 162, 109, 100, 135 })]
		public static string getCoreFileKey(global::cytanor.report.ReportRendererBase renderer)
		{
			// Report id 0 is the main report and always maps to "maindata". Any other id gets a
			// key built from the id and the prompt hash in hex. For example, id 3 with hash 255
			// gives "subdata_3_ff", and a negative hash prints as 16 hex digits.
			int reportID = renderer.getEngine().getReportID();
			if (reportID == 0)
			{
				return "maindata";
			}
			return string.Concat("subdata_", reportID.ToString(), "_", global::java.lang.Long.toHexString(calculateVariableHash(renderer)));
		}

		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/bc<*>;)J")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 104, 162, 100, 104, 104, 107, 102, 104, 159,
			28, 106, 106, 127, 3, 106, 106, 111, 53, 169,
			111, 111, 107, 104, 22, 233, 69, 108, 122, 101,
			243, 41, 234, 90
		})]
		private static long calculateVariableHash(global::cytanor.report.ReportRendererBase renderer)
		{
			// This is a rolling polynomial hash with multiplier 2777, starting at 0. Each prompt
			// contribution is folded in as num*2777+x, so prompt order matters, and large products
			// wrap around in the default unchecked context. For example, a single string prompt
			// "ab" gives 97, then 97*2777+98 = 269467.
			long num = 0L;
			long num2 = 2777L;
			PromptField[] prompts = ReportHelpers.GetPromptFields(renderer);
			for (int i = 0; i < prompts.Length; i++)
			{
				PromptField val = prompts[i];
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("[CCcore] Prompt[" + i + "]=" + global::java.lang.String.valueOf(val.getValue()));
				}
				object value = val.getValue();
				// Numbers are reduced to 8 significant digits through their double value. Integer
				// 5 and Double 5.0 therefore add the same amount.
				if (value is global::java.lang.Number)
				{
					num = num * num2 + toNormalizedLong(((global::java.lang.Number)value).doubleValue(), 8);
					continue;
				}
				if (value is string)
				{
					string text = (string)value;
					for (int j = 0; j < global::java.lang.String.instancehelper_length(text); j++)
					{
						// Each character's code is added separately. An empty string adds nothing,
						// so it leaves the hash exactly as a null prompt would.
						num = num * num2 + (int)global::java.lang.String.instancehelper_charAt(text, j);
					}
					continue;
				}
				if (value is object[])
				{
					object[] array = (object[])(object[])value;
					for (int k = 0; k < array.Length; k++)
					{
						// Null array elements are skipped; the others add their own hashCode.
						if (array[k] != null)
						{
							num = num * num2 + global::java.lang.Object.instancehelper_hashCode(array[k]);
						}
					}
					continue;
				}
				if (value is global::java.util.Date)
				{
					// A Date is folded in through the hash of its string form, not its own
					// hashCode.
					num = num * num2 + global::java.lang.String.instancehelper_hashCode(global::java.lang.Object.instancehelper_toString(value));
					continue;
				}
				// A null prompt value leaves the hash unchanged; any other type adds its hashCode.
				if (value != null)
				{
					num = num * num2 + global::java.lang.Object.instancehelper_hashCode(value);
				}
			}
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 107, 98, 111, 121, 139, 112 })]
		public static long toNormalizedLong(double v, int precision)
		{
			// The result packs a decimal exponent into the upper 32 bits and a rounded mantissa
			// into the lower 32 bits.
			double num = global::java.lang.Math.log10(global::java.lang.Math.abs(v));
			if (num == double.NegativeInfinity || num < -300.0)
			{
				// Zero, and magnitudes below 1e-300, return 1<<32, which is exponent field 1 with
				// mantissa 0.
				return 4294967296L;
			}
			// The exponent is ceil(log10|v|) minus precision. For example, v=1234.5 with precision
			// 8 gives log10 of about 3.09, ceil 4, exponent -4.
			long num3 = global::IKVM.Runtime.ByteCodeHelper.d2i(global::java.lang.Math.ceil(num)) - precision;
			// The mantissa is v/10^exponent rounded; for 1234.5 that is 12345000, and the result
			// is (-4<<32)|12345000. A power of ten such as 1000 gives exponent -5 and mantissa
			// 100000000, which still fits in 32 bits. A negative mantissa keeps only its low 32
			// two's-complement bits.
			return num3 << 32 | 0xFFFFFFFFL & global::java.lang.Math.round(v / global::java.lang.Math.exp(global::java.lang.Math.log(10.0) * num3));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(41)]
		public CoreData()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 94, 98, 106, 127, 32, 105, 110, 116, 223,
			9, 255, 122, 60, 132, 102, 127, 13, 63, 98,
			236, 56, 255, 14, 73, 127, 118
		})]
		public static bool isCoreDataFile(global::java.io.File file)
		{
			// Returns true at the first entry whose name starts with "CoreData". It returns false
			// when no entry matches, or when the file cannot be opened or read as a zip.
			try
			{
				global::java.util.zip.ZipFile zipFile = new global::java.util.zip.ZipFile(file);
				try
				{
					global::java.util.Enumeration enumeration = zipFile.entries();
					while (enumeration.hasMoreElements())
					{
						global::java.util.zip.ZipEntry zipEntry = (global::java.util.zip.ZipEntry)enumeration.nextElement();
						if (global::java.lang.String.instancehelper_startsWith(zipEntry.getName(), DATA_DIRECTORY))
						{
							return true;
						}
					}
					return false;
				}
				finally
				{
					// Runs on every path, including the early return, so the archive is always
					// closed.
					zipFile.close();
				}
			}
			catch (global::java.io.IOException)
			{
				return false;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 89, 98, 104 })]
		public static bool isCoreDataEngine(Engine engine)
		{
			// True only when the "coreDataSourceFile" marker has been set, as
			// onLoadingReportWithCoreData does.
			global::java.util.Properties userProperties = engine.getUserProperties();
			return userProperties != null && userProperties.containsKey("coreDataSourceFile");
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 71, 66, 131, 105, 223, 20, 3, 98, 135,
			103, 114, 136, 127, 3, 148, 255, 17, 80, 255,
			160, 245, 45, 255, 82, 83, 255, 161, 233, 45,
			255, 40, 83, 159, 160, 123, 3, 99, 168
		})]
		public static void onEngineSavedInDesigner(Engine engine, global::java.io.File tempFile, global::java.io.File targetFile)
		{
			// Any failure while turning the marker into a URI is logged, and the method then does
			// nothing.
			global::java.net.URI uRI = null;
			try
			{
				if (engine.getUserProperties() != null)
				{
					uRI = global::cytanor.lib.util.IOFunctions.getFileURL(engine.getUserProperties().getProperty("coreDataSourceFile")).toURI();
				}
			}
			catch (global::java.lang.Exception ex)
			{
				BaseUtils.error(ex);
			}
			if (uRI != null)
			{
				// When the core data came from the very file being saved and a temp file is given,
				// the copy reads from tempFile. Otherwise source and target would be the same
				// archive.
				if (tempFile != null && uRI.equals(targetFile.toURI()))
				{
					uRI = tempFile.toURI();
				}
				try
				{
					// Both archives are opened as zip file systems. The target is closed before
					// the source, through the nested finally blocks.
					global::java.nio.file.FileSystem fileSystem = global::java.nio.file.FileSystems.newFileSystem(global::java.nio.file.Paths.get(uRI), (global::java.lang.ClassLoader)null);
					try
					{
						global::java.nio.file.FileSystem fileSystem2 = global::java.nio.file.FileSystems.newFileSystem(targetFile.toPath(), (global::java.lang.ClassLoader)null);
						try
						{
							// Only the CoreData subtree of the source is walked, and its relative
							// paths are reused unchanged in the target.
							global::java.nio.file.Path path = fileSystem.getPath(DATA_DIRECTORY, new string[0]);
							global::java.nio.file.Files.walkFileTree(path, new CoreData.CopyToFileSystemVisitor(fileSystem2));
						}
						finally
						{
							fileSystem2.close();
						}
					}
					finally
					{
						fileSystem.close();
					}
				}
				catch (global::java.io.IOException ex9)
				{
					// An IOException is logged and ends the copy. Files.copy without options
					// raises one when a target path already exists, leaving the entries copied so
					// far in place.
					BaseUtils.warning(ex9);
				}
				catch (global::java.lang.IllegalArgumentException ex10)
				{
					// Raised, for example, when the stored URI cannot be turned into a Path; it is
					// only logged.
					BaseUtils.warning(ex10);
				}
			}
		}

		/// <summary>
		/// Copies each directory and file it visits into TargetFileSystem under the same path
		/// string.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/nio/file/SimpleFileVisitor<Ljava/nio/file/Path;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, "onEngineSavedInDesigner", "(Lcytanor.report.Engine;Ljava.io.File;Ljava.io.File;)V")]
		[global::System.Runtime.CompilerServices.SpecialName]
		internal sealed class CopyToFileSystemVisitor : global::java.nio.file.SimpleFileVisitor
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::java.nio.file.FileSystem TargetFileSystem;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(299)]
			internal CopyToFileSystemVisitor(global::java.nio.file.FileSystem fs)
			{
				this.TargetFileSystem = fs;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 65, 162, 127, 6 })]
			private global::java.nio.file.FileVisitResult CopyPath(global::java.nio.file.Path p)
			{
				// p.toString() is resolved in the target file system, so "CoreData/x" in the
				// source becomes "CoreData/x" in the target.
				global::java.nio.file.Files.copy(p, this.TargetFileSystem.getPath(p.toString(), new string[0]), new global::java.nio.file.CopyOption[0]);
				return global::java.nio.file.FileVisitResult.CONTINUE;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
			[global::IKVM.Attributes.LineNumberTable(302)]
			public global::java.nio.file.FileVisitResult CopyFileWithAttributes(global::java.nio.file.Path p, global::java.nio.file.attribute.BasicFileAttributes bfa)
			{
				return this.CopyPath(p);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
			[global::IKVM.Attributes.LineNumberTable(307)]
			public global::java.nio.file.FileVisitResult CopyDirectory(global::java.nio.file.Path p, global::java.nio.file.attribute.BasicFileAttributes bfa)
			{
				return this.CopyPath(p);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(299)]
			public override global::java.nio.file.FileVisitResult visitFile(object p, global::java.nio.file.attribute.BasicFileAttributes bfa)
			{
				return this.CopyFileWithAttributes((global::java.nio.file.Path)p, bfa);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(299)]
			public override global::java.nio.file.FileVisitResult preVisitDirectory(object p, global::java.nio.file.attribute.BasicFileAttributes bfa)
			{
				// preVisitDirectory runs before a directory's contents are visited. Each directory
				// is therefore created in the target before its files are copied into it.
				return this.CopyDirectory((global::java.nio.file.Path)p, bfa);
			}
		}

		[global::System.Serializable]
		public class OrderedProperties : global::java.util.Properties
		{
			/// <summary>
			/// Insertion-ordered backing store; only the methods overridden here read or write it.
			/// </summary>
			[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Object;Ljava/lang/Object;>;")]
			private global::java.util.Map orderedMap;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void RunStaticInit()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 98, 105 })]
			public OrderedProperties()
			{
				orderedMap = new global::java.util.LinkedHashMap();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Ljava/lang/Object;Ljava/lang/Object;>;>;")]
			[global::IKVM.Attributes.LineNumberTable(102)]
			public override global::java.util.Set entrySet()
			{
				// Entries come back in first-insertion order because the backing map is a
				// LinkedHashMap.
				return this.orderedMap.entrySet();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.LineNumberTable(82)]
			public override object put(object key, object value)
			{
				// Re-putting an existing key replaces its value but keeps its original position,
				// and the previous value is returned.
				return this.orderedMap.put(key, value);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.LineNumberTable(87)]
			public override bool contains(object value)
			{
				// Follows the Hashtable rule that contains tests values, not keys.
				return this.orderedMap.containsValue(value);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(92)]
			public override bool containsValue(object value)
			{
				return this.orderedMap.containsValue(value);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.Signature("()Ljava/util/Enumeration<Ljava/lang/Object;>;")]
			[global::IKVM.Attributes.LineNumberTable(97)]
			public override global::java.util.Enumeration elements()
			{
				// Always throws, so callers must iterate through entrySet instead.
				throw new global::java.lang.UnsupportedOperationException();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 162, 110 })]
			public override void clear()
			{
				this.orderedMap.clear();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[global::IKVM.Attributes.LineNumberTable(112)]
			public override bool containsKey(object key)
			{
				return this.orderedMap.containsKey(key);
			}

			[global::IKVM.Attributes.HideFromJava]
			protected OrderedProperties(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
