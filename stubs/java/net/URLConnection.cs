// Stand-in for java.net.URLConnection, HttpURLConnection (over System.Net.Http), JarURLConnection and the file: connection.
namespace java.net
{
    public abstract partial class URLConnection : java.lang.Object
    {
        protected URL url;
        /// <summary>
        /// useCaches always starts true here, whatever setDefaultUseCaches was last given; in Java
        /// a new connection starts from the current default.
        /// </summary>
        protected bool doInput = true, doOutput, allowUserInteraction, useCaches = true;
        protected bool connected;
        protected long ifModifiedSince;
        private int connectTimeout, readTimeout;
        private readonly global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> requestProps = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
        private static bool defaultUseCaches = true;

        protected URLConnection(URL url) { this.url = url; }
        public abstract void connect();
        public virtual URL getURL() => url;
        public virtual void setDoInput(bool v) { checkNotConnected(); doInput = v; }
        public virtual bool getDoInput() => doInput;
        public virtual void setDoOutput(bool v) { checkNotConnected(); doOutput = v; }
        public virtual bool getDoOutput() => doOutput;
        public virtual void setUseCaches(bool v) { checkNotConnected(); useCaches = v; }
        public virtual bool getUseCaches() => useCaches;
        public virtual void setDefaultUseCaches(bool v) => defaultUseCaches = v;
        public virtual bool getDefaultUseCaches() => defaultUseCaches;
        /// <summary>
        /// Neither this setter nor setIfModifiedSince below checks for a connection here; Java
        /// throws IllegalStateException from both once connected.
        /// </summary>
        public virtual void setAllowUserInteraction(bool v) => allowUserInteraction = v;
        public virtual void setIfModifiedSince(long v) => ifModifiedSince = v;
        public virtual long getIfModifiedSince() => ifModifiedSince;
        public virtual bool getAllowUserInteraction() => allowUserInteraction;
        /// <summary>
        /// Java's base URLConnection gives AllPermission for every protocol; here anything but
        /// file: gets a SocketPermission for host:port.
        /// </summary>
        public virtual java.security.Permission getPermission() => url.getProtocol() == "file" ? new java.security.AllPermission() : new SocketPermission(url.getHost() + ":" + (url.getPort() == -1 ? url.getDefaultPort() : url.getPort()), "connect,resolve");
        public virtual void setConnectTimeout(int timeout) { if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout can not be negative"); connectTimeout = timeout; }
        public virtual int getConnectTimeout() => connectTimeout;
        public virtual void setReadTimeout(int timeout) { if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout can not be negative"); readTimeout = timeout; }
        public virtual int getReadTimeout() => readTimeout;
        private void checkNotConnected() { if (connected) throw new java.lang.IllegalStateException("Already connected"); }
        public virtual void setRequestProperty(string key, string value)
        {
            checkNotConnected();
            if (key == null) throw new java.lang.NullPointerException("key is null");
            requestProps.RemoveAll(p => string.Equals(p.Key, key, global::System.StringComparison.OrdinalIgnoreCase));
            requestProps.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(key, value));
        }
        public virtual void addRequestProperty(string key, string value)
        {
            checkNotConnected();
            if (key == null) throw new java.lang.NullPointerException("key is null");
            requestProps.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(key, value));
        }
        public virtual string getRequestProperty(string key)
        {
            for (int i = requestProps.Count - 1; i >= 0; i--) if (string.Equals(requestProps[i].Key, key, global::System.StringComparison.OrdinalIgnoreCase)) return requestProps[i].Value;
            return null;
        }
        internal global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> __requestProps => requestProps;

