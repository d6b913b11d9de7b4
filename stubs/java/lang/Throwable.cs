// Stand-in for java.lang.Throwable as IKVM maps it: a global::System.Exception with Java's cause, suppression and message rules.
using global::System.Collections.Generic;

namespace java.lang
{
    public partial class Throwable : global::System.Exception
    {
        private static readonly object NotSet = new object();
        private object cause = NotSet;
        private readonly List<global::System.Exception> suppressed = new List<global::System.Exception>();
        private readonly string detailMessage;
        private StackTraceElement[] stackTrace;
        // Java records the stack where a Throwable is made; .NET only where it is thrown (and only up to the catch).
        private readonly global::System.Diagnostics.StackTrace constructed = new global::System.Diagnostics.StackTrace(1, false);

        public Throwable() : base(null) { }
        public Throwable(string message) : base(message) { detailMessage = message; }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { detailMessage = message; this.cause = cause; }
        public Throwable(global::System.Exception cause) : base(cause == null ? null : describe(cause), cause)
        {
            detailMessage = cause == null ? null : describe(cause);
            this.cause = cause;
        }
        /// <summary>
        /// enableSuppression and writableStackTrace are ignored in this stub. In Java, passing
        /// false for them makes addSuppressed a no-op and getSuppressed empty, and leaves the stack
        /// trace empty with setStackTrace ignored.
        /// </summary>
        protected Throwable(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace) : this(message, cause) { }
        protected Throwable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public override string Message => getMessage() ?? "";

        public virtual string getMessage() => detailMessage;
        public virtual string getLocalizedMessage() => getMessage();
        public virtual global::System.Exception getCause() => cause == NotSet ? InnerException : (global::System.Exception)cause;
        public virtual global::System.Exception initCause(global::System.Exception cause)
        {
            if (this.cause != NotSet) throw new IllegalStateException("Can't overwrite cause with " + (cause == null ? "a null" : instancehelper_toString(cause)), this);
            if (cause == this) throw new IllegalArgumentException("Self-causation not permitted", this);
            this.cause = cause;
            return this;
        }
        public virtual string toString()
        {
            string m = getLocalizedMessage();
            string name = Class.forType(GetType()).getName();
            return m != null ? name + ": " + m : name;
        }
        public override string ToString() => toString();
        /// <summary>
        /// This stub only returns this. In Java, fillInStackTrace records the current thread's
        /// stack again.
        /// </summary>
        public virtual global::System.Exception fillInStackTrace() => this;
        public void addSuppressed(global::System.Exception e)
        {
            if (e == this) throw new IllegalArgumentException("Self-suppression not permitted", e);
            if (e == null) throw new NullPointerException("Cannot suppress a null exception.");
            suppressed.Add(e);
        }
        public global::System.Exception[] getSuppressed() => suppressed.ToArray();
        /// <summary>
        /// This returns the cached array itself, so a caller's edits show up in later calls. Java
        /// returns a copy.
        /// </summary>
        public virtual StackTraceElement[] getStackTrace() => stackTrace ??= thrownOrConstructed();
        private StackTraceElement[] thrownOrConstructed()
        {
            StackTraceElement[] thrown = StackTraceElement.from(this);
            return thrown.Length > 0 ? thrown : StackTraceElement.from(constructed, true);
        }
        /// <summary>
        /// The array is stored as given, with no copy and no null check. Java copies it and throws
        /// NullPointerException on a null array or element.
        /// </summary>
        public virtual void setStackTrace(StackTraceElement[] st) => stackTrace = st;
        public virtual void printStackTrace() => System.err.print(stackTraceText(this));
        public virtual void printStackTrace(java.io.PrintStream s) => s.print(stackTraceText(this));
        public virtual void printStackTrace(java.io.PrintWriter s) => s.print(stackTraceText(this));

        // Java's printStackTrace text: the exception, its frames and its chain of causes.
        public static string stackTraceText(global::System.Exception e)
        {
            // Unlike Java, each suppressed exception prints as a single line, with no frames or
            // causes. Frames shared with the enclosing trace are not folded into "... n more". A
            // cause seen before ends the output rather than printing a circular-reference note.
            var sb = new global::System.Text.StringBuilder();
            var seen = new HashSet<global::System.Exception>(ReferenceEqualityComparer.Instance);
            string prefix = "";
            for (global::System.Exception x = e; x != null && seen.Add(x); x = instancehelper_getCause(x), prefix = "Caused by: ")
            {
                sb.Append(prefix).Append(instancehelper_toString(x)).Append('\n');
                foreach (StackTraceElement el in instancehelper_getStackTrace(x)) sb.Append("\tat ").Append(el.toString()).Append('\n');
                foreach (global::System.Exception s in instancehelper_getSuppressed(x)) sb.Append("\tSuppressed: ").Append(instancehelper_toString(s)).Append('\n');
            }
            return sb.ToString();
        }

