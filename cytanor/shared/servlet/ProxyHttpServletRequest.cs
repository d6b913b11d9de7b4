/*
 * Wraps a servlet request so that details from a reverse proxy replace what the container reports.
 * The "application_context" parameter or the X-Forwarded-Context header replaces the context path,
 * and getRequestURI and getRequestURL are rebuilt on top of it. The "http_server_port" parameter
 * or the X-Forwarded-Proto/Port/Host/Server headers supply the scheme, host and port.
 * getProxyContext is the shared source of the context for the overrides and the static helpers.
 * setSessionCookieForProxy adds a session cookie scoped to the proxied path when the container's
 * own cookie would not reach it.
 */
using System;
using IKVM.Attributes;
using javax.servlet;
using javax.servlet.http;
using cytanor.lib.util;
using StringBuffer = java.lang.StringBuffer;

namespace cytanor.shared.servlet
{
    [SourceFile("SourceFile")]
    public class ProxyHttpServletRequest : HttpServletRequestWrapper
    {
        /// <summary>
        /// Static cache, shared across all requests, filled on first use by getSessionCookieName.
        /// </summary>
        private static string sessionCookieName;

        [LineNumberTable(new byte[]
        {
            159, 135, 130, 106
        })]
        internal ProxyHttpServletRequest(HttpServletRequest request) : base(request)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162, 105, 136
        })]
        public static ProxyHttpServletRequest wrapRequestIfNeeded(HttpServletRequest request)
        {
            // An already-wrapped request is returned as it is, so the rewriting is never applied
            // twice.
            ProxyHttpServletRequest proxyRequest = request as ProxyHttpServletRequest;
            if (proxyRequest != null)
            {
                return proxyRequest;
            }
            return new ProxyHttpServletRequest(request);
        }

        [LineNumberTable(new byte[]
        {
            159, 79, 162, 168, 103, 113, 104, 221, 3, 98,
            171
        })]
        private static string getSessionCookieName()
        {
            // The lookup runs once; "JSESSIONID" is used when the servlet context gives no name or
            // the lookup throws.
            if (sessionCookieName == null)
            {
                try
                {
                    ServletContext servletContext = ServletUtils.getServletContext();
                    sessionCookieName = servletContext.getSessionCookieConfig().getName();
                    if (sessionCookieName == null)
                    {
                        sessionCookieName = "JSESSIONID";
                    }
                }
                catch (Exception)
                {
                    sessionCookieName = "JSESSIONID";
                }
            }
            return sessionCookieName;
        }

        [LineNumberTable(new byte[]
        {
            159, 87, 98, 104, 104, 138, 136, 178, 103, 104,
            103, 153, 106, 126, 117, 226, 59, 236, 74, 116,
            105, 105, 139
        })]
        public virtual void setSessionCookieForProxy(HttpSession session, HttpServletRequest request, HttpServletResponse response)
        {
            // Because getContextPath is overridden, this is the proxy context whenever one is
            // supplied.
            string contextPath = getContextPath();
            string text = getRequestURI();
            // If the request URI does not begin with the context path as given, the encoded form
            // is used so the cookie path matches the URI's encoding.
            if (!text.StartsWith(contextPath, StringComparison.Ordinal))
            {
                contextPath = EncodingFunctions.encodeUrlPath(contextPath);
            }
            // When the proxied context equals the container's own, the container's session cookie
            // already covers it.
            if (request.getContextPath() == contextPath)
            {
                return;
            }
            string text2 = getSessionCookieName();
            Cookie[] cookies = request.getCookies();
            if (cookies != null)
            {
                // A cookie with the session name and the current session id, whose path is unset
                // or a prefix of the context, already reaches this context. For example, path "/"
                // with context "/proxy/app" matches, so nothing is added.
                foreach (Cookie cookie in cookies)
                {
                    string path = cookie.getPath();
                    if (text2 == cookie.getName())
                    {
                        if (path == null || contextPath.StartsWith(path, StringComparison.Ordinal))
                        {
                            if (session.getId() == cookie.getValue())
                            {
                                return;
                            }
                        }
                    }
                }
            }
            // The new cookie is HttpOnly and scoped to the proxied context path.
            Cookie cookie2 = new Cookie(text2, session.getId());
            cookie2.setHttpOnly(true);
            cookie2.setPath(contextPath);
            response.addCookie(cookie2);
        }

        [LineNumberTable(new byte[]
        {
            159, 123, 66, 104, 100, 138
        })]
        public override string getContextPath()
        {
            string proxyContext = getProxyContext(this);
            if (proxyContext == null)
            {
                return base.getContextPath();
            }
            return proxyContext;
        }

        [LineNumberTable(277)]
        public static bool isProxyRequest(HttpServletRequest request)
        {
            // Only these two headers mark a request as proxied; X-Forwarded-Context alone does
            // not.
            return request.getHeader("X-Forwarded-Host") != null || request.getHeader("X-Forwarded-Server") != null;
        }

        [LineNumberTable(new byte[]
        {
            159, 104, 130, 109, 100, 136, 135, 159, 25, 35,
            130, 105, 174, 110, 159, 7, 110, 142, 110, 142,
            106, 110, 142, 114, 122, 105, 191, 3, 108, 126,
            102, 110, 173, 101, 170, 124, 136, 124, 168, 104,
            106, 107, 107, 146
        })]
        public static StringBuffer getHttpServerPort(HttpServletRequest req)
        {
            // An explicit "http_server_port" parameter wins over everything and is returned
            // verbatim as the prefix.
            string text = req.getParameter("http_server_port");
            if (text != null)
            {
                return new StringBuffer(text);
            }
            string text2 = "http://";
            try
            {
                text2 = req.getScheme() + "://";
            }
            catch (Exception)
            {
            }
            string text3 = req.getServerName();
            string text4 = java.lang.String.valueOf(req.getServerPort());
            if (req.getHeader("X-Forwarded-Proto") != null)
            {
                text2 = req.getHeader("X-Forwarded-Proto") + "://";
            }
            if (req.getHeader("X-Forwarded-Port") != null)
            {
                text4 = req.getHeader("X-Forwarded-Port");
            }
            if (req.getHeader("X-Forwarded-Host") != null)
            {
                text3 = req.getHeader("X-Forwarded-Host");
                // With X-Forwarded-Host the container's port is dropped: the port becomes
                // X-Forwarded-Port or empty, unless the host value carries its own port, which is
                // split off below.
                text4 = req.getHeader("X-Forwarded-Port") ?? "";
            }
            else
            {
                if (req.getHeader("X-Forwarded-Server") != null)
                {
                    text3 = req.getHeader("X-Forwarded-Server");
                }
            }
            // A host with more than one colon and no ']' is taken as a bare IPv6 address and
            // bracketed, e.g. "::1" becomes "[::1]".
            bool flag = text3.IndexOf(']') >= 0;
            bool flag2 = text3.IndexOf(':') != text3.LastIndexOf(':');
            if (flag2 && !flag)
            {
                text3 = '[' + text3 + ']';
            }
            int bracket = text3.IndexOf(']');
            // After a ']', only a colon following it separates a port, so "[::1]:8443" splits into
            // "[::1]" and "8443" while "[::1]" is left whole; otherwise the last colon is used, so
            // "host:8080" gives "8080".
            int num = bracket >= 0 ? text3.IndexOf(':', bracket) : text3.LastIndexOf(':');
            if (num != -1)
            {
                text4 = text3.Substring(num + 1);
                text3 = text3.Substring(0, num);
            }
            if (text3 != null)
            {
                text3 = text3.Trim();
            }
            if ("http://" == text2)
            {
                if ("80" == text4)
                {
                    text4 = "";
                }
            }
            if ("https://" == text2)
            {
                if ("443" == text4)
                {
                    text4 = "";
                }
            }
            StringBuffer stringBuffer = new StringBuffer();
            stringBuffer.append(text2);
            stringBuffer.append(text3);
            if (text4.Length > 0)
            {
                stringBuffer.append(':').append(text4);
            }
            return stringBuffer;
        }

        [LineNumberTable(new byte[]
        {
            159, 113, 98, 109, 100, 141, 100, 110, 145, 119,
            188
        })]
        public static string getProxyContext(HttpServletRequest req)
        {
            // The parameter takes precedence over the header. Normalisation strips one trailing
            // slash and adds a leading one, so "app/" becomes "/app". "/" becomes "", which is
            // returned as an empty, non-null context.
            string proxyContext = req.getParameter("application_context");
            if (proxyContext == null)
            {
                proxyContext = req.getHeader("X-Forwarded-Context");
            }
            if (proxyContext != null)
            {
                if (proxyContext.EndsWith("/", StringComparison.Ordinal))
                {
                    proxyContext = proxyContext.Substring(0, proxyContext.Length - 1);
                }
                if (proxyContext.Length > 0)
                {
                    if (!proxyContext.StartsWith("/", StringComparison.Ordinal))
                    {
                        proxyContext = "/" + proxyContext;
                    }
                }
            }
            return proxyContext;
        }

        [LineNumberTable(new byte[]
        {
            159, 130, 162, 109, 104, 103, 119, 156, 127, 0,
            132, 104, 104, 138, 136, 159, 6
        })]
        public override string getRequestURI()
        {
            // The "context" parameter is used only together with a proxy context. For example,
            // proxy "/p" and context "a/b" give "/p" followed by the encoded "/a/b".
            string parameter = this.getParameter("context");
            string proxyContext = getProxyContext(this);
            if (parameter != null && proxyContext != null)
            {
                if (parameter.Length > 0)
                {
                    if (!parameter.StartsWith("/", StringComparison.Ordinal))
                    {
                        parameter = "/" + parameter;
                    }
                }
                return proxyContext + EncodingFunctions.encodeUrlPath(parameter);
            }
            if (proxyContext != null)
            {
                // The container's context prefix is swapped for the proxy context: container
                // "/app", URI "/app/x" and proxy "/p" give "/p/x". The encoding check keeps the
                // cut length equal to the prefix as it appears in the URI.
                string contextPath = base.getContextPath();
                string text = base.getRequestURI();
                if (!text.StartsWith(contextPath, StringComparison.Ordinal))
                {
                    contextPath = EncodingFunctions.encodeUrlPath(contextPath);
                }
                return proxyContext + text.Substring(contextPath.Length);
            }
            return base.getRequestURI();
        }

        [LineNumberTable(new byte[]
        {
            159, 120, 66, 104, 110
        })]
        public override StringBuffer getRequestURL()
        {
            // Scheme, host and port come from getHttpServerPort, and the path from the overridden
            // getRequestURI, so both reflect the proxy.
            StringBuffer httpServerPort = getHttpServerPort(this);
            httpServerPort.append(this.getRequestURI());
            return httpServerPort;
        }

        [LineNumberTable(new byte[]
        {
            159, 118, 130, 110, 109, 100, 109, 101, 205
        })]
        public override string getHeader(string name)
        {
            if (string.Equals(name, "host", StringComparison.OrdinalIgnoreCase))
            {
                string parameter = this.getParameter("http_server_port");
                if (parameter != null)
                {
                    int num = parameter.IndexOf("://", StringComparison.Ordinal);
                    if (num > 0)
                    {
                        return parameter.Substring(num + 3);
                    }
                }
            }
            return base.getHeader(name);
        }

        [LineNumberTable(new byte[]
        {
            159, 107, 98, 104, 100, 138
        })]
        public static string getContextPath(HttpServletRequest req)
        {
            // Gives the same proxy-first context as the instance override, for requests that have
            // not been wrapped.
            string proxyContext = getProxyContext(req);
            if (proxyContext == null)
            {
                return req.getContextPath();
            }
            return proxyContext;
        }
    }
}
