/*
 * Chooses and creates a storage folder on disk for one configuration, and hands out
 * FilePersistence objects rooted in it. The constructor builds the folder name from the core
 * plugin id (or defaultAppName) plus the configuration's scope and normalized name. initFolder
 * then asks getDefaultBasePath for the first usable base directory in a fixed fallback chain and
 * creates the named subfolder beneath it. getUsableFolder and isUsableBasePath vet each candidate,
 * and normalizeName makes configuration names safe for file names. For the temporary
 * configuration, the folder name carries a timestamp, and a shutdown finalizer deletes the folder
 * when the process shuts down.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using cytanor.cache.shutdown;
using cytanor.classloader;
using cytanor.config;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.persistence;
using cytanor.plugin;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.nio.@file;
using java.nio.@file.attribute;
using java.util;


namespace cytanor.persistence.@file
{
	[SourceFile("SourceFile")]
	public class FilePersistenceFactory : Object
	{
		/// <summary>
		/// When non-null, replaces the core plugin id as the prefix of every folder name built by
		/// the constructor; it is read only at construction time.
		/// </summary>
		protected internal static string defaultAppName;

		/// <summary>
		/// Holds only the plugin or default prefix until the end of the constructor, which appends
		/// "_" plus the scope and name part; initFolder and isUsableBasePath rely on that full
		/// value.
		/// </summary>
		private string appName;

		/// <summary>
		/// Assigned by initFolder during construction; createInstance and the shutdown finalizer
		/// both read it afterwards.
		/// </summary>
		private Path folder;

		private Configuration configuration;

		/// <summary>
		/// Gives the nested shutdown finalizer access to the private folder of the factory it
		/// belongs to.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(27)]
		internal static Path accessFolder(FilePersistenceFactory filePersistenceFactory)
		{
			return filePersistenceFactory.folder;
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 66, 105, 110, 105, 142, 105, 159, 17,
			104, 127, 13
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		internal virtual void initFolder()
		{
			// The configured path is honoured here, so a valid APP_DATA_PATH setting takes
			// priority over every built-in location.
			Path basePath = this.getDefaultBasePath(true);
			Path path = basePath.resolve(this.appName);
			if (!FilePersistenceFactory.isWritableDirectory(path))
			{
				// createDirectories also builds any missing parents. The second check catches a
				// folder that exists but is read-only, which the call would not correct.
				Files.createDirectories(path, new FileAttribute[0]);
			}
			if (!FilePersistenceFactory.isWritableDirectory(path))
			{
				throw new IllegalStateException(new StringBuilder().append("app folder '").append(path).append("' could not be created").toString());
			}
			this.folder = path;
			// Logged as a status line so the chosen location shows up in the configuration log.
			LogManager.getConfigLogger().status(new StringBuilder().append("Initializing persistence in folder ").append(this.folder).toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 66, 131, 114, 110, 105, 136, 105, 114,
			110, 191, 2, 191, 32, 31, 5, 99, 223, 2,
			106, 247, 70, 3, 99, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Path getUsableFolder(string parent, string child)
		{
			// Null is the signal callers use to try the next candidate, so every rejection path
			// below leaves or sets null instead of throwing.
			Path result = null;
			try
			{
				// An unset environment variable or property arrives as null, so that location is
				// skipped quietly.
				if (parent != null && !String.instancehelper_isEmpty(parent))
				{
					Path path = Paths.@get(parent, new string[0]);
					if (!FilePersistenceFactory.isWritableDirectory(path))
					{
						result = null;
					}
					else
					{
						result = path.resolve(child);
						if (!Files.isDirectory(result, new LinkOption[0]))
						{
							// Only a single level is created, because the parent has already been
							// confirmed to be a writable directory.
							Files.createDirectory(result, new FileAttribute[0]);
							// Runs only when the child folder was newly created under ProgramData.
							// It grants the given group write and modify rights, inherited by
							// files and subfolders, so other accounts can use a folder created by
							// one user. The call is not waited on, and a launch failure is only
							// logged.
							if (String.instancehelper_equals(parent, java.lang.System.getenv("ProgramData")) && Files.isDirectory(result, new LinkOption[0]))
							{
								try
								{
									Runtime.getRuntime().exec(new string[]
									{
										"C:\\Windows\\System32\\icacls.exe",
										String.valueOf(result),
										"/grant",
										"*S-1-5-32-545:(OI)(CI)(W,M)"
									});
								}
								catch (IOException x)
								{
									IOException ex = ByteCodeHelper.MapException<IOException>(x, ByteCodeHelper.MapFlags.NoRemapping);

									IOException grantError = ex;
									LogManager.getConfigLogger().error(grantError);
								}
							}
						}
						// The child folder must also be writable, and any existing app subfolder
						// inside it must be writable too; otherwise the next fallback is tried.
						if (!this.isUsableBasePath(result))
						{
							result = null;
						}
					}
				}
			}
			catch (IOException thrown)
			{
				// Any IO failure, such as losing a race to create the folder or being denied
				// permission, simply rejects this candidate.
				IOException ex = ByteCodeHelper.MapException<IOException>(thrown, ByteCodeHelper.MapFlags.NoRemapping);

				return null;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 82, 66, 105, 110, 111, 131, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isUsableBasePath(Path p)
		{
			bool result;
			if (FilePersistenceFactory.isWritableDirectory(p))
			{
				Path path = p.resolve(this.appName);
				// A missing app subfolder still counts as usable, because initFolder creates it
				// later.
				if (!Files.exists(path, new LinkOption[0]))
				{
					result = true;
				}
				else
				{
					result = FilePersistenceFactory.isWritableDirectory(path);
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		[LineNumberTable(256)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isWritableDirectory(Path p)
		{
			// Both tests are required: a writable plain file, or a directory that cannot be
			// written, is rejected.
			return Files.isDirectory(p, new LinkOption[0]) && Files.isWritable(p);
		}

		[LineNumberTable(133)]
		protected internal virtual Configuration getCurrentConfiguration()
		{
			return this.configuration;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 161, 67, 99, 103, 104, 121, 148, 115,
			106, 220, 3, 99, 205, 100, 151, 100, 151, 100,
			151, 135, 109, 106, 121, 148, 100, 255, 14, 70,
			227, 60, 99, 109, 237, 69, 100, 151, 100, 183,
			100, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Path getDefaultBasePath(bool applyConfigSetting)
		{
			Path path = null;
			// When false, the configured path is skipped and only the built-in fallback chain is
			// used.
			if (applyConfigSetting)
			{
				Configuration currentConfiguration = this.getCurrentConfiguration();
				string text = (currentConfiguration == null) ? null : currentConfiguration.@get(ConfigKey.APP_DATA_PATH.getKey(), null);
				if (text != null && !String.instancehelper_isEmpty(String.instancehelper_trim(text)))
				{
					try
					{
						// The configured path is used as the base directly, with no fixed child
						// folder added, unlike every fallback below.
						path = Paths.@get(String.instancehelper_trim(text), new string[0]);
						if (!this.isUsableBasePath(path))
						{
							path = null;
						}
					}
					catch (System.Exception x)
					{
						Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
						if (ex == null)
						{
							throw;
						}

						Exception ex2 = ex;
						// A bad configured path is logged and the fallbacks are tried instead of
						// failing.
						LogManager.getConfigLogger().error(ex2);
					}
				}
			}
			if (path == null)
			{
				// Fallback order: ProgramData, APPDATA, a hidden folder in the user's home, a
				// web-app location, the working directory, then the temp directory. The first
				// candidate that passes getUsableFolder wins.
				path = this.getUsableFolder(java.lang.System.getenv("ProgramData"), "solrivik software");
			}
			if (path == null)
			{
				path = this.getUsableFolder(java.lang.System.getenv("APPDATA"), "solrivik software");
			}
			if (path == null)
			{
				path = this.getUsableFolder(java.lang.System.getProperty("user.home"), ".solrivik software");
			}
			if (path == null)
			{
				try
				{
					URL url = BaseLocator.getBaseDirectory().getURL();
					File file = IOFunctions.getFile(url);
					// When the base directory sits directly inside a folder named "webapps", a
					// shared ".persistence" folder is placed in that folder first; otherwise, or
					// if that fails, one is placed inside the base directory itself.
					if (String.instancehelper_equalsIgnoreCase("webapps", file.getParentFile().getName()))
					{
						path = this.getUsableFolder(file.getParent(), ".persistence");
					}
					if (path == null)
					{
						path = this.getUsableFolder(file.toString(), ".persistence");
					}
				}
				catch (System.Exception thrown)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(thrown, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}

					Exception ex3 = ex;
					if (LogManager.getConfigLogger().isWarning())
					{
						LogManager.getConfigLogger().warn(ex3);
					}
				}
			}
			if (path == null)
			{
				path = this.getUsableFolder(java.lang.System.getProperty("user.dir"), ".persistence");
			}
			if (path == null)
			{
				path = this.getUsableFolder(java.lang.System.getProperty("java.io.tmpdir"), "solrivik-software");
			}
			if (path == null)
			{
				// Reached only when every candidate was rejected; initFolder, and with it the
				// constructor, fail with this error.
				throw new IllegalStateException("no usable directory found");
			}
			return path;
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 161, 67, 103, 111, 105, 127, 20, 107,
			100, 106, 105, 242, 57, 234, 74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string normalizeName(string name, bool stripSpecialChars)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < String.instancehelper_length(name); i++)
			{
				int num = String.instancehelper_charAt(name, i);
				// Keeps ASCII digits, letters, space, hyphen, underscore and period unchanged.
				bool flag = (num >= 48 && num <= 57)
					|| (num >= 65 && num <= 90)
					|| (num >= 97 && num <= 122)
					|| num == 32
					|| num == 45
					|| num == 95
					|| num == 46;
				if (flag)
				{
					stringBuilder.append((char)num);
				}
				else
				{
					// With stripSpecialChars set, other characters are dropped. Otherwise they
					// become "#" followed by their numeric value, or by their code when they have
					// none; for example "a/b" becomes "a#47b".
					if (!stripSpecialChars)
					{
						stringBuilder.append('#');
						int numericValue = Character.getNumericValue((char)num);
						stringBuilder.append((numericValue < 0) ? num : numericValue);
					}
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 162, 105, 127, 0, 105, 241, 69, 103,
			106, 101, 159, 7, 106, 107, 127, 10, 100, 114,
			102, 113, 127, 13, 127, 7, 100, 159, 1, 100,
			191, 11, 159, 20, 167, 101, 238, 79
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public FilePersistenceFactory(string recoveryConfiguration)
		{
			// Checked before the configuration part is added, so a missing prefix fails early.
			appName = ((FilePersistenceFactory.defaultAppName != null) ? FilePersistenceFactory.defaultAppName : ServerPluginManager.getInstance().getCorePluginId());
			if (appName == null)
			{
				throw new IllegalStateException("Core plugin is not set");
			}
			string property;
			string normalizeName;
			bool isCurrentConfig;
			if (recoveryConfiguration != null)
			{
				// Only the first "/" splits the name. For example, "User/my/Config" gives scope
				// "User" and name "my/Config", which is normalized to "my#47Config". The scope
				// part is used as is.
				int num = String.instancehelper_indexOf(recoveryConfiguration, 47);
				if (num < 0)
				{
					throw new IllegalArgumentException(new StringBuilder().append("The configuration name must be in the format scope/name, e.g. User/myConfig: ").append(recoveryConfiguration).toString());
				}
				string scope = String.instancehelper_substring(recoveryConfiguration, 0, num);
				string name = String.instancehelper_substring(recoveryConfiguration, num + 1);
				normalizeName = new StringBuilder().append(scope).append("_").append(FilePersistenceFactory.normalizeName(name, false)).toString();
				isCurrentConfig = false;
				this.configuration = ConfigurationManager.getInstance().@get(recoveryConfiguration);
			}
			else
			{
				this.configuration = ConfigurationManager.getInstance().getCurrent();
				property = new StringBuilder().append(ConfigurationManager.getScopeName(this.configuration.getScope())).append("_").toString();
				// Only the temporary configuration gets a millisecond timestamp suffix. This gives
				// each run its own folder, which is why only this case registers the deleting
				// finalizer below.
				if (this.configuration.getScope() == Configuration.SCOPE_TEMP && Objects.equals(this.configuration.getName(), Configuration.NAME_TEMP))
				{
					isCurrentConfig = true;
					normalizeName = new StringBuilder().append(property).append(java.lang.System.currentTimeMillis()).toString();
				}
				else
				{
					isCurrentConfig = false;
					normalizeName = new StringBuilder().append(property).append(FilePersistenceFactory.normalizeName(this.configuration.getName(), false)).toString();
				}
			}
			// For example, prefix "core" with "User/myConfig" gives the folder name
			// "core_User_myConfig".
			this.appName = new StringBuilder().append(this.appName).append("_").append(normalizeName).toString();
			// Must run after appName is complete, because isUsableBasePath and initFolder resolve
			// the final name.
			this.initFolder();
			if (isCurrentConfig)
			{
				ShutdownManager.add(new FilePersistenceFactory.FileShutdownFinalizer(this));
			}
		}

		[LineNumberTable(101)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual FilePersistence createInstance()
		{
			// Each call returns a new FilePersistence over the same folder set during
			// construction.
			return new FilePersistence(this.folder.toFile());
		}

		[SpecialName]
		[Implements(new string[]
		{
			"cytanor.cache.shutdown.ShutdownFinalizer"
		})]
		[EnclosingMethod(null, "<init>", "(Ljava.lang.String;)V")]
		internal class FileShutdownFinalizer : Object, ShutdownFinalizer, Comparable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal FilePersistenceFactory factory;

			[LineNumberTable(78)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FileShutdownFinalizer(FilePersistenceFactory fpf)
			{
				this.factory = fpf;
			}

			[LineNumberTable(new byte[]
			{
				159, 122, 130, 191, 4, 3, 98, 140
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void onShutdown()
			{
				try
				{
					// Deletes the folder chosen by initFolder. A failure is written to standard
					// error instead of the log, so shutdown continues.
					IOFunctions.deleteDir(FilePersistenceFactory.accessFolder(this.factory));
				}
				catch (IOException x)
				{
					IOException ex = ByteCodeHelper.MapException<IOException>(x, ByteCodeHelper.MapFlags.NoRemapping);

					IOException ex2 = ex;
					Throwable.instancehelper_printStackTrace(ex2, java.lang.System.err);
				}
			}

			[LineNumberTable(89)]
			public virtual int order()
			{
				// A fixed rank that the shutdown manager uses through compareTo to order this
				// finalizer among others.
				return 1000;
			}

			[HideFromJava]
			public virtual int compareTo(object obj)
			{
				// Both compareTo overloads and the IComparable bridge delegate to the
				// ShutdownFinalizer default comparison.
				return ShutdownFinalizer.__DefaultMethods.compareTo(this, obj);
			}

			[HideFromJava]
			public virtual int compareTo(ShutdownFinalizer finalizer)
			{
				return ShutdownFinalizer.__DefaultMethods.compareTo(this, finalizer);
			}

			int System.IComparable.CompareTo(object obj)
			{
				return compareTo(obj);
			}
		}
	}
}
