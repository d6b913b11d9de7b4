/*
 * Keeps one TagIndex per registered SearchTag, stored through a SearchIndexPersistence, and
 * answers searches, value listings and suggestions over them. Tags must be added first with
 * addTag; setData then attaches the data cache, checks the stored index attributes, builds any new
 * tag indexes under the write lock and subscribes a change updater for later edits. Searches walk
 * the expression tree under the read lock, collecting matches in a result holder, then filter and
 * priority-sort the entries outside the lock. Reindexing fills a second engine over a copied
 * persistence from the same cache and swaps its tag indexes in while holding both engines' write
 * locks. Result listeners are attached to tag indexes by walking the same condition tree with a
 * different handler.
 */
using cytanor.logging;
using cytanor.search.command;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.concurrent.locks;
using java.util.stream;
using function = java.util.function;

namespace cytanor.search.index
{
	public partial class IndexSearchEngine : java.lang.Object, SearchTagProvider
	{
		/// <summary>
		/// String operands are trimmed, lowercased and then cut to this many characters, so a
		/// 130-character term keeps only its first 100.
		/// </summary>
		internal const int MAX_TOKEN_SIZE = 100;
		/// <summary>
		/// Besides supplying the read and write locks, this object also serves as the monitor that
		/// guards reindexThread in reIndexAsync and reIndex.
		/// </summary>
		private ReadWriteLock readWriteLock;
		private Lock readLock;
		private Lock writeLock;
		/// <summary>
		/// SearchTag to its TagIndex, in addTag order; reIndex refills this same map object instead
		/// of assigning a new one.
		/// </summary>
		private Map tags;
		/// <summary>
		/// Tag name to SearchTag, used to resolve a condition's left operand and by getTag.
		/// </summary>
		private Map fieldNames;
		/// <summary>
		/// Stays null until setData runs, and getTags throws until then.
		/// </summary>
		private Set tagSet;
		private List tokenMatchers;
		/// <summary>
		/// Given the tags map and the write lock at construction; it receives cache changes once
		/// setData has subscribed it.
		/// </summary>
		private TagIndexUpdater changeListener;
		/// <summary>
		/// Set once by setData; after that addTag and a second setData throw.
		/// </summary>
		private SearchDataCache cache;
		private cytanor.persistence.SearchIndexPersistence persistence;
		private string reindexKey;
		private Class idType;
		/// <summary>
		/// True only for the temporary engine that reIndex builds, so it never marks its own
		/// persistence for reindexing.
		/// </summary>
		private bool isReindex;
		/// <summary>
		/// -1 while no indexing pass runs, otherwise the number of cache entries visited so far in
		/// setData.
		/// </summary>
		private int indexedCache;
		/// <summary>
		/// The temporary engine while reIndex is copying data, null otherwise; getRunningIndexCount
		/// reports its progress.
		/// </summary>
		private IndexSearchEngine reindexEngine;
		/// <summary>
		/// Holds, for each SearchID, the result holder of the most recent search issued with it, so
		/// a newer search can stop an older one.
		/// </summary>
		private cytanor.shared.utils.WeakValueMap searchIDToPersistentSearchResult;
		/// <summary>
		/// The thread currently reindexing, or null; both the async and the synchronous path set
		/// it.
		/// </summary>
		private java.lang.Thread reindexThread;

		/// <summary>
		/// Returns true when it started a daemon thread running reIndex, false when a reindex was
		/// already recorded as running.
		/// </summary>
		public virtual bool reIndexAsync()
		{
			lock (readWriteLock)
			{
				if (!isReindexRunning())
				{
					ReindexThread thread = new ReindexThread(this, "Reindex " + getIndexName());
					// Recorded before start inside the monitor, so a concurrent call sees it as
					// running and reIndex on the new thread recognises itself as the owner.
					reindexThread = thread;
					thread.setDaemon(true);
					thread.start();
					return true;
				}
			}
			return false;
		}

