/*
 * Identifies one header cell of a crosstab axis by a sort value, a total flag, the header it
 * belongs to and its group level, plus a position and a depth that are set later. Keys order
 * themselves with totals after all ordinary values, and otherwise by a weighted collating
 * comparison. Two keys are equal when their total flags match and their values compare equal, so
 * the header and level play no part in equality or hashing. Position and depth are also left out
 * of equals and hashCode, so they can be changed while the key sits in a hash map.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.rowsource;
using java.lang;
using Object = System.Object;


#pragma warning disable CS0109


namespace cytanor.report.crosstab
{
	[IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/report/crosstab/e;>;")]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.lang.Comparable" })]
	public class CellKey : java.lang.Object, java.lang.Comparable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CrossTabHeader header;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool isTotal;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private System.IComparable sortValue;

		// Set by CrossTabNode.ComputeOffset after the key is created, together with depth.
		private int position;

		private int depth;

		// Group level given at construction; for a total key it is the level whose subtotal it
		// stands for.
		private int level;

		[LineNumberTable(new byte[]
		{
			159, 134, 129, 67, 105, 100, 145, 104,
			104, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CellKey(System.IComparable sortValue, bool isTotal, [DynamicAnnotation(new object[]
		{
			(byte)64, "Ljavax/annotation/Nonnull;"
		})] CrossTabHeader header, int level)
		{
			// A null header is rejected at once because GetLabel and GetHeader read it without
			// checks.
			if (header == null)
			{
				throw new java.lang.IllegalArgumentException("Parameter \'header\' is null");
			}

			this.header = header;
			this.sortValue = sortValue;
			this.isTotal = isTotal;
			this.level = level;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 98, 113, 131, 113, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int CompareKeys(CellKey l)
		{
			// A total key always sorts after a non-total one: total against ordinary gives 1, and
			// ordinary against total gives -1. Only when both flags match do the values decide,
			// compared with weight 0.
			bool value = this.isTotal;
			if (value && !l.isTotal)
			{
				return 1;
			}

			value = this.isTotal;
			if (!value && l.isTotal)
			{
				return -1;
			}

			var value2 = CollatingComparer.CompareWeighted(this.sortValue, l.sortValue, 0);
			return value2;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 162, 101, 131, 105, 131, 104,
			111, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(Object obj)
		{
			if (obj == this)
			{
				return true;
			}

			if (!(obj is CellKey))
			{
				return false;
			}

			var other = (CellKey)obj;
			var type = this.isTotal;
			var value = other.isTotal;
			if (type != value)
			{
				return false;
			}

			// Kept in step with hashCode: two keys with the same flag and equal values count as
			// one map entry even when their headers differ.
			var value2 = CollatingComparer.AreEqual(this.sortValue, other.sortValue);
			return value2;
		}

		[LineNumberTable(81)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int value;
			// Every key with a null value hashes to the fixed 233. The total flag is left out,
			// which is allowed because it only narrows equality.
			if (this.sortValue != null)
			{
				value = this.sortValue.GetHashCode();
			}
			else
			{
				value = 233;
			}

			return value;
		}

		[LineNumberTable(97)]
		public virtual System.IComparable GetValue()
		{
			return this.sortValue;
		}

		[LineNumberTable(105)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element GetLabel()
		{
			Element value;
			// Total keys show the header's text, ordinary keys its field element.
			if (this.isTotal)
			{
				value = this.header.getText();
			}
			else
			{
				value = this.header.getFieldElement();
			}

			return value;
		}

		[LineNumberTable(113)]
		public virtual CrossTabHeader GetHeader()
		{
			return this.header;
		}

		[LineNumberTable(121)]
		public virtual bool IsTotal()
		{
			return this.isTotal;
		}

		[LineNumberTable(129)]
		public virtual int GetPosition()
		{
			return this.position;
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 98, 104
		})]
		public virtual void SetPosition(int position)
		{
			this.position = position;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 98, 104
		})]
		public virtual void SetDepth(int depth)
		{
			this.depth = depth;
		}

		[LineNumberTable(161)]
		public virtual int GetLevel()
		{
			return this.level;
		}

		[LineNumberTable(14)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual int compareTo(Object other)
		{
			// The argument is cast to CellKey, so comparing against any other type throws an
			// InvalidCastException.
			var result = this.CompareKeys((CellKey)other);
			return result;
		}

		[HideFromJava]
		[EditorBrowsable(EditorBrowsableState.Never)]
		int System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}
}
