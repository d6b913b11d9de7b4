/*
 * Stores user groups as one JSON data file per group ID under a groups directory, read and written
 * through a directory-structure helper. init must run first: it fills the group-type lookup and
 * the field association map that load and every update method read. Each update method reads the
 * stored unit, builds a new unit with one part changed and a new lastModified, saves it, and
 * converts it into a UserGroupInfo. Writes are skipped in maintenance mode, but callers still get
 * the updated info back. A nested iterator walks the stored node IDs and lazily loads each group,
 * skipping ones that cannot be loaded.
 */
using cytanor.error;
using cytanor.id;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using Persistence = cytanor.persistence.Persistence;
using PersistenceEntry = cytanor.persistence.PersistenceEntry;

using cytanor.lib.json;
namespace cytanor.usersandgroups.api.groups.persistence
{
	public class FileSystemUserGroupPersistence : Object, UserGroupPersistence
	{
		/// <summary>
		/// Maps group IDs to their node directories and JSON data files below groupsDirectory.
		/// </summary>
		private FileSystemPersistenceDirectoryStructure directoryStructure;

		/// <summary>
		/// Root entry of all group data; deleteAll removes this whole tree.
		/// </summary>
		private PersistenceEntry groupsDirectory;

		/// <summary>
		/// Group type name to GroupTypeDef; stays null until init runs, which is also how init
		/// detects a second call.
		/// </summary>
		private Map groupTypeDefs;

		/// <summary>
		/// Supplies the field list per group type that toUserGroupInfo needs to convert stored
		/// field values.
		/// </summary>
		private FieldAndGroupTypeAssociationMap fieldAssociations;

		/// <summary>
		/// Resolves the fixed subpath "usersandgroups/groups" below the given persistence and
		/// delegates to the entry-based constructor.
		/// </summary>
		public FileSystemUserGroupPersistence(Persistence persistence)
			: this(persistence.resolve("usersandgroups/groups"))
		{
		}

