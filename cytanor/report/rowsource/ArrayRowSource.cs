/*
 * Serves report rows from an in-memory object[][] table, one inner array per row, and reorders it
 * in place for filtering, duplicate removal, grouping and sorting. The constructor stores the
 * table and can replace nulls with type defaults. Grouping runs as CreateGroupIndex, then
 * LoadGroupIndex. CreateGroupIndex builds a nested HashMap tree whose leaves are row lists.
 * LoadGroupIndex prunes and sorts that tree, then FlattenGroups writes the rows back in group
 * order. ApplyRows then installs the result and packs one group-start marker per row into
 * rowBytes. All steps share the cursor rowIndex, which next() and previous() advance.
 */
using System;
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.i18n;
using cytanor.report.list;
using java.lang;
using java.util;

namespace cytanor.report.rowsource
{
	[Serializable]
	public class ArrayRowSource : RowSourceBase
	{
		/// <summary>
		/// The row table, referenced and changed in place; slots are set to null while their rows
		/// wait in temporary lists and are refilled by ApplyRows.
		/// </summary>
		private object[][] rows;

		/// <summary>
		/// Rows dropped since the last ApplyRows, which shrinks the table by this amount and then
		/// resets it to 0.
		/// </summary>
		private int removedCount;

		/// <summary>
		/// Starts with no rows and no markers; lastRowIndex -1 makes next() return false at once.
		/// </summary>
		public ArrayRowSource()
		{
			rows = new object[0][];
			lastRowIndex = -1;
			rowIndex = 0;
			rowBytes = new byte[0];
		}

		/// <summary>
		/// The table is kept only when it is non-null, has rows and its first row is non-null;
		/// otherwise an empty table is used. dataView is dereferenced, so it must not be null.
		/// </summary>
		public ArrayRowSource(object[][] data, IReportDataView dataView)
		{
			if (data != null && data.Length > 0 && data[0] != null)
			{
				rows = data;
			}
			else
			{
				rows = new object[0][];
			}
			lastRowIndex = rows.Length - 1;
			groupData = dataView;
			rowIndex = 0;
			rowBytes = new byte[0];
			isSorted = dataView.HasNullRows();
			useGroupIndex = dataView.IsSortedRows();
			try
			{
				// When the report property is set, each null cell is replaced according to its
				// column type code. Codes not listed in the switch leave the null. A
				// ReportException thrown during this pass is swallowed, so any cells already
				// replaced stay replaced.
				if (dataView.getEngine().getReportProperties().isConvertNullValuesToDefault())
				{
					object[][] allRows = rows;
					int rowCount = allRows.Length;
					int i = 0;
					while (i < rowCount)
					{
						object[] row = allRows[i];
						int column = 0;
						while (column < row.Length)
						{
							if (row[column] == null)
							{
								switch (dataView.getColumnType(column))
								{
								case 6:
									row[column] = Integer.valueOf(0);
									break;
								case 7:
									row[column] = Integer.valueOf(0);
									break;
								case 8:
									row[column] = java.lang.Boolean.FALSE;
									break;
								case 11:
									row[column] = "";
									break;
								case 14:
									row[column] = new byte[0];
									break;
								}
							}
							column++;
						}
						i++;
					}
				}
			}
			catch (ReportException)
			{
			}
		}

		/// <summary>
		/// Returns the length of the first row, or 0 when there is no first row.
		/// </summary>
		public override int GetVisibleRowCount()
		{
			if (rows.Length == 0 || rows[0] == null)
			{
				return 0;
			}
			return rows[0].Length;
		}

