/*
 * Builds the faces of a pyramid-shaped bar: four triangular sides meeting at an apex, plus a
 * four-cornered base. For a value of zero or more, the base is corners 0–3 and the apex is the top
 * centre. For a negative value, the base is corners 4–7 and the apex is the bottom centre, so the
 * pyramid points away from zero either way. Each face gets a paint and a reference point, and the
 * five are returned in the order front, left, right, back, base.
 */
using cytanor.chart3d.geom;
using cytanor.jfree.chart.plot;
using java.awt;

namespace cytanor.chart3d.painter
{
    internal class BarFaceFactory : SurfacePainterBase
    {
        internal BarFaceFactory()
        {
        }

        public override Polygon3D[] BuildFaces(Bar3D bar, Chart3DRenderer renderer, PlotView view)
        {
            bool positive = bar.getValue() >= 0f;
            Paint paint = view.Plot().getPaint(bar.getRow(), bar.getColumn());
            Paint brighter = PlotUtilities.getBrighter(paint);
            Paint darker = PlotUtilities.getDarker(paint);
            Point4D base0 = positive ? bar.GetCorner(0) : bar.GetCorner(4);
            Point4D base1 = positive ? bar.GetCorner(1) : bar.GetCorner(5);
            Point4D base2 = positive ? bar.GetCorner(2) : bar.GetCorner(6);
            Point4D base3 = positive ? bar.GetCorner(3) : bar.GetCorner(7);
            Point4D apex = positive ? bar.GetTopCenter() : bar.GetBottomCenter();
            Polygon3D front = new Polygon3D(new Point4D[] { base1, apex, base2 });
            Polygon3D left = new Polygon3D(new Point4D[] { base0, apex, base1 });
            Polygon3D right = new Polygon3D(new Point4D[] { base2, apex, base3 });
            Polygon3D back = new Polygon3D(new Point4D[] { base0, apex, base3 });
            Polygon3D baseFace = new Polygon3D(new Point4D[] { base0, base1, base2, base3 });
            front.setPaint(paint);
            left.setPaint(darker);
            right.setPaint(darker);
            back.setPaint(paint);
            baseFace.setPaint(brighter);
            // halfHeight is taken from GetDepth and halfDepth from GetHeight, and the positions
            // below use them under these names.
            double halfWidth = (double)(bar.GetWidth() / 2d);
            double halfHeight = (double)(bar.GetDepth() / 2d);
            double halfDepth = (double)(bar.GetHeight() / 2d);
            // The shared centre is the apex moved half of GetDepth back toward the base. Side
            // positions then shift it by a quarter of the matching size; for example, a width of 4
            // puts the left face at X −1 and the right face at X +1 from this centre.
            Point4D center = apex.OffsetY(positive ? -halfHeight : halfHeight);
            front.SetPosition(center.OffsetZ(-halfDepth / 2d));
            left.SetPosition(center.OffsetX(-halfWidth / 2d));
            right.SetPosition(center.OffsetX(halfWidth / 2d));
            back.SetPosition(center.OffsetZ(halfDepth / 2d));
            baseFace.SetPosition(positive ? bar.GetBottomCenter() : bar.GetTopCenter());
            return new Polygon3D[] { front, left, right, back, baseFace };
        }
    }
}
