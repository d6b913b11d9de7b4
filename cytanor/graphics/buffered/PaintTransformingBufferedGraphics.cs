using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.util;

namespace cytanor.graphics.buffered
{
	[Serializable]
	public class PaintTransformingBufferedGraphics : BufferedGraphics2D
	{
		/// <summary>Does nothing; calling it makes sure the class is initialised.</summary>
		public static void InitializeClassData()
		{
		}

		/// <summary>
		/// Serialization constructor: the no-arg constructor sets the default limits and an empty
		/// paint map, then readObject restores the saved fields over them.
		/// </summary>
		[HideFromJava]
		protected PaintTransformingBufferedGraphics(SerializationInfo info, StreamingContext context) : this()
		{
			Serialization.readObject(this, info);
		}

		/// <summary>
		/// A null knownClasses makes every paint pass through unchanged; otherwise the listed
		/// classes are matched by exact runtime class, so an unlisted subclass is still captured.
		/// </summary>
		[Signature("(Lcom/solrivik/graphics/buffered/FontMetricsProvider;Ljava/util/Set<Ljava/lang/Class<+Ljava/awt/Paint;>;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PaintTransformingBufferedGraphics(FontMetricsProvider capabilities, Set knownClasses) : base(capabilities)
		{
			// Defaults: textures are capped at 512 pixels on their longer side, and are sampled at
			// 4 times the largest scale seen.
			this.maxTextureSize = 512;
			this.scaleFactor = 4.0;
			this.padding = 0;
			this.paintEntries = new IdentityHashMap();
			this.knownClasses = knownClasses;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PaintTransformingBufferedGraphics()
		{
			this.maxTextureSize = 512;
			this.scaleFactor = 4.0;
			this.padding = 0;
			this.paintEntries = new IdentityHashMap();
			GC.KeepAlive(this);
		}

		public virtual void setMaxTextureSize(int maxTextureSize)
		{
			this.maxTextureSize = maxTextureSize;
		}

		public virtual void setScaleFactor(double scaleFactor)
		{
			this.scaleFactor = scaleFactor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setPaint(Paint paint)
		{
			// Pass-through case: clearing currentBounds turns off bounds tracking in every drawing
			// override, and clearing currentPaint makes getPaint return the base paint.
			if (paint == null || paint is Color || paint is TexturePaint || this.knownClasses == null || this.knownClasses.contains(ikvm.runtime.Util.getClassFromObject(paint)))
			{
				this.currentBounds = null;
				this.currentPaint = null;
				base.setPaint(paint);
			}
			else
			{
				// The map compares keys by reference, so two equal but distinct paint objects get
				// separate entries and separate textures.
				PaintTransformingBufferedGraphics.PaintEntry paintEntry = (PaintTransformingBufferedGraphics.PaintEntry)this.paintEntries.get(paint);
				if (paintEntry == null)
				{
					paintEntry = new PaintTransformingBufferedGraphics.PaintEntry();
					this.paintEntries.put(paint, paintEntry);
				}
				// The command count taken before base.setPaint is kept as the index of the paint
				// command that dispose later rewrites; one entry collects an index for every time
				// the same paint is set.
				int num = getGraphicsProvider().GetCommands().size();
				PaintTransformingBufferedGraphics.PaintEntry.GetIndices(paintEntry).add(java.lang.Integer.valueOf(num));
				// currentBounds is the entry's own Rectangle, not a copy, so the adds in the
				// drawing overrides grow the stored bounds directly.
				this.currentBounds = PaintTransformingBufferedGraphics.PaintEntry.GetBounds(paintEntry);
				this.currentEntry = paintEntry;
				this.currentPaint = paint;
				// Records a placeholder paint that renders as white until dispose replaces the
				// command's parameter.
				base.setPaint(new PaintTransformingBufferedGraphics.CapturePaint(null));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Paint getPaint()
		{
			// While capturing, callers get back the paint they set rather than the placeholder.
			if (this.currentBounds != null && this.currentPaint != null)
			{
				return this.currentPaint;
			}
			return base.getPaint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillRect(int x, int y, int width, int height)
		{
			base.fillRect(x, y, width, height);
			if (this.currentBounds != null)
			{
				// Bounds are in the coordinates passed to the call; the current transform is not
				// applied here.
				this.currentBounds.add(x, y);
				this.currentBounds.add(x + width, y + height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			base.fillRoundRect(x, y, width, height, arcWidth, arcHeight);
			if (this.currentBounds != null)
			{
				this.currentBounds.add(x, y);
				this.currentBounds.add(x + width, y + height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillOval(int x, int y, int width, int height)
		{
			base.fillOval(x, y, width, height);
			if (this.currentBounds != null)
			{
				this.currentBounds.add(x, y);
				this.currentBounds.add(x + width, y + height);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			base.fillPolygon(xPoints, yPoints, nPoints);
			if (this.currentBounds != null)
			{
				for (int i = 0; i < nPoints; i++)
				{
					this.currentBounds.add(xPoints[i], yPoints[i]);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillPolygon(Polygon p)
		{
			base.fillPolygon(p);
			if (this.currentBounds != null)
			{
				// The polygon's integer bounding box is added, so each vertex is covered.
				this.currentBounds.add(p.getBounds());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fill(Shape s)
		{
			base.fill(s);
			if (this.currentBounds != null)
			{
				this.currentBounds.add(s.getBounds());
				// Only this override updates the entry's largest transform scale; the other fill
				// and draw overrides leave it unchanged.
				this.currentEntry.UpdateMaxScale(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			base.fillArc(x, y, width, height, startAngle, arcAngle);
			if (this.currentBounds != null)
			{
				// The arc's shape is built only to measure its bounds, so the sampled area fits
				// the arc rather than its whole ellipse.
				this.currentBounds.add(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, 2).getBounds());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addStrokedBounds(Shape s)
		{
			Stroke stroke = getStroke();
			if (stroke == null || this.currentBounds == null)
			{
				return;
			}
			this.currentBounds.add(stroke.createStrokedShape(s).getBounds());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void draw(Shape s)
		{
			base.draw(s);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(s);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			base.drawArc(x, y, width, height, startAngle, arcAngle);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, 0));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			base.drawLine(x1, y1, x2, y2);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Line2D.Float(x1, y1, x2, y2));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawGlyphVector(GlyphVector g, float x, float y)
		{
			base.drawGlyphVector(g, x, y);
			if (this.currentBounds != null)
			{
				// Visual bounds are relative to the glyph origin, so they are shifted by (x, y)
				// before being added.
				this.currentBounds.add(AffineTransform.getTranslateInstance((double)x, (double)y).createTransformedShape(g.getVisualBounds()).getBounds());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawOval(int x, int y, int width, int height)
		{
			base.drawOval(x, y, width, height);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Ellipse2D.Double(x, y, width, height));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			base.drawPolygon(xPoints, yPoints, nPoints);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Polygon(xPoints, yPoints, nPoints));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawPolygon(Polygon p)
		{
			base.drawPolygon(p);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(p);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawRect(int x, int y, int width, int height)
		{
			base.drawRect(x, y, width, height);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Rectangle(x, y, width, height));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			base.drawRoundRect(x, y, width, height, arcWidth, arcHeight);
			if (this.currentBounds != null)
			{
				// Bounds use the plain rectangle; the corner arcs lie inside it.
				this.addStrokedBounds(new Rectangle(x, y, width, height));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
		{
			base.drawPolyline(xPoints, yPoints, nPoints);
			if (this.currentBounds != null)
			{
				this.addStrokedBounds(new Polygon(xPoints, yPoints, nPoints));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void dispose()
		{
			// The base buffer is disposed first; the commands recorded earlier are still edited in
			// place afterwards.
			base.dispose();
			// Color model handed to every captured paint's createContext when its texture is
			// sampled.
			DirectColorModel direct_color_model = new DirectColorModel(32, 16711680, 65280, 255, -16777216);
			List list = getGraphicsProvider().GetCommands();
			Iterator enumerator = this.paintEntries.entrySet().iterator();
			while (enumerator.hasNext())
			{
				Map.Entry mapEntry = (Map.Entry)enumerator.next();
				Paint paint = (Paint)mapEntry.getKey();
				PaintTransformingBufferedGraphics.PaintEntry paintEntry = (PaintTransformingBufferedGraphics.PaintEntry)mapEntry.getValue();
				Rectangle rectangle = PaintTransformingBufferedGraphics.PaintEntry.GetBounds(paintEntry);
				object paint2;
				GraphicsCommand.CommandType commandType;
				// An entry whose paint was set but never drawn with keeps its initial
				// negative-size bounds, so its commands become a plain black color.
				if (rectangle.isEmpty())
				{
					paint2 = Color.BLACK;
					commandType = GraphicsCommand.CommandType.SetColor;
				}
				else
				{
					if (this.padding > 0)
					{
						rectangle = new Rectangle(rectangle.x - this.padding, rectangle.y - this.padding, rectangle.width + 2 * this.padding, rectangle.height + 2 * this.padding);
					}
					// Example: maxScale 2 and scaleFactor 4 give 8; a 100×50 rectangle would need
					// 800 pixels, over 512, so the scale becomes 8×512/800 = 5.12, giving about
					// 512×256 pixels.
					double num = PaintTransformingBufferedGraphics.PaintEntry.GetMaxScale(paintEntry) * this.scaleFactor;
					double num2 = java.lang.Math.max(num * rectangle.width, num * rectangle.height);
					if (num2 > this.maxTextureSize)
					{
						num *= this.maxTextureSize / num2;
					}
					AffineTransform scaleInstance = AffineTransform.getScaleInstance(num, num);
					Rectangle bounds = scaleInstance.createTransformedShape(rectangle).getBounds();
					// Device bounds are the scaled rectangle and user bounds the unscaled one, so
					// the paint is sampled at the chosen resolution over exactly the covered area.
					PaintContext paintContext = paint.createContext(direct_color_model, bounds, rectangle, scaleInstance, getRenderingHints());
					Raster raster = paintContext.getRaster(bounds.x, bounds.y, bounds.width, bounds.height);
					WritableRaster writableRaster = raster.createCompatibleWritableRaster();
					// The sampled raster may start at a non-zero origin; offsetting by its minimum
					// corner copies its pixels so they start at (0, 0) in the new raster, as
					// BufferedImage requires.
					writableRaster.setDataElements(-raster.getMinX(), -raster.getMinY(), raster);
					BufferedImage image = new BufferedImage(paintContext.getColorModel(), writableRaster, false, null);
					// Anchoring the image to the user-space rectangle maps it back over the drawn
					// area at the unscaled size.
					paint2 = new TexturePaint(image, rectangle);
					commandType = GraphicsCommand.CommandType.SetTexturePaint;
				}
				Iterator enumerator2 = PaintTransformingBufferedGraphics.PaintEntry.GetIndices(paintEntry).iterator();
				while (enumerator2.hasNext())
				{
					java.lang.Integer num3 = (java.lang.Integer)enumerator2.next();
					// Each stored index points at a command in the shared list; its type and first
					// parameter are overwritten, turning the placeholder into the texture or black
					// color.
					GraphicsCommand command = (GraphicsCommand)list.get(num3.intValue());
					command.SetCommandType(commandType);
					command.SetParameter(0, paint2);
				}
			}
		}

		/// <summary>
		/// Keyed by paint reference; each value holds that paint's command indices, bounds and
		/// largest scale.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/awt/Paint;Lcom/solrivik/graphics/buffered/PaintTransformingBufferedGraphics$a;>;")]
		private Map paintEntries;

		[Signature("Ljava/util/Set<Ljava/lang/Class<+Ljava/awt/Paint;>;>;")]
		private Set knownClasses;

		private int maxTextureSize;

		private double scaleFactor;

		/// <summary>
		/// Non-null only while a captured paint is active; the drawing overrides use it as the
		/// switch for bounds tracking.
		/// </summary>
		private Rectangle currentBounds;

		private Paint currentPaint;

		private PaintTransformingBufferedGraphics.PaintEntry currentEntry;

		private int padding;

		/// <summary>
		/// Per-paint record built up between setPaint and dispose.
		/// </summary>
		internal class PaintEntry : java.lang.Object
		{
			[Signature("Ljava/util/ArrayList<Ljava/lang/Integer;>;")]
			private ArrayList indices;

			private Rectangle bounds;

			private double maxScale;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void UpdateMaxScale(BufferedGraphics2D graphics)
			{
				// Keeps the larger of the X and Y scale factors seen, never less than the starting
				// 1.0, so a zoomed shape gets a finer texture.
				AffineTransform transform = graphics.getTransform();
				if (transform.getScaleX() > this.maxScale)
				{
					this.maxScale = transform.getScaleX();
				}
				if (transform.getScaleY() > this.maxScale)
				{
					this.maxScale = transform.getScaleY();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PaintEntry()
			{
				// Negative size marks the rectangle as empty, so the first point or rectangle
				// added becomes its whole extent.
				this.bounds = new Rectangle(0, 0, -1, -1);
				this.indices = new ArrayList();
				this.maxScale = 1.0;
			}

			internal static ArrayList GetIndices(PaintTransformingBufferedGraphics.PaintEntry entry)
			{
				return entry.indices;
			}

			internal static Rectangle GetBounds(PaintTransformingBufferedGraphics.PaintEntry entry)
			{
				return entry.bounds;
			}

			internal static double GetMaxScale(PaintTransformingBufferedGraphics.PaintEntry entry)
			{
				return entry.maxScale;
			}
		}

		[Serializable]
		[Implements(new string[] { "java.awt.Paint", "java.io.Serializable" })]
		internal class CapturePaint : java.lang.Object, Paint, Transparency, java.io.Serializable.__Interface, ISerializable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CapturePaint(PaintTransformingBufferedGraphics.PlaceholderToken token) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private CapturePaint()
			{
			}

			public virtual int getTransparency()
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual PaintContext createContext(ColorModel cm, Rectangle deviceBounds, Rectangle2D userBounds, AffineTransform xform, RenderingHints hints)
			{
				// Until replaced, it renders exactly like white.
				return Color.WHITE.createContext(cm, deviceBounds, userBounds, xform, hints);
			}

			[SecurityCritical]
			[HideFromJava]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				this.GetObjectData(info, context);
			}

			[HideFromJava]
			protected CapturePaint(SerializationInfo info, StreamingContext context)
			{
				Serialization.readObject(this, info);
			}
		}

		/// <summary>
		/// Type of the placeholder constructor's argument; setPaint passes null for it.
		/// </summary>
		internal class PlaceholderToken : java.lang.Object
		{
		}
	}
}
