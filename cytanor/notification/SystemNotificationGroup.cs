using System.Runtime.CompilerServices;
using cytanor.config.structure.model;
using cytanor.plugin;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.net;

namespace cytanor.notification
{
    /// <summary>
    /// Top-level group for system notifications, active for web notifications by default.
    /// </summary>
    [SourceFile("SourceFile")]
    [Implements(new string[] {"cytanor.notification.NotificationGroup"})]
    public class SystemNotificationGroup : Object, NotificationGroup, NamedExtension
    {
        // Also returned by PermissionNotificationGenerator.getGroupingKey; the two must stay
        // equal.
        public const string GROUPINGKEY = "system";

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(12)]
        public SystemNotificationGroup()
        {
        }

        /// <summary>Returns the key to identify the extension
        /// </summary>
        /// <returns> the key
        /// </returns>
        [LineNumberTable(21)]
        public virtual string getExtensionName()
        {
            return SystemNotificationGroup.GROUPINGKEY;
        }

        /// <summary>Gets the parent group to allow tree structures of groups.
        /// </summary>
        /// <returns> the parent group or <code>null</code> for a top level entry.
        /// </returns>
        [LineNumberTable(29)]
        public virtual LocalizedKey getParentGroup()
        {
            // Null places this group at the top level.
            return null;
        }

        /// <summary>Gets the group name to show it to the user.
        /// </summary>
        /// <returns> the group name
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(37)]
        public virtual string getDisplayName()
        {
            return NotificationManager.I18N.getMsg("notificationgroup.system");
        }

        /// <summary>Gets the URL of the icon to show it to the user.
        /// </summary>
        /// <returns> the icon
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(45)]
        public virtual URL getIconURL()
        {
            // Uses the application logo as the icon; this assumes a single ApplicationDescription
            // is registered.
            return ((ApplicationDescription) ServerPluginManager.getInstance().getSingleInstance(
                ClassLiteral<ApplicationDescription>.Value)).getRemoteGuiInformation().getLogoURL();
        }

        /// <summary>Checks if the group is active for the web notifications by default.
        /// </summary>
        /// <returns> <code>true</code> if the group is defaulting to active for webnotifications, <code>false</code> otherwise</returns>
        [LineNumberTable(53)]
        public virtual bool isDefaultActiveForWebnotifications()
        {
            // Users get web notifications for this group unless they switch them off.
            return true;
        }

        /// <summary>Gets if groups are shown visually for the users.
        /// </summary>
        /// <returns> <code>true</code> if the group is shown to the user for direct configuration, <code>false</code> otherwise</returns>
        [HideFromJava]
        public virtual bool canBeConfiguredByUser()
        {
            // Defers to the interface's default rule.
            return NotificationGroup.__DefaultMethods.canBeConfiguredByUser(this);
        }
    }
}
