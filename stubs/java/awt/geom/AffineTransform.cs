// Stand-in for java.awt.geom.AffineTransform: the full 2x3 matrix math.
namespace java.awt.geom
{
    public partial class AffineTransform : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const int TYPE_IDENTITY = 0, TYPE_TRANSLATION = 1, TYPE_UNIFORM_SCALE = 2, TYPE_GENERAL_SCALE = 4, TYPE_MASK_SCALE = 6,
            TYPE_FLIP = 64, TYPE_QUADRANT_ROTATION = 8, TYPE_GENERAL_ROTATION = 16, TYPE_MASK_ROTATION = 24, TYPE_GENERAL_TRANSFORM = 32;
        private double m00 = 1, m10, m01, m11 = 1, m02, m12;

        public AffineTransform() { }
        public AffineTransform(AffineTransform t) { m00 = t.m00; m10 = t.m10; m01 = t.m01; m11 = t.m11; m02 = t.m02; m12 = t.m12; }
        public AffineTransform(float m00, float m10, float m01, float m11, float m02, float m12) : this((double)m00, m10, m01, m11, m02, m12) { }
        public AffineTransform(double m00, double m10, double m01, double m11, double m02, double m12) => setTransform(m00, m10, m01, m11, m02, m12);
        public AffineTransform(float[] m) : this(m[0], m[1], m[2], m[3], m.Length > 5 ? m[4] : 0, m.Length > 5 ? m[5] : 0) { }
        public AffineTransform(double[] m) : this(m[0], m[1], m[2], m[3], m.Length > 5 ? m[4] : 0, m.Length > 5 ? m[5] : 0) { }

        public static AffineTransform getTranslateInstance(double tx, double ty) { var t = new AffineTransform(); t.setToTranslation(tx, ty); return t; }
        public static AffineTransform getRotateInstance(double theta) { var t = new AffineTransform(); t.setToRotation(theta); return t; }
        public static AffineTransform getRotateInstance(double theta, double ax, double ay) { var t = new AffineTransform(); t.setToRotation(theta, ax, ay); return t; }
        public static AffineTransform getRotateInstance(double vx, double vy, double ax, double ay) => getRotateInstance(global::System.Math.Atan2(vy, vx), ax, ay);
        public static AffineTransform getQuadrantRotateInstance(int n) => getRotateInstance(n * global::System.Math.PI / 2);
        public static AffineTransform getScaleInstance(double sx, double sy) { var t = new AffineTransform(); t.setToScale(sx, sy); return t; }
        public static AffineTransform getShearInstance(double shx, double shy) { var t = new AffineTransform(); t.setToShear(shx, shy); return t; }

        public virtual int getType()
        {
            if (isIdentity()) return TYPE_IDENTITY;
            int r = 0;
            if (m02 != 0 || m12 != 0) r |= TYPE_TRANSLATION;
            if (m01 == 0 && m10 == 0)
            {
                if (m00 < 0 != m11 < 0) r |= TYPE_FLIP;
                if (m00 == m11 || m00 == -m11) { if (global::System.Math.Abs(m00) != 1) r |= TYPE_UNIFORM_SCALE; if (m00 < 0 && m11 < 0) r |= TYPE_QUADRANT_ROTATION; }
                else r |= TYPE_GENERAL_SCALE;
            }
            else if (m00 == 0 && m11 == 0)
            {
                if (m01 < 0 == m10 < 0) r |= TYPE_FLIP;
                r |= TYPE_QUADRANT_ROTATION;
                if (m01 != -m10 && m01 != m10) r |= TYPE_GENERAL_SCALE; else if (global::System.Math.Abs(m01) != 1) r |= TYPE_UNIFORM_SCALE;
            }
            else if (m00 * m01 + m10 * m11 != 0) r |= TYPE_GENERAL_TRANSFORM;
            else
            {
                r |= TYPE_GENERAL_ROTATION;
                double sx = m00 * m00 + m10 * m10, sy = m01 * m01 + m11 * m11;
                if (sx != sy) r |= TYPE_GENERAL_SCALE; else if (sx != 1) r |= TYPE_UNIFORM_SCALE;
                if (getDeterminant() < 0) r |= TYPE_FLIP;
            }
            return r;
        }
        public virtual double getDeterminant() => m00 * m11 - m01 * m10;
        public virtual void getMatrix(double[] m) { m[0] = m00; m[1] = m10; m[2] = m01; m[3] = m11; if (m.Length > 5) { m[4] = m02; m[5] = m12; } }
        public virtual double getScaleX() => m00;
        public virtual double getScaleY() => m11;
        public virtual double getShearX() => m01;
        public virtual double getShearY() => m10;
        public virtual double getTranslateX() => m02;
        public virtual double getTranslateY() => m12;
        public virtual bool isIdentity() => m00 == 1 && m11 == 1 && m01 == 0 && m10 == 0 && m02 == 0 && m12 == 0;

