/*
 * Supplies search data for user groups by turning each UserGroupInfo held in a SessionSafeCache
 * into a flat map of searchable values keyed by string. The constructor keeps only the group
 * fields that carry a search tag. It builds the fixed list of search tags from those fields plus
 * four built-in tags. Reads go through the cache's global map: getCacheEntry and getCacheEntries
 * build entries on demand, and iterator walks the IDs of active groups. The groupCreated,
 * groupDeleted and groupUpdated methods build entries with createCacheEntry and push them to every
 * listener that the base class's getListeners returns.
 */
namespace cytanor.usersandgroups.api.groups.search
{
	/// <summary>
	/// Entries are keyed by group GUID. Nothing besides the field and tag lists is stored here, so
	/// every entry is rebuilt from the cache on each request.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Signature("Lcom/solrivik/search/AbstractSearchDataCache<Lcom/solrivik/id/GUID;>;")]
	public class UserGroupSearchDataCache : global::cytanor.search.AbstractSearchDataCache
	{
		/// <summary>
		/// Source of group data for every read; lookups go through getFromGlobalMap and
		/// keySetFromGlobalMap only.
		/// </summary>
		[global::IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/groups/SessionSafeCache<Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;")]
		private readonly global::cytanor.usersandgroups.api.groups.SessionSafeCache groupInfoCache;

		/// <summary>
		/// Only the fields with a non-null search tag, in the order given to the constructor. Each
		/// one adds one key to every cache entry.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;")]
		private readonly global::java.util.List fields;

		/// <summary>
		/// Tags of the kept fields in the same order, followed by the group name, group type,
		/// member ID and group permissions tags. The list is read-only once built.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/search/SearchTag;>;")]
		private readonly global::java.util.List searchTags;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/SessionSafeCache<Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Object;>;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 98, 105, 100, 145, 100, 145, 104, 159, 17, 127, 12, 109, 109, 109, 
			109, 109 })]
		public UserGroupSearchDataCache(global::cytanor.usersandgroups.api.groups.SessionSafeCache groupInfoCache, global::java.util.List userGroupFields)
		{
			// Both arguments are checked before any field is set, so a failed construction stops
			// before the cache is wired up.
			if (groupInfoCache == null)
			{
				string text = "groupInfoCache must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (userGroupFields == null)
			{
				string text2 = "list of fields must not be null";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			this.groupInfoCache = groupInfoCache;
			// Drops fields without a search tag and wraps the result so the list cannot change
			// after construction. A field list with no tagged fields gives an empty list, and
			// entries then hold only the four built-in keys.
			this.fields = global::java.util.Collections.unmodifiableList((global::java.util.List)userGroupFields.stream().filter((global::java.util.function.Predicate)(object)new global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache.HasSearchTagFilter()).collect(global::java.util.stream.Collectors.toList()));
			// Built from the filtered fields, so its first entries line up one-to-one with fields.
			// The four built-in tags are appended after them.
			global::java.util.List list = (global::java.util.List)this.fields.stream().map((global::java.util.function.Function)(object)new global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache.SearchTagMapper()).collect(global::java.util.stream.Collectors.toList());
			list.@add(new global::cytanor.usersandgroups.groups.search.SearchTagGroupName());
			list.@add(new global::cytanor.usersandgroups.groups.search.SearchTagGroupType());
			list.@add(new global::cytanor.usersandgroups.groups.search.SearchTagMemberId());
			list.@add(new global::cytanor.usersandgroups.groups.search.SearchTagGroupPermissions());
			this.searchTags = global::java.util.Collections.unmodifiableList(list);
		}

		/// <summary>
		/// Builds one entry from the given info and hands the same map instance to each listener.
		/// The listener array is read once, before the loop starts.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 66, 104, 105, 104, 118, 42, 169 })]
		public virtual void groupCreated(global::cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			global::cytanor.id.GUID id = groupInfo.getID();
			global::java.util.Map cacheEntry = this.createCacheEntry(groupInfo);
			global::cytanor.search.SearchDataCacheChangeListener[] listeners = this.getListeners();
			global::cytanor.search.SearchDataCacheChangeListener[] array = listeners;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				global::cytanor.search.SearchDataCacheChangeListener searchDataCacheChangeListener = array[i];
				searchDataCacheChangeListener.entryAdded(id, cacheEntry);
			}
		}

		/// <summary>
		/// The entry is built from the passed info rather than looked up in the cache, so a removal
		/// can still be reported with full values when the group is no longer cached.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 66, 104, 105, 104, 118, 42, 169 })]
		public virtual void groupDeleted(global::cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			global::cytanor.id.GUID id = groupInfo.getID();
			global::java.util.Map cacheEntry = this.createCacheEntry(groupInfo);
			global::cytanor.search.SearchDataCacheChangeListener[] listeners = this.getListeners();
			global::cytanor.search.SearchDataCacheChangeListener[] array = listeners;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				global::cytanor.search.SearchDataCacheChangeListener searchDataCacheChangeListener = array[i];
				searchDataCacheChangeListener.entryRemoved(id, cacheEntry);
			}
		}

		/// <summary>
		/// Uses the old info's ID, so listeners see the change under the ID the group had before
		/// the update. Both the old and new entries are built before any listener is called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 107, 98, 104, 105, 105, 104, 121, 43, 169 })]
		public virtual void groupUpdated(global::cytanor.usersandgroups.api.groups.UserGroupInfo oldGroupInfo, global::cytanor.usersandgroups.api.groups.UserGroupInfo newGroupInfo)
		{
			global::cytanor.id.GUID id = oldGroupInfo.getID();
			global::java.util.Map cacheEntry = this.createCacheEntry(oldGroupInfo);
			global::java.util.Map cacheEntry2 = this.createCacheEntry(newGroupInfo);
			global::cytanor.search.SearchDataCacheChangeListener[] listeners = this.getListeners();
			global::cytanor.search.SearchDataCacheChangeListener[] array = listeners;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				global::cytanor.search.SearchDataCacheChangeListener searchDataCacheChangeListener = array[i];
				searchDataCacheChangeListener.entryChanged(id, cacheEntry, cacheEntry2);
			}
		}

		/// <summary>
		/// Reads the current info for the ID from the global map and returns its active flag.
		/// ActiveGroupFilter calls it while the iterator from iterator() is consumed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(109)]
		private bool isGroupActive(global::cytanor.id.GUID guid)
		{
			return ((global::cytanor.usersandgroups.api.groups.UserGroupInfo)this.groupInfoCache.getFromGlobalMap(guid)).isActive();
		}

		/// <summary>
		/// Decides which fields the constructor keeps: a field counts only if its search tag is
		/// non-null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(53)]
		private static bool hasSearchTag(global::cytanor.usersandgroups.api.UserGroupField ugf)
		{
			return ugf.getSearchTag() != null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 162, 135, 120, 120, 147, 120, 115, 108, 142, 127, 2, 117, 99 })]
		private global::java.util.Map createCacheEntry(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			// A new map is built on each call, so callers do not share state through it. Note that
			// the "groupname" key holds the string form of the group's ID.
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			((global::java.util.Map)hashMap).put("groupname", ugi.getID().toString());
			((global::java.util.Map)hashMap).put("grouptype", ugi.getType().getName());
			((global::java.util.Map)hashMap).put("memberid", ugi.getMemberIDs());
			global::java.util.Set set;
			// For the group whose ID equals UsersAndGroups.GROUPID_ADMIN, every Permission value is listed,
			// whatever the group's own permission set holds.
			if (global::cytanor.usersandgroups.UsersAndGroups.GROUPID_ADMIN.equals(ugi.getID()))
			{
				set = new global::java.util.HashSet(global::java.util.Arrays.asList(global::cytanor.permissions.Permission.values()));
			}
			else
			{
				// Every other group stores whatever
				// Permission.filterOutPermissionsWithoutGrantedAncestorPermissions returns for its
				// own permissions.
				set = global::cytanor.permissions.Permission.filterOutPermissionsWithoutGrantedAncestorPermissions(ugi.getPermissions());
			}
			global::java.util.Set set2 = set;
			((global::java.util.Map)hashMap).put("permissions", set2);
			// The field keys are written after the four built-in keys. A field whose key equals
			// "groupname", "grouptype", "memberid" or "permissions" therefore replaces that value,
			// because put overwrites.
			global::java.util.Iterator iterator = this.fields.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.usersandgroups.api.UserGroupField userGroupField = (global::cytanor.usersandgroups.api.UserGroupField)iterator.next();
				((global::java.util.Map)hashMap).put(userGroupField.getKey(), ugi.getValue(userGroupField));
			}
			return hashMap;
		}

		/// <summary>
		/// Returns null when the global map has no info for the ID; otherwise it returns a freshly
		/// built entry.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/id/GUID;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 162, 115, 100, 131 })]
		public virtual global::java.util.Map getCacheEntry([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.id.GUID groupID)
		{
			global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroupInfo = (global::cytanor.usersandgroups.api.groups.UserGroupInfo)this.groupInfoCache.getFromGlobalMap(groupID);
			if (userGroupInfo == null)
			{
				return null;
			}
			return this.createCacheEntry(userGroupInfo);
		}

		/// <summary>
		/// Returns the same read-only list on each call.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/search/SearchTag;>;")]
		[global::IKVM.Attributes.LineNumberTable(67)]
		internal virtual global::java.util.List getSearchTags()
		{
			return this.searchTags;
		}

		/// <summary>
		/// Walks the IDs in list order and skips those with no cached info. Skipped IDs do not
		/// count toward the limit.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/solrivik/id/GUID;>;I)Ljava/util/Map<Lcom/solrivik/id/GUID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 135, 124, 106, 131, 115, 100, 149, 131 })]
		public virtual global::java.util.Map getCacheEntries([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::java.util.List groupIDs, int limit)
		{
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			global::java.util.Iterator iterator = groupIDs.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.id.GUID guid = (global::cytanor.id.GUID)iterator.next();
				// Checked before each lookup. With IDs [a, missing, b, c] and limit 2, a and b are
				// added, the missing ID is skipped, and the method returns {a, b} on reaching c. A
				// limit of 0 always gives an empty map. A negative limit never matches a size, so
				// every found ID is returned.
				if (((global::java.util.Map)hashMap).size() == limit)
				{
					return hashMap;
				}
				global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroupInfo = (global::cytanor.usersandgroups.api.groups.UserGroupInfo)this.groupInfoCache.getFromGlobalMap(guid);
				// Entries are keyed by the info's own ID, so a repeated ID overwrites its earlier
				// entry and does not grow the map.
				if (userGroupInfo != null)
				{
					((global::java.util.Map)hashMap).put(userGroupInfo.getID(), this.createCacheEntry(userGroupInfo));
				}
			}
			return hashMap;
		}

		/// <summary>
		/// Streams the global map's key set through ActiveGroupFilter. The filter runs lazily as
		/// the returned iterator advances, so activity is checked when each ID is reached, not when
		/// iterator() is called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
		[global::IKVM.Attributes.LineNumberTable(109)]
		public override global::java.util.Iterator iterator()
		{
			return this.groupInfoCache.keySetFromGlobalMap().stream().filter((global::java.util.function.Predicate)(object)new global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache.ActiveGroupFilter(this)).iterator();
		}

		/// <summary>
		/// Object-typed overload of getCacheEntry that casts its argument to GUID and forwards it.
		/// A non-GUID argument throws InvalidCastException.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(33)]
		public override global::java.util.Map getCacheEntry([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::System.Object obj)
		{
			return this.getCacheEntry((global::cytanor.id.GUID)obj);
		}

		/// <summary>
		/// Stream predicate used for the constructor's field filter. Its and, negate and or members
		/// delegate to the interface's shared default implementations.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class HasSearchTagFilter : global::java.util.function.Predicate
		{
			internal HasSearchTagFilter()
			{
			}

			bool global::java.util.function.Predicate.test(global::System.Object d)
			{
				return global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache.hasSearchTag((global::cytanor.usersandgroups.api.UserGroupField)d);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.and(global::java.util.function.Predicate d)
			{
				return global::java.util.function.Predicate.__DefaultMethods.and(this, d);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.negate()
			{
				return global::java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.or(global::java.util.function.Predicate d)
			{
				return global::java.util.function.Predicate.__DefaultMethods.or(this, d);
			}
		}

		/// <summary>
		/// Maps a field to its search tag when the constructor builds the tag list.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class SearchTagMapper : global::java.util.function.Function
		{
			internal SearchTagMapper()
			{
			}

			global::System.Object global::java.util.function.Function.apply(global::System.Object d)
			{
				return ((global::cytanor.usersandgroups.api.UserGroupField)d).getSearchTag();
			}

			global::java.util.function.Function global::java.util.function.Function.andThen(global::java.util.function.Function d)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, d);
			}

			global::java.util.function.Function global::java.util.function.Function.compose(global::java.util.function.Function d)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, d);
			}
		}

		/// <summary>
		/// Keeps a reference to its owning cache so that test can call the private isGroupActive
		/// for each ID.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ActiveGroupFilter : global::java.util.function.Predicate
		{

			private readonly global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache owner;

			internal ActiveGroupFilter(global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache d)
			{
				this.owner = d;
			}

			bool global::java.util.function.Predicate.test(global::System.Object d)
			{
				return this.owner.isGroupActive((global::cytanor.id.GUID)d);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.and(global::java.util.function.Predicate d)
			{
				return global::java.util.function.Predicate.__DefaultMethods.and(this, d);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.negate()
			{
				return global::java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			global::java.util.function.Predicate global::java.util.function.Predicate.or(global::java.util.function.Predicate d)
			{
				return global::java.util.function.Predicate.__DefaultMethods.or(this, d);
			}
		}
	}

}
