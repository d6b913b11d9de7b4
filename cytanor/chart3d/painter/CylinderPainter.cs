/*
 * Draws a bar as an upright cylinder in screen space. It projects the bottom and top ellipses,
 * finds the two outermost lines along the side, and fills the union of these shapes with a shaded
 * body before filling the top. CreateArcOutline and CreateEllipseShape return shapes that are
 * already projected, and Paint layers them in a fixed order. The side circle's radius comes from
 * the width only, while the ellipses use both width and depth.
 */
using System;

namespace cytanor.chart3d.painter;

internal class CylinderPainter : object, ILinePainter, IFacePainter
{
	internal CylinderPainter()
	{
	}

	protected internal virtual global::java.awt.Shape CreateArcOutline(geom.Bar3D bar, geom.Chart3DRenderer renderer)
	{
		// The circle is centred half a width and half a depth in from corner 1. Angles 0° to 180°
		// each add two points mirrored in Z, which gives 362 points around the whole base.
		geom.Point4D d = bar.GetCorner(1);
		double value = d.Y();
		double num = d.X() + (double)(bar.GetWidth() / 2f);
		double value2 = d.Z() + (double)(bar.GetDepth() / 2f);
		double num2 = bar.GetWidth() / 2f;
		global::System.Collections.Generic.List<geom.Point4D> list = new global::System.Collections.Generic.List<geom.Point4D>();
		for (int i = 0; i <= 180; i++)
		{
			double num3 = global::java.lang.Math.cos(global::java.lang.Math.toRadians(i)) * num2;
			double num4 = global::java.lang.Math.sin(global::java.lang.Math.toRadians(i)) * num2;
			list.Add(geom.Point4D.FromCoords(num + num3, value, value2 - num4));
			list.Add(geom.Point4D.FromCoords(num + num3, value, value2 + num4));
		}
		// When the projected axis is at most 6 pixels tall and at least 6 wide, the cylinder lies
		// sideways on screen, so edge lines are picked by screen Y instead of by where they cross
		// y = 0.
		geom.Point4D d2 = renderer.TransformPoint(bar.GetBottomCenter());
		geom.Point4D d3 = renderer.TransformPoint(bar.GetTopCenter());
		double num5 = global::java.lang.Math.abs(d2.Y() - d3.Y());
		double num6 = global::java.lang.Math.abs(d2.X() - d3.X());
		int num7 = ((num5 <= 6.0 && num6 >= 6.0) ? 1 : 0);
		double num8 = double.PositiveInfinity;
		double num9 = double.NegativeInfinity;
		global::java.awt.geom.Line2D.Double double2 = new global::java.awt.geom.Line2D.Double();
		global::java.awt.geom.Line2D.Double double3 = new global::java.awt.geom.Line2D.Double();
		for (int j = 0; j < list.Count; j++)
		{
			geom.Point4D d4 = list[j];
			geom.Point4D d5 = d4.OffsetY(bar.GetHeight());
			geom.Point4D d6 = renderer.TransformPoint(d4);
			geom.Point4D d7 = renderer.TransformPoint(d5);
			double num10 = d6.X();
			double num11 = d6.Y();
			double num12 = d7.X();
			double num13 = d7.Y();
			// The line that reaches the largest Y becomes the second edge, otherwise one reaching
			// a new smallest Y becomes the first. A point that sets a new maximum is not tested
			// against the minimum.
			if (num7 != 0)
			{
				double num14 = global::java.lang.Math.max(num11, num13);
				double num15 = global::java.lang.Math.min(num11, num13);
				if (num14 > num9)
				{
					double3.setLine(num10, num11, num12, num13);
					num9 = num14;
					continue;
				}
				if (num15 < num8)
				{
					double2.setLine(num10, num11, num12, num13);
					num8 = num15;
				}
				continue;
			}
			// This is the screen X where the extended line crosses y = 0; the largest and smallest
			// values mark the two silhouette lines. For example, (10,50)→(12,20) gives 10 +
			// 50·(−2)/(−30) ≈ 13.33.
			double num16 = num10 + num11 * (num10 - num12) / (num13 - num11);
			if (num16 > num9)
			{
				double3.setLine(num10, num11, num12, num13);
				num9 = num16;
			}
			else if (num16 < num8)
			{
				double2.setLine(num10, num11, num12, num13);
				num8 = num16;
			}
		}
		// The quadrilateral runs from base to top along one edge line and back from top to base
		// along the other, which covers the side between them.
		global::java.awt.geom.GeneralPath generalPath = new global::java.awt.geom.GeneralPath();
		generalPath.moveTo((float)double2.getX1(), (float)double2.getY1());
		generalPath.lineTo((float)double2.getX2(), (float)double2.getY2());
		generalPath.lineTo((float)double3.getX2(), (float)double3.getY2());
		generalPath.lineTo((float)double3.getX1(), (float)double3.getY1());
		generalPath.closePath();
		return generalPath;
	}

