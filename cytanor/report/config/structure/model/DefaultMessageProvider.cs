/*
 * Looks up message keys in one named ResourceBundle, loaded through a given class loader, and
 * fills placeholders with MessageFormat. Its Control returns no fallback locale, so a locale
 * without its own bundle falls back to the base bundle rather than to the JVM default locale. The
 * constructor loads the bundle once for the default locale, so a missing bundle surfaces at
 * construction. A key that is absent, or a null key, yields null so that a caller such as MsgAdmin
 * can try the next provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace cytanor.report.config.structure.model
{
	[global::System.Obsolete]
	public class DefaultMessageProvider:
		global::java.lang.Object,
		global::cytanor.report.config.structure.model.MessageProvider
	{
		
		public DefaultMessageProvider(global::System.String resourceBundleName, global::java.lang.ClassLoader classLoader) : base()
		{
			this.control = new global::cytanor.report.config.structure.model.DefaultMessageProvider.DefaultMessageProviderControl();
			if (resourceBundleName == null)
			{
				System.String text = "resourceBundleName cannot be null!";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			this.resourceBundleName = resourceBundleName;
			this.classLoader = classLoader;
			// The result is discarded; the call only makes a missing bundle throw
			// MissingResourceException now instead of on the first lookup.
			global::java.util.ResourceBundle.getBundle(this.getResourceBundleName(), global::java.util.Locale.getDefault(), classLoader, this.control);
		}
		
		private global::System.String findMessage(global::System.String key, global::java.util.ResourceBundle bundle, params object[] @params)
		{
			if (bundle == null)
			{
				return null;
			}
			string @string;
			try
			{
				@string = bundle.getString(key);
			}
			catch (global::java.util.MissingResourceException)
			{
				return null;
			}
			try
			{
				// For example, the pattern "Port {0}" with params [8080] yields "Port 8080".
				return global::java.text.MessageFormat.format(@string, @params);
			}
			catch (global::java.lang.IllegalArgumentException x)
			{
				global::cytanor.report.BaseUtils.warning(x);
				// A malformed pattern is logged, and text such as "Bundle:key is erroneous." is
				// returned instead of null, so lookup stops at this provider.
				return this.getResourceBundleName() + ":" + key + " is erroneous.";
			}
		}
		
		public virtual global::System.String getResourceBundleName()
		{
			return this.resourceBundleName;
		}

		#region Fields
		
		private global::System.String resourceBundleName;
		
		private global::cytanor.report.config.structure.model.DefaultMessageProvider.DefaultMessageProviderControl control;
		
		private global::java.lang.ClassLoader classLoader;
		#endregion
		
		#region Constructors
		
		[Obsolete]
		public DefaultMessageProvider(global::System.String resourceBundleName) : this(resourceBundleName, global::cytanor.classloader.LoaderUtils.getUpdateableClassLoader())
		{
		}
		#endregion
		
		#region Methods
		
		public virtual global::System.String getMessage(global::System.String key, global::java.util.Locale locale, params object[] @params)
		{
			if (key == null)
			{
				return null;
			}
			if (locale == null)
			{
				locale = global::java.util.Locale.getDefault();
			}
			global::java.util.ResourceBundle bundle = global::java.util.ResourceBundle.getBundle(this.getResourceBundleName(), locale, this.classLoader, this.control);
			return this.findMessage(key, bundle, @params);
		}
		
		public virtual global::System.String getMessage(global::System.String key, global::java.util.Locale locale, global::java.util.ResourceBundle.Control control, params object[] @params)
		{
			if (key == null)
			{
				return null;
			}
			if (locale == null)
			{
				locale = global::java.util.Locale.getDefault();
			}
			// The caller's control replaces this provider's own, so the no-fallback rule may not
			// apply here.
			global::java.util.ResourceBundle bundle = global::java.util.ResourceBundle.getBundle(this.getResourceBundleName(), locale, this.classLoader, control);
			return this.findMessage(key, bundle, @params);
		}
		#endregion
		
		#region Nested Types
		
		public class DefaultMessageProviderControl : global::java.util.ResourceBundle.Control
		{
			public static void EnsureInitialized()
			{
			}
			
			public DefaultMessageProviderControl() : base()
			{
			}
			
			public override global::java.util.Locale getFallbackLocale(global::System.String baseName, global::java.util.Locale locale)
			{
				// A null fallback stops ResourceBundle from trying the default locale before the
				// base bundle.
				return null;
			}
		}
		#endregion
	}
}