		/// <summary>
		/// Returns with a warning, not an exception, when no data view is set or the table is
		/// empty. The first loop drops leading rows that fail the filter and keeps the first one
		/// that passes.
		/// </summary>
		public override void Rewind()
		{
			if (groupData == null)
			{
				BaseUtils.warning("Renderer may not have been initialized");
				return;
			}
			if (rows.Length == 0)
			{
				BaseUtils.warning("Object[][] data is empty");
				return;
			}
			if (groupData.IsPrinted())
			{
				throw new RowSourceException();
			}
			groupCount = groupData.getGroupCount();
			Fields fields = groupData.GetColumnMetadata().getFields();
			sortFieldCount = fields.getSortFieldsCount();
			rowIndexes = new IntList(rows.Length);
			ArrayList keptRows = new ArrayList(rows.Length);
			rowIndex = 0;
			bool found = false;
			while (!found && rowIndex < rows.Length)
			{
				if (isSorted && groupData.IsFiltered())
				{
					RemoveRow(rowIndex);
					rowIndex++;
					continue;
				}
				found = true;
				keptRows.add(rows[rowIndex]);
				if (groupData.hasGroupTree())
				{
					StringBuilder groupText = new StringBuilder();
					for (int i = 0; i < groupCount; i++)
					{
						object value = groupData.GetValueAt(false, i);
						if (groupText.length() != 0)
						{
							groupText.append(" AND ");
						}
						groupData.AppendValue(value, i, groupText);
						groupData.BuildValueText(i, groupText, false, null).RefreshGroupName(false);
					}
				}
			}
			if (keptRows.size() != 0)
			{
				// The kept first row always gets marker 1.
				rowIndexes.addElement(1);
			}
			bool atEnd = false;
			if (useGroupIndex)
			{
				sortFieldIndexes = groupData.GetSortIndexes();
			}
			int previousRow = rowIndex;
			// Each later kept row gets the absolute value of CountMatchingGroups for it and its
			// predecessor. The predecessor's slot is then nulled, because keptRows now holds that
			// row.
			while (previousRow < rows.Length - 1)
			{
				MoveTo(GetColumnCount() + 1);
				while (!atEnd && ((isSorted && groupData.IsFiltered()) || (useGroupIndex && IsDuplicateRow(rowIndex, keptRows))))
				{
					RemoveRow(rowIndex);
					if (rowIndex < rows.Length - 1)
					{
						rowIndex++;
					}
					else
					{
						atEnd = true;
					}
				}
				if (atEnd)
				{
					break;
				}
				keptRows.add(rows[rowIndex]);
				int matching = CountMatchingGroups(previousRow, rowIndex);
				rowIndexes.addElement((matching <= 0) ? (-matching) : matching);
				rows[previousRow] = null;
				previousRow = rowIndex;
			}
			rowIndex = 0;
			ApplyRows(keptRows);
		}

		public override void MoveTo(int i)
		{
			rowIndex = i;
		}

		/// <summary>
		/// Returns null instead of throwing when the cursor or the column index is out of range.
		/// </summary>
		public override object getObject(int i)
		{
			if (rowIndex < 0 || rowIndex >= rows.Length)
			{
				return null;
			}
			object[] row = rows[rowIndex];
			if (i < 0 || i >= row.Length)
			{
				return null;
			}
			return row[i];
		}

		public override int getRowCount()
		{
			return rows.Length;
		}

		/// <summary>
		/// Post-increments the cursor, so it returns true while the old position was before
		/// lastRowIndex. With lastRowIndex 2, calls from 0 return true, true, false, and a do/while
		/// loop visits rows 0, 1 and 2.
		/// </summary>
		public override bool next()
		{
			return rowIndex++ < lastRowIndex;
		}

		public override bool previous()
		{
			return 0 < rowIndex--;
		}

		/// <summary>
		/// Drops the given row positions from both rowBytes and the table. Arrays.binarySearch
		/// requires removedIndexes to be sorted ascending. When every marker is removed, the table
		/// is emptied.
		/// </summary>
		public override void SetSortOrder(int[] removedIndexes)
		{
			if (rowBytes.Length == removedIndexes.Length)
			{
				rows = new object[0][];
				rowBytes = new byte[0];
				lastRowIndex = 0;
				return;
			}
			// Example: five rows, removedIndexes {1,3}. Three rows remain, taken from sources 0, 2
			// and 4, and the first marker is forced back to 1.
			byte[] newBytes = new byte[rowBytes.Length - removedIndexes.Length];
			int source = 0;
			int target = 0;
			while (source < rowBytes.Length)
			{
				if (Arrays.binarySearch(removedIndexes, source) < 0)
				{
					newBytes[target++] = rowBytes[source];
				}
				source++;
			}
			rowBytes = newBytes;
			rowBytes[0] = 1;
			object[][] newRows = new object[rows.Length - removedIndexes.Length][];
			int columnCount = rows[0].Length;
			for (int i = 0; i < newRows.Length; i++)
			{
				newRows[i] = new object[columnCount];
			}
			int rowTarget = 0;
			int rowSource = 0;
			while (rowSource < rows.Length)
			{
				if (Arrays.binarySearch(removedIndexes, rowSource) < 0)
				{
					newRows[rowTarget++] = rows[rowSource];
					rows[rowSource] = null;
				}
				rowSource++;
			}
			rows = newRows;
			lastRowIndex = rows.Length - 1;
		}

