/*
 * A cell key made of two keys, where equality and hashing take both keys into account. The value,
 * total flag, header and level it shows through the base class all come from the second key.
 */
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

namespace cytanor.report.crosstab
{
	[SourceFile("SourceFile")]
	public class CompositeKey : CellKey
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CellKey firstKey;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CellKey secondKey;

		[LineNumberTable(new byte[] { 159, 138, 98, 159, 2, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CompositeKey(CellKey firstKey, CellKey secondKey)
			: base(secondKey.GetValue(), secondKey.IsTotal(), secondKey.GetHeader(), secondKey.GetLevel())
		{
			this.firstKey = firstKey;
			this.secondKey = secondKey;
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 105, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Only another CompositeKey can be equal. Both parts must match, and a null part
			// throws once it is dereferenced.
			if (!(obj is CompositeKey))
			{
				return false;
			}
			return ((secondKey.equals(((CompositeKey)obj).secondKey) && firstKey.equals(((CompositeKey)obj).firstKey)) ? 1 : 0) != 0;
		}

		[LineNumberTable(39)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// The sum of both hashes agrees with equals, because equal pairs give equal sums. The
			// sum is also the same if the two keys are swapped.
			return secondKey.hashCode() + firstKey.hashCode();
		}
	}
}
