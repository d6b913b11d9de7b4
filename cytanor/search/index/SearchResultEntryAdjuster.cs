/*
 * Fills in display data for each search result. The constructor precomputes the names of suggested
 * tags, ordered from highest to lowest priority. processEntry takes the display name and its
 * included fields from a DisplayNameCustomizer and chooses a key for the second result line. It
 * then stores these values, the line factory and the cache entry on the result entry. The
 * second-line key comes first from the search expression's conditions and otherwise from the
 * suggested tags, preferring fields the result matched.
 */
namespace cytanor.search.index
{
    public class SearchResultEntryAdjuster : java.lang.Object
    {
        private readonly ResultLineFactory resultLineFactory;
        private readonly DisplayNameCustomizer displayNameCustomizer;
        private readonly SearchTagProvider searchTagProvider;
        /// <summary>
        /// Holds tag names, not SearchTag objects, in descending priority order; both key searches
        /// scan it and return the first hit, so this order decides ties.
        /// </summary>
        private readonly java.util.List suggestedTags;
        private readonly cytanor.search.command.AndSearchExpression searchExpression;

        public SearchResultEntryAdjuster(
            ResultLineFactory resultLineFactory,
            DisplayNameCustomizer displayNameCustomizer,
            SearchTagProvider searchTagProvider,
            cytanor.search.command.AndSearchExpression searchExpression)
        {
            this.resultLineFactory = resultLineFactory;
            this.displayNameCustomizer = displayNameCustomizer;
            this.searchExpression = searchExpression;
            this.searchTagProvider = searchTagProvider;
            var arraylist = new java.util.ArrayList(searchTagProvider.getTags());
            java.util.Collections.sort(arraylist, new PriorityComparator());
            // Sorting before filtering keeps the priority order in the resulting list of names.
            suggestedTags = (java.util.List) arraylist.stream().filter(new SuggestedTagFilter()).map(new TagNameMapper()).collect(java.util.stream.Collectors.toList());
        }


        /// <summary>
        /// Orders tags by comparePriority; the remaining members forward to the Comparator
        /// interface's default implementations.
        /// </summary>
        private sealed class PriorityComparator : java.util.Comparator
        {
            public int compare(object o, object o1)
            {
                return comparePriority((SearchTag) o, (SearchTag) o1);
            }

            public java.util.Comparator thenComparing(java.util.Comparator comparator)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, comparator);
            }

            public bool equals(object o)
            {
                return java.lang.Object.instancehelper_equals(this, o);
            }

            public java.util.Comparator reversed()
            {
                return java.util.Comparator.__DefaultMethods.reversed(this);
            }

