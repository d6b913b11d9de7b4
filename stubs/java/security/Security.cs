// Stand-in for java.security's core: MessageDigest, SecureRandom, keys, AccessController, Provider/Security, Principal,
// permissions, Signature and KeyFactory, over System.Security.Cryptography.
using SC = global::System.Security.Cryptography;

namespace java.security
{
    public partial interface Key : java.io.Serializable.__Interface
    {
        string getAlgorithm();
        string getFormat();
        byte[] getEncoded();
    }
    public partial interface PublicKey : Key { }
    public partial interface PrivateKey : Key, javax.security.auth.Destroyable { }
    public partial interface Principal { string getName(); }
    public partial interface PrivilegedAction { object run(); }
    public partial interface PrivilegedExceptionAction { object run(); }
    public partial interface Guard { void checkGuard(object o); }

    // A key held as its encoded form and, for asymmetric keys, the .NET algorithm object.
    internal sealed class NetKey : java.lang.Object, PublicKey, PrivateKey
    {
        internal readonly string alg, format;
        internal readonly byte[] encoded;
        internal readonly SC.AsymmetricAlgorithm net;
        internal readonly bool isPrivate;
        internal NetKey(string alg, string format, byte[] encoded, SC.AsymmetricAlgorithm net, bool isPrivate) { this.alg = alg; this.format = format; this.encoded = encoded; this.net = net; this.isPrivate = isPrivate; }
        public string getAlgorithm() => alg;
        public string getFormat() => format;
        public byte[] getEncoded() => (byte[])encoded?.Clone();
        /// <summary>
        /// Destroying does nothing and isDestroyed stays false, where Java's default destroy throws
        /// DestroyFailedException.
        /// </summary>
        public void destroy() { }
        public bool isDestroyed() => false;
        internal static NetKey of(SC.AsymmetricAlgorithm a, bool priv)
        {
            string alg = a is SC.RSA ? "RSA" : a is SC.ECDsa ? "EC" : a is SC.DSA ? "DSA" : a.SignatureAlgorithm ?? "UNKNOWN";
            return priv ? new NetKey(alg, "PKCS#8", a.ExportPkcs8PrivateKey(), a, true) : new NetKey(alg, "X.509", a.ExportSubjectPublicKeyInfo(), a, false);
        }
    }

    public abstract partial class MessageDigestSpi : java.lang.Object { }

