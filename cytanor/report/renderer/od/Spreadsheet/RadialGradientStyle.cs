/*
 * Converts a two-colour RadialGradientPaint into a named radial draw:gradient element. The centre
 * is placed as a percentage of the given rectangle's width and height. Intensities and border are
 * written as constants, so only the colours and the centre are stored, hashed and compared.
 * WriteOpen writes nothing, and WriteAttributes emits the whole element.
 */
using java.awt;
using java.awt.geom;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class RadialGradientStyle : GradientStyle
	{
		internal RadialGradientStyle(OdsWriter writer, RadialGradientPaint rgp, Rectangle2D rd)
			: base(writer)
		{
			Color[] colors = rgp.getColors();
			if (colors.Length != 2)
			{
				throw new IllegalArgumentException("OdgRadialGradientFillStyle only with 2 colors supported!");
			}
			startColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(colors[0]);
			endColor = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(colors[1]);
			Point2D centerPoint = rgp.getCenterPoint();
			float num = (float)rd.getWidth();
			float num2 = (float)rd.getHeight();
			// The centre is expressed as a percentage of the rectangle size: a centre x of 50 in a
			// width of 200 gives 25. The raw coordinate is divided without subtracting the
			// rectangle's own x. A zero width or height yields an infinite or NaN float rather
			// than an exception.
			centerX = (float)((float)centerPoint.getX() * 100f / num);
			centerY = (float)((float)centerPoint.getY() * 100f / num2);
		}

		internal override void WriteOpen()
		{
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.StartElement("draw:gradient");
			writer.WriteAttribute("draw:name", getName());
			writer.WriteAttribute("draw:display-name", getDisplayName());
			writer.WriteAttribute("draw:style", "radial");
			writer.WriteAttribute("draw:cx", cytanor.report.renderer.od.OdFormatter.FormatPercentFloat(centerX));
			writer.WriteAttribute("draw:cy", cytanor.report.renderer.od.OdFormatter.FormatPercentFloat(centerY));
			writer.WriteAttribute("draw:start-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(startColor));
			writer.WriteAttribute("draw:end-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(endColor));
			// Both intensities are always 100 and the border is 0, which is why none of them is
			// stored or compared.
			writer.WriteAttribute("draw:start-intensity", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(100));
			writer.WriteAttribute("draw:end-intensity", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(100));
			writer.WriteAttribute("draw:border", cytanor.report.renderer.od.OdFormatter.FormatPercentInt(0));
			writer.EndElement();
		}

		public override int hashCode()
		{
			int num2 = 1;
			int num3 = 31 * num2 + global::java.lang.Float.floatToIntBits(centerX);
			int num4 = 31 * num3 + global::java.lang.Float.floatToIntBits(centerY);
			int num5 = 31 * num4 + endColor;
			return 31 * num5 + startColor;
		}

		/// <summary>
		/// Centres are compared by float bit pattern, so 0.0 and -0.0 differ while NaN equals NaN.
		/// hashCode uses the same four fields.
		/// </summary>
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
			RadialGradientStyle other = (RadialGradientStyle)obj;
			return global::java.lang.Float.floatToIntBits(centerX) == global::java.lang.Float.floatToIntBits(other.centerX) && global::java.lang.Float.floatToIntBits(centerY) == global::java.lang.Float.floatToIntBits(other.centerY) && endColor == other.endColor && startColor == other.startColor;
		}

		private readonly int startColor;

		private readonly int endColor;

		private readonly float centerX;

		private readonly float centerY;
	}
}
