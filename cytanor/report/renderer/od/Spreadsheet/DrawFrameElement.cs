/*
 * Writes a drawing frame for a transformed shape. The frame is named from an index and placed by
 * its bounds in scaled centimeters. When a URL is given, the frame is wrapped in a hyperlink.
 * WriteOpen starts these elements and WriteAttributes closes them, so the two calls must be made
 * as a pair.
 */
using java.awt.geom;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal abstract class DrawFrameElement : TransformedShape
	{
		private readonly string name;

		private readonly string textStyleName;

		private readonly string url;

		/// <summary>
		/// Builds the frame name from the index, e.g. index 3 gives "Frame 3". It is called from
		/// the constructor.
		/// </summary>
		internal virtual string FormatFrameLabel(int index)
		{
			return new StringBuilder().append("Frame ").append(index).toString();
		}

		internal DrawFrameElement(OdsWriter writer, GraphicStyle style, string textStyleName, Rectangle2D bounds, AffineTransform transform, string url, int index)
			: base(writer, style, bounds, transform)
		{
			name = FormatFrameLabel(index);
			this.textStyleName = textStyleName;
			this.url = url;
		}

		internal override void WriteOpen()
		{
			OdsWriter writer = GetWriter();
			// With a URL the frame is nested inside a draw:a link element, which WriteAttributes
			// closes after the frame.
			if (url != null)
			{
				writer.StartElement("draw:a");
				writer.WriteAttribute("xlink:type", "simple");
				writer.WriteAttribute("xlink:href", url);
			}
			writer.StartElement("draw:frame");
			writer.WriteAttribute("draw:name", name);
			writer.WriteAttribute("draw:style-name", GetStyle().getName());
			if (textStyleName != null)
			{
				writer.WriteAttribute("draw:text-style-name", textStyleName);
			}
			Rectangle2D bounds = GetBounds();
			writer.WriteAttribute("svg:x", OdFormatter.FormatScaledCentimeters(bounds.getX()));
			writer.WriteAttribute("svg:y", OdFormatter.FormatScaledCentimeters(bounds.getY()));
			writer.WriteAttribute("svg:width", OdFormatter.FormatScaledCentimeters(bounds.getWidth()));
			writer.WriteAttribute("svg:height", OdFormatter.FormatScaledCentimeters(bounds.getHeight()));
			WriteTransform(writer);
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			// Closes draw:frame first, then the enclosing draw:a if WriteOpen opened one.
			writer.EndElement();
			if (url != null)
			{
				writer.EndElement();
			}
		}
	}
}
