/*
 * Holds one paragraph's indents and line spacing as an immutable value: FromParagraphProperties
 * has ParagraphPropertiesCodec resolve each setting from a ParagraphProperties and passes the five
 * results to the constructor, and the getters return them unchanged.
 */
using System;

namespace cytanor.report.layout
{
    /// <summary>
    /// Serializable both through the .NET attribute and through the java.io.Serializable interface,
    /// so all five readonly fields form its serialized state.
    /// </summary>
    [Serializable]
    public class ParagraphLayout : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly int firstLineIndent;
        private readonly int leftIndent;
        private readonly int rightIndent;
        /// <summary>
        /// Absolute and relative line spacing are stored side by side, and nothing in this class
        /// chooses between them.
        /// </summary>
        private readonly int lineSpacingAbsolute;
        private readonly double lineSpacingRelative;

        public static ParagraphLayout FromParagraphProperties(ParagraphProperties pp)
        {
            int firstLine = ParagraphPropertiesCodec.ResolveFirstLineIndent(pp);
            int left = ParagraphPropertiesCodec.ResolveLeftIndent(pp);
            int right = ParagraphPropertiesCodec.ResolveRightIndent(pp);
            int absolute = ParagraphPropertiesCodec.ResolveLineSpacingAbsolute(pp);
            // The resolved relative spacing is cast to double to match the field type.
            double relative = (double)ParagraphPropertiesCodec.ResolveLineSpacingRelative(pp);
            return new ParagraphLayout(firstLine, left, right, absolute, relative);
        }

        public virtual int getFirstLineIndent()
        {
            return firstLineIndent;
        }

        public virtual int getLeftIndent()
        {
            return leftIndent;
        }

        public virtual int getRightIndent()
        {
            return rightIndent;
        }

        /// <summary>
        /// Only subclasses and same-assembly code can call this directly; values are stored as
        /// given, without range checks.
        /// </summary>
        protected internal ParagraphLayout(int firstLineIndent, int leftIndent, int rightIndent, int lineSpacingAbsolute, double lineSpacingRelative)
        {
            this.firstLineIndent = firstLineIndent;
            this.leftIndent = leftIndent;
            this.rightIndent = rightIndent;
            this.lineSpacingAbsolute = lineSpacingAbsolute;
            this.lineSpacingRelative = lineSpacingRelative;
        }

        public virtual int getLineSpacingAbsolute()
        {
            return lineSpacingAbsolute;
        }

        public virtual double getLineSpacingRelative()
        {
            return lineSpacingRelative;
        }
    }
}
