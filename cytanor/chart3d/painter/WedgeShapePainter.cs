/*
 * Draws a cone-shaped bar in screen space: a triangle from the projected apex to the two outermost
 * points of the base, joined with the base ellipse. BuildWedgeOutline finds those outer points by
 * projecting the points from CreateArcPolygon and taking the extreme angles seen from the apex.
 * Paint merges that triangle with the shape from CreateEllipseShape, fills the result, and draws a
 * darker ellipse before or after it depending on the bar's sign. Outlines are optional and use the
 * plot's outline paint and stroke.
 */
using System;
using cytanor.chart3d.geom;
using cytanor.jfree.chart.plot;
using java.awt;
using java.awt.geom;

namespace cytanor.chart3d.painter
{
    internal class WedgeShapePainter : CylinderPainter
    {
        internal WedgeShapePainter()
        {
        }

        protected internal virtual Shape BuildWedgeOutline(Bar3D bar, Chart3DRenderer renderer, bool positive)
        {
            // Negative bars put the apex at the bottom centre, so the cone points the other way.
            Point4D apex = renderer.TransformPoint(positive ? bar.GetTopCenter() : bar.GetBottomCenter());
            double apexX = apex.X();
            double apexY = apex.Y();
            java.util.List points = CreateArcPolygon(bar, positive).GetItems();
            // If the arc polygon has no points, the loop never runs and both side points stay at
            // (0, 0).
            double leftX = 0d;
            double leftY = 0d;
            double rightX = 0d;
            double rightY = 0d;
            double minAngle = double.PositiveInfinity;
            double maxAngle = double.NegativeInfinity;
            for (int i = 0; i < points.size(); i++)
            {
                Point4D point = (Point4D)points.@get(i);
                Point4D projected = renderer.TransformPoint(point);
                double pointX = projected.X();
                double pointY = projected.Y();
                double deltaX = pointX - apexX;
                // Flipping deltaY for negative bars measures angles the same way whichever
                // direction the cone points.
                double deltaY = positive ? pointY - apexY : apexY - pointY;
                // Atan2(deltaX, deltaY) gives the angle from the Y axis. A point straight along
                // that axis has angle 0, and one with deltaX = deltaY = 1 has π/4. So the largest
                // angle marks the right edge and the smallest marks the left edge.
                double angle = global::System.Math.Atan2(deltaX, deltaY);
                if (angle > maxAngle)
                {
                    maxAngle = angle;
                    rightX = pointX;
                    rightY = pointY;
                }

                if (angle < minAngle)
                {
                    minAngle = angle;
                    leftX = pointX;
                    leftY = pointY;
                }
            }

            // The path runs from the left point to the apex to the right point and closes back,
            // forming the cone's side triangle.
            GeneralPath generalPath = new GeneralPath();
            generalPath.moveTo((float)leftX, (float)leftY);
            generalPath.lineTo((float)apex.X(), (float)apex.Y());
            generalPath.lineTo((float)rightX, (float)rightY);
            generalPath.closePath();
            return generalPath;
        }

        public override void Paint(Bar3D bar, Chart3DRenderer renderer, PlotView view)
        {
            bool positive = bar.getValue() >= 0f;
            Paint paint = view.Plot().getPaint(bar.getRow(), bar.getColumn());
            Paint outlinePaint = view.Plot().getOutlinePaint();
            Stroke stroke = renderer.getStroke();
            Stroke outlineStroke = view.Plot().getOutlineStroke();
            bool drawOutline = view.Plot().isDrawOutline();
            Shape shape = BuildWedgeOutline(bar, renderer, positive);
            Shape shape2 = CreateEllipseShape(bar, renderer, positive);
            // A solid colour becomes a non-cyclic gradient from that colour to its darker shade,
            // spanning the combined bounds of the triangle and the ellipse.
            if (paint is Color)
            {
                Rectangle2D bounds2D = shape.getBounds2D();
                Rectangle2D bounds2D2 = shape2.getBounds2D();
                java.awt.geom.Point2D.Double start = new java.awt.geom.Point2D.Double(global::System.Math.Min(bounds2D.getMinX(), bounds2D2.getMinX()), global::System.Math.Min(bounds2D.getMinY(), bounds2D2.getMinY()));
                java.awt.geom.Point2D.Double end = new java.awt.geom.Point2D.Double(global::System.Math.Max(bounds2D.getMaxX(), bounds2D2.getMaxX()), global::System.Math.Max(bounds2D.getMaxY(), bounds2D2.getMaxY()));
                paint = new GradientPaint(start, (Color)paint, end, (Color)PlotUtilities.getDarker(paint), false);
            }

            // For positive bars, the darker ellipse is drawn first and the combined area is then
            // filled over it.
            if (positive)
            {
                renderer.setPaint(PlotUtilities.getDarker(paint));
                renderer.fill(shape2);
                if (drawOutline)
                {
                    renderer.setPaint(outlinePaint);
                    renderer.setStroke(outlineStroke);
                    renderer.draw(shape2);
                    // The renderer's own stroke is restored after each outline, so later drawing
                    // uses it again.
                    renderer.setStroke(stroke);
                }
            }

            renderer.setPaint(paint);
            Area area = new Area(shape);
            area.add(new Area(shape2));
            renderer.fill(area);
            if (drawOutline)
            {
                renderer.setPaint(outlinePaint);
                renderer.setStroke(outlineStroke);
                renderer.draw(area);
                renderer.setStroke(stroke);
            }

            // For negative bars, the darker ellipse is drawn after the combined area, so it ends
            // up on top.
            if (!positive)
            {
                renderer.setPaint(PlotUtilities.getDarker(paint));
                renderer.fill(shape2);
                if (drawOutline)
                {
                    renderer.setPaint(outlinePaint);
                    renderer.setStroke(outlineStroke);
                    renderer.draw(shape2);
                    renderer.setStroke(stroke);
                }
            }
        }
    }
}
