// Stand-in for the relocated chart library's general datasets (cytanor.jfree.data.general): change events, pie data, dataset utilities.
using System;
using System.Collections.Generic;
using System.Linq;

namespace cytanor.jfree.data.general
{
    public partial interface DatasetChangeListener : java.util.EventListener { void datasetChanged(DatasetChangeEvent @event); }

    public partial class DatasetChangeEvent : java.util.EventObject
    {
        private readonly Dataset dataset;
        public DatasetChangeEvent(object source, Dataset dataset) : base(source) { this.dataset = dataset; }
        public virtual Dataset getDataset() => dataset;
    }

    [Serializable]
    public partial class DatasetGroup : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly string id;
        public DatasetGroup() : this("NOID") { }
        public DatasetGroup(string id) { this.id = id ?? throw new java.lang.IllegalArgumentException("Null 'id' argument."); }
        public virtual string getID() => id;
        public virtual object clone() => MemberwiseClone();
        public override bool equals(object o) => o is DatasetGroup g && g.id == id;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(id);
    }

    public partial interface Dataset
    {
        void addChangeListener(DatasetChangeListener listener);
        void removeChangeListener(DatasetChangeListener listener);
        DatasetGroup getGroup();
        void setGroup(DatasetGroup group);
    }

    public partial interface SeriesDataset : Dataset
    {
        int getSeriesCount();
        IComparable getSeriesKey(int series);
        int indexOf(IComparable seriesKey);
    }

    [Serializable]
    public abstract partial class AbstractDataset : java.lang.Object, Dataset, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private DatasetGroup group = new DatasetGroup();
        [NonSerialized] private List<DatasetChangeListener> listeners = new();
        protected AbstractDataset() { }
        protected AbstractDataset(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { listeners = new(); }
        public virtual DatasetGroup getGroup() => group;
        public virtual void setGroup(DatasetGroup group) => this.group = group ?? throw new java.lang.IllegalArgumentException("Null 'group' argument.");
        public virtual void addChangeListener(DatasetChangeListener listener) => listeners.Add(listener);
        public virtual void removeChangeListener(DatasetChangeListener listener) => listeners.Remove(listener);
        public virtual bool hasListener(java.util.EventListener listener) => listeners.Contains(listener as DatasetChangeListener);
        protected virtual void fireDatasetChanged() => notifyListeners(new DatasetChangeEvent(this, this));
        protected virtual void notifyListeners(DatasetChangeEvent @event) { foreach (var l in listeners.ToArray().Reverse()) l.datasetChanged(@event); }
        public virtual object clone() { var c = (AbstractDataset)MemberwiseClone(); c.listeners = new(); return c; }
    }

    [Serializable]
    public abstract partial class AbstractSeriesDataset : AbstractDataset, SeriesDataset, java.util.EventListener
    {
        protected AbstractSeriesDataset() { }
        public abstract int getSeriesCount();
        public abstract IComparable getSeriesKey(int series);
        public virtual int indexOf(IComparable seriesKey)
        {
            for (int s = 0; s < getSeriesCount(); s++) if (Keys2.Eq(getSeriesKey(s), seriesKey)) return s;
            return -1;
        }
        public virtual void seriesChanged(object @event) => fireDatasetChanged();
    }

    internal static class Keys2 { public static bool Eq(object a, object b) => a == null ? b == null : b != null && java.lang.Object.instancehelper_equals(a, b); }

    public partial interface PieDataset : KeyedValues, Dataset { }

    [Serializable]
    public partial class DefaultPieDataset : AbstractDataset, PieDataset
    {
        private DefaultKeyedValues data = new();
        public DefaultPieDataset() { }
        /// <summary>
        /// This stub has no null check, so a null data argument fails with a NullReferenceException
        /// when its item count is read; JFreeChart throws IllegalArgumentException for a null
        /// 'data' argument.
        /// </summary>
        public DefaultPieDataset(KeyedValues data)
        {
            for (int i = 0; i < data.getItemCount(); i++) this.data.addValue(data.getKey(i), data.getValue(i));
        }
        public virtual int getItemCount() => data.getItemCount();
        public virtual java.util.List getKeys() => data.getKeys();
        public virtual IComparable getKey(int item) => data.getKey(item);
        public virtual int getIndex(IComparable key) => data.getIndex(key);
        public virtual java.lang.Number getValue(int item) => item < getItemCount() ? data.getValue(item) : null;
        public virtual java.lang.Number getValue(IComparable key) => data.getValue(key);
        public virtual void setValue(IComparable key, java.lang.Number value) { data.setValue(key, value); fireDatasetChanged(); }
        public virtual void setValue(IComparable key, double value) => setValue(key, new java.lang.Double(value));
        public virtual void insertValue(int position, IComparable key, double value) => insertValue(position, key, new java.lang.Double(value));
        public virtual void insertValue(int position, IComparable key, java.lang.Number value) { data.insertValue(position, key, value); fireDatasetChanged(); }
        public virtual void remove(IComparable key) { data.removeValue(key); fireDatasetChanged(); }
        public virtual void clear() { if (getItemCount() > 0) { data.clear(); fireDatasetChanged(); } }
        public virtual void sortByKeys(org.jfree.util.SortOrder order) { data.sortByKeys(order); fireDatasetChanged(); }
        public virtual void sortByValues(org.jfree.util.SortOrder order) { data.sortByValues(order); fireDatasetChanged(); }
        public override object clone() { var c = (DefaultPieDataset)base.clone(); c.data = (DefaultKeyedValues)data.clone(); return c; }
        public override bool equals(object o)
        {
            if (!(o is PieDataset p) || p.getItemCount() != getItemCount()) return false;
            for (int i = 0; i < getItemCount(); i++)
                if (!Keys2.Eq(getKey(i), p.getKey(i)) || !Keys2.Eq(getValue(i), p.getValue(i))) return false;
            return true;
        }
        public override int hashCode() => data.hashCode();
    }

    public sealed partial class DatasetUtilities : java.lang.Object
    {
        private DatasetUtilities() { }

        public static bool isEmptyOrNull(PieDataset dataset)
        {
            if (dataset == null) return true;
            for (int i = 0; i < dataset.getItemCount(); i++) { var v = dataset.getValue(i); if (v != null && v.doubleValue() > 0) return false; }
            return true;
        }
        public static bool isEmptyOrNull(category.CategoryDataset dataset) => dataset == null || dataset.getRowCount() == 0 || dataset.getColumnCount() == 0
            || !Cells(dataset).Any(v => v != null);
        public static bool isEmptyOrNull(xy.XYDataset dataset)
        {
            if (dataset == null) return true;
            for (int s = 0; s < dataset.getSeriesCount(); s++) if (dataset.getItemCount(s) > 0) return false;
            return true;
        }

        public static double calculatePieDatasetTotal(PieDataset dataset)
        {
            if (dataset == null) throw new java.lang.IllegalArgumentException("Null 'dataset' argument.");
            double total = 0;
            for (int i = 0; i < dataset.getItemCount(); i++) { var v = dataset.getValue(i); if (v != null && v.doubleValue() > 0) total += v.doubleValue(); }
            return total;
        }

        private static IEnumerable<java.lang.Number> Cells(category.CategoryDataset d)
        {
            for (int r = 0; r < d.getRowCount(); r++) for (int c = 0; c < d.getColumnCount(); c++) yield return d.getValue(r, c);
        }

        private static Range Bounds(IEnumerable<double> values)
        {
            double lo = double.PositiveInfinity, hi = double.NegativeInfinity;
            foreach (var v in values) { if (double.IsNaN(v)) continue; lo = Math.Min(lo, v); hi = Math.Max(hi, v); }
            return lo > hi ? null : new Range(lo, hi);
        }

        public static Range findRangeBounds(category.CategoryDataset dataset) => findRangeBounds(dataset, true);
        public static Range findRangeBounds(category.CategoryDataset dataset, bool includeInterval)
        {
            if (dataset == null) throw new java.lang.IllegalArgumentException("Null 'dataset' argument.");
            if (includeInterval && dataset is category.IntervalCategoryDataset icd)
            {
                var vals = new List<double>();
                for (int r = 0; r < icd.getRowCount(); r++) for (int c = 0; c < icd.getColumnCount(); c++)
                    foreach (var n in new[] { icd.getStartValue(r, c), icd.getEndValue(r, c), icd.getValue(r, c) }) if (n != null) vals.Add(n.doubleValue());
                return Bounds(vals);
            }
            return Bounds(Cells(dataset).Where(n => n != null).Select(n => n.doubleValue()));
        }
        public static Range findRangeBounds(xy.XYDataset dataset) => findRangeBounds(dataset, true);
        public static Range findRangeBounds(xy.XYDataset dataset, bool includeInterval)
        {
            if (dataset == null) throw new java.lang.IllegalArgumentException("Null 'dataset' argument.");
            var vals = new List<double>();
            for (int s = 0; s < dataset.getSeriesCount(); s++) for (int i = 0; i < dataset.getItemCount(s); i++)
            {
                vals.Add(dataset.getYValue(s, i));
                if (includeInterval && dataset is xy.IntervalXYDataset ix) { vals.Add(ix.getStartYValue(s, i)); vals.Add(ix.getEndYValue(s, i)); }
            }
            return Bounds(vals);
        }
        public static Range findDomainBounds(xy.XYDataset dataset) => findDomainBounds(dataset, true);
        public static Range findDomainBounds(xy.XYDataset dataset, bool includeInterval)
        {
            if (dataset == null) throw new java.lang.IllegalArgumentException("Null 'dataset' argument.");
            var vals = new List<double>();
            for (int s = 0; s < dataset.getSeriesCount(); s++) for (int i = 0; i < dataset.getItemCount(s); i++)
            {
                vals.Add(dataset.getXValue(s, i));
                if (includeInterval && dataset is xy.IntervalXYDataset ix) { vals.Add(ix.getStartXValue(s, i)); vals.Add(ix.getEndXValue(s, i)); }
            }
            return Bounds(vals);
        }
        public static java.lang.Number findMinimumRangeValue(category.CategoryDataset dataset)
        {
            var r = findRangeBounds(dataset, true);
            return r == null ? null : new java.lang.Double(r.getLowerBound());
        }
        public static java.lang.Number findMaximumRangeValue(category.CategoryDataset dataset)
        {
            var r = findRangeBounds(dataset, true);
            return r == null ? null : new java.lang.Double(r.getUpperBound());
        }
        public static java.lang.Number findMinimumRangeValue(xy.XYDataset dataset) { var r = findRangeBounds(dataset, true); return r == null ? null : new java.lang.Double(r.getLowerBound()); }
        public static java.lang.Number findMaximumRangeValue(xy.XYDataset dataset) { var r = findRangeBounds(dataset, true); return r == null ? null : new java.lang.Double(r.getUpperBound()); }
        public static Range findStackedRangeBounds(category.CategoryDataset dataset) => findStackedRangeBounds(dataset, 0.0);
        public static Range findStackedRangeBounds(category.CategoryDataset dataset, double @base)
        {
            if (dataset == null) throw new java.lang.IllegalArgumentException("Null 'dataset' argument.");
            double lo = double.PositiveInfinity, hi = double.NegativeInfinity; bool any = false;
            for (int c = 0; c < dataset.getColumnCount(); c++)
            {
                double pos = @base, neg = @base;
                for (int r = 0; r < dataset.getRowCount(); r++)
                {
                    var n = dataset.getValue(r, c);
                    if (n == null) continue;
                    any = true;
                    double v = n.doubleValue();
                    // A NaN value is not above zero, so it is added to neg, and Math.Min then
                    // carries that NaN into lo. JFreeChart adds only values above or below zero,
                    // so a NaN cell leaves its totals unchanged.
                    if (v > 0) pos += v; else neg += v;
                }
                hi = Math.Max(hi, pos); lo = Math.Min(lo, neg);
            }
            return any ? new Range(lo, hi) : null;
        }
        public static Range findStackedRangeBounds(xy.TableXYDataset dataset) => findStackedRangeBounds(dataset, 0.0);
        public static Range findStackedRangeBounds(xy.TableXYDataset dataset, double @base)
        {
            // There is no null check here, so a null dataset throws NullReferenceException on the
            // first call; JFreeChart throws IllegalArgumentException for a null 'dataset'
            // argument.
            double lo = @base, hi = @base;
            for (int i = 0; i < dataset.getItemCount(); i++)
            {
                double pos = @base, neg = @base;
                for (int s = 0; s < dataset.getSeriesCount(); s++) { double v = dataset.getYValue(s, i); if (double.IsNaN(v)) continue; if (v > 0) pos += v; else neg += v; }
                hi = Math.Max(hi, pos); lo = Math.Min(lo, neg);
            }
            return lo > hi ? null : new Range(lo, hi);
        }
    }
}
