// Stand-in for JCommon's text blocks (org.jfree.text): word-wrapped lines measured and drawn through Graphics2D.
using System.Collections.Generic;
using java.awt;
using java.awt.geom;

namespace org.jfree.text
{
    public partial interface TextMeasurer { float getStringWidth(string text, int start, int end); }

    public partial class G2TextMeasurer : java.lang.Object, TextMeasurer
    {
        private readonly Graphics2D g2;
        public G2TextMeasurer(Graphics2D g2) { this.g2 = g2; }
        public virtual float getStringWidth(string text, int start, int end) => g2.getFontMetrics().stringWidth(text.Substring(start, end - start));
    }

    [System.Serializable]
    public partial class TextFragment : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly string text; private readonly Font font; private readonly Paint paint;
        public TextFragment(string text, Font font, Paint paint) { this.text = text; this.font = font; this.paint = paint; }
        public virtual string getText() => text;
        public virtual Font getFont() => font;
        public virtual Paint getPaint() => paint;
        public virtual ui.Size2D calculateDimensions(Graphics2D g2)
        {
            var fm = g2.getFontMetrics(font);
            return new ui.Size2D(fm.stringWidth(text), fm.getAscent() + fm.getDescent());
        }
        public virtual void draw(Graphics2D g2, float x, float y)
        {
            if (font != null) g2.setFont(font);
            if (paint != null) g2.setPaint(paint);
            g2.drawString(text, x, y);
        }
    }

    [System.Serializable]
    public partial class TextLine : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly List<TextFragment> fragments = new();
        public TextLine() { }
        public TextLine(string text, Font font, Paint paint) { fragments.Add(new TextFragment(text, font, paint)); }
        public virtual void addFragment(TextFragment f) => fragments.Add(f);
        public virtual TextFragment getFirstTextFragment() => fragments.Count == 0 ? null : fragments[0];
        public virtual ui.Size2D calculateDimensions(Graphics2D g2)
        {
            double w = 0, h = 0;
            foreach (var f in fragments) { var d = f.calculateDimensions(g2); w += d.getWidth(); h = System.Math.Max(h, d.getHeight()); }
            return new ui.Size2D(w, h);
        }
        public virtual void draw(Graphics2D g2, float x, float y)
        {
            foreach (var f in fragments) { f.draw(g2, x, y); x += (float)f.calculateDimensions(g2).getWidth(); }
        }
    }

    [System.Serializable]
    public partial class TextBlock : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly List<TextLine> lines = new();
        private ui.HorizontalAlignment lineAlignment = ui.HorizontalAlignment.CENTER;
        public TextBlock() { }
        public virtual void addLine(TextLine line) => lines.Add(line);
        public virtual void addLine(string text, Font font, Paint paint) => lines.Add(new TextLine(text, font, paint));
        public virtual java.util.List getLines() => stubs.host.JavaUtil.NewList(lines);
        public virtual ui.HorizontalAlignment getLineAlignment() => lineAlignment;
        public virtual void setLineAlignment(ui.HorizontalAlignment a) => lineAlignment = a;
        public virtual ui.Size2D calculateDimensions(Graphics2D g2)
        {
            double w = 0, h = 0;
            foreach (var l in lines) { var d = l.calculateDimensions(g2); w = System.Math.Max(w, d.getWidth()); h += d.getHeight(); }
            return new ui.Size2D(w, h);
        }
        public virtual void draw(Graphics2D g2, float anchorX, float anchorY, TextBlockAnchor anchor)
        {
            var size = calculateDimensions(g2);
            string n = anchor.toString();
            float x = anchorX - (n.EndsWith("_CENTER") || n == "TextBlockAnchor.CENTER" ? (float)size.getWidth() / 2 : n.EndsWith("_RIGHT") ? (float)size.getWidth() : 0);
            float y = anchorY - (n.Contains(".CENTER") ? (float)size.getHeight() / 2 : n.Contains(".BOTTOM") ? (float)size.getHeight() : 0);
            foreach (var l in lines)
            {
                var d = l.calculateDimensions(g2);
                float lx = x + (lineAlignment == ui.HorizontalAlignment.CENTER ? (float)(size.getWidth() - d.getWidth()) / 2 : lineAlignment == ui.HorizontalAlignment.RIGHT ? (float)(size.getWidth() - d.getWidth()) : 0);
                var first = l.getFirstTextFragment();
                float ascent = first == null ? 0 : g2.getFontMetrics(first.getFont() ?? g2.getFont()).getAscent();
                l.draw(g2, lx, y + ascent);
                y += (float)d.getHeight();
            }
        }
    }

    public partial class TextUtilities
    {
        internal static TextBlock createTextBlockPlain(string text) { var b = new TextBlock(); foreach (var l in text.Split('\n')) b.addLine(l, null, null); return b; }
        // Breaks text into lines no wider than maxWidth, at spaces where possible.
        public static TextBlock createTextBlock(string text, Font font, Paint paint, float maxWidth, TextMeasurer measurer)
        {
            var block = new TextBlock();
            foreach (var para in text.Split('\n'))
            {
                int start = 0;
                while (start < para.Length)
                {
                    int end = para.Length;
                    while (end > start + 1 && measurer.getStringWidth(para, start, end) > maxWidth)
                    {
                        // The line breaks at the last space that fits, or else one character
                        // earlier, which can split a word. JCommon's version finds break points
                        // with a line-instance BreakIterator instead.
                        int space = para.LastIndexOf(' ', end - 1, end - 1 - start);
                        end = space > start ? space : end - 1;
                    }
                    block.addLine(para.Substring(start, end - start).Trim(), font, paint);
                    start = end;
                    while (start < para.Length && para[start] == ' ') start++;
                }
                if (para.Length == 0) block.addLine("", font, paint);
            }
            return block;
        }
    }

    [System.Serializable]
    public partial class TextBox : java.lang.Object, java.io.Serializable.__Interface
    {
        /// <summary>
        /// In this stub the outline, background and shadow paints and the outline stroke all start
        /// out null, so a new box draws only its text. JCommon's TextBox starts with default values
        /// for these.
        /// </summary>
        private TextBlock textBlock; private Paint outlinePaint, backgroundPaint, shadowPaint; private Stroke outlineStroke;
        private ui.RectangleInsets interiorGap = new(1.0, 3.0, 1.0, 3.0); private double shadowXOffset = 2.0, shadowYOffset = 2.0;
        public TextBox() : this((TextBlock)null) { }
        /// <summary>
        /// Each line gets a null font and paint, so the text draws with whatever font and paint the
        /// graphics context currently holds. JCommon builds the block with a default font and paint
        /// instead.
        /// </summary>
        public TextBox(string text) : this(text == null ? null : TextUtilities.createTextBlockPlain(text)) { }
        public TextBox(TextBlock block) { textBlock = block; }
        public virtual TextBlock getTextBlock() => textBlock; public virtual void setTextBlock(TextBlock b) => textBlock = b;
        public virtual Paint getOutlinePaint() => outlinePaint; public virtual void setOutlinePaint(Paint p) => outlinePaint = p;
        public virtual Stroke getOutlineStroke() => outlineStroke; public virtual void setOutlineStroke(Stroke s) => outlineStroke = s;
        public virtual Paint getBackgroundPaint() => backgroundPaint; public virtual void setBackgroundPaint(Paint p) => backgroundPaint = p;
        public virtual Paint getShadowPaint() => shadowPaint; public virtual void setShadowPaint(Paint p) => shadowPaint = p;
        public virtual ui.RectangleInsets getInteriorGap() => interiorGap; public virtual void setInteriorGap(ui.RectangleInsets g) => interiorGap = g;
        public virtual double getHeight(Graphics2D g2) => interiorGap.extendHeight(textBlock.calculateDimensions(g2).getHeight());
        public virtual void draw(Graphics2D g2, float x, float y, ui.RectangleAnchor anchor)
        {
            var d = textBlock.calculateDimensions(g2);
            double w = interiorGap.extendWidth(d.getWidth()), h = interiorGap.extendHeight(d.getHeight());
            string n = anchor.toString();
            double bx = x - (n == "RectangleAnchor.CENTER" || n.EndsWith(".TOP") || n.EndsWith(".BOTTOM") ? w / 2 : n.EndsWith("RIGHT") ? w : 0);
            double by = y - (n == "RectangleAnchor.CENTER" || n.EndsWith(".LEFT") || n.EndsWith(".RIGHT") ? h / 2 : n.Contains("BOTTOM") ? h : 0);
            var box = new Rectangle2D.Double(bx, by, w, h);
            if (shadowPaint != null) { g2.setPaint(shadowPaint); g2.fill(new Rectangle2D.Double(bx + shadowXOffset, by + shadowYOffset, w, h)); }
            if (backgroundPaint != null) { g2.setPaint(backgroundPaint); g2.fill(box); }
            if (outlinePaint != null && outlineStroke != null) { g2.setPaint(outlinePaint); g2.setStroke(outlineStroke); g2.draw(box); }
            textBlock.draw(g2, (float)(bx + interiorGap.calculateLeftInset(w)), (float)(by + interiorGap.calculateTopInset(h)), TextBlockAnchor.TOP_LEFT);
        }
    }
}
