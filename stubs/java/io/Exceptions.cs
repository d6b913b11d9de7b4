// Stand-in for the java.io exceptions.
namespace java.io
{
    public partial class InterruptedIOException : IOException
    {
        public InterruptedIOException() { }
        public InterruptedIOException(string message) : base(message) { }
        public int bytesTransferred;
    }
    public partial class CharConversionException : IOException
    {
        public CharConversionException() { }
        public CharConversionException(string message) : base(message) { }
    }
    public partial class UTFDataFormatException : IOException
    {
        public UTFDataFormatException() { }
        public UTFDataFormatException(string message) : base(message) { }
    }
    public partial class SyncFailedException : IOException
    {
        public SyncFailedException() { }
        public SyncFailedException(string message) : base(message) { }
    }
    public partial class ObjectStreamException : IOException
    {
        public ObjectStreamException() { }
        public ObjectStreamException(string message) : base(message) { }
        protected ObjectStreamException(string message, global::System.Exception cause) : base(message, cause) { }
        protected ObjectStreamException(global::System.Exception cause) : base(cause) { }
    }
    public partial class InvalidClassException : ObjectStreamException
    {
        public InvalidClassException() { }
        public InvalidClassException(string message) : base(message) { }
        public InvalidClassException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidClassException(global::System.Exception cause) : base(cause) { }
        public string classname;
        public InvalidClassException(string cname, string reason) : base(reason) { classname = cname; }
        public override string getMessage() => classname == null ? base.getMessage() : classname + "; " + base.getMessage();
    }
    public partial class InvalidObjectException : ObjectStreamException
    {
        public InvalidObjectException() { }
        public InvalidObjectException(string message) : base(message) { }
    }
    public partial class NotActiveException : ObjectStreamException
    {
        public NotActiveException() { }
        public NotActiveException(string message) : base(message) { }
    }
    public partial class NotSerializableException : ObjectStreamException
    {
        public NotSerializableException() { }
        public NotSerializableException(string message) : base(message) { }
    }
    public partial class OptionalDataException : ObjectStreamException
    {
        public OptionalDataException() { }
        public OptionalDataException(string message) : base(message) { }
    }
    public partial class StreamCorruptedException : ObjectStreamException
    {
        public StreamCorruptedException() { }
        public StreamCorruptedException(string message) : base(message) { }
    }
    public partial class WriteAbortedException : ObjectStreamException
    {
        public WriteAbortedException() { }
        public WriteAbortedException(string message) : base(message) { }
        /// <summary>
        /// The cause's text is not added to the message here; Java's WriteAbortedException appends
        /// "; " and the detail exception to getMessage.
        /// </summary>
        public WriteAbortedException(string message, global::System.Exception cause) : base(message, cause) { }
        public WriteAbortedException(global::System.Exception cause) : base(cause) { }
    }
    public partial class UncheckedIOException : java.lang.RuntimeException
    {
        /// <summary>
        /// A null cause is accepted here; Java's UncheckedIOException throws NullPointerException
        /// when the cause is null.
        /// </summary>
        public UncheckedIOException(string message, IOException cause) : base(message, cause) { }
        public UncheckedIOException(IOException cause) : base(cause) { }
        public new IOException getCause() => (IOException)base.getCause();
    }
}
