/*
 * Wraps an index search engine for user accounts, which is created and given its token matchers at
 * construction. In init, which may run only once, the engine gets its tags and data from a search
 * data cache. Lookups by login and by auth group query the index directly. The free-text search
 * resolves hits to stored accounts, adjusts each hit with the account's cached search data and
 * returns the sorted hits that still have an account. An optional index veto, set before init, is
 * told when index setup starts, finishes or fails.
 */
using cytanor.id;
using cytanor.search;
using cytanor.search.command;
using cytanor.search.index;
using cytanor.search.veto;
using cytanor.usersandgroups.user.search;
using java.util;
using java.util.stream;

namespace cytanor.usersandgroups.api.user.search
{
	public class UserSearchEngine : global::java.lang.Object
	{
		private IndexSearchEngine searchEngine;

		private global::cytanor.usersandgroups.api.user.persistence.UserPersistence persistence;

		private UserSearchDataCache searchDataCache;

		private readonly ResultLineFactory resultLineFactory;

		private readonly DisplayNameCustomizer displayNameCustomizer;

		private SearchIndexVeto searchIndexVeto;

		public virtual global::cytanor.search.SearchResult findActiveUserAccount(string loginSource, string loginID)
		{
			// Invalid login source or ID throws before any search, and the result matches only
			// active accounts that carry this login source and ID as one token.
			LoginSettings.throwIfInvalidLoginSource(loginSource);
			LoginSettings.throwIfInvalidLoginID(loginID);
			SearchCondition searchCondition = new SearchCondition("active", SearchCondition.SearchTermOperator.Equals, SearchTagActive.valueAsString(true));
			SearchCondition searchCondition2 = new SearchCondition("loginsettings", SearchCondition.SearchTermOperator.Equals, SearchTagLoginSettings.settingsAsToken(loginSource, loginID));
			AndSearchExpression andSearchExpression = new AndSearchExpression();
			andSearchExpression.add(searchCondition2);
			andSearchExpression.add(searchCondition);
			SearchCommand command = new SearchCommand(andSearchExpression);
			return this.searchEngine.search(command);
		}

		public virtual global::java.util.Set findAuthGroupMembers(string authGroupName)
		{
			// Exact match on the authgroupname tag through the engine's simple search, giving a
			// set instead of ranked result entries.
			SearchCommand command = new SearchCommand("authgroupname", SearchCondition.SearchTermOperator.Equals, authGroupName);
			return this.searchEngine.simpleSearch(command);
		}

		public virtual IndexSearchEngine getSearchEngine()
		{
			return this.searchEngine;
		}

