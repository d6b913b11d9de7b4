using System;

namespace cytanor.usersandgroups.api.groups.search
{
	/// <summary>
	/// <para>Wrapper for the search engine that search users and groups. </para>
	/// 
	/// <para>This class search for groups and users depending on the indexes created during the startup.
	/// It wraps a {@link IndexSearchEngine} with additional configuration made with the search
	/// framework.</para>
	/// </summary>
	public class UserGroupSearchEngine : global::java.lang.Object
	{
		public const int DEFAULT_FIELD_PRIORITY = 100;

		private global::cytanor.search.index.IndexSearchEngine searchEngine;

		private global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache searchDataCache;

		private global::cytanor.search.ResultLineFactory resultLineFactory;

		private global::cytanor.search.DisplayNameCustomizer displayNameCustomizer;

		private global::cytanor.search.veto.SearchIndexVeto searchIndexVeto;

		/// <summary>
		/// <para>Constructor (without field configuration).</para>
		/// 
		/// @since 19.0
		/// </summary>
		/// <param name="useOriginalInRecoveryMode">
		/// If {@code true} then the original (wrapped) {@link IndexSearchEngine} is used, otherwise
		/// it is tried to recover. This should be set to {@code true} by all callers except of
		/// {@link cytanor.search.veto.SearchIndexVeto}.
		/// </param>
		public UserGroupSearchEngine(bool useOriginalInRecoveryMode)
		{
			// The engine is created first through the overridable factory method. The cache is not
			// set here and stays null until init is called, so search needs init to have run.
			this.searchEngine = this.createSearchEngine(useOriginalInRecoveryMode);
			this.resultLineFactory = new global::cytanor.search.resultlinefactory.DefaultResultLineFactory();
			this.displayNameCustomizer = new global::cytanor.usersandgroups.api.groups.search.UserGroupDisplayNameCustomizer();
		}

		/// <summary>
		/// <para>Overrides the search framework veto.</para>
		/// </summary>
		/// <param name="searchIndexVeto">
		/// The new wanted search veto or {@code null} if no veto should be notified.
		/// </param>
		public virtual void setSearchIndexVeto(global::cytanor.search.veto.SearchIndexVeto searchIndexVeto)
		{
			// Passing null turns off all veto notifications during init.
			this.searchIndexVeto = searchIndexVeto;
		}

		/// <summary>
		/// <para>Gets the reference to the used search engine.</para>
		/// </summary>
		/// <returns>Returns the used search engine.</returns>
		public virtual global::cytanor.search.index.IndexSearchEngine getSearchEngine()
		{
			return this.searchEngine;
		}

