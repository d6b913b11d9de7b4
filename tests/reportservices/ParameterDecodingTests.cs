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
    }
}