            public java.util.Comparator thenComparing(java.util.function.Function function)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, function);
            }

            public java.util.Comparator thenComparing(java.util.function.Function function, java.util.Comparator comparator)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, function, comparator);
            }

            public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction toDoubleFunction)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, toDoubleFunction);
            }

            public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction toIntFunction)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingInt(this, toIntFunction);
            }

            public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction toLongFunction)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingLong(this, toLongFunction);
            }
        }


        private static int comparePriority(SearchTag st1, SearchTag st2)
        {
            // The arguments are swapped so the higher priority sorts first: priorities 5 and 2
            // give compare(2, 5) = -1, placing the tag with priority 5 before the one with
            // priority 2.
            return java.lang.Integer.compare(st2.getPriority(), st1.getPriority());
        }

        private string findSecondLineKeyInExpression(cytanor.search.command.AndSearchExpression ase, java.util.List l)
        {
            // Gives up unless every part of the AND expression is a SearchCondition; an empty
            // expression passes this check but then finds nothing and yields null.
            if (!ase.stream().allMatch(new ConditionFilter()))
            {
                return null;
            }

            // Scans from the last condition backwards and returns the first left operand that is a
            // suggested tag and not already part of the display name. A condition with a null left
            // operand met before such a match ends the search with null.
            for (int i = ase.size() - 1; i >= 0; i--)
            {
                var searchcondition = (cytanor.search.command.SearchCondition) ase.get(i);
                string s = searchcondition.getLeftOperand();
                if (s == null)
                {
                    return null;
                }

                if (suggestedTags.contains(s) && !l.contains(s))
                {
                    return s;
                }
            }

            return null;
        }

        private static bool isCondition(cytanor.search.command.SearchExpression se)
        {
            return se is cytanor.search.command.SearchCondition;
        }

        /// <summary>
        /// Treats null, an empty collection and anything whose string form is empty as having no
        /// value; for example 0 and false count as values.
        /// </summary>
        private static bool hasValue(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is java.util.Collection && ((java.util.Collection) obj).isEmpty())
            {
                return false;
            }

            if (java.lang.String.instancehelper_isEmpty(java.lang.Object.instancehelper_toString(obj)))
            {
                return false;
            }

            return true;
        }

        private string findSecondLineKey(java.util.Map m, java.util.Set s, java.util.List l)
        {
            // First pass, in priority order, looks for a suggested tag that is not in the display
            // name, is among the fields this result matched, and has a value in the entry.
            for (java.util.Iterator iterator = suggestedTags.iterator(); iterator.hasNext();)
            {
                var s1 = (string) iterator.next();
                if (l.contains(s1))
                {
                    continue;
                }

                if (!s.contains(s1))
                {
                    continue;
                }

                if (hasValue(m.get(s1)))
                {
                    return s1;
                }
            }

            // Second pass takes the highest-priority suggested tag with a value that the result
            // did not match and that is not in the display name; the method returns null if
            // neither pass finds one.
            for (java.util.Iterator iterator1 = suggestedTags.iterator(); iterator1.hasNext();)
            {
                var s2 = (string) iterator1.next();
                if (s.contains(s2))
                {
                    continue;
                }

                if (l.contains(s2))
                {
                    continue;
                }

                if (hasValue(m.get(s2)))
                {
                    return s2;
                }
            }

            return null;
        }

        /// <summary>
        /// Relies on the state fixed at construction: the suggested-tag list and the single search
        /// expression shared by every entry processed.
        /// </summary>
        public virtual void processEntry(
            SearchResultEntry resultEntry,
            java.util.Map cacheEntry)
        {
            var namewithlistofincludedfields = displayNameCustomizer.getDisplayNameAndListOfIncludedFieldsFor(searchTagProvider, cacheEntry);
            var list = namewithlistofincludedfields.getIncludedFields();
            // The expression's key is used only when the entry actually holds a value for it.
            // Otherwise, or when none was found, the key is chosen from the entry's fields, and it
            // may still end up null.
            var firsSecondLineFieldKey = findSecondLineKeyInExpression(searchExpression, list);
            if (firsSecondLineFieldKey == null || !hasValue(cacheEntry.get(firsSecondLineFieldKey)))
            {
                firsSecondLineFieldKey = findSecondLineKey(cacheEntry, resultEntry.getMatchedFields(), list);
            }

            resultEntry.setFieldsInculdeInDisplayName(namewithlistofincludedfields.getIncludedFields());
            resultEntry.setDisplayName(namewithlistofincludedfields.getName());
            resultEntry.setFieldKeyForSecondResultLine(firsSecondLineFieldKey);
            resultEntry.setResultLinesFactory(resultLineFactory);
            resultEntry.setCacheEntry(cacheEntry);
        }


        /// <summary>
        /// Keeps only tags marked as suggested; the other members forward to the Predicate
        /// defaults.
        /// </summary>
        private sealed class SuggestedTagFilter : java.util.function.Predicate
        {
            public bool test(object o)
            {
                return ((SearchTag) o).isSuggestedTag();
            }

            public java.util.function.Predicate and(java.util.function.Predicate predicate)
            {
                return java.util.function.Predicate.__DefaultMethods.and(this, predicate);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public java.util.function.Predicate or(java.util.function.Predicate predicate)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, predicate);
            }
        }


        /// <summary>
        /// Maps each SearchTag to its tag name string.
        /// </summary>
        private sealed class TagNameMapper : java.util.function.Function
        {
            public object apply(object o)
            {
                return ((SearchTag) o).getTag();
            }

            public java.util.function.Function andThen(java.util.function.Function function)
            {
                return java.util.function.Function.__DefaultMethods.andThen(this, function);
            }

            public java.util.function.Function compose(java.util.function.Function function)
            {
                return java.util.function.Function.__DefaultMethods.compose(this, function);
            }
        }


        /// <summary>
        /// Used with allMatch to check that every element of the AND expression is a
        /// SearchCondition.
        /// </summary>
        private sealed class ConditionFilter : java.util.function.Predicate
        {
            public bool test(object o)
            {
                return SearchResultEntryAdjuster.isCondition((cytanor.search.command.SearchExpression) o);
            }

            public java.util.function.Predicate and(java.util.function.Predicate predicate)
            {
                return java.util.function.Predicate.__DefaultMethods.and(this, predicate);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public java.util.function.Predicate or(java.util.function.Predicate predicate)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, predicate);
            }
        }
    }
}
