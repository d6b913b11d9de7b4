/*
 * Records Java2D calls as commands instead of painting them, so that the drawing can be played
 * back later. Each state setter passes the change to GraphicsBase first, so queries such as
 * getTransform read current state. It then appends a command, tagged with this graphics' number,
 * to the BufferedCommandList. Drawing calls skip the base and are only appended. Copies made by
 * create() get a fresh number from NextId. drawTo hands the list, with an optional GraphicsFilter,
 * to BufferedCommandList for playback.
 */
using java.awt;
using java.awt.geom;
using java.util.function;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;

namespace cytanor.graphics.buffered
{
	/// <summary>
	/// Supplies font metrics for a given font.
	/// </summary>
	[SourceFile("SourceFile")]
	public interface FontMetricsProvider
	{
		/// <summary>
		/// Returning null here makes BufferedGraphics2D.getFontMetrics fall back to the metrics of
		/// GraphicsBase.
		/// </summary>
		FontMetrics getFontMetrics(Font f);
	}

	/// <summary>
	/// Decides per drawing command whether it is drawn.
	/// </summary>
	[java.lang.FunctionalInterface]
	[SourceFile("SourceFile")]
	public interface GraphicsFilter
	{
		/// <summary>
		/// State is passed as Suppliers (transform, shape, paint, stroke), so a filter only builds
		/// what it reads. Returning false means the command is not drawn.
		/// </summary>
		[Signature("(Lcom/solrivik/graphics/buffered/GraphicsCommand;Ljava/util/function/Supplier<Ljava/awt/geom/AffineTransform;>;Ljava/util/function/Supplier<Ljava/awt/Shape;>;Ljava/util/function/Supplier<Ljava/awt/Paint;>;Ljava/util/function/Supplier<Ljava/awt/Stroke;>;)Z")]
		bool canDraw(GraphicsCommand command, Supplier s1, Supplier s2, Supplier s3, Supplier s4);
	}

	/// <summary>
	/// A Graphics2D that draws nothing itself: it records every call as a command into a
	/// command list, to be played back later on another graphics (drawTo) or written to a stream.
	/// Graphics made by create() record into the same list under their own number.
	/// </summary>
	[System.Serializable]
	public class BufferedGraphics2D : cytanor.graphics.GraphicsBase, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Optional; the parameterless constructor leaves it null, so metrics then come from the
		/// base class.
		/// </summary>
		private FontMetricsProvider metricsProvider;
		/// <summary>
		/// Holds every recorded command; copies made through create() come from clone(), and they
		/// record into this list as well.
		/// </summary>
		private BufferedCommandList commands;
		/// <summary>
		/// Stored with each recorded command. The first graphics keeps the default 0, and each
		/// create() copy takes a new value from NextId, so commands from different graphics can be
		/// told apart.
		/// </summary>
		private int id;

		public BufferedGraphics2D()
		{
			commands = new BufferedCommandList();
		}

		/// <summary>
		/// Chaining to this() makes sure the command list exists before the provider is stored.
		/// </summary>
		public BufferedGraphics2D(FontMetricsProvider metricsProvider) : this()
		{
			this.metricsProvider = metricsProvider;
		}

		/// <summary>Does nothing; calling it makes sure the class is initialised.</summary>
		public static void EnsureStaticInit()
		{
		}

		/// <summary>The list the commands are recorded in.</summary>
		public virtual BufferedCommandList getGraphicsProvider() => commands;

		/// <summary>Plays the recorded commands back on the graphics.</summary>
		public virtual void drawTo(Graphics2D graphics) => commands.drawTo(graphics, null);

		/// <summary>
		/// The one-argument overload passes a null filter here.
		/// </summary>
		public virtual void drawTo(Graphics2D graphics, GraphicsFilter filter) => commands.drawTo(graphics, filter);

		/// <summary>
		/// Copies the arguments into a java.util.ArrayList in call order; a call with no arguments
		/// records an empty list. The tag is the value of id at the moment of the call.
		/// </summary>
		private void Record(GraphicsCommand.CommandType type, params object[] args)
		{
			java.util.ArrayList list = new java.util.ArrayList(args.Length);
			foreach (object arg in args)
				list.add(arg);
			commands.AddCommand(id, type, list);
		}

