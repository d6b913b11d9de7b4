/*
 * Formats localised messages from a named resource bundle looked up for a caller object, using the
 * current thread's client locale when none is given. A missing bundle, a missing key or a
 * malformed pattern is logged as a warning instead of thrown. In those cases the key wrapped in
 * dollar signs is returned, so a broken message shows up in output as $key$.
 */
using cytanor.http.servlet;
using cytanor.logging;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;

namespace cytanor.classloader
{
	public class I18nMessages : Object
	{
		private readonly string bundleName;

		/// <summary>
		/// Passed unchanged to LoaderUtils.getBundle with the bundle name and locale.
		/// </summary>
		private readonly object caller;

		public virtual string getMsg(string key, params object[] @params)
		{
			return getMsg(ClientLocale.getThreadLocale(), key, @params);
		}

		public I18nMessages(string bundleName, object caller)
		{
			this.bundleName = bundleName;
			this.caller = caller;
		}

		public virtual ResourceBundle getBundle(Locale locale)
		{
			return LoaderUtils.getBundle(bundleName, locale, caller);
		}

		public virtual string getMsg(Locale locale, string key, params object[] @params)
		{
			ResourceBundle val;
			string pattern;
			try
			{
				val = getBundle(locale);
				pattern = val.getString(key);
			}
			catch (MissingResourceException val2) when (ByteCodeHelper.MapException<MissingResourceException>(val2, ByteCodeHelper.MapFlags.NoRemapping) != null)
			{
				MissingResourceException e = val2;
				LogManager.getConfigLogger().warn(e);
				// Reached for both a missing bundle and a missing key; for key "a.b" this returns
				// "$a.b$".
				return new StringBuilder().append("$").append(key).append("$").toString();
			}
			try
			{
				// Placeholders such as {0} are filled from params in order, e.g. pattern "Size
				// {0}" with params [5] gives "Size 5".
				return MessageFormat.format(pattern, @params);
			}
			catch (IllegalArgumentException val3) when (ByteCodeHelper.MapException<IllegalArgumentException>(val3, ByteCodeHelper.MapFlags.NoRemapping) != null)
			{
				IllegalArgumentException e2 = val3;
				LogManager.getConfigLogger().warn(e2);
				return new StringBuilder().append("$").append(key).append("$").toString();
			}
		}

		public virtual ResourceBundle getBundle()
		{
			return getBundle(ClientLocale.getThreadLocale());
		}
	}
}
