/*
 * Paints the side walls of a surface patch, choosing which walls to draw from the patch's shape
 * code. The front and right walls are always painted. The left wall is painted only for codes 1, 5
 * and 7, and the back wall only for codes 4, 7 and 8. So code 7 gets all four walls, and any other
 * unlisted code gets just front and right. No top or bottom face is drawn.
 */
using cytanor.chart3d.geom;
using java.awt;

namespace cytanor.chart3d.painter
{
    internal class ConditionalFacePainter : object, IPolygonPainter, IFacePainter
    {
        internal ConditionalFacePainter()
        {
        }

        public virtual void Paint(SurfacePatch patch, Chart3DRenderer renderer, PlotView view)
        {
            Plot3D plot3D = view.Plot();
            Paint paint = plot3D.getPaint(patch.getRow(), patch.getColumn());
            // The left wall takes the paint of the cell one column to the left, so it shows the
            // neighbour's colour; for column 0 this asks the plot for column −1.
            Paint previousPaint = plot3D.getPaint(patch.getRow(), patch.getColumn() - 1);
            Point4D corner0 = patch.CornerAt(0);
            Point4D corner1 = patch.CornerAt(1);
            Point4D corner2 = patch.CornerAt(2);
            Point4D corner3 = patch.CornerAt(3);
            Point4D corner4 = patch.CornerAt(4);
            Point4D corner5 = patch.CornerAt(5);
            Point4D corner6 = patch.CornerAt(6);
            Point4D corner7 = patch.CornerAt(7);
            Polygon3D front = new Polygon3D(new Point4D[] { corner1, corner5, corner6, corner2 });
            Polygon3D left = new Polygon3D(new Point4D[] { corner0, corner4, corner5, corner1 });
            Polygon3D right = new Polygon3D(new Point4D[] { corner2, corner6, corner7, corner3 });
            Polygon3D back = new Polygon3D(new Point4D[] { corner0, corner4, corner7, corner3 });
            front.setPaint(paint);
            left.setPaint(previousPaint);
            right.setPaint(paint);
            back.setPaint(paint);
            // These plain int flags are set by the two switches below, and a single code can match
            // both.
            int drawLeft = 0;
            int drawBack = 0;
            int shapeCode = patch.ShapeCode();
            switch (shapeCode)
            {
            case 1:
            case 7:
            case 5:
                drawLeft = 1;
                break;
            }

            switch (shapeCode)
            {
            case 4:
            case 7:
            case 8:
                drawBack = 1;
                break;
            }

            // Walls are painted in the order front, left, right, back, each in its own call.
            ShapePainter.PaintPolygons(new Polygon3D[] { front }, renderer, view, false);
            if (drawLeft != 0)
            {
                ShapePainter.PaintPolygons(new Polygon3D[] { left }, renderer, view, false);
            }

            ShapePainter.PaintPolygons(new Polygon3D[] { right }, renderer, view, false);
            if (drawBack != 0)
            {
                ShapePainter.PaintPolygons(new Polygon3D[] { back }, renderer, view, false);
            }
        }
    }
}
