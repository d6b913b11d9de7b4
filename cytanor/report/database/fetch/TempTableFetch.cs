using java.util;
using cytanor.report.list;
using cytanor.report.rowsource;

namespace cytanor.report.database.fetch
{
    /// <summary>
    /// The rows one data factory delivered for a node of the fetch tree, kept until they are joined
    /// with the rows of the neighbouring nodes. Each temp table knows its columns (the report
    /// fields, in result set order) and whether the rows still need the report's record selection,
    /// sort and distinct step, which the row processor does once the last join is made.
    /// </summary>
    public class TempTableFetch : java.lang.Object
    {
        private readonly ReportRowProcessor rowProcessor;

        private readonly ArrayList selectedColumns;

        private ArrayList rows;

        /// <summary>
        /// Set instead of <see cref="rows"/> when the final table is read from the database while
        /// the report renders.
        /// </summary>
        private IRowSource bufferedRows;

        private bool filterRequired;

        private bool sortRequired;

        private bool distinctRequired;

        private TempTableFetch(ReportRowProcessor rowProcessor, List selectedColumns, bool filterRequired, bool sortRequired, bool distinctRequired)
        {
            this.rowProcessor = rowProcessor;
            this.selectedColumns = new ArrayList(selectedColumns);
            this.filterRequired = filterRequired;
            this.sortRequired = sortRequired;
            this.distinctRequired = distinctRequired;
        }

        /// <summary>
        /// Takes the rows of a data factory's result: read at once with the product's row reader,
        /// or, for the final table when the report buffers rows, handed on as a buffered row source.
        /// The result set is closed once it was read.
        /// </summary>
        public static TempTableFetch Create(ReportRowProcessor rowProcessor, List selectedColumns, bool filterRequired, bool sortRequired, bool distinctRequired, DatabaseFieldList requiredColumns, TableData data, bool bufferRows)
        {
            TempTableFetch table = new TempTableFetch(rowProcessor, selectedColumns, filterRequired, sortRequired, distinctRequired);
            java.sql.ResultSet rs = data.getData();
            if (bufferRows)
            {
                table.bufferedRows = BufferRowSources.CreateBufferedRowSource(rs, rs.getStatement(), rowProcessor.GetColumnMetadata(), requiredColumns);
                return table;
            }
            table.rows = new ArrayList();
            try
            {
                // The reader lines the view's fields up with the result set's columns: while the fetch runs,
                // those are this fetch's selected columns.
                rowProcessor.SetFields(selectedColumns);
                RowReader reader = new RowReader(rs, rowProcessor, requiredColumns);
                while (rs.next())
                {
                    table.rows.add(reader.ReadRow(rs));
                }
            }
            finally
            {
                data.close();
            }
            return table;
        }

        public virtual List GetSelectedColumns()
        {
            return selectedColumns;
        }

        /// <summary>
        /// The joined rows, with the row processor told which of record selection, sort and distinct
        /// it still has to do.
        /// </summary>
        public virtual IRowSource GetRowSource()
        {
            rowProcessor.SetFilterEnabled(filterRequired);
            rowProcessor.SetSortEnabled(sortRequired);
            rowProcessor.SetDistinctRows(distinctRequired);
            if (bufferedRows != null)
            {
                return bufferedRows;
            }
            return new ArrayRowSource((object[][])rows.toArray(new object[rows.size()][]), rowProcessor);
        }

