using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	/// <summary>
	/// A dash pattern (draw:stroke-dash) for dotted and dashed drawn lines, written with the
	/// drawing styles; a graphic style refers to it by name.
	/// </summary>
	internal sealed class BorderLineStyle : IStyleOwner
	{
		private readonly CellBorders.BorderStyle style;

		private readonly float width;

		internal BorderLineStyle(OdsWriter writer, CellBorders.BorderStyle style, float width)
			: base(writer, null)
		{
			this.style = style;
			this.width = width;
		}

		internal override void SetNumberedName(int i)
		{
			setName(new StringBuilder().append("Dash_").append(i).toString());
		}

		/// <summary>Dots are as long as the line is wide, dashes three times that; gaps equal the width.</summary>
		internal override void WriteOpen()
		{
			OdsWriter writer = GetWriter();
			string unit = OdFormatter.FormatScaledCentimeterFloat(width);
			writer.StartElement("draw:stroke-dash");
			writer.WriteAttribute("draw:name", getName());
			writer.WriteAttribute("draw:style", "rect");
			writer.WriteAttribute("draw:dots1", "1");
			writer.WriteAttribute("draw:dots1-length", (style == CellBorders.BorderStyle.baE) ? OdFormatter.FormatScaledCentimeterFloat(width * 3f) : unit);
			writer.WriteAttribute("draw:distance", unit);
		}

		public override int hashCode()
		{
			return 31 * (int)style + Float.floatToIntBits(width);
		}

		public override bool equals(object obj)
		{
			BorderLineStyle other = obj as BorderLineStyle;
			return other != null && other.style == style && other.width == width;
		}
	}
}
