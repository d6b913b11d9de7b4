using System.Collections.Generic;
using cytanor.report;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using Xunit;

namespace tests.charts
{
    // Charts in a rendered report (tests/ReportRun.cs), read back from the viewer's java page: a chart is drawn
    // there as drawing commands, its texts as token 110 (x, y, size, text) and its faces as fills (token 107) in
    // the fill colour set before them (token 18).
    public class ChartRenderTests
    {
        // The table Sales (region, amount) with four rows, two for each region.
        internal static (Engine engine, DatabaseField region, DatabaseField amount) RegionReport()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            engine.setData(new[] { "Sales.region", "Sales.amount" }, new object[][] {
                new object[] { "North", new java.lang.Integer(10) }, new object[] { "North", new java.lang.Integer(5) },
                new object[] { "South", new java.lang.Integer(7) }, new object[] { "South", new java.lang.Integer(20) } });
            return (engine, table.getDatabaseField("region"), table.getDatabaseField("amount"));
        }

        private static void SumByRegion(Engine engine, ChartStyle style, int y, DatabaseField region, DatabaseField amount)
        {
            var chart = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addChart2(style, 0, y, 6000, 4000);
            var dataset = new OneGroupDataset(chart);
            dataset.addDataField(0, amount, null, 0);
            dataset.setCategoryGroup(region);
            ((StandardPlot)chart.getPlot()).setDataset(dataset);
        }

        private sealed class Drawing : cytanor.viewer.TokenReader
        {
            internal readonly List<string> texts = new List<string>();
            internal readonly List<int> fillColours = new List<int>();
            private int fillColour;

            protected internal override bool load(int token)
            {
                if (token == 110) { readFloat(); readFloat(); readFloat(); texts.Add(readString()); }
                else if (token == 18) fillColour = read4ByteInt();
                else if (token == 107) { readShape(); fillColours.Add(fillColour); }
                else return token == 0 || base.load(token);
                return true;
            }
        }

        [Fact]
        public void BarChartsShowTheSumsByRegion()
        {
            var (engine, region, amount) = RegionReport();
            SumByRegion(engine, BarStyle.BAR2D, 0, region, amount);
            SumByRegion(engine, Chart3DStyle.BAR, 4200, region, amount);

            ReportRun.Render(engine);

            Assert.Null(engine.getErrorMsg()); // a chart that fails to draw leaves its message here
            var page = new Drawing { data = engine.getPageData(1) };
            page.readTokens();
            // The 3-D chart: its categories, the category axis title and the series (the sum's own name).
            foreach (var text in new[] { "North", "South", "region", "Sum Sales.amount" }) Assert.Contains(text, page.texts);
            // Each value is a block whose front and back faces have the series colour (its sides are shaded).
            Assert.Equal(2 * 2, page.fillColours.FindAll(c => (c & 0xffffff) == 0x5555ff).Count);
        }
    }
}
