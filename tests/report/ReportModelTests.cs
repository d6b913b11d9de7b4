using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.report
{
    // Editing a report through the API: moving the parts of a text's paragraph and the elements of a section, and
    // the section growing to hold what is added.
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

        // A text moved to a section of another report is refused and stays where it was; moved to the details
        // section of its own report it leaves the report header for the details.
        [Fact]
        public void ElementMovesToASectionOfItsReportAndStaysWhenRefused()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var header = engine.getArea(Engine.REPORT_HEADER).getSection(0);
            var details = engine.getArea(Engine.DETAILS).getSection(0);
            var text = header.addText(0, 0, 4000, 400);
            var other = RenderDataCache.createEmptyEngine("java").getArea(Engine.DETAILS).getSection(0);
            Assert.Throws<java.lang.IllegalArgumentException>(() => header.moveElement(text, other));
            Assert.Equal(new Element[] { text }, header.getElements());
            header.moveElement(text, details);
            Assert.Empty(header.getElements());
            Assert.Equal(new Element[] { text }, details.getElements());
        }

        // A box 3000 high at y 100 grows its section to 3100, and a vertical line 3500 long at y 200 to 3700.
        [Fact]
        public void BoxAndVerticalLineGrowTheirSectionToTheirBottom()
        {
            var section = RenderDataCache.createEmptyEngine("java").getArea(Engine.REPORT_HEADER).getSection(0);
            section.addBox(0, 100, 4000, 3000);
            Assert.Equal(3100, section.getHeight());
            section.addVerticalLine(0, 200, 3500);
            Assert.Equal(3700, section.getHeight());
        }
    }
}
