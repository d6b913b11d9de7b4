/*
 * Converts access rights for a URL or file between JSON text, a PermissionUrlObject holding user
 * and group rights keyed by GUID, and an EntryList. Reading parses the JSON into a
 * PermissionsJsonObject and copies every user entry, then every group entry. Writing does the
 * reverse and sends the JSON to a local file or a URL connection. convertOldPermission turns an
 * OldPermissionUrlObject, keyed by names and patterns, into GUID-keyed rights, looking up or
 * creating accounts and groups through UserManager and UserGroupManager. Rights are int bitmasks
 * that are OR-ed together whenever the same id receives rights more than once.
 */
using System;
using cytanor.id;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.permissions.url.legacy;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using java;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.function;

namespace cytanor.permissions.url
{
    public class PermissionJsonUtils
    {
        /// <summary>
        /// Names the single rights bits: EXECUTE is 1, WRITE is 2 and READ is 4. They combine with
        /// OR, so READ|WRITE is 6 and all three together are 7.
        /// </summary>
        public sealed class PERMISSION_TYPES : java.lang.Enum
        {
            internal static PERMISSION_TYPES executeType;

            internal static PERMISSION_TYPES writeType;

            internal static PERMISSION_TYPES readType;

            /// <summary>
            /// The one bit this constant contributes to a permission mask; it is set once in the
            /// constructor.
            /// </summary>
            private int bitValue;

            private static PERMISSION_TYPES[] allValues;

            public static PERMISSION_TYPES EXECUTE
            {
                get { return executeType; }
            }

            public static PERMISSION_TYPES WRITE
            {
                get { return writeType; }
            }

            public static PERMISSION_TYPES READ
            {
                get { return readType; }
            }

            public int getBitValue()
            {
                return bitValue;
            }

            public static PERMISSION_TYPES[] values()
            {
                // Returns a copy, so a caller that changes the array cannot change the shared list
                // of constants.
                return (PERMISSION_TYPES[]) allValues.Clone();
            }

            public static PERMISSION_TYPES valueOf(string str)
            {
                // Looks up the constant by its exact name ("EXECUTE", "WRITE" or "READ"). Java's
                // Enum.valueOf throws IllegalArgumentException for any other name.
                return (PERMISSION_TYPES)java.lang.Enum.valueOf(ClassLiteral<PERMISSION_TYPES>.Value, str);
            }

            static PERMISSION_TYPES()
            {
                // Ordinals 0, 1 and 2 follow the order of declaration, and each bit value doubles
                // the one before it. allValues keeps that same order.
                executeType = new PERMISSION_TYPES("EXECUTE", 0, 1);
                writeType = new PERMISSION_TYPES("WRITE", 1, 2);
                readType = new PERMISSION_TYPES("READ", 2, 4);
                allValues = new PERMISSION_TYPES[3] { executeType, writeType, readType };
            }

