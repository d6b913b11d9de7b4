// Stand-in for Throwable.printStackTrace to a java.io.PrintStream or PrintWriter.
namespace java.lang
{
    public partial class Throwable
    {
        public virtual void printStackTrace(java.io.PrintStream s) => s.print(stackTraceText(this));
        public virtual void printStackTrace(java.io.PrintWriter s) => s.print(stackTraceText(this));
        public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintStream s)
        {
            if (e is Throwable t) t.printStackTrace(s); else s.print(stackTraceText(e));
        }
        public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintWriter s)
        {
            if (e is Throwable t) t.printStackTrace(s); else s.print(stackTraceText(e));
        }
    }
}
