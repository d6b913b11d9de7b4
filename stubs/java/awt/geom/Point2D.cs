// Stand-in for java.awt.geom.Point2D and its Double/Float forms.
namespace java.awt.geom
{
    public abstract partial class Point2D : java.lang.Object, java.lang.Cloneable.__Interface
    {
        protected Point2D() { }
        public abstract double getX();
        public abstract double getY();
        public abstract void setLocation(double x, double y);
        public virtual void setLocation(Point2D p) => setLocation(p.getX(), p.getY());
        public static double distanceSq(double x1, double y1, double x2, double y2) { x1 -= x2; y1 -= y2; return x1 * x1 + y1 * y1; }
        public static double distance(double x1, double y1, double x2, double y2) => global::System.Math.Sqrt(distanceSq(x1, y1, x2, y2));
        public virtual double distanceSq(double px, double py) => distanceSq(getX(), getY(), px, py);
        public virtual double distanceSq(Point2D pt) => distanceSq(getX(), getY(), pt.getX(), pt.getY());
        public virtual double distance(double px, double py) => distance(getX(), getY(), px, py);
        public virtual double distance(Point2D pt) => distance(getX(), getY(), pt.getX(), pt.getY());
        public override object clone() => MemberwiseClone();
        public override int hashCode()
        {
            long bits = java.lang.Double.doubleToLongBits(getX());
            bits ^= java.lang.Double.doubleToLongBits(getY()) * 31;
            return ((int)bits) ^ ((int)(bits >> 32));
        }
        public override bool equals(object obj) => obj is Point2D p ? getX() == p.getX() && getY() == p.getY() : base.equals(obj);

        public partial class Double : Point2D, java.io.Serializable.__Interface
        {
            public double x, y;
            public Double() { }
            public Double(double x, double y) { this.x = x; this.y = y; }
            public override double getX() => x;
            public override double getY() => y;
            public override void setLocation(double x, double y) { this.x = x; this.y = y; }
            public override string toString() => "Point2D.Double[" + java.lang.String.valueOf(x) + ", " + java.lang.String.valueOf(y) + "]";
        }

        public partial class Float : Point2D, java.io.Serializable.__Interface
        {
            public float x, y;
            public Float() { }
            public Float(float x, float y) { this.x = x; this.y = y; }
            public override double getX() => x;
            public override double getY() => y;
            public virtual void setLocation(float x, float y) { this.x = x; this.y = y; }
            public override void setLocation(double x, double y) { this.x = (float)x; this.y = (float)y; }
            public override string toString() => "Point2D.Float[" + java.lang.String.valueOf(x) + ", " + java.lang.String.valueOf(y) + "]";
        }
    }
}
