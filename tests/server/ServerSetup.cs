[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests.server
{
    // The plugin manager is one per process: whichever test starts it first (a report engine, whose start makes
    // the reporting plugin the core, or the web server test), its web server plugin listens on this free port.
    internal static class ServerSetup
    {
        internal static int Port;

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
