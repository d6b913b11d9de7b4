namespace cytanor.report.util
{
    /// <summary>
    /// Base64 (RFC 4648, standard alphabet, padded) for embedded pictures and converter replies.
    /// </summary>
    public class Base64 : java.lang.Object
    {
        /// <summary>
        /// The Base64 text of the bytes, as ASCII bytes without line breaks.
        /// </summary>
        public static byte[] encodeBytesToBytes(byte[] source)
        {
            return System.Text.Encoding.ASCII.GetBytes(System.Convert.ToBase64String(source));
        }

        /// <summary>
        /// The bytes of Base64 text; white space (line breaks) is skipped.
        /// </summary>
        public static byte[] decode(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (!char.IsWhiteSpace(c))
                {
                    sb.Append(c);
                }
            }
            try
            {
                return System.Convert.FromBase64String(sb.ToString());
            }
            catch (System.FormatException e)
            {
                throw new java.lang.IllegalArgumentException(e.Message);
            }
        }

        private Base64()
        {
        }
    }
}
