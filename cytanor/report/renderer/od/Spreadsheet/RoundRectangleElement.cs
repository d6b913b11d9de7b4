/*
 * Writes a rounded rectangle as the same draw:rect element a plain rectangle produces, plus a
 * draw:corner-radius attribute. The constructor derives that radius once from the shape's corner
 * arcs.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal class RoundRectangleElement : ShapeElement
    {
        private float cornerRadius;

        internal RoundRectangleElement(OdsWriter writer, GraphicStyle graphicStyle, java.awt.geom.RoundRectangle2D shape, java.awt.geom.Rectangle2D bounds, java.awt.geom.AffineTransform transform)
        : base(writer, graphicStyle, shape, bounds, transform)
        {
            // Arc width and height are corner diameters, so their sum over four averages the two
            // radii; an arc width of 10 and a height of 6 give 4.
            this.cornerRadius = (float) ((float) (shape.getArcWidth() + shape.getArcHeight()) / 4f);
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
            // The corner radius is the only attribute that differs from the plain rectangle
            // output.
            writer.WriteAttribute("draw:corner-radius", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeterFloat(this.cornerRadius));
            this.WriteTransform(writer);
            writer.EndElement();
        }
    }
}
