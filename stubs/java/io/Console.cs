// Stand-in for java.io.Console over System.Console (null when input or output is redirected).
namespace java.io
{
    public sealed partial class Console : java.lang.Object, Flushable
    {
        private static Console instance;
        private readonly PrintWriter pw = new PrintWriter(new OutputStreamWriter(OutputStream.__fromStream(global::System.Console.OpenStandardOutput())), true);
        private readonly Reader r = new InputStreamReader(InputStream.__fromStream(global::System.Console.OpenStandardInput()));
        private Console() { }
        internal static Console __get()
        {
            if (global::System.Console.IsInputRedirected || global::System.Console.IsOutputRedirected) return null;
            return instance ??= new Console();
        }
        public PrintWriter writer() => pw;
        public Reader reader() => r;
        /// <summary>
        /// Never returns null here, even at end of input; Java's readPassword returns null when the
        /// end of the stream is reached.
        /// </summary>
        public Console printf(string format, params object[] args) { pw.printf(format, args); pw.flush(); return this; }
        public Console format(string format, params object[] args) => printf(format, args);
        public string readLine() { pw.flush(); return global::System.Console.ReadLine(); }
        public string readLine(string fmt, params object[] args) { printf(fmt, args); return readLine(); }
        public char[] readPassword()
        {
            pw.flush();
            var sb = new global::System.Text.StringBuilder();
            for (;;)
            {
                var k = global::System.Console.ReadKey(true);
                if (k.Key == global::System.ConsoleKey.Enter) break;
                if (k.Key == global::System.ConsoleKey.Backspace) { if (sb.Length > 0) sb.Length--; }
                else sb.Append(k.KeyChar);
            }
            global::System.Console.WriteLine();
            return sb.ToString().ToCharArray();
        }
        public char[] readPassword(string fmt, params object[] args) { printf(fmt, args); return readPassword(); }
        public void flush() => pw.flush();
    }
}
