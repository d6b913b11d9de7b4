using cytanor.config;
using cytanor.plugin;

namespace cytanor.webserver
{
    /// <summary>
    /// The plugin with id "webserver" (shipped as plugins/webserver.zip): starts the servlet container on the
    /// configured address and port and serves every request through the program's dispatcher servlet. The port is
    /// the start property "serverPort", else the setting listener.port, else the application's default port;
    /// with the start property "autodetectPort" it moves on to the next free port while one is taken. The address
    /// is the start property "bindAddress", else listener.bindaddress, else every interface.
    /// </summary>
    [PluginInfo(new object[] { (byte)64, "Lcom/solrivik/plugin/PluginInfo;", "id", "webserver", "version", "5.2" })]
    public class WebServerPlugin : java.lang.Object, ServerPlugin
    {
        private stubs.host.ServletHost host;

        public virtual void init(ServerPluginManager manager)
        {
            java.util.Properties start = manager.getStartProperties();
            Configuration configuration = ConfigurationManager.getInstance().getCurrent();
            string address = start.getProperty("bindAddress", configuration.get(ConfigKey.LISTENER_BIND_ADDRESS.getKey()));
            string port = start.getProperty("serverPort", configuration.get(ConfigKey.LISTENER_PORT.getKey()));
            int number = string.IsNullOrEmpty(port)
                ? ((ApplicationDescription)manager.getSingleInstance(ikvm.@internal.ClassLiteral<ApplicationDescription>.Value)).getDefaultPort()
                : java.lang.Integer.parseInt(port.Trim());
            bool autodetect = java.lang.Boolean.parseBoolean(start.getProperty("autodetectPort"));
            for (;; number++)
            {
                host = new stubs.host.ServletHost(address, number);
                host.addListener(new cytanor.http.ExpandableHttpSessionListener());
                host.addListener(new cytanor.http.ExpandableServletRequestListener());
                host.setServlet("dispatcher", new cytanor.http.PluginDispatcherServlet());
                try
                {
                    host.start();
                    break;
                }
                catch (System.Net.HttpListenerException) when (autodetect && number < 65535)
                {
                    host.stop();
                }
            }
            start.setProperty("serverPort", java.lang.Integer.toString(number));
            cytanor.logging.LogManager.getConfigLogger().info("Web server listening on port " + number);
        }

        public virtual void registerExtension(ServerPluginManager manager)
        {
        }

        public virtual void registerHelp(HelpProviderContainer container)
        {
        }

        public virtual void reset()
        {
            host?.stop();
            host = null;
        }

        public virtual void restart()
        {
        }

        public virtual void uninstall(bool isFullUninstall)
        {
        }
    }
}
