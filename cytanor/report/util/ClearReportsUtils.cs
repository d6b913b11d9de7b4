/*
 * Builds the error bodies sent to clients and the query strings used for report URLs and cache
 * keys. RenderErrorPage loads an error template from persistence, copying it in from a class-path
 * resource the first time. It then fills placeholders {0} to {9} with values that are HTML-escaped
 * or passed through Json. The JSON and HTML entry points only choose the template and the mode.
 * UrlParameters keeps one static set of excluded parameter names that SetParameterIncluded edits
 * and BuildUrlQuery reads; for cache keys it sorts names by hash code, scrambles the password and
 * appends the current user ID.
 */
using cytanor.config.structure.core;
using cytanor.error;
using cytanor.id;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.persistence;
using cytanor.plugin;
using cytanor.report.config;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.regex;

namespace cytanor.report.util
{
	public class ClearReportsUtils : java.lang.Object
	{
		/// <summary>
		/// Shared by every rendered page as placeholder {6}; it stays 0 until SetErrorDetailLevel
		/// is called.
		/// </summary>
		private static int errorDetailLevel;

		private static cytanor.config.ConfigValue supportEmail;

		/// <summary>
		/// The setting is created on the first call and reused after that, so every later read goes
		/// through the same SupportEmailSetting object.
		/// </summary>
		public static string getSupportEmail()
		{
			if (ClearReportsUtils.supportEmail == null)
			{
				ClearReportsUtils.supportEmail = new ClearReportsUtils.SupportEmailSetting(cytanor.config.ConfigKey.SUPPORT_EMAIL);
			}
			return (string)ClearReportsUtils.supportEmail.get();
		}

		public static void SetErrorDetailLevel(int level)
		{
			ClearReportsUtils.errorDetailLevel = level;
		}

		/// <summary>
		/// Returns the UTF-8 bytes of the filled template, or of error.toString() if any step
		/// throws, so callers always get a body. Placeholders: {0} message, {1} error code or 0,
		/// {2} format or init, {3} version, {4} Java runtime, {5} OS, {6} detail level, {7} stack
		/// trace, {8} support email, {9} application name.
		/// </summary>
		public static byte[] RenderErrorPage(System.Exception error, Properties properties, string templateName, bool html)
		{
			string page;
			try
			{
				InputStream input = ClearReportsUtils.OpenErrorTemplate(templateName);
				byte[] data = IOFunctions.readBytes(input);
				input.close();
				page = BaseUtils.getStringUTF8(data);
				if (html)
				{
					string server = properties.getProperty("http_server_port");
					string context = properties.getProperty("application_context", "");
					// Flag 2 makes the match case-insensitive, so <HEAD> counts too. The base tag
					// goes right after the first <head>, or at offset 0 if there is none. For
					// example, a server value S and context /app give href S/app/startpage/.
					Pattern headPattern = Pattern.compile("<head>", 2);
					Matcher matcher = headPattern.matcher(java.lang.CharSequence.Cast(page));
					int insertAt = (!matcher.find()) ? 0 : matcher.end();
					page = java.lang.String.instancehelper_substring(page, 0, insertAt) + "\n<base href=\"" + StringFunctions.encodeHTML(server + context, false) + "/startpage/\">\n" + java.lang.String.instancehelper_substring(page, insertAt);
				}
				string[] values = new string[10];
				string message = StringFunctions.getUserFriendlyErrorMessage(error);
				values[0] = StringFunctions.encodeHTML(message);
				if ((object)error is HasErrorCode)
				{
					values[1] = java.lang.String.valueOf(((HasErrorCode)(object)error).getErrorCode());
				}
				else
				{
					values[1] = "0";
				}
				// The format property wins, init is the fallback and an empty string the last
				// resort. Only HTML mode escapes the value here, because JSON mode passes every
				// value through Json later.
				string format = properties.getProperty("format", properties.getProperty("init", ""));
				values[2] = html ? StringFunctions.encodeHTML(format) : format;
				try
				{
					// Any failure to get the ApplicationDescription plugin falls back to
					// BaseUtils.getVersion and a fixed application name.
					ApplicationDescription description = (ApplicationDescription)ServerPluginManager.getInstance().getSingleInstance(ClassLiteral<ApplicationDescription>.Value);
					values[3] = description.getVersion().toString();
					values[9] = description.getApplicationName();
				}
				catch (System.Exception)
				{
					values[3] = BaseUtils.getVersion();
					values[9] = "solrivik Clear Reports";
				}
				try
				{
					// Reading system properties can throw a SecurityException. Each of these two
					// groups falls back to an empty string on its own.
					values[4] = java.lang.System.getProperty("java.version", "") + "; " + java.lang.System.getProperty("java.vm.name", "") + "; " + java.lang.System.getProperty("java.vendor");
				}
				catch (System.Exception)
				{
					values[4] = "";
				}
				try
				{
					values[5] = java.lang.System.getProperty("os.name", "") + " " + java.lang.System.getProperty("os.version", "");
				}
				catch (System.Exception)
				{
					values[5] = "";
				}
				values[6] = java.lang.String.valueOf(ClearReportsUtils.errorDetailLevel);
				// Errors marked to hide their stack trace get an empty {7}; all others get the
				// full printed trace, escaped in HTML mode.
				if (ErrorCodeHelper.isHideStackTraceToUser(error))
				{
					values[7] = "";
				}
				else
				{
					StringWriter stackTrace = new StringWriter();
					PrintWriter writer = new PrintWriter(stackTrace);
					Throwable.instancehelper_printStackTrace(error, writer);
					values[7] = html ? StringFunctions.encodeHTML(stackTrace.toString()) : stackTrace.toString();
				}
				values[8] = ClearReportsUtils.getSupportEmail();
				// Each {n} is replaced as literal text with String.replace, not as a regex. In
				// JSON mode each value is written in Json's serialized form instead of as raw
				// text.
				for (int index = 0; index < values.Length; index++)
				{
					string replacement;
					if (html)
					{
						replacement = values[index];
					}
					else
					{
						StringBuilder json = new StringBuilder();
						new Json().toJson((object)values[index], json);
						replacement = json.toString();
					}
					string placeholder = "{" + index + "}";
					page = java.lang.String.instancehelper_replace(page, java.lang.CharSequence.Cast(placeholder), java.lang.CharSequence.Cast(replacement));
				}
			}
			catch (System.Exception ex)
			{
				// Catch-all: the failure is logged, and the bare error string becomes the body
				// with no template and no escaping.
				BaseUtils.printStackTrace(ex);
				page = Throwable.instancehelper_toString(error);
			}
			// This warning is logged whether or not rendering succeeded.
			if (BaseUtils.isWarning())
			{
				BaseUtils.warning("sending HTML error: " + Throwable.instancehelper_toString(error));
			}
			return BaseUtils.getBytesUTF8(page);
		}

