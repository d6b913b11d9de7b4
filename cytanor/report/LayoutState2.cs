/*
 * Holds one layout position's state: a current index, a group index, visibility, expanded and
 * frozen flags, four edge offsets, a span count and a growable table of per-index levels. Plain
 * getters and setters read and write each field, and CopyFrom moves every scalar field from
 * another instance through those same virtual accessors. The level table is separate from that
 * copy and is read and written only through GetLevel and SetLevel, which treat -1 as "no level".
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using cytanor.report;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class LayoutState2 : object
	{
		/// <summary>
		/// Starts at -1, and the group index below does too, so a fresh instance reports no
		/// position or group until a setter runs.
		/// </summary>
		private int currentIndex = -1;

		private bool visible = true;

		private int leftOffset;

		private int topOffset;

		private int rightOffset;

		private int bottomOffset;

		private int spanCount;

		private int groupIndex = -1;

		private bool expanded = true;

		private bool frozen;

		/// <summary>
		/// Six slots preset to -1. GetLevel uses -1 for an index past the end, so an unset slot and
		/// an out-of-range index read the same.
		/// </summary>
		private int[] levels = new int[6] { -1, -1, -1, -1, -1, -1 };

		[LineNumberTable(new byte[] { 159, 140, 130, 137, 136, 232, 76, 136, 232, 78 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutState2()
		{
		}

		[LineNumberTable(new byte[] { 159, 129, 66, 109, 109, 109, 109, 109, 109, 109, 109, 109, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CopyFrom(LayoutState2 next)
		{
			// Copies the ten scalar fields but not the levels array, which keeps its own contents.
			// Passing null throws on the first getter call.
			SetCurrentIndex(next.GetCurrentIndex());
			SetVisible(next.IsVisible());
			SetLeftOffset(next.GetLeftOffset());
			SetTopOffset(next.GetTopOffset());
			SetRightOffset(next.GetRightOffset());
			SetSpanCount(next.GetSpanCount());
			SetBottomOffset(next.GetBottomOffset());
			SetGroupIndex(next.GetGroupIndex());
			SetExpanded(next.IsExpanded());
			SetFrozen(next.IsFrozen());
		}

		[LineNumberTable(new byte[] { 159, 117, 98, 104 })]
		internal virtual void SetLeftOffset(int i)
		{
			leftOffset = i;
		}

		[LineNumberTable(new byte[] { 159, 113, 98, 104 })]
		internal virtual void SetTopOffset(int i)
		{
			topOffset = i;
		}

		[LineNumberTable(new byte[] { 159, 109, 98, 104 })]
		internal virtual void SetRightOffset(int i)
		{
			rightOffset = i;
		}

		[LineNumberTable(new byte[] { 159, 105, 98, 104 })]
		internal virtual void SetBottomOffset(int i)
		{
			bottomOffset = i;
		}

		[LineNumberTable(new byte[] { 159, 101, 98, 104 })]
		internal virtual void SetSpanCount(int i)
		{
			spanCount = i;
		}

		[LineNumberTable(198)]
		public virtual bool IsExpanded()
		{
			return expanded;
		}

		[LineNumberTable(255)]
		internal virtual bool IsFrozen()
		{
			return frozen;
		}

		[LineNumberTable(141)]
		internal virtual int GetRightOffset()
		{
			return rightOffset;
		}

		[LineNumberTable(157)]
		internal virtual int GetBottomOffset()
		{
			return bottomOffset;
		}

		[LineNumberTable(173)]
		internal virtual int GetSpanCount()
		{
			return spanCount;
		}

		[LineNumberTable(189)]
		internal virtual int GetGroupIndex()
		{
			return groupIndex;
		}

		[LineNumberTable(new byte[] { 159, 91, 161, 67, 104 })]
		public virtual void SetExpanded(bool value)
		{
			expanded = value;
		}

		[LineNumberTable(new byte[] { 159, 125, 98, 104 })]
		internal virtual void SetCurrentIndex(int i)
		{
			currentIndex = i;
		}

		[LineNumberTable(new byte[] { 159, 97, 98, 104 })]
		internal virtual void SetGroupIndex(int i)
		{
			groupIndex = i;
		}

		[LineNumberTable(77)]
		internal virtual int GetCurrentIndex()
		{
			return currentIndex;
		}

		[LineNumberTable(93)]
		internal virtual bool IsVisible()
		{
			return visible;
		}

		[LineNumberTable(109)]
		internal virtual int GetLeftOffset()
		{
			return leftOffset;
		}

		[LineNumberTable(125)]
		internal virtual int GetTopOffset()
		{
			return topOffset;
		}

		[LineNumberTable(new byte[] { 159, 121, 97, 67, 104 })]
		internal virtual void SetVisible(bool value)
		{
			visible = value;
		}

		[LineNumberTable(new byte[] { 159, 81, 161, 67, 104 })]
		internal virtual void SetFrozen(bool value)
		{
			frozen = value;
		}

		[LineNumberTable(new byte[] { 159, 88, 130, 99, 107, 138 })]
		internal virtual int GetLevel(int index)
		{
			// An index at or beyond the array length gives -1 instead of throwing. A negative
			// index still indexes the array directly and throws.
			int num = -1;
			if (index < levels.Length)
			{
				num = levels[index];
			}
			return num;
		}

		[LineNumberTable(new byte[] { 159, 85, 162, 107, 106, 118, 110, 37, 167, 136, 106 })]
		internal virtual void SetLevel(int index, int format)
		{
			// Grows the table to exactly index + 1 and fills the new slots with -1. For example,
			// SetLevel(8, 3) on the initial six slots makes nine slots, sets slots 6 and 7 to -1
			// and slot 8 to 3.
			if (index >= levels.Length)
			{
				int[] array = new int[index + 1];
				Array.Copy(levels, 0, array, 0, levels.Length);
				for (int i = levels.Length; i < array.Length; i++)
				{
					array[i] = -1;
				}
				levels = array;
			}
			levels[index] = format;
		}
	}
}
