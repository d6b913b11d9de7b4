namespace cytanor.plugin
{
  /// <summary>
  /// Lifecycle contract every server plugin implements.
  /// </summary>
  public interface ServerPlugin
  {
    /// <summary>
    /// Core version this plugin contract belongs to.
    /// </summary>
    public const string CORE_VERSION = "5.2";

    /// <summary>
    /// Called before registerExtension, with the same manager.
    /// </summary>
    void init(ServerPluginManager manager);

    void registerExtension(ServerPluginManager manager);

    void registerHelp(HelpProviderContainer container);

    void reset();

    void restart();

    /// <summary>
    /// isFullUninstall tells a full uninstall apart from removing only this plugin.
    /// </summary>
    void uninstall(bool isFullUninstall);
      [IKVM.Attributes.HideFromJava]
    public static class __DefaultMethods
    {
      // A plugin without help of its own registers nothing.
      public static void registerHelp(ServerPlugin self, HelpProviderContainer container)
      {
      }
      // A plugin without state of its own has nothing to remove.
      public static void uninstall(ServerPlugin self, bool isFullUninstall)
      {
      }
    }
  }
}