    public abstract partial class MessageDigest : MessageDigestSpi
    {
        private readonly string algorithm;
        protected MessageDigest(string algorithm) { this.algorithm = algorithm; }
        private sealed class Net : MessageDigest
        {
            private readonly SC.HashAlgorithmName name;
            private global::System.IO.MemoryStream buf = new global::System.IO.MemoryStream();
            internal Net(string alg, SC.HashAlgorithmName name) : base(alg) { this.name = name; }
            public override void update(byte input) => buf.WriteByte(input);
            public override void update(byte[] input, int offset, int len) => buf.Write(input, offset, len);
            public override byte[] digest()
            {
                byte[] data = buf.ToArray(); buf = new global::System.IO.MemoryStream();
                using var h = SC.IncrementalHash.CreateHash(name);
                h.AppendData(data);
                return h.GetHashAndReset();
            }
            public override void reset() => buf = new global::System.IO.MemoryStream();
            public override int getDigestLength() => name == SC.HashAlgorithmName.MD5 ? 16 : name == SC.HashAlgorithmName.SHA1 ? 20 : name == SC.HashAlgorithmName.SHA256 ? 32 : name == SC.HashAlgorithmName.SHA384 ? 48 : 64;
            public override object clone() { var c = (Net)MemberwiseClone(); c.buf = new global::System.IO.MemoryStream(buf.ToArray()); return c; }
        }
        /// <summary>
        /// Only these five digests exist here, so names such as SHA-224, SHA-512/256 or SHA3-256
        /// throw NoSuchAlgorithmException where Java provides them.
        /// </summary>
        internal static SC.HashAlgorithmName hashName(string algorithm) => algorithm.ToUpperInvariant().Replace("-", "") switch
        {
            "MD5" => SC.HashAlgorithmName.MD5,
            "SHA" or "SHA1" => SC.HashAlgorithmName.SHA1,
            "SHA256" => SC.HashAlgorithmName.SHA256,
            "SHA384" => SC.HashAlgorithmName.SHA384,
            "SHA512" => SC.HashAlgorithmName.SHA512,
            _ => throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available")
        };
        public static MessageDigest getInstance(string algorithm)
        {
            if (algorithm == null) throw new java.lang.NullPointerException("null algorithm name");
            return new Net(algorithm, hashName(algorithm));
        }
        /// <summary>
        /// The provider argument is ignored; Java throws NoSuchProviderException for one that is
        /// not installed.
        /// </summary>
        public static MessageDigest getInstance(string algorithm, string provider) => getInstance(algorithm);
        public static MessageDigest getInstance(string algorithm, Provider provider) => getInstance(algorithm);
        public string getAlgorithm() => algorithm;
        public Provider getProvider() => Security.__default;
        public abstract void update(byte input);
        public virtual void update(byte[] input) => update(input, 0, input.Length);
        public abstract void update(byte[] input, int offset, int len);
        public virtual void update(java.nio.ByteBuffer input) { byte[] b = new byte[input.remaining()]; input.get(b); update(b); }
        public abstract byte[] digest();
        public virtual byte[] digest(byte[] input) { update(input); return digest(); }
        public virtual int digest(byte[] buf, int offset, int len)
        {
            byte[] d = digest();
            if (len < d.Length) throw new DigestException("partial digests not returned");
            global::System.Array.Copy(d, 0, buf, offset, d.Length);
            return d.Length;
        }
        public abstract void reset();
        public abstract int getDigestLength();
        public static bool isEqual(byte[] digesta, byte[] digestb)
        {
            if (digesta == digestb) return true;
            if (digesta == null || digestb == null) return false;
            return SC.CryptographicOperations.FixedTimeEquals(digesta, digestb);
        }
        public override string toString() => algorithm + " Message Digest from IKVM";
    }

    public partial class SecureRandom : java.util.Random
    {
        private readonly string algorithm;
        public SecureRandom() { algorithm = "NativePRNG"; }
        /// <summary>
        /// The seed is discarded; Java uses it to seed the generator.
        /// </summary>
        public SecureRandom(byte[] seed) : this() { }
        private SecureRandom(string alg) { algorithm = alg; }
        public static SecureRandom getInstance(string algorithm)
        {
            // A null name fails here with NoSuchAlgorithmException, where Java throws
            // NullPointerException, and every accepted name gives the same system generator.
            switch (algorithm?.ToUpperInvariant())
            {
                case "SHA1PRNG": case "NATIVEPRNG": case "NATIVEPRNGBLOCKING": case "NATIVEPRNGNONBLOCKING": case "DRBG": case "WINDOWS-PRNG": return new SecureRandom(algorithm);
            }
            throw new NoSuchAlgorithmException(algorithm + " SecureRandom not available");
        }
        public static SecureRandom getInstance(string algorithm, string provider) => getInstance(algorithm);
        public static SecureRandom getInstanceStrong() => new SecureRandom("NativePRNGBlocking");
        public virtual string getAlgorithm() => algorithm;
        /// <summary>
        /// Seeds are ignored, so a SHA1PRNG seeded before first use never gives the repeatable
        /// output it gives in Java.
        /// </summary>
        public virtual void setSeed(byte[] seed) { }
        public override void setSeed(long seed) { }
        public override void nextBytes(byte[] bytes) => SC.RandomNumberGenerator.Fill(bytes);
        public virtual byte[] generateSeed(int numBytes) => SC.RandomNumberGenerator.GetBytes(numBytes);
        public static byte[] getSeed(int numBytes) => SC.RandomNumberGenerator.GetBytes(numBytes);
        protected override int next(int bits)
        {
            int v = SC.RandomNumberGenerator.GetInt32(int.MinValue, int.MaxValue) ^ (SC.RandomNumberGenerator.GetInt32(0, 2) << 31);
            return (int)((uint)v >> (32 - bits));
        }
    }

