namespace cytanor.report.layout
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java = global::java;

    /// <summary>
    /// This is a special font, which can accept all characters. Because it can't
    /// determine a font's width, it will always return 0 as width, which is correct
    /// because it can't contain text.
    /// </summary>
    [Serializable]
    public class EmptyFontMetrics : cytanor.font.layout.FontMetrics {
        public EmptyFontMetrics() : base("", 0, 0) { return; }

        /// <summary>
        /// Every character code, including ones no real font maps, reports zero width. This lets
        /// this font accept all characters.
        /// </summary>
        public override int GetCharWidth(int i) {
            return 0;
        }
        [HideFromJava]
        protected EmptyFontMetrics(SerializationInfo serializationInfo, StreamingContext context) : base(serializationInfo, context) { }

        /// <summary>
        /// Ascent, descent and leading all being zero gives lines in this font zero height.
        /// </summary>
        public override int getAscent() {
            return 0;
        }

        public override int getDescent() {
            return 0;
        }

        public override int getLeading() {
            return 0;
        }

        /// <summary>
        /// The argument is never read, so every string gives zero, null included.
        /// </summary>
        public override int GetStringWidth(string variant) {
            return 0;
        }
    }
}
