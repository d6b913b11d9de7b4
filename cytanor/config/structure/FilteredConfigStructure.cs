/*
 * Serves a filtered view of a configuration tree and searches property text. Getters return lists
 * looked up by parent key from maps in readonly fields. The static helpers match query words
 * against simple text values, select options, table columns and tree nodes. Every match goes
 * through containsAllWords, which lower-cases and splits the candidate text and requires each
 * query word to appear inside some token. findMatch picks the search path by property kind and
 * returns the matched text for display. Three nested Predicate classes wrap the condition and key
 * tests so they can be handed to Java-style collection filters.
 */
using java.lang;
using java.util;
using java.util.function;
using cytanor.config.structure.model;
namespace cytanor.config.structure
{
    public class FilteredConfigStructure : ConfigStructure
    {
        /// <summary>
        /// Returned as-is by getGroups.
        /// </summary>
        private readonly List groups;

        /// <summary>
        /// Category lists keyed by group key; getCategories sorts the stored list in place.
        /// </summary>
        private readonly Map categories;

        /// <summary>
        /// Property group lists keyed by category key.
        /// </summary>
        private readonly Map propertyGroups;

        /// <summary>
        /// Property lists keyed by property group key.
        /// </summary>
        private readonly Map properties;

        /// <summary>
        /// Returned by reference from getFilterResult, so callers see and share the same list.
        /// </summary>
        private readonly List filterResult;

