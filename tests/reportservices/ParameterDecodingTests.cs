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
    }
}
