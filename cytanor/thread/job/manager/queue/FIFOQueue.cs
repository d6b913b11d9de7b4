/*
 * Holds waiting managed jobs in a list in arrival order and offers the oldest as the next one to
 * run. Jobs stay in the list until remove is called, so getNextWaitingJobToExecute only peeks and
 * returns the same job on repeated calls. Iteration, forEach, spliterator and .NET enumeration all
 * walk that same list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using IKVM.Attributes;
using java.lang;
using java.util.function;

namespace cytanor.thread.job.manager.queue
{
	[Implements(new string[]{"cytanor.thread.job.manager.queue.ManageableJobQueue"})]
	[SourceFile("SourceFile")]
	public class FIFOQueue : java.lang.Object, ManageableJobQueue, Iterable, IEnumerable
	{
		[Signature("Ljava/util/List<Lcom/solrivik/thread/job/manager/ManageableJob<**>;>;")]
		private java.util.List jobs;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139, 130, 137
		})]
		public FIFOQueue()
		{
			this.jobs = new java.util.ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(23)]
		public virtual int size()
		{
			return this.jobs.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 110
		})]
		[Signature("(Lcom/solrivik/thread/job/manager/ManageableJob<**>;)V")]
		public virtual void add(ManageableJob managedJob)
		{
			// Duplicates are allowed; adding the same job twice stores it twice.
			this.jobs.add(managedJob);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		[Signature("()Lcom/solrivik/thread/job/manager/ManageableJob<**>;")]
		public virtual ManageableJob getNextWaitingJobToExecute()
		{
			// Returns null on an empty queue; with jobs [A, B] it returns A.
			return (!this.jobs.isEmpty()) ? ((ManageableJob)this.jobs.get(0)) : null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 110
		})]
		[Signature("(Lcom/solrivik/thread/job/manager/ManageableJob<**>;)V")]
		public virtual void remove(ManageableJob manageableJob)
		{
			// Removes only the first occurrence; a job that is not present leaves the list
			// unchanged.
			this.jobs.remove(manageableJob);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(55)]
		[Signature("()Ljava/util/Iterator<Lcom/solrivik/thread/job/manager/ManageableJob<**>;>;")]
		public virtual java.util.Iterator iterator()
		{
			// Iterates the live list, so adding or removing jobs mid-iteration may make the
			// ArrayList iterator throw ConcurrentModificationException.
			return this.jobs.iterator();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual void forEach(Consumer action)
		{
			// A null action throws NullPointerException before any job is visited.
			java.util.Objects.requireNonNull(action);
			java.util.Iterator jobIterator = this.iterator();
			while (jobIterator.hasNext())
			{
				action.accept(jobIterator.next());
			}
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual java.util.Spliterator spliterator()
		{
			// The size is reported as unknown and no characteristics are set.
			return java.util.Spliterators.spliteratorUnknownSize(this.iterator(), 0);
		}

		[SpecialName, HideFromJava]
		IEnumerator IEnumerable.GetEnumerator()
		{
			// Lets .NET foreach walk the queue through the same Java iterator.
			return new ikvm.lang.IterableEnumerator(this);
		}
	}
}