		/// <summary>
		/// Returns true when row i equals any non-empty row in keptRows by AreRowsEqual. A nulled
		/// slot, a null list or an empty list counts as no duplicate. Each check is a linear scan.
		/// </summary>
		private bool IsDuplicateRow(int i, ArrayList keptRows)
		{
			object[] row = rows[i];
			if (row == null || keptRows == null || keptRows.size() == 0)
			{
				return false;
			}
			int index = 0;
			while (index < keptRows.size())
			{
				object[] other = (object[])keptRows.get(index);
				if (other != null && other.Length != 0 && AreRowsEqual(row, other))
				{
					return true;
				}
				index++;
			}
			return false;
		}

		/// <summary>
		/// Walks the group tree depth first and appends the rows of each leaf to orderedRows in
		/// sorted key order. groupLevel is raised before each descent and lowered once at the end
		/// of every call, so it tracks the current depth.
		/// </summary>
		private void FlattenGroups(HashMap groups, StringBuilder parentText, int level, ArrayList pendingNodes, ArrayList orderedRows)
		{
			if (groupData.IsPrinted())
			{
				throw new RowSourceException();
			}
			if (pendingNodes == null)
			{
				pendingNodes = new ArrayList(groupData.getGroupCount());
			}
			ArrayList keys = new ArrayList(groups.size());
			Iterator iterator = groups.keySet().iterator();
			while (iterator.hasNext())
			{
				keys.add(iterator.next());
			}
			if (keys.size() > 1)
			{
				if (groupData.IsGroupVisible(groupLevel))
				{
					HierarchyNode.BuildHierarchy(keys);
				}
				// MergeSort reads from a clone and writes the sorted order into keys.
				MergeSort((ArrayList)keys.clone(), keys, 0, keys.size(), 0);
			}
			bool hasGroupTree = groupData.hasGroupTree();
			for (int j = 0; j < keys.size(); j++)
			{
				int startRow = orderedRows.size();
				// Only the first key of a map keeps the level passed in by the caller; later
				// siblings use the current groupLevel. That value is stored as level+1 on the
				// first row of the leaf.
				if (j != 0)
				{
					level = groupLevel;
				}
				StringBuilder groupText = new StringBuilder();
				if (hasGroupTree)
				{
					// Nodes gathered on the way down stay pending until a leaf is reached. Each
					// then receives that leaf's first row position as its start row.
					object node = groupData.AppendFormattedValue(keys.get(j), groupLevel, groupText, parentText);
					pendingNodes.add(node);
				}
				object value = groups.get(keys.get(j));
				if (value is HashMap)
				{
					groupLevel++;
					FlattenGroups((HashMap)value, groupText, level, pendingNodes, orderedRows);
					groups.remove(keys.get(j));
				}
				else
				{
					int offset = orderedRows.size();
					ArrayList groupRows = (ArrayList)value;
					orderedRows.addAll(groupRows);
					object[] groupArray = groupRows.toArray();
					// The leaf's rows are also copied into the table at the same offset, so
					// rowIndex can address them while the group nodes refresh.
					java.lang.System.arraycopy(groupArray, 0, rows, offset, groupArray.Length);
					if (hasGroupTree)
					{
						rowIndex = offset;
						for (int k = 0; k < pendingNodes.size(); k++)
						{
							GroupNode2 groupNode = (GroupNode2)pendingNodes.get(k);
							groupNode.SetStartRow(offset);
							groupNode.RefreshGroupName(false);
						}
						pendingNodes.clear();
					}
					for (int k = 0; k < groupRows.size(); k++)
					{
						if (k == 0)
						{
							rowIndexes.addElement(level + 1);
						}
						else
						{
							rowIndexes.addElement(0);
						}
					}
				}
				// The first key of a walk that starts at row 0 gets a range reaching lastRowIndex
				// - removedCount + 1. Every other key passes false and 0.
				if (keys.get(j) is SummaryKey)
				{
					if (j == 0 && startRow == 0)
					{
						groupData.LoadRows(groupLevel, (SummaryKey)keys.get(j), startRow, orderedRows.size(), true, lastRowIndex - removedCount + 1);
					}
					else
					{
						groupData.LoadRows(groupLevel, (SummaryKey)keys.get(j), startRow, orderedRows.size(), false, 0);
					}
				}
				if (keys.get(j) is HierarchyNode)
				{
					HierarchyNode hierarchyNode = (HierarchyNode)keys.get(j);
					groupData.ResetRange(groupLevel, hierarchyNode.ChildCount(), startRow, orderedRows.size());
				}
			}
			groupLevel--;
		}

