/*
 * Runs Runnable or Callable jobs on daemon worker threads, each job running under its
 * RunnableSession. Each job is wrapped in a Work, which registers itself in sessionWorks under its
 * session and is then put on mainQueue or subQueue. Putting a job on a queue may start a new
 * WorkerThread, and it pulses lockObject to wake waiting workers. Workers take sub-jobs before
 * main jobs, and take a main job only when memory is available or no main job is running. When a
 * job ends, the worker stores its result or exception, marks it done and drops it from
 * sessionWorks. lockObject guards the queues, sessionWorks, workerThreads and each Work's done and
 * thread fields, and join waits on that same lock.
 */
using System;
using System.Threading;
using cytanor.cache;
using cytanor.thread.job.manager;

namespace cytanor.thread
{
    public partial class ThreadPool : java.lang.Object
    {
		/// <summary>
		/// Outside the pool this returns the SessionLocator session alone, or an empty list. Inside
		/// the pool it walks parentWork links from the running Work, adding each session, and stops
		/// after adding the first explicit parentSession. Example: work A (session S1) was started
		/// from inside work B (session S2), and B was given parent P; the result is [S1, S2, P].
		/// </summary>
		public virtual java.util.List getParentSessionsForCurrentThread()
		{
			if (!isPoolThread())
			{
				if (SessionLocator.exists())
				{
					java.util.ArrayList arrayList = new java.util.ArrayList();
					arrayList.add(SessionLocator.getCurrent());
					return arrayList;
				}
				return java.util.Collections.emptyList();
			}
			// isPoolThread compared the exact runtime type, so this cast to WorkerThread matches
			// the check.
			Work work = ((WorkerThread)java.lang.Thread.currentThread()).currentWork;
			java.util.ArrayList sessions = new java.util.ArrayList();
			for (;;)
			{
				if (work == null)
				{
					break;
				}
				sessions.add(work.session);
				if (work.parentSession != null)
				{
					sessions.add(work.parentSession);
					break;
				}
				work = work.parentWork;
			}
			return sessions;
		}

