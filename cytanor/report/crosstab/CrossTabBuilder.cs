/*
 * Builds and drives one axis (rows or columns) of a cross-tab as a tree of grouping keys. Build
 * walks every source row and descends one tree level per grouping field, creating nodes keyed by
 * CellKey. It places a LeafRowGroup at the last field, and that leaf collects the indexes of the
 * rows that share the whole key path. The later calls (Render, Finish, getCellCount,
 * GetRenderedHeaders, GetEntries) all act on the root from the last Build, so Build must run
 * first. GetEntries caches its result until the next Build.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using cytanor.report;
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
	public class CrossTabBuilder : object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AxisKind axisKind;

		private ICrossTabCell root;

		[Signature("Ljava/util/Set<Ljava/util/Map$Entry<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;>;")]
		private Set entries;

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/crosstab/f$a;>;")]
		public sealed class AxisKind : java.lang.Enum
		{
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				/// <summary>
				/// Ordinal 0. The Java-side constants Row and Column below carry ordinals 0 and 1
				/// in the same order.
				/// </summary>
				RowAxis,
				ColumnAxis
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static AxisKind Row = new AxisKind("Row", 0);

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static AxisKind RowKind
			{
				[HideFromJava]
				get
				{
					return Row;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static AxisKind Column = new AxisKind("Column", 1);

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static AxisKind ColumnKind
			{
				[HideFromJava]
				get
				{
					return Column;
				}
			}

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static AxisKind[] allValues = new AxisKind[2] { Row, Column };

			[Signature("()V")]
			[LineNumberTable(23)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private AxisKind(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[SpecialName]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void InitializeStatics()
			{
			}

			[LineNumberTable(23)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static AxisKind[] values()
			{
				return (AxisKind[])allValues.Clone();
			}

			[LineNumberTable(23)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static AxisKind valueOf(string name)
			{
				// Matches on the constant names "Row" and "Column". Through
				// java.lang.Enum.valueOf, any other name throws IllegalArgumentException.
				return (AxisKind)java.lang.Enum.valueOf(ClassLiteral<AxisKind>.Value, name);
			}

			[LineNumberTable(new byte[] { 159, 136, 66, 113, 17 })]
			static AxisKind()
			{
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 125, 66, 103, 111, 109, 99, 107, 139, 106, 
			111, 118, 111, 104, 147, 138, 103, 140, 132, 102, 120, 127, 17, 127, 
			4, 99, 104, 138, 136, 159, 5, byte.MaxValue, 8, 35, 234, 95, 
			124, 110, 239, 28, 234, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ICrossTabCell BuildTree(GroupedRowSource reportSource, ICrossTabModel context, int iFieldStart, int iFieldEnd)
		{
			CrossTabNode tree = new CrossTabNode();
			// Moves the row source's cursor to each row in turn, so the GetValueAt calls below
			// read that row's values.
			for (int row = 0; row < reportSource.getRowCount(); row++)
			{
				reportSource.GetRowSource().MoveTo(row);
				ICrossTabCell node = tree;
				for (int field = iFieldStart; field < iFieldEnd; field++)
				{
					object value = reportSource.GetValueAt(false, field);
					object num;
					// Keys must be IComparable. A non-null value from a field whose value type is
					// 14 is cast to byte[] and keyed by its Arrays.toString text, cut to the first
					// 100 bytes, so a 150-byte value keys on bytes 0 through 99 only. Other
					// non-comparable values use ToString(), and null stays null.
					if (!(value is IComparable))
					{
						if (value != null && reportSource.getGroup(field).getField().getValueType() == 14)
						{
							byte[] array = (byte[])value;
							num = ((array.Length <= 100) ? java.util.Arrays.toString(array) : java.util.Arrays.toString(java.util.Arrays.copyOf(array, 100)));
						}
						else
						{
							num = ((value != null) ? value.ToString() : null);
						}
					}
					else
					{
						num = (IComparable)value;
					}
					IComparable o = (IComparable)num;
					// Tree depth counts from zero at iFieldStart, while headers and key levels are
					// 1-based. With iFieldStart = 2 and field = 3, level is 1 and the key uses
					// header 2 at level 2.
					int level = field - iFieldStart;
					CrossTabHeader crossTabHeader = context.GetAxis(this.axisKind).GetHeader(level + 1);
					CellKey mapKey = new CellKey(o, false, crossTabHeader, level + 1);
					if (!node.GetChildMap().containsKey(mapKey))
					{
						object child;
						// Only the last grouping field (iFieldEnd - 1) gets leaf children, so
						// every path ends in a LeafRowGroup that can store row numbers.
						if (field == iFieldEnd - 1)
						{
							child = new LeafRowGroup();
						}
						else
						{
							child = new CrossTabNode();
						}
						node.GetChildMap().put(mapKey, child);
					}
					// Rows whose keys compare equal share this child, so later rows descend the
					// same path and don't add duplicate branches.
					node = (ICrossTabCell)node.GetChildMap().get(mapKey);
				}
				// Records the row only when the descent ended on a leaf. If iFieldStart is not
				// below iFieldEnd, no keys are made and the node is still the root.
				if (node.isLast())
				{
					List list = ((LeafRowGroup)node).RowIndexList();
					list.add(Integer.valueOf(row));
				}
			}
			return tree;
		}

		[LineNumberTable(new byte[] { 159, 133, 130, 105, 100, 145, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CrossTabBuilder(AxisKind type)
		{
			if (type == null)
			{
				throw new IllegalArgumentException("Parameter 'type' is null");
			}
			axisKind = type;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 129, 130, 114, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Build(GroupedRowSource reportSource, ICrossTabModel context, int iFieldStart, int iFieldEnd)
		{
			root = this.BuildTree(reportSource, context, iFieldStart, iFieldEnd);
			// Clears the cached entry set so that GetEntries rebuilds it from the new root and not
			// from the previous tree.
			entries = null;
		}

		[LineNumberTable(new byte[] { 159, 113, 66, 116, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Render(ICrossTabModel context)
		{
			// Visits the tree before assigning offsets. Both calls start at 0.
			root.Visit(context, 0, axisKind);
			root.ComputeOffset(0, 0);
		}

		[LineNumberTable(new byte[] { 159, 111, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Finish()
		{
			root.Reset();
		}

		[LineNumberTable(154)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getCellCount()
		{
			return root.getCellCount();
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
		[LineNumberTable(162)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetRenderedHeaders()
		{
			return root.Expand(null);
		}

		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;>;")]
		[LineNumberTable(new byte[] { 159, 94, 98, 105, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Set GetEntries()
		{
			// Computed lazily from the root and reused until the next Build. The value is whatever
			// GetChildEntries returns, which is null for a LeafRowGroup.
			if (entries == null)
			{
				entries = root.GetChildEntries();
			}
			return entries;
		}
	}
}
