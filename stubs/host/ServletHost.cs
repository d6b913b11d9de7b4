// Stand-in servlet container: one context, a filter chain and a single servlet served by .NET's HttpListener.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using javax.servlet;
using javax.servlet.http;

namespace stubs.host
{
    public class ServletHost
    {
        private readonly string address, contextPath;
        private readonly int port;
        private HttpListener listener;
        private CancellationTokenSource stopping;
        private Timer sweeper;
        internal readonly HostContext context;
        internal readonly HostServerContainer serverContainer;
        private readonly List<(Filter filter, HostConfig config)> filters = new();
        private Servlet servlet;
        private HostConfig servletConfig;
        internal readonly List<HttpSessionListener> sessionListeners = new();
        internal readonly List<ServletRequestListener> requestListeners = new();
        internal readonly ConcurrentDictionary<string, HostSession> sessions = new();
        public int SessionTimeoutSeconds { get; set; } = 30 * 60;

        // address: a host name or IP to bind ("0.0.0.0", "*" or null for all); contextPath: "" or "/name"; resourceBase: folder for getRealPath/getResourceAsStream.
        public ServletHost(string address, int port, string contextPath = "", string resourceBase = null)
        {
            this.address = address; this.port = port;
            this.contextPath = string.IsNullOrEmpty(contextPath) || contextPath == "/" ? "" : "/" + contextPath.Trim('/');
            context = new HostContext(this, this.contextPath, resourceBase);
            serverContainer = new HostServerContainer(this);
            context.setAttribute("javax.websocket.server.ServerContainer", serverContainer);
        }

        public ServletContext getServletContext() => context;
        public javax.websocket.server.ServerContainer getServerContainer() => serverContainer;
        public int getPort() => port;

        public void addFilter(string name, Filter filter, IDictionary<string, string> initParams = null) => filters.Add((filter, new HostConfig(name, context, initParams)));
        public void setServlet(string name, Servlet servlet, IDictionary<string, string> initParams = null) { this.servlet = servlet; servletConfig = new HostConfig(name, context, initParams); }
        /// <summary>
        /// Only session and request listeners are kept, and any other listener type is dropped
        /// without error. These include ServletContextListener, attribute listeners and
        /// HttpSessionIdListener, so none of them is ever called, unlike in a servlet container.
        /// </summary>
        public void addListener(object l)
        {
            if (l is HttpSessionListener sl) sessionListeners.Add(sl);
            if (l is ServletRequestListener rl) requestListeners.Add(rl);
        }

        public void start()
        {
            foreach (var (f, c) in filters) f.init(c);
            servlet?.init(servletConfig);
            listener = new HttpListener();
            string host = string.IsNullOrEmpty(address) || address == "0.0.0.0" || address == "::" || address == "*" ? "+" : address.Contains(':') ? "[" + address + "]" : address;
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.IgnoreWriteExceptions = true;
            listener.Start();
            stopping = new CancellationTokenSource();
            sweeper = new Timer(_ => SweepSessions(), null, 30000, 30000);
            // The acceptor is a foreground thread, as a servlet container's are: a started server keeps the
            // process alive until stop().
            new Thread(() => AcceptLoop().GetAwaiter().GetResult()) { IsBackground = false, Name = "ServletHost acceptor " + port }.Start();
        }

        public void stop()
        {
            stopping?.Cancel();
            sweeper?.Dispose();
            try { listener?.Stop(); listener?.Close(); } catch { }
            serverContainer.CloseAll();
            servlet?.destroy();
            foreach (var (f, _) in filters) { try { f.destroy(); } catch { } }
            foreach (var s in sessions.Values.ToList()) s.invalidate();
        }

