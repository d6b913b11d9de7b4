// Stand-in for the relocated chart library's URL generators (cytanor.jfree.chart.urls).
namespace cytanor.jfree.chart.urls
{
    public partial interface XYURLGenerator { string generateURL(data.xy.XYDataset dataset, int series, int item); }

    [System.Serializable]
    public partial class StandardXYURLGenerator : java.lang.Object, XYURLGenerator, java.io.Serializable.__Interface
    {
        private readonly string prefix, seriesParameterName, itemParameterName;
        public StandardXYURLGenerator() : this("index.html", "series", "item") { }
        public StandardXYURLGenerator(string prefix) : this(prefix, "series", "item") { }
        public StandardXYURLGenerator(string prefix, string seriesParameterName, string itemParameterName) { this.prefix = prefix; this.seriesParameterName = seriesParameterName; this.itemParameterName = itemParameterName; }
        /// <summary>
        /// Joins the parameters with a bare ampersand, where JFreeChart writes the HTML entity
        /// &amp;amp; instead.
        /// </summary>
        public virtual string generateURL(data.xy.XYDataset dataset, int series, int item) =>
            prefix + (prefix.Contains("?") ? "&" : "?") + seriesParameterName + "=" + series + "&" + itemParameterName + "=" + item;
    }
}
