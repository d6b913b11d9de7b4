/*
 * Holds the bounds and affine transform for a transformed drawing shape. It writes the transform
 * as a draw:transform attribute on whatever element is currently open.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal abstract class TransformedShape : StyledElement
    {
        private java.awt.geom.Rectangle2D bounds;
        private java.awt.geom.AffineTransform transform;

        internal TransformedShape(OdsWriter writer, GraphicStyle graphicStyle, java.awt.geom.Rectangle2D bounds, java.awt.geom.AffineTransform transform)
        : base(writer, graphicStyle)
        {
            this.transform = transform;
            this.bounds = bounds;
        }

        internal virtual void WriteTransform(OdsWriter writer)
        {
            // A null or identity transform writes no attribute, which leaves the shape at its
            // plain position.
            if ((this.transform != null) && !this.transform.isIdentity())
            {
                writer.WriteAttribute("draw:transform", cytanor.report.renderer.od.OdFormatter.FormatTransformMatrix(this.transform));
            }
        }

        internal virtual java.awt.geom.Rectangle2D GetBounds()
        {
            return this.bounds;
        }
    }
}
