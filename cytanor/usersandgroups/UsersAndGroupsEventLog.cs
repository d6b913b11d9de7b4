/*
 * Defines twenty-five audit event kinds for user and group changes. Each kind can write itself to
 * a shared event log registered under "usersandgroups". The log method turns an event, an id, a
 * display name and event-specific extra arguments into three things: a properties map serialized
 * to JSON, a localized message looked up by the key "eventlog." plus the constant's name, and the
 * id and display-name pair. Group membership events also resolve the account's display name and
 * write a mirrored user-side event, which in turn resolves the group's display name.
 */
using System;
using java.lang;
using java.util;

namespace cytanor.usersandgroups
{
	[Serializable]
	public sealed class UsersAndGroupsEventLog : java.lang.Enum
	{
		public static UsersAndGroupsEventLog UserCreated { get; private set; }

		public static UsersAndGroupsEventLog UserDeleted { get; private set; }

		public static UsersAndGroupsEventLog UserDeactivated { get; private set; }

		public static UsersAndGroupsEventLog UserReactivated { get; private set; }

		public static UsersAndGroupsEventLog UserPermissionsAdded { get; private set; }

		public static UsersAndGroupsEventLog UserPermissionsRemoved { get; private set; }

		public static UsersAndGroupsEventLog UserLoginAdded { get; private set; }

		public static UsersAndGroupsEventLog UserLoginRemoved { get; private set; }

		public static UsersAndGroupsEventLog UserDataChanged { get; private set; }

		public static UsersAndGroupsEventLog UserDataTakeOut { get; private set; }

		public static UsersAndGroupsEventLog UserGroupAdded { get; private set; }

		public static UsersAndGroupsEventLog UserGroupRemoved { get; private set; }

		public static UsersAndGroupsEventLog UserLocked { get; private set; }

		public static UsersAndGroupsEventLog UserUnlocked { get; private set; }

		public static UsersAndGroupsEventLog UserBlockingNoticeSet { get; private set; }

		public static UsersAndGroupsEventLog UserBlockingNoticeRemoved { get; private set; }

		public static UsersAndGroupsEventLog GroupCreated { get; private set; }

		public static UsersAndGroupsEventLog GroupDeactivated { get; private set; }

		public static UsersAndGroupsEventLog GroupDeleted { get; private set; }

		public static UsersAndGroupsEventLog GroupMemberAdded { get; private set; }

		public static UsersAndGroupsEventLog GroupMemberRemoved { get; private set; }

		public static UsersAndGroupsEventLog GroupPermissionsAdded { get; private set; }

		public static UsersAndGroupsEventLog GroupPermissionsRemoved { get; private set; }

		public static UsersAndGroupsEventLog GroupDataChanged { get; private set; }

		public static UsersAndGroupsEventLog DataRestoredFromBackup { get; private set; }

		/// <summary>
		/// Set once in the static constructor; every call to log writes through this shared
		/// instance.
		/// </summary>
		private static cytanor.logging.EventLog eventLog;

		/// <summary>
		/// Constants in declaration order; values hands out copies, so callers cannot reorder or
		/// replace entries.
		/// </summary>
		private static UsersAndGroupsEventLog[] allValues;

