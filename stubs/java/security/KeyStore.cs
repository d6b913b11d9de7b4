// Stand-in for java.security.KeyStore and KeyStoreSpi: PKCS12 over .NET's X509 loader, JKS read from its Java format,
// and KeyStore types of other registered providers.
using X = global::System.Security.Cryptography.X509Certificates;

namespace java.security
{
    public abstract partial class KeyStoreSpi : java.lang.Object
    {
        public abstract Key engineGetKey(string alias, char[] password);
        public abstract java.security.cert.Certificate[] engineGetCertificateChain(string alias);
        public abstract java.security.cert.Certificate engineGetCertificate(string alias);
        public abstract java.util.Date engineGetCreationDate(string alias);
        public abstract void engineSetKeyEntry(string alias, Key key, char[] password, java.security.cert.Certificate[] chain);
        public abstract void engineSetKeyEntry(string alias, byte[] key, java.security.cert.Certificate[] chain);
        public abstract void engineSetCertificateEntry(string alias, java.security.cert.Certificate cert);
        public abstract void engineDeleteEntry(string alias);
        public abstract java.util.Enumeration engineAliases();
        public abstract bool engineContainsAlias(string alias);
        public abstract int engineSize();
        public abstract bool engineIsKeyEntry(string alias);
        public abstract bool engineIsCertificateEntry(string alias);
        public abstract string engineGetCertificateAlias(java.security.cert.Certificate cert);
        public abstract void engineStore(java.io.OutputStream stream, char[] password);
        public abstract void engineLoad(java.io.InputStream stream, char[] password);
    }

