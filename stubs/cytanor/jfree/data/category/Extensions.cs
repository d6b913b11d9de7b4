// Stand-in for the relocated chart library's own category datasets (cytanor.jfree.data.category): real data holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace cytanor.jfree.data.category
{
    // A category dataset whose row order can follow a comparator.
    [Serializable]
    public partial class SolrivikCategoryDataset : DefaultCategoryDataset
    {
        private java.util.Comparator rowComparator;
        private bool invertedRows, invertedColumns;
        public SolrivikCategoryDataset() { }
        public virtual bool isInvertedRows() => invertedRows; public virtual void setInvertedRows(bool b) { invertedRows = b; fireDatasetChanged(); }
        public virtual bool isInvertedColumns() => invertedColumns; public virtual void setInvertedColumns(bool b) { invertedColumns = b; fireDatasetChanged(); }
        private int Col(int column) => invertedColumns ? base.getColumnCount() - 1 - column : column;
        public override IComparable getColumnKey(int column) => base.getColumnKey(Col(column));
        public override int getColumnIndex(IComparable key) { int raw = base.getColumnIndex(key); return raw < 0 ? raw : Col(raw); }
        public override java.util.List getColumnKeys() => stubs.host.JavaUtil.NewList(Enumerable.Range(0, base.getColumnCount()).Select(c => (object)getColumnKey(c)));
        public virtual java.util.Comparator getRowComparator() => rowComparator;
        public virtual void setRowComparator(java.util.Comparator comparator) { rowComparator = comparator; fireDatasetChanged(); }
        private int[] Order()
        {
            var idx = Enumerable.Range(0, base.getRowCount()).ToArray();
            if (rowComparator != null) idx = idx.OrderBy(i => i, Comparer<int>.Create((a, b) => rowComparator.compare(base.getRowKey(a), base.getRowKey(b)))).ToArray();
            if (invertedRows) Array.Reverse(idx);
            return idx;
        }
        public override IComparable getRowKey(int row) => base.getRowKey(Order()[row]);
        public override int getRowIndex(IComparable key) { int raw = base.getRowIndex(key); return raw < 0 ? raw : Array.IndexOf(Order(), raw); }
        public override java.util.List getRowKeys() => stubs.host.JavaUtil.NewList(Order().Select(i => (object)base.getRowKey(i)));
        public override java.lang.Number getValue(int row, int column) => base.getValue(Order()[row], Col(column));
    }

    // Stacked category data; with percentages each value is its share of the column total.
    [Serializable]
    public partial class StackedCategoryDataset : SolrivikCategoryDataset
    {
        private readonly bool asPercentages;
        public StackedCategoryDataset(bool asPercentages) { this.asPercentages = asPercentages; }
        public virtual bool isPercentages() => asPercentages;
    }

    // High/low (and open/close) values per series and category.
    [Serializable]
    public partial class StockCategoryDataset : general.AbstractSeriesDataset, IntervalCategoryDataset
    {
        private IComparable[] seriesKeys, categoryKeys;
        private readonly java.lang.Number[][] highs, lows, opens, closes;
        public StockCategoryDataset(java.lang.Number[][] highs, java.lang.Number[][] lows) : this(null, null, highs, lows, null, null) { }
        public StockCategoryDataset(java.lang.Number[][] highs, java.lang.Number[][] lows, java.lang.Number[][] opens, java.lang.Number[][] closes) : this(null, null, highs, lows, opens, closes) { }
        public StockCategoryDataset(IComparable[] seriesKeys, IComparable[] categoryKeys, double[][] highs, double[][] lows, double[][] opens, double[][] closes)
            : this(seriesKeys, categoryKeys, Boxed(highs), Boxed(lows), Boxed(opens), Boxed(closes)) { }
        private static java.lang.Number[][] Boxed(double[][] values)
        {
            if (values == null) return null;
            var result = new java.lang.Number[values.Length][];
            for (int i = 0; i < values.Length; i++)
            {
                result[i] = new java.lang.Number[values[i].Length];
                for (int j = 0; j < values[i].Length; j++) result[i][j] = java.lang.Double.valueOf(values[i][j]);
            }
            return result;
        }
        public StockCategoryDataset(IComparable[] seriesKeys, IComparable[] categoryKeys, java.lang.Number[][] highs, java.lang.Number[][] lows, java.lang.Number[][] opens, java.lang.Number[][] closes)
        {
            this.highs = highs ?? new java.lang.Number[0][]; this.lows = lows ?? new java.lang.Number[0][]; this.opens = opens; this.closes = closes;
            int rows = this.highs.Length, cols = rows > 0 ? this.highs[0].Length : 0;
            this.seriesKeys = seriesKeys ?? Enumerable.Range(1, rows).Select(i => (IComparable)("Series " + i)).ToArray();
            this.categoryKeys = categoryKeys ?? Enumerable.Range(1, cols).Select(i => (IComparable)("Category " + i)).ToArray();
        }
        public virtual bool hasOpenClose() => opens != null && closes != null;
        public virtual void setSeriesKeys(IComparable[] keys) { if (keys == null || keys.Length != highs.Length) throw new java.lang.IllegalArgumentException("The number of series keys does not match the data."); seriesKeys = keys; fireDatasetChanged(); }
        public virtual void setCategoryKeys(IComparable[] keys) { if (keys == null || (highs.Length > 0 && keys.Length != highs[0].Length)) throw new java.lang.IllegalArgumentException("The number of categories does not match the data."); categoryKeys = keys; fireDatasetChanged(); }
        public override int getSeriesCount() => highs.Length;
        public override IComparable getSeriesKey(int series) => seriesKeys[series];
        public virtual int getRowCount() => highs.Length;
        public virtual int getColumnCount() => categoryKeys.Length;
        public virtual IComparable getRowKey(int row) => seriesKeys[row];
        public virtual int getRowIndex(IComparable key) => Array.FindIndex(seriesKeys, k => java.lang.Object.instancehelper_equals(k, key));
        public virtual java.util.List getRowKeys() => stubs.host.JavaUtil.NewList(seriesKeys);
        public virtual IComparable getColumnKey(int column) => categoryKeys[column];
        public virtual int getColumnIndex(IComparable key) => Array.FindIndex(categoryKeys, k => java.lang.Object.instancehelper_equals(k, key));
        public virtual java.util.List getColumnKeys() => stubs.host.JavaUtil.NewList(categoryKeys);
        private int R(IComparable k) { int i = getRowIndex(k); if (i < 0) throw new UnknownKeyException("Unknown 'series' key."); return i; }
        private int C(IComparable k) { int i = getColumnIndex(k); if (i < 0) throw new UnknownKeyException("Unknown 'category' key."); return i; }
        public virtual java.lang.Number getValue(int row, int column) => getEndValue(row, column);
        public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey) => getValue(R(rowKey), C(columnKey));
        public virtual java.lang.Number getStartValue(int series, int category) => lows[series][category];
        public virtual java.lang.Number getStartValue(IComparable series, IComparable category) => getStartValue(R(series), C(category));
        public virtual java.lang.Number getEndValue(int series, int category) => highs[series][category];
        public virtual java.lang.Number getEndValue(IComparable series, IComparable category) => getEndValue(R(series), C(category));
        public virtual java.lang.Number getHighValue(int series, int category) => highs[series][category];
        public virtual java.lang.Number getLowValue(int series, int category) => lows[series][category];
        public virtual java.lang.Number getOpenValue(int series, int category) => opens?[series][category];
        public virtual java.lang.Number getCloseValue(int series, int category) => closes?[series][category];
    }
}
