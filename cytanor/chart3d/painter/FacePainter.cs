/*
 * Paints a patch as five faces in one colour, taken from the box spanned by its eight corners:
 * four sides and the face on corners 4 to 7, with no face built on corners 0 to 3.
 */
namespace cytanor.chart3d.painter;

internal class FacePainter : object, IPolygonPainter, IFacePainter
{
	internal FacePainter()
	{
	}

	public virtual void Paint(geom.SurfacePatch patch, geom.Chart3DRenderer renderer, PlotView view)
	{
		Plot3D plot = view.Plot();
		java.awt.Paint paint = plot.getPaint(patch.getRow(), patch.getColumn());
		geom.Point4D d = patch.CornerAt(0);
		geom.Point4D d2 = patch.CornerAt(1);
		geom.Point4D d3 = patch.CornerAt(2);
		geom.Point4D d4 = patch.CornerAt(3);
		geom.Point4D d5 = patch.CornerAt(4);
		geom.Point4D d6 = patch.CornerAt(5);
		geom.Point4D d7 = patch.CornerAt(6);
		geom.Point4D d8 = patch.CornerAt(7);
		geom.Polygon3D e = new geom.Polygon3D(new geom.Point4D[4] { d2, d6, d7, d3 });
		geom.Polygon3D e2 = new geom.Polygon3D(new geom.Point4D[4] { d, d5, d6, d2 });
		geom.Polygon3D e3 = new geom.Polygon3D(new geom.Point4D[4] { d3, d7, d8, d4 });
		geom.Polygon3D e4 = new geom.Polygon3D(new geom.Point4D[4] { d, d5, d8, d4 });
		geom.Polygon3D e5 = new geom.Polygon3D(new geom.Point4D[4] { d5, d6, d7, d8 });
		e.setPaint(paint);
		e2.setPaint(paint);
		e3.setPaint(paint);
		e4.setPaint(paint);
		e5.setPaint(paint);
		// Each face is painted alone with sorting off, so the fixed order decides overlap whatever
		// the view angle. The face on corners 4 to 7 is drawn before the last two sides, which can
		// cover it.
		ShapePainter.PaintPolygons(new geom.Polygon3D[1] { e }, renderer, view, false);
		ShapePainter.PaintPolygons(new geom.Polygon3D[1] { e2 }, renderer, view, false);
		ShapePainter.PaintPolygons(new geom.Polygon3D[1] { e5 }, renderer, view, false);
		ShapePainter.PaintPolygons(new geom.Polygon3D[1] { e3 }, renderer, view, false);
		ShapePainter.PaintPolygons(new geom.Polygon3D[1] { e4 }, renderer, view, false);
	}
}
