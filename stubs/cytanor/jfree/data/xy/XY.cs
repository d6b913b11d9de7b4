// Stand-in for the relocated chart library's XY datasets (cytanor.jfree.data.xy): series and collections holding real data.
using System;
using System.Collections.Generic;
using System.Linq;
using cytanor.jfree.data.general;

namespace cytanor.jfree.data.xy
{
    public partial interface XYDataset : SeriesDataset
    {
        DomainOrder getDomainOrder();
        int getItemCount(int series);
        java.lang.Number getX(int series, int item);
        double getXValue(int series, int item);
        java.lang.Number getY(int series, int item);
        double getYValue(int series, int item);
    }
    public partial interface IntervalXYDataset : XYDataset
    {
        java.lang.Number getStartX(int series, int item); double getStartXValue(int series, int item);
        java.lang.Number getEndX(int series, int item); double getEndXValue(int series, int item);
        java.lang.Number getStartY(int series, int item); double getStartYValue(int series, int item);
        java.lang.Number getEndY(int series, int item); double getEndYValue(int series, int item);
    }
    public partial interface TableXYDataset : XYDataset { int getItemCount(); }
    public partial interface XYZDataset : XYDataset { java.lang.Number getZ(int series, int item); double getZValue(int series, int item); }

    public sealed partial class DomainOrder : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly DomainOrder NONE = new("DomainOrder.NONE"), ASCENDING = new("DomainOrder.ASCENDING"), DESCENDING = new("DomainOrder.DESCENDING");
        private readonly string name;
        private DomainOrder(string name) { this.name = name; }
        public override string toString() => name;
    }

    [Serializable]
    public abstract partial class AbstractXYDataset : AbstractSeriesDataset, XYDataset
    {
        protected AbstractXYDataset() { }
        public virtual DomainOrder getDomainOrder() => DomainOrder.NONE;
        public abstract int getItemCount(int series);
        public abstract java.lang.Number getX(int series, int item);
        public abstract java.lang.Number getY(int series, int item);
        public virtual double getXValue(int series, int item) => getX(series, item)?.doubleValue() ?? double.NaN;
        public virtual double getYValue(int series, int item) => getY(series, item)?.doubleValue() ?? double.NaN;
    }

    [Serializable]
    public abstract partial class AbstractIntervalXYDataset : AbstractXYDataset, IntervalXYDataset
    {
        protected AbstractIntervalXYDataset() { }
        public abstract java.lang.Number getStartX(int series, int item);
        public abstract java.lang.Number getEndX(int series, int item);
        public abstract java.lang.Number getStartY(int series, int item);
        public abstract java.lang.Number getEndY(int series, int item);
        public virtual double getStartXValue(int s, int i) => getStartX(s, i)?.doubleValue() ?? double.NaN;
        public virtual double getEndXValue(int s, int i) => getEndX(s, i)?.doubleValue() ?? double.NaN;
        public virtual double getStartYValue(int s, int i) => getStartY(s, i)?.doubleValue() ?? double.NaN;
        public virtual double getEndYValue(int s, int i) => getEndY(s, i)?.doubleValue() ?? double.NaN;
    }

    [Serializable]
    public partial class XYDataItem : java.lang.Object, java.lang.Comparable, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly java.lang.Number x;
        private java.lang.Number y;
        public XYDataItem(java.lang.Number x, java.lang.Number y) { this.x = x ?? throw new java.lang.IllegalArgumentException("Null 'x' argument."); this.y = y; }
        public XYDataItem(double x, double y) : this(new java.lang.Double(x), new java.lang.Double(y)) { }
        public virtual java.lang.Number getX() => x;
        public virtual double getXValue() => x.doubleValue();
        public virtual java.lang.Number getY() => y;
        public virtual double getYValue() => y?.doubleValue() ?? double.NaN;
        public virtual void setY(double y) => this.y = new java.lang.Double(y);
        public virtual void setY(java.lang.Number y) => this.y = y;
        public virtual int compareTo(object o) => o is XYDataItem d ? x.doubleValue().CompareTo(d.x.doubleValue()) : 1;
        int IComparable.CompareTo(object o) => compareTo(o);
        public virtual object clone() => MemberwiseClone();
        public override bool equals(object o) => o is XYDataItem d && Keys.Eq(x, d.x) && Keys.Eq(y, d.y);
        public override int hashCode() => java.lang.Object.instancehelper_hashCode(x) * 29 + (y == null ? 0 : java.lang.Object.instancehelper_hashCode(y));
        /// <summary>
        /// C# string concatenation formats a double without Java's trailing ".0" (1.0 prints as 1),
        /// so this text can differ from JFreeChart's, whose parts come from Java's Double.toString.
        /// </summary>
        public override string toString() => "[" + getXValue() + ", " + getYValue() + "]";
    }

    [Serializable]
    public partial class XYSeries : Series
    {
        protected List<XYDataItem> data = new();
        private int maximumItemCount = int.MaxValue;
        private readonly bool autoSort, allowDuplicateXValues;
        public XYSeries(IComparable key) : this(key, true, true) { }
        public XYSeries(IComparable key, bool autoSort) : this(key, autoSort, true) { }
        public XYSeries(IComparable key, bool autoSort, bool allowDuplicateXValues) : base(key) { this.autoSort = autoSort; this.allowDuplicateXValues = allowDuplicateXValues; }
        public virtual bool getAutoSort() => autoSort;
        public virtual bool getAllowDuplicateXValues() => allowDuplicateXValues;
        public override int getItemCount() => data.Count;
        public virtual java.util.List getItems() => stubs.host.JavaUtil.NewList(data);
        public virtual int getMaximumItemCount() => maximumItemCount;
        /// <summary>
        /// Items beyond the new limit are dropped from the front without a series change event,
        /// whereas JFreeChart notifies listeners when it removes items here.
        /// </summary>
        public virtual void setMaximumItemCount(int max) { maximumItemCount = max; while (data.Count > max) data.RemoveAt(0); }
        public virtual void add(XYDataItem item) => add(item, true);
        public virtual void add(double x, double y) => add(new XYDataItem(x, y), true);
        public virtual void add(double x, double y, bool notify) => add(new XYDataItem(x, y), notify);
        public virtual void add(double x, java.lang.Number y) => add(new XYDataItem(new java.lang.Double(x), y), true);
        public virtual void add(java.lang.Number x, java.lang.Number y) => add(new XYDataItem(x, y), true);
        public virtual void add(java.lang.Number x, java.lang.Number y, bool notify) => add(new XYDataItem(x, y), notify);
        public virtual void add(XYDataItem item, bool notify)
        {
            if (item == null) throw new java.lang.IllegalArgumentException("Null 'item' argument.");
            if (autoSort)
            {
                int index = data.BinarySearch(item, Comparer<XYDataItem>.Create((a, b) => a.getXValue().CompareTo(b.getXValue())));
                if (index < 0) data.Insert(-index - 1, item);
                else if (allowDuplicateXValues)
                {
                    int size = data.Count;
                    while (index < size && item.getXValue() == data[index].getXValue()) index++;
                    data.Insert(index, item);
                }
                else throw new SeriesException("X-value already exists.");
            }
            else
            {
                if (!allowDuplicateXValues && indexOf(item.getX()) >= 0) throw new SeriesException("X-value already exists.");
                data.Add(item);
            }
            if (data.Count > maximumItemCount) data.RemoveAt(0);
            if (notify) fireSeriesChanged();
        }
        public virtual XYDataItem getDataItem(int index) => data[index];
        public virtual java.lang.Number getX(int index) => data[index].getX();
        public virtual java.lang.Number getY(int index) => data[index].getY();
        public virtual double getXValue(int index) => data[index].getXValue();
        public virtual double getYValue(int index) => data[index].getYValue();
        public virtual int indexOf(java.lang.Number x)
        {
            // This is always a linear scan on double values, so an Integer 1 finds a Double 1.0
            // and the first match wins. JFreeChart binary-searches sorted series and matches
            // unsorted ones with equals.
            for (int i = 0; i < data.Count; i++) if (data[i].getXValue() == x.doubleValue()) return i;
            return -1;
        }
        public virtual void update(java.lang.Number x, java.lang.Number y)
        {
            int i = indexOf(x);
            if (i < 0) throw new SeriesException("No observation for x = " + x);
            data[i].setY(y); fireSeriesChanged();
        }
        public virtual void updateByIndex(int index, java.lang.Number y) { data[index].setY(y); fireSeriesChanged(); }
        public virtual XYDataItem remove(int index) { var r = data[index]; data.RemoveAt(index); fireSeriesChanged(); return r; }
        public virtual void clear() { if (data.Count > 0) { data.Clear(); fireSeriesChanged(); } }
        public virtual double[][] toArray() => new[] { data.Select(d => d.getXValue()).ToArray(), data.Select(d => d.getYValue()).ToArray() };
        public override object clone() { var c = (XYSeries)base.clone(); c.data = data.Select(d => (XYDataItem)d.clone()).ToList(); return c; }
    }

    public partial class SeriesException : java.lang.RuntimeException { public SeriesException(string message) : base(message) { } }

    [Serializable]
    public partial class XYSeriesCollection : AbstractIntervalXYDataset, IntervalXYDataset, SeriesChangeListener
    {
        private readonly List<XYSeries> data = new();
        /// <summary>
        /// The width starts at 0 and is never derived from the data, so start and end X equal X
        /// until a width is set. JFreeChart's collection works out a width from the x spacing by
        /// default.
        /// </summary>
        private double intervalWidth;
        public XYSeriesCollection() { }
        public XYSeriesCollection(XYSeries series) { if (series != null) addSeries(series); }
        public virtual void addSeries(XYSeries series)
        {
            if (series == null) throw new java.lang.IllegalArgumentException("Null 'series' argument.");
            data.Add(series); series.addChangeListener(this); fireDatasetChanged();
        }
        public virtual void removeSeries(int series) { data[series].removeChangeListener(this); data.RemoveAt(series); fireDatasetChanged(); }
        public virtual void removeSeries(XYSeries series) { if (data.Remove(series)) { series.removeChangeListener(this); fireDatasetChanged(); } }
        public virtual void removeAllSeries() { foreach (var s in data) s.removeChangeListener(this); data.Clear(); fireDatasetChanged(); }
        public override int getSeriesCount() => data.Count;
        public virtual java.util.List getSeries() => stubs.host.JavaUtil.NewList(data);
        public virtual XYSeries getSeries(int series) => series >= 0 && series < data.Count ? data[series] : throw new java.lang.IllegalArgumentException("Series index out of bounds");
        public override IComparable getSeriesKey(int series) => getSeries(series).getKey();
        public override int getItemCount(int series) => getSeries(series).getItemCount();
        public override java.lang.Number getX(int series, int item) => data[series].getX(item);
        public override java.lang.Number getY(int series, int item) => data[series].getY(item);
        public override java.lang.Number getStartX(int s, int i) => new java.lang.Double(getXValue(s, i) - intervalWidth / 2);
        public override java.lang.Number getEndX(int s, int i) => new java.lang.Double(getXValue(s, i) + intervalWidth / 2);
        public override java.lang.Number getStartY(int s, int i) => getY(s, i);
        public override java.lang.Number getEndY(int s, int i) => getY(s, i);
        public virtual double getIntervalWidth() => intervalWidth;
        public virtual void setIntervalWidth(double w) { intervalWidth = w; fireDatasetChanged(); }
        public virtual void seriesChanged(SeriesChangeEvent e) => fireDatasetChanged();
    }

    [Serializable]
    public partial class DefaultTableXYDataset : AbstractIntervalXYDataset, TableXYDataset, IntervalXYDataset, SeriesChangeListener
    {
        private readonly List<XYSeries> data = new();
        private readonly SortedSet<double> xPoints = new();
        /// <summary>
        /// Only isAutoPrune reads this, and no code here prunes, so x points gathered by UpdateX
        /// and their null-filled items stay until removeAllSeries. In JFreeChart this flag drops x
        /// values whose y values are all null.
        /// </summary>
        private readonly bool autoPrune;
        private double intervalWidth = 1.0;
        public DefaultTableXYDataset() : this(false) { }
        public DefaultTableXYDataset(bool autoPrune) { this.autoPrune = autoPrune; }
        public virtual void addSeries(XYSeries series)
        {
            if (series == null) throw new java.lang.IllegalArgumentException("Null 'series' argument.");
            if (series.getAllowDuplicateXValues()) throw new java.lang.IllegalArgumentException("Cannot accept XYSeries that allow duplicate values. Use XYSeries(seriesName, <sort>, false) constructor.");
            data.Add(series); series.addChangeListener(this);
            UpdateX();
            fireDatasetChanged();
        }
        public virtual void updateXPoints() { UpdateX(); fireDatasetChanged(); }
        private void UpdateX()
        {
            foreach (var s in data) for (int i = 0; i < s.getItemCount(); i++) xPoints.Add(s.getXValue(i));
            foreach (var s in data)
            {
                bool n = s.getNotify(); s.setNotify(false);
                foreach (var x in xPoints) if (s.indexOf(new java.lang.Double(x)) < 0) s.add(new java.lang.Double(x), null, false);
                s.setNotify(n);
            }
        }
        public virtual int getItemCount() => xPoints.Count;
        public override int getSeriesCount() => data.Count;
        public virtual XYSeries getSeries(int series) => data[series];
        public override IComparable getSeriesKey(int series) => data[series].getKey();
        public override int getItemCount(int series) => data[series].getItemCount();
        public override java.lang.Number getX(int series, int item) => data[series].getX(item);
        public override java.lang.Number getY(int series, int item) => data[series].getY(item);
        public override java.lang.Number getStartX(int s, int i) => new java.lang.Double(getXValue(s, i) - intervalWidth / 2);
        public override java.lang.Number getEndX(int s, int i) => new java.lang.Double(getXValue(s, i) + intervalWidth / 2);
        public override java.lang.Number getStartY(int s, int i) => getY(s, i);
        public override java.lang.Number getEndY(int s, int i) => getY(s, i);
        public virtual void removeAllSeries() { foreach (var s in data) s.removeChangeListener(this); data.Clear(); xPoints.Clear(); fireDatasetChanged(); }
        public virtual double getIntervalWidth() => intervalWidth;
        public virtual void setIntervalWidth(double w) { intervalWidth = w; fireDatasetChanged(); }
        public virtual bool isAutoPrune() => autoPrune;
        public virtual void seriesChanged(SeriesChangeEvent e) { UpdateX(); fireDatasetChanged(); }
    }
}
