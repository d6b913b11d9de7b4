// Stand-in for the Servlet 3.1 request/response interfaces and their wrappers (javax.servlet).
namespace javax.servlet
{
    public partial interface ServletRequest
    {
        /// <summary>
        /// Unlike the Servlet 3.1 interface, this stub declares no getReader, getRequestDispatcher,
        /// getDispatcherType or asynchronous methods such as startAsync, so the wrapper below
        /// forwards none of them either.
        /// </summary>
        object getAttribute(string name);
        java.util.Enumeration getAttributeNames();
        string getCharacterEncoding();
        void setCharacterEncoding(string env);
        int getContentLength();
        long getContentLengthLong();
        string getContentType();
        ServletInputStream getInputStream();
        string getParameter(string name);
        java.util.Enumeration getParameterNames();
        string[] getParameterValues(string name);
        java.util.Map getParameterMap();
        string getProtocol();
        string getScheme();
        string getServerName();
        int getServerPort();
        string getRemoteAddr();
        string getRemoteHost();
        void setAttribute(string name, object o);
        void removeAttribute(string name);
        java.util.Locale getLocale();
        java.util.Enumeration getLocales();
        bool isSecure();
        int getRemotePort();
        string getLocalName();
        string getLocalAddr();
        int getLocalPort();
        ServletContext getServletContext();
    }

    public partial interface ServletResponse
    {
        string getCharacterEncoding();
        string getContentType();
        ServletOutputStream getOutputStream();
        java.io.PrintWriter getWriter();
        void setCharacterEncoding(string charset);
        void setContentLength(int len);
        void setContentLengthLong(long len);
        void setContentType(string type);
        void setBufferSize(int size);
        int getBufferSize();
        void flushBuffer();
        void resetBuffer();
        bool isCommitted();
        void reset();
        void setLocale(java.util.Locale loc);
        java.util.Locale getLocale();
    }

    public partial class ServletRequestWrapper : java.lang.Object, ServletRequest
    {
        /// <summary>
        /// The two wrappers here lack the isWrapperFor methods that the Servlet 3.1
        /// ServletRequestWrapper and ServletResponseWrapper have.
        /// </summary>
        private ServletRequest request;
        public ServletRequestWrapper(ServletRequest request)
        {
            if (request == null) throw new java.lang.IllegalArgumentException("Request cannot be null");
            this.request = request;
        }
        public virtual ServletRequest getRequest() => request;
        public virtual void setRequest(ServletRequest request)
        {
            if (request == null) throw new java.lang.IllegalArgumentException("Request cannot be null");
            this.request = request;
        }
        public virtual object getAttribute(string name) => request.getAttribute(name);
        public virtual java.util.Enumeration getAttributeNames() => request.getAttributeNames();
        public virtual string getCharacterEncoding() => request.getCharacterEncoding();
        public virtual void setCharacterEncoding(string env) => request.setCharacterEncoding(env);
        public virtual int getContentLength() => request.getContentLength();
        public virtual long getContentLengthLong() => request.getContentLengthLong();
        public virtual string getContentType() => request.getContentType();
        public virtual ServletInputStream getInputStream() => request.getInputStream();
        public virtual string getParameter(string name) => request.getParameter(name);
        public virtual java.util.Enumeration getParameterNames() => request.getParameterNames();
        public virtual string[] getParameterValues(string name) => request.getParameterValues(name);
        public virtual java.util.Map getParameterMap() => request.getParameterMap();
        public virtual string getProtocol() => request.getProtocol();
        public virtual string getScheme() => request.getScheme();
        public virtual string getServerName() => request.getServerName();
        public virtual int getServerPort() => request.getServerPort();
        public virtual string getRemoteAddr() => request.getRemoteAddr();
        public virtual string getRemoteHost() => request.getRemoteHost();
        public virtual void setAttribute(string name, object o) => request.setAttribute(name, o);
        public virtual void removeAttribute(string name) => request.removeAttribute(name);
        public virtual java.util.Locale getLocale() => request.getLocale();
        public virtual java.util.Enumeration getLocales() => request.getLocales();
        public virtual bool isSecure() => request.isSecure();
        public virtual int getRemotePort() => request.getRemotePort();
        public virtual string getLocalName() => request.getLocalName();
        public virtual string getLocalAddr() => request.getLocalAddr();
        public virtual int getLocalPort() => request.getLocalPort();
        public virtual ServletContext getServletContext() => request.getServletContext();
    }

    public partial class ServletResponseWrapper : java.lang.Object, ServletResponse
    {
        private ServletResponse response;
        public ServletResponseWrapper(ServletResponse response)
        {
            if (response == null) throw new java.lang.IllegalArgumentException("Response cannot be null");
            this.response = response;
        }
        public virtual ServletResponse getResponse() => response;
        public virtual void setResponse(ServletResponse response)
        {
            if (response == null) throw new java.lang.IllegalArgumentException("Response cannot be null");
            this.response = response;
        }
        public virtual string getCharacterEncoding() => response.getCharacterEncoding();
        public virtual string getContentType() => response.getContentType();
        public virtual ServletOutputStream getOutputStream() => response.getOutputStream();
        public virtual java.io.PrintWriter getWriter() => response.getWriter();
        public virtual void setCharacterEncoding(string charset) => response.setCharacterEncoding(charset);
        public virtual void setContentLength(int len) => response.setContentLength(len);
        public virtual void setContentLengthLong(long len) => response.setContentLengthLong(len);
        public virtual void setContentType(string type) => response.setContentType(type);
        public virtual void setBufferSize(int size) => response.setBufferSize(size);
        public virtual int getBufferSize() => response.getBufferSize();
        public virtual void flushBuffer() => response.flushBuffer();
        public virtual void resetBuffer() => response.resetBuffer();
        public virtual bool isCommitted() => response.isCommitted();
        public virtual void reset() => response.reset();
        public virtual void setLocale(java.util.Locale loc) => response.setLocale(loc);
        public virtual java.util.Locale getLocale() => response.getLocale();
    }
}
