// Stand-in for java.security.cert: Certificate, X509Certificate and CertificateFactory over System.Security.Cryptography.X509Certificates.
using X = global::System.Security.Cryptography.X509Certificates;

namespace java.security.cert
{
    public abstract partial class Certificate : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly string type;
        protected Certificate(string type) { this.type = type; }
        public string getType() => type;
        public abstract byte[] getEncoded();
        public abstract java.security.PublicKey getPublicKey();
        public abstract void verify(java.security.PublicKey key);
        public override bool equals(object o) => o is Certificate c && global::System.Linq.Enumerable.SequenceEqual(c.getEncoded(), getEncoded());
        public override int hashCode() { int h = 0; foreach (byte b in getEncoded()) h = h * 31 + b; return h; }
    }

    public partial interface X509Extension { }

    public abstract partial class X509Certificate : Certificate, X509Extension
    {
        protected X509Certificate() : base("X.509") { }
        public abstract void checkValidity();
        public abstract void checkValidity(java.util.Date date);
        public abstract int getVersion();
        public abstract java.math.BigInteger getSerialNumber();
        public abstract java.security.Principal getIssuerDN();
        public abstract java.security.Principal getSubjectDN();
        public virtual javax.security.auth.x500.X500Principal getIssuerX500Principal() => new javax.security.auth.x500.X500Principal(getIssuerDN().getName());
        public virtual javax.security.auth.x500.X500Principal getSubjectX500Principal() => new javax.security.auth.x500.X500Principal(getSubjectDN().getName());
        public abstract java.util.Date getNotBefore();
        public abstract java.util.Date getNotAfter();
        public abstract string getSigAlgName();
        public abstract int getBasicConstraints();
        public abstract bool[] getKeyUsage();

        internal sealed class __Net : X509Certificate
        {
            internal readonly X.X509Certificate2 c;
            internal __Net(X.X509Certificate2 c) { this.c = c; }
            public override byte[] getEncoded() => c.RawData;
            public override java.security.PublicKey getPublicKey()
            {
                global::System.Security.Cryptography.AsymmetricAlgorithm a = (global::System.Security.Cryptography.AsymmetricAlgorithm)X.RSACertificateExtensions.GetRSAPublicKey(c) ?? (global::System.Security.Cryptography.AsymmetricAlgorithm)X.ECDsaCertificateExtensions.GetECDsaPublicKey(c) ?? X.DSACertificateExtensions.GetDSAPublicKey(c);
                return a == null ? null : java.security.NetKey.of(a, false);
            }
            /// <summary>
            /// The key argument is ignored. Instead of checking the signature against that key, as
            /// Java does, a .NET chain is built for the certificate, with revocation off and
            /// unknown roots and expired dates allowed.
            /// </summary>
            public override void verify(java.security.PublicKey key)
            {
                using var chain = new X.X509Chain();
                chain.ChainPolicy.RevocationMode = X.X509RevocationMode.NoCheck;
                chain.ChainPolicy.VerificationFlags = X.X509VerificationFlags.AllowUnknownCertificateAuthority | X.X509VerificationFlags.IgnoreNotTimeValid;
                if (!chain.Build(c)) throw new java.security.SignatureException("Signature does not match.");
            }
            public override void checkValidity() => checkValidity(new java.util.Date());
            public override void checkValidity(java.util.Date date)
            {
                var t = global::System.DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()).UtcDateTime;
                if (t > c.NotAfter.ToUniversalTime()) throw new CertificateExpiredException("NotAfter: " + c.NotAfter);
                if (t < c.NotBefore.ToUniversalTime()) throw new CertificateNotYetValidException("NotBefore: " + c.NotBefore);
            }
            public override int getVersion() => c.Version;
            public override java.math.BigInteger getSerialNumber() => new java.math.BigInteger(c.SerialNumber, 16);
            public override java.security.Principal getIssuerDN() => new javax.security.auth.x500.X500Principal(c.IssuerName.Name);
            public override java.security.Principal getSubjectDN() => new javax.security.auth.x500.X500Principal(c.SubjectName.Name);
            public override java.util.Date getNotBefore() => new java.util.Date(new global::System.DateTimeOffset(c.NotBefore).ToUnixTimeMilliseconds());
            public override java.util.Date getNotAfter() => new java.util.Date(new global::System.DateTimeOffset(c.NotAfter).ToUnixTimeMilliseconds());
            public override string getSigAlgName() => (c.SignatureAlgorithm.FriendlyName ?? "").Replace("sha", "SHA").Replace("RSA", "withRSA").Replace("ECDSA", "withECDSA");
            public override int getBasicConstraints()
            {
                foreach (var e in c.Extensions) if (e is X.X509BasicConstraintsExtension b && b.CertificateAuthority) return b.HasPathLengthConstraint ? b.PathLengthConstraint : int.MaxValue;
                return -1;
            }
            public override bool[] getKeyUsage()
            {
                foreach (var e in c.Extensions)
                    if (e is X.X509KeyUsageExtension k)
                    {
                        var f = k.KeyUsages;
                        return new[] { f.HasFlag(X.X509KeyUsageFlags.DigitalSignature), f.HasFlag(X.X509KeyUsageFlags.NonRepudiation), f.HasFlag(X.X509KeyUsageFlags.KeyEncipherment),
                            f.HasFlag(X.X509KeyUsageFlags.DataEncipherment), f.HasFlag(X.X509KeyUsageFlags.KeyAgreement), f.HasFlag(X.X509KeyUsageFlags.KeyCertSign),
                            f.HasFlag(X.X509KeyUsageFlags.CrlSign), f.HasFlag(X.X509KeyUsageFlags.EncipherOnly), f.HasFlag(X.X509KeyUsageFlags.DecipherOnly) };
                    }
                return null;
            }
            public override string toString() => c.ToString(true);
        }
    }

    public partial class CertificateFactory : java.lang.Object
    {
        private readonly string type;
        private CertificateFactory(string type) { this.type = type; }
        public static CertificateFactory getInstance(string type)
        {
            // Unlike Java, which looks up an installed provider for any registered type, only
            // "X.509" or "X509" in any letter case is accepted, and anything else throws
            // CertificateException.
            if (!"X.509".Equals(type, global::System.StringComparison.OrdinalIgnoreCase) && !"X509".Equals(type, global::System.StringComparison.OrdinalIgnoreCase)) throw new CertificateException(type + " not found");
            return new CertificateFactory(type);
        }
        /// <summary>
        /// The provider name is ignored in this stub, while Java throws if that provider is not
        /// installed.
        /// </summary>
        public static CertificateFactory getInstance(string type, string provider) => getInstance(type);
        public string getType() => type;
        /// <summary>
        /// All remaining bytes of the stream are read. Java reads one certificate and can leave
        /// later ones in the stream.
        /// </summary>
        public Certificate generateCertificate(java.io.InputStream inStream)
        {
            byte[] b = inStream.readAllBytes();
            try { return new X509Certificate.__Net(X.X509CertificateLoader.LoadCertificate(b)); }
            catch (global::System.Security.Cryptography.CryptographicException e) { throw new CertificateException("Could not parse certificate: " + e.Message, e); }
        }
        /// <summary>
        /// This always throws, while Java returns every certificate found in the stream.
        /// </summary>
        public java.util.Collection generateCertificates(java.io.InputStream inStream) => throw new CertificateException("generateCertificates: use generateCertificate");
    }
}

