// Stand-in for java.awt.BasicStroke and AlphaComposite: values with Java's equality; the stroke outline is built from its segments.
namespace java.awt
{
    public partial class BasicStroke : java.lang.Object, Stroke
    {
        public const int JOIN_MITER = 0, JOIN_ROUND = 1, JOIN_BEVEL = 2, CAP_BUTT = 0, CAP_ROUND = 1, CAP_SQUARE = 2;
        private readonly float width, miterlimit, dash_phase;
        private readonly int join, cap;
        private readonly float[] dash;
        public BasicStroke(float width, int cap, int join, float miterlimit, float[] dash, float dash_phase)
        {
            if (width < 0.0f) throw new java.lang.IllegalArgumentException("negative width");
            if (cap != CAP_BUTT && cap != CAP_ROUND && cap != CAP_SQUARE) throw new java.lang.IllegalArgumentException("illegal end cap value");
            if (join == JOIN_MITER) { if (miterlimit < 1.0f) throw new java.lang.IllegalArgumentException("miter limit < 1"); }
            else if (join != JOIN_ROUND && join != JOIN_BEVEL) throw new java.lang.IllegalArgumentException("illegal line join value");
            if (dash != null)
            {
                if (dash_phase < 0.0f) throw new java.lang.IllegalArgumentException("negative dash phase");
                bool allzero = true;
                foreach (float d in dash) { if (d > 0.0) allzero = false; else if (d < 0.0) throw new java.lang.IllegalArgumentException("negative dash length"); }
                if (allzero) throw new java.lang.IllegalArgumentException("dash lengths all zero");
            }
            this.width = width; this.cap = cap; this.join = join; this.miterlimit = miterlimit; this.dash = dash == null ? null : (float[])dash.Clone(); this.dash_phase = dash_phase;
        }
        public BasicStroke(float width, int cap, int join, float miterlimit) : this(width, cap, join, miterlimit, null, 0.0f) { }
        public BasicStroke(float width, int cap, int join) : this(width, cap, join, 10.0f, null, 0.0f) { }
        public BasicStroke(float width) : this(width, CAP_SQUARE, JOIN_MITER, 10.0f, null, 0.0f) { }
        public BasicStroke() : this(1.0f, CAP_SQUARE, JOIN_MITER, 10.0f, null, 0.0f) { }
        public virtual float getLineWidth() => width;
        public virtual int getEndCap() => cap;
        public virtual int getLineJoin() => join;
        public virtual float getMiterLimit() => miterlimit;
        public virtual float[] getDashArray() => dash == null ? null : (float[])dash.Clone();
        public virtual float getDashPhase() => dash_phase;
        // Each flattened segment becomes a quadrilateral of the line width (joins and caps are squared off).
        public virtual Shape createStrokedShape(Shape s)
        {
            // The dash array and phase are ignored, and round caps are drawn as square extensions
            // at both ends of every segment, not only at path ends; java.awt.BasicStroke applies
            // the dash pattern, round caps and the chosen join. A zero width is widened to 0.01,
            // and curves are flattened to within 0.5.
            var result = new geom.Path2D.Float(geom.Path2D.WIND_NON_ZERO);
            var it = new geom.FlatteningPathIterator(s.getPathIterator(null), 0.5); var c = new double[6];
            double cx = 0, cy = 0, mx = 0, my = 0, hw = global::System.Math.Max(width, 0.01f) / 2;
            void Seg(double x0, double y0, double x1, double y1)
            {
                double dx = x1 - x0, dy = y1 - y0, len = global::System.Math.Sqrt(dx * dx + dy * dy);
                if (len == 0) return;
                double nx = -dy / len * hw, ny = dx / len * hw, ex = cap == CAP_BUTT ? 0 : dx / len * hw, ey = cap == CAP_BUTT ? 0 : dy / len * hw;
                result.moveTo(x0 + nx - ex, y0 + ny - ey); result.lineTo(x1 + nx + ex, y1 + ny + ey); result.lineTo(x1 - nx + ex, y1 - ny + ey); result.lineTo(x0 - nx - ex, y0 - ny - ey); result.closePath();
            }
            for (; !it.isDone(); it.next())
            {
                int t = it.currentSegment(c);
                if (t == geom.PathIterator.__Fields.SEG_MOVETO) { mx = cx = c[0]; my = cy = c[1]; }
                else if (t == geom.PathIterator.__Fields.SEG_CLOSE) { Seg(cx, cy, mx, my); cx = mx; cy = my; }
                else { Seg(cx, cy, c[0], c[1]); cx = c[0]; cy = c[1]; }
            }
            return result;
        }
        public override int hashCode()
        {
            int hash = java.lang.Float.floatToIntBits(width);
            hash = hash * 31 + join; hash = hash * 31 + cap; hash = hash * 31 + java.lang.Float.floatToIntBits(miterlimit);
            if (dash != null) { hash = hash * 31 + java.lang.Float.floatToIntBits(dash_phase); foreach (float d in dash) hash = hash * 31 + java.lang.Float.floatToIntBits(d); }
            return hash;
        }
        public override bool equals(object obj)
        {
            if (!(obj is BasicStroke bs)) return false;
            if (width != bs.width || join != bs.join || cap != bs.cap || miterlimit != bs.miterlimit) return false;
            if (dash != null) return dash_phase == bs.dash_phase && bs.dash != null && global::System.Linq.Enumerable.SequenceEqual(dash, bs.dash);
            return bs.dash == null;
        }
    }