		/// <summary>
		/// The session's Work list is copied under the lock, then each Work's thread is read
		/// outside the lock; queued works have a null thread and are skipped.
		/// </summary>
		public virtual java.util.List getStackTraces(RunnableSession session)
		{
			java.util.ArrayList works = new java.util.ArrayList();
			object obj;
			Monitor.Enter(obj = this.lockObject);
			try
			{
				java.util.List list = (java.util.List)this.sessionWorks.get(session);
				if (list != null)
				{
					works.addAll(list);
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
			java.util.ArrayList traces = new java.util.ArrayList();
			java.util.Iterator iterator = works.iterator();
			while (iterator.hasNext())
			{
				Work work = (Work)iterator.next();
				// The field is read once into a local because the worker clears work.thread when
				// the job ends.
				WorkerThread thread = work.thread;
				if (thread != null)
				{
					ThreadStackTrace value = new ThreadStackTrace(thread.getName(), thread.getStackTrace());
					traces.add(value);
				}
			}
			return traces;
		}

		public ThreadPool()
		{
			// Workers are created lazily by the enqueue methods, not here, so a new pool holds no
			// threads.
			this.lockObject = new java.lang.Object();
			this.mainQueue = new java.util.ArrayList();
			this.subQueue = new java.util.ArrayList();
			this.workerThreads = new java.util.ArrayList();
			this.threadCount = new java.util.concurrent.atomic.AtomicInteger();
			this.runningMainCount = new java.util.concurrent.atomic.AtomicInteger();
			this.idleCount = new java.util.concurrent.atomic.AtomicInteger();
			this.sessionWorks = new java.util.HashMap();
		}

		private Work enqueueMainWork(Work work)
		{
			object obj;
			Monitor.Enter(obj = this.lockObject);
			try
			{
				this.mainQueue.add(work);
				// Start a thread only when idle threads cannot cover the queued main jobs, and
				// running main jobs plus idle threads stay under the JobManager.THREAD_POOL_MAX_SIZE limit.
				// Example: limit 4, 3 running, 1 idle means no new thread.
				if (idleCount.get() < mainQueue.size() && runningMainCount.get() + idleCount.get() < ((java.lang.Integer)JobManager.THREAD_POOL_MAX_SIZE.get()).intValue())
				{
					this.startWorkerThread();
				}
                // Wakes workers blocked in run so they see the new item, including one in the
                // timed memory wait.
                Monitor.PulseAll(lockObject);
			}
			finally
			{
				Monitor.Exit(obj);
			}
            return work;
		}

		public virtual Work startMainThread(java.util.concurrent.Callable callable, RunnableSession session, RunnableSession parentSession)
		{
			return this.enqueueMainWork(new Work(this, callable, session, parentSession));
		}

		/// <summary>
		/// Only a NamedTask renames the current thread: the new name is its task name, prefixed
		/// with "Session &lt;id&gt;: " when LogID has an id. The old name is returned for
		/// restoreThreadName. Any other task returns null, so its name is left untouched.
		/// </summary>
		private static string applyTaskName(object obj)
		{
			if (obj is NamedTask)
			{
				string name = java.lang.Thread.currentThread().getName();
				string taskName = ((NamedTask)obj).getTaskName();
				string iD = cytanor.logging.LogID.getID();
				if (taskName != null)
				{
					java.lang.Thread.currentThread().setName((iD != null ? "Session " + iD + ": " : "") + taskName);
				}
				return name;
			}
			return null;
		}

		private static void restoreThreadName(string str)
		{
			if (str != null)
			{
				java.lang.Thread.currentThread().setName(str);
			}
		}

		/// <summary>
		/// Returns null on threads outside the pool; the Work constructor uses this to link
		/// parentWork.
		/// </summary>
		private Work getCurrentWork()
		{
			if (!isPoolThread())
			{
				return null;
			}
			WorkerThread thread = (WorkerThread)java.lang.Thread.currentThread();
			return thread.currentWork;
		}

		private Work enqueueSubWork(Work work)
		{
			object obj;
			Monitor.Enter(obj = this.lockObject);
			try
			{
				this.subQueue.add(work);
				// Sub-jobs are not capped by JobManager.THREAD_POOL_MAX_SIZE, so a main job waiting on its sub-jobs
				// cannot deadlock for lack of threads.
				if (this.idleCount.get() < this.subQueue.size())
				{
					this.startWorkerThread();
				}
                // Sub-jobs also wake waiting workers, who take them before any main job.
                Monitor.PulseAll(lockObject);
			}
			finally
			{
				Monitor.Exit(obj);
			}
            return work;
		}

		/// <summary>
		/// Installs the session before the run and undoes the steps in reverse order afterwards, so
		/// a worker's next job starts without this session. If a step throws before applyTaskName,
		/// name stays null and no rename is restored.
		/// </summary>
		private static void runWithSession(java.lang.Runnable r, RunnableSession rs)
		{
			string name = null;
			try
			{
				SessionLocator.put(rs);
				rs.setThreadLocal();
				name = applyTaskName(r);
				r.run();
			}
			finally
			{
				rs.resetThreadLocal();
				SessionLocator.remove();
				restoreThreadName(name);
			}
		}

		/// <summary>
		/// Same steps as runWithSession, but returns the call's result; any exception from call
		/// propagates after cleanup.
		/// </summary>
		private static object callWithSession(java.util.concurrent.Callable c, RunnableSession rs)
		{
			string name = null;
			object result;
			try
			{
				SessionLocator.put(rs);
				rs.setThreadLocal();
				name = applyTaskName(c);
				result = c.call();
			}
			finally
			{
				rs.resetThreadLocal();
				SessionLocator.remove();
				restoreThreadName(name);
			}
			return result;
		}

		/// <summary>
		/// The new thread counts as idle until its run loop takes a Work and decrements idleCount.
		/// The enqueue methods call this while holding lockObject, and a cancelled worker calls it
		/// to replace itself.
		/// </summary>
		private void startWorkerThread()
		{
			WorkerThread thread = new WorkerThread(this);
			thread.start();
			this.threadCount.getAndIncrement();
			this.idleCount.getAndIncrement();
			this.workerThreads.add(thread);
		}

		public virtual bool isPoolThread()
		{
			// The comparison is by exact type, so only threads whose runtime type is WorkerThread
			// count as pool threads.
			return java.lang.Thread.currentThread().GetType() == typeof(WorkerThread);
		}

		public virtual Work startMainThread(java.lang.Runnable runnable, RunnableSession session, RunnableSession parentSession)
		{
			return this.enqueueMainWork(new Work(this, runnable, session, parentSession));
		}

		public virtual void shutdown()
		{
            object obj;
            WorkerThread[] threads;
            // Waiting workers woken here cannot recheck stopped until the lock is released, and by
            // then every flag is set.
            Monitor.Enter(obj = this.lockObject);
			try
			{
				this.mainQueue.clear();
				this.subQueue.clear();
                Monitor.PulseAll(lockObject);
				threads = (WorkerThread[])this.workerThreads.toArray(new WorkerThread[this.workerThreads.size()]);
				this.workerThreads.clear();
				for (int index = 0; index < threads.Length; index++)
				{
					threads[index].stopped = true;
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
			// stopThread runs on the snapshot after the lock is released, so workers that need the
			// lock to finish a job are not held up here.
			for (int index = 0; index < threads.Length; index++)
			{
				ThreadUtils.stopThread(threads[index]);
			}
		}

		public virtual java.lang.Thread[] getWorkerThreads()
		{
			return (java.lang.Thread[])this.workerThreads.toArray(new java.lang.Thread[this.workerThreads.size()]);
		}

		/// <summary>
		/// Runs on the caller's thread with the session installed; no Work or queue is involved.
		/// </summary>
		public static void executeImmediate(java.lang.Runnable runnable, RunnableSession session)
		{
			runWithSession(runnable, session);
		}

		public static object executeImmediate(java.util.concurrent.Callable callable, RunnableSession session)
		{
			return callWithSession(callable, session);
		}

		/// <summary>
		/// Passing findAutomatically makes the new Work link to the Work the calling pool thread is
		/// running.
		/// </summary>
		public virtual Work startMainThread(java.util.concurrent.Callable callable, RunnableSession session)
		{
			return this.startMainThread(callable, session, findAutomatically);
		}

		public virtual Work startMainThread(java.lang.Runnable runnable, RunnableSession session)
		{
			return this.startMainThread(runnable, session, findAutomatically);
		}

		public virtual int getMainQueueSize()
		{
			return this.mainQueue.size();
		}

		public virtual Work startSubThread(java.util.concurrent.Callable callable, RunnableSession session)
		{
			return this.startSubThread(callable, session, findAutomatically);
		}

		public virtual Work startSubThread(java.util.concurrent.Callable callable, RunnableSession session, RunnableSession parentSession)
		{
			return this.enqueueSubWork(new Work(this, callable, session, parentSession));
		}

		public virtual Work startSubThread(java.lang.Runnable runnable, RunnableSession session)
		{
			return this.startSubThread(runnable, session, findAutomatically);
		}

		public virtual Work startSubThread(java.lang.Runnable runnable, RunnableSession session, RunnableSession parentSession)
		{
			return this.enqueueSubWork(new Work(this, runnable, session, parentSession));
		}

		public virtual bool cancel(RunnableSession session)
		{
			// result starts at 1 and is ANDed with each stopThread outcome, so cancel returns true
			// only when every running thread reported stopped, and also when none was running.
			// Example: two queued works and one running whose stop fails gives false.
			int result = 1;
			java.util.ArrayList works = new java.util.ArrayList();
			object obj;
			Monitor.Enter(obj = this.lockObject);
			try
			{
				java.util.List list = (java.util.List)this.sessionWorks.get(session);
				if (list != null)
				{
					works.addAll(list);
					java.util.Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						Work work = (Work)iterator.next();
						// The non-short-circuit | tries both queues; a removed Work is marked done
						// so its join returns. A running Work stays not done until its worker
						// finishes.
						if (this.mainQueue.remove(work) | this.subQueue.remove(work))
						{
							work.done = true;
						}
					}
					list.clear();
					// Wakes callers blocked in join on works that were just marked done.
					Monitor.PulseAll(this.lockObject);
					this.sessionWorks.remove(session);
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
			java.util.Iterator worksIterator = works.iterator();
			while (worksIterator.hasNext())
			{
				Work work = (Work)worksIterator.next();
				WorkerThread thread = work.thread;
				if (thread != null)
				{
					// The flag is set before stopping the thread, so the worker's finally block
					// starts a replacement thread and exits.
					thread.cancelled = true;
					result &= (ThreadUtils.stopThread(thread) ? 1 : 0);
				}
			}
			return result != 0;
		}

		static ThreadPool()
		{
			defaultPool = new ThreadPool();
			findAutomatically = new FindAutomaticallySession();
		}

		public static ThreadPool DEFAULT
		{
			get
			{
				return defaultPool;
			}
		}

		public static RunnableSession FIND_AUTOMATICALLY
		{
			get
			{
				return findAutomatically;
			}
		}

		private static readonly ThreadPool defaultPool;

		private static readonly RunnableSession findAutomatically;

		private static int threadCounter;

		private readonly object lockObject;

		private readonly java.util.ArrayList mainQueue;

		private readonly java.util.ArrayList subQueue;

		private readonly java.util.ArrayList workerThreads;

		/// <summary>
		/// threadCount counts live workers, runningMainCount counts main jobs executing, and
		/// idleCount counts workers not holding a Work.
		/// </summary>
		private readonly java.util.concurrent.atomic.AtomicInteger threadCount;

		private readonly java.util.concurrent.atomic.AtomicInteger runningMainCount;

		private readonly java.util.concurrent.atomic.AtomicInteger idleCount;

		/// <summary>
		/// Maps each session to its Work list; an entry is removed when its list empties or the
		/// session is cancelled.
		/// </summary>
		private readonly java.util.Map sessionWorks;

		/// <summary>
		/// Marker session compared by reference in the Work constructor; its thread-local hooks do
		/// nothing.
		/// </summary>
		internal sealed class FindAutomaticallySession : java.lang.Object, RunnableSession
		{
			internal FindAutomaticallySession()
			{
			}

			public void setThreadLocal()
			{
			}

			public void resetThreadLocal()
			{
			}
		}

		public class Work : java.lang.Object
        {
			/// <summary>
			/// A null session is rejected before registering. The Work then adds itself to its
			/// session's list under the pool lock, so cancel can reach it from construction on.
			/// </summary>
			private Work(ThreadPool k, java.lang.Runnable runnable, java.util.concurrent.Callable callable, RunnableSession session, RunnableSession parentSession)
			{
				this.pool = k;
				if (session == null)
				{
					throw new java.lang.IllegalArgumentException("RunnableSession is null");
				}
				this.runnable = runnable;
				this.callable = callable;
				this.session = session;
				// With the marker, the parent is the Work the current pool thread runs, or null
				// outside the pool; otherwise the given session is kept as is and no Work is
				// linked.
				if (parentSession == findAutomatically)
				{
					this.parentWork = k.getCurrentWork();
					this.parentSession = null;
				}
				else
				{
					this.parentSession = parentSession;
					this.parentWork = null;
				}
				object obj;
				Monitor.Enter(obj = k.lockObject);
				try
				{
					java.util.List list = (java.util.List)k.sessionWorks.get(session);
					if (list == null)
					{
						list = new java.util.ArrayList();
						k.sessionWorks.put(session, list);
					}
					list.add(this);
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

            internal Work(ThreadPool k, java.util.concurrent.Callable callable, RunnableSession session, RunnableSession parentSession) : this(k, null, callable, session, parentSession)
			{
				if (callable == null)
				{
					throw new java.lang.IllegalArgumentException("Callable is null");
				}
			}

			public virtual bool cancel()
			{
				return this.pool.cancel(this.session);
			}

            internal Work(ThreadPool k, java.lang.Runnable runnable, RunnableSession session, RunnableSession parentSession) : this(k, runnable, null, session, parentSession)
			{
				if (runnable == null)
				{
					throw new java.lang.IllegalArgumentException("Runnable is null");
				}
			}

			internal readonly java.lang.Runnable runnable;

			internal readonly java.util.concurrent.Callable callable;

			internal readonly RunnableSession session;

			internal readonly RunnableSession parentSession;

			internal readonly Work parentWork;

			/// <summary>
			/// Set under lockObject by the worker or by cancel; join reads it under the same lock.
			/// </summary>
			internal bool done;

			/// <summary>
			/// The worker sets result or exception before setting done.
			/// </summary>
			internal object result;

			internal Exception exception;

			/// <summary>
			/// Non-null only while a worker is running this Work.
			/// </summary>
			internal WorkerThread thread;

			internal readonly ThreadPool pool;

			public virtual bool isDown()
			{
				return this.done;
			}

			/// <summary>
			/// Blocks in join, then rethrows the stored exception or returns result, which stays
			/// null for Runnable jobs.
			/// </summary>
			public virtual object get()
			{
				this.join();
				if (this.exception != null)
				{
					if (this.exception is java.lang.Error)
					{
						throw this.exception;
					}
					throw this.exception;
				}
				return this.result;
			}

			public virtual void join()
			{
				// PulseAll wakes waiters for any Work, so done is rechecked after each wake-up.
				for (;;)
				{
					object obj;
					Monitor.Enter(obj = this.pool.lockObject);
					try
					{
						if (this.done)
						{
							return;
						}
						Monitor.Wait(this.pool.lockObject);
					}
					finally
					{
						Monitor.Exit(obj);
					}
				}
			}
		}

		internal partial class WorkerThread : java.lang.Thread
		{
			/// <summary>
			/// stopped is set by shutdown under the lock, and cancelled is set by the pool's
			/// cancel.
			/// </summary>
			internal bool stopped;

			internal bool cancelled;

			internal Work currentWork;

			internal ThreadPool pool;

			// A worker of the pool; daemon, so idle workers never keep the process alive.
			internal WorkerThread(ThreadPool pool) : base("ThreadPool worker")
			{
				this.pool = pool;
				this.setDaemon(true);
			}

			public override void run()
			{
				try
				{
					for (;;)
					{
						// Memory is checked before taking the lock, so the check does not hold
						// other threads up.
						bool memoryAvailable = CacheManager.checkMemory();
						Work work;
						bool isMainWork;
						object obj;
						Monitor.Enter(obj = this.pool.lockObject);
						try
						{
							if (this.stopped)
							{
								return;
							}
							// Sub-jobs go first. A main job is taken only when no main job is
							// running or memory is available. Example: two main jobs running and
							// checkMemory false means the worker waits.
							if (this.pool.subQueue.size() > 0)
							{
								work = (Work)this.pool.subQueue.remove(0);
								isMainWork = false;
							}
							else if (this.pool.mainQueue.size() > 0 && (this.pool.runningMainCount.get() == 0 || memoryAvailable))
							{
								work = (Work)this.pool.mainQueue.remove(0);
								isMainWork = true;
							}
							else
							{
								if (this.pool.mainQueue.size() > 0)
								{
									// The wait is capped at 5000 ms so memory is rechecked even
									// without a pulse; with empty queues the worker waits for a
									// pulse indefinitely.
									JobManagerEventLog.MemoryExceeded.log(null, new object[0]);
									Monitor.Wait(this.pool.lockObject, 5000);
								}
								else
								{
									Monitor.Wait(this.pool.lockObject);
								}
								continue;
							}
							// These fields are set under the lock so cancel and getStackTraces see
							// which thread runs the Work.
							work.thread = this;
							this.currentWork = work;
							this.pool.idleCount.getAndDecrement();
						}
						finally
						{
							Monitor.Exit(obj);
						}

						// The job may rename the thread, so the name is saved here and restored
						// afterwards.
						string name = java.lang.Thread.currentThread().getName();
						bool replaced = false;
						try
						{
							try
							{
								if (isMainWork)
								{
									this.pool.runningMainCount.getAndIncrement();
								}
								if (work.runnable != null)
								{
									runWithSession(work.runnable, work.session);
								}
								else
								{
									work.result = callWithSession(work.callable, work.session);
								}
							}
							catch (Exception ex)
							{
								// The exception is stored for get, and the worker goes on to its
								// next job.
								work.exception = ex;
							}
						}
						finally
						{
							if (isMainWork)
							{
								this.pool.runningMainCount.getAndDecrement();
							}
							object obj2;
							Monitor.Enter(obj2 = this.pool.lockObject);
							try
							{
								// Completion bookkeeping happens under the lock, then PulseAll
								// wakes join callers and idle workers.
								this.currentWork = null;
								this.pool.idleCount.getAndIncrement();
								work.done = true;
								work.thread = null;
								// The list can be null when cancel already removed the session's
								// entry.
								java.util.List list = (java.util.List)this.pool.sessionWorks.get(work.session);
								if (list != null)
								{
									list.remove(work);
									if (list.size() == 0)
									{
										this.pool.sessionWorks.remove(work.session);
									}
								}
								Monitor.PulseAll(this.pool.lockObject);
							}
							finally
							{
								Monitor.Exit(obj2);
							}
							// A cancelled worker starts its replacement and leaves the loop; the
							// decrements at the end of run balance the idleCount increment above.
							if (this.cancelled)
							{
								this.pool.startWorkerThread();
								replaced = true;
							}
							else
							{
								java.lang.Thread.currentThread().setName(name);
							}
						}
						if (replaced)
						{
							return;
						}
					}
				}
				catch (java.lang.Error error)
				{
					// Errors are logged and rethrown, while other exceptions are only logged and
					// end the thread.
					cytanor.logging.LogManager.getApplicationLogger().error("Error in Thread '" + java.lang.Thread.currentThread().getName() + "'");
					cytanor.logging.LogManager.getApplicationLogger().error(error);
					throw;
				}
				catch (Exception ex)
				{
					cytanor.logging.LogManager.getApplicationLogger().error("Error in Thread '" + java.lang.Thread.currentThread().getName() + "'");
					cytanor.logging.LogManager.getApplicationLogger().error(ex);
				}
				finally
				{
					// This runs on every exit from run, including the stopped return, so each
					// worker's starting increments are undone once.
					this.pool.idleCount.getAndDecrement();
					this.pool.threadCount.getAndDecrement();
				}
			}
		}
    }
}