		/// <summary>
		/// Returns null rather than throwing when the file cannot be read or parsed, or when the
		/// stored type name is not among the types registered by init. Only JSON failures are
		/// logged here; a unit missing its name or type is logged inside readPersistenceUnit. A
		/// .NET exception that maps to no Java exception is rethrown unchanged.
		/// </summary>
		public virtual UserGroupInfo load(GUID groupID)
		{
			PersistenceEntry persistenceEntry = directoryStructure.getJsonDataFile(groupID);
			UserGroupPersistenceUnit userGroupPersistenceUnit;
			try
			{
				userGroupPersistenceUnit = readPersistenceUnit(persistenceEntry);
			}
			catch (System.Exception ex)
			{
				Exception ex2 = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				if (ex2 is JsonException)
				{
					UsersAndGroups.LOGGER.error("data of the user group can not be deserialized: file=" + persistenceEntry.getPath());
					UsersAndGroups.LOGGER.error(ex2);
				}
				return null;
			}
			// Checked here so an unknown type gives null; toUserGroupInfo would otherwise throw
			// IllegalArgumentException through getGroupTypeDef.
			GroupTypeDef groupTypeDef = (GroupTypeDef)groupTypeDefs.get(userGroupPersistenceUnit.getGroupType());
			if (groupTypeDef == null)
			{
				return null;
			}
			return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), userGroupPersistenceUnit);
		}

		public FileSystemUserGroupPersistence(PersistenceEntry groupsDir)
		{
			groupsDirectory = groupsDir;
			directoryStructure = new FileSystemPersistenceDirectoryStructure(groupsDir);
		}

		/// <summary>
		/// In maintenance mode nothing is written, so the change is lost even though callers still
		/// return the new unit as UserGroupInfo.
		/// </summary>
		private void save(GUID guid, UserGroupPersistenceUnit ugpu)
		{
			if (!FileSystemPersistenceHelper.isMaintenanceMode())
			{
				byte[] encodedJsonized = FileSystemPersistenceHelper.toEncodedJsonized(ugpu);
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(guid);
				jsonDataFile.setBytes(encodedJsonized);
			}
		}

		/// <summary>
		/// Unlike the lookup in load, an unknown type name is an error here: for example type
		/// "team" with no registered def throws "group with ID &lt;id&gt; has unsupported type:
		/// team".
		/// </summary>
		private GroupTypeDef getGroupTypeDef(GUID guid, string str)
		{
			GroupTypeDef groupTypeDef = (GroupTypeDef)groupTypeDefs.get(str);
			if (groupTypeDef == null)
			{
				throw new IllegalArgumentException(String.format("group with ID %s has unsupported type: %s", new object[2] { guid, str }));
			}
			return groupTypeDef;
		}

		/// <summary>
		/// Builds the result from a stored unit: field values via the given field list, members
		/// validated against the type's cardinality (throws if invalid), and permission keys turned
		/// into permissions.
		/// </summary>
		private UserGroupInfo toUserGroupInfo(GUID guid, List l, UserGroupPersistenceUnit ugpu)
		{
			MutableUserGroupData groupData = UserGroupPersistenceUtils.convertToMutableUserGroupData(guid, l, ugpu.getFields());
			GroupTypeDef groupTypeDef = getGroupTypeDef(guid, ugpu.getGroupType());
			UserGroupMembership userGroupMembership = UserGroupPersistenceUtils.convertToUserGroupMembershipOrThrowIfInvalid(guid, groupTypeDef, ugpu.getMembers());
			Set permissions = UserGroupPersistenceUtils.convertKeysToPermissions(ugpu.getPermissions());
			return UserGroupInfo.create(ugpu.getParentID(), guid, ugpu.getGroupName(), groupTypeDef.getGroupType(), ugpu.getLastModified(), userGroupMembership, groupData, permissions, ugpu.isActive());
		}

		/// <summary>
		/// Reads and parses one group's JSON data file, closing the reader in the style of
		/// try-with-resources.
		/// </summary>
		private UserGroupPersistenceUnit readPersistenceUnit(PersistenceEntry pe)
		{
			EncodedReader encodedReader = new EncodedReader(pe.getInputStream());
			Throwable ex = null;
			try
			{
				// An empty map is passed as the third argument to fromJson.
				UserGroupPersistenceUnit userGroupPersistenceUnit = (UserGroupPersistenceUnit)new Json().fromJson(encodedReader, ClassLiteral<UserGroupPersistenceUnit>.Value, new HashMap());
				// Name and type are required: the type selects the GroupTypeDef and both go into
				// UserGroupInfo.
				if (userGroupPersistenceUnit.getGroupName() == null || userGroupPersistenceUnit.getGroupType() == null)
				{
					string text = "data of the user group can not be used because of missing information about name and/or type";
					UsersAndGroups.LOGGER.error(text + ": file=" + pe.getPath());
					throw new PersistenceException(text);
				}
				return userGroupPersistenceUnit;
			}
			catch (System.Exception ex2)
			{
				// Records the primary failure so a failing close below is attached to it as
				// suppressed instead of replacing it.
				ex = ByteCodeHelper.MapException<Throwable>(ex2, ByteCodeHelper.MapFlags.None);
				throw;
			}
			finally
			{
				if (encodedReader != null)
				{
					if (ex != null)
					{
						try
						{
							encodedReader.close();
						}
						catch (System.Exception ex4)
						{
							Throwable e = ByteCodeHelper.MapException<Throwable>(ex4, ByteCodeHelper.MapFlags.None);
							ex.addSuppressed(e);
						}
					}
					else
					{
						encodedReader.close();
					}
				}
			}
		}

		private List getFieldsFor(GroupTypeDef gtd)
		{
			return fieldAssociations.getFieldsFor(gtd.getGroupType());
		}

		/// <summary>
		/// Must be called exactly once before any load or update; a second call throws
		/// IllegalStateException, as do null or empty arguments via IllegalArgumentException.
		/// </summary>
		public virtual void init(Set groupTypes, FieldAndGroupTypeAssociationMap associationMap)
		{
			if (groupTypes == null)
			{
				throw new IllegalArgumentException("group types must not be null");
			}
			if (groupTypes.isEmpty())
			{
				throw new IllegalArgumentException("there must be at least one group type");
			}
			if (associationMap == null)
			{
				throw new IllegalArgumentException("association map must not be null");
			}
			if (groupTypeDefs != null)
			{
				throw new IllegalStateException("persistence is already initialized");
			}
			groupTypeDefs = new HashMap();
			Iterator iterator = groupTypes.iterator();
			while (iterator.hasNext())
			{
				GroupTypeDef groupTypeDef = (GroupTypeDef)iterator.next();
				// Keyed by type name, so two defs whose types share a name leave only the last one
				// iterated.
				groupTypeDefs.put(groupTypeDef.getGroupType().getName(), groupTypeDef);
			}
			fieldAssociations = associationMap;
		}

		/// <summary>
		/// Creates a new group that is active, has no members and no permissions, with membership
		/// rules taken from the type's def. The JSON is built even in maintenance mode, but the
		/// file is written only outside it.
		/// </summary>
		public virtual UserGroupInfo saveNew(GUID groupID, GUID parentID, string groupName, GroupType groupType, long lastModified, MutableUserGroupData groupData)
		{
			GroupTypeDef groupTypeDef = (GroupTypeDef)groupTypeDefs.get(groupType.getName());
			if (groupTypeDef == null)
			{
				throw new IllegalArgumentException("unsupported group type: " + groupType.getName());
			}
			bool active = true;
			UserGroupMembership userGroupMembership = new UserGroupMembership(groupTypeDef.getMembershipTypes(), groupTypeDef.getMemberToTypeCardinality(), Collections.emptyMap());
			byte[] bytes = UserGroupPersistenceUnit.toJsonizedPersistenceUnit(parentID, groupName, groupType.getName(), lastModified, active, userGroupMembership, groupData, Collections.emptySet());
			PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
			if (!FileSystemPersistenceHelper.isMaintenanceMode())
			{
				jsonDataFile.setBytes(bytes);
			}
			return UserGroupInfo.create(parentID, groupID, groupName, groupType, lastModified, userGroupMembership, groupData, Collections.emptySet(), active);
		}

		/// <summary>
		/// Like the other update methods, JSON and I/O failures from reading are wrapped in
		/// PersistenceException; an unknown stored type throws IllegalArgumentException instead.
		/// </summary>
		public virtual UserGroupInfo setGroupName(GUID groupID, string newGroupName, long lastModified)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit userGroupPersistenceUnit = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, userGroupPersistenceUnit.getGroupType());
				UserGroupPersistenceUnit userGroupPersistenceUnit2 = new UserGroupPersistenceUnit(userGroupPersistenceUnit.getParentID(), newGroupName, userGroupPersistenceUnit.getGroupType(), lastModified, userGroupPersistenceUnit.isActive(), userGroupPersistenceUnit.getMembers(), userGroupPersistenceUnit.getFields(), userGroupPersistenceUnit.getPermissions());
				save(groupID, userGroupPersistenceUnit2);
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), userGroupPersistenceUnit2);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		/// <summary>
		/// Serializes each included field value to a JSON string keyed by the field key and
		/// compares it with the stored strings. Only when something differs are the maps merged and
		/// saved with the new lastModified; otherwise the stored unit, with its old timestamp, is
		/// returned without writing.
		/// </summary>
		public virtual UserGroupInfo updateGroupData(GUID groupID, long lastModified, MutableUserGroupData groupData)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit ugpu = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, ugpu.getGroupType());
				HashMap hashMap = new HashMap();
				Iterator iterator = groupData.getIncludedFields().iterator();
				while (iterator.hasNext())
				{
					UserGroupField userGroupField = (UserGroupField)iterator.next();
					object obj = groupData.get(userGroupField);
					string value = new Json().toJson(obj);
					hashMap.put(userGroupField.getKey(), value);
				}
				if (UserGroupPersistenceUtils.hasDifferencesBetweenValues(ugpu.getFields(), hashMap))
				{
					// Merge keeps stored fields absent from groupData: stored {a:"1", b:"2"} plus
					// new {b:"3"} gives {a:"1", b:"3"}.
					HashMap hashMap2 = new HashMap(ugpu.getFields());
					hashMap2.putAll(hashMap);
					ugpu = new UserGroupPersistenceUnit(ugpu.getParentID(), ugpu.getGroupName(), ugpu.getGroupType(), lastModified, ugpu.isActive(), ugpu.getMembers(), hashMap2, ugpu.getPermissions());
					save(groupID, ugpu);
				}
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), ugpu);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		public virtual UserGroupInfo updateMembers(GUID groupID, long lastModified, Map membersToAdd, Map membersToRemove)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit userGroupPersistenceUnit = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, userGroupPersistenceUnit.getGroupType());
				MemberToTypeCardinality memberToTypeCardinality = groupTypeDef.getMemberToTypeCardinality();
				// Copy of the stored members so the update helper can add and remove entries and
				// check cardinality before anything is saved.
				HashMap hashMap = new HashMap(userGroupPersistenceUnit.getMembers());
				UserGroupPersistenceUtils.updateMembersMapAndThrowIfInvalid(groupID, hashMap, membersToAdd, membersToRemove, memberToTypeCardinality);
				UserGroupPersistenceUnit ugpu = new UserGroupPersistenceUnit(userGroupPersistenceUnit.getParentID(), userGroupPersistenceUnit.getGroupName(), userGroupPersistenceUnit.getGroupType(), lastModified, userGroupPersistenceUnit.isActive(), hashMap, userGroupPersistenceUnit.getFields(), userGroupPersistenceUnit.getPermissions());
				save(groupID, ugpu);
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), ugpu);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		public virtual UserGroupInfo updatePermissions(GUID groupID, long lastModified, Set permissionsToAdd, Set permissionsToRemove)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit userGroupPersistenceUnit = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, userGroupPersistenceUnit.getGroupType());
				// Adds before removing, so a permission in both sets ends up removed: stored {p},
				// add {q, r}, remove {r} gives {p, q}.
				HashSet hashSet = new HashSet(userGroupPersistenceUnit.getPermissions());
				hashSet.addAll(permissionsToAdd);
				hashSet.removeAll(permissionsToRemove);
				UserGroupPersistenceUnit ugpu = new UserGroupPersistenceUnit(userGroupPersistenceUnit.getParentID(), userGroupPersistenceUnit.getGroupName(), userGroupPersistenceUnit.getGroupType(), lastModified, userGroupPersistenceUnit.isActive(), userGroupPersistenceUnit.getMembers(), userGroupPersistenceUnit.getFields(), hashSet);
				save(groupID, ugpu);
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), ugpu);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		public virtual UserGroupInfo setParentGroup(GUID groupID, GUID parentID, long lastModified)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit userGroupPersistenceUnit = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, userGroupPersistenceUnit.getGroupType());
				// Only the parent ID and lastModified change; the group's own data file stays
				// where it is.
				UserGroupPersistenceUnit userGroupPersistenceUnit2 = new UserGroupPersistenceUnit(parentID, userGroupPersistenceUnit.getGroupName(), userGroupPersistenceUnit.getGroupType(), lastModified, userGroupPersistenceUnit.isActive(), userGroupPersistenceUnit.getMembers(), userGroupPersistenceUnit.getFields(), userGroupPersistenceUnit.getPermissions());
				save(groupID, userGroupPersistenceUnit2);
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), userGroupPersistenceUnit2);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		/// <summary>
		/// Removes the group's whole node directory tree, not only its JSON file.
		/// </summary>
		public virtual void delete(GUID groupID)
		{
			directoryStructure.getNodeDirectory(groupID).deleteTree();
		}

		public virtual void deleteAll()
		{
			groupsDirectory.deleteTree();
		}

		/// <summary>
		/// Marks the group inactive; with removeMembershipData the members are replaced by an empty
		/// map, otherwise they are kept. Fields and permissions are kept either way.
		/// </summary>
		public virtual UserGroupInfo deactivate(GUID groupID, bool removeMembershipData, long lastModified)
		{
			try
			{
				PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(groupID);
				UserGroupPersistenceUnit userGroupPersistenceUnit = readPersistenceUnit(jsonDataFile);
				GroupTypeDef groupTypeDef = getGroupTypeDef(groupID, userGroupPersistenceUnit.getGroupType());
				HashMap hashMap = (removeMembershipData ? new HashMap() : userGroupPersistenceUnit.getMembers());
				UserGroupPersistenceUnit ugpu = new UserGroupPersistenceUnit(userGroupPersistenceUnit.getParentID(), userGroupPersistenceUnit.getGroupName(), userGroupPersistenceUnit.getGroupType(), lastModified, false, hashMap, userGroupPersistenceUnit.getFields(), userGroupPersistenceUnit.getPermissions());
				save(groupID, ugpu);
				return toUserGroupInfo(groupID, getFieldsFor(groupTypeDef), ugpu);
			}
			catch (JsonException ex)
			{
				throw new PersistenceException(ex);
			}
			catch (IOException ex2)
			{
				throw new PersistenceException(ex2);
			}
		}

		public virtual Iterator getUserGroupInfoIterator()
		{
			NodeIdIterator nodeIdIterator = directoryStructure.getNodeIdIterator(null);
			return new UserGroupInfoIterator(this, nodeIdIterator);
		}

		/// <summary>
		/// Look-ahead iterator over loadable groups. nextGroup has three states: null means no
		/// look-ahead yet, empty means the node IDs are exhausted, present holds the next group.
		/// </summary>
		internal class UserGroupInfoIterator : Object, Iterator
		{
			private Optional nextGroup;

			internal NodeIdIterator nodeIdIterator;

			internal FileSystemUserGroupPersistence persistence;

			/// <summary>
			/// Resets nextGroup to null after handing out a group so the next advance loads a new
			/// one; throws NoSuchElementException once nothing is left.
			/// </summary>
			public virtual UserGroupInfo nextGroupInfo()
			{
				advance();
				if (nextGroup.isPresent())
				{
					UserGroupInfo result = (UserGroupInfo)nextGroup.get();
					nextGroup = null;
					return result;
				}
				throw new NoSuchElementException();
			}

			/// <summary>
			/// Loads IDs until one yields a group, skipping IDs whose load returned null. Does
			/// nothing while a look-ahead result is pending, so repeated hasNext calls load nothing
			/// more.
			/// </summary>
			private void advance()
			{
				if (nextGroup == null)
				{
					while (nodeIdIterator.hasNext())
					{
						GUID gUID = nodeIdIterator.next();
						UserGroupInfo userGroupInfo = persistence.load(gUID);
						if (userGroupInfo != null)
						{
							nextGroup = Optional.of(userGroupInfo);
							return;
						}
					}
					nextGroup = Optional.empty();
				}
			}

			internal UserGroupInfoIterator(FileSystemUserGroupPersistence fsugp, NodeIdIterator nii)
			{
				persistence = fsugp;
				nodeIdIterator = nii;
			}

			/// <summary>
			/// May load groups from disk while searching for the next one that can be loaded.
			/// </summary>
			public virtual bool hasNext()
			{
				advance();
				return nextGroup.isPresent();
			}

			public virtual object next()
			{
				return nextGroupInfo();
			}

			/// <summary>
			/// Removal is not supported by this iterator.
			/// </summary>
			public virtual void remove()
			{
				throw new UnsupportedOperationException("remove");
			}

			/// <summary>
			/// Runs the action on each remaining group through hasNext and next; a null action
			/// throws at once.
			/// </summary>
			public virtual void forEachRemaining(Consumer action)
			{
				Objects.requireNonNull(action);
				while (hasNext())
				{
					action.accept(next());
				}
			}
		}
	}
}
