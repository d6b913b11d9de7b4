/*
 * Acts as a user event listener that turns account changes into persistence events, and as a
 * persistence listener that evicts cached users when those events arrive. The update, deactivate,
 * reactivate and delete callbacks send a UserNodeEvent carrying the account's ID through
 * Persistence.getInstance(). The create and before-delete callbacks do nothing. When a
 * UserNodeEvent is received, its ID is removed from the UserPersistenceWithCache given to the
 * constructor.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.annotations;
using cytanor.id;
using cytanor.persistence;
using cytanor.usersandgroups.api.user;
using java.lang;
namespace cytanor.usersandgroups.api.user.persistence
{
    [Signature("Ljava/lang/Object;Lcom/solrivik/persistence/PersistenceListener<Lcom/solrivik/usersandgroups/api/user/persistence/UserNodeSynchronizer$UserNodeEvent;>;Lcom/solrivik/usersandgroups/api/user/UserEventListener;")]
    [SourceFile("UserNodeSynchronizer.java")]
    [Implements(new string[] { "cytanor.persistence.PersistenceListener", "cytanor.usersandgroups.api.user.UserEventListener" })]
    public class UserNodeSynchronizer : Object, PersistenceListener, UserEventListener
    {
        private UserPersistenceWithCache cache;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 120, 66, 104, 100, 130, 103, 105, 110 })]
        private static void callUpdateIfPersistent([In] UserAccount ua)
        {
            GUID iD = ua.getID();
            // An account whose getID returns null produces no event.
            if (iD != null)
            {
                UserNodeEvent userNodeEvent = new UserNodeEvent();
                // The event's ID is set through the nested class's static accessor because the
                // field is private and has no instance setter.
                UserNodeEvent.setID(userNodeEvent, iD);
                Persistence.getInstance().sendEvent(userNodeEvent);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 162, 116 })]
        public virtual void eventReceived([In] UserNodeEvent @event)
        {
            // Only the entry for this one ID is removed from the cache; other cached users are
            // left as they are.
            cache.removeFromCache(UserNodeEvent.getID(@event));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 130, 105, 104 })]
        public UserNodeSynchronizer([In] UserPersistenceWithCache userCache)
        {
            cache = userCache;
        }

        [LineNumberTable(40)]
        public virtual void userAccountCreated([In] UserAccount userAccount)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 162, 105 })]
        public virtual void userAccountUpdated([In] UserAccount userAccountBefore, [In] UserAccount userAccountAfter)
        {
            // Only the after-update account is used, so the event carries the ID as it stands once
            // the update is done.
            callUpdateIfPersistent(userAccountAfter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 162, 105 })]
        public virtual void userAccountDeactivated([In] UserAccount userAccount)
        {
            callUpdateIfPersistent(userAccount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 127, 162, 105 })]
        public virtual void userAccountReactivated([In] UserAccount userAccount)
        {
            callUpdateIfPersistent(userAccount);
        }

        [LineNumberTable(72)]
        public virtual void userAccountBeforeDeleted([In] UserAccount userAccount)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 123, 162, 105 })]
        public virtual void userAccountDeleted([In] UserAccount userAccount)
        {
            // Deletion sends the same kind of event as an update, so receiving it likewise evicts
            // the deleted account's ID from the cache.
            callUpdateIfPersistent(userAccount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Synthetic | Modifiers.Public | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(13)]
        public virtual void eventReceived(object obj)
        {
            // Forwards the untyped listener call to the typed overload; an argument of any other
            // type makes the cast throw ClassCastException.
            eventReceived((UserNodeEvent)obj);
        }

        [JsonData]
        public class UserNodeEvent : Object
        {
            /// <summary>
            /// The only state the event carries is the user ID read back by eventReceived.
            /// </summary>
            private GUID id;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(101)]
            internal UserNodeEvent()
            {
            }

            [LineNumberTable(101)]
            internal static GUID getID(UserNodeEvent userNodeEvent)
            {
                return userNodeEvent.id;
            }

            [LineNumberTable(101)]
            internal static GUID setID(UserNodeEvent userNodeEvent, GUID id)
            {
                userNodeEvent.id = id;
                return id;
            }
        }
    }
}
