// Stand-in for the java.io exceptions.
namespace java.io
{
    public partial class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception cause) : base(message, cause) { }
        public IOException(System.Exception cause) : base(cause) { }
        protected IOException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string message) : base(message) { }
        public UnsupportedEncodingException(string message, System.Exception cause) : base(message, cause) { }
        public UnsupportedEncodingException(System.Exception cause) : base(cause) { }
        protected UnsupportedEncodingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
        public FileNotFoundException(string message, System.Exception cause) : base(message, cause) { }
        public FileNotFoundException(System.Exception cause) : base(cause) { }
        protected FileNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class EOFException : IOException
    {
        public EOFException() { }
        public EOFException(string message) : base(message) { }
        public EOFException(string message, System.Exception cause) : base(message, cause) { }
        public EOFException(System.Exception cause) : base(cause) { }
        protected EOFException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

}