using System.Runtime.CompilerServices;
using cytanor.config.structure.model;
using cytanor.plugin;
using IKVM.Attributes;

namespace cytanor.notification
{
    /// <summary>
    /// NotificationGroups are used to sort notifications in the user interface (e.g. in the Notification Center) and provide
    /// settings for event types.
    /// </summary>
    [SourceFile("SourceFile")]
    [Implements(new string[] { "cytanor.plugin.NamedExtension" })]
    public interface NotificationGroup : NamedExtension
    {
        // This names the parent group for nesting in the UI.
        LocalizedKey getParentGroup();

        string getDisplayName();

        java.net.URL getIconURL();

        // This sets the starting web-notification state for groups the user has not set.
        bool isDefaultActiveForWebnotifications();

        /// <summary>
        /// <p>
        /// Override this method to prevent users from deactivating this NotificationGroup.
        /// </p>
        /// </summary>
        /// <returns> true if the user has full control over the activated-state.
        /// </returns>
        [Modifiers(Modifiers.Public)]
        bool canBeConfiguredByUser();
            [HideFromJava]
        public static class __DefaultMethods
        {
            public static bool canBeConfiguredByUser(NotificationGroup self)
            {
                return true;
            }
        }
    }
}
