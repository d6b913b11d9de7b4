// Stand-in for java.lang.System's standard streams and security manager slot.
namespace java.lang
{
    public sealed partial class System
    {
        public static java.io.InputStream @in = java.io.InputStream.__fromStream(global::System.Console.OpenStandardInput());
        public static java.io.PrintStream @out = new java.io.PrintStream(java.io.OutputStream.__fromStream(global::System.Console.OpenStandardOutput()), true, "UTF-8");
        public static java.io.PrintStream err = new java.io.PrintStream(java.io.OutputStream.__fromStream(global::System.Console.OpenStandardError()), true, "UTF-8");
        private static volatile SecurityManager security;

        public static void setIn(java.io.InputStream @in) { System.@in = @in; }
        public static void setOut(java.io.PrintStream @out) { System.@out = @out; }
        public static void setErr(java.io.PrintStream err) { System.err = err; }
        public static SecurityManager getSecurityManager() => security;
        public static void setSecurityManager(SecurityManager s) { security = s; }
    }
}
