/*
 * Collects hardware identifiers for the current machine by running platform tools and parsing
 * their text output, then caches the result for the process. get fills the cache once through
 * collectIds, which chooses a Windows, Mac or Linux path. On Windows and Linux each source is
 * tried in turn only while the shared list is still empty. Every collector appends to the list it
 * is given, drops values shorter than MIN_LENGTH, and logs exceptions at debug level instead of
 * throwing, so a machine with no readable source yields an empty list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using IKVM.Attributes;

namespace cytanor.config
{
	[SourceFile("SourceFile")]
	public class SystemID : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		public SystemID()
		{
		}

		/// <summary>
		/// Returns a new copy so callers can change it without touching the cache. An empty result
		/// is still non-null, so it is not recomputed on later calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 104, 139
		})]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static java.util.List get()
		{
			if (ids == null)
			{
				ids = cytanor.config.SystemID.collectIds();
			}
			return new java.util.ArrayList(ids);
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 103, 104, 105, 104, 137,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		private static java.util.List collectIds()
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			if (cytanor.lib.core.OS.isWindows())
			{
				cytanor.config.SystemID.collectWindowsIds(arrayList);
			}
			else if (cytanor.lib.core.OS.isMac())
			{
				cytanor.config.SystemID.collectMacIds(arrayList);
			}
			else
			{
				cytanor.config.SystemID.collectLinuxIds(arrayList);
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 113, 105, 145, 105, 108,
			100, 135, 191, 19
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectWindowsIds(java.util.List l)
		{
			// Sources in priority order: baseboard serial, then BIOS serial, then the volume
			// serial of the system drive.
			cytanor.config.SystemID.readWmicValue(l, "WMIC baseboard GET SerialNumber", "SerialNumber");
			if (l.size() == 0)
			{
				cytanor.config.SystemID.readWmicValue(l, "WMIC bios GET SerialNumber", "SerialNumber");
			}
			if (l.size() == 0)
			{
				string str = java.lang.System.getenv("SystemDrive");
				// SystemDrive is used only if it is a single drive letter and colon such as "D:",
				// because it is concatenated into the WHERE clause; anything else falls back to
				// "C:".
				if (str == null || !Regex.IsMatch(str, "^[A-Za-z]:$"))
				{
					str = "C:";
				}
				cytanor.config.SystemID.readWmicValue(l, "WMIC logicaldisk WHERE name='" + str + "' GET VolumeSerialNumber", "VolumeSerialNumber");
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 66, 103, 105, 116, 108, 105,
			115, 105, 111, 137, 107, 131, 106, 131,
			126, 255, 126, 49, 255, 18, 79, 191,
			116, 3, 99, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/lang/String;Ljava/lang/String;)V")]
		private static void readWmicValue(java.util.List l, string str1, string str2)
		{
			// Splits the output of command str1 into whitespace-separated tokens and finds the
			// first token equal to str2, ignoring case. It takes the token after that one,
			// skipping a lone "=" so that both "Name Value" and "Name = Value" layouts work. For
			// example, the tokens "SerialNumber ABC123" add "ABC123". The search stops after the
			// first match, whether or not that value was long enough.
			try
			{
				java.lang.Process process = java.lang.Runtime.getRuntime().exec(str1);
				java.util.Scanner scanner = new java.util.Scanner(process.getInputStream());
				try
				{
					while (scanner.hasNext())
					{
						string token = (string)scanner.next();
						if (string.Equals(str2, token, StringComparison.OrdinalIgnoreCase) && scanner.hasNext())
						{
							string value = (string)scanner.next();
							if (value.Equals("="))
							{
								// If the output ends right after "=", next throws, and the catch
								// below logs the exception.
								value = (string)scanner.next();
							}
							if (value.Length < MIN_LENGTH)
							{
								break;
							}
							l.add(value);
							break;
						}
					}
				}
				finally
				{
					scanner.close();
				}
			}
			catch (System.Exception ex)
			{
				// Covers a tool that cannot be started or output that cannot be parsed; the list
				// keeps whatever it already held.
				cytanor.logging.LogManager.getApplicationLogger().debug(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 130, 103, 109, 148, 108, 127,
			2, 118, 107, 131, 106, 187, 255, 126,
			52, 255, 18, 76, 191, 116, 3, 99,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectMacIds(java.util.List l)
		{
			try
			{
				// Only the first line containing "Serial Number" is used, taking the trimmed text
				// after the first colon. For example, "Serial Number (system): C02XYZ" gives
				// "C02XYZ".
				java.lang.Process process = java.lang.Runtime.getRuntime().exec("/usr/sbin/system_profiler SPHardwareDataType");
				java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new cytanor.lib.io.UTF8StreamReader(process.getInputStream()));
				try
				{
					string text;
					while ((text = bufferedReader.readLine()) != null)
					{
						if (text.Contains("Serial Number"))
						{
							string serial = text.Split(':')[1].Trim();
							if (serial.Length >= MIN_LENGTH)
							{
								l.add(serial);
							}
							break;
						}
					}
				}
				finally
				{
					bufferedReader.close();
				}
			}
			catch (System.Exception ex)
			{
				cytanor.logging.LogManager.getApplicationLogger().debug(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 66, 103, 105, 135, 105, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectLinuxIds(java.util.List l)
		{
			// Sources in priority order: the root filesystem's partition UUID, then DMI data, then
			// HAL.
			cytanor.config.SystemID.collectRootDiskIds(l);
			if (l.size() == 0)
			{
				cytanor.config.SystemID.collectDmiIds(l);
			}
			if (l.size() == 0)
			{
				cytanor.config.SystemID.collectHalIds(l);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 162, 184, 148, 104, 108, 159,
			15, 109, 116, 119, 103, 107, 131, 223,
			15, 255, 125, 61, 130, 102, 255, 115,
			51, 255, 19, 77, 191, 121, 3, 99,
			237, 45, 234, 86
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectRootDiskIds(java.util.List l)
		{
			// PARTUUID is tried first and filesystem UUID second. The method returns as soon as
			// one value is added, so the second command runs only when the first yields nothing.
			string[] commands = new string[]
			{
				"lsblk -o KNAME,MOUNTPOINT,PARTUUID",
				"lsblk -o KNAME,MOUNTPOINT,UUID"
			};
			foreach (string command in commands)
			{
				try
				{
					java.lang.Process process = java.lang.Runtime.getRuntime().exec(command);
					java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new cytanor.lib.io.UTF8StreamReader(process.getInputStream()));
					try
					{
						string text;
						while ((text = bufferedReader.readLine()) != null)
						{
							string[] columns = Regex.Split(text.Trim(), "\\s+");
							// Only rows with exactly three columns whose mount point is "/" count.
							// A row with an empty UUID splits into two columns and is skipped. For
							// example, "sda1 / 1234-abcd" yields "1234-abcd".
							if (columns.Length != 3 || !"/".Equals(columns[1]))
							{
								continue;
							}
							string uuid = columns[2];
							if (uuid.Length < MIN_LENGTH)
							{
								// Leaves this command's output and moves on to the next command.
								break;
							}
							l.add(uuid);
							return;
						}
					}
					finally
					{
						bufferedReader.close();
					}
				}
				catch (System.Exception ex)
				{
					cytanor.logging.LogManager.getApplicationLogger().debug(ex);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 98, 103, 109, 148, 111, 127,
			18, 126, 115, 107, 131, 106, 227, 57,
			255, 10, 75, 255, 126, 50, 255, 18,
			78, 191, 116, 3, 99, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectDmiIds(java.util.List l)
		{
			try
			{
				java.lang.Process process = java.lang.Runtime.getRuntime().exec("dmidecode -t system");
				java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new cytanor.lib.io.UTF8StreamReader(process.getInputStream()));
				try
				{
					string text;
					// Unlike the other collectors, this one does not stop after the first hit.
					// Every line containing a key can add a value, so several serials and UUIDs
					// may be added.
					while ((text = bufferedReader.readLine()) != null)
					{
						string[] keys = new string[]
						{
							"Serial Number",
							"UUID"
						};
						foreach (string key in keys)
						{
							if (text.Contains(key))
							{
								// text is replaced by whatever follows the key, trimmed. For
								// example, "Serial Number: ABC123" becomes ": ABC123". Later keys
								// are then searched in this shortened text.
								text = text.Split(new string[] { key }, StringSplitOptions.None)[1].Trim();
								if (text.Length < MIN_LENGTH)
								{
									// A value that is too short moves on to test the next key
									// against the shortened text.
									continue;
								}
								l.add(text);
								break;
							}
						}
					}
				}
				finally
				{
					bufferedReader.close();
				}
			}
			catch (System.Exception ex)
			{
				cytanor.logging.LogManager.getApplicationLogger().debug(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 130, 103, 109, 148, 111, 127,
			2, 127, 6, 107, 131, 106, 187, 255,
			126, 52, 255, 18, 76, 191, 116, 3,
			99, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		private static void collectHalIds(java.util.List l)
		{
			try
			{
				java.lang.Process process = java.lang.Runtime.getRuntime().exec("lshal");
				java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new cytanor.lib.io.UTF8StreamReader(process.getInputStream()));
				try
				{
					string text;
					while ((text = bufferedReader.readLine()) != null)
					{
						if (text.Contains("system.hardware.serial ="))
						{
							// Removes the "(string)" type tag and single quotes, then trims. For
							// example, "system.hardware.serial = 'ABC123'  (string)" gives
							// "ABC123".
							string serial = Regex.Replace(text.Split(new string[] { "system.hardware.serial =" }, StringSplitOptions.None)[1], "\\(string\\)|(\\')", "").Trim();
							if (serial.Length >= MIN_LENGTH)
							{
								l.add(serial);
							}
							break;
						}
					}
				}
				finally
				{
					bufferedReader.close();
				}
			}
			catch (System.Exception ex)
			{
				cytanor.logging.LogManager.getApplicationLogger().debug(ex);
			}
		}

		/// <summary>
		/// Minimum length for any identifier to be kept; shorter values are dropped.
		/// </summary>
		private const int MIN_LENGTH = 4;

		/// <summary>
		/// Cache, null until the first call to get.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private static java.util.List ids;
	}
}
