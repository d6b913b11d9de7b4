// Stand-in for java.awt.font.GlyphVector: glyph codes, positions and outlines from the real font through SkiaSharp.
using SkiaSharp;

namespace java.awt.font
{
    public abstract partial class GlyphVector : java.lang.Object, java.lang.Cloneable.__Interface
    {
        public const int FLAG_HAS_TRANSFORMS = 1, FLAG_HAS_POSITION_ADJUSTMENTS = 2, FLAG_RUN_RTL = 4, FLAG_COMPLEX_GLYPHS = 8, FLAG_MASK = 15;
        protected GlyphVector() { }
        public abstract Font getFont();
        public abstract FontRenderContext getFontRenderContext();
        public abstract int getNumGlyphs();
        public abstract int getGlyphCode(int glyphIndex);
        public abstract int[] getGlyphCodes(int beginGlyphIndex, int numEntries, int[] codeReturn);
        public abstract geom.Rectangle2D getLogicalBounds();
        public abstract geom.Rectangle2D getVisualBounds();
        public abstract Shape getOutline();
        public abstract Shape getOutline(float x, float y);
        public abstract Shape getGlyphOutline(int glyphIndex);
        public abstract geom.Point2D getGlyphPosition(int glyphIndex);
        public abstract void setGlyphPosition(int glyphIndex, geom.Point2D newPos);
        public abstract float[] getGlyphPositions(int beginGlyphIndex, int numEntries, float[] positionReturn);
        public abstract void performDefaultLayout();
        public virtual Rectangle getPixelBounds(FontRenderContext renderFRC, float x, float y)
        {
            var b = getVisualBounds();
            int l = (int)global::System.Math.Floor(b.getX() + x), t = (int)global::System.Math.Floor(b.getY() + y);
            return new Rectangle(l, t, (int)global::System.Math.Ceiling(b.getMaxX() + x) - l, (int)global::System.Math.Ceiling(b.getMaxY() + y) - t);
        }
        public virtual int getLayoutFlags() => 0;
        public virtual int getGlyphCharIndex(int glyphIndex) => glyphIndex;

        internal sealed class Impl : GlyphVector
        {
            private readonly Font font; private readonly FontRenderContext frc; private readonly string text;
            private ushort[] glyphs; private float[] positions;
            internal Impl(Font font, FontRenderContext frc, string text) { this.font = font; this.frc = frc; this.text = text ?? ""; performDefaultLayout(); }
            public override void performDefaultLayout()
            {
                if (FontSupport.Available)
                {
                    using var f = FontSupport.SkFont(font);
                    glyphs = f.GetGlyphs(text);
                    var widths = f.GetGlyphWidths(glyphs);
                    positions = new float[(glyphs.Length + 1) * 2];
                    float x = 0;
                    for (int i = 0; i < glyphs.Length; i++) { positions[2 * i] = x; x += widths[i]; }
                    positions[2 * glyphs.Length] = x;
                }
                else
                {
                    // Without FontSupport, each char's own value stands in as its glyph code,
                    // where Java's glyph codes are indices into the font. Advances then come from
                    // font.Width for each single char, and the outline methods return empty paths
                    // on this path.
                    glyphs = new ushort[text.Length]; positions = new float[(text.Length + 1) * 2]; float x = 0;
                    for (int i = 0; i < text.Length; i++) { glyphs[i] = text[i]; positions[2 * i] = x; x += font.Width(text[i].ToString()); }
                    positions[2 * text.Length] = x;
                }
            }
            public override Font getFont() => font;
            public override FontRenderContext getFontRenderContext() => frc;
            public override int getNumGlyphs() => glyphs.Length;
            public override int getGlyphCode(int i) => glyphs[i];
            public override int[] getGlyphCodes(int begin, int n, int[] ret) { ret ??= new int[n]; for (int i = 0; i < n; i++) ret[i] = glyphs[begin + i]; return ret; }
            public override geom.Rectangle2D getLogicalBounds()
            {
                var m = FontSupport.Metrics(font);
                return new geom.Rectangle2D.Float(0, -m.ascent, positions[2 * glyphs.Length], m.ascent + m.descent + m.leading);
            }
            public override geom.Rectangle2D getVisualBounds()
            {
                var o = getOutline().getBounds2D();
                return o.isEmpty() && glyphs.Length > 0 && !FontSupport.Available ? getLogicalBounds() : o;
            }
            public override Shape getOutline() => getOutline(0, 0);
            public override Shape getOutline(float x, float y)
            {
                var gp = new geom.GeneralPath();
                if (!FontSupport.Available || glyphs.Length == 0) return gp;
                using var f = FontSupport.SkFont(font);
                for (int i = 0; i < glyphs.Length; i++)
                {
                    using var p = f.GetGlyphPath(glyphs[i]);
                    if (p != null) Append(gp, p, x + positions[2 * i], y + positions[2 * i + 1]);
                }
                if (font.isTransformed()) gp.transform(font.getTransform());
                return gp;
            }
            public override Shape getGlyphOutline(int i)
            {
                var gp = new geom.GeneralPath();
                if (!FontSupport.Available) return gp;
                using var f = FontSupport.SkFont(font);
                using var p = f.GetGlyphPath(glyphs[i]);
                if (p != null) Append(gp, p, positions[2 * i], positions[2 * i + 1]);
                return gp;
            }
            internal static void Append(geom.GeneralPath gp, SKPath p, float dx, float dy)
            {
                using var it = p.CreateRawIterator();
                var pts = new SKPoint[4];
                SKPathVerb v;
                while ((v = it.Next(pts)) != SKPathVerb.Done)
                {
                    switch (v)
                    {
                        case SKPathVerb.Move: gp.moveTo(pts[0].X + dx, pts[0].Y + dy); break;
                        case SKPathVerb.Line: gp.lineTo(pts[1].X + dx, pts[1].Y + dy); break;
                        case SKPathVerb.Quad: gp.quadTo(pts[1].X + dx, pts[1].Y + dy, pts[2].X + dx, pts[2].Y + dy); break;
                        case SKPathVerb.Conic: gp.quadTo(pts[1].X + dx, pts[1].Y + dy, pts[2].X + dx, pts[2].Y + dy); break;
                        case SKPathVerb.Cubic: gp.curveTo(pts[1].X + dx, pts[1].Y + dy, pts[2].X + dx, pts[2].Y + dy, pts[3].X + dx, pts[3].Y + dy); break;
                        case SKPathVerb.Close: gp.closePath(); break;
                    }
                }
            }
            public override geom.Point2D getGlyphPosition(int i) => new geom.Point2D.Float(positions[2 * i], positions[2 * i + 1]);
            public override void setGlyphPosition(int i, geom.Point2D p) { positions[2 * i] = (float)p.getX(); positions[2 * i + 1] = (float)p.getY(); }
            public override float[] getGlyphPositions(int begin, int n, float[] ret)
            {
                ret ??= new float[n * 2];
                global::System.Array.Copy(positions, begin * 2, ret, 0, n * 2);
                return ret;
            }
            /// <summary>
            /// Equality looks only at the source text and the font. Two vectors whose glyphs were
            /// moved with setGlyphPosition still compare equal here, unlike the JDK's standard
            /// vector, which also compares glyph positions.
            /// </summary>
            public override bool equals(object obj) => obj is Impl o && o.text == text && o.font.equals(font);
            public override int hashCode() => font.hashCode() ^ text.GetHashCode();
        }
    }
}
