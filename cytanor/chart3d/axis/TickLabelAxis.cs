/*
 * A numeric summary axis on the left or right of the 3D plot that picks a number format for its
 * ticks and draws tick labels and its title using Chart3DHelper geometry. The constructor fixes
 * which side labels anchor to, and DrawLabels reads that anchor back for every label.
 */
using System;

namespace cytanor.chart3d.axis;

public class TickLabelAxis : Axis3D
{
	/// <summary>
	/// Set by SetNumberFormat; GetTickFormat uses it only when the plot's automatic summary
	/// formatting is off.
	/// </summary>
	private global::java.text.NumberFormat numberFormat;

	private static readonly global::cytanor.jfree.chart.axis.TickUnitSource StandardTickUnits;

	static TickLabelAxis()
	{
		StandardTickUnits = global::cytanor.jfree.chart.axis.NumberAxis.createStandardTickUnits();
	}

	public TickLabelAxis(string str, global::java.lang.Integer i)
		: base(str, i)
	{
		if (i != Axis3D.SummaryLeftAxisType && i != Axis3D.SummaryRightAxisType)
		{
			throw new global::java.lang.IllegalArgumentException("'type' is not legal argument!");
		}
		// Labels anchor on the left for the IsSummaryRightAxis() side, otherwise on the right.
		SetAnchor(IsSummaryRightAxis() ? "TICK_LABELS_ANCHOR_LEFT" : "TICK_LABELS_ANCHOR_RIGHT");
	}

	public virtual void SetNumberFormat(global::java.text.NumberFormat nf)
	{
		numberFormat = nf;
	}

	/// <summary>
	/// Otherwise takes the standard tick unit at or above range length over divisions and uses its
	/// formatter; a range of 0 to 100 with 10 divisions asks for a unit of at least 10.
	/// </summary>
	public virtual global::java.text.NumberFormat GetTickFormat(int divisions)
	{
		Plot3D plot3D = GetPlot();
		if (!plot3D.isAutoSummaryAxisFormatting() && numberFormat != null)
		{
			return numberFormat;
		}
		global::cytanor.jfree.data.Range range = plot3D.getRange();
		global::cytanor.jfree.chart.axis.NumberTickUnit numberTickUnit = (global::cytanor.jfree.chart.axis.NumberTickUnit)StandardTickUnits.getCeilingTickUnit(range.getLength() / divisions);
		return numberTickUnit.getNumberFormatter();
	}

	/// <summary>
	/// Overridable hook choosing which end of the projected tick line anchors the label; by default
	/// the first point.
	/// </summary>
	protected internal virtual global::java.awt.geom.Point2D GetLineStart(global::java.awt.geom.Line2D line)
	{
		return line.getP1();
	}

	public override void DrawLabels(cytanor.chart3d.geom.Chart3DRenderer d, PlotView view)
	{
		Plot3D plot3D = GetPlot();
		d.setFont(GetLabelFont());
		d.setPaint(GetLabelPaint());
		double lowerBound = plot3D.getRange().getLowerBound();
		double upperBound = plot3D.getRange().getUpperBound();
		global::java.lang.Double stepWidth = plot3D.getStepWidth();
		// With a positive step, labels go at lowerBound, lowerBound + step and so on while not
		// past upperBound; span 100 with step 30 labels 0, 30, 60, 90, formatted for 1 + 3 = 4
		// divisions.
		if (stepWidth != null && stepWidth.doubleValue() > 0.0)
		{
			double step = stepWidth.doubleValue();
			int divisions = 1 + global::IKVM.Runtime.ByteCodeHelper.d2i((upperBound - lowerBound) / step);
			double value = lowerBound;
			while (value <= upperBound)
			{
				global::java.awt.geom.Line2D line2D = global::cytanor.chart3d.Chart3DHelper.GetGridLine(d, this, lowerBound, upperBound, value, step);
				OffsetLine(line2D);
				global::java.awt.geom.Point2D point2D = GetLineStart(line2D);
				string message = GetTickFormat(divisions).format(value);
				// A left anchor puts the text to the right of the point; any other anchor ends the
				// text at the point.
				org.jfree.ui.TextAnchor textAnchor = ((GetAnchor() != "TICK_LABELS_ANCHOR_LEFT") ? org.jfree.ui.TextAnchor.HALF_ASCENT_RIGHT : org.jfree.ui.TextAnchor.HALF_ASCENT_LEFT);
				global::org.jfree.text.TextUtilities.drawAlignedString(message, d.GetGraphics(), (float)point2D.getX(), (float)point2D.getY(), textAnchor);
				value += step;
			}
		}
		else
		{
			// Without a step, divisions + 1 evenly spaced labels run from lowerBound to upperBound
			// inclusive, such as 0, 25, 50, 75, 100 for four divisions.
			int divisions = global::cytanor.chart3d.Chart3DHelper.GetDivisionCount(d, plot3D);
			for (int i = 0; i <= divisions; i++)
			{
				global::java.awt.geom.Line2D line2D = global::cytanor.chart3d.Chart3DHelper.GetTickLine(d, this, i, divisions);
				OffsetLine(line2D);
				global::java.awt.geom.Point2D point2D = GetLineStart(line2D);
				double value = lowerBound + i * (upperBound - lowerBound) / divisions;
				string message = GetTickFormat(divisions).format(value);
				org.jfree.ui.TextAnchor textAnchor = ((GetAnchor() != "TICK_LABELS_ANCHOR_LEFT") ? org.jfree.ui.TextAnchor.HALF_ASCENT_RIGHT : org.jfree.ui.TextAnchor.HALF_ASCENT_LEFT);
				global::org.jfree.text.TextUtilities.drawAlignedString(message, d.GetGraphics(), (float)point2D.getX(), (float)point2D.getY(), textAnchor);
			}
		}
	}

	public override void DrawTitle(cytanor.chart3d.geom.Chart3DRenderer d, PlotView view)
	{
		string message = GetTitle();
		d.setFont(GetTitleFont());
		d.setPaint(GetTitlePaint());
		global::java.awt.geom.Rectangle2D rectangle2D = view.Bounds();
		// The title sits 3 pixels inside the top corner of the view bounds: top right for the
		// right summary axis, top left otherwise.
		org.jfree.ui.TextAnchor textAnchor = (IsSummaryRightAxis() ? org.jfree.ui.TextAnchor.TOP_RIGHT : org.jfree.ui.TextAnchor.TOP_LEFT);
		global::java.awt.geom.Point2D.Double location = new global::java.awt.geom.Point2D.Double();
		double margin = 3.0;
		double y = rectangle2D.getMinY() + margin;
		double x;
		if (IsSummaryRightAxis())
		{
			x = rectangle2D.getMaxX() - margin;
		}
		else
		{
			x = rectangle2D.getMinX() + margin;
		}
		location.setLocation(x, y);
		global::org.jfree.text.TextUtilities.drawAlignedString(message, d.GetGraphics(), (float)location.getX(), (float)location.getY(), textAnchor);
	}

	public static void EnsureStatics()
	{
	}
}
