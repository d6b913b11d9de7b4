// Stand-in for the java.lang exceptions and errors: the Java hierarchy over java.lang.Throwable.
namespace java.lang
{
    public partial class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        /// <summary>
        /// Java's Exception also has a protected constructor taking enableSuppression and
        /// writableStackTrace flags, which this stub lacks.
        /// </summary>
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
        public Exception(global::System.Exception cause) : base(cause) { }
        protected Exception(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
        public Error(string message, global::System.Exception cause) : base(message, cause) { }
        public Error(global::System.Exception cause) : base(cause) { }
        protected Error(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, global::System.Exception cause) : base(message, cause) { }
        public RuntimeException(global::System.Exception cause) : base(cause) { }
        protected RuntimeException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
        public IllegalArgumentException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalArgumentException(global::System.Exception cause) : base(cause) { }
        protected IllegalArgumentException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
        public IllegalStateException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalStateException(global::System.Exception cause) : base(cause) { }
        protected IllegalStateException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
        /// <summary>
        /// Java's NullPointerException has only the no-argument and message constructors, so this
        /// one and the cause-only one below exist only in this stub.
        /// </summary>
        public NullPointerException(string message, global::System.Exception cause) : base(message, cause) { }
        public NullPointerException(global::System.Exception cause) : base(cause) { }
        protected NullPointerException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException() { }
        public NumberFormatException(string message) : base(message) { }
        /// <summary>
        /// Java's NumberFormatException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public NumberFormatException(string message, global::System.Exception cause) : base(message, cause) { }
        public NumberFormatException(global::System.Exception cause) : base(cause) { }
        protected NumberFormatException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException() { }
        public ReflectiveOperationException(string message) : base(message) { }
        public ReflectiveOperationException(string message, global::System.Exception cause) : base(message, cause) { }
        public ReflectiveOperationException(global::System.Exception cause) : base(cause) { }
        protected ReflectiveOperationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException() { }
        public ClassNotFoundException(string message) : base(message) { }
        public ClassNotFoundException(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's ClassNotFoundException has this message-with-cause constructor but none taking
        /// only a cause, like the one below.
        /// </summary>
        public ClassNotFoundException(global::System.Exception cause) : base(cause) { }
        protected ClassNotFoundException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class InterruptedException : Exception
    {
        public InterruptedException() { }
        public InterruptedException(string message) : base(message) { }
        /// <summary>
        /// Java's InterruptedException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public InterruptedException(string message, global::System.Exception cause) : base(message, cause) { }
        public InterruptedException(global::System.Exception cause) : base(cause) { }
        protected InterruptedException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
        public UnsupportedOperationException(string message, global::System.Exception cause) : base(message, cause) { }
        public UnsupportedOperationException(global::System.Exception cause) : base(cause) { }
        protected UnsupportedOperationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
        public SecurityException(string message, global::System.Exception cause) : base(message, cause) { }
        public SecurityException(global::System.Exception cause) : base(cause) { }
        protected SecurityException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
        /// <summary>
        /// Java's IndexOutOfBoundsException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public IndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        public IndexOutOfBoundsException(global::System.Exception cause) : base(cause) { }
        protected IndexOutOfBoundsException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public ArrayIndexOutOfBoundsException() { }
        public ArrayIndexOutOfBoundsException(string message) : base(message) { }
        public ArrayIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        public ArrayIndexOutOfBoundsException(global::System.Exception cause) : base(cause) { }
        protected ArrayIndexOutOfBoundsException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public StringIndexOutOfBoundsException() { }
        public StringIndexOutOfBoundsException(string message) : base(message) { }
        public StringIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        public StringIndexOutOfBoundsException(global::System.Exception cause) : base(cause) { }
        protected StringIndexOutOfBoundsException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
        public CloneNotSupportedException(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's CloneNotSupportedException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public CloneNotSupportedException(global::System.Exception cause) : base(cause) { }
        protected CloneNotSupportedException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class LinkageError : Error
    {
        public LinkageError() { }
        public LinkageError(string message) : base(message) { }
        public LinkageError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's LinkageError has a message-with-cause constructor but none taking only a cause,
        /// like this one.
        /// </summary>
        public LinkageError(global::System.Exception cause) : base(cause) { }
        protected LinkageError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IncompatibleClassChangeError : LinkageError
    {
        public IncompatibleClassChangeError() { }
        public IncompatibleClassChangeError(string message) : base(message) { }
        public IncompatibleClassChangeError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's IncompatibleClassChangeError takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public IncompatibleClassChangeError(global::System.Exception cause) : base(cause) { }
        protected IncompatibleClassChangeError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NoSuchFieldError : IncompatibleClassChangeError
    {
        public NoSuchFieldError() { }
        public NoSuchFieldError(string message) : base(message) { }
        public NoSuchFieldError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's NoSuchFieldError takes no cause, so both cause constructors here are stub-only.
        /// </summary>
        public NoSuchFieldError(global::System.Exception cause) : base(cause) { }
        protected NoSuchFieldError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NoSuchMethodError : IncompatibleClassChangeError
    {
        public NoSuchMethodError() { }
        public NoSuchMethodError(string message) : base(message) { }
        public NoSuchMethodError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's NoSuchMethodError takes no cause, so both cause constructors here are stub-only.
        /// </summary>
        public NoSuchMethodError(global::System.Exception cause) : base(cause) { }
        protected NoSuchMethodError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class AbstractMethodError : IncompatibleClassChangeError
    {
        public AbstractMethodError() { }
        public AbstractMethodError(string message) : base(message) { }
        public AbstractMethodError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's AbstractMethodError takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public AbstractMethodError(global::System.Exception cause) : base(cause) { }
        protected AbstractMethodError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NoClassDefFoundError : LinkageError
    {
        public NoClassDefFoundError() { }
        public NoClassDefFoundError(string message) : base(message) { }
        public NoClassDefFoundError(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's NoClassDefFoundError takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public NoClassDefFoundError(global::System.Exception cause) : base(cause) { }
        protected NoClassDefFoundError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class VirtualMachineError : Error
    {
        public VirtualMachineError() { }
        public VirtualMachineError(string message) : base(message) { }
        public VirtualMachineError(string message, global::System.Exception cause) : base(message, cause) { }
        public VirtualMachineError(global::System.Exception cause) : base(cause) { }
        protected VirtualMachineError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class OutOfMemoryError : VirtualMachineError
    {
        public OutOfMemoryError() { }
        public OutOfMemoryError(string message) : base(message) { }
        /// <summary>
        /// Java's OutOfMemoryError takes no cause, so both cause constructors here are stub-only.
        /// </summary>
        public OutOfMemoryError(string message, global::System.Exception cause) : base(message, cause) { }
        public OutOfMemoryError(global::System.Exception cause) : base(cause) { }
        protected OutOfMemoryError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class StackOverflowError : VirtualMachineError
    {
        public StackOverflowError() { }
        public StackOverflowError(string message) : base(message) { }
        /// <summary>
        /// Java's StackOverflowError takes no cause, so both cause constructors here are stub-only.
        /// </summary>
        public StackOverflowError(string message, global::System.Exception cause) : base(message, cause) { }
        public StackOverflowError(global::System.Exception cause) : base(cause) { }
        protected StackOverflowError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class InternalError : VirtualMachineError
    {
        public InternalError() { }
        public InternalError(string message) : base(message) { }
        public InternalError(string message, global::System.Exception cause) : base(message, cause) { }
        public InternalError(global::System.Exception cause) : base(cause) { }
        protected InternalError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IllegalAccessException : ReflectiveOperationException
    {
        public IllegalAccessException() { }
        public IllegalAccessException(string message) : base(message) { }
        public IllegalAccessException(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's IllegalAccessException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public IllegalAccessException(global::System.Exception cause) : base(cause) { }
        protected IllegalAccessException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class InstantiationException : ReflectiveOperationException
    {
        public InstantiationException() { }
        public InstantiationException(string message) : base(message) { }
        public InstantiationException(string message, global::System.Exception cause) : base(message, cause) { }
        /// <summary>
        /// Java's InstantiationException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public InstantiationException(global::System.Exception cause) : base(cause) { }
        protected InstantiationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException() { }
        public NoSuchFieldException(string message) : base(message) { }
        /// <summary>
        /// Java's NoSuchFieldException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public NoSuchFieldException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchFieldException(global::System.Exception cause) : base(cause) { }
        protected NoSuchFieldException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NoSuchMethodException : ReflectiveOperationException
    {
        public NoSuchMethodException() { }
        public NoSuchMethodException(string message) : base(message) { }
        /// <summary>
        /// Java's NoSuchMethodException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public NoSuchMethodException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchMethodException(global::System.Exception cause) : base(cause) { }
        protected NoSuchMethodException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ClassCastException : RuntimeException
    {
        public ClassCastException() { }
        public ClassCastException(string message) : base(message) { }
        /// <summary>
        /// Java's ClassCastException takes no cause, so both cause constructors here are stub-only.
        /// </summary>
        public ClassCastException(string message, global::System.Exception cause) : base(message, cause) { }
        public ClassCastException(global::System.Exception cause) : base(cause) { }
        protected ClassCastException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ArithmeticException : RuntimeException
    {
        public ArithmeticException() { }
        public ArithmeticException(string message) : base(message) { }
        /// <summary>
        /// Java's ArithmeticException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public ArithmeticException(string message, global::System.Exception cause) : base(message, cause) { }
        public ArithmeticException(global::System.Exception cause) : base(cause) { }
        protected ArithmeticException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ArrayStoreException : RuntimeException
    {
        public ArrayStoreException() { }
        public ArrayStoreException(string message) : base(message) { }
        /// <summary>
        /// Java's ArrayStoreException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public ArrayStoreException(string message, global::System.Exception cause) : base(message, cause) { }
        public ArrayStoreException(global::System.Exception cause) : base(cause) { }
        protected ArrayStoreException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }
        public NegativeArraySizeException(string message) : base(message) { }
        /// <summary>
        /// Java's NegativeArraySizeException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public NegativeArraySizeException(string message, global::System.Exception cause) : base(message, cause) { }
        public NegativeArraySizeException(global::System.Exception cause) : base(cause) { }
        protected NegativeArraySizeException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IllegalThreadStateException : IllegalArgumentException
    {
        public IllegalThreadStateException() { }
        public IllegalThreadStateException(string message) : base(message) { }
        /// <summary>
        /// Java's IllegalThreadStateException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public IllegalThreadStateException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalThreadStateException(global::System.Exception cause) : base(cause) { }
        protected IllegalThreadStateException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class IllegalMonitorStateException : RuntimeException
    {
        public IllegalMonitorStateException() { }
        public IllegalMonitorStateException(string message) : base(message) { }
        /// <summary>
        /// Java's IllegalMonitorStateException takes no cause, so both cause constructors here are
        /// stub-only.
        /// </summary>
        public IllegalMonitorStateException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalMonitorStateException(global::System.Exception cause) : base(cause) { }
        protected IllegalMonitorStateException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class ExceptionInInitializerError : LinkageError
    {
        public ExceptionInInitializerError() { }
        public ExceptionInInitializerError(string message) : base(message) { }
        /// <summary>
        /// Java's ExceptionInInitializerError has a cause-only constructor but none taking both a
        /// message and a cause.
        /// </summary>
        public ExceptionInInitializerError(string message, global::System.Exception cause) : base(message, cause) { }
        public ExceptionInInitializerError(global::System.Exception cause) : base(cause) { }
        protected ExceptionInInitializerError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class AssertionError : Error
    {
        public AssertionError() { }
        /// <summary>
        /// Public here, while Java's AssertionError(String) is private, so Java code passing a
        /// string binds to the Object overload instead; the message comes out the same.
        /// </summary>
        public AssertionError(string message) : base(message) { }
        public AssertionError(string message, global::System.Exception cause) : base(message, cause) { }
        public AssertionError(global::System.Exception cause) : base(cause) { }
        protected AssertionError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

}
namespace java.lang
{
    public partial class IndexOutOfBoundsException { public IndexOutOfBoundsException(int index) : base("Index out of range: " + index) { } }
    public partial class ArrayIndexOutOfBoundsException { public ArrayIndexOutOfBoundsException(int index) : base("Array index out of range: " + index) { } }
    public partial class StringIndexOutOfBoundsException { public StringIndexOutOfBoundsException(int index) : base("String index out of range: " + index) { } }
    public partial class AssertionError
    {
        public AssertionError(object detail) : base(String.valueOf(detail), detail as global::System.Exception) { }
        public AssertionError(bool detail) : base(String.valueOf(detail)) { }
        public AssertionError(int detail) : base(String.valueOf(detail)) { }
        public AssertionError(long detail) : base(String.valueOf(detail)) { }
    }
}
