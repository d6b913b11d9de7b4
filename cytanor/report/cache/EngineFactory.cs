/*
 * Builds an Engine from a Properties set and derives a ReportCacheKey from Properties. Both calls
 * may throw ReportException.
 */
using java.util;
using cytanor.report;
using cytanor.report.cache;
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.cache {
[SourceFile("SourceFile")]
public interface EngineFactory {
[Throws(new String[] {"cytanor.report.ReportException"})]
Engine createEngine(Properties p);
[Throws(new String[] {"cytanor.report.ReportException"})]
ReportCacheKey getKey(Properties p);
}
}
