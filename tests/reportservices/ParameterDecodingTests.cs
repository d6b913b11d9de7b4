using cytanor.report.util;
using Xunit;

namespace tests.reportservices
{
    // Request parameters and resource paths are URL-decoded: %xx are UTF-8 bytes, '+' is a space in
    // form data only, a broken escape stays as written.
    public class ParameterDecodingTests
    {
        [Fact]
        public void DecodesFormDataAndPaths()
        {
            Assert.Equal("Sales report ä", ServerUtils.decode("Sales+report%20%C3%A4"));
            Assert.Equal("C:/a+b c", ServerUtils.decode("C:/a+b%20c", null, false));
            Assert.Equal("100%zz", ServerUtils.decode("100%zz"));
        }

        // The /report servlet sets "content" (from the export format) and "cookie" (from the header)
        // itself; what a client sends under these names, in any case, is dropped first.
        [Fact]
        public void ServerSetParametersFromTheClientAreDropped()
        {
            var props = new java.util.Properties();
            props.put("Content", "text/html");
            props.put("cookie", "JSESSIONID=1");
            props.put("report", "sales.rpt");
            g.o(props);
            Assert.Equal(1, props.size());
            Assert.Equal("sales.rpt", props.getProperty("report"));
        }

        // A request's parameters as the report key reads them: a format such as pdf:a4 gives pdf; a request that names
        // no export format gives the empty format, as the other readers of export_fmt default it.
        [Fact]
        public void ReportKeyGivesTheExportFormatOrNone()
        {
            Assert.Equal("pdf", new cytanor.report.ReportKeyFactory("report=sales.rpt&export_fmt=pdf:a4").getExportFormat());
            var key = new cytanor.report.ReportKeyFactory("report=sales.rpt");
            Assert.Equal("", key.getExportFormat());
            Assert.Equal("", key.getOutputFormat());
        }
    }
}
