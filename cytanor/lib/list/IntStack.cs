/*
 * A last-in, first-out stack of ints backed by an IntList, with the list's last element as the
 * top. push appends, and pop, popPush and peek act on that final element. Each of the three throws
 * EmptyStackException when the list is empty.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.list
{
	[SourceFile("SourceFile")]
	public sealed class IntStack : java.lang.Object
	{
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private IntList list;

		[LineNumberTable(new byte[] { 159, 137, 130, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IntStack(IntList list)
		{
			// Used only by copy, to wrap a list that has already been cloned.
			this.list = list;
		}

		[LineNumberTable(new byte[] { 159, 138, 130, 105, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntStack()
		{
			list = new IntList();
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void push(int value)
		{
			list.addElement(value);
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 110, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int pop()
		{
			if (list.isEmpty())
			{
				throw new java.util.EmptyStackException();
			}
			// Removing the last element makes values leave in the reverse order of their pushes.
			return list.removeElementAt(list.size() - 1);
		}

		[LineNumberTable(new byte[] { 159, 133, 130, 110, 140, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void popPush(int value)
		{
			if (list.isEmpty())
			{
				throw new java.util.EmptyStackException();
			}
			// Replaces the top in place: the effect of a pop followed by a push, without changing
			// the size.
			list.setElementAt(value, list.size() - 1);
		}

		[LineNumberTable(new byte[] { 159, 131, 98, 110, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int peek()
		{
			if (list.isEmpty())
			{
				throw new java.util.EmptyStackException();
			}
			return list.lastElement();
		}

		[LineNumberTable(new byte[] { 159, 129, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void clear()
		{
			list.clear();
		}

		[LineNumberTable(58)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int elementAt(int idx)
		{
			// Indexes the list directly, without the empty check made by the top-of-stack methods.
			return list.elementAt(idx);
		}

		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isEmpty()
		{
			return list.isEmpty();
		}

		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int size()
		{
			return list.size();
		}

		[LineNumberTable(71)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntStack copy()
		{
			// The new stack wraps the list's clone, not the same list object.
			return new IntStack((IntList)list.clone());
		}
	}
}
