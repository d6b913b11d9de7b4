/*
 * Keeps any number of column trackers behind one reference so a single Refresh call can set the
 * count on all of them. The reference is null when empty, the tracker itself when only one is
 * held, and otherwise a binary tree of RegionPair nodes whose leaves are the added trackers.
 * Combine grows the tree, and Subtract prunes it, matching trackers by reference. Refresh reaches
 * every leaf through RegionPair.SetCount, which forwards to both children.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class CompositeRegion : java.lang.Object
	{
		private ColumnTracker tracker;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(11)]
		public CompositeRegion()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 147 })]
		public virtual void Add(ColumnTracker added)
		{
			// Each add after the first wraps the current tree and the new tracker in a new pair,
			// so adding A, B, then C yields Pair(Pair(A, B), C).
			tracker = Combine(tracker, added);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 98, 115 })]
		public virtual void Remove(ColumnTracker removed)
		{
			// Removing a tracker that is not held leaves the tree unchanged; removing the only
			// tracker leaves the reference null.
			tracker = Subtract(tracker, removed);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 98, 105, 143 })]
		public virtual void Refresh(int count)
		{
			// Nothing to update while no tracker is held.
			if (tracker != null)
			{
				tracker.SetCount(count);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 130, 100, 131, 100, 131 })]
		protected internal static ColumnTracker Combine(ColumnTracker left, ColumnTracker right)
		{
			// Null acts as the empty set, so combining with null returns the other side and no
			// pair is ever built around a missing child.
			if (left == null)
			{
				return right;
			}
			if (right == null)
			{
				return left;
			}
			return new RegionPair(left, right, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 98, 104, 99, 105, 144 })]
		protected internal static ColumnTracker Subtract(ColumnTracker source, ColumnTracker removed)
		{
			// Matching is by reference, so an equal but different object is not removed; a single
			// tracker that is not the removed one is returned as it is.
			if (source == removed || source == null)
			{
				return null;
			}
			if (source is RegionPair pair)
			{
				return RegionPair.Subtract(pair, removed);
			}
			return source;
		}

		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		[SpecialName]
		internal class PrivateCtorTag : java.lang.Object
		{
			internal PrivateCtorTag()
			{
				throw null;
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class RegionPair : java.lang.Object, ColumnTracker
		{
			private ColumnTracker first;

			private ColumnTracker second;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(93)]
			internal RegionPair(ColumnTracker first, ColumnTracker second, PrivateCtorTag tag)
				: this(first, second)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(93)]
			internal static ColumnTracker Subtract(RegionPair pair, ColumnTracker removed)
			{
				return pair.Exclude(removed);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 116, 66, 105, 104, 104 })]
			private RegionPair(ColumnTracker first, ColumnTracker second)
			{
				this.first = first;
				this.second = second;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 113, 98, 106, 136, 106, 136, 110, 110, 115, 131 })]
			private ColumnTracker Exclude(ColumnTracker removed)
			{
				// A matching direct child is dropped by returning its sibling, which collapses
				// this pair. Otherwise both subtrees are searched: removing B from Pair(Pair(A,
				// B), C) reduces the left child to A and keeps C, giving a new Pair(A, C).
				if (removed == first)
				{
					return second;
				}
				if (removed == second)
				{
					return first;
				}
				ColumnTracker remainingFirst = CompositeRegion.Subtract(first, removed);
				ColumnTracker remainingSecond = CompositeRegion.Subtract(second, removed);
				// When neither subtree changed, the tracker was not in this node, and returning
				// this keeps the existing node instead of allocating a copy.
				if (remainingFirst == first && remainingSecond == second)
				{
					return this;
				}
				return CompositeRegion.Combine(remainingFirst, remainingSecond);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 108, 162, 109, 111 })]
			public virtual void SetCount(int count)
			{
				// Both children are non-null because pairs are only built by Combine from two
				// non-null trackers, so the count reaches every leaf.
				first.SetCount(count);
				second.SetCount(count);
			}
		}
	}
}