		public virtual SearchResult search(SearchCommand command)
		{
			AndSearchExpression searchExpression = command.getSearchExpression();
			Map priorities = command.getPriorities();
			List filters = command.getFilters();
			EntryResultHolder searchResultHolder = new EntryResultHolder(this);
			// A false result means a search with an equal ID and a newer timestamp is already
			// registered, so this one gets an empty result marked as limit reached.
			if (!handleSearchCommandID(command, searchResultHolder))
			{
				return new SearchResult(new ArrayList(), true);
			}
			ArrayList arrayList = new ArrayList();
			readLock.@lock();
			try
			{
				// The whole tree is evaluated under the read lock so that a reindex swap or cache
				// update cannot change the tag indexes mid-search.
				handleSearchExpression(searchResultHolder, searchExpression);
				searchResultHolder.seal();
				// Boosting runs only when the main expression did not hit the result limit;
				// visible boosting expressions are applied before freeze() and the rest after it.
				if (!searchResultHolder.isLimitReached())
				{
					handleBoostingExpressions(searchResultHolder, command.getVisibleBoostingExpressions());
					searchResultHolder.freeze();
					handleBoostingExpressions(searchResultHolder, command.getBoostingExpressions());
				}
			}
			finally
			{
				readLock.unlock();
			}
			// Filtering and priority assignment run after the read lock is released and work on
			// the holder's own entries.
			Iterator iterator = searchResultHolder.getResultEntries().iterator();
			while (iterator.hasNext())
			{
				SearchResultEntry value = (SearchResultEntry)iterator.next();
				bool accepted = true;
				if (filters != null)
				{
					Iterator filterIterator = filters.iterator();
					while (filterIterator.hasNext())
					{
						function.Predicate predicate = (function.Predicate)filterIterator.next();
						// Filters receive only the entry ID; the first one that rejects drops the
						// entry and the rest are not asked.
						if (!predicate.test(value.getId()))
						{
							accepted = false;
							break;
						}
					}
				}
				if (!accepted)
				{
					continue;
				}
				arrayList.add(value);
				// The priority is the highest configured value among the entry's matched fields,
				// or int.MinValue when none of them has one.
				int priority = getPriority(value.getMatchedFields(), priorities);
				((SearchResultEntryImpl)value).setPriority(priority);
				// A limit of 0 is what handleSearchCommandID sets on an older holder once a newer
				// search with the same ID arrives, so the loop stops and returns what it has so
				// far.
				if (searchResultHolder.getResultLimit() == 0)
				{
					break;
				}
			}
			// Sorts by the entries' natural ordering as defined by SearchResultEntry.
			Collections.sort(arrayList);
			return new SearchResult(arrayList, searchResultHolder.isLimitReached());
		}

		public virtual Class getIdType()
		{
			return idType;
		}

		/// <summary>
		/// An engine over the search index of that name in the persistence (the recovery-enabled
		/// one when asked); without a name the index lives in memory only.
		/// </summary>
		public IndexSearchEngine(string indexName, string reindexKey, bool useOriginalInRecoveryMode, Class idType)
			: this(createPersistence(indexName, useOriginalInRecoveryMode), reindexKey, idType, false)
		{
		}

		/// <summary>
		/// Shared by the public constructors and by reIndex, which passes a copied persistence and
		/// isReindex true; the persistence is linked back to this engine via setEngine.
		/// </summary>
		private IndexSearchEngine(cytanor.persistence.SearchIndexPersistence persistence, string reindexKey, Class idType, bool isReindex)
		{
			readWriteLock = new ReentrantReadWriteLock();
			readLock = readWriteLock.readLock();
			writeLock = readWriteLock.writeLock();
			tags = new LinkedHashMap();
			fieldNames = new LinkedHashMap();
			changeListener = new TagIndexUpdater(tags, writeLock);
			indexedCache = -1;
			searchIDToPersistentSearchResult = new cytanor.shared.utils.WeakValueMap(new ConcurrentHashMap());
			this.persistence = persistence;
			persistence.setEngine(this);
			this.reindexKey = reindexKey;
			this.idType = idType;
			this.isReindex = isReindex;
		}

		/// <summary>
		/// Compares stored index attributes with the current reindex key and tag names and decides
		/// whether to rewrite them and whether a reindex is needed; a null attribute map does
		/// nothing.
		/// </summary>
		private void loadIndexAttributes()
		{
			Map map = persistence.loadIndexAttributes();
			if (map == null)
			{
				return;
			}
			bool save;
			bool reindex;
			Set set;
			try
			{
				// No stored attributes yet: they are written, and a reindex is requested only when
				// a reindex key is set and some tag index already holds old data.
				if (map.size() == 0)
				{
					save = true;
					reindex = false;
					if (reindexKey != null)
					{
						Iterator iterator = tags.values().iterator();
						while (iterator.hasNext())
						{
							TagIndex tagIndex = (TagIndex)iterator.next();
							if (!tagIndex.isNew())
							{
								reindex = true;
								break;
							}
						}
					}
				}
				else if (!Objects.equals(reindexKey, map.get("key")))
				{
					reindex = true;
					save = true;
				}
				else
				{
					save = false;
					reindex = false;
				}
				set = (Set)tags.values().stream().map(new TagNameFunction()).collect(Collectors.toSet());
				string text = (string)map.get("tags");
				if (text == null)
				{
					save = true;
				}
				else
				{
					try
					{
						HashSet hashSet = (HashSet)new cytanor.lib.json.Json().fromJson(text, ikvm.@internal.ClassLiteral<HashSet>.Value);
						// Stored {"a","b"} against current {"a"} only rewrites the attributes,
						// since a removed tag needs no rebuild; stored {"a"} against current
						// {"a","c"} also reindexes because tag c has old entries missing.
						if (!Objects.equals(set, hashSet))
						{
							if (hashSet.containsAll(set))
							{
								save = true;
							}
							else
							{
								save = true;
								reindex = true;
							}
						}
					}
					catch (System.Exception)
					{
						// Unreadable stored tag names are just overwritten with the current ones.
						save = true;
					}
				}
			}
			catch (java.io.IOException ex)
			{
				LogManager.getApplicationLogger().error(ex);
				return;
			}
			try
			{
				// The temporary reindex engine skips marking, so rebuilding never requests another
				// rebuild.
				if (!isReindex && reindex)
				{
					persistence.markForReindex();
				}
				if (save)
				{
					map.put("key", reindexKey);
					map.put("tags", new cytanor.lib.json.Json().toJson(set));
					persistence.saveIndexAttributes(map);
				}
			}
			catch (java.io.IOException ex)
			{
				LogManager.getApplicationLogger().error(ex);
			}
		}

