/*
 * Turns java.awt Graphics2D drawing calls into SVG markup. The constructor opens a transform group
 * in a private content buffer. Outlined and filled shapes, and glyph outlines, are converted to
 * areas and pass through fill, which maps them to device space, clips them and writes one path
 * each. Images are encoded as PNG and text is written as a string, each inside its own transform
 * group. dispose closes the outer group and copies the buffer to the output stream once, so every
 * drawing call has to come before it.
 */
#pragma warning disable CS1634
using System.Runtime.CompilerServices;
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;
using cytanor.lib.util;
using cytanor.report;
using cytanor.graphics.encode;
using java.io;
using java.lang;
using java.util;
using java.awt;
using java.awt.@event;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt.image.renderable;
using java.text;
using cytanor.graphics;
using cytanor.report.svg;
namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class GraphicsSVG : GraphicsBase
	{
		/// <summary>
		/// Holds the SVG being built; it reaches the caller's stream only when dispose runs.
		/// </summary>
		private cytanor.shared.utils.MemoryStream content;

		/// <summary>
		/// Stream supplied by the caller; this class writes to it only in dispose.
		/// </summary>
		private cytanor.shared.utils.MemoryStream output;

		/// <summary>
		/// Set by the first dispose so a repeated call cannot close the group twice or copy the
		/// content twice.
		/// </summary>
		private bool disposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Closes the transform group opened by the constructor, then appends the buffered markup
		/// to the output in one write.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 118, 130, 105,
			104, 108, 153
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void dispose()
		{
			if (this.disposed)
			{
				return;
			}
			this.disposed = true;
			SVGUtils.writeEndTransform(this.content);
			this.output.write(this.content.toByteArray());
		}

		/// <summary>
		/// Strokes are not written as SVG strokes: the current Stroke turns the outline into a
		/// filled shape, so line width and dashes come out as geometry.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void draw(Shape shape)
		{
			fill(getStroke().createStrokedShape(shape));
		}

		/// <summary>
		/// Every shape ends up here and is written as a single path in device coordinates, filled
		/// with the current paint.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 50, 162, 104,
			109, 104, 100, 141,
			105, 156
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fill(Shape shape)
		{
			checked
			{
				java.awt.geom.Area area = new java.awt.geom.Area(shape);
				// Applying the transform here, at draw time, is what places the geometry; the
				// transform hooks below write nothing.
				area.transform(this.GetCurrentTransform());
				Shape shape2 = this.GetCombinedDeviceClip();
				// A null clip means no clipping; otherwise only the part of the shape inside the
				// clip is kept.
				if (shape2 != null)
				{
					area.intersect(new java.awt.geom.Area(shape2));
				}
				// A shape that is fully clipped away, or has no area, produces no output.
				if (!area.isEmpty())
				{
					SVGUtils.writePath(this.content, area.getPathIterator(null), getPaint(), null);
				}
			}
		}

		/// <summary>
		/// When transform is null, a uniform scale of 15 is used, so a unit drawn at (1,1) lands at
		/// (15,15) in the SVG.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 105,
			104, 140, 127, 0,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphicsSVG(MemoryStream outSec, AffineTransform transform)
		{
			this.output = outSec;
			this.content = new MemoryStream();
			AffineTransform t = transform ?? AffineTransform.getScaleInstance(15.0, 15.0);
			// Opens the outer group that dispose closes; each later element is nested inside it.
			SVGUtils.writeStartTransform(this.content, t);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Shared by the simpler image overloads. A width or height of -1 means the size is not
		/// known yet, and the method returns false without writing anything.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 83, 130, 177,
			255, 0, 70, 227,
			59, 98, 104, 135,
			131, 114, 116, 108,
			100, 163, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool DrawImageAt(Image image, int x, int y, int width, int height)
		{
			if (width == -1 || height == -1)
			{
				return false;
			}
			byte[] pngimageData;
			// An encoding failure is swallowed, logged only in debug mode, and leaves the data
			// null.
			try
			{
				pngimageData = PNGEncoder.getPNGImageData(image, width, height, null);
			}
			catch (System.Exception obj)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(obj);
				}
				pngimageData = null;
			}
			// The image element is still written when the data is null, but the return value then
			// reports failure.
			SVGUtils.writeStartTransform(this.content, this.GetCurrentTransform());
			SVGUtils.writeImage(this.content, pngimageData, null, x, y, width, height);
			SVGUtils.writeEndTransform(this.content);
			return pngimageData != null;
		}

		
		[LineNumberTable(187)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int x, int y, ImageObserver observer)
		{
			return this.DrawImageAt(img, x, y, img.getWidth(observer), img.getHeight(observer));
		}

		/// <summary>
		/// Here the image is placed by the current transform combined with tx, so the image is
		/// written at origin (0,0) at its own pixel size and tx alone decides its position and
		/// scale.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 106, 98, 105,
			105, 99, 131, 175,
			255, 1, 70, 227,
			59, 99, 104, 136,
			132, 105, 105, 110,
			115, 108, 101, 163,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, AffineTransform tx, ImageObserver observer)
		{
			// Passing null as the observer means a size that is still loading reads as -1, which
			// rejects the call.
			int width = img.getWidth(null);
			int num = img.getHeight(null);
			int num2 = num;
			int num3 = width;
			if (width == -1 || num == -1)
			{
				return false;
			}
			byte[] pngimageData;
			try
			{
				pngimageData = PNGEncoder.getPNGImageData(img, width, num, observer);
			}
			catch (System.Exception obj)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(obj);
				}
				pngimageData = null;
			}
			// getTransform is used for the combined transform, so tx is concatenated to it rather
			// than to the device transform used by fill.
			AffineTransform affineTransform = getTransform();
			affineTransform.concatenate(tx);
			SVGUtils.writeStartTransform(this.content, affineTransform);
			SVGUtils.writeImage(this.content, pngimageData, null, 0, 0, num3, num2);
			SVGUtils.writeEndTransform(this.content);
			return pngimageData != null;
		}

		/// <summary>
		/// Copies the raster into an ARGB BufferedImage so it can take the ordinary Image path and
		/// its PNG encoding.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 64, 98, 153,
			109, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawRenderedImage(RenderedImage img, AffineTransform tx)
		{
			BufferedImage bufferedImage = new BufferedImage(img.getWidth(), img.getHeight(), BufferedImage.TYPE_INT_ARGB);
			bufferedImage.setData(img.getData());
			drawImage(bufferedImage, tx, null);
		}

		/// <summary>
		/// Each string gets its own group, translated to (x, y), so the text element itself is
		/// written at 0,0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 55, 98, 104,
			141, 109, 127, 2,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawString(string @string, float x, float y)
		{
			AffineTransform transform = getTransform();
			transform.translate((float)x, (float)y);
			SVGUtils.writeStartTransform(this.content, transform);
			// The colour comes from getColor, not from the paint, so a gradient paint does not
			// affect text.
			SVGUtils.writeRotateString(this.content, @string, 0, 0, 0, getFont(), ColorUtils.toCcColor(getColor()));
			SVGUtils.writeEndTransform(this.content);
		}

		[LineNumberTable(new byte[]
		{
			159, 52, 130, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawString(string @string, int x, int y)
		{
			drawString(@string, x, y);
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 130, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphicsSVG(MemoryStream outSec)
			: this(outSec, null)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copying pixels is not possible on a vector stream, so the call is rejected.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copyArea(int x, int y, int width, int height, int dx, int dy)
		{
			ThrowUnsupported("copyArea(int,int,int,int,int,int)");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 130, 107
		})]
		public override Graphics create()
		{
			ThrowUnsupported("create()");
			return this;
		}

		/// <summary>
		/// The arc is drawn open, without chords to the centre, unlike fillArc.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 119,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawArc(int x, int y, int w, int h, int startAngle, int angleExtent)
		{
			Arc2D.Double shape = new Arc2D.Double(x, y, w, h, startAngle, angleExtent, Arc2D.OPEN);
			draw(shape);
		}

		/// <summary>
		/// Glyphs are written as filled outlines, not as SVG text: the outline is moved to the
		/// baseline point (x, y) and then filled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 162, 109,
			110, 106
		})]
		public override void drawGlyphVector(GlyphVector glyphs, float x, float y)
		{
			AffineTransform xform = AffineTransform.getTranslateInstance(x, y);
			Shape s = xform.createTransformedShape(glyphs.getOutline());
			fill(s);
		}

		/// <summary>
		/// The op argument is not applied; the image is drawn as it is at (x, y).
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawImage(BufferedImage img, BufferedImageOp op, int x, int y)
		{
			drawImage(img, x, y, null);
		}

		/// <summary>
		/// The colour argument is not used; size comes from the image itself.
		/// </summary>
		[LineNumberTable(179)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int x, int y, Color color, ImageObserver observer)
		{
			return this.DrawImageAt(img, x, y, img.getWidth(observer), img.getHeight(observer));
		}

		[LineNumberTable(195)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, ImageObserver observer)
		{
			return this.DrawImageAt(img, x, y, width, height);
		}

		[LineNumberTable(203)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int x, int y, int width, int height, ImageObserver observer)
		{
			return this.DrawImageAt(img, x, y, width, height);
		}

		/// <summary>
		/// The source rectangle is scaled into the destination rectangle given by its corners; the
		/// background colour is not used.
		/// </summary>
		[LineNumberTable(212)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, ImageObserver observer)
		{
			return this.DrawImageRegion(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer);
		}

		/// <summary>
		/// Draws the source rectangle into a temporary image the size of the destination, then
		/// emits that image. Corners may come in any order, for example dx1=10 and dx2=4 give x=4
		/// and width=6, and the copy is drawn from 6 to 0, so the mirroring is kept. A zero width
		/// or height returns true and writes nothing.
		/// </summary>
		private bool DrawImageRegion(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, ImageObserver observer)
		{
			int x = System.Math.Min(dx1, dx2);
			int y = System.Math.Min(dy1, dy2);
			int width = System.Math.Abs(dx2 - dx1);
			int height = System.Math.Abs(dy2 - dy1);
			if (width == 0 || height == 0)
			{
				return true;
			}
			BufferedImage region = new BufferedImage(width, height, BufferedImage.TYPE_INT_ARGB);
			Graphics2D g = region.createGraphics();
			g.drawImage(img, dx1 - x, dy1 - y, dx2 - x, dy2 - y, sx1, sy1, sx2, sy2, observer);
			// Disposing the temporary graphics before the region is read ensures the copy is
			// finished.
			g.dispose();
			return this.DrawImageAt(region, x, y, width, height);
		}

		[LineNumberTable(221)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, ImageObserver observer)
		{
			return this.DrawImageRegion(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer);
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 98, 112,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			Line2D.Double shape = new Line2D.Double(x1, y1, x2, y2);
			draw(shape);
		}

		/// <summary>
		/// The ellipse is inscribed in the w by h box at (x, y).
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 74, 130, 112,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawOval(int x, int y, int w, int h)
		{
			Ellipse2D.Double shape = new Ellipse2D.Double(x, y, w, h);
			draw(shape);
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 162, 106,
			106, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawPolygon(int[] xCoords, int[] yCoords, int nPoints)
		{
			Polygon shape = new Polygon(xCoords, yCoords, nPoints);
			draw(shape);
		}

		/// <summary>
		/// Index 0 is read unconditionally, so at least one point is required. The path is left
		/// open, unlike drawPolygon, which closes it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 69, 66, 103,
			111, 103, 47, 167,
			106
		})]
		public override void drawPolyline(int[] xCoords, int[] yCoords, int nPoints)
		{
			GeneralPath generalPath = new GeneralPath();
			generalPath.moveTo(xCoords[0], yCoords[0]);
			for (int i = 1; i < nPoints; i++)
			{
				generalPath.lineTo(xCoords[i], yCoords[i]);
			}
			draw(generalPath);
		}

		/// <summary>
		/// Renders the image at its default size and sends it through drawRenderedImage.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 66, 98, 112
		})]
		public override void drawRenderableImage(RenderableImage img, AffineTransform tx)
		{
			drawRenderedImage(img.createDefaultRendering(), tx);
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 66, 118,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawRoundRect(int x, int y, int w, int h, int arcWidth, int arcHeight)
		{
			RoundRectangle2D.Double shape = new RoundRectangle2D.Double(x, y, w, h, arcWidth, arcHeight);
			draw(shape);
		}

		/// <summary>
		/// Attributes such as font or colour runs are dropped; only the characters are kept.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 59, 98, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawString(AttributedCharacterIterator iterator, float x, float y)
		{
			drawString(ReadText(iterator), (float)x, (float)y);
		}

		[LineNumberTable(new byte[]
		{
			159, 57, 98, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawString(AttributedCharacterIterator iterator, int x, int y)
		{
			drawString(ReadText(iterator), x, y);
		}

		private static string ReadText(AttributedCharacterIterator iterator)
		{
			StringBuilder text = new StringBuilder();
			for (char c = iterator.first(); c != '\uFFFF'; c = iterator.next())
			{
				text.append(c);
			}
			return text.toString();
		}

		/// <summary>
		/// Uses PIE closure, so the filled region includes the two radii to the centre.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 46, 162, 119,
			106
		})]
		public override void fillArc(int x, int y, int w, int h, int startAngle, int angleExtent)
		{
			Arc2D.Double shape = new Arc2D.Double(x, y, w, h, startAngle, angleExtent, Arc2D.PIE);
			fill(shape);
		}

		[LineNumberTable(new byte[]
		{
			159, 43, 66, 112,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillOval(int x, int y, int w, int h)
		{
			Ellipse2D.Double shape = new Ellipse2D.Double(x, y, w, h);
			fill(shape);
		}

		[LineNumberTable(new byte[]
		{
			159, 41, 98, 106,
			106, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillPolygon(int[] xCoords, int[] yCoords, int nPoints)
		{
			Polygon shape = new Polygon(xCoords, yCoords, nPoints);
			fill(shape);
		}

		[LineNumberTable(new byte[]
		{
			159, 39, 130, 112,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillRect(int x, int y, int w, int h)
		{
			Rectangle2D.Double shape = new Rectangle2D.Double(x, y, w, h);
			fill(shape);
		}

		[LineNumberTable(new byte[]
		{
			159, 37, 162, 118,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillRoundRect(int x, int y, int w, int h, int arcWidth, int arcHeight)
		{
			RoundRectangle2D.Double shape = new RoundRectangle2D.Double(x, y, w, h, arcWidth, arcHeight);
			fill(shape);
		}

		/// <summary>
		/// Only Color and GradientPaint are passed to the base class; any other paint is rejected
		/// and the current paint stays as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 34, 98, 113,
			138, 141
		})]
		public override void setPaint(Paint paint)
		{
			if (paint is Color || paint is GradientPaint)
			{
				base.setPaint(paint);
			}
			else
			{
				ThrowUnsupported("Paint other than Color or Gradient Paint");
			}
		}

		/// <summary>
		/// Writes nothing when the transform is set; the drawing methods read the current transform
		/// when they emit output.
		/// </summary>
		[LineNumberTable(444)]
		protected internal override void setTransformImpl(AffineTransform tx)
		{
		}

		/// <summary>
		/// Same as setTransformImpl: changing the transform leaves earlier output untouched and
		/// affects only later calls.
		/// </summary>
		[LineNumberTable(450)]
		protected internal override void transformImpl(AffineTransform tx)
		{
		}

		[HideFromJava]
		static GraphicsSVG()
		{
			GraphicsBase.EmptyHook();
		}
	}
}
