// Stand-in for java.awt.geom.RectangularShape.
namespace java.awt.geom
{
    public abstract partial class RectangularShape : java.lang.Object, Shape, java.lang.Cloneable.__Interface
    {
        protected RectangularShape() { }
        public abstract double getX();
        public abstract double getY();
        public abstract double getWidth();
        public abstract double getHeight();
        public abstract bool isEmpty();
        public abstract void setFrame(double x, double y, double w, double h);
        public abstract Rectangle2D getBounds2D();
        public abstract bool contains(double x, double y);
        public abstract bool intersects(double x, double y, double w, double h);
        public abstract bool contains(double x, double y, double w, double h);
        public abstract PathIterator getPathIterator(AffineTransform at);

        public virtual double getMinX() => getX();
        public virtual double getMinY() => getY();
        public virtual double getMaxX() => getX() + getWidth();
        public virtual double getMaxY() => getY() + getHeight();
        public virtual double getCenterX() => getX() + getWidth() / 2.0;
        public virtual double getCenterY() => getY() + getHeight() / 2.0;
        public virtual Rectangle2D getFrame() => new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight());
        public virtual void setFrame(Point2D loc, Dimension2D size) => setFrame(loc.getX(), loc.getY(), size.getWidth(), size.getHeight());
        public virtual void setFrame(Rectangle2D r) => setFrame(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual void setFrameFromDiagonal(double x1, double y1, double x2, double y2)
        {
            if (x2 < x1) (x1, x2) = (x2, x1);
            if (y2 < y1) (y1, y2) = (y2, y1);
            setFrame(x1, y1, x2 - x1, y2 - y1);
        }
        public virtual void setFrameFromCenter(double cx, double cy, double cornerX, double cornerY)
        {
            double hw = global::System.Math.Abs(cornerX - cx), hh = global::System.Math.Abs(cornerY - cy);
            setFrame(cx - hw, cy - hh, hw * 2, hh * 2);
        }
        public virtual bool contains(Point2D p) => contains(p.getX(), p.getY());
        public virtual bool intersects(Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual bool contains(Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual Rectangle getBounds()
        {
            double w = getWidth(), h = getHeight();
            if (w < 0 || h < 0) return new Rectangle();
            double x = global::System.Math.Floor(getX()), y = global::System.Math.Floor(getY());
            double x2 = global::System.Math.Ceiling(getX() + w), y2 = global::System.Math.Ceiling(getY() + h);
            // The (int) casts truncate toward zero as in Java, but C# leaves an unchecked cast of
            // an out-of-range or NaN double unspecified, while Java clamps to the int limits and
            // turns NaN into 0.
            return new Rectangle((int)x, (int)y, (int)(x2 - x), (int)(y2 - y));
        }
        public virtual PathIterator getPathIterator(AffineTransform at, double flatness) => new FlatteningPathIterator(getPathIterator(at), flatness);
        public override object clone() => MemberwiseClone();
    }
}
