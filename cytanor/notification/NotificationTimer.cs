/*
 * Runs each timed notification generator through repeating time windows. registerTimedGenerator
 * records the generator, builds a period key from its next window and schedules a PeriodStartTask
 * at the window's start on the shared DefaultTimer. That task activates the generator through
 * NotificationManager and schedules a PeriodEndTask at the window's end. The end task deactivates
 * the generator and, if another window exists, schedules the next start task. Every task records
 * itself by generator id in startTasks or endTasks, so unregisterTimedGenerator can cancel
 * whichever task is still pending.
 */
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.thread;
using cytanor.thread.timer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.concurrent;

namespace cytanor.notification
{
	[SourceFile("SourceFile")]
	public class NotificationTimer : Object
	{
		/// <summary>
		/// Opens one window for its generator and carries the window's end time forward, so the
		/// matching end task can be scheduled once activation is done.
		/// </summary>
		[SignatureAttribute("<T:Lcom/solrivik/notification/NotificationGenerator;:Lcom/solrivik/notification/TimedGenerator;>Lcom/solrivik/thread/timer/DefaultTimerTask;")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class PeriodStartTask : DefaultTimerTask
		{
			private NotificationTimer timer;

			[SignatureAttribute("TT;")]
			private NotificationGenerator generator;

			/// <summary>
			/// Absolute end of the window in milliseconds, as returned by Times.getEndTime, and
			/// used as the date of the end task.
			/// </summary>
			private long endTime;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SignatureAttribute("(Lcom/solrivik/notification/NotificationTimer;TT;J)V")]
			[LineNumberTable(new byte[]
			{
				159, 125,
				66, 105,
				104, 104,
				104, 116
			})]
			public PeriodStartTask(NotificationTimer timer, NotificationGenerator generator, long endTime)
			{
				this.timer = timer;
				this.generator = generator;
				this.endTime = endTime;
				// The task records itself at construction so unregisterTimedGenerator can cancel
				// it before it runs.
				lock (timer.startTasks)
				{
					timer.startTasks.put(generator.getId(), this);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 122,
				98, 125,
				113, 159, 17,
				102, 36,
				99, 99
			})]
			public override void runImpl()
			{
				try
				{
					// The entry is removed first, so a later unregister does not cancel a task
					// that has already run.
					lock (this.timer.startTasks)
					{
						this.timer.startTasks.remove(this.generator.getId());
					}
					NotificationManager.getInstance().activateGenerator(this.generator);
					DefaultTimer instance = DefaultTimer.getInstance();
					NotificationTimer.PeriodEndTask task = new NotificationTimer.PeriodEndTask(this.timer, this.generator);
					// The end task is scheduled only after activation, which makes each window run
					// as activate, then deactivate.
					instance.schedule(task, new Date(this.endTime));
				}
				finally
				{
					// The thread's session bindings are always released, even when activation
					// throws.
					SessionLocal.allRemoveThreadFromSession();
				}
			}
		}

