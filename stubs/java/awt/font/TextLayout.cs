// Stand-in for java.awt.font.TextLayout, TextHitInfo and LineBreakMeasurer: a single run of text in one font, measured with the font's real metrics; draw hands the text to the Graphics2D.
namespace java.awt.font
{
    public sealed partial class TextLayout : java.lang.Object, java.lang.Cloneable.__Interface
    {
        private readonly string text;
        private readonly Font font;
        private readonly FontRenderContext frc;
        private GlyphVector gv;
        public TextLayout(string @string, Font font, FontRenderContext frc)
        {
            if (font == null) throw new java.lang.IllegalArgumentException("Null font passed to TextLayout constructor.");
            if (@string == null) throw new java.lang.IllegalArgumentException("Null string passed to TextLayout constructor.");
            if (@string.Length == 0) throw new java.lang.IllegalArgumentException("Zero length string passed to TextLayout constructor.");
            text = @string; this.font = font; this.frc = frc;
        }
        public TextLayout(string @string, java.util.Map attributes, FontRenderContext frc) : this(@string, Font.getFont(attributes), frc) { }
        public TextLayout(java.text.AttributedCharacterIterator text, FontRenderContext frc) : this(LineBreakMeasurer.Text(text, text.getBeginIndex(), text.getEndIndex()), LineBreakMeasurer.FontAt(text, text.getBeginIndex()), frc) { }
        private GlyphVector GV => gv ??= font.createGlyphVector(frc, text);
        private (float ascent, float descent, float leading, float maxAdvance) M => FontSupport.Metrics(font);
        public float getAscent() => M.ascent;
        public float getDescent() => M.descent;
        public float getLeading() => M.leading;
        public float getAdvance() => font.Width(text);
        public float getVisibleAdvance() => font.Width(text.TrimEnd());
        public int getCharacterCount() => text.Length;
        public bool isLeftToRight()
        {
            // Direction is guessed per char: any char in these right-to-left script ranges makes
            // the whole layout right-to-left. Java's TextLayout runs the bidi algorithm and
            // honours RUN_DIRECTION instead.
            foreach (char c in text) if (c >= 0x0590 && c <= 0x08FF || c >= 0xFB1D && c <= 0xFDFF || c >= 0xFE70 && c <= 0xFEFF) return false;
            return true;
        }
        public bool isVertical() => false;
        public sbyte getBaseline() => (sbyte)Font.ROMAN_BASELINE;
        public float[] getBaselineOffsets() => new[] { 0f, (M.descent - M.ascent) / 2f, -M.ascent };
        public geom.Rectangle2D getBounds()
        {
            var b = GV.getVisualBounds();
            return b.isEmpty() ? new geom.Rectangle2D.Float(0, -M.ascent, getAdvance(), M.ascent + M.descent) : b;
        }
        public Rectangle getPixelBounds(FontRenderContext frc, float x, float y) => GV.getPixelBounds(frc, x, y);
        public Shape getOutline(geom.AffineTransform tx)
        {
            var o = GV.getOutline();
            return tx == null ? o : tx.createTransformedShape(o);
        }
        public void draw(Graphics2D g2, float x, float y)
        {
            if (g2 == null) throw new java.lang.IllegalArgumentException("Null Graphics2D passed to TextLayout.draw()");
            var saved = g2.getFont(); g2.setFont(font);
            // Drawing goes through g2.drawString, with the layout's font set for the call and
            // restored afterwards, instead of rendering the layout's own glyphs as Java does.
            try { g2.drawString(text, x, y); } finally { g2.setFont(saved); }
        }
        private float X(int offset) => offset <= 0 ? 0 : font.Width(text.Substring(0, global::System.Math.Min(offset, text.Length)));
        public Shape getLogicalHighlightShape(int firstEndpoint, int secondEndpoint) => getLogicalHighlightShape(firstEndpoint, secondEndpoint, getBounds());
        public Shape getLogicalHighlightShape(int firstEndpoint, int secondEndpoint, geom.Rectangle2D bounds)
        {
            int a = global::System.Math.Min(firstEndpoint, secondEndpoint), b = global::System.Math.Max(firstEndpoint, secondEndpoint);
            if (a < 0 || b > text.Length) throw new java.lang.IllegalArgumentException("Range is invalid in TextLayout.getLogicalHighlightShape()");
            float x0 = X(a), x1 = X(b);
            return new geom.Rectangle2D.Float(x0, -M.ascent, x1 - x0, M.ascent + M.descent + M.leading);
        }
        public TextHitInfo hitTestChar(float x, float y) => hitTestChar(x, y, getBounds());
        public TextHitInfo hitTestChar(float x, float y, geom.Rectangle2D bounds)
        {
            if (x <= 0) return TextHitInfo.leading(0);
            float prev = 0;
            for (int i = 0; i < text.Length; i++)
            {
                float next = X(i + 1);
                if (x < next) return x < (prev + next) / 2 ? TextHitInfo.leading(i) : TextHitInfo.trailing(i);
                prev = next;
            }
            return TextHitInfo.trailing(text.Length - 1);
        }
        public float[] getCaretInfo(TextHitInfo hit) => new[] { X(hit.getInsertionIndex()), 0f };
        public Shape getCaretShape(TextHitInfo hit) { float x = X(hit.getInsertionIndex()); return new geom.Line2D.Float(x, -M.ascent, x, M.descent); }
        /// <summary>
        /// This returns the same layout unchanged, where Java returns a new layout stretched to the
        /// given width.
        /// </summary>
        public TextLayout getJustifiedLayout(float justificationWidth) => this;
        public override bool equals(object obj) => obj is TextLayout t && t.text == text && t.font.equals(font);
        public override int hashCode() => text.GetHashCode() ^ font.hashCode();
        public override string toString() => "TextLayout[text=" + text + ", font=" + font + "]";
        public override object clone() => MemberwiseClone();
    }

