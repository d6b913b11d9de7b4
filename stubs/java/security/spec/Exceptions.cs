// Stand-in for the java.security.spec exceptions.
namespace java.security.spec
{
    public partial class InvalidKeySpecException : java.security.GeneralSecurityException
    {
        public InvalidKeySpecException() { }
        public InvalidKeySpecException(string msg) : base(msg) { }
        public InvalidKeySpecException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidKeySpecException(global::System.Exception cause) : base(cause) { }
    }
    public partial class InvalidParameterSpecException : java.security.GeneralSecurityException
    {
        public InvalidParameterSpecException() { }
        public InvalidParameterSpecException(string msg) : base(msg) { }
        public InvalidParameterSpecException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidParameterSpecException(global::System.Exception cause) : base(cause) { }
    }
}
