// Stand-in for the java.security.cert exceptions.
namespace java.security.cert
{
    public partial class CertificateException : java.security.GeneralSecurityException
    {
        public CertificateException() { }
        public CertificateException(string msg) : base(msg) { }
        public CertificateException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertificateException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CRLException : java.security.GeneralSecurityException
    {
        public CRLException() { }
        public CRLException(string msg) : base(msg) { }
        public CRLException(string message, global::System.Exception cause) : base(message, cause) { }
        public CRLException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertPathValidatorException : java.security.GeneralSecurityException
    {
        public CertPathValidatorException() { }
        public CertPathValidatorException(string msg) : base(msg) { }
        public CertPathValidatorException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertPathValidatorException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertStoreException : java.security.GeneralSecurityException
    {
        public CertStoreException() { }
        public CertStoreException(string msg) : base(msg) { }
        public CertStoreException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertStoreException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertificateEncodingException : CertificateException
    {
        public CertificateEncodingException() { }
        public CertificateEncodingException(string msg) : base(msg) { }
        public CertificateEncodingException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertificateEncodingException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertificateExpiredException : CertificateException
    {
        public CertificateExpiredException() { }
        public CertificateExpiredException(string msg) : base(msg) { }
        /// <summary>
        /// Java gives this exception only a no-argument and a message constructor, so these two
        /// cause-taking constructors exist only here.
        /// </summary>
        public CertificateExpiredException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertificateExpiredException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertificateNotYetValidException : CertificateException
    {
        public CertificateNotYetValidException() { }
        public CertificateNotYetValidException(string msg) : base(msg) { }
        /// <summary>
        /// Java gives this exception only a no-argument and a message constructor, so these two
        /// cause-taking constructors exist only here.
        /// </summary>
        public CertificateNotYetValidException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertificateNotYetValidException(global::System.Exception cause) : base(cause) { }
    }
    public partial class CertificateParsingException : CertificateException
    {
        public CertificateParsingException() { }
        public CertificateParsingException(string msg) : base(msg) { }
        public CertificateParsingException(string message, global::System.Exception cause) : base(message, cause) { }
        public CertificateParsingException(global::System.Exception cause) : base(cause) { }
    }
}