	protected internal virtual global::java.awt.Shape CreateEllipseShape(geom.Bar3D bar, geom.Chart3DRenderer renderer, bool bottom)
	{
		// The bottom takes its height from corner 1 and the top from corner 5. The ellipse lies in
		// the X-Z plane with the bar's width and depth.
		int num = (bottom ? 1 : 0);
		geom.Point4D d = ((num != 0) ? bar.GetCorner(1) : bar.GetCorner(5));
		double value = d.Y();
		global::java.awt.geom.Ellipse2D.Double shape = new global::java.awt.geom.Ellipse2D.Double(d.X(), d.Z(), bar.GetWidth(), bar.GetDepth());
		global::java.awt.geom.PathIterator pathIterator = shape.getPathIterator(null);
		global::java.awt.geom.GeneralPath generalPath = new global::java.awt.geom.GeneralPath(pathIterator.getWindingRule());
		float[] array = new float[6];
		// Each segment's 2D points are read as X and Z at the fixed height and projected one by
		// one. Segment codes follow java.awt.geom.PathIterator (0 move, 1 line, 2 quadratic, 3
		// cubic, 4 close), and curve control points are projected like end points.
		while (!pathIterator.isDone())
		{
			switch (pathIterator.currentSegment(array))
			{
			case 0:
			{
				geom.Point4D d4 = renderer.TransformPoint(geom.Point4D.FromCoords(array[0], value, array[1]));
				generalPath.moveTo((float)d4.X(), (float)d4.Y());
				break;
			}
			case 1:
			{
				geom.Point4D d5 = renderer.TransformPoint(geom.Point4D.FromCoords(array[0], value, array[1]));
				generalPath.lineTo((float)d5.X(), (float)d5.Y());
				break;
			}
			case 3:
			{
				geom.Point4D d2 = renderer.TransformPoint(geom.Point4D.FromCoords(array[0], value, array[1]));
				geom.Point4D d3 = renderer.TransformPoint(geom.Point4D.FromCoords(array[2], value, array[3]));
				geom.Point4D d6 = renderer.TransformPoint(geom.Point4D.FromCoords(array[4], value, array[5]));
				generalPath.curveTo((float)d2.X(), (float)d2.Y(), (float)d3.X(), (float)d3.Y(), (float)d6.X(), (float)d6.Y());
				break;
			}
			case 2:
			{
				geom.Point4D d7 = renderer.TransformPoint(geom.Point4D.FromCoords(array[0], value, array[1]));
				geom.Point4D d8 = renderer.TransformPoint(geom.Point4D.FromCoords(array[2], value, array[3]));
				generalPath.quadTo((float)d7.X(), (float)d7.Y(), (float)d8.X(), (float)d8.Y());
				break;
			}
			case 4:
				generalPath.closePath();
				break;
			}
			pathIterator.next();
		}
		return generalPath;
	}

