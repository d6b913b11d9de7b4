using Xunit;
using cytanor.report;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;

namespace tests.charts
{
    // A chart element's dataset is built from the report's rows (ReportChartData, as ChartBuilder.createPlot calls it),
    // below Engine.execute (which needs a licence): the rows are handed to the row processor as the data fetcher does.
    public class ChartDatasetTests
    {
        private static (Engine engine, DatabaseField region, DatabaseField amount) ReportWithRows()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("Region", 12, null);
            table.addColumn("Amount", 8, null);
            var region = table.getDatabaseField("Region");
            var amount = table.getDatabaseField("Amount");

            var processor = ReportRuntimeSupport.GetEngineHolder(engine).GetDataSource();
            var rows = new cytanor.report.rowsource.ArrayRowSource(new object[][] {
                new object[] { "North", new java.lang.Double(10) },
                new object[] { "North", new java.lang.Double(5) },
                new object[] { "South", new java.lang.Double(7) } }, processor);
            ((GroupedRowSource)processor).SetRowSource(rows);
            processor.SetRowSource2(rows);
            var columns = new java.util.ArrayList();
            columns.add(region);
            columns.add(amount);
            processor.SetFields(columns);
            return (engine, region, amount);
        }

        private static OneGroupDataset SumByRegion(Chart2 chart, DatabaseField region, DatabaseField amount)
        {
            var dataset = new OneGroupDataset(chart);
            dataset.addDataField(0, amount, null, 0);
            dataset.getDataField(0).setName("Amount by region"); // the name a saved report gives its sum
            dataset.setCategoryGroup(region);
            ((BarPlot)chart.getPlot()).setDataset(dataset);
            return dataset;
        }

        [Fact]
        public void OneGroupChartSumsTheRowsPerGroupAsItsCategories()
        {
            var (engine, region, amount) = ReportWithRows();
            var chart = engine.getArea(0).getSection(0).addChart2(BarStyle.BAR2D, 0, 0, 4000, 3000);
            SumByRegion(chart, region, amount);

            var data = (cytanor.jfree.data.category.CategoryDataset)new ReportChartData((BarPlot)chart.getPlot()).BuildDataset();

            Assert.Equal(1, data.getRowCount());
            Assert.Equal("Amount by region", data.getRowKey(0).ToString());
            Assert.Equal(new[] { "North", "South" }, new[] { data.getColumnKey(0).ToString(), data.getColumnKey(1).ToString() });
            Assert.Equal(15.0, data.getValue(data.getRowKey(0), data.getColumnKey(0)).doubleValue());
            Assert.Equal(7.0, data.getValue(data.getRowKey(0), data.getColumnKey(1)).doubleValue());
        }

        // Only summaries something uses are computed; a chart's sums stay held by the chart when it renews its
        // references (each dataset change does), so they count as used.
        [Fact]
        public void ChartSumsStayUsedAfterTheChartRenewsItsReferences()
        {
            var (engine, region, amount) = ReportWithRows();
            var chart = engine.getArea(0).getSection(0).addChart2(BarStyle.BAR2D, 0, 0, 4000, 3000);
            var dataset = SumByRegion(chart, region, amount);

            chart.updateReferences();

            Assert.True(dataset.getDataField(0).isUsed());
        }
    }
}
