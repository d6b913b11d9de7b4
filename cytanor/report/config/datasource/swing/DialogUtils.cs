/*
 * Caches one localized message helper per language code. Each helper holds the resource bundle
 * named after its package plus ".DialogResources". getMsg looks up a key, falls back to the key
 * itself when the bundle or the key is missing, and then runs the text through MessageFormat with
 * the given parameters. The other methods build on it or on classpath lookups: info dialogs, icons
 * under "images/", and error dialogs.
 */
namespace cytanor.report.config.datasource.swing
{
	using System;
	using System.Runtime.CompilerServices;
	using System.ComponentModel;
	using ikvm.lang;
	using ikvm.runtime;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("SourceFile")]
	public class DialogUtils : java.lang.Object
	{
		/// <summary>
		/// Keyed by language only, so Locale values that differ just in country share the helper
		/// created for the first of them.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/config/datasource/swing/DialogUtils;>;")]
		private static java.util.Map instances;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.ResourceBundle resourceBundle;
		
		[SpecialName]
		private static ikvm.@internal.CallerID callerId;
		
		[LineNumberTable(25)]
		static DialogUtils()
		{
			instances = new java.util.HashMap();
		}
		
		[LineNumberTable(new byte[]{159, 130, 98, 115, 152})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DialogUtils getInstance(java.util.Locale locale)
		{
			// When the language is not cached, a helper is created and stored, and the map is then
			// read again. For example, de_DE and de_AT both resolve to the entry for "de".
			if (instances.get(locale.getLanguage()) == null)
			{
				instances.put(locale.getLanguage(), new DialogUtils(locale));
			}
			return (DialogUtils)instances.get(locale.getLanguage());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 126, 162, 223, 1, 227, 61, 130, 163, 191, 1, 3, 163})]
		public virtual string getMsg(string msgID, params object[] msgParameter)
		{
			string text;
			try
			{
				// If the bundle is null because loading failed, this call throws as well, and the
				// catch below turns it into the key fallback.
				text = resourceBundle.getString(msgID);
			}
			catch (System.Exception)
			{
				text = msgID;
			}
			try
			{
				// Formatting runs even with no parameters, so MessageFormat quoting rules apply to
				// every text. For example, "Name {0}" with "x" gives "Name x". If formatting fails
				// with a Java exception, the unformatted text is kept; any other exception is
				// rethrown.
				text = java.text.MessageFormat.format(text, msgParameter);
			}
			catch (System.Exception ex)
			{
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			return text;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 118, 162, 119})]
		public virtual void showInfo(java.awt.Component parent, string msgID, params object[] msgParameter)
		{
			javax.swing.JOptionPane.showMessageDialog(parent, getMsg(msgID, msgParameter), "Information", 1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 122, 98, 127, 8})]
		public virtual javax.swing.Icon getIcon(string image)
		{
			// The path is relative, so it resolves under an images folder in this class's package.
			java.net.URL resource = java.lang.Object.instancehelper_getClass(this).getResource("images/" + image);
			return resource == null ? null : new javax.swing.ImageIcon(resource);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 116, 66, 103, 106})]
		public virtual void showError(java.awt.Component parent, System.Exception th)
		{
			// The stack trace is printed before the dialog opens, so it is recorded even while the
			// dialog is showing.
			BaseUtils.printStackTrace(th);
			cytanor.viewer.JErrorDialog.showError(parent, th);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 134, 66, 169, 223, 52, 227, 61, 98, 99, 135, 104})]
		private DialogUtils(java.util.Locale locale)
		{
			java.util.ResourceBundle bundle;
			try
			{
				// The bundle is loaded through this class's own class loader. The caller id passed
				// in is the lazily created one from GetCallerId.
				bundle = java.util.ResourceBundle.getBundle(java.lang.Object.instancehelper_getClass(this).getPackage().getName() + ".DialogResources", locale, java.lang.Object.instancehelper_getClass(this).getClassLoader(GetCallerId()));
			}
			catch (java.util.MissingResourceException ex2)
			{
				java.util.MissingResourceException ex = IKVM.Runtime.ByteCodeHelper.MapException<java.util.MissingResourceException>(ex2, ByteCodeHelper.MapFlags.NoRemapping);
				// A missing bundle is logged and left null. getMsg then returns each key as its
				// own text.
				bundle = null;
				BaseUtils.printStackTrace(ex);
			}
			resourceBundle = bundle;
		}
		
		internal static ikvm.@internal.CallerID GetCallerId()
		{
			// The id is created on first use and reused after that.
			if (callerId == null)
				callerId = new CallerIdProvider();
			return callerId;
		}
		
		private sealed class CallerIdProvider : ikvm.@internal.CallerID
		{
			internal CallerIdProvider()
			{
			}
		}
	}
}
