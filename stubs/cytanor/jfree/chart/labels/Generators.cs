// Stand-in for the relocated chart library's standard label generators: "{0}/{1}/{2}" patterns filled with the dataset's keys and values.
using System;

namespace cytanor.jfree.chart.labels
{
    internal static class Fmt
    {
        public static string Num(java.text.Format f, java.lang.Number n) =>
            n == null ? "null" : f == null ? java.lang.Object.instancehelper_toString(n) : f is java.text.NumberFormat nf ? nf.format(n.doubleValue()) : f.format(n);
        public static string Date(java.text.Format f, java.lang.Number millis) =>
            millis == null ? "null" : f == null ? java.lang.Object.instancehelper_toString(millis) : f.format(new java.util.Date((long)millis.doubleValue()));
        public static string Fill(string pattern, params string[] args)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                int close;
                if (pattern[i] == '{' && (close = pattern.IndexOf('}', i)) > i && int.TryParse(pattern.Substring(i + 1, close - i - 1), out int n) && n >= 0 && n < args.Length)
                { sb.Append(args[n]); i = close; }
                else sb.Append(pattern[i]);
            }
            return sb.ToString();
        }
        public static string Key(object k) => k == null ? "null" : java.lang.Object.instancehelper_toString(k);
    }

    [Serializable]
    public partial class StandardCategoryItemLabelGenerator : java.lang.Object, CategoryItemLabelGenerator, CategoryToolTipGenerator, java.io.Serializable.__Interface
    {
        public const string DEFAULT_LABEL_FORMAT_STRING = "{2}";
        private readonly string labelFormat; private readonly java.text.NumberFormat numberFormat; private readonly java.text.DateFormat dateFormat;
        /// <summary>
        /// In this stub the formatter is null, so values print through toString, while the
        /// library's default constructor uses a NumberFormat instance and its other constructors
        /// reject a null formatter.
        /// </summary>
        public StandardCategoryItemLabelGenerator() : this(DEFAULT_LABEL_FORMAT_STRING, (java.text.NumberFormat)null) { }
        public StandardCategoryItemLabelGenerator(string labelFormat, java.text.NumberFormat formatter) { this.labelFormat = labelFormat; numberFormat = formatter; }
        public StandardCategoryItemLabelGenerator(string labelFormat, java.text.DateFormat formatter) { this.labelFormat = labelFormat; dateFormat = formatter; }
        public virtual string getLabelFormat() => labelFormat;
        public virtual string generateRowLabel(data.category.CategoryDataset dataset, int row) => Fmt.Key(dataset.getRowKey(row));
        public virtual string generateColumnLabel(data.category.CategoryDataset dataset, int column) => Fmt.Key(dataset.getColumnKey(column));
        public virtual string generateLabel(data.category.CategoryDataset dataset, int row, int column)
        {
            var v = dataset.getValue(row, column);
            string value = dateFormat != null ? Fmt.Date(dateFormat, v) : Fmt.Num(numberFormat, v);
            double total = 0;
            for (int r = 0; r < dataset.getRowCount(); r++) { var n = dataset.getValue(r, column); if (n != null) total += n.doubleValue(); }
            // In this stub a missing value gives "null" and "0%", and the percentage is rounded
            // without a percent format, while the library prints "-" and formats the share with a
            // locale percent format.
            string pct = v == null || total == 0 ? "0%" : Math.Round(v.doubleValue() / total * 100) + "%";
            return Fmt.Fill(labelFormat, Fmt.Key(dataset.getRowKey(row)), Fmt.Key(dataset.getColumnKey(column)), value, pct);
        }
        public virtual string generateToolTip(data.category.CategoryDataset dataset, int row, int column) => generateLabel(dataset, row, column);
    }

    [Serializable]
    public partial class StandardPieSectionLabelGenerator : java.lang.Object, PieSectionLabelGenerator, java.io.Serializable.__Interface
    {
        public const string DEFAULT_SECTION_LABEL_FORMAT = "{0}";
        private readonly string labelFormat; private readonly java.text.NumberFormat numberFormat, percentFormat;
        /// <summary>
        /// In this stub null formats give plain toString numbers and rounded percentages, while the
        /// library's default constructor uses number and percent format instances.
        /// </summary>
        public StandardPieSectionLabelGenerator() : this(DEFAULT_SECTION_LABEL_FORMAT, null, null) { }
        public StandardPieSectionLabelGenerator(string labelFormat) : this(labelFormat, null, null) { }
        public StandardPieSectionLabelGenerator(string labelFormat, java.text.NumberFormat numberFormat, java.text.NumberFormat percentFormat) { this.labelFormat = labelFormat; this.numberFormat = numberFormat; this.percentFormat = percentFormat; }
        public virtual string getLabelFormat() => labelFormat;
        public virtual string generateSectionLabel(data.general.PieDataset dataset, IComparable key)
        {
            if (dataset == null) return null;
            var v = dataset.getValue(key);
            double total = data.general.DatasetUtilities.calculatePieDatasetTotal(dataset);
            double p = v == null || total == 0 ? 0 : v.doubleValue() / total;
            string pct = percentFormat != null ? Fmt.Num(percentFormat, new java.lang.Double(p)) : Math.Round(p * 100) + "%";
            // In this stub only {0} to {2} are filled, so a {3} stays as literal text, while the
            // library also fills {3} with the dataset total.
            return Fmt.Fill(labelFormat, Fmt.Key(key), Fmt.Num(numberFormat, v), pct);
        }
    }

    [Serializable]
    public partial class StandardXYItemLabelGenerator : AbstractXYItemLabelGenerator, XYItemLabelGenerator, XYToolTipGenerator, java.io.Serializable.__Interface
    {
        public const string DEFAULT_ITEM_LABEL_FORMAT = "{2}";
        private readonly string formatString; private readonly java.text.Format xFormat, yFormat;
        /// <summary>
        /// In this stub null formats print x and y through toString, unlike the library's default
        /// number formats.
        /// </summary>
        public StandardXYItemLabelGenerator() : this(DEFAULT_ITEM_LABEL_FORMAT, (java.text.NumberFormat)null, null) { }
        public StandardXYItemLabelGenerator(string formatString, java.text.NumberFormat xFormat, java.text.NumberFormat yFormat) { this.formatString = formatString; this.xFormat = xFormat; this.yFormat = yFormat; }
        public StandardXYItemLabelGenerator(string formatString, java.text.DateFormat xFormat, java.text.NumberFormat yFormat) { this.formatString = formatString; this.xFormat = xFormat; this.yFormat = yFormat; }
        public StandardXYItemLabelGenerator(string formatString, java.text.DateFormat xFormat, java.text.DateFormat yFormat) { this.formatString = formatString; this.xFormat = xFormat; this.yFormat = yFormat; }
        public virtual string getFormatString() => formatString;
        private static string F(java.text.Format f, java.lang.Number n) => f is java.text.DateFormat ? Fmt.Date(f, n) : Fmt.Num(f, n);
        public virtual string generateLabel(data.xy.XYDataset dataset, int series, int item) =>
            Fmt.Fill(formatString, Fmt.Key(dataset.getSeriesKey(series)), F(xFormat, dataset.getX(series, item)), F(yFormat, dataset.getY(series, item)));
        public virtual string generateToolTip(data.xy.XYDataset dataset, int series, int item) => generateLabel(dataset, series, item);
    }

    [Serializable]
    public partial class StandardXYToolTipGenerator : StandardXYItemLabelGenerator
    {
        public const string DEFAULT_TOOL_TIP_FORMAT = "{0}: ({1}, {2})";
        public StandardXYToolTipGenerator() : base(DEFAULT_TOOL_TIP_FORMAT, (java.text.NumberFormat)null, null) { }
        public StandardXYToolTipGenerator(string formatString, java.text.NumberFormat xFormat, java.text.NumberFormat yFormat) : base(formatString, xFormat, yFormat) { }
        public StandardXYToolTipGenerator(string formatString, java.text.DateFormat xFormat, java.text.NumberFormat yFormat) : base(formatString, xFormat, yFormat) { }
    }

    /// <summary>Base of the XY item label generators.</summary>
    [Serializable]
    public abstract partial class AbstractXYItemLabelGenerator : java.lang.Object, java.io.Serializable.__Interface { }

    /// <summary>Bubble labels: {0} series, {1} x, {2} y, {3} z (the bubble size).</summary>
    [Serializable]
    public partial class BubbleXYItemLabelGenerator : AbstractXYItemLabelGenerator, XYItemLabelGenerator, java.io.Serializable.__Interface
    {
        public const string DEFAULT_FORMAT_STRING = "{3}";
        private readonly string formatString; private readonly java.text.NumberFormat xFormat, yFormat, zFormat;
        public BubbleXYItemLabelGenerator() : this(DEFAULT_FORMAT_STRING, null, null, null) { }
        public BubbleXYItemLabelGenerator(string formatString, java.text.NumberFormat xFormat, java.text.NumberFormat yFormat, java.text.NumberFormat zFormat) { this.formatString = formatString; this.xFormat = xFormat; this.yFormat = yFormat; this.zFormat = zFormat; }
        public virtual string generateLabel(data.xy.XYDataset dataset, int series, int item) =>
            Fmt.Fill(formatString, Fmt.Key(dataset.getSeriesKey(series)), Fmt.Num(xFormat, dataset.getX(series, item)), Fmt.Num(yFormat, dataset.getY(series, item)),
                dataset is data.xy.XYZDataset z ? Fmt.Num(zFormat, z.getZ(series, item)) : "null");
    }
}