    public sealed partial class AccessController : java.lang.Object
    {
        private AccessController() { }
        public static object doPrivileged(PrivilegedAction action) => action.run();
        public static object doPrivileged(PrivilegedAction action, ikvm.@internal.CallerID callerID) => action.run();
        public static object doPrivileged(PrivilegedAction action, AccessControlContext context) => action.run();
        public static object doPrivileged(PrivilegedExceptionAction action) => runChecked(action);
        public static object doPrivileged(PrivilegedExceptionAction action, ikvm.@internal.CallerID callerID) => runChecked(action);
        public static object doPrivileged(PrivilegedExceptionAction action, AccessControlContext context) => runChecked(action);
        private static object runChecked(PrivilegedExceptionAction action)
        {
            try { return action.run(); }
            catch (java.lang.RuntimeException) { throw; }
            catch (java.lang.Error) { throw; }
            catch (java.lang.Exception e) { throw new PrivilegedActionException(e); }
        }
        public static AccessControlContext getContext() => new AccessControlContext();
        /// <summary>
        /// Every permission passes here; Java checks it against the current context and throws
        /// AccessControlException when it is not granted.
        /// </summary>
        public static void checkPermission(Permission perm) { }
    }
    public sealed partial class AccessControlContext : java.lang.Object
    {
        internal AccessControlContext() { }
        public void checkPermission(Permission perm) { }
    }

    public abstract partial class Permission : java.lang.Object, Guard, java.io.Serializable.__Interface
    {
        private readonly string name;
        protected Permission(string name) { this.name = name; }
        public void checkGuard(object o) { }
        public abstract bool implies(Permission permission);
        public string getName() => name;
        public abstract string getActions();
        public virtual PermissionCollection newPermissionCollection() => null;
        public override string toString() => "(\"" + GetType().FullName + "\" \"" + name + "\"" + (string.IsNullOrEmpty(getActions()) ? "" : " \"" + getActions() + "\"") + ")";
    }
    public abstract partial class PermissionCollection : java.lang.Object, java.io.Serializable.__Interface
    {
        private bool readOnly;
        public abstract void add(Permission permission);
        public abstract bool implies(Permission permission);
        public abstract java.util.Enumeration elements();
        public virtual void setReadOnly() => readOnly = true;
        public virtual bool isReadOnly() => readOnly;
    }
    public sealed partial class Permissions : PermissionCollection
    {
        private readonly global::System.Collections.Generic.List<Permission> perms = new global::System.Collections.Generic.List<Permission>();
        public override void add(Permission permission) { if (isReadOnly()) throw new java.lang.SecurityException("attempt to add a Permission to a readonly Permissions object"); lock (perms) perms.Add(permission); }
        public override bool implies(Permission permission) { lock (perms) return perms.Exists(p => p.implies(permission)); }
        public override java.util.Enumeration elements() { lock (perms) return new java.net.URLClassLoader.__Enum(perms.ToArray()); }
    }
    public sealed partial class AllPermission : Permission
    {
        public AllPermission() : base("<all permissions>") { }
        public AllPermission(string name, string actions) : this() { }
        public override bool implies(Permission p) => true;
        public override string getActions() => "<all actions>";
    }

