/*
 * Holds the built-in definitions of the users-and-groups module: a system permission, a logger, a
 * message bundle, four group types with their type definitions and restrictions, two predefined
 * groups and six user fields. The static constructor creates all of them once and in dependency
 * order, and read-only static properties expose them. The registration helpers package these
 * objects into a list or sets for a caller to register. The validation helpers check a caller's
 * collection of registered fields for null, duplicate keys and reserved keys, throwing
 * IllegalArgumentException. Nested classes supply display text and icons for each group type and
 * group, and a key-extracting function serves both key checks.
 */
using cytanor.classloader;
using cytanor.id;
using cytanor.logging;
using cytanor.notification.search;
using cytanor.permissions;
using cytanor.plugin;
using cytanor.search;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user.fields;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.net;
using java.util;
using java.util.function;
using java.util.stream;

namespace cytanor.usersandgroups
{
    /// <summary>
    /// Static holder class; it is never meant to carry per-instance state, so every member other
    /// than the empty constructor is static.
    /// </summary>
    public class UsersAndGroups : java.lang.Object
    {
        /// <summary>
        /// Backing fields for the public upper-case properties below, assigned only in the static
        /// constructor; each property getter just returns its field.
        /// </summary>
        internal static cytanor.permissions.Permission permissionUsersAndGroupsManager;
        internal static cytanor.logging.Logger logger;
        internal static I18nMessages msg;
        internal static GroupType groupTypeAllUsers;
        internal static GroupType groupTypeAdmin;
        internal static GroupType groupTypeAuth;
        internal static GroupType groupTypeStandard;
        internal static GUID groupIdAllUsers;
        internal static GUID groupIdAdmin;
        internal static GroupTypeDef groupTypeDefAllUsers;
        internal static GroupTypeDef groupTypeDefAdmin;
        internal static GroupTypeDef groupTypeDefAuth;
        internal static GroupTypeDef groupTypeDefStandard;
        internal static UserGroupKey groupAllUsers;
        internal static UserGroupKey groupAdministrators;
        internal static FieldFirstName fieldFirstName;
        internal static FieldLastName fieldLastName;
        internal static FieldEmail fieldEmail;
        internal static FieldUserBlockingNotice fieldUserLocked;
        internal static UserField userFieldConfigViewConfig;
        internal static UserField fieldNotificationSettings;

        public UsersAndGroups()
            : base()
        {
        }

        /// <summary>
        /// Builds a new mutable list on every call, so a caller may modify the result without
        /// affecting the shared field objects' registration order here.
        /// </summary>
        public static List getFieldsForRegistration()
        {
            // ArrayList keeps insertion order, so the result is first name, last name, email,
            // blocking notice, view config, then notification settings.
            ArrayList arrayList = new ArrayList();
            arrayList.add(UsersAndGroups.FIELD_FIRSTNAME);
            arrayList.add(UsersAndGroups.FIELD_LASTNAME);
            arrayList.add(UsersAndGroups.FIELD_EMAIL);
            arrayList.add(UsersAndGroups.FIELD_USER_LOCKED);
            arrayList.add(UsersAndGroups.USERFIELD_CONFIG_VIEWCONFIG);
            arrayList.add(UsersAndGroups.FIELD_NOTIFICATIONSETTINGS);
            return arrayList;
        }

        /// <summary>
        /// Returns a fresh HashSet of the four static group type definitions; iteration order is
        /// not the insertion order, and equal elements would collapse into one.
        /// </summary>
        public static Set getGroupTypeDefinitionsForRegistration()
        {
            HashSet hashSet = new HashSet();
            hashSet.add(UsersAndGroups.GROUPTYPEDEF_ALLUSERS);
            hashSet.add(UsersAndGroups.GROUPTYPEDEF_ADMIN);
            hashSet.add(UsersAndGroups.GROUPTYPEDEF_AUTH);
            hashSet.add(UsersAndGroups.GROUPTYPEDEF_STANDARD);
            return hashSet;
        }

