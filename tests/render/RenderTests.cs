using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.render
{
    // Reports made through the engine's API render end to end (the steps of Engine.execute after its licence
    // check, tests/ReportRun.cs), read back from the viewer's java pages.
    public class RenderTests
    {
        // A text in the report header and the fields name and amount of a table source in the detail section.
        internal static Engine SalesReport(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Sales report");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("name", 12, null);
            table.addColumn("amount", 4, null);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(table.getDatabaseField("name"), 0, 0, 3000, 300);
            detail.addFieldElement(table.getDatabaseField("amount"), 3200, 0, 2000, 300);
            engine.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                new object[] { "Alpha", 12 }, new object[] { "Beta", 30 }, new object[] { "Gamma", 7 } });
            return engine;
        }

        [Fact]
        public void ReportRendersItsTextsAndRowsOnALetterPage()
        {
            var engine = ReportRun.Render(SalesReport("java"));
            Assert.Equal(1, engine.getPageCount());
            var texts = ReportRun.Texts(engine.getPageData(1)).Select(t => t.text).ToList();
            Assert.Contains("Sales report", texts);
            foreach (var value in new[] { "Alpha", "12", "Beta", "30", "Gamma", "7" }) Assert.Contains(value, texts);
            Assert.Equal((12240, 15840), ReportRun.PageSize(engine.getPageData(1)));
        }
    }
}
