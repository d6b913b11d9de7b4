namespace cytanor.report.layout
{
    /// <summary>
    /// The bullet or number in front of a list item (element kind 3). The style is the list type:
    /// 0 a filled circle, 1 a filled square, 2 an empty circle (each 90 units across), 5 to 9 the
    /// item number as ListChunk.FormatValue writes it, followed by ". ". The value is the item
    /// number, the level how deep the list is nested.
    /// </summary>
    public class BulletChunk : LayoutElement
    {
        /// <summary>
        /// Size of a bullet shape, as the renderers draw it.
        /// </summary>
        private const int ShapeSize = 90;

        private readonly int value;

        private readonly int style;

        private readonly int level;

        private readonly global::cytanor.font.layout.FontLayout font;

        public BulletChunk(int value, int style, int level, global::cytanor.font.layout.FontLayout font)
        {
            offset = 3;
            this.value = value;
            this.style = style;
            this.level = level;
            this.font = font;
            if (style >= 5 && font != null)
            {
                width = font.GetMetrics().stringWidth(ListChunk.FormatValue(value, style) + ". ");
            }
            else
            {
                width = ShapeSize;
            }
        }

        /// <summary>
        /// The list style (see the class comment).
        /// </summary>
        public virtual int GetOffset2()
        {
            return style;
        }

        public virtual int getValue()
        {
            return value;
        }

        public virtual global::cytanor.font.layout.FontLayout GetFont()
        {
            return font;
        }

        public virtual int GetWidth()
        {
            return getWidth();
        }

        /// <summary>
        /// How far the bullet shape reaches above the baseline: it is centred on half the font's
        /// ascent, so a line without a font puts it right on the baseline.
        /// </summary>
        public virtual int GetAscent()
        {
            if (font == null)
            {
                return ShapeSize;
            }
            return (font.GetMetrics().getAscent() + ShapeSize) / 2;
        }

        public override string toString()
        {
            return "BulletChunk, style: " + style + " value: " + value + " level: " + level;
        }
    }
}