    public partial class Provider : java.lang.Object
    {
        private readonly string name, info;
        private readonly double version;
        private readonly global::System.Collections.Generic.Dictionary<string, string> props = new global::System.Collections.Generic.Dictionary<string, string>();
        protected Provider(string name, double version, string info) { this.name = name; this.version = version; this.info = info; }
        protected Provider(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public virtual string getName() => name;
        public virtual double getVersion() => version;
        public virtual string getInfo() => info;
        /// <summary>
        /// Keys and values are cast to string, so a non-string value throws InvalidCastException,
        /// where Java's Provider stores any object.
        /// </summary>
        public virtual object put(object key, object value) { lock (props) { props.TryGetValue((string)key, out var old); props[(string)key] = (string)value; return old; } }
        public virtual object get(object key) { lock (props) return props.TryGetValue((string)key, out var v) ? v : null; }
        public virtual string getProperty(string key) => (string)get(key);
        public virtual Service getService(string type, string algorithm)
        {
            // The lookup is exact and Alg.Alias entries are not followed, unlike Java, which
            // matches algorithm names without regard to case and resolves aliases.
            string cls = getProperty(type + "." + algorithm);
            return cls == null ? null : new Service(this, type, algorithm, cls);
        }
        public virtual java.util.Set getServices()
        {
            var s = new java.util.LinkedHashSet();
            foreach (var x in __services()) s.add(x);
            return java.util.Collections.unmodifiableSet(s);
        }
        internal global::System.Collections.Generic.List<Service> __services()
        {
            var r = new global::System.Collections.Generic.List<Service>();
            lock (props) foreach (var kv in props) { int d = kv.Key.IndexOf('.'); if (d > 0 && kv.Key.IndexOf(' ') < 0) r.Add(new Service(this, kv.Key.Substring(0, d), kv.Key.Substring(d + 1), kv.Value)); }
            return r;
        }
        public override string toString() => name + " version " + version;

        public partial class Service : java.lang.Object
        {
            private readonly Provider provider; private readonly string type, algorithm, className;
            public Service(Provider provider, string type, string algorithm, string className) { this.provider = provider; this.type = type; this.algorithm = algorithm; this.className = className; }
            public string getType() => type;
            public string getAlgorithm() => algorithm;
            public string getClassName() => className;
            public Provider getProvider() => provider;
            /// <summary>
            /// The parameter is ignored; Java passes it to types that take one, such as CertStore,
            /// and rejects a non-null one for the rest.
            /// </summary>
            public virtual object newInstance(object constructorParameter)
            {
                try { return java.lang.Class.forName(className).newInstance(); }
                catch (java.lang.ReflectiveOperationException e) { throw new NoSuchAlgorithmException("Error constructing implementation (algorithm: " + algorithm + ", provider: " + provider.getName() + ", class: " + className + ")", e); }
            }
            public override string toString() => provider.getName() + ": " + type + "." + algorithm + " -> " + className;
        }
    }

    public sealed partial class Security : java.lang.Object
    {
        private Security() { }
        internal static readonly Provider __default = new NetProvider();
        private sealed class NetProvider : Provider
        {
            internal NetProvider() : base("SunNet", 1.8, ".NET cryptography")
            {
                // The class names are empty, so newInstance on these services throws
                // NoSuchAlgorithmException, where Java's built-in services return an
                // implementation.
                foreach (var a in new[] { "MD5", "SHA-1", "SHA-256", "SHA-384", "SHA-512" }) put("MessageDigest." + a, "");
                foreach (var a in new[] { "PKCS12", "JKS" }) put("KeyStore." + a, "");
                foreach (var a in new[] { "AES", "RSA", "DES", "DESede" }) put("Cipher." + a, "");
            }
        }
        private static readonly global::System.Collections.Generic.List<Provider> providers = new global::System.Collections.Generic.List<Provider> { __default };
        /// <summary>
        /// Starts empty, so getProperty gives null for keys that Java reads from its java.security
        /// file, such as keystore.type.
        /// </summary>
        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, string> props = new global::System.Collections.Concurrent.ConcurrentDictionary<string, string>();
        public static Provider[] getProviders() { lock (providers) return providers.ToArray(); }
        public static Provider getProvider(string name) { lock (providers) return providers.Find(p => p.getName() == name); }
        public static int addProvider(Provider provider) => insertProviderAt(provider, 0);
        public static int insertProviderAt(Provider provider, int position)
        {
            lock (providers)
            {
                if (providers.Exists(p => p.getName() == provider.getName())) return -1;
                int i = position <= 0 || position > providers.Count ? providers.Count : position - 1;
                providers.Insert(i, provider);
                return i + 1;
            }
        }
        public static void removeProvider(string name) { lock (providers) providers.RemoveAll(p => p.getName() == name); }
        public static string getProperty(string key) => props.TryGetValue(key, out var v) ? v : null;
        public static void setProperty(string key, string datum) => props[key] = datum;
        internal static Provider.Service __find(string type, string algorithm)
        {
            foreach (var p in getProviders()) { var s = p.getService(type, algorithm); if (s != null && s.getClassName().Length > 0) return s; }
            return null;
        }
    }

