/*
 * Writes DrawingML fill, outline and shadow markup for xlsx drawings through an XlsxWriter, and
 * turns int colors into six-digit uppercase hex with AppendHexByte and AppendHexDigit. WriteLine
 * and WriteFill both end in WriteSolidFill, which also converts the alpha. Each writer method
 * opens and closes its own elements, so it can be called inside whatever element the caller has
 * open and leaves the writer at the same depth. Every WriteAttribute call comes directly after the
 * StartElement or EmptyElement it belongs to.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using java.lang;


namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	internal class DrawingXml : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			104,
			104,
			104,
			136,
			104,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ColorToHex(int color)
		{
			// Red, green and blue are written in that order, two digits each; for example red 255,
			// green 128 and blue 0 give FF8000.
			int blue = ColorUtils.getBlue(color);
			int green = ColorUtils.getGreen(color);
			int red = ColorUtils.getRed(color);
			StringBuilder stringBuilder = new StringBuilder(6);
			DrawingXml.AppendHexByte(red, stringBuilder);
			DrawingXml.AppendHexByte(green, stringBuilder);
			DrawingXml.AppendHexByte(blue, stringBuilder);
			return stringBuilder.toString();
		}

        [LineNumberTable(new byte[]
        {
            159,
            99,
            162,
            104,
            104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string AlphaToHex(int alpha)
        {
            // Gives two hex digits, for example 128 gives 80; values above 255 give 00, as in
            // AppendHexByte.
            StringBuilder stringBuilder = new StringBuilder(2);
            DrawingXml.AppendHexByte(alpha, stringBuilder);
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
        {
            159,
            116,
            162,
            108,
            108,
            114,
            105,
            140,
            159,
            19,
            103,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        internal static void WriteSolidFill(int color, int alpha, XlsxWriter writer)
        {
            writer.StartElement("a:solidFill");
            writer.StartElement("a:srgbClr");
            writer.WriteAttribute("val", DrawingXml.ColorToHex(color));
            // Fully opaque colors get no alpha element. Otherwise alpha becomes a whole percent,
            // truncated, times 1000: alpha 128 gives 128 / 255 * 100 = 50.19, truncated to 50,
            // written as 50000, and alpha 0 gives 0.
            if (alpha != 255)
            {
                writer.EmptyElement("a:alpha");
                writer.WriteAttribute("val", String.valueOf(ByteCodeHelper.d2i(alpha / 255.0 * 100.0) * 1000));
            }
            // Closes a:srgbClr, which holds the empty a:alpha element, and then a:solidFill.
            writer.EndElement();
            writer.EndElement();
        }

        [LineNumberTable(new byte[]
        {
            159,
            131,
            66,
            100,
            130,
            104,
            171,
            162,
            103,
            147,
            103,
            131,
            199,
            104,
            137,
            101,
            133,
            144,
            140,
            142,
            113,
            133,
            209,
            169,
            108,
            173,
            108,
            241,
            69,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        internal static void WriteLine(int style, int color, BoxStyle box, XlsxWriter writer)
        {
            // Nothing is written when box is null, color is -1, the box line width is 0 or style
            // is 0. Style 3 gives dash, style 4 gives sysDot and every other style gives solid;
            // style 2 also makes a double compound line.
            if (box != null)
            {
                int lineWidth = box.getLineWidth();
                if (color != -1 && lineWidth != 0 && style != 0)
                {
                    string dash = "solid";
                    if (style == 3)
                    {
                        dash = "dash";
                    }
                    else if (style == 4)
                    {
                        dash = "sysDot";
                    }
                    int alpha = ColorUtils.getAlpha(color);
                    // Keeps the low 24 bits for the color and passes the alpha on separately, so
                    // WriteSolidFill can add its own alpha element.
                    int rgb = color & 16777215;
                    if (style == 2)
                    {
                        // A double line is written three times as wide: a line width of 2 becomes
                        // 6, and the w attribute becomes 6 * 635 = 3810. A single line of width 1
                        // gives 635.
                        lineWidth *= 3;
                    }
                    string width = String.valueOf((long)(lineWidth * 635));
                    writer.StartElement("a:ln");
                    writer.WriteAttribute("w", width);
                    writer.WriteAttribute("cap", "flat");
                    if (style == 2)
                    {
                        writer.WriteAttribute("cmpd", "dbl");
                    }
                    // Fill, dash and miter all go inside a:ln, which the last EndElement closes.
                    DrawingXml.WriteSolidFill(rgb, alpha, writer);
                    writer.EmptyElement("a:prstDash");
                    writer.WriteAttribute("val", dash);
                    writer.EmptyElement("a:miter");
                    writer.WriteAttribute("lim", "800000");
                    writer.EndElement();
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            159,
            135,
            66,
            104,
            142,
            139
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        internal static void WriteFill(int color, int alpha, XlsxWriter writer)
        {
            // A color of -1 or an alpha of 0 gives a:noFill instead of a solid fill.
            if (color == -1 || alpha == 0)
            {
                writer.EmptyElement("a:noFill");
            }
            else
            {
                DrawingXml.WriteSolidFill(color, alpha, writer);
            }
        }

        [LineNumberTable(new byte[]
        {
            159,
            111,
            130,
            101,
            130,
            108,
            108,
            113,
            113,
            241,
            71,
            113,
            113,
            108,
            114,
            108,
            113,
            103,
            103,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        internal static void WriteShadow(int color, XlsxWriter writer)
        {
            // A color of -1 writes nothing. ColorToHex uses only red, green and blue, so the
            // shadow ignores the color's own alpha and always gets the fixed alpha below.
            if (color != -1)
            {
                writer.StartElement("a:effectLst");
                writer.StartElement("a:outerShdw");
                writer.WriteAttribute("dir", "2700000");
                writer.WriteAttribute("rotWithShape", "0");
                writer.WriteAttribute("algn", "tl");
                writer.WriteAttribute("dist", "38100");
                writer.WriteAttribute("blurRad", "50800");
                writer.StartElement("a:srgbClr");
                writer.WriteAttribute("val", DrawingXml.ColorToHex(color));
                writer.EmptyElement("a:alpha");
                // On the scale that WriteSolidFill produces, 75000 is what an alpha of 192 would
                // give: 192 / 255 * 100 = 75.29, truncated to 75.
                writer.WriteAttribute("val", "75000");
                // Closes a:srgbClr, a:outerShdw and a:effectLst, innermost first.
                writer.EndElement();
                writer.EndElement();
                writer.EndElement();
            }
        }

        [LineNumberTable(new byte[]
        {
            159,
            96,
            130,
            105,
            143,
            104,
            102,
            104,
            138
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AppendHexByte(int value, StringBuilder sb)
        {
            // Values above 255 are written as 00, so the result never has more than two digits.
            // Otherwise the high and low four bits become one digit each: 200 has high 12 and low
            // 8, which gives C8.
            if (value > 255)
            {
                sb.append("00");
            }
            else
            {
                int high = value >> 4 & 15;
                int low = value & 15;
                DrawingXml.AppendHexDigit(high, sb);
                DrawingXml.AppendHexDigit(low, sb);
            }
        }

        [LineNumberTable(new byte[]
        {
            159,
            92,
            130,
            102,
            143,
            144
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AppendHexDigit(int digit, StringBuilder sb)
        {
            // Digits 0 to 9 count up from the character 0, and 10 to 15 map to uppercase A to F:
            // 11 gives 11 + 65 - 10 = 66, which is the letter B.
            if (digit < 10)
            {
                sb.append((char)(48 + digit));
            }
            else
            {
                sb.append((char)(digit + 65 + -10));
            }
        }
    }
}
