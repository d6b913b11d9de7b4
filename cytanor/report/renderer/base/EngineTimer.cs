/*
 * Measures how long a report run spends in each stage, keeping CPU time and elapsed wall-clock
 * time apart, all in nanoseconds. CPU time is per thread: a static thread-local holds each
 * thread's start reading, and StopThreadTimer folds a thread's elapsed CPU time into a shared
 * accumulator. TakeCpuSlice or SwitchExecutionPhase then drain that accumulator into a stage
 * total. Wall time is cut into consecutive slices from one running nanoTime mark. Stage totals
 * depend on call order, since each mark measures from the previous one: construction starts both
 * clocks, then MarkLoadingComplete, MarkDataFetchingEnd and the execution calls each close a
 * slice. SetState tracks the render phase and progress and tells registered finish listeners when
 * progress changes.
 */
using cytanor.report;
using cytanor.report.@event;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace cytanor.report.renderer.@base
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.EngineStatistics", "java.io.Serializable" })]
	public class EngineTimer : java.lang.Object, EngineStatistics, java.io.Serializable.__Interface, ISerializable
	{
		// Divisor that turns the nanosecond totals into whole milliseconds in toString.
		private const long NanosPerMillisecond = 1000000L;

		private long loadingCpuTime;

		private long dataFetchingCpuTime;

		private long mainExecutionCpuTime;

		private long subExecutionCpuTime;

		private long loadingSystemTime;

		private long dataFetchingSystemTime;

		private long executionSystemTime;

		// Excluded from serialization, so a deserialized timer notifies nobody in SetState until
		// SetFinishListeners is called again.
		[NonSerialized]
		[Signature("Ljava/util/List<Lcom/solrivik/report/event/EngineFinishListener;>;")]
		private java.util.List finishListeners;

		// Shared by all instances. It is null when per-thread CPU time is unsupported or its setup
		// failed, in which case wall-clock nanoTime stands in for CPU time.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.lang.management.ThreadMXBean threadBean;

		// CPU time gathered from threads whose timer was stopped; drained into a phase total by
		// TakeCpuSlice or SwitchExecutionPhase.
		private long accumulatedCpuTime;

		// Per-thread start reading of GetCurrentCpuTime, boxed as a Long. Because it is static,
		// each thread has one start mark shared by every EngineTimer instance.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/lang/ThreadLocal<Ljava/lang/Long;>;")]
		private static java.lang.ThreadLocal threadStart;

		// End of the last wall-clock slice; TakeSystemSlice measures from it and moves it forward.
		private long lastNanoTime;

		[NonSerialized]
		private long markNanoTime;

		private RenderPhase state;

		// Last value from RenderPhase.ComputeOffset; SetState compares against it to decide
		// whether to notify.
		private int progress;

		private long renderStartDate;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureStaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 105, 162, 109, 109, 108 })]
		public virtual void MarkLoadingComplete()
		{
			// Loading is measured from construction, because the constructor set both the CPU
			// start mark and lastNanoTime.
			loadingCpuTime = TakeCpuSlice();
			loadingSystemTime = TakeSystemSlice();
			state = RenderPhase.DataFetchingStage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 99, 66, 116, 108 })]
		public virtual void AddMainExecutionSlice()
		{
			// Adds rather than assigns, so repeated calls sum several slices into main execution.
			// markNanoTime records when the latest slice ended.
			mainExecutionCpuTime += TakeCpuSlice();
			markNanoTime = java.lang.System.nanoTime();
		}

		[LineNumberTable(259)]
		public virtual long getTotalSystemTime()
		{
			// Sums the three wall-clock stage totals. The execution part is only the single slice
			// taken by the last SwitchExecutionPhase(true).
			return loadingSystemTime + dataFetchingSystemTime + executionSystemTime;
		}

		[LineNumberTable(new byte[] { 159, 60, 130, 104 })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/event/EngineFinishListener;>;)V")]
		public virtual void SetFinishListeners(java.util.List listeners)
		{
			finishListeners = listeners;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 162, 105, 108, 108, 103, 108 })]
		public EngineTimer()
		{
			// Starts both clocks, but sets a CPU start mark on the constructing thread only. Any
			// other thread must call StartThreadTimer for its CPU time to be counted.
			lastNanoTime = java.lang.System.nanoTime();
			renderStartDate = java.lang.System.currentTimeMillis();
			StartThreadTimer();
			state = RenderPhase.DataFetchingStage;
		}

		[LineNumberTable(99)]
		public virtual long GetMarkNanoTime()
		{
			return markNanoTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 70, 162, 104, 111, 104, 114, 127, 2, 109,
			131
		})]
		public virtual void SetState(RenderPhase phase, float fraction)
		{
			// Progress is recomputed from the phase and fraction, and listeners hear only about a
			// change. State is updated either way, so repeating the same phase and fraction
			// notifies nobody.
			int previous = progress;
			progress = phase.ComputeOffset(fraction);
			state = phase;
			if (finishListeners != null && previous != progress)
			{
				java.util.Iterator iterator = finishListeners.iterator();
				while (iterator.hasNext())
				{
					EngineFinishListener engineFinishListener = (EngineFinishListener)iterator.next();
					engineFinishListener.updateProgress(progress);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 97, 97, 67, 103, 100, 121, 143, 153 })]
		public virtual void SwitchExecutionPhase(bool mainExecution)
		{
			// Folds this thread's running CPU time into the accumulator and clears its mark first,
			// so the credited amount includes the calling thread as well as threads already
			// stopped.
			StopThreadTimer();
			if (mainExecution)
			{
				mainExecutionCpuTime += ByteCodeHelper.VolatileRead(ref accumulatedCpuTime);
				// Assigned rather than added, so only the wall time since the previous slice mark
				// counts as execution time.
				executionSystemTime = TakeSystemSlice();
			}
			else
			{
				subExecutionCpuTime += ByteCodeHelper.VolatileRead(ref accumulatedCpuTime);
			}
			// Emptied once credited, so a second switch before the next slice credits nothing twice.
			ByteCodeHelper.VolatileWrite(ref accumulatedCpuTime, 0L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 130, 125 })]
		public virtual void StartThreadTimer()
		{
			java.lang.ThreadLocal threadLocal = threadStart;
			// Overwrites any earlier mark on this thread, dropping CPU time not yet stopped or
			// sliced.
			threadLocal.set(new java.lang.Long(GetCurrentCpuTime()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 98, 113, 100, 127, 8, 142 })]
		public virtual void StopThreadTimer()
		{
			java.lang.Long start = (java.lang.Long)threadStart.get();
			// A thread without a start mark contributes nothing, and clearing the mark makes a
			// second stop do nothing.
			if (start != null)
			{
				long total = ByteCodeHelper.VolatileRead(ref accumulatedCpuTime) + (GetCurrentCpuTime() - start.longValue());
				ByteCodeHelper.VolatileWrite(ref accumulatedCpuTime, total);
				threadStart.set(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 162, 104, 142 })]
		internal virtual long GetCurrentCpuTime()
		{
			// The fallback is wall-clock time, so without thread CPU support the CPU figures also
			// include time the thread spent waiting.
			if (threadBean != null)
			{
				return threadBean.getCurrentThreadCpuTime();
			}
			return java.lang.System.nanoTime();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 98, 104, 113, 109, 100, 138, 112, 113
		})]
		private long TakeCpuSlice()
		{
			long now = GetCurrentCpuTime();
			java.lang.Long start = (java.lang.Long)threadStart.get();
			// The slice is whatever stopped threads accumulated, plus, with a start mark on this
			// thread, this thread's elapsed time.
			long slice = ByteCodeHelper.VolatileRead(ref accumulatedCpuTime);
			// For example, with 3 ms accumulated from stopped threads and this thread's mark taken
			// 5 ms ago, the slice is 8 ms.
			if (start != null)
			{
				slice += now - start.longValue();
			}
			ByteCodeHelper.VolatileWrite(ref accumulatedCpuTime, 0L);
			// Restarts this thread's mark at the same reading used for the slice, so consecutive
			// slices neither overlap nor leave a gap.
			threadStart.set(new java.lang.Long(now));
			return slice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 107, 98, 103, 106, 104 })]
		private long TakeSystemSlice()
		{
			long now = java.lang.System.nanoTime();
			long elapsed = now - lastNanoTime;
			lastNanoTime = now;
			return elapsed;
		}

		[LineNumberTable(203)]
		public virtual long getDataFetchingCpuTime()
		{
			return dataFetchingCpuTime;
		}

		[LineNumberTable(243)]
		public virtual long getDataFetchingSystemTime()
		{
			return dataFetchingSystemTime;
		}

		[LineNumberTable(251)]
		public virtual long getExecutionSystemTime()
		{
			return executionSystemTime;
		}

		[LineNumberTable(195)]
		public virtual long getLoadingCpuTime()
		{
			return loadingCpuTime;
		}

		[LineNumberTable(235)]
		public virtual long getLoadingSystemTime()
		{
			return loadingSystemTime;
		}

		[LineNumberTable(211)]
		public virtual long getMainExecutionCpuTime()
		{
			return mainExecutionCpuTime;
		}

		[LineNumberTable(219)]
		public virtual long getSubExecutionCpuTime()
		{
			return subExecutionCpuTime;
		}

		[LineNumberTable(227)]
		public virtual long getTotalCpuTime()
		{
			return loadingCpuTime + dataFetchingCpuTime + mainExecutionCpuTime + subExecutionCpuTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 102, 97, 67, 109, 109, 100, 147 })]
		public virtual void MarkDataFetchingEnd(bool startRendering)
		{
			// Measured from MarkLoadingComplete, or from construction if loading was never marked.
			dataFetchingCpuTime = TakeCpuSlice();
			dataFetchingSystemTime = TakeSystemSlice();
			if (startRendering)
			{
				// Rendering starts at fraction zero; when startRendering is false, the state stays
				// as it was.
				SetState(RenderPhase.RenderingStage, 0f);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 75, 130, 103, 103, 115, 127, 16, 127, 16,
			127, 16, 127, 16, 127, 16, 127, 16, 127, 16,
			127, 16, 127, 16
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public override string toString()
		{
			string separator = java.lang.System.lineSeparator();
			java.lang.StringBuilder builder = new java.lang.StringBuilder();
			builder.append("Engine Statistics:").append(separator);
			// Integer division truncates, so 2,500,000 ns prints as 2ms.
			builder.append("  report loading cpu time: ").append(getLoadingCpuTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  data fetching  cpu time: ").append(getDataFetchingCpuTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  main execution cpu time: ").append(getMainExecutionCpuTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  sub execution  cpu time: ").append(getSubExecutionCpuTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  total running  cpu time: ").append(getTotalCpuTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  report loading system time: ").append(getLoadingSystemTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  data fetching  system time: ").append(getDataFetchingSystemTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  execution      system time: ").append(getExecutionSystemTime() / NanosPerMillisecond).append("ms").append(separator);
			builder.append("  total running  system time: ").append(getTotalSystemTime() / NanosPerMillisecond).append("ms").append(separator);
			return builder.toString();
		}

		[LineNumberTable(306)]
		public virtual RenderPhase GetState()
		{
			return state;
		}

		[LineNumberTable(314)]
		public virtual int GetProgress()
		{
			return progress;
		}

		[LineNumberTable(322)]
		public virtual long getRenderStartDate()
		{
			return renderStartDate;
		}

		[LineNumberTable(new byte[] { 159, 132, 162, 103, 105, 104, 138, 245, 71, 227, 59, 98, 104, 140, 131, 231, 69 })]
		static EngineTimer()
		{
			java.lang.management.ThreadMXBean threadMXBean;
			try
			{
				// Thread CPU time is used only when the platform reports it supported. The test
				// read sits inside the try, so a read that throws also leaves the bean null and
				// falls back to nanoTime.
				threadMXBean = java.lang.management.ManagementFactory.getThreadMXBean();
				if (threadMXBean.isCurrentThreadCpuTimeSupported())
				{
					threadMXBean.setThreadCpuTimeEnabled(true);
					threadMXBean.getCurrentThreadCpuTime();
				}
				else
				{
					threadMXBean = null;
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception mapped = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// The failure is written out only in debug mode; otherwise it is dropped.
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(java.lang.Throwable.instancehelper_toString(mapped));
				}
				threadMXBean = null;
			}
			threadBean = threadMXBean;
			threadStart = new java.lang.ThreadLocal();
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-static fields not marked NonSerialized are written, so listeners,
			// markNanoTime and the per-thread start marks are not carried over.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected EngineTimer(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
