using cytanor.plugin.client;

namespace cytanor.plugin
{
    /// <summary>
    /// Must be implemented by plugins which contains custom GUI for the Options dialog or providing data
    /// for creation of the JSON plugin overview
    /// </summary>
    public interface PluginEntryPoint
    {

      /// <summary>
      /// Returns a list of client plugins
      /// </summary>
      /// <seealso cref="ClientPlugin"/>
      java.util.ArrayList/* <ClientPlugin> */ getClientPlugins();
    }
}
