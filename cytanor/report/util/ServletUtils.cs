using System;
using IKVM.Runtime;
using cytanor.classloader;
using cytanor.config;
using cytanor.plugin.fs;
using cytanor.shared.servlet;
using java.io;
using java.net;
using java.util;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.report.util
{
    public class ServletUtils : java.lang.Object
    {
        /// <summary>
        /// Set at the start of the first call, before any work, so every later call returns at
        /// once, even when that first attempt threw or found nothing.
        /// </summary>
        private static bool configLoaded;

        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Created on first use and passed to getClassLoader when the bundled
        /// configuration_&lt;name&gt;.xml resource is looked up.
        /// </summary>
        internal static ikvm.@internal.CallerID GetCallerId()
        {
            if (callerId == null)
            {
                callerId = new ReflectionCallerId();
            }
            return callerId;
        }

        private sealed class ReflectionCallerId : ikvm.@internal.CallerID
        {
            internal ReflectionCallerId()
            {
            }
        }

        public static void loadConfigurationFromWebXml(ServletConfig config)
        {
            if (configLoaded)
            {
                return;
            }
            configLoaded = true;
            ServletContext context = config.getServletContext();
            // A value without '/' skips configuration selection entirely and goes straight to the
            // configfile check below.
            string configParam = context.getInitParameter("clearreports.config");
            if (configParam != null)
            {
                try
                {
                    ConfigurationManager manager = ConfigurationManager.getInstance();
                    int separator = java.lang.String.instancehelper_indexOf(configParam, '/');
                    if (separator != -1)
                    {
                        string scopeName = java.lang.String.instancehelper_substring(configParam, 0, separator);
                        int scope;
                        // USER gives scope 2 and SYSTEM gives 1. Any other prefix gives 1 when
                        // scope 1 is readable and writeable, else 2.
                        if (java.lang.String.instancehelper_equalsIgnoreCase(scopeName, "USER"))
                        {
                            scope = 2;
                        }
                        else if (java.lang.String.instancehelper_equalsIgnoreCase(scopeName, "SYSTEM"))
                        {
                            scope = 1;
                        }
                        else if (ConfigurationManager.isReadable(1) && ConfigurationManager.isWriteable(1))
                        {
                            scope = 1;
                        }
                        else
                        {
                            scope = 2;
                        }
                        // A scope that is neither readable nor writeable is replaced by scope 4,
                        // also when it was named explicitly.
                        if (!ConfigurationManager.isReadable(scope) && !ConfigurationManager.isWriteable(scope))
                        {
                            scope = 4;
                        }
                        // Moves past the '/', so "SYSTEM/default" gives the name "default".
                        separator++;
                        string name = java.lang.String.instancehelper_substring(configParam, separator);
                        Configuration configuration = manager.get(scope, name);
                        if (configuration == null)
                        {
                            // An initial_configuration.properties in the base directory is
                            // preferred, for any name, over the bundled configuration_<name>.xml
                            // resource.
                            ResourceFile initialFile = BaseLocator.getBaseDirectory().createChild("initial_configuration.properties");
                            InputStream input;
                            if (initialFile.exists())
                            {
                                input = initialFile.getInputStream();
                            }
                            else
                            {
                                input = ikvm.@internal.ClassLiteral<BaseUtils>.Value.getClassLoader(GetCallerId()).getResourceAsStream(new java.lang.StringBuilder().append("configuration_").append(name).append(".xml").toString());
                            }
                            if (input != null)
                            {
                                try
                                {
                                    if (BaseUtils.isInfo())
                                    {
                                        BaseUtils.info(new java.lang.StringBuilder().append("Import Servlet Configuration: ").append(name).toString());
                                    }
                                    // Imports only into a writable scope; otherwise an error is
                                    // logged. Import failures are logged and swallowed, and the
                                    // stream is closed either way before the configuration is read
                                    // again.
                                    if (ConfigurationManager.isWriteable(scope))
                                    {
                                        manager.importFromStream(scope, name, input);
                                    }
                                    else if (BaseUtils.isError())
                                    {
                                        BaseUtils.error(new java.lang.StringBuilder().append("Could not create specified configuration in non writable scope '").append(ConfigurationManager.getScopeName(scope)).append("': ").append(name).toString());
                                    }
                                }
                                catch (System.Exception)
                                {
                                    if (BaseUtils.isError())
                                    {
                                        BaseUtils.error(new java.lang.StringBuilder().append("Could not create specified configuration: ").append(name).toString());
                                    }
                                }
                                finally
                                {
                                    input.close();
                                }
                                configuration = manager.get(scope, name);
                            }
                            // Reached when there was no source or the import produced nothing; an
                            // empty configuration is created in the scope.
                            if (configuration == null)
                            {
                                configuration = manager.create(scope, name);
                            }
                        }
                        manager.setCurrent(configuration);
                        if (configuration != null)
                        {
                            BaseUtils.info(new java.lang.StringBuilder().append("Using the configuration :").append(ConfigurationManager.getScopeName(configuration.getScope())).append("/").append(configuration.getName()).toString());
                            // Returning here means that when a configuration is found,
                            // "clearreports.configfile" is not imported.
                            return;
                        }
                        BaseUtils.error(new java.lang.StringBuilder().append("Configuration ").append(ConfigurationManager.getScopeName(scope)).append("/").append(name).append(" could not be found! Creating a default, temporary(!) solrivik Clear Reports configuration called <temporary default>.").toString());
                    }
                }
                catch (System.Exception e)
                {
                    // Only throwables that map to java.lang.Exception are logged. Anything else is
                    // rethrown.
                    java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
                    if (ex == null)
                    {
                        throw;
                    }
                    BaseUtils.error("Problem in setting the configuration.");
                    BaseUtils.error(ex);
                }
            }
            // Reached when there is no config parameter, no '/', no configuration, or after a
            // logged exception. A non-empty value is imported from that URL.
            string configFile = context.getInitParameter("clearreports.configfile");
            if (configFile != null && java.lang.String.instancehelper_length(configFile) > 0)
            {
                BaseUtils.info(new java.lang.StringBuilder().append("Using properties file for the configuration :").append(configFile).toString());
                ClearReportsUtils.ImportConfigurationFromUrl(configFile);
            }
        }

        public static void setContextProperties(HttpServletRequest req, Properties props)
        {
            // Starts from the container's own scheme, host and port; the proxy headers below
            // override them.
            string scheme = getServletScheme(req);
            string serverName = req.getServerName();
            string port = Convert.ToString(req.getServerPort());
            string forwardedProto;
            // X-Forwarded-Proto replaces the scheme and clears the port, so the container's port
            // is not appended to the forwarded scheme.
            if ((forwardedProto = req.getHeader("X-Forwarded-Proto")) != null)
            {
                scheme = new java.lang.StringBuilder().append(forwardedProto).append("://").toString();
                port = "";
            }
            string forwardedHost;
            // X-Forwarded-Host wins over X-Host, which wins over X-Forwarded-Server. The first
            // takes its port from X-Forwarded-Port or none, X-Host clears the port, and
            // X-Forwarded-Server keeps the current one.
            if ((forwardedHost = req.getHeader("X-Forwarded-Host")) != null)
            {
                serverName = forwardedHost;
                port = req.getHeader("X-Forwarded-Port") ?? "";
            }
            else
            {
                string xHost;
                if ((xHost = req.getHeader("X-Host")) != null)
                {
                    serverName = xHost;
                    port = "";
                }
                else
                {
                    string forwardedServer;
                    if ((forwardedServer = req.getHeader("X-Forwarded-Server")) != null)
                    {
                        serverName = forwardedServer;
                    }
                }
            }
            // A bare IPv6 address, with several colons and no ']', is bracketed. For example,
            // "::1" becomes "[::1]", so its colons are not read as a port separator.
            bool hasBracket = java.lang.String.instancehelper_indexOf(serverName, ']') >= 0;
            bool hasSeveralColons = java.lang.String.instancehelper_indexOf(serverName, ':') != java.lang.String.instancehelper_lastIndexOf(serverName, ':');
            if (hasSeveralColons && !hasBracket)
            {
                serverName = new java.lang.StringBuilder().append('[').append(serverName).append(']').toString();
            }
            int bracketEnd = java.lang.String.instancehelper_indexOf(serverName, ']');
            // With brackets, the port colon is searched only after ']'; otherwise the last colon
            // counts. "[::1]:8443" gives host "[::1]" and port "8443", and "host:8080" gives
            // "host" and "8080". A port found here overrides any earlier one.
            int portSeparator = (bracketEnd >= 0) ? java.lang.String.instancehelper_indexOf(serverName, ':', bracketEnd) : java.lang.String.instancehelper_lastIndexOf(serverName, ':');
            if (portSeparator != -1)
            {
                port = java.lang.String.instancehelper_substring(serverName, portSeparator + 1);
                serverName = java.lang.String.instancehelper_substring(serverName, 0, portSeparator);
            }
            if (serverName != null)
            {
                serverName = java.lang.String.instancehelper_trim(serverName);
            }
            try
            {
                java.lang.StringBuffer url = new java.lang.StringBuffer();
                url.append(scheme);
                url.append(serverName);
                if (java.lang.String.instancehelper_length(port) > 0)
                {
                    url.append(':').append(port);
                }
                // Failures while building or storing the URL are printed and swallowed, so the
                // context properties below are still set.
                setServerProperties(props, url.toString());
            }
            catch (System.Exception e)
            {
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                BaseUtils.printStackTrace(ex);
            }
            // An existing non-empty "context" property wins. Otherwise the path info is used, or
            // the servlet path when there is none.
            string contextName = props.getProperty("context");
            if (contextName == null || java.lang.String.instancehelper_length(contextName) == 0)
            {
                contextName = (req.getPathInfo() != null) ? req.getPathInfo() : req.getServletPath();
            }
            // A non-empty name gets a leading slash, for example "report" becomes "/report". An
            // empty name stays empty.
            if (java.lang.String.instancehelper_length(contextName) > 0 && !java.lang.String.instancehelper_startsWith(contextName, "/"))
            {
                contextName = new java.lang.StringBuilder().append("/").append(contextName).toString();
            }
            string contextPath = ProxyHttpServletRequest.getContextPath(req);
            props.put("context", contextName);
            props.put("application_context", contextPath);
        }

        private static string getServletScheme(HttpServletRequest req)
        {
            string scheme = "http://";
            try
            {
                scheme = new java.lang.StringBuilder().append(req.getScheme()).append("://").toString();
            }
            catch (System.Exception e)
            {
                if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) == null)
                {
                    throw;
                }
            }
            return scheme;
        }

        private static void setServerProperties(Properties properties, string serverUrl)
        {
            // A value already stored under http_server_port takes precedence over the URL built
            // from the request.
            string serverPort = properties.getProperty("http_server_port", serverUrl);
            // The index of the first ':' plus 3 skips "://", so the host search starts just after
            // the scheme.
            int hostStart = java.lang.String.instancehelper_indexOf(serverPort, ":") + 3;
            int bracketEnd = java.lang.String.instancehelper_indexOf(serverPort, ']', hostStart);
            // A bracketed IPv6 host is skipped before looking for the port colon, as in
            // setContextProperties.
            int portSeparator = (bracketEnd >= 0) ? java.lang.String.instancehelper_indexOf(serverPort, ":", bracketEnd) : java.lang.String.instancehelper_indexOf(serverPort, ":", hostStart);
            string server;
            if (portSeparator != -1)
            {
                server = java.lang.String.instancehelper_substring(serverPort, 0, portSeparator);
                if (java.lang.String.instancehelper_startsWith(serverPort, "http://") && java.lang.String.instancehelper_endsWith(serverPort, ":80"))
                {
                    serverPort = server;
                }
                else if (java.lang.String.instancehelper_startsWith(serverPort, "https://") && java.lang.String.instancehelper_endsWith(serverPort, ":443"))
                {
                    serverPort = server;
                }
            }
            else
            {
                server = serverPort;
            }
            properties.put("http_server_port", serverPort);
            properties.put("http_server", server);
        }

        public static ServletContext getServletContext()
        {
            // Delegates to the shared servlet utilities' context.
            return cytanor.shared.servlet.ServletUtils.getServletContext();
        }

        public ServletUtils()
        {
        }

        public static URL getServletResource(string filename)
        {
            // Any name containing "..", wherever it appears, gets null, so no lookup leaves the
            // given paths.
            if (filename.Contains(".."))
            {
                return null;
            }
            ServletContext servletContext = getServletContext();
            // Names under lib/ or core/ are tried in three places: as /WEB-INF/lib/ plus the bare
            // file name (for example, "lib/a.jar" becomes "/WEB-INF/lib/a.jar"), then as
            // "/lib/a.jar" in the web application, then as a file under the base directory. The
            // result is null when none is found.
            if (java.lang.String.instancehelper_startsWith(filename, "lib/") || java.lang.String.instancehelper_startsWith(filename, "core/"))
            {
                File file = new File(filename);
                string name = file.getName();
                URL url = servletContext.getResource(new java.lang.StringBuilder().append("/WEB-INF/lib/").append(name).toString());
                if (url == null)
                {
                    url = servletContext.getResource(new java.lang.StringBuilder().append("/").append(filename).toString());
                }
                if (url == null)
                {
                    ResourceFile child = BaseLocator.getBaseDirectory().createChild(filename);
                    if (child.exists())
                    {
                        url = child.getURL();
                    }
                }
                return url;
            }
            // Every other name is looked up only in the web application, relative to its root.
            return servletContext.getResource(new java.lang.StringBuilder().append("/").append(filename).toString());
        }
    }
}
