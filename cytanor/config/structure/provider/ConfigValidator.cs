/*
 * Checks configuration values held in a shared settings object and records each problem it finds
 * by appending a ConfigValidationMsg to the list given to the constructor. Most checks have a
 * ConfigKey overload that reads the current value with settings.getValue and hands it to a
 * string-based overload that does the work, so both reach the same list. Each message carries a
 * type (Invalid, Restart or Warning), a text that is usually translated through
 * CoreSystemStructureProvider.INSTANCE, and the key. Many checks accept a null or empty value
 * without a message and leave required values to checkNotEmpty. The checks that return a bool give
 * the same pass or fail result to the caller as well.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.config.structure.core;
using cytanor.config.structure.model;
using cytanor.lib.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.math;
using java.net;
using java.nio.file;
using java.text;
using java.util;
using javax.mail.@internet;

namespace cytanor.config.structure.provider
{
	/// <summary>
	/// Keeps only the message list, the settings and a number formatter; every check appends to the
	/// list, and nothing here removes from it or reads it back.
	/// </summary>
	[SourceFile("SourceFile")]
	public class ConfigValidator : Object
	{
		/// <summary>
		/// Holds the caller's list by reference, so the caller sees the messages as soon as each
		/// check returns and can gather results from many checks in one list.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/ConfigValidationMsg;>;")]
		private ArrayList messages;

		/// <summary>
		/// Supplies current, original and pending values, the selected-configuration flag and the
		/// locale, and is passed to every translate call.
		/// </summary>
		private ConfigStructureSettings settings;

		/// <summary>
		/// Used only by the double overload of validateUnitNumberRange to print its bounds with at
		/// most two fraction digits.
		/// </summary>
		private NumberFormat numberFormat;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/ArrayList<Lcom/solrivik/config/structure/model/ConfigValidationMsg;>;Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			233,
			53,
			140,
			237,
			74,
			104,
			104
		})]
		public ConfigValidator(ArrayList messages, ConfigStructureSettings settings)
		{
			// getNumberInstance takes the JVM default locale, not settings.getLocale(), so the
			// grouping and decimal signs in range messages follow the process locale.
			this.numberFormat = NumberFormat.getNumberInstance();
			this.numberFormat.setMaximumFractionDigits(2);
			this.messages = messages;
			this.settings = settings;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			60,
			130,
			110,
			107
		})]
		public virtual void checkDirectoryExists(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			this.checkDirectoryExists(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			51,
			130,
			110,
			115,
			100,
			121,
			131
		})]
		public virtual bool checkWritableFilePossible(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			// The static helper returns an error text, or null when the path is usable; an empty
			// value also gives null and therefore true.
			string text = ConfigValidator.checkWritableFilePossible(value, this.settings.getLocale());
			bool result;
			if (text != null)
			{
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, text, key));
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			11,
			130,
			142,
			109,
			105,
			104,
			110,
			99
		})]
		public virtual void validateEmails(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			StringTokenizer stringTokenizer = new StringTokenizer(value ?? "", ";");
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				this.validateEmail(token, key.getKey());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			121
		})]
		public virtual void validateFileOrHttpURL(ConfigKey key)
		{
			// Relative paths are resolved against the process's current directory when no working
			// directory is given.
			this.validateFileOrHttpURL(key, new java.io.File(".").toPath());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			81,
			130,
			110,
			108,
			163,
			104,
			104,
			123,
			133,
			191,
			41,
			3,
			99,
			159,
			0
		})]
		public virtual bool validateHttpURL(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			// An unset value is valid here, because required values are checked separately.
			if (value == null || String.instancehelper_isEmpty(value))
			{
				return true;
			}
			try
			{
				// A value with no scheme, such as "example/page", throws MalformedURLException and
				// is reported in the catch block.
				java.net.URL url = new java.net.URL(value);
				string protocol = url.getProtocol();
				if (String.instancehelper_equals(protocol, "http") || String.instancehelper_equals(protocol, "https"))
				{
					return true;
				}
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, "Not supported protocol: " + protocol, key));
			}
			catch (MalformedURLException ex)
			{
				MalformedURLException i = ByteCodeHelper.MapException<MalformedURLException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(i), key));
			}
			// Reached after either kind of message is added, so false always comes with a message.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			125
		})]
		public virtual void validateNumberRange(ConfigKey key, long min, long max)
		{
			// Reads the value by ConfigKey but reports it under the key's string name.
			this.validateNumberRange(key.getKey(), this.settings.getValue(key), min, max);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			218,
			227,
			61,
			98,
			126,
			130,
			112,
			104,
			127,
			24,
			130,
			113,
			106,
			127,
			25,
			130
		})]
		public virtual void validateNumberRange(string key, string value, long min, long max)
		{
			try
			{
				BigDecimal bigDecimal = new BigDecimal(value ?? "");
				// BigDecimal compares exactly, so "10.5" against max 10 fails and no precision is
				// lost for large long bounds; a null value is read as "", which throws a
				// NumberFormatException that is reported below.
				if (bigDecimal.compareTo(new BigDecimal(min)) < 0)
				{
					// The bound is passed as text, so the message shows it without grouping, e.g.
					// 10000 as "10000".
					string @string = String.valueOf(min);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.min", new object[]
					{
						@string
					}), key));
				}
				else if (bigDecimal.compareTo(new BigDecimal(max)) > 0)
				{
					string string2 = String.valueOf(max);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.max", new object[]
					{
						string2
					}), key));
				}
			}
			catch (NumberFormatException ex)
			{
				NumberFormatException j = ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				// A value such as "abc" or an unset value ends here, with the exception's text as
				// the message instead of a range message.
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(j), key));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			37,
			98,
			127,
			3
		})]
		public virtual void checkNeedRestart(ConfigKey key)
		{
			// Compares the value being edited with the value loaded originally, so changing a
			// value and then changing it back gives no message.
			this.checkNeedRestart(key, this.settings.getValue(key), this.settings.getOriginalValue(key));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			7,
			130,
			108,
			127,
			20,
			131,
			191,
			1,
			3,
			98,
			159,
			30
		})]
		public virtual void validateEmail(string email, string configKey)
		{
			try
			{
				// Null or "" gets the translated empty message, not a parse error.
				if (email == null || String.instancehelper_length(email) == 0)
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.empty", new object[0]), configKey));
					return;
				}
				// The InternetAddress constructor parses the address and throws on bad syntax; the
				// object is discarded because only the parse matters.
				new InternetAddress(email);
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				Exception e2 = e;
				// The message joins the exception text with the address, e.g. "<parse error> in
				// bad@@host", using the untranslated exception text.
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, e2.getMessage() + " in " + email, configKey));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			57,
			98,
			112
		})]
		public virtual void checkDirectoryExists(ConfigKey key, string directory)
		{
			this.checkDirectoryExists(key.getKey(), directory);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			54,
			66,
			108,
			130,
			110,
			159,
			24
		})]
		public virtual void checkDirectoryExists(string key, string directory)
		{
			// A null or empty directory is accepted without a message.
			if (!(directory == null || String.instancehelper_isEmpty(directory)))
			{
				java.io.File file = new java.io.File(directory);
				// isDirectory is false both for a missing path and for a regular file, so both are
				// reported as directory not found.
				if (!file.isDirectory())
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "config.error.directorynotfound", new object[]
					{
						directory
					}), key));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			64,
			130,
			108,
			131,
			110,
			127,
			24,
			131
		})]
		public virtual bool checkFileExists(string filename, string key)
		{
			// An empty file name counts as valid and returns true with no message.
			bool flag = filename == null || String.instancehelper_isEmpty(filename);
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				java.io.File file = new java.io.File(filename);
				// isFile is false for a missing path and for a directory, so a directory name is
				// reported as file not found.
				if (!file.isFile())
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "config.error.filenotfound", new object[]
					{
						filename
					}), key));
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			35,
			162,
			141,
			141,
			206,
			113,
			103,
			223,
			16,
			227,
			61,
			99,
			103,
			135,
			181
		})]
		public virtual void checkNeedRestart(ConfigKey key, string currentValue, string originalValue)
		{
			// Objects.equals treats two nulls as equal, but null and "" as different, so clearing
			// an unset value still counts as a change.
			if (!Objects.equals(currentValue, originalValue))
			{
				bool flag2 = this.settings.isCurrentConfigurationSelected();
				// Changes to a configuration that is not the current one give no message unless
				// the manager is in recovery mode.
				if (flag2 || ConfigurationManager.isRecoveryMode())
				{
					ConfigValidationMsg.Type type;
					string message;
					try
					{
						// Integer.valueOf throws when the restart.exitcode property is missing or
						// not an integer, which drops to the Warning branch; only a property such
						// as "3" gives a translated Restart message.
						Integer.valueOf(java.lang.System.getProperty("restart.exitcode"));
						type = ConfigValidationMsg.Type.Restart;
						message = CoreSystemStructureProvider.INSTANCE.translate(this.settings, "restart.needed", new object[0]);
					}
					catch (System.Exception ex)
					{
						System.Exception ignored = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						type = ConfigValidationMsg.Type.Warning;
						// The fallback text is fixed English, not translated.
						message = "Restart needed";
					}
					this.messages.add(new ConfigValidationMsg(type, message, key));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			73,
			130,
			110
		})]
		public virtual bool checkNotEmpty(string key)
		{
			// Looks the value up by its string key, which is the path the ConfigKey overload also
			// takes.
			string value = this.settings.getValue(key);
			return this.checkNotEmpty(value, key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			70,
			98,
			113,
			127,
			20,
			131
		})]
		public virtual bool checkNotEmpty(string value, string key)
		{
			// The value is trimmed first, so "   " counts as empty and is reported just as null
			// is.
			bool flag = value == null || String.instancehelper_isEmpty(String.instancehelper_trim(value));
			bool result;
			if (flag)
			{
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.empty", new object[0]), key));
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			47,
			130,
			108,
			227,
			69,
			191,
			1,
			3,
			98,
			168,
			136,
			105,
			120,
			105,
			114,
			100,
			152,
			99,
			105,
			101,
			106,
			106,
			191,
			3,
			172
		})]
		public static string checkWritableFilePossible(string filename, Locale locale)
		{
			// A null result means no problem; an empty name is not treated as an error.
			bool flag = filename == null || String.instancehelper_isEmpty(filename);
			string result;
			if (flag)
			{
				result = null;
			}
			else
			{
				try
				{
					// Parsing the name as a Path catches syntax the file system rejects before any
					// File checks run, and returns the exception's user-facing text.
					Paths.get(filename, new string[0]);
				}
				catch (System.Exception ex)
				{
					System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					result = StringFunctions.getUserFriendlyErrorMessage(e);
					return result;
				}
				java.io.File file = new java.io.File(filename);
				// A directory can never be written as a file, so it is rejected even though it
				// exists.
				if (file.isDirectory())
				{
					result = CoreSystemStructureProvider.INSTANCE.translate(locale, "config.error.shouldNotBeADirectory", new object[0]);
				}
				else
				{
					if (file.isFile())
					{
						// An existing file must be writable; the path is taken from the file's
						// URI, so it is absolute.
						if (!Files.isWritable(Paths.get(file.toURI())))
						{
							result = CoreSystemStructureProvider.INSTANCE.translate(locale, "config.error.fileNotWriteable", new object[0]);
							return result;
						}
					}
					else
					{
						// For a file that does not exist yet, walks up the ancestors: if any
						// existing ancestor is a regular file, the path cannot be created. For
						// "/data/log.txt/out.csv" with log.txt a file, the message names log.txt's
						// absolute path. Missing ancestors are accepted, and a bare name like
						// "out.csv" has no parent, so the loop is skipped.
						for (java.io.File file2 = file.getParentFile(); file2 != null; file2 = file2.getParentFile())
						{
							if (file2.exists() && file2.isFile())
							{
								result = CoreSystemStructureProvider.INSTANCE.translate(locale, "config.error.notAValidPath", new object[]
								{
									file2.getAbsolutePath()
								});
								return result;
							}
						}
					}
					// Neither a writable existing file nor an unblocked new path adds anything, so
					// null signals success.
					result = null;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			25,
			97,
			67,
			104,
			100,
			152,
			103,
			110,
			113,
			130,
			103,
			109,
			127,
			15,
			106,
			43,
			169,
			99,
			213,
			101,
			130,
			136,
			100,
			124,
			140,
			107,
			110,
			255,
			63,
			78,
			230,
			52,
			99,
			107,
			142,
			107,
			231,
			71,
			227,
			58,
			99,
			107,
			142,
			127,
			17,
			231,
			46,
			236,
			85,
			102,
			159,
			37
		})]
		[Signature("(Lcom/solrivik/config/ConfigKey;ZLjava/lang/Class<*>;)V")]
		public virtual void validateClassName(ConfigKey key, bool multiClasses, java.lang.Class assignable)
		{
			// Each row holds candidate names, but only the first element of each row is used.
			string[][] array = null;
			bool flag = multiClasses;
			if (flag)
			{
				// In multi mode a pending changed value of type string[][] wins over the stored
				// string; when it is null the stored value is parsed instead.
				array = (string[][])this.settings.getChangedValue(key, ClassLiteral<string[][]>.Value);
			}
			if (array == null)
			{
				string value = this.settings.getValue(key);
				// A blank stored value means no class is set, so nothing is checked and no message
				// is added.
				if (value == null || String.instancehelper_isEmpty(String.instancehelper_trim(value)))
				{
					return;
				}
				if (flag)
				{
					// Splits on commas and semicolons, so "a.B, c.D;e.F" gives three names, which
					// are trimmed below.
					string[] array2 = String.instancehelper_split(value, "[,;]");
					array = new string[array2.Length][];
					for (int i = 0; i < array2.Length; i++)
					{
						array[i] = new string[]
						{
							array2[i]
						};
					}
				}
				else
				{
					// In single mode the whole value is one name, so "a.B,c.D" is looked up as one
					// class and fails.
					array = new string[][]
					{
						new string[]
						{
							value
						}
					};
				}
			}
			// An empty changed value gives no rows and no messages.
			if (array.Length != 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				int num = 0;
				string[][] array3 = array;
				for (int j = 0; j < array3.Length; j++)
				{
					string[] array4 = array3[j];
					string text = String.instancehelper_trim(array4[0]);
					try
					{
						java.lang.Class @class = LoaderUtils.classForName(text, this);
						// A null assignable skips the type check; each class that loads but has
						// the wrong type gets its own message, while load failures are collected
						// for one combined message.
						if (assignable != null && !assignable.isAssignableFrom(@class))
						{
							this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.class.assignable", new object[]
							{
								text,
								assignable
							}), key));
						}
					}
					catch (ClassNotFoundException ex)
					{
						ClassNotFoundException t = ByteCodeHelper.MapException<ClassNotFoundException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
						// Names are joined with ", "; failures other than ClassNotFoundException
						// also carry their error text, e.g. "a.X, b.Y: <error>".
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(", ");
						}
						stringBuilder.append(text);
						num++;
					}
					catch (System.Exception ex2)
					{
						System.Exception ex = ByteCodeHelper.MapException<System.Exception>(ex2, ByteCodeHelper.MapFlags.None);
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(", ");
						}
						stringBuilder.append(text + ": " + StringFunctions.getUserFriendlyErrorMessage(ex));
						num++;
					}
				}
				// num picks the key: one failure gives the singular text, two or more the plural,
				// with the joined list as the single argument.
				if (num > 0)
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, (num != 1) ? "error.validator.class.notfound.plural" : "error.validator.class.notfound", new object[]
					{
						stringBuilder
					}), key));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			92,
			130,
			110,
			108,
			130,
			131,
			104,
			104,
			110,
			99,
			110,
			138,
			127,
			44,
			226,
			81,
			230,
			49,
			131,
			111,
			106,
			223,
			9,
			3,
			163,
			108,
			105,
			109,
			196,
			105,
			159,
			29
		})]
		public virtual void validateFileOrHttpURL(ConfigKey key, Path workingDir)
		{
			string value = this.settings.getValue(key);
			// An unset value is valid, so nothing is checked.
			if (!(value == null || String.instancehelper_isEmpty(value)))
			{
				java.io.File file = null;
				try
				{
					// The value is first read as a URL; plain paths throw MalformedURLException
					// and are handled as paths in the catch block.
					java.net.URL uRL = new java.net.URL(value);
					string protocol = uRL.getProtocol();
					// Any protocol beginning with "http" returns at once, with no check that the
					// resource exists.
					if (String.instancehelper_startsWith(protocol, "http"))
					{
						return;
					}
					if (String.instancehelper_equals(protocol, "file"))
					{
						// A file URL becomes a File that the isFile check below tests.
						file = IOFunctions.getFile(uRL);
					}
					else
					{
						// Other protocols are rejected with fixed, untranslated text.
						this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, "Not supported protocol: " + protocol, key));
						return;
					}
				}
				catch (MalformedURLException ex)
				{
					MalformedURLException i = ByteCodeHelper.MapException<MalformedURLException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					try
					{
						// A relative path is resolved against workingDir; an absolute path leaves
						// file null here and is handled by the fallback below.
						Path path = Paths.get(value, new string[0]);
						if (!path.isAbsolute())
						{
							file = workingDir.resolve(path).toFile();
						}
					}
					catch (System.Exception ex2)
					{
						// Path syntax errors are ignored, leaving file null so that the raw value
						// is tried as a File.
						Exception ignored = ByteCodeHelper.MapException<Exception>(ex2, ByteCodeHelper.MapFlags.None);
						if (ignored == null)
						{
							throw;
						}
					}
					// The raw value, resolved against the process directory, is used when no
					// candidate exists, or when it exists and the workingDir candidate does not.
					// With workingDir "/opt/app" and value "conf/a.xml", ./conf/a.xml is used only
					// if /opt/app/conf/a.xml is missing and ./conf/a.xml exists; if neither
					// exists, the /opt/app path is named in the message.
					if (file == null || !file.exists())
					{
						java.io.File file2 = new java.io.File(value);
						if (file == null || file2.exists())
						{
							file = file2;
						}
					}
				}
				// The message shows the absolute path of the candidate chosen above, so the user
				// sees where the file was looked for.
				if (!file.isFile())
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "config.error.filenotfound", new object[]
					{
						file.getAbsolutePath()
					}), key));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			252,
			66,
			191,
			5,
			3,
			98,
			158
		})]
		public virtual void validateURL(string urlStr, ConfigKey key)
		{
			try
			{
				// Only whether the trimmed text parses as a URL is checked; the protocol is not
				// limited and nothing is contacted.
				new URL(String.instancehelper_trim(urlStr));
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(e), key));
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			219,
			227,
			61,
			98,
			126,
			130,
			105,
			127,
			35,
			127,
			24,
			130,
			106,
			127,
			38,
			127,
			25,
			130
		})]
		public virtual void validateUnitNumberRange(string key, string value, double min, double max, string unit)
		{
			try
			{
				// A null value is parsed as "", which throws and is reported as a parse error;
				// parseDouble also accepts forms such as "1e3".
				double num = java.lang.Double.parseDouble(value ?? "");
				if (num < min)
				{
					// The bound is formatted with numberFormat and followed by the unit after a
					// space, e.g. min 0.25 with unit "s" gives "0.25 s".
					string string2 = (unit != null) ? (this.numberFormat.format(min) + " " + unit) : this.numberFormat.format(min);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.min", new object[]
					{
						string2
					}), key));
					return;
				}
				if (num > max)
				{
					string string3 = (unit != null) ? (this.numberFormat.format(max) + " " + unit) : this.numberFormat.format(max);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.max", new object[]
					{
						string3
					}), key));
				}
			}
			catch (NumberFormatException ex)
			{
				NumberFormatException t = ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(t), key));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			66,
			223,
			6,
			227,
			61,
			98,
			126,
			130,
			101,
			127,
			16,
			127,
			24,
			130,
			101,
			127,
			17,
			127,
			25,
			130
		})]
		public virtual void validateUnitNumberRangeWholeNumbers(ConfigKey key, long min, long max, string unit)
		{
			try
			{
				// parseLong rejects decimals such as "1.5", surrounding spaces and null, all of
				// which are reported through the catch block.
				long num = java.lang.Long.parseLong(this.settings.getValue(key));
				if (num < min)
				{
					// Unlike the double overload, bounds are printed without numberFormat, so
					// 10000 shows as "10000 MB" with no grouping.
					string text = (unit != null) ? (min + " " + unit) : java.lang.String.valueOf(min);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.min", new object[]
					{
						text
					}), key));
					return;
				}
				if (num > max)
				{
					string string2 = (unit != null) ? (max + " " + unit) : java.lang.String.valueOf(max);
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.range.max", new object[]
					{
						string2
					}), key));
				}
			}
			catch (NumberFormatException ex)
			{
				NumberFormatException t = ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(t), key));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			130,
			127,
			2
		})]
		public virtual void validateUnitNumberRange(ConfigKey key, double min, double max, string unit)
		{
			this.validateUnitNumberRange(key.getKey(), this.settings.getValue(key), min, max, unit);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			98,
			98,
			110,
			103,
			98,
			106,
			127,
			31,
			106,
			159,
			29
		})]
		public virtual void validateStringLength(ConfigKey key, int minLength, int maxLength)
		{
			string value = this.settings.getValue(key);
			// A null value is accepted only when minLength is 0; with a higher minimum a null
			// value is reported as too short.
			if (!(value == null && minLength == 0))
			{
				// Length counts UTF-16 chars; with min 3 and max 5, "ab" gives the min message and
				// "abcdef" the max message, and "" with min 1 is also too short.
				if (value == null || String.instancehelper_length(value) < minLength)
				{
					this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.stringlength.min", new object[]
					{
						Integer.valueOf(minLength)
					}), key));
				}
				else
				{
					if (String.instancehelper_length(value) > maxLength)
					{
						this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, CoreSystemStructureProvider.INSTANCE.translate(this.settings, "error.validator.stringlength.max", new object[]
						{
							Integer.valueOf(maxLength)
						}), key));
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(269)]
		public virtual bool checkNotEmpty(ConfigKey key)
		{
			// Goes through the string-key overload, so the value is looked up by the key's name.
			return this.checkNotEmpty(key.getKey());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(303)]
		public virtual bool checkFileExists(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			// An empty value passes with true, as in the string overload.
			return this.checkFileExists(value, key.getKey());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			28,
			129,
			67,
			108
		})]
		public virtual void validateClassName(ConfigKey key, bool multiClasses)
		{
			// Passes a null type, so classes are only checked for loading, not for assignability.
			this.validateClassName(key, multiClasses, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			3,
			98,
			142,
			104,
			100,
			153
		})]
		public virtual void validateLocale(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			// LocaleUtils returns an error text or null, and the text is used as the message
			// without translation.
			string text = LocaleUtils.checkLocaleString(value);
			if (text != null)
			{
				this.messages.add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, text, key));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			0,
			130,
			110,
			108,
			130,
			107
		})]
		public virtual void validateURL(ConfigKey key)
		{
			string value = this.settings.getValue(key);
			// An empty value is skipped here, because the string overload would report it as a
			// malformed URL.
			if (!(value == null || String.instancehelper_isEmpty(value)))
			{
				this.validateURL(value, key);
			}
		}
	}
}
