/*
 * Turns a free-text search phrase into a SearchCommand whose root is an AND of conditions,
 * expressions and filters. build lowercases the phrase and hands it to parsePhrase, which walks
 * the lexer's tokens. When a token ends with a known tag or matcher display name, that name is
 * held as pending and applied to the next value. addTokenConditions then routes each value to
 * plain text conditions, tag-scoped conditions, matcher-created expressions or filters. The name
 * lookup map is built lazily once per parse, and build afterwards records each engine tag's
 * priority.
 */
using cytanor.http.servlet;
using cytanor.search.index;
using cytanor.search.tokenizers;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.search.command
{
	public class TextSearchCommandBuilder : Object
	{
		public TextSearchCommandBuilder(IndexSearchEngine searchEngine, string searchPhrase)
		{
			// A null phrase is treated as empty, so later lowercasing has a string to work on.
			phrase = searchPhrase != null ? searchPhrase : "";
			this.searchEngine = searchEngine;
		}

		public virtual void addTokenMatcher(TokenMatcher matcher)
		{
			// The list is created only on first use; putTokenMatchers accepts it still being null.
			if (tokenMatchers == null)
				tokenMatchers = new ArrayList();
			tokenMatchers.add(matcher);
		}

		public virtual SearchCommand build()
		{
			AndSearchExpression andSearchExp = new AndSearchExpression();
			HashMap searchTagMap = new HashMap();
			SearchCommand sc = new SearchCommand(andSearchExp, searchTagMap);
			// Lowercasing here lets tag and matcher names, which getTagMap also lowercases, match
			// case-insensitively.
			parsePhrase(String.instancehelper_toLowerCase(phrase), sc);
			Iterator iterator = searchEngine.getTags().iterator();
			while (iterator.hasNext())
			{
				SearchTag st = (SearchTag)iterator.next();
				// The priority map is keyed by tag, not display name, and is filled after parsing.
				searchTagMap.put(st.getTag(), Integer.valueOf(st.getPriority()));
			}
			return sc;
		}

		public static string normalizedTagDisplayName(string displayName)
		{
			// Lets a multi-word name such as "due date" also match when typed as "due-date".
			return String.instancehelper_replace(displayName, ' ', '-');
		}

		public virtual SearchCommand build(Locale locale)
		{
			// The thread locale is saved and restored in finally, so the override lasts only for
			// this build, even if it throws.
			Locale threadLocale = ClientLocale.getThreadLocale();
			try
			{
				ClientLocale.setThreadLocale(locale);
				return build();
			}
			finally
			{
				ClientLocale.setThreadLocale(threadLocale);
			}
		}

		/// <summary>
		/// Splits text on whitespace and adds one condition per search token of each word; a
		/// leading prefix picks the operator unless modifyMode forces Equals. Outside modifyMode,
		/// only the first word gets the tag and its tokenizer, after which both reset to untagged
		/// defaults. For example, tag status with "open later" scopes just "open" to status.
		/// </summary>
		private void addTextConditions(SearchTag searchTag, string text, SearchCommand searchCommand, bool modifyMode)
		{
			string tag;
			SearchTokenizer tokenizer;
			if (searchTag != null)
			{
				tag = searchTag.getTag();
				tokenizer = searchTag.getTokenizer();
				if (tokenizer == null)
				{
					tokenizer = TextSearchTokenizerWithoutNormalize.DEFAULT;
				}
			}
			else
			{
				tag = null;
				tokenizer = TextSearchTokenizerWithoutNormalize.DEFAULT;
			}
			string[] words = String.instancehelper_split(text, "\\s");
			foreach (string part in words)
			{
				string word = part;
				if (String.instancehelper_isEmpty(word))
				{
					continue;
				}
				SearchCondition.SearchTermOperator termOperator;
				if (modifyMode)
				{
					termOperator = SearchCondition.SearchTermOperator.Equals;
				}
				else if (String.instancehelper_startsWith(word, "*"))
				{
					termOperator = SearchCondition.SearchTermOperator.Contains;
					word = String.instancehelper_substring(word, 1);
				}
				else if (String.instancehelper_startsWith(word, ">="))
				{
					termOperator = SearchCondition.SearchTermOperator.GE;
					word = String.instancehelper_substring(word, 2);
				}
				else if (String.instancehelper_startsWith(word, "<="))
				{
					termOperator = SearchCondition.SearchTermOperator.LE;
					word = String.instancehelper_substring(word, 2);
				}
				else if (String.instancehelper_startsWith(word, ">"))
				{
					termOperator = SearchCondition.SearchTermOperator.GT;
					word = String.instancehelper_substring(word, 1);
				}
				else if (String.instancehelper_startsWith(word, "<"))
				{
					termOperator = SearchCondition.SearchTermOperator.LT;
					word = String.instancehelper_substring(word, 1);
				}
				else
				{
					termOperator = SearchCondition.SearchTermOperator.StartsWith;
				}
				// SEARCH tokens become conditions; the first BOOSTING token, if not already among
				// them, is added only as a visible boosting expression.
				Set tokens = tokenizer.tokens(word, SearchTokenizer.SEARCH);
				Iterator iterator = tokens.iterator();
				while (iterator.hasNext())
				{
					string token = (string)iterator.next();
					addCondition(searchCommand, tag, token, termOperator);
				}
				Set normalizedTokens = tokenizer.tokens(word, SearchTokenizer.BOOSTING);
				if (normalizedTokens.size() > 0)
				{
					string normalizedToken = (string)normalizedTokens.iterator().next();
					if (!tokens.contains(normalizedToken))
					{
						searchCommand.addVisibleBoostingExpression(new SearchCondition(tag, SearchCondition.SearchTermOperator.StartsWith, normalizedToken, true));
					}
				}
				if (!modifyMode)
				{
					tag = null;
					tokenizer = TextSearchTokenizerWithoutNormalize.DEFAULT;
				}
			}
		}

		private void addTokenConditions(SuggestedTag suggestedTag, string originalTokenValue, SearchCommand searchCommand, bool modifyMode)
		{
			if (suggestedTag == null)
			{
				addTextConditions(null, originalTokenValue, searchCommand, modifyMode);
				return;
			}
			if (suggestedTag is SearchTag)
			{
				// A tag with no value still adds a StartsWith condition on the empty string for
				// that tag.
				if (String.instancehelper_isEmpty(originalTokenValue))
				{
					addCondition(searchCommand, ((SearchTag)suggestedTag).getTag(), originalTokenValue, SearchCondition.SearchTermOperator.StartsWith);
					return;
				}
				addTextConditions((SearchTag)suggestedTag, originalTokenValue, searchCommand, modifyMode);
				return;
			}
			// Outside modifyMode a matcher takes only the first word as its value; the text after
			// the first whitespace is handled as plain text at the end.
			string[] additionalPhrase = null;
			if (!modifyMode)
			{
				additionalPhrase = String.instancehelper_split(originalTokenValue, "\\s", 2);
				originalTokenValue = additionalPhrase[0];
			}
			TokenMatcher matcher = (TokenMatcher)suggestedTag;
			TokenMatcher.Type matcherType = matcher.getType();
			if (matcherType == TokenMatcher.Type.Condition)
			{
				addExpression(searchCommand, ((ConditionTokenMatcher)matcher).createSearchExpression(originalTokenValue, modifyMode));
			}
			else if (matcherType == TokenMatcher.Type.Filter)
			{
				Predicate searchFilter = ((FilterTokenMatcher)matcher).createSearchFilter(originalTokenValue);
				if (searchFilter != null)
				{
					searchCommand.addFilter(searchFilter);
				}
				else
				{
					// With no filter from the matcher, its display name and the value fall back to
					// plain text conditions.
					addTextConditions(null, String.instancehelper_toLowerCase(suggestedTag.getDisplayName()), searchCommand, false);
					addTextConditions(null, originalTokenValue, searchCommand, false);
				}
			}
			if (additionalPhrase != null && additionalPhrase.Length >= 2)
			{
				addTextConditions(null, additionalPhrase[1], searchCommand, modifyMode);
			}
		}

		/// <summary>
		/// Builds, on the first call only, a map from lowercase trimmed display names, plain and
		/// hyphenated, to tags and matchers. Engine matchers are put after tags and builder
		/// matchers last, so a later entry with the same key replaces the earlier value.
		/// LinkedHashMap iteration order decides which suffix parsePhrase tries first.
		/// </summary>
		private Map getTagMap(Map tagMap)
		{
			if (tagMap == null)
			{
				LinkedHashMap linkedHashMap = new LinkedHashMap();
				Iterator iterator = searchEngine.getTags().iterator();
				while (iterator.hasNext())
				{
					SearchTag st = (SearchTag)iterator.next();
					string key = String.instancehelper_toLowerCase(String.instancehelper_trim(st.getDisplayName()));
					linkedHashMap.put(key, st);
					linkedHashMap.put(normalizedTagDisplayName(key), st);
				}
				putTokenMatchers(searchEngine.getTokenMatcher(), linkedHashMap);
				putTokenMatchers(tokenMatchers, linkedHashMap);
				tagMap = linkedHashMap;
			}
			return tagMap;
		}

		private static void putTokenMatchers(List list, Map map)
		{
			if (list != null)
			{
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					TokenMatcher tokenMatcher = (TokenMatcher)iterator.next();
					string text = String.instancehelper_toLowerCase(String.instancehelper_trim(tokenMatcher.getDisplayName()));
					map.put(text, tokenMatcher);
					map.put(normalizedTagDisplayName(text), tokenMatcher);
				}
			}
		}

		private static void addExpression(SearchCommand searchCommand, SearchExpression searchExpression)
		{
			AndSearchExpression andSearchExpression = searchCommand.getSearchExpression();
			// An expression equal to one already present is skipped, so a repeated word adds one
			// condition.
			if (!andSearchExpression.contains(searchExpression))
			{
				andSearchExpression.add(searchExpression);
			}
		}

		private static void addCondition(SearchCommand searchCommand, string tag, string value, SearchCondition.SearchTermOperator termOperator)
		{
			addExpression(searchCommand, new SearchCondition(tag, termOperator, value, true));
		}

		/// <summary>
		/// As handled here, lexer code 0 ends input, 1 is a token that may end with a tag name, and
		/// 2 or 3 is a value for the pending tag, with 3 turning on modifyMode. A pending tag that
		/// never gets a value is applied with an empty value.
		/// </summary>
		private void parsePhrase(string str, SearchCommand searchCommand)
		{
			Map map = null;
			SearchPhraseLexer lexer = new SearchPhraseLexer(str);
			SuggestedTag suggestedTag = null;
			while (true)
			{
				int i = lexer.next();
				switch (i)
				{
					case 0:
						if (suggestedTag != null)
						{
							addTokenConditions(suggestedTag, "", searchCommand, false);
						}
						return;
					case 2:
					case 3:
						addTokenConditions(suggestedTag, lexer.getToken(), searchCommand, i == 3);
						suggestedTag = null;
						break;
					case 1:
					{
						map = getTagMap(map);
						string text = lexer.getToken();
						bool tagFound = false;
						Iterator iterator = map.entrySet().iterator();
						while (iterator.hasNext())
						{
							Map.Entry mapEntry = (Map.Entry)iterator.next();
							string text2 = (string)mapEntry.getKey();
							if (!String.instancehelper_endsWith(text, text2))
							{
								continue;
							}
							// num is the length before the matched name, e.g. "foo status" against
							// "status" gives 4. The name must follow a space, so "foostatus" does
							// not match, and "foo " goes to the earlier pending tag.
							int num = String.instancehelper_length(text) - String.instancehelper_length(text2);
							if (num > 0)
							{
								if (String.instancehelper_charAt(text, num - 1) != ' ')
								{
									continue;
								}
								addTokenConditions(suggestedTag, String.instancehelper_substring(text, 0, num), searchCommand, false);
								suggestedTag = null;
							}
							// A pending tag that no preceding text consumed gets an empty value
							// before it is replaced.
							if (suggestedTag != null)
							{
								addTokenConditions(suggestedTag, "", searchCommand, false);
							}
							suggestedTag = (SuggestedTag)mapEntry.getValue();
							tagFound = true;
							break;
						}
						if (!tagFound)
						{
							// No name matched, so the whole token is the value of the pending tag,
							// or plain text if there is none.
							addTokenConditions(suggestedTag, text, searchCommand, false);
							suggestedTag = null;
						}
						break;
					}
				}
			}
		}

		private string phrase;
		private IndexSearchEngine searchEngine;
		private List tokenMatchers;
	}
}