		/// <summary>
		/// Boxes primitives as Java wrapper objects for the argument list; drawLine(1, 2, 3, 4),
		/// for example, records four java.lang.Integer values.
		/// </summary>
		private static java.lang.Integer I(int value) => java.lang.Integer.valueOf(value);
		private static java.lang.Float F(float value) => java.lang.Float.valueOf(value);
		private static java.lang.Double D(double value) => java.lang.Double.valueOf(value);
		private static java.lang.Boolean B(bool value) => java.lang.Boolean.valueOf(value);

		public override Graphics create()
		{
			// Recorded under the parent's number before the copy is renumbered, so the Create
			// command sits in the parent's sequence.
			Record(GraphicsCommand.CommandType.Create);
			BufferedGraphics2D copy = (BufferedGraphics2D)clone();
			// Without this step the copy would keep recording under its parent's number.
			copy.id = commands.NextId();
			return copy;
		}

		/// <summary>
		/// Only records the call; nothing is released here.
		/// </summary>
		public override void dispose() => Record(GraphicsCommand.CommandType.Dispose);

		// The recording is replayed onto a graphics already placed at its element, so callers draw at 0,0.
		public override bool isSupportLocalCoordinates() => true;

		// A renderer without metrics of its own (the java format's) leaves them to the base.
		public override FontMetrics getFontMetrics(Font f) => metricsProvider?.getFontMetrics(f) ?? base.getFontMetrics(f);

		// ---- state: kept by GraphicsBase, recorded for the playback ----

		protected internal override void setTransformImpl(AffineTransform at)
		{
			// Reuses the key of a transform the list already knows. Only when none is found does
			// it register a fresh copy, so later changes to the caller's at cannot alter the
			// stored one.
			CountedInteger key = commands.GetTransformKey(at) ?? commands.RegisterTransform(new AffineTransform(at));
			// The command carries the key, not the transform itself.
			Record(GraphicsCommand.CommandType.SetTransform, key);
		}

		/// <summary>
		/// Copied for the same reason: a caller may keep changing at after this call.
		/// </summary>
		protected internal override void transformImpl(AffineTransform at) => Record(GraphicsCommand.CommandType.Transform, new AffineTransform(at));

		public override AffineTransform getTransform()
		{
			AffineTransform at = base.getTransform();
			// The same object that is returned to the caller is registered here, and the read
			// itself is recorded as a command.
			Record(GraphicsCommand.CommandType.GetTransform, commands.RegisterTransform(at));
			return at;
		}

		public override void setColor(Color c)
		{
			base.setColor(c);
			// A null colour still reaches the base, but no command is recorded for it.
			if (c != null)
				Record(GraphicsCommand.CommandType.SetColor, c);
		}

		public override void setPaint(Paint paint)
		{
			base.setPaint(paint);
			// As in setColor, a null paint updates base state but records nothing.
			if (paint != null)
				Record(GraphicsCommand.CommandType.Setpaint, paint);
		}

		public override void setStroke(Stroke s)
		{
			base.setStroke(s);
			// Unlike setColor and setFont, this records the stroke even when it is null.
			Record(GraphicsCommand.CommandType.SetStroke, s);
		}

		public override void setFont(Font font)
		{
			base.setFont(font);
			if (font != null)
				Record(GraphicsCommand.CommandType.SetFont, font);
		}

		public override void setComposite(Composite comp)
		{
			base.setComposite(comp);
			// Recorded with no null check, like setStroke.
			Record(GraphicsCommand.CommandType.SetComposite, comp);
		}

		public override void setBackground(Color color)
		{
			base.setBackground(color);
			Record(GraphicsCommand.CommandType.SetBackground, color);
		}

		public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
		{
			base.setRenderingHint(hintKey, hintValue);
			Record(GraphicsCommand.CommandType.SetRenderingHint, hintKey, hintValue);
		}