		/// <summary>
		/// Puts the two rows into table slots 0 and 1 and moves rowIndex between them around each
		/// GetSummaryValue call. Returns the first non-zero weighted comparison over the sort
		/// fields and skips summary type 2. Slots 0 and 1 are overwritten.
		/// </summary>
		private int CompareRows(object[] first, object[] second)
		{
			rows[0] = first;
			rows[1] = second;
			CollatingComparer comparer = GetComparer();
			for (int i = 0; i < sortFieldCount; i++)
			{
				int summaryType = groupData.GetSummaryType(i);
				if (summaryType == 2)
				{
					continue;
				}
				rowIndex = 0;
				object firstValue = groupData.GetSummaryValue(i);
				rowIndex = 1;
				object secondValue = groupData.GetSummaryValue(i);
				int result = comparer.CompareWeightedCached(firstValue, secondValue, summaryType);
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		}

		/// <summary>
		/// Removes every submap that becomes empty and returns true only when this map ends up
		/// empty. It returns false as soon as it meets a leaf list, without pruning further.
		/// Example: {a:{}, b:{c:[row]}} removes a, keeps b and returns false.
		/// </summary>
		internal static bool RemoveEmptyGroups(HashMap groups)
		{
			Iterator iterator = groups.entrySet().iterator();
			ArrayList emptyKeys = new ArrayList(groups.size());
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				if (!(entry.getValue() is HashMap))
				{
					return false;
				}
				HashMap subGroups = (HashMap)entry.getValue();
				if (RemoveEmptyGroups(subGroups))
				{
					emptyKeys.add(entry.getKey());
				}
			}
			for (int i = 0; i < emptyKeys.size(); i++)
			{
				groups.remove(emptyKeys.get(i));
			}
			if (groups.isEmpty())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sorts every leaf list with more than one row in place, at any depth.
		/// </summary>
		private void SortGroups(HashMap groups)
		{
			Iterator iterator = groups.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				if (entry.getValue() is HashMap)
				{
					SortGroups((HashMap)entry.getValue());
				}
				if (entry.getValue() is ArrayList)
				{
					ArrayList groupRows = (ArrayList)entry.getValue();
					if (groupRows.size() > 1)
					{
						MergeSort((ArrayList)groupRows.clone(), groupRows, 0, groupRows.size(), 0);
					}
				}
			}
		}

		/// <summary>
		/// Besides the removal count, raises fieldCount, which the debug message reports
		/// separately.
		/// </summary>
		private void RemoveRow(int i)
		{
			fieldCount++;
			rows[i] = null;
			removedCount++;
		}

