/*
 * Records Java2D drawing calls as shapes, text boxes and images added to a spreadsheet page
 * instead of painting pixels. Each call resolves the current paint or colour into a cached style
 * through the writer, combines the current transform with a fixed page-margin offset, and appends
 * one element to the page group. The clip, transform and colour state come from the base graphics
 * class. Copies made by create share the same page, writer and offset, so every copy appends to
 * the same page.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
	using global::System;
	using global::cytanor.graphics;
	using global::cytanor.graphics.encode;
	using global::java.awt;
	using global::java.awt.font;
	using global::java.awt.geom;
	using global::java.awt.image;
	using global::java.awt.image.renderable;
	using global::java.text;
	using global::java.util;
	using global::IKVM.Runtime;
	using global::ikvm.@internal;

	internal class RecordingGraphics : GraphicsBase, global::java.lang.Cloneable.__Interface
	{
		/// <summary>
		/// Page group that every recorded element is appended to, in drawing order.
		/// </summary>
		private HyperlinkGroup page;
		/// <summary>
		/// Writer that creates and caches the styles and elements; shared by all copies from
		/// create.
		/// </summary>
		private OdsWriter document;
		/// <summary>
		/// Translation by the page's left and top margins. It is applied after the caller's
		/// transform so that recorded coordinates become page coordinates.
		/// </summary>
		private global::java.awt.geom.AffineTransform pageOffset;

		/// <summary>
		/// Returns the cached form of a fill style from the writer, so repeated text and image
		/// calls can reuse one named style.
		/// </summary>
		private ParagraphStyle GetFillStyle()
		{
			ParagraphStyle fillStyle = this.document.CreateFillStyle();
			return this.document.CacheFillStyle(fillStyle);
		}

		/// <summary>
		/// Estimates text bounds from the font metrics, widened by 10%, with the top placed one
		/// unit below y minus the font size. For example, a width of 100, size 12 and baseline y of
		/// 50 give width 110, top 39 and height 12.
		/// </summary>
		private Rectangle2D GetStringBounds(Font font, String str, float x, float y)
		{
			float f = 1.1f;
			FontMetrics fm = this.getFontMetrics(font);
			float num = fm.stringWidth(str) * f;
			float h = font.getSize2D();
			return new Rectangle2D.Float(x, y - h + 1f, num, h);
		}

		/// <summary>
		/// Encodes the image as PNG bytes and records those bytes; other image overloads end up
		/// here.
		/// </summary>
		internal virtual bool DrawPngImage(Image image, int x, int y, int width, int height, Color bgColor, ImageObserver io)
		{
			byte[] iData = PNGEncoder.getPNGImageData(image);
			return this.DrawImageData(iData, x, y, width, height, bgColor, io);
		}

		/// <summary>
		/// Maps a shape to an element, using the style chosen by the paint mode. The transform is
		/// the current one followed by the page offset. createTransformedShape returns a general
		/// path, so any non-identity transform (including a non-zero page margin) sends every shape
		/// to the path branch. Arcs and polygons always take that branch. Only that branch records
		/// the fill flag; the other elements carry fill or stroke only through the style.
		/// </summary>
		private void AddShape(global::java.awt.Shape s, PaintOperation iMode)
		{
			GraphicStyle iStrokePaint = this.GetStrokePaint(s, iMode);
			global::java.awt.geom.AffineTransform at = this.getTransform();
			at.preConcatenate(this.pageOffset);
			if (!at.isIdentity())
			{
				s = at.createTransformedShape(s);
			}
			global::java.awt.geom.Rectangle2D rect = s.getBounds2D();
			if (s is global::java.awt.geom.Line2D)
			{
				this.page.AddChild(new LineElement(this.document, iStrokePaint, (global::java.awt.geom.Line2D)s, rect, null));
			}
			else
			{
				if (s is global::java.awt.geom.Rectangle2D)
				{
					this.page.AddChild(new RectangleElement(this.document, iStrokePaint, (global::java.awt.geom.Rectangle2D)s, rect, null));
				}
				else
				{
					if (s is global::java.awt.geom.RoundRectangle2D)
					{
						this.page.AddChild(new RoundRectangleElement(this.document, iStrokePaint, (global::java.awt.geom.RoundRectangle2D)s, rect, null));
					}
					else
					{
						if (s is global::java.awt.geom.Ellipse2D)
						{
							this.page.AddChild(new EllipseShape(this.document, iStrokePaint, (global::java.awt.geom.Ellipse2D)s, rect, null));
						}
						else
						{
							PathIterator pi = s.getPathIterator(null);
							bool filled = false;
							if (iMode == PaintOperation.Fill)
							{
								filled = true;
							}
							this.page.AddChild(new PathElement(this.document, iStrokePaint, pi, rect, null, filled));
						}
					}
				}
			}
		}

		/// <summary>
		/// Records a string as a text box positioned by the estimated bounds and the combined
		/// transform. It uses a fill style, a colour-only stroke style and a font style, all taken
		/// from the current state.
		/// </summary>
		private void AddText(String str, float x, float y)
		{
			ParagraphStyle fillStyle = this.GetFillStyle();
			GraphicStyle stroke = this.GetStrokePaint(null, PaintOperation.WriteText);
			global::java.awt.Font iFont = this.getFont();
			global::java.awt.geom.Rectangle2D stringBounds = this.GetStringBounds(iFont, str, x, y);
			global::java.awt.geom.AffineTransform at = this.getTransform();
			at.preConcatenate(this.pageOffset);
			TextStyle textStyle = this.GetTextStyle(at);
			TextBox textBox = this.document.CreateShape(stroke, fillStyle.getName(), textStyle.getName(), str, stringBounds, at);
			this.page.AddChild(textBox);
		}

		/// <summary>
		/// A background colour is recorded first as a separate filled rectangle, so it sits before
		/// the image in the page's child order. The previous colour is then restored. The method
		/// returns false for every call.
		/// </summary>
		internal virtual bool DrawImageData(byte[] imageData, int x, int y, int width, int height, Color bgColor, ImageObserver io)
		{
			if (bgColor != null)
			{
				Color oldColor = this.getColor();
				this.setColor(bgColor);
				this.fillRect(x, y, width, height);
				this.setColor(oldColor);
			}
			ParagraphStyle fillStyle = this.GetFillStyle();
			GraphicStyle iStrokePaint = this.GetStrokePaint(null, PaintOperation.DrawImage);
			global::java.awt.Rectangle iRect = new global::java.awt.Rectangle(x, y, width, height);
			global::java.awt.geom.AffineTransform at = this.getTransform();
			at.preConcatenate(this.pageOffset);
			ImageElement imageElement = this.document.CreateBitmapShape(iStrokePaint, fillStyle.getName(), imageData, iRect, at, null);
			this.page.AddChild(imageElement);
			return false;
		}

		/// <summary>
		/// Builds the style for one operation, then passes it through the writer's cache. Draw uses
		/// the line width and current colour, which assumes the stroke is a BasicStroke. Text uses
		/// only the colour. A solid Fill reads the current colour. Linear, radial and texture
		/// paints are first cached as named styles and then referenced by name. A radial gradient
		/// needs the shape's bounds, so it expects a non-null shape. Any other paint type throws.
		/// </summary>
		private GraphicStyle GetStrokePaint(global::java.awt.Shape s, PaintOperation iMode)
		{
			GraphicStyle iStrokePaint = null;
			if (iMode == PaintOperation.Draw)
			{
				BasicStroke bs = (BasicStroke)this.getStroke();
				int i = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(this.getColor());
				iStrokePaint = this.document.CreateElement(bs.getLineWidth(), i);
			}
			else
			{
				if (iMode == PaintOperation.WriteText)
				{
					int i = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(this.getColor());
					iStrokePaint = this.document.CreateNumberElement(i);
				}
				else
				{
					if (iMode == PaintOperation.Fill)
					{
						Paint iPaint = this.getPaint();
						if (iPaint is Color)
						{
							int i = cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(this.getColor());
							iStrokePaint = this.document.CreateIndexElement(i);
						}
						else
						{
							if (iPaint is GradientPaint || iPaint is LinearGradientPaint)
							{
								LinearGradientStyle iGradient = this.document.CreatePaintFill(iPaint);
								ElementBase iPaint2 = this.document.CacheBorderStyle(iGradient);
								iStrokePaint = this.document.CreateNamedElement(iPaint2.getName());
							}
							else
							{
								if (iPaint is RadialGradientPaint)
								{
									global::java.awt.geom.Rectangle2D objectBounds = s.getBounds2D();
									RadialGradientStyle iGradient2 = this.document.CreateRadialGradient((RadialGradientPaint)iPaint, objectBounds);
									ElementBase iPaint3 = this.document.CacheBorderStyle(iGradient2);
									iStrokePaint = this.document.CreateNamedElement(iPaint3.getName());
								}
								else
								{
									if (iPaint is TexturePaint)
									{
										ImageFill texturePaint = this.document.CreateTexturePaint((TexturePaint)iPaint);
										ElementBase iPaint4 = this.document.CacheBorderStyle(texturePaint);
										iStrokePaint = this.document.CreateStyledElement(iPaint4.getName());
									}
									else
									{
										throw new global::java.lang.UnsupportedOperationException(new global::java.lang.StringBuilder().append("Paint ").append(iPaint).append(" is not implemented!").toString());
									}
								}
							}
						}
					}
					else
					{
						if (iMode == PaintOperation.DrawImage)
						{
							iStrokePaint = this.document.CreateEmptyElement();
						}
					}
				}
			}
			return this.document.CacheElement(iStrokePaint);
		}

		/// <summary>
		/// Copies only the first count points; the arrays must hold at least that many.
		/// </summary>
		private static global::java.awt.Polygon CreatePolygon(int[] xPoints, int[] yPoints, int count)
		{
			global::java.awt.Polygon ret = new global::java.awt.Polygon();
			for (int j = 0; j < count; j++)
			{
				ret.addPoint(xPoints[j], yPoints[j]);
			}
			return ret;
		}

		public override void draw(global::java.awt.Shape shape)
		{
			this.AddShape(shape, PaintOperation.Draw);
		}

		/// <summary>
		/// Crops the source region out of the image, then scales it into the destination corners by
		/// converting them to a width and height. For example, dx1=10 and dx2=60 give a width of
		/// 50.
		/// </summary>
		public override bool drawImage(Image image, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, ImageObserver observer)
		{
			image = cytanor.report.PictureImageHelper.CropImage(image, sx1, sy1, image.getWidth(cytanor.report.util.ImageUtils.HostPanel) - sx2, image.getHeight(cytanor.report.util.ImageUtils.HostPanel) - sy2);
			return this.drawImage(image, dx1, dy1, dx2 - dx1, dy2 - dy1, bgcolor, observer);
		}

		public override bool drawImage(Image image, int x, int y, int width, int height, Color bgcolor, ImageObserver observer)
		{
			return this.DrawPngImage(image, x, y, width, height, bgcolor, observer);
		}

		public override bool drawImage(Image image, int x, int y, int width, int height, ImageObserver observer)
		{
			return this.DrawPngImage(image, x, y, width, height, null, observer);
		}

		/// <summary>
		/// Takes the size from the image itself, as measured against the shared host panel.
		/// </summary>
		public override bool drawImage(Image image, int x, int y, ImageObserver observer)
		{
			int iWidth = image.getWidth(cytanor.report.util.ImageUtils.HostPanel);
			int iHeight = image.getHeight(cytanor.report.util.ImageUtils.HostPanel);
			return this.drawImage(image, x, y, iWidth, iHeight, observer);
		}

		/// <summary>
		/// Applies the extra transform for this one image, records the image at the origin with its
		/// own size, and then restores the saved transform.
		/// </summary>
		public override void drawRenderedImage(RenderedImage img, global::java.awt.geom.AffineTransform transformation)
		{
			global::java.awt.geom.AffineTransform at = this.getTransform();
			this.transform(transformation);
			byte[] iData = PNGEncoder.getPNGImageData(img);
			this.DrawImageData(iData, 0, 0, img.getWidth(), img.getHeight(), null, null);
			this.setTransform(at);
		}

		public override void drawString(String str, float x, float y)
		{
			this.AddText(str, x, y);
		}

		/// <summary>
		/// Attributed text is rejected with an exception.
		/// </summary>
		public override void drawString(AttributedCharacterIterator iterator, float x, float y)
		{
			throw new global::java.lang.IllegalArgumentException("Currently not supported!");
		}

		public override void fill(global::java.awt.Shape shape)
		{
			this.AddShape(shape, PaintOperation.Fill);
		}

		/// <summary>
		/// Routed through fill, so a filled rectangle records the same way as any other filled
		/// shape.
		/// </summary>
		public override void fillRect(int x, int y, int width, int height)
		{
			this.fill(new global::java.awt.geom.Rectangle2D.Float(x, y, width, height));
		}

		/// <summary>
		/// Turns font attributes into a cached text style. Underline or strikethrough counts as on
		/// whenever the attribute has any value. The size is scaled by the smaller of the
		/// transform's x and y scale entries. For example, size 10 with scales 2 and 1.5 gives 15
		/// before point conversion.
		/// </summary>
		private TextStyle GetTextStyle(global::java.awt.geom.AffineTransform at)
		{
			Font iFont = this.getFont();
			Color iColor = this.getColor();
			int underline = 0;
			int strikeOut = 0;
			Map attributes = iFont.getAttributes();
			Object o = attributes.@get(TextAttribute.UNDERLINE);
			if (o != null)
			{
				underline = 1;
			}
			Object obj = attributes.@get(TextAttribute.STRIKETHROUGH);
			if (obj != null)
			{
				strikeOut = 1;
			}
			float scale = (float)global::java.lang.Math.min(at.getScaleX(), at.getScaleY());
			TextStyle textStyle = this.document.CreateFontStyle(iFont.getName(), cytanor.report.renderer.od.OdFormatter.ToPointScaleFloat(iFont.getSize2D() * scale), cytanor.report.renderer.od.OdFormatter.ColorToRgbInt(iColor), iFont.isBold(), iFont.isItalic(), underline != 0, strikeOut != 0);
			return this.document.CacheFontStyle(textStyle);
		}

		/// <summary>
		/// The margins are converted with ScaleFromFifteen into the page offset once, at
		/// construction.
		/// </summary>
		internal RecordingGraphics(OdsWriter iDoc, HyperlinkGroup iPage)
		{
			this.document = iDoc;
			this.page = iPage;
			float f = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(iPage.GetMarginLeft());
			float f2 = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(iPage.GetMarginTop());
			this.pageOffset = global::java.awt.geom.AffineTransform.getTranslateInstance((double)f, (double)f2);
		}

		/// <summary>
		/// The clone shares the same page, writer and offset objects and receives the device clip.
		/// A clone failure becomes a Java RuntimeException, while non-Java exceptions are rethrown
		/// as they are.
		/// </summary>
		public override Graphics create()
		{
			try
			{
				RecordingGraphics g = (RecordingGraphics)this.clone();
				g.page = this.page;
				g.document = this.document;
				g.pageOffset = this.pageOffset;
				g.setDeviceClip(this.getDeviceClip());
				return g;
			}
			catch (Exception ee)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ee, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				throw new global::java.lang.RuntimeException(global::java.lang.Throwable.instancehelper_toString(e));
			}
		}

		/// <summary>
		/// Nothing to release; the elements already belong to the page.
		/// </summary>
		public override void dispose()
		{
		}

		public override void drawString(String str, int x, int y)
		{
			this.drawString(str, x, y);
		}

		public override void drawString(AttributedCharacterIterator iterator, int x, int y)
		{
			this.drawString(iterator, x, y);
		}

		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			this.draw(new global::java.awt.geom.Line2D.Float(x1, y1, x2, y2));
		}

		public override void drawOval(int x, int y, int width, int height)
		{
			this.draw(new global::java.awt.geom.Ellipse2D.Float(x, y, width, height));
		}

		public override void fillOval(int x, int y, int width, int height)
		{
			this.fill(new global::java.awt.geom.Ellipse2D.Float(x, y, width, height));
		}

		public override void drawRect(int x, int y, int width, int height)
		{
			this.draw(new global::java.awt.geom.Rectangle2D.Float(x, y, width, height));
		}

		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.draw(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, Arc2D.OPEN));
		}

		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			this.fill(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, Arc2D.PIE));
		}

		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			this.draw(RecordingGraphics.CreatePolygon(xPoints, yPoints, nPoints));
		}

		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			this.fill(RecordingGraphics.CreatePolygon(xPoints, yPoints, nPoints));
		}

		/// <summary>
		/// Fewer than two points records nothing; otherwise the points become one open path that is
		/// stroked.
		/// </summary>
		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints >= 2)
			{
				global::java.awt.geom.GeneralPath path = new global::java.awt.geom.GeneralPath();
				path.moveTo(xPoints[0], yPoints[0]);
				for (int i = 1; i < nPoints; i++)
				{
					path.lineTo(xPoints[i], yPoints[i]);
				}
				this.draw(path);
			}
		}

		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.draw(new global::java.awt.geom.RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			this.fill(new global::java.awt.geom.RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
		}

		protected internal override void setTransformImpl(global::java.awt.geom.AffineTransform tx)
		{
		}

		protected internal override void transformImpl(global::java.awt.geom.AffineTransform tx)
		{
		}

		/// <summary>
		/// Glyphs are recorded as a filled outline path, not as a text box.
		/// </summary>
		public override void drawGlyphVector(global::java.awt.font.GlyphVector g, float x, float y)
		{
			global::java.awt.Shape iShape = g.getOutline(x, y);
			this.fill(iShape);
		}

		/// <summary>
		/// Copying pixels has no meaning for a recorded page, so it throws.
		/// </summary>
		public override void copyArea(int x, int y, int width, int height, int dx, int dy)
		{
			throw new global::java.lang.IllegalArgumentException("Currently not supported!");
		}

		public override bool drawImage(Image image, int x, int y, Color bgcolor, ImageObserver observer)
		{
			int iWidth = image.getWidth(cytanor.report.util.ImageUtils.HostPanel);
			int iHeight = image.getHeight(cytanor.report.util.ImageUtils.HostPanel);
			return this.drawImage(image, x, y, iWidth, iHeight, bgcolor, observer);
		}

		public override bool drawImage(Image image, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, ImageObserver observer)
		{
			return this.drawImage(image, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, null, observer);
		}

		/// <summary>
		/// Same save, apply and restore pattern as drawRenderedImage, but the size comes from the
		/// host panel.
		/// </summary>
		public override bool drawImage(Image img, global::java.awt.geom.AffineTransform xform, ImageObserver obs)
		{
			global::java.awt.geom.AffineTransform at = this.getTransform();
			this.transform(xform);
			bool result = this.drawImage(img, 0, 0, obs);
			this.setTransform(at);
			return result;
		}

		/// <summary>
		/// The image operation argument is not applied; the unfiltered image is recorded at its own
		/// size.
		/// </summary>
		public override void drawImage(global::java.awt.image.BufferedImage img, BufferedImageOp op, int x, int y)
		{
			byte[] iData = PNGEncoder.getPNGImageData((global::java.awt.image.RenderedImage)img);
			this.DrawImageData(iData, x, y, img.getWidth(), img.getHeight(), null, null);
		}

		public override void drawRenderableImage(RenderableImage img, global::java.awt.geom.AffineTransform transformation)
		{
			this.drawRenderedImage(img.createDefaultRendering(), transformation);
		}

		/// <summary>
		/// Selects which branch of GetStrokePaint builds the style, and whether a path is recorded
		/// as filled.
		/// </summary>
		internal sealed class PaintOperation : global::java.lang.Enum
		{
			public static PaintOperation Draw;
			public static PaintOperation Fill;
			public static PaintOperation DrawImage;
			public static PaintOperation WriteText;
			private static PaintOperation[] allValues;

			private PaintOperation(String str, int i) : base(str, i)
			{
			}

			/// <summary>
			/// Returns a copy so that callers cannot reorder the shared array.
			/// </summary>
			public static PaintOperation[] values()
			{
				return (PaintOperation[])allValues.Clone();
			}

			public static PaintOperation valueOf(String name)
			{
				return (PaintOperation)global::java.lang.Enum.valueOf(ClassLiteral<PaintOperation>.Value, name);
			}

			/// <summary>
			/// The ordinals 0 to 3 follow declaration order, and allValues keeps that same order.
			/// </summary>
			static PaintOperation()
			{
				PaintOperation.Draw = new PaintOperation("DRAW", 0);
				PaintOperation.Fill = new PaintOperation("FILL", 1);
				PaintOperation.DrawImage = new PaintOperation("DRAW_IMAGE", 2);
				PaintOperation.WriteText = new PaintOperation("WRITE_TEXT", 3);
				PaintOperation.allValues = new PaintOperation[]
				{
					PaintOperation.Draw,
					PaintOperation.Fill,
					PaintOperation.DrawImage,
					PaintOperation.WriteText
				};
			}
		}
	}
}
