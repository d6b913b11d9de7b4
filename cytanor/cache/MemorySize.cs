namespace cytanor.cache
{
	/// <summary>
	/// A cached value that knows how many bytes it takes in memory.
	/// </summary>
	public interface MemorySize
	{
		long getSizeInMemory();
	}
}
