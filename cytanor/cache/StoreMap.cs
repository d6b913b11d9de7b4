namespace cytanor.cache
{
	/// <summary>
	/// A map whose values may be swapped out of memory to an outside store and time out.
	/// </summary>
	[global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;Ljava/util/Map<TK;TV;>;")]
	public interface StoreMap : global::java.util.Map
	{
		// Timeout of the entries in seconds (0 or less: never); with restartTimeoutAfterUse every
		// use starts the timeout again.
		void setTimeout(int timeout, bool restartTimeoutAfterUse);

		void addTimeoutListener(global::cytanor.cache.CacheTimeoutListener listener);

		global::cytanor.cache.CacheStrategy getStrategy();

		// The value when it is held in memory, else null; never loads it.
		object getIfInMemeory(object key);

		// Bytes of all values swapped out.
		long getSwapSize();

		// Bytes of the swapped out value of the key.
		long getSwapSize(object key);

		void resetTimeout(object key);

		// The time at which the key's entry times out.
		long timeout(object key);

		// Bytes the values take in memory.
		long getMemorySize();

		// Swaps every value out of memory.
		void swapAll();
	}
}
