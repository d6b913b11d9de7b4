// Stand-in servlet container: the HttpServletRequest and HttpServletResponse it hands to filters and the servlet.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using javax.servlet;
using javax.servlet.http;
using Cookie = javax.servlet.http.Cookie;

namespace stubs.host
{
    internal sealed class HostRequest : java.lang.Object, HttpServletRequest
    {
        private readonly ServletHost host;
        internal readonly HttpListenerContext ctx;
        private readonly HttpListenerRequest r;
        private readonly ConcurrentDictionary<string, object> attributes = new();
        private Dictionary<string, List<string>> parameters;
        private string encoding;
        private bool bodyUsed;
        private ServletInputStream input;
        private HostSession session;
        private readonly string requestedSessionId;
        internal bool SessionCreated;

        public HostRequest(ServletHost host, HttpListenerContext ctx)
        {
            this.host = host; this.ctx = ctx; r = ctx.Request;
            requestedSessionId = ReadCookies().Where(c => c.getName() == host.context.cookieConfig.getName()).Select(c => c.getValue()).FirstOrDefault();
        }

        private List<Cookie> ReadCookies()
        {
            var list = new List<Cookie>();
            foreach (string h in r.Headers.GetValues("Cookie") ?? Array.Empty<string>())
                foreach (var part in h.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq <= 0) continue;
                    string n = part.Substring(0, eq).Trim(), v = part.Substring(eq + 1).Trim().Trim('"');
                    if (n.StartsWith("$")) continue;
                    try { list.Add(new Cookie(n, v)); } catch (java.lang.IllegalArgumentException) { }
                }
            return list;
        }

