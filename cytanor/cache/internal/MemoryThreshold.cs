namespace cytanor.cache.@internal
{
	/// <summary>
	/// The memory limits the memory observer works with (implemented by FinalizerMemoryThreshold).
	/// </summary>
	public interface MemoryThreshold
	{
		// Bytes above the good-memory threshold; zero or less when under it.
		long exceedingGoodMemoryThreshold();

		// Bytes above the low-memory threshold after a full collection.
		long exceedingLowMemoryThresholdWithGC();

		long getMaxMemory();

		[global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/solrivik/cache/MemoryListener;>;J)V")]
		void fireMemoryEvents(global::java.util.List memoryListeners, long exceededGoodMemory);

		// Blocks the calling thread while memory is low.
		void blockOnLowMemory();

		void incThreadCount();

		void decThreadCount();

		void setPercentageThresholds(double goodMemoryThreshold, double lowMemoryThreshold);
	}
}