		/// <summary>
		/// Chooses between the raw operand and its simplified form: raw when simplification gave
		/// null, for ID tags, and for StringMap with KeyEquals; otherwise the simplified form. E.g.
		/// "  Foo " stays as is on an ID tag but becomes "foo" on a string tag.
		/// </summary>
		private static object simplifyForBackend(SearchTag st, SearchCondition.SearchTermOperator scsto, object obj1, object obj2)
		{
			if (obj2 == null)
			{
				return obj1;
			}
			SearchDataType dataType = st.getDataType();
			if (dataType == SearchDataType.ID)
			{
				return obj1;
			}
			if (dataType == SearchDataType.StringMap)
			{
				if (scsto == SearchCondition.SearchTermOperator.KeyEquals)
				{
					return obj1;
				}
				return obj2;
			}
			return obj2;
		}

		/// <summary>
		/// Walks the whole tag index, so the cost grows with its size; the flag selects values
		/// (true) or IDs (false), as in createValuesIterator and createIdsIterator.
		/// </summary>
		private int countEntries(SearchTag st, bool values)
		{
			TagIndex tagIndex = (TagIndex)tags.get(st);
			int num = 0;
			Iterator iterator = tagIndex.createIterator(true, values, null, new AcceptAllTokensPredicate());
			while (iterator.hasNext())
			{
				iterator.next();
				num++;
			}
			return num;
		}

		/// <summary>
		/// Applies the command's result limit, and for a command carrying an ID settles which of
		/// two searches with an equal ID wins.
		/// </summary>
		private bool handleSearchCommandID(SearchCommand sc, SearchResultHolder srh)
		{
			srh.setResultLimit(sc.getResultLimit());
			SearchID iD = sc.getID();
			if (iD != null)
			{
				Map.Entry entry = searchIDToPersistentSearchResult.getEntry(iD);
				if (entry != null)
				{
					// Stored timestamp 5 and new 7: the old holder is stopped with limit 0 and
					// replaced; stored 7 and new 5: the new command is outdated and rejected.
					if (((SearchID)entry.getKey()).getTimestamp() <= iD.getTimestamp())
					{
						((SearchResultHolder)entry.getValue()).setResultLimit(0);
					}
					else
					{
						return false;
					}
				}
				searchIDToPersistentSearchResult.put(iD, srh);
			}
			return true;
		}

		/// <summary>
		/// Normalises the right operand and hands each matching tag index to the handler, so
		/// searching and listener registration interpret conditions identically.
		/// </summary>
		private void handleSearchCondition(SearchEntryHandler seh, SearchCondition sc)
		{
			string leftOperand = sc.getLeftOperand();
			object rightOperand = sc.getRightOperand();
			SearchCondition.SearchTermOperator @operator = sc.getOperator();
			object obj;
			if (@operator == SearchCondition.SearchTermOperator.BETWEEN || @operator == SearchCondition.SearchTermOperator.NOT_BETWEEN)
			{
				object[] array = (object[])rightOperand;
				string text = simplifyToken(array[0]);
				string text2 = simplifyToken(array[1]);
				// Both BETWEEN bounds must be strings; if either is not, the simplified form is
				// null and simplifyForBackend falls back to the raw array.
				obj = ((text == null || text2 == null) ? null : new object[2] { text, text2 });
			}
			else
			{
				obj = simplifyToken(rightOperand);
			}
			// Without a field name the term is matched against every suggested tag, which requires
			// a non-empty string term.
			if (leftOperand == null)
			{
				if (java.lang.String.instancehelper_equals("", obj) || obj == null)
				{
					throw new IllegalArgumentException("Empty left and right operant in search condition");
				}
				Iterator iterator = tags.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					SearchTag searchTag = (SearchTag)entry.getKey();
					if (searchTag.isSuggestedTag())
					{
						object obj1 = simplifyForBackend(searchTag, @operator, rightOperand, obj);
						seh.handleSearchEntry((TagIndex)entry.getValue(), obj1, sc);
					}
				}
				return;
			}
			SearchTag searchTag2 = (SearchTag)fieldNames.get(leftOperand);
			// An unknown field name adds no matches and raises no error.
			if (searchTag2 != null)
			{
				TagIndex ti = (TagIndex)tags.get(searchTag2);
				object obj2 = simplifyForBackend(searchTag2, @operator, rightOperand, obj);
				// An empty term, or a null term with Equals, selects entries whose value is null
				// rather than matching a token.
				if (java.lang.String.instancehelper_equals("", obj2) || (obj2 == null && SearchCondition.SearchTermOperator.Equals == @operator))
				{
					seh.handleSearchEntriesWithValueNull(ti);
				}
				else
				{
					seh.handleSearchEntry(ti, obj2, sc);
				}
			}
		}

		/// <summary>
		/// Each child is evaluated in a fresh working container and committed before the next; only
		/// the last child runs with the flag set, and the flag is cleared afterwards.
		/// </summary>
		private void handleAndSearchExpression(SearchResultHolder srh, AndSearchExpression ase)
		{
			int num = ase.size();
			for (int i = 0; i < num; i++)
			{
				SearchExpression searchExpression = (SearchExpression)ase.get(i);
				srh.setFlagged(i == num - 1);
				srh.prepareWorkingContainer();
				handleSearchExpression(srh, searchExpression);
				srh.commit();
			}
			srh.setFlagged(false);
		}

