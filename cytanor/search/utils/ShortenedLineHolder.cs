/*
 * Pairs a shortened line of text with a PositiveIntRange of occurrence indexes. The constructor
 * stores both values as given, and the getters return the same references unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.shared.search;
using IKVM.Attributes;

namespace cytanor.search.utils
{
	[SourceFile("SourceFile")]
	public class ShortenedLineHolder : java.lang.Object
	{
		private string line;

		private PositiveIntRange occurrenceIndexes;

		[LineNumberTable(25)]
		public virtual string getLine()
		{
			return this.line;
		}

		[LineNumberTable(32)]
		public virtual PositiveIntRange getOccurrenceIndexes()
		{
			return this.occurrenceIndexes;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			105,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortenedLineHolder(string shortenedLine, PositiveIntRange occurrenceIndexes)
		{
			this.line = shortenedLine;
			// Neither argument is checked, so null may be stored and returned by either getter.
			this.occurrenceIndexes = occurrenceIndexes;
		}
	}
}