		/// <summary>
		/// What extraParams holds depends on the constant: element 0 is permissions, a field, a
		/// login, an account or a group, and for group lifecycle events element 1 is the type.
		/// Entries may be replaced in place with display names before they become message
		/// arguments.
		/// </summary>
		public void log(cytanor.id.GUID id, string displayname, params object[] extraParams)
		{
			Properties properties = new Properties();
			// A null id leaves the "id" property out of the JSON rather than storing null.
			string text = ((id != null) ? id.toString() : null);
			if (text != null)
			{
				properties.setProperty("id", text);
			}
			if (this == UserPermissionsAdded || this == UserPermissionsRemoved || this == GroupPermissionsAdded || this == GroupPermissionsRemoved)
			{
				properties.setProperty("permissions", java.lang.Object.instancehelper_toString(extraParams[0]));
			}
			else if (this == UserDataChanged || this == GroupDataChanged)
			{
				properties.setProperty("field", java.lang.Object.instancehelper_toString(extraParams[0]));
			}
			else if (this == UserLoginAdded || this == UserLoginRemoved)
			{
				properties.setProperty("login", java.lang.Object.instancehelper_toString(extraParams[0]));
			}
			else if (this == GroupCreated || this == GroupDeactivated || this == GroupDeleted)
			{
				properties.setProperty("name", java.lang.Object.instancehelper_toString(extraParams[0]));
				properties.setProperty("type", java.lang.Object.instancehelper_toString(extraParams[1]));
			}
			else if (this == GroupMemberAdded || this == GroupMemberRemoved)
			{
				// The raw account string is stored before the lookup below, so the JSON keeps the
				// identifier while the message argument may become a display name.
				properties.setProperty("account", java.lang.Object.instancehelper_toString(extraParams[0]));
				try
				{
					cytanor.id.GUID gUID = cytanor.id.GUID.valueOf(java.lang.Object.instancehelper_toString(extraParams[0]));
					cytanor.usersandgroups.api.user.UserAccount userAccount = cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getUserAccount(gUID);
					string text2 = (userAccount != null) ? userAccount.getDisplayName() : gUID.toString();
					// Writes into the array the caller passed, so the message built below shows
					// the member's name; a caller that passed its own array sees this change.
					extraParams[0] = text2;
					UsersAndGroupsEventLog usersAndGroupsEventLog;
					if (this == GroupMemberAdded)
					{
						usersAndGroupsEventLog = UserGroupAdded;
					}
					else
					{
						usersAndGroupsEventLog = UserGroupRemoved;
					}
					// Logs the same change from the user's side. The user's GUID and name become
					// id and display name, and this group's id string becomes the extra argument,
					// which the UserGroupAdded/UserGroupRemoved branch then resolves to the
					// group's name.
					usersAndGroupsEventLog.log(gUID, text2, text);
				}
				catch (System.Exception ex)
				{
					// If parsing or lookup fails, the error goes to the config logger and logging
					// continues with the raw argument; a failure before the mirrored call means no
					// user-side event is written.
					System.Exception ex2 = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					cytanor.logging.LogManager.getConfigLogger().error(ex2);
				}
			}
			else if (this == UserGroupAdded || this == UserGroupRemoved)
			{
				properties.setProperty("group", java.lang.Object.instancehelper_toString(extraParams[0]));
				try
				{
					cytanor.id.GUID gUID2 = cytanor.id.GUID.valueOf(java.lang.Object.instancehelper_toString(extraParams[0]));
					cytanor.usersandgroups.api.groups.UserGroupInfo group = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getGroup(gUID2);
					// Falls back to the GUID text when no group is found, so the message still
					// names something.
					extraParams[0] = (group != null) ? group.getDisplayName() : gUID2.toString();
				}
				catch (System.Exception ex4)
				{
					System.Exception ex5 = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex4, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					cytanor.logging.LogManager.getConfigLogger().error(ex5);
				}
			}
			// Message arguments put the subject in slot 0 and every extra argument after it,
			// shifted by one. For GroupCreated with extras {"Sales", "static"} this gives
			// {displayname, "Sales", "static"}, and the JSON holds id, name and type.
			object[] array;
			if (extraParams == null || extraParams.Length == 0)
			{
				array = new object[1];
			}
			else
			{
				array = new object[extraParams.Length + 1];
				IKVM.Runtime.ByteCodeHelper.arraycopy(extraParams, 0, array, 1, extraParams.Length);
			}
			// A null display name falls back to the GUID object itself, so the message still names
			// the subject when no name is known.
			array[0] = (object)displayname ?? id;
			// The resource key is "eventlog." plus the constant name, for example
			// "eventlog.UserLocked", rendered in the process default locale.
			string @string = UsersAndGroups.MSG.getMsg(Locale.getDefault(), new StringBuilder().append("eventlog.").append(this.name()).toString(), array);
			string json = new cytanor.lib.json.Json().toJson(properties);
			eventLog.log(this, @string, json, new object[2] { id, displayname });
		}

