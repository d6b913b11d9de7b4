/*
 * Holds the access list for one URL: per-user and per-group permission masks kept in an EntryList,
 * with role entries stored on the group side. The public add and remove methods route through
 * addEntry and removeEntry by entry type. getAccess combines the entries that apply to the current
 * user into one mask, and checkAccess tests a requested mask against that result. equals and
 * toString walk the user side first and then the group side.
 */
using java.util;
using cytanor.id;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using System.Runtime.CompilerServices;

namespace cytanor.permissions.url
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class PermissionUrlObject : java.lang.Object
{
		/// <summary>
		/// Entry type codes for addEntry and removeEntry. Both methods do nothing for any other
		/// value.
		/// </summary>
		internal const int ENTRY_TYPE_ROLE = 1;

		internal const int ENTRY_TYPE_USER = 2;

		/// <summary>
		/// Every accessor reads through getPermissions, so a list installed by setPermissions takes
		/// effect everywhere at once.
		/// </summary>
		private cytanor.permissions.url.EntryList permissions;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			233,
			72
		})]
		public PermissionUrlObject()
		{
				this.permissions = new cytanor.permissions.url.EntryList();
		}

		/// <summary>
		/// Role permissions are stored as group permissions, so getRoleIds and getRolePermission
		/// read them back from the group side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			98,
			140
		})]
		public virtual void addRolePermission(global::cytanor.id.GUID roleId, int permissionType)
		{
			this.addEntry(ENTRY_TYPE_ROLE, roleId, permissionType);
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			108
		})]
		public virtual void addUserPermission(global::cytanor.id.GUID userId, int permissionType)
		{
			this.addEntry(ENTRY_TYPE_USER, userId, permissionType);
			return;
		}

		/// <summary>
		/// Copies the group id set into a new array whose order follows the set's iterator.
		/// Changing the array does not touch the EntryList.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			105,
			162,
			109
		})]
		public virtual cytanor.id.GUID[] getRoleIds()
		{
			global::java.util.Set groupIds = this.getPermissions().getGroupIds();
			return (cytanor.id.GUID[])groupIds.toArray(new global::cytanor.id.GUID[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(140)]
		public virtual int getRolePermission(GUID roleId)
		{
			return getPermissions().getGroupPermission(roleId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			102,
			98,
			109
		})]
		public virtual cytanor.id.GUID[] getUserIds()
		{
			global::java.util.Set userIds = this.getPermissions().getUserIds();
			return (cytanor.id.GUID[])userIds.toArray(new global::cytanor.id.GUID[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(130)]
		public virtual int getUserPermission(GUID userId)
		{
			return getPermissions().getUserPermission(userId);
		}

		/// <summary>
		/// True only when the EntryList holds no entries on either the user side or the group side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(259)]
		public virtual bool isEmpty()
		{
			return ((getPermissions().getEntriesCount() == 0) ? 1 : 0) != 0;
		}

		/// <summary>
		/// ENTRY_TYPE_USER goes to the user side and ENTRY_TYPE_ROLE to the group side. How a
		/// repeated add for the same id combines with the existing entry is decided by EntryList.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			101,
			112,
			101,
			176
		})]
		internal virtual void addEntry(int entryType, cytanor.id.GUID guid, int permissionType)
		{
			if (entryType == ENTRY_TYPE_USER)
			{
				this.getPermissions().addUserPermission(guid, permissionType);
			}
			else
			{
				if (entryType == ENTRY_TYPE_ROLE)
				{
					this.getPermissions().addGroupPermission(guid, permissionType);
				}
			}
			return;
		}

		/// <summary>
		/// Mirrors addEntry. permissionType is passed on unchanged, so EntryList decides what is
		/// removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			119,
			66,
			101,
			112,
			101,
			144
		})]
		internal virtual void removeEntry(int entryType, cytanor.id.GUID guid, int permissionType)
		{
			if (entryType == ENTRY_TYPE_USER)
			{
				this.getPermissions().removeUserPermission(guid, permissionType);
			}
			else
			{
				if (entryType == ENTRY_TYPE_ROLE)
				{
					this.getPermissions().removeGroupPermission(guid, permissionType);
				}
			}
			return;
		}

		/// <summary>
		/// Computes the effective mask for the logged-in user. With no user it is 0, and for an
		/// administrator it is TYPE_ALL. Otherwise it is the OR of the all-users group entry, the
		/// user's own entry and the entry of each group the user belongs to. Rights only
		/// accumulate, so no entry can take away a right that another entry grants.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			85,
			66,
			108,
			100,
			131,
			110,
			131,
			99,
			104,
			132,
			143,
			101,
			163,
			104,
			108,
			110,
			127,
			2,
			115,
			99
		})]
		public virtual int getAccess()
		{
			UserAccount currentUserAccount = UserManager.getInstance().getCurrentUserAccount();
			if (currentUserAccount == null)
			{
				return 0;
			}
			if (currentUserAccount.getAccountType() == UserAccountType.Administrator)
			{
				return cytanor.permissions.url.FilePermissions.TYPE_ALL;
			}
			int num = 0;
			cytanor.id.GUID[] roleIds = this.getRoleIds();
			if (roleIds != null)
			{
				// Only the all-users group entry is read at this step.
				num |= this.getRolePermission(global::cytanor.usersandgroups.UsersAndGroups.GROUPID_ALLUSERS);
			}
			// 7 is the largest possible mask, so further ORs could not change it, and the user and
			// group lookups are skipped.
			if (num == cytanor.permissions.url.FilePermissions.TYPE_ALL)
			{
				return num;
			}
			cytanor.id.GUID id = currentUserAccount.getID();
			// Example: all-users grants 4, the user's own entry grants 2 and one of the user's
			// groups grants 1, giving 4 | 2 | 1 = 7.
			int num2 = num | this.getUserPermission(id);
			global::java.util.Set groupsForUser = UserGroupManager.getInstance().getGroupsForUser(id);
			global::java.util.Iterator iterator = groupsForUser.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				UserGroupInfo userGroupInfo = (UserGroupInfo)iterator.next();
				num2 |= this.getRolePermission(userGroupInfo.getID());
			}
			return num2;
		}

		[global::IKVM.Attributes.LineNumberTable(269)]
		public virtual cytanor.permissions.url.EntryList getPermissions()
		{
			return permissions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			108
		})]
		public virtual void removeRolePermission(global::cytanor.id.GUID roleId, int permissionType)
		{
			this.removeEntry(ENTRY_TYPE_ROLE, roleId, permissionType);
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			108
		})]
		public virtual void removeUserPermission(global::cytanor.id.GUID userId, int permissionType)
		{
			this.removeEntry(ENTRY_TYPE_USER, userId, permissionType);
			return;
		}

		/// <summary>
		/// Produces one line per entry, users first and then groups, each shaped like "
		/// &lt;type=user id=&lt;guid&gt; permission=6&gt;" and ending in a newline. An empty list
		/// yields an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			103,
			125,
			156,
			109,
			127,
			14,
			127,
			25,
			134,
			127,
			0,
			125,
			111,
			127,
			16,
			127,
			26,
			102
		})]
		public override string toString()
		{
			string text = "";
			global::java.util.Iterator iterator = this.getPermissions().getUserIds().iterator();
			while (true)
			{
				if (iterator.hasNext())
				{
					string text2 = new global::java.lang.StringBuilder().append(text).append("   <type=user ").toString();
					global::cytanor.id.GUID gUID = (global::cytanor.id.GUID)iterator.next();
					string text3 = new global::java.lang.StringBuilder().append(text2).append("id=").append(gUID).append(" ").toString();
					text = new global::java.lang.StringBuilder().append(text3).append("permission=").append(this.getPermissions().getUserPermission(gUID)).append(">\n")
						.toString();
					continue;
				}
				break;
			}
			global::java.util.Iterator iterator2 = this.getPermissions().getGroupIds().iterator();
			while (true)
			{
				if (iterator2.hasNext())
				{
					string text4 = new global::java.lang.StringBuilder().append(text).append("   <type=role ").toString();
					global::cytanor.id.GUID gUID2 = (global::cytanor.id.GUID)iterator2.next();
					string text5 = new global::java.lang.StringBuilder().append(text4).append("id=").append(gUID2).append(" ").toString();
					text = new global::java.lang.StringBuilder().append(text5).append("permission=").append(this.getPermissions().getGroupPermission(gUID2)).append(">\n")
						.toString();
					continue;
				}
				break;
			}
			return text;
		}

		/// <summary>
		/// Anything that is not a PermissionUrlObject is unequal. Otherwise the user-id counts and
		/// role-id counts must match, and then each id of this object must have the same mask in
		/// obj, with users checked before roles.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			100,
			130,
			108,
			104,
			104,
			136,
			103,
			163,
			136,
			106,
			114,
			131,
			119,
			227,
			59,
			233,
			73,
			105,
			137,
			105,
			163,
			107,
			115,
			131,
			121,
			227,
			59,
			233,
			72,
			131
		})]
		public override bool equals(object obj)
		{
			if (obj is cytanor.permissions.url.PermissionUrlObject)
			{
				cytanor.permissions.url.PermissionUrlObject permissionUrlObject = (cytanor.permissions.url.PermissionUrlObject)obj;
				cytanor.id.GUID[] userIds = permissionUrlObject.getUserIds();
				cytanor.id.GUID[] userIds2 = this.getUserIds();
				if (userIds.Length != userIds2.Length)
				{
					return false;
				}
				cytanor.permissions.url.EntryList permissions = this.getPermissions();
				int num = 0;
				while (true)
				{
					if (num < userIds2.Length)
					{
						if (!permissions.userPermissions.containsKey(userIds2[num]))
						{
							return false;
						}
						if (this.getUserPermission(userIds2[num]) != permissionUrlObject.getUserPermission(userIds2[num]))
						{
							return false;
						}
						num++;
						continue;
					}
					break;
				}
				cytanor.id.GUID[] roleIds = permissionUrlObject.getRoleIds();
				cytanor.id.GUID[] roleIds2 = this.getRoleIds();
				if (roleIds.Length != roleIds2.Length)
				{
					return false;
				}
				int num2 = 0;
				while (true)
				{
					if (num2 < roleIds2.Length)
					{
						if (!permissions.groupPermissions.containsKey(roleIds2[num2]))
						{
							return false;
						}
						if (this.getRolePermission(roleIds2[num2]) != permissionUrlObject.getRolePermission(roleIds2[num2]))
						{
							return false;
						}
						num2++;
						continue;
					}
					break;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Passes only when every requested bit is in the effective mask. With access 6, checking 4
		/// passes and checking 5 fails because bit 1 is missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			88,
			162,
			104
		})]
		public virtual bool checkAccess(int rightsToCheck)
		{
			int access = this.getAccess();
			return (access & rightsToCheck) == rightsToCheck;
		}

		/// <summary>
		/// Stores the given list reference itself, so later changes made through that list show up
		/// here too.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			73,
			162,
			104
		})]
		public virtual void setPermissions(global::cytanor.permissions.url.EntryList permissions)
		{
			this.permissions = permissions;
		}
	}
}
