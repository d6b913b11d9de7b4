// Stand-in for java.lang.Character: the boxed char and its Unicode queries, handed on to .NET's Unicode tables.
using global::System.Globalization;

namespace java.lang
{
    public sealed partial class Character : Object, java.io.Serializable.__Interface, Comparable
    {
        public const char MIN_VALUE = '\u0000';
        public const char MAX_VALUE = '\uffff';
        public const int MIN_RADIX = 2, MAX_RADIX = 36;
        public const int MIN_SUPPLEMENTARY_CODE_POINT = 0x10000;
        public static readonly Class TYPE = typeof(char);
        private readonly char value;

        public Character(char value) { this.value = value; }
        public static Character valueOf(char c) => new Character(c);
        public char charValue() => value;

        public static bool isWhitespace(char c) => isWhitespace((int)c);
        public static bool isWhitespace(int c) =>
            c == ' ' || (c >= 0x09 && c <= 0x0d) || (c >= 0x1c && c <= 0x1f) ||
            (c != 0x00a0 && c != 0x2007 && c != 0x202f && c < 0x10000 && char.IsWhiteSpace((char)c) && CharUnicodeInfo.GetUnicodeCategory((char)c) != UnicodeCategory.Control);
        public static bool isSpaceChar(char c) => CharUnicodeInfo.GetUnicodeCategory(c) is UnicodeCategory.SpaceSeparator or UnicodeCategory.LineSeparator or UnicodeCategory.ParagraphSeparator;
        public static bool isDigit(char c) => char.IsDigit(c);
        public static bool isDigit(int c) => c < 0x10000 ? char.IsDigit((char)c) : CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.DecimalDigitNumber;
        public static bool isLetter(char c) => char.IsLetter(c);
        public static bool isLetter(int c) => c < 0x10000 ? char.IsLetter((char)c) : char.IsLetter(char.ConvertFromUtf32(c), 0);
        public static bool isLetterOrDigit(char c) => char.IsLetterOrDigit(c);
        public static bool isLetterOrDigit(int c) => isLetter(c) || isDigit(c);
        public static bool isLowerCase(char c) => char.IsLower(c);
        /// <summary>
        /// For a supplementary code point this gives false, where Java also reports supplementary
        /// lowercase letters, such as the mathematical alphanumeric ones, as lowercase; the same
        /// holds for isUpperCase(int) below.
        /// </summary>
        public static bool isLowerCase(int c) => c < 0x10000 && char.IsLower((char)c);
        public static bool isUpperCase(char c) => char.IsUpper(c);
        public static bool isUpperCase(int c) => c < 0x10000 && char.IsUpper((char)c);
        public static bool isTitleCase(char c) => CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.TitlecaseLetter;
        public static bool isISOControl(char c) => c <= 0x1f || (c >= 0x7f && c <= 0x9f);
        public static bool isISOControl(int c) => c <= 0x1f || (c >= 0x7f && c <= 0x9f);
        public static bool isHighSurrogate(char c) => char.IsHighSurrogate(c);
        public static bool isLowSurrogate(char c) => char.IsLowSurrogate(c);
        public static bool isSurrogate(char c) => char.IsSurrogate(c);
        public static bool isSupplementaryCodePoint(int c) => c >= 0x10000 && c <= 0x10ffff;
        public static bool isValidCodePoint(int c) => c >= 0 && c <= 0x10ffff;
        /// <summary>
        /// Only letters, '_' and '$' start an identifier here. Java also accepts letter numbers,
        /// other currency symbols and other connector punctuation.
        /// </summary>
        public static bool isJavaIdentifierStart(char c) => char.IsLetter(c) || c == '_' || c == '$';
        public static bool isJavaIdentifierPart(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';
        public static int toCodePoint(char high, char low) => char.ConvertToUtf32(high, low);
        public static char[] toChars(int codePoint) => char.ConvertFromUtf32(codePoint).ToCharArray();
        public static int charCount(int codePoint) => codePoint >= 0x10000 ? 2 : 1;
        public static int codePointAt(char[] a, int index) =>
            char.IsHighSurrogate(a[index]) && index + 1 < a.Length && char.IsLowSurrogate(a[index + 1]) ? char.ConvertToUtf32(a[index], a[index + 1]) : a[index];
        public static char toLowerCase(char c) => char.ToLowerInvariant(c);
        /// <summary>
        /// A supplementary code point comes back unchanged here, where Java maps it, for example
        /// the Deseret capitals to their small letters; toUpperCase(int) below does the same in
        /// reverse.
        /// </summary>
        public static int toLowerCase(int c) => c < 0x10000 ? char.ToLowerInvariant((char)c) : c;
        public static char toUpperCase(char c) => char.ToUpperInvariant(c);
        public static int toUpperCase(int c) => c < 0x10000 ? char.ToUpperInvariant((char)c) : c;
        /// <summary>
        /// This gives the uppercase form, where Java gives the titlecase form: U+01C6 maps to
        /// U+01C5 in Java but to U+01C4 here.
        /// </summary>
        public static char toTitleCase(char c) => char.ToUpperInvariant(c);
        public static string toString(char c) => c.ToString();
        public static string toString(int codePoint) => char.ConvertFromUtf32(codePoint);
        public static int compare(char a, char b) => a - b;
        public static int hashCode(char c) => c;

        public static int digit(char c, int radix) => digit((int)c, radix);
        public static int digit(int c, int radix)
        {
            if (radix < MIN_RADIX || radix > MAX_RADIX) return -1;
            int d;
            if (c >= '0' && c <= '9') d = c - '0';
            else if (c >= 'a' && c <= 'z') d = c - 'a' + 10;
            else if (c >= 'A' && c <= 'Z') d = c - 'A' + 10;
            else if (c >= 0xff21 && c <= 0xff3a) d = c - 0xff21 + 10;
            else if (c >= 0xff41 && c <= 0xff5a) d = c - 0xff41 + 10;
            else if (c < 0x10000 && char.IsDigit((char)c)) d = (int)char.GetNumericValue((char)c);
            else return -1;
            return d < radix ? d : -1;
        }
        public static char forDigit(int digit, int radix)
        {
            if (digit >= radix || digit < 0 || radix < MIN_RADIX || radix > MAX_RADIX) return '\0';
            return digit < 10 ? (char)('0' + digit) : (char)('a' - 10 + digit);
        }
        public static int getNumericValue(char c)
        {
            int d = digit(c, MAX_RADIX);
            if (d >= 0) return d;
            double v = char.GetNumericValue(c);
            return v < 0 ? -1 : v == global::System.Math.Floor(v) ? (int)v : -2;
        }

        public override bool equals(object o) => o is Character c && c.value == value;
        public override int hashCode() => value;
        public override string toString() => value.ToString();
        public int compareTo(object o) => value - ((Character)o).value;
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
    }
}
