/*
 * Collects the pending changes to one user: field data, permissions to add and remove, login
 * settings to add and remove, and the groups to add the user to or remove the user from. Each
 * group entry maps a group GUID to a set of MembershipType values. The constructor creates empty
 * collections, and the add methods append to them. Unlike UserGroupUpdateData, the two group maps
 * can be replaced wholesale through setters. Getters return the live instances, so outside changes
 * go straight into this object. Field keys are resolved through UserManager at the time they are
 * added.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.permissions;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using java.util;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	public class UserUpdateData : java.lang.Object
	{
		/// <summary>
		/// Field values keyed by field objects looked up in addUserData.
		/// </summary>
		private MutableUserData userData;

		[Signature("Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		private Set addedPermissions;

		[Signature("Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		private Set removedPermissions;

		/// <summary>
		/// The login-setting collections are ArrayLists, so they keep insertion order and allow
		/// duplicates, unlike the permission sets.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
		private List addedLoginSettings;

		[Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
		private List removedLoginSettings;

		/// <summary>
		/// Maps each group GUID to the membership types to grant; a put for an existing GUID
		/// replaces its set.
		/// </summary>
		[Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		private Map groupsToAddUserTo;

		[Signature("Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		private Map groupsToRemoveUserFrom;

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 103,
			118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addUserData(string fieldKey, object value)
		{
			// Resolves fieldKey on every call, so the key has to exist in the manager at that
			// moment.
			UserManager manager = UserManager.getRecoveryEnabledInstance();
			this.userData.put(manager.getField(fieldKey), value);
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAddedPermission(Permission permission)
		{
			// Adding an existing permission again leaves the HashSet unchanged; the added and
			// removed sets are not cross-checked.
			this.addedPermissions.add(permission);
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addRemovedPermission(Permission permission)
		{
			this.removedPermissions.add(permission);
		}

		[LineNumberTable(119)]
		[Signature("()Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		public virtual Map getGroupsToAddUserTo()
		{
			return this.groupsToAddUserTo;
		}

		[LineNumberTable(135)]
		[Signature("()Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		public virtual Map getGroupsToRemoveUserFrom()
		{
			return this.groupsToRemoveUserFrom;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addAddedLoginSettings(LoginSettings loginSettings)
		{
			// Appends without checking, so the same settings object can appear more than once.
			this.addedLoginSettings.add(loginSettings);
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addRemovedLoginSettings(LoginSettings loginSettings)
		{
			this.removedLoginSettings.add(loginSettings);
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 137,
			108, 108, 108, 108,
			108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserUpdateData()
		{
			// Every collection starts empty, so a fresh instance reports no changes.
			this.userData = new MutableUserData();
			this.addedPermissions = new HashSet();
			this.removedPermissions = new HashSet();
			this.addedLoginSettings = new ArrayList();
			this.removedLoginSettings = new ArrayList();
			this.groupsToAddUserTo = new HashMap();
			this.groupsToRemoveUserFrom = new HashMap();
		}

		[LineNumberTable(79)]
		public virtual MutableUserData getUserData()
		{
			return this.userData;
		}

		[LineNumberTable(87)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		public virtual Set getAddedPermissions()
		{
			return this.addedPermissions;
		}

		[LineNumberTable(95)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		public virtual Set getRemovedPermissions()
		{
			return this.removedPermissions;
		}

		[LineNumberTable(103)]
		[Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
		public virtual java.util.List getAddedLoginSettings()
		{
			return this.addedLoginSettings;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
		[LineNumberTable(111)]
		public virtual java.util.List getRemovedLoginSettings()
		{
			return this.removedLoginSettings;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 104
		})]
		[Signature("(Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;)V")]
		public virtual void setGroupsToAddUserTo(Map groupsToAddUserTo)
		{
			// Replaces the map reference itself; the map the constructor created is dropped, and
			// later changes to the passed map show up here.
			this.groupsToAddUserTo = groupsToAddUserTo;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 162, 104
		})]
		[Signature("(Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;)V")]
		public virtual void setGroupsToRemoveUserFrom(Map groupsToRemoveUserFrom)
		{
			// Same replacement rule as setGroupsToAddUserTo, applied to the removal map.
			this.groupsToRemoveUserFrom = groupsToRemoveUserFrom;
		}
	}
}
