// Stand-in for java.lang.String's Charset overloads (getBytes(Charset), new String(bytes, Charset)), next to java.nio.charset.
namespace java.lang
{
    public sealed partial class String
    {
        public static byte[] instancehelper_getBytes(string s, java.nio.charset.Charset cs) => cs.__encoding.GetBytes(s);
        public static string newhelper(byte[] bytes, java.nio.charset.Charset cs) => cs.__encoding.GetString(bytes);
        public static string newhelper(byte[] bytes, int offset, int length, java.nio.charset.Charset cs) => cs.__encoding.GetString(bytes, offset, length);
    }
}