		private void handleOrSearchExpression(SearchResultHolder srh, OrSearchExpression ose)
		{
			Iterator iterator = ose.iterator();
			while (iterator.hasNext())
			{
				SearchExpression searchExpression = (SearchExpression)iterator.next();
				SearchExpression.Type type = searchExpression.getType();
				// Plain conditions and prefiltered lists add directly to the shared holder, while
				// nested compound expressions run on a copy that is merged back.
				if (type == SearchExpression.Type.Condition || type == SearchExpression.Type.Pre)
				{
					handleSearchExpression(srh, searchExpression);
					continue;
				}
				SearchResultHolder srh2 = srh.copy();
				handleSearchExpression(srh2, searchExpression);
				srh.mergeFrom(srh2);
			}
		}

		private void handlePrefiliteredQuery(SearchResultHolder srh, PrefilteredSearchExpression pse)
		{
			Iterator iterator = pse.getIDs().iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				// Prefiltered IDs are added without matched fields or values.
				srh.add(obj, false, null, null, null);
			}
		}

		private void handleSearchConditionInSRH(SearchResultHolder srh, SearchCondition sc)
		{
			handleSearchCondition(new SearchResultHolderHandler(srh, sc), sc);
		}

		private void handleSearchExpression(SearchResultHolder srh, SearchExpression se)
		{
			// The counter adjustments bracket every expression, including types that match nothing
			// here.
			srh.adjustCounter(true);
			SearchExpression.Type type = se.getType();
			if (type == SearchExpression.Type.Condition)
			{
				handleSearchConditionInSRH(srh, (SearchCondition)se);
			}
			else if (type == SearchExpression.Type.And)
			{
				handleAndSearchExpression(srh, (AndSearchExpression)se);
			}
			else if (type == SearchExpression.Type.Or)
			{
				handleOrSearchExpression(srh, (OrSearchExpression)se);
			}
			else if (type == SearchExpression.Type.Pre)
			{
				handlePrefiliteredQuery(srh, (PrefilteredSearchExpression)se);
			}
			srh.adjustCounter(false);
		}

		/// <summary>
		/// Recurses through And and Or groups, which are themselves lists, and attaches or detaches
		/// the listener for each condition; prefiltered ID lists are skipped.
		/// </summary>
		private void addNewSearchListeners(SearchResultListener srl, bool add, ArrayList al)
		{
			Iterator iterator = al.iterator();
			while (iterator.hasNext())
			{
				SearchExpression searchExpression = (SearchExpression)iterator.next();
				SearchExpression.Type type = searchExpression.getType();
				if (type == SearchExpression.Type.And || type == SearchExpression.Type.Or)
				{
					addNewSearchListeners(srl, add, (ArrayList)(object)searchExpression);
				}
				else if (type == SearchExpression.Type.Condition)
				{
					handleSearchCondition(new SearchListenerHandler(srl, add), (SearchCondition)searchExpression);
				}
			}
		}

		private static string getSubword(TagIndex ti)
		{
			return ti.getTag();
		}

		/// <summary>
		/// Each boosting expression gets its own working container, is committed, and counts one
		/// hit; a null list is a no-op.
		/// </summary>
		private void handleBoostingExpressions(EntryResultHolder srh, List l)
		{
			if (l != null)
			{
				Iterator iterator = l.iterator();
				while (iterator.hasNext())
				{
					SearchExpression searchExpression = (SearchExpression)iterator.next();
					srh.prepareWorkingContainer();
					handleSearchExpression(srh, searchExpression);
					srh.commit();
					srh.incrementHits();
				}
			}
		}

		/// <summary>
		/// Only exact string instances are simplified; any other type, or null, yields null. E.g. "
		/// HeLLo " becomes "hello".
		/// </summary>
		private static string simplifyToken(object obj)
		{
			if (obj != null && obj.GetType() == typeof(string))
			{
				string text = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim((string)obj));
				if (java.lang.String.instancehelper_length(text) > MAX_TOKEN_SIZE)
				{
					text = java.lang.String.instancehelper_substring(text, 0, MAX_TOKEN_SIZE);
				}
				return text;
			}
			return null;
		}

		/// <summary>
		/// True when the lowercased value starts with the already-lowercased prefix and the value
		/// is not empty, e.g. "ber" and "Berlin"; an empty prefix matches every non-empty value.
		/// </summary>
		private static bool isValuePart(string str1, string str2)
		{
			return java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toLowerCase(str2), str1) && !java.lang.String.instancehelper_isEmpty(str2);
		}

		/// <summary>
		/// Without an index name the index uses a FileSearchIndexPersistence built with a null
		/// name; otherwise the flag picks the recovery-enabled persistence instance.
		/// </summary>
		private static cytanor.persistence.SearchIndexPersistence createPersistence(string str, bool b)
		{
			if (str == null)
			{
				return new FileSearchIndexPersistence(null);
			}
			cytanor.persistence.Persistence persistence = (!b ? cytanor.persistence.Persistence.getInstance() : cytanor.persistence.Persistence.getRecoveryEnabledInstance());
			return persistence.getSearchIndexPersistence(str);
		}

		/// <summary>
		/// Matched fields {"title","body"} with priorities {"title":5} give 5.
		/// </summary>
		private int getPriority(Set s, Map m)
		{
			int num = int.MinValue;
			Iterator iterator = s.iterator();
			while (iterator.hasNext())
			{
				string key = (string)iterator.next();
				Integer integer = (Integer)m.get(key);
				if (integer != null)
				{
					num = java.lang.Math.max(num, integer.intValue());
				}
			}
			return num;
		}

		/// <summary>
		/// Must run before setData; adding the same tag again replaces its index, and a later tag
		/// with an equal name takes over the name lookup.
		/// </summary>
		public virtual void addTag(SearchTag searchTag)
		{
			if (cache != null)
			{
				throw new IllegalStateException("SearchDataCache already set.");
			}
			tags.put(searchTag, persistence.createTag(searchTag));
			fieldNames.put(searchTag.getTag(), searchTag);
		}

		/// <summary>
		/// Used in log lines and thread names: the persistence name, else the cache class name,
		/// else an empty string.
		/// </summary>
		private string getIndexName()
		{
			string name = persistence.getName();
			if (name != null)
			{
				return name;
			}
			if (cache != null)
			{
				return java.lang.Object.instancehelper_getClass(cache).getName();
			}
			return "";
		}

		private static bool acceptAllTokensForSuggestion(object obj)
		{
			return true;
		}

		private static bool acceptAllTokens(object obj)
		{
			return true;
		}

		/// <summary>
		/// Lists values of a tag starting at startsWith, in the iterator's forward direction.
		/// </summary>
		public virtual Iterator createDisplayValuesIterator(SearchTag searchTag, System.IComparable startsWith, function.Predicate filter)
		{
			object obj = startsWith;
			TagIndex tagIndex = (TagIndex)tags.get(searchTag);
			SearchDataType dataType = tagIndex.getDataType();
			// For map types the given filter is not used; the tag's map values are matched by
			// lowercased prefix instead.
			if (dataType == SearchDataType.StringMap || dataType == SearchDataType.IntegerMap)
			{
				string text = java.lang.String.instancehelper_toLowerCase((string)obj);
				Collection collection = searchTag.getMapData().values();
				return collection.stream().filter(new ValuePartPredicate(text)).iterator();
			}
			if (dataType == SearchDataType.Integer)
			{
				try
				{
					// For numeric tags a string start is parsed, an empty string means start from
					// the beginning, and an unparsable one gives an empty iterator.
					if (obj != null && obj.GetType() == typeof(string))
					{
						if (cytanor.lib.util.StringFunctions.isEmpty((string)obj))
						{
							obj = null;
						}
						else
						{
							obj = Integer.valueOf((string)obj);
						}
					}
				}
				catch (NumberFormatException)
				{
					return Collections.emptyIterator();
				}
			}
			else if (dataType == SearchDataType.Long)
			{
				try
				{
					if (obj != null && obj.GetType() == typeof(string))
					{
						if (cytanor.lib.util.StringFunctions.isEmpty((string)obj))
						{
							obj = null;
						}
						else
						{
							obj = Long.valueOf((string)obj);
						}
					}
				}
				catch (NumberFormatException)
				{
					return Collections.emptyIterator();
				}
			}
			return tagIndex.createIterator(true, true, (System.IComparable)obj, filter);
		}

		private static bool acceptAllIDs(object obj)
		{
			return true;
		}

		private static bool acceptAllValues(object obj)
		{
			return true;
		}

		public virtual int getIndexCountOfValues(SearchTag searchTag)
		{
			return countEntries(searchTag, true);
		}

		/// <summary>
		/// A null filter is replaced by a default SuggestedValuesFilter.
		/// </summary>
		public virtual List getSuggestedValues(string phrase, SuggestedValuesFilter filter)
		{
			if (filter == null)
			{
				filter = new SuggestedValuesFilter();
			}
			return new ValueSuggester(this).suggest(phrase, filter);
		}

		/// <summary>
		/// Also true while a synchronous reIndex runs, since that path records its own thread too.
		/// </summary>
		public virtual bool isReindexRunning()
		{
			return reindexThread != null;
		}

		/// <summary>
		/// Must follow all addTag calls and can run only once.
		/// </summary>
		public virtual void setData(SearchDataCache cache)
		{
			loadIndexAttributes();
			// Only tag indexes reported as new are built here; the others already hold persisted
			// data.
			ArrayList arrayList = new ArrayList(tags.values());
			Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				if (!((TagIndex)iterator.next()).isNew())
				{
					iterator.remove();
				}
			}
			TagIndex[] array = (TagIndex[])arrayList.toArray(new TagIndex[arrayList.size()]);
			bool flag = true;
			writeLock.@lock();
			try
			{
				if (this.cache != null)
				{
					throw new IllegalStateException("SearchDataCache already set.");
				}
				this.cache = cache;
				tagSet = Collections.unmodifiableSet(new LinkedHashSet(tags.keySet()));
				// When the persistence asks for a reindex, the full rebuild runs on a background
				// thread and the initial build is skipped.
				if (persistence.needReindex())
				{
					reIndexAsync();
					flag = false;
				}
				if (array.Length == 0)
				{
					flag = false;
				}
				if (flag)
				{
					LogManager.getApplicationLogger().info("Start Indexing: " + getIndexName());
					// Changes that arrive during the pass are queued; the real updater is
					// subscribed before the queue is removed and replayed, so no change is
					// dropped.
					QueuedSearchDataCacheChangeListener queuedSearchDataCacheChangeListener = new QueuedSearchDataCacheChangeListener();
					cache.addChangeListener(queuedSearchDataCacheChangeListener);
					indexedCache = 0;
					Iterator iterator2 = cache.iterator();
					while (iterator2.hasNext())
					{
						object obj = iterator2.next();
						indexedCache++;
						Map map = cache.getCacheEntry(obj);
						// Entries without data are counted as visited but add nothing.
						if (map == null)
						{
							continue;
						}
						for (int i = 0; i < array.Length; i++)
						{
							TagIndex tagIndex = array[i];
							tagIndex.addValue(obj, map.get(tagIndex.getTag()));
						}
					}
					for (int j = 0; j < array.Length; j++)
					{
						array[j].finishIndexing();
					}
					indexedCache = -1;
					LogManager.getApplicationLogger().info("Indexing of " + getIndexName() + " finish");
					cache.addChangeListener(changeListener);
					cache.removeChangeListener(queuedSearchDataCacheChangeListener);
					queuedSearchDataCacheChangeListener.replayTo(changeListener);
				}
				else
				{
					cache.addChangeListener(changeListener);
				}
			}
			finally
			{
				writeLock.unlock();
			}
			if (flag)
			{
				// Pending index data is written after the write lock is released, and only when a
				// build ran.
				persistence.saveOutstanding();
			}
		}

		/// <summary>
		/// An in-memory engine with no reindex key and Object as the ID type.
		/// </summary>
		public IndexSearchEngine()
			: this(null, null, false, ikvm.@internal.ClassLiteral<java.lang.Object>.Value)
		{
		}

		public virtual void addTokenMatcher(TokenMatcher matcher)
		{
			if (tokenMatchers == null)
			{
				tokenMatchers = new ArrayList();
			}
			tokenMatchers.add(matcher);
		}

		/// <summary>
		/// Null until a matcher has been added, otherwise a read-only view.
		/// </summary>
		public virtual List getTokenMatcher()
		{
			if (tokenMatchers != null)
			{
				return Collections.unmodifiableList(tokenMatchers);
			}
			return null;
		}

		public virtual SearchTag getTag(string key)
		{
			return (SearchTag)fieldNames.get(key);
		}

		public virtual Set getTags()
		{
			if (tagSet == null)
			{
				throw new IllegalStateException("SearchDataCache was not set.");
			}
			return tagSet;
		}

		public virtual List getSuggestedValues(string phrase, int maxValues, Set suggestedTags)
		{
			return getSuggestedValues(phrase, new SuggestedValuesFilterImpl(this, maxValues, suggestedTags));
		}

		public virtual int getRunningIndexCount()
		{
			IndexSearchEngine indexSearchEngine = reindexEngine;
			// While a reindex runs, progress comes from the temporary engine; -1 means nothing is
			// indexing.
			return (indexSearchEngine == null) ? indexedCache : indexSearchEngine.indexedCache;
		}

		/// <summary>
		/// Rebuilds all tag indexes into a copy of the persistence and swaps them in; a call made
		/// while another thread reindexes waits for it and returns.
		/// </summary>
		public virtual void reIndex()
		{
			java.lang.Thread thread;
			lock (readWriteLock)
			{
				thread = reindexThread;
				if (thread == null)
				{
					reindexThread = java.lang.Thread.currentThread();
				}
				else if (thread == java.lang.Thread.currentThread())
				{
					thread = null;
				}
			}
			if (thread != null)
			{
				try
				{
					LogManager.getApplicationLogger().debug("Waiting on Reindex: " + getIndexName());
					thread.join();
				}
				catch (InterruptedException ex)
				{
					LogManager.getApplicationLogger().debug(ex);
				}
				return;
			}
			LogManager.getApplicationLogger().debug("Reindex: " + getIndexName());
			cytanor.persistence.SearchIndexPersistence searchIndexPersistence = null;
			try
			{
				try
				{
					searchIndexPersistence = persistence.copy();
					IndexSearchEngine indexSearchEngine = (reindexEngine = new IndexSearchEngine(searchIndexPersistence, reindexKey, idType, true));
					Iterator iterator = tags.keySet().iterator();
					while (iterator.hasNext())
					{
						SearchTag value = (SearchTag)iterator.next();
						indexSearchEngine.addTag(value);
					}
					// The temporary engine builds every tag from the live cache because its copied
					// persistence reports them as new.
					indexSearchEngine.setData(cache);
					searchIndexPersistence.saveOutstanding();
					// Locks are taken in the order temporary engine then this engine, and both are
					// held so that no search or update sees a half-swapped state.
					indexSearchEngine.writeLock.@lock();
					try
					{
						writeLock.@lock();
						try
						{
							// After this the temporary engine stops receiving changes and the
							// indexes are updated only through this engine's updater.
							indexSearchEngine.cache.removeChangeListener(indexSearchEngine.changeListener);
							persistence.replaceWith(searchIndexPersistence, indexSearchEngine.tags);
							tags.clear();
							tags.putAll(indexSearchEngine.tags);
						}
						finally
						{
							writeLock.unlock();
						}
					}
					finally
					{
						indexSearchEngine.writeLock.unlock();
						reindexEngine = null;
					}
				}
				catch (System.Exception)
				{
					// On any failure the copied persistence is deleted and the exception is passed
					// on.
					if (searchIndexPersistence != null)
					{
						searchIndexPersistence.delete();
					}
					throw;
				}
			}
			finally
			{
				reindexThread = null;
			}
			LogManager.getApplicationLogger().debug("Reindex finish: " + getIndexName());
		}

		/// <summary>
		/// Returns matching IDs only: no boosting, filters or priorities; an outdated search ID
		/// yields an empty set.
		/// </summary>
		public virtual Set simpleSearch(SearchCommand command)
		{
			AndSearchExpression searchExpression = command.getSearchExpression();
			IdResultHolder searchResultHolder = new IdResultHolder();
			if (!handleSearchCommandID(command, searchResultHolder))
			{
				return new HashSet();
			}
			readLock.@lock();
			try
			{
				handleSearchExpression(searchResultHolder, searchExpression);
				searchResultHolder.seal();
			}
			finally
			{
				readLock.unlock();
			}
			return (Set)searchResultHolder.sealedContainer;
		}

		/// <summary>
		/// The tag must have been added, since its index is used directly.
		/// </summary>
		public virtual object getMinToken(SearchTag searchTag)
		{
			TagIndex tagIndex = (TagIndex)tags.get(searchTag);
			return tagIndex.getMinToken();
		}

		public virtual object getMaxToken(SearchTag searchTag)
		{
			TagIndex tagIndex = (TagIndex)tags.get(searchTag);
			return tagIndex.getMaxToken();
		}

		public virtual Iterator createValuesIterator(SearchTag searchTag, bool forward)
		{
			TagIndex tagIndex = (TagIndex)tags.get(searchTag);
			return tagIndex.createIterator(forward, true, null, new AcceptAllValuesPredicate());
		}

		public virtual Iterator createIdsIterator(SearchTag searchTag, bool forward)
		{
			TagIndex tagIndex = (TagIndex)tags.get(searchTag);
			return tagIndex.createIterator(forward, false, null, new AcceptAllIDsPredicate());
		}

		/// <summary>
		/// Counts values, exactly like getIndexCountOfValues.
		/// </summary>
		[System.Obsolete]
		public virtual int getIndexCount(SearchTag searchTag)
		{
			return getIndexCountOfValues(searchTag);
		}

		public virtual int getIndexCountOfIDs(SearchTag searchTag)
		{
			return countEntries(searchTag, false);
		}

		public virtual Iterator createDisplayValuesIterator(SearchTag searchTag, System.IComparable startsWith)
		{
			return createDisplayValuesIterator(searchTag, startsWith, new AcceptAllTokensForSuggestionPredicate());
		}

		/// <summary>
		/// Attaches the listener to the tag indexes its conditions touch and to the change updater.
		/// </summary>
		public virtual void addSearchResultListener(SearchResultListener listener)
		{
			listener.setSearchEngine(this);
			SearchCommand command = listener.getCommand();
			AndSearchExpression searchExpression = command.getSearchExpression();
			addNewSearchListeners(listener, true, searchExpression);
			changeListener.addListener(listener);
		}

		/// <summary>
		/// Undoes addSearchResultListener in the same order, then clears the engine reference.
		/// </summary>
		public virtual void removeSearchResultListener(SearchResultListener listener)
		{
			SearchCommand command = listener.getCommand();
			AndSearchExpression searchExpression = command.getSearchExpression();
			addNewSearchListeners(listener, false, searchExpression);
			changeListener.removeListener(listener);
			listener.setSearchEngine(null);
		}

		/// <summary>
		/// The two actions handleSearchCondition can take: select entries with null value, or match
		/// a token.
		/// </summary>
		internal abstract class SearchEntryHandler : java.lang.Object
		{
			internal abstract void handleSearchEntriesWithValueNull(TagIndex ti);

			internal abstract void handleSearchEntry(TagIndex ti, object obj, SearchCondition sc);

			internal SearchEntryHandler()
			{
			}
		}

		/// <summary>
		/// Turns a condition into matches added to a result holder.
		/// </summary>
		internal class SearchResultHolderHandler : SearchEntryHandler
		{
			internal SearchResultHolder srh;
			internal SearchCondition sc;

			internal SearchResultHolderHandler(SearchResultHolder srh, SearchCondition sc)
			{
				this.srh = srh;
				this.sc = sc;
			}

			internal override void handleSearchEntriesWithValueNull(TagIndex ti)
			{
				ti.getAllIds(srh, sc);
			}

			internal override void handleSearchEntry(TagIndex ti, object obj, SearchCondition sc)
			{
				ti.searchToken(obj, sc, srh);
			}
		}

		/// <summary>
		/// getTokenMatchers returns the engine's live list, which is null until addTokenMatcher was
		/// called.
		/// </summary>
		internal class SuggestedValuesFilterImpl : SuggestedValuesFilter
		{
			internal int maxValues;
			internal Set suggestedTags;
			internal IndexSearchEngine engine;

			internal SuggestedValuesFilterImpl(IndexSearchEngine engine, int maxValues, Set suggestedTags)
			{
				this.engine = engine;
				this.maxValues = maxValues;
				this.suggestedTags = suggestedTags;
			}

			public override int getMaxValues()
			{
				return maxValues;
			}

			public override Collection getSearchTags()
			{
				return suggestedTags;
			}

			public override Collection getTokenMatchers()
			{
				return engine.tokenMatchers;
			}
		}

		internal class ReindexThread : java.lang.Thread
		{
			internal IndexSearchEngine engine;

			internal ReindexThread(IndexSearchEngine engine, string name)
				: base(name)
			{
				this.engine = engine;
			}

			/// <summary>
			/// Errors from the reindex are only logged, and the running marker is cleared
			/// afterwards even then.
			/// </summary>
			public override void run()
			{
				try
				{
					engine.reIndex();
				}
				catch (System.Exception ex)
				{
					LogManager.getApplicationLogger().error(ex);
				}
				engine.reindexThread = null;
			}
		}

		/// <summary>
		/// Turns a condition into attaching or detaching a result listener on the tag index.
		/// </summary>
		internal class SearchListenerHandler : SearchEntryHandler
		{
			internal SearchResultListener resultListener;
			internal bool add;

			internal SearchListenerHandler(SearchResultListener srl, bool add)
			{
				resultListener = srl;
				this.add = add;
			}

			internal override void handleSearchEntriesWithValueNull(TagIndex ti)
			{
				ti.changeSearchResultListener(resultListener, add);
			}

			internal override void handleSearchEntry(TagIndex ti, object obj, SearchCondition sc)
			{
				ti.handleTokenChangedListener(obj, sc, resultListener, add);
			}
		}

		/// <summary>
		/// Maps a TagIndex to its tag name for the stored tags attribute.
		/// </summary>
		private sealed class TagNameFunction : function.Function
		{
			internal TagNameFunction()
			{
			}

			public object apply(object r)
			{
				return getSubword((TagIndex)r);
			}

			public function.Function compose(function.Function r)
			{
				return function.Function.__DefaultMethods.compose(this, r);
			}

			public function.Function andThen(function.Function r)
			{
				return function.Function.__DefaultMethods.andThen(this, r);
			}
		}

		/// <summary>
		/// Lets createValuesIterator pass every value.
		/// </summary>
		private sealed class AcceptAllValuesPredicate : function.Predicate
		{
			internal AcceptAllValuesPredicate()
			{
			}

			public bool test(object r)
			{
				return acceptAllValues(r);
			}

			public function.Predicate @and(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.and(this, r);
			}

			public function.Predicate negate()
			{
				return function.Predicate.__DefaultMethods.negate(this);
			}

			public function.Predicate @or(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.or(this, r);
			}
		}

		/// <summary>
		/// Lets createIdsIterator pass every ID.
		/// </summary>
		private sealed class AcceptAllIDsPredicate : function.Predicate
		{
			internal AcceptAllIDsPredicate()
			{
			}

			public bool test(object r)
			{
				return acceptAllIDs(r);
			}

			public function.Predicate @and(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.and(this, r);
			}

			public function.Predicate negate()
			{
				return function.Predicate.__DefaultMethods.negate(this);
			}

			public function.Predicate @or(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.or(this, r);
			}
		}

		/// <summary>
		/// Lets countEntries count every entry.
		/// </summary>
		private sealed class AcceptAllTokensPredicate : function.Predicate
		{
			internal AcceptAllTokensPredicate()
			{
			}

			public bool test(object r)
			{
				return acceptAllTokens(r);
			}

			public function.Predicate @and(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.and(this, r);
			}

			public function.Predicate negate()
			{
				return function.Predicate.__DefaultMethods.negate(this);
			}

			public function.Predicate @or(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.or(this, r);
			}
		}

		/// <summary>
		/// The default filter of the two-argument createDisplayValuesIterator, passing every token.
		/// </summary>
		private sealed class AcceptAllTokensForSuggestionPredicate : function.Predicate
		{
			internal AcceptAllTokensForSuggestionPredicate()
			{
			}

			public bool test(object r)
			{
				return acceptAllTokensForSuggestion(r);
			}

			public function.Predicate @and(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.and(this, r);
			}

			public function.Predicate negate()
			{
				return function.Predicate.__DefaultMethods.negate(this);
			}

			public function.Predicate @or(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.or(this, r);
			}
		}

		/// <summary>
		/// Keeps map values that start with the given lowercased prefix.
		/// </summary>
		private sealed class ValuePartPredicate : function.Predicate
		{
			private readonly string valueLowerCase;

			internal ValuePartPredicate(string valueLowerCase)
			{
				this.valueLowerCase = valueLowerCase;
			}

			public bool test(object r)
			{
				return isValuePart(valueLowerCase, (string)r);
			}

			public function.Predicate @and(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.and(this, r);
			}

			public function.Predicate negate()
			{
				return function.Predicate.__DefaultMethods.negate(this);
			}

			public function.Predicate @or(function.Predicate r)
			{
				return function.Predicate.__DefaultMethods.or(this, r);
			}
		}
	}
}
