// Stand-in for java.awt.font.LineMetrics, with the metrics of a real font.
namespace java.awt.font
{
    public abstract partial class LineMetrics : java.lang.Object
    {
        protected LineMetrics() { }
        public abstract int getNumChars();
        public abstract float getAscent();
        public abstract float getDescent();
        public abstract float getLeading();
        public abstract float getHeight();
        public abstract int getBaselineIndex();
        public abstract float[] getBaselineOffsets();
        public abstract float getStrikethroughOffset();
        public abstract float getStrikethroughThickness();
        public abstract float getUnderlineOffset();
        public abstract float getUnderlineThickness();

        internal sealed class Impl : LineMetrics
        {
            private readonly int numChars; private readonly float ascent, descent, leading, size;
            internal Impl(Font f, int numChars)
            {
                this.numChars = numChars;
                var m = FontSupport.Metrics(f);
                ascent = m.ascent; descent = m.descent; leading = m.leading; size = f.getSize2D();
            }
            public override int getNumChars() => numChars;
            public override float getAscent() => ascent;
            public override float getDescent() => descent;
            public override float getLeading() => leading;
            public override float getHeight() => ascent + descent + leading;
            public override int getBaselineIndex() => Font.ROMAN_BASELINE;
            public override float[] getBaselineOffsets() => new[] { 0f, (descent - ascent) / 2f, -ascent };
            /// <summary>
            /// Strikethrough and underline offsets and thicknesses are fixed fractions of the
            /// ascent or point size here, not values read from the font as in Java.
            /// </summary>
            public override float getStrikethroughOffset() => -ascent / 3f;
            public override float getStrikethroughThickness() => global::System.Math.Max(size / 12f, 0.5f);
            public override float getUnderlineOffset() => size / 10f;
            public override float getUnderlineThickness() => global::System.Math.Max(size / 12f, 0.5f);
        }
    }
}
