// Stand-in for java.security.ProtectionDomain: what Class.getProtectionDomain gives.
namespace java.security
{
    public partial class ProtectionDomain : java.lang.Object
    {
        private readonly CodeSource langCodeSource;
        /// <summary>
        /// Permissions are dropped here; Java keeps them.
        /// </summary>
        public ProtectionDomain(CodeSource codesource, PermissionCollection permissions) { langCodeSource = codesource; }
        public CodeSource getCodeSource() => langCodeSource;
    }


    public abstract partial class PermissionCollection : java.lang.Object { }
}

namespace java.security.cert
{
    public abstract partial class Certificate : java.lang.Object { }
}
