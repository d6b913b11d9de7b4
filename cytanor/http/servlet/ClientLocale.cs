/*
 * Keeps a locale for each thread while requests are handled. The request overload takes it from
 * the "locale" parameter, or else from the session attribute, or else from the request's own
 * locale list. It saves an explicit parameter in the session for later requests. getThreadLocale
 * reads the value back and falls back to the JVM default when nothing has been set. The value
 * stays on the thread until it is set again, so a reused thread keeps the previous locale unless
 * the setter runs for every request.
 */
using System;
using IKVM.Attributes;


namespace cytanor.http.servlet
{
	[Modifiers(Modifiers.Public), SourceFile("ClientLocale.java")]
	public class ClientLocale : java.lang.Object
	{
		[LineNumberTable(new byte[] { 
			159, 121, 98, 113, 100, 135
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static global::java.util.Locale getThreadLocale()
		{
			// Null means nothing has been set on this thread, or a null was stored through the
			// Nullable overload; both cases return the JVM default locale.
			global::java.util.Locale locale = (global::java.util.Locale)ClientLocale.threadLocale.get();
			if (null == locale)
			{
				locale = global::java.util.Locale.getDefault();
			}
			return locale;
		}

		[LineNumberTable(new byte[] { 
			159, 123, 66, 110
		})]
		public static void setThreadLocale([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::java.util.Locale locale)
		{
			ClientLocale.threadLocale.set(locale);
		}

		[LineNumberTable(new byte[] { 
			159, 133, 66, 102, 109, 99, 105, 111, 100, 146, 
			135, 168, 113, 112, 110, 127, 4, 100, 131, 229, 
			69, 104, 100, 137, 173, 110
		})]
		public static void setThreadLocale(global::javax.servlet.http.HttpServletRequest request)
		{
			global::cytanor.logging.LogID.reset();
			string text = request.getParameter("locale");
			global::java.util.Locale locale = null;
			// Passing false avoids creating a session just to read a locale; a session is created
			// only when an explicit parameter has to be stored.
			global::javax.servlet.http.HttpSession httpSession = request.getSession(false);
			if (text == null || global::java.lang.String.instancehelper_length(text) == 0)
			{
				if (null != httpSession)
				{
					locale = (global::java.util.Locale)httpSession.getAttribute("RemoteGuiLocale");
				}
				if (null == locale)
				{
					locale = request.getLocale();
					// When the preferred locale has no country, the code takes the first entry in
					// the request's locale list with the same language and a country. For example,
					// the list de, de-AT, en yields de-AT; if no such entry exists, de stays.
					if (global::cytanor.lib.util.StringFunctions.isEmpty(locale.getCountry()))
					{
						global::java.util.Enumeration locales = request.getLocales();
						while (locales.hasMoreElements())
						{
							global::java.util.Locale locale2 = (global::java.util.Locale)locales.nextElement();
							if (global::java.util.Objects.equals(locale.getLanguage(), locale2.getLanguage()) && !global::cytanor.lib.util.StringFunctions.isEmpty(locale2.getCountry()))
							{
								locale = locale2;
								break;
							}
						}
					}
				}
			}
			else
			{
				locale = global::cytanor.lib.util.LocaleUtils.valueOf(text);
				if (null == httpSession)
				{
					httpSession = request.getSession(true);
				}
				// Every explicit parameter overwrites the saved session choice, so later requests
				// without the parameter use the most recent one.
				httpSession.setAttribute("RemoteGuiLocale", locale);
			}
			ClientLocale.threadLocale.set(locale);
		}

		[LineNumberTable(21)]
		public ClientLocale()
		{
		}

		[LineNumberTable(23)]
		static ClientLocale()
		{
			ClientLocale.threadLocale = new ClientLocale.LocaleThreadLocal();
		}

		/// <summary>
		/// Backed by a ThreadStatic field, so each thread sees only its own value, which is null
		/// until set.
		/// </summary>
		private sealed class LocaleThreadLocal : global::ikvm.@internal.IntrinsicThreadLocal
		{
			[ThreadStatic]
			private static object value;

			public sealed override object get()
			{
				return LocaleThreadLocal.value;
			}

			public sealed override void set(object value)
			{
				LocaleThreadLocal.value = value;
			}

			internal LocaleThreadLocal()
			{
			}
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final), Signature("Ljava/lang/ThreadLocal<Ljava/util/Locale;>;")]
		private static global::java.lang.ThreadLocal threadLocale;
	}
}
