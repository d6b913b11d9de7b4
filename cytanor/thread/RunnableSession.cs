namespace cytanor.thread
{
  /// <summary>
  /// A RunnableSession allows to set a ThreadLocal variable for the session to the current thread
  /// and reset the values back to original afterwards. The ThreadLocal variable must be a type of List.
  /// Multiple thread local variable can be registered for a session. 
  /// <p>
  /// All registered ThreadLocals are handled the same. All values are lazy on demand.
  /// </p>
  /// </summary>
  public interface RunnableSession
  {
    /// <summary>
    /// Sets the thread local variables to the client values. All other registered thread locals
    /// are initialized if not already done.
    /// </summary>
    void setThreadLocal();

    /// <summary>
    /// Resets the thread local variables to the original values. Other registered thread locals
    /// are also reseted if they are initialized and set.
    /// </summary>
    void resetThreadLocal();

  }
}
