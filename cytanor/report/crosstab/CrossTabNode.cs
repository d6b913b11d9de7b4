/*
 * Builds and maintains the inner nodes of a crosstab axis tree, where each node maps CellKeys to
 * child cells and insertion order is display order. Visit walks the tree level by level. It folds
 * in levels whose group labels are suppressed and inserts subtotal leaves first or last as the
 * axis asks. Reset re-sorts every level, and ComputeOffset numbers keys by position and depth.
 * Expand turns the tree into nested spanned cells for rendering, while the remaining queries
 * gather indexes, counts and entries from the leaves. Visit and Reset replace the children map, so
 * a map obtained earlier from GetChildMap can be stale.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using cytanor.report.chart.jfree;
using cytanor.report.renderer;
using cytanor.report.renderer.crosstab;
using cytanor.report.rowsource;
using Object = System.Object;


#pragma warning disable CS0109


namespace cytanor.report.crosstab
{
	[Implements(new string[] { "cytanor.report.crosstab.i" })]
	[SourceFile("SourceFile")]
	public class CrossTabNode : java.lang.Object, ICrossTabCell
	{
		// LinkedHashMap keeps insertion order, which Visit and Reset rely on when they rebuild the
		// map to place totals or sorted keys.
		[Signature("Ljava/util/LinkedHashMap<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;")]
		private LinkedHashMap children;

		[LineNumberTable(new byte[]
			{ 159, 134, 98, 201 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CrossTabNode()
		{
			this.children = new LinkedHashMap();
		}

		// Builds the subtotal leaf for level i. With no children it covers every data row, so a
		// grid of 3 rows gives indexes [0, 1, 2]. Otherwise it covers the union of its non-total
		// children's indexes. The key carries a fixed string value with the total flag set, so a
		// second put for the same level replaces the entry rather than adding one.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;Lcom/solrivik/report/crosstab/g;ILcom/solrivik/report/crosstab/f$a;)V")]
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 103, 110, 154, 141, 127,
			4
		})]
		private void AddTotal(Map m, ICrossTabModel n, int i, CrossTabBuilder.AxisKind o)
		{
			LeafRowGroup leaf = new LeafRowGroup();
			bool flag = this.children.isEmpty();
			if (flag)
			{
				leaf.SetRowIndexes(this.BuildRowIndexes(n.GetDataGrid().getRowCount()));
			}
			else
			{
				leaf.SetRowIndexes(this.GetCellIndexes());
			}

			m.put(new CellKey("Total_Key", true, n.GetAxis(o).GetHeader(i), i), leaf);
		}

		// Produces 0 up to i - 1 as boxed Integers; a count of zero or less yields an empty list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(I)Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(new byte[]
		{
			159, 104, 66, 103, 103, 46, 167
		})]
		private List BuildRowIndexes(int i)
		{
			var arrayList = new ArrayList();
			var integer = 0;
			while (true)
			{
				if (integer >= i)
				{
					break;
				}

				arrayList.add(Integer.valueOf(integer));
				integer++;
			}

			return arrayList;
		}

		// Unwraps sort-key wrappers to the value a header shows. Date and text keys give their
		// stored value, while order and group keys give their string form. Summary and original
		// keys recurse into the wrapped key, so nested wrappers unwrap fully, and a summary key
		// flagged as other returns its other-name instead. Anything that is not a sort key, or is
		// a sort key of none of these types, is returned unchanged.
		[LineNumberTable(new byte[]
		{
			159, 88, 98, 108, 105, 143, 105, 143,
			105, 143, 105, 138, 105, 104, 105, 138,
			176, 105, 181
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Object ResolveDisplayValue(Object o)
		{
			if (o is SortKeyBase)
			{
				if (o is DateRow)
				{
					return ((DateRow)o).GetDate();
				}

				if (o is TextRow)
				{
					return ((TextRow)o).GetKeyValue();
				}

				if (o is OrderEntry)
				{
					return ((OrderEntry)o).toString();
				}

				if (o is GroupSortKey)
				{
					return ((GroupSortKey)o).toString();
				}

				if (o is SummaryKey)
				{
					var q2 = (SummaryKey)o;
					var isOther = q2.IsOther();
					if (isOther)
					{
						return q2.getOtherName();
					}

					var value = this.ResolveDisplayValue(q2.GetKeyValue());
					return value;
				}

				if (o is OriginalSortKey)
				{
					var value = this.ResolveDisplayValue((Object)((OriginalSortKey)o).GetKeyValue());
					return value;
				}
			}

			return o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 103, 109, 124, 115, 152,
			99
		})]
		public virtual List GetCellIndexes()
		{
			var arrayList = new ArrayList();
			Set entryList = this.children.entrySet();
			var entryIterator = entryList.iterator();
			while (true)
			{
				var hasNext = entryIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				var entry = (Map.Entry)entryIterator.next();
				// Total entries are skipped so that rows already counted by the ordinary children
				// are not added a second time.
				if (!((CellKey)entry.getKey()).IsTotal())
				{
					arrayList.addAll(((ICrossTabCell)entry.getValue()).GetCellIndexes());
				}
			}

			return arrayList;
		}

		[Signature("()Ljava/util/Map<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;")]
		[LineNumberTable(164)]
		public virtual Map GetChildMap()
		{
			return this.children;
		}

		// Unlike GetCellIndexes, this sum includes the total children.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 66, 99, 127, 7, 106, 99
		})]
		public virtual int getCellCount()
		{
			var num = 0;
			var valueIterator = this.GetChildMap().values().iterator();
			while (true)
			{
				var hasNext = valueIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				var crossTabBand = (ICrossTabCell)valueIterator.next();
				num += crossTabBand.getCellCount();
			}

			return num;
		}

		// A node's offset is its first child's offset, following the first-child chain down to a
		// leaf; an empty node reports -1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 111, 159, 4
		})]
		public virtual int GetCellOffset()
		{
			var size = this.children.size();
			if (size > 0)
			{
				var value = ((ICrossTabCell)this.children.values().iterator().next()).GetCellOffset();
				return value;
			}

			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 162, 101, 113, 152, 103, 127,
			10, 115, 159, 7, 127, 12, 99, 102,
			104, 101, 134, 142, 127, 2, 106, 139,
			99, 159, 19, 112, 131, 104, 108, 110,
			105, 195
		})]
		public virtual void Visit(ICrossTabModel m, int i, CrossTabBuilder.AxisKind o)
		{
			// Child levels start at i + 1. While that level's subtotal position is
			// SuppressGroupLabel, the grandchildren are lifted into this node under a CompositeKey
			// that pairs the child key with the grandchild key, and the level index moves on.
			// Several suppressed levels in a row therefore collapse into one.
			var nextIndex = i + 1;
			bool isEmpty = this.children.isEmpty();
			if (!isEmpty)
			{
				while (true)
				{
					var position = m.GetAxis(o).GetSubtotalPosition(nextIndex);
					var suppress = (position == ICrossTabModel.SubtotalPosition.SuppressGroupLabel);
					if (!suppress)
					{
						break;
					}

					var linkedHashMap = new LinkedHashMap();
					var entrySet = this.children.entrySet().iterator();
					while (true)
					{
						var hasNext = entrySet.hasNext();
						if (!hasNext)
						{
							break;
						}

						var entry = (Map.Entry)entrySet.next();
						var map = ((ICrossTabCell)entry.getValue()).GetChildMap();
						var iterator2 = map.entrySet().iterator();
						while (true)
						{
							hasNext = iterator2.hasNext();
							if (!hasNext)
							{
								break;
							}

							var entry2 = (Map.Entry)iterator2.next();
							linkedHashMap.put(new CompositeKey((CellKey)entry.getKey(), (CellKey)entry2.getKey()), entry2.getValue());
						}
					}

					// The flattened map replaces the old one, and the loop then tests the next
					// level against it.
					this.children = linkedHashMap;
					nextIndex++;
				}
			}

			var values = this.children.values();
			var valueIterator = values.iterator();
			while (true)
			{
				var hasNext = valueIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				// Leaves are skipped; each inner child handles its own levels, starting from the
				// first level that was not folded away.
				var crossTabBand = (ICrossTabCell)valueIterator.next();
				var last = crossTabBand.isLast();
				if (!last)
				{
					crossTabBand.Visit(m, nextIndex, o);
				}
			}

			// The total for level i is added only after the children are visited, so the new leaf
			// is not walked here. The switch map turns AsLast into 1, which appends the total, and
			// AsFirst into 2, which puts it ahead of the existing entries. Suppress and
			// SuppressGroupLabel add no total.
			var num = CrossTabNode.SortModeMap.switchMap[m.GetAxis(o).GetSubtotalPosition(i).ordinal()];
			switch (num)
			{
				case 1:
				{
					this.AddTotal(this.children, m, i, o);
					break;
				}

				case 2:
				{
					// LinkedHashMap cannot insert at the front, so the total is put into a fresh
					// map first and the children are copied after it.
					var linkedHashMap = new LinkedHashMap();
					this.AddTotal(linkedHashMap, m, i, o);
					linkedHashMap.putAll(this.children);
					this.children = linkedHashMap;
					break;
				}
			}
		}

		[LineNumberTable(172)]
		public virtual bool isLast()
		{
			return false;
		}

		// Turns each child into a spanned cell carrying the child's display value, label and
		// offset, then recursively expands the child's own children beneath it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/renderer/crosstab/s;)Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
		[LineNumberTable(new byte[]
		{
			159, 97, 66, 103, 142, 103, 109, 127,
			4, 111, 143, 106, 158, 175, 109, 139,
			110, 143, 106, 138, 151, 106, 102
		})]
		public virtual List Expand(CrossTabSpannedCell parent)
		{
			// The current render session's row source is moved to each non-total child's first row
			// before that child's back color is computed.
			var current = cytanor.report.renderer.@base.RenderSession.getCurrent();
			var dataProvider = current.getDataProvider(null);
			var rowDataProvider = dataProvider.GetRowSource();
			var arrayList = new ArrayList();
			var entryList = this.children.entrySet();
			var entryIterator = entryList.iterator();
			while (true)
			{
				var hasNext = entryIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				var entry = (Map.Entry)entryIterator.next();
				var headerKey = (CellKey)entry.getKey();
				var value = (ICrossTabCell)entry.getValue();
				var position = value.GetCellOffset();
				var crossTabCellGroup = new CrossTabSpannedCell(this.ResolveDisplayValue(headerKey.GetValue()), headerKey.GetLabel(), position);
				crossTabCellGroup.SetSizeLocked(headerKey.IsTotal());
				int value2;
				// A total cell under a parent takes the parent's color. At the top level the
				// parent is null, so totals there compute their own color like other cells.
				if (headerKey.IsTotal() && parent != null)
				{
					value2 = parent.getBackColor();
				}
				else
				{
					rowDataProvider.MoveTo(value.GetCellOffset());
					value2 = BorderMetrics.GetBackColor(headerKey.GetHeader());
				}

				crossTabCellGroup.setBackColor(value2);
				crossTabCellGroup.SetSortOrder(value2);
				// Children are expanded with the new cell as their parent, so totals nested below
				// inherit its color.
				crossTabCellGroup.GetSubCells().addAll(value.Expand(crossTabCellGroup));
				arrayList.add(crossTabCellGroup);
			}

			return arrayList;
		}

		// Collects leaf entries depth first in display order; the linked set keeps that order
		// while dropping repeats.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;>;")]
		[LineNumberTable(new byte[]
		{
			159, 80, 130, 103, 127, 7, 115, 139,
			152, 99
		})]
		public virtual Set GetChildEntries()
		{
			var hashSet = new LinkedHashSet();
			var entryList = this.children.entrySet();
			var entryIterator = entryList.iterator();
			while (true)
			{
				var hasNext = entryIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				var entry = (Map.Entry)entryIterator.next();
				var child = (ICrossTabCell)entry.getValue();
				var last = child.isLast();
				if (last)
				{
					hashSet.add(entry);
				}
				else
				{
					hashSet.addAll(child.GetChildEntries());
				}
			}

			return hashSet;
		}

		// Gives each key depth i2 and starting position i1. The value returned by a child's own
		// ComputeOffset becomes the start for the next sibling, so the returned i1 is the position
		// just past the whole subtree.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 76, 130, 127, 7, 114, 114, 119,
			99
		})]
		public virtual int ComputeOffset(int i1, int i2)
		{
			var entryList = this.children.entrySet();
			var entryIterator = entryList.iterator();
			while (true)
			{
				var hasNext = entryIterator.hasNext();
				if (!hasNext)
				{
					break;
				}

				var entry = (Map.Entry)entryIterator.next();
				((CellKey)entry.getKey()).SetDepth(i2);
				((CellKey)entry.getKey()).SetPosition(i1);
				i1 = ((ICrossTabCell)entry.getValue()).ComputeOffset(i1, i2 + 1);
			}

			return i1;
		}

		// Sorts this level's keys with a comparer built from the sort setting of the first key's
		// header group, resets each child recursively, and rebuilds the map in sorted order. An
		// empty node keeps its map unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 103, 125, 101, 130, 116,
			238, 74, 118, 117, 104, 236, 61, 233,
			69, 104
		})]
		public virtual void Reset()
		{
			var sortedHashMap = new LinkedHashMap();
			var headerArray = (CellKey[])this.children.keySet().toArray(new CellKey[0]);
			var headerArrayLength = headerArray.Length;
			if (headerArrayLength != 0)
			{
				var num = headerArray[0].GetHeader().getGroup().getSort();
				Arrays.sort(headerArray, new CellComparer(this, num));
				var array2 = headerArray;
				var headerArray2Length = array2.Length;
				for (int i = 0; i < headerArray2Length; i++)
				{
					var key = array2[i];
					var child = (ICrossTabCell)this.children.get(key);
					child.Reset();
					sortedHashMap.put(key, child);
				}

				this.children = sortedHashMap;
			}
		}

		// Orders keys by value only, passing the stored sort setting as the third argument of the
		// weighted comparison. Unlike CellKey.CompareKeys, it ignores the total flag, so totals
		// sort among the other keys by value.
		[LineNumberTable(292)]
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic | Modifiers.Final)]
		[EnclosingMethod(null, "sL", "()V")]
		[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/report/crosstab/e;>;")]
		internal class CellComparer : java.lang.Object, Comparator
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal int level;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal CrossTabNode owner;

			[LineNumberTable(285)]
			internal CellComparer(CrossTabNode owner, int level)
			{
				this.owner = owner;
				this.level = level;
			}

			[LineNumberTable(new byte[]
			{
				159, 81, 127, 20
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			public virtual int compare(Object first, Object second)
			{
				var result = this.CompareCells((CellKey)first, (CellKey)second);
				return result;
			}

			[LineNumberTable(292)]
			public virtual int CompareCells(CellKey m, CellKey n)
			{
				var result = CollatingComparer.CompareWeighted(m.GetValue(), n.GetValue(), this.level);
				return result;
			}

			/// <summary>
			/// This and the following members forward Comparator default methods to the runtime's
			/// shared implementations.
			/// </summary>
			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator thenComparing(Comparator other)
			{
				var result = Comparator.__n992a14a2cb15bee3f22bad92(this, other);
				return result;
			}

			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator reversed()
			{
				var result = Comparator.__n0fc25931f46fc65a052dbe47(this);
				return result;
			}

			[HideFromJava]
			public virtual Comparator thenComparing(java.util.function.Function function, Comparator comparator)
			{
				var result = Comparator.__n992a14a2cb15bee3f22bad92(this, function, comparator);
				return result;
			}

			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				var result = Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor);
				return result;
			}

			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				var result = Comparator.__nb04b953c84fde04b7646fdaf(this,
					keyExtractor);
				return result;
			}

			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				var result = Comparator.__na9863834c1fecd6e3862a9ac(this, keyExtractor);
				return result;
			}

			[HideFromJava]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				var result = Comparator.__nf585929e0bbd59de4c59f838(this,
					keyExtractor);
				return result;
			}

			[HideFromJava]
			bool java.util.Comparator.equals(Object obj)
			{
				return equals(obj);
			}
		}

		// Maps each SubtotalPosition ordinal to the case number Visit switches on: 1 AsLast, 2
		// AsFirst, 3 Suppress, 4 SuppressGroupLabel. A slot left unset stays 0, which matches no
		// case.
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal class SortModeMap : java.lang.Object
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static int[] switchMap;

			[LineNumberTable(114)]
			static SortModeMap()
			{
				switchMap = new int[ICrossTabModel.SubtotalPosition.values().Length];
				// Each entry is set in its own try, so a NoSuchFieldError for one constant leaves
				// the others filled.
				try
				{
					switchMap[ICrossTabModel.SubtotalPosition.AsLast.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					switchMap[ICrossTabModel.SubtotalPosition.AsFirst.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					switchMap[ICrossTabModel.SubtotalPosition.Suppress.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					switchMap[ICrossTabModel.SubtotalPosition.SuppressGroupLabel.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
			}

			[SpecialName]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void InitMaps()
			{
			}
		}
	}
}
