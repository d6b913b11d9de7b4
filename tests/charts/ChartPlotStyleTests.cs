using cytanor.report.chart.axis;
using cytanor.report.chart.plot;
using Xunit;

namespace tests.charts
{
    // A continuous plot's style is switched between numbers and dates: the plot takes the new style and the
    // category axis that fits it.
    public class ChartPlotStyleTests
    {
        [Fact]
        public void ContinuousPlotsSwitchFromNumbersToDates()
        {
            var line = new ContinuousLinePlot(ContinuousLineStyle.LINE_NUMBER);
            line.setStyle(ContinuousLineStyle.LINE_DATE);
            var bar = new ContinuousBarPlot(ContinuousBarStyle.BAR_NUMBER);
            bar.setStyle(ContinuousBarStyle.BAR_DATE);
            var area = new ContinuousAreaPlot(ContinuousAreaStyle.AREA_NUMBER);
            area.setStyle(ContinuousAreaStyle.AREA_DATE);

            Assert.Equal(ContinuousLineStyle.LINE_DATE, line.getStyle());
            Assert.IsType<ContinuousDateAxis>(line.getCategoryAxis());
            Assert.Equal(ContinuousBarStyle.BAR_DATE, bar.getStyle());
            Assert.IsType<ContinuousDateAxis>(bar.getCategoryAxis());
            Assert.Equal(ContinuousAreaStyle.AREA_DATE, area.getStyle());
            Assert.IsType<ContinuousDateAxis>(area.getCategoryAxis());
        }

        // A chart's date formats (pattern, and date/time constants), given the chart's formatting properties (as the plot
        // styler gives them) in a time zone five hours east of UTC, write the time of that zone.
        [Fact]
        public void DateFormatsWriteTheTimeOfThePropertiesZone()
        {
            var properties = new cytanor.report.chart.format.FormatingProperties(java.util.TimeZone.getTimeZone("GMT+05:00"), java.util.Locale.US, -1);
            var format = new cytanor.report.chart.format.PatternDateTimeFormat();
            format.setPattern("dd.MM.yy HH:mm");
            format.setFormatingProperties(properties);
            Assert.Equal("01.01.70 05:00", format.format(new java.util.Date(0)));
            var constants = new cytanor.report.chart.format.DateTimeFormat();
            constants.setDatePatternConstant("dd.MM.yy");
            constants.setTimePatternConstant("HH:mm");
            constants.setFormatingProperties(properties);
            Assert.Equal("01.01.70 05:00", constants.format(new java.util.Date(0)));
        }
    }
}
