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
    }
}
