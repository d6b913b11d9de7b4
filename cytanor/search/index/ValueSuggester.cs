/*
 * Builds autocomplete suggestions for a search text from the tags and token matchers of an
 * IndexSearchEngine. The text is lowercased and split at its last colon: the part before names a
 * tag, and the part after is a value to complete, so matching tags yield FIELDVALUE suggestions
 * through DisplayValuesFunction and TokenMatcherFunction. Next, tag names matching any word suffix
 * of the text are added as FIELD suggestions. If room remains, values from suggested tags in
 * descending priority are added as VALUE suggestions. The value stages stop at maxValues, but
 * FIELD suggestions are added without checking that limit.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
using java.util.function;

namespace cytanor.search.index
{
	[Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
	internal class ValueSuggester : global::java.lang.Object
	{
		[LineNumberTable(new byte[] { 159, 133, 66, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ValueSuggester([DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})] IndexSearchEngine searchEngine)
		{
			this.searchEngine = searchEngine;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 98, 104, 105, 141, 104, 105, 
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[return: DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})]
		internal virtual List suggest(string text, global::cytanor.search.SuggestedValuesFilter filter)
		{
			// Tags and token matchers the filter leaves null fall back to the engine's own.
			Collection tags = filter.getSearchTags();
			if (tags == null)
			{
				tags = searchEngine.getTags();
			}
			Collection tokenMatchers = filter.getTokenMatchers();
			if (tokenMatchers == null)
			{
				tokenMatchers = searchEngine.getTokenMatcher();
			}
			return suggest(text, filter.getMaxValues(), tags, tokenMatchers, filter.getCondition());
		}

		[LineNumberTable(130)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static int comparePriority(SearchTag first, SearchTag second)
		{
			// Negating the comparison puts higher priority first: priorities 5 and 2 give -1, so 5
			// sorts before 2.
			return -global::java.lang.Integer.compare(first.getPriority(), second.getPriority());
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 66, 167, 105, 168, 168, 106, 
			99, 108, 125, 117, 100, 141, 163, 104, 
			107, 101, 122, 101, 154, 106, 131, 119, 
			131, 100, 227, 69, 105, 101, 
			138, 107, 102, 108, 227, 69, 
			106, 195, 105, 114, 123, 169, 127, 5, 
			109, 124, 106, 101, 131, 106, 116, 106, 
			131, 131, 134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;ILjava/util/Collection<Lcom/solrivik/search/SearchTag;>;Ljava/util/Collection<Lcom/solrivik/search/command/TokenMatcher;>;Ljava/util/function/Predicate<TID;>;)Ljava/util/List<Lcom/solrivik/search/SuggestedValue;>;")]
		[return: DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})]
		private List suggest([DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})] string text, int maxValues, [DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nullable;"
		})] Collection tags, [DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nullable;"
		})] Collection tokenMatchers, Predicate condition)
		{
			ArrayList result = new ArrayList();
			// An empty text becomes "", which leaves colon at -1 and goes straight to tag and
			// value suggestions.
			if (global::cytanor.lib.util.StringFunctions.isEmpty(text))
			{
				text = "";
			}
			string search = text.ToLower();
			// Only the last colon counts: for "a:b c:d" the tag part is "a:b c" and the value is
			// "d", and addTagValues then matches tag names at the end of the tag part.
			int colon = search.LastIndexOf(':');
			bool openQuote = false;
			string value = search.Substring(colon + 1);
			if (value.StartsWith("\"", StringComparison.Ordinal) || value.StartsWith("'", StringComparison.Ordinal))
			{
				// A quote with no closing partner is open and is stripped so its content can be
				// completed, as "'red" gives "red"; a closed value like "'red'" is taken as
				// complete, and colon becomes -1 to skip value completion.
				openQuote = value.IndexOf(value[0], 1) < 0;
				if (openQuote)
				{
					value = value.Substring(1);
				}
				else
				{
					colon = -1;
				}
			}
			if (colon >= 0)
			{
				string tagName = search.Substring(0, colon);
				addTagValues(result, maxValues, tags, tagName, new DisplayValuesFunction(this, value, condition));
				if (tokenMatchers != null)
				{
					addTagValues(result, maxValues, tokenMatchers, tagName, new TokenMatcherFunction(value, condition));
				}
				// Returns early when the list is full, when values were found and the text does
				// not end in a space, or when a quote is still open; otherwise tag names are
				// suggested as well.
				if (result.size() >= maxValues)
				{
					return result;
				}
				if (result.size() > 0 && !search.EndsWith(" ", StringComparison.Ordinal))
				{
					return result;
				}
				if (openQuote)
				{
					return result;
				}
			}
			while (true)
			{
				// Each pass matches tag names against the remaining text and then drops its first
				// word, so every word suffix is tried: "foo ba" tries "foo ba" and then "ba".
				// search ends up as the last word.
				addMatchingTags(result, search, tags);
				if (tokenMatchers != null)
				{
					addMatchingTags(result, search, tokenMatchers);
				}
				int space = search.IndexOf(' ');
				if (space < 0)
				{
					break;
				}
				search = search.Substring(space + 1);
			}
			if (result.size() >= maxValues)
			{
				return result;
			}
			// Sorting a copy keeps the caller's tag collection in its own order.
			ArrayList sortedTags = new ArrayList(tags);
			sortedTags.sort(new PriorityComparator());
			// A single leading quote on the last word is dropped before it is used as the value
			// prefix.
			if (search.StartsWith("\"", StringComparison.Ordinal) || search.StartsWith("'", StringComparison.Ordinal))
			{
				search = search.Substring(1);
			}
			global::java.util.Iterator tagIterator = sortedTags.iterator();
			while (tagIterator.hasNext())
			{
				SearchTag tag = (SearchTag)tagIterator.next();
				// Only tags flagged as suggested contribute values, and null values from the
				// iterator are skipped.
				if (!tag.isSuggestedTag())
				{
					continue;
				}
				global::java.util.Iterator displayValues = searchEngine.createDisplayValuesIterator(tag, search, condition);
				while (displayValues.hasNext())
				{
					object displayValue = displayValues.next();
					if (displayValue == null)
					{
						continue;
					}
					result.add(new SuggestedValue(displayValue.ToString(), SuggestedValue.SuggestedValueType.VALUE));
					if (result.size() >= maxValues)
					{
						return result;
					}
				}
			}
			return result;
		}

		[LineNumberTable(98)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static global::java.util.Iterator createTokenMatcherValues(string text, Predicate condition, global::cytanor.search.index.SuggestedTag tag)
		{
			// The tag is cast to TokenMatcher, so this only works for entries of the token matcher
			// collection.
			return ((global::cytanor.search.command.TokenMatcher)tag).createDisplayValuesIterator(text, condition);
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 66, 127, 0, 109, 104, 127, 
			50, 121, 106, 101, 131, 106, 116, 106, 
			130, 131, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Lcom/solrivik/search/SuggestedValue;>;ILjava/util/Collection<+Lcom/solrivik/search/index/SuggestedTag;>;Ljava/lang/String;Ljava/util/function/Function<Lcom/solrivik/search/index/SuggestedTag;Ljava/util/Iterator<*>;>;)V")]
		private static void addTagValues(List result, int maxValues, Collection tags, string tagName, Function valuesProvider)
		{
			global::java.util.Iterator tagIterator = tags.iterator();
			while (tagIterator.hasNext())
			{
				global::cytanor.search.index.SuggestedTag tag = (global::cytanor.search.index.SuggestedTag)tagIterator.next();
				string displayName = tag.getDisplayName().ToLower();
				string normalizedName = global::cytanor.search.command.TextSearchCommandBuilder.normalizedTagDisplayName(displayName);
				// A tag matches when its lowercased display name, raw or normalized, equals
				// tagName or ends it after a space, so "x color" matches a tag named color.
				if (tagName.Equals(normalizedName) || tagName.EndsWith(" " + normalizedName, StringComparison.Ordinal) || tagName.Equals(displayName) || tagName.EndsWith(" " + displayName, StringComparison.Ordinal))
				{
					global::java.util.Iterator values = (global::java.util.Iterator)valuesProvider.apply(tag);
					while (values.hasNext())
					{
						object value = values.next();
						if (value == null)
						{
							continue;
						}
						result.add(new SuggestedValue(value.ToString(), SuggestedValue.SuggestedValueType.FIELDVALUE));
						// Returns as soon as the limit is reached, leaving later values and tags
						// unread.
						if (result.size() >= maxValues)
						{
							return;
						}
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 162, 127, 0, 105, 104, 104, 
			105, 116, 110, 107, 202, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Lcom/solrivik/search/SuggestedValue;>;Ljava/lang/String;Ljava/util/Collection<+Lcom/solrivik/search/index/SuggestedTag;>;)V")]
		private static void addMatchingTags(List result, string prefix, Collection tags)
		{
			global::java.util.Iterator tagIterator = tags.iterator();
			while (tagIterator.hasNext())
			{
				global::cytanor.search.index.SuggestedTag tag = (global::cytanor.search.index.SuggestedTag)tagIterator.next();
				if (tag.isSuggestedTag())
				{
					string displayName = tag.getDisplayName();
					string lowerName = displayName.ToLower();
					string normalizedName = global::cytanor.search.command.TextSearchCommandBuilder.normalizedTagDisplayName(lowerName);
					// Either the normalized or the plain lowercased name may start with prefix,
					// but the suggestion carries the original display name, and an equal
					// suggestion already in the list is not added again.
					if (normalizedName.StartsWith(prefix, StringComparison.Ordinal) || lowerName.StartsWith(prefix, StringComparison.Ordinal))
					{
						SuggestedValue suggestion = new SuggestedValue(displayName, SuggestedValue.SuggestedValueType.FIELD);
						if (!result.contains(suggestion))
						{
							result.add(suggestion);
						}
					}
				}
			}
		}

		[LineNumberTable(96)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		private global::java.util.Iterator createDisplayValues(string text, Predicate condition, global::cytanor.search.index.SuggestedTag tag)
		{
			// The tag is cast to SearchTag, so this only works for entries of the tags collection.
			return searchEngine.createDisplayValuesIterator((SearchTag)tag, text, condition);
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lcom/solrivik/search/index/IndexSearchEngine<TID;>;")]
		private IndexSearchEngine searchEngine;

		/// <summary>
		/// Wraps createDisplayValues as a Function so addTagValues can pull engine values for each
		/// matching tag, using the captured value text and condition.
		/// </summary>
		private sealed class DisplayValuesFunction : Function
		{
			private readonly ValueSuggester owner;

			private readonly string text;

			private readonly Predicate condition;

			internal DisplayValuesFunction(ValueSuggester owner, string text, Predicate condition)
			{
				this.owner = owner;
				this.text = text;
				this.condition = condition;
			}

			public object apply(object tag)
			{
				return owner.createDisplayValues(text, condition, (global::cytanor.search.index.SuggestedTag)tag);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Same as DisplayValuesFunction but for token matchers; it needs no owner because
		/// createTokenMatcherValues is static.
		/// </summary>
		private sealed class TokenMatcherFunction : Function
		{
			private readonly string text;

			private readonly Predicate condition;

			internal TokenMatcherFunction(string text, Predicate condition)
			{
				this.text = text;
				this.condition = condition;
			}

			public object apply(object tag)
			{
				return createTokenMatcherValues(text, condition, (global::cytanor.search.index.SuggestedTag)tag);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Orders SearchTags by descending priority through comparePriority; equals compares by
		/// reference only.
		/// </summary>
		private sealed class PriorityComparator : Comparator
		{
			internal PriorityComparator()
			{
			}

			public int compare(object first, object second)
			{
				return comparePriority((SearchTag)first, (SearchTag)second);
			}

			public bool equals(object other)
			{
				return ReferenceEquals(this, other);
			}

			public Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}
	}
}
