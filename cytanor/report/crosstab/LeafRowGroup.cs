/*
 * The leaf node of the cross-tab grouping tree. It stores the source row indexes that share one
 * complete key path. It counts as exactly one cell and one offset slot. Its child map, expansion
 * and entry methods return empty or null results, and its visit and reset steps do nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using cytanor.report;
using cytanor.report.crosstab;
using cytanor.report.renderer;
using cytanor.report.renderer.crosstab;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.crosstab
{
	[SourceFile("SourceFile")]
	public class LeafRowGroup : object, ICrossTabCell
	{
		[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
		private List rowIndexes = new ArrayList();

		[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(98)]
		public virtual List RowIndexList()
		{
			// Returns the live list, not a copy. CrossTabBuilder adds row numbers through this
			// reference.
			return rowIndexes;
		}

		[LineNumberTable(34)]
		public virtual int getCellCount()
		{
			return 1;
		}

		[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(42)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetCellIndexes()
		{
			return this.RowIndexList();
		}

		[LineNumberTable(new byte[] { 159, 130, 130, 111, 154 })]
		public virtual int GetCellOffset()
		{
			// The first recorded row stands for the leaf's offset, and an empty leaf reports -1.
			// For rows [7, 9] it returns 7.
			if (rowIndexes.size() > 0)
			{
				return ((Integer)rowIndexes.get(0)).intValue();
			}
			return -1;
		}

		[LineNumberTable(63)]
		public virtual void Visit(ICrossTabModel model, int level, CrossTabBuilder.AxisKind axis)
		{
		}

		[Signature("()Ljava/util/Map<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;")]
		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Map GetChildMap()
		{
			// Returns a fresh empty map on every call, so anything put into it isn't kept and
			// containsKey is always false.
			return new LinkedHashMap();
		}

		[LineNumberTable(78)]
		public virtual bool isLast()
		{
			return true;
		}

		[Signature("(Ljava/util/List<Ljava/lang/Integer;>;)V")]
		[LineNumberTable(new byte[] { 159, 121, 162, 100, 145, 104 })]
		public virtual void SetRowIndexes(List list)
		{
			// Stores the given list itself in place of the current one. Later changes to that list
			// show up here, and null is refused.
			if (list == null)
			{
				throw new IllegalArgumentException("Parameter 'rowIndexes' is null.");
			}
			rowIndexes = list;
		}

		[Signature("(Lcom/solrivik/report/renderer/crosstab/s;)Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
		[LineNumberTable(106)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List Expand(CrossTabSpannedCell cell)
		{
			return new ArrayList();
		}

		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;>;")]
		[LineNumberTable(114)]
		public virtual Set GetChildEntries()
		{
			return null;
		}

		[LineNumberTable(122)]
		public virtual int ComputeOffset(int offset, int level)
		{
			// The leaf takes one slot, so an offset of 4 comes back as 5 for the next sibling. The
			// level is ignored.
			return offset + 1;
		}

		[LineNumberTable(131)]
		public virtual void Reset()
		{
		}
	}
}