		/// <summary>
		/// <para>Perform a text-based search.</para>
		/// 
		/// <para>Only the maximum given number of search results should be returned. In addition
		/// the SearchDataCache must be consulted to determine the displayed name and the data
		/// to display for the config entries included in the results.</para>
		/// </summary>
		/// <param name="searchPhrase">The phrase using for the search.</param>
		/// <param name="additionalExpressions">Additional search expressions.</param>
		/// <param name="boostingExpressions">
		/// The given expressions will be used for boosting results. That means the search results
		/// matching these expressions will get a higher relevance. The expression will not filter any search results
		/// instead they can be used for increasing the relevance. Must not be <code>null</code>.
		/// </param>
		/// <param name="maxResults">The maximum nr of result entries.</param>
		/// <param name="searchID">The {@link SearchID} to identify this search.</param>
		/// <returns>The {@link SearchResult} containing the {@link SearchResultEntries} as a {@link List}.</returns>
		public virtual global::cytanor.search.SearchResult search(string searchPhrase, global::java.util.List additionalExpressions, global::java.util.List boostingExpressions, int maxResults, global::cytanor.search.command.SearchID searchID)
		{
			// Zero or a negative limit is refused before the engine is queried.
			if (maxResults <= 0)
			{
				string phrase = "max number of search result entries must be greater than zero";
				throw new global::java.lang.IllegalArgumentException(phrase);
			}
			global::cytanor.search.command.TextSearchCommandBuilder textSearchCommandBuilder = new global::cytanor.search.command.TextSearchCommandBuilder(this.searchEngine, searchPhrase);
			global::cytanor.search.command.SearchCommand searchCommand = textSearchCommandBuilder.build();
			searchCommand.setID(searchID);
			global::cytanor.search.command.AndSearchExpression andSearchExpression = new global::cytanor.search.command.AndSearchExpression();
			// Take a copy of the phrase expressions before the extra filter expressions are added
			// on the next line. The adjuster built below gets only this copy, so entries are
			// adjusted by what the user typed and not by the added filter terms.
			andSearchExpression.addAll(searchCommand.getSearchExpression());
			// This changes the command's own expression list, so the added expressions take part
			// in the search itself. They are added after the copy above so that the copy does not
			// hold them.
			searchCommand.getSearchExpression().addAll(additionalExpressions);
			// Boosting expressions only raise relevance and never filter out results. The list
			// must not be null because it is iterated without a check.
			global::java.util.Iterator iterator = boostingExpressions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::cytanor.search.command.SearchExpression searchExpression = (global::cytanor.search.command.SearchExpression)iterator.next();
				searchCommand.addBoostingExpression(searchExpression);
			}
			global::cytanor.search.SearchResult searchResult = this.searchEngine.search(searchCommand);
			global::java.util.List entries = searchResult.getEntries();
			global::java.util.List list = (global::java.util.List)entries.stream().map(new EntryIdFunction()).collect(global::java.util.stream.Collectors.toList());
			// The cache gets the IDs in the engine's result order and the limit maxResults.
			// Entries whose ID has no map in the returned cache data are left out below. This is
			// how the limit and the cache contents reduce the engine's raw hit list.
			global::java.util.Map cacheEntries = this.searchDataCache.getCacheEntries(list, maxResults);
			// The adjuster uses the result line factory, the display name customizer and the
			// phrase-only expression copy to fill in each kept entry from its cache map.
			global::cytanor.search.index.SearchResultEntryAdjuster searchResultEntryAdjuster = new global::cytanor.search.index.SearchResultEntryAdjuster(this.resultLineFactory, this.displayNameCustomizer, this.searchEngine, andSearchExpression);
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator2 = entries.iterator();
			while (true)
			{
				if (!iterator2.hasNext())
				{
					break;
				}
				global::cytanor.search.SearchResultEntry searchResultEntry = (global::cytanor.search.SearchResultEntry)iterator2.next();
				global::java.util.Map map = (global::java.util.Map)cacheEntries.get(searchResultEntry.getId());
				// An entry with no cache data is skipped and not shown. A skipped entry makes the
				// result count as partial below.
				if (map != null)
				{
					searchResultEntryAdjuster.processEntry(searchResultEntry, map);
					((global::java.util.List)arrayList).add(searchResultEntry);
				}
			}
			// Sort only after the filtering, by the entries' natural ordering. This ordering may
			// differ from the engine's relevance order used for the cache lookup.
			global::java.util.Collections.sort(arrayList);
			// The result counts as partial when the engine reports a partial result or when any
			// entry was dropped for missing cache data. For example, 12 engine hits of which 10
			// have cache data give a partial result with 10 entries.
			int num = (!searchResult.isPartialResult() && !(entries.size() > ((global::java.util.List)arrayList).size())) ? 0 : 1;
			return new global::cytanor.search.SearchResult(arrayList, num != 0);
		}