    public sealed partial class AlphaComposite : java.lang.Object, Composite
    {
        public const int CLEAR = 1, SRC = 2, DST = 9, SRC_OVER = 3, DST_OVER = 4, SRC_IN = 5, DST_IN = 6, SRC_OUT = 7, DST_OUT = 8, SRC_ATOP = 10, DST_ATOP = 11, XOR = 12;
        public static readonly AlphaComposite Clear = new(CLEAR), Src = new(SRC), Dst = new(DST), SrcOver = new(SRC_OVER), DstOver = new(DST_OVER), SrcIn = new(SRC_IN),
            DstIn = new(DST_IN), SrcOut = new(SRC_OUT), DstOut = new(DST_OUT), SrcAtop = new(SRC_ATOP), DstAtop = new(DST_ATOP), Xor = new(XOR);
        private readonly float extraAlpha;
        private readonly int rule;
        private AlphaComposite(int rule, float alpha = 1.0f)
        {
            if (rule < CLEAR || rule > XOR) throw new java.lang.IllegalArgumentException("unknown composite rule");
            if (alpha < 0.0f || alpha > 1.0f) throw new java.lang.IllegalArgumentException("alpha value out of range");
            this.rule = rule; extraAlpha = alpha;
        }
        public static AlphaComposite getInstance(int rule) => rule switch
        {
            CLEAR => Clear, SRC => Src, DST => Dst, SRC_OVER => SrcOver, DST_OVER => DstOver, SRC_IN => SrcIn, DST_IN => DstIn, SRC_OUT => SrcOut,
            DST_OUT => DstOut, SRC_ATOP => SrcAtop, DST_ATOP => DstAtop, XOR => Xor, _ => throw new java.lang.IllegalArgumentException("unknown composite rule")
        };
        public static AlphaComposite getInstance(int rule, float alpha) => alpha == 1.0f ? getInstance(rule) : new AlphaComposite(rule, alpha);
        public AlphaComposite derive(int rule) => this.rule == rule ? this : getInstance(rule, extraAlpha);
        public AlphaComposite derive(float alpha) => extraAlpha == alpha ? this : getInstance(rule, alpha);
        public float getAlpha() => extraAlpha;
        public int getRule() => rule;
        /// <summary>
        /// Always throws; java.awt.AlphaComposite returns a working compositing context.
        /// </summary>
        public CompositeContext createContext(image.ColorModel srcColorModel, image.ColorModel dstColorModel, RenderingHints hints) => throw new java.lang.UnsupportedOperationException("AlphaComposite contexts are not provided by this stand-in");
        public override int hashCode() => java.lang.Float.floatToIntBits(extraAlpha) * 31 + rule;
        public override bool equals(object obj) => obj is AlphaComposite ac && rule == ac.rule && extraAlpha == ac.extraAlpha;
    }
}