        /// <summary>
        /// Compares by reference against the TRUE and FALSE singletons, so only those exact
        /// instances count as constant.
        /// </summary>
        private static bool isConstantCondition(ConfigConditionAction action)
        {
            return (object)action.getCondition() == (object)ConfigCondition.TRUE || (object)action.getCondition() == (object)ConfigCondition.FALSE;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of the action key with the property key.
        /// </summary>
        private static bool matchesKey(ConfigProperty property, ConfigConditionAction action)
        {
            return String.instancehelper_equals(action.getKey(), (object)property.getKey());
        }

        private static bool matchesKey(ConfigPropertyGroup propertyGroup, ConfigConditionAction action)
        {
            return String.instancehelper_equals(action.getKey(), (object)propertyGroup.getKey());
        }

        /// <summary>
        /// Null text gives an empty array, so containsAllWords then fails for any non-empty query.
        /// The pattern splits on single whitespace characters, so "Max  Size" becomes ["max", "",
        /// "size"].
        /// </summary>
        private static string[] splitWords(string str)
        {
            if ((object)str == null)
            {
                return new string[0];
            }
            return String.instancehelper_split(String.instancehelper_toLowerCase(str), "\\s");
        }

        /// <summary>
        /// Checks run in a fixed order: SimpleText, then tree values, then select options, then
        /// table columns. The first matching text is returned, and null means no match.
        /// </summary>
        private static string findMatch(string[] words, ConfigProperty property)
        {
            object value = property.getValue();
            string type = property.getType();
            if (String.instancehelper_equals(type, (object)"SimpleText"))
            {
                // A SimpleText value is cast to string and returned whole when it matches.
                return !containsAllWords(words, (string)value) ? (string)null : (string)value;
            }

            if (value is TreeConfigPropertyNode)
            {
                TreeConfigPropertyNode node = (TreeConfigPropertyNode)value;
                // The name pass covers the whole tree before descriptions are tried, so a name
                // match anywhere wins over any description match.
                string match = findInTree(words, node, false);
                if ((object)match == null)
                {
                    match = findInTree(words, node, true);
                }

                return match;
            }

            if ((object)property is SelectConfigProperty)
            {
                Iterator options = ((SelectConfigProperty)(object)property).getOptions().iterator();
                while (options.hasNext())
                {
                    // For options and columns, the key stands in when there is no display name.
                    LocalizedKey option = (LocalizedKey)(object)options.next();
                    string name = option.getDisplayName();
                    if ((object)name == null)
                    {
                        name = option.getKey();
                    }

                    if (containsAllWords(words, name))
                    {
                        return name;
                    }
                }
            }
            else
            {
                if ((object)property is TableConfigProperty)
                {
                    ConfigProperty[] columns = ((TableConfigProperty)(object)property).getColumns();
                    for (int index = 0; index < columns.Length; index++)
                    {
                        ConfigProperty column = columns[index];
                        string name = column.getDisplayName();
                        if ((object)name == null)
                        {
                            name = column.getKey();
                        }

                        if (containsAllWords(words, name))
                        {
                            return name;
                        }
                    }
                }
            }

            return (string)null;
        }

        /// <summary>
        /// Depth-first and pre-order: each node is tested, then its subtree, before moving on to
        /// its next sibling. One call checks either names or descriptions, never both.
        /// </summary>
        private static string findInTree(string[] words, TreeConfigPropertyNode parent, bool searchDescriptions)
        {
            Iterator children = parent.iterator();
            while (children.hasNext())
            {
                TreeConfigPropertyNode node = (TreeConfigPropertyNode)(object)children.next();
                if (searchDescriptions)
                {
                    HashMap details = node.getDetails();
                    // A non-null HashMap is always a Map, so this only filters out nodes without
                    // details.
                    if ((object)details is Map)
                    {
                        string description = (string)(object)((Map)(object)details).@get((object)"description");
                        if (containsAllWords(words, description))
                        {
                            // The description is trimmed to start one word before the first query
                            // word. For "The value that controls the maximum size" and
                            // ["maximum"]: wordIndex 28, spaceIndex 27, startIndex 23, giving "...
                            // the maximum size". 32 is the character code for a space. Only the
                            // first occurrence of the first word is used, even inside a longer
                            // word.
                            string firstWord = words[0];
                            string lowerDescription = String.instancehelper_toLowerCase(description);
                            int wordIndex = String.instancehelper_indexOf(lowerDescription, firstWord);
                            if (wordIndex > 10)
                            {
                                int spaceIndex = String.instancehelper_lastIndexOf(lowerDescription, 32, wordIndex);
                                if (spaceIndex > 3)
                                {
                                    int startIndex = String.instancehelper_lastIndexOf(lowerDescription, 32, spaceIndex - 1);
                                    if (startIndex > 3)
                                    {
                                        description = new StringBuilder().append("... ").append(String.instancehelper_substring(description, startIndex + 1)).toString();
                                    }
                                }
                            }

                            // Long snippets are cut to 97 characters plus "...", so the result is
                            // exactly 100 characters.
                            if (String.instancehelper_length(description) > 100)
                            {
                                description = new StringBuilder().append(String.instancehelper_substring(description, 0, 97)).append("...").toString();
                            }

                            return description;
                        }
                    }
                }
                else
                {
                    // A null display name fails the match unless the query has no words.
                    string name = node.getDisplayName();
                    if (containsAllWords(words, name))
                    {
                        return name;
                    }
                }

                // The recursion keeps the same mode, so a name pass never looks at descriptions.
                string match = findInTree(words, node, searchDescriptions);
                if ((object)match != null)
                {
                    return match;
                }
            }

            return (string)null;
        }

        /// <summary>
        /// Each query word must be a substring of at least one token, and several words may share a
        /// token. An empty query returns true. ["max", "siz"] against "Maximum Size" gives tokens
        /// "maximum" and "size", so it returns true. Only the text is lower-cased, so query words
        /// must already be lower case to match.
        /// </summary>
        private static bool containsAllWords(string[] words, string str)
        {
            string[] textWords = splitWords(str);
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                bool found = false;
                for (int n = 0; n < textWords.Length; n++)
                {
                    if (String.instancehelper_indexOf(textWords[n], word) >= 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        public override List getGroups()
        {
            return this.groups;
        }

        /// <summary>
        /// An unknown key yields a fresh empty list. Collections.sort reorders the list held in the
        /// map and requires mutually comparable elements.
        /// </summary>
        public override List getCategories(string groupKey)
        {
            List list = (List)(object)this.categories.@get((object)groupKey);
            if ((object)list == null)
                list = new ArrayList();
            Collections.sort(list);
            return list;
        }

        /// <summary>
        /// Same lookup-or-empty and in-place sort as getCategories, keyed by category.
        /// </summary>
        public override List getPropertyGroups(string categoryKey)
        {
            List list = (List)(object)this.propertyGroups.@get((object)categoryKey);
            if ((object)list == null)
                list = new ArrayList();
            Collections.sort(list);
            return list;
        }

        /// <summary>
        /// Same lookup-or-empty and in-place sort, keyed by property group.
        /// </summary>
        public override List getProperties(string propertyGroupKey)
        {
            List list = (List)(object)this.properties.@get((object)propertyGroupKey);
            if ((object)list == null)
                list = new ArrayList();
            Collections.sort(list);
            return list;
        }

        public virtual List getFilterResult()
        {
            return this.filterResult;
        }

        /// <summary>
        /// Accepts actions whose condition is the TRUE or FALSE singleton. The and, negate and or
        /// members forward to the interface's default implementations, as in the two key predicates
        /// below.
        /// </summary>
        private sealed class ConstantConditionPredicate : Predicate
        {
            internal ConstantConditionPredicate()
            {
            }

            /// <summary>
            /// Throws on any element that is not a ConfigConditionAction.
            /// </summary>
            public bool test(object action)
            {
                return FilteredConfigStructure.isConstantCondition((ConfigConditionAction)action);
            }

            public Predicate @and(Predicate other)
            {
                return Predicate.__DefaultMethods.and(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            public Predicate @or(Predicate other)
            {
                return Predicate.__DefaultMethods.or(this, other);
            }
        }

        /// <summary>
        /// Captures one property group and accepts actions whose key equals that group's key.
        /// </summary>
        private sealed class PropertyGroupKeyPredicate : Predicate
        {
            private readonly ConfigPropertyGroup propertyGroup;

            internal PropertyGroupKeyPredicate(ConfigPropertyGroup propertyGroup)
            {
                this.propertyGroup = propertyGroup;
            }

            public bool test(object action)
            {
                return FilteredConfigStructure.matchesKey(this.propertyGroup, (ConfigConditionAction)action);
            }

            public Predicate @and(Predicate other)
            {
                return Predicate.__DefaultMethods.and(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            public Predicate @or(Predicate other)
            {
                return Predicate.__DefaultMethods.or(this, other);
            }
        }

        /// <summary>
        /// Captures one property and accepts actions whose key equals that property's key.
        /// </summary>
        private sealed class PropertyKeyPredicate : Predicate
        {
            private readonly ConfigProperty property;

            internal PropertyKeyPredicate(ConfigProperty property)
            {
                this.property = property;
            }

            public bool test(object action)
            {
                return FilteredConfigStructure.matchesKey(this.property, (ConfigConditionAction)action);
            }

            public Predicate @and(Predicate other)
            {
                return Predicate.__DefaultMethods.and(this, other);
            }

            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            public Predicate @or(Predicate other)
            {
                return Predicate.__DefaultMethods.or(this, other);
            }
        }
    }
}
