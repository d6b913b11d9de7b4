/*
 * Keeps a stack of Layer records next to the current target held in graphics. addLayer pushes the
 * target it leaves and, when an area is known, switches graphics to an off-screen image.
 * paintLastLayer pops the record, restores that target and paints the image onto it. Every
 * Graphics2D call on this object goes to whatever graphics is at that moment, so drawing done
 * between the two calls ends up in the image. Calls to addLayer and paintLastLayer must pair up in
 * last-in, first-out order, and setInitialInformation must come before addLayer for a layer to get
 * its own image.
 */
using java.awt;

namespace cytanor.shared.utils
{
	/// <summary>
	/// A drawing layer: a Graphics2D that hands every call on to the graphics it is set on.
	/// create() opens a further layer on a copy of that graphics, so a recorded drawing can be
	/// played back with one layer per created graphics.
	/// </summary>
	public class LayerGraphics2D : Graphics2D
	{
		/// <summary>
		/// The current drawing target: the root, or the image graphics of the innermost open layer.
		/// </summary>
		private Graphics2D graphics;

		/// <summary>
		/// The graphics given to the constructor or to setGraphics; opening and closing layers
		/// never changes it.
		/// </summary>
		private Graphics2D root;

		/// <summary>
		/// Device area that layer images are cut to; when it is null, addLayer draws straight onto
		/// the target.
		/// </summary>
		private global::java.awt.geom.Rectangle2D bounds;

		private global::java.awt.geom.AffineTransform initialTransform;

		/// <summary>
		/// Open layers, with the innermost last.
		/// </summary>
		private readonly global::java.util.ArrayList layers = new global::java.util.ArrayList();

		/// <summary>
		/// Leaves graphics unset, so setGraphics has to be called before anything is drawn or any
		/// state is read.
		/// </summary>
		public LayerGraphics2D()
		{
		}

		public LayerGraphics2D(Graphics2D graphics)
		{
			this.graphics = graphics;
			this.root = graphics;
		}

		public virtual void setGraphics(Graphics2D graphics)
		{
			// Resets both the target and the root; layers opened earlier stay on the stack.
			this.graphics = graphics;
			this.root = graphics;
		}

		/// <summary>The graphics the layers are finally painted on.</summary>
		public virtual Graphics2D getRootGraphics()
		{
			return root;
		}

		/// <summary>The device area a layer covers and the transform the drawing started with.</summary>
		public virtual void setInitialInformation(global::java.awt.geom.Rectangle2D bounds, global::java.awt.geom.AffineTransform transform)
		{
			this.bounds = bounds;
			this.initialTransform = transform;
		}

		/// <summary>
		/// Starts a transparency group: what is drawn until paintLastLayer goes into an image of
		/// the area set by setInitialInformation, which is then painted with the composite.
		/// Without an area the drawing goes on directly.
		/// </summary>
		public virtual void addLayer(bool isolated, bool knockout, Composite composite)
		{
			if (bounds == null)
			{
				// A record without an image keeps the pairing with paintLastLayer, which then only
				// removes it.
				layers.add(new Layer(graphics, null, composite));
				return;
			}
			// The area is widened to whole pixels and is at least 1 by 1. For example, x from 10.4
			// to 20.2 and y from 5 to 5 give origin 10, 5 and size 11 by 1.
			int x = (int)global::java.lang.Math.floor(bounds.getX());
			int y = (int)global::java.lang.Math.floor(bounds.getY());
			int w = global::java.lang.Math.max(1, (int)global::java.lang.Math.ceil(bounds.getMaxX()) - x);
			int h = global::java.lang.Math.max(1, (int)global::java.lang.Math.ceil(bounds.getMaxY()) - y);
			global::java.awt.image.BufferedImage image = new global::java.awt.image.BufferedImage(w, h, global::java.awt.image.BufferedImage.TYPE_INT_ARGB);
			Graphics2D layer = image.createGraphics();
			// Translating by the negative origin after the current transform has been applied puts
			// the device point at the area's origin on image pixel 0, 0.
			global::java.awt.geom.AffineTransform transform = global::java.awt.geom.AffineTransform.getTranslateInstance(-x, -y);
			transform.concatenate(graphics.getTransform());
			layer.setTransform(transform);
			// The clip is set after the transform, so it is read in the same user space it was
			// taken from. Clip, font, color and stroke carry over into the layer.
			layer.setClip(graphics.getClip());
			layer.setFont(graphics.getFont());
			layer.setColor(graphics.getColor());
			layer.setStroke(graphics.getStroke());
			layers.add(new Layer(graphics, image, composite));
			// From here on, all delegated calls draw into the image until paintLastLayer.
			graphics = layer;
		}

