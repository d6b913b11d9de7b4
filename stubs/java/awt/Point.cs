// Stand-in for java.awt.Point.
namespace java.awt
{
    public partial class Point : geom.Point2D, java.io.Serializable.__Interface
    {
        public int x, y;
        public Point() { }
        public Point(Point p) : this(p.x, p.y) { }
        public Point(int x, int y) { this.x = x; this.y = y; }
        public override double getX() => x;
        public override double getY() => y;
        public virtual Point getLocation() => new Point(x, y);
        public virtual void setLocation(Point p) => setLocation(p.x, p.y);
        public virtual void setLocation(int x, int y) { this.x = x; this.y = y; }
        public override void setLocation(double x, double y) { this.x = (int)global::System.Math.Floor(x + 0.5); this.y = (int)global::System.Math.Floor(y + 0.5); }
        public virtual void move(int x, int y) => setLocation(x, y);
        public virtual void translate(int dx, int dy) { x += dx; y += dy; }
        public override bool equals(object obj) => obj is Point p ? p.x == x && p.y == y : base.equals(obj);
        public override string toString() => getClass().getName() + "[x=" + x + ",y=" + y + "]";
    }
}
