using System;
using System.Text;

namespace cytanor.lib.util
{
    /// <summary>
    /// Percent-encoding of URL paths and query parameters, always as UTF-8.
    /// </summary>
    public class EncodingFunctions : global::java.lang.Object
    {
        private const string HEX = "0123456789ABCDEF";

        private EncodingFunctions()
        {
        }

        /// <summary>
        /// Encodes a value for a query parameter: everything but letters, digits and "-._~" is
        /// percent-encoded, a space as %20.
        /// </summary>
        public static string encodeUrlParameter(string value)
        {
            return encode(value, "");
        }

        /// <summary>
        /// Encodes a URL path: the slash and the other characters a path segment may hold stay,
        /// everything else (space, %, ?, #, non-ASCII...) is percent-encoded.
        /// </summary>
        public static string encodeUrlPath(string path)
        {
            return encode(path, "/!$&'()*+,;=:@");
        }

        /// <summary>
        /// Encodes a file system path as a URL path: file separators become slashes.
        /// </summary>
        public static string encodeFileUrlPath(string path)
        {
            if (path == null)
            {
                return null;
            }
            return encodeUrlPath(path.Replace(global::java.io.File.separatorChar, '/'));
        }

        /// <summary>
        /// Decodes the percent escapes of a URL path; a plus sign stays a plus sign.
        /// </summary>
        public static string decodeUrlPath(string path)
        {
            return decode(path, false);
        }

        /// <summary>
        /// Decodes a query parameter value: percent escapes, and a plus sign as a space.
        /// </summary>
        public static string decodeUrlParameter(string value)
        {
            return decode(value, true);
        }

        private static bool isUnreserved(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~';
        }

        private static string encode(string value, string keep)
        {
            if (value == null)
            {
                return null;
            }
            StringBuilder sb = null;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (isUnreserved(c) || keep.IndexOf(c) >= 0)
                {
                    sb?.Append(c);
                    continue;
                }
                if (sb == null)
                {
                    sb = new StringBuilder(value.Length + 16);
                    sb.Append(value, 0, i);
                }
                int n = (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1])) ? 2 : 1;
                foreach (byte b in Encoding.UTF8.GetBytes(value.Substring(i, n)))
                {
                    sb.Append('%').Append(HEX[b >> 4]).Append(HEX[b & 15]);
                }
                i += n - 1;
            }
            return (sb == null) ? value : sb.ToString();
        }

        private static int hex(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            return -1;
        }

        private static string decode(string value, bool plusIsSpace)
        {
            if (value == null || (value.IndexOf('%') < 0 && !(plusIsSpace && value.IndexOf('+') >= 0)))
            {
                return value;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            byte[] bytes = new byte[value.Length];
            for (int i = 0; i < value.Length;)
            {
                char c = value[i];
                if (c == '%')
                {
                    int n = 0;
                    while (i + 2 < value.Length + 0 && value[i] == '%' && hex(value[i + 1]) >= 0 && hex(value[i + 2]) >= 0)
                    {
                        bytes[n++] = (byte)((hex(value[i + 1]) << 4) | hex(value[i + 2]));
                        i += 3;
                    }
                    if (n == 0)
                    {
                        throw new global::java.lang.IllegalArgumentException("Illegal escape in URL: " + value);
                    }
                    sb.Append(Encoding.UTF8.GetString(bytes, 0, n));
                    continue;
                }
                sb.Append((plusIsSpace && c == '+') ? ' ' : c);
                i++;
            }
            return sb.ToString();
        }
    }
}
