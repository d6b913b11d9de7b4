/*
 * Collects the pending changes to one user group: a new name, a new parent and whether the parent
 * changed, field data, permissions to add and remove, and members to add and remove. Each member
 * maps a GUID to a set of MembershipType values. The constructor creates empty collections, and
 * the add and put methods fill them. The getters return those same live instances, so a caller's
 * changes go straight into this object. Field keys are resolved through UserGroupManager when data
 * is added, not when it is read.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.permissions;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;
using java.util;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	public class UserGroupUpdateData : java.lang.Object
	{
		private string name;

		private GUID parentID;

		/// <summary>
		/// Field values keyed by field objects resolved in addUserGroupData.
		/// </summary>
		private MutableUserGroupData userGroupData;

		[Signature("Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		private Set addedPermissions;

		[Signature("Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		private Set removedPermissions;

		/// <summary>
		/// A second put for the same GUID replaces that member's earlier set instead of merging
		/// with it.
		/// </summary>
		[Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		private Map membersToAdd;

		[Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		private Map membersToRemove;

		/// <summary>
		/// Tracked separately from parentID, because setParentID does not touch it.
		/// </summary>
		private bool parentIdChanged;

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 103,
			118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addUserGroupData(string fieldKey, object value)
		{
			// The field lookup happens on every call; fieldKey has to be known to the manager at
			// that moment.
			UserGroupManager manager = UserGroupManager.getRecoveryEnabledInstance();
			this.userGroupData.put(manager.getField(fieldKey), value);
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 162, 104
		})]
		public virtual void setName(string name)
		{
			// Null stays null; there is no trimming or validation.
			this.name = name;
		}

		[LineNumberTable(93)]
		public virtual MutableUserGroupData getUserGroupData()
		{
			return this.userGroupData;
		}

		[LineNumberTable(135)]
		[Signature("()Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		public virtual Map getMembersToAdd()
		{
			return this.membersToAdd;
		}

		[LineNumberTable(143)]
		[Signature("()Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		public virtual Map getMembersToRemove()
		{
			return this.membersToRemove;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 162, 104
		})]
		public virtual void setParentID(GUID parentID)
		{
			// Setting a parent does not mark it as changed; callers call setParentIdChanged as
			// well.
			this.parentID = parentID;
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 161, 67,
			104
		})]
		public virtual void setParentIdChanged(bool parentIdChanged)
		{
			this.parentIdChanged = parentIdChanged;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAddedPermission(Permission permission)
		{
			// These are HashSets, so adding the same permission twice keeps one entry; nothing
			// stops a permission from being in both the added and removed sets.
			this.addedPermissions.add(permission);
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addRemovedPermission(Permission permission)
		{
			this.removedPermissions.add(permission);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 201,
			108, 108, 108, 108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserGroupUpdateData()
		{
			// Every collection starts empty and non-null, so the getters never return null unless
			// a later assignment sets one.
			this.userGroupData = new MutableUserGroupData();
			this.addedPermissions = new HashSet();
			this.removedPermissions = new HashSet();
			this.membersToAdd = new HashMap();
			this.membersToRemove = new HashMap();
			// The explicit false matches the default for bool.
			this.parentIdChanged = false;
		}

		[LineNumberTable(43)]
		public virtual string getName()
		{
			return this.name;
		}

		[LineNumberTable(59)]
		public virtual GUID getParentID()
		{
			return this.parentID;
		}

		[Signature("()Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		[LineNumberTable(101)]
		public virtual Set getAddedPermissions()
		{
			return this.addedPermissions;
		}

		[Signature("()Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		[LineNumberTable(109)]
		public virtual Set getRemovedPermissions()
		{
			return this.removedPermissions;
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 130, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;)V")]
		public virtual void putAddedMembers(GUID key, Set value)
		{
			// Uses HashMap.put, so an existing entry for key is overwritten.
			this.membersToAdd.put(key, value);
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;)V")]
		public virtual void putRemovedMembers(GUID key, Set value)
		{
			// Same overwrite rule as putAddedMembers, applied to the removal map.
			this.membersToRemove.put(key, value);
		}

		[LineNumberTable(151)]
		public virtual bool isParentIdChanged()
		{
			return this.parentIdChanged;
		}
	}
}
