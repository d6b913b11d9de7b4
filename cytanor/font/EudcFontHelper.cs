/*
 * Loads the EUDC font once, records each code point in the EudcRange ranges that the font can
 * display, and answers lookups and width scaling from that state. LoadEudcCodePoints fills both
 * static fields. IsEudcAvailable stays false until the font is found, and IsEudcCodePoint stays
 * false until at least one displayable code point has been stored.
 */
using System;

namespace cytanor.font
{
    public partial class EudcFontHelper : global::java.lang.Object
    {
        private static global::cytanor.font.truetype.TrueTypeFont2 proportionalFontRes;
        /// <summary>
        /// Holds the code points the font can display, in ascending order. It stays null when the
        /// scan found none.
        /// </summary>
        private static int[] _testpoints;

        public static bool IsEudcAvailable()
        {
            return (cytanor.font.EudcFontHelper.proportionalFontRes == null ? false : true);
        }

        /// <summary>
        /// Requires a loaded font, so check IsEudcAvailable first: the field is dereferenced
        /// unchecked. The glyph width is in thousandths of the font size and is rounded to the
        /// nearest pixel, so width 650 at size 12 gives (7800 + 500) / 1000 = 8.
        /// </summary>
        public static int ScaleToPixels(int glyphIndex, int fontSize)
        {
            return (cytanor.font.EudcFontHelper.proportionalFontRes.GetGlyphWidth(glyphIndex) * fontSize + 500) / 1000;
        }

        public static bool IsEudcCodePoint(int codepoint)
        {
            // Code points of 65536 and above are rejected outright, since every scanned range lies
            // below that.
            if (cytanor.font.EudcFontHelper._testpoints == null || codepoint >= 65536)
            {
                return false;
            }
            return global::java.util.Arrays.binarySearch(cytanor.font.EudcFontHelper._testpoints, codepoint) >= 0;
        }

        internal static void LoadEudcCodePoints()
        {
            cytanor.font.truetype.TrueTypeFontSource font = cytanor.font.truetype.FontFactory.GetFont("EUDC", 0);
            if (font != null)
            {
                // The font is kept even if the scan below finds nothing. In that case
                // IsEudcAvailable is true while IsEudcCodePoint returns false for every input.
                cytanor.font.EudcFontHelper.proportionalFontRes = font.CreateFont(null);
                global::cytanor.lib.list.IntList testpoints = new global::cytanor.lib.list.IntList();
                global::cytanor.font.EudcFontHelper.EudcRange[] values = global::cytanor.font.EudcFontHelper.EudcRange.values();
                int len = values.Length;
                for (int idx = 0; idx < len; ++idx)
                {
                    global::cytanor.font.EudcFontHelper.EudcRange range = values[idx];
                    for (int i = global::cytanor.font.EudcFontHelper.EudcRange.GetFirstCodePoint(range); i <= global::cytanor.font.EudcFontHelper.EudcRange.GetLastCodePoint(range); ++i)
                    {
                        if ((cytanor.font.EudcFontHelper.proportionalFontRes).canDisplay((char)i))
                        {
                            testpoints.addElement(i);
                        }
                    }
                }
                int[] testpointsarr = testpoints.toArray();
                // An empty result leaves any earlier array in place.
                if (testpointsarr != null && testpointsarr.Length > 0)
                {
                    cytanor.font.EudcFontHelper._testpoints = testpointsarr;
                }
            }
        }

        internal EudcFontHelper() { }
    }
}
