/*
 * Decides whether a user may use a feature by checking permissions across several sources in a
 * fixed order. The order is: the global enable switch, an active administrator account, the
 * all-users group, the user's own permissions, then each active group the user belongs to. A
 * permission counts as granted only if its whole parent chain is granted too. Shared features map
 * a feature name to an array of permissions built by registerSharedPermission; checkSharedAccess
 * succeeds if any one of them is granted.
 */
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.error;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using java.util;
using java.util.concurrent;

namespace cytanor.permissions
{
	[SourceFile("SystemPermissionChecker.java")]
	public class SystemPermissionChecker : java.lang.Object
	{
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		internal static ConfigValue systemPermissionEnabled;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/concurrent/ConcurrentHashMap<Ljava/lang/String;[Lcom/solrivik/permissions/Permission;>;")]
		private static ConcurrentHashMap sharedPermissions;

		[LineNumberTable(new byte[]
		{
			159, 98, 66, 105, 131, 115, 106, 163, 
			228, 73, 105, 101, 106, 107, 100, 131, 
			106, 131, 101, 227, 39, 234, 92
		})]
		[Signature("(Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;[Lcom/solrivik/permissions/Permission;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool containsAnyGranted(Set grantedPermissions, params Permission[] permissions)
		{
			// Returns true for the first permission that is granted along with all of its
			// ancestors. For example, if C has parent D, a set {C} does not grant C, but {C, D}
			// does. An empty set grants nothing.
			if (grantedPermissions.isEmpty())
			{
				return false;
			}
			foreach (Permission permission in permissions)
			{
				if (!grantedPermissions.contains(permission))
				{
					continue;
				}
				bool granted = true;
				string parentKey = permission.getParentKey();
				while (parentKey != null)
				{
					// Unknown parent keys resolve to fresh instances that compare by key, so the
					// lookup still works against the set.
					Permission parent = Permission.valueOfExistingOrCreate(parentKey);
					if (!grantedPermissions.contains(parent))
					{
						granted = false;
						break;
					}
					parentKey = parent.getParentKey();
				}
				if (granted)
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(63)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkAccess(params Permission[] permissions)
		{
			// Checks against a scope built with no arguments.
			return hasAnyPermission(new PermissionCheckScope(), permissions);
		}

		[LineNumberTable(52)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkAccess(Permission permission)
		{
			return hasAnyPermission(new PermissionCheckScope(), new Permission[1] { permission });
		}

		[LineNumberTable(215)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isSystemPermissionsEnabled()
		{
			return ((java.lang.Boolean)SystemPermissionChecker.systemPermissionEnabled.get()).booleanValue();
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 66, 119, 131, 107, 163, 168, 
			126, 195, 104, 114, 252, 69, 227, 61, 
			131, 163, 108, 195, 111, 163, 127, 6, 
			106, 131, 127, 4, 131, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasAnyPermission(PermissionCheckScope scope, params Permission[] permissions)
		{
			// With the feature switch off, every check passes, even with a null scope or no
			// permissions.
			if (!((java.lang.Boolean)SystemPermissionChecker.systemPermissionEnabled.get()).booleanValue())
			{
				return true;
			}
			if (scope == null || permissions == null || permissions.Length == 0)
			{
				return false;
			}
			UserAccount userAccount = scope.getUserAccount();
			// An active Administrator account passes without any permission lookup.
			if (userAccount != null && userAccount.isActive() && userAccount.getAccountType().equals(UserAccountType.Administrator))
			{
				return true;
			}
			try
			{
				// Permissions of the all-users group are checked before the user's state, so they
				// also apply to a null or inactive account. A ServiceUnavailableException thrown
				// in this block denies access outright.
				UserGroupInfo allUsersGroup = scope.getAllUsersGroup();
				if (allUsersGroup != null && containsAnyGranted(allUsersGroup.getPermissions(), permissions))
				{
					return true;
				}
			}
			catch (ServiceUnavailableException)
			{
				return false;
			}
			// From here on only an existing, active account can gain access.
			if (userAccount == null || !userAccount.isActive())
			{
				return false;
			}
			if (containsAnyGranted(userAccount.getPermissions(), permissions))
			{
				return true;
			}
			Iterator iterator = scope.getUserGroups().iterator();
			while (iterator.hasNext())
			{
				UserGroupInfo group = (UserGroupInfo)iterator.next();
				if (!group.isActive())
				{
					continue;
				}
				// Inactive groups are skipped. An active group of the admin type grants access
				// even when it has no matching permission.
				if (containsAnyGranted(group.getPermissions(), permissions) || UsersAndGroups.GROUPTYPE_ADMIN.equals(group.getType()))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(113)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasAnyPermission(UserAccount userAccount, params Permission[] permissions)
		{
			return hasAnyPermission(new PermissionCheckScope(userAccount), permissions);
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SystemPermissionChecker()
		{
		}

		[LineNumberTable(41)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isAdministrator()
		{
			// Here administrator means holding the configuration permission, or passing one of the
			// shortcuts in hasAnyPermission.
			return checkAccess(Permission.configurationPermission);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 114, 100, 138, 145, 104, 
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerSharedPermission(string sharedFeature, Permission permission)
		{
			// Appends by copying into a new array. For example, an existing [P1] is copied to
			// length 2 and becomes [P1, P2]; the first registration for a feature creates a
			// one-slot array.
			Permission[] array = (Permission[])SystemPermissionChecker.sharedPermissions.get(sharedFeature);
			Permission[] value;
			if (array == null)
			{
				value = new Permission[1];
			}
			else
			{
				value = (Permission[])global::java.util.Arrays.copyOf(array, array.Length + 1);
			}
			value[value.Length - 1] = permission;
			SystemPermissionChecker.sharedPermissions.put(sharedFeature, value);
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkSharedAccess(string sharedFeature)
		{
			// A feature that was never registered yields a null array, which is denied unless
			// system permissions are disabled.
			return hasAnyPermission(new PermissionCheckScope(), (Permission[])SystemPermissionChecker.sharedPermissions.get(sharedFeature));
		}

		[LineNumberTable(102)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool hasAnyPermission(global::cytanor.id.GUID accountID, params Permission[] permissions)
		{
			// The account is looked up by ID; if the lookup returns null, hasAnyPermission still
			// applies the global switch and the all-users group rules.
			UserAccount userAccount = UserManager.getInstance().getUserAccount(accountID);
			return hasAnyPermission(userAccount, permissions);
		}

		[LineNumberTable(new byte[] { 159, 136, 66, 149 })]
		static SystemPermissionChecker()
		{
			// The enable flag is read from configuration on every check through this value, not
			// cached as a boolean.
			SystemPermissionChecker.systemPermissionEnabled = new ConfigValue(ConfigKey.SYSTEMPERMISSION_ENABLED);
			SystemPermissionChecker.sharedPermissions = new ConcurrentHashMap();
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ConfigValue SYSTEMPERMISSION_ENABLED
		{
			[HideFromJava]
			get
			{
				return SystemPermissionChecker.systemPermissionEnabled;
			}
		}
	}
}
