// Stand-in for JCommon's TextUtilities (org.jfree.text): aligns a string on an anchor point and draws it through Graphics2D.
using java.awt;
using java.awt.geom;

namespace org.jfree.text
{
    public partial class TextUtilities : java.lang.Object
    {
        protected TextUtilities() { }

        public static Rectangle2D getTextBounds(string text, Graphics2D g2, FontMetrics fm)
        {
            double width = fm.stringWidth(text), height = fm.getAscent() + fm.getDescent();
            return new Rectangle2D.Double(0.0, -fm.getAscent(), width, height);
        }

        // The x/y shift that puts the anchor of the text's box on (x, y); y is the baseline.
        private static float[] Adjust(string text, Graphics2D g2, ui.TextAnchor anchor, out Rectangle2D bounds)
        {
            var fm = g2.getFontMetrics(g2.getFont());
            bounds = getTextBounds(text, g2, fm);
            float ascent = fm.getAscent(), halfAscent = ascent / 2.0f, descent = fm.getDescent(), leading = fm.getLeading();
            float dx = 0, dy = 0;
            string n = anchor.toString();
            if (n.EndsWith("_CENTER") || n == "TextAnchor.CENTER") dx = (float)(-bounds.getWidth() / 2.0);
            else if (n.EndsWith("_RIGHT")) dx = (float)-bounds.getWidth();
            if (n.Contains(".TOP_")) dy = -descent - leading + (float)bounds.getHeight();
            else if (n.Contains(".HALF_ASCENT_")) dy = halfAscent;
            else if (n.Contains(".CENTER")) dy = -descent - leading + (float)(bounds.getHeight() / 2.0);
            else if (n.Contains(".BOTTOM_")) dy = -descent - leading;
            return new[] { dx, dy };
        }

        public static Rectangle2D drawAlignedString(string text, Graphics2D g2, float x, float y, ui.TextAnchor anchor)
        {
            var adjust = Adjust(text, g2, anchor, out var bounds);
            bounds.setRect(x + adjust[0], y + adjust[1] + bounds.getY(), bounds.getWidth(), bounds.getHeight());
            g2.drawString(text, x + adjust[0], y + adjust[1]);
            return bounds;
        }
    }
}
