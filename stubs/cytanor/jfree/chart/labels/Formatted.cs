// Stand-in for the relocated chart library's formatted and group-name label generators (cytanor.jfree.chart.labels).
using System;

namespace cytanor.jfree.chart.labels
{
    [Serializable]
    public partial class FormattedLabelGenerator : StandardCategoryItemLabelGenerator
    {
        protected FormattedLabelGenerator(string labelFormat, java.text.NumberFormat formatter) : base(labelFormat, formatter) { }
        public static FormattedLabelGenerator getInstance(string labelFormat, java.text.NumberFormat formatter) => new(labelFormat, formatter);
    }

    // Series legend labels: the series key as text.
    [Serializable]
    public partial class ChartCategorySeriesLabelGenerator : java.lang.Object, CategorySeriesLabelGenerator, java.io.Serializable.__Interface
    {
        private readonly string format;
        public ChartCategorySeriesLabelGenerator() : this("{0}") { }
        public ChartCategorySeriesLabelGenerator(string format) { this.format = format; }
        private bool generateBySeries = true;
        public virtual bool isGenerateBySeries() => generateBySeries; public virtual void setGenerateBySeries(bool bySeries) { generateBySeries = bySeries; }
        public virtual string generateLabel(data.category.CategoryDataset dataset, int series) => Fmt.Fill(format, Fmt.Key(generateBySeries ? dataset.getRowKey(series) : dataset.getColumnKey(series)));
    }

    // XY item labels whose {0} is the series' group name when the container knows one.
    [Serializable]
    public partial class GroupNameLabelGenerator : StandardXYItemLabelGenerator
    {
        private GroupNameValuesContainer groupNameValues;
        public GroupNameLabelGenerator(string formatString, java.text.NumberFormat xFormat, java.text.NumberFormat yFormat) : base(formatString, xFormat, yFormat) { }
        public GroupNameLabelGenerator(string formatString, java.text.DateFormat xFormat, java.text.NumberFormat yFormat) : base(formatString, xFormat, yFormat) { }
        public virtual GroupNameValuesContainer getGroupNameValues() => groupNameValues;
        public virtual void setGroupNameValues(GroupNameValuesContainer values) => groupNameValues = values;
        public override string generateLabel(data.xy.XYDataset dataset, int series, int item)
        {
            string label = base.generateLabel(dataset, series, item);
            var names = groupNameValues?.getSeries(series);
            if (names == null) return label;
            var x = dataset.getX(series, item);
            var name = names.get(x);
            return name == null ? label : label.Replace(Fmt.Key(dataset.getSeriesKey(series)), java.lang.Object.instancehelper_toString(name));
        }
    }
}
