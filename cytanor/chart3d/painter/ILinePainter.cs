/*
 * Declares the face painter that draws a Bar3D with a Chart3DRenderer onto a PlotView.
 */
using cytanor.chart3d.geom;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.chart3d.painter
{
	[Implements(new string[] { "cytanor.chart3d.painter.IFacePainter" })]
	[SourceFile("SourceFile")]
	public interface ILinePainter : IFacePainter
	{
		void Paint(Bar3D bar, Chart3DRenderer renderer, PlotView view);
	}
}
