// Stand-in for java.net.URL and its connections: file:, http(s): over System.Net.Http, jar:, and custom URLStreamHandlers.
namespace java.net
{
    public partial interface URLStreamHandlerFactory { URLStreamHandler createURLStreamHandler(string protocol); }
    public partial interface ContentHandlerFactory { }

    public abstract partial class URLStreamHandler : java.lang.Object
    {
        protected internal abstract URLConnection openConnection(URL u);
        /// <summary>
        /// Ignores the proxy and opens an ordinary connection, whereas the JDK's default for this
        /// overload throws UnsupportedOperationException in handlers that do not override it.
        /// </summary>
        protected internal virtual URLConnection openConnection(URL u, Proxy p) => openConnection(u);
        protected internal virtual void parseURL(URL u, string spec, int start, int limit) => u.__parse(spec, start, limit);
        protected internal virtual int getDefaultPort() => -1;
        protected internal virtual string toExternalForm(URL u) => u.__externalForm();
        /// <summary>
        /// Compares external-form strings with no host lookup, while the JDK's default equals
        /// resolves both hosts to addresses, so two names for one machine can be equal there but
        /// not here.
        /// </summary>
        protected internal virtual bool equals(URL u1, URL u2) => toExternalForm(u1) == toExternalForm(u2);
        /// <summary>
        /// Hashes only the external form, while the JDK's default mixes the resolved host address
        /// into the hash.
        /// </summary>
        protected internal virtual int hashCode(URL u) => java.lang.String.instancehelper_hashCode(toExternalForm(u));
        protected virtual void setURL(URL u, string protocol, string host, int port, string authority, string userInfo, string path, string query, string @ref)
            => u.__set(protocol, host, port, authority, userInfo, path, query, @ref);
        protected virtual void setURL(URL u, string protocol, string host, int port, string file, string @ref)
        {
            int q = file?.IndexOf('?') ?? -1;
            u.__set(protocol, host, port, port == -1 ? host : host + ":" + port, null, q < 0 ? file : file.Substring(0, q), q < 0 ? null : file.Substring(q + 1), @ref);
        }
    }

    public partial class Proxy : java.lang.Object
    {
        public static readonly Proxy NO_PROXY = new Proxy();
        private Proxy() { }
        public override string toString() => "DIRECT";
    }

    public sealed partial class URL : java.lang.Object, java.io.Serializable.__Interface
    {
        private string protocol, host, authority, userInfo, path, query, @ref;
        private int port = -1;
        [global::System.NonSerialized] private URLStreamHandler handler;
        private static URLStreamHandlerFactory factory;
        private static readonly java.util.Hashtable handlers = new java.util.Hashtable();

        public static void setURLStreamHandlerFactory(URLStreamHandlerFactory fac)
        {
            lock (handlers)
            {
                if (factory != null) throw new java.lang.Error("factory already defined");
                factory = fac; handlers.clear();
            }
        }

        internal static URLStreamHandler __handler(string protocol)
        {
            var h = (URLStreamHandler)handlers.get(protocol);
            if (h != null) return h;
            h = factory?.createURLStreamHandler(protocol);
            if (h == null)
            {
                string pkgs = java.lang.System.getProperty("java.protocol.handler.pkgs");
                if (pkgs != null)
                    foreach (string pkg in pkgs.Split('|'))
                    {
                        try
                        {
                            var c = java.lang.Class.forName(pkg.Trim() + "." + protocol + ".Handler");
                            h = (URLStreamHandler)c.newInstance();
                            break;
                        }
                        catch (global::System.Exception) { }
                    }
            }
            if (h == null)
                switch (protocol)
                {
                    case "file": h = new FileHandler(); break;
                    case "http": h = new HttpHandler(80); break;
                    case "https": h = new HttpHandler(443); break;
                    case "jar": h = new JarHandler(); break;
                    // ftp and mailto URLs parse, but opening a connection to either throws
                    // UnknownServiceException, unlike the JDK, whose own handlers connect over FTP
                    // or return a mail connection.
                    case "ftp": case "mailto": h = new NoConnectHandler(); break;
                }
            if (h != null) handlers.put(protocol, h);
            return h;
        }

