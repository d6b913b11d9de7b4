// Stand-in for the Servlet 3.1 HTTP request/response interfaces and wrappers (javax.servlet.http).
namespace javax.servlet.http
{
    public partial interface HttpServletRequest : ServletRequest
    {
        string getAuthType();
        Cookie[] getCookies();
        long getDateHeader(string name);
        string getHeader(string name);
        java.util.Enumeration getHeaders(string name);
        java.util.Enumeration getHeaderNames();
        int getIntHeader(string name);
        string getMethod();
        string getPathInfo();
        string getPathTranslated();
        string getContextPath();
        string getQueryString();
        string getRemoteUser();
        bool isUserInRole(string role);
        java.security.Principal getUserPrincipal();
        string getRequestedSessionId();
        string getRequestURI();
        java.lang.StringBuffer getRequestURL();
        string getServletPath();
        HttpSession getSession(bool create);
        HttpSession getSession();
        string changeSessionId();
        bool isRequestedSessionIdValid();
        bool isRequestedSessionIdFromCookie();
        bool isRequestedSessionIdFromURL();
        bool isRequestedSessionIdFromUrl();
    }

    public partial interface HttpServletResponse : ServletResponse
    {
        void addCookie(Cookie cookie);
        bool containsHeader(string name);
        string encodeURL(string url);
        string encodeRedirectURL(string url);
        string encodeUrl(string url);
        string encodeRedirectUrl(string url);
        void sendError(int sc, string msg);
        void sendError(int sc);
        void sendRedirect(string location);
        void setDateHeader(string name, long date);
        void addDateHeader(string name, long date);
        void setHeader(string name, string value);
        void addHeader(string name, string value);
        void setIntHeader(string name, int value);
        void addIntHeader(string name, int value);
        void setStatus(int sc);
        void setStatus(int sc, string sm);
        int getStatus();
        string getHeader(string name);
        java.util.Collection getHeaders(string name);
        java.util.Collection getHeaderNames();
    }

    public static partial class HttpServletResponse__Fields
    {
        public const int SC_CONTINUE = 100, SC_SWITCHING_PROTOCOLS = 101, SC_OK = 200, SC_CREATED = 201, SC_ACCEPTED = 202,
            SC_NO_CONTENT = 204, SC_PARTIAL_CONTENT = 206, SC_MOVED_PERMANENTLY = 301, SC_FOUND = 302, SC_MOVED_TEMPORARILY = 302,
            SC_SEE_OTHER = 303, SC_NOT_MODIFIED = 304, SC_TEMPORARY_REDIRECT = 307, SC_BAD_REQUEST = 400, SC_UNAUTHORIZED = 401,
            SC_FORBIDDEN = 403, SC_NOT_FOUND = 404, SC_METHOD_NOT_ALLOWED = 405, SC_NOT_ACCEPTABLE = 406, SC_REQUEST_TIMEOUT = 408,
            SC_CONFLICT = 409, SC_GONE = 410, SC_PRECONDITION_FAILED = 412, SC_REQUEST_ENTITY_TOO_LARGE = 413,
            SC_UNSUPPORTED_MEDIA_TYPE = 415, SC_INTERNAL_SERVER_ERROR = 500, SC_NOT_IMPLEMENTED = 501, SC_BAD_GATEWAY = 502,
            SC_SERVICE_UNAVAILABLE = 503, SC_GATEWAY_TIMEOUT = 504;
    }

