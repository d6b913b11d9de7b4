/*
 * Paints only the top face of a surface patch, splitting the quad of corners 4–7 into two
 * triangles along the diagonal from corner 4 to corner 6. Both triangles share the cell's paint
 * and are passed to ShapePainter together in one call.
 */
using cytanor.chart3d.geom;
using java.awt;

namespace cytanor.chart3d.painter
{
    internal class PartialBoxPainter : object, IPolygonPainter, IFacePainter
    {
        internal PartialBoxPainter()
        {
        }

        public virtual void Paint(SurfacePatch patch, Chart3DRenderer renderer, PlotView view)
        {
            Plot3D plot3D = view.Plot();
            Paint paint = plot3D.getPaint(patch.getRow(), patch.getColumn());
            Point4D corner4 = patch.CornerAt(4);
            Point4D corner5 = patch.CornerAt(5);
            Point4D corner6 = patch.CornerAt(6);
            Point4D corner7 = patch.CornerAt(7);
            // Each triangle is planar even when the four top corners are not.
            Polygon3D first = new Polygon3D(new Point4D[] { corner4, corner5, corner6 });
            Polygon3D second = new Polygon3D(new Point4D[] { corner4, corner6, corner7 });
            first.setPaint(paint);
            second.setPaint(paint);
            ShapePainter.PaintPolygons(new Polygon3D[] { first, second }, renderer, view, false);
        }
    }
}
