// Stand-in for java.awt.Font: a font as a value (name, style, size, transform, attributes) measured through the system's fonts.
namespace java.awt
{
    public partial class Font : java.lang.Object, java.io.Serializable.__Interface
    {
        public const string DIALOG = "Dialog", DIALOG_INPUT = "DialogInput", SANS_SERIF = "SansSerif", SERIF = "Serif", MONOSPACED = "Monospaced";
        public const int PLAIN = 0, BOLD = 1, ITALIC = 2, ROMAN_BASELINE = 0, CENTER_BASELINE = 1, HANGING_BASELINE = 2, TRUETYPE_FONT = 0, TYPE1_FONT = 1,
            LAYOUT_LEFT_TO_RIGHT = 0, LAYOUT_RIGHT_TO_LEFT = 1, LAYOUT_NO_START_CONTEXT = 2, LAYOUT_NO_LIMIT_CONTEXT = 4;

        protected string name;
        protected int style;
        protected int size;
        protected float pointSize;
        private geom.AffineTransform transform;
        private bool underline, strikethrough;
        private float tracking;
        internal SkiaSharp.SKTypeface typefaceData;
        private string familyOverride;
        // The family a font was given explicitly; FontSupport matches it without asking getFamily,
        // which itself needs the matched typeface.
        internal string FamilyOverride => familyOverride;

