/*
 * Wraps a job's work, which subclasses supply through call0, in a Callable that another thread can
 * stop cooperatively and that can be reset for another run. A single state field moves through
 * NOT_STARTED, RUNNING, STOPPING, STOPPED and FINISHED. call(), stop() and stopJobDone() change
 * it, and call() and stop() do so under the instance monitor. call() marks the job running and
 * runs call0. It then records STOPPED if call0 throws TerminatedByPausing, or FINISHED otherwise,
 * and wakes any thread blocked in stop(). stop() asks a running job to halt through sendStopSignal
 * and stopRequested, then waits for that outcome; stopJobDone returns a stopped or finished job to
 * NOT_STARTED.
 */
using System.Runtime.Serialization;

using IKVM.Attributes;

using java.io;
using java.lang;
using java.util.concurrent;

namespace cytanor.thread.job
{
	/// <summary>
	/// On the Java side the class is generic over its result type; here call and call0 return
	/// object.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.thread.job.PauseJobDoneListener",
		"java.io.Serializable",
		"java.util.concurrent.Callable"
	}), Signature("<RT:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/thread/job/PauseJobDoneListener;Ljava/io/Serializable;Ljava/util/concurrent/Callable<TRT;>;"), SourceFile("SourceFile"), System.Serializable]
	public abstract class StoppableCallable : Object, PauseJobDoneListener, Serializable.__Interface, Callable, ISerializable
	{
		// The five lifecycle states as a Java-style enum; ordinals follow creation order, RUNNING
		// 0 through NOT_STARTED 4, and StateSwitchMap indexes by them.
		[Signature("Ljava/lang/Enum<Lcom/solrivik/thread/job/StoppableCallable$CallableState;>;"), InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum), Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), System.Serializable]
		public sealed class CallableState : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static StoppableCallable.CallableState running;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static StoppableCallable.CallableState stopping;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static StoppableCallable.CallableState stopped;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static StoppableCallable.CallableState finished;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static StoppableCallable.CallableState notStarted;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static StoppableCallable.CallableState[] allValues;

			/// <summary>
			/// Lists the same names in the same order, so each member's numeric value equals the
			/// matching constant's ordinal.
			/// </summary>
			[HideFromJava, System.Serializable]
			public enum __Enum
			{
				RUNNING,
				STOPPING,
				STOPPED,
				FINISHED,
				NOT_STARTED
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(52)]
			public static StoppableCallable.CallableState[] values()
			{
				// Returns a copy so callers cannot reorder or overwrite the shared array.
				return (StoppableCallable.CallableState[])StoppableCallable.CallableState.allValues.Clone();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(52)]
			public static StoppableCallable.CallableState valueOf(string name)
			{
				// The name must match exactly, for example "STOPPED"; an unknown name makes Java's
				// Enum.valueOf throw IllegalArgumentException.
				return (StoppableCallable.CallableState)Enum.valueOf(ikvm.@internal.ClassLiteral<StoppableCallable.CallableState>.Value, name);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(52), Signature("()V")]
			private CallableState(string str, int i) : base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(new byte[]
			{
				159,
				128,
				66,
				209,
				241,
				69,
				209,
				209,
				241,
				43
			})]
			static CallableState()
			{
				StoppableCallable.CallableState.running = new StoppableCallable.CallableState("RUNNING", 0);
				StoppableCallable.CallableState.stopping = new StoppableCallable.CallableState("STOPPING", 1);
				StoppableCallable.CallableState.stopped = new StoppableCallable.CallableState("STOPPED", 2);
				StoppableCallable.CallableState.finished = new StoppableCallable.CallableState("FINISHED", 3);
				StoppableCallable.CallableState.notStarted = new StoppableCallable.CallableState("NOT_STARTED", 4);
				// Kept in ordinal order, which values() and StateSwitchMap's array size rely on.
				StoppableCallable.CallableState.allValues = new StoppableCallable.CallableState[]
				{
					StoppableCallable.CallableState.running,
					StoppableCallable.CallableState.stopping,
					StoppableCallable.CallableState.stopped,
					StoppableCallable.CallableState.finished,
					StoppableCallable.CallableState.notStarted
				};
			}

			/// <summary>
			/// These properties return the same instances as the fields, so == comparisons against
			/// them hold.
			/// </summary>
			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static StoppableCallable.CallableState RUNNING
			{
				get
				{
					return StoppableCallable.CallableState.running;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static StoppableCallable.CallableState STOPPING
			{
				get
				{
					return StoppableCallable.CallableState.stopping;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static StoppableCallable.CallableState STOPPED
			{
				get
				{
					return StoppableCallable.CallableState.stopped;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static StoppableCallable.CallableState FINISHED
			{
				get
				{
					return StoppableCallable.CallableState.finished;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static StoppableCallable.CallableState NOT_STARTED
			{
				get
				{
					return StoppableCallable.CallableState.notStarted;
				}
			}
		}

		// Maps each state's ordinal to the case label the state methods switch on: NOT_STARTED 1,
		// STOPPED 2, RUNNING 3, STOPPING 4, FINISHED 5. For example, RUNNING has ordinal 0, so
		// cases[0] is 3.
		[System.Runtime.CompilerServices.SpecialName, InnerClass(null, Modifiers.Static | Modifiers.Synthetic), EnclosingMethod(null, null, null), Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal class StateSwitchMap : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] cases;

			[LineNumberTable(91)]
			static StateSwitchMap()
			{
				StoppableCallable.StateSwitchMap.cases = new int[StoppableCallable.CallableState.values().Length];
				// Each assignment is guarded on its own, so a constant missing at run time leaves
				// its slot at 0, which every switch treats as its default branch.
				try
				{
					StoppableCallable.StateSwitchMap.cases[StoppableCallable.CallableState.notStarted.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					StoppableCallable.StateSwitchMap.cases[StoppableCallable.CallableState.stopped.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					StoppableCallable.StateSwitchMap.cases[StoppableCallable.CallableState.running.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					StoppableCallable.StateSwitchMap.cases[StoppableCallable.CallableState.stopping.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					StoppableCallable.StateSwitchMap.cases[StoppableCallable.CallableState.finished.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}

		// Starts as NOT_STARTED; synchronized methods and stopJobDone write it.
		private StoppableCallable.CallableState state;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			105
		})]
		private void notifyWaiters()
		{
			// Wakes every thread blocked in stop(); callers already hold the monitor, so the
			// synchronized entry here is reentrant.
			Object.instancehelper_notifyAll(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), Throws(new string[]
		{
			"cytanor.thread.job.TerminatedByPausing"
		}), LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			159,
			16,
			108,
			163,
			236,
			69,
			159,
			12
		})]
		private void startRunning()
		{
			// Only NOT_STARTED may start. STOPPED means stop() reached the job before it began and
			// is rejected with TerminatedByPausing. RUNNING, STOPPING or FINISHED are rejected
			// with IllegalStateException, for example a second call() after FINISHED without
			// stopJobDone.
			switch (StoppableCallable.StateSwitchMap.cases[this.state.ordinal()])
			{
			case 1:
				this.state = StoppableCallable.CallableState.running;
				break;
			case 2:
				// Thrown before call()'s try block, so neither markStopped nor markFinished runs
				// and the state stays STOPPED.
				throw new TerminatedByPausing();
			case 3:
			case 4:
			case 5:
			{
				throw new IllegalStateException(new StringBuilder().append("State is ").append(this.state).toString());
			}
			default:
				break;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159,
			101,
			98,
			191,
			16,
			159,
			12,
			163,
			103,
			204
		})]
		private void markStopped()
		{
			// call() reaches this only from RUNNING or STOPPING. If STOPPED is already recorded,
			// the method does nothing.
			switch (StoppableCallable.StateSwitchMap.cases[this.state.ordinal()])
			{
			case 1:
			case 5:
			{
				throw new IllegalStateException(new StringBuilder().append("State is ").append(this.state).toString());
			}
			case 2:
				return;
			case 3:
			case 4:
				// Notifying before the assignment still works, because woken waiters cannot resume
				// until this thread leaves the monitor, and by then the state is STOPPED.
				this.notifyWaiters();
				this.state = StoppableCallable.CallableState.stopped;
				break;
			default:
				break;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159,
			96,
			98,
			191,
			16,
			108,
			103,
			163,
			163,
			191,
			12
		})]
		private void markFinished()
		{
			// Runs in call()'s finally block on every exit from call0, including one that threw
			// any other exception. STOPPED falls to the default branch, so a job that markStopped
			// already recorded keeps STOPPED rather than becoming FINISHED.
			switch (StoppableCallable.StateSwitchMap.cases[this.state.ordinal()])
			{
			case 3:
			case 4:
				this.state = StoppableCallable.CallableState.finished;
				this.notifyWaiters();
				return;
			case 1:
			case 5:
			{
				throw new IllegalStateException(new StringBuilder().append("State is ").append(this.state).toString());
			}
			default:
				return;
			}
		}

		// Hook that stop() runs after setting STOPPING and while holding the monitor; by default
		// it does nothing, so call0 must poll stopRequested. An override that waits for the call()
		// thread to take this monitor would block both threads.
		[LineNumberTable(142)]
		protected internal virtual void sendStopSignal()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			233,
			94
		})]
		public StoppableCallable()
		{
			// New jobs start in NOT_STARTED, the only state call() accepts.
			this.state = StoppableCallable.CallableState.notStarted;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), Throws(new string[]
		{
			"java.lang.InterruptedException"
		}), LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			159,
			16,
			108,
			167,
			103,
			131,
			131,
			131,
			204
		})]
		public virtual StoppableCallable.CallableState stop()
		{
			// From RUNNING, this sets STOPPING, signals the job and waits; wait() releases the
			// monitor so call()'s thread can enter markStopped or markFinished. A second caller
			// that finds STOPPING only waits. NOT_STARTED becomes STOPPED at once, so a later
			// call() throws TerminatedByPausing. STOPPED or FINISHED are returned unchanged, and
			// an interrupt during the wait surfaces as InterruptedException.
			switch (StoppableCallable.StateSwitchMap.cases[this.state.ordinal()])
			{
			case 3:
				this.state = StoppableCallable.CallableState.stopping;
				this.sendStopSignal();
				Object.instancehelper_wait(this);
				break;
			case 4:
				Object.instancehelper_wait(this);
				break;
			case 1:
				this.state = StoppableCallable.CallableState.stopped;
				break;
			}
			// Returns the state as read after waking, for example STOPPED if call0 threw
			// TerminatedByPausing, or FINISHED if it returned despite the request.
			return this.state;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[]
		{
			"java.lang.Exception"
		}), Signature("()TRT;"), LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			135,
			245,
			69,
			103,
			39,
			231,
			59,
			101,
			98,
			103,
			136,
			103
		})]
		public object call()
		{
			// Kept outside the try block so a rejected start skips markStopped and markFinished,
			// which would otherwise run against a state this call never owned.
			this.startRunning();
			try
			{
				return this.call0();
			}
			catch (TerminatedByPausing)
			{
				// Records STOPPED and rethrows, so whoever called call() still sees that the job
				// ended because of a stop.
				this.markStopped();
				throw;
			}
			finally
			{
				this.markFinished();
			}
		}

		// Subclass work. To end as STOPPED it throws TerminatedByPausing once stopRequested
		// returns true; returning normally or throwing anything else records FINISHED.
		[Throws(new string[]
		{
			"java.lang.Exception"
		}), Signature("()TRT;")]
		protected internal abstract object call0();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), LineNumberTable(206)]
		protected internal bool stopRequested()
		{
			// True only in STOPPING, that is, between stop() on a running job and the end of
			// call0.
			return this.state == StoppableCallable.CallableState.stopping;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159,
			87,
			130,
			123,
			159,
			12,
			108
		})]
		public virtual void stopJobDone()
		{
			// Resets STOPPED or FINISHED to NOT_STARTED so the same object can run call() again;
			// any other state, for example RUNNING, throws IllegalStateException.
			StoppableCallable.CallableState callableState = this.state;
			if (callableState != StoppableCallable.CallableState.stopped && callableState != StoppableCallable.CallableState.finished)
			{
				throw new IllegalStateException(new StringBuilder().append("You can only signal a 'Pausing Done' if was stopped or finished, but the state is ").append(this.state).toString());
			}
			this.state = StoppableCallable.CallableState.notStarted;
		}

		[LineNumberTable(234)]
		protected internal virtual StoppableCallable.CallableState getCallableState()
		{
			// Reads the field without taking the monitor.
			return this.state;
		}

		[HideFromJava]
		public static implicit operator Serializable(StoppableCallable callable)
		{
			// Stores this reference in the Serializable wrapper struct.
			Serializable result = default(Serializable);
			result.__ref__ = callable;
			return result;
		}

		[System.Security.SecurityCritical, HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Delegates to the runtime's Java-serialization writer; the protected constructor
			// below reads the same data back.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected StoppableCallable(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
