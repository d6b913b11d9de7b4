namespace cytanor.report.util
{
    /// <summary>
    /// URL decoding of request parameters and resource paths: "%xx" escapes are bytes of the given
    /// encoding (UTF-8 when none is given), "+" is a space in form data. An escape that is not two
    /// hex digits stays as written.
    /// </summary>
    public class ServerUtils : java.lang.Object
    {
        /// <summary>
        /// Decodes form data ("+" is a space) as UTF-8.
        /// </summary>
        public static string decode(string s)
        {
            return decode(s, null, true);
        }

        public static string decode(string s, string encoding, bool plusIsSpace)
        {
            if (s == null || (s.IndexOf('%') < 0 && (!plusIsSpace || s.IndexOf('+') < 0)))
            {
                return s;
            }
            System.Text.Encoding charset = encoding == null ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding(encoding);
            System.Text.StringBuilder result = new System.Text.StringBuilder(s.Length);
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '%' && IsHex(s, i + 1) && IsHex(s, i + 2))
                {
                    bytes.Add((byte)System.Convert.ToInt32(s.Substring(i + 1, 2), 16));
                    i += 3;
                    continue;
                }
                if (bytes.Count > 0)
                {
                    result.Append(charset.GetString(bytes.ToArray()));
                    bytes.Clear();
                }
                result.Append(c == '+' && plusIsSpace ? ' ' : c);
                i++;
            }
            if (bytes.Count > 0)
            {
                result.Append(charset.GetString(bytes.ToArray()));
            }
            return result.ToString();
        }

        private static bool IsHex(string s, int index)
        {
            return index < s.Length && System.Uri.IsHexDigit(s[index]);
        }

        private ServerUtils()
        {
        }
    }
}
