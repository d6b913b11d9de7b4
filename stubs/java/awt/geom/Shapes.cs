// Stand-in for java.awt.geom Line2D, Ellipse2D, RoundRectangle2D and Arc2D (with their Double/Float forms).
namespace java.awt.geom
{
    public abstract partial class Line2D : java.lang.Object, Shape, java.lang.Cloneable.__Interface
    {
        protected Line2D() { }
        public abstract double getX1();
        public abstract double getY1();
        public abstract double getX2();
        public abstract double getY2();
        public abstract Point2D getP1();
        public abstract Point2D getP2();
        public abstract void setLine(double x1, double y1, double x2, double y2);
        public virtual void setLine(Point2D p1, Point2D p2) => setLine(p1.getX(), p1.getY(), p2.getX(), p2.getY());
        public virtual void setLine(Line2D l) => setLine(l.getX1(), l.getY1(), l.getX2(), l.getY2());
        public abstract Rectangle2D getBounds2D();
        public virtual Rectangle getBounds() => getBounds2D().getBounds();
        public static int relativeCCW(double x1, double y1, double x2, double y2, double px, double py)
        {
            x2 -= x1; y2 -= y1; px -= x1; py -= y1;
            double ccw = px * y2 - py * x2;
            if (ccw == 0.0)
            {
                ccw = px * x2 + py * y2;
                if (ccw > 0.0) { px -= x2; py -= y2; ccw = px * x2 + py * y2; if (ccw < 0.0) ccw = 0.0; }
            }
            return ccw < 0.0 ? -1 : (ccw > 0.0 ? 1 : 0);
        }
        public virtual int relativeCCW(double px, double py) => relativeCCW(getX1(), getY1(), getX2(), getY2(), px, py);
        public static bool linesIntersect(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            => relativeCCW(x1, y1, x2, y2, x3, y3) * relativeCCW(x1, y1, x2, y2, x4, y4) <= 0 && relativeCCW(x3, y3, x4, y4, x1, y1) * relativeCCW(x3, y3, x4, y4, x2, y2) <= 0;
        public virtual bool intersectsLine(double x1, double y1, double x2, double y2) => linesIntersect(x1, y1, x2, y2, getX1(), getY1(), getX2(), getY2());
        public virtual bool intersectsLine(Line2D l) => linesIntersect(l.getX1(), l.getY1(), l.getX2(), l.getY2(), getX1(), getY1(), getX2(), getY2());
        public static double ptSegDistSq(double x1, double y1, double x2, double y2, double px, double py)
        {
            x2 -= x1; y2 -= y1; px -= x1; py -= y1;
            double dot = px * x2 + py * y2, projlenSq;
            if (dot <= 0.0) projlenSq = 0.0;
            else { px = x2 - px; py = y2 - py; dot = px * x2 + py * y2; projlenSq = dot <= 0.0 ? 0.0 : dot * dot / (x2 * x2 + y2 * y2); }
            double lenSq = px * px + py * py - projlenSq;
            return lenSq < 0 ? 0 : lenSq;
        }
        public static double ptSegDist(double x1, double y1, double x2, double y2, double px, double py) => global::System.Math.Sqrt(ptSegDistSq(x1, y1, x2, y2, px, py));
        public virtual double ptSegDist(double px, double py) => ptSegDist(getX1(), getY1(), getX2(), getY2(), px, py);
        public virtual double ptSegDist(Point2D p) => ptSegDist(p.getX(), p.getY());
        public static double ptLineDistSq(double x1, double y1, double x2, double y2, double px, double py)
        {
            x2 -= x1; y2 -= y1; px -= x1; py -= y1;
            double dot = px * x2 + py * y2, projlenSq = dot * dot / (x2 * x2 + y2 * y2), lenSq = px * px + py * py - projlenSq;
            return lenSq < 0 ? 0 : lenSq;
        }
        public static double ptLineDist(double x1, double y1, double x2, double y2, double px, double py) => global::System.Math.Sqrt(ptLineDistSq(x1, y1, x2, y2, px, py));
        public virtual double ptLineDist(double px, double py) => ptLineDist(getX1(), getY1(), getX2(), getY2(), px, py);
        public virtual bool contains(double x, double y) => false;
        public virtual bool contains(Point2D p) => false;
        public virtual bool intersects(double x, double y, double w, double h) => intersects(new Rectangle2D.Double(x, y, w, h));
        public virtual bool intersects(Rectangle2D r) => r.intersectsLine(getX1(), getY1(), getX2(), getY2());
        public virtual bool contains(double x, double y, double w, double h) => false;
        public virtual bool contains(Rectangle2D r) => false;
        public virtual PathIterator getPathIterator(AffineTransform at)
        {
            var p = new Path2D.Double(); p.moveTo(getX1(), getY1()); p.lineTo(getX2(), getY2());
            return p.getPathIterator(at);
        }
        public virtual PathIterator getPathIterator(AffineTransform at, double flatness) => getPathIterator(at);
        public override object clone() => MemberwiseClone();

        public partial class Double : Line2D, java.io.Serializable.__Interface
        {
            public double x1, y1, x2, y2;
            public Double() { }
            public Double(double x1, double y1, double x2, double y2) => setLine(x1, y1, x2, y2);
            public Double(Point2D p1, Point2D p2) => setLine(p1, p2);
            public override double getX1() => x1;
            public override double getY1() => y1;
            public override double getX2() => x2;
            public override double getY2() => y2;
            public override Point2D getP1() => new Point2D.Double(x1, y1);
            public override Point2D getP2() => new Point2D.Double(x2, y2);
            public override void setLine(double x1, double y1, double x2, double y2) { this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Double(global::System.Math.Min(x1, x2), global::System.Math.Min(y1, y2), global::System.Math.Abs(x2 - x1), global::System.Math.Abs(y2 - y1));
        }
        public partial class Float : Line2D, java.io.Serializable.__Interface
        {
            public float x1, y1, x2, y2;
            public Float() { }
            public Float(float x1, float y1, float x2, float y2) => setLine(x1, y1, x2, y2);
            public Float(Point2D p1, Point2D p2) => setLine(p1, p2);
            public override double getX1() => x1;
            public override double getY1() => y1;
            public override double getX2() => x2;
            public override double getY2() => y2;
            public override Point2D getP1() => new Point2D.Float(x1, y1);
            public override Point2D getP2() => new Point2D.Float(x2, y2);
            public override void setLine(double x1, double y1, double x2, double y2) { this.x1 = (float)x1; this.y1 = (float)y1; this.x2 = (float)x2; this.y2 = (float)y2; }
            public virtual void setLine(float x1, float y1, float x2, float y2) { this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Float(global::System.Math.Min(x1, x2), global::System.Math.Min(y1, y2), global::System.Math.Abs(x2 - x1), global::System.Math.Abs(y2 - y1));
        }
    }

    public abstract partial class Ellipse2D : RectangularShape
    {
        private const double CtrlVal = 0.5522847498307933;
        protected Ellipse2D() { }
        public override bool contains(double x, double y)
        {
            double w = getWidth(); if (w <= 0.0) return false;
            double normx = (x - getX()) / w - 0.5, h = getHeight();
            if (h <= 0.0) return false;
            double normy = (y - getY()) / h - 0.5;
            return normx * normx + normy * normy < 0.25;
        }
        public override bool intersects(double x, double y, double w, double h)
        {
            if (w <= 0.0 || h <= 0.0) return false;
            double ellw = getWidth(), ellh = getHeight();
            if (ellw <= 0.0 || ellh <= 0.0) return false;
            double normx0 = (x - getX()) / ellw - 0.5, normx1 = normx0 + w / ellw, normy0 = (y - getY()) / ellh - 0.5, normy1 = normy0 + h / ellh;
            double nearx = normx0 > 0.0 ? normx0 : normx1 < 0.0 ? normx1 : 0.0, neary = normy0 > 0.0 ? normy0 : normy1 < 0.0 ? normy1 : 0.0;
            return nearx * nearx + neary * neary < 0.25;
        }
        public override bool contains(double x, double y, double w, double h) => contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
        public override PathIterator getPathIterator(AffineTransform at)
        {
            double x = getX(), y = getY(), w = getWidth(), h = getHeight(), cx = x + w / 2, cy = y + h / 2, rx = w / 2, ry = h / 2, kx = rx * CtrlVal, ky = ry * CtrlVal;
            var p = new Path2D.Double();
            if (w >= 0 && h >= 0)
            {
                p.moveTo(x + w, cy);
                p.curveTo(x + w, cy + ky, cx + kx, y + h, cx, y + h);
                p.curveTo(cx - kx, y + h, x, cy + ky, x, cy);
                p.curveTo(x, cy - ky, cx - kx, y, cx, y);
                p.curveTo(cx + kx, y, x + w, cy - ky, x + w, cy);
                p.closePath();
            }
            return p.getPathIterator(at);
        }
        public override bool equals(object obj) => obj is Ellipse2D e && getX() == e.getX() && getY() == e.getY() && getWidth() == e.getWidth() && getHeight() == e.getHeight();
        /// <summary>
        /// This stub XORs the Double.hashCode values, with three of them multiplied by 37, 43 and
        /// 47. Java's Ellipse2D instead adds the doubleToLongBits values weighted 1, 37, 43 and 47
        /// into a long and folds it into an int, as Rectangle2D.hashCode does. Equal ellipses still
        /// hash alike here, but the values differ from Java's.
        /// </summary>
        public override int hashCode() => java.lang.Double.hashCode(getX()) ^ java.lang.Double.hashCode(getY()) * 37 ^ java.lang.Double.hashCode(getWidth()) * 43 ^ java.lang.Double.hashCode(getHeight()) * 47;

        public partial class Double : Ellipse2D, java.io.Serializable.__Interface
        {
            public double x, y, width, height;
            public Double() { }
            public Double(double x, double y, double w, double h) => setFrame(x, y, w, h);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setFrame(double x, double y, double w, double h) { this.x = x; this.y = y; width = w; height = h; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Double(x, y, width, height);
        }
        public partial class Float : Ellipse2D, java.io.Serializable.__Interface
        {
            public float x, y, width, height;
            public Float() { }
            public Float(float x, float y, float w, float h) => setFrame(x, y, w, h);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setFrame(double x, double y, double w, double h) { this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; }
            public virtual void setFrame(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Float(x, y, width, height);
        }
    }

    public abstract partial class RoundRectangle2D : RectangularShape
    {
        protected RoundRectangle2D() { }
        public abstract double getArcWidth();
        public abstract double getArcHeight();
        public abstract void setRoundRect(double x, double y, double w, double h, double arcWidth, double arcHeight);
        public virtual void setRoundRect(RoundRectangle2D rr) => setRoundRect(rr.getX(), rr.getY(), rr.getWidth(), rr.getHeight(), rr.getArcWidth(), rr.getArcHeight());
        public override void setFrame(double x, double y, double w, double h) => setRoundRect(x, y, w, h, getArcWidth(), getArcHeight());
        public override bool contains(double x, double y)
        {
            if (isEmpty()) return false;
            double rrx0 = getX(), rry0 = getY(), rrx1 = rrx0 + getWidth(), rry1 = rry0 + getHeight();
            if (x < rrx0 || y < rry0 || x >= rrx1 || y >= rry1) return false;
            double aw = global::System.Math.Min(getWidth(), global::System.Math.Abs(getArcWidth())) / 2.0, ah = global::System.Math.Min(getHeight(), global::System.Math.Abs(getArcHeight())) / 2.0;
            if (x >= (rrx0 += aw) && x < (rrx0 = rrx1 - aw)) return true;
            if (y >= (rry0 += ah) && y < (rry0 = rry1 - ah)) return true;
            x = (x - rrx0) / aw; y = (y - rry0) / ah;
            return x * x + y * y <= 1.0;
        }
        /// <summary>
        /// A rectangle that meets the bounds counts as a hit here if its top-left corner lies
        /// inside or if a Path2D built from this outline reports an intersection. Java instead
        /// decides by classifying the rectangle's edges against the straight sides and the corner
        /// arcs.
        /// </summary>
        public override bool intersects(double x, double y, double w, double h) => getBounds2D().intersects(x, y, w, h) && (contains(x, y) || new Path2D.Double(this).intersects(x, y, w, h));
        /// <summary>
        /// Java's RoundRectangle2D first returns false when the shape is empty or w or h is not
        /// positive, but this stub tests only the four corners. So a zero-size rectangle at an
        /// inside point gives true here and false in Java.
        /// </summary>
        public override bool contains(double x, double y, double w, double h) => contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
        public override PathIterator getPathIterator(AffineTransform at)
        {
            double x = getX(), y = getY(), w = getWidth(), h = getHeight();
            double aw = global::System.Math.Min(w, global::System.Math.Abs(getArcWidth())) / 2, ah = global::System.Math.Min(h, global::System.Math.Abs(getArcHeight())) / 2;
            double k = 0.5522847498307933, kx = aw * k, ky = ah * k;
            var p = new Path2D.Double();
            if (w >= 0 && h >= 0)
            {
                p.moveTo(x, y + ah);
                p.lineTo(x, y + h - ah); p.curveTo(x, y + h - ah + ky, x + aw - kx, y + h, x + aw, y + h);
                p.lineTo(x + w - aw, y + h); p.curveTo(x + w - aw + kx, y + h, x + w, y + h - ah + ky, x + w, y + h - ah);
                p.lineTo(x + w, y + ah); p.curveTo(x + w, y + ah - ky, x + w - aw + kx, y, x + w - aw, y);
                p.lineTo(x + aw, y); p.curveTo(x + aw - kx, y, x, y + ah - ky, x, y + ah);
                p.closePath();
            }
            return p.getPathIterator(at);
        }

        public partial class Double : RoundRectangle2D, java.io.Serializable.__Interface
        {
            public double x, y, width, height, arcwidth, archeight;
            public Double() { }
            public Double(double x, double y, double w, double h, double arcw, double arch) => setRoundRect(x, y, w, h, arcw, arch);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override double getArcWidth() => arcwidth;
            public override double getArcHeight() => archeight;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setRoundRect(double x, double y, double w, double h, double arcw, double arch) { this.x = x; this.y = y; width = w; height = h; arcwidth = arcw; archeight = arch; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Double(x, y, width, height);
        }
        public partial class Float : RoundRectangle2D, java.io.Serializable.__Interface
        {
            public float x, y, width, height, arcwidth, archeight;
            public Float() { }
            public Float(float x, float y, float w, float h, float arcw, float arch) => setRoundRect(x, y, w, h, arcw, arch);
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override double getArcWidth() => arcwidth;
            public override double getArcHeight() => archeight;
            public override bool isEmpty() => width <= 0.0f || height <= 0.0f;
            public override void setRoundRect(double x, double y, double w, double h, double arcw, double arch) { this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; arcwidth = (float)arcw; archeight = (float)arch; }
            public virtual void setRoundRect(float x, float y, float w, float h, float arcw, float arch) { this.x = x; this.y = y; width = w; height = h; arcwidth = arcw; archeight = arch; }
            public override Rectangle2D getBounds2D() => new Rectangle2D.Float(x, y, width, height);
        }
    }

    public abstract partial class Arc2D : RectangularShape
    {
        public const int OPEN = 0, CHORD = 1, PIE = 2;
        private int type;
        protected Arc2D() : this(OPEN) { }
        protected Arc2D(int type) => setArcType(type);
        public abstract double getAngleStart();
        public abstract double getAngleExtent();
        public abstract void setArc(double x, double y, double w, double h, double angSt, double angExt, int closure);
        public abstract void setAngleStart(double angSt);
        public abstract void setAngleExtent(double angExt);
        protected abstract Rectangle2D makeBounds(double x, double y, double w, double h);
        public virtual int getArcType() => type;
        public virtual void setArcType(int type)
        {
            if (type < OPEN || type > PIE) throw new java.lang.IllegalArgumentException("invalid type for Arc: " + type);
            this.type = type;
        }
        public virtual void setArc(Point2D loc, Dimension2D size, double angSt, double angExt, int closure) => setArc(loc.getX(), loc.getY(), size.getWidth(), size.getHeight(), angSt, angExt, closure);
        public virtual void setArc(Rectangle2D rect, double angSt, double angExt, int closure) => setArc(rect.getX(), rect.getY(), rect.getWidth(), rect.getHeight(), angSt, angExt, closure);
        public virtual void setArc(Arc2D a) => setArc(a.getX(), a.getY(), a.getWidth(), a.getHeight(), a.getAngleStart(), a.getAngleExtent(), a.type);
        public virtual void setAngleStart(Point2D p)
        {
            double dx = getHeight() * (p.getX() - getCenterX()), dy = getWidth() * (p.getY() - getCenterY());
            setAngleStart(-global::System.Math.Atan2(dy, dx) * 180 / global::System.Math.PI);
        }
        public virtual void setAngles(double x1, double y1, double x2, double y2)
        {
            double x = getCenterX(), y = getCenterY(), w = getWidth(), h = getHeight();
            double ang1 = global::System.Math.Atan2(w * (y - y1), h * (x1 - x)), ang2 = global::System.Math.Atan2(w * (y - y2), h * (x2 - x));
            ang2 -= ang1;
            if (ang2 <= 0.0) ang2 += global::System.Math.PI * 2.0;
            setAngleStart(ang1 * 180 / global::System.Math.PI);
            setAngleExtent(ang2 * 180 / global::System.Math.PI);
        }
        public virtual void setAngles(Point2D p1, Point2D p2) => setAngles(p1.getX(), p1.getY(), p2.getX(), p2.getY());
        public virtual bool containsAngle(double angle)
        {
            double angExt = getAngleExtent();
            bool backwards = angExt < 0.0;
            if (backwards) angExt = -angExt;
            if (angExt >= 360.0) return true;
            angle = Normalize(angle) - Normalize(getAngleStart());
            if (backwards) angle = -angle;
            if (angle < 0.0) angle += 360.0;
            return angle >= 0.0 && angle < angExt;
        }
        private static double Normalize(double angle)
        {
            if (angle > 180.0) { if (angle <= 180.0 + 360.0) angle -= 360.0; else { angle = global::System.Math.IEEERemainder(angle, 360.0); if (angle == -180.0) angle = 180.0; } }
            else if (angle <= -180.0) { if (angle > -180.0 - 360.0) angle += 360.0; else { angle = global::System.Math.IEEERemainder(angle, 360.0); if (angle == -180.0) angle = 180.0; } }
            return angle;
        }
        public virtual void setArcByCenter(double x, double y, double radius, double angSt, double angExt, int closure) => setArc(x - radius, y - radius, radius * 2.0, radius * 2.0, angSt, angExt, closure);
        public override void setFrame(double x, double y, double w, double h) => setArc(x, y, w, h, getAngleStart(), getAngleExtent(), type);
        public virtual Point2D getStartPoint()
        {
            double angle = -getAngleStart() * global::System.Math.PI / 180;
            return new Point2D.Double(getX() + (global::System.Math.Cos(angle) * 0.5 + 0.5) * getWidth(), getY() + (global::System.Math.Sin(angle) * 0.5 + 0.5) * getHeight());
        }
        public virtual Point2D getEndPoint()
        {
            double angle = -(getAngleStart() + getAngleExtent()) * global::System.Math.PI / 180;
            return new Point2D.Double(getX() + (global::System.Math.Cos(angle) * 0.5 + 0.5) * getWidth(), getY() + (global::System.Math.Sin(angle) * 0.5 + 0.5) * getHeight());
        }
        private Path2D Outline()
        {
            var p = new Path2D.Double();
            double x = getX(), y = getY(), w = getWidth(), h = getHeight(), cx = x + w / 2, cy = y + h / 2, rx = w / 2, ry = h / 2;
            if (w < 0 || h < 0) return p;
            double ext = global::System.Math.Clamp(getAngleExtent(), -360, 360), start = getAngleStart();
            // At least one curve is always built, so a zero extent gives a degenerate curve from
            // the start point back to itself. Java's ArcIterator emits no curve segment when the
            // extent is zero.
            int segs = global::System.Math.Max(1, (int)global::System.Math.Ceiling(global::System.Math.Abs(ext) / 90));
            double step = ext / segs * global::System.Math.PI / 180, a = -start * global::System.Math.PI / 180;
            p.moveTo(cx + rx * global::System.Math.Cos(a), cy + ry * global::System.Math.Sin(a));
            for (int i = 0; i < segs; i++)
            {
                double a2 = a - step, k = 4.0 / 3.0 * global::System.Math.Tan((a2 - a) / 4);
                double c1x = global::System.Math.Cos(a) - k * global::System.Math.Sin(a), c1y = global::System.Math.Sin(a) + k * global::System.Math.Cos(a);
                double c2x = global::System.Math.Cos(a2) + k * global::System.Math.Sin(a2), c2y = global::System.Math.Sin(a2) - k * global::System.Math.Cos(a2);
                p.curveTo(cx + rx * c1x, cy + ry * c1y, cx + rx * c2x, cy + ry * c2y, cx + rx * global::System.Math.Cos(a2), cy + ry * global::System.Math.Sin(a2));
                a = a2;
            }
            if (type == PIE) { p.lineTo(cx, cy); p.closePath(); }
            else if (type == CHORD) p.closePath();
            return p;
        }
        /// <summary>
        /// A non-empty arc takes its box from the path outline here and skips makeBounds. Java
        /// computes the box from the ellipse points at the arc's angles and returns it through
        /// makeBounds, so an Arc2D.Float gets a Rectangle2D.Float there.
        /// </summary>
        public override Rectangle2D getBounds2D() => isEmpty() ? makeBounds(getX(), getY(), getWidth(), getHeight()) : Outline().getBounds2D();
        /// <summary>
        /// An OPEN arc never contains a point in this stub. Java's Arc2D treats OPEN like CHORD for
        /// point containment, so a point between the arc and its chord is inside there.
        /// </summary>
        public override bool contains(double x, double y) => type != OPEN && Outline().contains(x, y);
        public override bool intersects(double x, double y, double w, double h) => Outline().intersects(x, y, w, h);
        /// <summary>
        /// Only the four corners are tested here. For a PIE whose extent is over 180 degrees, Java
        /// also returns false when the rectangle crosses either radius of the wedge, a check this
        /// stub does not make.
        /// </summary>
        public override bool contains(double x, double y, double w, double h) => contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
        public override PathIterator getPathIterator(AffineTransform at) => Outline().getPathIterator(at);

        public partial class Double : Arc2D, java.io.Serializable.__Interface
        {
            public double x, y, width, height, start, extent;
            public Double() : base(OPEN) { }
            public Double(int type) : base(type) { }
            public Double(double x, double y, double w, double h, double start, double extent, int type) : base(type) { this.x = x; this.y = y; width = w; height = h; this.start = start; this.extent = extent; }
            public Double(Rectangle2D ellipseBounds, double start, double extent, int type) : this(ellipseBounds.getX(), ellipseBounds.getY(), ellipseBounds.getWidth(), ellipseBounds.getHeight(), start, extent, type) { }
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override double getAngleStart() => start;
            public override double getAngleExtent() => extent;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setArc(double x, double y, double w, double h, double angSt, double angExt, int closure) { setArcType(closure); this.x = x; this.y = y; width = w; height = h; start = angSt; extent = angExt; }
            public override void setAngleStart(double angSt) => start = angSt;
            public override void setAngleExtent(double angExt) => extent = angExt;
            protected override Rectangle2D makeBounds(double x, double y, double w, double h) => new Rectangle2D.Double(x, y, w, h);
        }
        public partial class Float : Arc2D, java.io.Serializable.__Interface
        {
            public float x, y, width, height, start, extent;
            public Float() : base(OPEN) { }
            public Float(int type) : base(type) { }
            public Float(float x, float y, float w, float h, float start, float extent, int type) : base(type) { this.x = x; this.y = y; width = w; height = h; this.start = start; this.extent = extent; }
            public Float(Rectangle2D ellipseBounds, float start, float extent, int type) : this((float)ellipseBounds.getX(), (float)ellipseBounds.getY(), (float)ellipseBounds.getWidth(), (float)ellipseBounds.getHeight(), start, extent, type) { }
            public override double getX() => x;
            public override double getY() => y;
            public override double getWidth() => width;
            public override double getHeight() => height;
            public override double getAngleStart() => start;
            public override double getAngleExtent() => extent;
            public override bool isEmpty() => width <= 0.0 || height <= 0.0;
            public override void setArc(double x, double y, double w, double h, double angSt, double angExt, int closure) { setArcType(closure); this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; start = (float)angSt; extent = (float)angExt; }
            public override void setAngleStart(double angSt) => start = (float)angSt;
            public override void setAngleExtent(double angExt) => extent = (float)angExt;
            protected override Rectangle2D makeBounds(double x, double y, double w, double h) => new Rectangle2D.Float((float)x, (float)y, (float)w, (float)h);
        }
    }
}
