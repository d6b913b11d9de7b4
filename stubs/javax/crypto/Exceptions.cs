// Stand-in for the javax.crypto exceptions.
namespace javax.crypto
{
    public partial class NoSuchPaddingException : java.security.GeneralSecurityException
    {
        public NoSuchPaddingException() { }
        public NoSuchPaddingException(string msg) : base(msg) { }
        /// <summary>
        /// Java's javax.crypto exceptions declare only the no-argument and message constructors, so
        /// the cause constructors here and in the classes below have no Java counterpart.
        /// </summary>
        public NoSuchPaddingException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchPaddingException(global::System.Exception cause) : base(cause) { }
    }
    public partial class BadPaddingException : java.security.GeneralSecurityException
    {
        public BadPaddingException() { }
        public BadPaddingException(string msg) : base(msg) { }
        public BadPaddingException(string message, global::System.Exception cause) : base(message, cause) { }
        public BadPaddingException(global::System.Exception cause) : base(cause) { }
    }
    public partial class IllegalBlockSizeException : java.security.GeneralSecurityException
    {
        public IllegalBlockSizeException() { }
        public IllegalBlockSizeException(string msg) : base(msg) { }
        public IllegalBlockSizeException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalBlockSizeException(global::System.Exception cause) : base(cause) { }
    }
    public partial class ShortBufferException : java.security.GeneralSecurityException
    {
        public ShortBufferException() { }
        public ShortBufferException(string msg) : base(msg) { }
        public ShortBufferException(string message, global::System.Exception cause) : base(message, cause) { }
        public ShortBufferException(global::System.Exception cause) : base(cause) { }
    }
    public partial class AEADBadTagException : BadPaddingException
    {
        public AEADBadTagException() { }
        public AEADBadTagException(string msg) : base(msg) { }
        public AEADBadTagException(string message, global::System.Exception cause) : base(message, cause) { }
        public AEADBadTagException(global::System.Exception cause) : base(cause) { }
    }
}
