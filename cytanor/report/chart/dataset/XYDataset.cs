/*
 * Extends BaseDataset with X, Y and size SummaryFields, each set through an int, two Fields and an
 * int, matching the other dataset setters.
 */
using cytanor.report.chart.dataset;
using IKVM.Attributes;
using java.text;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.dataset {
[SourceFile("SourceFile")]
[Implements(new String[] {"cytanor.report.chart.dataset.BaseDataset"})]
public interface XYDataset : BaseDataset {
SummaryField getSizeField();
SummaryField getYField();
void setSizeField(int i1, Field f1, Field f2, int i2);
void setYField(int i1, Field f1, Field f2, int i2);
SummaryField getXField();
void setXField(int i1, Field f1, Field f2, int i2);
}
}
