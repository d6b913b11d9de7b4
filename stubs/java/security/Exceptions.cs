// Stand-in for the java.security exceptions.
namespace java.security
{
    public partial class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string msg) : base(msg) { }
        public GeneralSecurityException(string message, global::System.Exception cause) : base(message, cause) { }
        public GeneralSecurityException(global::System.Exception cause) : base(cause) { }
    }
    public partial class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException() { }
        public NoSuchAlgorithmException(string msg) : base(msg) { }
        public NoSuchAlgorithmException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchAlgorithmException(global::System.Exception cause) : base(cause) { }
    }
    public partial class KeyStoreException : GeneralSecurityException
    {
        public KeyStoreException() { }
        public KeyStoreException(string msg) : base(msg) { }
        public KeyStoreException(string message, global::System.Exception cause) : base(message, cause) { }
        public KeyStoreException(global::System.Exception cause) : base(cause) { }
    }
    public partial class KeyManagementException : KeyException
    {
        public KeyManagementException() { }
        public KeyManagementException(string msg) : base(msg) { }
        public KeyManagementException(string message, global::System.Exception cause) : base(message, cause) { }
        public KeyManagementException(global::System.Exception cause) : base(cause) { }
    }
    public partial class UnrecoverableEntryException : GeneralSecurityException
    {
        public UnrecoverableEntryException() { }
        public UnrecoverableEntryException(string msg) : base(msg) { }
        public UnrecoverableEntryException(string message, global::System.Exception cause) : base(message, cause) { }
        public UnrecoverableEntryException(global::System.Exception cause) : base(cause) { }
    }
    public partial class InvalidAlgorithmParameterException : GeneralSecurityException
    {
        public InvalidAlgorithmParameterException() { }
        public InvalidAlgorithmParameterException(string msg) : base(msg) { }
        public InvalidAlgorithmParameterException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidAlgorithmParameterException(global::System.Exception cause) : base(cause) { }
    }
    public partial class SignatureException : GeneralSecurityException
    {
        public SignatureException() { }
        public SignatureException(string msg) : base(msg) { }
        public SignatureException(string message, global::System.Exception cause) : base(message, cause) { }
        public SignatureException(global::System.Exception cause) : base(cause) { }
    }
    public partial class NoSuchProviderException : GeneralSecurityException
    {
        public NoSuchProviderException() { }
        public NoSuchProviderException(string msg) : base(msg) { }
        public NoSuchProviderException(string message, global::System.Exception cause) : base(message, cause) { }
        public NoSuchProviderException(global::System.Exception cause) : base(cause) { }
    }
    public partial class DigestException : GeneralSecurityException
    {
        public DigestException() { }
        public DigestException(string msg) : base(msg) { }
        public DigestException(string message, global::System.Exception cause) : base(message, cause) { }
        public DigestException(global::System.Exception cause) : base(cause) { }
    }
    public partial class KeyException : GeneralSecurityException
    {
        public KeyException() { }
        public KeyException(string msg) : base(msg) { }
        public KeyException(string message, global::System.Exception cause) : base(message, cause) { }
        public KeyException(global::System.Exception cause) : base(cause) { }
    }
    public partial class InvalidKeyException : KeyException
    {
        public InvalidKeyException() { }
        public InvalidKeyException(string msg) : base(msg) { }
        public InvalidKeyException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidKeyException(global::System.Exception cause) : base(cause) { }
    }
    public partial class UnrecoverableKeyException : UnrecoverableEntryException
    {
        public UnrecoverableKeyException() { }
        public UnrecoverableKeyException(string msg) : base(msg) { }
        public UnrecoverableKeyException(string message, global::System.Exception cause) : base(message, cause) { }
        public UnrecoverableKeyException(global::System.Exception cause) : base(cause) { }
    }
    public partial class PrivilegedActionException : java.lang.Exception
    {
        public PrivilegedActionException(global::System.Exception exception) : base(null, exception) { }
        public virtual global::System.Exception getException() => getCause();
        /// <summary>
        /// The class name is fixed, so a subclass still prints this one, whereas Java's toString
        /// prints the runtime class name before the cause.
        /// </summary>
        public override string toString() { var c = getCause(); return c != null ? "java.security.PrivilegedActionException: " + java.lang.Throwable.instancehelper_toString(c) : "java.security.PrivilegedActionException"; }
    }
    public partial class AccessControlException : java.lang.SecurityException
    {
        public AccessControlException() { }
        public AccessControlException(string msg) : base(msg) { }
        public AccessControlException(string message, global::System.Exception cause) : base(message, cause) { }
        public AccessControlException(global::System.Exception cause) : base(cause) { }
    }
    public partial class ProviderException : java.lang.SecurityException
    {
        public ProviderException() { }
        public ProviderException(string msg) : base(msg) { }
        public ProviderException(string message, global::System.Exception cause) : base(message, cause) { }
        public ProviderException(global::System.Exception cause) : base(cause) { }
    }
    public partial class InvalidParameterException : java.lang.IllegalArgumentException
    {
        public InvalidParameterException() { }
        public InvalidParameterException(string msg) : base(msg) { }
        public InvalidParameterException(string message, global::System.Exception cause) : base(message, cause) { }
        public InvalidParameterException(global::System.Exception cause) : base(cause) { }
    }
}
