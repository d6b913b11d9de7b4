/*
 * Static helpers for the viewer. They cover logging to a replaceable PrintStream, version and
 * "outdated" tracking, and OS detection that picks how a browser or mail client is launched. They
 * also provide a cached image-icon loader, font lookup with fallback, URL and HTML escaping,
 * checks that a lower bound does not exceed an upper bound, and per-node user preferences. All
 * state is held in static fields set by the static constructor, so every caller shares one log
 * stream, one icon cache and one pair of version strings. getOperatingSystem returns one of the
 * LINUX, WINDOWS and MAC codes, and the launch methods switch on those values.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.datatransfer;
using java.awt.@event;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.security;
using java.text;
using java.util;
using java.util.prefs;
using javax.swing;
using cytanor.viewer.i18n;
namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class ViewerUtils : object
	{
		// Class-initialisation trigger the converted callers issue; the static constructor does the work.
		internal static void EnsureStaticInit()
		{
		}

		/// <summary>
		/// Codes returned by getOperatingSystem. The launch methods test the literal values 1 and
		/// 2, and anything else takes the Linux-style path.
		/// </summary>
		public const int LINUX = 0;

		public const int WINDOWS = 1;

		public const int MAC = 2;

		/// <summary>
		/// Upper bound on the URL length passed to external launchers by showDocumentOldMethod.
		/// Longer URLs are cut down to this many characters or fewer.
		/// </summary>
		public const int MAX_URL_LENGTH = 2048;

		/// <summary>
		/// Becomes true once SetOutdated(true) is called and stays true until SetOutdated(false).
		/// Read through GetOutdatedFlag.
		/// </summary>
		private static bool outdated;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static char[] hexDigits;

		internal static int ModeFlagHigh;

		internal static int ModeFlagLow;

		private static string ccVersion;

		private static string protocolVersion;

		[Signature("Ljava/util/ArrayList<Ljava/awt/Font;>;")]
		private static ArrayList fallbackFonts;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static Hashtable imageCache;

		private static bool debugEnabled;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static SimpleDateFormat dateFormat;

		internal static Frame sharedFrame;

		private static string serverVersionPrefix;

		/// <summary>
		/// Guards logServerVersion so the server version line is printed at most once per process.
		/// </summary>
		private static bool serverVersionLogged;

		/// <summary>
		/// Destination for every log helper. Defaults to System.out, and setting it to null makes
		/// the helpers that check it print nothing.
		/// </summary>
		private static PrintStream logStream;

		[LineNumberTable(new byte[] { 159, 59, 98, 103 })]
		public static void setLogStream(PrintStream @out)
		{
			// Replacing the stream affects all later log, debug, error and printStackTrace calls
			// at once, because they read this field on every call.
			logStream = @out;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 54, 98, 103, 100, 138
		})]
		public static void printStackTrace(System.Exception t)
		{
			// The field is copied to a local so a concurrent setLogStream(null) cannot null it
			// between the check and the use.
			PrintStream printStream = logStream;
			if (printStream != null)
			{
				Throwable.instancehelper_printStackTrace(t, printStream);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 107, 103, 100, 109, 127,
			32, 176
		})]
		public static void debug(string s)
		{
			// Messages are dropped unless debugging is on. The static constructor turns it on, and
			// setDebug(false) turns it off.
			if (debugEnabled)
			{
				PrintStream printStream = logStream;
				if (printStream != null)
				{
					lock (dateFormat)
					{
						// Timestamp pattern M/d H:mm:ss, so a message logged at 14:05:09 on 3
						// March reads "[Viewer,DEBUG,3/3 14:05:09] text".
						printStream.println("[Viewer,DEBUG," + dateFormat.format(new Date()) + "] " + s);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 24, 161, 67, 107, 159, 5, 103
		})]
		internal static void SetOutdated(bool b)
		{
			int num = (b ? 1 : 0);
			// Logs only on the change from not outdated to outdated, so repeated SetOutdated(true)
			// calls produce one message. The flag is still reassigned on every call.
			if (num != 0 && !outdated)
			{
				debug("Viewer could be outdated - report comes from a later protocol version: " + getProtocolVersion());
			}
			outdated = num != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 255, 69, 71, 139, 139,
			135, 135, 235, 70, 235, 71, 231, 69,
			240, 160, 228, 139, 231, 74
		})]
		static ViewerUtils()
		{
			hexDigits = new char[16]
			{
				'0', '1', '2', '3', '4', '5', '6', '7',
				'8', '9', 'a', 'b', 'c', 'd', 'e', 'f'
			};
			ModeFlagHigh = 50331648;
			ModeFlagLow = 16777216;
			ccVersion = null;
			protocolVersion = null;
			fallbackFonts = new ArrayList();
			imageCache = new Hashtable();
			debugEnabled = true;
			dateFormat = new SimpleDateFormat("M/d H:mm:ss");
			// Prefix printed before the server version string by logServerVersion.
			serverVersionPrefix = "solrivik Clear Reports server version: ";
			serverVersionLogged = false;
			logStream = java.lang.System.@out;
		}

		[LineNumberTable(409)]
		public static string getProtocolVersion()
		{
			return protocolVersion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 62, 162, 103, 107, 103, 159, 4
		})]
		public static void logServerVersion(string s)
		{
			PrintStream printStream = logStream;
			// The flag is set only when a stream exists, so a call made while logging is off does
			// not use up the single allowed print.
			if (!serverVersionLogged && printStream != null)
			{
				serverVersionLogged = true;
				printStream.println(serverVersionPrefix + s);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 38, 162, 100, 135, 100, 135
		})]
		public static void setVersionInfo(string protocolVersion, string ccVersion)
		{
			// A null argument leaves the previously stored value unchanged, so either version can
			// be updated on its own.
			if (ccVersion != null)
			{
				ViewerUtils.ccVersion = ccVersion;
			}
			if (protocolVersion != null)
			{
				ViewerUtils.protocolVersion = protocolVersion;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 97, 67, 103
		})]
		public static void setDebug(bool debug)
		{
			int num = (debug ? 1 : 0);
			debugEnabled = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 106, 130, 141, 191, 23, 163, 120,
			227, 69, 99, 105, 106, 105, 103, 109,
			105, 103, 109, 100, 131, 143, 115, 195,
			125, 195, 149, 131, 131, 103, 131
		})]
		public static string checkRange(object l, object r, int type)
		{
			// Returns null when l is not above r, and a localized message otherwise. The
			// comparison depends on the type code. When both values are null there is nothing to
			// compare and the result is null. When exactly one is null, or the type code is not
			// listed, control reaches the final return.
			if (l != null && r != null)
			{
				switch (type)
				{
				// Type codes 8 and 14 accept any non-null pair without comparing.
				case 8:
				case 14:
					return null;
				case 6:
				case 7:
					// Codes 6 and 7 cast both values to Double, so 2.5 and 2.5 pass while 3.0 and
					// 1.0 produce the message. Values that are not Double make the cast throw.
					if (((Double)l).compareTo((Double)r) <= 0)
					{
						return null;
					}
					break;
				case 9:
				case 15:
					Calendar calendar;
					// Codes 9 and 15 accept either a Calendar or a Date for l. A Date is wrapped
					// in a Calendar, and a Date r is converted too, so that Calendar.before can
					// compare them. Any other type for l returns the invalid-value message naming
					// l.
					if (l is Calendar)
					{
						calendar = (Calendar)l;
					}
					else
					{
						if (!(l is Date))
						{
							return Messages.getMsg("prompt.invalid_value", l);
						}
						calendar = Calendar.getInstance();
						calendar.setTime((Date)l);
						if (r is Date)
						{
							Calendar calendar2 = Calendar.getInstance();
							calendar2.setTime((Date)r);
							r = calendar2;
						}
					}
					// Equal values also pass, which makes the range inclusive.
					if (calendar.before(r) || l.Equals(r))
					{
						return null;
					}
					break;
				case 10:
					// Code 10 compares java.sql.Time values, and equal times pass.
					if (((java.sql.Time)l).before((java.sql.Time)r) || l.Equals(r))
					{
						return null;
					}
					break;
				case 11:
					// Code 11 compares strings by ordinal character value, so "B" is below "a"
					// because 'B' (66) is less than 'a' (97).
					if (string.CompareOrdinal((string)l, (string)r) <= 0)
					{
						return null;
					}
					break;
				}
			}
			else if (l == null && r == null)
			{
				return null;
			}
			return Messages.getMsg("prompt.upperMustBeHigher");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 69, 66, 103, 100, 191, 4
		})]
		public static void error(string s)
		{
			PrintStream printStream = logStream;
			if (printStream != null)
			{
				printStream.println("[Viewer,ERROR] " + s);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.RuntimeException" })]
		[LineNumberTable(new byte[]
		{
			159, 8, 98, 103, 136, 110, 114, 105,
			135, 138, 214, 127, 7, 109, 134, 127,
			0, 106, 104, 114, 127, 3, 121, 163,
			127, 69, 159, 18, 114, 109, 111, 106,
			111, 127, 4, 195, 31, 3, 227, 54,
			236, 87, 227, 57, 131, 191, 7, 3,
			163, 147
		})]
		public static void showDocumentOldMethod(object url)
		{
			// Opens url with an OS-specific external command. Java exceptions raised on the way
			// are wrapped in a RuntimeException.
			int num = getOperatingSystem();
			string text = url.ToString();
			try
			{
				// Cuts the URL to at most 2048 characters without splitting a %XX escape. If the
				// last '%' at or before index 2048 sits at 2046 to 2048, the cut falls just before
				// it; for example, a '%' at 2047 gives a 2047-character string. Otherwise,
				// including when there is no '%', the cut is at 2048.
				if (text.Length > MAX_URL_LENGTH)
				{
					int cut = text.LastIndexOf('%', MAX_URL_LENGTH);
					if (cut <= MAX_URL_LENGTH - 3)
					{
						cut = MAX_URL_LENGTH;
					}
					text = text.Substring(0, cut);
				}
				switch (num)
				{
				case 1:
					Runtime.getRuntime().exec(new string[3] { "rundll32", "url.dll,FileProtocolHandler", text });
					break;
				case 2:
				{
					// waitFor blocks until "open" exits. Only a non-zero exit code triggers the
					// reflective FileManager.openURL fallback, which is passed the original url
					// object.
					Process process = Runtime.getRuntime().exec(new string[2] { "open", text });
					if (process.waitFor() != 0)
					{
						Class fileManager = Class.forName("com.apple.eio.FileManager");
						Method openUrl = fileManager.getDeclaredMethod("openURL", new Class[1] { ikvm.@internal.ClassLiteral<java.lang.String>.Value });
						openUrl.invoke(null, new object[1] { url });
					}
					break;
				}
				default:
				{
					string[] browsers = new string[11]
					{
						"gnome-open", "kfmclient exec", "sensible-browser", "x-www-browser", "firefox", "google-chrome", "opera", "konqueror", "epiphany", "netscape",
						"mozilla"
					};
					// Tries each launcher in order and stops at the first exit code of 0. An entry
					// such as "kfmclient exec" is split on spaces, giving {"kfmclient", "exec",
					// url}.
					for (int i = 0; i < browsers.Length; i++)
					{
						try
						{
							string[] parts = browsers[i].Split(' ');
							string[] command = new string[parts.Length + 1];
							System.Array.Copy(parts, command, parts.Length);
							command[command.Length - 1] = text;
							Process process2 = Runtime.getRuntime().exec(command);
							if (process2.waitFor() == 0)
							{
								break;
							}
						}
						catch (System.Exception ex)
						{
							// A Java exception from one launcher, such as a missing executable, is
							// swallowed so the next launcher is tried. Non-Java exceptions are
							// rethrown.
							java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (exception == null)
							{
								throw;
							}
						}
					}
					break;
				}
				}
			}
			catch (System.Exception ex2)
			{
				java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				throw new RuntimeException("The using the os specific fallback failed: ", cause);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]
		{
			159, 20, 98, 115, 113, 131, 172, 113,
			120, 116, 125, 120, 125, 195
		})]
		public static bool useDesktopMethod(string methodName, object argument)
		{
			// A mailto: argument goes straight to Desktop.mail, with the argument cast to URI.
			if (argument.ToString().StartsWith("mailto:"))
			{
				Desktop.getDesktop().mail((URI)argument);
				return true;
			}
			// On Windows, non-mail requests return false without trying Desktop. Elsewhere
			// java.awt.Desktop is called by reflection, and any failure falls through to return
			// false.
			if (getOperatingSystem() != 1)
			{
				Class obj;
				Method method;
				object invoke;
				Method method2;
				try
				{
					obj = Class.forName("java.awt.Desktop");
					method = obj.getMethod("getDesktop", new Class[0]);
					invoke = method.invoke(null, new object[0]);
					// The method is looked up with a parameter type equal to the argument's
					// runtime class. For example, "browse" with a URI resolves
					// Desktop.browse(URI), and a mismatched class makes the lookup fail, so false
					// is returned.
					method2 = obj.getMethod(methodName, new Class[1] { ikvm.runtime.Util.getClassFromObject(argument) });
					method2.invoke(invoke, new object[1] { argument });
					return true;
				}
				catch (System.Exception)
				{
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(459)]
		internal static int GetMenuShortcutKeyMask()
		{
			return Toolkit.getDefaultToolkit().getMenuShortcutKeyMask();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.InterruptedException", "java.lang.reflect.InvocationTargetException" })]
		[LineNumberTable(new byte[]
		{
			159, 31, 162, 104, 137, 137
		})]
		internal static void RunOnEventThread(Runnable runnable)
		{
			// invokeAndWait cannot be called from the dispatch thread itself, so on that thread
			// the runnable runs directly. From any other thread the call blocks until the runnable
			// has finished on the event thread.
			if (EventQueue.isDispatchThread())
			{
				runnable.run();
				return;
			}
			EventQueue.invokeAndWait(runnable);
		}

		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 130, 110, 114, 100, 142, 127,
			11, 110, 101, 127, 11, 255, 2, 69,
			116, 106, 138, 108, 102, 131, 109, 99,
			104, 116, 111, 255, 1, 69, 247, 60,
			99, 104, 157
		})]
		public static ImageIcon getImageIcon(string name)
		{
			// Locking on the interned name makes concurrent requests for the same icon wait for a
			// single load, while different names load in parallel.
			lock (string.Intern(name))
			{
				ImageIcon imageIcon = (ImageIcon)imageCache.get(name);
				if (imageIcon != null)
				{
					return imageIcon;
				}
				// A bare name is looked up under images/, so "open.png" becomes "images/open.png".
				// A name containing '/' is used as given.
				string path = ((name.IndexOf('/') >= 0) ? name : ("images/" + name));
				InputStream resourceAsStream = ikvm.@internal.ClassLiteral<ViewerUtils>.Value.getResourceAsStream(path);
				if (resourceAsStream == null)
				{
					error("Image '" + name + "' can't load.");
					// A missing resource yields a blank, transparent 16x16 icon that is not
					// cached, so each later call retries the lookup and logs again.
					return new ImageIcon(new BufferedImage(16, 16, BufferedImage.TYPE_INT_ARGB));
				}
				try
				{
					// The read buffer is at least 128 bytes, or larger when available() reports
					// more. The loop copies chunks until read returns 0 or -1.
					int num = Math.max(128, resourceAsStream.available());
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(num);
					byte[] array = new byte[num];
					while (true)
					{
						int num2 = resourceAsStream.read(array);
						if (num2 <= 0)
						{
							break;
						}
						byteArrayOutputStream.write(array, 0, num2);
					}
					resourceAsStream.close();
					ImageIcon imageIcon2 = new ImageIcon(byteArrayOutputStream.toByteArray());
					imageCache.put(name, imageIcon2);
					return imageIcon2;
				}
				catch (IOException ex)
				{
					printStackTrace(ex);
					return new ImageIcon(new BufferedImage(16, 16, BufferedImage.TYPE_INT_ARGB));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 229, 66, 131, 106, 240, 71, 176,
			105, 135, 109, 132, 206, 105, 107, 127,
			33, 63, 1, 198, 200, 159, 1, 180
		})]
		internal static Font GetFont(ArrayList al, int fontIndex, int minimumTabWidth, RenderData rd)
		{
			ViewerOptions cached = null;
			// al holds ViewerOptions entries at position fontIndex - 1, so fontIndex is 1-based.
			// An entry is read only when the list is long enough; for example, fontIndex 3 needs
			// size 3 or more.
			if (al.size() >= fontIndex)
			{
				cached = (ViewerOptions)al.get(fontIndex - 1);
			}
			// Font data is reloaded when there is no entry, or when the entry's TabWidth is below
			// minimumTabWidth.
			if (cached == null || cached.TabWidth < minimumTabWidth)
			{
				byte[] fontData = rd.getFontData(fontIndex);
				if (fontData != null)
				{
					ViewerOptions loaded = new FontLoader().ReadFont(fontData);
					if (cached == null)
					{
						// A new entry is appended to the end of the list.
						al.add(loaded);
					}
					else
					{
						// The old entry is removed and the new one inserted at index fontIndex -
						// 1, which keeps the remaining entries in their positions.
						al.remove(cached);
						al.add(fontIndex - 1, loaded);
						debug("replacing font " + cached.ViewerFont.getName() + cached.ViewerFont.getStyle() + " with " + loaded.ViewerFont.getName() + loaded.ViewerFont.getStyle());
					}
					return loaded.ViewerFont;
				}
				debug("Problems reading Font " + fontIndex);
				// When rd has no data for this index, a 150-point SansSerif font is returned and
				// nothing is stored in al.
				return new Font("SansSerif", Font.PLAIN, 150);
			}
			return cached.ViewerFont;
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 103, 104, 106, 105, 159,
			14, 106, 230, 69, 105, 134, 127, 0,
			110, 110, 106, 116, 180, 109, 105, 237,
			41, 234, 91
		})]
		public static string encode(string str)
		{
			StringBuffer stringBuffer = new StringBuffer();
			int num = str.Length;
			for (int i = 0; i < num; i++)
			{
				// Form-style encoding. Space becomes '+'. ASCII letters, digits and * - . _ are
				// kept. Other ASCII except '&' becomes %XX, so '!' (33) gives "%21".
				int num2 = str[i];
				switch (num2)
				{
				case 32:
					stringBuffer.append('+');
					break;
				case 42:
				case 45:
				case 46:
				case 95:
					stringBuffer.append((char)num2);
					break;
				default:
					if ((48 <= num2 && num2 <= 57) || (97 <= num2 && num2 <= 122) || (65 <= num2 && num2 <= 90))
					{
						stringBuffer.append((char)num2);
					}
					else if (num2 < 128 && num2 != 38)
					{
						stringBuffer.append('%');
						stringBuffer.append(hexDigits[(num2 >> 4) & 0xF]);
						stringBuffer.append(hexDigits[num2 & 0xF]);
					}
					else
					{
						// '&' and every char at or above 128 become the URL-encoded numeric entity
						// "&#n;". For example, '&' gives "%26%2338%3B" and 'é' (233) gives
						// "%26%23233%3B".
						stringBuffer.append("%26%23");
						stringBuffer.append(num2);
						stringBuffer.append("%3B");
					}
					break;
				}
			}
			return stringBuffer.toString();
		}

		[LineNumberTable(337)]
		public static PrintStream getLogStream()
		{
			return logStream;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 48, 66, 127, 5, 98, 112
		})]
		public static string getStringPref(string node, string prop, string def)
		{
			try
			{
				// Reads a key from a subnode under the user preferences node for ReportViewer's
				// package. When access is denied, def is returned.
				return GetPreferences(node).get(prop, def);
			}
			catch (AccessControlException)
			{
				logStream.println("Cannot access preferences");
				return def;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 45, 162, 104, 100, 107, 170, 219,
			3, 98, 144
		})]
		public static void setStringPref(string node, string prop, string value)
		{
			try
			{
				Preferences preferences = GetPreferences(node);
				// A null value deletes the key, but only when the key is present.
				if (value == null)
				{
					if (preferences.get(prop, null) != null)
					{
						preferences.remove(prop);
					}
				}
				else
				{
					preferences.put(prop, value);
				}
			}
			catch (AccessControlException)
			{
				logStream.println("Cannot access preferences");
			}
		}

		[LineNumberTable(361)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Preferences GetRootPreferences()
		{
			return Preferences.userNodeForPackage(ikvm.@internal.ClassLiteral<ReportViewer>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(365)]
		private static Preferences GetPreferences(string str)
		{
			// str is used as a path relative to the root node, and node creates any missing
			// subnodes.
			return GetRootPreferences().node(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 13, 98, 131, 108, 111, 101, 111,
			218, 3, 162
		})]
		public static int getOperatingSystem()
		{
			// Starts at LINUX (0), which is returned for any name without "Win" or "Mac" and when
			// a Java exception occurs. The match is case-sensitive, so "Windows 10" gives 1, "Mac
			// OS X" gives 2 and "Linux" gives 0.
			int result = 0;
			try
			{
				string property = java.lang.System.getProperty("os.name");
				if (property.IndexOf("Win", System.StringComparison.Ordinal) != -1)
				{
					result = 1;
				}
				else if (property.IndexOf("Mac", System.StringComparison.Ordinal) != -1)
				{
					result = 2;
				}
			}
			catch (System.Exception ex)
			{
				java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 76, 66, 103, 100, 109, 127, 32,
			144
		})]
		public static void log(string s)
		{
			PrintStream printStream = logStream;
			if (printStream != null)
			{
				lock (dateFormat)
				{
					// Same format as debug, but tagged INFO and printed whether or not debugging
					// is on.
					printStream.println("[Viewer,INFO," + dateFormat.format(new Date()) + "] " + s);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(45)]
		public ViewerUtils()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 85, 162, 100, 131, 114, 207, 159,
			23, 109, 131, 109, 131, 109, 131, 109,
			131, 109, 131, 239, 43, 234, 88
		})]
		internal static string EscapeHtml(string str)
		{
			// Replaces the five characters " & ' < > with numeric entities and copies every other
			// character. For example, a<"b> becomes a&#60;&#34;b&#62;, and null returns null.
			if (str == null)
			{
				return null;
			}
			StringBuffer stringBuffer = new StringBuffer(str.Length);
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				switch (c)
				{
				default:
					stringBuffer.append(str[i]);
					break;
				case '"':
					stringBuffer.append("&#34;");
					break;
				case '&':
					stringBuffer.append("&#38;");
					break;
				case '\'':
					stringBuffer.append("&#39;");
					break;
				case '<':
					stringBuffer.append("&#60;");
					break;
				case '>':
					stringBuffer.append("&#62;");
					break;
				}
			}
			return stringBuffer.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 66, 66, 107, 159, 1, 127, 10,
			127, 10, 127, 10, 127, 10, 191, 28,
			3, 194
		})]
		public static void logClientData(string s)
		{
			if (logStream != null)
			{
				// Nothing is logged when logStream is null. An exception while reading any system
				// property stops the remaining property lines without failing the call.
				log("solrivik Clear Reports client version: " + s);
				try
				{
					log("Java vendor: " + java.lang.System.getProperty("java.vendor"));
					log("Java version: " + java.lang.System.getProperty("java.version"));
					log("Operating System: " + java.lang.System.getProperty("os.name"));
					log("OS architecture: " + java.lang.System.getProperty("os.arch"));
					log("OS version: " + java.lang.System.getProperty("os.version"));
				}
				catch (System.Exception)
				{
				}
			}
		}

		[LineNumberTable(405)]
		public static string getCCVersion()
		{
			return ccVersion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 35, 66, 104, 107, 107, 146, 109,
			171
		})]
		internal static Frame GetSharedFrame()
		{
			// Lazily creates one shared, never-shown Frame. addNotify gives it a native peer. If
			// the peer has since been released, as getPeer returning null shows, the peer is
			// created again before the frame is returned.
			if (sharedFrame == null)
			{
				sharedFrame = new Frame();
				sharedFrame.addNotify();
				sharedFrame.setBackground(Color.white);
			}
			else if (sharedFrame.getPeer() == null)
			{
				sharedFrame.addNotify();
			}
			return sharedFrame;
		}

		[LineNumberTable(467)]
		internal static bool GetOutdatedFlag()
		{
			return outdated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 249, 98, 135, 150, 127, 12, 134,
			127, 12, 108, 223, 17, 127, 113, 159,
			12, 112, 127, 4, 195, 31, 3, 227,
			58, 234, 83, 227, 57, 131, 191, 12,
			3, 163, 147
		})]
		public static void showMailOldMethod(URL url)
		{
			int num = getOperatingSystem();
			try
			{
				// Same launch pattern as showDocumentOldMethod, without truncating the URL. On
				// macOS a failing "open" falls back to opening the URL with Mail.app.
				switch (num)
				{
				case 1:
					Runtime.getRuntime().exec(new string[3] { "rundll32", "url.dll,FileProtocolHandler", url.ToString() });
					break;
				case 2:
				{
					Process process = Runtime.getRuntime().exec(new string[2] { "open", url.ToString() });
					if (process.waitFor() != 0)
					{
						Runtime.getRuntime().exec(new string[3] { "open", "/Applications/Mail.app", url.ToString() });
					}
					break;
				}
				default:
				{
					string[][] array = new string[4][]
					{
						new string[2] { "gnome-open", url.ToString() },
						new string[3] { "kfmclient", "exec", url.ToString() },
						new string[2] { "thunderbird", url.ToString() },
						new string[2] { "evolution", url.ToString() }
					};
					// Each mail command is tried in turn until one exits with 0. Java exceptions
					// from a single attempt are swallowed so the next command is tried.
					for (int i = 0; i < array.Length; i++)
					{
						try
						{
							Process process2 = Runtime.getRuntime().exec(array[i]);
							if (process2.waitFor() == 0)
							{
								break;
							}
						}
						catch (System.Exception ex)
						{
							java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
							if (exception == null)
							{
								throw;
							}
						}
					}
					break;
				}
				}
			}
			catch (System.Exception ex3)
			{
				java.lang.Exception ex4 = ByteCodeHelper.MapException<java.lang.Exception>(ex3, ByteCodeHelper.MapFlags.None);
				if (ex4 == null)
				{
					throw;
				}
				throw new RuntimeException("The using the os specific fallback failed: ", ex4);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 238, 130, 103, 103, 104, 101, 104,
			156, 104, 100, 159, 0, 189
		})]
		public static string keyStrokeToString(KeyStroke ks)
		{
			// A null keystroke gives an empty string.
			string text = "";
			if (ks != null)
			{
				int modifiers = ks.getModifiers();
				// Modifier text is followed by '+', and then the key. For example, Ctrl with S
				// would give "Ctrl+S", though the exact words depend on the platform's key text.
				if (modifiers > 0)
				{
					text = KeyEvent.getKeyModifiersText(modifiers) + "+";
				}
				int keyCode = ks.getKeyCode();
				// A key code of 0 means the keystroke is defined by a typed character, so that
				// character is used instead.
				if (keyCode != 0)
				{
					text += KeyEvent.getKeyText(keyCode);
				}
				else
				{
					text += ks.getKeyChar();
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 217, 130, 142, 127, 1, 105, 101,
			131, 163, 108, 100, 108, 115, 108, 110,
			228, 60, 233, 72
		})]
		public static Font getFontFor(string characters)
		{
			// canDisplayUpTo returns -1 when every character can be rendered, so the first cached
			// font covering the whole string is returned.
			if (fallbackFonts.size() > 0)
			{
				Iterator iterator = fallbackFonts.iterator();
				while (iterator.hasNext())
				{
					Font font = (Font)iterator.next();
					int num = font.canDisplayUpTo(characters);
					if (num < 0)
					{
						return font;
					}
				}
			}
			string[] availableFontFamilyNames = GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames();
			if (availableFontFamilyNames != null)
			{
				// Scans the installed font families from last to first at size 1. The first family
				// that renders the whole string is added to the cache. null means no installed
				// family can display all the characters.
				for (int num2 = availableFontFamilyNames.Length - 1; num2 >= 0; num2--)
				{
					Font font2 = new Font(availableFontFamilyNames[num2], Font.PLAIN, 1);
					if (font2.canDisplayUpTo(characters) < 0)
					{
						fallbackFonts.add(font2);
						return font2;
					}
				}
			}
			return null;
		}
	}
}
