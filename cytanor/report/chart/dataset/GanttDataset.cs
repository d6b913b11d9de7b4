/*
 * Extends BaseDataset with start, end and progress SummaryFields. Each setter takes an int, two
 * Fields and an int, the same shape the Stock and XY dataset setters use.
 */
using IKVM.Attributes;
using cytanor.report.chart.dataset;
using java.text;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.dataset {
[SourceFile("SourceFile")]
[Implements(new String[] {"cytanor.report.chart.dataset.BaseDataset"})]
public interface GanttDataset : BaseDataset {
SummaryField getEndField();
SummaryField getProgressField();
SummaryField getStartField();
void setStartField(int i1, Field f1, Field f2, int i2);
void setEndField(int i1, Field f1, Field f2, int i2);
void setProgressField(int i1, Field f1, Field f2, int i2);
}
}