		/// <summary>
		/// <para>Generate the search index using the given cache.</para>
		/// 
		/// @since 19.0
		/// </summary>
		/// <param name="cache">The {@link SearchDataCache} .</param>
		/// <exception cref="java.io.IOException">Problem while creating the index.</exception>
		public virtual void init(global::cytanor.usersandgroups.api.groups.search.UserGroupSearchDataCache cache)
		{
			if (cache == null)
			{
				string phrase = "search data cache must not be null";
				throw new global::java.lang.IllegalArgumentException(phrase);
			}
			// The cache can be set only once, so a second call to init fails here before any tag
			// is added or the index is touched.
			if (this.searchDataCache != null)
			{
				string phrase2 = "search data cache is already set";
				throw new global::java.lang.IllegalStateException(phrase2);
			}
			try
			{
				// The cache is stored before the tags are registered and the index data is set.
				this.searchDataCache = cache;
				// Register every cache tag with the engine before setData. This way the index is
				// built with all tags known.
				global::java.util.Iterator iterator = cache.getSearchTags().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					global::cytanor.search.SearchTag searchTag = (global::cytanor.search.SearchTag)iterator.next();
					this.searchEngine.addTag(searchTag);
				}
				// The veto is optional. When it is set, it is told that init starts before
				// setData, that it finished after setData, or that it failed on an IOException.
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToStartingInitOfIndex(this.searchEngine);
				}
				this.searchEngine.setData(cache);
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToFinishedInitOfIndex();
				}
			}
			catch (global::java.io.IOException)
			{
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToFailedInitOfIndex();
				}
				throw;
			}
		}

		/// <summary>
		/// <para>This method is used to generate a special key for every search index.</para>
		/// </summary>
		/// <remarks>
		/// <para>This avoids using buggy indices when the user uses a customized search filter, be-
		/// cause the search filter can be dependent on other modules of the server like the UserAPI.
		/// </para>
		/// </remarks>
		/// <returns>
		/// A string that is unique for the customized search filter and is dependent to other server
		/// modules that are used in the filter.
		/// @since 17.2.61
		/// </returns>
		protected internal virtual string createReindexKey()
		{
			// Returns null here. Subclasses with a customized search filter can return a key that
			// depends on the modules the filter uses, so that an index built under a different key
			// is not reused.
			return null;
		}

		/// <summary>
		/// <para>Creates the {@link IndexSearchEngine} used in this class.</para>
		/// 
		/// @since 19.0
		/// </summary>
		/// <param name="useOriginalInRecoveryMode">
		/// If {@code true} then the original (wrapped) {@link IndexSearchEngine} is used, otherwise
		/// it is tried to recover. This should be set to {@code true} by all callers except of
		/// {@link cytanor.search.veto.SearchIndexVeto}.
		/// </param>
		/// <returns>a new {@link IndexSearchEngine}.</returns>
		protected internal virtual global::cytanor.search.index.IndexSearchEngine createSearchEngine(bool useOriginalInRecoveryMode)
		{
			// This is called from the constructor, so createReindexKey and any override of this
			// method run before a subclass constructor body has run. Result IDs are typed as GUID,
			// which EntryIdFunction relies on.
			return new global::cytanor.search.index.IndexSearchEngine("usergroupsearch", this.createReindexKey(), useOriginalInRecoveryMode, global::ikvm.@internal.ClassLiteral<global::cytanor.id.GUID>.Value);
		}

		/// <summary>
		/// <para>Does the search engine have a tag with the given key.</para>
		/// </summary>
		/// <param name="key">the key the tag.</param>
		/// <returns>Returns {@code true} if the tag exists, otherwise {@code false}.</returns>
		public virtual bool hasTag(string key)
		{
			// A tag counts as present when the engine returns a non-null tag for the key.
			return this.searchEngine.getTag(key) != null;
		}

		/// <summary>
		/// <para>Maps a search result entry to its ID.</para>
		/// </summary>
		private sealed class EntryIdFunction : global::java.util.function.Function
		{
			internal EntryIdFunction()
			{
			}

			public object apply(object entry)
			{
				// Cast both ways: the entry must be a SearchResultEntry and its ID a GUID, as the
				// engine is created with GUID IDs.
				return (global::cytanor.id.GUID)((global::cytanor.search.SearchResultEntry)entry).getId();
			}

			public global::java.util.function.Function compose(global::java.util.function.Function before)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public global::java.util.function.Function andThen(global::java.util.function.Function after)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}

