/*
 * Serializable plot bound to a BaseDataset. It saves its properties through a PrintWriter with an
 * int, reads them from a DOM Element together with a Chart2, refreshes automatic titles from a
 * chart and lists the objects it references.
 */
using java.io;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using java.lang;
using java.text;
using IKVM.Attributes;
using org.w3c.dom;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.plot {
[SourceFile("SourceFile")]
[Implements(new String[] {"java.io.Serializable"})]
public interface ChartPlot : java.io.Serializable.__Interface {
BaseDataset getDataset();
void refreshAutoTitles(Chart2 c);
void saveProperties(PrintWriter pw, int i);
void readProperties(org.w3c.dom.Element e, Chart2 c);
java.util.List getReferencedObject();
}
}
