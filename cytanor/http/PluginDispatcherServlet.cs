/*
 * Routes every HTTP request either to a plugin servlet or to a small set of built-in resources:
 * crossdomain.xml, robots.txt and favicons. service wraps the request, records the request and
 * response for the current thread, and runs it through the loaded filters, with this servlet
 * passed to the filter loader as the FilterChain. doFilter then sets common headers, runs the
 * login check and works out the dispatch path, and dispatch looks up the servlet in a registry
 * shared by all instances. That registry is rebuilt on init and whenever the extension listener
 * reports changed plugin servlets. Per-thread request state is cleared in service's finally block
 * after each request.
 */
using System;
using System.Runtime.Serialization;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.http
{
    [Serializable]
    public class PluginDispatcherServlet : HttpServlet, FilterChain
    {
        /// <summary>
        /// Holds the response of the request being served on this thread, so ProxySessionListener
        /// can reach it when a session is created mid-request.
        /// </summary>
        private static readonly cytanor.thread.SessionLocal currentResponse;
        /// <summary>
        /// Shared by all instances and replaced, never mutated here: init and the extension
        /// listener each build a new mapping from the config and the previous mapping.
        /// </summary>
        private static cytanor.http.PluginServletMapping servletRegistry;
        /// <summary>
        /// Set once, so the listener is registered with the extension manager only on the first
        /// init, even if init runs again.
        /// </summary>
        private static cytanor.plugin.DynamicExtensionListener extensionListener;
        private static string serverVersion;
        private static string serverUid;
        /// <summary>
        /// Built in init with this servlet as its FilterChain, so service must not run before init.
        /// </summary>
        private cytanor.http.servlet.FilterLoader filterLoader;
        private static readonly cytanor.config.ConfigValue crossDomainContent;
        private static readonly cytanor.config.ConfigValue robotsContent;
        /// <summary>
        /// Header maps added to every dispatched response; httpHeaders applies to plain HTTP and
        /// httpsHeaders to HTTPS.
        /// </summary>
        private static readonly cytanor.config.ConfigValue httpHeaders;
        private static readonly cytanor.config.ConfigValue httpsHeaders;

        /// <summary>
        /// Dispatches a path through the same routing as doFilter, keeping the request's current
        /// context path, but skips the headers and login check that doFilter applies.
        /// </summary>
        public static void forward(string path, HttpServletRequest request, HttpServletResponse response)
        {
            dispatch(request.getContextPath(), path, request, response);
        }

        private static void sendConfigContent(cytanor.config.ConfigValue configValue, HttpServletRequest request, HttpServletResponse response)
        {
            string content = (string)configValue.get();
            // Blank or whitespace-only configured content is answered as a missing file rather
            // than as an empty body.
            if (content == null || content.Trim().Length == 0)
            {
                cytanor.shared.servlet.ServletUtils.sendFileNotExist(request, response);
            }
            else
            {
                // The MIME type is derived from the config key's name, so a key with no known type
                // sends the content without a Content-Type.
                string mimeType = cytanor.shared.servlet.ServletUtils.getMimeType(configValue.getConfigKey().getKey());
                if (mimeType != null)
                {
                    response.setContentType(mimeType);
                }
                response.getOutputStream().write(java.lang.String.instancehelper_getBytes(content, java.nio.charset.StandardCharsets.UTF_8));
            }
        }

        /// <summary>
        /// The built-in paths are matched first and return early, so they skip the X-User header
        /// and the servlet lookup. For any other path, pathSpec splits the request into servletPath
        /// and pathInfo. For example, path "/foo/bar" with pathSpec "/foo" gives servletPath "/foo"
        /// and pathInfo "/bar". A pathSpec of "/" gives servletPath "" and pathInfo "/foo/bar", and
        /// a path equal to servletPath gives a null pathInfo.
        /// </summary>
        private static void dispatch(string contextPath, string path, HttpServletRequest request, HttpServletResponse response)
        {
            switch (path)
            {
                case "/crossdomain.xml":
                    sendConfigContent(crossDomainContent, request, response);
                    return;
                case "/robots.txt":
                    sendConfigContent(robotsContent, request, response);
                    return;
                case "/favicon.ico":
                    sendFavicon(request, response, false);
                    return;
                case "/favicon.icns":
                    sendFavicon(request, response, true);
                    return;
            }

            cytanor.id.GUID userId = cytanor.usersandgroups.api.user.UserManager.getInstance().getCurrentUserAccountID();
            if (userId != null)
            {
                response.setHeader("X-User", userId.toString());
            }
            PluginServlet pluginServlet = servletRegistry.findServlet(path);
            if (pluginServlet != null)
            {
                string pathSpec = pluginServlet.getPathSpec();
                // A "/" spec is the catch-all match, so the registry gets a chance to pick a more
                // specific servlet using the request, and may return null.
                if ("/" == pathSpec)
                {
                    pluginServlet = servletRegistry.resolveServlet(pluginServlet, path, request);
                }
                // The default servlet always sees the whole path as pathInfo, whichever spec it
                // was found under.
                if (servletRegistry.isDefaultServlet(pluginServlet))
                {
                    pathSpec = "/";
                }
                if (pluginServlet != null)
                {
                    string servletPath = "/" == pathSpec ? "" : pathSpec;
                    string pathInfo = path.Length > servletPath.Length ? path.Substring(servletPath.Length) : null;
                    PluginServletRequest pluginRequest = new PluginServletRequest(request, pathInfo, servletPath, contextPath);
                    pluginServlet.service(pluginRequest, response);
                    return;
                }
            }
            // Reached when no servlet matched or resolution returned null; the error carries the
            // path as its argument.
            cytanor.http.error.ServletErrorHandler.sendErrorPage(request, response, new ServletNotFoundException(cytanor.error.BaseErrorCode.AccessDeniedOrFileNotExists, null, new object[] { path }));
        }

        private static void sendFavicon(HttpServletRequest request, HttpServletResponse response, bool icns)
        {
            cytanor.plugin.ApplicationDescription description = (cytanor.plugin.ApplicationDescription)cytanor.plugin.ServerPluginManager.getInstance().getSingleInstance(ikvm.@internal.ClassLiteral<cytanor.plugin.ApplicationDescription>.Value);
            // The flag selects the icns URL instead of the ico one; a null URL means none is
            // configured.
            java.net.URL faviconUrl = description.getRemoteGuiInformation().getFaviconURL(icns);
            if (faviconUrl == null)
            {
                cytanor.shared.servlet.ServletUtils.sendFileNotExist(request, response);
                return;
            }
            cytanor.shared.servlet.ServletUtils.sendStaticContent(faviconUrl, request, response);
        }

        public PluginDispatcherServlet()
        {
        }

        public override void init(ServletConfig config)
        {
            base.init(config);
            cytanor.shared.servlet.ServletUtils.setServletContext(config.getServletContext());
            // The previous mapping is passed in, so a re-init builds from the existing registry
            // instead of starting from nothing.
            servletRegistry = new cytanor.http.PluginServletMapping(config, servletRegistry);
            if (extensionListener == null)
            {
                extensionListener = new PluginServletListener(config);
                cytanor.plugin.DynamicExtensionManager.getInstance().registerListener(ikvm.@internal.ClassLiteral<cytanor.http.PluginServlet>.Value, extensionListener);
            }
            serverVersion = ((cytanor.plugin.ApplicationDescription)cytanor.plugin.ServerPluginManager.getInstance().getSingleInstance(ikvm.@internal.ClassLiteral<cytanor.plugin.ApplicationDescription>.Value)).getVersion().toString();
            serverUid = cytanor.persistence.Persistence.getInstance().getUID();
            // Must come after base.init and the registry setup, because requests reaching doFilter
            // through this loader depend on both.
            filterLoader = new cytanor.http.servlet.FilterLoader(this);
        }

        /// <summary>
        /// Shuts down the plugin servlets first and the filters next, then stops logging, cache
        /// observing and jobs, and finally calls the base destroy.
        /// </summary>
        public override void destroy()
        {
            servletRegistry.destroyAll();
            filterLoader.destroy();
            cytanor.logging.LogManager.stopSpooler();
            cytanor.cache.CacheManager.stopMemoryObserver();
            cytanor.thread.job.manager.JobManager.stop();
            base.destroy();
        }

        public override void service(ServletRequest request, ServletResponse response)
        {
            // Starts as the raw request so the error handlers still have a request if wrapping
            // throws.
            ServletRequest currentRequest = request;
            try
            {
                cytanor.shared.servlet.ProxyHttpServletRequest proxyRequest = cytanor.shared.servlet.ProxyHttpServletRequest.wrapRequestIfNeeded((HttpServletRequest)request);
                currentRequest = proxyRequest;
                // Both the response and the proxied request are stored before filtering so that
                // ProxySessionListener can find them when a session is created during this
                // request.
                currentResponse.set((HttpServletResponse)response);
                cytanor.http.servlet.SessionStore.setHttpServletRequest(proxyRequest);
                filterLoader.doFilter(proxyRequest, response);
            }
            catch (ClientMessageException ex)
            {
                cytanor.http.error.ServletErrorHandler.sendErrorPage((HttpServletRequest)currentRequest, (HttpServletResponse)response, ex);
            }
            catch (Exception ex)
            {
                // Aborted client connections are dropped silently, with no log and no error page.
                if (!cytanor.http.error.ServletErrorHandler.isClientAbort(ex))
                {
                    // Unauthorized errors are routine, so they are logged only at debug level.
                    if (cytanor.error.ErrorCodeHelper.isUnauthorizedCode(ex))
                    {
                        cytanor.authentication.LoginProcessor.LOGGER.debug(ex);
                    }
                    else
                    {
                        cytanor.logging.LogManager.getApplicationLogger().error(ex);
                    }
                    cytanor.http.error.ServletErrorHandler.sendErrorPage((HttpServletRequest)currentRequest, (HttpServletResponse)response, ex);
                }
            }
            finally
            {
                // Clears the thread-bound request and session state, so a reused worker thread
                // does not carry it into a later request.
                cytanor.http.servlet.SessionStore.reset();
                cytanor.thread.SessionLocal.allRemoveThreadFromSession();
            }
        }

        /// <summary>
        /// The end of the filter chain. It sets the fixed headers and then the configured headers
        /// for the scheme. Because setHeader replaces values, a configured header can override a
        /// fixed one with the same name.
        /// </summary>
        public virtual void doFilter(ServletRequest req, ServletResponse res)
        {
            HttpServletRequest request = (HttpServletRequest)req;
            HttpServletResponse response = (HttpServletResponse)res;
            response.setHeader("X-Server-Version", serverVersion);
            if (serverUid != null)
            {
                response.setHeader("X-Server-UID", serverUid);
            }
            response.setHeader("X-DNS-Prefetch-Control", "off");
            java.util.Map headers = request.getScheme() != "https" ? (java.util.Map)httpHeaders.get() : (java.util.Map)httpsHeaders.get();
            java.util.Iterator iterator = headers.entrySet().iterator();
            while (iterator.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
                response.setHeader((string)entry.getKey(), (string)entry.getValue());
            }
            // When login initialisation returns false, nothing is dispatched and the response is
            // left as the login manager set it.
            if (!cytanor.authentication.@base.LoginManager.initHttpRequest(request, response))
            {
                return;
            }
            // The request is stored again here because the filters may have passed on a different
            // wrapper than the one stored in service.
            cytanor.http.servlet.SessionStore.setHttpServletRequest(request);
            cytanor.http.servlet.ClientLocale.setThreadLocale(request);
            string contextPath = request.getContextPath();
            string servletPath = request.getServletPath();
            string pathInfo = request.getPathInfo();
            string requestUri = request.getRequestURI();
            // The container's context path can be decoded while the URI is raw. If the URI does
            // not start with it, the context path is encoded so its length matches the prefix
            // being cut off.
            if (!requestUri.StartsWith(contextPath, StringComparison.Ordinal))
            {
                contextPath = cytanor.lib.util.EncodingFunctions.encodeUrlPath(contextPath);
            }
            // For example, context "/app" and URI "/app/a%20b" give path "/a b". An empty
            // remainder, as for the URI "/app", becomes "/".
            string path = cytanor.lib.util.EncodingFunctions.decodeUrlPath(requestUri.Substring(contextPath.Length));
            if (path.Length == 0)
            {
                path = "/";
            }
            // With no pathInfo, the container mapped the whole path to this servlet, so nothing is
            // stripped. Otherwise the servlet path prefix is removed; for example, servlet path
            // "/srv" turns "/srv/x" into "/x".
            if (pathInfo == null)
            {
                servletPath = "";
            }
            else
            {
                path = path.Substring(servletPath.Length);
            }
            if (servletPath.Length > 0)
            {
                servletPath = cytanor.lib.util.EncodingFunctions.encodeUrlPath(servletPath);
            }
            dispatch(contextPath + servletPath, path, request, response);
        }

        static PluginDispatcherServlet()
        {
            currentResponse = new cytanor.thread.SessionLocal();
            crossDomainContent = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.CROSSDOMAIN_XML);
            robotsContent = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.ROBOTS_TXT);
            httpHeaders = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.HTTP_HEADER_FIELDS);
            httpsHeaders = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.HTTPS_HEADER_FIELDS);
        }

        protected PluginDispatcherServlet(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Rebuilds the shared registry whenever the registered plugin servlets change. A build
        /// failure is logged, and the old registry stays in place.
        /// </summary>
        private class PluginServletListener : java.lang.Object, cytanor.plugin.DynamicExtensionListener
        {
            private readonly ServletConfig config;

            internal PluginServletListener(ServletConfig config)
            {
                this.config = config;
            }

            public virtual void valuesChanged(java.util.List values)
            {
                try
                {
                    servletRegistry = new cytanor.http.PluginServletMapping(config, servletRegistry);
                }
                catch (ServletException ex)
                {
                    cytanor.logging.LogManager.getConfigLogger().error(ex);
                }
            }
        }

        /// <summary>
        /// Attaches the session cookie for proxied requests when a session is created. It does
        /// nothing if no request was stored for the current thread.
        /// </summary>
        public class ProxySessionListener : java.lang.Object, HttpSessionListener, java.util.EventListener
        {
            public ProxySessionListener()
            {
            }

            public virtual void sessionCreated(HttpSessionEvent sessionEvent)
            {
                HttpServletResponse response = (HttpServletResponse)currentResponse.get();
                HttpServletRequest request = cytanor.http.servlet.SessionStore.getHttpServletRequest();
                if (request == null)
                {
                    return;
                }
                cytanor.shared.servlet.ProxyHttpServletRequest proxyRequest = null;
                // Walks down the wrapper chain to the innermost request. The last
                // ProxyHttpServletRequest met on the way is the one kept, and the innermost
                // request is wrapped only if the chain held none.
                while (request is HttpServletRequestWrapper)
                {
                    if (request is cytanor.shared.servlet.ProxyHttpServletRequest)
                    {
                        proxyRequest = (cytanor.shared.servlet.ProxyHttpServletRequest)request;
                    }
                    request = (HttpServletRequest)((HttpServletRequestWrapper)request).getRequest();
                }
                if (proxyRequest == null)
                {
                    proxyRequest = cytanor.shared.servlet.ProxyHttpServletRequest.wrapRequestIfNeeded(request);
                }
                proxyRequest.setSessionCookieForProxy(sessionEvent.getSession(), request, response);
            }

            public virtual void sessionDestroyed(HttpSessionEvent sessionEvent)
            {
            }
        }

        [Serializable]
        private sealed class ServletNotFoundException : cytanor.error.BaseException
        {
            internal ServletNotFoundException(cytanor.error.ErrorCode errorCode, Exception cause, params object[] args)
                : base(errorCode, cause, args)
            {
            }

            private ServletNotFoundException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }

        /// <summary>
        /// Presents the servletPath, pathInfo and contextPath computed by dispatch to the plugin
        /// servlet in place of the container's values.
        /// </summary>
        private sealed class PluginServletRequest : HttpServletRequestWrapper
        {
            private readonly string pathInfo;
            private readonly string servletPath;
            private readonly string contextPath;

            internal PluginServletRequest(HttpServletRequest request, string pathInfo, string servletPath, string contextPath)
                : base(request)
            {
                this.pathInfo = pathInfo;
                this.servletPath = servletPath;
                this.contextPath = contextPath;
            }

            public override string getPathInfo()
            {
                return pathInfo;
            }

            public override string getServletPath()
            {
                return servletPath;
            }

            public override string getContextPath()
            {
                return contextPath;
            }

            /// <summary>
            /// The "context" and "application_context" parameters always come from the computed
            /// pathInfo and contextPath. Real request parameters with those names are hidden, and
            /// each returns null when its value is null.
            /// </summary>
            public override string getParameter(string name)
            {
                if ("context" == name)
                {
                    return pathInfo;
                }
                if ("application_context" == name)
                {
                    return contextPath;
                }
                return base.getParameter(name);
            }

            /// <summary>
            /// Real entries with those names are removed, and each is added back only when
            /// non-null, so the listed names match what getParameter returns.
            /// </summary>
            public override java.util.Enumeration getParameterNames()
            {
                java.util.ArrayList names = java.util.Collections.list(base.getParameterNames());
                names.remove("context");
                names.remove("application_context");
                if (pathInfo != null)
                {
                    names.add("context");
                }
                if (contextPath != null)
                {
                    names.add("application_context");
                }
                return java.util.Collections.enumeration(names);
            }
        }
    }
}
