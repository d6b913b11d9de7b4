/*
 * Keeps per-job progress state in a static weak map keyed by job, so an entry lasts only while the
 * job is otherwise referenced. add creates a fresh store for a job and get returns it, or null.
 * The job reports progress through the JobProgressUpdater the store hands out, and each update
 * records the value together with the current time in milliseconds.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.thread.job.manager
{
	[SourceFile("SourceFile")]
	public class JobStore : java.lang.Object
	{
		private JobProgressUpdater progressUpdater;

		private int progress;

		/// <summary>
		/// -1 means no progress has been reported yet; otherwise it holds the milliseconds since
		/// the epoch of the last update.
		/// </summary>
		private long lastProgressTimestamp;

		[Signature("Ljava/util/WeakHashMap<Lcom/solrivik/thread/job/Job<*>;Lcom/solrivik/thread/job/manager/JobStore;>;")]
		private static WeakHashMap stores;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 114
		})]
		[Signature("(Lcom/solrivik/thread/job/Job<*>;)V")]
		public static void add(Job job)
		{
			// Replaces any existing store for the same job, resetting progress to 0 and the
			// timestamp to -1.
			JobStore.stores.put(job, new JobStore());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(49)]
		[Signature("(Lcom/solrivik/thread/job/Job<*>;)Lcom/solrivik/thread/job/manager/JobStore;")]
		public static JobStore get(Job job)
		{
			// Returns null for a job that was never added.
			return (JobStore)JobStore.stores.get(job);
		}

		[LineNumberTable(74)]
		public virtual JobProgressUpdater getJobProgressUpdater()
		{
			return this.progressUpdater;
		}

		[LineNumberTable(66)]
		public virtual long getLastProgressTimestamp()
		{
			return this.lastProgressTimestamp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 66, 137, 210, 136
		})]
		public JobStore()
		{
			// The updater holds a reference back to this store, so updates made through it land
			// here.
			this.progressUpdater = new JobStore.ProgressUpdater(this);
			this.progress = 0;
			this.lastProgressTimestamp = -1L;
		}

		/// <summary>
		/// Reached only through ProgressUpdater; any int is stored as given, with no range check.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 104, 108
		})]
		private void setProgress(int i)
		{
			this.progress = i;
			this.lastProgressTimestamp = global::java.lang.System.currentTimeMillis();
		}

		[LineNumberTable(57)]
		public virtual int getProgress()
		{
			return this.progress;
		}

		[LineNumberTable(33)]
		static JobStore()
		{
			JobStore.stores = new WeakHashMap();
		}

		/// <summary>
		/// Adapter that forwards updateProgress to the owning store's private setProgress.
		/// </summary>
		[SpecialName]
		private sealed class ProgressUpdater : JobProgressUpdater
		{
			private readonly JobStore store;

			internal ProgressUpdater(JobStore store)
			{
				this.store = store;
			}

			public void updateProgress(int progress)
			{
				this.store.setProgress(progress);
			}
		}
	}
}
