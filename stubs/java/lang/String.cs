// Stand-in for java.lang.String as IKVM maps it: Java strings are global::System.String; this class holds the static helpers.
using global::System.Text;

namespace java.lang
{
    public sealed partial class String
    {
        private String() { }

        public static int instancehelper_length(string s) => s.Length;
        public static bool instancehelper_isEmpty(string s) => s.Length == 0;
        public static char instancehelper_charAt(string s, int index)
        {
            if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
            return s[index];
        }
        /// <summary>
        /// An index out of range raises .NET's IndexOutOfRangeException here, where Java throws
        /// StringIndexOutOfBoundsException.
        /// </summary>
        public static int instancehelper_codePointAt(string s, int index) =>
            char.IsHighSurrogate(s[index]) && index + 1 < s.Length && char.IsLowSurrogate(s[index + 1]) ? char.ConvertToUtf32(s[index], s[index + 1]) : s[index];

        public static bool instancehelper_equals(string s, object other) => other is string o && string.Equals(s, o, global::System.StringComparison.Ordinal);
        public static bool instancehelper_equalsIgnoreCase(string s, string other) =>
            other != null && s.Length == other.Length && instancehelper_compareToIgnoreCase(s, other) == 0;
        public static int instancehelper_hashCode(string s)
        {
            int h = 0;
            foreach (char c in s) h = 31 * h + c;
            return h;
        }
        public static int instancehelper_compareTo(string s, string other)
        {
            int n = global::System.Math.Min(s.Length, other.Length);
            for (int i = 0; i < n; i++)
                if (s[i] != other[i]) return s[i] - other[i];
            return s.Length - other.Length;
        }
        public static int instancehelper_compareTo(string s, object other) => instancehelper_compareTo(s, (string)other);
        public static int instancehelper_compareToIgnoreCase(string s, string other)
        {
            int n = global::System.Math.Min(s.Length, other.Length);
            for (int i = 0; i < n; i++)
            {
                char a = s[i], b = other[i];
                if (a == b) continue;
                a = char.ToLowerInvariant(char.ToUpperInvariant(a));
                b = char.ToLowerInvariant(char.ToUpperInvariant(b));
                if (a != b) return a - b;
            }
            return s.Length - other.Length;
        }

        public static string instancehelper_substring(string s, int begin)
        {
            if (begin < 0 || begin > s.Length) throw new StringIndexOutOfBoundsException(begin);
            return s.Substring(begin);
        }
        public static string instancehelper_substring(string s, int begin, int end)
        {
            if (begin < 0 || end > s.Length || begin > end) throw new StringIndexOutOfBoundsException("begin " + begin + ", end " + end + ", length " + s.Length);
            return s.Substring(begin, end - begin);
        }
        public static CharSequence instancehelper_subSequence(string s, int begin, int end) => instancehelper_substring(s, begin, end);

        public static int instancehelper_indexOf(string s, int ch) => instancehelper_indexOf(s, ch, 0);
        public static int instancehelper_indexOf(string s, int ch, int from)
        {
            if (from < 0) from = 0;
            if (from >= s.Length) return -1;
            // A negative ch is cast to a char and searched for, so -1 finds U+FFFF, and a value
            // above U+10FFFF makes ConvertFromUtf32 throw; Java returns -1 in both cases.
            if (ch < 0x10000) return s.IndexOf((char)ch, from);
            return s.IndexOf(char.ConvertFromUtf32(ch), from, global::System.StringComparison.Ordinal);
        }
        public static int instancehelper_indexOf(string s, string str) => s.IndexOf(str, global::System.StringComparison.Ordinal);
        public static int instancehelper_indexOf(string s, string str, int from)
        {
            if (from < 0) from = 0;
            if (from > s.Length) return str.Length == 0 ? s.Length : -1;
            return s.IndexOf(str, from, global::System.StringComparison.Ordinal);
        }
        public static int instancehelper_lastIndexOf(string s, int ch) => instancehelper_lastIndexOf(s, ch, s.Length - 1);
        /// <summary>
        /// Only single chars are compared, so a supplementary code point above U+FFFF is never
        /// found, unlike Java, which matches its surrogate pair.
        /// </summary>
        public static int instancehelper_lastIndexOf(string s, int ch, int from)
        {
            if (from >= s.Length) from = s.Length - 1;
            for (int i = from; i >= 0; i--) if (s[i] == ch) return i;
            return -1;
        }
        public static int instancehelper_lastIndexOf(string s, string str) => instancehelper_lastIndexOf(s, str, s.Length);
        public static int instancehelper_lastIndexOf(string s, string str, int from)
        {
            int i = global::System.Math.Min(from, s.Length - str.Length);
            for (; i >= 0; i--)
                if (string.CompareOrdinal(s, i, str, 0, str.Length) == 0) return i;
            return -1;
        }