		public virtual global::cytanor.search.SearchResult search(string searchPhrase, global::java.util.List additionalExpressions, global::java.util.List boostingExpressions, int maxResults, SearchID searchID)
		{
			if (maxResults <= 0)
			{
				string text = "max number of search result entries must be greater than zero";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			TextSearchCommandBuilder textSearchCommandBuilder = new TextSearchCommandBuilder(this.searchEngine, searchPhrase);
			SearchCommand searchCommand = textSearchCommandBuilder.build();
			searchCommand.setID(searchID);
			AndSearchExpression andSearchExpression = new AndSearchExpression();
			// Copies the phrase-derived conditions before the caller's extra expressions are
			// added, so the entry adjuster sees only the search phrase and not those filters.
			andSearchExpression.addAll(searchCommand.getSearchExpression());
			searchCommand.getSearchExpression().addAll(additionalExpressions);
			global::java.util.Iterator iterator = boostingExpressions.iterator();
			while (iterator.hasNext())
			{
				SearchExpression boostingExpression = (SearchExpression)iterator.next();
				searchCommand.addBoostingExpression(boostingExpression);
			}
			global::cytanor.search.SearchResult searchResult = this.searchEngine.search(searchCommand);
			global::java.util.List entries = searchResult.getEntries();
			global::java.util.List result = (global::java.util.List)entries.stream().map(new UserSearchEngine.SearchResultEntryToId()).collect(Collectors.toList());
			// Loads the accounts for the hit IDs with maxResults passed as the limit; a hit whose
			// account is not in the loaded list is dropped in the loop below.
			global::java.util.List list = this.persistence.load(result, maxResults);
			// Keys accounts by ID for the lookup per hit; Collectors.toMap throws
			// IllegalStateException if the loaded list holds the same ID twice.
			global::java.util.Map value = (global::java.util.Map)list.stream().collect(Collectors.toMap(new UserSearchEngine.UserAccountToId(), global::java.util.function.Function.identity()));
			SearchResultEntryAdjuster searchResultEntryAdjuster = new SearchResultEntryAdjuster(this.resultLineFactory, this.displayNameCustomizer, this.searchEngine, andSearchExpression);
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator2 = entries.iterator();
			while (iterator2.hasNext())
			{
				SearchResultEntry searchResultEntry = (SearchResultEntry)iterator2.next();
				UserAccount userAccount = (UserAccount)value.get(searchResultEntry.getId());
				if (userAccount != null)
				{
					// Adjusts the hit in place with the account's cached search data before the
					// hit is collected.
					global::java.util.Map map = this.searchDataCache.getSearchTempItem(userAccount, false);
					searchResultEntryAdjuster.processEntry(searchResultEntry, map);
					arrayList.add(searchResultEntry);
				}
			}
			Collections.sort(arrayList);
			// The result is partial if the engine said so or any hit was dropped: 12 hits with
			// only 8 loaded accounts give 8 entries and partial true.
			bool partialResult = searchResult.isPartialResult() || entries.size() > arrayList.size();
			return new global::cytanor.search.SearchResult(arrayList, partialResult);
		}

		/// <summary>
		/// Null factory, customizer or matcher list throws IllegalArgumentException; the search
		/// engine is created before the matchers are registered on it.
		/// </summary>
		/// <summary>
		/// With the default result lines and the user display names, like the group search engine.
		/// </summary>
		public UserSearchEngine(global::java.util.List tokenMatchers, bool useOriginalInRecoveryMode)
			: this(new global::cytanor.search.resultlinefactory.DefaultResultLineFactory(), new UserDisplayNameCustomizer(), tokenMatchers, useOriginalInRecoveryMode)
		{
		}

		public UserSearchEngine(ResultLineFactory resultLineFactory, DisplayNameCustomizer displayNameCustomizer, global::java.util.List tokenMatchers, bool useOriginalInRecoveryMode)
		{
			if (resultLineFactory == null)
			{
				string text = "result line factory must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (displayNameCustomizer == null)
			{
				string text2 = "display name customizer must not be null";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			if (tokenMatchers == null)
			{
				string text3 = "map of token matchers must not be null";
				throw new global::java.lang.IllegalArgumentException(text3);
			}
			// createSearchEngine is virtual and runs inside this constructor, so an override
			// cannot rely on fields that its own subclass constructor sets.
			this.searchEngine = createSearchEngine(useOriginalInRecoveryMode);
			this.resultLineFactory = resultLineFactory;
			this.displayNameCustomizer = displayNameCustomizer;
			global::java.util.Iterator iterator = tokenMatchers.iterator();
			while (iterator.hasNext())
			{
				TokenMatcher tokenMatcher = (TokenMatcher)iterator.next();
				this.searchEngine.addTokenMatcher(tokenMatcher);
			}
		}

		/// <summary>
		/// Passed to the index engine as its reindex key; overriding it changes that key for each
		/// engine this class creates.
		/// </summary>
		protected internal virtual string createReindexKey()
		{
			return "v3";
		}

		protected internal virtual IndexSearchEngine createSearchEngine(bool useOriginalInRecoveryMode)
		{
			return new IndexSearchEngine("usersearch", this.createReindexKey(), useOriginalInRecoveryMode, ikvm.@internal.ClassLiteral<GUID>.Value);
		}

		public virtual void setSearchIndexVeto(SearchIndexVeto searchIndexVeto)
		{
			this.searchIndexVeto = searchIndexVeto;
		}

		public virtual void init(global::cytanor.usersandgroups.api.user.persistence.UserPersistence persistence, UserSearchDataCache cache, global::java.util.List userFields)
		{
			if (cache == null)
			{
				string text = "search data cache must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// A second call throws because the cache is assigned only here, while a null
			// persistence is accepted and stored as is.
			if (this.searchDataCache != null)
			{
				string text2 = "search data cache is already set";
				throw new global::java.lang.IllegalStateException(text2);
			}
			try
			{
				this.persistence = persistence;
				this.searchDataCache = cache;
				global::java.util.Iterator iterator = cache.getSearchTags().iterator();
				while (iterator.hasNext())
				{
					SearchTag tag = (SearchTag)iterator.next();
					this.searchEngine.addTag(tag);
				}
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToStartingInitOfIndex(this.searchEngine);
				}
				// The first attempt loads data from the cache. After any failure it logs the
				// exception as fatal, waits 30 seconds and retries with a full reindex. It repeats
				// until an attempt succeeds, so init can block indefinitely.
				bool reIndex = false;
				bool done = false;
				while (!done)
				{
					try
					{
						if (reIndex)
						{
							this.searchEngine.reIndex();
						}
						else
						{
							this.searchEngine.setData(cache);
						}
						done = true;
					}
					catch (global::System.Exception ex)
					{
						reIndex = true;
						global::cytanor.logging.LogManager.getApplicationLogger().fatal(ex);
						try
						{
							// An interrupt during the wait is swallowed and the loop just retries
							// sooner.
							global::java.lang.Thread.sleep(30000L);
						}
						catch (global::java.lang.InterruptedException)
						{
						}
					}
				}
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToFinishedInitOfIndex();
				}
			}
			catch (global::java.io.IOException)
			{
				// An IOException that reaches this point marks the index initialization as failed
				// on the veto, if one is set, and is rethrown.
				if (this.searchIndexVeto != null)
				{
					this.searchIndexVeto.setStatusToFailedInitOfIndex();
				}
				throw;
			}
		}

		public virtual bool hasTag(string key)
		{
			// True once a tag with this key is registered on the engine, as init does for each tag
			// from the cache.
			return this.searchEngine.getTag(key) != null;
		}

		private sealed class SearchResultEntryToId : global::java.util.function.Function
		{
			internal SearchResultEntryToId()
			{
			}

			public object apply(object entry)
			{
				// Hit IDs are cast to GUID, the ID class given to the engine in
				// createSearchEngine.
				return (GUID)((SearchResultEntry)entry).getId();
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

		private sealed class UserAccountToId : global::java.util.function.Function
		{
			internal UserAccountToId()
			{
			}

			public object apply(object account)
			{
				return ((UserAccount)account).getID();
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
