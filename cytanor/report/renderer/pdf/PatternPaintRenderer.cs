/*
 * Turns a Paint into a PDF tiling pattern by rasterizing it: RenderToImage fills the given
 * rectangle or shape with the paint into an ARGB bitmap sized by the device scale of the
 * transform. It registers that bitmap on the page as an image XObject, then wraps it in a
 * TilingPattern whose matrix maps bitmap pixels back to user space. The paint, page and context
 * are fixed at construction and shared by every call.
 */
using cytanor.report.renderer.pdf.model;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.lang;

namespace cytanor.report.renderer.pdf
{
	public class PatternPaintRenderer : Object
	{
		private Paint paint;

		private PageObject page;

		private PdfContext context;

		private void FillShape(Rectangle2D rd, Shape s, Graphics2D gd)
		{
			if (s != null)
			{
				gd.fill(s);
			}
			else
			{
				gd.fill(rd);
			}
		}

		public PatternPaintRenderer(Paint pagePaint, PageObject targetPage, PdfContext pdfContext)
		{
			paint = pagePaint;
			page = targetPage;
			context = pdfContext;
		}

		/// <summary>
		/// Returns the string AddPattern gives for the new pattern, or null when rd is null or
		/// empty or when the scaled bitmap would be less than one pixel wide or high. The x and y
		/// scale of at are measured as the lengths of its transformed unit vectors, so rotation and
		/// shear are dropped and only magnification sizes the bitmap.
		/// </summary>
		public virtual string RenderToImage(Rectangle2D rd, AffineTransform at, Shape s)
		{
			string result;
			if (rd == null || rd.isEmpty())
			{
				result = null;
			}
			else
			{
				Point2D origin = at.transform(new Point2D.Double(0.0, 0.0), null);
				Point2D unitX = at.transform(new Point2D.Double(1.0, 0.0), null);
				Point2D unitY = at.transform(new Point2D.Double(0.0, 1.0), null);
				double scaleY = origin.distance(unitY);
				double scaleX = origin.distance(unitX);
				AffineTransform affineTransform = new AffineTransform(scaleX, 0.0, 0.0, scaleY, 0.0, 0.0);
				Rectangle2D bounds = affineTransform.createTransformedShape(rd).getBounds2D();
				double width = bounds.getWidth();
				double height = bounds.getHeight();
				// Bitmaps are capped near 250000 pixels by shrinking both axes by the same factor:
				// a 1000 by 1000 result gives factor sqrt(0.25) = 0.5 and a 500 by 500 image, and
				// scaleX and scaleY shrink too so the pattern matrix still matches.
				if (width * height > 250000.0)
				{
					double factor = Math.sqrt(250000.0 / width / height);
					affineTransform.scale(factor, factor);
					Rectangle2D scaledBounds = affineTransform.createTransformedShape(rd).getBounds2D();
					width = scaledBounds.getWidth();
					height = scaledBounds.getHeight();
					scaleX *= factor;
					scaleY *= factor;
				}
				if ((int)width <= 0 || (int)height <= 0)
				{
					result = null;
				}
				else
				{
					BufferedImage bufferedImage = new BufferedImage((int)width, (int)height, 2);
					Graphics2D graphics2D = bufferedImage.createGraphics();
					graphics2D.setPaint(paint);
					double minScale = Math.max(Math.max(1.0, 1.0 / width), Math.max(1.0, 1.0 / height));
					affineTransform.scale(minScale, minScale);
					graphics2D.transform(affineTransform);
					// Shifts rd's corner to the bitmap origin so the fill lands inside the image.
					graphics2D.translate(-rd.getX(), -rd.getY());
					FillShape(rd, s, graphics2D);
					graphics2D.dispose();
					PdfImage.RunStaticInit();
					PdfImage image = new PdfImage(context, bufferedImage);
					page.AddXObject(image);
					// Undoes the bitmap scale and flips Y, because image rows run top-down while
					// the pattern is placed in at's space starting at rd's corner.
					AffineTransform patternTransform = new AffineTransform(at);
					patternTransform.translate(rd.getX(), rd.getY());
					patternTransform.scale(1.0 / scaleX, -1.0 / scaleY);
					TilingPattern.InitStatics();
					TilingPattern pattern = new TilingPattern(context, image, width, height, patternTransform);
					result = page.AddPattern(pattern);
				}
			}
			return result;
		}
	}
}