        /// <summary>
        /// Creates new group objects on each call, so two calls yield distinct instances for the
        /// same keys and ids.
        /// </summary>
        public static Set getPredefinedUserGroupsForRegistration()
        {
            HashSet hashSet = new HashSet();
            // Each predefined group gets its own new MutableUserGroupData, so the two groups never
            // share mutable data.
            hashSet.add(new UsersAndGroups.AllUsersGroup(UsersAndGroups.GROUP_ALLUSERS, UsersAndGroups.GROUPID_ALLUSERS,
                new MutableUserGroupData()));
            hashSet.add(new UsersAndGroups.AdministratorsGroup(UsersAndGroups.GROUP_ADMINISTRATORS,
                UsersAndGroups.GROUPID_ADMIN, new MutableUserGroupData()));
            return hashSet;
        }

        /// <summary>
        /// Resolves a field's display text through the shared MSG bundle; the lookup rule for
        /// fieldKey lives in FieldDisplayNameProvider.
        /// </summary>
        public static string getFieldDisplayName(string fieldKey)
        {
            return FieldDisplayNameProvider.getDisplayNameFor(UsersAndGroups.MSG, fieldKey);
        }

        /// <summary>
        /// Fails if two registered fields share a key. Example: keys [a, b, a] give size 3 but 2
        /// distinct, so it throws and lists all three keys. An empty list passes because 0 equals
        /// 0.
        /// </summary>
        public static void throwIfRegisteredFieldsHaveNonUniqueKeys(List registeredFields, Class fieldType)
        {
            // Each element must be a Field, or the cast inside FieldKeyFunction throws
            // ClassCastException while the stream is collected.
            List list = (List)registeredFields.stream().map(new UsersAndGroups.FieldKeyFunction()).collect(
                Collectors.toList());
            // distinct() compares with equals, so keys differing only in case count as different
            // here.
            long num = list.stream().distinct().count();
            if (list.size() != num)
            {
                string message =
                    java.lang.String.format("Fields registered for type %s must have unique keys: %s", fieldType.getSimpleName(), list);
                throw new IllegalArgumentException(message);
            }
        }

        /// <summary>
        /// Collects every reserved key that a registered field already uses, then throws once with
        /// the whole list rather than stopping at the first hit.
        /// </summary>
        public static void throwIfKeysOfRegisteredFieldsCollideWithReservedKeys(
            List reservedFieldKeys, List registeredFields, Class fieldType)
        {
            ArrayList arrayList = new ArrayList();
            // Same key extraction as the uniqueness check; a non-Field element fails with
            // ClassCastException.
            List list = (List)registeredFields.stream().map(new UsersAndGroups.FieldKeyFunction()).collect(
                Collectors.toList());
            Iterator iterator = reservedFieldKeys.iterator();
            while (iterator.hasNext())
            {
                string text = (string)iterator.next();
                // Only the reserved key is lowercased before the lookup. Example: reserved "Email"
                // matches a registered key "email", and "Email" as given is what the message
                // reports.
                if (list.contains(text.ToLower()))
                {
                    arrayList.add(text);
                }
            }

            // No collisions leaves the list empty and the method returns normally; an empty
            // reserved list or empty field list always passes.
            if (!arrayList.isEmpty())
            {
                string message =
                    java.lang.String.format("Fields registered for type %s may not have keys that are reserved: %s", fieldType.getSimpleName(), arrayList);
                throw new IllegalArgumentException(message);
            }
        }

