/*
 * Describes a crosstab's structure to the code that builds and renders it. It exposes an axis
 * lookup per axis kind, indexed row and column groups, indexed summary fields, the grid of data
 * rows and a description section. SubtotalPosition lists where a group's subtotal goes relative to
 * its members. CrossTabNode reads it per level through the axis lookup to decide whether to append
 * a total, prepend one, add none, or fold the level's labels into its parent.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;


#pragma warning disable CS0109


namespace cytanor.report.crosstab
{
	[SourceFile("SourceFile")]
	public interface ICrossTabModel
	{
		/// <summary>
		/// CrossTabNode asks the returned lookup for the header and the subtotal position of a
		/// level index.
		/// </summary>
		ICrossTabLookup GetAxis(CrossTabBuilder.AxisKind o);

		int GetRowGroupCount();

		Group GetRowGroup(int i);

		int GetColumnGroupCount();

		Group GetColumnGroup(int i);

		int getSummaryFieldsCount();

		SummaryField getSummaryField(int i);

		/// <summary>
		/// Its row count sets how many row indexes a total receives when its node has no children.
		/// </summary>
		CrossTabRowSource GetDataGrid();

		CrossTabDescriptionSection getDescriptionSection();

		/// <summary>
		/// Four constants with ordinals 0 to 3 in declaration order. CrossTabNode's switch map
		/// fills its slots by constant and reads them by ordinal, so it does not depend on that
		/// order.
		/// </summary>
		[Serializable]
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[SourceFile("SourceFile")]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/crosstab/g$a;>;")]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class SubtotalPosition : java.lang.Enum
		{
			[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
			internal static SubtotalPosition AsFirst;

			[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
			internal static SubtotalPosition AsLast;

			[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
			internal static SubtotalPosition Suppress;

			[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
			internal static SubtotalPosition SuppressGroupLabel;

			[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private static SubtotalPosition[] valuesArray;

			[SpecialName]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void InitEnum()
			{
			}

			[LineNumberTable(16)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private SubtotalPosition(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(16)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public new static SubtotalPosition[] values()
			{
				// Returns a copy, so callers cannot alter the shared array.
				var result = (SubtotalPosition[])valuesArray.Clone();
				return result;
			}

			[LineNumberTable(16)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public new static SubtotalPosition valueOf(string name)
			{
				// Looks up a constant by its exact name through java.lang.Enum.valueOf, which
				// throws IllegalArgumentException for an unknown name.
				var result = (SubtotalPosition)java.lang.Enum.valueOf(ClassLiteral<SubtotalPosition>.Value, name);
				return result;
			}

			[LineNumberTable(new byte[]
			{
				159, 138, 98, 113, 113, 113, 241, 60
			})]
			static SubtotalPosition()
			{
				AsFirst = new SubtotalPosition("AsFirst", 0);
				AsLast = new SubtotalPosition("AsLast", 1);
				Suppress = new SubtotalPosition("Suppress", 2);
				SuppressGroupLabel = new SubtotalPosition("SuppressGroupLabel", 3);
				// Lists the constants in ordinal order, which is the order values hands to
				// callers.
				var entries = new SubtotalPosition[4]
				{
					AsFirst, AsLast, Suppress, SuppressGroupLabel
				};
				var array = entries;
				valuesArray = array;
			}

			/// <summary>
			/// These properties expose the same instances as the static fields.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
			public static SubtotalPosition AsFirstValue
			{
				[HideFromJava]
				get
				{
					SubtotalPosition position;
					position = AsFirst;
					return position;
				}
			}

			[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
			public static SubtotalPosition AsLastValue
			{
				[HideFromJava]
				get
				{
					SubtotalPosition position;
					position = AsLast;
					return position;
				}
			}

			[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
			public static SubtotalPosition SuppressValue
			{
				[HideFromJava]
				get
				{
					SubtotalPosition position;
					position = Suppress;
					return position;
				}
			}

			[Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
			public static SubtotalPosition SuppressGroupLabelValue
			{
				[HideFromJava]
				get
				{
					SubtotalPosition position;
					position = SuppressGroupLabel;
					return position;
				}
			}

			/// <summary>
			/// Mirrors the constants with numeric values equal to their ordinals, so the two must
			/// be changed together.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				AsFirst = 0,
				AsLast = 1,
				Suppress = 2,
				SuppressGroupLabel = 3
			}
		}
	}
}
