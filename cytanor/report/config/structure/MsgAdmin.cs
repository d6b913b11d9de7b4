/*
 * Resolves configuration message keys through a lazily created singleton that asks an ordered list
 * of message providers. The first provider that returns non-null text wins, and a key that no
 * provider knows comes back as "$key$". Construction registers four bundle-backed providers using
 * the class loader of the instance's class, and addProvider and removeProvider change the list
 * later. Instance methods are synchronized on the instance, so lookups never overlap list changes.
 * The static helpers differ only in locale: the JVM default, the thread's client locale, or a
 * given one.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using ikvm.@internal;

namespace cytanor.report.config.structure
{
	[global::System.Obsolete]
	public class MsgAdmin:
		global::java.lang.Object
	{
		
		[global::System.Obsolete]
		public static global::cytanor.report.config.structure.MsgAdmin getInstance()
		{
			// Locking on the class literal makes concurrent first calls create only one instance.
			java.lang.Class clazz = ClassLiteral<MsgAdmin>.Value;
			
			lock (clazz)
			{
				if (MsgAdmin.instance == null)
				{
					MsgAdmin.instance = new MsgAdmin();
				}
				return MsgAdmin.instance;
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual string getMsg(string key, global::java.util.Locale locale, params object[] @params)
		{
			// Providers are asked in insertion order; if none knows the key "port", the result is
			// "$port$".
			global::java.util.Iterator iterator = this.providers.iterator();
			while (iterator.hasNext())
			{
				cytanor.report.config.structure.model.MessageProvider messageProvider = (cytanor.report.config.structure.model.MessageProvider)iterator.next();
				string msg = messageProvider.getMessage(key, locale, @params);
				if (msg != null)
				{
					return msg;
				}
			}
			return "$" + key + "$";
		}
		
		internal MsgAdmin() : base()
		{
			// Registration order sets priority: a key present in several bundles resolves from the
			// earliest-registered one.
			this.providers = new global::java.util.ArrayList(8);
			global::java.lang.ClassLoader classLoader = global::java.lang.Object.instancehelper_getClass(this).getClassLoader();
			this.addProvider(new cytanor.report.config.structure.model.DefaultMessageProvider("cytanor.report.config.structure.i18n.ConfigMessages", classLoader));
			this.addProvider(new cytanor.report.config.structure.model.DefaultMessageProvider("cytanor.report.config.structure.i18n.ConfigMessagesTooltips", classLoader));
			this.addProvider(new cytanor.report.config.structure.model.DefaultMessageProvider("cytanor.report.config.structure.i18n.ConfigClientMessages", classLoader));
			this.addProvider(new cytanor.report.config.structure.model.DefaultMessageProvider("cytanor.report.config.structure.i18n.ConfigServerMessages", classLoader));
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		[global::System.Obsolete]
		public virtual void addProvider(cytanor.report.config.structure.model.MessageProvider provider)
		{
			// Nulls are rejected here, so the lookup loops never call a method on a null provider.
			if (provider == null)
			{
				string text = "MessageProvider cannot be null!";
				throw new global::java.lang.NullPointerException(text);
			}
			this.providers.add(provider);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual string getMsg(string key, params object[] @params)
		{
			global::java.util.Iterator iterator = this.providers.iterator();
			while (iterator.hasNext())
			{
				cytanor.report.config.structure.model.MessageProvider messageProvider = (cytanor.report.config.structure.model.MessageProvider)iterator.next();
				// The default locale is read on every call, so changing it affects later lookups.
				string msg = messageProvider.getMessage(key, global::java.util.Locale.getDefault(), @params);
				if (msg != null)
				{
					return msg;
				}
			}
			return "$" + key + "$";
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual string getMsg(string key, global::java.util.Locale locale, global::java.util.ResourceBundle.Control control, params object[] @params)
		{
			global::java.util.Iterator iterator = this.providers.iterator();
			while (iterator.hasNext())
			{
				cytanor.report.config.structure.model.MessageProvider messageProvider = (cytanor.report.config.structure.model.MessageProvider)iterator.next();
				// The caller's ResourceBundle.Control goes to each provider instead of the
				// provider's own.
				string msg = messageProvider.getMessage(key, locale, control, @params);
				if (msg != null)
				{
					return msg;
				}
			}
			return "$" + key + "$";
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void removeProvider(cytanor.report.config.structure.model.MessageProvider provider)
		{
			if (provider == null)
			{
				string text = "MessageProvider cannot be null!";
				throw new global::java.lang.NullPointerException(text);
			}
			// A provider that is not in the list leaves it unchanged.
			this.providers.remove(provider);
		}
		
		public static string getMsgSL(string key, params object[] @params)
		{
			return cytanor.report.config.structure.MsgAdmin.getInstance().getMsg(key, @params);
		}
		
		public static string getMsgCL(string key, params object[] @params)
		{
			// The client locale is read from the calling thread, so the result depends on which
			// thread calls.
			return cytanor.report.config.structure.MsgAdmin.getInstance().getMsg(key, cytanor.http.servlet.ClientLocale.getThreadLocale(), @params);
		}
		
		public static string getMsgPL(string key, global::java.util.Locale locale, params object[] @params)
		{
			return cytanor.report.config.structure.MsgAdmin.getInstance().getMsg(key, locale, @params);
		}

		#region Fields
		
		/// <summary>
		/// Ordered provider list, guarded by the instance lock of the synchronized methods.
		/// </summary>
		private global::java.util.List providers;
		
		/// <summary>
		/// Assigned once under the class-literal lock in getInstance.
		/// </summary>
		private static cytanor.report.config.structure.MsgAdmin instance;
		#endregion
	}
}
