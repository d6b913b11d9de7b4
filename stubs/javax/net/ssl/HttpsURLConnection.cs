// Stand-in for javax.net.ssl.HttpsURLConnection: the https: connection over System.Net.Http.
namespace javax.net.ssl
{
    public abstract partial class HttpsURLConnection : java.net.HttpURLConnection
    {
        protected HttpsURLConnection(java.net.URL url) : base(url) { }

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
            public override bool usingProxy() => false;
        }
    }
}