        public virtual java.util.Map getRequestProperties()
        {
            if (connected) throw new java.lang.IllegalStateException("Already connected");
            var m = new java.util.LinkedHashMap();
            foreach (var p in requestProps)
            {
                var l = (java.util.List)m.get(p.Key);
                if (l == null) { l = new java.util.ArrayList(); m.put(p.Key, l); }
                l.add(0, p.Value);
            }
            return java.util.Collections.unmodifiableMap(m);
        }
        public virtual java.util.Map getHeaderFields()
        {
            var m = new java.util.LinkedHashMap();
            for (int i = 0; ; i++)
            {
                string v = getHeaderField(i);
                if (v == null) break;
                string k = getHeaderFieldKey(i);
                var l = (java.util.List)m.get(k);
                if (l == null) { l = new java.util.ArrayList(); m.put(k, l); }
                l.add(v);
            }
            return java.util.Collections.unmodifiableMap(m);
        }
        public virtual java.io.InputStream getInputStream() => throw new UnknownServiceException("protocol doesn't support input");
        public virtual java.io.OutputStream getOutputStream() => throw new UnknownServiceException("protocol doesn't support output");
        public virtual string getHeaderField(string name) => null;
        public virtual string getHeaderField(int n) => null;
        public virtual string getHeaderFieldKey(int n) => null;
        public virtual int getHeaderFieldInt(string name, int def) { string v = getHeaderField(name); return int.TryParse(v, out int r) ? r : def; }
        public virtual long getHeaderFieldLong(string name, long def) { string v = getHeaderField(name); return long.TryParse(v, out long r) ? r : def; }
        public virtual long getHeaderFieldDate(string name, long def)
        {
            string v = getHeaderField(name);
            return v != null && global::System.DateTimeOffset.TryParse(v, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.AssumeUniversal, out var d) ? d.ToUnixTimeMilliseconds() : def;
        }
        public virtual string getContentType() => getHeaderField("content-type");
        public virtual string getContentEncoding() => getHeaderField("content-encoding");
        public virtual int getContentLength() { long l = getContentLengthLong(); return l > int.MaxValue ? -1 : (int)l; }
        public virtual long getContentLengthLong() => getHeaderFieldLong("content-length", -1);
        public virtual long getLastModified() => getHeaderFieldDate("last-modified", 0);
        public virtual long getDate() => getHeaderFieldDate("date", 0);
        public virtual long getExpiration() => getHeaderFieldDate("expires", 0);
        /// <summary>
        /// Gives the raw input stream; Java picks a content handler by content type, which can give
        /// another kind of object.
        /// </summary>
        public virtual object getContent() => getInputStream();
        // Java: the content as the first of the classes it can be given as (here: the stream, if asked for one), else null.
        public virtual object getContent(java.lang.Class[] classes)
        {
            object content = getContent();
            foreach (java.lang.Class c in classes) if (c != null && c.isInstance(content)) return content;
            return null;
        }

        public static string guessContentTypeFromName(string fname)
        {
            string ext = global::System.IO.Path.GetExtension(fname ?? "").ToLowerInvariant();
            return ext switch
            {
                ".html" or ".htm" => "text/html", ".txt" or ".text" or ".java" or ".c" or ".h" => "text/plain", ".xml" => "application/xml",
                ".css" => "text/css", ".js" => "text/javascript", ".json" => "application/json", ".png" => "image/png", ".gif" => "image/gif",
                ".jpg" or ".jpeg" or ".jpe" => "image/jpeg", ".bmp" => "image/bmp", ".svg" => "image/svg+xml", ".pdf" => "application/pdf",
                ".zip" => "application/zip", ".jar" => "application/java-archive", ".csv" => "text/csv", ".rtf" => "application/rtf",
                ".ico" => "image/x-icon", ".tif" or ".tiff" => "image/tiff", ".woff" => "font/woff", ".ttf" => "font/ttf", _ => null
            };
        }
        /// <summary>
        /// Only PNG, GIF, JPEG and a leading '&lt;' are told apart here, and any '&lt;' not
        /// followed by '?' counts as HTML; Java knows more signatures and looks for particular
        /// tags.
        /// </summary>
        public static string guessContentTypeFromStream(java.io.InputStream @is)
        {
            if (!@is.markSupported()) return null;
            @is.mark(16);
            byte[] b = new byte[12]; int n = @is.read(b, 0, b.Length);
            @is.reset();
            if (n < 4) return null;
            if (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') return "image/png";
            if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F' && b[3] == '8') return "image/gif";
            if (b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF) return "image/jpeg";
            if (b[0] == '<') return b[1] == '?' ? "application/xml" : "text/html";
            return null;
        }
        /// <summary>
        /// Uses the short type name; Java puts the fully qualified class name before the URL.
        /// </summary>
        public override string toString() => GetType().Name + ":" + url;
    }

