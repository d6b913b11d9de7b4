// Stand-in for the relocated chart library's ChartFactory and ChartTheme: builds the plot, axes and renderer for each chart kind, then applies the theme.
using System;
using cytanor.jfree.chart.axis;
using cytanor.jfree.chart.plot;
using cytanor.jfree.chart.renderer.category;
using cytanor.jfree.chart.renderer.xy;

namespace cytanor.jfree.chart
{
    public partial interface ChartTheme { void apply(JFreeChart chart); }

    // The default theme: leaves the chart as the factory made it.
    [Serializable]
    public partial class StandardChartTheme : java.lang.Object, ChartTheme, java.io.Serializable.__Interface
    {
        private readonly string name;
        public StandardChartTheme(string name) { this.name = name ?? throw new java.lang.IllegalArgumentException("Null 'name' argument."); }
        public virtual string getName() => name;
        /// <summary>
        /// Only the null check is kept; JFreeChart's StandardChartTheme.apply restyles the title,
        /// legend, plot and renderers with the theme's fonts and paints.
        /// </summary>
        public virtual void apply(JFreeChart chart) { if (chart == null) throw new java.lang.IllegalArgumentException("Null 'chart' argument."); }
    }

    public abstract partial class ChartFactory : java.lang.Object
    {
        private static ChartTheme currentTheme = new StandardChartTheme("JFree");
        public static ChartTheme getChartTheme() => currentTheme;
        public static void setChartTheme(ChartTheme theme) => currentTheme = theme ?? throw new java.lang.IllegalArgumentException("Null 'theme' argument.");

        private static JFreeChart Make(string title, Plot plot, bool legend) { var c = new JFreeChart(title, JFreeChart.DEFAULT_TITLE_FONT, plot, legend); currentTheme.apply(c); return c; }
        private static void Check(PlotOrientation o) { if (o == null) throw new java.lang.IllegalArgumentException("Null 'orientation' argument."); }

        private static JFreeChart Category(string title, CategoryAxis x, ValueAxis y, data.category.CategoryDataset dataset, CategoryItemRenderer r, PlotOrientation orientation, bool legend, bool tooltips)
        {
            Check(orientation);
            // JFreeChart sets a StandardCategoryToolTipGenerator here, and an
            // IntervalCategoryToolTipGenerator for Gantt charts; this stub uses an item label
            // generator for every category chart.
            if (tooltips && r is AbstractCategoryItemRenderer ar) ar.setBaseToolTipGenerator(new labels.StandardCategoryItemLabelGenerator());
            var plot = new CategoryPlot(dataset, x, y, r);
            plot.setOrientation(orientation);
            return Make(title, plot, legend);
        }
        /// <summary>
        /// urls is ignored by every factory method here; when it is true, JFreeChart gives the
        /// renderer a standard URL generator.
        /// </summary>
        public static JFreeChart createBarChart(string title, string categoryAxisLabel, string valueAxisLabel, data.category.CategoryDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls) =>
            Category(title, new CategoryAxis(categoryAxisLabel), new NumberAxis(valueAxisLabel), dataset, new BarRenderer(), orientation, legend, tooltips);
        public static JFreeChart createStackedBarChart(string title, string domainAxisLabel, string rangeAxisLabel, data.category.CategoryDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls) =>
            Category(title, new CategoryAxis(domainAxisLabel), new NumberAxis(rangeAxisLabel), dataset, new StackedBarRenderer(), orientation, legend, tooltips);
        public static JFreeChart createBarChart3D(string title, string categoryAxisLabel, string valueAxisLabel, data.category.CategoryDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls)
        {
            var chart = Category(title, new CategoryAxis3D(categoryAxisLabel), new NumberAxis3D(valueAxisLabel), dataset, new BarRenderer3D(), orientation, legend, tooltips);
            chart.getCategoryPlot().setForegroundAlpha(0.75f);
            return chart;
        }
        public static JFreeChart createStackedBarChart3D(string title, string categoryAxisLabel, string valueAxisLabel, data.category.CategoryDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls) =>
            Category(title, new CategoryAxis3D(categoryAxisLabel), new NumberAxis3D(valueAxisLabel), dataset, new StackedBarRenderer3D(), orientation, legend, tooltips);
        public static JFreeChart createLineChart(string title, string categoryAxisLabel, string valueAxisLabel, data.category.CategoryDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls) =>
            Category(title, new CategoryAxis(categoryAxisLabel), new NumberAxis(valueAxisLabel), dataset, new LineAndShapeRenderer(true, false), orientation, legend, tooltips);
        public static JFreeChart createGanttChart(string title, string categoryAxisLabel, string dateAxisLabel, data.category.IntervalCategoryDataset dataset, bool legend, bool tooltips, bool urls) =>
            Category(title, new CategoryAxis(categoryAxisLabel), new DateAxis(dateAxisLabel), dataset, new GanttRenderer(), PlotOrientation.HORIZONTAL, legend, tooltips);

        private static JFreeChart XY(string title, ValueAxis x, ValueAxis y, data.xy.XYDataset dataset, XYItemRenderer r, PlotOrientation orientation, bool legend, bool tooltips)
        {
            Check(orientation);
            if (tooltips) r.setBaseToolTipGenerator(new labels.StandardXYToolTipGenerator());
            var plot = new XYPlot(dataset, x, y, r);
            plot.setOrientation(orientation);
            return Make(title, plot, legend);
        }
        public static JFreeChart createXYLineChart(string title, string xAxisLabel, string yAxisLabel, data.xy.XYDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls)
        {
            var x = new NumberAxis(xAxisLabel); x.setAutoRangeIncludesZero(false);
            return XY(title, x, new NumberAxis(yAxisLabel), dataset, new XYLineAndShapeRenderer(true, false), orientation, legend, tooltips);
        }
        public static JFreeChart createScatterPlot(string title, string xAxisLabel, string yAxisLabel, data.xy.XYDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls)
        {
            var x = new NumberAxis(xAxisLabel); x.setAutoRangeIncludesZero(false);
            var y = new NumberAxis(yAxisLabel); y.setAutoRangeIncludesZero(false);
            return XY(title, x, y, dataset, new XYLineAndShapeRenderer(false, true), orientation, legend, tooltips);
        }
        public static JFreeChart createTimeSeriesChart(string title, string timeAxisLabel, string valueAxisLabel, data.xy.XYDataset dataset, bool legend, bool tooltips, bool urls)
        {
            var timeAxis = new DateAxis(timeAxisLabel); timeAxis.setLowerMargin(0.02); timeAxis.setUpperMargin(0.02);
            var valueAxis = new NumberAxis(valueAxisLabel); valueAxis.setAutoRangeIncludesZero(false);
            return XY(title, timeAxis, valueAxis, dataset, new XYLineAndShapeRenderer(true, false), PlotOrientation.VERTICAL, legend, tooltips);
        }
        public static JFreeChart createXYBarChart(string title, string xAxisLabel, bool dateAxis, string yAxisLabel, data.xy.IntervalXYDataset dataset, PlotOrientation orientation, bool legend, bool tooltips, bool urls)
        {
            ValueAxis x = dateAxis ? new DateAxis(xAxisLabel) : new NumberAxis(xAxisLabel);
            if (x is NumberAxis n) n.setAutoRangeIncludesZero(false);
            return XY(title, x, new NumberAxis(yAxisLabel), dataset, new XYBarRenderer(), orientation, legend, tooltips);
        }
    }
}
