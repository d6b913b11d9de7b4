/*
 * Holds one user group's state: its ID, optional parent ID, name, type, last-modified value,
 * active flag, membership, field data and granted permissions. Every field is final, and instances
 * are made only through create, because the constructor is private. Membership queries go straight
 * to the UserGroupMembership instance. copyWith builds a new instance that keeps everything except
 * the membership. getDisplayName looks up predefined groups through a static map, built lazily
 * from plugins and keyed by name plus type, and uses the plain name when nothing matches.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.lib.i18n;
using cytanor.plugin;
using cytanor.usersandgroups;
using cytanor.permissions;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.usersandgroups.api.groups
{
	[Signature("Ljava/lang/Object;Lcom/solrivik/lib/i18n/DisplayableKey<Ljava/lang/String;>;")]
	[SourceFile("SourceFile")]
	public class UserGroupInfo : Object, DisplayableKey
	{
		/// <summary>
		/// Cache of predefined groups from plugins, keyed by UserGroupKey. It stays null until the
		/// first getDisplayName call fills it, and it is shared by all instances.
		/// </summary>
		[Signature("Ljava/util/Map<Lcom/solrivik/usersandgroups/api/groups/UserGroupKey;Lcom/solrivik/usersandgroups/api/groups/PredefinedUserGroup;>;")]
		private static Map predefinedGroups;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GUID id;

		/// <summary>
		/// May be null, since create marks this parameter as nullable; hasParent checks for exactly
		/// that null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GUID parentId;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string name;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GroupType type;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long modifiedTime;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool activeFlag;

		/// <summary>
		/// Stored as given, with no copy, so every query that getMemberIDs, hasMember and similar
		/// methods make reflects this object. copyWith is the way to get an instance with different
		/// membership.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private UserGroupMembership groupMembership;

		/// <summary>
		/// The constructor stores its own copy made with copy(), so later changes to the caller's
		/// MutableUserGroupData do not reach this instance.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MutableUserGroupData data;

		/// <summary>
		/// The constructor copies this set into a new HashSet and wraps it as unmodifiable. Callers
		/// cannot add to it, and changes to the set passed to create do not show here.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		private Set grantedPermissions;

		[LineNumberTable(154)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Set getMemberIDs()
		{
			return groupMembership.getMemberIDs();
		}

		[LineNumberTable(145)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		public virtual Set getPermissions()
		{
			// Returns the stored unmodifiable set itself, so an attempt to modify it throws
			// UnsupportedOperationException.
			return grantedPermissions;
		}

		[LineNumberTable(138)]
		public virtual bool isActive()
		{
			return activeFlag;
		}

		[LineNumberTable(117)]
		public virtual GroupType getType()
		{
			return type;
		}

		[LineNumberTable(new byte[]
		{
			159, 82, 130, 104, 103, 127,
			1, 167, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDisplayName()
		{
			// The map is built once, on the first call from any instance, and is never rebuilt.
			// Predefined groups that the plugin manager returns only after that first build are
			// not seen.
			if (UserGroupInfo.predefinedGroups == null)
			{
				HashMap hashMap = new HashMap();
				// Each PredefinedUserGroup from the plugin manager is put into the map under its
				// own getGroupKey(). If two share a key, HashMap.put keeps the last one visited.
				ServerPluginManager.getInstance().@get(ClassLiteral<PredefinedUserGroup>.Value).forEach(new UserGroupInfo.PredefinedGroupCollector(hashMap));
				UserGroupInfo.predefinedGroups = hashMap;
			}
			// The lookup uses the key built from this group's name and type, so a predefined entry
			// matches only when its getGroupKey() equals that pair.
			PredefinedUserGroup predefinedUserGroup = (PredefinedUserGroup)UserGroupInfo.predefinedGroups.@get(getGroupKey());
			// With no predefined match, the stored name is used as is.
			return predefinedUserGroup != null ? predefinedUserGroup.getDisplayName() : getName();
		}

		[LineNumberTable(82)]
		public virtual GUID getID()
		{
			return id;
		}

		[LineNumberTable(195)]
		[Signature("(Lcom/solrivik/id/GUID;)Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Set getMembershipTypes(GUID userID)
		{
			return groupMembership.getMembershipTypes(userID);
		}

		[LineNumberTable(96)]
		public virtual GUID getParentID()
		{
			return parentId;
		}

		[LineNumberTable(new byte[] { 159, 90, 130, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<VALUE:Ljava/lang/Object;>(Lcom/solrivik/usersandgroups/api/UserGroupField<TVALUE;>;)TVALUE;")]
		public virtual object getValue(UserGroupField @field)
		{
			// Absent fields give null without calling copyValue. Present values are passed through
			// the field's copyValue before they are returned.
			object obj = data.@get(@field);
			return (obj == null) ? null : @field.copyValue(obj);
		}

		[LineNumberTable(110)]
		public virtual string getName()
		{
			return name;
		}

		[LineNumberTable(163)]
		[Signature("(Lcom/solrivik/usersandgroups/api/groups/MembershipType;)Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Set getMemberIDs(MembershipType membershipType)
		{
			return groupMembership.getMemberIDs(membershipType);
		}

		[LineNumberTable(226)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserGroupInfo copyWith(UserGroupMembership membership)
		{
			// Keeps the parent, ID, name, type, timestamp, data, permissions and active flag, and
			// swaps in only the given membership. The constructor takes fresh copies of the data
			// and permissions again.
			return create(parentId, id, name, type, modifiedTime, membership, data, grantedPermissions, activeFlag);
		}

		[LineNumberTable(103)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserGroupKey getGroupKey()
		{
			// The key depends only on name and type, not on the ID. Two groups with the same name
			// and type therefore resolve to the same predefined display name.
			return UserGroupKey.of(name, type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(180)]
		public virtual bool hasMember(GUID userID)
		{
			return groupMembership.contains(userID);
		}

		[LineNumberTable(124)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isAuthenticationGroup()
		{
			// Calls equals on the constant, so the result is false, not an exception, when type
			// differs or is null.
			return UsersAndGroups.GROUPTYPE_AUTH.equals(type);
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 129, 68, 105, 104, 104, 104, 105, 105,
			105, 110, 115, 104
		})]
		[Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/id/GUID;Ljava/lang/String;Lcom/solrivik/usersandgroups/api/groups/GroupType;JLcom/solrivik/usersandgroups/api/groups/UserGroupMembership;Lcom/solrivik/usersandgroups/api/groups/MutableUserGroupData;Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;Z)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UserGroupInfo(GUID parentID, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] GUID groupID, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string groupName, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] GroupType groupType, long lastModified, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] UserGroupMembership membership, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] MutableUserGroupData groupData, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Set permissions, bool active)
		{
			int num = active ? 1 : 0;
			parentId = parentID;
			id = groupID;
			name = groupName;
			type = groupType;
			modifiedTime = lastModified;
			groupMembership = membership;
			// A copy is taken here, so the caller's object stays independent of this instance.
			data = groupData.copy();
			// Copying before wrapping isolates this set from the caller's set. Wrapping alone
			// would still show later changes made through the caller's reference.
			grantedPermissions = Collections.unmodifiableSet(new HashSet(permissions));
			activeFlag = num != 0;
		}

		[LineNumberTable(244)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void addPredefinedGroup(Map m, PredefinedUserGroup pug)
		{
			// Used by PredefinedGroupCollector while the predefined-group cache is built. A second
			// group with an equal key replaces the first.
			m.put(pug.getGroupKey(), pug);
		}

		[LineNumberTable(new byte[] { 159, 130, 161, 68 })]
		[Signature("(Lcom/solrivik/id/GUID;Lcom/solrivik/id/GUID;Ljava/lang/String;Lcom/solrivik/usersandgroups/api/groups/GroupType;JLcom/solrivik/usersandgroups/api/groups/UserGroupMembership;Lcom/solrivik/usersandgroups/api/groups/MutableUserGroupData;Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;Z)Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UserGroupInfo create([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] GUID parentID, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] GUID groupID, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string groupName, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] GroupType groupType, long lastModified, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] UserGroupMembership membership, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] MutableUserGroupData groupData, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Set permissions, bool active)
		{
			int num = active ? 1 : 0;
			// The only way to build an instance, since the constructor is private. All arguments
			// except parentID are annotated as non-null.
			return new UserGroupInfo(parentID, groupID, groupName, groupType, lastModified, membership, groupData, permissions, num != 0);
		}

		[LineNumberTable(234)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getKey()
		{
			// The DisplayableKey key is the ID's string form. Unlike getGroupKey, it is unique per
			// group ID rather than per name and type.
			return getID().toString();
		}

		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasParent()
		{
			// True only when a parent ID was supplied to create.
			return getParentID() != null;
		}

		[LineNumberTable(131)]
		public virtual long getLastModified()
		{
			return modifiedTime;
		}

		[LineNumberTable(171)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasMembers()
		{
			// Defined as the negation of the membership's isEmpty.
			return !groupMembership.isEmpty();
		}

		[LineNumberTable(187)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/usersandgroups/api/groups/MembershipType;>;")]
		public virtual Set getAllMembershipTypes()
		{
			return groupMembership.getAllMembershipTypes();
		}

		[LineNumberTable(202)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual MemberToTypeCardinality getMemberToTypeCardinality()
		{
			return groupMembership.getMemberToTypeCardinality();
		}

		[LineNumberTable(218)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Set getIncludedFields()
		{
			return data.getIncludedFields();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		System.IComparable DisplayableKey.getKey()
		{
			// Explicit interface implementation that returns the same string as the public getKey,
			// typed as IComparable for DisplayableKey.
			return getKey();
		}

		/// <summary>
		/// Consumer passed to forEach over the plugin manager's predefined groups. It writes each
		/// group into the map given at construction through addPredefinedGroup.
		/// </summary>
		[SpecialName]
		private sealed class PredefinedGroupCollector : Consumer
		{
			private readonly Map groups;

			internal PredefinedGroupCollector(Map k)
			{
				groups = k;
			}

			public void accept(object k)
			{
				// The cast assumes the plugin manager returns only PredefinedUserGroup instances
				// for that class lookup. Any other element would throw InvalidCastException.
				addPredefinedGroup(groups, (PredefinedUserGroup)k);
			}

			[SpecialName]
			public Consumer andThen(Consumer k)
			{
				// Composes this consumer with k through the helper that Consumer provides, so that
				// accept is followed by k's accept.
				return Consumer.__n371e0bbe69d3da72c8a9571a(this, k);
			}
		}
	}
}
