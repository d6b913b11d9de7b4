/*
 * Declares the face painter that draws a SurfacePatch, using a Chart3DRenderer and a PlotView, as
 * ILinePainter does for bars.
 */
using cytanor.chart3d.geom;
using cytanor.chart3d.painter;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.chart3d.painter
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.chart3d.painter.IFacePainter" })]
	public interface IPolygonPainter : IFacePainter
	{
		void Paint(SurfacePatch patch, Chart3DRenderer renderer, PlotView view);
	}
}