    internal sealed class FileURLConnection : URLConnection
    {
        private string path;
        internal FileURLConnection(URL u) : base(u) { }
        private string file()
        {
            if (path != null) return path;
            string p = URI.create(url.getProtocol() + ":" + (url.getPath() ?? "").Replace(" ", "%20")).getPath() ?? url.getPath();
            if (global::System.IO.Path.DirectorySeparatorChar == '\\' && p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
            if (!string.IsNullOrEmpty(url.getHost()) && url.getHost() != "localhost") p = "//" + url.getHost() + p;
            return path = p;
        }
        public override void connect()
        {
            if (!global::System.IO.File.Exists(file()) && !global::System.IO.Directory.Exists(file())) throw new java.io.FileNotFoundException(file() + " (No such file or directory)");
            connected = true;
        }
        public override java.io.InputStream getInputStream()
        {
            connect();
            if (global::System.IO.Directory.Exists(file()))
            {
                var sb = new global::System.Text.StringBuilder();
                var names = new java.io.File(file()).list(); global::System.Array.Sort(names, global::System.StringComparer.Ordinal);
                foreach (string n in names) sb.Append(n).Append('\n');
                return new java.io.ByteArrayInputStream(global::System.Text.Encoding.UTF8.GetBytes(sb.ToString()));
            }
            return new java.io.FileInputStream(file());
        }
        /// <summary>
        /// Opens the file for writing; Java's file: connection throws UnknownServiceException from
        /// getOutputStream.
        /// </summary>
        public override java.io.OutputStream getOutputStream() => new java.io.FileOutputStream(file());
        public override string getHeaderField(string name)
        {
            try { connect(); } catch (java.io.IOException) { return null; }
            var f = new java.io.File(file());
            switch (name?.ToLowerInvariant())
            {
                case "content-length": return f.length().ToString();
                case "content-type": return f.isDirectory() ? "text/plain" : guessContentTypeFromName(file()) ?? "content/unknown";
                case "last-modified": return global::System.DateTimeOffset.FromUnixTimeMilliseconds(f.lastModified()).ToString("r");
            }
            return null;
        }
        public override long getLastModified() => new java.io.File(file()).lastModified();
        public override long getContentLengthLong() => new java.io.File(file()).length();
    }

    public abstract partial class HttpURLConnection : URLConnection
    {
        public const int HTTP_OK = 200, HTTP_CREATED = 201, HTTP_ACCEPTED = 202, HTTP_NOT_AUTHORITATIVE = 203, HTTP_NO_CONTENT = 204,
            HTTP_RESET = 205, HTTP_PARTIAL = 206, HTTP_MULT_CHOICE = 300, HTTP_MOVED_PERM = 301, HTTP_MOVED_TEMP = 302, HTTP_SEE_OTHER = 303,
            HTTP_NOT_MODIFIED = 304, HTTP_USE_PROXY = 305, HTTP_BAD_REQUEST = 400, HTTP_UNAUTHORIZED = 401, HTTP_PAYMENT_REQUIRED = 402,
            HTTP_FORBIDDEN = 403, HTTP_NOT_FOUND = 404, HTTP_BAD_METHOD = 405, HTTP_NOT_ACCEPTABLE = 406, HTTP_PROXY_AUTH = 407,
            HTTP_CLIENT_TIMEOUT = 408, HTTP_CONFLICT = 409, HTTP_GONE = 410, HTTP_LENGTH_REQUIRED = 411, HTTP_PRECON_FAILED = 412,
            HTTP_ENTITY_TOO_LARGE = 413, HTTP_REQ_TOO_LONG = 414, HTTP_UNSUPPORTED_TYPE = 415, HTTP_INTERNAL_ERROR = 500,
            HTTP_NOT_IMPLEMENTED = 501, HTTP_BAD_GATEWAY = 502, HTTP_UNAVAILABLE = 503, HTTP_GATEWAY_TIMEOUT = 504, HTTP_VERSION = 505;
        protected string method = "GET";
        protected int responseCode = -1;
        protected string responseMessage;
        protected bool instanceFollowRedirects = followRedirects;
        protected int chunkLength = -1, fixedContentLength = -1;
        private static bool followRedirects = true;

        protected HttpURLConnection(URL u) : base(u) { }
        public static void setFollowRedirects(bool set) => followRedirects = set;
        public static bool getFollowRedirects() => followRedirects;
        public virtual void setInstanceFollowRedirects(bool v) => instanceFollowRedirects = v;
        public virtual bool getInstanceFollowRedirects() => instanceFollowRedirects;
        public virtual void setRequestMethod(string method)
        {
            if (connected) throw new ProtocolException("Can't reset method: already connected");
            switch (method)
            {
                case "GET": case "POST": case "HEAD": case "OPTIONS": case "PUT": case "DELETE": case "TRACE": this.method = method; return;
            }
            throw new ProtocolException("Invalid HTTP method: " + method);
        }
        public virtual string getRequestMethod() => method;
        /// <summary>
        /// Neither streaming-mode setter checks for an earlier connect or an earlier mode, and the
        /// length is not checked for being negative; Java throws IllegalStateException or
        /// IllegalArgumentException in those cases.
        /// </summary>
        public virtual void setChunkedStreamingMode(int chunklen) => chunkLength = chunklen <= 0 ? 4096 : chunklen;
        public virtual void setFixedLengthStreamingMode(int contentLength) => fixedContentLength = contentLength;
        /// <summary>
        /// The long is cut to int here, so a length above int range wraps; Java keeps the full
        /// long.
        /// </summary>
        public virtual void setFixedLengthStreamingMode(long contentLength) => fixedContentLength = (int)contentLength;
        public abstract void disconnect();
        public abstract bool usingProxy();
        public virtual int getResponseCode() { getInputStreamQuietly(); return responseCode; }
        public virtual string getResponseMessage() { getResponseCode(); return responseMessage; }
        public virtual java.io.InputStream getErrorStream() => null;
        private protected virtual void getInputStreamQuietly() { }

