/*
 * Holds one cell format entry (font, number format, protection, alignment, attribute, border and
 * fill values, plus a color key and three colors) and writes it to a MemoryStream. Instances come
 * from the two internal constructors or from AddStyleRecords, which appends six entries to the
 * writer's extended-format list, and MatchesCore and MatchesFull compare a record with candidate
 * values. Static helpers pack alignment, rotation and wrap into one flags value, add the default
 * color list, and write fixed header and palette runs beside the per-record output of WriteTo.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.shared.utils;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report {

    [Serializable]
    public class StyleRecord : java.lang.Object, java.io.Serializable.__Interface, ISerializable {
        private static int[] defaultColors;
        
        private static int[] builtInStyles;
        
        private int colorKey;
        
        private int firstColor;
        
        private int secondColor;
        
        private int thirdColor;
        
        private int fontIndex;
        
        private int formatIndex;
        
        private int protection;
        
        private int alignment;
        
        private int attributes;
        
        private int borderLines;
        
        private int borderColors;
        
        private int borderFlags;
        
        private int fillColors;
        
        static StyleRecord ()
        {
            // defaultColors feeds AddColorEntries; builtInStyles needs at least six entries
            // because WritePalette reads indexes 0 through 5.
            int[] values = new int[] {0, 16777215, 255, 65280, 16711680, 65535, 16711935, 16776960};
            defaultColors = values;
            values = new int[] {-16547824, -16351215, -16482286, -16285677, -16744448, -16416748};
            builtInStyles = values;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeStatics ()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StyleRecord (int font, int format, int align, int key)
        {
            // Sets the fields MatchesCore compares except the colors, which stay 0 until SetColor;
            // attributes keeps 62464, the value GetDefaultFill also returns, and protection,
            // borders and fill stay 0.
            colorKey = -1;
            attributes = 62464;
            fontIndex = font;
            formatIndex = format;
            colorKey = key;
            alignment = align;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StyleRecord (int font, int format, int protect, int align, int attr, int lines, int lineColors, int flags, int fill)
        {
            // Sets the fields MatchesFull compares; colorKey stays -1 and the three colors stay 0,
            // since this form takes no key.
            colorKey = -1;
            attributes = 62464;
            fontIndex = font;
            formatIndex = format;
            protection = protect;
            alignment = align;
            attributes = attr;
            borderLines = lines;
            borderColors = lineColors;
            borderFlags = flags;
            fillColors = fill;
        }
        internal virtual bool MatchesCore(int font, int format, int align, int key, int first, int second, int third)
        {
            // Compares only font, format, alignment, color key and the three colors; protection,
            // attributes, borders and fill are not checked.
            if (fontIndex == font && formatIndex == format && alignment == align && colorKey == key && firstColor == first && secondColor == second && thirdColor == third)
            {
                return true;
            }
            return false;
        }
        internal virtual bool MatchesFull(int font, int format, int protect, int align, int attr, int lines, int lineColors, int flags, int fill)
        {
            // Compares the nine values set by the longer constructor; colorKey and the colors are
            // not checked.
            if (fontIndex == font && formatIndex == format && protection == protect && alignment == align && attributes == attr && borderLines == lines && borderColors == lineColors && borderFlags == flags && fillColors == fill)
            {
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeStyleFlags(int horizontal, int vertical, int rotation, bool wrap)
        {
            int wrapFlag = wrap?1:0;
            // Rotation maps to an angle: 1 to 179 clamps to at most 90, above 180 gives 180, a
            // negative value gives 90 plus its size clamped to 90, and exactly 0 or 180 gives 0.
            // The vertical argument is not used here.
            int angle = 0;
            if (rotation > 0 && rotation < 180)
                angle = java.lang.Math.min(rotation, 90);
            else
            if (rotation > 180)
                angle = 180;
            else
            if (rotation < 0)
                angle = java.lang.Math.min(-rotation, 90) + 90;
            if (horizontal == 4)
                horizontal = 5;
            // Horizontal sits in the low bits, the angle from bit 8 up, and wrap sets bit 3; for
            // horizontal 4, rotation -30 and wrap true, horizontal becomes 5, angle 120, 5 | 30720
            // = 30725, then | 8 = 30733.
            int flags = horizontal | angle << 8;
            if (wrapFlag != 0)
                flags |= 8;
            return flags;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeLayoutFlags(int horizontal, int vertical, int rotation, bool wrap)
        {
            int wrapFlag = wrap ? 1 : 0;
            int angle = 0;
            if (rotation > 0 && rotation < 180)
                angle = java.lang.Math.min(rotation, 90);
            else
            if (rotation > 180)
                angle = 180;
            else
            if (rotation < 0)
                angle = java.lang.Math.min(-rotation, 90) + 90;
            if (horizontal == 4)
                horizontal = 5;
            // Same angle and horizontal rules as ComputeStyleFlags, plus vertical shifted up by
            // four bits; horizontal 2, vertical 1, rotation 45 and no wrap give 11520 | 16 | 2 =
            // 11538.
            int flags = angle << 8 | vertical << 4 | horizontal;
            if (wrapFlag != 0)
                flags |= 8;
            return flags;
        }
        internal static int PackNibbles(int first, int second, int third, int fourth)
        {
            // Each argument takes four bits, first lowest; (1, 2, 3, 4) gives 16384 | 768 | 32 | 1
            // = 17185, and a value above 15 spills into the next nibble.
            int high = fourth << 12;
            int upper = high | third << 8;
            int lower = upper | second << 4;
            return lower | first;
        }
        internal virtual void SetColor(int first, int second, int third)
        {
            firstColor = first;
            secondColor = second;
            thirdColor = third;
        }
        internal static int GetDefaultFill()
        {
            return 62464;
        }
        
        internal static int GetRecordSize()
        {
            return 8;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddStyleRecords(XlsWorkbookWriter writer)
        {
            int font = 0;
            int horizontal = 32;
            int vertical = 0;
            int rotation = 0;
            int wrap = 0;
            int key = -1;
            // With horizontal 32, rotation 0 and no wrap this is just 32, which the four-argument
            // constructor stores as alignment, the same value WriteDefaultRecords writes in that
            // slot.
            int flags = StyleRecord.ComputeStyleFlags(horizontal, vertical, rotation, wrap != 0);
            int[] formats = new int[] {0, 43, 41, 44, 42, 9};
            ArrayList records = writer.GetExtendedFormats();
            int i = 0;
            // Appends one record per entry of formats, six in all, each with font 0 and color key
            // -1.
            while (i < formats.Length)
            {
                StyleRecord record = new StyleRecord(font, formats[i], flags, key);
                records.add(record);
                i++;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColorEntries(ArrayList al)
        {
            for (int i = 0; i < defaultColors.Length; i++)
            {
                int color = defaultColors[i];
                // Boxes each color as an Integer, in array order.
                al.add(Integer.valueOf(color));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void WriteTo(MemoryStream ms)
        {
            this.WriteRecord(ms);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteHeader(MemoryStream ms)
        {
            // Writes fifteen default records in all, in runs of 1, 2, 2 and 10 with fonts 0, 1, 2
            // and 0; only the first run uses attribute 0 instead of 62464.
            StyleRecord.WriteDefaultRecords(ms, 1, 0, 0, 65525, 0);
            StyleRecord.WriteDefaultRecords(ms, 2, 1, 0, 65525, 62464);
            StyleRecord.WriteDefaultRecords(ms, 2, 2, 0, 65525, 62464);
            StyleRecord.WriteDefaultRecords(ms, 10, 0, 0, 65525, 62464);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WritePalette(MemoryStream ms)
        {
            // Six entries, each written as 659, 4 and one int from builtInStyles.
            for (int i = 0; i < 6; i++)
            {
                ms.writeInversShort(659);
                ms.writeInversShort(4);
                ms.writeInverseInt(builtInStyles[i]);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteDefaultRecords(MemoryStream ms, int count, int font, int format, int protect, int attr)
        {
            for (int i = 0; i < count; i++)
            {
                // Each copy writes the pair 224, 20 and then ten shorts: font, format, protection,
                // 32, attribute, four zeros and 8384.
                ms.writeInversShort(224);
                ms.writeInversShort(20);
                ms.writeInversShort(font);
                ms.writeInversShort(format);
                ms.writeInversShort(protect);
                ms.writeInversShort(32);
                ms.writeInversShort(attr);
                ms.writeInversShort(0);
                ms.writeInversShort(0);
                ms.writeInversShort(0);
                ms.writeInversShort(0);
                ms.writeInversShort(8384);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteRecord(MemoryStream ms)
        {
            // Writes the same leading pair as WriteDefaultRecords, then the fields in a fixed
            // order with borderFlags as an int, so reordering them changes the written layout.
            // colorKey and the three colors are kept for matching only and are not written.
            ms.writeInversShort(224);
            ms.writeInversShort(20);
            ms.writeInversShort(fontIndex);
            ms.writeInversShort(formatIndex);
            ms.writeInversShort(protection);
            ms.writeInversShort(alignment);
            ms.writeInversShort(attributes);
            ms.writeInversShort(borderLines);
            ms.writeInversShort(borderColors);
            ms.writeInverseInt(borderFlags);
            ms.writeInversShort(fillColors);
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(StyleRecord value)
        {
            return java.io.Serializable.Cast(value);
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.writeObject(this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected StyleRecord(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.readObject(this, info);
    }
}
