// Stand-in support: real text measurement through SkiaSharp over the system's fonts, with a per-character estimate when Skia is unavailable.
using SkiaSharp;
using global::System.Collections.Concurrent;

namespace java.awt
{
    internal static class FontSupport
    {
        private static readonly ConcurrentDictionary<string, SKTypeface> typefaces = new();
        private static bool? available;

        internal static bool Available
        {
            get
            {
                if (available == null)
                {
                    try { using var f = new SKFont(SKTypeface.Default, 12); available = f.MeasureText("x") > 0; }
                    catch (global::System.Exception) { available = false; }
                }
                return available.Value;
            }
        }

        internal static string LogicalToFamily(string name) => (name ?? "Dialog").ToLowerInvariant() switch
        {
            "serif" or "timesroman" => "DejaVu Serif",
            "monospaced" or "dialoginput" or "courier" => "DejaVu Sans Mono",
            "sansserif" or "dialog" or "helvetica" or "default" => "DejaVu Sans",
            _ => name
        };

        internal static SKTypeface Typeface(Font f)
        {
            if (f.typefaceData != null) return f.typefaceData;
            string key = f.getName() + "|" + f.getStyle();
            return typefaces.GetOrAdd(key, _ =>
            {
                var style = new SKFontStyle((f.getStyle() & Font.BOLD) != 0 ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal, SKFontStyleWidth.Normal,
                    (f.getStyle() & Font.ITALIC) != 0 ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
                // Not through f.getFamily(): that asks this method again for a font that is not
                // installed, so the fallback is the default family.
                var tf = SKFontManager.Default.MatchFamily(LogicalToFamily(f.getName()), style)
                    ?? (f.FamilyOverride != null ? SKFontManager.Default.MatchFamily(LogicalToFamily(f.FamilyOverride), style) : null)
                    ?? SKFontManager.Default.MatchFamily("DejaVu Sans", style);
                return tf ?? SKTypeface.Default;
            });
        }

        internal static SKFont SkFont(Font f)
        {
            var font = new SKFont(Typeface(f), f.getSize2D());
            if ((f.getStyle() & Font.BOLD) != 0 && !Typeface(f).IsBold) font.Embolden = true;
            if ((f.getStyle() & Font.ITALIC) != 0 && !Typeface(f).IsItalic) font.SkewX = -0.25f;
            return font;
        }

        // ascent, descent, leading (positive), max advance
        internal static (float ascent, float descent, float leading, float maxAdvance) Metrics(Font f)
        {
            float size = f.getSize2D();
            if (Available)
            {
                using var font = SkFont(f);
                font.GetFontMetrics(out var m);
                float maxAdv = m.MaxCharacterWidth > 0 ? m.MaxCharacterWidth : size;
                return (-m.Ascent, m.Descent, m.Leading, maxAdv);
            }
            // Without Skia the metrics are fixed fractions of the point size rather than read from
            // a font file as in Java. For example, a 12-point font gets ascent 11.16, descent
            // 2.88, leading 0.36 and max advance 12.
            return (size * 0.93f, size * 0.24f, size * 0.03f, size);
        }

        internal static float Advance(Font f, string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            if (Available)
            {
                using var font = SkFont(f);
                return font.MeasureText(s);
            }
            float w = 0; bool mono = LogicalToFamily(f.getName()).Contains("Mono");
            foreach (char c in s) w += mono ? 0.6f : EstimateWidth(c);
            return w * f.getSize2D() * ((f.getStyle() & Font.BOLD) != 0 ? 1.05f : 1f);
        }

        private static float EstimateWidth(char c)
        {
            if (c == ' ') return 0.32f;
            if ("iljI.,:;'|!".IndexOf(c) >= 0) return 0.28f;
            if ("ftr()[]{}\"-".IndexOf(c) >= 0) return 0.38f;
            if ("mwMW@".IndexOf(c) >= 0) return 0.88f;
            if (char.IsUpper(c) || char.IsDigit(c)) return char.IsDigit(c) ? 0.64f : 0.7f;
            if (c > 0x2E80) return 1.0f;
            return 0.56f;
        }

        internal static bool CanDisplay(Font f, int codePoint)
        {
            // Without Skia every BMP code point counts as displayable and every supplementary one
            // does not, instead of the font's glyphs being checked as in Java.
            if (!Available) return codePoint < 0x2E80 || codePoint >= 0xAC00 && codePoint < 0xD7A4 ? true : codePoint < 0x10000;
            return Typeface(f).ContainsGlyph(codePoint);
        }

        internal static int NumGlyphs(Font f) => Available ? Typeface(f).GlyphCount : 256;

        internal static SKTypeface Load(byte[] data)
        {
            if (!Available) return null;
            using var skData = SKData.CreateCopy(data);
            return SKTypeface.FromData(skData);
        }

        internal static string[] Families()
        {
            if (!Available) return null;
            try { return global::System.Linq.Enumerable.ToArray(SKFontManager.Default.FontFamilies); } catch (global::System.Exception) { return null; }
        }
    }
}
