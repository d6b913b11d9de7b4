/*
 * Builds FontMetrics for a string from two ints and a second string, and may throw
 * ReportException.
 */
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report {
[SourceFile("SourceFile")]
public interface ITextLayoutProvider {
[Throws(new String[] {"cytanor.report.ReportException"})]
cytanor.font.layout.FontMetrics CreateLayout(String str1, int i1, int i2, String str2);
}
}
