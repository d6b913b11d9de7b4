/*
 * Binds a user account to a group manager so permission checks can ask which groups that user
 * belongs to. Constructors either take both, take only the account and use the UserGroupManager
 * instance, or look the account up by GUID through a given UserManager; the no-argument form uses
 * the current user's account. The account may be null, and then getUserGroups returns an empty set
 * instead of querying the manager.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using cytanor.id;
using cytanor.usersandgroups;

namespace cytanor.permissions
{
	[SourceFile("SourceFile")]
	public class PermissionCheckScope : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.usersandgroups.api.user.UserAccount userAccount;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.usersandgroups.api.groups.UserGroupManager groupManager;
		/// <summary>
		/// Takes the current user account and the group manager instance at construction time;
		/// later changes of current user are not seen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 105, 113, 108
		})]
		public PermissionCheckScope() : this(global::cytanor.usersandgroups.api.user.UserManager.getInstance().getCurrentUserAccount(), global::cytanor.usersandgroups.api.groups.UserGroupManager.getInstance())
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 105, 104, 108
		})]
		public PermissionCheckScope(cytanor.usersandgroups.api.user.UserAccount userAccount) : this(userAccount, cytanor.usersandgroups.api.groups.UserGroupManager.getInstance())
		{
		}

		/// <summary>
		/// Looks up the group with the GROUPID_ALLUSERS ID through the stored manager, independent
		/// of the account.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(80)]
		public virtual cytanor.usersandgroups.api.groups.UserGroupInfo getAllUsersGroup()
		{
			return groupManager.getGroup(global::cytanor.usersandgroups.UsersAndGroups.GROUPID_ALLUSERS);
		}

		[LineNumberTable(67)]
		public virtual cytanor.usersandgroups.api.user.UserAccount getUserAccount()
		{
			return userAccount;
		}

		/// <summary>
		/// With no account, returns an empty set without calling the manager. Otherwise it returns
		/// the manager's groups for the account's ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")]
		[LineNumberTable(new byte[]
		{
			159, 120, 130, 105, 137
		})]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::java.util.Set getUserGroups()
		{
			bool flag = this.userAccount == null;
			global::java.util.Set result;
			if (flag)
			{
				result = global::java.util.Collections.emptySet();
			}
			else
			{
				result = this.groupManager.getGroupsForUser(this.userAccount.getID());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 105, 104, 104
		})]
		public PermissionCheckScope(cytanor.usersandgroups.api.user.UserAccount userAccount, cytanor.usersandgroups.api.groups.UserGroupManager groupManager)
		{
			this.userAccount = userAccount;
			this.groupManager = groupManager;
		}

		/// <summary>
		/// Whatever userManager returns for the ID is stored as is; a null result makes
		/// getUserGroups return an empty set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 105, 110, 104
		})]
		public PermissionCheckScope(GUID userAccountID, cytanor.usersandgroups.api.user.UserManager userManager, cytanor.usersandgroups.api.groups.UserGroupManager groupManager)
		{
			this.userAccount = userManager.getUserAccount(userAccountID);
			this.groupManager = groupManager;
		}
	}
}
