using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.report
{
    // Editing a report through the API: moving the parts of a text's paragraph.
    public class ReportModelTests
    {
        // Parts a, b, c: the first moved before the end (position 3) of its own paragraph gives b, c, a.
        [Fact]
        public void PartMovedToTheEndOfItsParagraphComesLast()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var paragraph = engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 4000, 400).addParagraph();
            paragraph.addTextPart("a");
            paragraph.addTextPart("b");
            paragraph.addTextPart("c");
            paragraph.moveParts(0, paragraph, 3, 1);
            Assert.Equal(new[] { "b", "c", "a" }, Enumerable.Range(0, paragraph.getPartCount()).Select(i => ((TextPart)paragraph.getPart(i)).getText()));
        }
    }
}
