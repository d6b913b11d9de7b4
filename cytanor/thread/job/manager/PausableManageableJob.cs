/*
 * Wraps a PausableJob in the general managed-job handling, and on pause first runs the base pause
 * logic, then calls stopJobDone on the wrapped job.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.thread.job;
using java.lang;

namespace cytanor.thread.job.manager
{
	[Signature("<RT:Ljava/lang/Object;>Lcom/solrivik/thread/job/manager/ManageableJob<TRT;Lcom/solrivik/thread/job/PausableJob<TRT;>;>;")]
	[SourceFile("SourceFile")]
	public class PausableManageableJob : ManageableJob
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 107
		})]
		[Signature("(Lcom/solrivik/thread/job/PausableJob<TRT;>;I)V")]
		public PausableManageableJob(PausableJob job, int defaultWeight) : base(job, defaultWeight)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 135, 115
		})]
		public override void onPaused()
		{
			// The cast relies on the constructor accepting only a PausableJob as the wrapped job.
			base.onPaused();
			((PausableJob)this.job()).stopJobDone();
		}

		[HideFromJava]
		static PausableManageableJob()
		{
			// Runs ManageableJob's static setup before this type is first used.
			ManageableJob.staticInit();
		}
	}
}
