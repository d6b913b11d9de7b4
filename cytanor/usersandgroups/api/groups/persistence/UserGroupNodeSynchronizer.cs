/*
 * Keeps a cache of group info in step with stored group data by passing group IDs as persistence
 * events. Each group-change callback hands its group to sendUpdateEvent, which puts the group's ID
 * in a UserGroupNodeEvent and sends it through the Persistence singleton. When such an event is
 * received, eventReceived reloads the group through the persistence object given to the
 * constructor, then stores or drops the cache entry for that ID. The object-typed eventReceived
 * casts its argument and calls the typed one. The persistence object and the cache are set once in
 * the constructor and are the only state the class holds.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.id;
using cytanor.persistence;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.groups.persistence
{
	/// <summary>
	/// Plays two listener roles: it reacts to group changes as a UserGroupEventListener and handles
	/// the events it sends as a PersistenceListener.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.persistence.PersistenceListener",
		"cytanor.usersandgroups.api.groups.UserGroupEventListener"
	})]
	[Signature(
		"Ljava/lang/Object;Lcom/solrivik/persistence/PersistenceListener<Lcom/solrivik/usersandgroups/api/groups/persistence/UserGroupNodeSynchronizer$UserGroupNodeEvent;>;Lcom/solrivik/usersandgroups/api/groups/UserGroupEventListener;")]
	public class UserGroupNodeSynchronizer : java.lang.Object, PersistenceListener, UserGroupEventListener
	{
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 105, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/usersandgroups/api/groups/persistence/UserGroupPersistence;Lcom/solrivik/usersandgroups/api/groups/SessionSafeCache<Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;)V")]
		public UserGroupNodeSynchronizer(UserGroupPersistence persistence, SessionSafeCache groupInfoMap)
		{
			// Only load is called on this object, in eventReceived; events are sent through
			// Persistence.getInstance() instead.
			this.persistence = persistence;
			this.groupInfoCache = groupInfoMap;
		}

		// Called by all seven group callbacks, so each kind of change turns into the same ID-only
		// event.
		[LineNumberTable(new byte[]
		{
			159, 116, 130, 104, 100, 130, 103, 105,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sendUpdateEvent(UserGroupInfo ugi)
		{
			GUID theGroupID = ugi.getID();
			// A group with no ID cannot be reloaded by receivers, so no event is sent.
			if (theGroupID == null)
			{
				return;
			}

			UserGroupNodeEvent theEvent = new UserGroupNodeEvent();
			// Only the ID is sent; receivers read the current state from persistence instead of
			// trusting event content.
			UserGroupNodeEvent.setID(theEvent, theGroupID);
			// The event goes out through the shared Persistence instance, not the injected
			// persistence object.
			Persistence.getInstance().sendEvent(theEvent);
			return;
		}

		// Handles create, update and delete alike, because a reload that returns null is treated
		// as deletion; two events for one ID give the same cache result as one.
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 115, 100, 150, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void eventReceived(UserGroupNodeEvent @event)
		{
			// The ID is looked up afresh for every event, including deletions, so one handler
			// covers create, update and delete.
			UserGroupInfo theUpdatedUgi = this.persistence.load(UserGroupNodeEvent.getID(@event));
			if (theUpdatedUgi != null)
			{
				// The key is the ID from the event, so the entry replaces any earlier one for the
				// same group.
				this.groupInfoCache.put(UserGroupNodeEvent.getID(@event), theUpdatedUgi);
			}
			else
			{
				// A null load means the group no longer exists, so its cache entry is dropped
				// rather than left stale.
				this.groupInfoCache.remove(UserGroupNodeEvent.getID(@event));
			}
		}

		[LineNumberTable(new byte[] { 159, 130, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupCreated(UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		// previousGroupName is not sent, so receivers see only the new name after their reload.
		[LineNumberTable(new byte[] { 159, 128, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupRenamed(string previousGroupName, UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupParentChanged(UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		[LineNumberTable(new byte[] { 159, 124, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupDataUpdated(UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		[LineNumberTable(new byte[] { 159, 122, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupMembersUpdated(UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupDeleted(UserGroupInfo groupInfo)
		{
			// A deleted group still sends its ID; the receiver's reload then decides whether the
			// cache entry is removed.
			sendUpdateEvent(groupInfo);
			return;
		}

		[LineNumberTable(new byte[] { 159, 118, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void groupDeactivated(UserGroupInfo groupInfo)
		{
			sendUpdateEvent(groupInfo);
			return;
		}

		// Receives events typed as object and forwards them to the typed handler; any argument
		// that is not a UserGroupNodeEvent throws InvalidCastException here.
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void eventReceived(object obj)
		{
			eventReceived((UserGroupNodeEvent)obj);
			return;
		}

		// Source of current group state for eventReceived.
		private UserGroupPersistence persistence;

		// Keyed by group GUID with UserGroupInfo values; this class writes it only in
		// eventReceived.
		[Signature(
			"Lcom/solrivik/usersandgroups/api/groups/SessionSafeCache<Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")] 
		private SessionSafeCache groupInfoCache;

		// Serialized as JSON for sending between nodes; its only payload is the group ID.
		[JsonData]
		public class UserGroupNodeEvent : java.lang.Object {
			/// <summary>
			/// Stays null until setID is called; sendUpdateEvent always sets it before sending.
			/// </summary>
			private GUID id;

			[LineNumberTable(119)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UserGroupNodeEvent()
			{
			}

			[LineNumberTable(119)]
			internal static GUID getID(UserGroupNodeEvent theEvent)
			{
				return theEvent.id;
			}

			/// <summary>
			/// Returns the ID it stores.
			/// </summary>
			[LineNumberTable(119)]
			internal static GUID setID(UserGroupNodeEvent theEvent, GUID id)
			{
				theEvent.id = id;
				return id;
			}
		}
	}
}
