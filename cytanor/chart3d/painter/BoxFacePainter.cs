/*
 * Paints a surface patch as an open box: four sides and a top built from the patch's eight
 * corners, with no bottom face. All five faces share the single paint looked up for the patch's
 * row and column, so the sides are not shaded differently. Each face goes to
 * ShapePainter.PaintPolygons in its own call, in the fixed order front, left, top, right, back.
 */
using cytanor.chart3d.geom;
using java.awt;

namespace cytanor.chart3d.painter
{
    internal class BoxFacePainter : object, IPolygonPainter, IFacePainter
    {
        internal BoxFacePainter()
        {
        }

        public virtual void Paint(SurfacePatch patch, Chart3DRenderer renderer, PlotView view)
        {
            Plot3D plot3D = view.Plot();
            Paint paint = plot3D.getPaint(patch.getRow(), patch.getColumn());
            Point4D corner0 = patch.CornerAt(0);
            Point4D corner1 = patch.CornerAt(1);
            Point4D corner2 = patch.CornerAt(2);
            Point4D corner3 = patch.CornerAt(3);
            Point4D corner4 = patch.CornerAt(4);
            Point4D corner5 = patch.CornerAt(5);
            Point4D corner6 = patch.CornerAt(6);
            Point4D corner7 = patch.CornerAt(7);
            // Each side joins two adjacent lower corners (0–3) with the two upper corners (4–7)
            // four indices above them; the top uses corners 4–7 alone.
            Polygon3D front = new Polygon3D(new Point4D[] { corner1, corner5, corner6, corner2 });
            Polygon3D left = new Polygon3D(new Point4D[] { corner0, corner4, corner5, corner1 });
            Polygon3D right = new Polygon3D(new Point4D[] { corner2, corner6, corner7, corner3 });
            Polygon3D back = new Polygon3D(new Point4D[] { corner0, corner4, corner7, corner3 });
            Polygon3D top = new Polygon3D(new Point4D[] { corner4, corner5, corner6, corner7 });
            front.setPaint(paint);
            left.setPaint(paint);
            right.setPaint(paint);
            back.setPaint(paint);
            top.setPaint(paint);
            ShapePainter.PaintPolygons(new Polygon3D[] { front }, renderer, view, false);
            ShapePainter.PaintPolygons(new Polygon3D[] { left }, renderer, view, false);
            ShapePainter.PaintPolygons(new Polygon3D[] { top }, renderer, view, false);
            ShapePainter.PaintPolygons(new Polygon3D[] { right }, renderer, view, false);
            ShapePainter.PaintPolygons(new Polygon3D[] { back }, renderer, view, false);
        }
    }
}
