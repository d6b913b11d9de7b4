using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.crosstab
{
    // A crosstab in a rendered report (tests/ReportRun.cs), read back from the viewer's java page.
    public class CrossTabRenderTests
    {
        [Fact]
        public void CrossTabPrintsTheSumOfEachRegionAndTheGrandTotalOnce()
        {
            var (engine, region, amount) = tests.charts.ChartRenderTests.RegionReport();
            var crossTab = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addCrossTab(0, 0, null);
            crossTab.getRows().add(region);
            crossTab.getBody().addSummaryField(amount, 0);

            ReportRun.Render(engine);

            var texts = ReportRun.Texts(engine.getPageData(1));
            // Each region's label and its sum on one line, then the grand total, each printed once.
            foreach (var (label, sum) in new[] { ("North", "15"), ("South", "27") })
                Assert.Equal(texts.Single(t => t.text == label).y, texts.Single(t => t.text == sum).y);
            Assert.True(texts.Single(t => t.text == "42").y > texts.Single(t => t.text == "27").y);
        }

        [Fact]
        public void CrossTabPrintsEachRegionAndProductCellOnceBesideTheTotals()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Orders", "Orders");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("product", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            engine.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new[] {
                ("East", "Widget", 40.0), ("West", "Gadget", 25.0), ("East", "Gadget", 15.5), ("North", "Widget", 8.0),
                ("West", "Widget", 12.0), ("North", "Gadget", 30.0), ("East", "Widget", 5.0) }
                .Select(o => new object[] { o.Item1, o.Item2, new java.lang.Double(o.Item3) }).ToArray());
            var crossTab = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addCrossTab(0, 0, null);
            crossTab.getRows().add(table.getDatabaseField("region"));
            crossTab.getColumns().add(table.getDatabaseField("product"));
            crossTab.getBody().addSummaryField(table.getDatabaseField("amount"), 0);
            // Two decimals (custom format, rounded to hundredths); the default format is the locale's "#,##0.###".
            for (int i = 0; i < crossTab.getBody().getCellCount(); i++)
            {
                var cell = crossTab.getBody().getCell(i).getFieldElement(0);
                cell.setNumberFormatType(ValueProperties.USE_CUSTOM_FORMAT);
                cell.setNDecimalPlaces(2);
                cell.setRounding(-2);
            }

            ReportRun.Render(engine);

            var texts = ReportRun.Texts(engine.getPageData(1));
            string[] Line(string first) =>
                texts.Where(t => t.y == texts.Single(f => f.text == first).y).OrderBy(t => t.x).Select(t => t.text).ToArray();
            // The products and the total header across, then a line for each region: its Gadget and Widget cells and its
            // total; then the total header, the column totals and the grand total. Each value is printed once, in its own cell.
            Assert.Equal(new[] { "Gadget", "Widget", "Total" }, Line("Gadget"));
            Assert.Equal(new[] { "East", "15.50", "45.00", "60.50" }, Line("East"));
            Assert.Equal(new[] { "North", "30.00", "8.00", "38.00" }, Line("North"));
            Assert.Equal(new[] { "West", "25.00", "12.00", "37.00" }, Line("West"));
            Assert.Equal(new[] { "Total", "70.50", "65.00", "135.50" }, Line("135.50"));
            Assert.Equal(3 * 3 + 3, texts.Count(t => char.IsDigit(t.text[0])));
        }
    }
}