            private PERMISSION_TYPES(string str, int i, int bitmask)
                : base(str, i)
            {
                bitValue = bitmask;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Wraps addGroupPermission as a Consumer. The manager, the target object and the bits are
        /// fixed when it is built, so each group key passed to accept goes through the same
        /// lookup-or-create path.
        /// </summary>
        private sealed class GroupPermissionConsumer : Consumer
        {
            private readonly UserGroupManager userGroupManager;

            private readonly PermissionUrlObject permissionObject;

            private readonly int permission;

            public void accept(object obj)
            {
                // The argument must be a UserGroupKey; any other type fails the cast.
                addGroupPermission(userGroupManager, permissionObject, permission, (UserGroupKey)obj);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }

            internal GroupPermissionConsumer(UserGroupManager userGroupManager, PermissionUrlObject permissionObject, int permission)
            {
                this.userGroupManager = userGroupManager;
                this.permissionObject = permissionObject;
                this.permission = permission;
            }
        }

        /// <summary>
        /// Separates a group-type prefix from the group name in old role names, as in
        /// "resource||Room1".
        /// </summary>
        private const string GROUP_NAME_SEPARATOR = "||";

        /// <summary>
        /// File name appended to a folder URL when permissions are written.
        /// </summary>
        public const string SOLRIVIK_PERMISSIONS_NAME = ".solrivik.permissions";

        /// <summary>
        /// Adds the bits i to the group named by ugk. If getGroup returns null, the group is first
        /// created with empty data. The new bits are OR-ed with any bits already stored: an
        /// existing 4 with i = 2 gives 6. An IllegalArgumentException from any of these steps is
        /// logged as a warning, and that group gets no rights.
        /// </summary>
        private static void addGroupPermission(UserGroupManager ugm, PermissionUrlObject puo, int i, UserGroupKey ugk)
        {
            try
            {
                UserGroupInfo group = ugm.getGroup(ugk);
                GUID gUID;
                if (group == null)
                {
                    gUID = ugm.createGroup(ugk.getName(), ugk.getType(), new MutableUserGroupData());
                }
                else
                {
                    gUID = group.getID();
                }
                int rolePermission = puo.getRolePermission(gUID);
                puo.addRolePermission(gUID, rolePermission | i);
            }
            catch (IllegalArgumentException ex)
            {
                if (LogManager.getApplicationLogger().isWarning())
                {
                    LogManager.getApplicationLogger().warn(ex);
                }
            }
        }

        /// <summary>
        /// Parses the JSON string and copies the user entries, then the group entries, into a new
        /// object. Parse failures are not caught here and reach the caller.
        /// </summary>
        public static PermissionUrlObject read(string s)
        {
            PermissionUrlObject permissionUrlObject = new PermissionUrlObject();
            PermissionsJsonObject permissionsJsonObject = (PermissionsJsonObject) new Json().fromJson(s, ClassLiteral<PermissionsJsonObject>.Value);
            Iterator userIterator = permissionsJsonObject.getUsers().iterator();
            while (userIterator.hasNext())
            {
                UsersJsonObject usersJsonObject = (UsersJsonObject) userIterator.next();
                permissionUrlObject.addUserPermission(usersJsonObject.id, usersJsonObject.getPermission());
            }
            Iterator groupIterator = permissionsJsonObject.getGroups().iterator();
            while (groupIterator.hasNext())
            {
                GroupsJsonObject groupsJsonObject = (GroupsJsonObject) groupIterator.next();
                permissionUrlObject.addRolePermission(groupsJsonObject.id, groupsJsonObject.getPermission());
            }
            return permissionUrlObject;
        }

        public static PermissionUrlObject convertOldPermission(OldPermissionUrlObject oldUrlPermissions)
        {
            PermissionUrlObject permissionUrlObject = new PermissionUrlObject();
            UserManager userManager = UserManager.getInstance();
            string[] patterns = oldUrlPermissions.getPatterns();
            for (int i = 0; i < patterns.Length; i++)
            {
                string text = patterns[i];
                if (text.Equals("*") || text.StartsWith("*."))
                {
                    string[] userNames = oldUrlPermissions.getUserNames(text);
                    for (int j = 0; j < userNames.Length; j++)
                    {
                        string text2 = userNames[j];
                        int userPermission = oldUrlPermissions.getUserPermission(text, text2);
                        // A user name of "*" means everyone, so the right goes to the all-users group
                        // instead of a user account.
                        if (text2.Equals("*"))
                        {
                            GUID any_ = UsersAndGroups.GROUPID_ALLUSERS;
                            int rolePermission = permissionUrlObject.getRolePermission(any_);
                            permissionUrlObject.addRolePermission(any_, rolePermission | userPermission);
                        }
                        else
                        {
                            // Looks up the active account by name, with the same "system" value
                            // that is used below when a missing account is created.
                            UserAccount userAccount = userManager.findActiveUserAccount("system", text2);
                            // A missing account is created only when FilePermissions.deleteOldPermissionFiles is
                            // set; otherwise that user's rights are dropped.
                            if (userAccount == null && FilePermissions.deleteOldPermissionFiles)
                            {
                                userAccount = userManager.createUserAccount(UserAccountType.Standard, new MutableUserData(), new LoginSettings("system", text2, null));
                            }
                            if (userAccount != null)
                            {
                                GUID iD = userAccount.getID();
                                // OR-ing with the bits already stored merges several patterns for
                                // one user. If "*" grants 4 and "*.txt" grants 2 to the same user,
                                // the result is 6.
                                int userPermission2 = permissionUrlObject.getUserPermission(iD);
                                permissionUrlObject.addUserPermission(iD, userPermission2 | userPermission);
                            }
                        }
                    }
                    string[] roleNames = oldUrlPermissions.getRoleNames(text);
                    for (int k = 0; k < roleNames.Length; k++)
                    {
                        string text3 = roleNames[k];
                        int rolePermission2 = oldUrlPermissions.getRolePermission(text, text3);
                        // text4 holds the lowercased type prefix, which picks the branch of the
                        // switch below. It stays empty when the role name has no separator.
                        string text4 = "";
                        if (text3.IndexOf(GROUP_NAME_SEPARATOR) > -1)
                        {
                            // Splits at the first separator: "Resource||Room1" gives text4
                            // "resource" and text3 "Room1". Anything after that first separator,
                            // including a further "||", stays in the name.
                            text4 = text3.Substring(0, text3.IndexOf(GROUP_NAME_SEPARATOR)).ToLower();
                            text3 = text3.Substring(text3.IndexOf(GROUP_NAME_SEPARATOR) + GROUP_NAME_SEPARATOR.Length);
                        }
                        UserGroupManager userGroupManager = UserGroupManager.getInstance();
                        // One consumer is built for each role name and carries that role's bits.
                        Consumer groupPermissionConsumer = new GroupPermissionConsumer(userGroupManager, permissionUrlObject, rolePermission2);
                        switch (text4)
                        {
                            // With no prefix, a name of "*" in any case goes to the all-users
                            // group. Any other name goes to a standard group.
                            case "":
                                if (text3.Equals("*", StringComparison.OrdinalIgnoreCase))
                                {
                                    groupPermissionConsumer.accept(UsersAndGroups.GROUP_ALLUSERS);
                                }
                                else
                                {
                                    groupPermissionConsumer.accept(UserGroupKey.of(text3, UsersAndGroups.GROUPTYPE_STANDARD));
                                }
                                break;
                            // The "helpdesk" prefix also maps to a standard group, not to a group
                            // type named by the prefix.
                            case "helpdesk":
                                groupPermissionConsumer.accept(UserGroupKey.of(text3, UsersAndGroups.GROUPTYPE_STANDARD));
                                break;
                            // Resource groups are never created here. The bits go to each existing
                            // top-level group of the resource type whose key matches; groups with
                            // a parent are skipped. If none match, the role's rights are dropped.
                            case "resource":
                                GroupType groupType = GroupType.of(text4);
                                UserGroupKey userGroupKey = UserGroupKey.of(text3, groupType);
                                Iterator groupIterator = userGroupManager.getGroups(groupType).iterator();
                                while (groupIterator.hasNext())
                                {
                                    UserGroupInfo userGroupInfo = (UserGroupInfo) groupIterator.next();
                                    if (userGroupKey.equals(userGroupInfo.getGroupKey()) && !userGroupInfo.hasParent())
                                    {
                                        try
                                        {
                                            // Errors are caught for each group, so one bad group
                                            // is logged and the loop goes on to the next.
                                            int rolePermission3 = permissionUrlObject.getRolePermission(userGroupInfo.getID());
                                            permissionUrlObject.addRolePermission(userGroupInfo.getID(), rolePermission3 | rolePermission2);
                                        }
                                        catch (IllegalArgumentException ex)
                                        {
                                            if (LogManager.getApplicationLogger().isWarning())
                                            {
                                                LogManager.getApplicationLogger().warn(ex);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Any other prefix becomes a group type through GroupType.of, and the
                            // group is created if it does not exist.
                            default:
                                groupPermissionConsumer.accept(UserGroupKey.of(text3, GroupType.of(text4)));
                                break;
                        }
                    }
                }
            }
            return permissionUrlObject;
        }

        /// <summary>
        /// Parses the same JSON shape as read(string), but fills an EntryList with user entries,
        /// then group entries.
        /// </summary>
        public static EntryList readPermission(string permissions)
        {
            EntryList entryList = new EntryList();
            PermissionsJsonObject permissionsJsonObject = (PermissionsJsonObject) new Json().fromJson(permissions, ClassLiteral<PermissionsJsonObject>.Value);
            Iterator userIterator = permissionsJsonObject.getUsers().iterator();
            while (userIterator.hasNext())
            {
                UsersJsonObject usersJsonObject = (UsersJsonObject) userIterator.next();
                entryList.addUserPermission(usersJsonObject.id, usersJsonObject.getPermission());
            }
            Iterator groupIterator = permissionsJsonObject.getGroups().iterator();
            while (groupIterator.hasNext())
            {
                GroupsJsonObject groupsJsonObject = (GroupsJsonObject) groupIterator.next();
                entryList.addGroupPermission(groupsJsonObject.id, groupsJsonObject.getPermission());
            }
            return entryList;
        }

        /// <summary>
        /// Same as the three-argument overload with deleteEmptyPermissions set to true, so the file
        /// is removed when there are no rights left.
        /// </summary>
        public static void writePermission(PermissionUrlObject permissionObj, URL url)
        {
            writePermission(permissionObj, url, true);
        }

        /// <summary>
        /// Does nothing when either argument is null. Only file URLs can be deleted; for any other
        /// protocol the JSON is written even when the object is empty.
        /// </summary>
        public static void writePermission(PermissionUrlObject permissionObj, URL url, bool deleteEmptyPermissions)
        {
            if (permissionObj == null || url == null)
            {
                return;
            }
            // A URL ending in "/" names a folder, so the rights file ".solrivik.permissions"
            // inside it is used instead.
            if (url.toString().EndsWith("/"))
            {
                // "file:/data/docs/" becomes "file:/data/docs/.solrivik.permissions".
                url = new URL(new StringBuilder().append(url.toString()).append(SOLRIVIK_PERMISSIONS_NAME).toString());
            }
            OutputStream outputStream = null;
            try
            {
                if (url.getProtocol().Equals("file"))
                {
                    File file = IOFunctions.getFile(url);
                    // The file is deleted and the method returns early. The finally block still
                    // runs, but outputStream is still null there.
                    if (deleteEmptyPermissions && permissionObj.isEmpty())
                    {
                        file.delete();
                        return;
                    }
                    outputStream = new FileOutputStream(file);
                }
                else
                {
                    // For any other protocol, the JSON is sent as the output of a URL connection.
                    URLConnection connection = url.openConnection();
                    connection.setDoOutput(true);
                    outputStream = connection.getOutputStream();
                }
                // The JSON is written as UTF-8 through a buffer. Leaving the using blocks flushes
                // and closes the writer chain. The finally block also closes the raw stream, which
                // covers an exception thrown before the writers exist.
                using (UTF8StreamWriter uTF8StreamWriter = new UTF8StreamWriter(new BufferedOutputStream(outputStream)))
                {
                    using (PrintWriter printWriter = new PrintWriter(uTF8StreamWriter))
                    {
                        printWriter.write(writePermission(permissionObj));
                    }
                }
            }
            finally
            {
                if (outputStream != null)
                {
                    outputStream.close();
                }
            }
        }

        /// <summary>
        /// Builds the JSON text with every user id and its bits first, then every group id and its
        /// bits, read from getUserIds and getRoleIds.
        /// </summary>
        public static string writePermission(PermissionUrlObject permissionUrlObject)
        {
            PermissionsJsonObject permissionsJsonObject = new PermissionsJsonObject();
            GUID[] userIds = permissionUrlObject.getUserIds();
            int num = userIds.Length;
            for (int i = 0; i < num; i++)
            {
                GUID gUID = userIds[i];
                int userPermission = permissionUrlObject.getUserPermission(gUID);
                UsersJsonObject usersJsonObject = new UsersJsonObject();
                usersJsonObject.id = gUID;
                usersJsonObject.setPermission(userPermission);
                permissionsJsonObject.addUsers(usersJsonObject);
            }
            GUID[] roleIds = permissionUrlObject.getRoleIds();
            int num2 = roleIds.Length;
            for (int j = 0; j < num2; j++)
            {
                GUID gUID2 = roleIds[j];
                int rolePermission = permissionUrlObject.getRolePermission(gUID2);
                GroupsJsonObject groupsJsonObject = new GroupsJsonObject();
                groupsJsonObject.id = gUID2;
                groupsJsonObject.setPermission(rolePermission);
                permissionsJsonObject.addGroups(groupsJsonObject);
            }
            return new Json().toJson(permissionsJsonObject);
        }

        /// <summary>
        /// Unlike read(string), an IOException is logged as a warning rather than thrown, and an
        /// empty object is returned. A null parse result also gives an empty object.
        /// </summary>
        public static PermissionUrlObject read(InputStream stream)
        {
            PermissionUrlObject permissionUrlObject = new PermissionUrlObject();
            PermissionsJsonObject permissionsJsonObject = null;
            try
            {
                permissionsJsonObject = (PermissionsJsonObject) new Json().fromJson(stream, ClassLiteral<PermissionsJsonObject>.Value);
            }
            catch (IOException ex)
            {
                if (LogManager.getApplicationLogger().isWarning())
                {
                    LogManager.getApplicationLogger().warn(ex);
                }
            }
            if (permissionsJsonObject != null)
            {
                Iterator userIterator = permissionsJsonObject.getUsers().iterator();
                while (userIterator.hasNext())
                {
                    UsersJsonObject usersJsonObject = (UsersJsonObject) userIterator.next();
                    permissionUrlObject.addUserPermission(usersJsonObject.id, usersJsonObject.getPermission());
                }
                Iterator groupIterator = permissionsJsonObject.getGroups().iterator();
                while (groupIterator.hasNext())
                {
                    GroupsJsonObject groupsJsonObject = (GroupsJsonObject) groupIterator.next();
                    permissionUrlObject.addRolePermission(groupsJsonObject.id, groupsJsonObject.getPermission());
                }
            }
            return permissionUrlObject;
        }

        public PermissionJsonUtils()
        {
        }
    }
}
