using java.text;
using java.util;

namespace cytanor.report.i18n
{
	/// <summary>
	/// Localized texts of the report engine: error messages (keyed by ReportErrorCode names) and
	/// labels, from the bundle "cytanor.report.i18n.LanguageResources" of the requested locale (the
	/// default locale when none is given). A text with parameters is filled in with MessageFormat.
	/// A key that the bundle lacks, or a missing bundle, gives the key itself.
	/// </summary>
	public class Msg : java.lang.Object
	{
		private const string BundleName = "cytanor.report.i18n.LanguageResources";

		private sealed class MsgCallerID : ikvm.@internal.CallerID
		{
		}

		private static ikvm.@internal.CallerID callerID;

		private static ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new MsgCallerID();
			}
			return callerID;
		}

		public static string getMsg(string key)
		{
			return getMsg((Locale)null, key, new object[0]);
		}

		public static string getMsg(string key, params object[] @params)
		{
			return getMsg((Locale)null, key, @params);
		}

		public static string getMsg(Locale locale, string key, params object[] @params)
		{
			string text = key;
			try
			{
				ResourceBundle bundle = locale == null
					? ResourceBundle.getBundle(BundleName, getCallerID())
					: ResourceBundle.getBundle(BundleName, locale, getCallerID());
				text = bundle.getString(key);
			}
			catch (System.Exception)
			{
			}
			if (@params == null || @params.Length == 0 || text == null)
			{
				return text;
			}
			return MessageFormat.format(text, @params);
		}
	}
}
