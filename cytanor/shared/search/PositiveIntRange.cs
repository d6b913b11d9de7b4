/*
 * An immutable pair of non-negative integer bounds in which left is strictly below right, checked
 * once on construction so every getter can rely on it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.search
{
	[SourceFile("com/solrivik/shared/search/PositiveIntRange.java")]
	public class PositiveIntRange : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			137,
			109,
			177,
			104,
			136
		})]
		public PositiveIntRange(int left, int right)
		{
			// Rejects negative bounds and empty or reversed ranges. (2, 5) is accepted with length
			// 3, while (5, 5), (6, 5) and (-1, 4) all throw.
			if (left < 0 || right < 0 || left >= right)
			{
				string request = "Values should not be lower than 0 and left value has to be lower than right.";
				throw new global::java.lang.IllegalArgumentException(request);
			}
			this.left = left;
			this.right = right;
		}

		[LineNumberTable(30)]
		public virtual int getLeft()
		{
			return this.left;
		}

		[LineNumberTable(37)]
		public virtual int getRight()
		{
			return this.right;
		}

		[LineNumberTable(44)]
		public virtual int getLength()
		{
			// The result is always at least 1, because the constructor requires left < right. It
			// cannot overflow, because both bounds are non-negative.
			return this.right - this.left;
		}

		private int left;

		private int right;

		private const string INVALID_VALUES_MSG = "Values should not be lower than 0 and left value has to be lower than right.";
	}
}
