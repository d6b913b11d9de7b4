/*
 * Writes a rectangle as one draw:rect drawing element with its graphic style name and its position
 * and size in scaled centimetres. A draw:transform attribute is added only when a transform is
 * needed.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal class RectangleElement : ShapeElement
    {
        internal RectangleElement(OdsWriter writer, GraphicStyle graphicStyle, java.awt.geom.Rectangle2D shape, java.awt.geom.Rectangle2D bounds, java.awt.geom.AffineTransform transform)
        : base(writer, graphicStyle, shape, bounds, transform)
        {
        }

        internal override void WriteOpen()
        {
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            IStyleOwner style = this.GetStyle();
            writer.StartElement("draw:rect");
            writer.WriteAttribute("draw:style-name", style.getName());
            java.awt.geom.RectangularShape shape = this.GetShape();
            writer.WriteAttribute("svg:x", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getX()));
            writer.WriteAttribute("svg:y", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getY()));
            writer.WriteAttribute("svg:width", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getWidth()));
            writer.WriteAttribute("svg:height", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getHeight()));
            // Runs before EndElement so that any transform attribute lands on this rectangle
            // element.
            this.WriteTransform(writer);
            writer.EndElement();
        }
    }
}
