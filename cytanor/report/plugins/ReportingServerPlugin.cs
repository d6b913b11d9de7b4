namespace cytanor.report.plugins
{
    /// <summary>
    /// The built-in "reporting" server plugin that the start creates as the core plugin: all of its work is in
    /// <see cref="AbstractReportingServerPlugin"/>, with the full reporting feature set on. As the core it supplies
    /// the application description (the built-in "fennero" plugin adds its own only when it is the core).
    /// </summary>
    public class ReportingServerPlugin : AbstractReportingServerPlugin
    {
        public override void registerExtension(cytanor.plugin.ServerPluginManager serverPluginManager)
        {
            base.registerExtension(serverPluginManager);
            serverPluginManager.register(ikvm.@internal.ClassLiteral<cytanor.plugin.ApplicationDescription>.Value, new ReportApplicationDescription());
        }
    }
}
