/*
 * Converts a group's state to and from a text-only form for storage. toJsonizedPersistenceUnit
 * turns the live membership and field data into plain maps and passes them through the public
 * constructor, which stores every value as a string in the properties map. It then hands the unit
 * to FileSystemPersistenceHelper for encoding. On the way back, each getter reads its string by a
 * fixed key and parses it, returning a fallback instead of throwing when the text is missing or
 * malformed. createReplacementForCorruptedData supplies a nearly empty unit whose only property
 * marks it inactive.
 */
using System;

namespace cytanor.usersandgroups.api.groups.persistence
{
	/// <summary>
	/// Holds one group as a map of string properties plus a separate map of field strings; every
	/// value is kept as text so it can be JSON-encoded and read back, and each getter falls back to
	/// a default when a property is missing or unreadable.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class UserGroupPersistenceUnit : global::java.lang.Object
	{
		// These keys name entries in the properties map; changing one makes previously stored
		// groups lose that value on read, since the getters look up by these exact strings.
		public const global::System.String PROPERTY_PARENTID = "parentID";

		public const global::System.String PROPERTY_GROUPNAME = "groupName";

		public const global::System.String PROPERTY_GROUPTYPE = "groupType";

		public const global::System.String PROPERTY_LASTMODIFIED = "lastModified";

		public const global::System.String PROPERTY_ACTIVE = "active";

		public const global::System.String PROPERTY_MEMBERS = "members";

		public const global::System.String PROPERTY_PERMISSIONS = "permissions";

		// Every getter except getFields reads from this map through getProperty, which treats a
		// null map like an empty one.
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private global::java.util.HashMap properties;

		// Maps each field key to that field's value already encoded as JSON text. It is kept apart
		// from the properties, so field keys cannot clash with the fixed property keys.
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private global::java.util.HashMap fields;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/id/GUID;Ljava/lang/String;Ljava/lang/String;JZLjava/util/HashMap<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/Set<Ljava/lang/String;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 161, 68, 137, 108, 100, 152, 115, 115, 121, 120, 126, 158, 105 })]
		public UserGroupPersistenceUnit([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.id.GUID parentID, global::System.String groupName, global::System.String groupType, long lastModified, bool active, global::java.util.HashMap members, global::java.util.HashMap fields, global::java.util.Set permissions)
		{
			// Every property is stored as a string: the parent ID as its text form, the time and
			// flag through String.valueOf, members and permissions as nested JSON strings.
			int num = active ? 1 : 0;
			this.properties = new global::java.util.HashMap();
			// A root group has no parent, so the key is left out entirely; getParentID then
			// returns null for it.
			if (parentID != null)
			{
				// The GUID's toString form is what getParentID later passes back to the GUID
				// constructor, so the two must round-trip.
				this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_PARENTID, parentID.toString());
			}
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_GROUPNAME, groupName);
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_GROUPTYPE, groupType);
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_LASTMODIFIED, global::java.lang.String.valueOf(lastModified));
			// String.valueOf on a boolean yields "true" or "false", the exact forms isActive
			// parses back.
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_ACTIVE, global::java.lang.String.valueOf(num != 0));
			// The stored text is what getMembers decodes as a map from GUID to a set of strings,
			// so members must hold only that shape to read back.
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_MEMBERS, new global::cytanor.lib.json.Json().toJson(members));
			this.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_PERMISSIONS, new global::cytanor.lib.json.Json().toJson(permissions));
			// The caller's map is stored as is, not copied, so later changes to it show up here.
			this.fields = fields;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(188)]
		public virtual global::java.util.HashMap getFields()
		{
			// When no fields map is set, a fresh empty map is returned on each call and not
			// stored, so entries put into it are lost.
			return (this.fields != null) ? this.fields : new global::java.util.HashMap();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(137)]
		public virtual global::System.String getGroupName()
		{
			return this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_GROUPNAME);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(144)]
		public virtual global::System.String getGroupType()
		{
			return this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_GROUPTYPE);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 66, 109, 125, 98 })]
		public virtual long getLastModified()
		{
			try
			{
				global::System.String lastModifiedString = this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_LASTMODIFIED);
				// Long.parseLong throws NumberFormatException both for malformed text and for
				// null, so a missing property also lands in the catch.
				return global::java.lang.Long.parseLong(lastModifiedString);
			}
			catch (global::java.lang.NumberFormatException)
			{
				// The fallback is the current time in milliseconds, so a unit without a readable
				// timestamp reports a different value on every call.
				return global::java.lang.System.currentTimeMillis();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/HashMap<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 98, 98, 109, 127, 59, 98 })]
		public virtual global::java.util.HashMap getMembers()
		{
			try
			{
				global::System.String value = this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_MEMBERS);
				// Decodes the JSON into a map from member GUID to a set of membership type keys,
				// the shape that convertToMembersMap builds. The cast expects the library to
				// return a HashMap for this type.
				return (global::java.util.HashMap)new global::cytanor.lib.json.Json().fromJson(value, new global::cytanor.lib.json.JsonParameterizedType(global::ikvm.@internal.ClassLiteral<global::java.util.Map>.Value, new global::java.lang.reflect.Type[] { global::ikvm.@internal.ClassLiteral<global::cytanor.id.GUID>.Value, new global::cytanor.lib.json.JsonParameterizedType(global::ikvm.@internal.ClassLiteral<global::java.util.Set>.Value, new global::java.lang.reflect.Type[] { global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value }) }));
			}
			catch (global::cytanor.lib.json.JsonException)
			{
				// Only JsonException is caught: a decoding failure becomes an empty map, so a
				// damaged members entry reads as a group with no members.
				return new global::java.util.HashMap();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 98, 141, 125, 98 })]
		public virtual global::cytanor.id.GUID getParentID()
		{
			global::System.String guidString = this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_PARENTID);
			try
			{
				// Any exception from building the GUID, including a failed parse of bad text,
				// yields null, so a malformed parent ID reads the same as no parent.
				return new global::cytanor.id.GUID(guidString);
			}
			catch (global::System.Exception)
			{
				return null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 93, 66, 109, 127, 32, 98 })]
		public virtual global::java.util.Set getPermissions()
		{
			try
			{
				global::System.String value = this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_PERMISSIONS);
				// Decodes the JSON written by the constructor back into a set of permission
				// strings.
				return (global::java.util.Set)new global::cytanor.lib.json.Json().fromJson(value, new global::cytanor.lib.json.JsonParameterizedType(global::ikvm.@internal.ClassLiteral<global::java.util.Set>.Value, new global::java.lang.reflect.Type[] { global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value }));
			}
			catch (global::cytanor.lib.json.JsonException)
			{
				// A JsonException yields an empty, modifiable HashSet rather than propagating, so
				// callers see no permissions.
				return new global::java.util.HashSet();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 101, 98, 109, 100, 131 })]
		public virtual bool isActive()
		{
			global::System.String activeString = this.getProperty(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_ACTIVE);
			bool flag = activeString == null;
			bool result;
			if (flag)
			{
				// A missing active property counts as active; createReplacementForCorruptedData
				// stores "false" explicitly so that its unit reads as inactive.
				result = true;
			}
			else
			{
				// Boolean.parseBoolean returns true only for "true" in any letter case, so any
				// other text, such as "yes" or "1", reads as inactive.
				result = global::java.lang.Boolean.parseBoolean(activeString);
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/id/GUID;Ljava/lang/String;Ljava/lang/String;JZLcom/solrivik/usersandgroups/api/groups/UserGroupMembership;Lcom/solrivik/usersandgroups/api/groups/MutableUserGroupData;Ljava/util/Set<Ljava/lang/String;>;)[B")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 65, 68, 105, 109, 125, 108, 111, 113, 99, 106, 114, 127, 9, 99 })]
		public static byte[] toJsonizedPersistenceUnit([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.id.GUID parentID, global::System.String groupName, global::System.String groupType, long lastModified, bool active, global::cytanor.usersandgroups.api.groups.UserGroupMembership membership, global::cytanor.usersandgroups.api.groups.MutableUserGroupData groupData, global::java.util.Set permissions)
		{
			int activeNum = active ? 1 : 0;
			try
			{
				// Only the included fields are written, each value JSON-encoded on its own and
				// stored under the field's key, so the fields map holds strings of JSON.
				global::java.util.Set includedFields = groupData.getIncludedFields();
				// Sized to the number of included fields so the map need not grow while it is
				// filled.
				global::java.util.HashMap fieldMap = new global::java.util.HashMap(includedFields.size());
				global::java.util.Iterator iterator = includedFields.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.usersandgroups.api.UserGroupField userField = (global::cytanor.usersandgroups.api.UserGroupField)iterator.next();
					// groupData.get returns a plain Object, and toJson turns it into text, so only
					// strings are put into this map.
					global::System.Object value = groupData.get(userField);
					global::System.String valueString = new global::cytanor.lib.json.Json().toJson(value);
					// Two fields with the same key would overwrite each other here, and the later
					// one in iteration order would win.
					fieldMap.put(userField.getKey(), valueString);
				}
				// Membership objects are flattened into a map from member ID to key sets before
				// the constructor turns them into JSON text.
				global::java.util.HashMap membersMap = global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.convertToMembersMap(membership);
				global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit persistenceUnit = new global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit(parentID, groupName, groupType, lastModified, activeNum != 0, membersMap, fieldMap, permissions);
				// Encoding of the finished unit is left to FileSystemPersistenceHelper. Any
				// exception from it, or from the steps above, is handled by the catch below.
				return global::cytanor.usersandgroups.api.FileSystemPersistenceHelper.toEncodedJsonized(persistenceUnit);
			}
			catch (global::System.Exception localException)
			{
				// Exceptions that do not map to java.lang.Exception are rethrown unchanged instead
				// of being wrapped.
				global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(localException, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				throw new global::cytanor.error.PersistenceException(ex);
			}
		}

		// Kept private so only createReplacementForCorruptedData can build a unit without going
		// through the full constructor.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(40)]
		private UserGroupPersistenceUnit()
		{
		}

		// Flattens a membership into a map from member GUID to the set of its membership type
		// keys. A member holding types with keys owner and viewer maps to {owner, viewer}. Keys
		// are already lowercase from MembershipType, so types that differ only in case collapse
		// into one entry.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupMembership;)Ljava/util/HashMap<Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 66, 103, 127, 2, 127, 13, 106, 99 })]
		private static global::java.util.HashMap convertToMembersMap(global::cytanor.usersandgroups.api.groups.UserGroupMembership membership)
		{
			global::java.util.HashMap membersMap = new global::java.util.HashMap();
			global::java.util.Iterator iterator = membership.getMemberIDs().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.id.GUID memberID = (global::cytanor.id.GUID)iterator.next();
				global::java.util.Set membershipTypeKeys = (global::java.util.Set)membership.getMembershipTypes(memberID).stream().map(new global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.MembershipTypeKeyFunction()).collect(global::java.util.stream.Collectors.toSet());
				membersMap.put(memberID, membershipTypeKeys);
			}
			return membersMap;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(208)]
		private global::System.String getProperty(global::System.String key)
		{
			// Returns null both when the key is missing and when the properties map itself is
			// null, and each getter turns that null into its own default.
			return (this.properties != null) ? ((global::System.String)this.properties.get(key)) : null;
		}

		// The unit built here has no fields map and only the active property, set to "false". As a
		// result, isActive returns false, getGroupName and getGroupType return null,
		// getLastModified returns the current time and getFields returns an empty map.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 162, 103, 108, 120 })]
		public static global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit createReplacementForCorruptedData()
		{
			global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit persistenceUnit = new global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit();
			persistenceUnit.properties = new global::java.util.HashMap();
			persistenceUnit.properties.put(global::cytanor.usersandgroups.api.groups.persistence.UserGroupPersistenceUnit.PROPERTY_ACTIVE, global::java.lang.String.valueOf(false));
			return persistenceUnit;
		}


		// Maps a MembershipType to its key for the stream in convertToMembersMap.
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class MembershipTypeKeyFunction : global::System.Object, global::java.util.function.Function
		{
			internal MembershipTypeKeyFunction()
			{
			}

			public global::System.Object apply(global::System.Object a)
			{
				// The stream element is cast to MembershipType, and the key it returns is the
				// lowercased form set by MembershipType's constructor.
				return ((MembershipType)a).getKey();
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public global::java.util.function.Function compose(global::java.util.function.Function a)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, a);
			}

			[global::System.Runtime.CompilerServices.SpecialName]
			public global::java.util.function.Function andThen(global::java.util.function.Function a)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, a);
			}
		}
	}
}
