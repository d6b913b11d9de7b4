/*
 * Keeps user groups in an in-memory cache loaded from persistence and checks every change before
 * applying it: type restrictions, name uniqueness, tree depth and cycles, membership types and
 * permissions. Each change is written to persistence first under the write lock. The returned
 * group then replaces the cache entry and is reported to the search data cache, and listener
 * events and audit entries follow. init checks the configuration at once, then a background thread
 * loads groups, creates missing predefined groups, initialises search and opens a latch that most
 * reads and writes wait on. Authentication groups get their members from a provider on each read.
 */
using cytanor.error;
using cytanor.id;
using cytanor.lib.i18n;
using cytanor.logging;
using cytanor.permissions;
using cytanor.persistence;
using cytanor.search;
using cytanor.search.command;
using cytanor.search.index;
using cytanor.thread;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.groups.persistence;
using cytanor.usersandgroups.api.groups.search;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.concurrent.locks;
using java.util.function;
using java.util.stream;

namespace cytanor.usersandgroups.api.groups
{
    /// <summary>
    /// init must run once after construction, and a second call throws. Until the background load
    /// finishes, most public methods block, or throw ServiceUnavailableException on a GUI thread.
    /// The nested classes adapt the java.util.function interfaces, and each forwards to one helper
    /// method of this class.
    /// </summary>
    public class BaseUserGroupManager : UserGroupManager
    {
        /// <summary>
        /// These keys are reserved and cannot be used by registered fields; the list is
        /// unmodifiable.
        /// </summary>
        internal static List reservedFieldKeys;

        /// <summary>
        /// A single reentrant lock guards the cache, the search data and the state set by init.
        /// readLock and writeLock are its two views, and the class uses only those fields.
        /// </summary>
        private ReadWriteLock readWriteLock;

        /// <summary>
        /// Taken by queries. Several readers may hold it at once, but none while a writer holds
        /// writeLock.
        /// </summary>
        private Lock readLock;

        /// <summary>
        /// Exclusive. init and every mutating method take it, so readers wait for the whole check,
        /// persist and cache update of a change.
        /// </summary>
        private Lock writeLock;

        /// <summary>
        /// Source of truth for groups. Every change goes here first, and the UserGroupInfo it
        /// returns replaces the cached entry.
        /// </summary>
        private UserGroupPersistence persistence;

        /// <summary>
        /// Initialised by the init thread from searchDataCache. getInitializedSearchEngine hands it
        /// out only after the init latch has opened.
        /// </summary>
        private UserGroupSearchEngine searchEngine;

        /// <summary>
        /// Answers two questions by name: which members an authentication group has, and which
        /// authentication group names a user belongs to. It is asked on each read instead of
        /// storing that membership.
        /// </summary>
        private AuthGroupMembersProvider authGroupMembersProvider;

        /// <summary>
        /// Built in init from the group cache and the field list. Create, update, rename,
        /// permission, membership, deactivate and delete each report their change to it.
        /// </summary>
        private UserGroupSearchDataCache searchDataCache;

        /// <summary>
        /// Keyed by type name rather than by GroupType, so any GroupType with the same name
        /// resolves to the same definition. Unmodifiable once init sets it.
        /// </summary>
        private Map groupTypeDefs;

        /// <summary>
        /// Unmodifiable copy stored by init. It is null before init, so getAllFields and getField
        /// depend on init having run.
        /// </summary>
        private List groupFields;

        /// <summary>
        /// Says which fields belong to which group type. createGroup, updateGroupData and
        /// predefined group creation use it to trim the data they save.
        /// </summary>
        private FieldAndGroupTypeAssociationMap fieldAssociations;

        /// <summary>
        /// Listeners registered through registerListener receive each event object, and the init
        /// thread adds the node synchronizer here as well.
        /// </summary>
        private EventDispatcher eventDispatcher;

        /// <summary>
        /// Group ID to UserGroupInfo. loadGroups fills it, and each write method replaces entries
        /// with what persistence returned.
        /// </summary>
        private SessionSafeCache cache;

        /// <summary>
        /// Audit writer. It starts as EventLogWriter and disableLoggingEvents can swap in a silent
        /// one.
        /// </summary>
        private UsersAndGroupsEventLogWrapper eventLog;

        /// <summary>
        /// Starts at 1. The init thread counts it down once, and awaitInitialization reads and
        /// waits on it.
        /// </summary>
        private CountDownLatch initLatch;

        /// <summary>
        /// Groups that must always exist. They are created when missing at startup and by
        /// hardReset, and their presence in the search index is checked at startup.
        /// </summary>
        private List predefinedGroups;

        /// <summary>
        /// All three collaborators are required. Nothing else is usable until init has run.
        /// </summary>
        public BaseUserGroupManager(UserGroupPersistence persistence, UserGroupSearchEngine searchEngine, AuthGroupMembersProvider authGroupMembersProvider)
        {
            // The lock, dispatcher, cache and latch exist from construction, so registerListener
            // can be used before init.
            readWriteLock = new ReentrantReadWriteLock();
            readLock = readWriteLock.readLock();
            writeLock = readWriteLock.writeLock();
            eventDispatcher = new EventDispatcher();
            cache = new SessionSafeCache();
            // Default audit writer, which forwards every entry to the log constant.
            eventLog = new EventLogWriter();
            // The count is 1 and the latch is never replaced, so after the first successful load
            // awaitInitialization never blocks again, not even during hardReset.
            initLatch = new CountDownLatch(1);
            // The checks run in this order, so when several collaborators are null the message
            // names persistence first.
            if (persistence == null)
            {
                throw new IllegalArgumentException("persistence must not be null");
            }
            if (searchEngine == null)
            {
                throw new IllegalArgumentException("search engine must not be null");
            }
            if (authGroupMembersProvider == null)
            {
                throw new IllegalArgumentException("provider of auth group members must not be null");
            }
            this.persistence = persistence;
            this.searchEngine = searchEngine;
            this.authGroupMembersProvider = authGroupMembersProvider;
        }

        /// <summary>
        /// This swaps the audit writer for one that discards entries. Nothing restores the original
        /// writer.
        /// </summary>
        public virtual void disableLoggingEvents()
        {
            eventLog = new SilentEventLogWrapper();
        }

        /// <summary>
        /// All argument checks run before the write lock is taken. Only publishing the type map and
        /// field list, persistence.init and creating the search data cache happen under the lock.
        /// </summary>
        public virtual void init(List groupTypes, List groupFields, List associations, List predefinedGroups)
        {
            this.predefinedGroups = predefinedGroups;
            // A null list or a null element throws first, then an empty list is refused
            // separately.
            UsersAndGroups.throwIfNullOrContainsNull(groupTypes, "list \"groupTypes\"");
            if (groupTypes.isEmpty())
            {
                throw new IllegalArgumentException("there must be at least one group type");
            }
            UsersAndGroups.throwIfNullOrContainsNull(groupFields, "list \"groupFields\"");
            UsersAndGroups.throwIfRegisteredFieldsHaveNonUniqueKeys(groupFields, ClassLiteral<UserGroupField>.Value);
            // Field keys must not use the names in reservedFieldKeys. These are used as search
            // index field names.
            UsersAndGroups.throwIfKeysOfRegisteredFieldsCollideWithReservedKeys(reservedFieldKeys, groupFields, ClassLiteral<UserGroupField>.Value);
            UsersAndGroups.throwIfNullOrContainsNull(associations, "list \"associations\"");
            fieldAssociations = new FieldAndGroupTypeAssociationMap(groupFields, associations);
            UsersAndGroups.throwIfNullOrContainsNull(predefinedGroups, "list \"predefinedGroups\"");
            if (!predefinedGroups.isEmpty())
            {
                // removeAll uses equals. A type shared by several predefined groups appears
                // several times in this list, and removeAll drops every copy once that type is
                // defined.
                List missingTypes = (List)predefinedGroups.stream().map(new PredefinedGroupTypeGetter()).collect(Collectors.toList());
                // The missing types are those of the predefined groups minus those of the type
                // definitions. Example: predefined types {A, B}, definitions {A} leaves {B}, and
                // init fails.
                missingTypes.removeAll((Collection)groupTypes.stream().map(new TypeDefGroupTypeGetter()).collect(Collectors.toList()));
                if (!missingTypes.isEmpty())
                {
                    // missingTypes is known to be non-empty here, so reduce always has a value and
                    // get cannot fail. Example: missing B and C give "B, C".
                    string typeNames = (string)missingTypes.stream().map(new GroupTypeNameGetter()).reduce(new CommaJoiner()).get();
                    throw new IllegalArgumentException(new StringBuilder().append("given group types must contain all types of predefined groups, non-included types: ").append(typeNames).toString());
                }
                // Duplicates are found by comparing the list size with the distinct key count.
                // Example: three predefined groups with two distinct keys give 3 != 2.
                if (predefinedGroups.size() != predefinedGroups.stream().map(new PredefinedGroupKeyGetter()).distinct().count())
                {
                    // The whole key list is printed, not just the repeated keys, so the message
                    // shows every predefined group.
                    List groupKeys = (List)predefinedGroups.stream().map(new PredefinedGroupKeyTextGetter()).collect(Collectors.toList());
                    throw new IllegalArgumentException(new StringBuilder().append("given list of predefined groups must not contain duplicates: ").append(groupKeys).toString());
                }
            }
            try
            {
                writeLock.@lock();
                // Type definitions double as the "already initialized" flag. A second init throws
                // after the list checks have already run.
                if (groupTypeDefs != null)
                {
                    throw new IllegalStateException("user group manager is already initialized");
                }
                // The map is filled locally and published only when complete, so no reader sees a
                // half-filled map.
                HashMap hashMap = new HashMap();
                groupTypes.forEach(new TypeDefRegistrar(hashMap));
                groupTypeDefs = Collections.unmodifiableMap(hashMap);
                // The copy is unmodifiable, so getAllFields hands callers a list they cannot
                // change.
                this.groupFields = Collections.unmodifiableList(new ArrayList(groupFields));
                // Persistence learns the distinct type definitions and field associations before
                // the init thread asks it for any group.
                persistence.init(new HashSet(groupTypeDefs.values()), fieldAssociations);
                // The search data cache shares the group cache with this manager and is given the
                // caller's field list.
                searchDataCache = new UserGroupSearchDataCache(cache, groupFields);
            }
            finally
            {
                writeLock.unlock();
            }
            // Loading runs on its own thread after the lock is released. init returns before the
            // groups are available.
            new InitThread(this, "User Group Search Engine Init").start();
        }

        /// <summary>
        /// Needs no lock and does not wait for init. A listener added now receives every later
        /// event.
        /// </summary>
        public override void registerListener(UserGroupEventListener listener)
        {
            eventDispatcher.registerListener(listener);
        }