namespace cytanor.usersandgroups.api.groups.search
{
	/// <summary>
	/// <para>Customizer for the display names generated by the search framework for the user group search entries.</para>
	/// 
	/// <para>The display name is generated from the group name.</para>
	/// </summary>
	public class UserGroupDisplayNameCustomizer : global::java.lang.Object, global::cytanor.search.DisplayNameCustomizer
	{
		/// <summary>
		/// <para>Default constructor without any parameters.</para>
		/// 
		/// @since 17.2.39
		/// </summary>
		public UserGroupDisplayNameCustomizer()
		{
		}

		/// <summary>
		/// <para>Gets the display name from the group name of the cache entry.</para>
		/// 
		/// @since 17.2.39
		/// </summary>
		public virtual global::cytanor.search.DisplayNameWithListOfIncludedFields getDisplayNameAndListOfIncludedFieldsFor(global::cytanor.search.index.SearchTagProvider searchTagProvider, global::java.util.Map cacheEntry)
		{
			// The display name comes only from the "groupname" tag.
			global::cytanor.search.SearchTag tag = searchTagProvider.getTag("groupname");
			if (tag == null)
			{
				// When the engine has no "groupname" tag, the display name is an empty string and
				// no fields are listed as included.
				return new global::cytanor.search.DisplayNameWithListOfIncludedFields("", global::java.util.Collections.emptyList());
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			((global::java.util.List)arrayList).add(tag.getTag());
			// The cache entry must hold a value under the tag's key, because toString is called on
			// it without a null check. The raw value is then passed through the tag's display
			// formatting.
			string str = cacheEntry.get(tag.getTag()).ToString();
			string displayValue = tag.getDisplayValue(str);
			return new global::cytanor.search.DisplayNameWithListOfIncludedFields(displayValue, arrayList);
		}
	}
}

namespace cytanor.usersandgroups.api.groups
{
	/// <summary>
	/// <para>Container for storing membership information, needed also for checking whether {@link UserGroupMembership} object is valid.</para>
	/// 
	/// <para>To be valid this object must hold following invariants:
	/// - all sets of this object should be non-null (and not contain null themselves)
	/// - every type assigned to a specific member must be one of the possible membership types
	/// - the number of types assigned to a specific member must be acceptable for the member-to-type cardinality.
	/// </para>
	/// </summary>
	public class UserGroupMembership : global::java.lang.Object
	{
		private global::java.util.Set allMembershipTypes;

		private global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality cardinality;

		private global::java.util.Map memberships;

		/// <summary>
		/// <para>Constructor.</para>
		/// 
		/// <para>Members ID must be non-null collection.</para>
		/// </summary>
		/// <param name="memberIDs">The set with members ids.</param>
		public UserGroupMembership(global::java.util.Set memberIDs)
		{
			// This constructor yields no possible membership types, cardinality Zero and every
			// member with an empty type set.
			this.allMembershipTypes = global::java.util.Collections.emptySet();
			this.cardinality = global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality.Zero;
			this.memberships = new global::java.util.HashMap();
			memberIDs.forEach(new AddMemberConsumer(this));
		}

		/// <summary>
		/// <para>Adds a member without any membership type.</para>
		/// </summary>
		/// <param name="memberID">the ID of the member.</param>
		private void addMember(global::cytanor.id.GUID memberID)
		{
			// Every member added here maps to the shared empty set. A duplicate ID in the given
			// set is kept only once as a map key.
			this.memberships.put(memberID, global::java.util.Collections.emptySet());
		}

		/// <summary>
		/// <para>Checks whether the given type is not one of the possible membership types.</para>
		/// </summary>
		/// <param name="membershipType">the type to check.</param>
		/// <returns>{@code true} if the type is not allowed.</returns>
		private bool isNotAllowed(global::cytanor.usersandgroups.api.groups.MembershipType membershipType)
		{
			return !this.allMembershipTypes.contains(membershipType);
		}

