/*
 * Declares the abstract operations for group lookup, membership, permissions, fields and search,
 * plus the static access to two process-wide managers, a default one and a recovery-enabled one.
 * getInstance and getRecoveryEnabledInstance first run a one-time plugin lookup, then read the
 * nested InstanceHolder, whose static initializer builds both managers on first access according
 * to help-center and recovery configuration. The static constructor creates one shared
 * SearchIndexVeto, which factory-built managers receive. It also creates a SearchIndexVetoPower
 * holding a runnable that forces both instances to be built.
 */
using cytanor.config;
using cytanor.id;
using cytanor.plugin;
using cytanor.search;
using cytanor.search.command;
using cytanor.search.index;
using cytanor.search.veto;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.usersandgroups.api.groups {
	
	public abstract class UserGroupManager : Object
	{
		/// <summary>
		/// Once set, later ensureFactoriesLoaded calls skip the plugin lookup.
		/// </summary>
		private static bool factoriesLoaded;

		private static SearchIndexVeto searchIndexVeto;

		private static SearchIndexVetoPower vetoPower;

		public virtual UserGroupInfo getGroup(UserGroupKey groupKey) {
		    return getGroup(groupKey.getName(), groupKey.getType());
		}

		public static UserGroupManager getInstance() {
		    ensureFactoriesLoaded();
		    return UserGroupManager.InstanceHolder.getDefaultInstance();
		}

		public static UserGroupManager getRecoveryEnabledInstance() {
		    ensureFactoriesLoaded();
		    return UserGroupManager.InstanceHolder.getRecoveryEnabledInstance();
		}

		private static void ensureFactoriesLoaded() {
		    if (UserGroupManager.factoriesLoaded) {
		        return;
		    }
		    // The returned factory is not used here. The call happens before InstanceHolder is
		    // first touched, so it comes before any manager is created.
		    ServerPluginManager.getInstance().getOptionalInstance(ClassLiteral<UserManagerFactory>.Value);
		    UserGroupManager.factoriesLoaded = true;
		}

		private static void initInstances() {
		    // Touching both accessors forces InstanceHolder's static initializer to run, so both
		    // managers exist afterwards. InitInstancesRunnable calls this.
		    getInstance();
		    getRecoveryEnabledInstance();
		}

		/// <summary>
		/// Builds the path recursively from the topmost ancestor down. For example, group C with
		/// parent B and B with parent A gives "A \ B \ C". The walk stops at a group with no parent
		/// ID or whose parent cannot be found.
		/// </summary>
		public virtual string getFullDisplayName(UserGroupInfo groupInfo) {
		    GUID guid = groupInfo.getParentID();
		    UserGroupInfo group = ((guid != null) ? getGroup(guid) : default(UserGroupInfo));
		    if (group == null) {
		        return groupInfo.getDisplayName();
		    }
		    return new StringBuilder().append(getFullDisplayName(group)).append(" \\ ").append(groupInfo.getDisplayName()).toString();
		}

		public UserGroupManager() {
		}

		public static SearchIndexVetoPower getVetoPower() {
		    return UserGroupManager.vetoPower;
		}

		public virtual int getIndexCount() {
		    IndexSearchEngine searchEngine = getSearchEngine();
		    // Counts index entries under the "groupname" tag of whatever engine the subclass
		    // supplies.
		    return searchEngine.getIndexCount(searchEngine.getTag("groupname"));
		}

		public virtual void hardReset() {
		    // The default has no reset; only subclasses that override this support it.
		    throw new UnsupportedOperationException();
		}

		internal static SearchIndexVeto getSearchIndexVeto() {
		    return UserGroupManager.searchIndexVeto;
		}

		static UserGroupManager() {
		    // The veto must exist before vetoPower, because vetoPower is built around it.
		    UserGroupManager.searchIndexVeto = new SearchIndexVeto("User Group Search Index");
		    UserGroupManager.vetoPower = new SearchIndexVetoPower(UserGroupManager.searchIndexVeto, new InitInstancesRunnable());
		}

		public abstract UserGroupInfo getGroup(GUID guid);

		public abstract IndexSearchEngine getSearchEngine();

		public abstract UserGroupInfo getGroup(string name, GroupType type);

		public abstract GUID createGroup(string name, GroupType type, MutableUserGroupData initialData);

		public abstract GUID createGroup(GUID id, string name, GroupType type, MutableUserGroupData initialData);

		public abstract void setParentGroup(GUID groupID, GUID parentID);

		public abstract void updateGroupMembers(GUID guid, Map addMembers, Map removeMembers);

		public abstract void updateUserGroupMembership(GUID guid, Map addMembers, Map removeMembers);

		public abstract void updateGroupPermissions(GUID guid, Set addPermissions, Set removePermissions);

		public abstract void deleteGroup(GUID guid);

		public abstract void deactivateGroup(GUID guid, bool deactivated);

		public abstract void renameGroup(GUID guid, string newName);

		public abstract void removeUserFromGroup(GUID userID, GUID groupID, params MembershipType[] excludedMemberships);

		public abstract void addUserToGroup(GUID userID, GUID groupID, params MembershipType[] membershipTypes);

		public abstract void updateGroupData(GUID guid, MutableUserGroupData data);

		public abstract void removeUserFromAllGroups(GUID guid);

		public abstract Map getAllGroupDisplayNames();

		public abstract Set getNamesOfAuthGroupsWithPermissions();

		public abstract Set getAllGroups();

		public abstract Set getAllGroupsIncludingDeactivated();

		public abstract Set getGroupsIncludingDeactivated(GroupType groupType);

		public abstract Set getGroupsForUserIncludingDeactivated(GUID guid);

		public abstract List getAllFields();

		public abstract SearchResult search(string query, List filters, List onlyMatchesParameter, int maxResults, SearchID identifier);

		public abstract UserGroupField getField(string fieldName);

		public abstract void registerListener(UserGroupEventListener listener);

		public abstract void unregisterListener(UserGroupEventListener listener);

		public abstract Set getGroups(GroupType groupType);

		public abstract Set getGroupsForUser(GUID user);

		internal class InstanceHolder : Object
		{
			private static UserGroupManager defaultInstance;

			private static UserGroupManager recoveryEnabledInstance;

			internal static UserGroupManager getDefaultInstance() {
			    return defaultInstance;
			}

			internal static UserGroupManager getRecoveryEnabledInstance() {
			    return recoveryEnabledInstance;
			}

			/// <summary>
			/// Help-center mode: the default is a base manager and the recovery instance is that
			/// same object. Recovery mode: the recovery instance comes from the factory with
			/// recovery on, and the default is a base manager. Otherwise: the default comes from
			/// the factory and the recovery instance is that same object. Returning defaultInstance
			/// relies on it having been assigned first.
			/// </summary>
			private static UserGroupManager createManager(bool recoveryEnabled) {
			    if (ConfigurationManager.isHelpCenterMode()) {
			        if (!recoveryEnabled) {
			            return createBaseManager();
			        }
			        return defaultInstance;
			    }
			    if (ConfigurationManager.isRecoveryMode()) {
			        if (recoveryEnabled) {
			            return createFromFactory(recoveryEnabled);
			        }
			        return createBaseManager();
			    }
			    if (!recoveryEnabled) {
			        return createFromFactory(recoveryEnabled);
			    }
			    return defaultInstance;
			}

			private static UserGroupManager createFromFactory(bool recoveryEnabled) {
			    UserGroupManagerFactory userGroupManagerFactory = (UserGroupManagerFactory)ServerPluginManager.getInstance().getOptionalInstance(ClassLiteral<UserGroupManagerFactory>.Value);
			    if (userGroupManagerFactory == null) {
			        // Falls back to the base factory when no plugin supplies a
			        // UserGroupManagerFactory.
			        userGroupManagerFactory = new BaseUserGroupManagerFactory();
			    }
			    return userGroupManagerFactory.createManager(recoveryEnabled, UserGroupManager.getSearchIndexVeto());
			}

			private static UserGroupManager createBaseManager() {
			    UserGroupManagerFactory userGroupManagerFactory = new BaseUserGroupManagerFactory();
			    // Base managers get recovery off and no search index veto, unlike factory-built
			    // ones.
			    return userGroupManagerFactory.createManager(false, null);
			}

			static InstanceHolder() {
			    // Must run before the next line, since createManager(true) may return
			    // defaultInstance and would get null otherwise.
			    defaultInstance = createManager(false);
			    recoveryEnabledInstance = createManager(true);
			}
		}

		/// <summary>
		/// Handed to SearchIndexVetoPower in the static constructor; when run, it builds both
		/// manager instances through initInstances.
		/// </summary>
		private sealed class InitInstancesRunnable : Runnable
		{
			internal InitInstancesRunnable() {
			}

			public void run() {
			    UserGroupManager.initInstances();
			}
		}
	}
}
