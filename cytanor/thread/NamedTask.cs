using System;

namespace cytanor.thread
{
  /// <summary>
  ///  This interface should be implemented by work threads from the work manager.
  /// </summary>
  public interface NamedTask
  {
    /// <summary>
    /// gets the name of the task
    /// </summary>
    String getTaskName();
  }
}
