// Stand-in for java.awt.geom.Path2D (Double/Float) and GeneralPath: a real path store with winding-rule hit tests.
using global::System.Collections.Generic;

namespace java.awt.geom
{
    public abstract partial class Path2D : java.lang.Object, Shape, java.lang.Cloneable.__Interface
    {
        public const int WIND_EVEN_ODD = 0, WIND_NON_ZERO = 1;
        internal List<int> types = new List<int>();
        internal List<double> coords = new List<double>();
        internal int windingRule = WIND_NON_ZERO;

        protected Path2D() { }

        public virtual void moveTo(double x, double y)
        {
            if (types.Count > 0 && types[^1] == PathIterator.__Fields.SEG_MOVETO) { coords[^2] = x; coords[^1] = y; return; }
            types.Add(PathIterator.__Fields.SEG_MOVETO); coords.Add(x); coords.Add(y);
        }
        private void NeedMove() { if (types.Count == 0) throw new IllegalPathStateException("missing initial moveto in path definition"); }
        public virtual void lineTo(double x, double y) { NeedMove(); types.Add(PathIterator.__Fields.SEG_LINETO); coords.Add(x); coords.Add(y); }
        public virtual void quadTo(double x1, double y1, double x2, double y2) { NeedMove(); types.Add(PathIterator.__Fields.SEG_QUADTO); coords.AddRange(new[] { x1, y1, x2, y2 }); }
        public virtual void curveTo(double x1, double y1, double x2, double y2, double x3, double y3) { NeedMove(); types.Add(PathIterator.__Fields.SEG_CUBICTO); coords.AddRange(new[] { x1, y1, x2, y2, x3, y3 }); }
        public virtual void closePath() { if (types.Count == 0 || types[^1] != PathIterator.__Fields.SEG_CLOSE) types.Add(PathIterator.__Fields.SEG_CLOSE); }
        public virtual void append(Shape s, bool connect) => append(s.getPathIterator(null), connect);
        public virtual void append(PathIterator pi, bool connect)
        {
            var c = new double[6];
            while (!pi.isDone())
            {
                switch (pi.currentSegment(c))
                {
                    case PathIterator.__Fields.SEG_MOVETO:
                        if (!connect || types.Count == 0) { moveTo(c[0], c[1]); break; }
                        if (types[^1] != PathIterator.__Fields.SEG_CLOSE && coords[^2] == c[0] && coords[^1] == c[1]) break;
                        lineTo(c[0], c[1]); break;
                    case PathIterator.__Fields.SEG_LINETO: lineTo(c[0], c[1]); break;
                    case PathIterator.__Fields.SEG_QUADTO: quadTo(c[0], c[1], c[2], c[3]); break;
                    case PathIterator.__Fields.SEG_CUBICTO: curveTo(c[0], c[1], c[2], c[3], c[4], c[5]); break;
                    case PathIterator.__Fields.SEG_CLOSE: closePath(); break;
                }
                connect = false;
                pi.next();
            }
        }
        public virtual int getWindingRule() => windingRule;
        public virtual void setWindingRule(int rule)
        {
            if (rule != WIND_EVEN_ODD && rule != WIND_NON_ZERO) throw new java.lang.IllegalArgumentException("winding rule must be WIND_EVEN_ODD or WIND_NON_ZERO");
            windingRule = rule;
        }
        public virtual Point2D getCurrentPoint()
        {
            if (types.Count == 0) return null;
            if (types[^1] == PathIterator.__Fields.SEG_CLOSE)
            {
                for (int i = types.Count - 2, ci = coords.Count; i >= 0; i--)
                {
                    ci -= SegCount(types[i]);
                    if (types[i] == PathIterator.__Fields.SEG_MOVETO) return new Point2D.Double(coords[ci], coords[ci + 1]);
                }
            }
            return new Point2D.Double(coords[^2], coords[^1]);
        }
        public virtual void reset() { types.Clear(); coords.Clear(); }
        public virtual void transform(AffineTransform at)
        {
            var a = coords.ToArray(); at.transform(a, 0, a, 0, a.Length / 2);
            coords = new List<double>(a);
        }
        public Shape createTransformedShape(AffineTransform at) { var p = (Path2D)clone(); if (at != null) p.transform(at); return p; }
        internal static int SegCount(int type) => type switch { 0 => 2, 1 => 2, 2 => 4, 3 => 6, _ => 0 };

