using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.permissions;
using cytanor.search.command;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.notification
{
    /// <summary>
    /// Base for notifications shown only to holders of the given permissions; all of them share the
    /// "system" grouping key.
    /// </summary>
    [SourceFile("SourceFile")]
    public abstract class PermissionNotificationGenerator : NotificationGenerator
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)] private Permission[] permissions;

        /// <summary>
        /// With no permissions passed, the array is empty, so isForCurrentUser and the searches
        /// have no permission terms to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 131, 130, 105, 104})]
        public PermissionNotificationGenerator(params Permission[] permissions)
        {
            this.permissions = permissions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(76)]
        private static bool containsPermission(List l, Permission p)
        {
            return l.contains(p);
        }

        /// <summary>
        /// Builds one OR expression: any of the permission keys, or the fixed group type
        /// (forGroups) or the fixed user account type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 116, 129, 67, 103, 103, 121, 62, 169, 159, 7, 126, 62, 169, 159, 2})]
        private SearchCommand createSearchCommand(bool forGroups)
        {
            // OR is needed so a group or user matching either a single permission or the fixed
            // type is found; AND would need all of them.
            OrSearchExpression orSearchExpression = new OrSearchExpression();
            if (forGroups)
            {
                Permission[] array = this.permissions;
                for (int index = 0; index < array.Length; ++index)
                {
                    Permission permission = array[index];
                    orSearchExpression.@add(new SearchCondition("permissions",
                        SearchCondition.SearchTermOperator.KeyEquals, permission.getKey()));
                }

                orSearchExpression.@add(new SearchCondition("grouptype",
                    SearchCondition.SearchTermOperator.Equals, UsersAndGroups.GROUPTYPE_ADMIN.getName()));
            }
            else
            {
                Permission[] array = this.permissions;
                for (int index = 0; index < array.Length; ++index)
                {
                    Permission permission = array[index];
                    orSearchExpression.@add(new SearchCondition("permissions",
                        SearchCondition.SearchTermOperator.KeyEquals, permission.getKey()));
                }

                orSearchExpression.@add(new SearchCondition("useraccounttype",
                    SearchCondition.SearchTermOperator.Equals, UserAccountType.Administrator.name()));
            }

            return new SearchCommand(orSearchExpression);
        }

        /// <summary>
        /// Defaults to a single permission so the generator always has something to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 133, 162, 119})]
        public PermissionNotificationGenerator() : this(new Permission[1] {Permission.CONFIGURATION}) { }

        /// <summary>Gets the grouping key for <code>this</code>.
        /// </summary>
        /// <returns> the grouping key
        /// </returns>
        [LineNumberTable(56)]
        public override string getGroupingKey()
        {
            // Must equal SystemNotificationGroup.GROUPINGKEY so these notifications land in the
            // system group.
            return "system";
        }

        /// <summary>Gets if the notification should be shown for the current user.
        /// </summary>
        /// <returns> if the scope of the notification matches the current user
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(64)]
        public override bool isForCurrentUser()
        {
            return SystemPermissionChecker.checkAccess(this.permissions);
        }

        /// <summary>
        /// Gets a <code>Set</code> of the <code>User</code> IDs that should be receiving the notification.<br>
        /// Generators can optionally reduce the users that might receive the notifications by defining the
        /// <code>preFilteredUserIds</code>.
        /// </summary>
        /// <param name="preFilteredUserIds"> a pre filtered set of userIDs, this might be used to optimize performance, never <code>null</code>.
        /// </param>
        /// <returns> a <code>Set</code> contain the <code>User</code> <code>GUID</code>s that should be notified</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Set<Lcom/solrivik/id/GUID;>;)Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
        [LineNumberTable(new byte[]
        {
            159, 124, 66, 103, 109, 141, 127, 26, 100, 163, 136, 117, 127, 2, 107, 110, 144, 99, 138, 104, 106, 116,
            113, 107
        })]
        public override Set getTargetUserIds(Set preFilteredUserIds)
        {
            // Returns the prefiltered set unchanged when the global flag is off, or when the group
            // fetched by that key (all users) holds one of these permissions, as
            // SystemPermissionChecker grants then. Otherwise it collects members of active
            // matching groups plus matching users.
            UserGroupManager instance1 = UserGroupManager.getInstance();
            UserGroupInfo group = instance1.getGroup(UsersAndGroups.GROUP_ALLUSERS);
            List l = Arrays.asList(this.permissions);
            // num is 1, meaning notify everyone prefiltered, when the flag is false or when a
            // permission of that group is in the list.
            int num = !((Boolean) SystemPermissionChecker.systemPermissionEnabled.@get()).booleanValue() ||
                        group.getPermissions().stream()
                        .anyMatch(new PermissionNotificationGenerator.ContainsPermissionPredicate(l))
                        ? 1
                        : 0;

            if (num != 0)
                return preFilteredUserIds;

            // Group members are gathered first, then cut down to the prefiltered ids, because
            // group membership is not prefiltered.
            HashSet hashSet1 = new HashSet();
            Set simpleSearch1 = instance1.getSearchEngine().simpleSearch(this.createSearchCommand(true));
            for (Iterator iterator = simpleSearch1.iterator(); iterator.hasNext();)
            {
                GUID guid = (GUID) iterator.next();
                UserGroupInfo group1 = instance1.getGroup(guid);
                // A group found by the search may be missing or inactive; its members are skipped.
                if (group1 != null && group1.isActive())
                    ((Set) hashSet1).addAll(group1.getMemberIDs());
            }

            ((Set) hashSet1).retainAll(preFilteredUserIds);
            UserManager instance2 = UserManager.getInstance();
            SearchCommand userSearch = this.createSearchCommand(false);
            // User search hits are cut down to the prefiltered ids, like the group members above.
            Set simpleSearch2 = instance2.getSearchEngine().simpleSearch(userSearch);
            HashSet hashSet2 = new HashSet(simpleSearch2);
            ((Set) hashSet2).retainAll(preFilteredUserIds);
            ((Set) hashSet1).addAll(hashSet2);
            return hashSet1;
        }

        /// <summary>
        /// Predicate used with anyMatch: true when a group permission is one of this generator's
        /// permissions.
        /// </summary>
        private sealed class ContainsPermissionPredicate : Predicate
        {
            private readonly List permissionList;

            internal ContainsPermissionPredicate(List b)
            {
                this.permissionList = b;
            }

            public bool test(object b)
            {
                return PermissionNotificationGenerator.containsPermission(this.permissionList, (Permission) b);
            }

            [method: SpecialName]
            public Predicate @and(Predicate b)
            {
                return Predicate.__DefaultMethods.and(this, b);
            }

            [method: SpecialName]
            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            [method: SpecialName]
            public Predicate or(Predicate b)
            {
                return Predicate.__DefaultMethods.or(this, b);
            }
        }
    }
}
