namespace cytanor.report.plugins
{
    /// <summary>
    /// The reporting plugin's step in the configuration migration the server runs at start. No
    /// reporting setting of an older form is known to this program, so the configuration is left
    /// as it is.
    /// </summary>
    public class ReportingConfigMigrator : java.lang.Object, global::cytanor.config.ConfigurationMigrator
    {
        public virtual void migrate(global::cytanor.config.Configuration config)
        {
        }
    }
}