        public virtual Rectangle getBounds() => getBounds2D().getBounds();
        public virtual Rectangle2D getBounds2D()
        {
            if (coords.Count == 0) return new Rectangle2D.Double();
            double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
            for (int i = 0; i < coords.Count; i += 2)
            {
                x1 = global::System.Math.Min(x1, coords[i]); x2 = global::System.Math.Max(x2, coords[i]);
                y1 = global::System.Math.Min(y1, coords[i + 1]); y2 = global::System.Math.Max(y2, coords[i + 1]);
            }
            return new Rectangle2D.Double(x1, y1, x2 - x1, y2 - y1);
        }
        /// <summary>
        /// Curves are flattened to line segments within 0.1 before crossings are counted, so points
        /// very close to a curve can test differently than in Java, which tests curves exactly.
        /// </summary>
        public virtual bool contains(double x, double y)
        {
            int cross = Crossings(new FlatteningPathIterator(getPathIterator(null), 0.1), x, y);
            return windingRule == WIND_NON_ZERO ? cross != 0 : (cross & 1) != 0;
        }
        internal static int Crossings(PathIterator pi, double px, double py)
        {
            var c = new double[6]; double mx = 0, my = 0, cx = 0, cy = 0; int w = 0;
            for (; !pi.isDone(); pi.next())
            {
                int t = pi.currentSegment(c);
                double nx, ny;
                if (t == PathIterator.__Fields.SEG_MOVETO) { w += Edge(cx, cy, mx, my, px, py); mx = cx = c[0]; my = cy = c[1]; continue; }
                if (t == PathIterator.__Fields.SEG_CLOSE) { nx = mx; ny = my; }
                else { nx = c[0]; ny = c[1]; }
                w += Edge(cx, cy, nx, ny, px, py); cx = nx; cy = ny;
            }
            w += Edge(cx, cy, mx, my, px, py);
            return w;
        }
        private static int Edge(double x0, double y0, double x1, double y1, double px, double py)
        {
            if (y0 <= py) { if (y1 > py && (x1 - x0) * (py - y0) - (px - x0) * (y1 - y0) > 0) return 1; }
            else if (y1 <= py && (x1 - x0) * (py - y0) - (px - x0) * (y1 - y0) < 0) return -1;
            return 0;
        }
        public virtual bool contains(Point2D p) => contains(p.getX(), p.getY());
        /// <summary>
        /// Only the four corners are tested, so a notch of the path reaching into the rectangle is
        /// missed, and a zero or negative width or height is not rejected; Java tests the rectangle
        /// exactly and returns false when w or h is not positive.
        /// </summary>
        public virtual bool contains(double x, double y, double w, double h) => contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
        public virtual bool contains(Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        /// <summary>
        /// The rectangle counts as hit when its top-left corner or center lies inside, a subpath
        /// start lies in it, or a flattened edge crosses it. The implicit closing edge of an
        /// unclosed subpath is not checked, though Java treats it as part of the outline.
        /// </summary>
        public virtual bool intersects(double x, double y, double w, double h)
        {
            if (w <= 0 || h <= 0) return false;
            var b = getBounds2D();
            if (!b.intersects(x, y, w, h)) return false;
            if (contains(x, y) || contains(x + w / 2, y + h / 2)) return true;
            var r = new Rectangle2D.Double(x, y, w, h);
            var pi = new FlatteningPathIterator(getPathIterator(null), 0.1); var c = new double[6]; double cx = 0, cy = 0, mx = 0, my = 0;
            for (; !pi.isDone(); pi.next())
            {
                int t = pi.currentSegment(c);
                if (t == PathIterator.__Fields.SEG_MOVETO) { mx = cx = c[0]; my = cy = c[1]; if (r.contains(cx, cy)) return true; continue; }
                double nx = t == PathIterator.__Fields.SEG_CLOSE ? mx : c[0], ny = t == PathIterator.__Fields.SEG_CLOSE ? my : c[1];
                if (r.intersectsLine(cx, cy, nx, ny)) return true;
                cx = nx; cy = ny;
            }
            return false;
        }
        public virtual bool intersects(Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());
        public virtual PathIterator getPathIterator(AffineTransform at) => new Iter(this, at);
        public virtual PathIterator getPathIterator(AffineTransform at, double flatness) => new FlatteningPathIterator(getPathIterator(at), flatness);
        public override object clone()
        {
            var p = (Path2D)MemberwiseClone();
            p.types = new List<int>(types); p.coords = new List<double>(coords);
            return p;
        }

        private sealed class Iter : java.lang.Object, PathIterator
        {
            private readonly int[] types; private readonly double[] coords; private readonly int rule;
            private int ti, ci;
            internal Iter(Path2D p, AffineTransform at)
            {
                types = p.types.ToArray(); coords = p.coords.ToArray(); rule = p.windingRule;
                if (at != null) at.transform(coords, 0, coords, 0, coords.Length / 2);
            }
            public int getWindingRule() => rule;
            public bool isDone() => ti >= types.Length;
            public void next() { if (ti < types.Length) ci += SegCount(types[ti++]); }
            public int currentSegment(double[] c) { int n = SegCount(types[ti]); global::System.Array.Copy(coords, ci, c, 0, n); return types[ti]; }
            public int currentSegment(float[] c) { int n = SegCount(types[ti]); for (int i = 0; i < n; i++) c[i] = (float)coords[ci + i]; return types[ti]; }
        }

        public partial class Double : Path2D, java.io.Serializable.__Interface
        {
            public Double() { }
            public Double(int rule) { setWindingRule(rule); }
            public Double(int rule, int initialCapacity) { setWindingRule(rule); }
            public Double(Shape s) : this(s, null) { }
            public Double(Shape s, AffineTransform at) { var pi = s.getPathIterator(at); setWindingRule(pi.getWindingRule()); append(pi, false); }
        }

        public partial class Float : Path2D, java.io.Serializable.__Interface
        {
            /// <summary>
            /// Coordinates are kept as doubles with no rounding to float, unlike Java's
            /// Path2D.Float, which stores single precision.
            /// </summary>
            public Float() { }
            public Float(int rule) { setWindingRule(rule); }
            public Float(int rule, int initialCapacity) { setWindingRule(rule); }
            public Float(Shape s) : this(s, null) { }
            public Float(Shape s, AffineTransform at) { var pi = s.getPathIterator(at); setWindingRule(pi.getWindingRule()); append(pi, false); }
            public virtual void moveTo(float x, float y) => base.moveTo(x, y);
            public virtual void lineTo(float x, float y) => base.lineTo(x, y);
            public virtual void quadTo(float x1, float y1, float x2, float y2) => base.quadTo(x1, y1, x2, y2);
            public virtual void curveTo(float x1, float y1, float x2, float y2, float x3, float y3) => base.curveTo(x1, y1, x2, y2, x3, y3);
        }
    }

