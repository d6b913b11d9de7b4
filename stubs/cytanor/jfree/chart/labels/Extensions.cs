// Stand-in for the relocated chart library's own label helpers (cytanor.jfree.chart.labels).
using System;
using System.Collections.Generic;

namespace cytanor.jfree.chart.labels
{
    // The group names of each series, kept per series index.
    [Serializable]
    public partial class GroupNameValuesContainer : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly List<java.util.HashMap> series = new();
        public GroupNameValuesContainer() { }
        public virtual void addSeries(java.util.HashMap names) => series.Add(names);
        public virtual java.util.HashMap getSeries(int index) => index >= 0 && index < series.Count ? series[index] : null;
        public virtual int getSeriesCount() => series.Count;
        // Names the item of a series (the series list grows as needed).
        public virtual void add(int seriesIndex, int item, string name)
        {
            while (series.Count <= seriesIndex) series.Add(new java.util.HashMap());
            series[seriesIndex].put(java.lang.Integer.valueOf(item), name);
        }
    }

    // Pie legend text: 0 = key, 1 = key and value, 2 = key and percentage, 3 = key, value and percentage.
    [Serializable]
    public partial class PieLegendGenerator : java.lang.Object, PieSectionLabelGenerator, java.io.Serializable.__Interface
    {
        private readonly int mode; private readonly java.text.NumberFormat numberFormat, percentFormat;
        public PieLegendGenerator(int mode, java.text.NumberFormat numberFormat, java.text.NumberFormat percentFormat) { this.mode = mode; this.numberFormat = numberFormat; this.percentFormat = percentFormat; }
        public virtual int getMode() => mode;
        public virtual string generateSectionLabel(data.general.PieDataset dataset, IComparable key)
        {
            if (dataset == null) return null;
            string pattern = mode switch { 1 => "{0} ({1})", 2 => "{0} ({2})", 3 => "{0} ({1}, {2})", _ => "{0}" };
            return new StandardPieSectionLabelGenerator(pattern, numberFormat, percentFormat).generateSectionLabel(dataset, key);
        }
    }
}
