namespace cytanor.cache
{
	/// <summary>
	/// Told by the memory observer after a garbage collection whether memory is low (by how many
	/// bytes it exceeds the low threshold) or good again.
	/// </summary>
	public interface MemoryListener
	{
		void onLowMemory(long exceeding);

		void onGoodMemory();
	}
}
