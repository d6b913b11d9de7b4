/*
 * Maps report chart styles to renderer styles and does the geometry for a 3D chart drawn inside a
 * cube spanning -1 to 1 on each axis. FitPlotToView sets the renderer viewport so the projected
 * cube fits and is centred in the view. CountTicks, GetBounds, GetTickLine and GetGridLine project
 * points of the shared CubeCorners through that viewport, so their results depend on the viewport
 * in force. GetDivisionCount builds on CountTicks, while ComputeRange, ComputeInsets and
 * GetValueOrZero size the value range and margins from the dataset and the axis fonts.
 */
using System;

namespace cytanor.chart3d;

public class Chart3DHelper : global::java.lang.Object
{
	/// <summary>
	/// Eight cube corners built once by the static constructor and shared by every method; indices
	/// 0 to 3 form the y = -1 face and 4 to 7 sit directly above them at y = 1.
	/// </summary>
	internal static readonly geom.Point4D[] CubeCorners;

	static Chart3DHelper()
	{
		CubeCorners = CreateCubeCorners();
	}

	/// <summary>
	/// Empty, but calling it runs the static constructor first if it has not run yet, so
	/// CubeCorners gets built.
	/// </summary>
	public static void EnsureStatics()
	{
	}

	/// <summary>
	/// Compares by equals against each known report style in turn; a null style throws
	/// IllegalArgumentException and an unmatched style falls back to DefaultStyle.
	/// </summary>
	public static ChartStyle MapStyle(global::cytanor.report.chart.plot.ChartStyle cs)
	{
		ChartStyle result;
		if (cs == null)
		{
			throw new global::java.lang.IllegalArgumentException("Parameter 'style' is null");
		}
		if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.BarInstance))
		{
			result = ChartStyle.Block;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.ConeInstance))
		{
			result = ChartStyle.Wedge;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.AreaConnectedGroupsInstance))
		{
			result = ChartStyle.ColumnRibbon;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.AreaConnectedSeriesInstance))
		{
			result = ChartStyle.RowRibbon;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.CutCornerInstance))
		{
			result = ChartStyle.Box2;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.CylinderInstance))
		{
			result = ChartStyle.Cylinder;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.FloatingCubesInstance))
		{
			result = ChartStyle.ShadedBlock;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.OctagonInstance))
		{
			result = ChartStyle.Cylinder2;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.PyramidInstance))
		{
			result = ChartStyle.Bar;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.SurfaceHoneycombInstance))
		{
			result = ChartStyle.PartialSurface;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.SurfaceSolidInstance))
		{
			result = ChartStyle.ConditionalSurface;
		}
		else if (cs.equals(global::cytanor.report.chart.plot.Chart3DStyle.SurfaceInstance))
		{
			result = ChartStyle.Surface;
		}
		else
		{
			result = ChartStyle.DefaultStyle;
		}
		return result;
	}

	/// <summary>
	/// An explicit division count on the plot wins. Otherwise the count starts at 10, becomes the
	/// tick count of the visible left summary axis, then the smaller of that and the right axis
	/// count, and is capped at 10; left 7 and right 12 gives 7, left 14 alone gives 10.
	/// </summary>
	public static int GetDivisionCount(geom.Chart3DRenderer d, Plot3D pd)
	{
		int result;
		if (pd.getDivisionsCount() != null)
		{
			result = pd.getDivisionsCount().intValue();
		}
		else
		{
			int count = 10;
			axis.Axis3D firstAxis = pd.getAxis(axis.Axis3D.SummaryLeftAxisType);
			axis.Axis3D secondAxis = pd.getAxis(axis.Axis3D.SummaryRightAxisType);
			if (firstAxis != null && firstAxis.isVisible())
			{
				count = CountTicks(d, firstAxis);
			}
			if (secondAxis != null && secondAxis.isVisible())
			{
				int secondCount = CountTicks(d, secondAxis);
				// A zero count from the left side is not kept as the minimum; the right axis count
				// replaces it.
				count = ((count != 0) ? global::System.Math.Min(count, secondCount) : secondCount);
			}
			result = global::System.Math.Min(count, 10);
		}
		return result;
	}

	/// <summary>
	/// Changes the renderer's viewport and graphics origin and both rectangles obtained from the
	/// view, and returns the centring offset it translated by.
	/// </summary>
	public static global::java.awt.geom.Point2D FitPlotToView(geom.Chart3DRenderer d, PlotView view)
	{
		global::java.awt.geom.Rectangle2D viewBounds = view.ViewBounds();
		double width = viewBounds.getWidth();
		double height = viewBounds.getHeight();
		// Shift cube coordinates by one, scale by half the width and negated half the height, then
		// shift by the height; the negated y scale turns the cube's upward y into screen y, which
		// grows downward.
		d.SetViewport(geom.Transform3D.Translation(1.0, 1.0, 1.0).Precede(geom.Transform3D.Scaling(width / 2.0, -height / 2.0, 1.0))
			.Precede(geom.Transform3D.Translation(0.0, height, 0.0)));
		global::java.awt.geom.Rectangle2D plotBounds = GetBounds(d, CubeCorners);
		double widthFactor = 0.95;
		double heightFactor = 0.95;
		// Each pass scales width and height by 0.95 and reprojects, so a 400 wide view is tried at
		// 400, 380, 361 and so on until the corners' bounding box fits both dimensions.
		while (plotBounds.getWidth() > viewBounds.getWidth() || plotBounds.getHeight() > viewBounds.getHeight())
		{
			width *= widthFactor;
			height *= heightFactor;
			d.SetViewport(geom.Transform3D.Translation(1.0, 1.0, 1.0).Precede(geom.Transform3D.Scaling(width / 2.0, -height / 2.0, 1.0))
				.Precede(geom.Transform3D.Translation(0.0, height, 0.0)));
			plotBounds = GetBounds(d, CubeCorners);
		}
		// Moves the plot box's corner onto the view's corner plus half the leftover space; view x
		// 0 width 400 with plot x 20 width 360 gives 0 - 20 + 20 = 0.
		double offsetX = viewBounds.getX() - plotBounds.getX() + (viewBounds.getWidth() - plotBounds.getWidth()) / 2.0;
		double offsetY = viewBounds.getY() - plotBounds.getY() + (viewBounds.getHeight() - plotBounds.getHeight()) / 2.0;
		viewBounds.setFrame(plotBounds);
		global::java.awt.geom.Rectangle2D bounds = view.Bounds();
		d.GetGraphics().translate(offsetX, offsetY);
		// The outer bounds shift by the opposite amount so they keep their on-screen place after
		// the graphics translation.
		bounds.setRect(bounds.getX() - offsetX, bounds.getY() - offsetY, bounds.getWidth(), bounds.getHeight());
		return new global::java.awt.geom.Point2D.Double(offsetX, offsetY);
	}

	public static global::cytanor.jfree.data.Range ComputeRange(global::cytanor.jfree.data.category.CategoryDataset cd)
	{
		double maximum = global::cytanor.jfree.data.general.DatasetUtilities.findMaximumRangeValue(cd).doubleValue();
		double minimum = global::cytanor.jfree.data.general.DatasetUtilities.findMinimumRangeValue(cd).doubleValue();
		// Pads the extremes outward by a quarter and keeps zero inside the range; minimum -8 gives
		// lower -10, maximum 80 gives upper 100, a positive minimum gives lower 0.
		double upper = ((maximum < 0.0) ? 0.0 : (maximum + maximum / 4.0));
		double lower = ((minimum > 0.0) ? 0.0 : (minimum + minimum / 4.0));
		double upperBound;
		// Below 1 the value is cut after its first significant digit plus one more: 0.5 gives
		// exponent 1 + ceil(log10 2) = 2, scale 100, so 0.5; 0.0437 gives scale 1000, 43, so
		// 0.043.
		if (upper < 1.0)
		{
			double exponent = 1.0 + global::System.Math.Ceiling(global::System.Math.Log10(1.0 / upper));
			double scale = global::System.Math.Pow(10.0, global::IKVM.Runtime.ByteCodeHelper.d2i(exponent));
			double scaled = global::IKVM.Runtime.ByteCodeHelper.d2l(upper * scale);
			double rounded = scaled / scale;
			upperBound = rounded;
		}
		else if (upper < 10.0)
		{
			// Between 1 and 10 the value is cut to one decimal: 7.56 becomes 75, then 7.5.
			double scaled = global::IKVM.Runtime.ByteCodeHelper.d2l(upper * 10.0);
			double rounded = scaled / 10.0;
			upperBound = rounded;
		}
		else
		{
			// From 10 up, only the first two digits of the integer part survive: a second digit
			// below 5 becomes 5, so 100 becomes 150; otherwise the leading digit goes up by one,
			// so 75 becomes 80, and a leading 9 carries into a new digit, so 95 becomes 100.
			char[] digits = global::java.lang.String.valueOf(global::IKVM.Runtime.ByteCodeHelper.d2l(upper)).ToCharArray();
			string roundedText = "";
			if (digits.Length > 1)
			{
				if (digits[1] < '5')
				{
					digits[1] = '5';
				}
				else
				{
					digits[1] = '0';
					if (digits[0] == '9')
					{
						digits[0] = '0';
						roundedText += '1';
					}
					else
					{
						// Adds one to the character code, moving the digit up by one; 9 was
						// handled above.
						digits[0] += '\u0001';
					}
				}
				for (int i = 0; i < digits.Length; i++)
				{
					roundedText += ((i >= 2) ? '0' : digits[i]);
				}
				long rounded = new global::java.lang.Long(roundedText).longValue();
				upperBound = rounded;
			}
			else
			{
				upperBound = upper + 1.0;
			}
		}
		return new global::cytanor.jfree.data.Range(lower, upperBound);
	}

	/// <summary>
	/// Measures margins from the graphics' font metrics: left and right fit the summary labels, top
	/// fits the taller summary title, bottom fits the row and column text axes.
	/// </summary>
	public static org.jfree.ui.RectangleInsets ComputeInsets(geom.Chart3DRenderer d, PlotView view)
	{
		Plot3D plot3D = view.Plot();
		global::java.awt.Graphics2D graphics2D = d.GetGraphics();
		double top = 0.0;
		double left = 0.0;
		double bottom = 0.0;
		double right = 0.0;
		global::cytanor.jfree.data.Range range = view.Plot().getRange();
		// The summary axes are cast to TickLabelAxis and the row and column axes below to
		// TextAxis, so an axis of another type throws an invalid cast.
		axis.TickLabelAxis valueAxis = (axis.TickLabelAxis)plot3D.getAxis(axis.Axis3D.SummaryLeftAxisType);
		if (valueAxis != null)
		{
			if (valueAxis.IsLabelsVisible())
			{
				// Width is measured on the upper bound formatted as for 10 divisions, plus a 10
				// pixel gap.
				string value = valueAxis.GetTickFormat(10).format(range.getUpperBound());
				double labelWidth = graphics2D.getFontMetrics(valueAxis.GetLabelFont()).stringWidth(value);
				left = labelWidth + 10.0;
			}
			if (valueAxis.IsTitleVisible())
			{
				// A title counts only when non-null and not blank after trimming; it sets top to
				// its font height plus 3.
				if (valueAxis.GetTitle() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(valueAxis.GetTitle())) > 0)
				{
					double titleHeight = graphics2D.getFontMetrics(valueAxis.GetTitleFont()).getHeight();
					double titleSpace = 3.0 + titleHeight;
					top = titleSpace;
				}
			}
		}
		axis.TickLabelAxis secondValueAxis = (axis.TickLabelAxis)plot3D.getAxis(axis.Axis3D.SummaryRightAxisType);
		if (secondValueAxis != null)
		{
			if (secondValueAxis.IsLabelsVisible())
			{
				string value2 = secondValueAxis.GetTickFormat(10).format(range.getUpperBound());
				double labelWidth = graphics2D.getFontMetrics(secondValueAxis.GetLabelFont()).stringWidth(value2);
				right = labelWidth + 10.0;
			}
			if (secondValueAxis.IsTitleVisible())
			{
				if (secondValueAxis.GetTitle() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(secondValueAxis.GetTitle())) > 0)
				{
					double titleSpace = 3.0 + graphics2D.getFontMetrics(secondValueAxis.GetTitleFont()).getHeight();
					double maxTitleSpace = global::System.Math.Max(top, titleSpace);
					top = maxTitleSpace;
				}
			}
		}
		axis.TextAxis textAxis = (axis.TextAxis)plot3D.getAxis(axis.Axis3D.RowAxisType);
		if (textAxis != null)
		{
			if (textAxis.IsLabelsVisible() || textAxis.IsTitleVisible())
			{
				if (textAxis.IsLabelsVisible())
				{
					// Integer division halves the font height before widening to double, so a
					// height of 15 gives 7.
					double labelHeight = graphics2D.getFontMetrics(textAxis.GetLabelFont()).getHeight() / 2;
					bottom = labelHeight;
				}
				if (textAxis.IsTitleVisible())
				{
					if (textAxis.GetTitle() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(textAxis.GetTitle())) > 0)
					{
						double titleHeight = graphics2D.getFontMetrics(textAxis.GetTitleFont()).getHeight();
						// Bottom ends up as the largest of the half label heights and full title
						// heights across both text axes, not their sum.
						double maxHeight = global::System.Math.Max(bottom, titleHeight);
						bottom = maxHeight;
					}
				}
			}
		}
		axis.TextAxis secondTextAxis = (axis.TextAxis)plot3D.getAxis(axis.Axis3D.ColumnAxisType);
		if (secondTextAxis != null && (secondTextAxis.IsLabelsVisible() || secondTextAxis.IsTitleVisible()))
		{
			if (secondTextAxis.IsLabelsVisible())
			{
				double maxHeight = global::System.Math.Max(bottom, graphics2D.getFontMetrics(secondTextAxis.GetLabelFont()).getHeight() / 2);
				bottom = maxHeight;
			}
			if (secondTextAxis.IsTitleVisible())
			{
				if (secondTextAxis.GetTitle() != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(secondTextAxis.GetTitle())) > 0)
				{
					double titleHeight = graphics2D.getFontMetrics(secondTextAxis.GetTitleFont()).getHeight();
					double maxHeight = global::System.Math.Max(bottom, titleHeight);
					bottom = maxHeight;
				}
			}
		}
		return new global::org.jfree.ui.RectangleInsets(top, left, bottom, right);
	}

	/// <summary>
	/// Divides the projected edge's vertical screen extent by the label font height, rounded up,
	/// plus one; a 100 pixel rise with 12 pixel labels gives ceil(8.33) + 1 = 10.
	/// </summary>
	public static int CountTicks(geom.Chart3DRenderer d, axis.Axis3D dh)
	{
		geom.Point4D start = null;
		geom.Point4D end = null;
		if (dh.IsColumnAxis())
		{
			start = CubeCorners[3];
			end = CubeCorners[2];
		}
		else if (dh.IsRowAxis())
		{
			start = CubeCorners[0];
			end = CubeCorners[3];
		}
		else if (dh.IsSummaryLeftAxis())
		{
			start = CubeCorners[0];
			end = CubeCorners[4];
		}
		else if (dh.IsSummaryRightAxis())
		{
			start = CubeCorners[2];
			end = CubeCorners[6];
		}
		geom.Point4D startPoint = d.TransformPoint(start);
		geom.Point4D endPoint = d.TransformPoint(end);
		// Only vertical extent counts, so an edge that projects mostly sideways yields few ticks.
		double length = global::System.Math.Abs(endPoint.Y() - startPoint.Y());
		int height = d.GetGraphics().getFontMetrics(dh.GetLabelFont()).getHeight();
		return global::IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Ceiling(length / height)) + 1;
	}

	/// <summary>
	/// Seeds min and max with CubeCorners[0] and scans points from index 1, so called with
	/// CubeCorners it covers all eight corners in screen coordinates.
	/// </summary>
	public static global::java.awt.geom.Rectangle2D GetBounds(geom.Chart3DRenderer d, geom.Point4D[] points)
	{
		geom.Point4D first = d.TransformPoint(CubeCorners[0]);
		double minX = first.X();
		double maxX = first.X();
		double minY = first.Y();
		double maxY = first.Y();
		for (int i = 1; i < points.Length; i++)
		{
			geom.Point4D point = d.TransformPoint(points[i]);
			double x = point.X();
			double y = point.Y();
			minX = global::System.Math.Min(minX, x);
			maxX = global::System.Math.Max(maxX, x);
			minY = global::System.Math.Min(minY, y);
			maxY = global::System.Math.Max(maxY, y);
		}
		return new global::java.awt.geom.Rectangle2D.Double(minX, minY, maxX - minX, maxY - minY);
	}

	/// <summary>
	/// Corner n + 4 lies above corner n; axes use edges 3 to 2 (column, along -z), 0 to 3 (row,
	/// along x), 0 to 4 (left summary) and 2 to 6 (right summary).
	/// </summary>
	private static geom.Point4D[] CreateCubeCorners()
	{
		geom.Point4D corner0 = geom.Point4D.FromCoords(-1.0, -1.0, 1.0);
		geom.Point4D corner1 = geom.Point4D.FromCoords(-1.0, -1.0, -1.0);
		geom.Point4D corner2 = geom.Point4D.FromCoords(1.0, -1.0, -1.0);
		geom.Point4D corner3 = geom.Point4D.FromCoords(1.0, -1.0, 1.0);
		geom.Point4D corner4 = geom.Point4D.FromCoords(-1.0, 1.0, 1.0);
		geom.Point4D corner5 = geom.Point4D.FromCoords(-1.0, 1.0, -1.0);
		geom.Point4D corner6 = geom.Point4D.FromCoords(1.0, 1.0, -1.0);
		geom.Point4D corner7 = geom.Point4D.FromCoords(1.0, 1.0, 1.0);
		return new geom.Point4D[8] { corner0, corner1, corner2, corner3, corner4, corner5, corner6, corner7 };
	}

	/// <summary>
	/// Returns segment index of count along the 2 unit axis edge: count 4, index 1 gives offsets
	/// 0.5 to 1.0, and index equal to count starts at the far end of the edge.
	/// </summary>
	public static global::java.awt.geom.Line2D GetTickLine(geom.Chart3DRenderer d, axis.Axis3D dh, int index, int count)
	{
		double startOffset = 2.0 / count * index;
		double endOffset = 2.0 / count + startOffset;
		geom.Point4D start = null;
		geom.Point4D end = null;
		if (dh.IsColumnAxis())
		{
			geom.Point4D corner = CubeCorners[3];
			start = geom.Point4D.FromCoords(corner.X(), corner.Y(), corner.Z() - startOffset);
			end = geom.Point4D.FromCoords(corner.X(), corner.Y(), corner.Z() - endOffset);
		}
		else if (dh.IsRowAxis())
		{
			geom.Point4D corner = CubeCorners[0];
			start = geom.Point4D.FromCoords(corner.X() + startOffset, corner.Y(), corner.Z());
			end = geom.Point4D.FromCoords(corner.X() + endOffset, corner.Y(), corner.Z());
		}
		else if (dh.IsSummaryLeftAxis())
		{
			geom.Point4D corner = CubeCorners[0];
			start = geom.Point4D.FromCoords(corner.X(), corner.Y() + startOffset, corner.Z());
			end = geom.Point4D.FromCoords(corner.X(), corner.Y() + endOffset, corner.Z());
		}
		else if (dh.IsSummaryRightAxis())
		{
			geom.Point4D corner = CubeCorners[2];
			start = geom.Point4D.FromCoords(corner.X(), corner.Y() + startOffset, corner.Z());
			end = geom.Point4D.FromCoords(corner.X(), corner.Y() + endOffset, corner.Z());
		}
		if (dh.GetPlot().isInverted() && (dh.IsSummaryLeftAxis() || dh.IsSummaryRightAxis()))
		{
			start = start.CenterY();
			end = end.CenterY();
		}
		geom.Point4D startPoint = d.TransformPoint(start);
		geom.Point4D endPoint = d.TransformPoint(end);
		return new global::java.awt.geom.Line2D.Double(startPoint.X(), startPoint.Y(), endPoint.X(), endPoint.Y());
	}

	/// <summary>
	/// Maps value onto the 2 unit summary edge: lower 0, upper 100, value 25 gives offset 0.5; the
	/// end offset adds step directly in cube units. Any axis other than the left summary one uses
	/// the edge at corner 2.
	/// </summary>
	public static global::java.awt.geom.Line2D GetGridLine(geom.Chart3DRenderer d, axis.TickLabelAxis tickAxis, double lowerBound, double upperBound, double value, double step)
	{
		bool inverted = tickAxis.GetPlot().isInverted();
		double span = upperBound - lowerBound;
		double startOffset = 2.0 / span * (value - lowerBound);
		double endOffset = startOffset + step;
		geom.Point4D start;
		geom.Point4D end;
		if (tickAxis.IsSummaryLeftAxis())
		{
			geom.Point4D corner = CubeCorners[0];
			start = geom.Point4D.FromCoords(corner.X(), corner.Y() + startOffset, corner.Z());
			end = geom.Point4D.FromCoords(corner.X(), corner.Y() + endOffset, corner.Z());
		}
		else
		{
			geom.Point4D corner = CubeCorners[2];
			start = geom.Point4D.FromCoords(corner.X(), corner.Y() + startOffset, corner.Z());
			end = geom.Point4D.FromCoords(corner.X(), corner.Y() + endOffset, corner.Z());
		}
		if (inverted)
		{
			start = start.CenterY();
			end = end.CenterY();
		}
		geom.Point4D startPoint = d.TransformPoint(start);
		geom.Point4D endPoint = d.TransformPoint(end);
		return new global::java.awt.geom.Line2D.Double(startPoint.X(), startPoint.Y(), endPoint.X(), endPoint.Y());
	}

	/// <summary>
	/// Reads the cell through the Values2D interface and turns a null value into 0.
	/// </summary>
	public static double GetValueOrZero(global::cytanor.jfree.data.category.CategoryDataset cd, int row, int column)
	{
		global::java.lang.Number number = ((global::cytanor.jfree.data.Values2D)cd).getValue(row, column);
		double result;
		if (number != null)
		{
			result = number.doubleValue();
		}
		else
		{
			result = 0.0;
		}
		return result;
	}
}