        // The http: connection over System.Net.Http.
        internal partial class __Impl : HttpURLConnection
        {
            private static readonly global::System.Net.Http.HttpClient noRedirect = new global::System.Net.Http.HttpClient(new global::System.Net.Http.SocketsHttpHandler { AllowAutoRedirect = false, UseCookies = false });
            private static readonly global::System.Net.Http.HttpClient redirect = new global::System.Net.Http.HttpClient(new global::System.Net.Http.SocketsHttpHandler { AllowAutoRedirect = true, UseCookies = false });
            private global::System.Net.Http.HttpResponseMessage response;
            private byte[] body;
            private java.io.ByteArrayOutputStream requestBody;
            private java.io.IOException failure;
            internal global::System.Func<global::System.Security.Cryptography.X509Certificates.X509Certificate, global::System.Security.Cryptography.X509Certificates.X509Chain, global::System.Net.Security.SslPolicyErrors, bool> __validate;
            private global::System.Net.Http.HttpClient client()
            {
                if (__validate == null) return instanceFollowRedirects ? redirect : noRedirect;
                var v = __validate;
                var h = new global::System.Net.Http.SocketsHttpHandler { AllowAutoRedirect = instanceFollowRedirects, UseCookies = false };
                h.SslOptions.RemoteCertificateValidationCallback = (o, cert, chain, errors) => v(cert, chain, errors);
                return new global::System.Net.Http.HttpClient(h);
            }
            private readonly global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> headers = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();

            internal __Impl(URL u) : base(u) { }

