/*
 * Provides the shared cursor, grouping and sorting logic for report row sources, while subclasses
 * supply row storage through the abstract navigation and value methods. TryAdvance prepares a
 * pass: it reads group and sort settings from the data view in groupData, then asks the subclass
 * to build a group index and hands that index back to it. The comparison helpers call MoveTo to
 * step between two rows and compare their group or sort values, so they move the cursor.
 * HasSameSortValues returns to the starting row afterwards; CountMatchingGroups does not.
 * MergeSort orders lists by the sort order for the current groupLevel.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.rowsource
{
	[Implements(new string[] { "cytanor.report.rowsource.l", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	[global::System.Serializable]
	public abstract class RowSourceBase : global::java.lang.Object, IRowSource, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Subclass hook that builds the group map; TryAdvance calls it only after groupCount,
		// sortFieldCount and rowIndexes are refreshed, and after sortFieldIndexes is refreshed
		// when useGroupIndex is set.
		[Throws(new string[] { "cytanor.report.ReportException", "cytanor.report.rowsource.m" })]
		[Signature("()Ljava/util/HashMap<Ljava/lang/Object;Ljava/lang/Object;>;")]
		protected internal abstract global::java.util.HashMap CreateGroupIndex();

		[Throws(new string[] { "cytanor.report.ReportException", "cytanor.report.rowsource.m" })]
		[Signature("(Ljava/util/HashMap<Ljava/lang/Object;Ljava/lang/Object;>;)V")]
		protected internal abstract void LoadGroupIndex(global::java.util.HashMap groups);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void MoveTo(int row);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract int GetVisibleRowCount();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void SetSortOrder(int[] sortColumns);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract int getRowCount();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool next();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool previous();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void Rewind();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void close();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract global::cytanor.report.list.DatabaseFieldList GetColumnInfo();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract object getObject(int column);

		// Moves the cursor to lastRowIndex, the same index isLast tests against.
		[LineNumberTable(new byte[]
		{
			159, 104, 130, 111
		})]
		public virtual void Reset()
		{
			this.MoveTo(this.lastRowIndex);
		}

		// Returns false for an empty source or a missing data view, throws when the data view is
		// already printed, and returns true once the group index is rebuilt.
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 105, 131, 105, 107, 131,
			110, 140, 114, 114, 109, 104, 114, 105,
			146, 109, 104
		})]
		[Throws(new string[] { "cytanor.report.ReportException", "cytanor.report.rowsource.m" })]
		public virtual bool TryAdvance()
		{
			bool result;
			bool flag = this.getRowCount() == 0;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = this.groupData == null;
				if (flag2)
				{
					global::cytanor.report.BaseUtils.warning("Renderer may not have been initialized");
					result = false;
				}
				else
				{
					// A data view that has already been printed cannot be prepared again, so this
					// throws rather than returning false.
					bool flag3 = this.groupData.IsPrinted();
					if (flag3)
					{
						throw new RowSourceException();
					}
					this.groupCount = this.groupData.getGroupCount();
					global::cytanor.report.Fields fields = this.groupData.GetColumnMetadata().getFields();
					this.sortFieldCount = fields.getSortFieldsCount();
					this.groupLevel = 0;
					this.rowIndexes = new global::cytanor.lib.list.IntList(this.getRowCount());
					// Sort field positions are refreshed only when the group index is in use;
					// otherwise sortFieldIndexes keeps its old value, which AreRowsEqual and
					// HasSameSortValues read.
					bool useIndex = this.useGroupIndex;
					if (useIndex)
					{
						this.sortFieldIndexes = this.groupData.GetSortIndexes();
					}
					// The map built by the subclass goes straight back to it, so both hooks see
					// the state set above.
					this.LoadGroupIndex(this.CreateGroupIndex());
					this.groupLevel = 0;
					result = true;
				}
			}
			return result;
		}

		// Returns 1 for every column when rowBytes is null or empty; otherwise i must be a valid
		// index into rowBytes, or the array access throws.
		[LineNumberTable(new byte[]
		{
			159, 86, 162, 114, 131
		})]
		public virtual byte GetCellFlag(int i)
		{
			bool flag = this.rowBytes == null || this.rowBytes.Length == 0;
			byte result;
			if (flag)
			{
				result = 1;
			}
			else
			{
				result = this.rowBytes[i];
			}
			return result;
		}

		[LineNumberTable(238)]
		public virtual int GetCurrentIndex()
		{
			return this.rowBytes.Length;
		}

		// Returns rowIndex, which HasSameSortValues uses to return to its starting row.
		[LineNumberTable(162)]
		public virtual int GetColumnCount()
		{
			return this.rowIndex;
		}

		[LineNumberTable(138)]
		public virtual bool isFirst()
		{
			return this.rowIndex == 0;
		}

		[LineNumberTable(146)]
		public virtual bool isLast()
		{
			return this.rowIndex == this.lastRowIndex;
		}

		// Uses the data view's sort order for the current groupLevel, so changing groupLevel
		// changes how MergeSort orders.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(130)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		protected internal virtual int CompareValues(object obj1, object obj2)
		{
			return CollatingComparer.CompareWeighted(obj1, obj2, this.groupData.GetSortOrder(this.groupLevel));
		}

		// Stable sort of the range [i1, i2) of al2. It merges sorted halves read from al1 at
		// positions shifted by i3, so al1 must hold the same elements as al2 at those shifted
		// positions. Each recursion swaps the lists and negates the offset. Example: i1 = 0, i2 =
		// 10 and i3 = 0 give the halves [0, 5) and [5, 10), which are insertion-sorted inside al1
		// and then merged into positions 0 to 9 of al2.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/util/ArrayList<TT;>;Ljava/util/ArrayList<TT;>;III)V")]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 134, 101, 104, 127, 1,
			44, 39, 231, 69, 194, 99, 101, 103,
			104, 106, 112, 208, 124, 110, 56, 169,
			194, 117, 127, 7, 154, 248, 60, 236,
			71
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		protected internal virtual void MergeSort(global::java.util.ArrayList al1, global::java.util.ArrayList al2, int i1, int i2, int i3)
		{
			int num = i2 - i1;
			// Ranges of fewer than 7 elements are insertion-sorted in place by adjacent swaps;
			// equal neighbours are never swapped.
			bool flag = num < 7;
			if (flag)
			{
				for (int i4 = i1; i4 < i2; i4++)
				{
					int i5 = i4;
					while (i5 > i1 && this.CompareValues(al2.get(i5 - 1), al2.get(i5)) > 0)
					{
						this.Swap(al2, i5, i5 - 1);
						i5--;
					}
				}
			}
			else
			{
				int num2 = i1;
				int num3 = i2;
				int num4 = i1 + i3;
				int num5 = i2 + i3;
				int num6 = (num4 + num5) / 2;
				this.MergeSort(al2, al1, num4, num6, -i3);
				this.MergeSort(al2, al1, num6, num5, -i3);
				// When the last element of the lower half is not greater than the first element of
				// the upper half, the halves are already in order and are copied without merging.
				bool flag2 = this.CompareValues(al1.get(num6 - 1), al1.get(num6)) <= 0;
				if (flag2)
				{
					int num7 = num2;
					int num8 = num4;
					while (num7 < num3)
					{
						al2.set(num7, al1.get(num8++));
						num7++;
					}
				}
				else
				{
					int num9 = num2;
					int num10 = num4;
					int num11 = num6;
					while (num9 < num3)
					{
						// Takes from the lower half on ties, so equal elements keep their order;
						// once one half runs out, the other supplies the rest.
						bool flag3 = num11 >= num5 || (num10 < num6 && this.CompareValues(al1.get(num10), al1.get(num11)) <= 0);
						if (flag3)
						{
							al2.set(num9, al1.get(num10++));
						}
						else
						{
							al2.set(num9, al1.get(num11++));
						}
						num9++;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/util/ArrayList<TT;>;II)V")]
		[LineNumberTable(new byte[]
		{
			159, 114, 66, 105, 112, 106
		})]
		private void Swap(global::java.util.ArrayList al, int i1, int i2)
		{
			object obj = al.get(i1);
			al.set(i1, al.get(i2));
			al.set(i2, obj);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 233, 75
		})]
		public RowSourceBase()
		{
			this.groupLevel = 0;
		}

		// Returns the 1-based level of the first group value that differs between rows i1 and i2,
		// or 0 when every level matches or there are no groups. For example, with three levels
		// where only the second value differs, the result is 2. When groupCount is positive, the
		// cursor ends on row i2.
		[LineNumberTable(new byte[]
		{
			159, 79, 98, 99, 99, 111, 101, 104,
			111, 104, 112, 110, 100, 135, 105, 141,
			144, 107, 104, 145, 150, 115, 113, 100,
			135, 105, 141, 113, 247, 55, 236, 76,
			227, 31, 234, 100
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		protected internal virtual int CountMatchingGroups(int i1, int i2)
		{
			global::java.lang.StringBuilder stringBuilder = null;
			int num = 0;
			for (int i3 = 0; i3 < this.groupCount; i3++)
			{
				num++;
				this.MoveTo(i1);
				object obj = this.groupData.GetValueAt(false, i3);
				this.MoveTo(i2);
				object obj2 = this.groupData.GetValueAt(false, i3);
				bool hasGroupTree = this.groupData.hasGroupTree();
				if (hasGroupTree)
				{
					bool flag = stringBuilder == null;
					if (flag)
					{
						stringBuilder = new global::java.lang.StringBuilder();
					}
					bool flag2 = stringBuilder.length() != 0;
					if (flag2)
					{
						stringBuilder.append(" AND ");
					}
					// With a group tree, the group values of row i2 are joined level by level with
					// " AND " between them.
					this.groupData.AppendValue(obj2, i3, stringBuilder);
				}
				bool flag3 = CollatingComparer.AreEqual(obj, obj2);
				if (!flag3)
				{
					bool hasGroupTree2 = this.groupData.hasGroupTree();
					if (hasGroupTree2)
					{
						// From the first differing level down, each level's text is built and its
						// group name refreshed, using values read while the cursor is still on row
						// i2.
						this.groupData.BuildValueText(i3, stringBuilder, false, null).RefreshGroupName(false);
						for (int i4 = i3 + 1; i4 < this.groupCount; i4++)
						{
							object obj3 = this.groupData.GetValueAt(false, i4);
							bool flag5 = stringBuilder == null;
							if (flag5)
							{
								stringBuilder = new global::java.lang.StringBuilder();
							}
							bool flag6 = stringBuilder.length() != 0;
							if (flag6)
							{
								stringBuilder.append(" AND ");
							}
							this.groupData.AppendValue(obj3, i4, stringBuilder);
							this.groupData.BuildValueText(i4, stringBuilder, false, null).RefreshGroupName(false);
						}
					}
					return num;
				}
			}
			return 0;
		}

		// Creates the comparer on first use; the field is not serialized, so a deserialized
		// instance rebuilds it here.
		[LineNumberTable(new byte[]
		{
			159, 68, 162, 105, 140
		})]
		protected internal virtual CollatingComparer GetComparer()
		{
			bool flag = this.comparer == null;
			if (flag)
			{
				this.comparer = new CollatingComparer();
			}
			return this.comparer;
		}

		// Compares only the positions in sortFieldIndexes, with weight 0; an empty list makes any
		// two rows equal, and the list must already be set.
		[LineNumberTable(new byte[]
		{
			159, 64, 66, 113, 110, 111, 227, 61,
			231, 70
		})]
		protected internal virtual bool AreRowsEqual(object[] objarr1, object[] objarr2)
		{
			for (int i = 0; i < this.sortFieldIndexes.size(); i++)
			{
				int num = this.sortFieldIndexes.elementAt(i);
				bool flag = CollatingComparer.CompareWeighted(objarr1[num], objarr2[num], 0) != 0;
				if (flag)
				{
					return false;
				}
			}
			return true;
		}

		// Reads the sort columns of rows i1 and i2 through the cursor and moves back to the
		// starting row before returning either result.
		[LineNumberTable(new byte[]
		{
			159, 60, 66, 104, 113, 110, 104, 105,
			104, 106, 108, 104, 227, 56, 234, 75,
			104
		})]
		protected internal virtual bool HasSameSortValues(int i1, int i2)
		{
			int num = this.GetColumnCount();
			for (int i = 0; i < this.sortFieldIndexes.size(); i++)
			{
				int index = this.sortFieldIndexes.elementAt(i);
				this.MoveTo(i1);
				object obj = this.getObject(index);
				this.MoveTo(i2);
				object obj2 = this.getObject(index);
				bool flag = CollatingComparer.CompareWeighted(obj, obj2, 0) != 0;
				if (flag)
				{
					this.MoveTo(num);
					return false;
				}
			}
			this.MoveTo(num);
			return true;
		}

		// Restores fields through Java-style serialization; comparer is not restored, and
		// GetComparer recreates it.
		[HideFromJava]
		protected RowSourceBase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		[NonSerialized]
		private CollatingComparer comparer;
		// Supplies group counts, group values, sort orders and column metadata; TryAdvance and the
		// comparison helpers need it set.
		protected internal global::cytanor.report.IReportDataView groupData;
		protected internal int groupLevel;
		// Cursor position returned by GetColumnCount and tested by isFirst and isLast.
		protected internal int rowIndex;
		protected internal int lastRowIndex;
		protected internal int groupCount;
		protected internal int sortFieldCount;
		// Per-column flags read by GetCellFlag; their length is what GetCurrentIndex returns.
		protected internal byte[] rowBytes;
		protected internal bool isSorted;
		protected internal int fieldCount;
		protected internal bool useGroupIndex;
		protected internal global::cytanor.lib.list.IntList sortFieldIndexes;
		protected internal bool isGrouped;
		protected internal global::cytanor.lib.list.IntList rowIndexes;
	}
}