	public virtual void Paint(geom.Bar3D bar, geom.Chart3DRenderer renderer, PlotView view)
	{
		Plot3D plot = view.Plot();
		java.awt.Paint paint = plot.getPaint(bar.getRow(), bar.getColumn());
		java.awt.Paint bodyPaint = paint;
		java.awt.Paint paint2 = plot.getOutlinePaint();
		java.awt.Stroke stroke = renderer.getStroke();
		java.awt.Stroke outlineStroke = plot.getOutlineStroke();
		int num = (plot.isDrawOutline() ? 1 : 0);
		global::java.awt.Shape shape = CreateArcOutline(bar, renderer);
		global::java.awt.Shape shape2 = CreateEllipseShape(bar, renderer, true);
		global::java.awt.Shape shape3 = CreateEllipseShape(bar, renderer, false);
		// Only a plain Color becomes a gradient, running left to right across the side outline's
		// bounds from the colour to its darker shade. Any other Paint fills the body unchanged.
		if (paint is global::java.awt.Color)
		{
			global::java.awt.geom.Rectangle2D bounds2D = shape.getBounds2D();
			global::java.awt.geom.Point2D.Double point = new global::java.awt.geom.Point2D.Double(bounds2D.getMinX(), bounds2D.getMinY());
			global::java.awt.geom.Point2D.Double x = new global::java.awt.geom.Point2D.Double(bounds2D.getMaxX(), bounds2D.getMinY());
			bodyPaint = new global::java.awt.GradientPaint(point, (global::java.awt.Color)paint, x, (global::java.awt.Color)global::cytanor.jfree.chart.plot.PlotUtilities.getDarker(paint), false);
		}
		// The body area includes both ellipses, so it covers the darker bottom filled here, and
		// the brighter top is filled last so it stays visible.
		renderer.setPaint(global::cytanor.jfree.chart.plot.PlotUtilities.getDarker(paint));
		renderer.fill(shape2);
		if (num != 0)
		{
			renderer.setPaint(paint2);
			renderer.setStroke(outlineStroke);
			renderer.draw(shape2);
			// Each outline pass puts back the renderer's own stroke afterwards.
			renderer.setStroke(stroke);
		}
		renderer.setPaint(bodyPaint);
		// Joining the side quadrilateral and both ellipses into one Area means the body's outline
		// traces only the outer contour.
		global::java.awt.geom.Area area = new global::java.awt.geom.Area(shape);
		area.@add(new global::java.awt.geom.Area(shape3));
		area.@add(new global::java.awt.geom.Area(shape2));
		renderer.fill(area);
		if (num != 0)
		{
			renderer.setPaint(paint2);
			renderer.setStroke(outlineStroke);
			renderer.draw(area);
			renderer.setStroke(stroke);
		}
		renderer.setPaint(global::cytanor.jfree.chart.plot.PlotUtilities.getBrighter(paint));
		renderer.fill(shape3);
		if (num != 0)
		{
			renderer.setPaint(paint2);
			renderer.setStroke(outlineStroke);
			renderer.draw(shape3);
			renderer.setStroke(stroke);
		}
	}

	protected internal virtual geom.Polygon3D CreateArcPolygon(geom.Bar3D bar, bool bottom)
	{
		int num = (bottom ? 1 : 0);
		// The first list walks one half of the circle from 0° to 180°. Inserting each mirrored
		// point at index 0 reverses the second half, so appending it closes the loop back toward
		// 0°.
		geom.Point4D d = ((num != 0) ? bar.GetCorner(1) : bar.GetCorner(5));
		double value = d.Y();
		double num2 = d.X() + (double)(bar.GetWidth() / 2f);
		double value2 = d.Z() + (double)(bar.GetDepth() / 2f);
		double num3 = bar.GetWidth() / 2f;
		global::java.util.ArrayList list = new global::java.util.ArrayList();
		global::java.util.ArrayList list2 = new global::java.util.ArrayList();
		for (int i = 0; i <= 180; i++)
		{
			double num4 = global::java.lang.Math.cos(global::java.lang.Math.toRadians(i)) * num3;
			double num5 = global::java.lang.Math.sin(global::java.lang.Math.toRadians(i)) * num3;
			list.@add(geom.Point4D.FromCoords(num2 + num4, value, value2 - num5));
			list2.@add(0, geom.Point4D.FromCoords(num2 + num4, value, value2 + num5));
		}
		list.addAll(list2);
		return new geom.Polygon3D(list);
	}
}