		/// <summary>Ends the last transparency group and paints it on the graphics below.</summary>
		public virtual void paintLastLayer()
		{
			// With no open layer this does nothing, and a layer without an image is only removed.
			if (layers.isEmpty())
				return;
			Layer last = (Layer)layers.remove(layers.size() - 1);
			if (last.image == null)
				return;
			// Disposes the layer image's graphics, so any state changes made inside the layer end
			// with it.
			graphics.dispose();
			graphics = last.below;
			// The target's transform and composite are saved so the image can be drawn under the
			// initial transform, or identity when none was given, and with the layer composite.
			// Both are put back afterwards.
			global::java.awt.geom.AffineTransform transform = graphics.getTransform();
			Composite composite = graphics.getComposite();
			graphics.setTransform(initialTransform ?? new global::java.awt.geom.AffineTransform());
			if (last.composite != null)
				graphics.setComposite(last.composite);
			// The image is drawn at the floored origin of bounds. bounds is read again here, so
			// the image lands where addLayer cut it only if setInitialInformation was not called
			// in between.
			graphics.drawImage(last.image, (int)global::java.lang.Math.floor(bounds.getX()), (int)global::java.lang.Math.floor(bounds.getY()), null);
			graphics.setComposite(composite);
			graphics.setTransform(transform);
		}

		/// <summary>
		/// Records the target a layer covers, its image (null when the layer draws straight on),
		/// and the composite used to paint it.
		/// </summary>
		private sealed class Layer : java.lang.Object
		{
			internal readonly Graphics2D below;
			internal readonly global::java.awt.image.BufferedImage image;
			internal readonly Composite composite;

			internal Layer(Graphics2D below, global::java.awt.image.BufferedImage image, Composite composite)
			{
				this.below = below;
				this.image = image;
				this.composite = composite;
			}
		}

		/// <summary>
		/// The copy gets a new wrapper with its own empty layer stack, no area and the copy itself
		/// as root, so layers opened on it draw straight on until setInitialInformation is called
		/// on it.
		/// </summary>
		public override Graphics create()
		{
			return new LayerGraphics2D((Graphics2D)graphics.create());
		}

