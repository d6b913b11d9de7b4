/*
 * Extends BaseDataset with open, high, low and close SummaryFields, each with a getter and a
 * setter that takes an int, two Fields and an int.
 */
using cytanor.report.chart.dataset;
using IKVM.Attributes;
using java.text;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.dataset {
[SourceFile("SourceFile")]
[Implements(new String[] {"cytanor.report.chart.dataset.BaseDataset"})]
public interface StockDataset : BaseDataset {
SummaryField getCloseField();
SummaryField getHighField();
SummaryField getOpenField();
void setCloseField(int i1, Field f1, Field f2, int i2);
void setHighField(int i1, Field f1, Field f2, int i2);
void setOpenField(int i1, Field f1, Field f2, int i2);
// Low is declared after the other three fields but follows the same getter and setter pattern.
SummaryField getLowField();
void setLowField(int i1, Field f1, Field f2, int i2);
}
}
