/*
 * Keeps a search index of authorization group names as one lazily built shared instance. The index
 * takes its contents from AuthGroupSearchCache, which unions the groups of every user account that
 * has stored roles. Later changes reach the index as add and remove notifications sent to the
 * cache's listeners. handleCorruptedSearchindexEntries compares one user's groups before and after
 * a change and sends those notifications, checking the user search engine to see whether a group
 * still exists elsewhere. createDisplayValuesIterator queries the index by prefix and returns
 * matching names.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user
{
	[SourceFile("SourceFile")]
	public class AuthGroupManager : java.lang.Object
	{
		/// <summary>
		/// Single field of every index entry; it matches the "names" tag added in the constructor
		/// and the field searched in createDisplayValuesIterator.
		/// </summary>
		private const string KEY = "names";

		/// <summary>
		/// Set once by getInstance and returned by every later call.
		/// </summary>
		private static AuthGroupManager singleton;

		/// <summary>
		/// Group-name index created in the constructor, with authGroupSearchCache as its data
		/// source.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private cytanor.search.index.IndexSearchEngine authGroupNameSearchEngine;

		/// <summary>
		/// Serves both as the index's data source and as the channel through which incremental
		/// changes reach the index's listeners.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AuthGroupManager.AuthGroupSearchCache authGroupSearchCache;

		/// <summary>
		/// Returns a new list, not an iterator; each entry's ID is the group name itself, because
		/// the cache adds entries with the name as their ID.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 122, 98, 114, 110, 127, 12, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		[DynamicAnnotation(new Object[] {
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual java.util.List createDisplayValuesIterator(string searchTerm)
		{
			// Prefix match on the "names" tag; results are the group names themselves, sorted
			// without regard to case.
			cytanor.search.command.SearchCommand searchCommand = new cytanor.search.command.SearchCommand("names",
				cytanor.search.command.SearchCondition.SearchTermOperator.StartsWith, searchTerm);
			cytanor.search.SearchResult result = authGroupNameSearchEngine.search(searchCommand);

			// The collected list is the one that the sort below reorders in place.
			var arrayList = (java.util.List)result.getEntries().stream()
				.map(new SearchResultEntryIdFunction())
				.collect(java.util.stream.Collectors.toList());
			java.util.Collections.sort(arrayList, java.lang.String.CASE_INSENSITIVE_ORDER);
			return arrayList;
		}

		/// <summary>
		/// Only the first call runs the private constructor; every later call returns the stored
		/// instance.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 128, 162, 107, 109, 136, 186, 19, 98, 180,
			150
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AuthGroupManager getInstance()
		{
			// Double-checked creation under the class lock; an IOException from building the index
			// is rethrown unchecked through ErrorCode.throwAny.
			if (singleton == null)
			{
				// Locks on the AuthGroupManager class object, and the second null check keeps two
				// waiting threads from both constructing an instance.
				lock (ikvm.@internal.ClassLiteral<AuthGroupManager>.Value)
				{
					if (singleton == null)
					{
						try
						{
							singleton = new AuthGroupManager();
						}
						catch (java.io.IOException ex)
						{
							cytanor.error.ErrorCode.throwAny(ex);
						}
					}
				}
			}

			return singleton;
		}

		/// <summary>
		/// Brings the name index in line after one user's groups change. For example, previous
		/// {"Admins","Sales"} and current {"admins","HR"} give keys admins→Admins and sales→Sales
		/// versus admins→admins and hr→HR. The first loop removes "Admins" and adds "admins", and
		/// it removes "Sales" unless another user still has it. The second loop adds "HR" if the
		/// user index reports it. If one set holds two names that differ only in case, only the one
		/// put last is kept.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 116, 66, 103, 124, 111, 99, 103, 127, 1,
			113, 131, 127, 9, 111, 111, 107, 144, 110, 222,
			107, 134, 110, 134, 127, 9, 111, 111, 107, 131,
			107, 131, 110, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Set<Ljava/lang/String;>;Ljava/util/Set<Ljava/lang/String;>;)V")]
		internal virtual void handleCorruptedSearchindexEntries(
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nonnull;"
			})]
			java.util.Set
				previousGroups,
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nonnull;"
			})]
			java.util.Set
				currentGroups)
		{
			// Both sets are keyed by lower-cased name so a change in case alone is seen as a
			// rename, not as a removal plus an addition.
			var hashMap = new java.util.HashMap();
			for (var iterator = previousGroups.iterator(); iterator.hasNext();)
			{
				var text = (string) iterator.next();
				((java.util.Map) hashMap).put(java.lang.String.instancehelper_toLowerCase(text), text);
			}

			var hashMap2 = new java.util.HashMap();
			for (var iterator = currentGroups.iterator(); iterator.hasNext();)
			{
				var text2 = (string) iterator.next();
				((java.util.Map) hashMap2).put(java.lang.String.instancehelper_toLowerCase(text2), text2);
			}

			// Handles names the user had before: case-only renames and groups the user lost.
			for (var iterator = ((java.util.Map) hashMap).entrySet().iterator(); iterator.hasNext();)
			{
				var entry = (java.util.Map.Entry) iterator.next();
				var key = (string) entry.getKey();
				var text3 = (string) entry.getValue();
				// Same group in a new case: the index entry is swapped to the new spelling, and
				// nothing happens if the spelling is unchanged.
				if (((java.util.Map) hashMap2).containsKey(key))
				{
					if (!currentGroups.contains(entry.getValue()))
					{
						authGroupSearchCache.remove(text3);
						authGroupSearchCache.add((string) hashMap2.@get(key));
					}
				}
				else if (!containsAuthGroupFast(text3))
				{
					// Removed only when no account in the user index still has this group.
					authGroupSearchCache.remove(text3);
				}
			}

			// Handles names the user did not have before in any case.
			for (var iterator = ((java.util.Map) hashMap2).entrySet().iterator(); iterator.hasNext();)
			{
				var entry2 = (java.util.Map.Entry) iterator.next();
				var key2 = (string) entry2.getKey();
				var text4 = (string) entry2.getValue();
				// A group new to this user is indexed only if the user index already reports it,
				// so that index must be updated before this call.
				if (!((java.util.Map) hashMap).containsKey(key2) && containsAuthGroupFast(text4))
				{
					authGroupSearchCache.add(text4);
				}
			}
		}

		/// <summary>
		/// Declares IOException, which getInstance converts; the "names" tag is added before the
		/// cache is attached with setData.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 131, 130, 105, 120, 119, 109, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new String[] {
			"java.io.IOException"
		})]
		private AuthGroupManager()
		{
			// A separate index of group names only, fed by AuthGroupSearchCache, whose entries are
			// the bare names under the single key "names".
			authGroupNameSearchEngine = new cytanor.search.index.IndexSearchEngine("authgroupname", null, true,
				ikvm.@internal.ClassLiteral<java.lang.String>.Value);
			authGroupNameSearchEngine.addTag(new cytanor.search.SearchTag("names", 0));
			authGroupSearchCache = new AuthGroupManager.AuthGroupSearchCache();
			authGroupNameSearchEngine.setData(authGroupSearchCache);
			return;
		}

		/// <summary>
		/// The entry ID is cast to string, so an entry with a non-string ID throws
		/// ClassCastException here.
		/// </summary>
		[LineNumberTable(83)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static string toString(cytanor.search.SearchResultEntry sre)
		{
			return (string) sre.getId();
		}

		/// <summary>
		/// True when at least one user entry carries exactly this group name; each call runs a full
		/// search on the user index.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 105, 130, 140, 114, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool containsAuthGroupFast(string str)
		{
			// Exact match on the "authgroupname" field of the user search engine, not on this
			// class's own group-name index.
			var searchEngine = UserManager.getRecoveryEnabledInstance().getSearchEngine();
			var command = new cytanor.search.command.SearchCommand("authgroupname",
				cytanor.search.command.SearchCondition.SearchTermOperator.Equals, str);
			var result = searchEngine.search(command);
			return !result.getEntries().isEmpty();
		}

		/// <summary>
		/// Returns the shared group-name index, the same one that createDisplayValuesIterator
		/// queries.
		/// </summary>
		[Signature("()Lcom/solrivik/search/index/IndexSearchEngine<Lcom/solrivik/id/GUID;>;")]
		[LineNumberTable(94)]
		public virtual cytanor.search.index.IndexSearchEngine getSearchEngine()
		{
			return authGroupNameSearchEngine;
		}

		/// <summary>
		/// Data source for the group-name index. iterator lists every group name, getCacheEntry
		/// builds the one-field entry, and add and remove push changes to listeners.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[Signature("Lcom/solrivik/search/AbstractSearchDataCache<Ljava/lang/String;>;")]
		internal class AuthGroupSearchCache : cytanor.search.AbstractSearchDataCache
		{
			/// <summary>
			/// Stores nothing itself; it only notifies each registered listener, passing the name
			/// as both the ID and the "names" value, so with no listeners the call has no effect.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 94, 66, 117, 51, 167 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void add(string str)
			{
				var listeners = getListeners();
				var num = listeners.Length;
				for (var i = 0; i < num; i++)
				{
					var searchDataCacheChangeListeners = listeners[i];
					searchDataCacheChangeListeners.entryAdded(str,
						java.util.Collections.singletonMap(KEY, str));
				}
			}

			/// <summary>
			/// Mirror of add: each listener gets the same ID and one-field entry, so it can find
			/// the values to drop.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 92, 162, 117, 51, 167 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void remove(string str)
			{
				var listeners = getListeners();
				var num = listeners.Length;
				for (var i = 0; i < num; i++)
				{
					var searchDataCacheChangeListeners = listeners[i];
					searchDataCacheChangeListeners.entryRemoved(str,
						java.util.Collections.singletonMap(KEY, str));
				}
			}

			[LineNumberTable(160)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal AuthGroupSearchCache()
			{
			}

			/// <summary>
			/// Builds an immutable one-entry map; for "Sales" the result is {names=Sales}.
			/// </summary>
			[LineNumberTable(168)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			[Signature("(Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			public virtual java.util.Map createCacheEntry(string str)
			{
				return java.util.Collections.singletonMap(KEY, str);
			}

			/// <summary>
			/// The returned iterator covers a snapshot set built at call time, so later account
			/// changes do not affect it.
			/// </summary>
			[Signature("()Ljava/util/Iterator<Ljava/lang/String;>;")]
			[LineNumberTable(new byte[] { 159, 98, 66, 103, 109, 103, 105, 109, 111, 99 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override java.util.Iterator iterator()
			{
				// Walks all accounts that have stored roles and unions their groups, so a group is
				// listed once however many users have it; cost grows with the number of accounts.
				var impl = UserManager.getRecoveryEnabledInstance();
				var iteratorOverUserAccountIDs =
					impl.getIteratorOverUserAccountIDs(BaseUserManager.ROLES_KEY);

				var hashSet = new java.util.HashSet();
				while (iteratorOverUserAccountIDs.hasNext())
				{
					var userAccountID = (cytanor.id.GUID) iteratorOverUserAccountIDs.next();
					hashSet.addAll(
						impl.getAuthGroupsForUser(userAccountID));
				}

				return hashSet.iterator();
			}

			/// <summary>
			/// Casts the key to string and builds a fresh entry rather than looking one up.
			/// </summary>
			[LineNumberTable(160)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			public override java.util.Map getCacheEntry(object obj)
			{
				return createCacheEntry((string) obj);
			}
		}

		/// <summary>
		/// Function adapter for the stream map in createDisplayValuesIterator; compose and andThen
		/// delegate to the interface's default implementations.
		/// </summary>
		private sealed class SearchResultEntryIdFunction : java.util.function.Function
		{
			internal SearchResultEntryIdFunction()
			{
			}

			public object apply(object entry)
			{
				return AuthGroupManager.toString((cytanor.search.SearchResultEntry) entry);
			}

			public java.util.function.Function compose(java.util.function.Function function)
			{
				return java.util.function.Function.__n67dba47f1395bfb0dcac5b18(this, function);
			}

			public java.util.function.Function andThen(java.util.function.Function function)
			{
				return java.util.function.Function.__n371e0bbe69d3da72c8a9571a(this, function);
			}
		}
	}
}