    public abstract partial class SignatureSpi : java.lang.Object { }

    public partial class Signature : SignatureSpi
    {
        private readonly string algorithm;
        private NetKey key;
        private global::System.IO.MemoryStream data = new global::System.IO.MemoryStream();
        protected Signature(string algorithm) { this.algorithm = algorithm; }
        public static Signature getInstance(string algorithm)
        {
            string a = algorithm.ToUpperInvariant();
            // Names without WITH, such as RSASSA-PSS, and NONEwith names fail here, though Java
            // supports them.
            if (!a.Contains("WITH")) throw new NoSuchAlgorithmException(algorithm + " Signature not available");
            MessageDigest.hashName(a.Substring(0, a.IndexOf("WITH")));
            return new Signature(algorithm);
        }
        public static Signature getInstance(string algorithm, string provider) => getInstance(algorithm);
        public string getAlgorithm() => algorithm;
        public void initSign(PrivateKey privateKey) { key = privateKey as NetKey ?? throw new InvalidKeyException("Unsupported key"); data = new global::System.IO.MemoryStream(); }
        public void initSign(PrivateKey privateKey, SecureRandom random) => initSign(privateKey);
        public void initVerify(PublicKey publicKey) { key = publicKey as NetKey ?? throw new InvalidKeyException("Unsupported key"); data = new global::System.IO.MemoryStream(); }
        /// <summary>
        /// Java also rejects a certificate whose critical key usage excludes digital signatures; no
        /// such check is made here.
        /// </summary>
        public void initVerify(java.security.cert.Certificate certificate) => initVerify(certificate.getPublicKey());
        /// <summary>
        /// Updates are accepted before any init, where Java throws SignatureException.
        /// </summary>
        public void update(byte b) => data.WriteByte(b);
        public void update(byte[] b) => data.Write(b, 0, b.Length);
        public void update(byte[] b, int off, int len) => data.Write(b, off, len);
        private SC.HashAlgorithmName hash() { string a = algorithm.ToUpperInvariant(); return MessageDigest.hashName(a.Substring(0, a.IndexOf("WITH"))); }
        public byte[] sign()
        {
            if (key == null || !key.isPrivate) throw new SignatureException("object not initialized for signing");
            byte[] d = data.ToArray(); data = new global::System.IO.MemoryStream();
            return key.net switch
            {
                SC.RSA r => r.SignData(d, hash(), algorithm.ToUpperInvariant().Contains("PSS") ? SC.RSASignaturePadding.Pss : SC.RSASignaturePadding.Pkcs1),
                SC.ECDsa e => e.SignData(d, hash(), SC.DSASignatureFormat.Rfc3279DerSequence),
                SC.DSA s => s.SignData(d, hash(), SC.DSASignatureFormat.Rfc3279DerSequence),
                _ => throw new SignatureException("Unsupported key " + key.alg)
            };
        }
        public bool verify(byte[] signature)
        {
            if (key == null) throw new SignatureException("object not initialized for verification");
            byte[] d = data.ToArray(); data = new global::System.IO.MemoryStream();
            return key.net switch
            {
                SC.RSA r => r.VerifyData(d, signature, hash(), algorithm.ToUpperInvariant().Contains("PSS") ? SC.RSASignaturePadding.Pss : SC.RSASignaturePadding.Pkcs1),
                SC.ECDsa e => e.VerifyData(d, signature, hash(), SC.DSASignatureFormat.Rfc3279DerSequence),
                SC.DSA s => s.VerifyData(d, signature, hash(), SC.DSASignatureFormat.Rfc3279DerSequence),
                _ => throw new SignatureException("Unsupported key " + key.alg)
            };
        }
        public override string toString() => "Signature object: " + algorithm + (key == null ? "<not initialized>" : key.isPrivate ? "<initialized for signing>" : "<initialized for verifying>");
    }