        public virtual void translate(double tx, double ty) { m02 = tx * m00 + ty * m01 + m02; m12 = tx * m10 + ty * m11 + m12; }
        public virtual void rotate(double theta) => concatenate(getRotateInstance(theta));
        public virtual void rotate(double theta, double ax, double ay) { translate(ax, ay); rotate(theta); translate(-ax, -ay); }
        public virtual void rotate(double vx, double vy) => rotate(global::System.Math.Atan2(vy, vx));
        public virtual void rotate(double vx, double vy, double ax, double ay) => rotate(global::System.Math.Atan2(vy, vx), ax, ay);
        public virtual void quadrantRotate(int n) => rotate(n * global::System.Math.PI / 2);
        public virtual void scale(double sx, double sy) { m00 *= sx; m10 *= sx; m01 *= sy; m11 *= sy; }
        public virtual void shear(double shx, double shy)
        {
            double a = m00, b = m10;
            m00 = a + m01 * shy; m10 = b + m11 * shy;
            m01 = a * shx + m01; m11 = b * shx + m11;
        }
        public virtual void setToIdentity() => setTransform(1, 0, 0, 1, 0, 0);
        public virtual void setToTranslation(double tx, double ty) => setTransform(1, 0, 0, 1, tx, ty);
        public virtual void setToRotation(double theta)
        {
            double sin = global::System.Math.Sin(theta), cos = global::System.Math.Cos(theta);
            if (global::System.Math.Abs(sin) < 1e-15) sin = 0; if (global::System.Math.Abs(cos) < 1e-15) cos = 0;
            if (sin == 1.0 || sin == -1.0) cos = 0; if (cos == 1.0 || cos == -1.0) sin = 0;
            setTransform(cos, sin, -sin, cos, 0, 0);
        }
        public virtual void setToRotation(double theta, double ax, double ay)
        {
            setToRotation(theta);
            double sin = m10, oneMinusCos = 1.0 - m00;
            m02 = ax * oneMinusCos + ay * sin; m12 = ay * oneMinusCos - ax * sin;
        }
        public virtual void setToScale(double sx, double sy) => setTransform(sx, 0, 0, sy, 0, 0);
        public virtual void setToShear(double shx, double shy) => setTransform(1, shy, shx, 1, 0, 0);
        public virtual void setTransform(AffineTransform t) => setTransform(t.m00, t.m10, t.m01, t.m11, t.m02, t.m12);
        public virtual void setTransform(double m00, double m10, double m01, double m11, double m02, double m12)
        { this.m00 = m00; this.m10 = m10; this.m01 = m01; this.m11 = m11; this.m02 = m02; this.m12 = m12; }
        public virtual void concatenate(AffineTransform t)
        {
            double a = m00 * t.m00 + m01 * t.m10, b = m10 * t.m00 + m11 * t.m10;
            double c = m00 * t.m01 + m01 * t.m11, d = m10 * t.m01 + m11 * t.m11;
            double e = m00 * t.m02 + m01 * t.m12 + m02, f = m10 * t.m02 + m11 * t.m12 + m12;
            setTransform(a, b, c, d, e, f);
        }
        public virtual void preConcatenate(AffineTransform t)
        {
            var r = new AffineTransform(t); r.concatenate(this); setTransform(r);
        }
        public virtual AffineTransform createInverse()
        {
            double det = getDeterminant();
            if (global::System.Math.Abs(det) <= double.Epsilon || double.IsNaN(det) || double.IsInfinity(det)) throw new NoninvertibleTransformException("Determinant is " + det);
            return new AffineTransform(m11 / det, -m10 / det, -m01 / det, m00 / det, (m01 * m12 - m11 * m02) / det, (m10 * m02 - m00 * m12) / det);
        }
        public virtual void invert() => setTransform(createInverse());