        public Font(string name, int style, int size) : this(name, style, (float)size) { }
        private Font(string name, int style, float sizeF)
        {
            this.name = name ?? "Default";
            this.style = (style & ~0x03) == 0 ? style : 0;
            this.size = (int)(sizeF + 0.5);
            pointSize = sizeF;
        }
        public Font(java.util.Map attributes) : this("Default", PLAIN, 12f) => ApplyAttributes(attributes);
        /// <summary>
        /// The serialization data is never read, so a font built by this constructor is always
        /// plain 12-point "Default". Deserializing a java.awt.Font restores its saved name, style,
        /// size and attributes.
        /// </summary>
        protected Font(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this("Default", PLAIN, 12f) { }
        protected Font(Font font)
        {
            name = font.name; style = font.style; size = font.size; pointSize = font.pointSize; transform = font.transform;
            underline = font.underline; strikethrough = font.strikethrough; tracking = font.tracking; typefaceData = font.typefaceData; familyOverride = font.familyOverride;
        }

        private void ApplyAttributes(java.util.Map a)
        {
            if (a == null) return;
            if (a.get(font.TextAttribute.FONT) is Font f) { CopyFrom(f); }
            if (a.get(font.TextAttribute.FAMILY) is string fam) name = fam;
            if (a.get(font.TextAttribute.SIZE) is java.lang.Number sz) { pointSize = sz.floatValue(); size = (int)(pointSize + 0.5); }
            if (a.get(font.TextAttribute.WEIGHT) is java.lang.Number w) style = w.floatValue() >= 1.75f ? style | BOLD : style & ~BOLD;
            if (a.get(font.TextAttribute.POSTURE) is java.lang.Number p) style = p.floatValue() >= 0.2f ? style | ITALIC : style & ~ITALIC;
            if (a.get(font.TextAttribute.UNDERLINE) is java.lang.Number u) underline = u.intValue() >= 0;
            if (a.get(font.TextAttribute.STRIKETHROUGH) is java.lang.Boolean st) strikethrough = st.booleanValue();
            if (a.get(font.TextAttribute.TRACKING) is java.lang.Number tr) tracking = tr.floatValue();
            if (a.get(font.TextAttribute.TRANSFORM) is geom.AffineTransform t) transform = t;
        }
        private void CopyFrom(Font font)
        {
            name = font.name; style = font.style; size = font.size; pointSize = font.pointSize; transform = font.transform;
            underline = font.underline; strikethrough = font.strikethrough; tracking = font.tracking; typefaceData = font.typefaceData; familyOverride = font.familyOverride;
        }

        public static Font getFont(java.util.Map attributes) => attributes?.get(font.TextAttribute.FONT) is Font f && attributes.size() == 1 ? f : new Font(attributes);
        public static Font getFont(string nm) => getFont(nm, null);
        public static Font getFont(string nm, Font font)
        {
            string str = nm == null ? null : java.lang.System.getProperty(nm);
            return str == null ? font : decode(str);
        }
        public static Font decode(string str)
        {
            string fontName = str; int fontSize = 12, fontStyle = PLAIN;
            if (str == null) return new Font(DIALOG, fontStyle, fontSize);
            int lastHyphen = str.LastIndexOf('-'), lastSpace = str.LastIndexOf(' ');
            char sepChar = lastHyphen > lastSpace ? '-' : ' ';
            int sizeIndex = str.LastIndexOf(sepChar), styleIndex = sizeIndex < 0 ? -1 : str.LastIndexOf(sepChar, sizeIndex - 1 < 0 ? 0 : sizeIndex - 1);
            int strlen = str.Length;
            if (sizeIndex > 0 && sizeIndex + 1 < strlen)
            {
                if (int.TryParse(str.Substring(sizeIndex + 1), out int fs)) { fontSize = fs; if (fontSize <= 0) fontSize = 12; }
                else { styleIndex = sizeIndex; sizeIndex = strlen; if (str[sizeIndex - 1] == sepChar) sizeIndex--; }
            }
            if (styleIndex >= 0 && styleIndex + 1 < strlen)
            {
                string styleName = str.Substring(styleIndex + 1, global::System.Math.Max(0, sizeIndex - styleIndex - 1)).ToLowerInvariant();
                if (styleName == "bolditalic") fontStyle = BOLD | ITALIC;
                else if (styleName == "italic") fontStyle = ITALIC;
                else if (styleName == "bold") fontStyle = BOLD;
                else if (styleName == "plain") fontStyle = PLAIN;
                else styleIndex = sizeIndex;
            }
            int fontEnd = strlen;
            if (styleIndex > 0) fontEnd = styleIndex; else if (sizeIndex > 0) fontEnd = sizeIndex;
            if (fontEnd > 0 && str[fontEnd - 1] == sepChar) fontEnd--;
            fontName = str.Substring(0, fontEnd);
            return new Font(fontName, fontStyle, fontSize);
        }

        public static Font createFont(int fontFormat, java.io.InputStream fontStream)
        {
            if (fontFormat != TRUETYPE_FONT && fontFormat != TYPE1_FONT) throw new java.lang.IllegalArgumentException("font format not recognized");
            var ms = new global::System.IO.MemoryStream();
            for (int b; (b = fontStream.read()) >= 0;) ms.WriteByte((byte)b);
            return CreateFromBytes(fontFormat, ms.ToArray());
        }
        public static Font createFont(int fontFormat, java.io.File fontFile)
        {
            if (fontFormat != TRUETYPE_FONT && fontFormat != TYPE1_FONT) throw new java.lang.IllegalArgumentException("font format not recognized");
            byte[] data;
            try { data = global::System.IO.File.ReadAllBytes(fontFile.getPath()); }
            catch (global::System.IO.IOException e) { throw new java.io.IOException("Can't read " + fontFile.getPath() + ": " + e.Message); }
            return CreateFromBytes(fontFormat, data);
        }
        internal static Font CreateFromBytes(int fontFormat, byte[] data)
        {
            if (fontFormat == TRUETYPE_FONT)
            {
                bool sfnt = data.Length >= 12 && ((data[0] == 0 && data[1] == 1 && data[2] == 0 && data[3] == 0) || (data[0] == 'O' && data[1] == 'T' && data[2] == 'T' && data[3] == 'O') || (data[0] == 't' && data[1] == 'r' && data[2] == 'u' && data[3] == 'e') || (data[0] == 't' && data[1] == 't' && data[2] == 'c' && data[3] == 'f'));
                if (!sfnt) throw new FontFormatException("Unsupported sfnt " + (data.Length > 0 ? "data" : "empty file"));
            }
            else if (data.Length < 2 || !(data[0] == 0x80 || data[0] == '%')) throw new FontFormatException("Unsupported font format");
            // When Skia cannot be used, Load gives null, so the result is a plain 1-point font of
            // family "Dialog" with no typeface data. Java always parses the file and returns a
            // font of the file's own family.
            var tf = FontSupport.Load(data);
            string fam = tf?.FamilyName ?? "Dialog";
            var f = new Font(fam, PLAIN, 1f) { typefaceData = tf, familyOverride = fam };
            if (tf != null && fontFormat == TRUETYPE_FONT)
            {
                int st = (tf.IsBold ? BOLD : 0) | (tf.IsItalic ? ITALIC : 0);
                // The name is the family plus " Bold", " Italic" or " Bold Italic", taken from the
                // typeface's flags; a bold italic face of family X gives "X Bold Italic". Java
                // instead takes the full face name stored in the font file, which may differ.
                f.name = st == 0 ? fam : fam + (st == BOLD ? " Bold" : st == ITALIC ? " Italic" : " Bold Italic");
            }
            return f;
        }

        public virtual string getName() => name;
        public virtual string getFontName() => getFontName(null);
        public virtual string getFontName(java.util.Locale l)
        {
            if (typefaceData != null) return name;
            string fam = getFamily();
            string lower = name.ToLowerInvariant();
            if (lower is "dialog" or "dialoginput" or "sansserif" or "serif" or "monospaced")
                return name + (style == PLAIN ? ".plain" : style == BOLD ? ".bold" : style == ITALIC ? ".italic" : ".bolditalic");
            // Any other name comes back as given, even one that matches no installed font. Java
            // reports the face name of the font it resolved, so an unknown name there gives
            // "Dialog.plain".
            return fam == name ? name : name;
        }
        public virtual string getFamily() => getFamily(null);
        public virtual string getFamily(java.util.Locale l)
        {
            if (familyOverride != null) return familyOverride;
            string lower = name.ToLowerInvariant();
            if (lower is "dialog" or "dialoginput" or "sansserif" or "serif" or "monospaced") return name;
            if (FontSupport.Available)
            {
                var tf = FontSupport.Typeface(this);
                if (tf != null && string.Equals(tf.FamilyName, name, global::System.StringComparison.OrdinalIgnoreCase)) return tf.FamilyName;
                if (tf != null && name.StartsWith(tf.FamilyName, global::System.StringComparison.OrdinalIgnoreCase)) return tf.FamilyName;
            }
            return "Dialog";
        }
        public virtual string getPSName() => getFontName().Replace(" ", "");
        public virtual int getStyle() => style;
        public virtual int getSize() => size;
        public virtual float getSize2D() => pointSize;
        public virtual bool isPlain() => style == PLAIN;
        public virtual bool isBold() => (style & BOLD) != 0;
        public virtual bool isItalic() => (style & ITALIC) != 0;
        public virtual bool isTransformed() => transform != null && !transform.isIdentity();
        public virtual bool hasLayoutAttributes() => underline || strikethrough || tracking != 0;
        public virtual bool hasUniformLineMetrics() => false;
        public virtual geom.AffineTransform getTransform() => transform == null ? new geom.AffineTransform() : new geom.AffineTransform(transform);
        /// <summary>
        /// The angle is a fixed -0.2 for any italic style and 0 otherwise, not read from the font
        /// as in Java.
        /// </summary>
        public virtual float getItalicAngle() => isItalic() ? -0.2f : 0f;
        public virtual int getNumGlyphs() => FontSupport.NumGlyphs(this);
        public virtual int getMissingGlyphCode() => 0;
        public virtual sbyte getBaselineFor(char c) => ROMAN_BASELINE;

        public virtual java.util.Map getAttributes()
        {
            var m = new java.util.HashMap();
            m.put(font.TextAttribute.FAMILY, name);
            m.put(font.TextAttribute.WEIGHT, isBold() ? font.TextAttribute.WEIGHT_BOLD : font.TextAttribute.WEIGHT_REGULAR);
            m.put(font.TextAttribute.WIDTH, null);
            m.put(font.TextAttribute.POSTURE, isItalic() ? font.TextAttribute.POSTURE_OBLIQUE : font.TextAttribute.POSTURE_REGULAR);
            m.put(font.TextAttribute.SIZE, java.lang.Float.valueOf(pointSize));
            m.put(font.TextAttribute.TRANSFORM, transform == null ? null : new geom.AffineTransform(transform));
            m.put(font.TextAttribute.SUPERSCRIPT, null);
            m.put(font.TextAttribute.CHAR_REPLACEMENT, null);
            m.put(font.TextAttribute.FOREGROUND, null);
            m.put(font.TextAttribute.BACKGROUND, null);
            m.put(font.TextAttribute.UNDERLINE, underline ? font.TextAttribute.UNDERLINE_ON : null);
            m.put(font.TextAttribute.STRIKETHROUGH, strikethrough ? font.TextAttribute.STRIKETHROUGH_ON : null);
            m.put(font.TextAttribute.RUN_DIRECTION, null);
            m.put(font.TextAttribute.BIDI_EMBEDDING, null);
            m.put(font.TextAttribute.JUSTIFICATION, null);
            m.put(font.TextAttribute.INPUT_METHOD_HIGHLIGHT, null);
            m.put(font.TextAttribute.INPUT_METHOD_UNDERLINE, null);
            m.put(font.TextAttribute.SWAP_COLORS, null);
            m.put(font.TextAttribute.NUMERIC_SHAPING, null);
            m.put(font.TextAttribute.KERNING, null);
            m.put(font.TextAttribute.LIGATURES, null);
            m.put(font.TextAttribute.TRACKING, tracking == 0 ? null : java.lang.Float.valueOf(tracking));
            return m;
        }

        public virtual Font deriveFont(float size) => new Font(this) { pointSize = size, size = (int)(size + 0.5) };
        /// <summary>
        /// The style is stored as passed, so bits beyond BOLD and ITALIC survive here. For example,
        /// style 4 makes isPlain false while neither isBold nor isItalic is true. Java builds the
        /// derived font through a constructor that turns such a style into PLAIN. The same holds
        /// for the overloads below that take a style.
        /// </summary>
        public virtual Font deriveFont(int style) => new Font(this) { style = style };
        public virtual Font deriveFont(int style, float size) => new Font(this) { style = style, pointSize = size, size = (int)(size + 0.5) };
        public virtual Font deriveFont(geom.AffineTransform trans)
        {
            if (trans == null) throw new java.lang.IllegalArgumentException("transform must not be null");
            return new Font(this) { transform = new geom.AffineTransform(trans) };
        }
        public virtual Font deriveFont(int style, geom.AffineTransform trans) { var f = deriveFont(trans); f.style = style; return f; }
        public virtual Font deriveFont(java.util.Map attributes) { var f = new Font(this); f.ApplyAttributes(attributes); return f; }

        public virtual bool canDisplay(char c) => FontSupport.CanDisplay(this, c);
        public virtual bool canDisplay(int codePoint)
        {
            if (codePoint < 0 || codePoint > 0x10FFFF) throw new java.lang.IllegalArgumentException("invalid code point: " + codePoint.ToString("x"));
            return FontSupport.CanDisplay(this, codePoint);
        }
        public virtual int canDisplayUpTo(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                int cp = char.IsSurrogatePair(str, i) ? char.ConvertToUtf32(str, i) : str[i];
                if (!FontSupport.CanDisplay(this, cp)) return i;
                if (cp > 0xFFFF) i++;
            }
            return -1;
        }
        public virtual int canDisplayUpTo(char[] text, int start, int limit) { int r = canDisplayUpTo(new string(text, start, limit - start)); return r < 0 ? -1 : start + r; }

