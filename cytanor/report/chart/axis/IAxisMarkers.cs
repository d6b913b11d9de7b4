/*
 * Exposes axis markers as a count plus an indexed getter that returns an AbstractMarker.
 */
using cytanor.report.chart.axis;
using IKVM.Attributes;
using java.text;
using java.util;
using Object=System.Object;

namespace cytanor.report.chart.axis {
[SourceFile("SourceFile")]
public interface IAxisMarkers {
AbstractMarker getMarker(int i);
int getMarkersCount();
}
}
