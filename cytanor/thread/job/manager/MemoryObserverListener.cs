namespace cytanor.thread.job.manager
{
  /// <summary>
  /// This is a core internal class which is used to observe the memory.
  /// </summary>
  public interface MemoryObserverListener
  {
    
    /// <summary>
    /// Reports the memory held by cache so the observer can include it in its totals.
    /// </summary>
    long memoryUsedByCache();

    /// <summary>
    /// Called when memory runs low, so caches can be released.
    /// </summary>
    void onLowMemory();

    /// <summary>
    /// Called once memory has recovered.
    /// </summary>
    void onGoodMemory();
  }
}