    public partial class KeyFactory : java.lang.Object
    {
        private readonly string algorithm;
        private KeyFactory(string algorithm) { this.algorithm = algorithm; }
        public static KeyFactory getInstance(string algorithm)
        {
            switch (algorithm.ToUpperInvariant()) { case "RSA": case "EC": case "DSA": return new KeyFactory(algorithm); }
            throw new NoSuchAlgorithmException(algorithm + " KeyFactory not available");
        }
        public string getAlgorithm() => algorithm;
        private SC.AsymmetricAlgorithm make() => algorithm.ToUpperInvariant() switch { "RSA" => SC.RSA.Create(), "EC" => SC.ECDsa.Create(), _ => SC.DSA.Create() };
        public PrivateKey generatePrivate(java.security.spec.KeySpec keySpec)
        {
            // Only encoded specs are read; Java also builds keys from specs such as
            // RSAPrivateKeySpec.
            if (!(keySpec is java.security.spec.PKCS8EncodedKeySpec p)) throw new java.security.spec.InvalidKeySpecException("Only PKCS8EncodedKeySpec supported");
            var a = make();
            try { a.ImportPkcs8PrivateKey(p.getEncoded(), out _); } catch (SC.CryptographicException e) { throw new java.security.spec.InvalidKeySpecException(e.Message); }
            return NetKey.of(a, true);
        }
        public PublicKey generatePublic(java.security.spec.KeySpec keySpec)
        {
            if (!(keySpec is java.security.spec.X509EncodedKeySpec p)) throw new java.security.spec.InvalidKeySpecException("Only X509EncodedKeySpec supported");
            var a = make();
            try { a.ImportSubjectPublicKeyInfo(p.getEncoded(), out _); } catch (SC.CryptographicException e) { throw new java.security.spec.InvalidKeySpecException(e.Message); }
            return NetKey.of(a, false);
        }
    }
}

namespace java.security.spec
{
    public partial interface KeySpec { }
    public partial interface AlgorithmParameterSpec { }
    public abstract partial class EncodedKeySpec : java.lang.Object, KeySpec
    {
        private readonly byte[] encoded;
        protected EncodedKeySpec(byte[] encodedKey) { encoded = (byte[])encodedKey.Clone(); }
        public virtual byte[] getEncoded() => (byte[])encoded.Clone();
        public abstract string getFormat();
    }
    public partial class PKCS8EncodedKeySpec : EncodedKeySpec
    {
        public PKCS8EncodedKeySpec(byte[] encodedKey) : base(encodedKey) { }
        public override string getFormat() => "PKCS#8";
    }
    public partial class X509EncodedKeySpec : EncodedKeySpec
    {
        public X509EncodedKeySpec(byte[] encodedKey) : base(encodedKey) { }
        public override string getFormat() => "X.509";
    }
}

namespace java.security.interfaces
{
    public partial interface RSAKey { java.math.BigInteger getModulus(); }
    public partial interface DSAKey { DSAParams getParams(); }
    public partial interface DSAParams { java.math.BigInteger getP(); java.math.BigInteger getQ(); java.math.BigInteger getG(); }
}

namespace javax.security.auth
{
    public partial interface Destroyable
    {
        void destroy();
        bool isDestroyed();
    }
}
