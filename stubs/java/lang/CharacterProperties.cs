// Stand-in for java.lang.Character's general-category, bidi-class and mirroring queries (.NET has the categories;
// the bidi classes and the mirrored set are read off Unicode's ranges here).
using global::System.Globalization;

namespace java.lang
{
    public sealed partial class Character
    {
        public const byte UNASSIGNED = 0, UPPERCASE_LETTER = 1, LOWERCASE_LETTER = 2, TITLECASE_LETTER = 3, MODIFIER_LETTER = 4, OTHER_LETTER = 5,
            NON_SPACING_MARK = 6, ENCLOSING_MARK = 7, COMBINING_SPACING_MARK = 8, DECIMAL_DIGIT_NUMBER = 9, LETTER_NUMBER = 10, OTHER_NUMBER = 11,
            SPACE_SEPARATOR = 12, LINE_SEPARATOR = 13, PARAGRAPH_SEPARATOR = 14, CONTROL = 15, FORMAT = 16, PRIVATE_USE = 18, SURROGATE = 19,
            DASH_PUNCTUATION = 20, START_PUNCTUATION = 21, END_PUNCTUATION = 22, CONNECTOR_PUNCTUATION = 23, OTHER_PUNCTUATION = 24, MATH_SYMBOL = 25,
            CURRENCY_SYMBOL = 26, MODIFIER_SYMBOL = 27, OTHER_SYMBOL = 28, INITIAL_QUOTE_PUNCTUATION = 29, FINAL_QUOTE_PUNCTUATION = 30;

        /// <summary>
        /// DIRECTIONALITY_UNDEFINED is 255 here because a C# byte is unsigned, whereas Java's
        /// constant is -1, so a caller comparing the result with -1, or testing for a negative
        /// value, never matches here.
        /// </summary>
        public const byte DIRECTIONALITY_UNDEFINED = 255, DIRECTIONALITY_LEFT_TO_RIGHT = 0, DIRECTIONALITY_RIGHT_TO_LEFT = 1,
            DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC = 2, DIRECTIONALITY_EUROPEAN_NUMBER = 3, DIRECTIONALITY_EUROPEAN_NUMBER_SEPARATOR = 4,
            DIRECTIONALITY_EUROPEAN_NUMBER_TERMINATOR = 5, DIRECTIONALITY_ARABIC_NUMBER = 6, DIRECTIONALITY_COMMON_NUMBER_SEPARATOR = 7,
            DIRECTIONALITY_NONSPACING_MARK = 8, DIRECTIONALITY_BOUNDARY_NEUTRAL = 9, DIRECTIONALITY_PARAGRAPH_SEPARATOR = 10,
            DIRECTIONALITY_SEGMENT_SEPARATOR = 11, DIRECTIONALITY_WHITESPACE = 12, DIRECTIONALITY_OTHER_NEUTRALS = 13,
            DIRECTIONALITY_LEFT_TO_RIGHT_EMBEDDING = 14, DIRECTIONALITY_LEFT_TO_RIGHT_OVERRIDE = 15, DIRECTIONALITY_RIGHT_TO_LEFT_EMBEDDING = 16,
            DIRECTIONALITY_RIGHT_TO_LEFT_OVERRIDE = 17, DIRECTIONALITY_POP_DIRECTIONAL_FORMAT = 18, DIRECTIONALITY_LEFT_TO_RIGHT_ISOLATE = 19,
            DIRECTIONALITY_RIGHT_TO_LEFT_ISOLATE = 20, DIRECTIONALITY_FIRST_STRONG_ISOLATE = 21, DIRECTIONALITY_POP_DIRECTIONAL_ISOLATE = 22;

        // .NET UnicodeCategory order → Java's general category numbers.
        private static readonly byte[] javaCategory = { 1, 2, 3, 4, 5, 6, 8, 7, 9, 10, 11, 12, 13, 14, 15, 16, 19, 18, 23, 20, 21, 22, 29, 30, 24, 25, 26, 27, 28, 0 };

