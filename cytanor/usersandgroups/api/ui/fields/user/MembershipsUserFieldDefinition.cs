/*
 * Shows a user's group memberships as one field and saves edits to them, limited to a set of group
 * types. An instance covers either one given group type or, when built with the plugin manager,
 * every group type that no other membership field of this class claims. initGroupTypes fills the
 * type list and its definitions lazily, on first use by getFieldValue, getGroupTypes, save or the
 * registered filter. getFieldValue turns the user's current groups into member entries with parent
 * and child trees. save turns submitted entries into add and remove requests on the update data,
 * one membership type at a time. Small nested classes wrap the private helpers as Java functional
 * objects.
 */
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.ui.fields.user {
	public partial class MembershipsUserFieldDefinition : cytanor.usersandgroups.api.ui.fields.user.UserFieldDefinition {
		/// <summary>
		/// Group types this field covers; null until initGroupTypes runs, which every public entry
		/// point checks for first.
		/// </summary>
		private java.util.ArrayList groupTypes;
		/// <summary>
		/// The single group type this field is limited to, or null for the "all other groups"
		/// variant, which makes initGroupTypes exclude types claimed by other membership fields
		/// instead.
		/// </summary>
		private cytanor.usersandgroups.api.groups.GroupType groupType;
		private string filter;
		public const string ALL_OTHER_GROUPS = "allOtherGroups";
		/// <summary>
		/// Type definitions matching groupTypes, set in the same initGroupTypes call; save and the
		/// filter iterate these, so they depend on initialization having run.
		/// </summary>
		private java.util.List groupTypeDefs;

		/// <summary>
		/// The field key passed to the base is fieldKey and groupKey joined by an underscore. For
		/// example, "members" and "general" give "members_general", so several membership fields
		/// can share a field key across groups.
		/// </summary>
		public MembershipsUserFieldDefinition(string groupKey, string fieldKey, cytanor.usersandgroups.api.groups.GroupType groupType, string filter, int prio) : base(groupKey, new java.lang.StringBuilder().append(fieldKey).append("_").append(groupKey).toString(), "fieldtype_members", prio) {
			this.groupType = groupType;
			this.filter = filter;
		}

		/// <summary>
		/// Builds the catch-all variant with no group type and the ALL_OTHER_GROUPS filter, and
		/// registers a search filter under that name that shares this instance's lazily computed
		/// types.
		/// </summary>
		public MembershipsUserFieldDefinition(string groupKey, string fieldKey, int prio, cytanor.plugin.ServerPluginManager spm) : this(groupKey, fieldKey, null, ALL_OTHER_GROUPS, prio) {
			this.groupTypes = null;
			spm.register(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.ui.filter.UserOrGroupFilter>.Value, new AllOtherGroupsFilter(this));
		}

		/// <summary>
		/// Synchronized so that concurrent callers do not interleave their rebuilds of the two
		/// lists, which are replaced as a pair.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void initGroupTypes() {
			this.groupTypes = new java.util.ArrayList();
			cytanor.plugin.ServerPluginManager pluginManager = cytanor.plugin.ServerPluginManager.getInstance();
			java.util.List fieldDefinitions = cytanor.plugin.DynamicExtensionManager.getInstance().get(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.ui.fields.FieldDefinition>.Value);
			// The order matters: non-membership fields are removed first, so the cast inside the
			// all-other-groups test only ever sees instances of this class. What remains are the
			// other, type-specific membership fields.
			fieldDefinitions.removeIf(new NotMembershipFieldPredicate());
			fieldDefinitions.removeIf(new AllOtherGroupsFieldPredicate());
			// Copied into a new list because the removeIf calls below change it.
			java.util.ArrayList typeDefs = new java.util.ArrayList(pluginManager.get(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.groups.GroupTypeDef>.Value));
			// A type-specific field keeps only its own type's definition. The catch-all field
			// keeps every definition not already covered by a remaining type-specific field.
			if (this.groupType != null) {
				((java.util.Collection)typeDefs).removeIf(new OtherGroupTypePredicate(this));
			} else {
				java.util.Iterator fieldIterator = fieldDefinitions.iterator();
				while (fieldIterator.hasNext()) {
					cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition = (cytanor.usersandgroups.api.ui.fields.FieldDefinition)fieldIterator.next();
					((java.util.Collection)typeDefs).removeIf(new HandledByFieldPredicate(fieldDefinition));
				}
			}
			this.groupTypeDefs = typeDefs;
			java.util.Iterator typeDefIterator = ((java.util.List)typeDefs).iterator();
			while (typeDefIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefIterator.next();
				// groupTypes ends up in the same order as groupTypeDefs.
				this.groupTypes.add(typeDef.getGroupType());
			}
		}

		/// <summary>
		/// Tells whether the user already holds groupId with the given membership type, so
		/// updateMemberships can skip an add request. The all-users group always counts as held. A
		/// group whose membership type set is null counts as not held. An empty set matches only a
		/// null membershipType. Otherwise the type must be in the set. Example: types {A} with
		/// membershipType A gives true; with null it gives false.
		/// </summary>
		private bool isAlreadyMember(cytanor.id.GUID userId, java.util.Set groups, cytanor.usersandgroups.api.groups.MembershipType membershipType, cytanor.id.GUID groupId) {
			if (cytanor.usersandgroups.UsersAndGroups.GROUPID_ALLUSERS.equals(groupId)) {
				return true;
			}
			java.util.Iterator groupIterator = groups.iterator();
			while (groupIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.UserGroupInfo group = (cytanor.usersandgroups.api.groups.UserGroupInfo)groupIterator.next();
				if (group.getID().equals(groupId)) {
					java.util.Set membershipTypes = group.getMembershipTypes(userId);
					if (membershipTypes == null) {
						// Group IDs are assumed unique, so the search stops at the first match
						// either way.
						break;
					}
					if (membershipTypes.isEmpty() && membershipType == null) {
						return true;
					}
					if (!membershipTypes.contains(membershipType)) {
						break;
					}
					return true;
				}
			}
			return false;
		}

		private bool isOtherGroupType(cytanor.usersandgroups.api.groups.GroupTypeDef typeDef) {
			return !this.groupType.equals(typeDef.getGroupType());
		}

		/// <summary>
		/// Builds one entry per group and membership type. The parent and child lists are shared by
		/// every entry made for the same group.
		/// </summary>
		private static void addMemberEntry(cytanor.usersandgroups.api.groups.UserGroupInfo group, java.util.function.BiConsumer restrictionApplier, java.util.ArrayList parents, java.util.ArrayList children, java.util.ArrayList entries, cytanor.usersandgroups.api.groups.MembershipType membershipType) {
			cytanor.usersandgroups.api.ui.fields.values.MemberEntry entry = cytanor.usersandgroups.api.ui.fields.values.MemberEntry.ofUserGroup(group, membershipType);
			restrictionApplier.accept(entry, group.getType());
			entry.setParents(parents);
			entry.setChildren(children);
			entries.add(entry);
		}

		/// <summary>
		/// Maps each parent group ID to the IDs of its direct children, over all groups. Groups
		/// without a parent only appear as values, never as keys.
		/// </summary>
		private java.util.HashMap buildChildMap(cytanor.usersandgroups.api.groups.UserGroupManager manager) {
			java.util.HashMap childMap = new java.util.HashMap();
			java.util.Set allGroups = manager.getAllGroups();
			java.util.Iterator groupIterator = allGroups.iterator();
			while (groupIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.UserGroupInfo group = (cytanor.usersandgroups.api.groups.UserGroupInfo)groupIterator.next();
				cytanor.id.GUID parentId = group.getParentID();
				if (parentId != null) {
					java.util.List childIds = (java.util.List)childMap.get(parentId);
					if (childIds == null) {
						childIds = new java.util.ArrayList();
						childMap.put(parentId, childIds);
					}
					childIds.add(group.getID());
				}
			}
			return childMap;
		}

		/// <summary>
		/// Walks up the parent chain and inserts at the front, so the result runs from root to
		/// direct parent. Example: C under B under A gives [A, B]. The walk stops at the first
		/// parent ID that does not resolve to a group.
		/// </summary>
		private java.util.ArrayList getParents(cytanor.usersandgroups.api.groups.UserGroupManager manager, cytanor.usersandgroups.api.groups.UserGroupInfo group) {
			java.util.ArrayList parents = new java.util.ArrayList();
			cytanor.id.GUID parentId = group.getParentID();
			while (true) {
				if (parentId == null) {
					break;
				}
				cytanor.usersandgroups.api.groups.UserGroupInfo parent = manager.getGroup(parentId);
				if (parent == null) {
					break;
				}
				parents.add(0, new cytanor.usersandgroups.api.ui.fields.values.MemberParent(parentId, parent.getDisplayName()));
				parentId = parent.getParentID();
			}
			return parents;
		}

		/// <summary>
		/// Only valid for instances of this class; callers remove other field types before using
		/// this.
		/// </summary>
		private static bool isAllOtherGroupsField(cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition) {
			return ALL_OTHER_GROUPS.Equals(((MembershipsUserFieldDefinition)fieldDefinition).getFilter());
		}

		private static bool isHandledByField(cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition, cytanor.usersandgroups.api.groups.GroupTypeDef typeDef) {
			return ((MembershipsUserFieldDefinition)fieldDefinition).getGroupTypes().contains(typeDef.getGroupType());
		}

		/// <summary>
		/// Records, for one group type and one membership type, which groups to add the user to and
		/// which to remove. Each selected ID the user does not already hold with this type goes
		/// into the add map. Each current group of the type that is not selected goes into the
		/// remove map. Example: current groups {G1, G2} and groupIds [G2, G3] give an add for G3
		/// and a removal for G1. A null groupIds selects nothing, so every current group of the
		/// type is removed.
		/// </summary>
		private void updateMemberships(cytanor.usersandgroups.api.user.UserAccount userAccount, string groupTypeName, cytanor.usersandgroups.api.ui.fields.UserUpdateData updateData, java.util.ArrayList groupIds, cytanor.usersandgroups.api.groups.MembershipType membershipType) {
			java.util.Map groupsToAdd = updateData.getGroupsToAddUserTo();
			java.util.Map groupsToRemove = updateData.getGroupsToRemoveUserFrom();
			// For a new user (null account) there are no current groups, so every selected ID
			// becomes an add.
			java.util.Set currentGroups = java.util.Collections.emptySet();
			if (userAccount != null) {
				currentGroups = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getGroupsForUser(userAccount.getID());
				// The current groups are filtered down to this group type only, so removals never
				// touch groups belonging to other fields.
				currentGroups.removeIf(new OtherGroupTypeNamePredicate(groupTypeName));
			}
			if (groupIds != null) {
				java.util.Iterator idIterator = groupIds.iterator();
				while (idIterator.hasNext()) {
					cytanor.id.GUID groupId = (cytanor.id.GUID)idIterator.next();
					if (userAccount != null && this.isAlreadyMember(userAccount.getID(), currentGroups, membershipType, groupId)) {
						continue;
					}
					java.util.Set addTypes = (java.util.Set)groupsToAdd.get(groupId);
					// The add and remove maps may already hold entries from earlier calls for
					// other membership types. The sets are created once per group and then
					// extended. With a null membership type, the group is entered with an empty
					// set.
					if (addTypes == null) {
						addTypes = new java.util.HashSet();
						groupsToAdd.put(groupId, addTypes);
					}
					if (membershipType != null) {
						addTypes.add(membershipType);
					}
				}
			}
			java.util.Iterator groupIterator = currentGroups.iterator();
			while (groupIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.UserGroupInfo group = (cytanor.usersandgroups.api.groups.UserGroupInfo)groupIterator.next();
				// A group is kept if it is selected for this membership type. Because
				// updateMemberships runs once per type, a group selected only under type A still
				// gets a type B removal during the B pass.
				if (groupIds != null && groupIds.contains(group.getID())) {
					continue;
				}
				java.util.Set removeTypes = (java.util.Set)groupsToRemove.get(group.getID());
				if (removeTypes == null) {
					removeTypes = new java.util.HashSet();
					groupsToRemove.put(group.getID(), removeTypes);
				}
				if (membershipType != null) {
					removeTypes.add(membershipType);
				}
			}
		}

		private static bool isOfOtherGroupType(string groupTypeName, cytanor.usersandgroups.api.groups.UserGroupInfo group) {
			return !groupTypeName.Equals(group.getType().getName());
		}

		/// <summary>
		/// Builds the descendant tree of a group by recursing through addChildren. A null map is
		/// built on demand, so standalone calls work, and the recursion reuses the map it was
		/// handed.
		/// </summary>
		private java.util.ArrayList getChildren(java.util.HashMap childMap, cytanor.usersandgroups.api.groups.UserGroupInfo group) {
			java.util.ArrayList children = new java.util.ArrayList();
			if (group != null) {
				if (childMap == null) {
					childMap = this.buildChildMap(cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance());
				}
				java.util.List childIds = (java.util.List)childMap.get(group.getID());
				if (childIds != null) {
					this.addChildren(childMap, children, childIds);
				}
			}
			return children;
		}

		/// <summary>
		/// Marks the entry as not editable when its group type definition carries the
		/// PreventMembershipEditing restriction. The lookup expects every group type to have a
		/// definition in the map.
		/// </summary>
		private static void applyEditRestriction(java.util.HashMap typeDefsByType, cytanor.usersandgroups.api.ui.fields.values.MemberEntry entry, cytanor.usersandgroups.api.groups.GroupType type) {
			cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefsByType.get(type);
			entry.setPreventEditing(typeDef.isRestrictedBy(cytanor.usersandgroups.api.groups.GroupTypeDef.GroupTypeRestrictions.PreventMembershipEditing));
		}

		/// <summary>
		/// For each child ID that resolves to a group, adds a child node and fills its children
		/// recursively. IDs with no matching group are skipped, along with their subtrees.
		/// </summary>
		private void addChildren(java.util.HashMap childMap, java.util.ArrayList children, java.util.List childIds) {
			cytanor.usersandgroups.api.groups.UserGroupManager manager = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance();
			java.util.Iterator idIterator = childIds.iterator();
			while (idIterator.hasNext()) {
				cytanor.id.GUID childId = (cytanor.id.GUID)idIterator.next();
				cytanor.usersandgroups.api.groups.UserGroupInfo child = manager.getGroup(childId);
				if (child != null) {
					cytanor.usersandgroups.api.ui.fields.values.MemberChild memberChild = new cytanor.usersandgroups.api.ui.fields.values.MemberChild(childId, child.getDisplayName());
					children.add(memberChild);
					memberChild.setChildren(this.getChildren(childMap, child));
				}
			}
		}

		private static void acceptMembershipType(java.util.function.Consumer consumer, cytanor.usersandgroups.api.groups.MembershipType membershipType) {
			consumer.accept(membershipType);
		}

		private static bool isNotMembershipField(cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition) {
			return !(fieldDefinition is MembershipsUserFieldDefinition);
		}

		/// <summary>
		/// Parses the stored value as a JSON array of MemberEntry objects into an ArrayList.
		/// </summary>
		public override java.util.List convertFromString(string value) {
			return (java.util.List)new cytanor.lib.json.Json().fromJson(value, new cytanor.lib.json.JsonParameterizedType(ikvm.@internal.ClassLiteral<java.util.ArrayList>.Value, new java.lang.reflect.Type[] { ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.ui.fields.values.MemberEntry>.Value }));
		}

		/// <summary>
		/// Collects the user's memberships in the field's group types as member entries. Parents
		/// and children are attached to each entry, and the edit restriction comes from the group's
		/// type definition.
		/// </summary>
		public override cytanor.usersandgroups.api.ui.fields.values.MembershipFieldValue getFieldValue(cytanor.usersandgroups.api.user.UserAccount userAccount) {
			if (this.groupTypes == null) {
				this.initGroupTypes();
			}
			java.util.HashMap typeDefsByType = new java.util.HashMap();
			// The restriction map uses every plugin type definition, not just this field's,
			// because the all-users entry below may belong to a type outside groupTypes.
			java.util.List typeDefs = cytanor.plugin.ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.groups.GroupTypeDef>.Value);
			java.util.Iterator typeDefIterator = typeDefs.iterator();
			while (typeDefIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefIterator.next();
				typeDefsByType.put(typeDef.getGroupType(), typeDef);
			}
			java.util.ArrayList entries = new java.util.ArrayList();
			cytanor.usersandgroups.api.groups.UserGroupManager manager = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance();
			java.util.function.BiConsumer restrictionApplier = new EditRestrictionConsumer(typeDefsByType);
			// The catch-all field always lists the all-users group first, even for a null account,
			// so its value is never empty.
			if (ALL_OTHER_GROUPS.Equals(this.filter)) {
				cytanor.usersandgroups.api.groups.UserGroupInfo allUsersGroup = manager.getGroup(cytanor.usersandgroups.UsersAndGroups.GROUP_ALLUSERS);
				cytanor.usersandgroups.api.ui.fields.values.MemberEntry allUsersEntry = cytanor.usersandgroups.api.ui.fields.values.MemberEntry.ofUserGroup(allUsersGroup);
				restrictionApplier.accept(allUsersEntry, allUsersGroup.getType());
				entries.add(allUsersEntry);
			}
			if (userAccount != null) {
				java.util.HashMap childMap = this.buildChildMap(manager);
				java.util.Set userGroups = manager.getGroupsForUser(userAccount.getID());
				java.util.Iterator groupIterator = userGroups.iterator();
				while (groupIterator.hasNext()) {
					cytanor.usersandgroups.api.groups.UserGroupInfo group = (cytanor.usersandgroups.api.groups.UserGroupInfo)groupIterator.next();
					if (!this.groupTypes.contains(group.getType())) {
						continue;
					}
					// All-users memberships are skipped here because the catch-all branch above
					// already added that group.
					if (cytanor.usersandgroups.UsersAndGroups.GROUPTYPE_ALLUSERS.equals(group.getType())) {
						continue;
					}
					java.util.ArrayList parents = this.getParents(manager, group);
					java.util.ArrayList children = this.getChildren(childMap, group);
					java.util.function.Consumer entryAdder = new MemberEntryConsumer(group, restrictionApplier, parents, children, entries);
					java.util.Set membershipTypes = group.getMembershipTypes(userAccount.getID());
					// A group held without any membership type yields one entry with a null type.
					// Otherwise there is one entry per membership type, so a group held as both A
					// and B appears twice.
					if (membershipTypes == null || membershipTypes.isEmpty()) {
						entryAdder.accept(null);
					} else {
						membershipTypes.stream().forEach(new MembershipTypeConsumer(entryAdder));
					}
				}
			}
			// The type names are passed along with the entries and the filter name. The preview
			// only shows the field when at least one entry exists.
			java.util.List typeNames = (java.util.List)this.groupTypes.stream().map(new GroupTypeNameFunction()).collect(java.util.stream.Collectors.toList());
			cytanor.usersandgroups.api.ui.fields.values.MembershipFieldValue fieldValue = new cytanor.usersandgroups.api.ui.fields.values.MembershipFieldValue(entries, this.filter, typeNames);
			fieldValue.setVisibleInPreview(!entries.isEmpty());
			return fieldValue;
		}

		public virtual string getFilter() {
			return this.filter;
		}

		/// <summary>
		/// Returns the live internal list after lazy initialization. Other membership fields read
		/// it during their own initGroupTypes.
		/// </summary>
		public virtual java.util.ArrayList getGroupTypes() {
			if (this.groupTypes == null) {
				this.initGroupTypes();
			}
			return this.groupTypes;
		}

		/// <summary>
		/// Applies the submitted entry list as the full desired state for every group type of this
		/// field. Entries are bucketed by group type name and membership type key, then
		/// updateMemberships runs once per membership type. A type with no membership types gets
		/// one pass with null.
		/// </summary>
		public override void save(cytanor.usersandgroups.api.user.UserAccount userAccount, cytanor.usersandgroups.api.ui.fields.UserUpdateData userGroupUpdateData, object value) {
			if (this.groupTypes == null) {
				this.initGroupTypes();
			}
			java.util.List memberEntries = (java.util.List)value;
			// A bucket is made in advance for every group type and membership key the field
			// covers. Types with no submitted entries therefore get an empty list, not null, and
			// all their current groups are removed.
			java.util.HashMap idsByGroupType = new java.util.HashMap();
			java.util.Iterator typeDefIterator = this.groupTypeDefs.iterator();
			while (typeDefIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefIterator.next();
				string typeName = typeDef.getGroupType().getName();
				java.util.HashMap idsByMembershipType = new java.util.HashMap();
				idsByGroupType.put(typeName, idsByMembershipType);
				java.util.Set membershipTypes = typeDef.getMembershipTypes();
				if (membershipTypes.isEmpty()) {
					// Group types without membership types get a single bucket under this key; the
					// fallback call below reads the same key.
					idsByMembershipType.put("", new java.util.ArrayList());
				} else {
					java.util.Iterator membershipIterator = membershipTypes.iterator();
					while (membershipIterator.hasNext()) {
						cytanor.usersandgroups.api.groups.MembershipType membershipType = (cytanor.usersandgroups.api.groups.MembershipType)membershipIterator.next();
						idsByMembershipType.put(membershipType.getKey(), new java.util.ArrayList());
					}
				}
			}
			java.util.Iterator entryIterator = memberEntries.iterator();
			while (entryIterator.hasNext()) {
				cytanor.usersandgroups.api.ui.fields.values.MemberEntry memberEntry = (cytanor.usersandgroups.api.ui.fields.values.MemberEntry)entryIterator.next();
				// Each entry's group key and membership type must name a bucket created above;
				// entries for uncovered types have no bucket to land in.
				java.util.Map idsForGroupType = (java.util.Map)idsByGroupType.get(memberEntry.getMembershipGroupKey());
				java.util.ArrayList ids = (java.util.ArrayList)idsForGroupType.get(memberEntry.getMembershipType());
				ids.add(memberEntry.getGuid());
			}
			java.util.HashMap typeDefsByName = new java.util.HashMap();
			java.util.List allTypeDefs = cytanor.plugin.ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.groups.GroupTypeDef>.Value);
			java.util.Iterator allTypeDefIterator = allTypeDefs.iterator();
			while (allTypeDefIterator.hasNext()) {
				cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)allTypeDefIterator.next();
				typeDefsByName.put(typeDef.getGroupType().getName(), typeDef);
			}
			java.util.Iterator groupTypeIterator = ((java.util.Map)idsByGroupType).entrySet().iterator();
			while (groupTypeIterator.hasNext()) {
				java.util.Map.Entry groupTypeEntry = (java.util.Map.Entry)groupTypeIterator.next();
				string typeName = (string)groupTypeEntry.getKey();
				// The all-users type is never saved, matching isAlreadyMember, which treats that
				// group as always held.
				if (cytanor.usersandgroups.UsersAndGroups.GROUPTYPE_ALLUSERS.getName().Equals(typeName)) {
					continue;
				}
				java.util.ArrayList membershipTypeList = new java.util.ArrayList();
				// The definition is looked up among all plugin definitions by name; it must exist
				// for every group type name in the buckets.
				cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefsByName.get(typeName);
				membershipTypeList.addAll(typeDef.getMembershipTypes());
				java.util.Iterator membershipIterator = membershipTypeList.iterator();
				while (membershipIterator.hasNext()) {
					cytanor.usersandgroups.api.groups.MembershipType membershipType = (cytanor.usersandgroups.api.groups.MembershipType)membershipIterator.next();
					this.updateMemberships(userAccount, (string)groupTypeEntry.getKey(), userGroupUpdateData, (java.util.ArrayList)((java.util.Map)groupTypeEntry.getValue()).get(membershipType.getKey()), membershipType);
				}
				if (membershipTypeList.isEmpty()) {
					this.updateMemberships(userAccount, (string)groupTypeEntry.getKey(), userGroupUpdateData, (java.util.ArrayList)((java.util.Map)groupTypeEntry.getValue()).get(""), null);
				}
			}
		}

		public override string getLabel() {
			return null;
		}

		/// <summary>
		/// Search filter registered under the ALL_OTHER_GROUPS name that limits group search
		/// results to groups this field can edit. It reads the owner's lazily filled lists
		/// directly.
		/// </summary>
		internal class AllOtherGroupsFilter : java.lang.Object, cytanor.usersandgroups.api.ui.filter.UserOrGroupFilter, cytanor.plugin.NamedExtension {
			private MembershipsUserFieldDefinition owner;
			private java.util.Set supportedTags;

			internal AllOtherGroupsFilter(MembershipsUserFieldDefinition owner) {
				this.owner = owner;
			}

			public virtual string getExtensionName() {
				return MembershipsUserFieldDefinition.ALL_OTHER_GROUPS;
			}

			public virtual string getDisplayName() {
				return null;
			}

			public virtual int getPriority() {
				return 10;
			}

			public virtual bool isApplicable() {
				// Reports itself as not applicable, while still being registered and reachable by
				// its extension name.
				return false;
			}

			public virtual string getSearchPrefix() {
				return "";
			}

			public virtual cytanor.usersandgroups.api.ui.Type getFilterType() {
				return cytanor.usersandgroups.api.ui.Type.group;
			}

			/// <summary>
			/// Keeps a result only if it is a group of the owner's types, it exists and is active,
			/// and its type is not restricted by PreventMembershipEditing. Every other entry,
			/// including any when the requested type is not group, is removed through the iterator.
			/// </summary>
			public virtual void filterEntries(java.util.Iterator iterator, cytanor.usersandgroups.api.ui.Type type) {
				if (this.owner.groupTypes == null) {
					this.owner.initGroupTypes();
				}
				cytanor.usersandgroups.api.groups.UserGroupManager manager = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance();
				while (iterator.hasNext()) {
					cytanor.search.SearchResultEntry entry = (cytanor.search.SearchResultEntry)iterator.next();
					if (type == cytanor.usersandgroups.api.ui.Type.group) {
						cytanor.usersandgroups.api.groups.UserGroupInfo group = manager.getGroup((cytanor.id.GUID)entry.getId());
						if (group != null && group.isActive()) {
							bool restricted = false;
							java.util.Iterator typeDefIterator = this.owner.groupTypeDefs.iterator();
							while (typeDefIterator.hasNext()) {
								cytanor.usersandgroups.api.groups.GroupTypeDef typeDef = (cytanor.usersandgroups.api.groups.GroupTypeDef)typeDefIterator.next();
								// A group whose type has no definition in the owner's list stays
								// unrestricted here. It is still dropped, because groupTypes only
								// holds defined types.
								if (typeDef.getGroupType().equals(group.getType())) {
									restricted = typeDef.isRestrictedBy(cytanor.usersandgroups.api.groups.GroupTypeDef.GroupTypeRestrictions.PreventMembershipEditing);
									break;
								}
							}
							if (!restricted && this.owner.groupTypes.contains(group.getType())) {
								continue;
							}
						}
					}
					iterator.remove();
				}
			}

			public virtual java.util.Set getSupportedSearchTags() {
				// Computed once and cached. It collects the search tags for the field keys of
				// every field definition in the "group.standard.general" group key, leaving out
				// keys the search engine has no tag for. Field definitions added after the first
				// call are not picked up.
				if (this.supportedTags == null) {
					cytanor.search.index.IndexSearchEngine searchEngine = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getSearchEngine();
					java.util.HashSet tags = new java.util.HashSet();
					java.util.List fieldDefinitions = cytanor.plugin.DynamicExtensionManager.getInstance().get(ikvm.@internal.ClassLiteral<cytanor.usersandgroups.api.ui.fields.FieldDefinition>.Value);
					java.util.Iterator fieldIterator = fieldDefinitions.iterator();
					while (fieldIterator.hasNext()) {
						cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition = (cytanor.usersandgroups.api.ui.fields.FieldDefinition)fieldIterator.next();
						if ("group.standard.general".Equals(fieldDefinition.getGroupKey())) {
							cytanor.search.SearchTag tag = searchEngine.getTag(fieldDefinition.getFieldKey());
							if (tag != null) {
								((java.util.Set)tags).add(tag);
							}
						}
					}
					this.supportedTags = tags;
				}
				return this.supportedTags;
			}
		}

		/// <summary>
		/// Matches field definitions that are not membership fields of this class; used with
		/// removeIf to drop them.
		/// </summary>
		private sealed class NotMembershipFieldPredicate : java.util.function.Predicate {
			internal NotMembershipFieldPredicate() {
			}

			public bool test(object f) {
				return MembershipsUserFieldDefinition.isNotMembershipField((cytanor.usersandgroups.api.ui.fields.FieldDefinition)f);
			}

			public java.util.function.Predicate and(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, f);
			}

			public java.util.function.Predicate negate() {
				return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
			}

			public java.util.function.Predicate or(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, f);
			}
		}

		/// <summary>
		/// Matches catch-all membership fields; run only after non-membership fields are removed,
		/// because its test casts.
		/// </summary>
		private sealed class AllOtherGroupsFieldPredicate : java.util.function.Predicate {
			internal AllOtherGroupsFieldPredicate() {
			}

			public bool test(object f) {
				return MembershipsUserFieldDefinition.isAllOtherGroupsField((cytanor.usersandgroups.api.ui.fields.FieldDefinition)f);
			}

			public java.util.function.Predicate and(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, f);
			}

			public java.util.function.Predicate negate() {
				return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
			}

			public java.util.function.Predicate or(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, f);
			}
		}

		/// <summary>
		/// Matches type definitions of a group type other than the owner's single groupType; only
		/// used when that is non-null.
		/// </summary>
		private sealed class OtherGroupTypePredicate : java.util.function.Predicate {
			private readonly MembershipsUserFieldDefinition owner;

			internal OtherGroupTypePredicate(MembershipsUserFieldDefinition f) {
				this.owner = f;
			}

			public bool test(object f) {
				return this.owner.isOtherGroupType((cytanor.usersandgroups.api.groups.GroupTypeDef)f);
			}

			public java.util.function.Predicate and(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, f);
			}

			public java.util.function.Predicate negate() {
				return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
			}

			public java.util.function.Predicate or(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, f);
			}
		}

		/// <summary>
		/// Matches type definitions whose group type the given membership field already covers, so
		/// the catch-all field leaves them out.
		/// </summary>
		private sealed class HandledByFieldPredicate : java.util.function.Predicate {
			private readonly cytanor.usersandgroups.api.ui.fields.FieldDefinition fieldDefinition;

			internal HandledByFieldPredicate(cytanor.usersandgroups.api.ui.fields.FieldDefinition f) {
				this.fieldDefinition = f;
			}

			public bool test(object f) {
				return MembershipsUserFieldDefinition.isHandledByField(this.fieldDefinition, (cytanor.usersandgroups.api.groups.GroupTypeDef)f);
			}

			public java.util.function.Predicate and(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, f);
			}

			public java.util.function.Predicate negate() {
				return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
			}

			public java.util.function.Predicate or(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, f);
			}
		}

		/// <summary>
		/// Applies the edit restriction from the captured type map to an entry, given the entry's
		/// group type.
		/// </summary>
		private sealed class EditRestrictionConsumer : java.util.function.BiConsumer {
			private readonly java.util.HashMap typeDefsByType;

			internal EditRestrictionConsumer(java.util.HashMap f) {
				this.typeDefsByType = f;
			}

			public void accept(object f, object g) {
				MembershipsUserFieldDefinition.applyEditRestriction(this.typeDefsByType, (cytanor.usersandgroups.api.ui.fields.values.MemberEntry)f, (cytanor.usersandgroups.api.groups.GroupType)g);
			}

			public java.util.function.BiConsumer andThen(java.util.function.BiConsumer f) {
				return java.util.function.BiConsumer.__n371e0bbe69d3da72c8a9571a(this, f);
			}
		}

		/// <summary>
		/// Adds one member entry for the captured group, with its parents, children and
		/// restriction, for each membership type passed in, including null.
		/// </summary>
		private sealed class MemberEntryConsumer : java.util.function.Consumer {
			private readonly cytanor.usersandgroups.api.groups.UserGroupInfo group;
			private readonly java.util.function.BiConsumer restrictionApplier;
			private readonly java.util.ArrayList parents;
			private readonly java.util.ArrayList children;
			private readonly java.util.ArrayList entries;

			internal MemberEntryConsumer(cytanor.usersandgroups.api.groups.UserGroupInfo f, java.util.function.BiConsumer g, java.util.ArrayList h, java.util.ArrayList i, java.util.ArrayList j) {
				this.group = f;
				this.restrictionApplier = g;
				this.parents = h;
				this.children = i;
				this.entries = j;
			}

			public void accept(object f) {
				MembershipsUserFieldDefinition.addMemberEntry(this.group, this.restrictionApplier, this.parents, this.children, this.entries, (cytanor.usersandgroups.api.groups.MembershipType)f);
			}

			public java.util.function.Consumer andThen(java.util.function.Consumer f) {
				return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, f);
			}
		}

		/// <summary>
		/// Forwards each membership type from the stream to the wrapped entry adder.
		/// </summary>
		private sealed class MembershipTypeConsumer : java.util.function.Consumer {
			private readonly java.util.function.Consumer consumer;

			internal MembershipTypeConsumer(java.util.function.Consumer f) {
				this.consumer = f;
			}

			public void accept(object f) {
				MembershipsUserFieldDefinition.acceptMembershipType(this.consumer, (cytanor.usersandgroups.api.groups.MembershipType)f);
			}

			public java.util.function.Consumer andThen(java.util.function.Consumer f) {
				return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, f);
			}
		}

		/// <summary>
		/// Maps a group type to its name for the list of type names in the field value.
		/// </summary>
		private sealed class GroupTypeNameFunction : java.util.function.Function {
			internal GroupTypeNameFunction() {
			}

			public object apply(object f) {
				return ((cytanor.usersandgroups.api.groups.GroupType)f).getName();
			}

			public java.util.function.Function compose(java.util.function.Function f) {
				return java.util.function.Function.__n67dba47f1395bfb0dcac5b18(this, f);
			}

			public java.util.function.Function andThen(java.util.function.Function f) {
				return java.util.function.Function.__n371e0bbe69d3da72c8a9571a(this, f);
			}
		}

		/// <summary>
		/// Matches groups whose type name differs from the captured name; updateMemberships uses it
		/// to narrow the current groups to one type.
		/// </summary>
		private sealed class OtherGroupTypeNamePredicate : java.util.function.Predicate {
			private readonly string groupTypeName;

			internal OtherGroupTypeNamePredicate(string f) {
				this.groupTypeName = f;
			}

			public bool test(object f) {
				return MembershipsUserFieldDefinition.isOfOtherGroupType(this.groupTypeName, (cytanor.usersandgroups.api.groups.UserGroupInfo)f);
			}

			public java.util.function.Predicate and(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, f);
			}

			public java.util.function.Predicate negate() {
				return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
			}

			public java.util.function.Predicate or(java.util.function.Predicate f) {
				return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, f);
			}
		}
	}
}
