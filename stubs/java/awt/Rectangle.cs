// Stand-in for java.awt.Rectangle.
namespace java.awt
{
    public partial class Rectangle : geom.Rectangle2D, Shape, java.io.Serializable.__Interface
    {
        public int x, y, width, height;
        public Rectangle() { }
        protected Rectangle(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public Rectangle(Rectangle r) : this(r.x, r.y, r.width, r.height) { }
        public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rectangle(int width, int height) : this(0, 0, width, height) { }
        public Rectangle(Point p, Dimension d) : this(p.x, p.y, d.width, d.height) { }
        public Rectangle(Point p) : this(p.x, p.y, 0, 0) { }
        public Rectangle(Dimension d) : this(0, 0, d.width, d.height) { }
        public override double getX() => x;
        public override double getY() => y;
        public override double getWidth() => width;
        public override double getHeight() => height;
        public override Rectangle getBounds() => new Rectangle(x, y, width, height);
        public override geom.Rectangle2D getBounds2D() => new Rectangle(x, y, width, height);
        public virtual void setBounds(Rectangle r) => setBounds(r.x, r.y, r.width, r.height);
        public virtual void setBounds(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        /// <summary>
        /// Coordinates are floored and far edges ceiled with no clamping to the int range, where
        /// java.awt.Rectangle clips them; for example x=1.5, w=2 gives x=1, width=3.
        /// </summary>
        public override void setRect(double x, double y, double w, double h)
        {
            int nx = (int)global::System.Math.Floor(x), ny = (int)global::System.Math.Floor(y);
            int nw = (int)(global::System.Math.Ceiling(x + w) - nx), nh = (int)(global::System.Math.Ceiling(y + h) - ny);
            setBounds(nx, ny, nw, nh);
        }
        public virtual Point getLocation() => new Point(x, y);
        public virtual void setLocation(Point p) => setLocation(p.x, p.y);
        public virtual void setLocation(int x, int y) { this.x = x; this.y = y; }
        /// <summary>
        /// Plain int addition that can wrap; java.awt.Rectangle clamps x and y at the int limits
        /// and adjusts the size instead.
        /// </summary>
        public virtual void translate(int dx, int dy) { x += dx; y += dy; }
        public virtual Dimension getSize() => new Dimension(width, height);
        public virtual void setSize(Dimension d) => setSize(d.width, d.height);
        public virtual void setSize(int width, int height) { this.width = width; this.height = height; }
        public virtual bool contains(Point p) => contains(p.x, p.y);
        public virtual bool contains(int X, int Y) => inside(X, Y);
        public virtual bool contains(Rectangle r) => contains(r.x, r.y, r.width, r.height);
        public virtual bool contains(int X, int Y, int W, int H)
        {
            int w = width, h = height;
            if ((w | h | W | H) < 0) return false;
            int x0 = x, y0 = y;
            if (X < x0 || Y < y0) return false;
            w += x0; W += X;
            if (W <= X) { if (w >= x0 || W > w) return false; } else { if (w >= x0 && W > w) return false; }
            h += y0; H += Y;
            if (H <= Y) { if (h >= y0 || H > h) return false; } else { if (h >= y0 && H > h) return false; }
            return true;
        }
        public virtual bool inside(int X, int Y)
        {
            int w = width, h = height;
            if ((w | h) < 0) return false;
            int x0 = x, y0 = y;
            if (X < x0 || Y < y0) return false;
            w += x0; h += y0;
            return (w < x0 || w > X) && (h < y0 || h > Y);
        }
        public virtual bool intersects(Rectangle r)
        {
            int tw = width, th = height, rw = r.width, rh = r.height;
            if (rw <= 0 || rh <= 0 || tw <= 0 || th <= 0) return false;
            int tx = x, ty = y, rx = r.x, ry = r.y;
            rw += rx; rh += ry; tw += tx; th += ty;
            return (rw < rx || rw > tx) && (rh < ry || rh > ty) && (tw < tx || tw > rx) && (th < ty || th > ry);
        }
        public virtual Rectangle intersection(Rectangle r)
        {
            long tx1 = x, ty1 = y, rx1 = r.x, ry1 = r.y;
            long tx2 = tx1 + width, ty2 = ty1 + height, rx2 = rx1 + r.width, ry2 = ry1 + r.height;
            if (tx1 < rx1) tx1 = rx1; if (ty1 < ry1) ty1 = ry1;
            if (tx2 > rx2) tx2 = rx2; if (ty2 > ry2) ty2 = ry2;
            tx2 -= tx1; ty2 -= ty1;
            if (tx2 < int.MinValue) tx2 = int.MinValue; if (ty2 < int.MinValue) ty2 = int.MinValue;
            return new Rectangle((int)tx1, (int)ty1, (int)tx2, (int)ty2);
        }
        public virtual Rectangle union(Rectangle r)
        {
            long tx2 = width, ty2 = height;
            if ((tx2 | ty2) < 0) return new Rectangle(r);
            long rx2 = r.width, ry2 = r.height;
            if ((rx2 | ry2) < 0) return new Rectangle(this);
            int tx1 = x, ty1 = y; tx2 += tx1; ty2 += ty1;
            int rx1 = r.x, ry1 = r.y; rx2 += rx1; ry2 += ry1;
            if (tx1 > rx1) tx1 = rx1; if (ty1 > ry1) ty1 = ry1;
            if (tx2 < rx2) tx2 = rx2; if (ty2 < ry2) ty2 = ry2;
            tx2 -= tx1; ty2 -= ty1;
            if (tx2 > int.MaxValue) tx2 = int.MaxValue; if (ty2 > int.MaxValue) ty2 = int.MaxValue;
            return new Rectangle(tx1, ty1, (int)tx2, (int)ty2);
        }
        /// <summary>
        /// The size is cast from long without the clamp to int.MaxValue that java.awt.Rectangle
        /// applies, so a span wider than an int wraps.
        /// </summary>
        public virtual void add(int newx, int newy)
        {
            if ((width | height) < 0) { x = newx; y = newy; width = height = 0; return; }
            int x1 = global::System.Math.Min(x, newx), y1 = global::System.Math.Min(y, newy);
            long x2 = global::System.Math.Max((long)x + width, newx), y2 = global::System.Math.Max((long)y + height, newy);
            setBounds(x1, y1, (int)(x2 - x1), (int)(y2 - y1));
        }
        public virtual void add(Point p) => add(p.x, p.y);
        public virtual void add(Rectangle r) { var u = union(r); setBounds(u.x, u.y, u.width, u.height); }
        /// <summary>
        /// Plain arithmetic with no overflow handling, unlike java.awt.Rectangle.grow, which clamps
        /// results at the int limits.
        /// </summary>
        public virtual void grow(int h, int v) { x -= h; y -= v; width += 2 * h; height += 2 * v; }
        public override bool isEmpty() => width <= 0 || height <= 0;
        public override int outcode(double px, double py) => Outcode(px, py, x, y, width, height);
        public override geom.Rectangle2D createIntersection(geom.Rectangle2D r)
        {
            if (r is Rectangle rr) return intersection(rr);
            var d = new geom.Rectangle2D.Double(); intersect(this, r, d); return d;
        }
        public override geom.Rectangle2D createUnion(geom.Rectangle2D r)
        {
            if (r is Rectangle rr) return union(rr);
            var d = new geom.Rectangle2D.Double(); union(this, r, d); return d;
        }
        public override bool equals(object obj) => obj is Rectangle r ? r.x == x && r.y == y && r.width == width && r.height == height : base.equals(obj);
        public override string toString() => getClass().getName() + "[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]";
    }
}
