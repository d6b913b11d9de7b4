using System;

namespace cytanor.plugin
{
    /// <summary>
    /// Supplies queued messages for the client session with the given id.
    /// </summary>
    public interface PluginClientConnect
    {
      /**
       * the messages must be java.lang.String or JSON
       */
      string[] getMessageForSession(int id);
    }
}