namespace javax.security.auth.x500
{
    public sealed partial class X500Principal : java.lang.Object, java.security.Principal, java.io.Serializable.__Interface
    {
        public const string RFC1779 = "RFC1779", RFC2253 = "RFC2253", CANONICAL = "CANONICAL";
        private readonly string name;
        /// <summary>
        /// Any non-null string is stored as given, whereas Java parses the name and throws
        /// IllegalArgumentException if it is malformed.
        /// </summary>
        public X500Principal(string name)
        {
            if (name == null) throw new java.lang.NullPointerException("provided null name");
            this.name = name;
        }
        public X500Principal(byte[] name) { this.name = new global::System.Security.Cryptography.X509Certificates.X500DistinguishedName(name).Name; }
        public string getName() => name;
        /// <summary>
        /// Every format except CANONICAL just drops spaces after commas, so RFC1779 output differs
        /// from Java's. Unknown formats do not throw IllegalArgumentException, and CANONICAL is
        /// only lower-cased.
        /// </summary>
        public string getName(string format) => format == CANONICAL ? name.ToLowerInvariant().Replace(", ", ",") : name.Replace(", ", ",");
        public byte[] getEncoded() => new global::System.Security.Cryptography.X509Certificates.X500DistinguishedName(name).RawData;
        public override bool equals(object o) => o is X500Principal p && p.getName(CANONICAL) == getName(CANONICAL);
        public override int hashCode() => java.lang.String.instancehelper_hashCode(getName(CANONICAL));
        public override string toString() => name;
    }
}

namespace java.security.cert
{
    public abstract partial class CRL : java.lang.Object
    {
        private readonly string type;
        protected CRL(string type) { this.type = type; }
        public string getType() => type;
        public abstract bool isRevoked(Certificate cert);
    }
    public abstract partial class X509CRL : CRL, X509Extension
    {
        protected X509CRL() : base("X.509") { }
        public abstract byte[] getEncoded();
        public abstract java.security.Principal getIssuerDN();
        public abstract java.util.Date getThisUpdate();
        public abstract java.util.Date getNextUpdate();
    }
}