        public virtual Point2D transform(Point2D src, Point2D dst)
        {
            if (dst == null) dst = src is Point2D.Double ? new Point2D.Double() : (Point2D)new Point2D.Float();
            double x = src.getX(), y = src.getY();
            dst.setLocation(x * m00 + y * m01 + m02, x * m10 + y * m11 + m12);
            return dst;
        }
        public virtual void transform(Point2D[] src, int srcOff, Point2D[] dst, int dstOff, int num)
        { for (int i = 0; i < num; i++) dst[dstOff + i] = transform(src[srcOff + i], dst[dstOff + i]); }
        public virtual void transform(double[] src, int srcOff, double[] dst, int dstOff, int num)
        {
            var tmp = new double[num * 2]; global::System.Array.Copy(src, srcOff, tmp, 0, num * 2);
            for (int i = 0; i < num; i++) { double x = tmp[2 * i], y = tmp[2 * i + 1]; dst[dstOff + 2 * i] = x * m00 + y * m01 + m02; dst[dstOff + 2 * i + 1] = x * m10 + y * m11 + m12; }
        }
        public virtual void transform(float[] src, int srcOff, float[] dst, int dstOff, int num)
        {
            var tmp = new float[num * 2]; global::System.Array.Copy(src, srcOff, tmp, 0, num * 2);
            for (int i = 0; i < num; i++) { double x = tmp[2 * i], y = tmp[2 * i + 1]; dst[dstOff + 2 * i] = (float)(x * m00 + y * m01 + m02); dst[dstOff + 2 * i + 1] = (float)(x * m10 + y * m11 + m12); }
        }
        public virtual void transform(float[] src, int srcOff, double[] dst, int dstOff, int num)
        { for (int i = 0; i < num; i++) { double x = src[srcOff + 2 * i], y = src[srcOff + 2 * i + 1]; dst[dstOff + 2 * i] = x * m00 + y * m01 + m02; dst[dstOff + 2 * i + 1] = x * m10 + y * m11 + m12; } }
        public virtual void transform(double[] src, int srcOff, float[] dst, int dstOff, int num)
        { for (int i = 0; i < num; i++) { double x = src[srcOff + 2 * i], y = src[srcOff + 2 * i + 1]; dst[dstOff + 2 * i] = (float)(x * m00 + y * m01 + m02); dst[dstOff + 2 * i + 1] = (float)(x * m10 + y * m11 + m12); } }
        public virtual Point2D inverseTransform(Point2D src, Point2D dst) => createInverse().transform(src, dst);
        public virtual void inverseTransform(double[] src, int srcOff, double[] dst, int dstOff, int num) => createInverse().transform(src, srcOff, dst, dstOff, num);
        public virtual Point2D deltaTransform(Point2D src, Point2D dst)
        {
            if (dst == null) dst = src is Point2D.Double ? new Point2D.Double() : (Point2D)new Point2D.Float();
            double x = src.getX(), y = src.getY();
            dst.setLocation(x * m00 + y * m01, x * m10 + y * m11);
            return dst;
        }
        public virtual Shape createTransformedShape(Shape s) => s == null ? null : new Path2D.Double(s, this);

        public override object clone() => MemberwiseClone();
        public override int hashCode()
        {
            long bits = java.lang.Double.doubleToLongBits(m00);
            bits = bits * 31 + java.lang.Double.doubleToLongBits(m01);
            bits = bits * 31 + java.lang.Double.doubleToLongBits(m02);
            bits = bits * 31 + java.lang.Double.doubleToLongBits(m10);
            bits = bits * 31 + java.lang.Double.doubleToLongBits(m11);
            bits = bits * 31 + java.lang.Double.doubleToLongBits(m12);
            return ((int)bits) ^ ((int)(bits >> 32));
        }
        public override bool equals(object obj) => obj is AffineTransform a && m00 == a.m00 && m01 == a.m01 && m02 == a.m02 && m10 == a.m10 && m11 == a.m11 && m12 == a.m12;
        public override string toString()
        {
            static string R(double v) => java.lang.String.valueOf(global::System.Math.Round(v * 1e15) / 1e15);
            return "AffineTransform[[" + R(m00) + ", " + R(m01) + ", " + R(m02) + "], [" + R(m10) + ", " + R(m11) + ", " + R(m12) + "]]";
        }
    }
}
