using cytanor.report;
using Xunit;

namespace tests.report
{
    // The text template parser's attribute values: the entities the writers escape are decoded.
    public class ReportParserTests
    {
        [Fact]
        public void AttributeValueEntitiesAreDecoded()
        {
            Assert.Equal("{a} < 5 and {b} > 2 or \"x\" = 'y' & z", ReportParser.DecodeEntities("{a} &lt; 5 and {b} &gt; 2 or &quot;x&quot; = &apos;y&apos; &amp; z"));
        }
    }
}
