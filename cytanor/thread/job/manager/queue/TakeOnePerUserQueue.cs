/*
 * Chooses the next waiting job so that clients and users who already have a running job are passed
 * over when possible. The running-jobs list comes from the constructor and is read on every call,
 * while the waiting jobs come from the inherited FIFO list. Selection runs in two passes, first by
 * client IP and then by user id. It falls back to plain FIFO order when neither pass finds a job.
 * Nothing is removed from either list.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using IKVM.Attributes;
using java.lang;
using java.util.function;

namespace cytanor.thread.job.manager.queue
{
	[Implements(new string[]{"cytanor.thread.job.manager.queue.ManageableJobQueue"})]
	[SourceFile("SourceFile")]
	public class TakeOnePerUserQueue : FIFOQueue, ManageableJobQueue, Iterable, IEnumerable
	{
		[Signature("Ljava/util/List<Lcom/solrivik/thread/job/manager/ManageableJob<**>;>;")]
		private java.util.List runningJobs;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			105,
			104
		})]
		[Signature("(Ljava/util/List<Lcom/solrivik/thread/job/manager/ManageableJob<**>;>;)V")]
		public TakeOnePerUserQueue(java.util.List runningJobs)
		{
			// Kept by reference, not copied, so changes its owner makes are seen on the next
			// selection.
			this.runningJobs = runningJobs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 103, 127, 2, 105, 142,
			99, 125, 121, 132, 131, 104, 127, 6,
			106, 144, 99, 127, 1, 122, 132, 99
		})]
		[Signature("()Lcom/solrivik/thread/job/manager/ManageableJob<**>;")]
		public override ManageableJob getNextWaitingJobToExecute()
		{
			// First pass: collect the IPs of running jobs, skipping null ones.
			java.util.HashSet runningClientIps = new java.util.HashSet();
			java.util.Iterator iterator = this.runningJobs.iterator();
			while (iterator.hasNext())
			{
				ManageableJob manageableJob = (ManageableJob)iterator.next();
				if (manageableJob.getClientIp() != null)
				{
					runningClientIps.add(manageableJob.getClientIp());
				}
			}
			// The first waiting job with no IP, or with an IP not running, wins; for example,
			// running IP x and waiting [A(x), B(y)] gives B.
			java.util.Iterator iterator2 = this.iterator();
			while (iterator2.hasNext())
			{
				ManageableJob manageableJob = (ManageableJob)iterator2.next();
				if (manageableJob.getClientIp() == null || !runningClientIps.contains(manageableJob.getClientIp()))
				{
					return manageableJob;
				}
			}
			// Reached only if every waiting job has a non-null IP that is already running; the
			// same test is repeated with user ids.
			java.util.HashSet runningUserIds = new java.util.HashSet();
			java.util.Iterator iterator3 = this.runningJobs.iterator();
			while (iterator3.hasNext())
			{
				ManageableJob manageableJob = (ManageableJob)iterator3.next();
				if (manageableJob.userAccountID() != null)
				{
					runningUserIds.add(manageableJob.userAccountID());
				}
			}
			// With running user u and waiting [A(x,u), B(x,v)], A is skipped and B is returned.
			java.util.Iterator iterator4 = this.iterator();
			while (iterator4.hasNext())
			{
				ManageableJob manageableJob = (ManageableJob)iterator4.next();
				if (manageableJob.userAccountID() == null || !runningUserIds.contains(manageableJob.userAccountID()))
				{
					return manageableJob;
				}
			}
			// Reached when every waiting job has both a running IP and a running user, or the
			// queue is empty, so the oldest waiting job, or null, is returned.
			return base.getNextWaitingJobToExecute();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public override void forEach(Consumer action)
		{
			// Delegates unchanged to FIFOQueue.
			base.forEach(action);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public override java.util.Spliterator spliterator()
		{
			return base.spliterator();
		}

		[SpecialName, HideFromJava]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}
	}
}