        /// <summary>
        /// A level equal to maxTreeLevel is allowed; only larger levels fail.
        /// </summary>
        private static void checkTreeLevel(int maxTreeLevel, Function messageFactory, Integer level)
        {
            // Levels count from 1 at the root. messageFactory wraps the reason so the error reads
            // as a failed creation or a failed move, depending on the caller.
            if (level.intValue() > maxTreeLevel)
            {
                throw new IllegalArgumentException((string)messageFactory.apply(new StringBuilder().append("its type definition limits levels in tree structure to ").append(maxTreeLevel).toString()));
            }
        }

        /// <summary>
        /// Scans every cached group. Only memberships recorded on the cached group count, not those
        /// supplied by the auth provider.
        /// </summary>
        private Set getGroupIDsWithMember(GUID memberID)
        {
            HashSet hashSet = new HashSet();
            forEachGroup(new MembershipCollector(memberID, hashSet));
            return hashSet;
        }

        /// <summary>
        /// A null parent means a root group and is always accepted. subtreeDepth is 0 for a new
        /// group.
        /// </summary>
        private void checkParentGroup(GUID parentID, GroupTypeDef typeDef, Function messageFactory, int subtreeDepth)
        {
            if (parentID == null)
            {
                return;
            }
            GroupType groupType = typeDef.getGroupType();
            // The parent comes from the cache and its active state is not checked here.
            // setParentGroup checks that afterwards.
            UserGroupInfo parentGroup = (UserGroupInfo)cache.get(parentID);
            if (parentGroup == null)
            {
                // A missing parent uses the localized message. Other structural errors use the
                // formatted English text from messageFactory.
                string text = UsersAndGroups.MSG.getMsg("error.parentGroupDoesNotExist", new object[]
                {
                    parentID
                });
                throw new IllegalArgumentException(text);
            }
            GroupType parentType = parentGroup.getType();
            // A parent must have exactly the same type as the child. Groups of different types are
            // never nested.
            if (!parentType.equals(groupType))
            {
                string arg = java.lang.String.format("group with ID \"%s\", which is specified as parent group, has different type: \"%s\"", new object[]
                {
                    parentID,
                    parentType.getName()
                });
                throw new IllegalArgumentException((string)messageFactory.apply(arg));
            }
            int maxTreeLevel = typeDef.getMaxTreeLevel();
            // A max tree level of 1 means groups of this type may never have a parent.
            if (maxTreeLevel == 1)
            {
                throw new IllegalArgumentException((string)messageFactory.apply("its type definition imposes flat structure"));
            }
            Consumer levelChecker = new TreeLevelChecker(maxTreeLevel, messageFactory);
            // The new position of the group is parent level plus one, and the deepest node below
            // it sits subtreeDepth levels further down. Starting from 2 counts the parent as level
            // 1; each ancestor found below adds one. Example: maxTreeLevel 3, parent with one
            // ancestor, subtreeDepth 1. The checks are 3, then 4, and 4 fails.
            int level = 2 + subtreeDepth;
            // For a new group under a root parent subtreeDepth is 0, so this is the only check, at
            // level 2. With maxTreeLevel 2 it passes and the loop below does not run.
            levelChecker.accept(Integer.valueOf(level));
            UserGroupInfo ancestor = parentGroup;
            while (ancestor.getParentID() != null)
            {
                GUID ancestorID = ancestor.getParentID();
                // Ancestors are read from the cache. A missing ancestor is reported as an
                // inconsistent state rather than as a caller error.
                ancestor = (UserGroupInfo)cache.get(ancestorID);
                if (ancestor == null)
                {
                    string text4 = java.lang.String.format("one of the ancestors (ID \"%s\") of the group specified as parent (ID \"%s\"), does not exist", new object[]
                    {
                        ancestorID,
                        parentID
                    });
                    throw new IllegalStateException(text4);
                }
                // Checking after each step up stops the walk at the first level over the limit
                // instead of climbing to the root first.
                level++;
                levelChecker.accept(Integer.valueOf(level));
            }
        }

        /// <summary>
        /// A new group has no children, so subtree depth 0 is passed and only the group's own level
        /// counts.
        /// </summary>
        private void checkParentForNewGroup(GUID parentID, string groupName, GroupTypeDef typeDef)
        {
            Function messageFactory = new CreationMessageFactory(groupName, typeDef);
            checkParentGroup(parentID, typeDef, messageFactory, 0);
        }

        /// <summary>
        /// Called for each group by MembershipCollector. hasMember looks only at the cached group's
        /// membership data.
        /// </summary>
        private static void collectIfMember(GUID memberID, Set groupIDs, UserGroupInfo group)
        {
            if (group.hasMember(memberID))
            {
                groupIDs.add(group.getID());
            }
        }

