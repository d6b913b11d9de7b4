/*
 * Converts stored group data into API objects and edits stored membership data. In storage a
 * group's members are a map from member GUID to a set of membership-type key strings; the API form
 * maps each GUID to a set of MembershipType objects. convertToUserGroupMembershipOrThrowIfInvalid
 * turns the stored form into the API form through convertToMembershipTypesMap and then validates
 * it. updateMembersMapAndThrowIfInvalid works the other way: it takes additions and removals as
 * MembershipType sets, edits the stored key map in place through addMembershipTypes and
 * removeMembershipTypes, and then checks the member counts. The small Function and Consumer
 * classes at the end map a type to its key, or add or remove that key in a set. The class holds no
 * state, so each call works only on its arguments.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.error;
using cytanor.id;
using cytanor.lib.json;
using cytanor.permissions;
using cytanor.usersandgroups.api.groups;
using java.util;
using java.util.function;
using java.util.stream;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.groups.persistence
{
	/// <summary>
	/// Static helpers that turn stored group data (JSON strings, permission keys,
	/// member-to-type-key maps) into API objects and apply membership edits while keeping the
	/// per-member type count valid.
	/// </summary>
	public class UserGroupPersistenceUtils : java.lang.Object
	{
		/// <summary>
		/// Returns a new HashSet each time. An empty input gives an empty set, duplicate keys give
		/// one permission, and a null input fails as soon as iterator() is called.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 103, 156, 191, 1, 3,
			163, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Set<Ljava/lang/String;>;)Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		public static Set convertKeysToPermissions(Set permissionKeys)
		{
			HashSet permissions = new HashSet();
			java.util.Iterator iterator = permissionKeys.iterator();
			while (true)
			{
                if (!iterator.hasNext())
                {
                    break;
                }
                string theKey = (string)iterator.next();
                // Permission.valueOf throws IllegalArgumentException for a key with no matching
                // permission; catching it per key keeps one bad key from failing the whole
                // conversion.
                try {
                    ((Set)permissions).add(Permission.valueOf(theKey));
                } catch (java.lang.IllegalArgumentException) {
                    // keys without a matching permission are skipped
                }
            }

            return permissions;
		}

		/// <summary>
		/// Reads only the fields listed in fieldsToInclude, and keys in actualData that match no
		/// listed field are ignored. Each stored value is a JSON string parsed to the field's value
		/// type, and the result map is keyed by field object, not by key string. For example, with
		/// fields A and B, where A holds valid JSON and B does not, resultData holds only A, and B
		/// is logged and then filled in later.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 135, 127, 0, 136, 109,
			143, 117, byte.MaxValue, 0, 69, 227, 60, 99,
			123, 109, 173, 134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;)Lcom/solrivik/usersandgroups/api/groups/MutableUserGroupData;")]
		public static MutableUserGroupData convertToMutableUserGroupData(
			GUID groupID,
			List fieldsToInclude, HashMap actualData)
		{
			HashMap resultData = new HashMap();
			Iterator iterator = fieldsToInclude.iterator();
			while (true)
			{
                if (!iterator.hasNext())
                {
                    break;
                }
                UserGroupField field = (UserGroupField)iterator.next();
                string key = field.getKey();
                if (actualData.containsKey(key))
                {
                    try
                    {
                        // A new Json instance is created for each field that is present.
                        object theValue = new Json().fromJson((string)actualData.get(key),
                            field.getValueType());
                        ((Map)resultData).put(field, theValue);
                    }
                    catch (JsonException exception)
                    {
                        string msg = java.lang.String.format(
                            "Could not deserialize value of field \"%s\" defined for group with ID \"%s\". " +
                            "Default value will be used instead.", key, groupID);
                        // The message and the exception are logged as two separate warnings.
                        UsersAndGroups.LOGGER.warn(msg);
                        UsersAndGroups.LOGGER.warn(exception);
                    }
                }
            }

            // This call supplies values for fields absent from resultData, covering both missing
            // and undeserializable entries.
            return MutableUserGroupData.createAndFillWithValidValues(groupID, fieldsToInclude, resultData);
        }

        /// <summary>
        /// Unknown type keys are dropped during conversion, so validation sees the map with those
        /// keys already gone. A member whose only key was unknown reaches validation with an empty
        /// set.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 117, 130, 106, 148, 104, 105,
            156
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/GroupTypeDef;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;)Lcom/solrivik/usersandgroups/api/groups/UserGroupMembership;")]
		public static UserGroupMembership convertToUserGroupMembershipOrThrowIfInvalid(
			GUID groupID,
			GroupTypeDef groupTypeDef,
			Map membersMap)
		{
			Map theMap = convertToMembershipTypesMap(groupID, groupTypeDef, membersMap);
			// The membership is built with the group type's own membership types and cardinality,
			// so validation applies that type's rules.
			UserGroupMembership membership = new UserGroupMembership(groupTypeDef.getMembershipTypes(),
				groupTypeDef.getMemberToTypeCardinality(), theMap);
			Optional error = membership.validate();
			if (error.isPresent())
			{
				// The validation message is wrapped twice so callers see a PersistenceException
				// whose cause carries the reason.
				java.lang.IllegalStateException exception = new java.lang.IllegalStateException((string)error.get());
				throw new PersistenceException(exception);
			}

			return membership;
		}

		/// <summary>
		/// Compares only the keys of updatedData, so keys that exist only in persistedData never
		/// count as a difference. For example, persisted {a:1, b:2} against updated {a:1} gives
		/// false. A key missing from persistedData counts as a difference only when its updated
		/// value is not null, because get returns null for both.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 133, 130, 127, 2, 105, 137, 106,
			131, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Z")]
		public static bool hasDifferencesBetweenValues(Map persistedData, Map updatedData)
		{
			Iterator iterator = updatedData.keySet().iterator();
			while (true)
			{
                if (!iterator.hasNext())
                {
                    break;
                }
                string theKey = (string)iterator.next();
                object theValueBeforeUpdate = persistedData.get(theKey);
                object theValueAfterUpdate = updatedData.get(theKey);
                // Objects.equals treats two nulls as equal, so it needs no null checks.
                if (!Objects.equals(theValueBeforeUpdate, theValueAfterUpdate)) {
	                return true;
                }
            }

            return false;
		}

		/// <summary>
		/// membersMap holds type key strings, while membersToAdd and membersToRemove hold
		/// MembershipType objects; the helpers convert each type with getKey(). The map is edited
		/// in place, and it has already been changed when the exception is thrown.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 101, 162, 104, 112, 137, 114, 142,
			127, 0, 111, 101, 163, 113, 123, 142,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/id/GUID;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;Lcom/solrivik/usersandgroups/api/groups/MemberToTypeCardinality;)V")]
		public static void updateMembersMapAndThrowIfInvalid(
			GUID groupID, Map membersMap,
			Map membersToAdd,
			Map membersToRemove, MemberToTypeCardinality cardinality)
		{
			// Additions run before removals, so a member listed in both ends with the removed
			// types gone.
			addMembershipTypes(membersMap, membersToAdd);
			// When zero types is an acceptable count, members left with no types stay in the map;
			// otherwise they are dropped so the cardinality check below does not reject them.
			int isRemovalOfNonexistingMembersAllowed = !cardinality.isAcceptableNumberOfTypes(0) ? 1 : 0;
			removeMembershipTypes(membersMap, membersToRemove, isRemovalOfNonexistingMembersAllowed != 0);
			// Only members touched by this edit are checked; untouched members keep whatever count
			// they already had.
			HashSet setOfUsedMemberIDs = new HashSet(membersToAdd.keySet());
			((Set)setOfUsedMemberIDs).addAll(membersToRemove.keySet());
			// Example: a cardinality that accepts one or two types, and a member that has {a} and
			// gains {b, c}. The member ends with three keys and the loop throws.
			java.util.Iterator iterator = ((Set)setOfUsedMemberIDs).iterator();
			while (true)
			{
                if (!iterator.hasNext())
                {
                    break;
                }
                GUID memberID = (GUID)iterator.next();
                Set membershipTypesOfMember = (Set) membersMap.get(memberID);
                // A member removed from the map has no types left to count and is skipped.
                if (membershipTypesOfMember == null)
                {
                    continue;
                }
                if (!cardinality.isAcceptableNumberOfTypes(membershipTypesOfMember.size()))
                {
                    string errorMsg = java.lang.String.format(
	                    "membership data of group with ID %s can not be edited " +
                        "because number of membership types assigned to member with ID %s would be incorrect",
	                    groupID, memberID);
                    // This throws IllegalArgumentException, unlike the conversion method, which
                    // wraps its errors in PersistenceException.
                    throw new java.lang.IllegalArgumentException(errorMsg);
                }
            }
		}

		/// <summary>
		/// Builds the API map from the stored map. Each stored key is lowercased before lookup, but
		/// the index uses getKey() unchanged, so a stored key matches only when the type's key
		/// equals its lowercased form. For example, a stored "Admin" finds a type whose key is
		/// "admin".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 112, 66, 103, 159, 12, 159, 5,
			111, 106, 110, 163, 104, 127, 5, 106,
			112, 104, 104, 110, 126, 126, 127, 0,
			127, 4, 114, 134, 107, 134, 107, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/GroupTypeDef;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;)Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;")]
		private static Map convertToMembershipTypesMap(GUID guid, GroupTypeDef gtd, Map m)
		{
            HashMap hashMap = new HashMap();
            // Collectors.toMap throws IllegalStateException if two membership types share a key.
            Map keyBasedMapOfValidMembershipTypes = (Map)gtd.getMembershipTypes().stream()
	            .collect(Collectors.toMap(new UserGroupPersistenceUtils.MembershipTypeKeyFunction(),
		            Function.identity()));
            java.util.Iterator iterator = m.keySet().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                // Every member in the input gets an entry in the result, even if none of its keys
                // is valid.
                GUID memberID = (GUID)iterator.next();
                // A member whose value is null throws at the isEmpty call below.
                Set keysOfMembershipTypesAssignedToMember = (Set) m.get(memberID);
                // An empty key set is kept as an entry, so the member stays in the group with no
                // types.
                if (keysOfMembershipTypesAssignedToMember.isEmpty())
                {
                    ((Map)hashMap).put(memberID, Collections.emptySet());
                }
                else
                {
                    // A member whose keys are all unknown is still stored, with an empty set that
                    // can be changed.
                    HashSet setOfMembershipTypesAssignedToMember = new HashSet();
                    java.util.Iterator keyIterator = keysOfMembershipTypesAssignedToMember.iterator();
                    while (true)
                    {
                        if (!keyIterator.hasNext())
                        {
                            break;
                        }

                        string keyOfMembershipType = (string)keyIterator.next();
                        // instancehelper_toLowerCase uses the default locale, as Java's
                        // toLowerCase() does.
                        string keyOfMembershipTypeToLowercase = java.lang.String.instancehelper_toLowerCase(keyOfMembershipType);
                        MembershipType membershipType = (MembershipType)keyBasedMapOfValidMembershipTypes.get(keyOfMembershipTypeToLowercase);
                        // Unknown keys are logged and skipped rather than thrown, so a stale type
                        // key does not block loading the group.
                        if (membershipType == null)
                        {
                            java.lang.StringBuilder message = new java.lang.StringBuilder();
                            message.append("Found that invalid membership type is assigned to group member: ");
                            message.append("UserAccountID=\"").append(memberID).append("\", ");
                            message.append("GroupID=\"").append(guid).append("\", ");
                            message.append("KeyOfInvalidMembershipType=\"").append(keyOfMembershipTypeToLowercase).append("\", ");
                            message.append("KeysOfValidMembershipTypes=\"").append(keyBasedMapOfValidMembershipTypes.keySet()).append("\"");
                            UsersAndGroups.LOGGER.error(message.toString());
                        }
                        else
                        {
                            ((Set)setOfMembershipTypesAssignedToMember).add(membershipType);
                        }
                    }

                    ((Map)hashMap).put(memberID, setOfMembershipTypesAssignedToMember);
                }
            }

            return hashMap;
		}

		/// <summary>
		/// m1 is the stored key map and is changed in place; m2 supplies MembershipType sets. A
		/// member not yet in m1 gets a new HashSet, and adding a key that is already there changes
		/// nothing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 94, 66, 127, 2, 106, 142, 110,
			125, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;)V")]
		private static void addMembershipTypes(Map m1, Map m2)
		{
			java.util.Iterator iterator = m2.keySet().iterator();
			while (true)
			{
                if (!iterator.hasNext())
                {
                    break;
                }
                GUID memberID = (GUID)iterator.next();
                if (!m1.containsKey(memberID)) {
                    m1.put(memberID, new HashSet());
                }
                // This is the set stored in m1, so the Adder writes straight into the map.
                Set keysOfMembershipTypes = (Set) m1.get(memberID);
                ((Set)m2.get(memberID)).forEach(new UserGroupPersistenceUtils.MembershipTypeKeyAdder(keysOfMembershipTypes));
            }
		}

		/// <summary>
		/// Members missing from m1 are skipped, so removing a member that was never added is not an
		/// error. An empty removal set drops the whole member whatever the flag is. For example,
		/// with m1 {u:{a,b}}, m2 {u:{}} removes u, while m2 {u:{a,b}} with the flag false leaves
		/// u:{}.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 91, 161, 67, 127, 5, 106, 131,
			110, 105, 139, 111, 147, 109, 169, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;>;Z)V")]
		private static void removeMembershipTypes(Map m1, Map m2, bool shouldRemoveNonexistentMembers)
		{
            // The flag is copied into an int that means the same thing; nonzero means drop members
            // that end up empty.
            int value = !shouldRemoveNonexistentMembers ? 0 : 1;
            java.util.Iterator iterator = m2.keySet().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                GUID memberID = (GUID)iterator.next();
                if (!m1.containsKey(memberID))
                {
                    continue;
                }

                Set toRemove = (Set) m2.get(memberID);
                if (toRemove.isEmpty())
                {
                    m1.remove(memberID);
                }
                else
                {
                    // This is the live set from m1, so the Remover changes the map directly;
                    // removing a key that is not present has no effect.
                    Set keysOfMembershipTypes = (Set) m1.get(memberID);
                    toRemove.forEach(new UserGroupPersistenceUtils.MembershipTypeKeyRemover(keysOfMembershipTypes));
                    // A member emptied by removing types is dropped only when the flag is set;
                    // otherwise an empty set is kept.
                    if (value != 0 && keysOfMembershipTypes.isEmpty())
                    {
                        m1.remove(memberID);
                    }
                }
            }
        }

		/// <summary>
		/// Used by MembershipTypeKeyRemover; it works on the type's key string, not on the type
		/// object.
		/// </summary>
		[LineNumberTable(216)]
		static void removeKey(Set set, MembershipType mt)
		{
			set.remove(mt.getKey());
		}

		/// <summary>
		/// Used by MembershipTypeKeyAdder to store the type's key string.
		/// </summary>
		[LineNumberTable(197)]
		static void addKey(Set set, MembershipType mt)
		{
			set.add(mt.getKey());
		}

		/// <summary>
		/// Maps a membership type to its key; used as the key extractor when indexing valid types.
		/// </summary>
		private sealed class MembershipTypeKeyFunction : Function
		{
			/// <summary>
			/// Provides the key used by Collections.toMap in convertToMembershipTypesMap.
			/// </summary>
			public object apply(object c) => ((MembershipType) c).getKey();

			/// <summary>
			/// The default compose and andThen methods are passed on to the interface's shared
			/// default implementations.
			/// </summary>
			public Function compose(Function c) => Function.__DefaultMethods.compose(this, c);

			public Function andThen(Function c) => Function.__DefaultMethods.andThen(this, c);
		}

		/// <summary>
		/// Adds the key of each membership type passed to it to the given key set.
		/// </summary>
		private sealed class MembershipTypeKeyAdder : Consumer
		{
			/// <summary>
			/// The target key set, which is the member's set inside the members map, so each add
			/// lands in that map.
			/// </summary>
			private readonly Set keys;

			internal MembershipTypeKeyAdder(Set c) => this.keys = c;
			public void accept(object c) => UserGroupPersistenceUtils.addKey(this.keys, (MembershipType) c);

			public Consumer andThen(Consumer c) => Consumer.__DefaultMethods.andThen(this, c);
		}

		/// <summary>
		/// Removes the key of each membership type passed to it from the given key set.
		/// </summary>
		private sealed class MembershipTypeKeyRemover : Consumer
		{
			/// <summary>
			/// The member's key set inside the members map; removals change that map directly.
			/// </summary>
			private readonly Set keys;

			internal MembershipTypeKeyRemover(Set c) => this.keys = c;
			public void accept(object c) => UserGroupPersistenceUtils.removeKey(this.keys, (MembershipType) c);

			public Consumer andThen(Consumer c) => Consumer.__DefaultMethods.andThen(this, c);
		}
	}
}