        internal float Width(string s) => FontSupport.Advance(this, s) + (tracking != 0 && s.Length > 0 ? tracking * pointSize * s.Length : 0);
        public virtual geom.Rectangle2D getStringBounds(string str, font.FontRenderContext frc)
        {
            var m = FontSupport.Metrics(this);
            return new geom.Rectangle2D.Float(0, -m.ascent, Width(str), m.ascent + m.descent + m.leading);
        }
        public virtual geom.Rectangle2D getStringBounds(string str, int beginIndex, int limit, font.FontRenderContext frc) => getStringBounds(str.Substring(beginIndex, limit - beginIndex), frc);
        public virtual geom.Rectangle2D getStringBounds(char[] chars, int beginIndex, int limit, font.FontRenderContext frc) => getStringBounds(new string(chars, beginIndex, limit - beginIndex), frc);
        public virtual geom.Rectangle2D getMaxCharBounds(font.FontRenderContext frc)
        {
            var m = FontSupport.Metrics(this);
            return new geom.Rectangle2D.Float(0, -m.ascent, m.maxAdvance, m.ascent + m.descent + m.leading);
        }
        public virtual font.LineMetrics getLineMetrics(string str, font.FontRenderContext frc) => new font.LineMetrics.Impl(this, str == null ? 0 : str.Length);
        public virtual font.LineMetrics getLineMetrics(string str, int beginIndex, int limit, font.FontRenderContext frc) => new font.LineMetrics.Impl(this, limit - beginIndex);
        public virtual font.LineMetrics getLineMetrics(char[] chars, int beginIndex, int limit, font.FontRenderContext frc) => new font.LineMetrics.Impl(this, limit - beginIndex);
        public virtual font.GlyphVector createGlyphVector(font.FontRenderContext frc, string str) => new font.GlyphVector.Impl(this, frc, str);
        public virtual font.GlyphVector createGlyphVector(font.FontRenderContext frc, char[] chars) => new font.GlyphVector.Impl(this, frc, new string(chars));
        public virtual font.GlyphVector layoutGlyphVector(font.FontRenderContext frc, char[] text, int start, int limit, int flags) => new font.GlyphVector.Impl(this, frc, new string(text, start, limit - start));

        public override int hashCode() => java.lang.String.instancehelper_hashCode(name) ^ style ^ size ^ java.lang.Float.floatToIntBits(pointSize);
        public override bool equals(object obj)
        {
            if (obj == (object)this) return true;
            return obj is Font f && f.size == size && f.style == style && f.pointSize == pointSize && f.name == name && f.underline == underline && f.strikethrough == strikethrough
                && f.tracking == tracking && java.lang.Object.instancehelper_equals(f.getTransform(), getTransform());
        }
        public override string toString()
        {
            string strStyle = isBold() ? (isItalic() ? "bolditalic" : "bold") : (isItalic() ? "italic" : "plain");
            return getClass().getName() + "[family=" + getFamily() + ",name=" + name + ",style=" + strStyle + ",size=" + size + "]";
        }
    }

    public partial class FontFormatException : java.lang.Exception
    {
        public FontFormatException(string reason) : base(reason) { }
    }
}