        private async Task AcceptLoop()
        {
            while (!stopping.IsCancellationRequested)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch { if (stopping.IsCancellationRequested) return; continue; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private async Task Handle(HttpListenerContext ctx)
        {
            var req = new HostRequest(this, ctx);
            var res = new HostResponse(ctx, req);
            try
            {
                if (ctx.Request.IsWebSocketRequest && serverContainer.Find(req.getServletPath()) is var cfg && cfg != null)
                {
                    // The handshake is a request of the web application too: its request listeners see it first.
                    var ev = new ServletRequestEvent(context, req);
                    foreach (var l in requestListeners) l.requestInitialized(ev);
                    Task upgrade;
                    try { upgrade = serverContainer.Upgrade(ctx, req, cfg); }
                    finally { foreach (var l in Enumerable.Reverse(requestListeners)) l.requestDestroyed(ev); }
                    await upgrade;
                    return;
                }
                if (!ctx.Request.Url.AbsolutePath.StartsWith(contextPath + "/") && ctx.Request.Url.AbsolutePath != contextPath)
                {
                    res.sendError(404);
                }
                else if (ctx.Request.Url.AbsolutePath == contextPath && contextPath != "")
                {
                    res.sendRedirect(contextPath + "/" + (ctx.Request.Url.Query ?? ""));
                }
                else
                {
                    var ev = new ServletRequestEvent(context, req);
                    foreach (var l in requestListeners) l.requestInitialized(ev);
                    try { new HostChain(this, 0).doFilter(req, res); }
                    finally { foreach (var l in Enumerable.Reverse(requestListeners)) l.requestDestroyed(ev); }
                }
            }
            catch (Exception e)
            {
                context.log("Error serving " + ctx.Request.RawUrl, e);
                if (!res.isCommitted()) { try { res.sendError(500); } catch { } }
            }
            finally
            {
                if (!ctx.Request.IsWebSocketRequest || ctx.Response.StatusCode != 101) res.Finish();
            }
        }

        private sealed class HostChain : java.lang.Object, FilterChain
        {
            private readonly ServletHost host; private readonly int index;
            public HostChain(ServletHost host, int index) { this.host = host; this.index = index; }
            public void doFilter(ServletRequest request, ServletResponse response)
            {
                // Every filter runs for every request, in registration order, and the one servlet
                // serves all paths. A servlet container instead chooses the filters and the
                // servlet by their URL patterns and dispatcher types.
                if (index < host.filters.Count) host.filters[index].filter.doFilter(request, response, new HostChain(host, index + 1));
                else if (host.servlet != null) host.servlet.service(request, response);
                else ((HttpServletResponse)response).sendError(404);
            }
        }

        internal HostSession GetSession(string id, bool create, out bool created)
        {
            created = false;
            if (id != null && sessions.TryGetValue(id, out var s))
            {
                if (!s.Expired()) { s.Touch(); return s; }
                s.invalidate();
            }
            if (!create) return null;
            s = new HostSession(this, NewId());
            s.setMaxInactiveInterval(SessionTimeoutSeconds);
            sessions[s.getId()] = s;
            created = true;
            var ev = new HttpSessionEvent(s);
            foreach (var l in sessionListeners) l.sessionCreated(ev);
            return s;
        }

        internal string ChangeId(HostSession s)
        {
            sessions.TryRemove(s.getId(), out _);
            s.Id = NewId();
            sessions[s.Id] = s;
            return s.Id;
        }

        internal void Destroyed(HostSession s)
        {
            if (!sessions.TryRemove(s.getId(), out _)) return;
            var ev = new HttpSessionEvent(s);
            foreach (var l in Enumerable.Reverse(sessionListeners)) { try { l.sessionDestroyed(ev); } catch (Exception e) { context.log("session listener", e); } }
        }

        private void SweepSessions() { foreach (var s in sessions.Values.ToList()) if (s.Expired()) s.invalidate(); }

        private static string NewId() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16));
    }