        private static UnicodeCategory category(int cp) =>
            cp < 0x10000 ? CharUnicodeInfo.GetUnicodeCategory((char)cp) : CharUnicodeInfo.GetUnicodeCategory(cp);

        public static int getType(char ch) => getType((int)ch);
        public static int getType(int codePoint) => codePoint < 0 || codePoint > 0x10FFFF ? UNASSIGNED : javaCategory[(int)category(codePoint)];

        private static bool @in(int c, int lo, int hi) => c >= lo && c <= hi;

        public static byte getDirectionality(char ch) => getDirectionality((int)ch);
        public static byte getDirectionality(int c)
        {
            switch (c)
            {
                case 0x202A: return DIRECTIONALITY_LEFT_TO_RIGHT_EMBEDDING;
                case 0x202D: return DIRECTIONALITY_LEFT_TO_RIGHT_OVERRIDE;
                case 0x202B: return DIRECTIONALITY_RIGHT_TO_LEFT_EMBEDDING;
                case 0x202E: return DIRECTIONALITY_RIGHT_TO_LEFT_OVERRIDE;
                case 0x202C: return DIRECTIONALITY_POP_DIRECTIONAL_FORMAT;
                case 0x2066: return DIRECTIONALITY_LEFT_TO_RIGHT_ISOLATE;
                case 0x2067: return DIRECTIONALITY_RIGHT_TO_LEFT_ISOLATE;
                case 0x2068: return DIRECTIONALITY_FIRST_STRONG_ISOLATE;
                case 0x2069: return DIRECTIONALITY_POP_DIRECTIONAL_ISOLATE;
                case 0x200E: return DIRECTIONALITY_LEFT_TO_RIGHT;
                case 0x200F: return DIRECTIONALITY_RIGHT_TO_LEFT;
                case 0x061C: return DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC;
                case 0x000A: case 0x000D: case 0x001C: case 0x001D: case 0x001E: case 0x0085: case 0x2029: return DIRECTIONALITY_PARAGRAPH_SEPARATOR;
                case 0x0009: case 0x000B: case 0x001F: return DIRECTIONALITY_SEGMENT_SEPARATOR;
                case 0x000C: case 0x0020: case 0x1680: case 0x2028: case 0x205F: case 0x3000: return DIRECTIONALITY_WHITESPACE;
                case 0x002B: case 0x002D: case 0x207A: case 0x207B: case 0x208A: case 0x208B: case 0x2212: case 0xFB29: case 0xFE62: case 0xFE63: case 0xFF0B: case 0xFF0D:
                    return DIRECTIONALITY_EUROPEAN_NUMBER_SEPARATOR;
                case 0x002C: case 0x002E: case 0x002F: case 0x003A: case 0x00A0: case 0x060C: case 0x202F: case 0x2044: case 0xFE50: case 0xFE52: case 0xFE55:
                case 0xFF0C: case 0xFF0E: case 0xFF0F: case 0xFF1A:
                    return DIRECTIONALITY_COMMON_NUMBER_SEPARATOR;
                case 0x0023: case 0x0024: case 0x0025: case 0x00B0: case 0x00B1: case 0x0609: case 0x060A: case 0x066A: case 0x212E: case 0x2213:
                case 0xFE5F: case 0xFE69: case 0xFE6A: case 0xFF03: case 0xFF04: case 0xFF05: case 0xFFE0: case 0xFFE1: case 0xFFE5: case 0xFFE6:
                    return DIRECTIONALITY_EUROPEAN_NUMBER_TERMINATOR;
                case 0x00B2: case 0x00B3: case 0x00B9: return DIRECTIONALITY_EUROPEAN_NUMBER;
            }
            if (@in(c, 0x2000, 0x200A)) return DIRECTIONALITY_WHITESPACE;
            if (@in(c, 0x0030, 0x0039) || @in(c, 0x06F0, 0x06F9) || @in(c, 0x2070, 0x2079) || @in(c, 0x2080, 0x2089) || @in(c, 0xFF10, 0xFF19) || @in(c, 0x1D7CE, 0x1D7FF))
                return DIRECTIONALITY_EUROPEAN_NUMBER;
            if (@in(c, 0x0600, 0x0605) || @in(c, 0x0660, 0x0669) || c == 0x066B || c == 0x066C || c == 0x06DD || @in(c, 0x10E60, 0x10E7E))
                return DIRECTIONALITY_ARABIC_NUMBER;
            if (@in(c, 0x00A2, 0x00A5) || @in(c, 0x20A0, 0x20CF) || @in(c, 0x2030, 0x2034)) return DIRECTIONALITY_EUROPEAN_NUMBER_TERMINATOR;
            if (c < 0 || c > 0x10FFFF) return DIRECTIONALITY_UNDEFINED;
            UnicodeCategory cat = category(c);
            if (cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark) return DIRECTIONALITY_NONSPACING_MARK;
            if (cat == UnicodeCategory.Control || cat == UnicodeCategory.Format || c == 0x00AD) return DIRECTIONALITY_BOUNDARY_NEUTRAL;
            bool hebrewLike = @in(c, 0x0590, 0x05FF) || @in(c, 0x07C0, 0x085F) || @in(c, 0xFB1D, 0xFB4F) || @in(c, 0x10800, 0x10FFF) || @in(c, 0x1E800, 0x1EDFF) || @in(c, 0x1EF00, 0x1EFFF);
            bool arabicLike = @in(c, 0x0600, 0x07BF) || @in(c, 0x0860, 0x08FF) || @in(c, 0xFB50, 0xFDFF) || @in(c, 0xFE70, 0xFEFF) || @in(c, 0x1EE00, 0x1EEFF);
            if (cat == UnicodeCategory.OtherNotAssigned) return hebrewLike ? DIRECTIONALITY_RIGHT_TO_LEFT : arabicLike ? DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC : DIRECTIONALITY_UNDEFINED;
            if (hebrewLike) return DIRECTIONALITY_RIGHT_TO_LEFT;
            if (arabicLike) return DIRECTIONALITY_RIGHT_TO_LEFT_ARABIC;
            switch (cat)
            {
                case UnicodeCategory.UppercaseLetter: case UnicodeCategory.LowercaseLetter: case UnicodeCategory.TitlecaseLetter:
                case UnicodeCategory.ModifierLetter: case UnicodeCategory.OtherLetter: case UnicodeCategory.SpacingCombiningMark:
                case UnicodeCategory.DecimalDigitNumber: case UnicodeCategory.LetterNumber: case UnicodeCategory.PrivateUse: case UnicodeCategory.Surrogate:
                    return DIRECTIONALITY_LEFT_TO_RIGHT;
                case UnicodeCategory.SpaceSeparator: return DIRECTIONALITY_WHITESPACE;
                case UnicodeCategory.LineSeparator: return DIRECTIONALITY_WHITESPACE;
                case UnicodeCategory.ParagraphSeparator: return DIRECTIONALITY_PARAGRAPH_SEPARATOR;
                default: return DIRECTIONALITY_OTHER_NEUTRALS;
            }
        }

