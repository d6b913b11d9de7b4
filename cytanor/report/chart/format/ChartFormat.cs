/*
 * Serializable chart formatting that takes FormatingProperties, writes itself into a StringBuilder
 * with an int, reads itself back from a DOM Element and returns a typed clone.
 */
using IKVM.Attributes;
using cytanor.report.chart.format;
using java.lang;
using java.text;
using java.util;
using org.w3c.dom;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.chart.format {
[SourceFile("SourceFile")]
[Implements(new String[] {"java.io.Serializable"})]
public interface ChartFormat : java.io.Serializable.__Interface {
void setFormatingProperties(FormatingProperties fp);
void saveProperties(StringBuilder sb, int i);
void readProperties(org.w3c.dom.Element e);
ChartFormat clone();
}
}