    public partial class HttpServletRequestWrapper : ServletRequestWrapper, HttpServletRequest
    {
        public HttpServletRequestWrapper(HttpServletRequest request) : base(request) { }
        private HttpServletRequest r => (HttpServletRequest)getRequest();
        public virtual string getAuthType() => r.getAuthType();
        public virtual Cookie[] getCookies() => r.getCookies();
        public virtual long getDateHeader(string name) => r.getDateHeader(name);
        public virtual string getHeader(string name) => r.getHeader(name);
        public virtual java.util.Enumeration getHeaders(string name) => r.getHeaders(name);
        public virtual java.util.Enumeration getHeaderNames() => r.getHeaderNames();
        public virtual int getIntHeader(string name) => r.getIntHeader(name);
        public virtual string getMethod() => r.getMethod();
        public virtual string getPathInfo() => r.getPathInfo();
        public virtual string getPathTranslated() => r.getPathTranslated();
        public virtual string getContextPath() => r.getContextPath();
        public virtual string getQueryString() => r.getQueryString();
        public virtual string getRemoteUser() => r.getRemoteUser();
        public virtual bool isUserInRole(string role) => r.isUserInRole(role);
        public virtual java.security.Principal getUserPrincipal() => r.getUserPrincipal();
        public virtual string getRequestedSessionId() => r.getRequestedSessionId();
        public virtual string getRequestURI() => r.getRequestURI();
        public virtual java.lang.StringBuffer getRequestURL() => r.getRequestURL();
        public virtual string getServletPath() => r.getServletPath();
        public virtual HttpSession getSession(bool create) => r.getSession(create);
        public virtual HttpSession getSession() => r.getSession();
        public virtual string changeSessionId() => r.changeSessionId();
        public virtual bool isRequestedSessionIdValid() => r.isRequestedSessionIdValid();
        public virtual bool isRequestedSessionIdFromCookie() => r.isRequestedSessionIdFromCookie();
        public virtual bool isRequestedSessionIdFromURL() => r.isRequestedSessionIdFromURL();
        public virtual bool isRequestedSessionIdFromUrl() => r.isRequestedSessionIdFromUrl();
    }

    public partial class HttpServletResponseWrapper : ServletResponseWrapper, HttpServletResponse
    {
        public HttpServletResponseWrapper(HttpServletResponse response) : base(response) { }
        private HttpServletResponse r => (HttpServletResponse)getResponse();
        public virtual void addCookie(Cookie cookie) => r.addCookie(cookie);
        public virtual bool containsHeader(string name) => r.containsHeader(name);
        public virtual string encodeURL(string url) => r.encodeURL(url);
        public virtual string encodeRedirectURL(string url) => r.encodeRedirectURL(url);
        public virtual string encodeUrl(string url) => r.encodeUrl(url);
        public virtual string encodeRedirectUrl(string url) => r.encodeRedirectUrl(url);
        public virtual void sendError(int sc, string msg) => r.sendError(sc, msg);
        public virtual void sendError(int sc) => r.sendError(sc);
        public virtual void sendRedirect(string location) => r.sendRedirect(location);
        public virtual void setDateHeader(string name, long date) => r.setDateHeader(name, date);
        public virtual void addDateHeader(string name, long date) => r.addDateHeader(name, date);
        public virtual void setHeader(string name, string value) => r.setHeader(name, value);
        public virtual void addHeader(string name, string value) => r.addHeader(name, value);
        public virtual void setIntHeader(string name, int value) => r.setIntHeader(name, value);
        public virtual void addIntHeader(string name, int value) => r.addIntHeader(name, value);
        public virtual void setStatus(int sc) => r.setStatus(sc);
        public virtual void setStatus(int sc, string sm) => r.setStatus(sc, sm);
        public virtual int getStatus() => r.getStatus();
        public virtual string getHeader(string name) => r.getHeader(name);
        public virtual java.util.Collection getHeaders(string name) => r.getHeaders(name);
        public virtual java.util.Collection getHeaderNames() => r.getHeaderNames();
    }

    public partial interface HttpSession
    {
        long getCreationTime();
        string getId();
        long getLastAccessedTime();
        ServletContext getServletContext();
        void setMaxInactiveInterval(int interval);
        int getMaxInactiveInterval();
        object getAttribute(string name);
        java.util.Enumeration getAttributeNames();
        void setAttribute(string name, object value);
        void removeAttribute(string name);
        void invalidate();
        bool isNew();
    }

    public partial interface HttpSessionListener : java.util.EventListener
    {
        void sessionCreated(HttpSessionEvent se);
        void sessionDestroyed(HttpSessionEvent se);
    }

    public partial class HttpSessionEvent : java.util.EventObject
    {
        public HttpSessionEvent(HttpSession source) : base(source) { }
        public virtual HttpSession getSession() => (HttpSession)getSource();
    }