        /// <summary>
        /// Joins the child's rows into this table by the join's conditions (source columns here,
        /// target columns in the child; link types 1 =, 2 &gt;, 3 &gt;=, 4 &lt;, 5 &lt;=, 6 &lt;&gt;).
        /// Join type 21 keeps matched pairs only, 23 (left outer) also keeps this table's rows
        /// without a match, 22 (right outer) the child's, 24 (full outer) both; the missing side is
        /// null. A null value matches nothing. The columns become this table's followed by the
        /// child's. The whole join is made at once, so a required merge needs nothing more.
        /// </summary>
        public virtual void Merge(TempTableFetch child, Join join, ReportRowProcessor processor, bool mergeRequired)
        {
            int conditions = join.getConditionCount();
            int[] sourceIndexes = new int[conditions];
            int[] targetIndexes = new int[conditions];
            DatabaseField[] sourceFields = join.getConditionSourceFields();
            DatabaseField[] targetFields = join.getConditionTargetFields();
            for (int i = 0; i < conditions; i++)
            {
                sourceIndexes[i] = IndexOf(selectedColumns, sourceFields[i]);
                targetIndexes[i] = IndexOf(child.selectedColumns, targetFields[i]);
            }
            int joinType = join.getJoinType();
            bool keepOwn = joinType == DatabaseTables.JOINTYPE_LEFT_OUTER || joinType == DatabaseTables.JOINTYPE_FULL_OUTER;
            bool keepChild = joinType == DatabaseTables.JOINTYPE_RIGHT_OUTER || joinType == DatabaseTables.JOINTYPE_FULL_OUTER;
            int ownWidth = selectedColumns.size();
            int childWidth = child.selectedColumns.size();
            bool[] childMatched = new bool[child.rows.size()];
            ArrayList joined = new ArrayList();
            for (int p = 0; p < rows.size(); p++)
            {
                object[] own = (object[])rows.get(p);
                bool matched = false;
                for (int c = 0; c < child.rows.size(); c++)
                {
                    object[] other = (object[])child.rows.get(c);
                    if (Matches(own, other, sourceIndexes, targetIndexes, join))
                    {
                        joined.add(Concat(own, ownWidth, other, childWidth));
                        childMatched[c] = true;
                        matched = true;
                    }
                }
                if (!matched && keepOwn)
                {
                    joined.add(Concat(own, ownWidth, null, childWidth));
                }
            }
            if (keepChild)
            {
                for (int c = 0; c < child.rows.size(); c++)
                {
                    if (!childMatched[c])
                    {
                        joined.add(Concat(null, ownWidth, (object[])child.rows.get(c), childWidth));
                    }
                }
            }
            rows = joined;
            selectedColumns.addAll(child.selectedColumns);
            filterRequired |= child.filterRequired;
            sortRequired |= child.sortRequired;
            distinctRequired |= child.distinctRequired;
        }

        private static bool Matches(object[] own, object[] other, int[] sourceIndexes, int[] targetIndexes, Join join)
        {
            for (int i = 0; i < sourceIndexes.Length; i++)
            {
                object a = own[sourceIndexes[i]];
                object b = other[targetIndexes[i]];
                if (a == null || b == null)
                {
                    return false;
                }
                int cmp = CollatingComparer.CompareWeighted(a, b, 0);
                bool ok;
                switch (join.getConditionLinkType(i))
                {
                    case DatabaseTables.JOINLINK_GREATER_THAN:
                        ok = cmp > 0;
                        break;
                    case DatabaseTables.JOINLINK_GREATER_EQUALS_THAN:
                        ok = cmp >= 0;
                        break;
                    case DatabaseTables.JOINLINK_LESS_THAN:
                        ok = cmp < 0;
                        break;
                    case DatabaseTables.JOINLINK_LESS_EQUALS_THAN:
                        ok = cmp <= 0;
                        break;
                    case DatabaseTables.JOINLINK_NOT_EQUALS:
                        ok = cmp != 0;
                        break;
                    default:
                        ok = cmp == 0;
                        break;
                }
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        private static object[] Concat(object[] own, int ownWidth, object[] other, int otherWidth)
        {
            object[] row = new object[ownWidth + otherWidth];
            if (own != null)
            {
                System.Array.Copy(own, 0, row, 0, System.Math.Min(own.Length, ownWidth));
            }
            if (other != null)
            {
                System.Array.Copy(other, 0, row, ownWidth, System.Math.Min(other.Length, otherWidth));
            }
            return row;
        }

        /// <summary>
        /// The column of the field: the same field object, else the first field of that name.
        /// </summary>
        private static int IndexOf(List columns, Field field)
        {
            int index = columns.indexOf(field);
            if (index >= 0)
            {
                return index;
            }
            for (int i = 0; i < columns.size(); i++)
            {
                if (((Field)columns.get(i)).getName().Equals(field.getName()))
                {
                    return i;
                }
            }
            throw new java.lang.IllegalStateException("Join column not fetched: " + field.getName());
        }
    }
}