    public sealed partial class TextHitInfo : java.lang.Object
    {
        private readonly int charIndex;
        private readonly bool leadingEdge;
        private TextHitInfo(int charIndex, bool isLeadingEdge) { this.charIndex = charIndex; leadingEdge = isLeadingEdge; }
        public static TextHitInfo leading(int charIndex) => new TextHitInfo(charIndex, true);
        public static TextHitInfo trailing(int charIndex) => new TextHitInfo(charIndex, false);
        public static TextHitInfo beforeOffset(int offset) => new TextHitInfo(offset - 1, false);
        public static TextHitInfo afterOffset(int offset) => new TextHitInfo(offset, true);
        public int getCharIndex() => charIndex;
        public bool isLeadingEdge() => leadingEdge;
        public int getInsertionIndex() => leadingEdge ? charIndex : charIndex + 1;
        public TextHitInfo getOtherHit() => leadingEdge ? trailing(charIndex - 1) : leading(charIndex + 1);
        public TextHitInfo getOffsetHit(int delta) => new TextHitInfo(charIndex + delta, leadingEdge);
        public override int hashCode() => leadingEdge ? charIndex : -(charIndex + 1);
        public override bool equals(object obj) => obj is TextHitInfo h && h.charIndex == charIndex && h.leadingEdge == leadingEdge;
        public override string toString() => "TextHitInfo[" + charIndex + (leadingEdge ? "L" : "T") + "]";
    }

    public sealed partial class LineBreakMeasurer : java.lang.Object
    {
        private readonly string text;
        private readonly int begin;
        private readonly Font font;
        private readonly FontRenderContext frc;
        private int pos;
        public LineBreakMeasurer(java.text.AttributedCharacterIterator text, FontRenderContext frc)
        {
            begin = text.getBeginIndex();
            this.text = Text(text, begin, text.getEndIndex());
            // One font, built from the attributes at the first index, serves the whole text.
            // Attribute changes later in the iterator are ignored, whereas Java's measurer keeps
            // each run's style.
            font = FontAt(text, begin); this.frc = frc; pos = begin;
        }
        internal static string Text(java.text.AttributedCharacterIterator it, int from, int to)
        {
            var sb = new global::System.Text.StringBuilder();
            for (char c = it.setIndex(from); it.getIndex() < to; c = it.next()) sb.Append(c);
            return sb.ToString();
        }
        internal static Font FontAt(java.text.AttributedCharacterIterator it, int index)
        {
            it.setIndex(index);
            var attrs = new java.util.HashMap();
            foreach (var key in new[] { TextAttribute.FONT, TextAttribute.FAMILY, TextAttribute.SIZE, TextAttribute.WEIGHT, TextAttribute.POSTURE, TextAttribute.UNDERLINE, TextAttribute.STRIKETHROUGH, TextAttribute.TRACKING, TextAttribute.TRANSFORM })
            {
                var v = it.getAttribute(key);
                if (v != null) attrs.put(key, v);
            }
            return attrs.size() == 0 ? new Font(Font.DIALOG, Font.PLAIN, 12) : Font.getFont(attrs);
        }
        public int getPosition() => pos;
        public void setPosition(int newPosition)
        {
            if (newPosition < begin || newPosition > begin + text.Length) throw new java.lang.IllegalArgumentException("position is out of range");
            pos = newPosition;
        }
        public int nextOffset(float wrappingWidth) => nextOffset(wrappingWidth, begin + text.Length, false);
        public int nextOffset(float wrappingWidth, int offsetLimit, bool requireNextWord)
        {
            int start = pos - begin, limit = global::System.Math.Min(offsetLimit - begin, text.Length);
            if (start >= limit) return pos;
            int fit = start;
            while (fit < limit && font.Width(text.Substring(start, fit + 1 - start)) <= wrappingWidth) fit++;
            if (fit >= limit) return begin + limit;
            int brk = fit;
            while (brk > start && !char.IsWhiteSpace(text[brk - 1])) brk--;
            if (brk == start) return requireNextWord ? pos : begin + global::System.Math.Max(fit, start + 1);
            return begin + brk;
        }
        public TextLayout nextLayout(float wrappingWidth) => nextLayout(wrappingWidth, begin + text.Length, false);
        public TextLayout nextLayout(float wrappingWidth, int offsetLimit, bool requireNextWord)
        {
            if (pos >= begin + text.Length) return null;
            int end = nextOffset(wrappingWidth, offsetLimit, requireNextWord);
            if (end == pos) return null;
            var layout = new TextLayout(text.Substring(pos - begin, end - pos), font, frc);
            pos = end;
            return layout;
        }
    }
}
