/*
 * Converts a two-colour Java paint into a named linear draw:gradient element. The constructor
 * accepts a GradientPaint or a two-colour LinearGradientPaint and derives an angle, two colours
 * and two intensities from it. WriteAttributes later writes these values as one complete element.
 * equals and hashCode use only the derived values, so the same gradient from either paint type
 * compares equal.
 */
using java.awt;
using java.awt.geom;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class LinearGradientStyle : GradientStyle
	{
		/// <summary>
		/// Gives the direction from pd1 to pd2 in tenths of a degree, measured from 90. It takes
		/// atan2 of the y and x deltas, converts radians to degrees, truncates, subtracts from 90
		/// and multiplies by 10. For example, (0,0) to (10,0) gives 0 degrees, so (90 - 0) * 10 =
		/// 900; (0,0) to (10,10) gives 45 degrees, so 450.
		/// </summary>
		internal static int ComputeAngle(Point2D pd1, Point2D pd2)
		{
			float num = (float)(pd2.getX() - pd1.getX());
			float num2 = (float)(pd2.getY() - pd1.getY());
			float num3 = (float)Math.atan2((double)num2, (double)num);
			float n = (float)(num3 * 57.29577951308232);
			return (90 - (int)n) * 10;
		}

		internal LinearGradientStyle(OdsWriter writer, Paint p)
			: base(writer)
		{
			// The border is zero for every linear gradient built here.
			border = 0;
			if (!(p is global::java.awt.GradientPaint))
			{
				if (p is LinearGradientPaint)
				{
					Color[] colors = ((LinearGradientPaint)p).getColors();
					// Exactly two colours are required: the first becomes the start colour and the
					// second the end colour.
					if (colors.Length != 2)
					{
						throw new IllegalArgumentException("LinearGradientPaint only with 2 colors supported!");
					}
					angle = ComputeAngle(((LinearGradientPaint)p).getStartPoint(), ((LinearGradientPaint)p).getEndPoint());
					startColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(colors[0]);
					endColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(colors[1]);
				}
				else
				{
					throw new IllegalArgumentException(new StringBuilder().append("Class '").append(Object.instancehelper_getClass(p)).append("' is not supported for OdLinearGradientFillStyle!").toString());
				}
			}
			else
			{
				global::java.awt.GradientPaint gradientPaint = (global::java.awt.GradientPaint)p;
				angle = ComputeAngle(gradientPaint.getPoint1(), gradientPaint.getPoint2());
				startColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(gradientPaint.getColor1());
				endColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(gradientPaint.getColor2());
			}
			// Each intensity is the opacity taken from the packed colour, scaled by 100 and
			// truncated, so 0.755 becomes 75.
			startIntensity = (int)(cytanor.report.renderer.od.OdFormatter.AlphaToOpacity(startColor) * 100.0);
			endIntensity = (int)(cytanor.report.renderer.od.OdFormatter.AlphaToOpacity(endColor) * 100.0);
		}

		/// <summary>
		/// Writes nothing, so WriteAttributes alone starts and ends the gradient element.
		/// </summary>
		internal override void WriteOpen()
		{
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.StartElement("draw:gradient");
			writer.WriteAttribute("draw:name", getName());
			writer.WriteAttribute("draw:display-name", getDisplayName());
			writer.WriteAttribute("draw:style", "linear");
			writer.WriteAttribute("draw:start-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(startColor));
			writer.WriteAttribute("draw:end-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(endColor));
			writer.WriteAttribute("draw:start-intensity", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(startIntensity));
			writer.WriteAttribute("draw:end-intensity", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(endIntensity));
			writer.WriteAttribute("draw:angle", cytanor.report.renderer.od.OdFormatter.FormatInt(angle));
			writer.WriteAttribute("draw:border", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(border));
			writer.EndElement();
		}

		/// <summary>
		/// Combines, in a fixed order, the same six fields that equals compares, so equal styles
		/// hash alike. Keep both lists in step when adding a field.
		/// </summary>
		public override int hashCode()
		{
			int num2 = 1;
			int num3 = 31 * num2 + global::java.lang.Float.floatToIntBits(angle);
			int num4 = 31 * num3 + border;
			int num5 = 31 * num4 + endColor;
			int num6 = 31 * num5 + endIntensity;
			int num7 = 31 * num6 + startColor;
			return 31 * num7 + startIntensity;
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			LinearGradientStyle other = (LinearGradientStyle)obj;
			return global::java.lang.Float.floatToIntBits(angle) == global::java.lang.Float.floatToIntBits(other.angle) && border == other.border && endColor == other.endColor && endIntensity == other.endIntensity && startColor == other.startColor && startIntensity == other.startIntensity;
		}

		private readonly int startColor;

		private readonly int endColor;

		private readonly int startIntensity;

		private readonly int endIntensity;

		private readonly int angle;

		private readonly int border;
	}
}