        public URL(string spec) : this(null, spec) { }
        public URL(URL context, string spec) : this(context, spec, null) { }
        public URL(URL context, string spec, URLStreamHandler handler)
        {
            if (spec == null) throw new MalformedURLException("null");
            string original = spec;
            spec = spec.Trim();
            int limit = spec.Length, start = 0;
            if (spec.StartsWith("url:", global::System.StringComparison.OrdinalIgnoreCase)) start = 4;
            if (spec.Length > start && spec[start] == '#') { } 
            string newProtocol = null;
            for (int i = start; i < limit && spec[i] != '/'; i++)
            {
                char c = spec[i];
                if (c == ':') { string s = spec.Substring(start, i - start).ToLowerInvariant(); if (isValidProtocol(s)) { newProtocol = s; start = i + 1; } break; }
            }
            protocol = newProtocol;
            if (context != null && (newProtocol == null || newProtocol == context.protocol))
            {
                if (context.path != null && context.path.StartsWith("/")) newProtocol = null;
                if (newProtocol == null)
                {
                    protocol = context.protocol; authority = context.authority; userInfo = context.userInfo; host = context.host; port = context.port;
                    path = context.path; query = context.query;
                    handler ??= context.handler;
                }
            }
            if (protocol == null) throw new MalformedURLException("no protocol: " + original);
            this.handler = handler ?? __handler(protocol) ?? throw new MalformedURLException("unknown protocol: " + protocol);
            int h = spec.IndexOf('#', start);
            if (h >= 0) { @ref = spec.Substring(h + 1); limit = h; }
            else if (context != null && start == limit && newProtocol == null) @ref = context.@ref;
            try { this.handler.parseURL(this, spec, start, limit); }
            catch (java.lang.IllegalArgumentException e) { throw new MalformedURLException(e.getMessage()); }
        }
        public URL(string protocol, string host, int port, string file) : this(protocol, host, port, file, null) { }
        public URL(string protocol, string host, string file) : this(protocol, host, -1, file) { }
        public URL(string protocol, string host, int port, string file, URLStreamHandler handler)
        {
            this.protocol = protocol.ToLowerInvariant();
            if (host != null && host.Contains(':') && !host.StartsWith("[")) host = "[" + host + "]";
            // No port range check is made: the JDK throws MalformedURLException for a port below
            // -1, while here any port is stored as given.
            this.host = host; this.port = port;
            authority = host == null ? null : port == -1 ? host : host + ":" + port;
            int h = file.IndexOf('#');
            if (h >= 0) { @ref = file.Substring(h + 1); file = file.Substring(0, h); }
            int q = file.LastIndexOf('?');
            if (q >= 0) { query = file.Substring(q + 1); path = file.Substring(0, q); } else path = file;
            this.handler = handler ?? __handler(this.protocol) ?? throw new MalformedURLException("unknown protocol: " + protocol);
        }

        private static bool isValidProtocol(string p)
        {
            if (p.Length < 1 || !char.IsAsciiLetter(p[0])) return false;
            foreach (char c in p) if (!char.IsAsciiLetterOrDigit(c) && c != '.' && c != '+' && c != '-') return false;
            return true;
        }

        internal void __set(string protocol, string host, int port, string authority, string userInfo, string path, string query, string @ref)
        {
            this.protocol = protocol; this.host = host; this.port = port; this.authority = authority; this.userInfo = userInfo;
            this.path = path; this.query = query; this.@ref = @ref;
        }

        // The generic hierarchical parse of java.net.URLStreamHandler.parseURL.
        internal void __parse(string spec, int start, int limit)
        {
            string p = path ?? "";
            bool isRelPath = false;
            if (start < limit)
            {
                int q = spec.IndexOf('?', start);
                if (q >= 0 && q < limit) { query = spec.Substring(q + 1, limit - q - 1); limit = q; }
                else if (q < 0 || q >= limit) { if (start < limit) query = null; }
            }
            if (start <= limit - 2 && spec[start] == '/' && spec[start + 1] == '/')
            {
                start += 2;
                int i = spec.IndexOf('/', start);
                if (i < 0 || i > limit) { i = spec.IndexOf('?', start); if (i < 0 || i > limit) i = limit; }
                authority = spec.Substring(start, i - start);
                string h = authority;
                int at = h.LastIndexOf('@');
                userInfo = null;
                if (at >= 0) { userInfo = h.Substring(0, at); h = h.Substring(at + 1); }
                port = -1;
                int colon = h.StartsWith("[") ? h.IndexOf(':', h.IndexOf(']') + 1) : h.LastIndexOf(':');
                if (colon >= 0)
                {
                    string ps = h.Substring(colon + 1);
                    if (ps.Length > 0)
                    {
                        if (!int.TryParse(ps, global::System.Globalization.NumberStyles.None, global::System.Globalization.CultureInfo.InvariantCulture, out port)) throw new java.lang.IllegalArgumentException("invalid port: " + ps);
                    }
                    h = h.Substring(0, colon);
                }
                host = h;
                start = i;
                if (authority != null && authority.Length > 0) p = "";
            }
            host ??= "";
            if (start < limit)
            {
                if (spec[start] == '/') p = spec.Substring(start, limit - start);
                else if (p.Length > 0)
                {
                    isRelPath = true;
                    int ind = p.LastIndexOf('/');
                    p = (ind >= 0 ? p.Substring(0, ind + 1) : "") + spec.Substring(start, limit - start);
                }
                else p = (authority != null ? "/" : "") + spec.Substring(start, limit - start);
            }
            if (isRelPath)
            {
                int i;
                while ((i = p.IndexOf("/./")) >= 0) p = p.Substring(0, i) + p.Substring(i + 2);
                i = 0;
                while ((i = p.IndexOf("/../", i)) >= 0)
                {
                    int lim = p.LastIndexOf('/', i - 1 < 0 ? 0 : i - 1);
                    if (i > 0 && lim >= 0 && p.IndexOf("/../", lim) != 0) { p = p.Substring(0, lim) + p.Substring(i + 3); i = 0; }
                    else i += 3;
                }
                if (p.EndsWith("/..")) { i = p.IndexOf("/.."); int lim = p.LastIndexOf('/', i - 1 < 0 ? 0 : i - 1); if (lim >= 0) p = p.Substring(0, lim + 1); }
                if (p.EndsWith("/.")) p = p.Substring(0, p.Length - 1);
            }
            path = p;
        }