		/// <summary>
		/// All Graphics2D calls from here on go to the current target, so while a layer is open
		/// they draw into its image.
		/// </summary>
		public override void translate(int x, int y) { graphics.translate(x, y); }
		public override global::java.awt.Color getColor() { return graphics.getColor(); }
		public override void setColor(global::java.awt.Color c) { graphics.setColor(c); }
		public override void setPaintMode() { graphics.setPaintMode(); }
		public override void setXORMode(global::java.awt.Color c1) { graphics.setXORMode(c1); }
		public override global::java.awt.Font getFont() { return graphics.getFont(); }
		public override void setFont(global::java.awt.Font font) { graphics.setFont(font); }
		public override global::java.awt.FontMetrics getFontMetrics(global::java.awt.Font f) { return graphics.getFontMetrics(f); }
		public override global::java.awt.Rectangle getClipBounds() { return graphics.getClipBounds(); }
		public override void clipRect(int x, int y, int width, int height) { graphics.clipRect(x, y, width, height); }
		public override void setClip(int x, int y, int width, int height) { graphics.setClip(x, y, width, height); }
		public override global::java.awt.Shape getClip() { return graphics.getClip(); }
		public override void setClip(global::java.awt.Shape clip) { graphics.setClip(clip); }
		public override void copyArea(int x, int y, int width, int height, int dx, int dy) { graphics.copyArea(x, y, width, height, dx, dy); }
		public override void drawLine(int x1, int y1, int x2, int y2) { graphics.drawLine(x1, y1, x2, y2); }
		public override void fillRect(int x, int y, int width, int height) { graphics.fillRect(x, y, width, height); }
		public override void clearRect(int x, int y, int width, int height) { graphics.clearRect(x, y, width, height); }
		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) { graphics.drawRoundRect(x, y, width, height, arcWidth, arcHeight); }
		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) { graphics.fillRoundRect(x, y, width, height, arcWidth, arcHeight); }
		public override void drawOval(int x, int y, int width, int height) { graphics.drawOval(x, y, width, height); }
		public override void fillOval(int x, int y, int width, int height) { graphics.fillOval(x, y, width, height); }
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) { graphics.drawArc(x, y, width, height, startAngle, arcAngle); }
		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) { graphics.fillArc(x, y, width, height, startAngle, arcAngle); }
		public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints) { graphics.drawPolyline(xPoints, yPoints, nPoints); }
		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints) { graphics.drawPolygon(xPoints, yPoints, nPoints); }
		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints) { graphics.fillPolygon(xPoints, yPoints, nPoints); }
		public override void drawString(string str, int x, int y) { graphics.drawString(str, x, y); }
		public override void drawString(global::java.text.AttributedCharacterIterator iterator, int x, int y) { graphics.drawString(iterator, x, y); }
		public override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, x, y, observer); }
		public override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, x, y, width, height, observer); }
		public override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, x, y, bgcolor, observer); }
		public override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, x, y, width, height, bgcolor, observer); }
		public override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer); }
		public override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) { return graphics.drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor, observer); }
		/// <summary>
		/// Disposes only the current target, which inside an open layer is the layer image's
		/// graphics, not the root.
		/// </summary>
		public override void dispose() { graphics.dispose(); }
		public override void draw(global::java.awt.Shape s) { graphics.draw(s); }
		public override bool drawImage(global::java.awt.Image img, global::java.awt.geom.AffineTransform xform, global::java.awt.image.ImageObserver obs) { return graphics.drawImage(img, xform, obs); }
		public override void drawImage(global::java.awt.image.BufferedImage img, global::java.awt.image.BufferedImageOp op, int x, int y) { graphics.drawImage(img, op, x, y); }
		public override void drawRenderedImage(global::java.awt.image.RenderedImage img, global::java.awt.geom.AffineTransform xform) { graphics.drawRenderedImage(img, xform); }
		public override void drawRenderableImage(global::java.awt.image.renderable.RenderableImage img, global::java.awt.geom.AffineTransform xform) { graphics.drawRenderableImage(img, xform); }
		public override void drawString(string str, float x, float y) { graphics.drawString(str, x, y); }
		public override void drawString(global::java.text.AttributedCharacterIterator iterator, float x, float y) { graphics.drawString(iterator, x, y); }
		public override void drawGlyphVector(global::java.awt.font.GlyphVector g, float x, float y) { graphics.drawGlyphVector(g, x, y); }
		public override void fill(global::java.awt.Shape s) { graphics.fill(s); }
		public override bool hit(global::java.awt.Rectangle rect, global::java.awt.Shape s, bool onStroke) { return graphics.hit(rect, s, onStroke); }
		public override global::java.awt.GraphicsConfiguration getDeviceConfiguration() { return graphics.getDeviceConfiguration(); }
		public override void setComposite(global::java.awt.Composite comp) { graphics.setComposite(comp); }
		public override void setPaint(global::java.awt.Paint paint) { graphics.setPaint(paint); }
		public override void setStroke(global::java.awt.Stroke s) { graphics.setStroke(s); }
		public override void setRenderingHint(global::java.awt.RenderingHints.Key hintKey, object hintValue) { graphics.setRenderingHint(hintKey, hintValue); }
		public override object getRenderingHint(global::java.awt.RenderingHints.Key hintKey) { return graphics.getRenderingHint(hintKey); }
		public override void setRenderingHints(global::java.util.Map hints) { graphics.setRenderingHints(hints); }
		public override void addRenderingHints(global::java.util.Map hints) { graphics.addRenderingHints(hints); }
		public override global::java.awt.RenderingHints getRenderingHints() { return graphics.getRenderingHints(); }
		public override void translate(double tx, double ty) { graphics.translate(tx, ty); }
		public override void rotate(double theta) { graphics.rotate(theta); }
		public override void rotate(double theta, double x, double y) { graphics.rotate(theta, x, y); }
		public override void scale(double sx, double sy) { graphics.scale(sx, sy); }
		public override void shear(double shx, double shy) { graphics.shear(shx, shy); }
		public override void transform(global::java.awt.geom.AffineTransform tx) { graphics.transform(tx); }
		public override void setTransform(global::java.awt.geom.AffineTransform tx) { graphics.setTransform(tx); }
		public override global::java.awt.geom.AffineTransform getTransform() { return graphics.getTransform(); }
		public override global::java.awt.Paint getPaint() { return graphics.getPaint(); }
		public override global::java.awt.Composite getComposite() { return graphics.getComposite(); }
		public override void setBackground(global::java.awt.Color color) { graphics.setBackground(color); }
		public override global::java.awt.Color getBackground() { return graphics.getBackground(); }
		public override global::java.awt.Stroke getStroke() { return graphics.getStroke(); }
		public override void clip(global::java.awt.Shape s) { graphics.clip(s); }
		public override global::java.awt.font.FontRenderContext getFontRenderContext() { return graphics.getFontRenderContext(); }
	}
}
