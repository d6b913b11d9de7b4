namespace cytanor.report.plugins
{
    /// <summary>
    /// The built-in "reporting" server plugin that the start creates: all of its work is in
    /// <see cref="AbstractReportingServerPlugin"/>, with the full reporting feature set on.
    /// </summary>
    public class ReportingServerPlugin : AbstractReportingServerPlugin
    {
    }
}