        /// <summary>
        /// This reads under the read lock after initialization. The returned set holds copies for
        /// authentication groups.
        /// </summary>
        private Set findGroupsForUser(GUID userAccountID, bool includeDeactivated)
        {
            // A null ID is refused before waiting for init, so the call fails fast even during
            // startup.
            requireNonNull(userAccountID, "userAccountID");
            awaitInitialization();
            try
            {
                readLock.@lock();
                Set groupIDs = getGroupIDsWithMember(userAccountID);
                // Memberships in authentication groups come from the provider by group name and
                // are merged with direct memberships.
                Set authGroupNames = authGroupMembersProvider.getAuthGroupsForUser(userAccountID);
                // Names become auth-type keys and are matched against the cache by a full scan. A
                // provider name with no cached group adds no ID.
                Set authGroupIDs = getIDsOfAuthGroups(authGroupNames);
                groupIDs.addAll(authGroupIDs);
                HashSet groups = new HashSet();
                Iterator iterator = groupIDs.iterator();
                while (iterator.hasNext())
                {
                    GUID groupID = (GUID)iterator.next();
                    UserGroupInfo group = (UserGroupInfo)cache.get(groupID);
                    // IDs with no cached group are skipped, for example auth group keys with no
                    // match.
                    if (group == null)
                    {
                        continue;
                    }
                    // The active filter applies to direct groups and authentication groups alike.
                    if (group.isActive() || includeDeactivated)
                    {
                        if (group.isAuthenticationGroup())
                        {
                            // Cached authentication groups do not carry their member list. It is
                            // filled in from the provider on every read.
                            group = withAuthGroupMembers(group);
                        }
                        groups.add(group);
                    }
                }
                // The group under this key is always added when cached, regardless of membership
                // or active state.
                UserGroupInfo defaultGroup = (UserGroupInfo)cache.get(UsersAndGroups.GROUPID_ALLUSERS);
                if (defaultGroup != null)
                {
                    groups.add(defaultGroup);
                }
                return groups;
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// A permission is known when Permission.valueOf accepts its key. The
        /// IllegalArgumentException valueOf throws for an unknown key is caught and turned into
        /// false.
        /// </summary>
        private static bool isKnownPermission(Permission permission)
        {
            try
            {
                Permission.valueOf(permission.getKey());
                return true;
            }
            catch (IllegalArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up by name. An unknown type is a caller error and throws IllegalArgumentException
        /// rather than returning null.
        /// </summary>
        private GroupTypeDef getTypeDef(GroupType groupType)
        {
            GroupTypeDef groupTypeDef = (GroupTypeDef)groupTypeDefs.get(groupType.getName());
            if (groupTypeDef == null)
            {
                throw new IllegalArgumentException(new StringBuilder().append("unsupported group type: ").append(groupType.getName()).toString());
            }
            return groupTypeDef;
        }

        /// <summary>
        /// Scans all cached groups under the read lock and keeps those of exactly the given type.
        /// </summary>
        private Set findGroupsOfType(GroupType groupType, bool includeDeactivated)
        {
            requireNonNull(groupType, "groupType");
            awaitInitialization();
            try
            {
                readLock.@lock();
                // The result is ignored, and the call serves only to reject an unsupported type
                // before the scan.
                getTypeDef(groupType);
                HashSet groups = new HashSet();
                forEachGroup(new TypeCollector(groupType, includeDeactivated, groups));
                // Groups of this type get their members from the provider before they are
                // returned.
                if (UsersAndGroups.GROUPTYPE_AUTH.equals(groupType))
                {
                    // Only the auth type is resolved. Each group is replaced by a copy holding
                    // provider members, collected into a new set, and other types return the
                    // cached objects.
                    return (Set)((Collection)groups).stream().map(new AuthMembersResolver(this)).collect(Collectors.toSet());
                }
                return groups;
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// The type is checked first, then the active state. With includeDeactivated true, both
        /// active and inactive groups of the type are kept.
        /// </summary>
        private static void collectIfOfType(GroupType groupType, bool includeDeactivated, Set groups, UserGroupInfo group)
        {
            if (!group.getType().equals(groupType))
            {
                return;
            }
            if (group.isActive() || includeDeactivated)
            {
                groups.add(group);
            }
        }

        /// <summary>
        /// Used only to print the predefined group keys when init finds duplicates.
        /// </summary>
        private static string groupKeyText(PredefinedUserGroup predefinedGroup)
        {
            return predefinedGroup.getGroupKey().toString();
        }

        /// <summary>
        /// Called by DeactivatedNotifier once for each group in the list passed to one listener.
        /// </summary>
        private static void notifyDeactivated(UserGroupEventListener listener, UserGroupInfo group)
        {
            try
            {
                listener.groupDeactivated(group);
            }
            catch (System.Exception ex)
            {
                // A listener's Java exception is logged so the remaining listeners still run.
                // Anything that does not map to a Java exception is rethrown.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // A null mapping means the exception has no Java counterpart. The bare throw
                // rethrows it with its stack trace and leaves this method.
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// Builds a copy with copyWith and leaves the cached group unchanged, so the next read asks
        /// the provider again. Members are looked up by the group's name, not its ID.
        /// </summary>
        private UserGroupInfo withAuthGroupMembers(UserGroupInfo group)
        {
            return group.copyWith(new UserGroupMembership(authGroupMembersProvider.getAuthGroupMemberIDs(group.getName())));
        }

        /// <summary>
        /// A null parent makes the group a root. Its level drops to 1 and no loop can form, so
        /// nothing is checked.
        /// </summary>
        private void checkNewParent(UserGroupInfo group, GUID parentID)
        {
            if (parentID == null)
            {
                return;
            }
            GroupTypeDef typeDef = getTypeDef(group.getType());
            string typeName = typeDef.getGroupType().getName();
            // A snapshot of all cached groups, from which the tree helper measures the subtree of
            // the moved group.
            Set allGroups = (Set)cache.entrySetFromGlobalMap().stream().map(new EntryValueGetter()).collect(Collectors.toSet());
            // The depth of the subtree below the moved group is passed on. Its descendants move
            // with it and must also stay within the level limit.
            int subtreeDepth = UserGroupTreeUtils.checkTreeLevel(group.getID(), allGroups) - 1;
            Function messageFactory = new ParentMessageFactory(group, typeName);
            checkParentGroup(parentID, typeDef, messageFactory, subtreeDepth);
            // The self-parent case is checked separately. The ancestor walk below starts at the
            // parent and would not see it.
            if (parentID.equals(group.getID()))
            {
                throw new IllegalArgumentException((string)messageFactory.apply("it would lead to cycle"));
            }
            // The walk goes up from the new parent. Reaching the moved group (or any ID seen
            // twice) means the new link would close a loop.
            HashSet visitedIDs = new HashSet();
            visitedIDs.add(group.getID());
            // The parent is known to be in the cache here, because checkParentGroup has already
            // rejected a missing one.
            UserGroupInfo ancestor = (UserGroupInfo)cache.get(parentID);
            // checkParentGroup has already walked this chain, and its level checks bound the
            // chain's length. So every ancestor here is in the cache and the loop ends.
            while (ancestor.getParentID() != null)
            {
                GUID ancestorID = ancestor.getParentID();
                if (visitedIDs.contains(ancestorID))
                {
                    throw new IllegalArgumentException((string)messageFactory.apply("it would lead to cycle"));
                }
                visitedIDs.add(ancestorID);
                ancestor = (UserGroupInfo)cache.get(ancestorID);
            }
        }

        /// <summary>
        /// Permission changes reach listeners through groupDataUpdated, the same callback as field
        /// data changes.
        /// </summary>
        private static void notifyPermissionsUpdated(UserGroupInfo group, UserGroupEventListener listener)
        {
            try
            {
                listener.groupDataUpdated(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// Listeners receive the name before the change together with the renamed group.
        /// </summary>
        private static void notifyRenamed(UserGroupInfo oldGroup, UserGroupInfo renamedGroup, UserGroupEventListener listener)
        {
            try
            {
                listener.groupRenamed(oldGroup.getName(), renamedGroup);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// Example: reason "its type definition imposes flat structure" yields a message ending
        /// "because its type definition imposes flat structure".
        /// </summary>
        private static string parentErrorMessage(UserGroupInfo group, string typeName, string reason)
        {
            return java.lang.String.format("group with ID \"%s\" and type \"%s\" can not be associated with specified parent group because %s", new object[]
            {
                group.getID().toString(),
                typeName,
                reason
            });
        }

        /// <summary>
        /// Throws IllegalArgumentException, the same exception the other argument checks in this
        /// class use.
        /// </summary>
        private void requireNonNull(object obj, string name)
        {
            if (obj == null)
            {
                throw new IllegalArgumentException(new StringBuilder().append(name).append(" must not be null").toString());
            }
        }

        /// <summary>
        /// Builds the key an authentication group of this name has, so provider names can be
        /// compared with cached group keys.
        /// </summary>
        private static UserGroupKey authGroupKey(string groupName)
        {
            return UserGroupKey.of(groupName, UsersAndGroups.GROUPTYPE_AUTH);
        }

        /// <summary>
        /// The global map's entries are scanned linearly. The first group whose key matches is
        /// returned.
        /// </summary>
        private UserGroupInfo findGroupByKey(string groupName, GroupType groupType)
        {
            UserGroupKey userGroupKey = UserGroupKey.of(groupName, groupType);
            Iterator iterator = cache.entrySetFromGlobalMap().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                UserGroupInfo userGroupInfo = (UserGroupInfo)entry.getValue();
                if (userGroupKey.equals(userGroupInfo.getGroupKey()))
                {
                    return userGroupInfo;
                }
            }
            // null means no group with this name and type is cached. checkNameIsUnique and
            // createMissingPredefinedGroups treat that as free.
            return null;
        }

        /// <summary>
        /// Types that allow duplicate names skip this check entirely.
        /// </summary>
        private void checkNameIsUnique(string groupName, GroupTypeDef typeDef)
        {
            if (typeDef.allowsNonUniqueNames())
            {
                return;
            }
            GroupType groupType = typeDef.getGroupType();
            UserGroupInfo existingGroup = findGroupByKey(groupName, groupType);
            if (existingGroup != null)
            {
                // The message shows the existing group's stored name and the display name of its
                // type.
                string text = UsersAndGroups.MSG.getMsg("error.groupAlreadyExists", new object[]
                {
                    existingGroup.getName(),
                    typeDef.getDisplayName()
                });
                throw new IllegalArgumentException(text);
            }
        }

        /// <summary>
        /// Example: name "Sales" and reason "it would lead to cycle" give a message saying that
        /// group "Sales" of that type can not be created because it would lead to cycle.
        /// </summary>
        private static string creationErrorMessage(string groupName, GroupTypeDef typeDef, string reason)
        {
            return java.lang.String.format("group with name \"%s\" and type \"%s\" can not be created because %s", new object[]
            {
                groupName,
                typeDef.getGroupType().getName(),
                reason
            });
        }

        /// <summary>
        /// Serves as the reduce step in init. "A", "B", "C" are joined pairwise into "A, B" and
        /// then "A, B, C".
        /// </summary>
        private static string joinWithComma(string first, string second)
        {
            return new StringBuilder().append(first).append(", ").append(second).toString();
        }

        /// <summary>
        /// Notifies one listener about every group in list order. Java exceptions are caught per
        /// group, so one failing group does not skip the rest.
        /// </summary>
        private static void notifyAllDeactivated(List groups, UserGroupEventListener listener)
        {
            groups.forEach(new DeactivatedNotifier(listener));
        }

        private void deleteSingleGroup(List deletedGroups, UserGroupInfo group)
        {
            // Persistence is updated before the cache. If the delete throws, the cache entry stays
            // in place.
            persistence.delete(group.getID());
            cache.remove(group.getID());
            // Search data is told after the cache changes, and only then is the group recorded for
            // deleteGroup's events.
            searchDataCache.groupDeleted(group);
            // Only groups whose persistence delete returned normally reach this list, and
            // deleteGroup reports exactly these.
            deletedGroups.add(group);
        }

        /// <summary>
        /// HashMap.put overwrites, so a later definition with the same type name replaces an
        /// earlier one.
        /// </summary>
        private static void registerTypeDef(Map typeDefs, GroupTypeDef typeDef)
        {
            typeDefs.put(typeDef.getGroupType().getName(), typeDef);
        }

        /// <summary>
        /// Keys must be non-null and every value must be a non-null set without null entries. With
        /// allowedTypes given, every membership type must be in that set.
        /// </summary>
        private void validateMembershipMap(Map memberships, string name, Set allowedTypes)
        {
            requireNonNull(memberships, name);
            Iterator iterator = memberships.keySet().iterator();
            while (iterator.hasNext())
            {
                GUID memberID = (GUID)iterator.next();
                if (memberID == null)
                {
                    string text = java.lang.String.format("%s must not contain null elements: key=\"%s\"", new object[]
                    {
                        name,
                        memberships.keySet()
                    });
                    throw new IllegalArgumentException(text);
                }
                Set membershipTypes = (Set)memberships.get(memberID);
                if (membershipTypes == null || membershipTypes.contains(null))
                {
                    string text2 = java.lang.String.format("%s must not contain null elements: key=\"%s\", value=\"%s\"", new object[]
                    {
                        name,
                        memberID,
                        membershipTypes
                    });
                    throw new IllegalArgumentException(text2);
                }
                if (allowedTypes != null)
                {
                    // Example: allowed {A, B}, requested {B, C}. {C} is left over, and the map is
                    // rejected with C named as invalid.
                    HashSet invalidTypes = new HashSet(membershipTypes);
                    invalidTypes.removeAll(allowedTypes);
                    if (!invalidTypes.isEmpty())
                    {
                        string text3 = java.lang.String.format("%s must not contain elements with invalid membership types: key=\"%s\", value=\"%s\", invalid=\"%s\"", new object[]
                        {
                            name,
                            memberID,
                            membershipTypes,
                            invalidTypes
                        });
                        throw new IllegalArgumentException(text3);
                    }
                }
            }
        }

        /// <summary>
        /// An empty name set gives an empty key set, and the full scan then collects nothing.
        /// </summary>
        private Set getIDsOfAuthGroups(Set authGroupNames)
        {
            Set groupKeys = (Set)authGroupNames.stream().map(new AuthGroupKeyFactory()).collect(Collectors.toSet());
            HashSet hashSet = new HashSet();
            forEachGroup(new KeyMatchCollector(groupKeys, hashSet));
            return hashSet;
        }

        /// <summary>
        /// Only authentication groups with at least one permission count, and the group name is
        /// collected rather than the ID.
        /// </summary>
        private static void collectAuthGroupWithPermissions(Set names, UserGroupInfo group)
        {
            if (group.isAuthenticationGroup() && !group.getPermissions().isEmpty())
            {
                names.add(group.getName());
            }
        }

        /// <summary>
        /// Only null checks happen here. Unknown permissions are filtered out later instead of
        /// being refused.
        /// </summary>
        private static void validatePermissionSet(Set permissions, string name)
        {
            if (permissions == null)
            {
                string text = java.lang.String.format("set \"%s\" must not be null", new object[]
                {
                    name
                });
                throw new IllegalArgumentException(text);
            }
            if (permissions.contains(null))
            {
                string text2 = java.lang.String.format("set \"%s\" must not contain null", new object[]
                {
                    name
                });
                throw new IllegalArgumentException(text2);
            }
        }

        /// <summary>
        /// Matches the whole group key against the set. Only IDs are collected, and
        /// findGroupsForUser fetches the groups again.
        /// </summary>
        private static void collectIfKeyContained(Set groupKeys, Set groupIDs, UserGroupInfo group)
        {
            if (groupKeys.contains(group.getGroupKey()))
            {
                groupIDs.add(group.getID());
            }
        }

        /// <summary>
        /// The set of keys is iterated and each value is then read through cache.get.
        /// </summary>
        private void forEachGroup(Consumer action)
        {
            Iterator iterator = cache.keySetFromGlobalMap().iterator();
            while (iterator.hasNext())
            {
                GUID groupID = (GUID)iterator.next();
                action.accept(cache.get(groupID));
            }
        }

        /// <summary>
        /// Deactivated groups are dropped unless includeDeactivated is set. Authentication groups
        /// are then replaced by copies with provider members.
        /// </summary>
        private Set findAllGroups(bool includeDeactivated)
        {
            awaitInitialization();
            try
            {
                readLock.@lock();
                HashSet groups = new HashSet();
                HashSet authGroups = new HashSet();
                forEachGroup(new GroupSorter(includeDeactivated, authGroups, groups));
                // Authentication groups are collected apart from the others so their members can
                // be resolved in one pass.
                groups.addAll((Collection)((Collection)authGroups).stream().map(new AuthMembersResolver(this)).collect(Collectors.toSet()));
                return groups;
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// Persistence returns the deactivated version, with membership data removed when
        /// requested, and that version replaces the cache entry.
        /// </summary>
        private void deactivateSingleGroup(bool removeMembershipData, List deactivatedGroups, UserGroupInfo group)
        {
            // Deactivation keeps the group in the cache as its deactivated version, while
            // deleteSingleGroup removes it entirely.
            UserGroupInfo deactivatedGroup = persistence.deactivate(group.getID(), removeMembershipData, java.lang.System.currentTimeMillis());
            cache.put(group.getID(), deactivatedGroup);
            // The pre-change group is removed from the search data, so deactivated groups drop out
            // of search results.
            searchDataCache.groupDeleted(group);
            // The list holds the deactivated versions, so events and audit entries show the state
            // after the change.
            deactivatedGroups.add(deactivatedGroup);
        }

        /// <summary>
        /// Inactive groups are dropped before sorting, so includeDeactivated applies to both target
        /// sets.
        /// </summary>
        private static void sortGroup(bool includeDeactivated, Set authGroups, Set otherGroups, UserGroupInfo group)
        {
            if (!group.isActive() && !includeDeactivated)
            {
                return;
            }
            if (group.isAuthenticationGroup())
            {
                authGroups.add(group);
                return;
            }
            otherGroups.add(group);
        }

        /// <summary>
        /// Takes no lock itself. hardReset calls it under the write lock, and the init thread calls
        /// it before the latch opens.
        /// </summary>
        private void createMissingPredefinedGroups()
        {
            Iterator iterator = predefinedGroups.iterator();
            while (iterator.hasNext())
            {
                PredefinedUserGroup predefinedGroup = (PredefinedUserGroup)iterator.next();
                // A predefined group counts as present if any group has the same name and type
                // key, whatever its ID. Only missing ones are created, with no parent and the
                // predefined GUID.
                UserGroupInfo existingGroup = findGroupByKey(predefinedGroup.getName(), predefinedGroup.getType());
                if (existingGroup != null)
                {
                    continue;
                }
                MutableUserGroupData initialData = predefinedGroup.getInitialData();
                // The initial data is cut down to the fields associated with the predefined type,
                // as in createGroup.
                MutableUserGroupData groupData = initialData.copyWithSpecifiedFieldsOnly(fieldAssociations.getFieldsFor(predefinedGroup.getType()), true);
                UserGroupInfo createdGroup = persistence.saveNew(predefinedGroup.getGuid(), null, predefinedGroup.getName(), predefinedGroup.getType(), java.lang.System.currentTimeMillis(), groupData);
                // Cache and search data are updated as in createGroup, but no listener event is
                // dispatched. Only the audit log records the creation.
                cache.put(createdGroup.getID(), createdGroup);
                searchDataCache.groupCreated(createdGroup);
                // This lookup cannot miss, because init refused predefined groups whose type had
                // no definition.
                string displayName = ((GroupTypeDef)groupTypeDefs.get(predefinedGroup.getType().getName())).getDisplayName();
                eventLog.log(UsersAndGroupsEventLog.GroupCreated, createdGroup.getID(), createdGroup.getDisplayName(), new object[]
                {
                    predefinedGroup.getName(),
                    displayName
                });
            }
        }

        private void checkNotDeactivated(GUID groupID)
        {
            // The global map is read here. An unknown ID passes this check, so callers that need
            // the group to exist check that separately.
            UserGroupInfo userGroupInfo = (UserGroupInfo)cache.getFromGlobalMap(groupID);
            if (userGroupInfo == null || userGroupInfo.isActive())
            {
                return;
            }
            string text = UsersAndGroups.MSG.getMsg("error.groupIsDeactivated", new object[]
            {
                groupID
            });
            throw new IllegalArgumentException(text);
        }

        /// <summary>
        /// For each listener, deleteGroup's list is walked in order, descendants first and the
        /// named group last.
        /// </summary>
        private static void notifyDeleted(UserGroupEventListener listener, UserGroupInfo group)
        {
            try
            {
                listener.groupDeleted(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// A null group means the ID is unknown. The error uses the localized "does not exist"
        /// message.
        /// </summary>
        private static void checkExists(UserGroupInfo group, GUID groupID)
        {
            if (group != null)
            {
                return;
            }
            string text = UsersAndGroups.MSG.getMsg("error.groupDoesNotExist", new object[]
            {
                groupID
            });
            throw new IllegalArgumentException(text);
        }

        private static void notifyMembersUpdated(UserGroupInfo group, UserGroupEventListener listener)
        {
            try
            {
                listener.groupMembersUpdated(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// The same key scan as findGroupByKey, but over the key set with one cache lookup per ID.
        /// Authentication groups found this way carry no provider members.
        /// </summary>
        private UserGroupInfo lookupGroup(string groupName, GroupType groupType)
        {
            UserGroupKey userGroupKey = UserGroupKey.of(groupName, groupType);
            Iterator iterator = cache.keySetFromGlobalMap().iterator();
            while (iterator.hasNext())
            {
                GUID groupID = (GUID)iterator.next();
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                if (userGroupKey.equals(userGroupInfo.getGroupKey()))
                {
                    return userGroupInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Delivers every deleted group to one listener, one call per group.
        /// </summary>
        private static void notifyAllDeleted(List groups, UserGroupEventListener listener)
        {
            groups.forEach(new DeletedNotifier(listener));
        }

        /// <summary>
        /// Runs once at startup, after the search engine has been initialised from searchDataCache.
        /// </summary>
        private void ensurePredefinedGroupsIndexed()
        {
            Iterator iterator = predefinedGroups.iterator();
            while (iterator.hasNext())
            {
                PredefinedUserGroup predefinedGroup = (PredefinedUserGroup)iterator.next();
                AndSearchExpression andSearchExpression = new AndSearchExpression();
                // The search matches the group's GUID string against the "groupname" field,
                // together with its type name.
                andSearchExpression.add(new SearchCondition("groupname", SearchCondition.SearchTermOperator.KeyEquals, predefinedGroup.getGuid().toString()));
                andSearchExpression.add(new SearchCondition("grouptype", SearchCondition.SearchTermOperator.Equals, predefinedGroup.getType().getName()));
                // Each predefined group costs one search, until the first one that is missing.
                SearchResult searchResult = searchEngine.getSearchEngine().search(new SearchCommand(andSearchExpression));
                // If any predefined group is missing from the index, the whole index is rebuilt
                // once and the remaining checks are skipped.
                if (searchResult.getEntries().isEmpty())
                {
                    searchEngine.getSearchEngine().reIndex();
                    break;
                }
            }
        }

        /// <summary>
        /// Field data updates share the groupDataUpdated callback with permission updates.
        /// </summary>
        private static void notifyDataUpdated(UserGroupInfo group, UserGroupEventListener listener)
        {
            try
            {
                listener.groupDataUpdated(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// Returns the new group's ID. The order is null checks, then type and restriction, then
        /// waiting for init, then under the write lock: parent, name, trimming, save, cache and
        /// search data.
        /// </summary>
        public override GUID createGroup(GUID parentID, string groupName, GroupType groupType, MutableUserGroupData groupData)
        {
            requireNonNull(groupData, "groupData");
            requireNonNull(groupType, "groupType");
            // An unknown type fails here, before initialization is awaited.
            GroupTypeDef typeDef = getTypeDef(groupType);
            // Type restrictions are checked before waiting for initialization, so a restricted
            // type fails even during startup.
            if (typeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventCreation))
            {
                string text = java.lang.String.format("group with name \"%s\" and type \"%s\" can not be created due to definition of its type", new object[]
                {
                    groupName,
                    groupType.getName()
                });
                throw new IllegalArgumentException(text);
            }
            awaitInitialization();
            UserGroupInfo userGroupInfo;
            try
            {
                writeLock.@lock();
                // Parent checks run before the name check, so a bad parent is reported even when
                // the name also clashes.
                checkParentForNewGroup(parentID, groupName, typeDef);
                checkNameIsUnique(groupName, typeDef);
                // The data is cut down to the fields associated with this group type before it is
                // saved.
                groupData = groupData.copyWithSpecifiedFieldsOnly(fieldAssociations.getFieldsFor(groupType), true);
                // The ID is always generated here. Callers cannot choose it; only predefined
                // groups get fixed IDs.
                userGroupInfo = persistence.saveNew(GUID.generateNew(), parentID, groupName, groupType, java.lang.System.currentTimeMillis(), groupData);
                // The cache stores what persistence returned, not the caller's data, so readers
                // see the saved and trimmed version.
                cache.put(userGroupInfo.getID(), userGroupInfo);
                searchDataCache.groupCreated(userGroupInfo);
            }
            finally
            {
                writeLock.unlock();
            }
            // Listeners and the audit log run after the write lock is released, so a slow or
            // re-entrant listener does not block other writers.
            eventDispatcher.dispatchEvent(new GroupCreatedEvent(userGroupInfo));
            eventLog.log(UsersAndGroupsEventLog.GroupCreated, userGroupInfo.getID(), userGroupInfo.getDisplayName(), new object[]
            {
                userGroupInfo.getName(),
                typeDef.getDisplayName()
            });
            return userGroupInfo.getID();
        }

        /// <summary>
        /// Takes no lock. Entries are put by ID, so a repeated ID from the iterator replaces the
        /// earlier entry.
        /// </summary>
        private void loadGroups()
        {
            Iterator iterator = persistence.getUserGroupInfoIterator();
            while (iterator.hasNext())
            {
                UserGroupInfo userGroupInfo = (UserGroupInfo)iterator.next();
                cache.put(userGroupInfo.getID(), userGroupInfo);
            }
        }

        /// <summary>
        /// Listeners receive the group with its new parent already set.
        /// </summary>
        private static void notifyParentChanged(UserGroupInfo group, UserGroupEventListener listener)
        {
            try
            {
                listener.groupParentChanged(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// search calls this after already waiting, and then the latch check returns at once.
        /// </summary>
        private UserGroupSearchEngine getInitializedSearchEngine()
        {
            awaitInitialization();
            return searchEngine;
        }

        /// <summary>
        /// Called once per listener by GroupCreatedEvent after the write lock is released.
        /// </summary>
        private static void notifyCreated(UserGroupInfo group, UserGroupEventListener listener)
        {
            try
            {
                listener.groupCreated(group);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                UsersAndGroups.LOGGER.error(exception);
            }
        }

        /// <summary>
        /// Once the latch reaches zero this returns at once without locking. Before that, a GUI
        /// thread gets ServiceUnavailableException instead of blocking. Any other thread waits for
        /// the background init.
        /// </summary>
        private void awaitInitialization()
        {
            if (initLatch.getCount() <= 0L)
            {
                return;
            }
            if (ThreadUtils.isGuiThread())
            {
                throw new ServiceUnavailableException();
            }
            try
            {
                // An interrupt while waiting is swallowed, so the caller carries on even though
                // initialization may still be running.
                initLatch.@await();
            }
            catch (InterruptedException)
            {
            }
        }

        /// <summary>
        /// A null userAccountID becomes a null map key, which validateMembershipMap then rejects
        /// with its null-element message.
        /// </summary>
        public override void removeUserFromGroup(GUID userAccountID, GUID groupID, params MembershipType[] membershipTypes)
        {
            if (membershipTypes == null)
            {
                throw new IllegalArgumentException("membership types must not be null");
            }
            HashMap hashMap = new HashMap();
            hashMap.put(userAccountID, new HashSet(Arrays.asList(membershipTypes)));
            // This goes through updateGroupMembers, so every membership type in the array is
            // checked against the type definition. Duplicates in the array collapse into the set.
            updateGroupMembers(groupID, Collections.emptyMap(), hashMap);
        }

        /// <summary>
        /// Both maps go from member ID to a set of membership types. The whole method runs under
        /// the write lock, and updateUserGroupMembership and removeUserFromAllGroups call it while
        /// already holding that lock.
        /// </summary>
        public override void updateGroupMembers(GUID groupID, Map membersToAdd, Map membersToRemove)
        {
            requireNonNull(groupID, "groupID");
            awaitInitialization();
            UserGroupInfo updatedGroup;
            try
            {
                writeLock.@lock();
                // The group must exist, then its type must allow editing, then both maps are
                // validated. A missing group fails before invalid maps are reported.
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventMembershipEditing))
                {
                    string text = java.lang.String.format("membership data of group with ID \"%s\" can not be edited due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                Set membershipTypes = groupTypeDef.getMembershipTypes();
                validateMembershipMap(membersToAdd, "map \"membersToAdd\"", membershipTypes);
                validateMembershipMap(membersToRemove, "map \"membersToRemove\"", membershipTypes);
                // Only additions are refused on a deactivated group. Removing members from it is
                // still allowed.
                if (!membersToAdd.isEmpty())
                {
                    checkNotDeactivated(groupID);
                }
                // Persistence applies both maps in one call with one timestamp and returns the new
                // group.
                updatedGroup = persistence.updateMembers(groupID, java.lang.System.currentTimeMillis(), membersToAdd, membersToRemove);
                cache.put(groupID, updatedGroup);
                // Only active groups are in the search data (deactivation removes them), so a
                // deactivated group is left out of the update.
                if (userGroupInfo.isActive())
                {
                    searchDataCache.groupUpdated(userGroupInfo, updatedGroup);
                }
            }
            finally
            {
                writeLock.unlock();
            }
            // One event per call, even when both maps were empty.
            eventDispatcher.dispatchEvent(new MembersUpdatedEvent(updatedGroup));
            // A member that appears in both maps is logged neither as added nor as removed.
            Iterator addedIterator = membersToAdd.keySet().iterator();
            while (addedIterator.hasNext())
            {
                GUID memberID = (GUID)addedIterator.next();
                // Example: add {u1, u2} and remove {u2, u3} log u1 as added and u3 as removed, and
                // u2 not at all.
                if (!membersToRemove.containsKey(memberID))
                {
                    eventLog.log(UsersAndGroupsEventLog.GroupMemberAdded, groupID, updatedGroup.getDisplayName(), new object[]
                    {
                        memberID.toString()
                    });
                }
            }
            Iterator removedIterator = membersToRemove.keySet().iterator();
            while (removedIterator.hasNext())
            {
                GUID memberID2 = (GUID)removedIterator.next();
                if (!membersToAdd.containsKey(memberID2))
                {
                    eventLog.log(UsersAndGroupsEventLog.GroupMemberRemoved, groupID, updatedGroup.getDisplayName(), new object[]
                    {
                        memberID2.toString()
                    });
                }
            }
        }

        /// <summary>
        /// A root group. It delegates with a null parent, which checkParentGroup accepts without
        /// further checks.
        /// </summary>
        public override GUID createGroup(string groupName, GroupType groupType, MutableUserGroupData groupData)
        {
            return createGroup(null, groupName, groupType, groupData);
        }

        /// <summary>
        /// A null parentID moves the group to the root level, and that move needs no structural
        /// checks.
        /// </summary>
        public override void setParentGroup(GUID groupID, GUID parentID)
        {
            requireNonNull(groupID, "groupID");
            awaitInitialization();
            UserGroupInfo userGroupInfo;
            UserGroupInfo userGroupInfo2;
            try
            {
                writeLock.@lock();
                userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                // Deactivated groups cannot be moved. The new parent must also be active, which is
                // checked after the structural checks.
                checkNotDeactivated(groupID);
                // Setting the current parent again returns early, with no persistence write, event
                // or audit entry.
                if (Objects.equals(userGroupInfo.getParentID(), parentID))
                {
                    return;
                }
                // The type, depth and cycle checks run before the deactivation check of the new
                // parent.
                checkNewParent(userGroupInfo, parentID);
                if (parentID != null)
                {
                    checkNotDeactivated(parentID);
                }
                userGroupInfo2 = persistence.setParentGroup(groupID, parentID, java.lang.System.currentTimeMillis());
                cache.put(groupID, userGroupInfo2);
            }
            finally
            {
                writeLock.unlock();
            }
            // The event carries the updated group, while the audit entry uses the display name
            // read before the change.
            eventDispatcher.dispatchEvent(new ParentChangedEvent(userGroupInfo2));
            eventLog.log(UsersAndGroupsEventLog.GroupDataChanged, groupID, userGroupInfo.getDisplayName(), new object[]
            {
                "parentGroup"
            });
        }

        /// <summary>
        /// Deletion checks no active state, so deactivated groups can be deleted as well.
        /// </summary>
        public override void deleteGroup(GUID groupID)
        {
            requireNonNull(groupID, "groupID");
            // Created before the lock so that the finally block can report whatever was deleted.
            ArrayList deletedGroups = new ArrayList();
            awaitInitialization();
            try
            {
                writeLock.@lock();
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                // Deleting an unknown ID is a silent no-op. Deactivating, renaming and the other
                // updates throw for an unknown ID instead.
                if (userGroupInfo == null)
                {
                    return;
                }
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventRemoval))
                {
                    string text = java.lang.String.format("group with ID \"%s\" can not be deleted due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                List groupsToDelete = new ArrayList();
                if (groupTypeDef.getMaxTreeLevel() > 1)
                {
                    Set allGroups = (Set)cache.entrySetFromGlobalMap().stream().map(new EntryValueGetter()).collect(Collectors.toSet());
                    // Descendants are gathered only for types that allow nesting. A flat type (max
                    // level 1) cannot have children.
                    groupsToDelete = UserGroupTreeUtils.findDescendantGroups(userGroupInfo, allGroups).getDescendantGroups();
                }
                // The group itself is appended after its descendants, so it is processed last.
                groupsToDelete.add(userGroupInfo);
                // Groups are deleted in list order. An exception stops the remaining deletions,
                // and the finally block reports the ones already done.
                groupsToDelete.forEach(new GroupDeleter(this, deletedGroups));
            }
            finally
            {
                writeLock.unlock();
                // Events and audit entries are emitted in finally, so they also go out if deletion
                // failed partway. deletedGroups then holds only the groups deleted before the
                // failure. If the group did not exist, an event with an empty list is still
                // dispatched.
                eventDispatcher.dispatchEvent(new GroupsDeletedEvent(deletedGroups));
                Iterator iterator = deletedGroups.iterator();
                while (iterator.hasNext())
                {
                    UserGroupInfo deletedGroup = (UserGroupInfo)iterator.next();
                    string displayName = ((GroupTypeDef)groupTypeDefs.get(deletedGroup.getType().getName())).getDisplayName();
                    eventLog.log(UsersAndGroupsEventLog.GroupDeleted, deletedGroup.getID(), deletedGroup.getDisplayName(), new object[]
                    {
                        deletedGroup.getName(),
                        displayName
                    });
                }
            }
        }

        /// <summary>
        /// removeMembershipData is passed unchanged to persistence for the group and each
        /// descendant.
        /// </summary>
        public override void deactivateGroup(GUID groupID, bool removeMembershipData)
        {
            requireNonNull(groupID, "groupID");
            ArrayList deactivatedGroups = new ArrayList();
            awaitInitialization();
            try
            {
                writeLock.@lock();
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                // Deactivation follows the same descendant rule as deletion. Children of nestable
                // types are deactivated with the parent.
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventDeactivation))
                {
                    string text = java.lang.String.format("group with ID \"%s\" can not be deactivated due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                // The restriction check comes first. A restricted type throws even when the group
                // is already inactive; otherwise an inactive group is a no-op.
                if (!userGroupInfo.isActive())
                {
                    return;
                }
                List groupsToDeactivate = new ArrayList();
                if (groupTypeDef.getMaxTreeLevel() > 1)
                {
                    Set allGroups = (Set)cache.entrySetFromGlobalMap().stream().map(new EntryValueGetter()).collect(Collectors.toSet());
                    groupsToDeactivate = UserGroupTreeUtils.findDescendantGroups(userGroupInfo, allGroups).getDescendantGroups();
                }
                groupsToDeactivate.add(userGroupInfo);
                groupsToDeactivate.forEach(new GroupDeactivator(this, removeMembershipData, deactivatedGroups));
            }
            finally
            {
                writeLock.unlock();
                // As with deletion, this runs in finally. Listeners and the log see exactly the
                // groups deactivated before any failure, and an empty list when the group was
                // already inactive.
                eventDispatcher.dispatchEvent(new GroupsDeactivatedEvent(deactivatedGroups));
                Iterator iterator = deactivatedGroups.iterator();
                while (iterator.hasNext())
                {
                    UserGroupInfo deactivatedGroup = (UserGroupInfo)iterator.next();
                    string displayName = ((GroupTypeDef)groupTypeDefs.get(deactivatedGroup.getType().getName())).getDisplayName();
                    eventLog.log(UsersAndGroupsEventLog.GroupDeactivated, deactivatedGroup.getID(), deactivatedGroup.getDisplayName(), new object[]
                    {
                        deactivatedGroup.getName(),
                        displayName
                    });
                }
            }
        }

        /// <summary>
        /// Deactivated groups cannot be renamed. The tree does not change, so no parent or depth
        /// check is needed.
        /// </summary>
        public override void renameGroup(GUID groupID, string newGroupName)
        {
            requireNonNull(groupID, "groupID");
            awaitInitialization();
            UserGroupInfo userGroupInfo;
            UserGroupInfo renamedGroup;
            try
            {
                writeLock.@lock();
                userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                checkNotDeactivated(groupID);
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventRenaming))
                {
                    string text = java.lang.String.format("group with ID \"%s\" can not be renamed due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                // Renaming to the identical string is a no-op.
                if (java.lang.String.instancehelper_equals(userGroupInfo.getName(), newGroupName))
                {
                    return;
                }
                UserGroupKey oldKey = userGroupInfo.getGroupKey();
                UserGroupKey groupKey = UserGroupKey.of(newGroupName, userGroupInfo.getType());
                // Uniqueness is checked only when the key changes. A new name whose key equals the
                // old one cannot clash with another group.
                if (!oldKey.equals(groupKey))
                {
                    checkNameIsUnique(groupKey.getName(), groupTypeDef);
                }
                // Search data receives both the old and the renamed version.
                renamedGroup = persistence.setGroupName(groupID, newGroupName, java.lang.System.currentTimeMillis());
                cache.put(groupID, renamedGroup);
                searchDataCache.groupUpdated(userGroupInfo, renamedGroup);
            }
            finally
            {
                writeLock.unlock();
            }
            // Listeners get both versions of the group, and the audit entry names the changed
            // field "groupName".
            eventDispatcher.dispatchEvent(new GroupRenamedEvent(userGroupInfo, renamedGroup));
            eventLog.log(UsersAndGroupsEventLog.GroupDataChanged, groupID, userGroupInfo.getDisplayName(), new object[]
            {
                "groupName"
            });
        }

        /// <summary>
        /// Wraps one user and its types in a one-entry map and reuses updateGroupMembers, so all
        /// its checks apply. Example: types {A, A} become the set {A}.
        /// </summary>
        public override void addUserToGroup(GUID userAccountID, GUID groupID, params MembershipType[] membershipTypes)
        {
            if (membershipTypes == null)
            {
                throw new IllegalArgumentException("membership types must not be null");
            }
            HashMap hashMap = new HashMap();
            hashMap.put(userAccountID, new HashSet(Arrays.asList(membershipTypes)));
            updateGroupMembers(groupID, hashMap, Collections.emptyMap());
        }

        /// <summary>
        /// Deactivation and type restriction are checked before the empty-data case, so they throw
        /// even for empty data.
        /// </summary>
        public override void updateGroupData(GUID groupID, MutableUserGroupData groupData)
        {
            requireNonNull(groupID, "groupID");
            requireNonNull(groupData, "groupData");
            awaitInitialization();
            UserGroupInfo userGroupInfo;
            UserGroupInfo updatedGroup;
            try
            {
                writeLock.@lock();
                userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                checkNotDeactivated(groupID);
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventDataEditing))
                {
                    string text = java.lang.String.format("data of group with ID \"%s\" can not be edited due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                // Empty data returns before any write, so no event or audit entry is produced.
                if (groupData.isEmpty())
                {
                    return;
                }
                // As in createGroup, fields not associated with the group's type are dropped.
                // groupData now refers to the trimmed copy, which the logging loop below reads, so
                // dropped fields are never logged.
                groupData = groupData.copyWithSpecifiedFieldsOnly(fieldAssociations.getFieldsFor(userGroupInfo.getType()), false);
                updatedGroup = persistence.updateGroupData(groupID, java.lang.System.currentTimeMillis(), groupData);
                cache.put(groupID, updatedGroup);
                searchDataCache.groupUpdated(userGroupInfo, updatedGroup);
            }
            finally
            {
                writeLock.unlock();
            }
            eventDispatcher.dispatchEvent(new GroupDataUpdatedEvent(updatedGroup));
            // Walking the registered fields rather than the data logs changes in field
            // registration order.
            Iterator iterator = groupFields.iterator();
            while (iterator.hasNext())
            {
                UserGroupField field = (UserGroupField)iterator.next();
                // Only fields present in the caller's data are compared. Changes are logged per
                // field, and only for fields marked loggable.
                if (!groupData.containsField(field))
                {
                    continue;
                }
                // The old value comes from the snapshot taken under the lock. The comparison
                // reflects this update only.
                object oldValue = userGroupInfo.getValue(field);
                object newValue = groupData.get(field);
                if (field.isValueChangeLoggable() && !Objects.equals(oldValue, newValue))
                {
                    eventLog.log(UsersAndGroupsEventLog.GroupDataChanged, groupID, updatedGroup.getDisplayName(), new object[]
                    {
                        field.getKey()
                    });
                }
            }
        }

        /// <summary>
        /// Both maps go from group ID to the membership types for this one user.
        /// </summary>
        public override void updateUserGroupMembership(GUID userAccountID, Map groupsToAddUserTo, Map groupsToRemoveUserFrom)
        {
            requireNonNull(userAccountID, "userAccountID");
            // Passing null for the allowed types only checks for nulls here. Type checks happen
            // per group inside updateGroupMembers.
            validateMembershipMap(groupsToAddUserTo, "map \"groupsToAddUserTo\"", null);
            validateMembershipMap(groupsToRemoveUserFrom, "map \"groupsToRemoveUserFrom\"", null);
            awaitInitialization();
            try
            {
                // The write lock is held across the nested updateGroupMembers calls.
                // ReentrantReadWriteLock lets the holder take the write lock again, and all groups
                // take their changes under one lock hold.
                writeLock.@lock();
                // Every target group is checked for deactivation before any membership changes. A
                // refusal therefore leaves all groups unchanged.
                Iterator iterator = groupsToAddUserTo.keySet().iterator();
                while (iterator.hasNext())
                {
                    GUID gUID = (GUID)iterator.next();
                    checkNotDeactivated(gUID);
                }
                // Union of the group IDs from both maps. Example: add {g1} and remove {g1, g2}
                // give {g1, g2}.
                HashSet hashSet = new HashSet(groupsToAddUserTo.keySet());
                hashSet.addAll(groupsToRemoveUserFrom.keySet());
                // A group listed in both maps gets a single update carrying both its additions and
                // its removals.
                Iterator iterator2 = hashSet.iterator();
                while (iterator2.hasNext())
                {
                    GUID gUID2 = (GUID)iterator2.next();
                    Set set = (Set)groupsToAddUserTo.get(gUID2);
                    HashMap hashMap = new HashMap();
                    if (set != null)
                    {
                        hashMap.put(userAccountID, set);
                    }
                    Set set2 = (Set)groupsToRemoveUserFrom.get(gUID2);
                    HashMap hashMap2 = new HashMap();
                    if (set2 != null)
                    {
                        hashMap2.put(userAccountID, set2);
                    }
                    // Each nested call checks types against that group's definition and dispatches
                    // its own event. Those events go out while this method still holds the write
                    // lock, because the nested unlock releases only one hold.
                    updateGroupMembers(gUID2, hashMap, hashMap2);
                }
            }
            finally
            {
                writeLock.unlock();
            }
        }

        /// <summary>
        /// Both sets are null-checked before filtering, so a null element fails even when every
        /// other entry is unknown.
        /// </summary>
        public override void updateGroupPermissions(GUID groupID, Set permissionsToAdd, Set permissionsToRemove)
        {
            requireNonNull(groupID, "groupID");
            BiConsumer biConsumer = new PermissionSetValidator();
            biConsumer.accept(permissionsToAdd, "permissionsToAdd");
            biConsumer.accept(permissionsToRemove, "permissionsToRemove");
            Predicate predicate = new KnownPermissionFilter();
            // Permissions that Permission.valueOf does not recognise are dropped silently, after
            // the null checks. The audit log and persistence see only the filtered sets.
            permissionsToAdd = (Set)permissionsToAdd.stream().filter(predicate).collect(Collectors.toSet());
            permissionsToRemove = (Set)permissionsToRemove.stream().filter(predicate).collect(Collectors.toSet());
            awaitInitialization();
            UserGroupInfo updatedGroup;
            try
            {
                writeLock.@lock();
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                checkExists(userGroupInfo, groupID);
                checkNotDeactivated(groupID);
                GroupTypeDef groupTypeDef = getTypeDef(userGroupInfo.getType());
                if (groupTypeDef.isRestrictedBy(GroupTypeDef.GroupTypeRestrictions.PreventPermissionEditing))
                {
                    string text = java.lang.String.format("permissions of group with ID \"%s\" can not be edited due to definition of its type", new object[]
                    {
                        groupID
                    });
                    throw new IllegalArgumentException(text);
                }
                // Example: current {P1}, add {P1}, remove {} gives {P1} again, so nothing is
                // written or logged.
                HashSet newPermissions = new HashSet(userGroupInfo.getPermissions());
                newPermissions.addAll(permissionsToAdd);
                newPermissions.removeAll(permissionsToRemove);
                // The result is computed locally only to detect a no-op. If nothing changes, the
                // method returns with no write, event or log entry.
                if (newPermissions.equals(userGroupInfo.getPermissions()))
                {
                    return;
                }
                // Persistence receives the requested additions and removals as keys, not the
                // computed set.
                Set set = (Set)permissionsToAdd.stream().map(new PermissionKeyGetter()).collect(Collectors.toSet());
                Set set2 = (Set)permissionsToRemove.stream().map(new PermissionKeyGetter()).collect(Collectors.toSet());
                updatedGroup = persistence.updatePermissions(groupID, java.lang.System.currentTimeMillis(), set, set2);
                cache.put(groupID, updatedGroup);
                searchDataCache.groupUpdated(userGroupInfo, updatedGroup);
            }
            finally
            {
                writeLock.unlock();
            }
            eventDispatcher.dispatchEvent(new PermissionsUpdatedEvent(updatedGroup));
            // The logged sets are the filtered requests, so they may name permissions the group
            // already had, or removals of permissions it never had.
            if (permissionsToAdd.size() > 0)
            {
                eventLog.log(UsersAndGroupsEventLog.GroupPermissionsAdded, groupID, updatedGroup.getDisplayName(), new object[]
                {
                    permissionsToAdd
                });
            }
            if (permissionsToRemove.size() > 0)
            {
                eventLog.log(UsersAndGroupsEventLog.GroupPermissionsRemoved, groupID, updatedGroup.getDisplayName(), new object[]
                {
                    permissionsToRemove
                });
            }
        }

        /// <summary>
        /// Each removal is a separate updateGroupMembers call with its own event and audit entry.
        /// This method keeps the write lock across all of them.
        /// </summary>
        public override void removeUserFromAllGroups(GUID userAccountID)
        {
            requireNonNull(userAccountID, "userAccountID");
            awaitInitialization();
            try
            {
                writeLock.@lock();
                // Only direct memberships are found. Memberships in authentication groups come
                // from the provider and are not touched.
                Set set = getGroupIDsWithMember(userAccountID);
                Iterator iterator = set.iterator();
                while (iterator.hasNext())
                {
                    GUID groupID = (GUID)iterator.next();
                    // An empty array is passed on. Whatever the persistence makes of an empty type
                    // set decides what is removed.
                    removeUserFromGroup(userAccountID, groupID, new MembershipType[0]);
                }
            }
            finally
            {
                writeLock.unlock();
            }
        }

        /// <summary>
        /// Unlike the other queries, this does not call awaitInitialization. It takes only the read
        /// lock.
        /// </summary>
        public override Map getAllGroupDisplayNames()
        {
            try
            {
                readLock.@lock();
                // The display names are passed together with the cache modification count.
                return DisplayableMapCache.getMap(cache.valuesFromGlobalMap(), this, cache.getModificationCount());
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// Active groups only. Authentication groups in the result carry provider members.
        /// </summary>
        public override Set getAllGroups()
        {
            return findAllGroups(false);
        }

        public override Set getAllGroupsIncludingDeactivated()
        {
            return findAllGroups(true);
        }

        public override Set getGroups(GroupType groupType)
        {
            return findGroupsOfType(groupType, false);
        }

        public override Set getGroupsIncludingDeactivated(GroupType groupType)
        {
            return findGroupsOfType(groupType, true);
        }

        /// <summary>
        /// Direct and provider memberships, plus the all-users group whenever it is cached.
        /// </summary>
        public override Set getGroupsForUser(GUID userAccountID)
        {
            return findGroupsForUser(userAccountID, false);
        }

        public override Set getGroupsForUserIncludingDeactivated(GUID userAccountID)
        {
            return findGroupsForUser(userAccountID, true);
        }

        /// <summary>
        /// Returns null when no group with this ID is cached. Deactivated groups are returned too.
        /// </summary>
        public override UserGroupInfo getGroup(GUID groupID)
        {
            requireNonNull(groupID, "groupID");
            awaitInitialization();
            try
            {
                readLock.@lock();
                UserGroupInfo userGroupInfo = (UserGroupInfo)cache.get(groupID);
                if (userGroupInfo != null && userGroupInfo.isAuthenticationGroup())
                {
                    return withAuthGroupMembers(userGroupInfo);
                }
                return userGroupInfo;
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// The type check and restriction run before waiting for init. null is returned when no
        /// group has this name and type.
        /// </summary>
        public override UserGroupInfo getGroup(string groupName, GroupType groupType)
        {
            requireNonNull(groupType, "groupType");
            GroupTypeDef groupTypeDef = getTypeDef(groupType);
            // Lookup by name returns at most one match, so it is refused for types where names
            // need not be unique.
            if (groupTypeDef.allowsNonUniqueNames())
            {
                throw new UnsupportedOperationException("this method does not work with groups of types that allow nonUnique names");
            }
            awaitInitialization();
            try
            {
                readLock.@lock();
                return lookupGroup(groupName, groupType);
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// Returns names only, collected under the read lock after initialization.
        /// </summary>
        public override Set getNamesOfAuthGroupsWithPermissions()
        {
            awaitInitialization();
            try
            {
                readLock.@lock();
                HashSet hashSet = new HashSet();
                forEachGroup(new AuthGroupWithPermissionsCollector(hashSet));
                return hashSet;
            }
            finally
            {
                readLock.unlock();
            }
        }

        public override void unregisterListener(UserGroupEventListener listener)
        {
            eventDispatcher.unregisterListener(listener);
        }

        /// <summary>
        /// Returns the unmodifiable list stored by init without copying it, and null before init.
        /// </summary>
        public override List getAllFields()
        {
            return groupFields;
        }

        /// <summary>
        /// A linear scan. null is returned when no key matches, including when fieldKey is null,
        /// since equalsIgnoreCase returns false for null.
        /// </summary>
        public override UserGroupField getField(string fieldKey)
        {
            Iterator iterator = groupFields.iterator();
            while (iterator.hasNext())
            {
                UserGroupField field = (UserGroupField)iterator.next();
                // Field keys match case-insensitively, so "GroupName" finds a field registered as
                // "groupname".
                if (java.lang.String.instancehelper_equalsIgnoreCase(field.getKey(), fieldKey))
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// All argument checks run before waiting. The search runs under the read lock, so no write
        /// method of this class can change groups during it.
        /// </summary>
        public override SearchResult search(string phrase, List additionalExpressions, List boostingExpressions, int maxResults, SearchID searchID)
        {
            if (phrase == null)
            {
                throw new IllegalArgumentException("phrase must not be null");
            }
            if (additionalExpressions == null)
            {
                throw new IllegalArgumentException("list of additional expressions must not be null");
            }
            if (boostingExpressions == null)
            {
                throw new IllegalArgumentException("list of boosting expressions must not be null");
            }
            // Zero or negative result limits are rejected before waiting for initialization.
            if (maxResults <= 0)
            {
                throw new IllegalArgumentException("max number of search result entries must be greater than zero");
            }
            awaitInitialization();
            try
            {
                readLock.@lock();
                return getInitializedSearchEngine().search(phrase, additionalExpressions, boostingExpressions, maxResults, searchID);
            }
            finally
            {
                readLock.unlock();
            }
        }

        /// <summary>
        /// Waits for init but takes no lock. Callers then use the engine directly.
        /// </summary>
        public override IndexSearchEngine getSearchEngine()
        {
            return getInitializedSearchEngine().getSearchEngine();
        }

        /// <summary>
        /// Readers and writers are blocked while the cache is reloaded. Predefined groups recreated
        /// here produce audit entries but no listener events.
        /// </summary>
        public override void hardReset()
        {
            // This only does anything for file-system persistence. It does not wait for
            // initialization.
            if (!(persistence is FileSystemUserGroupPersistence))
            {
                return;
            }
            try
            {
                writeLock.@lock();
                // The cache is rebuilt from persistence under the write lock, and missing
                // predefined groups are recreated. Readers never see the emptied cache.
                cache.clear();
                loadGroups();
                createMissingPredefinedGroups();
                // Re-indexing goes through the recovery-enabled instance and runs asynchronously,
                // so it may finish after the lock is released.
                UserGroupManager.getRecoveryEnabledInstance().getSearchEngine().reIndexAsync();
            }
            finally
            {
                writeLock.unlock();
            }
        }

        /// <summary>
        /// Four lowercase keys. Two of them, groupname and grouptype, are the index fields that
        /// ensurePredefinedGroupsIndexed searches.
        /// </summary>
        static BaseUserGroupManager()
        {
            reservedFieldKeys = Collections.unmodifiableList(Arrays.asList(new string[]
            {
                "groupname",
                "grouptype",
                "memberid",
                "permissions"
            }));
        }

        /// <summary>
        /// Exposes the same unmodifiable list as reservedFieldKeys.
        /// </summary>
        public static List RESERVED_FIELD_KEYS
        {
            get
            {
                return reservedFieldKeys;
            }
        }

        /// <summary>
        /// The background loader started by init. It reaches the manager's private members directly
        /// through the manager reference.
        /// </summary>
        internal class InitThread : java.lang.Thread
        {
            private readonly BaseUserGroupManager manager;

            internal InitThread(BaseUserGroupManager manager, string name)
                : base(name)
            {
                this.manager = manager;
            }

            public override void run()
            {
                bool initialized = false;
                try
                {
                    while (!initialized)
                    {
                        try
                        {
                            // The order matters. Groups must be in the cache before missing
                            // predefined groups are detected by key. The search engine is
                            // initialised from searchDataCache only after predefined groups have
                            // been added to it, and the index check comes last.
                            manager.loadGroups();
                            // Predefined groups saved in a failed attempt stay in persistence, so
                            // the next loadGroups finds them and they are not created twice.
                            manager.createMissingPredefinedGroups();
                            manager.searchEngine.init(manager.searchDataCache);
                            manager.ensurePredefinedGroupsIndexed();
                            initialized = true;
                        }
                        catch (System.Exception ex)
                        {
                            // Any exception, including one with no Java counterpart, is logged as
                            // fatal before the retry wait.
                            System.Exception throwable = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                            LogManager.getApplicationLogger().fatal(throwable);
                            try
                            {
                                // Initialization is retried every 30 seconds for as long as it
                                // keeps failing. An interrupt during the wait only shortens that
                                // wait; it does not stop the retries.
                                java.lang.Thread.sleep(30000L);
                            }
                            catch (InterruptedException)
                            {
                            }
                            // A failed attempt may have half-filled the cache, so it is emptied
                            // before the next try. Each retry then loads from persistence into an
                            // empty cache.
                            manager.cache.clear();
                        }
                    }
                }
                finally
                {
                    // The latch is released only here, so every caller of awaitInitialization
                    // blocks until the retry loop above has succeeded once. The loop only ends on
                    // success, because every failure inside it is caught and retried.
                    manager.initLatch.countDown();
                }
                // The node synchronizer is registered only after initialization completes, so it
                // never sees a partially loaded cache.
                UserGroupNodeSynchronizer userGroupNodeSynchronizer = new UserGroupNodeSynchronizer(manager.persistence, manager.cache);
                // The same synchronizer object listens both to this manager's events and to global
                // persistence events, and shares the manager's cache.
                manager.eventDispatcher.registerListener(userGroupNodeSynchronizer);
                Persistence.getInstance().registerListener(userGroupNodeSynchronizer);
            }
        }

        /// <summary>
        /// Default audit writer, which forwards each entry to the log constant's own log method.
        /// </summary>
        private sealed class EventLogWriter : UsersAndGroupsEventLogWrapper
        {
            public void log(UsersAndGroupsEventLog logMsgConst, GUID resultID, string resultName, object[] additionalInfos)
            {
                logMsgConst.log(resultID, resultName, additionalInfos);
            }
        }

        /// <summary>
        /// Discards every entry. disableLoggingEvents installs it.
        /// </summary>
        private sealed class SilentEventLogWrapper : UsersAndGroupsEventLogWrapper
        {
            public void log(UsersAndGroupsEventLog logMsgConst, GUID resultID, string resultName, object[] additionalInfos)
            {
            }
        }

        /// <summary>
        /// Maps a predefined group to its type for the missing-type check in init.
        /// </summary>
        private sealed class PredefinedGroupTypeGetter : Function
        {
            public object apply(object t)
            {
                return ((PredefinedUserGroup)t).getType();
            }

            /// <summary>
            /// compose and andThen in these adaptors forward to the interface's default methods.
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

        /// <summary>
        /// Maps a type definition to its GroupType, giving the defined types that init subtracts.
        /// </summary>
        private sealed class TypeDefGroupTypeGetter : Function
        {
            public object apply(object t)
            {
                return ((GroupTypeDef)t).getGroupType();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Maps a missing type to its name for the error message.
        /// </summary>
        private sealed class GroupTypeNameGetter : Function
        {
            public object apply(object t)
            {
                return ((GroupType)t).getName();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Joins two names with a comma. init uses it as the reduce step.
        /// </summary>
        private sealed class CommaJoiner : BinaryOperator
        {
            public object apply(object t, object u)
            {
                return joinWithComma((string)t, (string)u);
            }

            public BiFunction andThen(Function after)
            {
                return BiFunction.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Maps a predefined group to its key. distinct on these keys reveals duplicates in init.
        /// </summary>
        private sealed class PredefinedGroupKeyGetter : Function
        {
            public object apply(object t)
            {
                return ((PredefinedUserGroup)t).getGroupKey();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class PredefinedGroupKeyTextGetter : Function
        {
            public object apply(object t)
            {
                return groupKeyText((PredefinedUserGroup)t);
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Puts each type definition into the map being built by init, keyed by type name.
        /// </summary>
        private sealed class TypeDefRegistrar : Consumer
        {
            private readonly Map typeDefs;

            internal TypeDefRegistrar(Map typeDefs)
            {
                this.typeDefs = typeDefs;
            }

            public void accept(object t)
            {
                registerTypeDef(typeDefs, (GroupTypeDef)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Dispatched once per listener. Each call tells that listener about the created group.
        /// </summary>
        private sealed class GroupCreatedEvent : Consumer
        {
            private readonly UserGroupInfo group;

            internal GroupCreatedEvent(UserGroupInfo group)
            {
                this.group = group;
            }

            public void accept(object t)
            {
                notifyCreated(group, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Wraps a reason into the "can not be created" message for a given name and type.
        /// </summary>
        private sealed class CreationMessageFactory : Function
        {
            private readonly string groupName;

            private readonly GroupTypeDef typeDef;

            internal CreationMessageFactory(string groupName, GroupTypeDef typeDef)
            {
                this.groupName = groupName;
                this.typeDef = typeDef;
            }

            public object apply(object t)
            {
                return creationErrorMessage(groupName, typeDef, (string)t);
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Unwraps a cache map entry to its group, used to snapshot all groups for tree operations.
        /// </summary>
        private sealed class EntryValueGetter : Function
        {
            public object apply(object t)
            {
                return (UserGroupInfo)((Map.Entry)t).getValue();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Wraps a reason into the "can not be associated with specified parent group" message for
        /// a move.
        /// </summary>
        private sealed class ParentMessageFactory : Function
        {
            private readonly UserGroupInfo group;

            private readonly string typeName;

            internal ParentMessageFactory(UserGroupInfo group, string typeName)
            {
                this.group = group;
                this.typeName = typeName;
            }

            public object apply(object t)
            {
                return parentErrorMessage(group, typeName, (string)t);
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Binds a type's level limit and message factory so checkParentGroup can test each level
        /// in one call.
        /// </summary>
        private sealed class TreeLevelChecker : Consumer
        {
            private readonly int maxTreeLevel;

            private readonly Function messageFactory;

            internal TreeLevelChecker(int maxTreeLevel, Function messageFactory)
            {
                this.maxTreeLevel = maxTreeLevel;
                this.messageFactory = messageFactory;
            }

            public void accept(object t)
            {
                checkTreeLevel(maxTreeLevel, messageFactory, (Integer)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class ParentChangedEvent : Consumer
        {
            private readonly UserGroupInfo group;

            internal ParentChangedEvent(UserGroupInfo group)
            {
                this.group = group;
            }

            public void accept(object t)
            {
                notifyParentChanged(group, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class GroupsDeletedEvent : Consumer
        {
            private readonly List groups;

            internal GroupsDeletedEvent(List groups)
            {
                this.groups = groups;
            }

            public void accept(object t)
            {
                notifyAllDeleted(groups, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Shares deleteGroup's result list, so each successful delete is visible to its finally
        /// block.
        /// </summary>
        private sealed class GroupDeleter : Consumer
        {
            private readonly BaseUserGroupManager manager;

            private readonly List deletedGroups;

            internal GroupDeleter(BaseUserGroupManager manager, List deletedGroups)
            {
                this.manager = manager;
                this.deletedGroups = deletedGroups;
            }

            public void accept(object t)
            {
                manager.deleteSingleGroup(deletedGroups, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class GroupsDeactivatedEvent : Consumer
        {
            private readonly List groups;

            internal GroupsDeactivatedEvent(List groups)
            {
                this.groups = groups;
            }

            public void accept(object t)
            {
                notifyAllDeactivated(groups, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Shares deactivateGroup's result list, and passes the same removeMembershipData flag for
        /// every group.
        /// </summary>
        private sealed class GroupDeactivator : Consumer
        {
            private readonly BaseUserGroupManager manager;

            private readonly bool removeMembershipData;

            private readonly List deactivatedGroups;

            internal GroupDeactivator(BaseUserGroupManager manager, bool removeMembershipData, List deactivatedGroups)
            {
                this.manager = manager;
                this.removeMembershipData = removeMembershipData;
                this.deactivatedGroups = deactivatedGroups;
            }

            public void accept(object t)
            {
                manager.deactivateSingleGroup(removeMembershipData, deactivatedGroups, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class GroupRenamedEvent : Consumer
        {
            private readonly UserGroupInfo oldGroup;

            private readonly UserGroupInfo renamedGroup;

            internal GroupRenamedEvent(UserGroupInfo oldGroup, UserGroupInfo renamedGroup)
            {
                this.oldGroup = oldGroup;
                this.renamedGroup = renamedGroup;
            }

            public void accept(object t)
            {
                notifyRenamed(oldGroup, renamedGroup, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class GroupDataUpdatedEvent : Consumer
        {
            private readonly UserGroupInfo group;

            internal GroupDataUpdatedEvent(UserGroupInfo group)
            {
                this.group = group;
            }

            public void accept(object t)
            {
                notifyDataUpdated(group, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class MembersUpdatedEvent : Consumer
        {
            private readonly UserGroupInfo group;

            internal MembersUpdatedEvent(UserGroupInfo group)
            {
                this.group = group;
            }

            public void accept(object t)
            {
                notifyMembersUpdated(group, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Lets updateGroupPermissions run the same null checks on both sets under different names.
        /// </summary>
        private sealed class PermissionSetValidator : BiConsumer
        {
            public void accept(object t, object u)
            {
                validatePermissionSet((Set)t, (string)u);
            }

            public BiConsumer andThen(BiConsumer after)
            {
                return BiConsumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Keeps only permissions whose key Permission.valueOf accepts.
        /// </summary>
        private sealed class KnownPermissionFilter : Predicate
        {
            public bool test(object t)
            {
                return isKnownPermission((Permission)t);
            }

            public Predicate @and(Predicate other)
            {
                return Predicate.__DefaultMethods.@and(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            public Predicate @or(Predicate other)
            {
                return Predicate.__DefaultMethods.@or(this, other);
            }
        }

        /// <summary>
        /// Maps a permission to the key that persistence stores.
        /// </summary>
        private sealed class PermissionKeyGetter : Function
        {
            public object apply(object t)
            {
                return ((Permission)t).getKey();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        private sealed class PermissionsUpdatedEvent : Consumer
        {
            private readonly UserGroupInfo group;

            internal PermissionsUpdatedEvent(UserGroupInfo group)
            {
                this.group = group;
            }

            public void accept(object t)
            {
                notifyPermissionsUpdated(group, (UserGroupEventListener)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Splits groups into authentication groups and others in one scan for findAllGroups.
        /// </summary>
        private sealed class GroupSorter : Consumer
        {
            private readonly bool includeDeactivated;

            private readonly Set authGroups;

            private readonly Set otherGroups;

            internal GroupSorter(bool includeDeactivated, Set authGroups, Set otherGroups)
            {
                this.includeDeactivated = includeDeactivated;
                this.authGroups = authGroups;
                this.otherGroups = otherGroups;
            }

            public void accept(object t)
            {
                sortGroup(includeDeactivated, authGroups, otherGroups, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Replaces an authentication group with a copy holding provider members.
        /// </summary>
        private sealed class AuthMembersResolver : Function
        {
            private readonly BaseUserGroupManager manager;

            internal AuthMembersResolver(BaseUserGroupManager manager)
            {
                this.manager = manager;
            }

            public object apply(object t)
            {
                return manager.withAuthGroupMembers((UserGroupInfo)t);
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Collects groups of one type, honouring includeDeactivated.
        /// </summary>
        private sealed class TypeCollector : Consumer
        {
            private readonly GroupType groupType;

            private readonly bool includeDeactivated;

            private readonly Set groups;

            internal TypeCollector(GroupType groupType, bool includeDeactivated, Set groups)
            {
                this.groupType = groupType;
                this.includeDeactivated = includeDeactivated;
                this.groups = groups;
            }

            public void accept(object t)
            {
                collectIfOfType(groupType, includeDeactivated, groups, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Collects the IDs of groups that list the given member directly.
        /// </summary>
        private sealed class MembershipCollector : Consumer
        {
            private readonly GUID memberID;

            private readonly Set groupIDs;

            internal MembershipCollector(GUID memberID, Set groupIDs)
            {
                this.memberID = memberID;
                this.groupIDs = groupIDs;
            }

            public void accept(object t)
            {
                collectIfMember(memberID, groupIDs, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Turns a provider group name into an authentication group key.
        /// </summary>
        private sealed class AuthGroupKeyFactory : Function
        {
            public object apply(object t)
            {
                return authGroupKey((string)t);
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Collects the IDs of cached groups whose key is in the given set.
        /// </summary>
        private sealed class KeyMatchCollector : Consumer
        {
            private readonly Set groupKeys;

            private readonly Set groupIDs;

            internal KeyMatchCollector(Set groupKeys, Set groupIDs)
            {
                this.groupKeys = groupKeys;
                this.groupIDs = groupIDs;
            }

            public void accept(object t)
            {
                collectIfKeyContained(groupKeys, groupIDs, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Collects the names of authentication groups that carry permissions.
        /// </summary>
        private sealed class AuthGroupWithPermissionsCollector : Consumer
        {
            private readonly Set names;

            internal AuthGroupWithPermissionsCollector(Set names)
            {
                this.names = names;
            }

            public void accept(object t)
            {
                collectAuthGroupWithPermissions(names, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Notifies one listener about each deactivated group in turn.
        /// </summary>
        private sealed class DeactivatedNotifier : Consumer
        {
            private readonly UserGroupEventListener listener;

            internal DeactivatedNotifier(UserGroupEventListener listener)
            {
                this.listener = listener;
            }

            public void accept(object t)
            {
                notifyDeactivated(listener, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Notifies one listener about each deleted group in turn.
        /// </summary>
        private sealed class DeletedNotifier : Consumer
        {
            private readonly UserGroupEventListener listener;

            internal DeletedNotifier(UserGroupEventListener listener)
            {
                this.listener = listener;
            }

            public void accept(object t)
            {
                notifyDeleted(listener, (UserGroupInfo)t);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }
    }
}