        /// <summary>
        /// Throws IllegalArgumentException naming the argument when the collection itself is null
        /// or holds a null element.
        /// </summary>
        public static void throwIfNullOrContainsNull(Collection toCheck, string name)
        {
            if (toCheck == null)
            {
                throw new IllegalArgumentException(java.lang.String.format("%s must not be null", name));
            }

            // contains(null) can throw NullPointerException for collections that refuse null
            // queries; the try lets such a collection pass, since it cannot hold null.
            try
            {
                if (toCheck.contains(null))
                {
                    throw new IllegalArgumentException(java.lang.String.format("%s must not contain null", name));
                }
            }
            catch (global::System.Exception record)
            {
                global::java.lang.NullPointerException ex =
                    ByteCodeHelper.MapException<global::java.lang.NullPointerException>(record, ByteCodeHelper.MapFlags.None);
                // Only a NullPointerException is swallowed; every other exception propagates with
                // its original stack.
                if (ex == null)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs once before first use of the class. Order matters: the group types must be set
        /// before the definitions and keys that take them, or those would receive null.
        /// </summary>
        static UsersAndGroups()
        {
            // Registers the module's management permission with the system permission manager as a
            // side effect of loading this class.
            UsersAndGroups.permissionUsersAndGroupsManager = SystemPermissionManager.add("userManager", "administration", null, 6400,
                false, ClassLiteral<UsersAndGroups>.Value);
            UsersAndGroups.logger = LogManager.getLogger("Users And Groups");
            UsersAndGroups.msg = new I18nMessages("cytanor.usersandgroups.structure.i18n.ConfigStructure",
                ClassLiteral<UsersAndGroups>.Value);
            // The all-users type is made from "*", the same name the all-users group key uses
            // below.
            UsersAndGroups.groupTypeAllUsers = GroupType.of("*");
            UsersAndGroups.groupTypeAdmin = GroupType.of("administration");
            UsersAndGroups.groupTypeAuth = GroupType.of("authentication");
            UsersAndGroups.groupTypeStandard = GroupType.of("standard");
            // Fixed ids passed as given to the two predefined groups in
            // getPredefinedUserGroupsForRegistration.
            UsersAndGroups.groupIdAllUsers = GUID.valueOf("sys00paaukvarqba17x9hxc09");
            UsersAndGroups.groupIdAdmin = GUID.valueOf("sys01og8a626ajrepb47rblh0");
            // All-users type: no creation, membership editing, renaming or removal; permission
            // editing and deactivation stay allowed.
            UsersAndGroups.groupTypeDefAllUsers = new UsersAndGroups.AllUsersGroupTypeDef(10, UsersAndGroups.groupTypeAllUsers,
                new GroupTypeDef.GroupTypeRestrictions[4]
                {
                    GroupTypeDef.GroupTypeRestrictions.PreventCreation, GroupTypeDef.GroupTypeRestrictions.PreventMembershipEditing,
                    GroupTypeDef.GroupTypeRestrictions.PreventRenaming, GroupTypeDef.GroupTypeRestrictions.PreventRemoval
                });
            // Admin type: no creation, permission editing, renaming, removal or deactivation;
            // membership editing stays allowed.
            UsersAndGroups.groupTypeDefAdmin = new UsersAndGroups.AdminGroupTypeDef(20, UsersAndGroups.groupTypeAdmin,
                new GroupTypeDef.GroupTypeRestrictions[5]
                {
                    GroupTypeDef.GroupTypeRestrictions.PreventCreation, GroupTypeDef.GroupTypeRestrictions.PreventPermissionEditing,
                    GroupTypeDef.GroupTypeRestrictions.PreventRenaming, GroupTypeDef.GroupTypeRestrictions.PreventRemoval,
                    GroupTypeDef.GroupTypeRestrictions.PreventDeactivation
                });
            // Authentication type: membership editing and deactivation are blocked, while
            // creation, renaming, removal and permission editing stay allowed.
            UsersAndGroups.groupTypeDefAuth = new UsersAndGroups.AuthGroupTypeDef(200, UsersAndGroups.groupTypeAuth,
                new GroupTypeDef.GroupTypeRestrictions[2]
                {
                    GroupTypeDef.GroupTypeRestrictions.PreventMembershipEditing, GroupTypeDef.GroupTypeRestrictions.PreventDeactivation
                });
            // Standard type blocks only deactivation.
            UsersAndGroups.groupTypeDefStandard = new UsersAndGroups.StandardGroupTypeDef(100, UsersAndGroups.groupTypeStandard,
                new GroupTypeDef.GroupTypeRestrictions[1]
                {
                    GroupTypeDef.GroupTypeRestrictions.PreventDeactivation
                });
            // Both keys pair a group name with its group type, so they depend on the types
            // assigned above.
            UsersAndGroups.groupAllUsers =
                UserGroupKey.of("*", UsersAndGroups.groupTypeAllUsers);
            UsersAndGroups.groupAdministrators =
                UserGroupKey.of("Administrators", UsersAndGroups.groupTypeAdmin);
            UsersAndGroups.fieldFirstName = new FieldFirstName();
            UsersAndGroups.fieldLastName = new FieldLastName();
            UsersAndGroups.fieldEmail = new FieldEmail();
            UsersAndGroups.fieldUserLocked = new FieldUserBlockingNotice();
            // The view-config field is built from the literal key string rather than from a field
            // class.
            UsersAndGroups.userFieldConfigViewConfig =
                new UsersAndGroups.ViewConfigField("config_viewconfig");
            // The notification settings field takes a SearchTagExternalDispatcher as its search
            // tag.
            UsersAndGroups.fieldNotificationSettings =
                new UsersAndGroups.NotificationSettingsField(new SearchTagExternalDispatcher());
        }

        /// <summary>
        /// Read-only accessors over the static fields; each returns the object built in the static
        /// constructor, so callers share one instance.
        /// </summary>
        public static cytanor.permissions.Permission PERMISSION_USERS_AND_GROUPS_MANAGER
        {
            get => UsersAndGroups.permissionUsersAndGroupsManager;
        }

        public static cytanor.logging.Logger LOGGER
        {
            get => UsersAndGroups.logger;
        }

        public static cytanor.classloader.I18nMessages MSG
        {
            get => UsersAndGroups.msg;
        }

        public static cytanor.usersandgroups.api.groups.GroupType GROUPTYPE_ALLUSERS
        {
            get => UsersAndGroups.groupTypeAllUsers;
        }

        public static cytanor.usersandgroups.api.groups.GroupType GROUPTYPE_ADMIN
        {
            get => UsersAndGroups.groupTypeAdmin;
        }

        public static cytanor.usersandgroups.api.groups.GroupType GROUPTYPE_AUTH
        {
            get => UsersAndGroups.groupTypeAuth;
        }

        public static cytanor.usersandgroups.api.groups.GroupType GROUPTYPE_STANDARD
        {
            get => UsersAndGroups.groupTypeStandard;
        }

        public static cytanor.id.GUID GROUPID_ALLUSERS
        {
            get => UsersAndGroups.groupIdAllUsers;
        }

        public static cytanor.id.GUID GROUPID_ADMIN
        {
            get => UsersAndGroups.groupIdAdmin;
        }

        public static cytanor.usersandgroups.api.groups.GroupTypeDef GROUPTYPEDEF_ALLUSERS
        {
            get => UsersAndGroups.groupTypeDefAllUsers;
        }

        public static cytanor.usersandgroups.api.groups.GroupTypeDef GROUPTYPEDEF_ADMIN
        {
            get => UsersAndGroups.groupTypeDefAdmin;
        }

        public static cytanor.usersandgroups.api.groups.GroupTypeDef GROUPTYPEDEF_AUTH
        {
            get => UsersAndGroups.groupTypeDefAuth;
        }

        public static cytanor.usersandgroups.api.groups.GroupTypeDef GROUPTYPEDEF_STANDARD
        {
            get => UsersAndGroups.groupTypeDefStandard;
        }

        public static cytanor.usersandgroups.api.groups.UserGroupKey GROUP_ALLUSERS
        {
            get => UsersAndGroups.groupAllUsers;
        }

        public static cytanor.usersandgroups.api.groups.UserGroupKey GROUP_ADMINISTRATORS
        {
            get => UsersAndGroups.groupAdministrators;
        }

        public static cytanor.usersandgroups.api.user.fields.FieldFirstName FIELD_FIRSTNAME
        {
            get => UsersAndGroups.fieldFirstName;
        }

        public static cytanor.usersandgroups.api.user.fields.FieldLastName FIELD_LASTNAME
        {
            get => UsersAndGroups.fieldLastName;
        }

        public static cytanor.usersandgroups.api.user.fields.FieldEmail FIELD_EMAIL
        {
            get => UsersAndGroups.fieldEmail;
        }

        public static cytanor.usersandgroups.api.user.fields.FieldUserBlockingNotice FIELD_USER_LOCKED
        {
            get => UsersAndGroups.fieldUserLocked;
        }

        public static cytanor.usersandgroups.api.UserField USERFIELD_CONFIG_VIEWCONFIG
        {
            get => UsersAndGroups.userFieldConfigViewConfig;
        }

        public static cytanor.usersandgroups.api.UserField FIELD_NOTIFICATIONSETTINGS
        {
            get => UsersAndGroups.fieldNotificationSettings;
        }

        /// <summary>
        /// Built-in group tied to GROUP_ALLUSERS and GROUPID_ALLUSERS; only its display name is
        /// overridden.
        /// </summary>
        internal sealed class AllUsersGroup : PredefinedUserGroup
        {
            internal AllUsersGroup(UserGroupKey userGroupKey, GUID id, MutableUserGroupData singleton) : base(userGroupKey, id, singleton)
            {
            }

            public override string getDisplayName()
            {
                // The name comes from the shared MSG bundle with no format arguments.
                return UsersAndGroups.MSG.getMsg("group.allusers", new object[0]);
            }
        }

        /// <summary>
        /// Definition for the standard group type, whose texts embed the product title as the first
        /// message argument.
        /// </summary>
        internal sealed class StandardGroupTypeDef : GroupTypeDef
        {
            internal StandardGroupTypeDef(int i, GroupType groupType, params GroupTypeDef.GroupTypeRestrictions[] restriction) : base(i, groupType, restriction)
            {
            }

            public override string getDisplayName()
            {
                // Looks the application description up through the plugin manager on every call,
                // so the title reflects the current singleton; a missing instance or GUI
                // information would fail here.
                ApplicationDescription applicationDescription =
                    (ApplicationDescription)ServerPluginManager.getInstance().getSingleInstance(ClassLiteral<ApplicationDescription>.Value);
                string productTitle = applicationDescription.getRemoteGuiInformation().getProductTitle();
                // Builds a new message bundle on each call and formats key "grouptype." plus the
                // type name with the product title.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName(), new object[1]
                    {
                        productTitle
                    });
            }

            /// <summary>
            /// Null means this group type has no description text.
            /// </summary>
            public override string getDescription()
            {
                return null;
            }

            /// <summary>
            /// Same lookup as the display name, but with key suffix ".createlabel".
            /// </summary>
            public override string getCreateLabel()
            {
                ApplicationDescription applicationDescription =
                    (ApplicationDescription)ServerPluginManager.getInstance().getSingleInstance(ClassLiteral<ApplicationDescription>.Value);
                string productTitle = applicationDescription.getRemoteGuiInformation().getProductTitle();
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName() + ".createlabel", new object[1]
                    {
                        productTitle
                    });
            }

            /// <summary>
            /// Any size up to 32, including zero or negative, gets the 32-pixel image; example: 16
            /// or 32 picks the small image, 48 picks the 96-pixel one. getResource yields null if
            /// the image is absent.
            /// </summary>
            public override URL getIconURL(int size)
            {
                if (size <= 32)
                {
                    return this.getClass().getResource("/com/solrivik/usersandgroups/images/usergroups_32.png");
                }

                return this.getClass().getResource("/com/solrivik/usersandgroups/images/usergroups_96.png");
            }
        }

