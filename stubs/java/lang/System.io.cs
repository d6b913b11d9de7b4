// Stand-in for java.lang.System's standard streams (out/err/in and their setters), over the process's console streams.
namespace java.lang
{
    public sealed partial class System
    {
        public static java.io.PrintStream @out = new java.io.PrintStream(java.io.OutputStream.__fromStream(global::System.Console.OpenStandardOutput()), true);
        public static java.io.PrintStream err = new java.io.PrintStream(java.io.OutputStream.__fromStream(global::System.Console.OpenStandardError()), true);
        public static java.io.InputStream @in = new java.io.BufferedInputStream(java.io.InputStream.__fromStream(global::System.Console.OpenStandardInput()));

        public static void setOut(java.io.PrintStream s) => @out = s;
        public static void setErr(java.io.PrintStream s) => err = s;
        public static void setIn(java.io.InputStream s) => @in = s;
        public static java.io.Console console() => java.io.Console.__get();
    }
}