        // Unicode's Bidi_Mirrored ranges.
        private static readonly int[] mirrored =
        {
            0x28, 0x29, 0x3C, 0x3C, 0x3E, 0x3E, 0x5B, 0x5B, 0x5D, 0x5D, 0x7B, 0x7B, 0x7D, 0x7D, 0xAB, 0xAB, 0xBB, 0xBB,
            0x0F3A, 0x0F3D, 0x169B, 0x169C, 0x2039, 0x203A, 0x2045, 0x2046, 0x207D, 0x207E, 0x208D, 0x208E, 0x2140, 0x2140,
            0x2201, 0x2204, 0x2208, 0x220D, 0x2211, 0x2211, 0x2215, 0x2216, 0x221A, 0x221D, 0x221F, 0x2222, 0x2224, 0x2224,
            0x2226, 0x2226, 0x222B, 0x2233, 0x2239, 0x2239, 0x223B, 0x224C, 0x2252, 0x2255, 0x225F, 0x2260, 0x2262, 0x2262,
            0x2264, 0x226B, 0x226E, 0x228C, 0x228F, 0x2292, 0x2298, 0x2298, 0x22A2, 0x22A3, 0x22A6, 0x22B8, 0x22BE, 0x22BF,
            0x22C9, 0x22CD, 0x22D0, 0x22D1, 0x22D6, 0x22ED, 0x22F0, 0x22FF, 0x2308, 0x230B, 0x2320, 0x2321, 0x2329, 0x232A,
            0x2768, 0x2775, 0x27C0, 0x27C0, 0x27C3, 0x27C6, 0x27C8, 0x27C9, 0x27CB, 0x27CD, 0x27D3, 0x27D6, 0x27DC, 0x27DE,
            0x27E2, 0x27EF, 0x2983, 0x2998, 0x299B, 0x29AF, 0x29B8, 0x29B8, 0x29C0, 0x29C5, 0x29C9, 0x29C9, 0x29CE, 0x29D2,
            0x29D4, 0x29D5, 0x29D8, 0x29DC, 0x29E1, 0x29E1, 0x29E3, 0x29E5, 0x29E8, 0x29E9, 0x29F4, 0x29F9, 0x29FC, 0x29FD,
            0x2A0A, 0x2A1C, 0x2A1E, 0x2A21, 0x2A24, 0x2A24, 0x2A26, 0x2A26, 0x2A29, 0x2A29, 0x2A2B, 0x2A2E, 0x2A34, 0x2A35,
            0x2A3C, 0x2A3E, 0x2A57, 0x2A58, 0x2A64, 0x2A65, 0x2A6A, 0x2A6D, 0x2A6F, 0x2A70, 0x2A73, 0x2A74, 0x2A79, 0x2AA3,
            0x2AA6, 0x2AAD, 0x2AAF, 0x2AD6, 0x2ADC, 0x2ADC, 0x2ADE, 0x2ADE, 0x2AE2, 0x2AE6, 0x2AEC, 0x2AEE, 0x2AF3, 0x2AF3,
            0x2AF7, 0x2AFB, 0x2AFD, 0x2AFD, 0x2BFE, 0x2BFE, 0x2E02, 0x2E05, 0x2E09, 0x2E0A, 0x2E0C, 0x2E0D, 0x2E1C, 0x2E1D,
            0x2E20, 0x2E29, 0x2E55, 0x2E5C, 0x3008, 0x3011, 0x3014, 0x301B, 0xFE59, 0xFE5E, 0xFE64, 0xFE65, 0xFF08, 0xFF09,
            0xFF1C, 0xFF1C, 0xFF1E, 0xFF1E, 0xFF3B, 0xFF3B, 0xFF3D, 0xFF3D, 0xFF5B, 0xFF5B, 0xFF5D, 0xFF5D, 0xFF5F, 0xFF60,
            0xFF62, 0xFF63, 0x1D6DB, 0x1D6DB, 0x1D715, 0x1D715, 0x1D74F, 0x1D74F, 0x1D789, 0x1D789, 0x1D7C3, 0x1D7C3,
        };

        public static bool isMirrored(char ch) => isMirrored((int)ch);
        public static bool isMirrored(int c)
        {
            for (int i = 0; i < mirrored.Length; i += 2)
            {
                if (c < mirrored[i]) return false;
                if (c <= mirrored[i + 1]) return true;
            }
            return false;
        }
    }
}