        private Dictionary<string, List<string>> Params()
        {
            if (parameters != null) return parameters;
            var p = new Dictionary<string, List<string>>();
            Parse(p, r.Url.Query.TrimStart('?'), Encoding.UTF8);
            string ct = getContentType();
            // Form parameters are read from the body for any HTTP method whose content type is
            // form-urlencoded, whereas the Servlet specification reads a form body only for POST
            // requests.
            if (!bodyUsed && ct != null && ct.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) && r.HasEntityBody)
            {
                bodyUsed = true;
                using var ms = new System.IO.MemoryStream();
                r.InputStream.CopyTo(ms);
                Parse(p, Encoding.ASCII.GetString(ms.ToArray()), Enc());
            }
            return parameters = p;
        }

        private static void Parse(Dictionary<string, List<string>> p, string s, Encoding enc)
        {
            if (string.IsNullOrEmpty(s)) return;
            foreach (var pair in s.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = HttpUtilityDecode(eq < 0 ? pair : pair.Substring(0, eq), enc);
                string v = eq < 0 ? "" : HttpUtilityDecode(pair.Substring(eq + 1), enc);
                if (!p.TryGetValue(k, out var l)) p[k] = l = new List<string>();
                l.Add(v);
            }
        }

        private static string HttpUtilityDecode(string s, Encoding enc)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
                else bytes.AddRange(enc.GetBytes(c.ToString()));
            }
            return enc.GetString(bytes.ToArray());
        }

        private Encoding Enc()
        {
            try { return Encoding.GetEncoding(getCharacterEncoding() ?? "UTF-8"); } catch { return Encoding.UTF8; }
        }

        public object getAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : null;
        public java.util.Enumeration getAttributeNames() => JavaUtil.Enumerate(attributes.Keys);
        public string getCharacterEncoding()
        {
            if (encoding != null) return encoding;
            string ct = r.ContentType;
            int i = ct?.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) ?? -1;
            return i < 0 ? null : ct.Substring(i + 8).Split(';')[0].Trim().Trim('"');
        }
        public void setCharacterEncoding(string env)
        {
            try { Encoding.GetEncoding(env); } catch { throw new java.io.UnsupportedEncodingException(env); }
            encoding = env;
        }
        public int getContentLength() => r.ContentLength64 > int.MaxValue ? -1 : (int)r.ContentLength64;
        public long getContentLengthLong() => r.ContentLength64;
        public string getContentType() => r.ContentType;
        public ServletInputStream getInputStream() { bodyUsed = true; return input ??= new NetInputStream(r.InputStream); }
        public string getParameter(string name) => Params().TryGetValue(name, out var l) ? l[0] : null;
        public java.util.Enumeration getParameterNames() => JavaUtil.Enumerate(Params().Keys);
        public string[] getParameterValues(string name) => Params().TryGetValue(name, out var l) ? l.ToArray() : null;
        public java.util.Map getParameterMap()
        {
            var m = JavaUtil.NewMap();
            foreach (var kv in Params()) m.put(kv.Key, kv.Value.ToArray());
            return m;
        }
        public string getProtocol() => "HTTP/" + r.ProtocolVersion;
        public string getScheme() => r.Url.Scheme;
        public string getServerName() => r.Url.Host;
        public int getServerPort() => r.Url.Port;
        public string getRemoteAddr() => r.RemoteEndPoint?.Address.ToString();
        public string getRemoteHost() => getRemoteAddr();
        public void setAttribute(string name, object o) { if (o == null) removeAttribute(name); else attributes[name] = o; }
        public void removeAttribute(string name) => attributes.TryRemove(name, out _);
        public java.util.Locale getLocale() => Locales().First();
        public java.util.Enumeration getLocales() => JavaUtil.Enumerate(Locales());
        private IEnumerable<java.util.Locale> Locales()
        {
            var langs = (r.Headers["Accept-Language"] ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0 && s != "*")
                .Select(s => { var parts = s.Split(';'); double q = 1; foreach (var x in parts.Skip(1)) if (x.Trim().StartsWith("q=")) double.TryParse(x.Trim().Substring(2), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out q); return (tag: parts[0].Trim(), q); })
                .OrderByDescending(t => t.q).Select(t => { var lc = t.tag.Split('-'); return JavaUtil.NewLocale(lc[0].ToLowerInvariant(), lc.Length > 1 ? lc[1].ToUpperInvariant() : ""); }).ToList();
            if (langs.Count == 0) langs.Add(JavaUtil.NewLocale(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName, ""));
            return langs;
        }
        public bool isSecure() => r.IsSecureConnection;
        public int getRemotePort() => r.RemoteEndPoint?.Port ?? -1;
        public string getLocalName() => r.LocalEndPoint?.Address.ToString();
        public string getLocalAddr() => r.LocalEndPoint?.Address.ToString();
        public int getLocalPort() => r.LocalEndPoint?.Port ?? -1;
        public ServletContext getServletContext() => host.context;

        /// <summary>
        /// Always null in this stub, which has no authentication, while a servlet container that
        /// authenticated the request returns the scheme name, such as BASIC.
        /// </summary>
        public string getAuthType() => null;
        public Cookie[] getCookies() { var c = ReadCookies(); return c.Count == 0 ? null : c.ToArray(); }
        public long getDateHeader(string name) => JavaUtil.ParseHttpDate(r.Headers[name]);
        public string getHeader(string name) => r.Headers[name];
        public java.util.Enumeration getHeaders(string name) => JavaUtil.Enumerate(r.Headers.GetValues(name) ?? Array.Empty<string>());
        public java.util.Enumeration getHeaderNames() => JavaUtil.Enumerate(r.Headers.AllKeys);
        public int getIntHeader(string name)
        {
            string v = r.Headers[name];
            if (v == null) return -1;
            return int.TryParse(v.Trim(), out int i) ? i : throw new java.lang.NumberFormatException("For input string: \"" + v + "\"");
        }
        public string getMethod() => r.HttpMethod;
        // The servlet is mapped as the default servlet ("/"): the servlet path is the path after the context, no path info.
        public string getPathInfo() => null;
        public string getPathTranslated() => null;
        public string getContextPath() => host.context.getContextPath();
        public string getQueryString() { string q = r.Url.Query; return string.IsNullOrEmpty(q) ? null : q.Substring(1); }
        public string getRemoteUser() => getUserPrincipal()?.getName();
        /// <summary>
        /// Always false here, and the principal is always null, so getRemoteUser is null too,
        /// unlike a container with authentication, which checks the logged-in user's roles.
        /// </summary>
        public bool isUserInRole(string role) => false;
        public java.security.Principal getUserPrincipal() => null;
        public string getRequestedSessionId() => requestedSessionId;
        public string getRequestURI() { string raw = r.RawUrl ?? "/"; int q = raw.IndexOf('?'); return q < 0 ? raw : raw.Substring(0, q); }
        public java.lang.StringBuffer getRequestURL() => new java.lang.StringBuffer(r.Url.Scheme + "://" + r.Url.Authority + getRequestURI());
        public string getServletPath()
        {
            string path = Uri.UnescapeDataString(r.Url.AbsolutePath).Substring(Math.Min(host.context.getContextPath().Length, r.Url.AbsolutePath.Length));
            return path.Length == 0 ? "/" : path;
        }
        public HttpSession getSession(bool create)
        {
            if (session != null && session.IsValid) return session;
            session = host.GetSession(requestedSessionId, create, out bool created);
            if (created) SessionCreated = true;
            return session;
        }
        public HttpSession getSession() => getSession(true);
        public string changeSessionId()
        {
            var s = (HostSession)getSession(false) ?? throw new java.lang.IllegalStateException("No session");
            SessionCreated = true;
            return host.ChangeId(s);
        }
        public bool isRequestedSessionIdValid() => requestedSessionId != null && host.sessions.TryGetValue(requestedSessionId, out var s) && !s.Expired();
        /// <summary>
        /// The requested session id is only read from the session cookie, so both URL variants
        /// report false, whereas a servlet container with URL rewriting also accepts an id carried
        /// in the request path.
        /// </summary>
        public bool isRequestedSessionIdFromCookie() => requestedSessionId != null;
        public bool isRequestedSessionIdFromURL() => false;
        public bool isRequestedSessionIdFromUrl() => false;
    }

    internal sealed class HostResponse : java.lang.Object, HttpServletResponse
    {
        private readonly HttpListenerContext ctx;
        private readonly HostRequest req;
        private readonly List<KeyValuePair<string, string>> headers = new();
        private readonly List<Cookie> cookies = new();
        private System.IO.MemoryStream buffer = new();
        private int status = 200, bufferSize = 32 * 1024;
        private string contentType, charset;
        private long contentLength = -1;
        private bool committed, finished;
        private Out output;
        private java.io.PrintWriter writer;
        private java.util.Locale locale;

        public HostResponse(HttpListenerContext ctx, HostRequest req) { this.ctx = ctx; this.req = req; }

        private sealed class Out : ServletOutputStream
        {
            private readonly HostResponse res;
            public Out(HostResponse res) { this.res = res; }
            public override void write(int b) => res.Write(new[] { (byte)b }, 0, 1);
            public override void write(byte[] b, int off, int len) => res.Write(b, off, len);
            public override void flush() => res.flushBuffer();
            public override void close() => res.Finish();
            public override bool isReady() => true;
            public override void setWriteListener(javax.servlet.WriteListener l) { try { l.onWritePossible(); } catch (Exception e) { l.onError(e); } }
        }

        internal void Write(byte[] b, int off, int len)
        {
            if (finished) return;
            buffer.Write(b, off, len);
            if (buffer.Length > bufferSize) flushBuffer();
        }

        private void Commit(bool final)
        {
            if (committed) return;
            committed = true;
            var r = ctx.Response;
            r.StatusCode = status;
            if (req.SessionCreated && req.getSession(false) is HostSession s)
            {
                var cc = (HostCookieConfig)req.getServletContext().getSessionCookieConfig();
                var sc = new Cookie(cc.getName(), s.getId());
                sc.setPath(cc.getPath() ?? (req.getContextPath().Length == 0 ? "/" : req.getContextPath()));
                if (cc.getDomain() != null) sc.setDomain(cc.getDomain());
                sc.setHttpOnly(cc.isHttpOnly()); sc.setSecure(cc.isSecure()); sc.setMaxAge(cc.getMaxAge());
                r.Headers.Add("Set-Cookie", CookieHeader(sc));
            }
            foreach (var c in cookies) r.Headers.Add("Set-Cookie", CookieHeader(c));
            foreach (var kv in headers)
            {
                if (kv.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || kv.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                if (kv.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                try { r.Headers.Add(kv.Key, kv.Value); } catch (ArgumentException) { }
            }
            string ct = getContentType();
            if (ct != null) r.ContentType = ct;
            if (final) r.ContentLength64 = buffer.Length;
            else if (contentLength >= 0) r.ContentLength64 = contentLength;
            else r.SendChunked = true;
        }

        private string CookieHeader(Cookie c)
        {
            var sb = new StringBuilder(c.getName()).Append('=').Append(c.getValue() ?? "");
            if (c.getMaxAge() >= 0) sb.Append("; Max-Age=").Append(c.getMaxAge()).Append("; Expires=").Append(DateTime.UtcNow.AddSeconds(c.getMaxAge()).ToString("R"));
            if (c.getDomain() != null) sb.Append("; Domain=").Append(c.getDomain());
            if (c.getPath() != null) sb.Append("; Path=").Append(c.getPath());
            if (c.getSecure()) sb.Append("; Secure");
            if (c.isHttpOnly()) sb.Append("; HttpOnly");
            return sb.ToString();
        }

        internal void Finish()
        {
            if (finished) return;
            try
            {
                writer?.flush();
                if (!committed) Commit(true);
                if (buffer.Length > 0 && req.getMethod() != "HEAD") ctx.Response.OutputStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
                buffer.SetLength(0);
                finished = true;
                ctx.Response.Close();
            }
            catch (Exception) { finished = true; try { ctx.Response.Abort(); } catch { } }
        }

        public string getCharacterEncoding() => charset ?? "ISO-8859-1";
        /// <summary>
        /// A set charset is appended only to text, JSON, XML and JavaScript types here, while the
        /// Servlet API appends it to any content type once a charset has been specified.
        /// </summary>
        public string getContentType() => contentType == null ? null : charset != null && (contentType.StartsWith("text/") || contentType.Contains("json") || contentType.Contains("xml") || contentType.Contains("javascript")) ? contentType + ";charset=" + charset : contentType;
        public ServletOutputStream getOutputStream()
        {
            if (writer != null) throw new java.lang.IllegalStateException("getWriter() has already been called for this response");
            return output ??= new Out(this);
        }
        public java.io.PrintWriter getWriter()
        {
            if (writer != null) return writer;
            if (output != null) throw new java.lang.IllegalStateException("getOutputStream() has already been called for this response");
            charset ??= "ISO-8859-1";
            return writer = new java.io.PrintWriter(new java.io.OutputStreamWriter(new Out(this), charset));
        }
        public void setCharacterEncoding(string cs) { if (!committed && writer == null) charset = cs; }
        public void setContentLength(int len) => setContentLengthLong(len);
        public void setContentLengthLong(long len) { if (!committed) contentLength = len; }
        public void setContentType(string type)
        {
            if (committed || type == null) { if (type == null) contentType = null; return; }
            int i = type.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            if (i >= 0)
            {
                if (writer == null) charset = type.Substring(i + 8).Split(';')[0].Trim().Trim('"');
                type = type.Substring(0, type.LastIndexOf(';', i) < 0 ? i : type.LastIndexOf(';', i)).Trim();
            }
            contentType = type;
        }
        public void setBufferSize(int size) { if (committed || buffer.Length > 0) throw new java.lang.IllegalStateException("Content has been written"); bufferSize = size; }
        public int getBufferSize() => bufferSize;
        public void flushBuffer()
        {
            if (finished) return;
            Commit(false);
            if (buffer.Length > 0 && req.getMethod() != "HEAD") ctx.Response.OutputStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
            buffer.SetLength(0);
            ctx.Response.OutputStream.Flush();
        }
        public void resetBuffer() { if (committed) throw new java.lang.IllegalStateException("Response already committed"); buffer.SetLength(0); }
        public bool isCommitted() => committed;
        public void reset()
        {
            resetBuffer();
            headers.Clear(); cookies.Clear(); status = 200; contentType = null; charset = null; contentLength = -1; writer = null; output = null;
        }
        public void setLocale(java.util.Locale loc) => locale = loc;
        public java.util.Locale getLocale() => locale ?? req.getLocale();

        public void addCookie(Cookie cookie) { if (!committed) cookies.Add(cookie); }
        public bool containsHeader(string name) => headers.Any(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)) || (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && contentType != null);
        /// <summary>
        /// All four return the URL unchanged, unlike a servlet container, which adds the session id
        /// when cookies are not in use; here session ids come only from cookies.
        /// </summary>
        public string encodeURL(string url) => url;
        public string encodeRedirectURL(string url) => url;
        public string encodeUrl(string url) => url;
        public string encodeRedirectUrl(string url) => url;
        /// <summary>
        /// Writes this stub's fixed HTML page and ends the response at once, without the lookup of
        /// the web application's declared error pages that a servlet container does.
        /// </summary>
        public void sendError(int sc, string msg)
        {
            if (committed) throw new java.lang.IllegalStateException("Response already committed");
            resetBuffer();
            writer = null; output = null;
            status = sc; contentType = "text/html"; charset = "UTF-8";
            string m = WebUtility.HtmlEncode(msg ?? ((HttpStatusCode)sc).ToString());
            var b = Encoding.UTF8.GetBytes("<html><head><title>Error " + sc + "</title></head><body><h2>HTTP ERROR " + sc + "</h2><p>" + m + "</p></body></html>");
            buffer.Write(b, 0, b.Length);
            Finish();
        }
        public void sendError(int sc) => sendError(sc, null);
        public void sendRedirect(string location)
        {
            if (committed) throw new java.lang.IllegalStateException("Response already committed");
            resetBuffer();
            var baseUri = new Uri(ctx.Request.Url, req.getRequestURI());
            setHeader("Location", new Uri(baseUri, location).AbsoluteUri);
            status = 302;
            Finish();
        }
        public void setDateHeader(string name, long date) => setHeader(name, JavaUtil.FormatHttpDate(date));
        public void addDateHeader(string name, long date) => addHeader(name, JavaUtil.FormatHttpDate(date));
        public void setHeader(string name, string value)
        {
            if (committed || name == null) return;
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { setContentType(value); return; }
            if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) { if (long.TryParse(value, out long l)) contentLength = l; return; }
            headers.RemoveAll(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (value != null) headers.Add(new(name, value));
        }
        public void addHeader(string name, string value)
        {
            if (committed || name == null || value == null) return;
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) || name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) { setHeader(name, value); return; }
            headers.Add(new(name, value));
        }
        public void setIntHeader(string name, int value) => setHeader(name, value.ToString());
        public void addIntHeader(string name, int value) => addHeader(name, value.ToString());
        public void setStatus(int sc) { if (!committed) status = sc; }
        public void setStatus(int sc, string sm) => setStatus(sc);
        public int getStatus() => status;
        public string getHeader(string name) => name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) ? getContentType() : headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
        public java.util.Collection getHeaders(string name) => JavaUtil.NewList(headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => (object)h.Value));
        public java.util.Collection getHeaderNames() => JavaUtil.NewList(headers.Select(h => h.Key).Distinct(StringComparer.OrdinalIgnoreCase).Select(k => (object)k));
    }
}
