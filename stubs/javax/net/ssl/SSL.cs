// Stand-in for javax.net.ssl: SSLContext, socket factories and SSLSocket over System.Net.Security.SslStream, trust and key
// managers (the JDK's default trust check is .NET's chain validation), sessions, hostname verification.
using X = global::System.Security.Cryptography.X509Certificates;

namespace javax.net.ssl
{
    public partial interface TrustManager { }
    public partial interface KeyManager { }
    public partial interface X509TrustManager : TrustManager
    {
        void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType);
        void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType);
        java.security.cert.X509Certificate[] getAcceptedIssuers();
    }
    public abstract partial class X509ExtendedTrustManager : java.lang.Object, X509TrustManager
    {
        public abstract void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType);
        public abstract void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType);
        public abstract java.security.cert.X509Certificate[] getAcceptedIssuers();
        public abstract void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket);
        public abstract void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket);
        public abstract void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine);
        public abstract void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine);
    }
    public partial interface X509KeyManager : KeyManager
    {
        string[] getClientAliases(string keyType, java.security.Principal[] issuers);
        string chooseClientAlias(string[] keyType, java.security.Principal[] issuers, java.net.Socket socket);
        string[] getServerAliases(string keyType, java.security.Principal[] issuers);
        string chooseServerAlias(string keyType, java.security.Principal[] issuers, java.net.Socket socket);
        java.security.cert.X509Certificate[] getCertificateChain(string alias);
        java.security.PrivateKey getPrivateKey(string alias);
    }
    public partial interface HostnameVerifier { bool verify(string hostname, SSLSession session); }
    public partial interface SSLSession
    {
        string getPeerHost();
        int getPeerPort();
        string getProtocol();
        string getCipherSuite();
        java.security.cert.Certificate[] getPeerCertificates();
    }
    public abstract partial class SSLEngine : java.lang.Object
    {
        protected SSLEngine() { }
        public abstract SSLSession getSession();
        public virtual string getPeerHost() => null;
        public virtual int getPeerPort() => -1;
    }
    public partial class SSLException : java.io.IOException { public SSLException(string m) : base(m) { } public SSLException(string m, global::System.Exception c) : base(m, c) { } }
    public partial class SSLHandshakeException : SSLException { public SSLHandshakeException(string m) : base(m) { } }
    public partial class SSLPeerUnverifiedException : SSLException { public SSLPeerUnverifiedException(string m) : base(m) { } }

    internal sealed class Session : java.lang.Object, SSLSession
    {
        private readonly string host; private readonly int port; private readonly string protocol, cipher; private readonly java.security.cert.Certificate[] peer;
        internal Session(string host, int port, string protocol, string cipher, java.security.cert.Certificate[] peer) { this.host = host; this.port = port; this.protocol = protocol; this.cipher = cipher; this.peer = peer; }
        public string getPeerHost() => host;
        public int getPeerPort() => port;
        public string getProtocol() => protocol;
        public string getCipherSuite() => cipher;
        public java.security.cert.Certificate[] getPeerCertificates() => peer ?? throw new SSLPeerUnverifiedException("peer not authenticated");
    }

    // The default trust manager: .NET's chain validation against the machine's trusted roots.
    internal sealed class SystemTrustManager : X509ExtendedTrustManager
    {
        private static void check(java.security.cert.X509Certificate[] chain)
        {
            if (chain == null || chain.Length == 0) throw new java.security.cert.CertificateException("empty chain");
            using var ch = new X.X509Chain();
            for (int i = 1; i < chain.Length; i++) ch.ChainPolicy.ExtraStore.Add(((java.security.cert.X509Certificate.__Net)chain[i]).c);
            if (!ch.Build(((java.security.cert.X509Certificate.__Net)chain[0]).c)) throw new java.security.cert.CertificateException("PKIX path building failed: unable to find valid certification path to requested target");
        }
        public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType) => check(chain);
        public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType) => check(chain);
        /// <summary>
        /// Returns an empty array, whereas the JDK's default trust manager returns the CA
        /// certificates it trusts; this stub leaves the roots to .NET chain validation and exposes
        /// none.
        /// </summary>
        public override java.security.cert.X509Certificate[] getAcceptedIssuers() => new java.security.cert.X509Certificate[0];
        public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket) => check(chain);
        public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket) => check(chain);
        public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine) => check(chain);
        public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine) => check(chain);
    }

    public partial class SSLContext : java.lang.Object
    {
        private readonly string protocol;
        internal TrustManager[] __trust;
        internal KeyManager[] __keys;
        private static SSLContext def;
        protected SSLContext(string protocol) { this.protocol = protocol; }
        public static SSLContext getInstance(string protocol)
        {
            switch (protocol?.ToUpperInvariant())
            {
                case "TLS": case "TLSV1": case "TLSV1.1": case "TLSV1.2": case "TLSV1.3": case "SSL": case "SSLV3": case "DEFAULT": return new SSLContext(protocol);
            }
            throw new java.security.NoSuchAlgorithmException(protocol + " SSLContext not available");
        }
        /// <summary>
        /// The provider name is ignored, unlike the JDK, which throws NoSuchProviderException when
        /// no installed provider has that name.
        /// </summary>
        public static SSLContext getInstance(string protocol, string provider) => getInstance(protocol);
        public static SSLContext getDefault() { if (def == null) { def = new SSLContext("Default"); def.init(null, null, null); } return def; }
        public static void setDefault(SSLContext context) => def = context;
        public string getProtocol() => protocol;
        /// <summary>
        /// The SecureRandom argument is ignored here, whereas the JDK seeds the context with it.
        /// </summary>
        public void init(KeyManager[] km, TrustManager[] tm, java.security.SecureRandom random)
        {
            __keys = km;
            __trust = tm ?? new TrustManager[] { new SystemTrustManager() };
        }
        public SSLSocketFactory getSocketFactory() => new ContextSocketFactory(this);
        /// <summary>
        /// Throws, where the JDK returns a working server socket factory; createSSLEngine below
        /// likewise throws instead of returning an engine.
        /// </summary>
        public SSLServerSocketFactory getServerSocketFactory() => throw new java.lang.UnsupportedOperationException("SSL server sockets: the host serves HTTPS");
        public SSLEngine createSSLEngine() => throw new java.lang.UnsupportedOperationException("SSLEngine");

        // Runs the context's X509 trust managers over a .NET peer certificate chain.
        internal bool __validate(X.X509Certificate cert, X.X509Chain chain)
        {
            var list = new global::System.Collections.Generic.List<java.security.cert.X509Certificate>();
            if (chain != null && chain.ChainElements.Count > 0) foreach (var e in chain.ChainElements) list.Add(new java.security.cert.X509Certificate.__Net(e.Certificate));
            else if (cert != null) list.Add(new java.security.cert.X509Certificate.__Net(X.X509CertificateLoader.LoadCertificate(cert.GetRawCertData())));
            foreach (var t in __trust ?? new TrustManager[] { new SystemTrustManager() })
                if (t is X509TrustManager x)
                {
                    // Each chain is checked with the auth type fixed to "RSA", whereas the JDK
                    // passes a type taken from the negotiated cipher suite.
                    try { x.checkServerTrusted(list.ToArray(), "RSA"); return true; }
                    catch (java.security.cert.CertificateException) { return false; }
                }
            return false;
        }
    }

    public abstract partial class SSLServerSocketFactory : ServerSocketFactoryBase { }
    public abstract partial class ServerSocketFactoryBase : javax.net.ServerSocketFactory { }

    public abstract partial class SSLSocketFactory : javax.net.SocketFactory
    {
        protected SSLSocketFactory() { }
        public static new javax.net.SocketFactory getDefault() => SSLContext.getDefault().getSocketFactory();
        public abstract string[] getDefaultCipherSuites();
        public abstract string[] getSupportedCipherSuites();
        public abstract java.net.Socket createSocket(java.net.Socket s, string host, int port, bool autoClose);
        internal virtual SSLContext __context => SSLContext.getDefault();
    }

    internal sealed class ContextSocketFactory : SSLSocketFactory
    {
        private readonly SSLContext ctx;
        internal ContextSocketFactory(SSLContext ctx) { this.ctx = ctx; }
        internal override SSLContext __context => ctx;
        /// <summary>
        /// A fixed three-name list, where the JDK returns the suites its provider enables; this
        /// list does not limit what SslStream negotiates.
        /// </summary>
        public override string[] getDefaultCipherSuites() => new[] { "TLS_AES_128_GCM_SHA256", "TLS_AES_256_GCM_SHA384", "TLS_ECDHE_RSA_WITH_AES_128_GCM_SHA256" };
        public override string[] getSupportedCipherSuites() => getDefaultCipherSuites();
        public override java.net.Socket createSocket() => new SSLSocket(ctx, null, 0, null, true);
        public override java.net.Socket createSocket(java.net.Socket s, string host, int port, bool autoClose) => new SSLSocket(ctx, host, port, s, autoClose);
        public override java.net.Socket createSocket(string host, int port) => new SSLSocket(ctx, host, port, new java.net.Socket(host, port), true);
        public override java.net.Socket createSocket(string host, int port, java.net.InetAddress localHost, int localPort) => new SSLSocket(ctx, host, port, javax.net.SocketFactory.getDefault().createSocket(host, port, localHost, localPort), true);
        public override java.net.Socket createSocket(java.net.InetAddress host, int port) => new SSLSocket(ctx, host.getHostName(), port, new java.net.Socket(host, port), true);
        public override java.net.Socket createSocket(java.net.InetAddress address, int port, java.net.InetAddress localAddress, int localPort) => new SSLSocket(ctx, address.getHostName(), port, javax.net.SocketFactory.getDefault().createSocket(address, port, localAddress, localPort), true);
    }

    public partial class SSLSocket : java.net.Socket
    {
        private readonly SSLContext ctx;
        private string host;
        private readonly java.net.Socket inner;
        private readonly bool autoClose;
        private global::System.Net.Security.SslStream ssl;
        private java.io.InputStream @in;
        private java.io.OutputStream @out;
        internal SSLSocket(SSLContext ctx, string host, int port, java.net.Socket inner, bool autoClose) { this.ctx = ctx; this.host = host; this.inner = inner ?? new java.net.Socket(); this.autoClose = autoClose; }
        public override void connect(java.net.SocketAddress endpoint, int timeout) { inner.connect(endpoint, timeout); host ??= ((java.net.InetSocketAddress)endpoint).getHostString(); }
        public virtual void startHandshake()
        {
            if (ssl != null) return;
            var ns = new global::System.Net.Sockets.NetworkStream(inner.s, false);
            ssl = new global::System.Net.Security.SslStream(ns, false, (o, cert, chain, errors) => ctx.__validate(cert, chain));
            // The key managers from init are never consulted, so no client certificate is offered,
            // unlike the JDK, which presents one from its key manager when the server asks.
            try { ssl.AuthenticateAsClient(host ?? ""); }
            catch (global::System.Security.Authentication.AuthenticationException e) { throw new SSLHandshakeException(e.Message); }
            catch (global::System.IO.IOException e) { throw new SSLException(e.Message, e); }
        }
        public virtual SSLSession getSession()
        {
            try { startHandshake(); } catch (java.io.IOException) { }
            // Holds only the peer's leaf certificate, while the JDK returns the whole chain the
            // peer sent.
            java.security.cert.Certificate[] peer = ssl?.RemoteCertificate == null ? null : new java.security.cert.Certificate[] { new java.security.cert.X509Certificate.__Net(X.X509CertificateLoader.LoadCertificate(ssl.RemoteCertificate.GetRawCertData())) };
            // The protocol name is the .NET enum name, such as Tls12, not the JDK form such as
            // TLSv1.2.
            return new Session(host, inner.getPort(), ssl?.SslProtocol.ToString() ?? "NONE", ssl?.NegotiatedCipherSuite.ToString() ?? "SSL_NULL_WITH_NULL_NULL", peer);
        }
        public override java.io.InputStream getInputStream() { startHandshake(); return @in ??= java.io.InputStream.__fromStream(ssl); }
        public override java.io.OutputStream getOutputStream() { startHandshake(); return @out ??= java.io.OutputStream.__fromStream(ssl); }
        public override bool isConnected() => inner.isConnected();
        public override int getPort() => inner.getPort();
        public override int getLocalPort() => inner.getLocalPort();
        public override java.net.InetAddress getInetAddress() => inner.getInetAddress();
        public override void setSoTimeout(int timeout) => inner.setSoTimeout(timeout);
        public override int getSoTimeout() => inner.getSoTimeout();
        public override void close() { ssl?.Dispose(); if (autoClose) inner.close(); }
    }

    public partial class TrustManagerFactory : java.lang.Object
    {
        private readonly string algorithm;
        private TrustManager[] managers;
        private TrustManagerFactory(string algorithm) { this.algorithm = algorithm; }
        public static string getDefaultAlgorithm() => "PKIX";
        /// <summary>
        /// Any algorithm name is accepted, unlike the JDK, which throws NoSuchAlgorithmException
        /// for an unknown one; KeyManagerFactory.getInstance below behaves the same way.
        /// </summary>
        public static TrustManagerFactory getInstance(string algorithm) => new TrustManagerFactory(algorithm);
        public string getAlgorithm() => algorithm;
        public void init(java.security.KeyStore ks) => managers = new TrustManager[] { ks == null ? new SystemTrustManager() : new StoreTrustManager(ks) };
        public TrustManager[] getTrustManagers() => managers ?? throw new java.lang.IllegalStateException("TrustManagerFactoryImpl is not initialized");

        private sealed class StoreTrustManager : X509ExtendedTrustManager
        {
            private readonly java.security.cert.X509Certificate[] roots;
            internal StoreTrustManager(java.security.KeyStore ks)
            {
                var l = new global::System.Collections.Generic.List<java.security.cert.X509Certificate>();
                for (var e = ks.aliases(); e.hasMoreElements();) if (ks.getCertificate((string)e.nextElement()) is java.security.cert.X509Certificate c) l.Add(c);
                roots = l.ToArray();
            }
            private void check(java.security.cert.X509Certificate[] chain)
            {
                if (chain == null || chain.Length == 0) throw new java.security.cert.CertificateException("empty chain");
                using var ch = new X.X509Chain();
                ch.ChainPolicy.TrustMode = X.X509ChainTrustMode.CustomRootTrust;
                foreach (var r in roots) ch.ChainPolicy.CustomTrustStore.Add(((java.security.cert.X509Certificate.__Net)r).c);
                for (int i = 1; i < chain.Length; i++) ch.ChainPolicy.ExtraStore.Add(((java.security.cert.X509Certificate.__Net)chain[i]).c);
                ch.ChainPolicy.RevocationMode = X.X509RevocationMode.NoCheck;
                if (!ch.Build(((java.security.cert.X509Certificate.__Net)chain[0]).c)) throw new java.security.cert.CertificateException("PKIX path building failed");
            }
            public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType) => check(chain);
            public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType) => check(chain);
            public override java.security.cert.X509Certificate[] getAcceptedIssuers() => (java.security.cert.X509Certificate[])roots.Clone();
            public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket) => check(chain);
            public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, java.net.Socket socket) => check(chain);
            public override void checkClientTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine) => check(chain);
            public override void checkServerTrusted(java.security.cert.X509Certificate[] chain, string authType, SSLEngine engine) => check(chain);
        }
    }

    public partial class KeyManagerFactory : java.lang.Object
    {
        private readonly string algorithm;
        private KeyManager[] managers;
        private KeyManagerFactory(string algorithm) { this.algorithm = algorithm; }
        public static string getDefaultAlgorithm() => "SunX509";
        public static KeyManagerFactory getInstance(string algorithm) => new KeyManagerFactory(algorithm);
        public string getAlgorithm() => algorithm;
        public void init(java.security.KeyStore ks, char[] password) => managers = new KeyManager[] { new StoreKeyManager(ks, password) };
        public KeyManager[] getKeyManagers() => managers ?? throw new java.lang.IllegalStateException("KeyManagerFactoryImpl is not initialized");

        private sealed class StoreKeyManager : java.lang.Object, X509KeyManager
        {
            private readonly java.security.KeyStore ks; private readonly char[] pw;
            internal StoreKeyManager(java.security.KeyStore ks, char[] pw) { this.ks = ks; this.pw = pw; }
            private string[] keyAliases()
            {
                var l = new global::System.Collections.Generic.List<string>();
                for (var e = ks.aliases(); e.hasMoreElements();) { string a = (string)e.nextElement(); if (ks.isKeyEntry(a)) l.Add(a); }
                return l.ToArray();
            }
            /// <summary>
            /// Key type and issuers are ignored and every key entry is returned, with an empty
            /// array rather than null when there is none; the JDK filters by both and returns null
            /// on no match.
            /// </summary>
            public string[] getClientAliases(string keyType, java.security.Principal[] issuers) => keyAliases();
            /// <summary>
            /// Picks the first key entry whatever the key type, issuers or socket, unlike the JDK,
            /// which chooses only an alias that matches them.
            /// </summary>
            public string chooseClientAlias(string[] keyType, java.security.Principal[] issuers, java.net.Socket socket) { var a = keyAliases(); return a.Length > 0 ? a[0] : null; }
            public string[] getServerAliases(string keyType, java.security.Principal[] issuers) => keyAliases();
            public string chooseServerAlias(string keyType, java.security.Principal[] issuers, java.net.Socket socket) { var a = keyAliases(); return a.Length > 0 ? a[0] : null; }
            public java.security.cert.X509Certificate[] getCertificateChain(string alias) { var c = ks.getCertificateChain(alias); return c == null ? null : global::System.Array.ConvertAll(c, x => (java.security.cert.X509Certificate)x); }
            public java.security.PrivateKey getPrivateKey(string alias) => ks.getKey(alias, pw) as java.security.PrivateKey;
        }
    }
}
