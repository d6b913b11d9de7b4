using Xunit;

namespace tests.charts
{
    // Sample chart data (the preview a chart shows before it has report data): six years ending at the report
    // date's year; "descending" reverses the category order and keeps each year's value.
    public class SampleChartDataTests
    {
        [Fact]
        public void YearsEndAtTheReportYearAndDescendingReversesThem()
        {
            var calendar = java.util.Calendar.getInstance();
            calendar.setTime(cytanor.report.chart.SampleDataFactory.GetReportDate());
            string year = java.lang.String.valueOf(calendar.get(java.util.Calendar.YEAR));

            var ascending = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(false);
            var descending = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(true);

            Assert.Equal(6, ascending.getColumnCount());
            Assert.Equal(year, ascending.getColumnKey(5));
            Assert.Equal(year, descending.getColumnKey(0));
            Assert.Equal(ascending.getValue("Serie 1", year).doubleValue(), descending.getValue("Serie 1", year).doubleValue());
            Assert.Equal(67.0, descending.getValue("Serie 1", year).doubleValue());
        }
    }
}
