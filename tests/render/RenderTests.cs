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
            table.addColumn("name", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(table.getDatabaseField("name"), 0, 0, 3000, 300);
            detail.addFieldElement(table.getDatabaseField("amount"), 3200, 0, 2000, 300);
            engine.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                new object[] { "Alpha", java.lang.Integer.valueOf(12) }, new object[] { "Beta", java.lang.Integer.valueOf(30) }, new object[] { "Gamma", java.lang.Integer.valueOf(7) } });
            return engine;
        }

        [Fact]
        public void ReportRendersItsTextsAndRowsOnALetterPage()
        {
            var engine = ReportRun.Render(SalesReport("java"));
            Assert.Equal(1, engine.getPageCount());
            var texts = ReportRun.Texts(engine.getPageData(1)).Select(t => t.text).ToList();
            Assert.Equal(new[] { "Sales report", "Alpha", "12.00", "Beta", "30.00", "Gamma", "7.00" }, texts);
            Assert.Equal((12240, 15840), ReportRun.PageSize(engine.getPageData(1)));
        }
    
        // A group by region (made by the engine as the parsers' report model has it), its name in the group header,
        // a sum of amount in the group footer, and a formula field beside each row.
        [Fact]
        public void GroupsPrintTheirNamesAndSumsAndFormulasTheirValues()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var amount = table.getDatabaseField("amount");
            var group = engine.CreateGroup(table.getDatabaseField("region"));
            group.Header.getSection(0).addFieldElement(engine.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            var sum = engine.getFields().addSummaryField(amount, cytanor.report.SummaryField.SUM, "total");
            sum.setGroup(group);
            group.Footer.getSection(0).addFieldElement(sum, 3200, 0, 2000, 300);
            var doubled = engine.getFields().addFormulaField("doubled", "{Sales.amount} * 2", 0);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(amount, 3200, 0, 2000, 300);
            detail.addFieldElement(doubled, 5400, 0, 2000, 300);
            engine.setData(new[] { "Sales.region", "Sales.amount" }, new object[][] {
                new object[] { "North", java.lang.Integer.valueOf(10) }, new object[] { "North", java.lang.Integer.valueOf(5) }, new object[] { "South", java.lang.Integer.valueOf(7) } });

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Select(t => t.text).ToList();

            Assert.Equal(new[] { "North", "10.00", "20.00", "5.00", "10.00", "15.00", "South", "7.00", "14.00", "7.00" }, texts);
        }
    }
}