		/// <summary>
		/// <para>Gets the keys of the given membership types.</para>
		/// </summary>
		/// <param name="membershipTypes">the membership types.</param>
		/// <returns>The set with the keys.</returns>
		private static global::java.util.Set toKeys(global::java.util.Set membershipTypes)
		{
			// Collects into a set, so types that share a key appear only once.
			return (global::java.util.Set)membershipTypes.stream().map(new MembershipTypeKeyFunction()).collect(global::java.util.stream.Collectors.toSet());
		}

		/// <summary>
		/// <para>Special constructor that will be used for checking whether this object is valid.</para>
		/// 
		/// <para>Given collections may be modified outside this object so in order to keep invariants
		/// the immutable and unmodifiable collections are stored. Immutability protects from later changes in
		/// content while unmodifiability make sure that correctness of collection cannot be broken by calling methods
		/// such as add, remove, etc.</para>
		/// </summary>
		/// <param name="membershipTypes">the set with all possible membership types.</param>
		/// <param name="cardinality">the member to type cardinality.</param>
		/// <param name="members">the map with members data.</param>
		public UserGroupMembership(global::java.util.Set membershipTypes, global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality cardinality, global::java.util.Map members)
		{
			// A null argument is kept as null and is not replaced by an empty set, so that
			// validate can report it. Otherwise a private unmodifiable copy is stored, so later
			// changes to the caller's set do not affect this object.
			this.allMembershipTypes = membershipTypes != null ? global::java.util.Collections.unmodifiableSet(new global::java.util.HashSet(membershipTypes)) : null;
			this.cardinality = cardinality;
			if (members == null)
			{
				this.memberships = null;
			}
			else
			{
				global::java.util.HashMap hashMap = new global::java.util.HashMap();
				global::java.util.Iterator iterator = members.keySet().iterator();
				while (iterator.hasNext())
				{
					global::cytanor.id.GUID gUID = (global::cytanor.id.GUID)iterator.next();
					global::java.util.Set set = (global::java.util.Set)members.get(gUID);
					// A null type set is stored as it is so that validate reports it for that
					// member.
					if (set == null)
					{
						((global::java.util.Map)hashMap).put(gUID, set);
					}
					else
					{
						// Each non-empty set is copied into its own unmodifiable set. An empty set
						// becomes the shared empty set, which is also unmodifiable.
						global::java.util.Set copy = !set.isEmpty() ? global::java.util.Collections.unmodifiableSet(new global::java.util.HashSet(set)) : global::java.util.Collections.emptySet();
						((global::java.util.Map)hashMap).put(gUID, copy);
					}
				}
				// The outer map is also wrapped as unmodifiable, so neither members nor their type
				// sets can be changed through the getters.
				this.memberships = global::java.util.Collections.unmodifiableMap(hashMap);
			}
		}

