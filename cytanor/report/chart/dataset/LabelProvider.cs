/*
 * Serializable source of chart label text, looked up by one of the LABEL_ codes either alone or
 * together with four extra strings.
 */
using cytanor.report.chart.dataset;
using IKVM.Attributes;
using java.text;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.dataset {
[SourceFile("SourceFile")]
[Implements(new String[] {"java.io.Serializable"})]
public interface LabelProvider : java.io.Serializable.__Interface {
// Codes 0 to 4 select the title, the footnote, and the category, series and data axes. __Fields
// repeats them, and its values must match.
public const int LABEL_TITLE = 0;
public const int LABEL_FOOTNOTE = 1;
public const int LABEL_CATEGORY_AXIS = 2;
public const int LABEL_SERIES_AXIS = 3;
public const int LABEL_DATA_AXIS = 4;
String getLabel(int i);
String getLabel(int i, String str1, String str2, String str3, String str4);
[HideFromJava]
public static class __Fields {public const int LABEL_TITLE = 0;
public const int LABEL_FOOTNOTE = 1;
public const int LABEL_CATEGORY_AXIS = 2;
public const int LABEL_SERIES_AXIS = 3;
public const int LABEL_DATA_AXIS = 4;}
}
}