		/// <summary>
		/// Checks error/&lt;templateName&gt; in persistence first. When nothing is stored, the
		/// class-path resource is copied into the entry and closed, then opened a second time for
		/// the caller, because setInputStream took the first stream. If storing fails, the resource
		/// is closed, any close error is added as suppressed, and the original exception is
		/// rethrown.
		/// </summary>
		private static InputStream OpenErrorTemplate(string templateName)
		{
			PersistenceEntry entry = Persistence.getInstance().resolve("error/" + templateName);
			InputStream stored = entry.getInputStream();
			if (stored == null)
			{
				InputStream resource = BaseUtils.UtilsClassLiteral.getResourceAsStream(templateName);
				try
				{
					entry.setInputStream(resource);
				}
				catch (System.Exception ex)
				{
					if (resource != null)
					{
						try
						{
							resource.close();
						}
						catch (System.Exception closeError)
						{
							Throwable.instancehelper_addSuppressed(ex, closeError);
						}
					}
					throw;
				}
				if (resource != null)
				{
					resource.close();
				}
				return BaseUtils.UtilsClassLiteral.getResourceAsStream(templateName);
			}
			return stored;
		}

		public ClearReportsUtils()
		{
		}

		/// <summary>
		/// A null location does nothing. The URL's content is imported under the fixed name
		/// "&lt;imported config&gt;" and at once made the current configuration. IO and security
		/// errors are only logged, which leaves the previous configuration in place. A location
		/// that cannot be turned into a URL only logs a warning.
		/// </summary>
		public static void ImportConfigurationFromUrl(string location)
		{
			if (location == null)
			{
				return;
			}
			cytanor.config.ConfigurationManager manager = cytanor.config.ConfigurationManager.getInstance();
			URL url = IOFunctions.getURLFromString(location);
			if (url != null)
			{
				try
				{
					BaseUtils.info("manually importing " + location + " and using as configuration...");
					InputStream input = url.openStream();
					string name = "<imported config>";
					manager.importFromStream(4, name, input);
					cytanor.config.Configuration configuration = manager.get(4, name);
					manager.setCurrent(configuration);
				}
				catch (IOException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				catch (SecurityException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			else
			{
				BaseUtils.warning("could not find properties file at location given: " + location);
			}
		}

		public static byte[] RenderJsonError(System.Exception error, Properties properties)
		{
			return ClearReportsUtils.RenderErrorPage(error, properties, "error.json", false);
		}

		/// <summary>
		/// Same rendering as RenderJsonError, but with error.html, HTML escaping and the injected
		/// base tag.
		/// </summary>
		public static byte[] getHtmlError(System.Exception th, Properties props)
		{
			return ClearReportsUtils.RenderErrorPage(th, props, "error.html", true);
		}

		/// <summary>
		/// Every value assigned to the support email is first passed through
		/// CoreSystemStructureProvider.getSupportEmail together with the current license info.
		/// getSupportEmail therefore returns that result, not the raw config string.
		/// </summary>
		internal sealed class SupportEmailSetting : cytanor.config.ConfigValue
		{
			internal SupportEmailSetting(cytanor.config.ConfigKey key) : base(key)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(CoreSystemStructureProvider.getSupportEmail(strValue, LicenseKeyInfo.getCurrent().getLicenseInfo()));
			}
		}
	}
	/// <summary>
	/// Request parameter names. Viewer, cmd, locale and promptonrefresh are also in UrlParameters'
	/// excluded set, so built queries leave them out by default.
	/// </summary>
	public abstract class UrlConstants : java.lang.Object
	{
		public const string VIEWER = "viewer";

		public const string JAVA2 = "java2";

		public const string PROMPT_ON_REFRESH = "promptonrefresh";

		public const string REORDER = "reorder";

		public const string STOP_AFTER_PAGE = "stopafterpage";

		public const string EXPORT_FMT = "export_fmt";

		public const string CMD = "cmd";

		public const string REPORT = "report";

		public const string REPORTS = "reports";

		public const string ENCODING = "encoding";

		public const string NEWLINE = "newline";

		public const string PAGEBREAK = "pagebreak";

		public const string LAYOUT = "layout";

		public const string NAVVIEW = "navview";

		public const string PDFTAGS = "pdftags";

		public const string UPASS = "upass";

		public const string OPASS = "opass";

		public const string PDFA = "pdfa";

		public const string FASTWEBVIEW = "fastwebview";

		public const string EDITABLE = "editable";

		public const string BACKGROUND = "background";

		public const string ZOOM = "zoom";

		public const string WIDTH = "width";

		public const string HEIGHT = "height";

		public const string CELLDISTRIBUTION = "celldistribution";

		public const string CELLTRUNCATE = "celltruncate";

		public const string FIRSTGROUPASSHEETS = "firstgroupassheets";

		public const string GROUPLEVEL = "grouplevel";

		public const string DELIMITER = "delimiter";

		public const string QUOTECHAR = "quotechar";

		public const string COLUMNNAMES = "columnnames";

		public const string COLSWIDTH = "colswidth";

		public const string LOCALE = "locale";

		public UrlConstants()
		{
		}
	}
	public class UrlParameters : java.lang.Object
	{
		private static Comparator hashCodeComparer;

		/// <summary>
		/// A static HashSet shared by all callers. A change made through SetParameterIncluded
		/// affects every later BuildUrlQuery and IsExcludedParameter call. Matching is
		/// case-sensitive.
		/// </summary>
		private static HashSet excludedParameters;

		public static void SetParameterIncluded(string name, bool included)
		{
			if (included)
			{
				UrlParameters.excludedParameters.remove(name);
			}
			else
			{
				UrlParameters.excludedParameters.add(name);
			}
		}

		/// <summary>
		/// Only the first count slots of names are used. Example: {report=a.rpt, cmd=x} without
		/// forCacheKey gives report=a.rpt, because cmd is excluded. Without forCacheKey, names keep
		/// the order in which the property set returns them.
		/// </summary>
		public static string BuildUrlQuery(Properties properties, bool forCacheKey, bool includeExcluded)
		{
			StringBuilder query = new StringBuilder();
			string[] names = new string[((Hashtable)properties).size()];
			int count = 0;
			Iterator iterator = properties.stringPropertyNames().iterator();
			while (iterator.hasNext())
			{
				string name = (string)iterator.next();
				if (!UrlParameters.excludedParameters.contains(name) || includeExcluded)
				{
					names[count] = name;
					count++;
				}
			}
			// Cache keys are sorted by descending hash code, so equal property sets give the same
			// key whatever their iteration order. Names with equal hashes keep their relative
			// order, since Arrays.sort on objects is stable.
			if (forCacheKey)
			{
				Arrays.sort((object[])names, 0, count, UrlParameters.hashCodeComparer);
			}
			for (int index = 0; index < count; index++)
			{
				string name = names[index];
				string value = properties.getProperty(name, "");
				// The stored password is decrypted and then either re-encrypted for a URL or
				// scrambled for a cache key. The key is therefore built from the plain password,
				// not from its stored encrypted text.
				if (java.lang.String.instancehelper_equalsIgnoreCase("password", name))
				{
					string password = Encryption.decrypt(value);
					value = (!forCacheKey) ? Encryption.encrypt(password) : UrlParameters.ScramblePassword(password);
				}
				if (index != 0)
				{
					query.append("&");
				}
				// Names stay unencoded in cache keys, while values are always URL-encoded.
				query.append((!forCacheKey) ? EncodingFunctions.encodeUrlParameter(name) : name);
				query.append("=");
				query.append(EncodingFunctions.encodeUrlParameter(value));
			}
			// Appending the current account ID keeps cache keys separate per user; when the ID is
			// null, nothing is appended.
			if (forCacheKey)
			{
				GUID userId = UserManager.getInstance().getCurrentUserAccountID();
				if (userId != null)
				{
					query.append("&");
					query.append(userId.toString());
				}
			}
			return query.toString();
		}

		public static bool IsExcludedParameter(string name)
		{
			return UrlParameters.excludedParameters.contains(name);
		}

		/// <summary>
		/// Each output char is the running XOR of the start value 69 with every input char so far,
		/// cut to 16 bits. For "ab": 69^97=36, then 36^98=70. The output has the same length as the
		/// input, and null stays null.
		/// </summary>
		private static string ScramblePassword(string password)
		{
			if (password == null)
			{
				return null;
			}
			char[] result = new char[java.lang.String.instancehelper_length(password)];
			int key = 69;
			for (int index = 0; index < java.lang.String.instancehelper_length(password); index++)
			{
				int current = java.lang.String.instancehelper_charAt(password, index);
				key = (ushort)(key ^ current);
				result[index] = (char)key;
			}
			return new string(result);
		}

		/// <summary>
		/// The initial capacity of 25 matches the 25 names added below.
		/// </summary>
		static UrlParameters()
		{
			UrlParameters.hashCodeComparer = new UrlParameters.HashCodeComparer();
			UrlParameters.excludedParameters = new HashSet(25);
			UrlParameters.excludedParameters.add("context");
			UrlParameters.excludedParameters.add("grouptree");
			UrlParameters.excludedParameters.add("cmd");
			UrlParameters.excludedParameters.add("init");
			UrlParameters.excludedParameters.add("vgen");
			UrlParameters.excludedParameters.add("locale");
			UrlParameters.excludedParameters.add("vfmt");
			UrlParameters.excludedParameters.add("page");
			UrlParameters.excludedParameters.add("viewer");
			UrlParameters.excludedParameters.add("pversion");
			UrlParameters.excludedParameters.add("promptonrefresh");
			UrlParameters.excludedParameters.add("incomplete_page");
			UrlParameters.excludedParameters.add("incomplete_page_count");
			UrlParameters.excludedParameters.add("ttl_info");
			UrlParameters.excludedParameters.add("content");
			UrlParameters.excludedParameters.add("http_server");
			UrlParameters.excludedParameters.add("http_server_port");
			UrlParameters.excludedParameters.add("http_server_base");
			UrlParameters.excludedParameters.add("application_context");
			UrlParameters.excludedParameters.add("selectprompt");
			UrlParameters.excludedParameters.add("http_method");
			UrlParameters.excludedParameters.add("http_url");
			UrlParameters.excludedParameters.add("cookie");
			UrlParameters.excludedParameters.add("getscheduleinprocessreport");
			UrlParameters.excludedParameters.add("PropertyChecker");
		}

		internal class HashCodeComparer : java.lang.Object, Comparator
		{
			internal HashCodeComparer()
			{
			}

			/// <summary>
			/// Returns 1 when o1's hash is smaller, so smaller hashes sort later and the order is
			/// descending. Distinct names with equal hashes compare as 0.
			/// </summary>
			public virtual int compare(object o1, object o2)
			{
				if (java.lang.Object.instancehelper_hashCode(o1) < java.lang.Object.instancehelper_hashCode(o2))
				{
					return 1;
				}
				if (java.lang.Object.instancehelper_hashCode(o1) == java.lang.Object.instancehelper_hashCode(o2))
				{
					return 0;
				}
				return -1;
			}

			bool java.util.Comparator.equals(object other)
			{
				return java.lang.Object.instancehelper_equals(this, other);
			}
		}
	}
}
