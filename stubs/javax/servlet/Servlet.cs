// Stand-in for the Servlet 3.1 core API (javax.servlet): servlets, filters, config, context, listeners.
namespace javax.servlet
{
    public partial interface Servlet
    {
        void init(ServletConfig config);
        ServletConfig getServletConfig();
        void service(ServletRequest req, ServletResponse res);
        string getServletInfo();
        void destroy();
    }

    public partial interface ServletConfig
    {
        string getServletName();
        ServletContext getServletContext();
        string getInitParameter(string name);
        java.util.Enumeration getInitParameterNames();
    }

    public partial interface ServletContext
    {
        string getContextPath();
        ServletContext getContext(string uripath);
        int getMajorVersion();
        int getMinorVersion();
        string getMimeType(string file);
        java.util.Set getResourcePaths(string path);
        java.io.InputStream getResourceAsStream(string path);
        java.net.URL getResource(string path);
        SessionCookieConfig getSessionCookieConfig();
        string getRealPath(string path);
        string getServerInfo();
        string getInitParameter(string name);
        java.util.Enumeration getInitParameterNames();
        object getAttribute(string name);
        java.util.Enumeration getAttributeNames();
        void setAttribute(string name, object value);
        void removeAttribute(string name);
        string getServletContextName();
        void log(string msg);
        void log(string message, global::System.Exception throwable);
    }

    public abstract partial class GenericServlet : java.lang.Object, Servlet, ServletConfig, java.io.Serializable.__Interface
    {
        [global::System.NonSerialized] private ServletConfig config;
        public GenericServlet() { }
        protected GenericServlet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public virtual void destroy() { }
        /// <summary>
        /// Before init sets a config, this and the other config-based members below return null or
        /// do nothing. Java's GenericServlet throws IllegalStateException in that case.
        /// </summary>
        public virtual string getInitParameter(string name) => getServletConfig()?.getInitParameter(name);
        public virtual java.util.Enumeration getInitParameterNames() => getServletConfig()?.getInitParameterNames();
        public virtual ServletConfig getServletConfig() => config;
        public virtual ServletContext getServletContext() => getServletConfig()?.getServletContext();
        public virtual string getServletInfo() => "";
        public virtual void init(ServletConfig config) { this.config = config; init(); }
        public virtual void init() { }
        public virtual void log(string msg) => getServletContext()?.log(getServletName() + ": " + msg);
        public virtual void log(string message, global::System.Exception t) => getServletContext()?.log(getServletName() + ": " + message, t);
        public abstract void service(ServletRequest req, ServletResponse res);
        public virtual string getServletName() => config?.getServletName();
    }

    public partial interface SessionCookieConfig
    {
        void setName(string name); string getName();
        void setDomain(string domain); string getDomain();
        void setPath(string path); string getPath();
        void setComment(string comment); string getComment();
        void setHttpOnly(bool httpOnly); bool isHttpOnly();
        void setSecure(bool secure); bool isSecure();
        void setMaxAge(int maxAge); int getMaxAge();
    }

    public partial interface Filter
    {
        void init(FilterConfig filterConfig);
        void doFilter(ServletRequest request, ServletResponse response, FilterChain chain);
        void destroy();
    }

    public partial interface FilterChain
    {
        void doFilter(ServletRequest request, ServletResponse response);
    }

    public partial interface FilterConfig
    {
        string getFilterName();
        ServletContext getServletContext();
        string getInitParameter(string name);
        java.util.Enumeration getInitParameterNames();
    }

    public partial interface ServletRequestListener : java.util.EventListener
    {
        void requestDestroyed(ServletRequestEvent sre);
        void requestInitialized(ServletRequestEvent sre);
    }

    public partial class ServletRequestEvent : java.util.EventObject
    {
        private readonly ServletRequest request;
        public ServletRequestEvent(ServletContext sc, ServletRequest request) : base(sc) { this.request = request; }
        public virtual ServletRequest getServletRequest() => request;
        public virtual ServletContext getServletContext() => (ServletContext)getSource();
    }

    public partial interface ReadListener : java.util.EventListener
    {
        void onDataAvailable();
        void onAllDataRead();
        void onError(global::System.Exception t);
    }

    public partial interface WriteListener : java.util.EventListener
    {
        void onWritePossible();
        void onError(global::System.Exception t);
    }

    public abstract partial class ServletInputStream : java.io.InputStream
    {
        protected ServletInputStream() { }
        public virtual int readLine(byte[] b, int off, int len)
        {
            if (len <= 0) return 0;
            int count = 0, c;
            while ((c = read()) != -1) { b[off++] = (byte)c; count++; if (c == '\n' || count == len) break; }
            return count > 0 ? count : -1;
        }
        public abstract bool isFinished();
        public abstract bool isReady();
        public abstract void setReadListener(ReadListener readListener);
    }

    public abstract partial class ServletOutputStream : java.io.OutputStream
    {
        protected ServletOutputStream() { }
        /// <summary>
        /// A character above 0xFF is written as '?' in this stub. Java's ServletOutputStream throws
        /// CharConversionException for it.
        /// </summary>
        public virtual void print(string s) { foreach (char ch in s ?? "null") write(ch > 0xFF ? '?' : ch); }
        public virtual void println(string s) { print(s); print("\r\n"); }
        public virtual void println() => print("\r\n");
        public abstract bool isReady();
        public abstract void setWriteListener(WriteListener writeListener);
    }

    public partial class ServletException : java.lang.Exception
    {
        public ServletException() { }
        public ServletException(string message) : base(message) { }
        public ServletException(string message, global::System.Exception rootCause) : base(message, rootCause) { }
        public ServletException(global::System.Exception rootCause) : base(rootCause) { }
        public virtual global::System.Exception getRootCause() => getCause();
    }

    public partial class UnavailableException : ServletException
    {
        private readonly int seconds;
        public UnavailableException(string msg) : base(msg) { seconds = -1; }
        public UnavailableException(string msg, int seconds) : base(msg) { this.seconds = seconds <= 0 ? -1 : seconds; }
        /// <summary>
        /// Java keeps a separate flag that is false for every timed exception, even when it is
        /// built with 0 seconds. Here any seconds value of 0 or less becomes -1, so this stub
        /// reports that exception as permanent.
        /// </summary>
        public virtual bool isPermanent() => seconds < 0;
        public virtual int getUnavailableSeconds() => seconds;
    }
}