        /// <summary>
        /// Built-in group tied to GROUP_ADMINISTRATORS and GROUPID_ADMIN; only the display name
        /// comes from the bundle.
        /// </summary>
        internal sealed class AdministratorsGroup : PredefinedUserGroup
        {
            internal AdministratorsGroup(UserGroupKey userGroupKey, GUID id, MutableUserGroupData singleton) : base(userGroupKey, id, singleton)
            {
            }

            public override string getDisplayName()
            {
                return UsersAndGroups.MSG.getMsg("group.administrators", new object[0]);
            }
        }

        /// <summary>
        /// Definition for the all-users group type; its texts take no format arguments.
        /// </summary>
        internal sealed class AllUsersGroupTypeDef : GroupTypeDef
        {
            internal AllUsersGroupTypeDef(int i, GroupType groupType, params GroupTypeDef.GroupTypeRestrictions[] restrictions) : base(i, groupType,
                restrictions)
            {
            }

            public override string getDisplayName()
            {
                // Key is "grouptype." plus the type name, read from a new bundle on each call.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName(), new object[0]);
            }

            public override string getDescription()
            {
                // Description key adds ".description" to the display-name key.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName() + ".description", new object[0]);
            }

            /// <summary>
            /// Same 32-pixel threshold as the other definitions, with the all-users images.
            /// </summary>
            public override URL getIconURL(int size)
            {
                if (size <= 32)
                {
                    return this.getClass().getResource("/com/solrivik/usersandgroups/images/allusers_32.png");
                }

                return this.getClass().getResource("/com/solrivik/usersandgroups/images/allusers_96.png");
            }
        }

