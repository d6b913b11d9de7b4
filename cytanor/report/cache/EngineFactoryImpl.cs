/*
 * Builds report engines from a Properties bag and derives the cache key for a report request.
 * createEngine has two paths. If an EngineBundle is stored in the properties under its class
 * object, the request goes to that bundle. Otherwise it creates a fresh Engine for the
 * "export_fmt" value and applies the properties to it. getKey works on a clone, so the caller's
 * properties stay unchanged, and reduces the request to report name, report id, format and vgen.
 */
using cytanor.report;
using cytanor.report.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace cytanor.report.cache
{
	[SourceFile("SourceFile")]
	public class EngineFactoryImpl : java.lang.Object, EngineFactory
	{
		[LineNumberTable(new byte[] { 159, 136, 130, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EngineFactoryImpl()
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 132, 130, 237, 81, 114, 100, 109, 115, 195, 136, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Engine createEngine(Properties props)
		{
			string format = props.getProperty("export_fmt");
			EngineBundle engineBundle = (EngineBundle)props.get(ikvm.@internal.ClassLiteral<EngineBundle>.Value);
			if (engineBundle != null)
			{
				// The bundle entry is removed before delegating, so the same Properties no longer
				// carries it. Only the "report" value is passed on, and the format is not used on
				// this path.
				props.remove(ikvm.@internal.ClassLiteral<EngineBundle>.Value);
				return engineBundle.addReportFile(props.getProperty("report"));
			}
			Engine engine = new Engine(format);
			ReportRuntimeSupport.ApplyReportProperties(null, engine, props, null, null, false);
			return engine;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 121, 66, 109, 109, 141, 223, 13, 103, 106, 101, 103, 138, 140, 106, 171, 151 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ReportCacheKey getKey(Properties props)
		{
			string format = props.getProperty("export_fmt");
			Properties properties = (Properties)props.clone();
			// The format is removed before the report id is computed, so it does not feed into the
			// id; the key carries it separately.
			properties.remove("export_fmt");
			// When vgen is not excluded, a missing value defaults to "0", while a non-numeric
			// value makes Long.valueOf throw.
			long vgen = UrlParameters.IsExcludedParameter("vgen") ? 0L : java.lang.Long.valueOf(properties.getProperty("vgen", "0")).longValue();
			string reportKey = "report";
			string report = properties.getProperty(reportKey);
			if (report == null)
			{
				reportKey = "reports";
				report = properties.getProperty(reportKey);
			}
			// Lowercasing happens on Windows only. The clone is updated too, so ReportKeyFactory
			// builds the id from the lowercased name, and "Sales.rpt" and "sales.rpt" then give
			// equal keys.
			if (report != null && cytanor.lib.core.OS.isWindows())
			{
				report = java.lang.String.instancehelper_toLowerCase(report);
				properties.setProperty(reportKey, report);
			}
			return new ReportCacheKey(report, new ReportKeyFactory(properties).getReportId(), format, vgen);
		}
	}
}
