/*
 * Orders PositiveIntRange values by their right end, largest first, for use in Java collection
 * sorting. The typed compare does the work. The object overload casts its arguments and forwards
 * them, so callers using the untyped Comparator interface reach the same logic. The remaining
 * members delegate to the Comparator default implementations, so chained or reversed comparators
 * build on this descending order.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.search
{
	[SourceFile("com/solrivik/shared/search/IntRangeRightValueComparator.java")]
	[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/shared/search/PositiveIntRange;>;")]
	public class IntRangeRightValueComparator : global::java.lang.Object, global::java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(8)]
		public IntRangeRightValueComparator()
		{
		}

		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(PositiveIntRange o1, PositiveIntRange o2)
		{
			// Subtracting o1's right from o2's gives a descending order. With right ends 10 and 4,
			// and o1 as the 10, the result is 4 - 10 = -6, so the range ending at 10 sorts first.
			// Right ends are never negative, so the difference cannot overflow. Ranges with equal
			// right ends compare as 0 whatever their left ends are.
			return o2.getRight() - o1.getRight();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(8)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			// An argument that is not a PositiveIntRange fails at the cast and is never compared.
			return this.compare((PositiveIntRange)obj1, (PositiveIntRange)obj2);
		}

		bool global::java.util.Comparator.equals(global::System.Object a)
		{
			// This is identity-based Object equality, so two separate instances are unequal even
			// though they order alike.
			return global::java.lang.Object.instancehelper_equals(this, a);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a)
		{
			// A chained comparator only decides ties, for example ranges that share a right end.
			return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator reversed()
		{
			// Reversing this gives ascending order by right end.
			return global::java.util.Comparator.__DefaultMethods.reversed(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b)
		{
			return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a)
		{
			return global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a)
		{
			return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a)
		{
			return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a)
		{
			return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
		}
	}
}
