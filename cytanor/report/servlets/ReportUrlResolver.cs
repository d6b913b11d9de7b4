/*
 * Maps report locators to URLs and normalizes report request properties. The static constructor
 * checks whether the servlet API can be loaded and builds the export-extension table.
 * ResolveReportUrl looks in a cache keyed by the caller's string, picks a strategy from where the
 * first colon falls, and falls back to FindReportResource for plain paths. That lookup tries the
 * servlet context, then the file system, then a repo:/ URL. ResolveReportName rewrites the
 * "report" property in place so that an export file name points at its .rpt source.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using cytanor.report.util;
using cytanor.shared.servlet;
using ikvm.@internal;
using java.io;
using java.net;
using java.util;
using javax.servlet;

namespace cytanor.report.servlets
{
	public class ReportUrlResolver : java.lang.Object
	{
		static ReportUrlResolver()
		{
			int num;
			try
			{
				// If this class cannot be loaded, servletApiAvailable stays false and
				// FindReportResource skips servlet-context lookups entirely.
				java.lang.Class.forName("javax.servlet.ServletContext", GetCallerId());
				num = 1;
			}
			catch (System.Exception)
			{
				num = 0;
			}
			ReportUrlResolver.servletApiAvailable = num != 0;
			// The keys are lower-case suffixes and the values are the format put into "init"; only
			// "htm" is renamed, to "html".
			ReportUrlResolver.exportExtensions = new HashMap();
			ReportUrlResolver.exportExtensions.put("java", "java");
			ReportUrlResolver.exportExtensions.put("pdf", "pdf");
			ReportUrlResolver.exportExtensions.put("htm", "html");
			ReportUrlResolver.exportExtensions.put("html", "html");
			ReportUrlResolver.exportExtensions.put("htm.zip", "htm.zip");
			ReportUrlResolver.exportExtensions.put("rtf", "rtf");
			ReportUrlResolver.exportExtensions.put("xls", "xls");
			ReportUrlResolver.exportExtensions.put("xlsx", "xlsx");
			ReportUrlResolver.exportExtensions.put("svg", "svg");
			ReportUrlResolver.exportExtensions.put("csv", "csv");
			ReportUrlResolver.exportExtensions.put("data", "data");
			ReportUrlResolver.exportExtensions.put("txt", "txt");
			ReportUrlResolver.exportExtensions.put("ps", "ps");
			ReportUrlResolver.exportExtensions.put("ps2", "ps2");
			ReportUrlResolver.exportExtensions.put("ps3", "ps3");
			ReportUrlResolver.exportExtensions.put("ods", "ods");
			ReportUrlResolver.urlCache = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static URL ResolveReportUrl(string str)
		{
			URL url;
			// Only the reads and writes are locked, so two threads can both resolve the same key
			// and the later put wins.
			lock (ReportUrlResolver.urlCache)
			{
				url = (URL)ReportUrlResolver.urlCache.get(str);
			}
			if (url == null)
			{
				try
				{
					string text = str;
					// For example, "file:C:/r.rpt" has its second colon at index 6, so it becomes
					// "file:/C:/r.rpt".
					if (text.StartsWith("file:", StringComparison.Ordinal) && (text.IndexOf(':', 5) == 6))
					{
						// This is incorrect file URL format, because only '/' is allowed. Fix it and try to interpret as normal file:
						text = text.Substring(0, 5) + '/' + text.Substring(5);
						url = new URL(text);
					}
					else
					{
						// A colon at index 1 means a drive letter such as "C:\r.rpt", a later
						// colon means a URL scheme, and no colon means a resource path.
						int num = text.IndexOf(':');
						if (num == 1)
						{
							url = IOFunctions.getFileURL(text);
						}
						else
						{
							if (num > 1)
							{
								url = new URL(text);
							}
							else
							{
								url = FindReportResource(text);
							}
						}
					}
				}
				catch (MalformedURLException)
				{
				}
				// Failed and malformed lookups are never cached, so a later call tries again.
				if (url == null)
				{
					return null;
				}
				lock (ReportUrlResolver.urlCache)
				{
					ReportUrlResolver.urlCache.put(str, url);
				}
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("Found report URL " + str + " maps to:" + url);
			}
			return url;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ResolveReportName(Properties p)
		{
			string property = p.getProperty("report");
			string text = p.getProperty("application_context", "");
			int num;
			// For example, with application_context "/app" and report "/app/sales.pdf", five
			// characters are dropped (the context plus its separator), leaving "sales.pdf".
			if (property != null && text.Length != 0 && property.StartsWith(text, StringComparison.Ordinal))
			{
				int num2 = text.Length;
				if (text.EndsWith("/", StringComparison.Ordinal))
				{
					num = 0;
				}
				else
				{
					num = 1;
				}
				int num3 = num2 + num;
				property = property.Substring(num3);
				p.put("report", property);
			}
			// If "reports" is present, the result is empty; otherwise "context", minus any leading
			// slash, is moved into "report".
			if (property == null)
			{
				string text2 = p.getProperty("reports");
				if (text2 != null)
				{
					string result = "";
					return result;
				}
				property = p.getProperty("context");
				if (property == null)
				{
					string result = "";
					return result;
				}
				if (property.StartsWith("/", StringComparison.Ordinal))
				{
					property = property.Substring(1);
				}
				p.put("report", property);
				p.remove("context");
			}
			// ".htm.zip" is kept as one suffix: in "a.htm.zip" (length 9) num4 is 1, giving
			// "htm.zip".
			int num4 = (!property.EndsWith(".htm.zip", StringComparison.Ordinal)) ? property.LastIndexOf('.') : (property.Length - 8);
			if (num4 < 0)
			{
				string result = "";
				return result;
			}
			string text3 = property.Substring(num4 + 1).ToLower();
			string text4 = (string)ReportUrlResolver.exportExtensions.get(text3);
			if (text4 != null)
			{
				// An explicit cmd or export_fmt takes priority over the format implied by the file
				// name.
				if (p.get("cmd") == null && p.get("export_fmt") == null)
				{
					p.put("init", text4);
				}
				// Continuing the example, "sales.pdf" becomes "sales.rpt" and the method returns
				// "rpt".
				p.put("report", property.Substring(0, property.Length - text3.Length) + "rpt");
				string result = "rpt";
				return result;
			}
			// An unknown suffix is returned lower-cased, and "report" is left unchanged.
			return text3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogProperties(Properties p, string str)
		{
			if (!BaseUtils.isInfo())
			{
				return;
			}
			BaseUtils.info(StringFunctions.listProperties(p, str));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static URL FindReportResource(string str)
		{
			// A colon after index 2 is treated as a URL; if CreateUrl fails, the method returns
			// null without trying the other lookups.
			if (str.IndexOf(':') > 2)
			{
				URL url = ReportLoaderHelper.CreateUrl(null, str);
				if (url != null)
				{
					return url;
				}
			}
			else
			{
				try
				{
					if (str.Length == 0)
					{
						return null;
					}
					// Servlet resource paths must start with "/", so one is added when missing.
					string text = (!str.StartsWith("/", StringComparison.Ordinal)) ? ("/" + str) : str;
					URL url2 = null;
					if (ReportUrlResolver.servletApiAvailable)
					{
						ServletContext servletContext = cytanor.report.util.ServletUtils.getServletContext();
						if (servletContext != null)
						{
							url2 = servletContext.getResource(text);
							if (url2 == null)
							{
								// When the context has no resource at this path, its real
								// file-system path is tried as a file URL.
								string realPath = servletContext.getRealPath(text);
								if (realPath != null)
								{
									URL result2 = ReportLoaderHelper.CreateUrl("file:", realPath);
									if (result2 != null)
									{
										return result2;
									}
								}
							}
						}
					}
					if (url2 == null)
					{
						URL url3 = ReportLoaderHelper.CreateUrl("file:", text);
						if (url3 != null)
						{
							return url3;
						}
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Could not find Resource from '" + text + "'");
						}
					}
					else
					{
						// If the servlet resource lies under the current working directory, it is
						// rewritten as a file URL relative to that directory.
						string text2 = IOFunctions.getFileURL(new File("").getAbsolutePath()).toString();
						string text3 = url2.toString();
						if (text3.StartsWith(text2, StringComparison.Ordinal))
						{
							return new URL("file", null, text3.Substring(text2.Length));
						}
						return url2;
					}
				}
				catch (MalformedURLException)
				{
				}
				// Reached when the file lookup fails or a MalformedURLException is raised.
				URL url4 = ReportLoaderHelper.CreateUrl("repo:/", str);
				if (url4 != null)
				{
					return url4;
				}
			}
			return null;
		}

		private static bool servletApiAvailable;

		private static HashMap exportExtensions;

		/// <summary>
		/// Maps each caller's original string to its resolved URL; it is accessed only inside a
		/// lock on the map itself.
		/// </summary>
		private static HashMap urlCache;

		private static CallerID callerId;

		internal static CallerID GetCallerId()
		{
			if (callerId == null)
				callerId = new CallerIdProvider();
			return callerId;
		}

		private sealed class CallerIdProvider : CallerID
		{
			internal CallerIdProvider()
			{
			}
		}
	}
}
