/*
 * Turns one bar's eight corners into six four-sided faces, giving each a shade derived from the
 * cell's paint and a centre point, and returns them in the order front, left, right, back, top,
 * bottom. The method keeps no state between calls.
 */
using cytanor.chart3d.geom;
using cytanor.jfree.chart.plot;
using java.awt;

namespace cytanor.chart3d.painter
{
    internal class ShadedBlockFaceFactory : SurfacePainterBase
    {
        internal ShadedBlockFaceFactory()
        {
        }

        /// <summary>
        /// Builds the six faces of a block, with the same shading and face centres as the plain
        /// block factory.
        /// </summary>
        public override Polygon3D[] BuildFaces(Bar3D bar, Chart3DRenderer renderer, PlotView view)
        {
            // The paint is looked up by the bar's row and column, and both shades come from it, so
            // all six faces share one base colour.
            Paint paint = view.Plot().getPaint(bar.getRow(), bar.getColumn());
            Paint brighter = PlotUtilities.getBrighter(paint);
            Paint darker = PlotUtilities.getDarker(paint);
            // Corners 0 to 3 form the bottom square and 4 to 7 the top one.
            Point4D corner0 = bar.GetCorner(0);
            Point4D corner1 = bar.GetCorner(1);
            Point4D corner2 = bar.GetCorner(2);
            Point4D corner3 = bar.GetCorner(3);
            Point4D corner4 = bar.GetCorner(4);
            Point4D corner5 = bar.GetCorner(5);
            Point4D corner6 = bar.GetCorner(6);
            Point4D corner7 = bar.GetCorner(7);
            // Each side face takes two corners from each square, listed around its edge so that
            // neighbouring entries share an edge.
            Polygon3D front = new Polygon3D(new Point4D[] { corner1, corner5, corner6, corner2 });
            Polygon3D left = new Polygon3D(new Point4D[] { corner0, corner4, corner5, corner1 });
            Polygon3D right = new Polygon3D(new Point4D[] { corner2, corner6, corner7, corner3 });
            Polygon3D back = new Polygon3D(new Point4D[] { corner0, corner4, corner7, corner3 });
            Polygon3D top = new Polygon3D(new Point4D[] { corner4, corner5, corner6, corner7 });
            Polygon3D bottom = new Polygon3D(new Point4D[] { corner0, corner1, corner2, corner3 });
            // Left and right faces get the darker shade and top and bottom the brighter one, so
            // adjacent faces differ in tone.
            front.setPaint(paint);
            left.setPaint(darker);
            right.setPaint(darker);
            back.setPaint(paint);
            top.setPaint(brighter);
            bottom.setPaint(brighter);
            // Half extents place each face centre; for example G=6 puts the top centre 3 in z from
            // corner 5.
            double halfWidth = (double)(bar.GetWidth() / 2d);
            double halfHeight = (double)(bar.GetDepth() / 2d);
            double halfDepth = (double)(bar.GetHeight() / 2d);
            // Each centre starts at a corner lying on that face and moves half an extent along
            // both axes in the face's plane.
            front.SetPosition(corner1.OffsetX(halfWidth).OffsetY(halfHeight));
            left.SetPosition(corner1.OffsetZ(halfDepth).OffsetY(halfHeight));
            right.SetPosition(corner2.OffsetZ(halfDepth).OffsetY(halfHeight));
            back.SetPosition(corner0.OffsetX(halfWidth).OffsetY(halfHeight));
            top.SetPosition(corner5.OffsetX(halfWidth).OffsetZ(halfDepth));
            bottom.SetPosition(corner1.OffsetX(halfWidth).OffsetZ(halfDepth));
            return new Polygon3D[] { front, left, right, back, top, bottom };
        }
    }
}
