/*
 * Describes a coloured tiling pattern whose single cell paints one image. The constructor records
 * the cell content at once: it saves the graphics state, scales the image's unit square to the
 * cell size, draws it by key and restores the state. WriteDictionaryEntries then writes the
 * pattern dictionary, an optional pattern matrix, and a resources dictionary that names the image
 * under its key.
 */
using cytanor.shared.utils;
using java.awt.geom;
using java.lang;

namespace cytanor.report.renderer.pdf.model
{
	public class TilingPattern : PdfContentWriter
	{
		private PdfImage image;

		private AffineTransform matrix;

		private double xStep;

		private double yStep;

		private double width;

		private double height;

		public static void InitStatics()
		{
		}

		public TilingPattern(PdfContext context, PdfImage image, double xStep, double yStep, AffineTransform matrix)
			: base(context, PdfObject.ObjectKind.Indirect)
		{
			this.image = image;
			this.xStep = xStep;
			this.yStep = yStep;
			// Width and height copy the steps, so the tile size equals the repeat distance. For
			// steps 20 and 10, the cell and the bounding box are both 20 by 10.
			width = xStep;
			height = yStep;
			this.matrix = matrix;
			SaveGraphicsState();
			SetTransformMatrix(width, 0.0, 0.0, height, 0.0, 0.0);
			DrawXObject(image.getKey());
			RestoreGraphicsState();
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			ms.writeASCII("/Type /Pattern\n");
			ms.writeASCII("/PatternType 1\n");
			ms.writeASCII("/PaintType 1\n");
			ms.writeASCII("/TilingType 1\n");
			ms.write(10);
			// The bounding box runs from the origin to the step sizes, so neighbouring tiles meet
			// edge to edge.
			ms.writeASCII("/BBox [");
			ms.writeDoubleAsString(0.0, 6);
			ms.write(32);
			ms.writeDoubleAsString(0.0, 6);
			ms.write(32);
			ms.writeDoubleAsString(width, 6);
			ms.write(32);
			ms.writeDoubleAsString(height, 6);
			ms.writeASCII("]\n");
			ms.writeASCII("/XStep ");
			ms.writeDoubleAsString(xStep, 6);
			ms.write(10);
			ms.writeASCII("/YStep ");
			ms.writeDoubleAsString(yStep, 6);
			ms.write(10);
			if (matrix != null)
			{
				ms.writeASCII("/Matrix [");
				// The six values follow PDF matrix order a b c d e f: scaleX, shearY, shearX,
				// scaleY, translateX, translateY, each written with precision 8.
				ms.writeDoubleAsString(matrix.getScaleX(), 8, false);
				ms.write(32);
				ms.writeDoubleAsString(matrix.getShearY(), 8, false);
				ms.write(32);
				ms.writeDoubleAsString(matrix.getShearX(), 8, false);
				ms.write(32);
				ms.writeDoubleAsString(matrix.getScaleY(), 8, false);
				ms.write(32);
				ms.writeDoubleAsString(matrix.getTranslateX(), 8, false);
				ms.write(32);
				ms.writeDoubleAsString(matrix.getTranslateY(), 8, false);
				ms.writeASCII("]\n");
			}
			// The XObject name must match the key that DrawXObject used in the constructor, so
			// that the cell content resolves to this image.
			ms.writeASCII(new StringBuilder().append("/Resources << /XObject << /").append(image.getKey()).append(" ").toString());
			image.WriteTo(ms);
			ms.writeASCII("  >> >>\n");
		}

		static TilingPattern()
		{
			PdfContentWriter.EnsureInitialized();
		}
	}
}