        /// <summary>
        /// Definition for the admin group type; it mirrors the all-users definition with its own
        /// images and no create label override.
        /// </summary>
        internal sealed class AdminGroupTypeDef : GroupTypeDef
        {
            internal AdminGroupTypeDef(int i, GroupType groupType, params GroupTypeDef.GroupTypeRestrictions[] restrictions) : base(i, groupType,
                restrictions)
            {
            }

            public override string getDisplayName()
            {
                // Key is "grouptype." plus the admin type's name, with no arguments.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName(), new object[0]);
            }

            /// <summary>
            /// Description key is the display-name key followed by ".description".
            /// </summary>
            public override string getDescription()
            {
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName() + ".description", new object[0]);
            }

            /// <summary>
            /// Up to 32 gives the 32-pixel admin image, anything larger the 96-pixel one.
            /// </summary>
            public override URL getIconURL(int size)
            {
                if (size <= 32)
                {
                    return this.getClass().getResource("/com/solrivik/usersandgroups/images/admingroups_32.png");
                }

                return this.getClass().getResource("/com/solrivik/usersandgroups/images/admingroups_96.png");
            }
        }

        /// <summary>
        /// Definition for the authentication group type; unlike the all-users and admin definitions
        /// it also supplies a create label.
        /// </summary>
        internal sealed class AuthGroupTypeDef : GroupTypeDef
        {
            internal AuthGroupTypeDef(int i, GroupType groupType, params GroupTypeDef.GroupTypeRestrictions[] restrictions) : base(i, groupType,
                restrictions)
            {
            }

