/*
 * Provides keyed, reference-counted locks and semaphore objects that threads share by key, plus
 * helpers that stop a thread and write a thread dump. getLock, tryLock and getSemaphore look up or
 * create an entry in a static HashMap while holding that map's monitor, and they raise the entry's
 * count. Closing the result lowers the count and removes the entry at zero, so equal keys share
 * one object only while someone still references it. The ServerLock results are built once per
 * kind through LambdaMetafactory, with close routed to a private static a or b method that
 * releases the lock. The dump helpers pair ThreadMXBean data with live Thread objects found from
 * the root thread group.
 */
using cytanor.http.servlet;
using cytanor.lib.io;
using cytanor.logging;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.invoke;
using java.lang.management;
using java.util;
using java.util.concurrent.locks;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.thread
{
	/// <summary>
	/// A utility class for multi thread support.
	/// </summary>
	public class ThreadUtils : Object
	{
		private sealed class ThreadUtilsCallerID : CallerID
		{
			/// <summary>
			/// Created once by GetCallerID and handed to MethodHandles.lookup by every closer
			/// below.
			/// </summary>
			internal ThreadUtilsCallerID()
			{
			}
		}

		private static class VoidMethodType
		{
			/// <summary>
			/// Every closer passes this as both the interface method type and the instantiated
			/// method type of close.
			/// </summary>
			internal static readonly MethodType value = ByteCodeHelper.LoadMethodType<MHV>();
		}

		private static class LockCloser
		{
			/// <summary>
			/// The initial target is BootstrapStub; that stub links the site through
			/// LinkIndyCallSite and then calls the new target.
			/// </summary>
			internal static IndyCallSite<MH<CountedLock, ServerLock>> value = IndyCallSite<MH<CountedLock, ServerLock>>.CreateBootstrap(BootstrapStub);

			/// <summary>
			/// Builds a ServerLock whose close calls b(CountedLock), which runs CountedLock.close
			/// to unlock and drop one reference.
			/// </summary>
			internal static ServerLock BootstrapStub(CountedLock countedLock)
			{
				CallSite callSite = null;
				System.Exception error = null;
				bool linked = false;
				try
				{
					MethodHandles.Lookup lookup = MethodHandles.lookup(GetCallerID());
					MethodType invokedType = ByteCodeHelper.LoadMethodType<MH<CountedLock, ServerLock>>();
					MethodHandle implementation = ByteCodeHelper.DynamicLoadMethodHandle(ref lockCloseHandle, 6, "cytanor.thread.ThreadUtils", "b", "(Lcytanor.thread.ThreadUtils$CountedLock;)V", GetCallerID());
					// Exceptions raised before this point (lookup or loading the handle) are
					// rethrown. Exceptions from metafactory are kept and passed to
					// LinkIndyCallSite together with the still-null call site.
					linked = true;
					callSite = LambdaMetafactory.metafactory(lookup, "close", invokedType, VoidMethodType.value, implementation, VoidMethodType.value);
				}
				catch (System.Exception ex)
				{
					error = ex;
					if (!linked)
					{
						throw;
					}
				}
				ByteCodeHelper.LinkIndyCallSite(ref value, callSite, error);
				// Finishes this first call through the linked target, so the first caller also
				// receives its ServerLock.
				return value.GetTarget().Invoke(countedLock);
			}
		}

		private static class TryLockCloser
		{
			internal static IndyCallSite<MH<CountedLock, ServerLock>> value = IndyCallSite<MH<CountedLock, ServerLock>>.CreateBootstrap(BootstrapStub);

			/// <summary>
			/// Same linking steps, but close calls a(CountedLock). That method also ends in
			/// CountedLock.close.
			/// </summary>
			internal static ServerLock BootstrapStub(CountedLock countedLock)
			{
				CallSite callSite = null;
				System.Exception error = null;
				bool linked = false;
				try
				{
					MethodHandles.Lookup lookup = MethodHandles.lookup(GetCallerID());
					MethodType invokedType = ByteCodeHelper.LoadMethodType<MH<CountedLock, ServerLock>>();
					MethodHandle implementation = ByteCodeHelper.DynamicLoadMethodHandle(ref tryLockCloseHandle, 6, "cytanor.thread.ThreadUtils", "a", "(Lcytanor.thread.ThreadUtils$CountedLock;)V", GetCallerID());
					linked = true;
					callSite = LambdaMetafactory.metafactory(lookup, "close", invokedType, VoidMethodType.value, implementation, VoidMethodType.value);
				}
				catch (System.Exception ex)
				{
					error = ex;
					if (!linked)
					{
						throw;
					}
				}
				ByteCodeHelper.LinkIndyCallSite(ref value, callSite, error);
				return value.GetTarget().Invoke(countedLock);
			}
		}

		private static class ReadLockCloser
		{
			internal static IndyCallSite<MH<CountedReadWriteLock, ServerLock>> value = IndyCallSite<MH<CountedReadWriteLock, ServerLock>>.CreateBootstrap(BootstrapStub);

			/// <summary>
			/// Same linking steps; close calls b(CountedReadWriteLock), which does unlock(false)
			/// and releases the read side.
			/// </summary>
			internal static ServerLock BootstrapStub(CountedReadWriteLock readWriteLock)
			{
				CallSite callSite = null;
				System.Exception error = null;
				bool linked = false;
				try
				{
					MethodHandles.Lookup lookup = MethodHandles.lookup(GetCallerID());
					MethodType invokedType = ByteCodeHelper.LoadMethodType<MH<CountedReadWriteLock, ServerLock>>();
					MethodHandle implementation = ByteCodeHelper.DynamicLoadMethodHandle(ref readLockCloseHandle, 6, "cytanor.thread.ThreadUtils", "b", "(Lcytanor.thread.CountedReadWriteLock;)V", GetCallerID());
					linked = true;
					callSite = LambdaMetafactory.metafactory(lookup, "close", invokedType, VoidMethodType.value, implementation, VoidMethodType.value);
				}
				catch (System.Exception ex)
				{
					error = ex;
					if (!linked)
					{
						throw;
					}
				}
				ByteCodeHelper.LinkIndyCallSite(ref value, callSite, error);
				return value.GetTarget().Invoke(readWriteLock);
			}
		}

		private static class WriteLockCloser
		{
			internal static IndyCallSite<MH<CountedReadWriteLock, ServerLock>> value = IndyCallSite<MH<CountedReadWriteLock, ServerLock>>.CreateBootstrap(BootstrapStub);

			/// <summary>
			/// Same linking steps; close calls a(CountedReadWriteLock), which does unlock(true) and
			/// releases the write side.
			/// </summary>
			internal static ServerLock BootstrapStub(CountedReadWriteLock readWriteLock)
			{
				CallSite callSite = null;
				System.Exception error = null;
				bool linked = false;
				try
				{
					MethodHandles.Lookup lookup = MethodHandles.lookup(GetCallerID());
					MethodType invokedType = ByteCodeHelper.LoadMethodType<MH<CountedReadWriteLock, ServerLock>>();
					MethodHandle implementation = ByteCodeHelper.DynamicLoadMethodHandle(ref writeLockCloseHandle, 6, "cytanor.thread.ThreadUtils", "a", "(Lcytanor.thread.CountedReadWriteLock;)V", GetCallerID());
					linked = true;
					callSite = LambdaMetafactory.metafactory(lookup, "close", invokedType, VoidMethodType.value, implementation, VoidMethodType.value);
				}
				catch (System.Exception ex)
				{
					error = ex;
					if (!linked)
					{
						throw;
					}
				}
				ByteCodeHelper.LinkIndyCallSite(ref value, callSite, error);
				return value.GetTarget().Invoke(readWriteLock);
			}
		}

		private static class TryReadWriteLockCloser
		{
			internal static IndyCallSite<MH<CountedReadWriteLock, bool, ServerLock>> value = IndyCallSite<MH<CountedReadWriteLock, bool, ServerLock>>.CreateBootstrap(BootstrapStub);

			/// <summary>
			/// The closer captures both the lock and the write flag, so close later calls
			/// unlock(write) with the same flag used to acquire.
			/// </summary>
			internal static ServerLock BootstrapStub(CountedReadWriteLock readWriteLock, bool write)
			{
				CallSite callSite = null;
				System.Exception error = null;
				bool linked = false;
				try
				{
					MethodHandles.Lookup lookup = MethodHandles.lookup(GetCallerID());
					MethodType invokedType = ByteCodeHelper.LoadMethodType<MH<CountedReadWriteLock, bool, ServerLock>>();
					MethodHandle implementation = ByteCodeHelper.DynamicLoadMethodHandle(ref tryReadWriteLockCloseHandle, 6, "cytanor.thread.ThreadUtils", "a", "(Lcytanor.thread.CountedReadWriteLock;Z)V", GetCallerID());
					linked = true;
					callSite = LambdaMetafactory.metafactory(lookup, "close", invokedType, VoidMethodType.value, implementation, VoidMethodType.value);
				}
				catch (System.Exception ex)
				{
					error = ex;
					if (!linked)
					{
						throw;
					}
				}
				ByteCodeHelper.LinkIndyCallSite(ref value, callSite, error);
				return value.GetTarget().Invoke(readWriteLock, write);
			}
		}

		/// <summary>
		/// A per-key reference count with no waiting of its own: holding one does not keep other
		/// threads out. It only keeps a single shared instance per key alive while count is above
		/// zero.
		/// </summary>
		public class Semaphore : Object, Closeable, AutoCloseable
		{
			private object key;

			internal int count;

			public virtual void close()
			{
				HashMap obj;
				System.Threading.Monitor.Enter(obj = semaphores);
				try
				{
					// count changes only under the semaphores monitor. Removing the entry at zero
					// makes a later getSemaphore with an equal key create a new instance.
					count--;
					if (count == 0)
					{
						semaphores.remove(key);
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(obj);
				}
			}

			internal Semaphore(object key)
			{
				this.key = key;
			}

			void System.IDisposable.Dispose()
			{
				close();
			}
		}

		/// <summary>
		/// A non-fair ReentrantLock. Its count records how many getCountedLock callers still
		/// reference it, including threads that are still waiting to lock it.
		/// </summary>
		[System.Serializable]
		public class CountedLock : ReentrantLock, Closeable, AutoCloseable
		{
			private object key;

			internal int count;

			public virtual void close()
			{
				// Unlocks before touching the map. ReentrantLock.unlock throws
				// IllegalMonitorStateException if the calling thread does not hold the lock, and
				// in that case count is left unchanged.
				base.unlock();
				HashMap obj;
				System.Threading.Monitor.Enter(obj = locks);
				try
				{
					count--;
					if (count == 0)
					{
						locks.remove(key);
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(obj);
				}
			}

			internal CountedLock(object key)
				: base(false)
			{
				this.key = key;
			}

			/// <summary>
			/// Routes the plain Lock API unlock through close, so that path also releases the map
			/// reference. close calls base.unlock, which prevents recursion.
			/// </summary>
			public override void unlock()
			{
				close();
			}

			void System.IDisposable.Dispose()
			{
				close();
			}

			[HideFromJava]
			protected CountedLock(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Maps keys to Semaphore objects. The map is also the monitor that guards every Semaphore
		/// count.
		/// </summary>
		private static HashMap semaphores = new HashMap();

		/// <summary>
		/// Maps keys to CountedLock objects. The map is also the monitor that guards every
		/// CountedLock count.
		/// </summary>
		private static HashMap locks = new HashMap();

		private static CallerID callerID;

		/// <summary>
		/// Cache slots that ByteCodeHelper.DynamicLoadMethodHandle fills by reference when the
		/// matching closer is linked.
		/// </summary>
		internal static MethodHandle lockCloseHandle;

		internal static MethodHandle tryLockCloseHandle;

		internal static MethodHandle readLockCloseHandle;

		internal static MethodHandle writeLockCloseHandle;

		internal static MethodHandle tryReadWriteLockCloseHandle;

		/// <summary>
		/// Example: two calls with an equal key return the same object with count 2. After both are
		/// closed, count is 0 and the key leaves the map.
		/// </summary>
		public static Semaphore getSemaphore(object key)
		{
			HashMap obj;
			System.Threading.Monitor.Enter(obj = semaphores);
			try
			{
				Semaphore semaphore = (Semaphore)semaphores.get(key);
				if (semaphore == null)
				{
					semaphore = new Semaphore(key);
					semaphores.put(key, semaphore);
				}
				semaphore.count++;
				return semaphore;
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Interrupts the thread and waits up to 10 ms for it to end, for at most 1000 rounds
		/// (about 10 seconds), and returns true once it has ended. Returns false for null, for the
		/// calling thread, or when the thread outlives all rounds; in that case its stack is
		/// logged.
		/// </summary>
		public static bool stopThread(Thread thread)
		{
			if (thread != null && thread != Thread.currentThread())
			{
				Logger applicationLogger = LogManager.getApplicationLogger();
				if (applicationLogger.isDebug())
				{
					applicationLogger.debug(new StringBuilder().append("wait until '").append(thread.getName()).append("' thread dies from thread '").append(Thread.currentThread().getName())
						.append("'")
						.toString());
				}
				for (int i = 0; i < 1000; i++)
				{
					thread.interrupt();
					try
					{
						thread.join(10L);
						if (!thread.isAlive())
						{
							if (applicationLogger.isDebug())
							{
								applicationLogger.debug(new StringBuilder().append("'").append(thread.getName()).append("' thread ended").toString());
							}
							return true;
						}
					}
					catch (InterruptedException ex)
					{
						applicationLogger.error(ex);
					}
				}
				if (thread.isAlive())
				{
					applicationLogger.error(new StringBuilder().append("thread '").append(thread.getName()).append("' is alive")
						.toString());
					try
					{
						ThreadMXBean threadMXBean = ManagementFactory.getThreadMXBean();
						// int.MaxValue asks for every stack frame. Any failure here, including a
						// thread that ended in the meantime, is logged instead of thrown.
						ThreadInfo threadInfo = threadMXBean.getThreadInfo(thread.getId(), int.MaxValue);
						applicationLogger.error(threadInfo.toString());
					}
					catch (System.Exception ex)
					{
						applicationLogger.error(ex);
					}
				}
			}
			return false;
		}

		public static bool isGuiThread()
		{
			// True whenever SessionStore.getHttpSession returns a non-null value.
			return SessionStore.getHttpSession() != null;
		}

		public static ServerLock getLock(object key)
		{
			// The count is raised before lock(), so the entry stays in the map while this thread
			// waits. lock() waits with no timeout.
			CountedLock countedLock = getCountedLock(key);
			countedLock.@lock();
			// Closing the returned ServerLock calls b(CountedLock), which unlocks and releases
			// this reference once.
			return LockCloser.value.GetTarget().Invoke(countedLock);
		}

		private static void a(CountedReadWriteLock readWriteLock)
		{
			// Linked by WriteLockCloser: releases the write side.
			readWriteLock.unlock(true);
		}

		private static void a(CountedReadWriteLock readWriteLock, bool write)
		{
			// Linked by TryReadWriteLockCloser: releases the side picked by write.
			readWriteLock.unlock(write);
		}

		private static void a(CountedLock countedLock)
		{
			// Linked by TryLockCloser.
			countedLock.close();
		}

		/// <summary>
		/// Finds or creates the lock for key and raises its count under the locks monitor. It does
		/// not acquire the lock; callers must either lock it or undo the count, as tryLock does.
		/// </summary>
		private static CountedLock getCountedLock(object key)
		{
			HashMap obj;
			System.Threading.Monitor.Enter(obj = locks);
			CountedLock countedLock;
			try
			{
				countedLock = (CountedLock)locks.get(key);
				if (countedLock == null)
				{
					countedLock = new CountedLock(key);
					locks.put(key, countedLock);
				}
				countedLock.count++;
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
			return countedLock;
		}

		private static ServerLock tryReadWriteLock(object key, bool write)
		{
			// A null result means the lock for that side could not be taken, and null is passed on
			// to the caller.
			CountedReadWriteLock countedReadWriteLock = CountedReadWriteLock.tryReadWriteLockInstance(key, write);
			if (countedReadWriteLock != null)
			{
				return TryReadWriteLockCloser.value.GetTarget().Invoke(countedReadWriteLock, write);
			}
			return null;
		}

		/// <summary>
		/// Formats one thread as a header line (quoted name, id, daemon flag and priority when the
		/// Thread is known, state, lock and owner), then one line per frame, then any locked
		/// synchronizers, ending with a blank line.
		/// </summary>
		private static string toString(ThreadInfo info, Thread thread)
		{
			StringBuilder sb = new StringBuilder(new StringBuilder().append("\"").append(info.getThreadName()).append("\" #").append(info.getThreadId()).toString());
			if (thread != null)
			{
				if (thread.isDaemon())
				{
					sb.append(" daemon");
				}
				sb.append(new StringBuilder().append(" prio=").append(thread.getPriority()).toString());
			}
			sb.append(' ').append(info.getThreadState());
			if (info.getLockName() != null)
			{
				sb.append(new StringBuilder().append(" on ").append(info.getLockName()).toString());
			}
			if (info.getLockOwnerName() != null)
			{
				sb.append(new StringBuilder().append(" owned by \"").append(info.getLockOwnerName()).append("\" Id=").append(info.getLockOwnerId()).toString());
			}
			if (info.isSuspended())
			{
				sb.append(" (suspended)");
			}
			if (info.isInNative())
			{
				sb.append(" (in native)");
			}
			sb.append('\n');
			StackTraceElement[] stackTrace = info.getStackTrace();
			for (int i = 0; i < stackTrace.Length; i++)
			{
				sb.append(new StringBuilder().append("\tat ").append(stackTrace[i].toString()).toString());
				sb.append('\n');
				// The blocked or waiting note appears only under the top frame, because that frame
				// is the one waiting on the lock.
				if (i == 0 && info.getLockInfo() != null)
				{
					Thread.State state = info.getThreadState();
					if (state == Thread.State.BLOCKED)
					{
						sb.append(new StringBuilder().append("\t-  blocked on ").append(info.getLockInfo()).toString());
						sb.append('\n');
					}
					else if (state == Thread.State.WAITING)
					{
						sb.append(new StringBuilder().append("\t-  waiting on ").append(info.getLockInfo()).toString());
						sb.append('\n');
					}
					else if (state == Thread.State.TIMED_WAITING)
					{
						sb.append(new StringBuilder().append("\t-  timed waiting on ").append(info.getLockInfo()).toString());
						sb.append('\n');
					}
				}
				foreach (MonitorInfo monitor in info.getLockedMonitors())
				{
					// Each monitor is printed under the frame at its locked depth. For example,
					// depth 2 appears after the third "at" line.
					if (monitor.getLockedStackDepth() == i)
					{
						sb.append(new StringBuilder().append("\t-  locked ").append(monitor).toString());
						sb.append('\n');
					}
				}
			}
			LockInfo[] synchronizers = info.getLockedSynchronizers();
			if (synchronizers.Length > 0)
			{
				sb.append(new StringBuilder().append("\n\tNumber of locked synchronizers = ").append(synchronizers.Length).toString());
				sb.append('\n');
				foreach (LockInfo synchronizer in synchronizers)
				{
					sb.append(new StringBuilder().append("\t- ").append(synchronizer).toString());
					sb.append('\n');
				}
			}
			sb.append('\n');
			return sb.toString();
		}

		private static void b(CountedLock countedLock)
		{
			countedLock.close();
		}

		private static void b(CountedReadWriteLock readWriteLock)
		{
			readWriteLock.unlock(false);
		}

		/// <summary>
		/// Walks getParent from the current thread's group until it reaches a group with no parent.
		/// </summary>
		private static ThreadGroup getRootThreadGroup()
		{
			ThreadGroup threadGroup = Thread.currentThread().getThreadGroup();
			while (true)
			{
				ThreadGroup parent;
				if ((parent = threadGroup.getParent()) == null)
				{
					break;
				}
				threadGroup = parent;
			}
			return threadGroup;
		}

		/// <summary>
		/// Retries until enumerate returns fewer threads than the array holds, which shows nothing
		/// was cut off.
		/// </summary>
		private static Thread[] getAllThreads()
		{
			ThreadGroup threadGroup = getRootThreadGroup();
			ThreadMXBean threadMXBean;
			int num = (threadMXBean = ManagementFactory.getThreadMXBean()).getThreadCount();
			while (true)
			{
				// Doubling happens before the first try. Example: 20 live threads give a 40-slot
				// array; if enumerate returns 20, the result is copied to 20 slots. A completely
				// full array doubles again.
				Thread[] array = new Thread[num *= 2];
				int num2 = threadGroup.enumerate(array, true);
				if (num2 != num)
				{
					return (Thread[])Arrays.copyOf(array, num2);
				}
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void threadDump(Writer @out)
		{
			ThreadMXBean threadMXBean;
			ThreadInfo[] array = (threadMXBean = ManagementFactory.getThreadMXBean()).dumpAllThreads(true, true);
			Thread[] array2 = getAllThreads();
			ThreadInfo[] array3 = array;
			foreach (ThreadInfo threadInfo in array3)
			{
				// Matches by thread id with a linear scan. Val stays null if the thread is no
				// longer among the enumerated threads, and then daemon and priority are left out.
				Thread val = null;
				Thread[] array4 = array2;
				foreach (Thread val2 in array4)
				{
					if (val2.getId() == threadInfo.getThreadId())
					{
						val = val2;
						break;
					}
				}
				@out.write(toString(threadInfo, val));
			}
		}

		[Throws(new string[] { "java.lang.InterruptedException" })]
		public static void checkInterruption()
		{
			// isInterrupted does not clear the flag, so the thread is still marked interrupted
			// after this throws.
			if (Thread.currentThread().isInterrupted())
			{
				throw new InterruptedException();
			}
		}

		public static ServerLock tryLock(object key)
		{
			// The count is raised before the attempt, so the entry cannot be removed between
			// lookup and tryLock.
			CountedLock countedLock = getCountedLock(key);
			if (countedLock.tryLock())
			{
				// On success, closing the result runs a(CountedLock), which unlocks and releases
				// the reference.
				return TryLockCloser.value.GetTarget().Invoke(countedLock);
			}
			HashMap obj;
			System.Threading.Monitor.Enter(obj = locks);
			try
			{
				// On failure, the reference taken by getCountedLock is given back, and the entry
				// is removed if no one else holds it.
				if (--countedLock.count == 0)
				{
					locks.remove(key);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
			return null;
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void threadDump(OutputStream @out)
		{
			// Writes the dump through UTF8StreamWriter around the given stream.
			threadDump(new UTF8StreamWriter(@out));
		}

		internal static CallerID GetCallerID()
		{
			// Created on first use and cached in callerID for all later calls.
			return callerID ?? (callerID = new ThreadUtilsCallerID());
		}

		public static ServerLock getReadLock(object key)
		{
			// Closing the returned ServerLock runs b(CountedReadWriteLock), which calls
			// unlock(false).
			CountedReadWriteLock countedReadWriteLock = CountedReadWriteLock.getReadWriteLock(key, false);
			return ReadLockCloser.value.GetTarget().Invoke(countedReadWriteLock);
		}

		public static ServerLock getWriteLock(object key)
		{
			// Closing the returned ServerLock runs a(CountedReadWriteLock), which calls
			// unlock(true).
			CountedReadWriteLock countedReadWriteLock = CountedReadWriteLock.getReadWriteLock(key, true);
			return WriteLockCloser.value.GetTarget().Invoke(countedReadWriteLock);
		}

		public static ServerLock tryReadLock(object key)
		{
			// Returns null if the read side cannot be taken right now.
			return tryReadWriteLock(key, false);
		}

		public static ServerLock tryWriteLock(object key)
		{
			// Returns null if the write side cannot be taken right now.
			return tryReadWriteLock(key, true);
		}
	}
}
