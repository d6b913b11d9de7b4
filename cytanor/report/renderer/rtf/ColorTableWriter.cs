/*
 * Builds an RTF color table in a shared stream. The constructor opens the table with an empty
 * first entry. GetColorIndex and RegisterColor write each new 24-bit color once and return its
 * table number. ToRtfColor turns an ARGB int into the 24-bit value or -1 that they accept.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;

using cytanor.report.renderer.rtf;
using cytanor.lib.util;

namespace cytanor.report.renderer.rtf
{
    [SourceFile("SourceFile")]
    public class ColorTableWriter : java.lang.Object
    {

        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static byte[] ColorPatternToken;

        [Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
        private static byte[] ColorTableStartToken;

        [Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
        private static byte[] RedToken;

        [Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
        private static byte[] GreenToken;

        [Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
        private static byte[] BlueToken;

        private cytanor.shared.utils.MemoryStream output;

        /// <summary>
        /// Kept parallel to the written entries, so indexOf gives a color's RTF number; index 0
        /// holds a -1 placeholder for the empty first entry.
        /// </summary>
        [Signature("Ljava/util/ArrayList<Ljava/lang/Integer;>;")]
        private java.util.ArrayList colors;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// -1 means no color: with default set it becomes 0 and is looked up, otherwise -1 is
        /// returned and nothing is written. A color seen before returns its stored index without
        /// new output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 122, 65, 67, 101, 100, 134, 163, 104, 110,
            104, 108, 108, 138, 113, 110, 113, 110, 113, 109,
            110, 109, 142
        })]
        internal virtual int GetColorIndex(int n, bool @default)
        {
            int num = @default ? 1 : 0;
            if (n == -1)
            {
                if (num != 0)
                {
                    n = 0;
                }
                else
                {
                    return -1;
                }
            }
            java.lang.Integer value = new java.lang.Integer(n);
            int num2 = colors.indexOf(value);
            if (num2 == -1)
            {
                // For 0x336699, value2 is 0x33, value3 0x66 and value4 0x99; the low byte goes
                // after the red token, the high byte after the blue token, and 59 (ASCII
                // semicolon) ends the entry.
                int value2 = (n & 16711680) >> 16;
                int value3 = (n & 65280) >> 8;
                int value4 = n & 255;
                output.write(ColorTableWriter.RedToken);
                output.writeIntAsString(value4);
                output.write(GreenToken);
                output.writeIntAsString(value3);
                output.write(BlueToken);
                output.writeIntAsString(value2);
                output.write(59);
                // Size is read before the add, so with the placeholder and two colors present the
                // new color gets 3.
                num2 = colors.size();
                colors.add(value);
            }
            return num2;
        }

        /// <summary>
        /// The list is the caller's own object and is appended to; adding -1 makes the empty entry
        /// written here index 0, so registered colors start at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 132, 162, 233, 57, 232, 72, 104, 108, 137,
            104, 110
        })]
        [Signature("(Lcom/solrivik/shared/utils/MemoryStream;Ljava/util/ArrayList<Ljava/lang/Integer;>;)V")]
        internal ColorTableWriter(global::cytanor.shared.utils.MemoryStream ms, java.util.ArrayList cc)
        {
            output = ms;
            ms.write(ColorTableWriter.ColorTableStartToken);
            ms.write(59);
            colors = cc;
            cc.add(new java.lang.Integer(-1));
        }

        /// <summary>
        /// Alpha 0 gives -1, partial alpha is passed to ColorUtils.getOpaqueColor with -1 as first
        /// argument, and full alpha is dropped, so 0xFF336699 gives 0x336699.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 128, 130, 99, 104, 100, 133, 105, 139, 169
        })]
        public static int ToRtfColor(int aRGBColor)
        {
            int alpha = ColorUtils.getAlpha(aRGBColor);
            if (alpha == 0)
            {
                return -1;
            }
            if (alpha != 255)
            {
                return ColorUtils.getOpaqueColor(-1, aRGBColor);
            }
            return aRGBColor & 16777215;
        }

        /// <summary>
        /// Default is set, so -1 is registered as color 0 rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(113)]
        public virtual int RegisterColor(int n)
        {
            return GetColorIndex(n, true);
        }

        [LineNumberTable(new byte[]
        {
            159, 139, 162, 176, 144, 112, 112
        })]
        static ColorTableWriter()
        {
            ColorTableWriter.ColorPatternToken = BaseUtils.getBytes("\\cbpat");
            ColorTableWriter.ColorTableStartToken = BaseUtils.getBytes("{\\colortbl");
            ColorTableWriter.RedToken = BaseUtils.getBytes("\\red");
            ColorTableWriter.GreenToken = BaseUtils.getBytes("\\green");
            ColorTableWriter.BlueToken = BaseUtils.getBytes("\\blue");
        }
    }
}
