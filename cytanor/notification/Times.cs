/*
 * Holds a fixed pair of long values, a start time and an end time, set once in the constructor and
 * read through getters; the code never checks that the end comes after the start.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.notification
{
	[SourceFile("SourceFile")]
	public class Times : Object
	{
		private long startTime;

		private long endTime;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138,
			162, 105,
			104, 104
		})]
		public Times(long startTime, long endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}

		[LineNumberTable(37)]
		public virtual long getEndTime()
		{
			return this.endTime;
		}

		[LineNumberTable(29)]
		public virtual long getStartTime()
		{
			return this.startTime;
		}
	}
}
