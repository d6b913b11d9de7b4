using System.Linq;
using cytanor.report;
using cytanor.report.config.datasource;
using Xunit;

namespace tests.report
{
    // Data source settings exported to a file: a file that can't be made is reported to the caller. The list of data
    // sources written for a client reads back with the names and drivers as they were.
    public class DataSourceExportTests
    {
        [Fact]
        public void ExportToAFolderThatDoesNotExistFails()
        {
            var dsc = new DataSourceConfiguration("export-test");
            var file = new java.io.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"), "sources.xml"));

            Assert.Throws<ReportException>(() => DataSourceConfigurationManager.exportDataSourceConfigurations(new[] { dsc }, file));
        }

        [Fact]
        public void TheWrittenListReadsBackWithNonAsciiNames()
        {
            var dsc = DataSourceConfigurationManager.createDataSourceConfiguration("Umsätze Köln", 4);
            dsc.setDriverClassname("org.postgresql.Driver");
            try
            {
                var output = new java.io.ByteArrayOutputStream();
                DatasourceSerializer.getInstance().writeListToOutputStream(output);
                var list = DatasourceSerializer.getInstance().readListFromInputStream(new java.io.ByteArrayInputStream(output.toByteArray()));

                var model = (DatasourceModel)list.toArray().Single(m => ((DatasourceModel)m).getScope() == 4);
                Assert.Equal("Umsätze Köln", model.getName());
                Assert.Equal("org.postgresql.Driver", model.getDriver());
            }
            finally
            {
                DataSourceConfigurationManager.removeDatasourceConfiguration(dsc);
            }
        }
    }
}
