/*
 * Base for painters that draw a bar as flat faces: subclasses build the faces, and Paint
 * depth-sorts and fills them.
 */
namespace cytanor.chart3d.painter;

public abstract class SurfacePainterBase : object, ILinePainter, IFacePainter
{
	public abstract geom.Polygon3D[] BuildFaces(geom.Bar3D bar, geom.Chart3DRenderer renderer, PlotView view);

	public SurfacePainterBase()
	{
	}

	public virtual void Paint(geom.Bar3D bar, geom.Chart3DRenderer renderer, PlotView view)
	{
		geom.Polygon3D[] arr = BuildFaces(bar, renderer, view);
		ShapePainter.PaintPolygons(arr, renderer, view);
	}
}