            public override string getDisplayName()
            {
                // Reads "grouptype." plus the type name from a new bundle, with no arguments.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName(), new object[0]);
            }

            public override string getDescription()
            {
                // Description key adds ".description" to that name.
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName() + ".description", new object[0]);
            }

            /// <summary>
            /// Create label key adds ".createlabel"; unlike the standard type, no product title is
            /// passed in.
            /// </summary>
            public override string getCreateLabel()
            {
                return new I18nMessages("com/solrivik/usersandgroups/structure/i18n/ConfigStructure", ClassLiteral<UsersAndGroups>.Value)
                    .getMsg("grouptype." + this.getGroupType().getName() + ".createlabel", new object[0]);
            }

            /// <summary>
            /// Up to 32 gives the 32-pixel authentication image, larger sizes the 96-pixel one.
            /// </summary>
            public override URL getIconURL(int size)
            {
                if (size <= 32)
                {
                    return this.getClass().getResource("/com/solrivik/usersandgroups/images/authgroups_32.png");
                }

                return this.getClass().getResource("/com/solrivik/usersandgroups/images/authgroups_96.png");
            }
        }

        /// <summary>
        /// User field for notification settings whose behaviour comes entirely from the UserField
        /// constructor that takes a search tag.
        /// </summary>
        [IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
        internal sealed class NotificationSettingsField : UserField
        {
            internal NotificationSettingsField(SearchTag searchTag) : base(searchTag)
            {
            }
        }

        /// <summary>
        /// User field identified by the key string passed to its constructor; the static instance
        /// uses "config_viewconfig".
        /// </summary>
        [IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
        internal sealed class ViewConfigField : UserField
        {
            internal ViewConfigField(string str) : base(str)
            {
            }
        }

        /// <summary>
        /// Maps a registered field to its key; used as the stream mapper in both key checks.
        /// </summary>
        private sealed class FieldKeyFunction
            : Function
        {
            internal FieldKeyFunction()
            {
            }

            /// <summary>
            /// Casts to Field, so any other element type throws ClassCastException.
            /// </summary>
            public object apply(object o)
            {
                return ((Field)o).getKey();
            }

            /// <summary>
            /// compose and andThen delegate to Function's default behaviour, chaining before or
            /// after apply.
            /// </summary>
            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }
    }
}
