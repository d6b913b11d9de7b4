// Stand-in for the relocated chart library's category datasets (cytanor.jfree.data.category).
using System;

namespace cytanor.jfree.data.category
{
    public partial interface CategoryDataset : KeyedValues2D, general.Dataset { }

    public partial interface IntervalCategoryDataset : CategoryDataset
    {
        java.lang.Number getStartValue(IComparable series, IComparable category);
        java.lang.Number getStartValue(int series, int category);
        java.lang.Number getEndValue(IComparable series, IComparable category);
        java.lang.Number getEndValue(int series, int category);
    }

    [Serializable]
    public partial class DefaultCategoryDataset : general.AbstractDataset, CategoryDataset
    {
        private DefaultKeyedValues2D data = new();
        public DefaultCategoryDataset() { }
        public virtual int getRowCount() => data.getRowCount();
        public virtual int getColumnCount() => data.getColumnCount();
        public virtual java.lang.Number getValue(int row, int column) => data.getValue(row, column);
        public virtual IComparable getRowKey(int row) => data.getRowKey(row);
        public virtual int getRowIndex(IComparable key) => data.getRowIndex(key);
        public virtual java.util.List getRowKeys() => data.getRowKeys();
        public virtual IComparable getColumnKey(int column) => data.getColumnKey(column);
        public virtual int getColumnIndex(IComparable key) => data.getColumnIndex(key);
        public virtual java.util.List getColumnKeys() => data.getColumnKeys();
        public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey) => data.getValue(rowKey, columnKey);
        public virtual void addValue(java.lang.Number value, IComparable rowKey, IComparable columnKey) { data.addValue(value, rowKey, columnKey); fireDatasetChanged(); }
        public virtual void addValue(double value, IComparable rowKey, IComparable columnKey) => addValue(new java.lang.Double(value), rowKey, columnKey);
        public virtual void setValue(java.lang.Number value, IComparable rowKey, IComparable columnKey) { data.setValue(value, rowKey, columnKey); fireDatasetChanged(); }
        public virtual void setValue(double value, IComparable rowKey, IComparable columnKey) => setValue(new java.lang.Double(value), rowKey, columnKey);
        public virtual void incrementValue(double value, IComparable rowKey, IComparable columnKey)
        {
            double existing = 0;
            // Unknown keys count as zero here, so the first increment creates the cell; JFreeChart
            // lets the UnknownKeyException from getValue propagate.
            try { existing = getValue(rowKey, columnKey)?.doubleValue() ?? 0; } catch (UnknownKeyException) { }
            setValue(existing + value, rowKey, columnKey);
        }
        public virtual void removeValue(IComparable rowKey, IComparable columnKey) { data.removeValue(rowKey, columnKey); fireDatasetChanged(); }
        public virtual void removeRow(int rowIndex) { data.removeRow(rowIndex); fireDatasetChanged(); }
        public virtual void removeRow(IComparable rowKey) { data.removeRow(rowKey); fireDatasetChanged(); }
        public virtual void removeColumn(int columnIndex) { data.removeColumn(columnIndex); fireDatasetChanged(); }
        public virtual void removeColumn(IComparable columnKey) { data.removeColumn(columnKey); fireDatasetChanged(); }
        public virtual void clear() { data.clear(); fireDatasetChanged(); }
        public override object clone() { var c = (DefaultCategoryDataset)base.clone(); c.data = (DefaultKeyedValues2D)data.clone(); return c; }
        public override bool equals(object o)
        {
            // Only the counts and the values by position are compared; JFreeChart also requires
            // equal row and column key lists.
            if (!(o is CategoryDataset d) || d.getRowCount() != getRowCount() || d.getColumnCount() != getColumnCount()) return false;
            for (int r = 0; r < getRowCount(); r++) for (int c = 0; c < getColumnCount(); c++)
                if (!Keys.Eq(getValue(r, c), d.getValue(r, c))) return false;
            return true;
        }
        public override int hashCode() => getRowCount() * 31 + getColumnCount();
    }
}
