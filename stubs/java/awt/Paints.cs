// Stand-in for java.awt.GradientPaint, MultipleGradientPaint (LinearGradientPaint, RadialGradientPaint) and TexturePaint: values that also give the colour at a point.
namespace java.awt
{
    public partial class GradientPaint : java.lang.Object, Paint
    {
        private readonly geom.Point2D.Float p1, p2;
        private readonly Color color1, color2;
        private readonly bool cyclic;
        public GradientPaint(float x1, float y1, Color color1, float x2, float y2, Color color2) : this(x1, y1, color1, x2, y2, color2, false) { }
        public GradientPaint(geom.Point2D pt1, Color color1, geom.Point2D pt2, Color color2) : this((float)pt1.getX(), (float)pt1.getY(), color1, (float)pt2.getX(), (float)pt2.getY(), color2, false) { }
        public GradientPaint(geom.Point2D pt1, Color color1, geom.Point2D pt2, Color color2, bool cyclic) : this((float)pt1.getX(), (float)pt1.getY(), color1, (float)pt2.getX(), (float)pt2.getY(), color2, cyclic) { }
        public GradientPaint(float x1, float y1, Color color1, float x2, float y2, Color color2, bool cyclic)
        {
            if (color1 == null || color2 == null) throw new java.lang.NullPointerException("Colors cannot be null");
            p1 = new geom.Point2D.Float(x1, y1); p2 = new geom.Point2D.Float(x2, y2); this.color1 = color1; this.color2 = color2; this.cyclic = cyclic;
        }
        public virtual geom.Point2D getPoint1() => new geom.Point2D.Float(p1.x, p1.y);
        public virtual Color getColor1() => color1;
        public virtual geom.Point2D getPoint2() => new geom.Point2D.Float(p2.x, p2.y);
        public virtual Color getColor2() => color2;
        public virtual bool isCyclic() => cyclic;
        public virtual int getTransparency() => (color1.getAlpha() & color2.getAlpha()) == 0xff ? Transparency.__Fields.OPAQUE : Transparency.__Fields.TRANSLUCENT;
        /// <summary>
        /// Unlike Java, where createContext returns a PaintContext that renders the gradient, this
        /// stub always throws UnsupportedOperationException, so any caller that asks for a context
        /// fails here.
        /// </summary>
        public virtual PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints) => throw new java.lang.UnsupportedOperationException("paint contexts are not provided by this stand-in");
        internal int ColorAt(double x, double y)
        {
            double dx = p2.x - p1.x, dy = p2.y - p1.y, len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : ((x - p1.x) * dx + (y - p1.y) * dy) / len2;
            if (cyclic) { t = t - global::System.Math.Floor(t); if (t > 0.5) t = 1 - t; t *= 2; }
            else t = global::System.Math.Clamp(t, 0, 1);
            return MultipleGradientPaint.Mix(color1.getRGB(), color2.getRGB(), t);
        }
    }

    public abstract partial class MultipleGradientPaint : java.lang.Object, Paint
    {
        public sealed partial class CycleMethod : java.lang.Enum
        {
            public enum __Enum { NO_CYCLE, REFLECT, REPEAT }
            private CycleMethod(string name, int ordinal) : base(name, ordinal) { }
            public static readonly CycleMethod NO_CYCLE = new("NO_CYCLE", 0), REFLECT = new("REFLECT", 1), REPEAT = new("REPEAT", 2);
            public static CycleMethod[] values() => new[] { NO_CYCLE, REFLECT, REPEAT };
            public static CycleMethod valueOf(string name) => (CycleMethod)java.lang.Enum.valueOf(java.lang.Class.forType(typeof(CycleMethod)), name);
        }
        public sealed partial class ColorSpaceType : java.lang.Enum
        {
            public enum __Enum { SRGB, LINEAR_RGB }
            private ColorSpaceType(string name, int ordinal) : base(name, ordinal) { }
            public static readonly ColorSpaceType SRGB = new("SRGB", 0), LINEAR_RGB = new("LINEAR_RGB", 1);
            public static ColorSpaceType[] values() => new[] { SRGB, LINEAR_RGB };
            public static ColorSpaceType valueOf(string name) => (ColorSpaceType)java.lang.Enum.valueOf(java.lang.Class.forType(typeof(ColorSpaceType)), name);
        }
        private readonly float[] fractions;
        private readonly Color[] colors;
        private readonly CycleMethod cycleMethod;
        private readonly ColorSpaceType colorSpace;
        private readonly geom.AffineTransform gradientTransform;
        internal MultipleGradientPaint(float[] fractions, Color[] colors, CycleMethod cycleMethod, ColorSpaceType colorSpace, geom.AffineTransform gradientTransform)
        {
            if (fractions == null) throw new java.lang.NullPointerException("Fractions array cannot be null");
            if (colors == null) throw new java.lang.NullPointerException("Colors array cannot be null");
            if (cycleMethod == null) throw new java.lang.NullPointerException("Cycle method cannot be null");
            if (colorSpace == null) throw new java.lang.NullPointerException("Color space cannot be null");
            if (gradientTransform == null) throw new java.lang.NullPointerException("Gradient transform cannot be null");
            if (fractions.Length != colors.Length) throw new java.lang.IllegalArgumentException("Colors and fractions must have equal size");
            if (colors.Length < 2) throw new java.lang.IllegalArgumentException("User must specify at least 2 colors");
            float prev = -1f;
            foreach (float f in fractions)
            {
                if (f < 0f || f > 1f) throw new java.lang.IllegalArgumentException("Fraction values must be in the range 0 to 1: " + f);
                if (f <= prev) throw new java.lang.IllegalArgumentException("Keyframe fractions must be increasing: " + f);
                prev = f;
            }
            this.fractions = (float[])fractions.Clone(); this.colors = (Color[])colors.Clone();
            this.cycleMethod = cycleMethod; this.colorSpace = colorSpace; this.gradientTransform = new geom.AffineTransform(gradientTransform);
        }
        public float[] getFractions() => (float[])fractions.Clone();
        public Color[] getColors() => (Color[])colors.Clone();
        public CycleMethod getCycleMethod() => cycleMethod;
        public ColorSpaceType getColorSpace() => colorSpace;
        public geom.AffineTransform getTransform() => new geom.AffineTransform(gradientTransform);
        public int getTransparency() { foreach (var c in colors) if (c.getAlpha() != 0xff) return Transparency.__Fields.TRANSLUCENT; return Transparency.__Fields.OPAQUE; }
        public abstract PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints);
        internal abstract double Position(double x, double y);
        /// <summary>
        /// The stored colour space is never read here, so LINEAR_RGB blends the same as SRGB,
        /// unlike Java, which interpolates in linear RGB for LINEAR_RGB.
        /// </summary>
        internal int ColorAt(double x, double y)
        {
            var p = new double[] { x, y };
            try { gradientTransform.createInverse().transform(p, 0, p, 0, 1); } catch (geom.NoninvertibleTransformException) { }
            double t = Position(p[0], p[1]);
            if (cycleMethod == CycleMethod.REPEAT) t -= global::System.Math.Floor(t);
            else if (cycleMethod == CycleMethod.REFLECT) { t = global::System.Math.Abs(t) % 2; if (t > 1) t = 2 - t; }
            else t = global::System.Math.Clamp(t, 0, 1);
            if (t <= fractions[0]) return colors[0].getRGB();
            for (int i = 1; i < fractions.Length; i++)
                if (t <= fractions[i]) return Mix(colors[i - 1].getRGB(), colors[i].getRGB(), (t - fractions[i - 1]) / (fractions[i] - fractions[i - 1]));
            return colors[^1].getRGB();
        }
        internal static int Mix(int c1, int c2, double t)
        {
            int C(int s) => (int)(((c1 >> s) & 0xff) * (1 - t) + ((c2 >> s) & 0xff) * t + 0.5);
            return (C(24) << 24) | (C(16) << 16) | (C(8) << 8) | C(0);
        }
        protected static geom.AffineTransform Identity() => new geom.AffineTransform();
    }

    public sealed partial class LinearGradientPaint : MultipleGradientPaint
    {
        private readonly geom.Point2D start, end;
        public LinearGradientPaint(float startX, float startY, float endX, float endY, float[] fractions, Color[] colors)
            : this(new geom.Point2D.Float(startX, startY), new geom.Point2D.Float(endX, endY), fractions, colors, CycleMethod.NO_CYCLE) { }
        public LinearGradientPaint(float startX, float startY, float endX, float endY, float[] fractions, Color[] colors, CycleMethod cycleMethod)
            : this(new geom.Point2D.Float(startX, startY), new geom.Point2D.Float(endX, endY), fractions, colors, cycleMethod) { }
        public LinearGradientPaint(geom.Point2D start, geom.Point2D end, float[] fractions, Color[] colors) : this(start, end, fractions, colors, CycleMethod.NO_CYCLE) { }
        public LinearGradientPaint(geom.Point2D start, geom.Point2D end, float[] fractions, Color[] colors, CycleMethod cycleMethod)
            : this(start, end, fractions, colors, cycleMethod, ColorSpaceType.SRGB, Identity()) { }
        public LinearGradientPaint(geom.Point2D start, geom.Point2D end, float[] fractions, Color[] colors, CycleMethod cycleMethod, ColorSpaceType colorSpace, geom.AffineTransform gradientTransform)
            : base(fractions, colors, cycleMethod, colorSpace, gradientTransform)
        {
            if (start == null || end == null) throw new java.lang.NullPointerException("Start and end points must be non-null");
            if (start.equals(end)) throw new java.lang.IllegalArgumentException("Start point cannot equal endpoint");
            this.start = (geom.Point2D)start.clone(); this.end = (geom.Point2D)end.clone();
        }
        public geom.Point2D getStartPoint() => (geom.Point2D)start.clone();
        public geom.Point2D getEndPoint() => (geom.Point2D)end.clone();
        /// <summary>
        /// As with GradientPaint, this stub throws instead of returning the PaintContext that Java
        /// provides for a linear gradient.
        /// </summary>
        public override PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints) => throw new java.lang.UnsupportedOperationException("paint contexts are not provided by this stand-in");
        internal override double Position(double x, double y)
        {
            double dx = end.getX() - start.getX(), dy = end.getY() - start.getY();
            return ((x - start.getX()) * dx + (y - start.getY()) * dy) / (dx * dx + dy * dy);
        }
    }

    public sealed partial class RadialGradientPaint : MultipleGradientPaint
    {
        private readonly geom.Point2D center, focus;
        private readonly float radius;
        public RadialGradientPaint(float cx, float cy, float radius, float[] fractions, Color[] colors) : this(new geom.Point2D.Float(cx, cy), radius, new geom.Point2D.Float(cx, cy), fractions, colors, CycleMethod.NO_CYCLE, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(geom.Point2D center, float radius, float[] fractions, Color[] colors) : this(center, radius, center, fractions, colors, CycleMethod.NO_CYCLE, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(float cx, float cy, float radius, float[] fractions, Color[] colors, CycleMethod cycleMethod) : this(new geom.Point2D.Float(cx, cy), radius, new geom.Point2D.Float(cx, cy), fractions, colors, cycleMethod, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(geom.Point2D center, float radius, float[] fractions, Color[] colors, CycleMethod cycleMethod) : this(center, radius, center, fractions, colors, cycleMethod, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(float cx, float cy, float radius, float fx, float fy, float[] fractions, Color[] colors, CycleMethod cycleMethod)
            : this(new geom.Point2D.Float(cx, cy), radius, new geom.Point2D.Float(fx, fy), fractions, colors, cycleMethod, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(geom.Point2D center, float radius, geom.Point2D focus, float[] fractions, Color[] colors, CycleMethod cycleMethod)
            : this(center, radius, focus, fractions, colors, cycleMethod, ColorSpaceType.SRGB, Identity()) { }
        public RadialGradientPaint(geom.Point2D center, float radius, geom.Point2D focus, float[] fractions, Color[] colors, CycleMethod cycleMethod, ColorSpaceType colorSpace, geom.AffineTransform gradientTransform)
            : base(fractions, colors, cycleMethod, colorSpace, gradientTransform)
        {
            if (center == null) throw new java.lang.NullPointerException("Center point must be non-null");
            if (focus == null) throw new java.lang.NullPointerException("Focus point must be non-null");
            if (radius <= 0) throw new java.lang.IllegalArgumentException("Radius must be greater than zero");
            this.center = (geom.Point2D)center.clone(); this.focus = (geom.Point2D)focus.clone(); this.radius = radius;
        }
        public geom.Point2D getCenterPoint() => (geom.Point2D)center.clone();
        public geom.Point2D getFocusPoint() => (geom.Point2D)focus.clone();
        public float getRadius() => radius;
        /// <summary>
        /// This stub throws UnsupportedOperationException where Java returns a PaintContext for the
        /// radial gradient.
        /// </summary>
        public override PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints) => throw new java.lang.UnsupportedOperationException("paint contexts are not provided by this stand-in");
        /// <summary>
        /// The focus point is stored but ignored: position is the plain distance from the centre
        /// over the radius, unlike Java, which measures along rays from the focus to the circle.
        /// </summary>
        internal override double Position(double x, double y) => center.distance(x, y) / radius;
    }

    public partial class TexturePaint : java.lang.Object, Paint
    {
        private readonly image.BufferedImage bufImg;
        private readonly double tx, ty, sx, sy;
        public TexturePaint(image.BufferedImage txtr, geom.Rectangle2D anchor)
        {
            bufImg = txtr; tx = anchor.getX(); ty = anchor.getY();
            sx = anchor.getWidth() / txtr.getWidth(); sy = anchor.getHeight() / txtr.getHeight();
        }
        public virtual image.BufferedImage getImage() => bufImg;
        public virtual geom.Rectangle2D getAnchorRect() => new geom.Rectangle2D.Double(tx, ty, sx * bufImg.getWidth(), sy * bufImg.getHeight());
        public virtual int getTransparency() => bufImg.getColorModel().getTransparency();
        /// <summary>
        /// Unlike Java's TexturePaint, which returns a PaintContext that tiles the image, this stub
        /// always throws UnsupportedOperationException.
        /// </summary>
        public virtual PaintContext createContext(image.ColorModel cm, Rectangle deviceBounds, geom.Rectangle2D userBounds, geom.AffineTransform xform, RenderingHints hints) => throw new java.lang.UnsupportedOperationException("paint contexts are not provided by this stand-in");
        internal int ColorAt(double x, double y)
        {
            int w = bufImg.getWidth(), h = bufImg.getHeight();
            int u = (int)global::System.Math.Floor((x - tx) / sx) % w, v = (int)global::System.Math.Floor((y - ty) / sy) % h;
            if (u < 0) u += w; if (v < 0) v += h;
            return bufImg.getRGB(u, v);
        }
    }
}
