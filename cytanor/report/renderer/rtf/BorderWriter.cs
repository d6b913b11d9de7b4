/*
 * Turns a BoxStyle's colors, per-side line styles and line width into RTF border control words
 * written to a MemoryStream. WriteBorders emits the background pattern color and the four side
 * borders. WriteCellBorders also adds shadows, text flow, frame properties and the shape position,
 * growing the box by the computed border widths. Both methods rotate which style side feeds which
 * RTF side according to the rotation, record each side's width in borderWidths through
 * GetBorderWidth, and delegate each side to WriteBorder. Colors are registered in the document's
 * color table, and the returned index is what gets written.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;

namespace cytanor.report.renderer.rtf
{
    using ModifiersAttribute    = IKVM.Attributes.ModifiersAttribute;
    using SourceFileAttribute   = IKVM.Attributes.SourceFileAttribute;

    [SourceFile("SourceFile")]
    public class BorderWriter : java.lang.Object
    {

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderTop;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderRight;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderBottom;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderLeft;

        /// <summary>
        /// The order is top, right, bottom, left; it matches the loop index i and the order of the
        /// lineStyles arrays.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[][] BorderSides;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderDash;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderDot;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderSingle;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderDouble;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderWidth;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderThickAlt;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderThick;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderColor;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderNone;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] BorderShadow;

        /// <summary>
        /// When true, GetBorderWidth counts single, dash and dot borders at twice the line width;
        /// the static constructor sets it false.
        /// </summary>
        private static bool doubleSingleWidth;

        private RtfDocumentWriter writer;

        /// <summary>
        /// Color table taken from the document writer in the constructor; it turns colors into the
        /// indices written after color keywords.
        /// </summary>
        private ColorTableWriter colorTable;

        /// <summary>
        /// Per-side widths in RTF side order (top, right, bottom, left) from the last border call;
        /// WriteCellBorders uses them to grow the shape.
        /// </summary>
        private int[] borderWidths;

        /// <summary>
        /// Subtracted from the width only on the inset-adjusting path of WriteCellBorders.
        /// </summary>
        private int horizontalInset;

        [LineNumberTable(new byte[]
        {
            159, 119, 66, 233, 44, 237, 69, 232,
            72, 232, 72, 104, 109
        })]
        internal BorderWriter(RtfDocumentWriter documentWriter)
        {
            this.borderWidths = new int[4];
            this.horizontalInset = 0;
            this.writer = documentWriter;
            this.colorTable = documentWriter.FieldWriter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 69, 97, 68, 100, 162, 104, 101,
            108, 243, 71, 104, 104, 104, 130, 148,
            137, 132, 105, 107, 107, 107, 139, 132,
            152, 100, 131, 100, 131, 164, 108, 102,
            132, 136, 147, 101, 111, 109, 101, 107,
            236, 51, 242, 94
        })]
        internal virtual void WriteBorders(BoxStyle style, int rotation, MemoryStream memoryStream, bool forceBorder)
        {
            int force = forceBorder ? 1 : 0;
            // A null style writes nothing at all, not even the background.
            if (object.ReferenceEquals(style, null))
            {
                return;
            }
            int backColor = style.getBackColor();
            // -1 means no color; otherwise the background is written as a pattern color with its
            // table index.
            if (backColor != -1)
            {
                memoryStream.write(ColorTableWriter.ColorPatternToken);
                memoryStream.writeIntAsString(this.colorTable.RegisterColor(backColor));
            }
            int foreColor = style.getForeColor();
            int rtfColor = ColorTableWriter.ToRtfColor(foreColor);
            // With no RTF foreground color and no force flag, only the background is written; when
            // forced, the -1 value is passed on to RegisterColor.
            if (rtfColor == -1 && force == 0)
            {
                return;
            }
            int colorIndex = this.writer.FieldWriter().RegisterColor(rtfColor);
            int lineWidth = style.getLineWidth();
            int shadow = 0;
            // Indexed top, right, bottom, left, the same order as BorderSides.
            int[] lineStyles = new int[4];
            lineStyles[0] = style.getTopStyle();
            lineStyles[1] = style.getRightStyle();
            lineStyles[2] = style.getBottomStyle();
            lineStyles[3] = style.getLeftStyle();
            int angle = rotation;
            // Starting side: rotation 90 starts at 3 (left), 270 at 1 (right), anything else at 0.
            // For rotation 90, RTF top takes the left style, right takes top, bottom takes right
            // and left takes bottom.
            int side = (angle == 90) ? 3 : (((angle != 0xB4) && (angle == 270)) ? 1 : 0);
            for (int i = 0; i < 4; side++, i++)
            {
                // Wraps the style index around so the four sides are each visited once.
                if (side > 3)
                {
                    side = 0;
                }
                int lineStyle = lineStyles[side];
                // The width is recorded even for style 0, which yields 0, so stale widths are
                // overwritten.
                this.borderWidths[i] = BorderWriter.GetBorderWidth(lineStyle, lineWidth);
                if (lineStyle == 0)
                    continue;
                // The side keyword must come before the style, color and width words that describe
                // it.
                memoryStream.write(BorderSides[i]);
                BorderWriter.WriteBorder(memoryStream, lineStyle, colorIndex, lineWidth);
                if (shadow == 0)
                    continue;
                if (i == 1)
                {
                    memoryStream.write(BorderShadow);
                    continue;
                }
                if (i != 2)
                    continue;
                memoryStream.write(BorderShadow);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 212, 129, 68, 127, 4, 111, 130,
            142, 142, 142, 142, 172, 108, 104, 99,
            99, 102, 102, 105, 136, 102, 131, 163,
            100, 108, 104, 100, 100, 142, 206
        })]
        public static void WriteBorder(MemoryStream memoryStream, int lineStyle, int colorIndex, int width, bool thick)
        {
            int thickFlag = thick ? 1 : 0;
            switch (lineStyle) {
                // -1 writes an explicit none keyword with no color or width, and 0 writes nothing;
                // any style other than 1 through 4 falls back to single.
                case -1:
                    memoryStream.write(BorderWriter.BorderNone);
                    return;
                case 0:
                    return;
                case 1:
                    memoryStream.write(BorderWriter.BorderSingle);
                    break;
                case 2:
                    memoryStream.write(BorderWriter.BorderDouble);
                    break;
                case 3:
                    memoryStream.write(BorderWriter.BorderDash);
                    break;
                case 4:
                    memoryStream.write(BorderWriter.BorderDot);
                    break;
                default:
                    memoryStream.write(BorderWriter.BorderSingle);
                    break;
            }
            memoryStream.write(BorderWriter.BorderColor);
            memoryStream.writeIntAsString(colorIndex);
            int halved = 0;
            int hasWidth = 0;
            // A width of exactly 15 writes no width keyword. Widths above 75 are capped at 150 and
            // halved, then followed by a thick keyword: 120 becomes 60 and thick, 200 becomes 75
            // and thick, while 50 is written unchanged.
            if (width != 15) {
                if (width > 75) {
                    if (width > 150) {
                        width = 150;
                    }
                    width /= 2;
                    halved = 1;
                }
                hasWidth = 1;
            }
            if (hasWidth != 0) {
                memoryStream.write(BorderWidth);
                memoryStream.writeIntAsString(width);
                if (halved != 0) {
                    // The thick flag chooses between the two thick keywords; the four-argument
                    // overload always passes false.
                    if (thickFlag != 0) {
                        memoryStream.write(BorderThick);
                    } else {
                        memoryStream.write(BorderThickAlt);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158, 215, 130, 109
        })]
        internal static void WriteBorder(MemoryStream memoryStream, int lineStyle, int colorIndex, int width)
        {
            BorderWriter.WriteBorder(memoryStream, lineStyle, colorIndex, width, false);
        }

        [LineNumberTable(new byte[]
        {
            158, 199, 66, 99, 251, 69, 104, 135,
            131, 163, 103, 163
        })]
        private static int GetBorderWidth(int lineStyle, int lineWidth)
        {
            // Single, dash and dot return the line width, or double it when the flag is set.
            // Double returns 5/2 of it with integer division, so 15 gives 37. Every other style,
            // including 0 and -1, gives 0.
            int result = 0;
            switch (lineStyle) {
                case 1:
                case 3:
                case 4:
                    if (doubleSingleWidth) {
                        result = 2 * lineWidth;
                        break;
                    }
                    result = lineWidth;
                    break;
                case 2:
                    result = 5 * lineWidth / 2;
                    break;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 114, 98, 168, 195, 131, 99, 99,
            132, 141, 100, 100, 100, 132, 101, 106,
            106, 117, 202, 132, 132, 105, 101, 108,
            108, 108, 140, 141, 255, 5, 70, 101,
            104, 239, 69, 177, 102, 109, 213, 105,
            144, 132, 159, 5, 100, 131, 100, 163,
            228, 69, 108, 102, 132, 136, 115, 104,
            112, 110, 104, 104, 191, 10, 207, 101,
            191, 4, 112, 109, 237, 39, 242, 96,
            234, 69, 147, 110, 108, 119, 100, 104,
            113, 101, 202, 104, 196, 112, 113, 116,
            231, 71, 223, 8, 106, 173, 100, 173,
            131, 100, 147, 127, 9, 106, 131
        })]
        protected internal virtual bool WriteCellBorders(int left, int top, int width, int height, BoxStyle style, int rotation, MemoryStream memoryStream)
        {
            int adjustInset = 0;
            int allowFirst = 1;
            // Original geometry is kept because the border path shifts top and height, while the
            // no-decoration path positions the shape with these untouched values.
            int origLeft = left;
            int origTop = top;
            int origWidth = width;
            // A fresh array means that if there is no foreground color, all widths stay 0 and the
            // box is not grown.
            this.borderWidths = new int[4];
            int foreColor = -1;
            int backColor = -1;
            int shadow = 0;
            int lineWidth = 0;
            if (!object.ReferenceEquals(style, null))
            {
                foreColor = style.getForeColor();
                backColor = style.getBackColor();
                // A shadow is drawn only if the style has one and a foreground color exists.
                shadow = ((!style.HasShadow() || foreColor == -1) ? 0 : 1);
                lineWidth = style.getLineWidth();
            }
            int firstFlag = 1;
            int secondFlag = 1;
            int[] lineStyles = new int[4];
            if (!object.ReferenceEquals(style, null))
            {
                lineStyles[0] = style.getTopStyle();
                lineStyles[1] = style.getRightStyle();
                lineStyles[2] = style.getBottomStyle();
                lineStyles[3] = style.getLeftStyle();
            }
            int hasBottom = lineStyles[2] == 0 ? 0 : 1;
            // A border needs a foreground color and at least one side with a nonzero style.
            int hasBorder = (foreColor == -1 || (lineStyles[0] == 0) && (lineStyles[1] == 0) && (lineStyles[2] == 0) && (lineStyles[3] == 0)) ? 0 : 1;
            if (object.ReferenceEquals(memoryStream, null))
            {
                // Without a caller stream, a new one is created and queued in page buffer slot 0
                // so the output still reaches the page.
                memoryStream = new MemoryStream();
                this.writer.AddToPageBuffer(0, memoryStream);
            }
            // A border, a shadow or a background color each take the full path, which ends by
            // returning true.
            if ((hasBorder != 0 || shadow != 0 || backColor != -1))
            {
                if (backColor != -1)
                {
                    memoryStream.write(ColorTableWriter.ColorPatternToken);
                    memoryStream.writeIntAsString(this.colorTable.RegisterColor(backColor));
                }
                if (foreColor != -1)
                {
                    int colorIndex = this.colorTable.RegisterColor(foreColor);
                    int angle = rotation;
                    int side = (angle == 90) ? 3 : (((angle != 0xB4) && (angle == 270)) ? 1 : 0);
                    for (int i = 0; i < 4; side++, i++)
                    {
                        if (side > 3)
                        {
                            side = 0;
                        }
                        int lineStyle = lineStyles[side];
                        this.borderWidths[i] = BorderWriter.GetBorderWidth(lineStyle, lineWidth);
                        if (lineStyle == 0)
                        {
                            // A side with no style still gets a single 40-wide border plus the
                            // shadow keyword where the shadow falls: right and bottom, left at
                            // rotation 90, top at 270.
                            if (shadow != 0 && (i == 1 || i == 2 || (i == 3 && rotation == 90) || (i == 0 && rotation == 270)))
                            {
                                memoryStream.write(BorderSides[i]);
                                BorderWriter.WriteBorder(memoryStream, 1, colorIndex, 40);
                                memoryStream.write(BorderWriter.BorderShadow);
                            }
                            continue;
                        }
                        memoryStream.write(BorderSides[i]);
                        BorderWriter.WriteBorder(memoryStream, lineStyle, colorIndex, lineWidth);
                        if (shadow == 0)
                            continue;

                        // The shadow keyword follows a styled right or bottom side always; a
                        // styled left side gets it only at rotation 90 and a styled top only at
                        // 270.
                        switch (i)
                        {
                        case 1:
                            {
                                memoryStream.write(BorderWriter.BorderShadow);
                                break;
                            }
                        case 2:
                            {
                                memoryStream.write(BorderWriter.BorderShadow);
                                break;
                            }
                        default:
                            {
                                if (((i != 3 || rotation != 90)) && ((i != 0 || rotation != 270)))
                                    continue;

                                memoryStream.write(BorderWriter.BorderShadow);
                                break;
                            }
                        }
                        continue;
                    }
                }
                // On this path text flow is written before the frame properties and shape
                // position; the plain path below writes it last.
                RtfWriter2.WriteTextFlow(memoryStream, rotation);
                RtfWriter2.WriteFrameProperties(memoryStream, this.writer.FileBuilder());
                // With a zero width or height, the position is written without any adjustment.
                if (width != 0 && height != 0)
                {
                    // The box grows outward by the top and bottom border widths: top 100, height
                    // 200, top width 15 and bottom width 37 give top 85 and height 252.
                    top -= this.borderWidths[0];
                    height += this.borderWidths[0] + this.borderWidths[2];
                    if (adjustInset != 0)
                    {
                        left += lineWidth / 2;
                        width -= horizontalInset + lineWidth / 2;
                        if (shadow != 0)
                        {
                            height += lineWidth;
                        }
                    }
                    // If left and width both leave a remainder above 7 modulo 15 and the two
                    // remainders sum below 23, the width gains 8: left 1510 and width 310
                    // (remainders 10 and 10) give width 318.
                    int leftRemainder = left % 15;
                    int widthRemainder = width % 15;
                    if (leftRemainder > 7 && widthRemainder > 7 && leftRemainder + widthRemainder < 23)
                    {
                        width += 8;
                    }
                }
                ((RtfRenderer)this.writer.PageHandler()).GetPage().WriteShapePosition(memoryStream, left, top, width, height, firstFlag != 0, secondFlag != 0);
                // A styled bottom border with a color is followed by the no-border-spacing token.
                if (hasBottom != 0 && foreColor != -1)
                {
                    memoryStream.write(RtfWriter2.NoBorderSpacingToken);
                }
                if (adjustInset != 0)
                {
                    memoryStream.write(RtfWriter2.ParagraphEndToken);
                }
                return true;
            }
            else if (adjustInset == 0)
            {
                // With no border, shadow or background, only the frame properties, the original
                // position and the text flow are written.
                RtfWriter2.WriteFrameProperties(memoryStream, this.writer.FileBuilder());
                ((RtfRenderer)this.writer.PageHandler()).GetPage().WriteShapePosition(memoryStream, origLeft, origTop, origWidth, height, (allowFirst & firstFlag) != 0, secondFlag != 0);
                RtfWriter2.WriteTextFlow(memoryStream, rotation);
                return true;
            }
            return false;
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 98, 144, 112, 112, 112, 144,
            112, 112, 112, 112, 112, 112, 176, 112,
            112, 112, 112, 159, 13, 112, 112, 112,
            112, 144, 144, 112, 112, 112, 176, 240,
            72
        })]
        static BorderWriter()
        {
            // RTF border control words are encoded to bytes once and shared by all instances.
            BorderWriter.BorderTop = BaseUtils.getBytes("\\brdrt");
            BorderWriter.BorderRight = BaseUtils.getBytes("\\brdrr");
            BorderWriter.BorderBottom = BaseUtils.getBytes("\\brdrb");
            BorderWriter.BorderLeft = BaseUtils.getBytes("\\brdrl");
            BorderWriter.BorderSides = new byte[][]
            {
                BorderTop, BorderRight, BorderBottom, BorderLeft
            };
            BorderWriter.BorderDash = BaseUtils.getBytes("\\brdrdash");
            BorderWriter.BorderDot = BaseUtils.getBytes("\\brdrdot");
            BorderWriter.BorderSingle = BaseUtils.getBytes("\\brdrs");
            BorderWriter.BorderDouble = BaseUtils.getBytes("\\brdrdb");
            BorderWriter.BorderWidth = BaseUtils.getBytes("\\brdrw");
            BorderWriter.BorderThickAlt = BaseUtils.getBytes("\\brdth");
            BorderWriter.BorderThick = BaseUtils.getBytes("\\brdrth");
            BorderWriter.BorderColor = BaseUtils.getBytes("\\brdrcf");
            BorderWriter.BorderNone = BaseUtils.getBytes("\\brdrnone");
            BorderWriter.BorderShadow = BaseUtils.getBytes("\\brdrsh");
            BorderWriter.doubleSingleWidth = false;
        }
    }

}
