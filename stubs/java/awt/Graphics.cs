// Stand-in for java.awt.Graphics: the abstract drawing surface, with Java's concrete helpers.
namespace java.awt
{
    public abstract partial class Graphics : java.lang.Object
    {
        protected Graphics() { }
        public abstract Graphics create();
        public virtual Graphics create(int x, int y, int width, int height)
        {
            var g = create();
            if (g == null) return null;
            g.translate(x, y);
            g.clipRect(0, 0, width, height);
            return g;
        }
        public abstract void translate(int x, int y);
        public abstract Color getColor();
        public abstract void setColor(Color c);
        public abstract void setPaintMode();
        public abstract void setXORMode(Color c1);
        public abstract Font getFont();
        public abstract void setFont(Font font);
        public virtual FontMetrics getFontMetrics() => getFontMetrics(getFont());
        public abstract FontMetrics getFontMetrics(Font f);
        public abstract Rectangle getClipBounds();
        public abstract void clipRect(int x, int y, int width, int height);
        public abstract void setClip(int x, int y, int width, int height);
        public abstract Shape getClip();
        public abstract void setClip(Shape clip);
        public abstract void copyArea(int x, int y, int width, int height, int dx, int dy);
        public abstract void drawLine(int x1, int y1, int x2, int y2);
        public abstract void fillRect(int x, int y, int width, int height);
        public virtual void drawRect(int x, int y, int width, int height)
        {
            if (width < 0 || height < 0) return;
            if (height == 0 || width == 0) drawLine(x, y, x + width, y + height);
            else { drawLine(x, y, x + width - 1, y); drawLine(x + width, y, x + width, y + height - 1); drawLine(x + width, y + height, x + 1, y + height); drawLine(x, y + height, x, y + 1); }
        }
        public abstract void clearRect(int x, int y, int width, int height);
        public abstract void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
        public abstract void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
        public virtual void draw3DRect(int x, int y, int width, int height, bool raised)
        {
            Color c = getColor(), brighter = c.brighter(), darker = c.darker();
            setColor(raised ? brighter : darker); drawLine(x, y, x, y + height); drawLine(x + 1, y, x + width - 1, y);
            setColor(raised ? darker : brighter); drawLine(x + 1, y + height, x + width, y + height); drawLine(x + width, y, x + width, y + height - 1);
            setColor(c);
        }
        public virtual void fill3DRect(int x, int y, int width, int height, bool raised)
        {
            Color c = getColor(), brighter = c.brighter(), darker = c.darker();
            if (!raised) setColor(darker);
            fillRect(x + 1, y + 1, width - 2, height - 2);
            setColor(raised ? brighter : darker); drawLine(x, y, x, y + height - 1); drawLine(x + 1, y, x + width - 2, y);
            setColor(raised ? darker : brighter); drawLine(x + 1, y + height - 1, x + width - 1, y + height - 1); drawLine(x + width - 1, y, x + width - 1, y + height - 2);
            setColor(c);
        }
        public abstract void drawOval(int x, int y, int width, int height);
        public abstract void fillOval(int x, int y, int width, int height);
        public abstract void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);
        public abstract void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);
        public abstract void drawPolyline(int[] xPoints, int[] yPoints, int nPoints);
        public abstract void drawPolygon(int[] xPoints, int[] yPoints, int nPoints);
        public virtual void drawPolygon(Polygon p) => drawPolygon(p.xpoints, p.ypoints, p.npoints);
        public abstract void fillPolygon(int[] xPoints, int[] yPoints, int nPoints);
        public virtual void fillPolygon(Polygon p) => fillPolygon(p.xpoints, p.ypoints, p.npoints);
        public abstract void drawString(string str, int x, int y);
        public abstract void drawString(java.text.AttributedCharacterIterator iterator, int x, int y);
        public virtual void drawChars(char[] data, int offset, int length, int x, int y) => drawString(new string(data, offset, length), x, y);
        public virtual void drawBytes(byte[] data, int offset, int length, int x, int y)
        {
            var c = new char[length]; for (int i = 0; i < length; i++) c[i] = (char)data[offset + i];
            drawString(new string(c), x, y);
        }
        public abstract bool drawImage(Image img, int x, int y, image.ImageObserver observer);
        public abstract bool drawImage(Image img, int x, int y, int width, int height, image.ImageObserver observer);
        public abstract bool drawImage(Image img, int x, int y, Color bgcolor, image.ImageObserver observer);
        public abstract bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, image.ImageObserver observer);
        public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, image.ImageObserver observer);
        public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, image.ImageObserver observer);
        public abstract void dispose();
        public virtual Rectangle getClipRect() => getClipBounds();
        public virtual bool hitClip(int x, int y, int width, int height)
        {
            var c = getClipBounds();
            return c == null || c.intersects(x, y, width, height);
        }
        /// <summary>
        /// With no clip and a null r this returns null; Java's Graphics throws NullPointerException
        /// for a null rectangle in that case.
        /// </summary>
        public virtual Rectangle getClipBounds(Rectangle r)
        {
            var c = getClipBounds();
            if (c != null) { r.x = c.x; r.y = c.y; r.width = c.width; r.height = c.height; }
            return r;
        }
        public override string toString() => getClass().getName() + "[font=" + getFont() + ",color=" + getColor() + "]";
    }
}