    internal sealed class HostConfig : java.lang.Object, ServletConfig, FilterConfig
    {
        private readonly string name; private readonly ServletContext ctx; private readonly Dictionary<string, string> init;
        public HostConfig(string name, ServletContext ctx, IDictionary<string, string> init) { this.name = name; this.ctx = ctx; this.init = new Dictionary<string, string>(init ?? new Dictionary<string, string>()); }
        public string getServletName() => name;
        public string getFilterName() => name;
        public ServletContext getServletContext() => ctx;
        public string getInitParameter(string n) => init.TryGetValue(n, out var v) ? v : null;
        public java.util.Enumeration getInitParameterNames() => JavaUtil.Enumerate(init.Keys);
    }

    internal sealed class HostContext : java.lang.Object, ServletContext
    {
        private readonly ServletHost host; private readonly string contextPath, resourceBase;
        private readonly ConcurrentDictionary<string, object> attributes = new();
        internal readonly Dictionary<string, string> initParams = new();
        public HostContext(ServletHost host, string contextPath, string resourceBase) { this.host = host; this.contextPath = contextPath; this.resourceBase = resourceBase; }
        public string getContextPath() => contextPath;
        public ServletContext getContext(string uripath) => uripath != null && (uripath == contextPath || uripath.StartsWith(contextPath + "/")) ? this : null;
        public int getMajorVersion() => 3;
        public int getMinorVersion() => 1;
        /// <summary>
        /// Types come from this fixed extension table, and any other extension gives null. A
        /// servlet container also consults the mime mappings configured for the application.
        /// </summary>
        public string getMimeType(string file)
        {
            int dot = file?.LastIndexOf('.') ?? -1;
            if (dot < 0) return null;
            return file.Substring(dot + 1).ToLowerInvariant() switch
            {
                "html" or "htm" => "text/html", "css" => "text/css", "js" => "application/javascript", "json" => "application/json",
                "txt" => "text/plain", "xml" => "application/xml", "png" => "image/png", "gif" => "image/gif", "jpg" or "jpeg" => "image/jpeg",
                "svg" => "image/svg+xml", "ico" => "image/x-icon", "pdf" => "application/pdf", "zip" => "application/zip", "jar" => "application/java-archive",
                "woff" => "font/woff", "woff2" => "font/woff2", "ttf" => "font/ttf", "csv" => "text/csv", "rtf" => "application/rtf",
                "xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "xls" => "application/vnd.ms-excel",
                "ods" => "application/vnd.oasis.opendocument.spreadsheet", "ps" => "application/postscript", "bmp" => "image/bmp", _ => null,
            };
        }
        public java.util.Set getResourcePaths(string path)
        {
            string real = getRealPath(path);
            if (real == null || !System.IO.Directory.Exists(real)) return null;
            string p = path.EndsWith("/") ? path : path + "/";
            return JavaUtil.NewSet(System.IO.Directory.GetDirectories(real).Select(d => (object)(p + System.IO.Path.GetFileName(d) + "/"))
                .Concat(System.IO.Directory.GetFiles(real).Select(f => (object)(p + System.IO.Path.GetFileName(f)))));
        }
        public java.io.InputStream getResourceAsStream(string path)
        {
            string real = getRealPath(path);
            return real != null && System.IO.File.Exists(real) ? new NetInputStream(System.IO.File.OpenRead(real)) : null;
        }
        public java.net.URL getResource(string path)
        {
            if (path == null || !path.StartsWith("/")) throw new java.net.MalformedURLException("Path '" + path + "' does not start with '/'");
            string real = getRealPath(path);
            return real != null && (System.IO.File.Exists(real) || System.IO.Directory.Exists(real)) ? new java.net.URL(new Uri(real).AbsoluteUri) : null;
        }
        internal readonly HostCookieConfig cookieConfig = new();
        public SessionCookieConfig getSessionCookieConfig() => cookieConfig;
        public string getRealPath(string path)
        {
            if (resourceBase == null || path == null) return null;
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(resourceBase, path.TrimStart('/')));
            return full.StartsWith(System.IO.Path.GetFullPath(resourceBase)) ? full : null;
        }
        public string getServerInfo() => "stubs.host/1.0";
        public string getInitParameter(string name) => initParams.TryGetValue(name, out var v) ? v : null;
        public java.util.Enumeration getInitParameterNames() => JavaUtil.Enumerate(initParams.Keys);
        public object getAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : null;
        public java.util.Enumeration getAttributeNames() => JavaUtil.Enumerate(attributes.Keys);
        public void setAttribute(string name, object value) { if (value == null) removeAttribute(name); else attributes[name] = value; }
        public void removeAttribute(string name) => attributes.TryRemove(name, out _);
        /// <summary>
        /// Returns the context path, where a servlet container returns the display name from the
        /// deployment descriptor, or null when there is none.
        /// </summary>
        public string getServletContextName() => contextPath;
        public void log(string msg) => Console.Error.WriteLine(msg);
        public void log(string message, Exception t) => Console.Error.WriteLine(message + Environment.NewLine + java.lang.Throwable.stackTraceText(t));
    }

    internal sealed class HostCookieConfig : java.lang.Object, SessionCookieConfig
    {
        private string name = "JSESSIONID", domain, path, comment;
        private bool httpOnly = true, secure;
        private int maxAge = -1;
        public void setName(string n) => name = n; public string getName() => name;
        public void setDomain(string d) => domain = d; public string getDomain() => domain;
        public void setPath(string p) => path = p; public string getPath() => path;
        public void setComment(string c) => comment = c; public string getComment() => comment;
        public void setHttpOnly(bool h) => httpOnly = h; public bool isHttpOnly() => httpOnly;
        public void setSecure(bool s) => secure = s; public bool isSecure() => secure;
        public void setMaxAge(int m) => maxAge = m; public int getMaxAge() => maxAge;
    }

    internal sealed class HostSession : java.lang.Object, HttpSession
    {
        private readonly ServletHost host;
        private readonly ConcurrentDictionary<string, object> attributes = new();
        private readonly long created = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        private long lastAccessed;
        private int maxInactive;
        private volatile bool valid = true;
        internal bool isNewSession = true;
        internal string Id;
        public HostSession(ServletHost host, string id) { this.host = host; Id = id; lastAccessed = created; }
        internal bool Expired() => maxInactive > 0 && DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - lastAccessed > maxInactive * 1000L;
        internal void Touch() { lastAccessed = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); isNewSession = false; }
        private void Check() { if (!valid) throw new java.lang.IllegalStateException("Session already invalidated"); }
        public long getCreationTime() { Check(); return created; }
        public string getId() => Id;
        public long getLastAccessedTime() { Check(); return lastAccessed; }
        public ServletContext getServletContext() => host.context;
        public void setMaxInactiveInterval(int interval) => maxInactive = interval;
        public int getMaxInactiveInterval() => maxInactive;
        public object getAttribute(string name) { Check(); return attributes.TryGetValue(name, out var v) ? v : null; }
        public java.util.Enumeration getAttributeNames() { Check(); return JavaUtil.Enumerate(attributes.Keys); }
        /// <summary>
        /// Unlike a servlet container, this stub calls no HttpSessionBindingListener on the value
        /// and no HttpSessionAttributeListener when an attribute is added, replaced or removed.
        /// </summary>
        public void setAttribute(string name, object value) { Check(); if (value == null) attributes.TryRemove(name, out _); else attributes[name] = value; }
        public void removeAttribute(string name) { Check(); attributes.TryRemove(name, out _); }
        public void invalidate()
        {
            Check();
            host.Destroyed(this);
            valid = false;
            // Attributes are dropped without any valueUnbound or attribute-removed callbacks,
            // whereas a servlet container unbinds each attribute and notifies its listeners as the
            // session is invalidated.
            attributes.Clear();
        }
        public bool isNew() { Check(); return isNewSession; }
        internal bool IsValid => valid;
    }
}