		private UsersAndGroupsEventLog(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		public static UsersAndGroupsEventLog[] values()
		{
			// Cloned so callers get an independent array.
			return (UsersAndGroupsEventLog[])allValues.Clone();
		}

		public static UsersAndGroupsEventLog valueOf(string name)
		{
			// Resolves by exact constant name; an unknown name makes the underlying enum lookup
			// throw.
			return (UsersAndGroupsEventLog)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<UsersAndGroupsEventLog>.Value, name);
		}

		/// <summary>
		/// Ordinals 0 to 24 follow declaration order and must match the positions in allValues. The
		/// event log is registered here, so it is set before log can run on any constant.
		/// </summary>
		static UsersAndGroupsEventLog()
		{
			UserCreated = new UsersAndGroupsEventLog("UserCreated", 0);
			UserDeleted = new UsersAndGroupsEventLog("UserDeleted", 1);
			UserDeactivated = new UsersAndGroupsEventLog("UserDeactivated", 2);
			UserReactivated = new UsersAndGroupsEventLog("UserReactivated", 3);
			UserPermissionsAdded = new UsersAndGroupsEventLog("UserPermissionsAdded", 4);
			UserPermissionsRemoved = new UsersAndGroupsEventLog("UserPermissionsRemoved", 5);
			UserLoginAdded = new UsersAndGroupsEventLog("UserLoginAdded", 6);
			UserLoginRemoved = new UsersAndGroupsEventLog("UserLoginRemoved", 7);
			UserDataChanged = new UsersAndGroupsEventLog("UserDataChanged", 8);
			UserDataTakeOut = new UsersAndGroupsEventLog("UserDataTakeOut", 9);
			UserGroupAdded = new UsersAndGroupsEventLog("UserGroupAdded", 10);
			UserGroupRemoved = new UsersAndGroupsEventLog("UserGroupRemoved", 11);
			UserLocked = new UsersAndGroupsEventLog("UserLocked", 12);
			UserUnlocked = new UsersAndGroupsEventLog("UserUnlocked", 13);
			UserBlockingNoticeSet = new UsersAndGroupsEventLog("UserBlockingNoticeSet", 14);
			UserBlockingNoticeRemoved = new UsersAndGroupsEventLog("UserBlockingNoticeRemoved", 15);
			GroupCreated = new UsersAndGroupsEventLog("GroupCreated", 16);
			GroupDeactivated = new UsersAndGroupsEventLog("GroupDeactivated", 17);
			GroupDeleted = new UsersAndGroupsEventLog("GroupDeleted", 18);
			GroupMemberAdded = new UsersAndGroupsEventLog("GroupMemberAdded", 19);
			GroupMemberRemoved = new UsersAndGroupsEventLog("GroupMemberRemoved", 20);
			GroupPermissionsAdded = new UsersAndGroupsEventLog("GroupPermissionsAdded", 21);
			GroupPermissionsRemoved = new UsersAndGroupsEventLog("GroupPermissionsRemoved", 22);
			GroupDataChanged = new UsersAndGroupsEventLog("GroupDataChanged", 23);
			DataRestoredFromBackup = new UsersAndGroupsEventLog("DataRestoredFromBackup", 24);
			allValues = new UsersAndGroupsEventLog[25] { UserCreated, UserDeleted, UserDeactivated, UserReactivated, UserPermissionsAdded, UserPermissionsRemoved, UserLoginAdded, UserLoginRemoved, UserDataChanged, UserDataTakeOut, UserGroupAdded, UserGroupRemoved, UserLocked, UserUnlocked, UserBlockingNoticeSet, UserBlockingNoticeRemoved, GroupCreated, GroupDeactivated, GroupDeleted, GroupMemberAdded, GroupMemberRemoved, GroupPermissionsAdded, GroupPermissionsRemoved, GroupDataChanged, DataRestoredFromBackup };
			eventLog = cytanor.logging.EventLog.register("usersandgroups");
		}
	}
}