		/// <summary>
		/// <para>Validates this object to check whether is valid or not.</para>
		/// 
		/// <para>This method can be used to check that given information (all sets from passed collections in constructor)
		/// are sufficient to create valid {@link UserGroupMembership} object.</para>
		/// 
		/// @since 19.2
		/// </summary>
		/// <returns>non-empty {@link Optional} instance containing then reason message string if this object is not valid.
		/// Empty optional object if this object is valid.</returns>
		public virtual global::java.util.Optional validate()
		{
			// The checks run in a fixed order and the first failure is returned. Type set, then
			// cardinality, then membership map are checked before any member.
			if (this.allMembershipTypes == null)
			{
				return global::java.util.Optional.of("set of membership types must not be null");
			}
			if (this.allMembershipTypes.contains(null))
			{
				return global::java.util.Optional.of("set of membership types must not contain null");
			}
			if (this.cardinality == null)
			{
				return global::java.util.Optional.of("cardinality must not be null");
			}
			if (this.memberships == null)
			{
				return global::java.util.Optional.of("membership data must not be null");
			}
			global::java.util.function.Function function = new MembershipTypeKeysFunction();
			// Members are visited in hash map order, so when several members are invalid, which
			// one is reported is not fixed.
			global::java.util.Iterator iterator = this.memberships.entrySet().iterator();
			while (true)
			{
				if (iterator.hasNext())
				{
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
					if (entry == null || entry.getKey() == null)
					{
						return global::java.util.Optional.of("map with membership data must not contain null as key which represents member ID");
					}
					global::cytanor.id.GUID gUID = (global::cytanor.id.GUID)entry.getKey();
					global::java.util.Set set = (global::java.util.Set)entry.getValue();
					if (set == null)
					{
						string fstring = "set of membership types assigned to user with ID %s must not be null";
						return global::java.util.Optional.of(global::java.lang.String.format(fstring, new object[]
						{
							gUID
						}));
					}
					if (set.contains(null))
					{
						string fstring2 = "set of membership types assigned to user with ID %s must not contain null";
						return global::java.util.Optional.of(global::java.lang.String.format(fstring2, new object[]
						{
							gUID
						}));
					}
					// Any type outside allMembershipTypes fails the check. With the first
					// constructor every type fails, because that set is empty.
					if (set.stream().anyMatch(new NotAllowedTypePredicate(this)))
					{
						string fstring3 = "set of membership types assigned to user with ID %s contains invalid element(s): allowed=\"%s\", actual=\"%s\"";
						// The message lists the keys of the allowed types and of the member's
						// types, not the type objects.
						return global::java.util.Optional.of(global::java.lang.String.format(fstring3, new object[]
						{
							gUID,
							function.apply(this.allMembershipTypes),
							function.apply(set)
						}));
					}
					// The size check runs after the null and allowed-type checks, so the count
					// only covers allowed, non-null types.
					if (!this.cardinality.isAcceptableNumberOfTypes(set.size()))
					{
						string fstring4 = "set of membership types assigned to user with ID %s contains incorrect number of elements: cardinality=\"%s\", elements=\"%s\"";
						return global::java.util.Optional.of(global::java.lang.String.format(fstring4, new object[]
						{
							gUID,
							this.cardinality.name(),
							function.apply(set)
						}));
					}
					continue;
				}
				break;
			}
			// An empty Optional means every member passed all checks. This includes the case where
			// there are no members.
			return global::java.util.Optional.empty();
		}

		/// <summary>
		/// <para>Gets the Ids of all members having any membership type.</para>
		/// </summary>
		/// <returns>Set with member ids.</returns>
		public virtual global::java.util.Set getMemberIDs()
		{
			// This returns the key set of the membership map, which includes members with an empty
			// type set.
			return this.memberships.keySet();
		}

		/// <summary>
		/// <para>Checks if this object contains assignment for given user.</para>
		/// </summary>
		/// <param name="userID">the ID of user to be checked.</param>
		/// <returns>{@code true} if user with the specified ID has any assigned membership type(s).
		/// Otherwise {@code false}.</returns>
		public virtual bool contains(global::cytanor.id.GUID userID)
		{
			return this.memberships.containsKey(userID);
		}

		/// <summary>
		/// <para>Checks if this object is no member at all.</para>
		/// </summary>
		/// <returns>{@code true} if this object contains no member or
		/// {@code false} if this object is not empty.</returns>
		public virtual bool isEmpty()
		{
			return this.memberships.isEmpty();
		}

		/// <summary>
		/// <para>Gets all possible membership types.</para>
		/// </summary>
		/// <returns>Unmodifiable set with all possible membership types.</returns>
		public virtual global::java.util.Set getAllMembershipTypes()
		{
			return this.allMembershipTypes;
		}

