/*
 * Shared contract for chart datasets. Each dataset is Serializable, returns its Chart2, resolves
 * SummaryFields by string, checks itself against a ChartStyle and returns a String, and lists and
 * updates the objects it references.
 */
using cytanor.report.chart.plot;
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.dataset {
[SourceFile("SourceFile")]
[Implements(new String[] {"java.io.Serializable"})]
public interface BaseDataset : java.io.Serializable.__Interface {
// __Fields repeats this token, and the two values must stay identical.
public const String TOKEN_DATASET = "Dataset";
Chart2 getChart();
SummaryField getDataField(String str);
java.util.List getDataFields();
String verify(ChartStyle cs);
LabelProvider getLabelProvider();
java.util.List getReferencedObject();
void updateReferences();
[HideFromJava]
public static class __Fields {public const String TOKEN_DATASET = "Dataset";}
}
}