		public override void setRenderingHints(java.util.Map hints)
		{
			base.setRenderingHints(hints);
			// A HashMap copy is recorded, so later changes to the caller's map do not reach the
			// recording.
			Record(GraphicsCommand.CommandType.SetRenderingHints, new java.util.HashMap(hints));
		}

		public override void addRenderingHints(java.util.Map hints)
		{
			base.addRenderingHints(hints);
			// Copied for the same reason as in setRenderingHints.
			Record(GraphicsCommand.CommandType.AddRenderingHints, new java.util.HashMap(hints));
		}

		public override void setPaintMode()
		{
			base.setPaintMode();
			Record(GraphicsCommand.CommandType.SetPaintMode);
		}

		public override void setXORMode(Color c)
		{
			base.setXORMode(c);
			Record(GraphicsCommand.CommandType.SetXorMode, c);
		}

		public override void clip(Shape s)
		{
			// The base intersects the current clip with s; the recorded Path2D copy is made only
			// when s is not null.
			base.clip(s);
			// A copy: callers move their shape on afterwards (the 3-D plot shifts its area once fitted).
			Record(GraphicsCommand.CommandType.Clip, s == null ? null : new Path2D.Double(s));
		}

		public override void clipRect(int x, int y, int width, int height)
		{
			// Base state is updated through clip(Shape) with an equal Rectangle, while the command
			// keeps the raw ints; clipRect(0, 0, 10, 5), for example, records ClipRect with 0, 0,
			// 10, 5.
			base.clip(new Rectangle(x, y, width, height));
			Record(GraphicsCommand.CommandType.ClipRect, I(x), I(y), I(width), I(height));
		}

		public override void setClip(Shape clip)
		{
			base.setClip(clip);
			// The shape is recorded as passed, after a Boolean false, and no copy is made as in
			// clip.
			Record(GraphicsCommand.CommandType.SetClipWithShape, B(false), clip);
		}

		public override void setClip(int x, int y, int width, int height)
		{
			// Base state gets the Rectangle, and the command gets the four ints.
			base.setClip(new Rectangle(x, y, width, height));
			Record(GraphicsCommand.CommandType.SetClip, I(x), I(y), I(width), I(height));
		}

		// ---- drawing: only recorded ----

