// Stand-in for the relocated chart library's own XY datasets (cytanor.jfree.data.xy): scatter, polar and bubble data as real holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace cytanor.jfree.data.xy
{
    public partial interface SolrivikSeriesDataset : XYDataset { void addSeries(XYSeries series); }

    [Serializable] public partial class ScatterXYDataset : XYSeriesCollection, SolrivikSeriesDataset { public ScatterXYDataset() { } }

    [Serializable]
    public partial class PolarXYDataset : XYSeriesCollection, SolrivikSeriesDataset
    {
        private readonly bool stacked; private object[] categories = new object[0];
        public PolarXYDataset(bool stacked) { this.stacked = stacked; }
        public virtual bool isStacked() => stacked;
        public virtual void setCategories(object[] categories) { this.categories = categories ?? new object[0]; fireDatasetChanged(); }
        public virtual object[] getCategories() => categories;
        public virtual int getCategoryCount() => categories.Length;
    }

    [Serializable]
    public partial class XYZSeries : XYSeries
    {
        private readonly Dictionary<XYDataItem, java.lang.Number> z = new(ReferenceEqualityComparer.Instance);
        public XYZSeries(IComparable key) : base(key, false, true) { }
        public virtual void add(double x, double y, double zValue) => add(new java.lang.Double(x), new java.lang.Double(y), new java.lang.Double(zValue));
        public virtual void add(java.lang.Number x, java.lang.Number y, java.lang.Number zValue) { var item = new XYDataItem(x, y); z[item] = zValue; add(item, true); }
        public virtual java.lang.Number getZ(int index) => z.TryGetValue(data[index], out var v) ? v : null;
        public virtual double getZValue(int index) => getZ(index)?.doubleValue() ?? double.NaN;
    }

    [Serializable]
    public partial class BubbleXYZDataset : XYSeriesCollection, XYZDataset, SolrivikSeriesDataset
    {
        public BubbleXYZDataset() { }
        public virtual java.lang.Number getZ(int series, int item) => getSeries(series) is XYZSeries s ? s.getZ(item) : null;
        public virtual double getZValue(int series, int item) => getZ(series, item)?.doubleValue() ?? double.NaN;
    }
}