    // In-memory key store entries, filled from PKCS12 or JKS data.
    internal sealed class MemoryKeyStore : KeyStoreSpi
    {
        private sealed class Entry { internal Key key; internal java.security.cert.Certificate[] chain; internal java.security.cert.Certificate cert; internal long created; }
        private readonly global::System.Collections.Generic.SortedDictionary<string, Entry> entries = new global::System.Collections.Generic.SortedDictionary<string, Entry>(global::System.StringComparer.Ordinal);
        private readonly string type;
        private X.X509Certificate2Collection pkcs12;
        internal MemoryKeyStore(string type) { this.type = type; }
        private Entry get(string alias) => alias != null && entries.TryGetValue(alias.ToLowerInvariant(), out var e) ? e : null;
        /// <summary>
        /// The password is never checked, so a wrong one still gives the key, where Java throws
        /// UnrecoverableKeyException.
        /// </summary>
        public override Key engineGetKey(string alias, char[] password) => get(alias)?.key;
        public override java.security.cert.Certificate[] engineGetCertificateChain(string alias) => (java.security.cert.Certificate[])get(alias)?.chain?.Clone();
        public override java.security.cert.Certificate engineGetCertificate(string alias) { var e = get(alias); return e == null ? null : e.cert ?? e.chain?[0]; }
        public override java.util.Date engineGetCreationDate(string alias) { var e = get(alias); return e == null ? null : new java.util.Date(e.created); }
        /// <summary>
        /// The password is ignored and the key is kept as given, where Java protects a stored key
        /// with that password.
        /// </summary>
        public override void engineSetKeyEntry(string alias, Key key, char[] password, java.security.cert.Certificate[] chain) => entries[alias.ToLowerInvariant()] = new Entry { key = key, chain = chain, created = java.lang.System.currentTimeMillis() };
        /// <summary>
        /// Java's JKS store accepts an already protected key here; this stub always throws.
        /// </summary>
        public override void engineSetKeyEntry(string alias, byte[] key, java.security.cert.Certificate[] chain) => throw new KeyStoreException("Protected key entries are not supported");
        public override void engineSetCertificateEntry(string alias, java.security.cert.Certificate cert)
        {
            var e = get(alias);
            if (e != null && e.key != null) throw new KeyStoreException("Cannot overwrite own certificate");
            entries[alias.ToLowerInvariant()] = new Entry { cert = cert, created = java.lang.System.currentTimeMillis() };
        }
        public override void engineDeleteEntry(string alias) => entries.Remove(alias.ToLowerInvariant());
        public override java.util.Enumeration engineAliases() => new java.net.URLClassLoader.__Enum(global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Cast<object>(entries.Keys)));
        public override bool engineContainsAlias(string alias) => get(alias) != null;
        public override int engineSize() => entries.Count;
        public override bool engineIsKeyEntry(string alias) => get(alias)?.key != null;
        public override bool engineIsCertificateEntry(string alias) { var e = get(alias); return e != null && e.key == null; }
        public override string engineGetCertificateAlias(java.security.cert.Certificate cert)
        {
            foreach (var kv in entries) { var c = kv.Value.cert ?? kv.Value.chain?[0]; if (c != null && c.equals(cert)) return kv.Key; }
            return null;
        }
        public override void engineStore(java.io.OutputStream stream, char[] password)
        {
            var col = new X.X509Certificate2Collection();
            foreach (var kv in entries)
            {
                var c = kv.Value.cert ?? kv.Value.chain?[0];
                if (c is java.security.cert.X509Certificate.__Net n)
                {
                    var x = n.c;
                    if (kv.Value.key is NetKey k && k.isPrivate)
                        x = k.net switch
                        {
                            global::System.Security.Cryptography.RSA r => X.RSACertificateExtensions.CopyWithPrivateKey(x, r),
                            global::System.Security.Cryptography.ECDsa e => X.ECDsaCertificateExtensions.CopyWithPrivateKey(x, e),
                            _ => x
                        };
                    x.FriendlyName = kv.Key;
                    col.Add(x);
                }
            }
            // The output is always PKCS12, even for a store made as JKS or JCEKS, where Java
            // writes that type's own format.
            byte[] data = col.Export(X.X509ContentType.Pkcs12, password == null ? null : new string(password));
            stream.write(data, 0, data.Length);
        }
        public override void engineLoad(java.io.InputStream stream, char[] password)
        {
            entries.Clear();
            if (stream == null) return;
            byte[] data = stream.readAllBytes();
            // JKS data is read whatever type the store was made as, and its closing integrity hash
            // is neither read nor checked against the password as Java does.
            if (data.Length >= 4 && data[0] == 0xFE && data[1] == 0xED && data[2] == 0xFE && data[3] == 0xED) { loadJks(data); return; }
            try
            {
                pkcs12 = X.X509CertificateLoader.LoadPkcs12Collection(data, password == null ? null : new string(password), X.X509KeyStorageFlags.Exportable | X.X509KeyStorageFlags.EphemeralKeySet);
            }
            catch (global::System.Security.Cryptography.CryptographicException e)
            {
                throw new java.io.IOException("keystore password was incorrect", new UnrecoverableKeyException(e.Message));
            }
            int n = 0;
            foreach (var c in pkcs12)
            {
                string alias = string.IsNullOrEmpty(c.FriendlyName) ? (c.HasPrivateKey ? (n++).ToString() : c.Thumbprint) : c.FriendlyName;
                var cert = new java.security.cert.X509Certificate.__Net(c);
                if (c.HasPrivateKey)
                {
                    global::System.Security.Cryptography.AsymmetricAlgorithm key = (global::System.Security.Cryptography.AsymmetricAlgorithm)X.RSACertificateExtensions.GetRSAPrivateKey(c) ?? X.ECDsaCertificateExtensions.GetECDsaPrivateKey(c);
                    var chain = new global::System.Collections.Generic.List<java.security.cert.Certificate> { cert };
                    using (var ch = new X.X509Chain())
                    {
                        ch.ChainPolicy.ExtraStore.AddRange(pkcs12);
                        ch.ChainPolicy.RevocationMode = X.X509RevocationMode.NoCheck;
                        ch.ChainPolicy.VerificationFlags = X.X509VerificationFlags.AllFlags;
                        ch.Build(c);
                        for (int i = 1; i < ch.ChainElements.Count; i++) chain.Add(new java.security.cert.X509Certificate.__Net(ch.ChainElements[i].Certificate));
                    }
                    entries[alias.ToLowerInvariant()] = new Entry { key = key == null ? null : NetKey.of(key, true), chain = chain.ToArray(), created = java.lang.System.currentTimeMillis() };
                }
                else if (!entries.ContainsKey(alias.ToLowerInvariant())) entries[alias.ToLowerInvariant()] = new Entry { cert = cert, created = java.lang.System.currentTimeMillis() };
            }
        }

