/*
 * Writes a type 2 (shading) pattern dictionary that pairs a shading object with a transformation
 * matrix.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class ShadingPattern : PdfDictionary
	{
		private java.awt.geom.AffineTransform matrix;

		private PdfObject shading;

		public ShadingPattern(PdfContext context, java.awt.geom.AffineTransform transform, PdfObject shading) : base(context, PdfObject.ObjectKind.Indirect)
		{
			this.shading = shading;
			// The transform is copied, so later changes to the caller's instance do not alter the
			// pattern.
			matrix = new java.awt.geom.AffineTransform(transform);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.writeASCII("/Type /Pattern\n/PatternType 2\n");
			// Matrix entries follow PDF's a b c d e f order: scaleX, shearY, shearX, scaleY,
			// translateX, translateY, each with six decimals.
			ms.writeASCII("/Matrix [");
			ms.writeDoubleAsString(matrix.getScaleX(), 6);
			ms.write(32);
			ms.writeDoubleAsString(matrix.getShearY(), 6);
			ms.write(32);
			ms.writeDoubleAsString(matrix.getShearX(), 6);
			ms.write(32);
			ms.writeDoubleAsString(matrix.getScaleY(), 6);
			ms.write(32);
			ms.writeDoubleAsString(matrix.getTranslateX(), 6);
			ms.write(32);
			ms.writeDoubleAsString(matrix.getTranslateY(), 6);
			ms.writeASCII("]\n");
			ms.writeASCII("/Shading \n");
			// The shading is written inline through its WriteTo.
			shading.WriteTo(ms);
			ms.write(10);
		}
	}
}