		public override void draw(Shape s) => Record(GraphicsCommand.CommandType.Draw, s);
		/// <summary>
		/// Drawing calls leave base state alone. Shapes, glyph vectors, iterators and images are
		/// stored as passed, so changing them later also changes what is played back.
		/// </summary>
		public override void fill(Shape s) => Record(GraphicsCommand.CommandType.Fill, s);
		public override void drawGlyphVector(java.awt.font.GlyphVector g, float x, float y) => Record(GraphicsCommand.CommandType.DrawGlyphVector, g, F(x), F(y));
		public override void drawString(string str, int x, int y) => Record(GraphicsCommand.CommandType.DrawStringWithInt, str, I(x), I(y));
		public override void drawString(string str, float x, float y) => Record(GraphicsCommand.CommandType.DrawStringWithFloat, str, F(x), F(y));
		public override void drawString(java.text.AttributedCharacterIterator iterator, int x, int y) => Record(GraphicsCommand.CommandType.DrawStringWithAciAndInt, iterator, I(x), I(y));
		public override void drawString(java.text.AttributedCharacterIterator iterator, float x, float y) => Record(GraphicsCommand.CommandType.DrawStringWithAciAndFloat, iterator, F(x), F(y));
		public override void clearRect(int x, int y, int width, int height) => Record(GraphicsCommand.CommandType.ClearRect, I(x), I(y), I(width), I(height));
		public override void copyArea(int x, int y, int width, int height, int dx, int dy) => Record(GraphicsCommand.CommandType.CopyArea, I(x), I(y), I(width), I(height), I(dx), I(dy));
		public override void drawLine(int x1, int y1, int x2, int y2) => Record(GraphicsCommand.CommandType.DrawLine, I(x1), I(y1), I(x2), I(y2));
		public override void fillRect(int x, int y, int width, int height) => Record(GraphicsCommand.CommandType.FillRect, I(x), I(y), I(width), I(height));
		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) => Record(GraphicsCommand.CommandType.DrawRoundRect, I(x), I(y), I(width), I(height), I(arcWidth), I(arcHeight));
		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) => Record(GraphicsCommand.CommandType.FillRoundRect, I(x), I(y), I(width), I(height), I(arcWidth), I(arcHeight));
		public override void drawOval(int x, int y, int width, int height) => Record(GraphicsCommand.CommandType.DrawOval, I(x), I(y), I(width), I(height));
		public override void fillOval(int x, int y, int width, int height) => Record(GraphicsCommand.CommandType.FillOval, I(x), I(y), I(width), I(height));
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) => Record(GraphicsCommand.CommandType.DrawArc, I(x), I(y), I(width), I(height), I(startAngle), I(arcAngle));
		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) => Record(GraphicsCommand.CommandType.FillArc, I(x), I(y), I(width), I(height), I(startAngle), I(arcAngle));
		/// <summary>
		/// The coordinate arrays are cloned, so a caller that reuses its arrays does not change the
		/// points already recorded. nPoints is stored as given.
		/// </summary>
		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints) => Record(GraphicsCommand.CommandType.DrawPolyline, (int[])xPoints.Clone(), (int[])yPoints.Clone(), I(nPoints));
		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints) => Record(GraphicsCommand.CommandType.DrawPolygon, (int[])xPoints.Clone(), (int[])yPoints.Clone(), I(nPoints));
		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints) => Record(GraphicsCommand.CommandType.FillPolygon, (int[])xPoints.Clone(), (int[])yPoints.Clone(), I(nPoints));
		public override void drawRenderedImage(java.awt.image.RenderedImage img, AffineTransform xform) => Record(GraphicsCommand.CommandType.DrawRenderedImage, img, xform);
		public override void drawRenderableImage(java.awt.image.renderable.RenderableImage img, AffineTransform xform) => Record(GraphicsCommand.CommandType.DrawRenderableImage, img, xform);
		public override void drawImage(java.awt.image.BufferedImage img, java.awt.image.BufferedImageOp op, int x, int y) => Record(GraphicsCommand.CommandType.DrawImageWithBuffImg, img, op, I(x), I(y));

		/// <summary>
		/// Always reports success, since no image is drawn or loaded here; the observer is stored
		/// with the command.
		/// </summary>
		public override bool drawImage(Image img, AffineTransform xform, java.awt.image.ImageObserver obs)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithXform, img, xform, obs);
			return true;
		}

		public override bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer)
		{
			// Like every drawImage overload, this returns true without looking at the image.
			Record(GraphicsCommand.CommandType.DrawImageWithObs, img, I(x), I(y), observer);
			return true;
		}

		public override bool drawImage(Image img, int x, int y, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithBg, img, I(x), I(y), bgcolor, observer);
			return true;
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithSize, img, I(x), I(y), I(width), I(height), observer);
			return true;
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithSizeAndBg, img, I(x), I(y), I(width), I(height), bgcolor, observer);
			return true;
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, java.awt.image.ImageObserver observer)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithCorner, img, I(dx1), I(dy1), I(dx2), I(dy2), I(sx1), I(sy1), I(sx2), I(sy2), observer);
			return true;
		}

		public override bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, java.awt.image.ImageObserver observer)
		{
			Record(GraphicsCommand.CommandType.DrawImageWithCornerAndBg, img, I(dx1), I(dy1), I(dx2), I(dy2), I(sx1), I(sy1), I(sx2), I(sy2), bgcolor, observer);
			return true;
		}

		// ---- transparency groups ----

		public override void setInitialInformation(Rectangle2D bounds, AffineTransform transform) => Record(GraphicsCommand.CommandType.Initialize, bounds, transform);

		/// <summary>
		/// The two flags are boxed as java.lang.Boolean; the composite is stored as passed.
		/// </summary>
		public override void addLayer(bool isolated, bool knockout, Composite composite) => Record(GraphicsCommand.CommandType.Addlayer, B(isolated), B(knockout), composite);

		/// <summary>
		/// Records only the command type, with no arguments.
		/// </summary>
		public override void paintLastLayer() => Record(GraphicsCommand.CommandType.Drawlayer);
	}
}
