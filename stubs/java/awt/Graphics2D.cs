// Stand-in for java.awt.Graphics2D: the abstract 2D drawing surface.
namespace java.awt
{
    public abstract partial class Graphics2D : Graphics
    {
        protected Graphics2D() { }
        public abstract void draw(Shape s);
        public abstract bool drawImage(Image img, geom.AffineTransform xform, image.ImageObserver obs);
        public abstract void drawImage(image.BufferedImage img, image.BufferedImageOp op, int x, int y);
        public abstract void drawRenderedImage(image.RenderedImage img, geom.AffineTransform xform);
        public abstract void drawRenderableImage(image.renderable.RenderableImage img, geom.AffineTransform xform);
        public abstract void drawString(string str, float x, float y);
        public abstract void drawString(java.text.AttributedCharacterIterator iterator, float x, float y);
        public abstract void drawGlyphVector(font.GlyphVector g, float x, float y);
        public abstract void fill(Shape s);
        public abstract bool hit(Rectangle rect, Shape s, bool onStroke);
        public abstract GraphicsConfiguration getDeviceConfiguration();
        public abstract void setComposite(Composite comp);
        public abstract void setPaint(Paint paint);
        public abstract void setStroke(Stroke s);
        public abstract void setRenderingHint(RenderingHints.Key hintKey, object hintValue);
        public abstract object getRenderingHint(RenderingHints.Key hintKey);
        public abstract void setRenderingHints(java.util.Map hints);
        public abstract void addRenderingHints(java.util.Map hints);
        public abstract RenderingHints getRenderingHints();
        public abstract void translate(double tx, double ty);
        public abstract void rotate(double theta);
        public abstract void rotate(double theta, double x, double y);
        public abstract void scale(double sx, double sy);
        public abstract void shear(double shx, double shy);
        public abstract void transform(geom.AffineTransform tx);
        public abstract void setTransform(geom.AffineTransform tx);
        public abstract geom.AffineTransform getTransform();
        public abstract Paint getPaint();
        public abstract Composite getComposite();
        public abstract void setBackground(Color color);
        public abstract Color getBackground();
        public abstract Stroke getStroke();
        public abstract void clip(Shape s);
        public abstract font.FontRenderContext getFontRenderContext();
        /// <summary>
        /// Java's Graphics2D overrides both 3D methods to draw the edges with fillRect and then
        /// restore the previous Paint; here both fall back to the Graphics versions, which draw
        /// with drawLine and restore only the color.
        /// </summary>
        public override void draw3DRect(int x, int y, int width, int height, bool raised) => base.draw3DRect(x, y, width, height, raised);
        public override void fill3DRect(int x, int y, int width, int height, bool raised) => base.fill3DRect(x, y, width, height, raised);
    }
}
