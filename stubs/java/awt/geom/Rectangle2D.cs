// Stand-in for java.awt.geom.Rectangle2D and its Double/Float forms.
namespace java.awt.geom
{
    public abstract partial class Rectangle2D : RectangularShape
    {
        public const int OUT_LEFT = 1, OUT_TOP = 2, OUT_RIGHT = 4, OUT_BOTTOM = 8;
        protected Rectangle2D() { }
        public abstract void setRect(double x, double y, double w, double h);
        public virtual void setRect(Rectangle2D r) => setRect(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public abstract int outcode(double x, double y);
        public virtual int outcode(Point2D p) => outcode(p.getX(), p.getY());
        public abstract Rectangle2D createIntersection(Rectangle2D r);
        public abstract Rectangle2D createUnion(Rectangle2D r);
        public override void setFrame(double x, double y, double w, double h) => setRect(x, y, w, h);
        public override Rectangle2D getBounds2D() => (Rectangle2D)clone();
        public override bool contains(double x, double y) { double x0 = getX(), y0 = getY(); return x >= x0 && y >= y0 && x < x0 + getWidth() && y < y0 + getHeight(); }
        public override bool intersects(double x, double y, double w, double h)
        {
            if (isEmpty() || w <= 0 || h <= 0) return false;
            double x0 = getX(), y0 = getY();
            return x + w > x0 && y + h > y0 && x < x0 + getWidth() && y < y0 + getHeight();
        }
        public override bool contains(double x, double y, double w, double h)
        {
            if (isEmpty() || w <= 0 || h <= 0) return false;
            double x0 = getX(), y0 = getY();
            return x >= x0 && y >= y0 && (x + w) <= x0 + getWidth() && (y + h) <= y0 + getHeight();
        }
        public virtual bool intersectsLine(double x1, double y1, double x2, double y2)
        {
            int out1, out2;
            if ((out2 = outcode(x2, y2)) == 0) return true;
            while ((out1 = outcode(x1, y1)) != 0)
            {
                if ((out1 & out2) != 0) return false;
                if ((out1 & (OUT_LEFT | OUT_RIGHT)) != 0)
                {
                    double x = getX(); if ((out1 & OUT_RIGHT) != 0) x += getWidth();
                    y1 = y1 + (x - x1) * (y2 - y1) / (x2 - x1); x1 = x;
                }
                else
                {
                    double y = getY(); if ((out1 & OUT_BOTTOM) != 0) y += getHeight();
                    x1 = x1 + (y - y1) * (x2 - x1) / (y2 - y1); y1 = y;
                }
            }
            return true;
        }
        public virtual void add(double newx, double newy)
        {
            double x1 = global::System.Math.Min(getMinX(), newx), x2 = global::System.Math.Max(getMaxX(), newx);
            double y1 = global::System.Math.Min(getMinY(), newy), y2 = global::System.Math.Max(getMaxY(), newy);
            setRect(x1, y1, x2 - x1, y2 - y1);
        }
        public virtual void add(Point2D pt) => add(pt.getX(), pt.getY());
        public virtual void add(Rectangle2D r)
        {
            double x1 = global::System.Math.Min(getMinX(), r.getMinX()), x2 = global::System.Math.Max(getMaxX(), r.getMaxX());
            double y1 = global::System.Math.Min(getMinY(), r.getMinY()), y2 = global::System.Math.Max(getMaxY(), r.getMaxY());
            setRect(x1, y1, x2 - x1, y2 - y1);
        }
        public static void intersect(Rectangle2D src1, Rectangle2D src2, Rectangle2D dest)
        {
            double x1 = global::System.Math.Max(src1.getMinX(), src2.getMinX()), y1 = global::System.Math.Max(src1.getMinY(), src2.getMinY());
            double x2 = global::System.Math.Min(src1.getMaxX(), src2.getMaxX()), y2 = global::System.Math.Min(src1.getMaxY(), src2.getMaxY());
            dest.setFrame(x1, y1, x2 - x1, y2 - y1);
        }
        public static void union(Rectangle2D src1, Rectangle2D src2, Rectangle2D dest)
        {
            double x1 = global::System.Math.Min(src1.getMinX(), src2.getMinX()), y1 = global::System.Math.Min(src1.getMinY(), src2.getMinY());
            double x2 = global::System.Math.Max(src1.getMaxX(), src2.getMaxX()), y2 = global::System.Math.Max(src1.getMaxY(), src2.getMaxY());
            dest.setFrameFromDiagonal(x1, y1, x2, y2);
        }
        public override PathIterator getPathIterator(AffineTransform at)
        {
            double x = getX(), y = getY(), w = getWidth(), h = getHeight();
            var p = new Path2D.Double();
            if (!(w < 0 || h < 0)) { p.moveTo(x, y); p.lineTo(x + w, y); p.lineTo(x + w, y + h); p.lineTo(x, y + h); p.lineTo(x, y); p.closePath(); }
            return p.getPathIterator(at);
        }
        public override PathIterator getPathIterator(AffineTransform at, double flatness) => getPathIterator(at);
        public override int hashCode()
        {
            long bits = java.lang.Double.doubleToLongBits(getX());
            bits += java.lang.Double.doubleToLongBits(getY()) * 37;
            bits += java.lang.Double.doubleToLongBits(getWidth()) * 43;
            bits += java.lang.Double.doubleToLongBits(getHeight()) * 47;
            return ((int)bits) ^ ((int)(bits >> 32));
        }
        public override bool equals(object obj) => obj == (object)this || obj is Rectangle2D r && getX() == r.getX() && getY() == r.getY() && getWidth() == r.getWidth() && getHeight() == r.getHeight();

        protected static int Outcode(double x, double y, double rx, double ry, double rw, double rh)
        {
            int o = 0;
            if (rw <= 0) o |= OUT_LEFT | OUT_RIGHT; else if (x < rx) o |= OUT_LEFT; else if (x > rx + rw) o |= OUT_RIGHT;
            if (rh <= 0) o |= OUT_TOP | OUT_BOTTOM; else if (y < ry) o |= OUT_TOP; else if (y > ry + rh) o |= OUT_BOTTOM;
            return o;
        }

        public partial class Double : Rectangle2D, java.io.Serializable.__Interface
        {
            public double x, y, width, height;
            public Double() { }
            public Double(double x, double y, double w, double h) => setRect(x, y, w, h);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setRect(double x, double y, double w, double h) { this.x = x; this.y = y; width = w; height = h; }
            public override int outcode(double px, double py) => Outcode(px, py, x, y, width, height);
            public override Rectangle2D getBounds2D() => new Double(x, y, width, height);
            public override Rectangle2D createIntersection(Rectangle2D r) { var d = new Double(); intersect(this, r, d); return d; }
            public override Rectangle2D createUnion(Rectangle2D r) { var d = new Double(); union(this, r, d); return d; }
            public override string toString() => getClass().getName() + "[x=" + java.lang.String.valueOf(x) + ",y=" + java.lang.String.valueOf(y) + ",w=" + java.lang.String.valueOf(width) + ",h=" + java.lang.String.valueOf(height) + "]";
        }

        public partial class Float : Rectangle2D, java.io.Serializable.__Interface
        {
            public float x, y, width, height;
            public Float() { }
            public Float(float x, float y, float w, float h) => setRect(x, y, w, h);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override bool isEmpty() => width <= 0.0f || height <= 0.0f;
            public virtual void setRect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
            public override void setRect(double x, double y, double w, double h) { this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; }
            public override int outcode(double px, double py) => Outcode(px, py, x, y, width, height);
            public override Rectangle2D getBounds2D() => new Float(x, y, width, height);
            public override Rectangle2D createIntersection(Rectangle2D r) { Rectangle2D d = r is Float ? new Float() : new Double(); intersect(this, r, d); return d; }
            public override Rectangle2D createUnion(Rectangle2D r) { Rectangle2D d = r is Float ? new Float() : new Double(); union(this, r, d); return d; }
            public override string toString() => getClass().getName() + "[x=" + java.lang.String.valueOf(x) + ",y=" + java.lang.String.valueOf(y) + ",w=" + java.lang.String.valueOf(width) + ",h=" + java.lang.String.valueOf(height) + "]";
        }
    }
}
