// Stand-in for the relocated chart library's data core (cytanor.jfree.data): ranges and keyed value tables that hold real data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace cytanor.jfree.data
{
    [Serializable]
    public partial class Range : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly double lower, upper;
        public Range(double lower, double upper)
        {
            if (lower > upper) throw new java.lang.IllegalArgumentException("Range(double, double): require lower (" + lower + ") <= upper (" + upper + ").");
            this.lower = lower; this.upper = upper;
        }
        public virtual double getLowerBound() => lower;
        public virtual double getUpperBound() => upper;
        public virtual double getLength() => upper - lower;
        public virtual double getCentralValue() => lower / 2.0 + upper / 2.0;
        public virtual bool contains(double value) => value >= lower && value <= upper;
        public virtual bool intersects(double b0, double b1) => b0 <= lower ? b1 > lower : b0 < upper && b1 >= b0;
        public virtual bool intersects(Range r) => intersects(r.getLowerBound(), r.getUpperBound());
        public virtual double constrain(double value) => contains(value) ? value : value > upper ? upper : value < lower ? lower : value;
        public static Range combine(Range r1, Range r2)
        {
            if (r1 == null) return r2;
            if (r2 == null) return r1;
            return new Range(Math.Min(r1.lower, r2.lower), Math.Max(r1.upper, r2.upper));
        }
        public static Range expandToInclude(Range range, double value)
        {
            if (range == null) return new Range(value, value);
            if (value < range.lower) return new Range(value, range.upper);
            if (value > range.upper) return new Range(range.lower, value);
            return range;
        }
        public static Range expand(Range range, double lowerMargin, double upperMargin)
        {
            // A null range fails with NullReferenceException here; JFreeChart rejects it with
            // IllegalArgumentException.
            double len = range.getLength(), lo = range.lower - len * lowerMargin, up = range.upper + len * upperMargin;
            if (lo > up) lo = up = lo / 2.0 + up / 2.0;
            return new Range(lo, up);
        }
        public static Range shift(Range b, double delta) => shift(b, delta, false);
        public static Range shift(Range b, double delta, bool allowZeroCrossing) =>
            allowZeroCrossing ? new Range(b.lower + delta, b.upper + delta) : new Range(ShiftNoCross(b.lower, delta), ShiftNoCross(b.upper, delta));
        private static double ShiftNoCross(double v, double d) => v > 0 ? Math.Max(v + d, 0) : v < 0 ? Math.Min(v + d, 0) : v + d;
        public static Range scale(Range b, double factor)
        {
            if (factor < 0) throw new java.lang.IllegalArgumentException("Negative 'factor' argument.");
            return new Range(b.lower * factor, b.upper * factor);
        }
        /// <summary>
        /// Double.Equals treats NaN as equal to NaN, so two ranges with NaN bounds compare equal
        /// here; JFreeChart compares bounds with ==, where NaN never matches.
        /// </summary>
        public override bool equals(object o) => o is Range r && r.lower.Equals(lower) && r.upper.Equals(upper);
        public override int hashCode() { long t = BitConverter.DoubleToInt64Bits(lower); int h = (int)(t ^ (long)((ulong)t >> 32)); t = BitConverter.DoubleToInt64Bits(upper); return 29 * h + (int)(t ^ (long)((ulong)t >> 32)); }
        public override string toString() => "Range[" + java.lang.String.valueOf(lower) + "," + java.lang.String.valueOf(upper) + "]";
    }

    public partial interface Values { int getItemCount(); java.lang.Number getValue(int item); }
    public partial interface KeyedValues : Values
    {
        IComparable getKey(int index);
        int getIndex(IComparable key);
        java.util.List getKeys();
        java.lang.Number getValue(IComparable key);
        new java.lang.Number getValue(int item); // so an int index is not taken for a boxed key
    }
    public partial interface Values2D { int getRowCount(); int getColumnCount(); java.lang.Number getValue(int row, int column); }
    public partial interface KeyedValues2D : Values2D
    {
        IComparable getRowKey(int row);
        int getRowIndex(IComparable key);
        java.util.List getRowKeys();
        IComparable getColumnKey(int column);
        int getColumnIndex(IComparable key);
        java.util.List getColumnKeys();
        java.lang.Number getValue(IComparable rowKey, IComparable columnKey);
        new java.lang.Number getValue(int row, int column); // so int indexes are not taken for boxed keys
    }

    internal static class Keys
    {
        public static bool Eq(object a, object b) => a == null ? b == null : b != null && java.lang.Object.instancehelper_equals(a, b);
        public static int IndexOf(List<IComparable> keys, IComparable key) { for (int i = 0; i < keys.Count; i++) if (Eq(keys[i], key)) return i; return -1; }
        public static java.util.List ToList(IEnumerable<IComparable> keys) => stubs.host.JavaUtil.NewList(keys.Cast<object>());
        public static java.lang.Number Box(double v) => new java.lang.Double(v);
    }

    [Serializable]
    public partial class DefaultKeyedValues : java.lang.Object, KeyedValues, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private List<IComparable> keys = new();
        private List<java.lang.Number> values = new();
        public DefaultKeyedValues() { }
        public virtual int getItemCount() => keys.Count;
        public virtual java.lang.Number getValue(int item) => values[item];
        public virtual IComparable getKey(int index) => keys[index];
        public virtual int getIndex(IComparable key)
        {
            if (key == null) throw new java.lang.IllegalArgumentException("Null 'key' argument.");
            return Keys.IndexOf(keys, key);
        }
        public virtual java.util.List getKeys() => Keys.ToList(keys);
        public virtual java.lang.Number getValue(IComparable key)
        {
            int i = getIndex(key);
            if (i < 0) throw new UnknownKeyException("Key not found: " + key);
            return values[i];
        }
        public virtual void addValue(IComparable key, double value) => addValue(key, Keys.Box(value));
        public virtual void addValue(IComparable key, java.lang.Number value) => setValue(key, value);
        public virtual void setValue(IComparable key, double value) => setValue(key, Keys.Box(value));
        public virtual void setValue(IComparable key, java.lang.Number value)
        {
            int i = getIndex(key);
            if (i >= 0) values[i] = value; else { keys.Add(key); values.Add(value); }
        }
        public virtual void insertValue(int position, IComparable key, java.lang.Number value)
        {
            int i = getIndex(key);
            if (i >= 0) { keys.RemoveAt(i); values.RemoveAt(i); }
            // A position past the end is clamped so the entry is appended; JFreeChart throws
            // IllegalArgumentException for a position beyond the item count.
            position = Math.Min(position, keys.Count);
            keys.Insert(position, key); values.Insert(position, value);
        }
        public virtual void removeValue(int index) { keys.RemoveAt(index); values.RemoveAt(index); }
        public virtual void removeValue(IComparable key)
        {
            int i = getIndex(key);
            if (i < 0) throw new UnknownKeyException("The key (" + key + ") is not recognised.");
            removeValue(i);
        }
        public virtual void clear() { keys.Clear(); values.Clear(); }
        public virtual void sortByKeys(org.jfree.util.SortOrder order) => Sort(order, true);
        public virtual void sortByValues(org.jfree.util.SortOrder order) => Sort(order, false);
        private void Sort(org.jfree.util.SortOrder order, bool byKey)
        {
            var idx = Enumerable.Range(0, keys.Count).ToList();
            Comparison<int> cmp = byKey ? (a, b) => keys[a].CompareTo(keys[b])
                : (a, b) => values[a] == null ? (values[b] == null ? 0 : -1) : values[b] == null ? 1 : values[a].doubleValue().CompareTo(values[b].doubleValue());
            idx = idx.OrderBy(i => i, Comparer<int>.Create(cmp)).ToList();
            // Reversing the ascending order also reverses entries that compare equal, e.g. values
            // A=1, B=1 sorted descending come out B, A; JFreeChart's stable sort with a descending
            // comparator keeps A, B.
            if (order == org.jfree.util.SortOrder.DESCENDING) idx.Reverse();
            keys = idx.Select(i => keys[i]).ToList(); values = idx.Select(i => values[i]).ToList();
        }
        public virtual object clone() { var c = (DefaultKeyedValues)MemberwiseClone(); c.keys = new(keys); c.values = new(values); return c; }
        public override bool equals(object o)
        {
            if (!(o is KeyedValues kv) || kv.getItemCount() != getItemCount()) return false;
            for (int i = 0; i < keys.Count; i++)
                if (!Keys.Eq(keys[i], kv.getKey(i)) || !Keys.Eq(values[i], kv.getValue(i))) return false;
            return true;
        }
        public override int hashCode() => keys.Count == 0 ? 0 : keys.Aggregate(17, (h, k) => h * 31 + java.lang.Object.instancehelper_hashCode(k));
    }

    [Serializable]
    public partial class DefaultKeyedValues2D : java.lang.Object, KeyedValues2D, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private List<IComparable> rowKeys = new(), columnKeys = new();
        private List<DefaultKeyedValues> rows = new();
        private readonly bool sortRowKeys;
        public DefaultKeyedValues2D() : this(false) { }
        public DefaultKeyedValues2D(bool sortRowKeys) { this.sortRowKeys = sortRowKeys; }
        public virtual int getRowCount() => rowKeys.Count;
        public virtual int getColumnCount() => columnKeys.Count;
        public virtual java.lang.Number getValue(int row, int column)
        {
            var r = rows[row];
            IComparable ck = columnKeys[column];
            int i = r.getIndex(ck);
            return i >= 0 ? r.getValue(i) : null;
        }
        public virtual IComparable getRowKey(int row) => rowKeys[row];
        public virtual int getRowIndex(IComparable key) { if (key == null) throw new java.lang.IllegalArgumentException("Null 'key' argument."); return Keys.IndexOf(rowKeys, key); }
        public virtual java.util.List getRowKeys() => Keys.ToList(rowKeys);
        public virtual IComparable getColumnKey(int column) => columnKeys[column];
        public virtual int getColumnIndex(IComparable key) { if (key == null) throw new java.lang.IllegalArgumentException("Null 'key' argument."); return Keys.IndexOf(columnKeys, key); }
        public virtual java.util.List getColumnKeys() => Keys.ToList(columnKeys);
        public virtual java.lang.Number getValue(IComparable rowKey, IComparable columnKey)
        {
            int c = getColumnIndex(columnKey);
            if (c < 0) throw new UnknownKeyException("Unrecognised columnKey: " + columnKey);
            int r = getRowIndex(rowKey);
            if (r < 0) throw new UnknownKeyException("Unrecognised rowKey: " + rowKey);
            int i = rows[r].getIndex(columnKey);
            return i >= 0 ? rows[r].getValue(i) : null;
        }
        public virtual void addValue(java.lang.Number value, IComparable rowKey, IComparable columnKey) => setValue(value, rowKey, columnKey);
        public virtual void setValue(java.lang.Number value, IComparable rowKey, IComparable columnKey)
        {
            int r = getRowIndex(rowKey);
            DefaultKeyedValues row;
            if (r >= 0) row = rows[r];
            else
            {
                row = new DefaultKeyedValues();
                if (sortRowKeys) { int at = rowKeys.TakeWhile(k => k.CompareTo(rowKey) < 0).Count(); rowKeys.Insert(at, rowKey); rows.Insert(at, row); }
                else { rowKeys.Add(rowKey); rows.Add(row); }
            }
            row.setValue(columnKey, value);
            if (Keys.IndexOf(columnKeys, columnKey) < 0) columnKeys.Add(columnKey);
        }
        public virtual void removeValue(IComparable rowKey, IComparable columnKey)
        {
            setValue(null, rowKey, columnKey);
            int r = getRowIndex(rowKey);
            if (rows[r].getKeys() != null && Enumerable.Range(0, rows[r].getItemCount()).All(i => rows[r].getValue(i) == null)) { rowKeys.RemoveAt(r); rows.RemoveAt(r); }
            int c = getColumnIndex(columnKey);
            if (rows.All(row => row.getIndex(columnKey) < 0 || row.getValue(columnKey) == null))
            {
                foreach (var row in rows) if (row.getIndex(columnKey) >= 0) row.removeValue(columnKey);
                columnKeys.RemoveAt(c);
            }
        }
        public virtual void removeRow(int rowIndex) { rowKeys.RemoveAt(rowIndex); rows.RemoveAt(rowIndex); }
        public virtual void removeRow(IComparable rowKey) { int r = getRowIndex(rowKey); if (r < 0) throw new UnknownKeyException("Unknown key: " + rowKey); removeRow(r); }
        public virtual void removeColumn(int columnIndex) => removeColumn(getColumnKey(columnIndex));
        public virtual void removeColumn(IComparable columnKey)
        {
            int c = getColumnIndex(columnKey);
            if (c < 0) throw new UnknownKeyException("Unknown key: " + columnKey);
            foreach (var row in rows) if (row.getIndex(columnKey) >= 0) row.removeValue(columnKey);
            columnKeys.RemoveAt(c);
        }
        public virtual void clear() { rowKeys.Clear(); columnKeys.Clear(); rows.Clear(); }
        public virtual object clone()
        {
            var c = (DefaultKeyedValues2D)MemberwiseClone();
            c.rowKeys = new(rowKeys); c.columnKeys = new(columnKeys); c.rows = rows.Select(r => (DefaultKeyedValues)r.clone()).ToList();
            return c;
        }
    }

    public partial class UnknownKeyException : java.lang.IllegalArgumentException
    {
        public UnknownKeyException(string message) : base(message) { }
    }
}
