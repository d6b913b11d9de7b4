// Stand-in for java.security.SecureClassLoader and CodeSource (class loading is .NET's; these keep the Java shape).
namespace java.security
{
    public partial class SecureClassLoader : java.lang.ClassLoader
    {
        protected SecureClassLoader() { }
        protected SecureClassLoader(java.lang.ClassLoader parent) : base(parent) { }
    }

    public partial class CodeSource : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly java.net.URL location;
        private readonly java.security.cert.Certificate[] certs;
        public CodeSource(java.net.URL url, java.security.cert.Certificate[] certs) { location = url; this.certs = certs; }
        public java.net.URL getLocation() => location;
        public java.security.cert.Certificate[] getCertificates() => certs == null ? null : (java.security.cert.Certificate[])certs.Clone();
        /// <summary>
        /// Only the locations are compared; Java also compares the signer certificates.
        /// </summary>
        public override bool equals(object o) => o is CodeSource c && Equals(c.location?.toString(), location?.toString());
        public override int hashCode() => location == null ? 0 : location.hashCode();
        /// <summary>
        /// Given certificates are never printed here.
        /// </summary>
        public override string toString() => "(" + location + " <no signer certificates>)";
    }
}
