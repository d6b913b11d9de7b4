[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests.server
{
    // The plugin manager is one per process, and its web server plugin listens on this free port.
    internal static class ServerSetup
    {
        internal static int Port;

        // Starts the server as the program does: the first report engine's start makes the reporting plugin the
        // core (its decoders, settings and servlets), and the plugin manager then starts the web server plugin.
        internal static void Start() => cytanor.report.RenderDataCache.createEmptyEngine("java");

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            Port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            cytanor.plugin.ServerPluginManager.getInstance().getStartProperties().setProperty("serverPort", Port.ToString());
        }
    }
}
