using cytanor.report;
using cytanor.report.config.datasource;
using Xunit;

namespace tests.report
{
    // Data source settings exported to a file: a file that can't be made is reported to the caller.
    public class DataSourceExportTests
    {
        [Fact]
        public void ExportToAFolderThatDoesNotExistFails()
        {
            var dsc = new DataSourceConfiguration("export-test");
            var file = new java.io.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"), "sources.xml"));

            Assert.Throws<ReportException>(() => DataSourceConfigurationManager.exportDataSourceConfigurations(new[] { dsc }, file));
        }
    }
}
