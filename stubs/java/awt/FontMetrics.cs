// Stand-in for java.awt.FontMetrics: real metrics of the font, rounded the way Java's font metrics round.
namespace java.awt
{
    public abstract partial class FontMetrics : java.lang.Object, java.io.Serializable.__Interface
    {
        protected Font font;
        protected FontMetrics(Font font) { this.font = font; }
        internal static FontMetrics forFont(Font f) => new Impl(f ?? new Font(Font.DIALOG, Font.PLAIN, 12));

        public virtual Font getFont() => font;
        public virtual font.FontRenderContext getFontRenderContext() => new font.FontRenderContext();
        private (float ascent, float descent, float leading, float maxAdvance) M => FontSupport.Metrics(font);
        public virtual int getAscent() => (int)(0.95f + M.ascent);
        public virtual int getDescent() => (int)(0.95f + M.descent);
        public virtual int getLeading() { var m = M; return (int)(0.95f + m.descent + m.leading) - (int)(0.95f + m.descent); }
        public virtual int getHeight() => getLeading() + getAscent() + getDescent();
        public virtual int getMaxAscent() => getAscent();
        public virtual int getMaxDescent() => getDescent();
        public virtual int getMaxDecent() => getMaxDescent();
        public virtual int getMaxAdvance() => (int)(0.99f + M.maxAdvance);
        public virtual int charWidth(int codePoint) => charWidth(char.ConvertFromUtf32(codePoint));
        public virtual int charWidth(char ch) => charWidth(ch.ToString());
        private int charWidth(string s) => (int)(0.5f + font.Width(s));
        public virtual int stringWidth(string str) => (int)(0.5f + font.Width(str ?? throw new java.lang.NullPointerException()));
        public virtual int charsWidth(char[] data, int off, int len) => stringWidth(new string(data, off, len));
        public virtual int bytesWidth(byte[] data, int off, int len)
        {
            var c = new char[len]; for (int i = 0; i < len; i++) c[i] = (char)data[off + i];
            return stringWidth(new string(c));
        }
        public virtual int[] getWidths() { var w = new int[256]; for (int i = 0; i < 256; i++) w[i] = charWidth((char)i); return w; }
        public virtual bool hasUniformLineMetrics() => font.hasUniformLineMetrics();
        /// <summary>
        /// The Graphics argument is dropped and null is passed on, here and in the bounds methods
        /// below, so results never depend on the context. Java measures with the render context of
        /// a Graphics2D argument.
        /// </summary>
        public virtual font.LineMetrics getLineMetrics(string str, Graphics context) => font.getLineMetrics(str, null);
        public virtual font.LineMetrics getLineMetrics(string str, int beginIndex, int limit, Graphics context) => font.getLineMetrics(str, beginIndex, limit, null);
        public virtual font.LineMetrics getLineMetrics(char[] chars, int beginIndex, int limit, Graphics context) => font.getLineMetrics(chars, beginIndex, limit, null);
        public virtual geom.Rectangle2D getStringBounds(string str, Graphics context) => font.getStringBounds(str, null);
        public virtual geom.Rectangle2D getStringBounds(string str, int beginIndex, int limit, Graphics context) => font.getStringBounds(str, beginIndex, limit, null);
        public virtual geom.Rectangle2D getStringBounds(char[] chars, int beginIndex, int limit, Graphics context) => font.getStringBounds(chars, beginIndex, limit, null);
        public virtual geom.Rectangle2D getMaxCharBounds(Graphics context) => font.getMaxCharBounds(null);
        public override string toString() => getClass().getName() + "[font=" + font + "ascent=" + getAscent() + ", descent=" + getDescent() + ", height=" + getHeight() + "]";

        private sealed class Impl : FontMetrics { internal Impl(Font f) : base(f) { } }
    }
}
