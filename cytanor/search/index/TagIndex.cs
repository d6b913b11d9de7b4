/*
 * Keeps a token index for one search tag: add, remove and update calls write into it, searches
 * read from it, and subclasses do the storage and lookup through abstract token methods. Incoming
 * values are handled by the tag's data type. String-like types go through the tag's tokenizer and
 * normalization, while other types are stored as comparable items. After a change is applied, each
 * registered listener gets a markChanged call. Searches enter through searchToken, which converts
 * the token and picks a path by operator before calling the subclass search. For operators other
 * than Equals, ranges and IN, map-typed tags first match the query against a text holder built
 * from the tag's map data and shared through a static cache.
 */
using cytanor.cache;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.search.command;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.function;
using IComparable = System.IComparable;

namespace cytanor.search.index
{
    /// <summary>
    /// Holds the tag this index serves and the listeners told of its changes, while the abstract
    /// members below supply the token storage and lookup.
    /// </summary>
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public abstract class TagIndex : java.lang.Object
    {
        /// <summary>
        /// Turns a query token into one or more calls to the subclass search, which add matches to
        /// the given holder. If convert throws NumberFormatException, as "abc" does on an Integer
        /// tag, the failure is logged at debug level and nothing is added for the failing item. Any
        /// other exception, such as a failed cast of the token, propagates.
        /// </summary>
        [Signature("(Ljava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<TID;*>;)V")]
        protected internal virtual void searchToken(object token, cytanor.search.command.SearchCondition condition, SearchResultHolder map)
        {
            // Search text handed to the subclass: the token's string form for Equals and the other
            // single-value operators, and null for range operators.
            string x;
            object converted;
            try
            {
                switch (condition.getOperator().ordinal())
                {
                    case (int)SearchCondition.SearchTermOperator.__Enum.BETWEEN:
                    case (int)SearchCondition.SearchTermOperator.__Enum.NOT_BETWEEN:
                    {
                        x = null;
                        // Range operators expect a two-element array of lower and upper ends, and
                        // each end is converted on its own, so ["5","9"] on an Integer tag becomes
                        // {5, 9}.
                        object[] range = (object[])token;
                        converted = new object[] { convert(range[0]), convert(range[1]) };
                        break;
                    }
                    case (int)SearchCondition.SearchTermOperator.__Enum.IN:
                    {
                        // IN is expanded into one Equals search per collection item, all writing
                        // into the same holder so the matches add up; no search text is passed.
                        var andCondition = new SearchCondition(condition, SearchCondition.SearchTermOperator.Equals);
                        Iterator items = ((Collection)token).iterator();
                        while (items.hasNext())
                        {
                            object item = items.next();
                            // A NumberFormatException here ends the whole IN search, but items
                            // searched before it keep their results in the holder.
                            object itemConverted = convert(item);
                            search(itemConverted, andCondition, map, null);
                        }

                        // Returns here because every item has already been searched on its own.
                        return;
                    }
                    case (int)SearchCondition.SearchTermOperator.__Enum.Equals:
                        x = String.valueOf(token);
                        converted = convert(token);
                        break;
                    default:
                        x = String.valueOf(token);
                        // For other operators on map-typed tags, the query is matched against the
                        // text of the tag's map values instead of this index's own tokens.
                        switch (getDataType().ordinal())
                        {
                            case (int)SearchDataType.__Enum.StringMap:
                            case (int)SearchDataType.__Enum.IntegerMap:
                            {
                                // Collects the map keys reported by the shared text holder; after
                                // seal they are read from sealedContainer as a HashSet, so each
                                // key is searched at most once.
                                IdResultHolder srh = new IdResultHolder();

                                TextTokenHolder searchTokenHolder = getSearchTokenHolder();
                                searchTokenHolder.search(token, condition, srh, getTag(), x);
                                srh.seal();
                                // Each reported key is then looked up in this index with Equals,
                                // unconverted, along with the original search text; if the holder
                                // reports keys 3 and 7, the subclass search runs twice.
                                SearchCondition searchCondition = new SearchCondition(condition, SearchCondition.SearchTermOperator.Equals);
                                Iterator results = ((HashSet)srh.sealedContainer).iterator();
                                while (results.hasNext())
                                {
                                    search(results.next(), searchCondition, map, x);
                                }
                                return;
                            }
                            default:
                                converted = convert(token);
                                break;
                        }
                        break;
                }
            }
            catch (NumberFormatException ex)
            {
                LogManager.getApplicationLogger().debug(ex);
                return;
            }
            // Only the range, Equals and plain-type default paths reach this call, since IN and
            // the map paths return earlier.
            search(converted, condition, map, x);
        }

        protected internal const string VERSION = "version";

        protected internal const string DATATYPE = "datatype";

        protected internal const string ID_DATATYPE = "iddatatype";

        /// <summary>
        /// Fixed at construction, and supplies the data type, tokenizer, tag name and map data that
        /// the methods below read.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SearchTag searchTag;

        /// <summary>
        /// Shared by all instances: it maps a tag's map data to the text holder built from it, so
        /// tags with equal map data reuse one holder. The map is the cache key, so its equality and
        /// hash decide reuse.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/cache/MemoryStoreMap<Ljava/util/Map<+Ljava/lang/Object;Ljava/lang/String;>;Lcom/solrivik/search/index/TextTokenHolder;>;")]
        private static MemoryStoreMap tokenHolderCache;

        /// <summary>
        /// Created on the first listener change under the instance lock; because it is
        /// copy-on-write, fireIndexChanged can walk it without locking while listeners come and go.
        /// </summary>
        [Signature("Ljava/util/concurrent/CopyOnWriteArrayList<Lcom/solrivik/search/index/SearchResultListener<TID;>;>;")]
        private CopyOnWriteArrayList resultListeners;

        /// <summary>
        /// Receives normalized text tokens for string-like tags and raw comparable items for other
        /// types; empty text tokens arrive without normalization.
        /// </summary>
        [Signature("(TID;Ljava/lang/Comparable<*>;)V")]
        protected internal abstract void addToken(object id, IComparable token);

        [Signature("(TID;Ljava/lang/Comparable<*>;)V")]
        protected internal abstract void removeToken(object id, IComparable token);

        /// <summary>
        /// Receives the converted token, the condition (possibly rewritten to Equals by
        /// searchToken) and the search text, which is null for range operators and for IN items.
        /// </summary>
        [Signature("(Ljava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<TID;*>;Ljava/lang/String;)V")]
        protected internal abstract void search(object token, cytanor.search.command.SearchCondition condition, SearchResultHolder result, string searchText);

        protected internal abstract bool isNew();

        [Signature("(Lcom/solrivik/search/index/SearchResultHolder<TID;*>;Lcom/solrivik/search/command/SearchCondition;)V")]
        protected internal abstract void getAllIds(SearchResultHolder result, cytanor.search.command.SearchCondition condition);

        protected internal abstract void finishIndexing();

        protected internal abstract object getMinToken();

        protected internal abstract object getMaxToken();

        [Signature("(ZZLjava/lang/Comparable<*>;Ljava/util/function/Predicate<TID;>;)Ljava/util/Iterator<Ljava/lang/Object;>;")]
        protected internal abstract Iterator createIterator(bool ascending, bool inclusive, IComparable startToken, Predicate idFilter);

        [Signature("(Ljava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultListener<TID;>;Z)V")]
        protected internal abstract void handleTokenChangedListener(object token, cytanor.search.command.SearchCondition condition, SearchResultListener listener, bool add);

        /// <summary>
        /// Adds or removes one listener while holding the instance lock. Adding the same listener
        /// twice stores it twice, so it is told of each change twice, while removing one that is
        /// absent leaves the list unchanged.
        /// </summary>
        [Signature("(Lcom/solrivik/search/index/SearchResultListener<TID;>;Z)V")]
        [LineNumberTable(new byte[]
        {
            159, 40, 129, 67, 105, 105, 140, 100, 144, 142,
            112
        })]
        internal virtual void changeSearchResultListener(SearchResultListener listener, bool add)
        {
            lock (this)
            {
                if (resultListeners == null)
                {
                    resultListeners = new CopyOnWriteArrayList();
                }

                if (add)
                {
                    resultListeners.add(listener);
                }
                else
                {
                    resultListeners.remove(listener);
                }
            }
        }

        /// <summary>
        /// Reads the field without locking: null means no listener was ever registered, and
        /// otherwise the iterator works on a snapshot. An exception from one listener stops the
        /// loop before the listeners after it.
        /// </summary>
        private void fireIndexChanged()
        {
            if (resultListeners != null)
            {
                Iterator listeners = resultListeners.iterator();
                while (listeners.hasNext())
                {
                    SearchResultListener listener = (SearchResultListener)listeners.next();
                    listener.markChanged();
                }
            }
        }

        /// <summary>
        /// Converts a value to the form the tag's type stores: text for String, StringMap and ID,
        /// Integer for Integer and IntegerMap, and Long for Long. Null stays null, and any other
        /// type throws IllegalStateException.
        /// </summary>
        internal virtual object convert(object value)
        {
            if (value == null)
            {
                return null;
            }
            switch (getDataType().ordinal())
            {
                case (int)SearchDataType.__Enum.String:
                case (int)SearchDataType.__Enum.StringMap:
                case (int)SearchDataType.__Enum.ID:
                    return String.valueOf(value);
                case (int)SearchDataType.__Enum.IntegerMap:
                case (int)SearchDataType.__Enum.Integer:
                    // Integer values pass through and anything else is parsed from its string
                    // form, so "42" and a Long 42 both become Integer 42. A Long above the Integer
                    // range throws NumberFormatException.
                    return value is Integer ? (Integer)value : Integer.valueOf(String.valueOf(value));
                case (int)SearchDataType.__Enum.Long:
                    return value is Long ? (Long)value : Long.valueOf(String.valueOf(value));
                default:
                    throw new IllegalStateException(new StringBuilder().append("Unknown data type: ").append(getDataType()).toString());
            }
        }

        /// <summary>
        /// Text and text-map tokens are kept as given, and any other type is lowercased and cut to
        /// 100 characters; of the callers here, only ID tokens reach that branch. It reads the
        /// tag's type directly rather than through the overridable getDataType.
        /// </summary>
        private string normalizeToken(string token)
        {
            switch (searchTag.getDataType().ordinal())
            {
                case (int)SearchDataType.__Enum.String:
                case (int)SearchDataType.__Enum.StringMap:
                    return token;
                default:
                    return toLowerCaseToken(token);
            }
        }

        /// <summary>
        /// Normalizes each non-empty token into a new set, so tokens that normalize alike collapse:
        /// for an ID tag, "AB" and "ab" become one entry "ab". Empty tokens are kept unchanged.
        /// </summary>
        private Set normalizeTokens(Set tokens)
        {
            Set result = new HashSet();
            Iterator iterator = tokens.iterator();
            while (iterator.hasNext())
            {
                string token = (string)iterator.next();
                result.add(StringFunctions.isEmpty(token) ? token : normalizeToken(token));
            }
            return result;
        }

        /// <summary>
        /// Lets updateValue compare a single value with a collection; a non-collection, null
        /// included, becomes a one-item list.
        /// </summary>
        private static Collection toItems(object value)
        {
            return value is Collection ? (Collection)value : Collections.singletonList(value);
        }

        /// <summary>
        /// Truncates before lowercasing, so a 150-character token keeps its first 100 characters.
        /// ToLower uses the current culture.
        /// </summary>
        private string toLowerCaseToken(string token)
        {
            if (token.Length > 100)
            {
                token = token.Substring(0, 100);
            }
            return token.ToLower();
        }

        /// <summary>
        /// Returns the text holder for this tag's map data and builds it once per distinct map. The
        /// first lookup runs without a lock; on a miss the cache is locked and checked again so
        /// that concurrent callers build only one holder, and the holder is stored only once it is
        /// complete. Each map value is tokenized with the default text tokenizer, not the tag's
        /// own, and each non-empty token is lowercased, cut to 100 characters and recorded under
        /// the entry's key, which must be comparable.
        /// </summary>
        internal virtual TextTokenHolder getSearchTokenHolder()
        {
            Map mapData = searchTag.getMapData();
            TextTokenHolder holder = (TextTokenHolder)tokenHolderCache.get(mapData);
            if (holder == null)
            {
                lock (tokenHolderCache)
                {
                    holder = (TextTokenHolder)tokenHolderCache.get(mapData);
                    if (holder == null)
                    {
                        SearchTokenizer tokenizer = TextSearchTokenizer.DEFAULT;
                        holder = new TextTokenHolder();
                        Iterator entries = mapData.entrySet().iterator();
                        while (entries.hasNext())
                        {
                            Map.Entry entry = (Map.Entry)entries.next();
                            IComparable key = (IComparable)entry.getKey();
                            Iterator tokens = tokenizer.tokens(entry.getValue(), SearchTokenizer.INDEXING).iterator();
                            while (tokens.hasNext())
                            {
                                string token = (string)tokens.next();
                                if (token.Length > 0)
                                {
                                    holder.addToken(key, toLowerCaseToken(token));
                                }
                            }
                        }
                        tokenHolderCache.put(mapData, holder);
                    }
                }
            }
            return holder;
        }

        /// <summary>
        /// The listener list stays null until the first changeSearchResultListener call.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 129, 66, 105, 104
        })]
        protected internal TagIndex(SearchTag searchTag)
            : base()
        {
            this.searchTag = searchTag;
        }

        /// <summary>
        /// The shared cache and its timeout setting are created once for the type, before any
        /// instance exists.
        /// </summary>
        static TagIndex()
        {
            tokenHolderCache = new MemoryStoreMap();
            tokenHolderCache.setTimeout(900, true);
        }

        /// <summary>
        /// Indexes a value under an id. Any exception, including a failed cast or one thrown by a
        /// listener, is rethrown as IllegalArgumentException naming the tag, type, id and value.
        /// Tokens added before the failure stay in the index.
        /// </summary>
        [Signature("(TID;Ljava/lang/Object;)V")]
        internal virtual void addValue(object id, object value)
        {
            try
            {
                switch (searchTag.getDataType().ordinal())
                {
                    case (int)SearchDataType.__Enum.String:
                    case (int)SearchDataType.__Enum.StringMap:
                    case (int)SearchDataType.__Enum.ID:
                    {
                        // Empty tokens are still added, only without normalization.
                        Iterator tokens = searchTag.getTokenizer().tokens(value, SearchTokenizer.INDEXING).iterator();
                        while (tokens.hasNext())
                        {
                            string token = (string)tokens.next();
                            if (!StringFunctions.isEmpty(token))
                            {
                                token = normalizeToken(token);
                            }
                            addToken(id, token);
                        }
                        break;
                    }
                    default:
                        // A collection adds each item as its own token; a single value must itself
                        // be comparable.
                        if (value is Collection)
                        {
                            Iterator items = ((Collection)value).iterator();
                            while (items.hasNext())
                            {
                                addToken(id, (IComparable)items.next());
                            }
                        }
                        else
                        {
                            addToken(id, (IComparable)value);
                        }
                        break;
                }
                // Listeners are told only after every token has been added.
                fireIndexChanged();
            }
            catch (System.Exception ex)
            {
                string message = new StringBuilder().append("Invalid value for ").append(getTag()).append(", index type: ").append(searchTag.getDataType()).append(", id: ").append(id).append(", value: ").append(value).toString();
                throw new IllegalArgumentException(message, ex);
            }
        }

        /// <summary>
        /// Uses the same tokenizer and normalization as addValue for removal, but exceptions
        /// propagate unwrapped, and listeners are not told if one occurs.
        /// </summary>
        [Signature("(TID;Ljava/lang/Object;)V")]
        internal virtual void removeValue(object id, object value)
        {
            switch (searchTag.getDataType().ordinal())
            {
                case (int)SearchDataType.__Enum.String:
                case (int)SearchDataType.__Enum.StringMap:
                case (int)SearchDataType.__Enum.ID:
                {
                    Iterator tokens = searchTag.getTokenizer().tokens(value, SearchTokenizer.INDEXING).iterator();
                    while (tokens.hasNext())
                    {
                        string token = (string)tokens.next();
                        if (!StringFunctions.isEmpty(token))
                        {
                            token = normalizeToken(token);
                        }
                        removeToken(id, token);
                    }
                    break;
                }
                default:
                    if (value is Collection)
                    {
                        Iterator items = ((Collection)value).iterator();
                        while (items.hasNext())
                        {
                            removeToken(id, (IComparable)items.next());
                        }
                    }
                    else
                    {
                        removeToken(id, (IComparable)value);
                    }
                    break;
            }
            fireIndexChanged();
        }

        /// <summary>
        /// Replaces oldValue with newValue for one id by applying only the difference. Values equal
        /// by Objects.equals, including two nulls, change nothing and notify no listener.
        /// </summary>
        [Signature("(TID;Ljava/lang/Object;Ljava/lang/Object;)V")]
        internal virtual void updateValue(object id, object oldValue, object newValue)
        {
            if (!Objects.equals(oldValue, newValue))
            {
                switch (searchTag.getDataType().ordinal())
                {
                    case (int)SearchDataType.__Enum.String:
                    case (int)SearchDataType.__Enum.StringMap:
                    case (int)SearchDataType.__Enum.ID:
                        {
                            Set oldTokens = normalizeTokens(searchTag.getTokenizer().tokens(oldValue, SearchTokenizer.INDEXING));
                            Set newTokens = normalizeTokens(searchTag.getTokenizer().tokens(newValue, SearchTokenizer.INDEXING));
                            // Only the difference is applied: tokens only in the old value are
                            // removed, tokens only in the new value added, and shared tokens keep
                            // their entry. The sets are compared after normalization, so two raw
                            // tokens that normalize to the same text count as one.
                            Iterator oldIterator = oldTokens.iterator();
                            while (oldIterator.hasNext())
                            {
                                string text = (string)oldIterator.next();
                                if (!newTokens.contains(text))
                                {
                                    if (!StringFunctions.isEmpty(text))
                                    {
                                        text = normalizeToken(text);
                                    }
                                    removeToken(id, text);
                                }
                            }
                            Iterator newIterator = newTokens.iterator();
                            while (newIterator.hasNext())
                            {
                                string text2 = (string)newIterator.next();
                                if (!oldTokens.contains(text2))
                                {
                                    if (!StringFunctions.isEmpty(text2))
                                    {
                                        text2 = normalizeToken(text2);
                                    }
                                    addToken(id, text2);
                                }
                            }
                            break;
                        }
                    default:
                        {
                            // When either value is a collection, a single value on the other
                            // side is treated as a one-item collection.
                            if (oldValue is Collection || newValue is Collection)
                            {
                                // For example, old [1, 2, 3] and new [2, 4] remove 1 and 3 and add
                                // 4, while old 5 and new [5, 6] only add 6. Membership uses
                                // contains, so it relies on the items' equals.
                                Collection oldItems = toItems(oldValue);
                                Collection newItems = toItems(newValue);
                                Iterator oldIterator = oldItems.iterator();
                                while (oldIterator.hasNext())
                                {
                                    IComparable oldItem = (IComparable)oldIterator.next();
                                    if (!newItems.contains(oldItem))
                                    {
                                        removeToken(id, oldItem);
                                    }
                                }
                                Iterator newIterator = newItems.iterator();
                                while (newIterator.hasNext())
                                {
                                    IComparable newItem = (IComparable)newIterator.next();
                                    if (!oldItems.contains(newItem))
                                    {
                                        addToken(id, newItem);
                                    }
                                }
                            }
                            else
                            {
                                // Two single values, already known to differ, are swapped
                                // directly.
                                removeToken(id, (IComparable)oldValue);
                                addToken(id, (IComparable)newValue);
                            }
                            break;
                        }
                }
                fireIndexChanged();
            }
        }

        /// <summary>
        /// This is overridable: convert and searchToken go through it, while addValue, removeValue,
        /// updateValue and normalizeToken read the tag's type directly.
        /// </summary>
        protected internal virtual SearchDataType getDataType()
        {
            return searchTag.getDataType();
        }
        /// <summary>
        /// Supplies the tag name for addValue's error message and for the text holder search in
        /// searchToken.
        /// </summary>
        protected internal virtual string getTag()
        {
            return searchTag.getTag();
        }
    }
}