            /// <summary>
            /// Only marks the connection; the request goes out on the first call that needs the
            /// response, unlike Java, where connect opens the socket.
            /// </summary>
            public override void connect() { connected = true; }
            public override java.io.OutputStream getOutputStream()
            {
                if (!doOutput) throw new ProtocolException("cannot write to a URLConnection if doOutput=false - call setDoOutput(true)");
                if (response != null) throw new ProtocolException("Cannot write output after reading input.");
                if (method == "GET") method = "POST";
                connected = true;
                return requestBody ??= new java.io.ByteArrayOutputStream();
            }
            private void execute()
            {
                if (response != null || failure != null) { if (failure != null) throw failure; return; }
                connected = true;
                var req = new global::System.Net.Http.HttpRequestMessage(new global::System.Net.Http.HttpMethod(method), url.toString());
                global::System.Net.Http.ByteArrayContent content = null;
                if (requestBody != null) content = new global::System.Net.Http.ByteArrayContent(requestBody.toByteArray());
                foreach (var p in __requestProps)
                {
                    if (p.Value == null) continue;
                    if (!req.Headers.TryAddWithoutValidation(p.Key, p.Value))
                    {
                        content ??= new global::System.Net.Http.ByteArrayContent(new byte[0]);
                        content.Headers.TryAddWithoutValidation(p.Key, p.Value);
                    }
                }
                if (ifModifiedSince != 0) req.Headers.IfModifiedSince = global::System.DateTimeOffset.FromUnixTimeMilliseconds(ifModifiedSince);
                req.Content = content;
                var cts = new global::System.Threading.CancellationTokenSource();
                int timeout = getConnectTimeout() + getReadTimeout();
                // One deadline covers the whole exchange and applies only if both timeouts are
                // set, so connect 5000 with read 0 gives no limit at all; Java applies each
                // timeout on its own and reports a connect timeout as such.
                if (getConnectTimeout() > 0 && getReadTimeout() > 0) cts.CancelAfter(timeout);
                try
                {
                    response = client().Send(req, cts.Token);
                    body = response.Content.ReadAsByteArrayAsync(cts.Token).GetAwaiter().GetResult();
                }
                catch (global::System.OperationCanceledException) { failure = new SocketTimeoutException("Read timed out"); throw failure; }
                catch (global::System.Net.Http.HttpRequestException e)
                {
                    failure = e.InnerException is global::System.Net.Sockets.SocketException se
                        ? se.SocketErrorCode == global::System.Net.Sockets.SocketError.HostNotFound || se.SocketErrorCode == global::System.Net.Sockets.SocketError.TryAgain || se.SocketErrorCode == global::System.Net.Sockets.SocketError.NoData
                            ? new UnknownHostException(url.getHost()) : (java.io.IOException)new ConnectException("Connection refused")
                        : new java.io.IOException(e.Message, e);
                    throw failure;
                }
                responseCode = (int)response.StatusCode;
                responseMessage = response.ReasonPhrase;
                headers.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(null, "HTTP/" + response.Version.ToString(2) + " " + responseCode + " " + responseMessage));
                foreach (var h in response.Headers) foreach (var v in h.Value) headers.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(h.Key, v));
                foreach (var h in response.Content.Headers) foreach (var v in h.Value) headers.Add(new global::System.Collections.Generic.KeyValuePair<string, string>(h.Key, v));
            }
            private protected override void getInputStreamQuietly() => execute();
            public override java.io.InputStream getInputStream()
            {
                if (!doInput) throw new ProtocolException("Cannot read from URLConnection if doInput=false (call setDoInput(true))");
                execute();
                if (responseCode >= 400)
                {
                    if (responseCode == 404 || responseCode == 410) throw new java.io.FileNotFoundException(url.toString());
                    throw new java.io.IOException("Server returned HTTP response code: " + responseCode + " for URL: " + url);
                }
                return new java.io.ByteArrayInputStream(body);
            }
            public override java.io.InputStream getErrorStream() => response != null && responseCode >= 400 && body.Length > 0 ? new java.io.ByteArrayInputStream(body) : null;
            public override string getHeaderField(string name)
            {
                try { execute(); } catch (java.io.IOException) { return null; }
                for (int i = headers.Count - 1; i >= 0; i--) if (string.Equals(headers[i].Key, name, global::System.StringComparison.OrdinalIgnoreCase)) return headers[i].Value;
                return null;
            }
            public override string getHeaderField(int n) { try { execute(); } catch (java.io.IOException) { return null; } return n < headers.Count ? headers[n].Value : null; }
            public override string getHeaderFieldKey(int n) { try { execute(); } catch (java.io.IOException) { return null; } return n < headers.Count ? headers[n].Key : null; }
            public override void disconnect() { response?.Dispose(); }
            public override bool usingProxy() => false;
        }
    }

    public abstract partial class JarURLConnection : URLConnection
    {
        private readonly URL jarFileURL;
        private readonly string entryName;
        protected JarURLConnection(URL url) : base(url)
        {
            string spec = url.getFile();
            int sep = spec.IndexOf("!/");
            if (sep < 0) throw new MalformedURLException("no !/ found in url spec:" + spec);
            jarFileURL = new URL(spec.Substring(0, sep));
            // URLDecoder also turns '+' into a space, which Java's entry-name decoding leaves as
            // it is.
            entryName = sep + 2 < spec.Length ? URLDecoder.decode(spec.Substring(sep + 2), "UTF-8") : null;
        }
        public virtual URL getJarFileURL() => jarFileURL;
        public virtual string getEntryName() => entryName;

        internal sealed class __Impl : JarURLConnection
        {
            private byte[] data;
            internal __Impl(URL u) : base(u) { }
            public override void connect()
            {
                if (connected) return;
                byte[] jar;
                using (var i = getJarFileURL().openStream()) jar = i.readAllBytes();
                if (getEntryName() != null)
                {
                    using var z = new global::System.IO.Compression.ZipArchive(new global::System.IO.MemoryStream(jar), global::System.IO.Compression.ZipArchiveMode.Read);
                    var e = z.GetEntry(getEntryName()) ?? throw new java.io.FileNotFoundException("JAR entry " + getEntryName() + " not found in " + getJarFileURL());
                    using var s = e.Open();
                    var ms = new global::System.IO.MemoryStream();
                    s.CopyTo(ms);
                    data = ms.ToArray();
                }
                else data = jar;
                connected = true;
            }
            public override java.io.InputStream getInputStream() { connect(); return new java.io.ByteArrayInputStream(data); }
            public override long getContentLengthLong() { try { connect(); return data.Length; } catch (java.io.IOException) { return -1; } }
            public override string getContentType() => getEntryName() == null ? "x-java/jar" : guessContentTypeFromName(getEntryName()) ?? "content/unknown";
        }
    }
}
