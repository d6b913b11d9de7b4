using cytanor.report.parser;
using Xunit;

namespace tests.report
{
    // The report XML's element names as the loader resolves them: a name the writers use maps to
    // its tag (etv for an unknown one, which the parsers skip), and only the property blocks are
    // group tags, the ones the handler keeps on its group stack for the parser of the enclosing element.
    public class ReportXmlTagTests
    {
        [Fact]
        public void WrittenElementNamesResolveAndOnlyPropertyBlocksAreGroups()
        {
            Assert.Same(XMLTag.Field, XMLTag.getValueOf("Field"));
            Assert.Same(XMLTag.Section, XMLTag.getValueOf("Section"));
            Assert.Same(XMLTag.etv, XMLTag.getValueOf("NoSuchElement"));
            Assert.Same(XMLTag.etv, XMLTag.getValueOf(null));
            Assert.True(XMLTag.getValueOf("CommonProperties").isGroupTag());
            Assert.True(XMLTag.getValueOf("LineProperties").isGroupTag());
            Assert.False(XMLTag.getValueOf("Element").isGroupTag());
            Assert.False(XMLTag.Report.isGroupTag());
        }
    }
}