		/// <summary>
		/// <para>Gets the member to type cardinality.</para>
		/// </summary>
		/// <returns>The cardinality.</returns>
		public virtual global::cytanor.usersandgroups.api.groups.MemberToTypeCardinality getMemberToTypeCardinality()
		{
			return this.cardinality;
		}

		/// <summary>
		/// <para>Gets the types assigned to specific member.</para>
		/// </summary>
		/// <param name="userID">the ID of user.</param>
		/// <returns>Unmodifiable set with membership types assigned to given user or {@code null} if user with given ID is not known.</returns>
		public virtual global::java.util.Set getMembershipTypes(global::cytanor.id.GUID userID)
		{
			// Returns null for an unknown ID. For a known member it returns the set stored for it,
			// which may be empty.
			return (global::java.util.Set)this.memberships.get(userID);
		}

		/// <summary>
		/// <para>Gets the ids of all members that are assigned to at least one membership with specified type.</para>
		/// </summary>
		/// <param name="membershipType">the membership type that members should be assigned to.</param>
		/// <returns>Set containing all users that are assigned to at least one membership with specific type.</returns>
		public virtual global::java.util.Set getMemberIDs(global::cytanor.usersandgroups.api.groups.MembershipType membershipType)
		{
			// The result is a new mutable set, so changing it does not affect this object.
			global::java.util.HashSet hashSet = new global::java.util.HashSet();
			global::java.util.Iterator iterator = this.memberships.keySet().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.id.GUID gUID = (global::cytanor.id.GUID)iterator.next();
				if (((global::java.util.Set)this.memberships.get(gUID)).contains(membershipType))
				{
					((global::java.util.Set)hashSet).add(gUID);
				}
			}
			return hashSet;
		}

		/// <summary>
		/// <para>Adds each given member ID without any membership type.</para>
		/// </summary>
		private sealed class AddMemberConsumer : global::java.util.function.Consumer
		{
			private readonly UserGroupMembership owner;

			internal AddMemberConsumer(UserGroupMembership owner)
			{
				this.owner = owner;
			}

			public void accept(object memberID)
			{
				this.owner.addMember((global::cytanor.id.GUID)memberID);
			}

			public global::java.util.function.Consumer andThen(global::java.util.function.Consumer after)
			{
				return global::java.util.function.Consumer.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// <para>Maps a set of membership types to the set of their keys.</para>
		/// </summary>
		private sealed class MembershipTypeKeysFunction : global::java.util.function.Function
		{
			internal MembershipTypeKeysFunction()
			{
			}

			public object apply(object membershipTypes)
			{
				return UserGroupMembership.toKeys((global::java.util.Set)membershipTypes);
			}

			public global::java.util.function.Function compose(global::java.util.function.Function before)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public global::java.util.function.Function andThen(global::java.util.function.Function after)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// <para>Matches membership types that are not one of the possible membership types.</para>
		/// </summary>
		private sealed class NotAllowedTypePredicate : global::java.util.function.Predicate
		{
			private readonly UserGroupMembership owner;

			internal NotAllowedTypePredicate(UserGroupMembership owner)
			{
				this.owner = owner;
			}

			public bool test(object membershipType)
			{
				return this.owner.isNotAllowed((global::cytanor.usersandgroups.api.groups.MembershipType)membershipType);
			}

			public global::java.util.function.Predicate @and(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.@and(this, other);
			}

			public global::java.util.function.Predicate negate()
			{
				return global::java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			public global::java.util.function.Predicate @or(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.@or(this, other);
			}
		}

		/// <summary>
		/// <para>Maps a membership type to its key.</para>
		/// </summary>
		private sealed class MembershipTypeKeyFunction : global::java.util.function.Function
		{
			internal MembershipTypeKeyFunction()
			{
			}

			public object apply(object membershipType)
			{
				return ((global::cytanor.usersandgroups.api.groups.MembershipType)membershipType).getKey();
			}

			public global::java.util.function.Function compose(global::java.util.function.Function before)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public global::java.util.function.Function andThen(global::java.util.function.Function after)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
