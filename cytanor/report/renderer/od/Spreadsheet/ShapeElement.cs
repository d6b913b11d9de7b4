/*
 * Base for transformed shapes that also carry a rectangular geometry, which is stored at
 * construction and returned unchanged by GetShape.
 */
using java.awt.geom;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal abstract class ShapeElement : TransformedShape
	{
		private readonly RectangularShape shape;

		internal ShapeElement(OdsWriter writer, GraphicStyle style, RectangularShape shape, Rectangle2D bounds, AffineTransform transform)
			: base(writer, style, bounds, transform)
		{
			this.shape = shape;
		}

		internal virtual RectangularShape GetShape()
		{
			return shape;
		}
	}
}
