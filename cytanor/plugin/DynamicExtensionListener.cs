using System.Collections.Generic;
using java.util;

namespace cytanor.plugin
{
  /// <summary>
  /// Listener for dynamic extension lists
  /// </summary>
  /// <remarks>T: extension point to monitor</remarks>
  public interface DynamicExtensionListener /* <T> */
  {
    /// <summary>
    /// Receives the current values of the monitored extension point; the list is never null but may
    /// be empty.
    /// </summary>
    void valuesChanged(java.util.List/* <T> */ values/*@javax.annotation.Nonnull*/);
  }
}
