/*
 * Implements a java.awt Graphics surface that turns drawing calls into PDF content-stream
 * operators for one rectangular region of a page. The public constructor sets a 0.75-scale,
 * y-flipped transform, clips to the region and opens two saved graphics states; dispose closes
 * both, while rollback instead cuts the stream back to where the constructor started. Before
 * painting, drawing primitives ask the shared PdfGraphicsStateWriter to emit whatever clip,
 * transform, paint or stroke the overrides below have flagged as changed. Images become XObjects,
 * reused by persistence key when one exists, and text is written as PDF text objects or handed to
 * TextLayout.
 */
using cytanor.cache.image;
using cytanor.graphics;
using cytanor.report.renderer.pdf.model;
using cytanor.report.util;
using cytanor.shared.bidi;
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt.image.renderable;
using java.lang;
using java.text;
using java.util;
using Object = System.Object;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.report.renderer.pdf
{
	public class GraphicsPdf : GraphicsBase
	{
		public static void InitializeTypes()
		{
		}

		/// <summary>
		/// The region's origin is (x, y) in page space, and drawing coordinates are scaled by 0.75
		/// with y negated. For example, a point at (100, 40) lands at (x + 75, y - 30).
		/// </summary>
		public GraphicsPdf(PageObject page, PdfContentWriter content, double x, double y, double width, double height, PdfCanvas canvas)
		{
			this.page = page;
			this.content = content;
			this.canvas = canvas;
			this.context = page.GetContext();
			this.active = true;
			// Remembered so rollback can discard everything this instance writes, including the
			// save/clip preamble below.
			this.startLength = content.GetStream().getLength();
			AffineTransform transform = new AffineTransform(0.75, 0.0, 0.0, -0.75, x, y);
			this.GetCurrentTransform().setTransform(transform);
			this.stateWriter = new PdfGraphicsStateWriter(page, content, this);
			content.WriteComment("graphics [[[[");
			// The outer save brackets the region clip, and the inner save gives later state
			// changes a level to sit on. dispose issues exactly two restores to match these.
			content.SaveGraphicsState();
			// Built from the bottom edge y + height with a negative height, so it spans y to y +
			// height in page space.
			java.awt.geom.Rectangle2D clipRect =
				new java.awt.geom.Rectangle2D.Double(x, y + height, width, -height);
			content.AppendShape(clipRect);
			content.Clip();
			content.EndPath();
			content.SaveGraphicsState();
			// Wraps the region's output as an artifact when the document has a structure tree;
			// dispose completes the marked element.
			if (this.context.GetStructureRoot() != null) this.context.GetStructureRoot().WriteArtifactMarker(content.GetStream());
		}

		protected internal override AffineTransform GetCurrentTransform() => base.GetCurrentTransform();

		public new static void ThrowUnsupported(string str) => GraphicsBase.ThrowUnsupported(str);

		/// <summary>
		/// Truncates the stream to the length captured in the constructor and deactivates this
		/// instance, so a later dispose writes no restores or closing marker for content that no
		/// longer exists.
		/// </summary>
		public virtual void rollback()
		{
			this.content.GetStream().setLength(this.startLength);
			this.active = false;
		}

		/// <summary>
		/// Produces a child context that shares the page, content writer and state writer with its
		/// source. It starts inactive, so its dispose writes nothing and cannot unbalance the
		/// parent's save/restore pairs. The setters below go through the overrides, which flag
		/// clip, paint and stroke as changed for the next draw.
		/// </summary>
		private GraphicsPdf(GraphicsPdf source)
		{
			this.context = source.context;
			this.page = source.page;
			this.content = source.content;
			this.context = source.context;
			this.active = false;
			this.stateWriter = source.stateWriter;
			this.GetCurrentTransform().setTransform(source.GetCurrentTransform());
			this.setPaint(source.getPaint());
			this.setClip(source.getClip());
			this.setStroke(source.getStroke());
			this.setComposite(source.getComposite());
			this.setFont(source.getFont());
		}

		/// <summary>
		/// Maps the PDF image unit square onto the target rectangle with y flipped. For x=10, y=20,
		/// width=100, height=50, corner (0,0) goes to (10,70) and (1,1) goes to (110,20).
		/// </summary>
		private static AffineTransform CreateImageTransform(int x, int y, int width, int height) =>
			new AffineTransform(width, 0.0f, 0.0f, -height,
				x, y + height);

		/// <summary>
		/// Fills, images and text pass mode 1 here, and stroke operations pass mode 3. bounds and
		/// shape are handed through to the state writer unchanged.
		/// </summary>
		private void ApplyState(int mode, java.awt.geom.Rectangle2D bounds, Shape shape)
		{
			this.stateWriter.Apply(this, mode, bounds, shape);
		}

		private void DrawImageInternal(Image image, AffineTransform transform)
		{
			this.ApplyState(1, null, null);
			byte[] rawData = null;
			string persistenceKey = null;
			// Only SerializableImage supplies a persistence key and raw data; any other image is
			// re-encoded on every call.
			var serializable = image as SerializableImage;
			if (serializable != null)
			{
				persistenceKey = serializable.getPersistenceKey().keyValue();
				rawData = serializable.getRawData();
			}

			PdfImage pdfImage;
			if (persistenceKey == null)
			{
				ImageEncoder encoder = new ImageEncoder("JPG");
				pdfImage = encoder.CreateImageModel(this.context, image, rawData, image.getWidth(null), image.getHeight(null), -1);
			}
			else
			{
				// Looks the key up in the page context's named objects, so repeated draws of the
				// same keyed image reuse one encoded object. On a miss, the new model is stored
				// under that key.
				pdfImage = (PdfImage)this.page.GetContext().GetNamedObjects().@get(persistenceKey);
				if (pdfImage == null)
				{
					ImageEncoder encoder = new ImageEncoder("JPG");
					pdfImage = encoder.CreateImageModel(this.context, image, rawData, image.getWidth(null), image.getHeight(null), -1);
					this.page.GetContext().GetNamedObjects().put(persistenceKey, pdfImage);
				}
			}

			this.page.AddXObject(pdfImage);
			this.content.WriteComment("drawImage() [[ ");
			// The image matrix is applied inside its own save/restore, so it does not leak into
			// later operators.
			this.content.SaveGraphicsState();
			this.content.ConcatMatrix(transform);
			this.content.DrawXObject(pdfImage.getKey());
			this.content.RestoreGraphicsState();
			this.content.WriteComment("]] drawImage()");
		}

		public override void draw(Shape s)
		{
			Stroke stroke = this.getStroke();
			// Only a BasicStroke can be expressed with PDF stroke operators; any other stroke is
			// turned into its outline shape and filled instead.
			if (stroke is BasicStroke)
			{
				this.content.WriteComment(new StringBuilder().append("draw ").append(s).append(" [[")
					.toString());
				this.ApplyState(3, s.getBounds(), s);
				this.content.AppendShape(s);
				this.content.Stroke();
				this.content.WriteComment("]] draw");
			}
			else
			{
				this.content.WriteComment("draw stroked shape [[");
				this.fill(stroke.createStrokedShape(s));
				this.content.WriteComment("]] draw stroked shape");
			}
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1,
			int sy1, int sx2,
			int sy2, Color bgcolor, ImageObserver observer)
		{
			// The source rectangle is first copied into a transparent buffer of its own size. For
			// example, sx1=10 and sx2=60 give a buffer 50 pixels wide, which is then scaled to the
			// destination width dx2 - dx1.
			int width = sx2 - sx1;
			int height = sy2 - sy1;
			ImageUtils.WaitForImage(img);
			BufferedImage buffer = (BufferedImage)ImageUtils.CreateTransparentImage(width, height);
			buffer.createGraphics()
				.drawImage(img, 0, 0, width, height, sx1, sy1, sx2, sy2, observer);
			// The background is filled before the image so the image paints over it, and the
			// caller's color is put back afterwards.
			if (bgcolor != null)
			{
				Color oldColor = this.getColor();
				this.setColor(bgcolor);
				this.fillRect(dx1, dy1, dx2 - dx1, dy2 - dy1);
				this.setColor(oldColor);
			}

			return drawImage(buffer, dx1, dy1, dx2 - dx1, dy2 - dy1, null);
		}

		/// <summary>
		/// The background is painted with bgcolor only when it is not null, and the previous color is
		/// restored afterwards.
		/// </summary>
		public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, ImageObserver observer)
		{
			if (bgcolor != null)
			{
				Color oldColor = this.getColor();
				this.setColor(bgcolor);
				this.fillRect(x, y, width, height);
				this.setColor(oldColor);
			}
			return drawImage(img, x, y, width, height, observer);
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, ImageObserver observer)
		{
			DrawImageInternal(img, CreateImageTransform(x, y, width, height));
			return true;
		}

		public override bool drawImage(Image img, int x, int y, ImageObserver observer)
		{
			// Uses the image's own pixel size as the destination size.
			return drawImage(img, x, y, img.getWidth(observer), img.getHeight(observer), observer);
		}

		public override void drawRenderedImage(RenderedImage img, AffineTransform xform)
		{
			AffineTransform transform = new AffineTransform(xform);
			transform.concatenate(CreateImageTransform(0, 0, img.getWidth(), img.getHeight()));
			this.DrawImageInternal(PdfImage.RenderToBufferedImage(img), transform);
		}

		public override void drawString(string str, float x, float y)
		{
			java.awt.geom.Rectangle2D bounds =
				this.getFont()
					.getStringBounds(str, this.getFontRenderContext());
			// Font bounds are relative to the baseline origin, so they are shifted to (x, y)
			// before being given to the state writer.
			bounds.setRect(bounds.getX() + (float)x, bounds.getY() + (float)y, bounds.getWidth(), bounds.getHeight());
			this.ApplyState(1, bounds, null);
			// Strings containing Hindi characters are drawn by TextLayout onto this graphics
			// object instead of going through the PDF text operators below.
			if (BidiString.hasHindiCharacters(str))
			{
				TextLayout layout = new TextLayout(str, this.getFont(),
						this.getFontRenderContext());
				layout.draw(this, x, y);
			}
			else
			{
				this.content.BeginText();
				Font font = this.getFont();
				// The same scaled size is used both to look up the font resource and in the font
				// operator.
				int fontSize = UnitConverter.ScaleBy20(font.getSize2D());
				PdfFontResource fontResource =
					this.context.GetWriterState().GetFontResource(font.getName(), font.getStyle(), fontSize, str, this.page);
				// With the primary flag set, text uses render mode 2 (fill then stroke) with a
				// thin 0.12 line; otherwise it uses mode 0, plain fill.
				if (fontResource.GetPrimaryFlag())
				{
					this.content.SetLineWidth(0.12);
					this.content.SetTextRenderMode(2);
				}
				else
				{
					this.content.SetTextRenderMode(0);
				}

				if (BidiString.hasRightToLeftChars(str))
				{
					// Right-to-left text is reordered into visual order, because the text operator
					// below lays characters out from left to right.
					str = BidiString.getOrderedString(str, null, true);
				}

				Map attributes = font.getAttributes();
				Object tracking = attributes.@get(TextAttribute.TRACKING);
				// Character spacing is emitted only for a nonzero Float tracking value; other
				// types or zero leave the current spacing untouched.
				if (tracking is Float && ((Float)tracking).floatValue() != 0.0f)
				{
					this.content.SetCharSpacing(((Float)tracking).floatValue());
				}

				// Negates y again to cancel the y flip in the current transform, so glyphs appear
				// upright at (x, y). With the secondary flag set, PdfSyntax.ShearTransformData is
				// concatenated onto this matrix.
				AffineTransform textMatrix = new AffineTransform(1.0f, 0.0f, 0.0f, -1.0f, (float)x, (float)y);
				if (fontResource.GetSecondaryFlag()) textMatrix.concatenate(PdfSyntax.ShearTransformData);
				this.content.SetFont(fontResource.getKey(), fontSize);
				this.content.SetTextMatrix(textMatrix);
				this.content.ShowText(str, fontResource);
				this.content.EndText();
			}
		}

		public override void drawString(AttributedCharacterIterator iterator, float x, float y)
		{
			ThrowUnsupported("GraphicsPDF.drawString(AttributedCharacterIterator)");
		}

		public override void fill(Shape s)
		{
			this.content.WriteComment(new StringBuilder().append("fill ").append(s).append(" [[")
				.toString());
			this.ApplyState(1, s.getBounds(), s);
			// AppendShape reports whether the shape uses the even-odd winding rule, and the fill
			// operator must use the same rule.
			bool evenOdd = this.content.AppendShape(s);
			this.content.FillPath(evenOdd);
			this.content.WriteComment("]] fill");
		}

		public override void fillRect(int x, int y, int width, int height)
		{
			this.ApplyState(1,
				new java.awt.Rectangle(x, y, width, height),
				null);
			this.content.AppendRectangle(x, y, width, height);
			// A rectangle has no winding ambiguity, so the nonzero rule is always used.
			this.content.FillPath(false);
		}

		public override void setClip(Shape clip)
		{
			base.setClip(clip);
			// Notifies the state writer so the new clip is written before the next drawing
			// operation.
			this.stateWriter.MarkClipChanged();
		}

		public override void dispose()
		{
			// Guards against a second dispose, and against copies or rolled-back instances,
			// emitting unmatched restores.
			if (!this.active) return;
			this.active = false;
			this.content.RestoreGraphicsState();
			this.content.RestoreGraphicsState();
			this.content.WriteComment("]]]] graphics");
			if (this.context.GetStructureRoot() != null) this.context.GetStructureRoot().CompleteMarkedElement(this.content.GetStream());
		}

		protected internal override void setTransformImpl(AffineTransform tx)
		{
			// Only flags the change; the matrix itself is written by the state writer on the next
			// draw.
			this.stateWriter.MarkTransformChanged();
		}

		protected internal override void transformImpl(AffineTransform tx)
		{
			this.stateWriter.MarkTransformChanged();
		}

		public override void clip(Shape s)
		{
			base.clip(s);
			this.stateWriter.MarkClipChanged();
		}

		protected internal override void MarkStrokeDirty()
		{
			base.MarkStrokeDirty();
			this.stateWriter.MarkStrokeChanged();
		}

		protected internal override void MarkPaintDirty()
		{
			base.MarkPaintDirty();
			this.stateWriter.MarkPaintChanged();
		}

		public override void drawString(string str, int x, int y)
		{
			this.drawString(str, x, y);
		}

		public override void drawString(AttributedCharacterIterator iterator, int x, int y)
		{
			this.drawString(iterator, x, y);
		}

		public override void drawGlyphVector(GlyphVector g, float x, float y)
		{
			// Glyphs are drawn as filled outline paths, not as text, so they are unaffected by the
			// font resource logic in drawString.
			this.fill(g.getOutline((float)x, (float)y));
		}

		public override java.awt.Graphics create() => new GraphicsPdf(this);

		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			int mode = 3;
			this.ApplyState(mode,
				new java.awt.Rectangle(Math.min(x1, x2), Math.min(y1, y2),
					Math.max(1, Math.abs(x2 - x1)),
					Math.max(1, Math.abs(y2 - y1))),
				null);
			this.content.MoveTo(x1, y1);
			this.content.LineTo(x2, y2);
			this.content.Stroke();
		}

		public override void drawRect(int x, int y, int width, int height)
		{
			this.ApplyState(3,
				new java.awt.Rectangle(x, y, width, height),
				null);
			this.content.AppendRectangle(x, y, width, height);
			this.content.Stroke();
		}

		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.fill(new RoundRectangle2D.Double(x, y, width, height, arcWidth,
				arcHeight));
		}

		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.draw(new RoundRectangle2D.Double(x, y, width, height, arcWidth,
				arcHeight));
		}

		public override void drawOval(int x, int y, int width, int height)
		{
			this.draw(new Ellipse2D.Double(x, y, width, height));
		}

		public override void fillOval(int x, int y, int width, int height)
		{
			this.fill(new Ellipse2D.Double(x, y, width, height));
		}

		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.draw(new Arc2D.Float(x, y, width, height, startAngle, arcAngle,
				Arc2D.OPEN));
		}

		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.fill(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, Arc2D.PIE));
		}

		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
		{
			java.awt.geom.GeneralPath path = new java.awt.geom.GeneralPath();
			// Reads the first point unconditionally, so the arrays need at least one element even
			// when nPoints is 0.
			path.moveTo(xPoints[0], yPoints[0]);
			for (int index = 1; index < nPoints; index++)
				path.lineTo(xPoints[index], yPoints[index]);
			this.draw(path);
		}

		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			this.draw(new Polygon(xPoints, yPoints, nPoints));
		}

		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			this.fill(new Polygon(xPoints, yPoints, nPoints));
		}

		public override void drawImage(BufferedImage img, BufferedImageOp op, int x, int y)
		{
			// A null destination makes the filter return a new image, which is then drawn at its
			// own size.
			this.drawImage(op.filter(img, null), x, y, null);
		}

		public override bool drawImage(Image img, int x, int y, Color bgcolor, ImageObserver observer)
		{
			return this.drawImage(img, x, y, img.getWidth(observer), img.getHeight(observer), bgcolor, observer);
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2,
			int sy2, ImageObserver observer)
		{
			return this.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2,
				null, observer);
		}

		public override bool drawImage(Image img, AffineTransform xform, ImageObserver obs)
		{
			// Copies xform so the caller's transform is not changed by the concatenation.
			AffineTransform transform = new AffineTransform(xform);
			transform.concatenate(CreateImageTransform(0, 0, img.getWidth(obs), img.getHeight(obs)));
			this.DrawImageInternal(img, transform);
			return true;
		}

		public override void drawRenderableImage(RenderableImage img, AffineTransform xform)
		{
			this.drawRenderedImage(img.createDefaultRendering(), xform);
		}

		public override void copyArea(int x, int y, int width, int height, int dx, int dy)
		{
			ThrowUnsupported("copyArea()");
		}

		public override java.awt.FontMetrics getFontMetrics(Font font)
		{
			try
			{
				// Metrics come from the writer's text layout with an empty string, so they match
				// the fonts used for PDF output. If that fails, the error is logged and the base
				// implementation's metrics are returned instead.
				cytanor.font.layout.FontMetrics metrics = context.GetWriterState().LayoutText(font.getName(), font.getStyle(), UnitConverter.ScaleBy15(font.getSize()), "", page);
				return new cytanor.font.layout.LayoutFontMetrics(metrics, font);
			}
			catch (ReportException ex)
			{
				ReportException exception = ex;
				BaseUtils.error(new StringBuilder().append("Cannot create FontMetrics for font ")
					.append(font).append(". Using default.").toString());
				BaseUtils.error(exception);
				return base.getFontMetrics(font);
			}
		}

		static GraphicsPdf() => GraphicsBase.EmptyHook();

		private PageObject page;

		private PdfContentWriter content;

		private PdfContext context;

		private PdfGraphicsStateWriter stateWriter;

		private bool active;

		/// <summary>
		/// Length of the content stream when this instance was constructed; it is the point
		/// rollback truncates back to.
		/// </summary>
		private int startLength;

		private PdfCanvas canvas;
	}
}
