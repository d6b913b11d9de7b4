// Stand-in for javax.xml.bind.DatatypeConverter (base64/hex lexical forms).
namespace javax.xml.bind
{
    public sealed partial class DatatypeConverter : java.lang.Object
    {
        private DatatypeConverter() { }

        public static string printBase64Binary(byte[] val)
        {
            if (val == null) throw new java.lang.IllegalArgumentException();
            return global::System.Convert.ToBase64String(val);
        }

        public static byte[] parseBase64Binary(string lexicalXSDBase64Binary)
        {
            var sb = new global::System.Text.StringBuilder(lexicalXSDBase64Binary.Length);
            foreach (char c in lexicalXSDBase64Binary)
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '+' || c == '/' || c == '=') sb.Append(c);
            while (sb.Length % 4 != 0) sb.Append('=');
            try { return global::System.Convert.FromBase64String(sb.ToString()); }
            catch (global::System.FormatException) { return new byte[0]; }
        }

        public static string printHexBinary(byte[] val)
        {
            if (val == null) throw new java.lang.IllegalArgumentException();
            return global::System.Convert.ToHexString(val);
        }

        public static byte[] parseHexBinary(string lexicalXSDHexBinary)
        {
            if (lexicalXSDHexBinary.Length % 2 != 0) throw new java.lang.IllegalArgumentException("hexBinary needs to be even-length: " + lexicalXSDHexBinary);
            try { return global::System.Convert.FromHexString(lexicalXSDHexBinary); }
            catch (global::System.FormatException) { throw new java.lang.IllegalArgumentException("contains illegal character for hexBinary: " + lexicalXSDHexBinary); }
        }
    }
}