        internal string __externalForm()
        {
            var sb = new global::System.Text.StringBuilder(protocol).Append(':');
            if (!string.IsNullOrEmpty(authority)) sb.Append("//").Append(authority);
            else if (protocol == "file" && host != null && path != null && path.StartsWith("//")) sb.Append("//");
            if (path != null) sb.Append(path);
            if (query != null) sb.Append('?').Append(query);
            if (@ref != null) sb.Append('#').Append(@ref);
            return sb.ToString();
        }

        public static void __n3f1040d18b54b1c2cd1e4b5e() { }
        public string getProtocol() => protocol;
        public string getHost() => host;
        public int getPort() => port;
        public int getDefaultPort() => handler.getDefaultPort();
        public string getFile() => query == null ? path : path + "?" + query;
        public string getPath() => path;
        public string getQuery() => query;
        public string getRef() => @ref;
        public string getAuthority() => authority;
        public string getUserInfo() => userInfo;
        public string toExternalForm() => handler.toExternalForm(this);
        public override string toString() => toExternalForm();
        public URI toURI() => new URI(toString());
        public URLConnection openConnection() => handler.openConnection(this);
        public URLConnection openConnection(Proxy proxy) => handler.openConnection(this, proxy);
        public java.io.InputStream openStream() => openConnection().getInputStream();
        public object getContent() => openConnection().getContent();
        public bool sameFile(URL other) => other != null && protocol == other.protocol && host == other.host && port == other.port && getFile() == other.getFile();
        public override bool equals(object o) => o is URL u && handler.equals(this, u);
        public override int hashCode() => handler.hashCode(this);

        private sealed class NoConnectHandler : URLStreamHandler
        {
            protected internal override URLConnection openConnection(URL u) => throw new UnknownServiceException("protocol doesn't support output: " + u.protocol);
        }
        private sealed class FileHandler : URLStreamHandler
        {
            protected internal override URLConnection openConnection(URL u) => new FileURLConnection(u);
            protected internal override void parseURL(URL u, string spec, int start, int limit) => base.parseURL(u, spec.Replace(global::System.IO.Path.DirectorySeparatorChar == '\\' ? '\\' : '/', '/'), start, limit);
            protected internal override bool equals(URL a, URL b) => a.protocol == b.protocol && string.Equals(a.host ?? "", b.host ?? "", global::System.StringComparison.OrdinalIgnoreCase) && a.getFile() == b.getFile() && a.@ref == b.@ref;
        }
        private sealed class HttpHandler : URLStreamHandler
        {
            private readonly int dp;
            internal HttpHandler(int dp) { this.dp = dp; }
            protected internal override int getDefaultPort() => dp;
            protected internal override URLConnection openConnection(URL u) => dp == 443 ? new javax.net.ssl.HttpsURLConnection.__Impl(u) : new HttpURLConnection.__Impl(u);
        }
        private sealed class JarHandler : URLStreamHandler
        {
            protected internal override URLConnection openConnection(URL u) => new JarURLConnection.__Impl(u);
            protected internal override void parseURL(URL u, string spec, int start, int limit)
            {
                string file = spec.Substring(start, limit - start);
                if (file.IndexOf("!/") < 0)
                {
                    if (u.path != null && u.path.Contains("!/") && !file.StartsWith("/"))
                    {
                        int bang = u.path.IndexOf("!/");
                        string inner = u.path.Substring(bang + 1);
                        file = u.path.Substring(0, bang + 1) + inner.Substring(0, inner.LastIndexOf('/') + 1) + file;
                    }
                    else if (u.path != null && u.path.Contains("!/") && file.StartsWith("/")) file = u.path.Substring(0, u.path.IndexOf("!/") + 1) + file;
                    else throw new java.lang.IllegalArgumentException("no !/ in spec");
                }
                // Unlike the JDK jar handler, this neither checks that the part before !/ is
                // itself a valid URL nor removes . and .. segments after !/ when the result is
                // built from a relative spec.
                u.__set("jar", "", -1, null, null, file, null, u.@ref);
            }
        }
    }
}
