// Stand-in for javax.net.ssl.HttpsURLConnection: the https: connection over System.Net.Http.
namespace javax.net.ssl
{
    public abstract partial class HttpsURLConnection : java.net.HttpURLConnection
    {
        protected HttpsURLConnection(java.net.URL url) : base(url) { }
        private static SSLSocketFactory defaultFactory;
        private static HostnameVerifier defaultVerifier = new DefaultVerifier();
        protected SSLSocketFactory sslSocketFactory = getDefaultSSLSocketFactory();
        protected HostnameVerifier hostnameVerifier = defaultVerifier;
        public static void setDefaultSSLSocketFactory(SSLSocketFactory sf) => defaultFactory = sf ?? throw new java.lang.IllegalArgumentException("no default SSLSocketFactory specified");
        public static SSLSocketFactory getDefaultSSLSocketFactory() => defaultFactory ??= SSLContext.getDefault().getSocketFactory();
        public static void setDefaultHostnameVerifier(HostnameVerifier v) => defaultVerifier = v ?? throw new java.lang.IllegalArgumentException("no default HostnameVerifier specified");
        public static HostnameVerifier getDefaultHostnameVerifier() => defaultVerifier;
        public virtual void setSSLSocketFactory(SSLSocketFactory sf) => sslSocketFactory = sf ?? throw new java.lang.IllegalArgumentException("no SSLSocketFactory specified");
        public virtual SSLSocketFactory getSSLSocketFactory() => sslSocketFactory;
        public virtual void setHostnameVerifier(HostnameVerifier v) => hostnameVerifier = v ?? throw new java.lang.IllegalArgumentException("no HostnameVerifier specified");
        public virtual HostnameVerifier getHostnameVerifier() => hostnameVerifier;
        private sealed class DefaultVerifier : java.lang.Object, HostnameVerifier
        {
            public bool verify(string hostname, SSLSession session) => false;
        }

        internal sealed class __Impl : HttpsURLConnection
        {
            private readonly java.net.HttpURLConnection http;
            internal __Impl(java.net.URL u) : base(u) { http = new java.net.HttpURLConnection.__Impl(u); }
            public override void connect() { http.setRequestMethod(method); copy(); http.connect(); connected = true; }
            private void copy()
            {
                if (connected) return;
                http.setDoOutput(doOutput); http.setDoInput(doInput); http.setInstanceFollowRedirects(instanceFollowRedirects);
                http.setConnectTimeout(getConnectTimeout()); http.setReadTimeout(getReadTimeout());
                foreach (var p in __requestProps) http.addRequestProperty(p.Key, p.Value);
                http.setRequestMethod(method);
                // Only the __context of the SSLSocketFactory is used, to check the certificate
                // chain. Its sockets are never created, because the request runs through the
                // wrapped HttpURLConnection.
                var ctx = sslSocketFactory?.__context;
                var verifier = hostnameVerifier;
                var host = url.getHost();
                ((java.net.HttpURLConnection.__Impl)http).__validate = (cert, chain, errors) =>
                {
                    bool trusted = ctx == null ? errors == global::System.Net.Security.SslPolicyErrors.None : ctx.__validate(cert, chain);
                    if (!trusted) return false;
                    if ((errors & global::System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) == 0) return true;
                    return verifier != null && verifier.verify(host, new Session(host, url.getPort(), "TLS", "", null));
                };
                connected = true;
            }
            public override java.io.InputStream getInputStream() { copy(); return http.getInputStream(); }
            public override java.io.OutputStream getOutputStream() { copy(); return http.getOutputStream(); }
            public override java.io.InputStream getErrorStream() { copy(); return http.getErrorStream(); }
            public override int getResponseCode() { copy(); return http.getResponseCode(); }
            public override string getResponseMessage() { copy(); return http.getResponseMessage(); }
            public override string getHeaderField(string name) { copy(); return http.getHeaderField(name); }
            public override string getHeaderField(int n) { copy(); return http.getHeaderField(n); }
            public override string getHeaderFieldKey(int n) { copy(); return http.getHeaderFieldKey(n); }
            public override void disconnect() => http.disconnect();
            /// <summary>
            /// Always false here, even when the request goes through a proxy.
            /// </summary>
            public override bool usingProxy() => false;
        }
    }
}
