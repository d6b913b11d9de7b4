// Stand-in for java.awt.Color: sRGB colours with alpha, HSB conversion, decode, brighter/darker and the named constants.
namespace java.awt
{
    public partial class Color : java.lang.Object, Paint, java.io.Serializable.__Interface
    {
        public static readonly Color white = new Color(255, 255, 255), WHITE = white;
        public static readonly Color lightGray = new Color(192, 192, 192), LIGHT_GRAY = lightGray;
        public static readonly Color gray = new Color(128, 128, 128), GRAY = gray;
        public static readonly Color darkGray = new Color(64, 64, 64), DARK_GRAY = darkGray;
        public static readonly Color black = new Color(0, 0, 0), BLACK = black;
        public static readonly Color red = new Color(255, 0, 0), RED = red;
        public static readonly Color pink = new Color(255, 175, 175), PINK = pink;
        public static readonly Color orange = new Color(255, 200, 0), ORANGE = orange;
        public static readonly Color yellow = new Color(255, 255, 0), YELLOW = yellow;
        public static readonly Color green = new Color(0, 255, 0), GREEN = green;
        public static readonly Color magenta = new Color(255, 0, 255), MAGENTA = magenta;
        public static readonly Color cyan = new Color(0, 255, 255), CYAN = cyan;
        public static readonly Color blue = new Color(0, 0, 255), BLUE = blue;
        private const double FACTOR = 0.7;

        internal int value;
        private float[] frgbvalue, fvalue;
        private float falpha;
        private color.ColorSpace cs;

        private static void TestColorValueRange(int r, int g, int b, int a)
        {
            string bad = "";
            if (a < 0 || a > 255) bad += " Alpha";
            if (r < 0 || r > 255) bad += " Red";
            if (g < 0 || g > 255) bad += " Green";
            if (b < 0 || b > 255) bad += " Blue";
            if (bad.Length > 0) throw new java.lang.IllegalArgumentException("Color parameter outside of expected range:" + bad);
        }
        private static void TestColorValueRange(float r, float g, float b, float a)
        {
            string bad = "";
            if (a < 0 || a > 1) bad += " Alpha";
            if (r < 0 || r > 1) bad += " Red";
            if (g < 0 || g > 1) bad += " Green";
            if (b < 0 || b > 1) bad += " Blue";
            if (bad.Length > 0) throw new java.lang.IllegalArgumentException("Color parameter outside of expected range:" + bad);
        }

        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a)
        {
            value = ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
            TestColorValueRange(r, g, b, a);
        }
        public Color(int rgb) { value = unchecked((int)0xff000000) | rgb; }
        public Color(int rgba, bool hasalpha) { value = hasalpha ? rgba : unchecked((int)0xff000000) | rgba; }
        public Color(float r, float g, float b) : this((int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5))
        {
            TestColorValueRange(r, g, b, 1.0f);
            frgbvalue = new[] { r, g, b }; falpha = 1.0f; fvalue = frgbvalue;
        }
        public Color(float r, float g, float b, float a) : this((int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5), (int)(a * 255 + 0.5))
        {
            frgbvalue = new[] { r, g, b }; falpha = a; fvalue = frgbvalue;
        }
        public Color(color.ColorSpace cspace, float[] components, float alpha)
        {
            int n = cspace.getNumComponents();
            fvalue = new float[n];
            for (int i = 0; i < n; i++)
            {
                if (components[i] < 0 || components[i] > 1) throw new java.lang.IllegalArgumentException("Color parameter outside of expected range: Component " + i);
                fvalue[i] = components[i];
            }
            if (alpha < 0 || alpha > 1) throw new java.lang.IllegalArgumentException("Color parameter outside of expected range: Alpha");
            frgbvalue = cspace.toRGB(fvalue); falpha = alpha; cs = cspace;
            value = ((((int)(falpha * 255)) & 0xFF) << 24) | ((((int)(frgbvalue[0] * 255)) & 0xFF) << 16) | ((((int)(frgbvalue[1] * 255)) & 0xFF) << 8) | (((int)(frgbvalue[2] * 255)) & 0xFF);
        }