		/// <summary>
		/// Closes one window for its generator and then chains to the next window, so a single
		/// registration keeps cycling for as long as getNextTimes yields future windows.
		/// </summary>
		[SignatureAttribute("<T:Lcom/solrivik/notification/NotificationGenerator;:Lcom/solrivik/notification/TimedGenerator;>Lcom/solrivik/thread/timer/DefaultTimerTask;")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class PeriodEndTask : DefaultTimerTask
		{
			private NotificationTimer timer;

			[SignatureAttribute("TT;")]
			private NotificationGenerator generator;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SignatureAttribute("(Lcom/solrivik/notification/NotificationTimer;TT;)V")]
			[LineNumberTable(new byte[]
			{
				159, 116,
				130, 105,
				104, 104,
				116
			})]
			public PeriodEndTask(NotificationTimer timer, NotificationGenerator generator)
			{
				this.timer = timer;
				this.generator = generator;
				// Recorded the same way as the start task, so unregisterTimedGenerator can still
				// cancel a window that is currently open.
				lock (timer.endTasks)
				{
					timer.endTasks.put(generator.getId(), this);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 113,
				130, 125,
				118, 114,
				119, 127,
				28, 191,
				23, 102,
				36, 99,
				131
			})]
			public override void runImpl() 
			{
				try
				{
					lock (this.timer.endTasks)
					{
						this.timer.endTasks.remove(this.generator.getId());
					}
					NotificationManager.getInstance().deactivateGenerator(this.generator.getId());
					// After a window ends, the next one is scheduled. A missing next window, or
					// one that ended before now, stops the cycle.
					Times nextTimes = ((TimedGenerator)this.generator).getNextTimes();
					// The test here is >= while registerTimedGenerator uses >. With now at 5000, a
					// next window ending at 5000 is still scheduled here but would be skipped at
					// registration.
					if (nextTimes != null && nextTimes.getEndTime() >= java.lang.System.currentTimeMillis())
					{
						((TimedGenerator)this.generator).setTimedPeriodKey(nextTimes.getStartTime() + "-" + 
							nextTimes.getEndTime());
						DefaultTimer instance = DefaultTimer.getInstance();
						NotificationTimer.PeriodStartTask task = new NotificationTimer.PeriodStartTask(this.timer, this.generator, nextTimes.getEndTime());
						instance.schedule(task, new Date(nextTimes.getStartTime()));
					}
				}
				finally
				{
					SessionLocal.allRemoveThreadFromSession();
				}
			}
		}

		/// <summary>
		/// Holds each registered timed generator by id until unregisterTimedGenerator removes it.
		/// </summary>
		[Signature("Ljava/util/concurrent/ConcurrentHashMap<Lcom/solrivik/id/GUID;Lcom/solrivik/notification/NotificationGenerator;>;")]
		private ConcurrentHashMap timedGenerators;

		/// <summary>
		/// A plain HashMap, so every read and write is done while holding a lock on the map itself.
		/// Each id has one entry, which is the most recently constructed start task.
		/// </summary>
		[Signature("Ljava/util/HashMap<Lcom/solrivik/id/GUID;Lcom/solrivik/notification/NotificationTimer$b<*>;>;")]
		private HashMap startTasks;

		/// <summary>
		/// Guarded in the same way as startTasks. Each id has one entry, which is the end task of
		/// its open window.
		/// </summary>
		[Signature("Ljava/util/HashMap<Lcom/solrivik/id/GUID;Lcom/solrivik/notification/NotificationTimer$a<*>;>;")]
		private HashMap endTasks;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139,
			162, 137,
			108, 108
		})]
		public NotificationTimer()
		{
			this.timedGenerators = new ConcurrentHashMap();
			this.startTasks = new HashMap();
			this.endTasks = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Lcom/solrivik/notification/NotificationGenerator;:Lcom/solrivik/notification/TimedGenerator;>(TT;)V")]
		[LineNumberTable(new byte[]
		{
			159, 136,
			130, 116,
			103, 109,
			109, 127,
			23, 159, 11
		})]
		internal virtual void registerTimedGenerator(NotificationGenerator ng) 
		{
			this.timedGenerators.put(ng.getId(), ng);
			// Wall-clock milliseconds, compared against the window end below.
			long num = java.lang.System.currentTimeMillis();
			Times nextTimes = ((TimedGenerator)ng).getNextTimes();
			// Windows that have already ended are not scheduled. A window that is already open
			// still gets a start task, with its start time in the past.
			if (nextTimes != null && nextTimes.getEndTime() > num)
			{
				((TimedGenerator)ng).setTimedPeriodKey(nextTimes.getStartTime() + "-" + nextTimes.getEndTime());
				DefaultTimer instance = DefaultTimer.getInstance();
				NotificationTimer.PeriodStartTask task = new NotificationTimer.PeriodStartTask(this, ng, nextTimes.getEndTime());
				instance.schedule(task, new Date(nextTimes.getStartTime()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132,
			66, 115,
			100, 136,
			115, 100,
			136, 110
		})]
		public virtual void unregisterTimedGenerator(GUID generatorId)
		{
			// Each task is removed while its map's lock is held, but cancelled after the lock is
			// released. A task that already took itself out of the map in runImpl is not found
			// here and keeps running.
			NotificationTimer.PeriodStartTask startTask;
			lock (this.startTasks)
			{
				startTask = (NotificationTimer.PeriodStartTask)this.startTasks.remove(generatorId);
			}
			if (startTask != null)
			{
				startTask.cancel();
			}
			NotificationTimer.PeriodEndTask endTask;
			lock (this.endTasks)
			{
				endTask = (NotificationTimer.PeriodEndTask)this.endTasks.remove(generatorId);
			}
			if (endTask != null)
			{
				endTask.cancel();
			}
			// The generator record is dropped after its pending tasks are cancelled. Deactivating
			// an active generator is left to NotificationManager.unregisterGenerator, which calls
			// this method first.
			this.timedGenerators.remove(generatorId);
		}
	}
}