    public partial class Cookie : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly string name;
        private string value, comment, domain, path;
        private int maxAge = -1, version;
        private bool secure, httpOnly;
        public Cookie(string name, string value)
        {
            // Rejects only an empty name, a leading $, and space, comma, semicolon, equals or tab.
            // The servlet API's Cookie also rejects the other separator and control characters,
            // and reserved attribute names such as Path or Domain in any case.
            if (string.IsNullOrEmpty(name) || name.StartsWith("$") || name.IndexOfAny(new[] { ' ', ',', ';', '=', '\t' }) >= 0)
                throw new java.lang.IllegalArgumentException("Cookie name \"" + name + "\" is a reserved token");
            this.name = name; this.value = value;
        }
        public virtual void setComment(string c) => comment = c;
        public virtual string getComment() => comment;
        public virtual void setDomain(string d) => domain = d?.ToLowerInvariant();
        public virtual string getDomain() => domain;
        public virtual void setMaxAge(int expiry) => maxAge = expiry;
        public virtual int getMaxAge() => maxAge;
        public virtual void setPath(string uri) => path = uri;
        public virtual string getPath() => path;
        public virtual void setSecure(bool flag) => secure = flag;
        public virtual bool getSecure() => secure;
        public virtual string getName() => name;
        public virtual void setValue(string v) => value = v;
        public virtual string getValue() => value;
        public virtual int getVersion() => version;
        public virtual void setVersion(int v) => version = v;
        public virtual void setHttpOnly(bool b) => httpOnly = b;
        public virtual bool isHttpOnly() => httpOnly;
        public virtual object clone() => MemberwiseClone();
    }

    public abstract partial class HttpServlet : GenericServlet
    {
        public HttpServlet() { }
        protected HttpServlet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        // IKVM's class-initialisation trigger, called by subclasses' static constructors.
        public static void __clinit__() { }
        protected virtual void doGet(HttpServletRequest req, HttpServletResponse resp) => notAllowed(req, resp);
        protected virtual long getLastModified(HttpServletRequest req) => -1;
        /// <summary>
        /// Passes the real response straight to doGet, so a HEAD answer carries whatever body doGet
        /// writes. The servlet API's HttpServlet wraps the response so that the body is discarded
        /// and only the content length is set.
        /// </summary>
        protected virtual void doHead(HttpServletRequest req, HttpServletResponse resp) => doGet(req, resp);
        protected virtual void doPost(HttpServletRequest req, HttpServletResponse resp) => notAllowed(req, resp);
        protected virtual void doPut(HttpServletRequest req, HttpServletResponse resp) => notAllowed(req, resp);
        protected virtual void doDelete(HttpServletRequest req, HttpServletResponse resp) => notAllowed(req, resp);
        /// <summary>
        /// Always advertises the same seven methods. The servlet API's HttpServlet builds the Allow
        /// header from the do methods the subclass actually overrides.
        /// </summary>
        protected virtual void doOptions(HttpServletRequest req, HttpServletResponse resp) => resp.setHeader("Allow", "GET, HEAD, POST, PUT, DELETE, TRACE, OPTIONS");
        /// <summary>
        /// Answers TRACE with the not-supported error. The servlet API's HttpServlet echoes the
        /// request line and headers back as a message/http body.
        /// </summary>
        protected virtual void doTrace(HttpServletRequest req, HttpServletResponse resp) => notAllowed(req, resp);

        private static void notAllowed(HttpServletRequest req, HttpServletResponse resp)
        {
            string proto = req.getProtocol();
            resp.sendError(proto != null && proto.EndsWith("1.1") ? 405 : 400, "HTTP method " + req.getMethod() + " is not supported by this URL");
        }

        // Public (Java has it protected): the product's servlets override it as public.
        public virtual void service(HttpServletRequest req, HttpServletResponse resp)
        {
            switch (req.getMethod())
            {
                case "GET":
                    long lm = getLastModified(req);
                    if (lm == -1) { doGet(req, resp); break; }
                    long since = req.getDateHeader("If-Modified-Since");
                    if (since < lm / 1000 * 1000) { if (!resp.containsHeader("Last-Modified") && lm >= 0) resp.setDateHeader("Last-Modified", lm); doGet(req, resp); }
                    else resp.setStatus(304);
                    break;
                // Sends HEAD straight to doHead. The servlet API's HttpServlet first sets
                // Last-Modified from getLastModified, as it does for GET.
                case "HEAD": doHead(req, resp); break;
                case "POST": doPost(req, resp); break;
                case "PUT": doPut(req, resp); break;
                case "DELETE": doDelete(req, resp); break;
                case "OPTIONS": doOptions(req, resp); break;
                case "TRACE": doTrace(req, resp); break;
                default: resp.sendError(501, "Method " + req.getMethod() + " is not implemented by this servlet for this URI"); break;
            }
        }

        public override void service(ServletRequest req, ServletResponse res)
        {
            if (!(req is HttpServletRequest hreq) || !(res is HttpServletResponse hres))
                throw new ServletException("non-HTTP request or response");
            service(hreq, hres);
        }
    }
}