        public static bool instancehelper_startsWith(string s, string prefix) => s.StartsWith(prefix, global::System.StringComparison.Ordinal);
        public static bool instancehelper_startsWith(string s, string prefix, int offset) =>
            offset >= 0 && offset <= s.Length - prefix.Length && string.CompareOrdinal(s, offset, prefix, 0, prefix.Length) == 0;
        public static bool instancehelper_endsWith(string s, string suffix) => s.EndsWith(suffix, global::System.StringComparison.Ordinal);
        public static bool instancehelper_contains(string s, CharSequence cs) => s.Contains(cs.toString(), global::System.StringComparison.Ordinal);
        public static bool instancehelper_contains(string s, string cs) => s.Contains(cs, global::System.StringComparison.Ordinal);

        /// <summary>
        /// Case mapping uses the invariant culture, not Java's default locale, and lacks Java's
        /// context rules such as final sigma.
        /// </summary>
        public static string instancehelper_toLowerCase(string s) => s.ToLowerInvariant();
        public static string instancehelper_toUpperCase(string s) => s.ToUpperInvariant();
        public static string instancehelper_trim(string s)
        {
            int start = 0, end = s.Length;
            while (start < end && s[start] <= ' ') start++;
            while (end > start && s[end - 1] <= ' ') end--;
            return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
        }
        /// <summary>
        /// char.IsWhiteSpace counts no-break spaces such as U+00A0 as white space, so strip removes
        /// them and isBlank treats them as blank, whereas Java's Character.isWhitespace excludes
        /// them.
        /// </summary>
        public static string instancehelper_strip(string s) => s.Trim();
        public static bool instancehelper_isBlank(string s) => string.IsNullOrWhiteSpace(s);
        public static string instancehelper_intern(string s) => string.Intern(s);
        public static string instancehelper_toString(string s) => s;
        public static string instancehelper_concat(string s, string other) => s + other;
        public static char[] instancehelper_toCharArray(string s) => s.ToCharArray();
        /// <summary>
        /// Bad bounds give ArgumentOutOfRangeException from CopyTo instead of Java's
        /// StringIndexOutOfBoundsException.
        /// </summary>
        public static void instancehelper_getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin) =>
            s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);

        public static string instancehelper_replace(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);
        public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement) =>
            instancehelper_replace(s, target.toString(), replacement.toString());
        public static string instancehelper_replace(string s, string target, string replacement)
        {
            if (target.Length == 0)
            {
                var sb = new global::System.Text.StringBuilder(replacement);
                foreach (char c in s) sb.Append(c).Append(replacement);
                return sb.ToString();
            }
            return s.Replace(target, replacement, global::System.StringComparison.Ordinal);
        }

        public static byte[] instancehelper_getBytes(string s) => Encoding.UTF8.GetBytes(s);
        public static byte[] instancehelper_getBytes(string s, string charsetName) => Charsets.forName(charsetName).GetBytes(s);

        public static string valueOf(object o) => o == null ? "null" : Object.instancehelper_toString(o);
        public static string valueOf(char[] data) => new string(data);
        public static string valueOf(char[] data, int offset, int count) => new string(data, offset, count);
        public static string valueOf(bool b) => b ? "true" : "false";
        public static string valueOf(char c) => c.ToString();
        public static string valueOf(int i) => i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public static string valueOf(long l) => l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public static string valueOf(float f) => Float.toString(f);
        public static string valueOf(double d) => Double.toString(d);
        public static string copyValueOf(char[] data) => new string(data);
        public static string join(CharSequence delimiter, params object[] elements)
        {
            var sb = new global::System.Text.StringBuilder();
            for (int i = 0; i < elements.Length; i++)
            {
                if (i > 0) sb.Append(delimiter.toString());
                sb.Append(valueOf(elements[i]));
            }
            return sb.ToString();
        }

        public static string newhelper() => "";
        public static string newhelper(char[] value) => new string(value);
        public static string newhelper(char[] value, int offset, int count) => new string(value, offset, count);
        public static string newhelper(string s) => s;
        public static string newhelper(StringBuilder sb) => sb.toString();
        public static string newhelper(StringBuffer sb) => sb.toString();
        public static string newhelper(byte[] bytes) => Encoding.UTF8.GetString(bytes);
        public static string newhelper(byte[] bytes, int offset, int length) => Encoding.UTF8.GetString(bytes, offset, length);
        // The deprecated String(byte[] ascii, int hibyte): each char is hibyte in its high byte and the byte in its low byte.
        public static string newhelper(byte[] ascii, int hibyte)
        {
            var chars = new char[ascii.Length];
            for (int i = 0; i < ascii.Length; i++) chars[i] = (char)(((hibyte & 0xff) << 8) | (ascii[i] & 0xff));
            return new string(chars);
        }
        public static string newhelper(byte[] bytes, string charsetName) => Charsets.forName(charsetName).GetString(bytes);
        public static string newhelper(byte[] bytes, int offset, int length, string charsetName) => Charsets.forName(charsetName).GetString(bytes, offset, length);
        public static string newhelper(int[] codePoints, int offset, int count)
        {
            var sb = new global::System.Text.StringBuilder();
            for (int i = offset; i < offset + count; i++) sb.Append(char.ConvertFromUtf32(codePoints[i]));
            return sb.ToString();
        }

        public static readonly java.util.Comparator CASE_INSENSITIVE_ORDER = new CaseInsensitiveComparator();

        private sealed class CaseInsensitiveComparator : Object, java.util.Comparator
        {
            public int compare(object a, object b) => instancehelper_compareToIgnoreCase((string)a, (string)b);
        }
    }

    // Maps Java charset names to .NET encodings (shared by String, the readers/writers and java.nio.charset).
    public static class Charsets
    {
        static Charsets() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        public static Encoding forName(string name)
        {
            string n = name.Trim().ToUpperInvariant().Replace("_", "-");
            switch (n)
            {
                case "UTF8": case "UTF-8": return new UTF8Encoding(false);
                // GetBytes on this encoding writes no byte-order mark, whereas Java's UTF-16
                // encoder starts its output with FE FF.
                case "UTF-16": return new UnicodeEncoding(true, true);
                case "UTF-16BE": case "UNICODEBIGUNMARKED": return new UnicodeEncoding(true, false);
                case "UTF-16LE": case "UNICODELITTLEUNMARKED": return new UnicodeEncoding(false, false);
                case "ISO8859-1": case "ISO-8859-1": case "LATIN1": case "8859-1": return Encoding.Latin1;
                case "ASCII": case "US-ASCII": return Encoding.ASCII;
                case "CP1252": return Encoding.GetEncoding(1252);
            }
            try { return Encoding.GetEncoding(n.StartsWith("CP") ? n.Replace("CP", "windows-") : name); }
            catch (global::System.ArgumentException) { throw new java.io.UnsupportedEncodingException(name); }
        }
    }
}
