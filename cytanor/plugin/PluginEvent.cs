namespace cytanor.plugin
{
    /// <summary>
    /// A base event for the plugin classes.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class PluginEvent : global::java.lang.Object
    {
        /// <summary>
        /// Constructor taking the given id as it origin.
        /// 
        /// <para>
        /// Should not be used. These events should only be created by the framework.
        /// </para>
        /// 
        /// @param pluginID Id of the plugin that created this event.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 130, 105, 104 })]
        internal PluginEvent(string pluginID) : base()
        {
            // Stored once here and never reassigned, so every listener sees the id of the plugin
            // that raised the event, not the one handling it.
            m_pluginID = pluginID;
        }

        /// <summary>
        /// Get the id from which this event originated.
        /// 
        /// @return Plugin id.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(23)]
        public virtual string getPluginID()
        {
            // May be null if the framework created the event without an id; this class does not
            // check.
            return m_pluginID;
        }

        /// <summary>
        /// @serial
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private string m_pluginID;
    }
}