        public virtual int getRed() => (getRGB() >> 16) & 0xFF;
        public virtual int getGreen() => (getRGB() >> 8) & 0xFF;
        public virtual int getBlue() => getRGB() & 0xFF;
        public virtual int getAlpha() => (getRGB() >> 24) & 0xff;
        public virtual int getRGB() => value;
        public virtual int getTransparency()
        {
            int alpha = getAlpha();
            return alpha == 0xff ? Transparency.__Fields.OPAQUE : alpha == 0 ? Transparency.__Fields.BITMASK : Transparency.__Fields.TRANSLUCENT;
        }

        public virtual Color brighter()
        {
            int r = getRed(), g = getGreen(), b = getBlue(), alpha = getAlpha();
            int i = (int)(1.0 / (1.0 - FACTOR));
            if (r == 0 && g == 0 && b == 0) return new Color(i, i, i, alpha);
            if (r > 0 && r < i) r = i; if (g > 0 && g < i) g = i; if (b > 0 && b < i) b = i;
            return new Color(global::System.Math.Min((int)(r / FACTOR), 255), global::System.Math.Min((int)(g / FACTOR), 255), global::System.Math.Min((int)(b / FACTOR), 255), alpha);
        }
        public virtual Color darker() => new Color(global::System.Math.Max((int)(getRed() * FACTOR), 0), global::System.Math.Max((int)(getGreen() * FACTOR), 0), global::System.Math.Max((int)(getBlue() * FACTOR), 0), getAlpha());

        public override int hashCode() => value;
        public override bool equals(object obj) => obj is Color c && c.getRGB() == getRGB();
        public override string toString() => getClass().getName() + "[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]";

        public static Color decode(string nm)
        {
            int i = java.lang.Integer.decode(nm).intValue();
            return new Color((i >> 16) & 0xFF, (i >> 8) & 0xFF, i & 0xFF);
        }
        public static Color getColor(string nm) => getColor(nm, (Color)null);
        public static Color getColor(string nm, Color v)
        {
            var intval = SysInt(nm);
            if (intval == null) return v;
            int i = intval.intValue();
            return new Color((i >> 16) & 0xFF, (i >> 8) & 0xFF, i & 0xFF);
        }
        public static Color getColor(string nm, int v)
        {
            var intval = SysInt(nm);
            int i = intval != null ? intval.intValue() : v;
            return new Color((i >> 16) & 0xFF, (i >> 8) & 0xFF, i & 0xFF);
        }

