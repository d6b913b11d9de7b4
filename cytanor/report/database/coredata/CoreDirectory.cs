/*
 * Holds where the core data lives and the configured core file path, both read from config keys,
 * and turns a raw configured path into a normalized name. When the CORE_FILE value is set,
 * CorePathValue.setValue makes the path absolute and creates the directories it needs. It records
 * the resulting folder in the shared static coreDirectory field through the internal accessors,
 * then stores the path with a trailing dot. GetCoreFileName and GetCoreDirectory read back those
 * two results, and GetLogDataEnabled reads the LOG_DATA flag.
 */
namespace cytanor.report.database.coredata
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class CoreDirectory : global::java.lang.Object
	{
		/// <summary>
		/// The separator followed by "CCcore", e.g. "/CCcore" on Unix. setValue checks paths for
		/// this suffix and appends it to directories.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static string coreFolderName;

		/// <summary>
		/// Shared by the outer class and CorePathValue. It stays null until a setValue call has
		/// assigned it.
		/// </summary>
		private static global::java.io.File coreDirectory;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static global::cytanor.config.ConfigValue coreFile;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static global::cytanor.config.ConfigValue logData;

[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

/// <summary>
/// Unboxes the LOG_DATA config value to a primitive bool.
/// </summary>
[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(70)]
		public static bool GetLogDataEnabled()
		{
			return ((global::java.lang.Boolean)logData.get()).booleanValue();
		}

[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(78)]
		public static string GetCoreFileName()
		{
			// Returns the string that setValue built with a trailing '.', not the raw configured
			// text.
			return (string)coreFile.get();
		}

		[global::IKVM.Attributes.LineNumberTable(86)]
		public static global::java.io.File GetCoreDirectory()
		{
			return coreDirectory;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		internal static global::java.io.File SetCoreDirectory(global::java.io.File f)
		{
			// Assigns the field and returns the new value. setValue calls this several times to
			// replace the directory step by step.
			return coreDirectory = f;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		internal static global::java.io.File GetCurrentDirectory()
		{
			// Reads the same field as GetCoreDirectory. The nested class reads the intermediate
			// directory through it while setValue is rewriting it.
			return coreDirectory;
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		internal static string GetCoreFolderName()
		{
			return coreFolderName;
		}

		/// <summary>
		/// Builds coreFolderName before coreFile, so the suffix is already in place for any
		/// setValue call reached afterwards. logData is a plain ConfigValue with no path handling.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 223, 5, 245, 96 })]
		static CoreDirectory()
		{
			coreFolderName = new global::java.lang.StringBuilder().append(global::java.io.File.separator).append("CCcore").toString();
			global::cytanor.report.database.coredata.CoreDirectory.CorePathValue.Initialize();
			coreFile = new global::cytanor.report.database.coredata.CoreDirectory.CorePathValue(global::cytanor.config.ConfigKey.CORE_FILE);
			global::cytanor.config.ConfigValue.__clinit__();
			logData = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.LOG_DATA);
		}

		internal CoreDirectory() { }

		/// <summary>
		/// Config value for CORE_FILE that normalizes the path and, as a side effect of being set,
		/// updates CoreDirectory's directory.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal sealed class CorePathValue : global::cytanor.config.ConfigValue
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void Initialize()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(24)]
			internal CorePathValue(global::cytanor.config.ConfigKey ck)
				: base(ck)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws("java.lang.IllegalArgumentException")]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 108, 136, 109, 145, 109, 122, 113, 145, 109, 140, 109, 127, 9, 141, 104, 114, 113, 172, 122, 106 })]
			protected internal override void setValue([global::IKVM.Attributes.DynamicAnnotation(new object[]{ (byte)64, "Ljavax/annotation/Nullable;" })]string strValue)
			{
				// Null or empty input falls back to the relative name "CCcore", which is resolved
				// against the working directory below.
				if ((object)strValue == null || global::java.lang.String.instancehelper_isEmpty(strValue))
				{
					strValue = "CCcore";
				}
				global::cytanor.report.database.coredata.CoreDirectory.SetCoreDirectory(new global::java.io.File(strValue));
				// Making the path absolute lets getParentFile work even for a bare name like
				// "CCcore", whose relative form has a null parent.
				global::cytanor.report.database.coredata.CoreDirectory.SetCoreDirectory(global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().getAbsoluteFile());
				strValue = global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().getPath();
				// A path that names the core folder itself but is not yet a directory, e.g.
				// "/data/CCcore", is treated as a file prefix. The directory becomes "/data" and
				// is created, and the stored value stays "/data/CCcore".
				if (global::java.lang.String.instancehelper_endsWith(strValue, global::cytanor.report.database.coredata.CoreDirectory.GetCoreFolderName()) && !global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().isDirectory())
				{
					global::cytanor.report.database.coredata.CoreDirectory.SetCoreDirectory(global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().getParentFile());
					global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().mkdirs();
				}
				else
				{
					// Any other path is taken as the directory that holds the core folder, and it
					// is created if missing.
					if (!global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().exists())
					{
						global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().mkdirs();
					}
					if (global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().isDirectory())
					{
						// For a directory such as "/data/reports", the value becomes
						// "/data/reports/CCcore".
						strValue = new global::java.lang.StringBuilder().append(global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().getAbsolutePath()).append(global::cytanor.report.database.coredata.CoreDirectory.GetCoreFolderName()).toString();
					}
					else if (!global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().isFile())
					{
						// Reached when the path is neither a directory nor a file after mkdirs.
						// The value falls back to "CCcore", and its parent, the working directory,
						// becomes coreDirectory and is created. When the path is an existing file,
						// neither branch runs, so coreDirectory is that file and the value keeps
						// its path.
						strValue = "CCcore";
						global::cytanor.report.database.coredata.CoreDirectory.SetCoreDirectory(new global::java.io.File(strValue).getAbsoluteFile());
						global::cytanor.report.database.coredata.CoreDirectory.SetCoreDirectory(global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().getParentFile());
						global::cytanor.report.database.coredata.CoreDirectory.GetCurrentDirectory().mkdirs();
					}
				}
				// The trailing dot gives e.g. "/data/reports/CCcore." before the value is handed
				// to the base ConfigValue.
				strValue = new global::java.lang.StringBuilder().append(strValue).append('.').toString();
				base.setValue(strValue);
			}

			[global::IKVM.Attributes.HideFromJava]
			static CorePathValue() { global::cytanor.config.ConfigValue.__clinit__(); }
		}

	}

}