		/// <summary>
		/// Shrinks the table by removedCount and requires it to match orderedRows exactly; a
		/// mismatch throws. Example: lastRowIndex 9 with removedCount 3 leaves 7 slots, so
		/// orderedRows must hold 7 rows.
		/// </summary>
		private void ApplyRows(ArrayList orderedRows)
		{
			int target = 0;
			if (removedCount != 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("[ArrayRowSource] grouping and sorting removes ").append(removedCount).append(" of ").append(lastRowIndex + 1)
						.append(" rows. Thereof by filter later ")
						.append(fieldCount)
						.append(" rows")
						.toString());
				}
				lastRowIndex -= removedCount;
				rows = new object[lastRowIndex + 1][];
			}
			if (rows.Length != orderedRows.size())
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fpl, new object[2]
				{
					Integer.valueOf(rows.Length),
					Integer.valueOf(orderedRows.size())
				});
			}
			for (int i = 0; i < orderedRows.size(); i++)
			{
				if (groupData.IsPrinted())
				{
					throw new RowSourceException();
				}
				rows[target++] = (object[])orderedRows.get(i);
			}
			removedCount = 0;
			// Packs each marker into a byte and forces the first one to 1. rowIndexes is released
			// afterwards, so it must be rebuilt before this runs again.
			rowBytes = new byte[rowIndexes.size()];
			for (int j = 0; j < rowIndexes.size(); j++)
			{
				rowBytes[j] = (byte)rowIndexes.elementAt(j);
			}
			if (rowBytes.Length != 0)
			{
				rowBytes[0] = 1;
			}
			rowIndexes = null;
		}

		/// <summary>
		/// Returns null when there are no group levels. Otherwise each row is filed under its group
		/// value at each level, with intermediate levels as HashMaps and the last level as a list
		/// of rows. Each filed row's slot is nulled.
		/// </summary>
		protected internal override HashMap CreateGroupIndex()
		{
			if (groupCount == 0)
			{
				return null;
			}
			HashMap root = new HashMap();
			rowIndex = 0;
			do
			{
				if (groupData.IsPrinted())
				{
					throw new RowSourceException();
				}
				if (isSorted && groupData.IsFiltered())
				{
					RemoveRow(rowIndex);
				}
				else
				{
					HashMap level = root;
					for (int i = 0; i < groupCount; i++)
					{
						object key = groupData.GetValueAt(false, i);
						// A null key is dropped under sort order 3, or under 4 when cached.
						// isGrouped then asks LoadGroupIndex to prune maps left empty.
						if (key == null && (groupData.GetSortOrder(i) == 3 || (groupData.GetSortOrder(i) == 4 && groupData.IsCached())))
						{
							removedCount++;
							isGrouped = true;
							break;
						}
						object entry = level.get(key);
						if (entry != null)
						{
							if (entry is ArrayList)
							{
								ArrayList groupRows = (ArrayList)entry;
								if (useGroupIndex && IsDuplicateRow(rowIndex, groupRows))
								{
									removedCount++;
									break;
								}
								groupRows.add(rows[rowIndex]);
								break;
							}
							level = (HashMap)entry;
						}
						else if (i == groupCount - 1)
						{
							ArrayList newRows = new ArrayList(1);
							newRows.add(rows[rowIndex]);
							level.put(key, newRows);
							break;
						}
						else
						{
							HashMap child = new HashMap();
							level.put(key, child);
							level = child;
						}
					}
					rows[rowIndex] = null;
				}
			}
			while (next());
			rowIndex = 0;
			return root;
		}

		/// <summary>
		/// Takes one of three paths. A group tree is pruned, sorted and flattened. Without any
		/// filter, sort or duplicate handling, the table is kept and only the first row is marked.
		/// Otherwise rows are filtered, deduplicated, optionally sorted and applied with zero
		/// markers.
		/// </summary>
		protected internal override void LoadGroupIndex(HashMap groups)
		{
			rowIndex = 0;
			if (groups != null)
			{
				if (isGrouped)
				{
					RemoveEmptyGroups(groups);
				}
				if (sortFieldCount != 0)
				{
					SortGroups(groups);
				}
				ArrayList orderedRows = new ArrayList();
				FlattenGroups(groups, null, -1, null, orderedRows);
				ApplyRows(orderedRows);
				// The tree's lists hold the same row arrays now in the table, so the tree is
				// cleared once the rows are applied.
				groups.clear();
			}
			else if (!isSorted && sortFieldCount == 0 && !useGroupIndex)
			{
				if (rows.Length > 0)
				{
					lastRowIndex = rows.Length - 1;
				}
				else
				{
					lastRowIndex = 0;
				}
				removedCount = 0;
				rowBytes = new byte[rows.Length];
				for (int i = 0; i < rowBytes.Length; i++)
				{
					rowBytes[i] = 0;
				}
				if (rowBytes.Length > 0)
				{
					rowBytes[0] = 1;
				}
				rowIndexes = null;
			}
			else
			{
				ArrayList keptRows = new ArrayList(lastRowIndex + 1);
				do
				{
					if (groupData.IsPrinted())
					{
						throw new RowSourceException();
					}
					if ((isSorted && groupData.IsFiltered()) || (useGroupIndex && IsDuplicateRow(rowIndex, keptRows)))
					{
						RemoveRow(rowIndex);
					}
					else
					{
						keptRows.add(rows[rowIndex]);
						rowIndexes.addElement(0);
						rows[rowIndex] = null;
					}
				}
				while (next());
				if (keptRows.size() > 1 && sortFieldCount != 0)
				{
					MergeSort((ArrayList)keptRows.clone(), keptRows, 0, keptRows.size(), 0);
				}
				ApplyRows(keptRows);
			}
			rowIndex = 0;
		}

		/// <summary>
		/// When neither argument is an object[], the base comparison is used; otherwise both are
		/// compared as rows through CompareRows.
		/// </summary>
		protected internal override int CompareValues(object obj, object obj2)
		{
			if (!(obj is object[]) && !(obj2 is object[]))
			{
				return base.CompareValues(obj, obj2);
			}
			return CompareRows((object[])obj, (object[])obj2);
		}

		public override DatabaseFieldList GetColumnInfo()
		{
			return null;
		}

		public override void close()
		{
		}
	}
}
