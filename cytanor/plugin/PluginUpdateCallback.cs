/*
 * Callback that returns string data for a given last-update value, and a string request key.
 */
namespace cytanor.plugin
{
  public interface PluginUpdateCallback
  {
    string getDataUpdate(long lastUpdate);

    string getRequestKey();
  }
}
