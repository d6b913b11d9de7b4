// Stand-in for java.awt.Polygon.
namespace java.awt
{
    public partial class Polygon : java.lang.Object, Shape, java.io.Serializable.__Interface
    {
        public int npoints;
        public int[] xpoints = new int[4], ypoints = new int[4];
        protected Rectangle bounds;
        public Polygon() { }
        public Polygon(int[] xpoints, int[] ypoints, int npoints)
        {
            if (npoints > xpoints.Length || npoints > ypoints.Length) throw new java.lang.IndexOutOfBoundsException("npoints > xpoints.length || npoints > ypoints.length");
            if (npoints < 0) throw new java.lang.NegativeArraySizeException("npoints < 0");
            this.npoints = npoints;
            this.xpoints = new int[npoints]; this.ypoints = new int[npoints];
            global::System.Array.Copy(xpoints, this.xpoints, npoints); global::System.Array.Copy(ypoints, this.ypoints, npoints);
        }
        public virtual void reset() { npoints = 0; bounds = null; }
        public virtual void invalidate() => bounds = null;
        public virtual void translate(int dx, int dy)
        {
            for (int i = 0; i < npoints; i++) { xpoints[i] += dx; ypoints[i] += dy; }
            bounds?.translate(dx, dy);
        }
        public virtual void addPoint(int x, int y)
        {
            // Capacity grows to the larger of 4 and twice npoints, and only the length of xpoints
            // is tested; java.awt.Polygon tests both arrays and rounds a doubled length above 4
            // down to a power of two.
            if (npoints >= xpoints.Length)
            {
                int n = global::System.Math.Max(4, npoints * 2);
                global::System.Array.Resize(ref xpoints, n); global::System.Array.Resize(ref ypoints, n);
            }
            xpoints[npoints] = x; ypoints[npoints] = y; npoints++;
            bounds = null;
        }
        public virtual Rectangle getBounds()
        {
            if (npoints == 0) return new Rectangle();
            if (bounds == null)
            {
                int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
                for (int i = 0; i < npoints; i++)
                {
                    x0 = global::System.Math.Min(x0, xpoints[i]); x1 = global::System.Math.Max(x1, xpoints[i]);
                    y0 = global::System.Math.Min(y0, ypoints[i]); y1 = global::System.Math.Max(y1, ypoints[i]);
                }
                bounds = new Rectangle(x0, y0, x1 - x0, y1 - y0);
            }
            return bounds.getBounds();
        }
        public virtual Rectangle getBoundingBox() => getBounds();
        public virtual geom.Rectangle2D getBounds2D() => getBounds();
        private geom.Path2D Path()
        {
            var p = new geom.Path2D.Double(geom.Path2D.WIND_EVEN_ODD);
            if (npoints > 0) { p.moveTo(xpoints[0], ypoints[0]); for (int i = 1; i < npoints; i++) p.lineTo(xpoints[i], ypoints[i]); p.closePath(); }
            return p;
        }
        public virtual bool contains(Point p) => contains(p.x, p.y);
        public virtual bool contains(int x, int y) => contains((double)x, (double)y);
        public virtual bool inside(int x, int y) => contains((double)x, (double)y);
        public virtual bool contains(double x, double y) => npoints > 2 && getBounds().contains(x, y) && Path().contains(x, y);
        public virtual bool contains(geom.Point2D p) => contains(p.getX(), p.getY());
        public virtual bool intersects(double x, double y, double w, double h) => npoints > 0 && getBounds().intersects(x, y, w, h) && Path().intersects(x, y, w, h);
        public virtual bool intersects(geom.Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual bool contains(double x, double y, double w, double h) => npoints > 0 && getBounds().intersects(x, y, w, h) && Path().contains(x, y, w, h);
        public virtual bool contains(geom.Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual geom.PathIterator getPathIterator(geom.AffineTransform at) => Path().getPathIterator(at);
        public virtual geom.PathIterator getPathIterator(geom.AffineTransform at, double flatness) => getPathIterator(at);
    }
}
