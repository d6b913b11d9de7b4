/*
 * Declares a NamedExtension that dispatches a Notification for a GUID with a boolean flag. It also
 * reports its display name, whether it is available and whether it serves web notifications, and
 * is told when a NotificationGenerator is deactivated.
 */
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.plugin;
using IKVM.Attributes;

namespace cytanor.notification
{
    [Implements(new string[] { "cytanor.plugin.NamedExtension" })]
    [SourceFile("SourceFile")]
    public interface NotificationDispatcher : NamedExtension
    {
        [Modifiers(Modifiers.Public)]
        bool isForWebNotifications();

        void dispatchNotification(GUID guid, Notification n, bool b);

        [Modifiers(Modifiers.Public)]
        void generatorDeactivated(NotificationGenerator generator);

        string getDisplayName();

        [Modifiers(Modifiers.Public)]
        bool isAvailable();
    }
}