        // The JKS format: magic, version, count, then private-key entries (tag 1, protected with Sun's key protector) and
        // trusted certificate entries (tag 2). Trusted certificates are read; protected keys are kept out (their cipher is Sun's own).
        private void loadJks(byte[] data)
        {
            var @in = new java.io.DataInputStream(new java.io.ByteArrayInputStream(data));
            @in.readInt();
            int version = @in.readInt();
            int count = @in.readInt();
            for (int i = 0; i < count; i++)
            {
                int tag = @in.readInt();
                string alias = @in.readUTF();
                long date = @in.readLong();
                if (tag == 1)
                {
                    byte[] key = new byte[@in.readInt()]; @in.readFully(key);
                    int chainLen = @in.readInt();
                    var chain = new java.security.cert.Certificate[chainLen];
                    for (int j = 0; j < chainLen; j++) chain[j] = readCert(@in, version);
                    // The protected key bytes are dropped, so such an entry has no key: getKey
                    // gives null, isKeyEntry gives false and isCertificateEntry gives true, unlike
                    // Java, which sees a key entry.
                    entries[alias.ToLowerInvariant()] = new Entry { chain = chain, created = date };
                }
                else if (tag == 2) entries[alias.ToLowerInvariant()] = new Entry { cert = readCert(@in, version), created = date };
                else throw new java.io.IOException("Unrecognized keystore entry: " + tag);
            }
        }
        private static java.security.cert.Certificate readCert(java.io.DataInputStream @in, int version)
        {
            if (version == 2) @in.readUTF();
            byte[] b = new byte[@in.readInt()]; @in.readFully(b);
            return new java.security.cert.X509Certificate.__Net(X.X509CertificateLoader.LoadCertificate(b));
        }
    }

    public partial class KeyStore : java.lang.Object
    {
        private readonly KeyStoreSpi spi;
        private readonly string type;
        private readonly Provider provider;
        private bool initialized;
        protected KeyStore(KeyStoreSpi keyStoreSpi, Provider provider, string type) { spi = keyStoreSpi; this.provider = provider; this.type = type; }
        public static string getDefaultType() => Security.getProperty("keystore.type") ?? "pkcs12";
        public static KeyStore getInstance(string type)
        {
            if (type == null) throw new java.lang.NullPointerException("null type name");
            var s = Security.__find("KeyStore", type);
            if (s != null) return new KeyStore((KeyStoreSpi)s.newInstance(null), s.getProvider(), type);
            switch (type.ToUpperInvariant())
            {
                // JCEKS and PKCS12-DEF share the in-memory store, which reads only PKCS12 or JKS
                // bytes.
                case "PKCS12": case "JKS": case "JCEKS": case "PKCS12-DEF": return new KeyStore(new MemoryKeyStore(type), Security.__default, type);
            }
            throw new KeyStoreException(type + " not found", new NoSuchAlgorithmException(type + " KeyStore not available"));
        }
        /// <summary>
        /// The provider name is ignored; Java throws NoSuchProviderException for one that is not
        /// installed.
        /// </summary>
        public static KeyStore getInstance(string type, string provider) => getInstance(type);
        public static KeyStore getInstance(string type, Provider provider) => getInstance(type);
        public static KeyStore getInstance(java.io.File file, char[] password)
        {
            // The store is always made as PKCS12 and getType says so, whereas Java probes the file
            // and returns a store of the type it finds.
            var ks = getInstance("PKCS12");
            using (var i = new java.io.FileInputStream(file)) ks.load(i, password);
            return ks;
        }
        private void check() { if (!initialized) throw new KeyStoreException("Uninitialized keystore"); }
        public string getType() => type;
        public Provider getProvider() => provider;
        public void load(java.io.InputStream stream, char[] password) { spi.engineLoad(stream, password); initialized = true; }
        public void store(java.io.OutputStream stream, char[] password) { check(); spi.engineStore(stream, password); }
        public Key getKey(string alias, char[] password) { check(); return spi.engineGetKey(alias, password); }
        public java.security.cert.Certificate[] getCertificateChain(string alias) { check(); return spi.engineGetCertificateChain(alias); }
        public java.security.cert.Certificate getCertificate(string alias) { check(); return spi.engineGetCertificate(alias); }
        public java.util.Date getCreationDate(string alias) { check(); return spi.engineGetCreationDate(alias); }
        public void setKeyEntry(string alias, Key key, char[] password, java.security.cert.Certificate[] chain) { check(); spi.engineSetKeyEntry(alias, key, password, chain); }
        public void setCertificateEntry(string alias, java.security.cert.Certificate cert) { check(); spi.engineSetCertificateEntry(alias, cert); }
        public void deleteEntry(string alias) { check(); spi.engineDeleteEntry(alias); }
        public java.util.Enumeration aliases() { check(); return spi.engineAliases(); }
        public bool containsAlias(string alias) { check(); return spi.engineContainsAlias(alias); }
        public int size() { check(); return spi.engineSize(); }
        public bool isKeyEntry(string alias) { check(); return spi.engineIsKeyEntry(alias); }
        public bool isCertificateEntry(string alias) { check(); return spi.engineIsCertificateEntry(alias); }
        public string getCertificateAlias(java.security.cert.Certificate cert) { check(); return spi.engineGetCertificateAlias(cert); }
    }
}
