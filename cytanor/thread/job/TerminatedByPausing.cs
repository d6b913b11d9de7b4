/*
 * Checked exception marking a job that a stop request ended. StoppableCallable records STOPPED
 * when call0 throws it, and throws it when a job stopped before starting is called.
 */
using IKVM.Attributes;

using java.lang;

using System;
using System.Runtime.Serialization;

namespace cytanor.thread.job
{
	[Serializable, SourceFile("SourceFile")]
	public class TerminatedByPausing : java.lang.Exception
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(12)]
		public TerminatedByPausing()
		{
		}

		[HideFromJava]
		protected TerminatedByPausing(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
