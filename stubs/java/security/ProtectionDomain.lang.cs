// Stand-in piece (lang group) for java.security.ProtectionDomain and CodeSource until their owner's land: what Class.getProtectionDomain gives.
namespace java.security
{
    public partial class ProtectionDomain : java.lang.Object
    {
        private readonly CodeSource langCodeSource;
        public ProtectionDomain(CodeSource codesource, PermissionCollection permissions) { langCodeSource = codesource; }
        public CodeSource getCodeSource() => langCodeSource;
    }

    public partial class CodeSource : java.lang.Object
    {
        private readonly java.net.URL langLocation;
        public CodeSource(java.net.URL url, java.security.cert.Certificate[] certs) { langLocation = url; }
        public java.net.URL getLocation() => langLocation;
    }

    public abstract partial class PermissionCollection : java.lang.Object { }
}

namespace java.security.cert
{
    public abstract partial class Certificate : java.lang.Object { }
}