        public static string instancehelper_getMessage(global::System.Exception e) => e is Throwable t ? t.getMessage() : e.Message;
        public static string instancehelper_getLocalizedMessage(global::System.Exception e) => e is Throwable t ? t.getLocalizedMessage() : e.Message;
        public static global::System.Exception instancehelper_getCause(global::System.Exception e) => e is Throwable t ? t.getCause() : e.InnerException;
        public static global::System.Exception instancehelper_initCause(global::System.Exception e, global::System.Exception cause) => e is Throwable t ? t.initCause(cause) : e;
        public static string instancehelper_toString(global::System.Exception e)
        {
            if (e is Throwable t) return t.toString();
            global::System.Exception m = __mapImpl(e);
            string name = m is Throwable ? Class.forType(m.GetType()).getName() : e.GetType().FullName;
            return name + (string.IsNullOrEmpty(e.Message) ? "" : ": " + e.Message);
        }
        // A cause's text without mapping it (mapping wraps it in a new Throwable, whose constructor comes here again).
        private static string describe(global::System.Exception e) => e is Throwable t ? t.toString() : e.GetType().FullName + (string.IsNullOrEmpty(e.Message) ? "" : ": " + e.Message);
        public static void instancehelper_printStackTrace(global::System.Exception e) { if (e is Throwable t) t.printStackTrace(); else System.err.print(stackTraceText(e)); }
        public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintStream s) { if (e is Throwable t) t.printStackTrace(s); else s.print(stackTraceText(e)); }
        public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintWriter s) { if (e is Throwable t) t.printStackTrace(s); else s.print(stackTraceText(e)); }
        public static void instancehelper_addSuppressed(global::System.Exception e, global::System.Exception s)
        {
            if (e is Throwable t) t.addSuppressed(s);
        }
        public static global::System.Exception[] instancehelper_getSuppressed(global::System.Exception e) => e is Throwable t ? t.getSuppressed() : new global::System.Exception[0];
        public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception e) => e is Throwable t ? t.getStackTrace() : StackTraceElement.from(e);
        public static void instancehelper_setStackTrace(global::System.Exception e, StackTraceElement[] st)
        {
            if (e is Throwable t) t.setStackTrace(st);
        }
        public static global::System.Exception instancehelper_fillInStackTrace(global::System.Exception e) => e;

        // IKVM emits this before a throw so that the new throwable skips filling in its stack trace; nothing to do here.
        public static void __suppressFillInStackTrace__() { }
        // Hands a throwable on to a throw statement.
        public static global::System.Exception __unmap__(global::System.Exception e) => e;

        // Maps the .NET runtime's exceptions to the Java exceptions that the code catches.
        public static global::System.Exception __mapImpl(global::System.Exception x) => x switch
        {
            Throwable => x,
            global::System.NullReferenceException => new NullPointerException(x),
            global::System.InvalidCastException => new ClassCastException(x),
            global::System.IndexOutOfRangeException => new ArrayIndexOutOfBoundsException(x),
            global::System.ArgumentOutOfRangeException => new IndexOutOfBoundsException(x),
            global::System.ArrayTypeMismatchException => new ArrayStoreException(x),
            global::System.DivideByZeroException => new ArithmeticException(x),
            global::System.OverflowException => new ArithmeticException(x),
            global::System.OutOfMemoryException => new OutOfMemoryError(x),
            global::System.StackOverflowException => new StackOverflowError(x),
            global::System.Threading.ThreadInterruptedException => new InterruptedException(x),
            global::System.Threading.SynchronizationLockException => new IllegalMonitorStateException(x),
            global::System.TypeInitializationException t => new ExceptionInInitializerError(t.InnerException),
            global::System.Security.SecurityException => new SecurityException(x),
            global::System.NotSupportedException => new UnsupportedOperationException(x),
            global::System.FormatException => new NumberFormatException(x),
            global::System.IO.FileNotFoundException => new java.io.FileNotFoundException(x),
            global::System.IO.DirectoryNotFoundException => new java.io.FileNotFoundException(x),
            global::System.IO.EndOfStreamException => new java.io.EOFException(x),
            global::System.IO.IOException => new java.io.IOException(x),
            global::System.UnauthorizedAccessException => new java.io.IOException(x),
            global::System.ArgumentException => new IllegalArgumentException(x),
            global::System.InvalidOperationException => new IllegalStateException(x),
            _ => x
        };
    }

    public partial class StackTraceElement : Object
    {
        private readonly string declaringClass, methodName, fileName;
        private readonly int lineNumber;

        /// <summary>
        /// There are no null checks here. Java's constructor throws NullPointerException when
        /// declaringClass or methodName is null.
        /// </summary>
        public StackTraceElement(string declaringClass, string methodName, string fileName, int lineNumber)
        {
            this.declaringClass = declaringClass; this.methodName = methodName; this.fileName = fileName; this.lineNumber = lineNumber;
        }

        internal static StackTraceElement[] from(global::System.Exception e) => from(new global::System.Diagnostics.StackTrace(e, true));
        internal static StackTraceElement[] from(global::System.Diagnostics.StackTrace trace, bool skipExceptionConstructors = false)
        {
            var frames = trace.GetFrames() ?? new global::System.Diagnostics.StackFrame[0];
            var list = new List<StackTraceElement>();
            bool leading = skipExceptionConstructors;
            foreach (var f in frames)
            {
                var m = f.GetMethod();
                if (m == null) continue;
                if (leading && m.IsConstructor && typeof(global::System.Exception).IsAssignableFrom(m.DeclaringType)) continue;
                leading = false;
                list.Add(new StackTraceElement(m.DeclaringType?.FullName?.Replace('+', '$') ?? "", m.Name, global::System.IO.Path.GetFileName(f.GetFileName()), f.GetFileLineNumber()));
            }
            return list.ToArray();
        }

        public string getClassName() => declaringClass;
        public string getMethodName() => methodName;
        public string getFileName() => fileName;
        public int getLineNumber() => lineNumber;
        /// <summary>
        /// Unlike Java, a line number of 0 prints the file name alone, where Java prints "File:0".
        /// A line number of -2 is not shown as Native Method.
        /// </summary>
        public override string toString() => declaringClass + "." + methodName + "(" + (fileName == null ? "Unknown Source" : lineNumber > 0 ? fileName + ":" + lineNumber : fileName) + ")";
    }
}
