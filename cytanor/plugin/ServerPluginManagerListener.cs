/*
 * Listener for plugin manager events: initialization starting and finishing, each plugin being
 * initialized, and a veto of a given type finishing.
 */
using System;

namespace cytanor.plugin
{
  public interface ServerPluginManagerListener
  {
    void initFinished();

    void initStarted();

    void pluginInitialized(PluginEvent @event);

    void vetoFinished(cytanor.plugin.veto.VetoType type);

    [Obsolete]
    void initFinished(PluginEvent @event);

    [Obsolete]
    void initStarted(PluginEvent @event);
  }
}