    public sealed partial class GeneralPath : Path2D.Float
    {
        public GeneralPath() { }
        public GeneralPath(int rule) : base(rule) { }
        public GeneralPath(int rule, int initialCapacity) : base(rule, initialCapacity) { }
        public GeneralPath(Shape s) : base(s) { }
    }

    public partial class IllegalPathStateException : java.lang.RuntimeException
    {
        public IllegalPathStateException() { }
        public IllegalPathStateException(string s) : base(s) { }
    }

    // Turns the curves of a path into line segments.
    public partial class FlatteningPathIterator : java.lang.Object, PathIterator
    {
        private readonly global::System.Collections.Generic.List<(int t, double x, double y)> segs = new();
        private readonly int rule; private int i;
        public FlatteningPathIterator(PathIterator src, double flatness) : this(src, flatness, 10) { }
        /// <summary>
        /// Each curve is read at construction and cut into n equal parameter steps. n is the square
        /// root of the control-polygon length over the flatness, clamped to 2..2^min(limit,10),
        /// rather than Java's recursive subdivision until the flatness holds. For example, a length
        /// of 40 at flatness 0.1 gives sqrt(400) = 20 segments. A negative limit is not rejected
        /// here, while Java throws IllegalArgumentException.
        /// </summary>
        public FlatteningPathIterator(PathIterator src, double flatness, int limit)
        {
            if (flatness < 0) throw new java.lang.IllegalArgumentException("flatness must be >= 0");
            rule = src.getWindingRule();
            var c = new double[6]; double cx = 0, cy = 0;
            for (; !src.isDone(); src.next())
            {
                int t = src.currentSegment(c);
                switch (t)
                {
                    case 0: case 1: segs.Add((t, c[0], c[1])); cx = c[0]; cy = c[1]; break;
                    case 4: segs.Add((4, 0, 0)); break;
                    case 2:
                    case 3:
                        double len = global::System.Math.Abs(c[0] - cx) + global::System.Math.Abs(c[1] - cy) + global::System.Math.Abs(c[2] - c[0]) + global::System.Math.Abs(c[3] - c[1]) + (t == 3 ? global::System.Math.Abs(c[4] - c[2]) + global::System.Math.Abs(c[5] - c[3]) : 0);
                        int n = (int)global::System.Math.Clamp(global::System.Math.Sqrt(len / global::System.Math.Max(flatness, 0.01)), 2, 1 << global::System.Math.Min(limit, 10));
                        for (int k = 1; k <= n; k++)
                        {
                            double u = (double)k / n, v = 1 - u, x, y;
                            if (t == 2) { x = v * v * cx + 2 * v * u * c[0] + u * u * c[2]; y = v * v * cy + 2 * v * u * c[1] + u * u * c[3]; }
                            else { x = v * v * v * cx + 3 * v * v * u * c[0] + 3 * v * u * u * c[2] + u * u * u * c[4]; y = v * v * v * cy + 3 * v * v * u * c[1] + 3 * v * u * u * c[3] + u * u * u * c[5]; }
                            segs.Add((1, x, y));
                        }
                        cx = t == 2 ? c[2] : c[4]; cy = t == 2 ? c[3] : c[5];
                        break;
                }
            }
        }
        public int getWindingRule() => rule;
        public bool isDone() => i >= segs.Count;
        public void next() => i++;
        public int currentSegment(double[] c) { var s = segs[i]; c[0] = s.x; c[1] = s.y; return s.t; }
        public int currentSegment(float[] c) { var s = segs[i]; c[0] = (float)s.x; c[1] = (float)s.y; return s.t; }
    }
}
