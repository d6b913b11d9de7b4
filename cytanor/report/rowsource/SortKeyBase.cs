namespace cytanor.report.rowsource
{
    /// <summary>
    /// A value that sorts and groups by its own rules (date periods, text, summary ranks, original
    /// order): the collating comparer hands comparisons with it to <see cref="CompareValue"/>.
    /// </summary>
    public abstract class SortKeyBase : java.lang.Object, java.lang.Comparable
    {
        /// <summary>
        /// Compares this key with another value for the given sort order (one of SortField's order
        /// constants); negative when this key comes first.
        /// </summary>
        public abstract int CompareValue(object obj, int sortOrder);

        public abstract object GetKeyValue();

        /// <summary>Keys compare in ascending order (sort order 0) unless a subclass decides otherwise.</summary>
        public virtual int compareTo(object that)
        {
            return CompareValue(that, 0);
        }

        int System.IComparable.CompareTo(object that) => compareTo(that);

        /// <summary>
        /// The sign an ascending comparison gets for a sort order: -1 for the descending orders
        /// (SortField.DESCENDING_ORDER, DESCENDING_ALPHA_NUMERIC_ORDER), else 1.
        /// </summary>
        public static int MapCompareResult(int sortOrder)
        {
            return (sortOrder == 1 || sortOrder == 17) ? -1 : 1;
        }
    }
}
