namespace cytanor.plugin
{
  /// <summary>
  /// This Filter can be used to filter the plugins.
  /// </summary>
  public interface PluginFilter
  {
    /// <summary>
    /// Returns whether the ServerPluginDescription should be accepted or not.
    /// </summary>
    /// <param name="description">the description of a plugin</param>
    /// <returns>the result</returns>
    bool accept(ServerPluginDescription description);
  }
}
