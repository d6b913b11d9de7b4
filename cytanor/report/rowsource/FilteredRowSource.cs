/*
 * Presents another row source through a map from its own row positions to the wrapped source's row
 * indexes, so rows can be dropped, deduplicated, sorted and regrouped without changing the source.
 * Rewind walks the rows once, dropping filtered rows and rows with duplicate sort values, and
 * records in rowIndexes a group-break value for each kept row. CreateGroupIndex builds a nested
 * map from group values to row lists, and LoadGroupIndex flattens that map, or a plain row list,
 * back into rowMap. ApplyRowMap ends each pass: it checks the kept count, installs the new map and
 * packs rowIndexes into rowBytes. MoveTo, next and previous translate the local cursor through
 * rowMap whenever it is in range.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.list;

namespace cytanor.report.rowsource {
    /// <summary>
    /// Row source that exposes a filtered, sorted and grouped subset of the rows of another row source.
    /// </summary>
    [Serializable]
    public class FilteredRowSource : RowSourceBase {
        /// <summary>
        /// Wrapped row source; it receives the translated cursor moves and serves column values.
        /// </summary>
        private readonly IRowSource source;
        /// <summary>
        /// Rows dropped in the current pass; ApplyRowMap subtracts it from lastRowIndex and then
        /// resets it to zero.
        /// </summary>
        private int removedCount;
        /// <summary>
        /// Maps local position to source row index. It starts as the consecutive range given to the
        /// constructor and is replaced by ApplyRowMap, CollectGroups and SetSortOrder.
        /// </summary>
        private IntList rowMap;
        /// <summary>
        /// True only when created by WrapRange; makes CollectGroups build group nodes even when the
        /// view reports no group tree.
        /// </summary>
        private readonly bool forceGroupTree;

        /// <summary>
        /// Returns v itself when the view reports no null rows, so a caller may get back an
        /// unwrapped source; otherwise it wraps all rows, 0 to count-1.
        /// </summary>
        public static IRowSource Wrap(IRowSource v, IReportDataView w) {
            if (!w.HasNullRows()) {
                return v;
            }
            return new FilteredRowSource(v, w, false, 0, v.getRowCount() - 1);
        }

        public static IRowSource WrapRange(IRowSource v, IReportDataView w, int i1, int i2) {
            return new FilteredRowSource(v, w, true, i1, i2);
        }

        /// <summary>
        /// Fills rowMap with i1..i2 inclusive; for example, i1=5 and i2=8 give [5,6,7,8] and
        /// lastRowIndex 3. isSorted and useGroupIndex are taken from the view here and later decide
        /// whether filtering and duplicate removal run.
        /// </summary>
        private FilteredRowSource(IRowSource v, IReportDataView w, bool groupTree, int i1, int i2) {
            removedCount = 0;
            if (v == null) {
                throw new java.lang.RuntimeException("RowSource must be not null");
            }
            source = v;
            int count = i2 - i1 + 1;
            rowMap = new IntList(count);
            for (int k = 0; k < count; k++) {
                rowMap.addElement(i1 + k);
            }
            lastRowIndex = rowMap.size() - 1;
            rowIndex = 0;
            groupData = w;
            rowBytes = new byte[0];
            isSorted = w.HasNullRows();
            useGroupIndex = w.IsSortedRows();
            forceGroupTree = groupTree;
        }

        /// <summary>
        /// Counts a row dropped by the filter or the duplicate check; fieldCount also grows and is
        /// reported in ApplyRowMap's debug message.
        /// </summary>
        private void CountRemoved() {
            fieldCount++;
            removedCount++;
        }

        /// <summary>
        /// Precondition: rowIndexes holds one entry per kept row, in the same order as rows.
        /// Example: 10 rows with 3 removed give lastRowIndex 9-3=6, so rows must hold exactly 7
        /// entries, or a report exception carrying both counts is thrown.
        /// </summary>
        private void ApplyRowMap(IntList rows) {
            if (removedCount != 0) {
                if (BaseUtils.isDebug()) {
                    BaseUtils.debug("[FilterRowSource] grouping and sorting removes " + removedCount + " of " + (lastRowIndex + 1) + " rows. Thereof by filter later " + fieldCount + " rows");
                }
                lastRowIndex -= removedCount;
            }
            if (lastRowIndex + 1 != rows.size()) {
                object[] args = new object[] { java.lang.Integer.valueOf(lastRowIndex + 1), java.lang.Integer.valueOf(rows.size()) };
                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fph, args);
            }
            rowMap = new IntList(rows);
            removedCount = 0;
            // Each group-break value is truncated to a byte, and the first entry is then forced to
            // 1 so the first row always opens a group.
            rowBytes = new byte[rowIndexes.size()];
            for (int k = 0; k < rowIndexes.size(); k++) {
                rowBytes[k] = (byte)rowIndexes.elementAt(k);
            }
            if (rowBytes.Length != 0) {
                rowBytes[0] = 1;
            }
            // Released here; Rewind allocates a new list for the next pass.
            rowIndexes = null;
        }

        private void Swap(IntList rows, int i1, int i2) {
            int temp = rows.elementAt(i1);
            rows.setElementAt(rows.elementAt(i2), i1);
            rows.setElementAt(temp, i2);
        }

        /// <summary>
        /// Stable merge sort by CompareRows: callers pass a clone as src, the list to sort as dest,
        /// and off 0. Ranges under 7 entries are insertion-sorted in dest; larger ranges sort both
        /// halves of src recursively with the roles swapped, then merge into dest. Because
        /// CompareRows moves the cursor, callers reposition with MoveTo afterwards.
        /// </summary>
        private void SortRows(IntList src, IntList dest, int low, int high, int off) {
            int length = high - low;
            if (length < 7) {
                for (int k = low; k < high; k++) {
                    for (int j = k; j > low && CompareRows(dest.elementAt(j - 1), dest.elementAt(j)) > 0; j--) {
                        Swap(dest, j, j - 1);
                    }
                }
                return;
            }
            int destLow = low;
            int destHigh = high;
            low += off;
            high += off;
            int mid = (low + high) >> 1;
            SortRows(dest, src, low, mid, -off);
            SortRows(dest, src, mid, high, -off);
            // If the last entry of the left half is not after the first entry of the right half,
            // the halves are already in order and are copied straight across.
            if (CompareRows(src.elementAt(mid - 1), src.elementAt(mid)) <= 0) {
                for (int k = destLow, p = low; k < destHigh; k++, p++) {
                    dest.setElementAt(src.elementAt(p), k);
                }
                return;
            }
            for (int k = destLow, left = low, right = mid; k < destHigh; k++) {
                // Using <= takes from the left half on ties, which keeps equal rows in their
                // original order.
                if (right >= high || left < mid && CompareRows(src.elementAt(left), src.elementAt(right)) <= 0) {
                    dest.setElementAt(src.elementAt(left++), k);
                } else {
                    dest.setElementAt(src.elementAt(right++), k);
                }
            }
        }

        /// <summary>
        /// Flattens a nested group map depth-first into rows in sorted key order, and on the first
        /// call (nodes == null) empties rowMap so it mirrors that order. For each leaf it writes
        /// group-break values into rowIndexes, and when a tree is built it gives every group node
        /// opened since the previous leaf that leaf's first row as its start. groupLevel is raised
        /// before each recursion and lowered once on return.
        /// </summary>
        private void CollectGroups(java.util.HashMap groups, java.lang.StringBuilder parentText, int level, java.util.ArrayList nodes, IntList rows) {
            if (groupData.IsPrinted()) {
                throw new RowSourceException();
            }
            if (nodes == null) {
                nodes = new java.util.ArrayList(groupData.getGroupCount());
                rowMap = new IntList(lastRowIndex + 1);
            }
            java.util.ArrayList keys = new java.util.ArrayList(groups.size());
            java.util.Iterator it = groups.keySet().iterator();
            while (it.hasNext()) {
                keys.add(it.next());
            }
            if (keys.size() > 1) {
                if (groupData.IsGroupVisible(groupLevel)) {
                    HierarchyNode.BuildHierarchy(keys);
                }
                MergeSort((java.util.ArrayList)keys.clone(), keys, 0, keys.size(), 0);
            }
            bool buildTree = groupData.hasGroupTree() || forceGroupTree;
            for (int k = 0; k < keys.size(); k++) {
                int start = rows.size();
                if (k != 0) {
                    // Only the first key inherits the caller's level, so a row that opens several
                    // nested groups at once is tagged with the outermost level that changes there;
                    // later keys use the current level.
                    level = groupLevel;
                }
                java.lang.StringBuilder text = new java.lang.StringBuilder();
                if (buildTree) {
                    nodes.add(groupData.AppendFormattedValue(keys.get(k), groupLevel, text, parentText));
                }
                object value = groups.get(keys.get(k));
                if (value is java.util.HashMap) {
                    groupLevel++;
                    CollectGroups((java.util.HashMap)value, text, level, nodes, rows);
                    // Removing the processed subgroup is harmless here because the loop iterates
                    // over the copied keys list.
                    groups.remove(keys.get(k));
                } else {
                    IntList groupRows = (IntList)value;
                    int first = rows.size();
                    rows.addAll(groupRows);
                    rowMap.addAll(groupRows);
                    if (buildTree) {
                        for (int n = 0; n < nodes.size(); n++) {
                            object node = nodes.get(n);
                            if (node is cytanor.report.GroupNode2) {
                                cytanor.report.GroupNode2 handle = (cytanor.report.GroupNode2)node;
                                handle.SetStartRow(first);
                                handle.RefreshGroupName(false);
                            } else if (node is cytanor.report.chart.jfree.GroupSortKey) {
                                ((cytanor.report.chart.jfree.GroupSortKey)node).SetGroupLevel(first);
                            }
                        }
                        nodes.clear();
                    }
                    for (int n = 0; n < groupRows.size(); n++) {
                        // The first row of the group gets level+1 and the rest get 0; ApplyRowMap
                        // turns these values into rowBytes.
                        rowIndexes.addElement(n == 0 ? level + 1 : 0);
                    }
                }
                if (keys.get(k) is SummaryKey) {
                    // Only for the very first group does LoadRows also receive the number of rows
                    // left after removals, lastRowIndex - removedCount + 1; for example, 10 rows
                    // with 2 removed give 8.
                    if (k == 0 && start == 0) {
                        groupData.LoadRows(groupLevel, (SummaryKey)keys.get(k), start, rows.size(), true, lastRowIndex - removedCount + 1);
                    } else {
                        groupData.LoadRows(groupLevel, (SummaryKey)keys.get(k), start, rows.size(), false, 0);
                    }
                }
                if (keys.get(k) is HierarchyNode) {
                    HierarchyNode hierarchy = (HierarchyNode)keys.get(k);
                    groupData.ResetRange(groupLevel, hierarchy.ChildCount(), start, rows.size());
                }
            }
            groupLevel--;
        }

        /// <summary>
        /// Positions outside 0..lastRowIndex, such as -1, are passed to the source unmapped instead
        /// of being looked up in rowMap.
        /// </summary>
        public override void MoveTo(int i) {
            rowIndex = i;
            if (rowIndex >= 0 && rowIndex <= lastRowIndex) {
                source.MoveTo(rowMap.elementAt(rowIndex));
            } else {
                source.MoveTo(rowIndex);
            }
        }

        /// <summary>
        /// Linear scan comparing sort values against every kept row, so deduplicating n rows costs
        /// on the order of n squared comparisons.
        /// </summary>
        private bool ContainsDuplicate(int row, IntList rows) {
            if (rows == null || rows.size() == 0) {
                return false;
            }
            for (int k = 0; k < rows.size(); k++) {
                if (HasSameSortValues(row, rows.elementAt(k))) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sorts every leaf row list in place, at each nesting depth; the order of the groups
        /// themselves is set later in CollectGroups.
        /// </summary>
        private void SortGroups(java.util.HashMap groups) {
            java.util.Iterator it = groups.entrySet().iterator();
            while (it.hasNext()) {
                java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                if (entry.getValue() is java.util.HashMap) {
                    SortGroups((java.util.HashMap)entry.getValue());
                }
                if (entry.getValue() is IntList) {
                    IntList rows = (IntList)entry.getValue();
                    if (rows.size() > 1) {
                        SortRows((IntList)rows.clone(), rows, 0, rows.size(), 0);
                    }
                }
            }
        }

        /// <summary>
        /// Compares two rows over the sort fields, skipping summary type 2, and returns the first
        /// nonzero result. It reads the values by moving the cursor to each row, so the caller's
        /// position is lost.
        /// </summary>
        private int CompareRows(int first, int second) {
            CollatingComparer comparer = GetComparer();
            for (int k = 0; k < sortFieldCount; k++) {
                int type = groupData.GetSummaryType(k);
                if (type == 2) {
                    continue;
                }
                MoveTo(first);
                object firstValue = groupData.GetSummaryValue(k);
                MoveTo(second);
                object secondValue = groupData.GetSummaryValue(k);
                int result = comparer.CompareWeightedCached(firstValue, secondValue, type);
                if (result != 0) {
                    return result;
                }
            }
            return 0;
        }

        public override bool next() {
            // The test uses the index before the increment: with lastRowIndex 4, a call at
            // rowIndex 4 returns false and leaves rowIndex at 5.
            bool hasNext = rowIndex++ < lastRowIndex;
            if (rowIndex >= 0 && rowIndex <= lastRowIndex) {
                source.MoveTo(rowMap.elementAt(rowIndex));
            } else {
                source.MoveTo(rowIndex);
            }
            return hasNext;
        }

        public override bool previous() {
            // At rowIndex 0 this returns false and leaves the cursor at -1, outside the mapped
            // range.
            bool hasPrevious = rowIndex-- > 0;
            if (rowIndex >= 0 && rowIndex <= lastRowIndex) {
                source.MoveTo(rowMap.elementAt(rowIndex));
            } else {
                source.MoveTo(rowIndex);
            }
            return hasPrevious;
        }

        public override int GetVisibleRowCount() {
            return source.GetVisibleRowCount();
        }

        public override int getRowCount() {
            return rowMap.size();
        }

        /// <summary>
        /// Returns null while the cursor is before the first row or after the last.
        /// </summary>
        public override object getObject(int i) {
            if (rowIndex >= 0 && rowIndex <= lastRowIndex) {
                return source.getObject(i);
            }
            return null;
        }

        public override bool TryAdvance() {
            // An empty wrapped source stops advancing before the base logic runs.
            if (groupData != null && source.getRowCount() == 0) {
                return false;
            }
            return base.TryAdvance();
        }

        /// <summary>
        /// Scans every row from position 0 and builds a tree of HashMaps keyed by group value,
        /// groupCount levels deep, whose leaves are IntLists of source row indexes. Filtered rows,
        /// duplicate rows, and rows with a missing group value under sort order 3 (or 4 when
        /// cached) are counted in removedCount instead of being placed.
        /// </summary>
        protected internal override java.util.HashMap CreateGroupIndex() {
            if (groupCount == 0) {
                return null;
            }
            java.util.HashMap root = new java.util.HashMap();
            MoveTo(0);
            do {
                if (isSorted && groupData.IsFiltered()) {
                    CountRemoved();
                } else {
                    java.util.HashMap current = root;
                    for (int k = 0; k < groupCount; k++) {
                        object value = groupData.GetValueAt(false, k);
                        // A missing value under these sort orders drops the row; isGrouped tells
                        // LoadGroupIndex that empty groups may be left behind and must be pruned.
                        if (value == null && (groupData.GetSortOrder(k) == 3 || groupData.GetSortOrder(k) == 4 && groupData.IsCached())) {
                            removedCount++;
                            isGrouped = true;
                            break;
                        }
                        object entry = current.get(value);
                        if (entry != null) {
                            if (entry is IntList) {
                                IntList groupRows = (IntList)entry;
                                if (useGroupIndex && ContainsDuplicate(rowIndex, groupRows)) {
                                    removedCount++;
                                    break;
                                }
                                groupRows.addElement(rowMap.elementAt(rowIndex));
                                break;
                            }
                            current = (java.util.HashMap)entry;
                        } else {
                            // Creates the rest of the path for a new combination of values. A row
                            // dropped partway leaves its already-created maps empty, and
                            // RemoveEmptyGroups clears them later.
                            for (int j = k; j < groupCount; j++) {
                                object key = groupData.GetValueAt(false, j);
                                if ((key == EmptyMarker.instance || key == null) && (groupData.GetSortOrder(j) == 3 || groupData.GetSortOrder(j) == 4 && groupData.IsCached())) {
                                    removedCount++;
                                    isGrouped = true;
                                    break;
                                }
                                if (j == groupCount - 1) {
                                    IntList newRows = new IntList(1);
                                    newRows.addElement(rowMap.elementAt(rowIndex));
                                    current.put(key, newRows);
                                    break;
                                }
                                java.util.HashMap child = new java.util.HashMap();
                                current.put(key, child);
                                current = child;
                            }
                            break;
                        }
                    }
                }
            } while (next());
            MoveTo(0);
            return root;
        }

        /// <summary>
        /// Turns the group tree, or a plain scan when there is no tree, into the final rowMap. With
        /// a tree: prune empty groups, sort leaf rows, flatten with CollectGroups, then apply. With
        /// no tree but with filtering, sorting or deduplication: keep surviving rows with no group
        /// breaks, sort them, then apply. Otherwise every row stays and only the first is marked.
        /// </summary>
        protected internal override void LoadGroupIndex(java.util.HashMap groups) {
            MoveTo(0);
            if (groups != null) {
                if (isGrouped) {
                    ArrayRowSource.RemoveEmptyGroups(groups);
                }
                if (sortFieldCount != 0) {
                    SortGroups(groups);
                }
                IntList rows = new IntList();
                CollectGroups(groups, null, -1, null, rows);
                ApplyRowMap(rows);
                // The map is emptied after flattening, so a second call with it would find no
                // groups.
                groups.clear();
            } else if (isSorted || sortFieldCount != 0 || useGroupIndex) {
                IntList rows = new IntList(lastRowIndex + 1);
                do {
                    if (isSorted && groupData.IsFiltered() || useGroupIndex && ContainsDuplicate(rowIndex, rows)) {
                        CountRemoved();
                    } else {
                        rows.addElement(rowMap.elementAt(rowIndex));
                        rowIndexes.addElement(0);
                    }
                } while (next());
                if (rows.size() > 1 && sortFieldCount != 0) {
                    SortRows((IntList)rows.clone(), rows, 0, rows.size(), 0);
                }
                ApplyRowMap(rows);
            } else {
                lastRowIndex = rowMap.size() - 1;
                removedCount = 0;
                // All entries are zero except the first, giving one run of rows with no group
                // breaks.
                rowBytes = new byte[rowMap.size()];
                if (rowBytes.Length > 0) {
                    rowBytes[0] = 1;
                }
                rowIndexes = null;
            }
            MoveTo(0);
        }

        /// <summary>
        /// removed must be sorted ascending for binarySearch. rowMap entries are removed by position,
        /// in the same way as rowBytes.
        /// </summary>
        public override void SetSortOrder(int[] removed) {
            // removed must also hold distinct positions below rowBytes.Length, since the new array
            // is sized by its length. Example: rowMap [4,7,9,12] with removed [1,3] becomes [4,9]
            // and lastRowIndex 1; rowBytes loses the same positions and its first entry is reset
            // to 1.
            byte[] bytes = new byte[rowBytes.Length - removed.Length];
            int count = 0;
            for (int k = 0; k < rowBytes.Length; k++) {
                if (java.util.Arrays.binarySearch(removed, k) < 0) {
                    bytes[count++] = rowBytes[k];
                }
            }
            rowBytes = bytes;
            if (rowBytes.Length > 0) {
                rowBytes[0] = 1;
            }
            IntList rows = new IntList(rowMap.size());
            for (int k = 0; k < rowMap.size(); k++) {
                if (java.util.Arrays.binarySearch(removed, k) < 0) {
                    rows.addElement(rowMap.elementAt(k));
                }
            }
            rowMap = rows;
            lastRowIndex = rowMap.size() - 1;
        }

        /// <summary>
        /// Runs the first pass: drops filtered rows and, when useGroupIndex is set, rows whose sort
        /// values match a row already kept, and stores a group-break value for each kept row. It
        /// returns early, changing nothing, when the view is missing or there are no rows.
        /// </summary>
        public override void Rewind() {
            if (groupData == null) {
                BaseUtils.warning("Renderer may not have been initialized");
                return;
            }
            if (source.getRowCount() == 0 || rowMap.size() == 0) {
                BaseUtils.warning("RowSource is empty");
                return;
            }
            groupCount = groupData.getGroupCount();
            Fields fields = groupData.GetColumnMetadata().getFields();
            sortFieldCount = fields.getSortFieldsCount();
            rowIndexes = new IntList(rowMap.size());
            IntList rows = new IntList(rowMap.size());
            MoveTo(0);
            bool found = false;
            // Skips leading filtered rows to find the first kept row; if every row is filtered,
            // rows stays empty and ApplyRowMap ends with lastRowIndex -1.
            while (!found && rowIndex < rowMap.size()) {
                if (isSorted && groupData.IsFiltered()) {
                    CountRemoved();
                    MoveTo(rowIndex + 1);
                } else {
                    found = true;
                    rows.addElement(rowMap.elementAt(rowIndex));
                    // For a group tree, builds the first row's group condition text, joining
                    // levels with " AND ", and refreshes the name of each level's node.
                    if (groupData.hasGroupTree()) {
                        java.lang.StringBuilder text = new java.lang.StringBuilder();
                        for (int k = 0; k < groupCount; k++) {
                            object value = groupData.GetValueAt(false, k);
                            if (text.length() != 0) {
                                text.append(" AND ");
                            }
                            groupData.AppendValue(value, k, text);
                            groupData.BuildValueText(k, text, false, null).RefreshGroupName(false);
                        }
                    }
                }
            }
            if (rows.size() != 0) {
                rowIndexes.addElement(1);
            }
            bool atEnd = false;
            if (useGroupIndex) {
                // Sort field indexes are loaded before the duplicate checks, which compare rows by
                // their sort values.
                sortFieldIndexes = groupData.GetSortIndexes();
            }
            int last = rowIndex;
            while (last < rowMap.size() - 1) {
                MoveTo(rowIndex + 1);
                // atEnd stops the scan when the last row itself is dropped, so no row past the end
                // is added.
                while (!atEnd && (isSorted && groupData.IsFiltered() || useGroupIndex && ContainsDuplicate(rowIndex, rows))) {
                    CountRemoved();
                    if (rowIndex < rowMap.size() - 1) {
                        MoveTo(rowIndex + 1);
                    } else {
                        atEnd = true;
                    }
                }
                if (atEnd) {
                    break;
                }
                rows.addElement(rowMap.elementAt(rowIndex));
                // CountMatchingGroups compares this row with the previous kept row (last); the
                // result is stored as an absolute value, so -2 becomes 2.
                int matching = CountMatchingGroups(last, rowIndex);
                rowIndexes.addElement(matching <= 0 ? -matching : matching);
                last = rowIndex;
            }
            // The cursor is reset through the old map before ApplyRowMap installs the new one.
            MoveTo(0);
            ApplyRowMap(rows);
        }

        public override cytanor.report.list.DatabaseFieldList GetColumnInfo() {
            return source.GetColumnInfo();
        }

        public override void close() {
            // Closing the wrapper closes the wrapped source as well.
            if (source != null) {
                source.close();
            }
        }

        /// <summary>
        /// Deserialization constructor; it hands everything to the base constructor.
        /// </summary>
        protected FilteredRowSource(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