        public static int HSBtoRGB(float hue, float saturation, float brightness)
        {
            int r = 0, g = 0, b = 0;
            if (saturation == 0) { r = g = b = (int)(brightness * 255.0f + 0.5f); }
            else
            {
                float h = (hue - (float)global::System.Math.Floor(hue)) * 6.0f;
                float f = h - (float)global::System.Math.Floor(h);
                float p = brightness * (1.0f - saturation), q = brightness * (1.0f - saturation * f), t = brightness * (1.0f - (saturation * (1.0f - f)));
                switch ((int)h)
                {
                    case 0: r = (int)(brightness * 255.0f + 0.5f); g = (int)(t * 255.0f + 0.5f); b = (int)(p * 255.0f + 0.5f); break;
                    case 1: r = (int)(q * 255.0f + 0.5f); g = (int)(brightness * 255.0f + 0.5f); b = (int)(p * 255.0f + 0.5f); break;
                    case 2: r = (int)(p * 255.0f + 0.5f); g = (int)(brightness * 255.0f + 0.5f); b = (int)(t * 255.0f + 0.5f); break;
                    case 3: r = (int)(p * 255.0f + 0.5f); g = (int)(q * 255.0f + 0.5f); b = (int)(brightness * 255.0f + 0.5f); break;
                    case 4: r = (int)(t * 255.0f + 0.5f); g = (int)(p * 255.0f + 0.5f); b = (int)(brightness * 255.0f + 0.5f); break;
                    case 5: r = (int)(brightness * 255.0f + 0.5f); g = (int)(p * 255.0f + 0.5f); b = (int)(q * 255.0f + 0.5f); break;
                }
            }
            return unchecked((int)0xff000000) | (r << 16) | (g << 8) | (b << 0);
        }
        private static java.lang.Integer SysInt(string nm)
        {
            string v = nm == null || nm.Length == 0 ? null : java.lang.System.getProperty(nm);
            if (v == null) return null;
            try { return java.lang.Integer.decode(v); } catch (java.lang.NumberFormatException) { return null; }
        }
        public static float[] RGBtoHSB(int r, int g, int b, float[] hsbvals)
        {
            hsbvals ??= new float[3];
            int cmax = global::System.Math.Max(global::System.Math.Max(r, g), b), cmin = global::System.Math.Min(global::System.Math.Min(r, g), b);
            float brightness = cmax / 255.0f, saturation = cmax != 0 ? (float)(cmax - cmin) / cmax : 0, hue;
            if (saturation == 0) hue = 0;
            else
            {
                float redc = (float)(cmax - r) / (cmax - cmin), greenc = (float)(cmax - g) / (cmax - cmin), bluec = (float)(cmax - b) / (cmax - cmin);
                if (r == cmax) hue = bluec - greenc; else if (g == cmax) hue = 2.0f + redc - bluec; else hue = 4.0f + greenc - redc;
                hue /= 6.0f;
                if (hue < 0) hue += 1.0f;
            }
            hsbvals[0] = hue; hsbvals[1] = saturation; hsbvals[2] = brightness;
            return hsbvals;
        }
        public static Color getHSBColor(float h, float s, float b) => new Color(HSBtoRGB(h, s, b));

        public virtual float[] getRGBComponents(float[] compArray)
        {
            var f = compArray ?? new float[4];
            if (frgbvalue == null) { f[0] = getRed() / 255f; f[1] = getGreen() / 255f; f[2] = getBlue() / 255f; f[3] = getAlpha() / 255f; }
            else { f[0] = frgbvalue[0]; f[1] = frgbvalue[1]; f[2] = frgbvalue[2]; f[3] = falpha; }
            return f;
        }
        public virtual float[] getRGBColorComponents(float[] compArray)
        {
            var f = compArray ?? new float[3];
            var all = getRGBComponents(null);
            f[0] = all[0]; f[1] = all[1]; f[2] = all[2];
            return f;
        }
        public virtual float[] getComponents(float[] compArray)
        {
            if (fvalue == null) return getRGBComponents(compArray);
            int n = fvalue.Length;
            var f = compArray ?? new float[n + 1];
            for (int i = 0; i < n; i++) f[i] = fvalue[i];
            f[n] = falpha;
            return f;
        }
        public virtual float[] getColorComponents(float[] compArray)
        {
            if (fvalue == null) return getRGBColorComponents(compArray);
            var f = compArray ?? new float[fvalue.Length];
            for (int i = 0; i < fvalue.Length; i++) f[i] = fvalue[i];
            return f;
        }
        public virtual color.ColorSpace getColorSpace() => cs ?? color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB);
        /// <summary>
        /// Reads the packed field directly, so an override of getRGB is not used here, unlike
        /// Java's Color, which calls getRGB.
        /// </summary>
        public virtual PaintContext createContext(image.ColorModel cm, Rectangle r, geom.Rectangle2D r2d, geom.AffineTransform xform, RenderingHints hints) => new ColorPaintContext(value);

        private sealed class ColorPaintContext : java.lang.Object, PaintContext
        {
            private readonly int argb;
            internal ColorPaintContext(int argb) { this.argb = argb; }
            public void dispose() { }
            public image.ColorModel getColorModel() => image.ColorModel.getRGBdefault();
            public image.Raster getRaster(int x, int y, int w, int h)
            {
                var r = image.ColorModel.getRGBdefault().createCompatibleWritableRaster(w, h);
                var px = new int[w * h]; global::System.Array.Fill(px, argb);
                r.setDataElements(0, 0, w, h, px);
                return r;
            }
        }
    }
}
