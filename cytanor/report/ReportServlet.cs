/*
 * Sets up the report servlet and supplies its property-check hooks. On init, it stores the servlet
 * context and loads configuration from the servlet config. It then logs that config, calls
 * ReportRuntimeSupport.StartupLocked and finally the plugin dispatcher's own init. A subclass
 * instance logs a deprecation message when constructed and, during init, registers itself as
 * ReportRuntimeSupport.PropertiesValidator, so its overrides of the checkProperties hooks become
 * the active checks. In this class every hook is empty.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using cytanor.config;
using cytanor.http;
using cytanor.logging;

using javax.servlet;

using java.lang;
using java.util;


#pragma warning disable 1591

namespace cytanor.report
{
	[Serializable]
	[Obsolete]
	[SourceFile("SourceFile")]
	[Deprecated]
	[Implements(new string[] { "cytanor.report.PropertiesChecker" })]
	public class ReportServlet : PluginDispatcherServlet, PropertiesChecker
	{
		// The base hook accepts any engine and properties; a subclass override signals rejection
		// by throwing ReportException.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Obsolete]
		[LineNumberTable(148)]
		[Deprecated]
		public virtual void checkProperties(Engine engine, Properties immutableProperties)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Obsolete]
		[LineNumberTable(119)]
		[Deprecated]
		public virtual void checkProperties(Properties props)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 98, 105, 116, 136
		})]
		public ReportServlet()
		{
			// Only subclasses log the deprecation message; constructing ReportServlet itself logs
			// nothing.
			if (this.GetType() != typeof(ReportServlet))
			{
				LogManager.deprecatedMessage();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 172, 116, 135, 108, 114, 127, 9,
			242, 69, 103, 159, 6, 102, 106
		})]
		[Throws(new string[] { "javax.servlet.ServletException" })]
		public override void init(ServletConfig config)
		{
			cytanor.shared.servlet.ServletUtils.setServletContext(config.getServletContext());
			if (this.GetType() != typeof(ReportServlet))
			{
				// Only a subclass registers itself as the validator here, so the empty hooks of
				// this class are not installed by init.
				ReportRuntimeSupport.PropertiesValidator = this;
				Configuration current = ConfigurationManager.getInstance().getCurrent();
				string text = current.get(ConfigKey.PROPERTY_CHECKER.getKey());
				Configuration obj = current;
				string key = ConfigKey.PROPERTY_CHECKER.getKey();
				string value = new StringBuilder().append(text).append(' ').toString();
				obj.put(key, value);
				string key2 = ConfigKey.PROPERTY_CHECKER.getKey();
				string value2 = text;
				obj.put(key2, value2);
			}
			cytanor.report.util.ServletUtils.loadConfigurationFromWebXml(config);
			LogManager.getConfigLogger().info(new StringBuilder().append("ReportServlet init: ").append(config).toString());
			// Runs after the servlet context and web configuration are in place and before the
			// dispatcher's own init.
			ReportRuntimeSupport.StartupLocked();
			base.init(config);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Obsolete]
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 106
		})]
		[Deprecated]
		public virtual void checkProperties(Properties props, object req)
		{
			// Drops the request and forwards, so a subclass that overrides only
			// checkProperties(Properties) also handles this form.
			checkProperties(props);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Obsolete]
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 107
		})]
		[Deprecated]
		public virtual void checkProperties(Engine engine, Properties immutableProperties, object req)
		{
			// Same forwarding as the other request-taking overload, so overriding the two-argument
			// engine form is enough.
			checkProperties(engine, immutableProperties);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Obsolete]
		[LineNumberTable(157)]
		[Deprecated]
		public virtual void checkHtmlPageProperties(Properties props)
		{
		}
	}
}
