/*
 * Defines two fixed, inclusive code-point ranges that the EUDC loader scans, as Java-style enum
 * constants built once in the static constructor. Callers read the bounds through the static
 * GetFirstCodePoint and GetLastCodePoint accessors. They list the constants through values(),
 * which follows the VALUES array order rather than ordinal order.
 */
using System;

namespace cytanor.font
{
    partial class EudcFontHelper
    {
        [global::System.Serializable()]
        internal sealed class EudcRange : global::java.lang.Enum
        {
            public static global::cytanor.font.EudcFontHelper.EudcRange PrivateUseArea;
            public static global::cytanor.font.EudcFontHelper.EudcRange Cp950;
            /// <summary>
            /// Both bounds are inclusive: the loader's loop runs from start through end, so both
            /// end values are tested.
            /// </summary>
            private int start;
            private int end;
            private static global::cytanor.font.EudcFontHelper.EudcRange[] VALUES;

            private EudcRange(string str, int i1, int start, int end) : base(str, i1)
            {
                this.start = start;
                this.end = end;
            }

            public static global::cytanor.font.EudcFontHelper.EudcRange[] values()
            {
                // Returns a copy, so callers cannot reorder or overwrite the shared array.
                return (global::cytanor.font.EudcFontHelper.EudcRange[])cytanor.font.EudcFontHelper.EudcRange.VALUES.Clone();
            }

            public static global::cytanor.font.EudcFontHelper.EudcRange valueOf(string name)
            {
                return (global::cytanor.font.EudcFontHelper.EudcRange)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.font.EudcFontHelper.EudcRange>.Value, name);
            }

            internal static int GetFirstCodePoint(global::cytanor.font.EudcFontHelper.EudcRange This)
            {
                return This.start;
            }

            internal static int GetLastCodePoint(global::cytanor.font.EudcFontHelper.EudcRange This)
            {
                return This.end;
            }

            static EudcRange()
            {
                cytanor.font.EudcFontHelper.EudcRange.PrivateUseArea = new cytanor.font.EudcFontHelper.EudcRange("PUA_P1", 0, 57344, 63743);
                cytanor.font.EudcFontHelper.EudcRange.Cp950 = new cytanor.font.EudcFontHelper.EudcRange("CP_950", 1, 33088, 36351);
                // Cp950 comes first even though its ordinal is 1. Its range lies wholly below the
                // other, so scanning in this order yields ascending code points, and the binary
                // search in IsEudcCodePoint depends on that.
                cytanor.font.EudcFontHelper.EudcRange.VALUES = new cytanor.font.EudcFontHelper.EudcRange[]{cytanor.font.EudcFontHelper.EudcRange.Cp950, cytanor.font.EudcFontHelper.EudcRange.PrivateUseArea};
            }
        }
    }
}
