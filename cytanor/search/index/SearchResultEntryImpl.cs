/*
 * Represents one search hit: its id, the matched values grouped by field, a hit count and ranking
 * signals, plus two display lines that are built on demand. The constructor records the first
 * match, and addMatch and incrementHits add more. setCacheEntry supplies the stored field values
 * and derives displayValue from the field matched by a text expression. compareEntry ranks entries
 * so that more relevant ones sort first, and it backs both the Java compareTo and IComparable.
 * Both result lines are built once by the ResultLineFactory and then cached, so the factory, cache
 * entry, display name and field keys must be set before the first getter call.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using cytanor.lib.util;
using cytanor.search;
using cytanor.search.command;
using java.lang;
using java.util;

namespace cytanor.search.index{
    [Implements(new string[] {
        "cytanor.search.SearchResultEntry"
    })]
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/search/SearchResultEntry<TID;>;")]
    [SourceFile("SourceFile")]
    internal class SearchResultEntryImpl : Object, SearchResultEntry, System.IComparable
    {
        [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
        [LineNumberTable(22)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compareTo(object obj)
        {
            // The argument must be a SearchResultEntry; compareEntry then narrows it further to
            // SearchResultEntryImpl.
            return this.compareEntry((SearchResultEntry)obj);
        }

        int System.IComparable.CompareTo(object obj)
        {
            // .NET sorting uses the same ordering as the Java compareTo.
            return this.compareTo(obj);
        }

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("TID;")]
        private object id;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private IndexSearchEngine engine;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;>;")]
        [DynamicAnnotation((byte)64, "Ljavax/annotation/Nonnull;")]
        private HashMap matchedValues;
        // Set to true by the first non-empty exact match and never reset.
        private bool exactMatch;
        private int hits;
        private int priority;
        // Final tie-breaker: strings are compared with the collator, other types by their own
        // compareTo.
        private System.IComparable displayName;
        private string firstResultLine;
        private string secondResultLine;
        private ResultLineFactory resultLineFactory;
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
        private Map cacheEntry;
        private string fieldKeyForSecondResultLine;
        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private List fieldsIncludeInDisplayName;
        // The first field matched by a condition that came from a text expression; it is set once
        // and kept.
        private string textExpressionField;
        private string displayValue;
        // True when the lower-cased display value starts with the first value matched in the
        // text-expression field.
        private bool displayValueMatches;

        [LineNumberTable(new byte[] {
            159, 103, 130, 104
        })]
        internal virtual void setPriority(int priority)
        {
            this.priority = priority;
        }

        [Signature("()TID;")]
        [LineNumberTable(166)]
        public virtual object getId()
        {
            return this.id;
        }

        [Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(197)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Set getMatchedFields()
        {
            // Returns the map's live key set, so fields added later by addMatch also appear in it.
            return this.matchedValues.keySet();
        }

        [LineNumberTable(new byte[] {
            159, 87, 162, 104, 111, 180, 111, 180, 111,
            174, 111, 174, 111, 174, 111, 119, 120, 100, 227,
            69, 127, 18, 63, 41
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/search/SearchResultEntry<TID;>;)I")]
        public virtual int compareEntry(SearchResultEntry sre)
        {
            SearchResultEntryImpl other = (SearchResultEntryImpl)sre;
            int num;
            // Returning -1 puts this entry first. Entries are ordered by more hits, then higher
            // priority, then exact match, then display-value match, then second-line match, then
            // display value and finally display name. For example, hits 5 against 3 gives -1; with
            // equal hits, priority 2 against 7 gives 1.
            if (this.hits != other.hits)
                num = this.hits <= other.hits ? 1 : -1;
            else if (this.priority != other.priority)
                num = this.priority <= other.priority ? 1 : -1;
            else if (this.exactMatch != other.exactMatch)
                num = !this.exactMatch ? 1 : -1;
            else if (this.displayValueMatches != other.displayValueMatches)
                num = !this.displayValueMatches ? 1 : -1;
            else if (this.secondLineMatches() != other.secondLineMatches())
                num = !this.secondLineMatches() ? 1 : -1;
            else if (this.displayValue != (object)other.displayValue)
            {
                // A null display value sorts after a non-null one. The branch is entered on
                // reference inequality, so two equal strings that are distinct objects get a
                // collator result of 0 and fall through to the display-name comparison.
                int result = (object)this.displayValue != null ? ((object)other.displayValue != null ? StringFunctions.getCollator().compare(this.displayValue, (object)other.displayValue) : -1) : 1;
                if (result != 0)
                    return result;
                // Display names compare as 0 when they are the same reference, and a null name
                // sorts last; string names use the collator, any other type uses its compareTo.
                num = this.displayName != other.displayName ? (this.displayName != null ? (other.displayName != null ? (this.displayName.GetType() != typeof (string) ? Comparable.__Helper.compareTo(this.displayName, other.displayName) : StringFunctions.getCollator().compare((string)(object)this.displayName, (object)(string)(object)other.displayName)) : -1) : 1) : 0;
            }
            else
                num = this.displayName != other.displayName ? (this.displayName != null ? (other.displayName != null ? (this.displayName.GetType() != typeof (string) ? Comparable.__Helper.compareTo(this.displayName, other.displayName) : StringFunctions.getCollator().compare((string)(object)this.displayName, (object)(string)(object)other.displayName)) : -1) : 1) : 0;
            return num;
        }

        [LineNumberTable(new byte[] {
            159, 125, 129, 67, 118, 136, 105, 162, 100,
            136, 115, 105, 103, 148, 127, 0, 158
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void addMatch(bool exact, string field, string value, SearchCondition condition)
        {
            // The text-expression field is recorded before the empty-value check, so it is
            // captured even when the matched value is empty.
            if (this.textExpressionField == null && condition != null && condition.isFromTextExpression())
                this.textExpressionField = field;
            // Values rejected by StringFunctions.isEmpty add nothing and do not set exactMatch.
            if (StringFunctions.isEmpty(value))
                return;
            if (exact)
                this.exactMatch = true;
            List values = (List)this.matchedValues.get(field);
            if (values == null)
            {
                values = new ArrayList();
                this.matchedValues.put(field, values);
            }
            // Duplicates are skipped, so matching "ab", "cd" and then "ab" leaves the list as [ab,
            // cd].
            if (!values.contains(value))
            {
                values.add(value);
            }
        }

        [LineNumberTable(new byte[] {
            159, 91, 66, 120, 108, 131, 117, 136, 115,
            115, 138
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool secondLineMatches()
        {
            // setFieldKeyForSecondResultLine and setCacheEntry must have run first, because both
            // the key and the cache entry are read here.
            List values = (List)this.matchedValues.get(this.fieldKeyForSecondResultLine);
            if (values == null || values.isEmpty())
                return false;
            // Case-insensitive prefix test using the most recently matched value; for example,
            // "Ber" against the stored text "Berlin Mitte" gives true.
            string lastValue = (string)values.get(values.size() - 1);
            string lowerValue = String.instancehelper_toLowerCase(lastValue);
            object obj = this.cacheEntry.get(this.fieldKeyForSecondResultLine);
            // A missing stored field counts as empty text, which no non-empty matched value can
            // prefix.
            string fieldText = obj != null ? obj.ToString() : "";
            string lowerFieldText = String.instancehelper_toLowerCase(fieldText);
            return String.instancehelper_startsWith(lowerFieldText, lowerValue);
        }

        [LineNumberTable(new byte[] {
            159, 130, 97, 67, 233, 40, 236, 89, 104,
            105, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TID;ZLjava/lang/String;Ljava/lang/String;Lcom/solrivik/search/index/IndexSearchEngine;Lcom/solrivik/search/command/SearchCondition;)V")]
        internal SearchResultEntryImpl(object id, bool exact, string field, string value, [DynamicAnnotation((byte)64, "Ljavax/annotation/Nullable;")] IndexSearchEngine engine, SearchCondition condition)
        {
            // The map must exist before addMatch runs on the next line.
            this.matchedValues = new HashMap();
            this.id = id;
            this.engine = engine;
            // The first match goes through addMatch, so the same empty-value and text-expression
            // rules apply; hits stays 0 until incrementHits is called.
            this.addMatch(exact, field, value, condition);
        }

        [LineNumberTable(new byte[] {
            159, 128, 162, 111
        })]
        internal virtual void incrementHits()
        {
            ++this.hits;
        }

        [LineNumberTable(new byte[] {
            159, 116, 66, 104
        })]
        public virtual void setResultLinesFactory(ResultLineFactory resultLineFactory)
        {
            this.resultLineFactory = resultLineFactory;
        }

        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
        [LineNumberTable(new byte[] {
            159, 114, 66, 104, 119, 110, 103, 115, 110,
            105, 120, 100, 110, 248, 69
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setCacheEntry(Map cacheEntry)
        {
            // Stored unconditionally, since secondLineMatches and getSecondResultLine read it even
            // when no display value is derived.
            this.cacheEntry = cacheEntry;
            if (this.engine == null || this.textExpressionField == null)
                return;
            object obj = cacheEntry.get(this.textExpressionField);
            if (obj == null)
                return;
            SearchTag searchTag = this.engine.getTag(this.textExpressionField);
            // The display value is the tag's rendering of the stored value of the text-expression
            // field.
            this.displayValue = searchTag.getDisplayValue(obj);
            if (this.displayValue == null)
                return;
            List list = (List)this.matchedValues.get(this.textExpressionField);
            if (list == null)
                return;
            // Only the display value is lower-cased before the prefix test, and the first matched
            // value is used as stored; for example, display "Berlin" with match "ber" gives true.
            string str = (string)list.get(0);
            this.displayValueMatches = String.instancehelper_startsWith(String.instancehelper_toLowerCase(this.displayValue), str);
        }

        [Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
        [LineNumberTable(new byte[] {
            159, 109, 130, 104
        })]
        public virtual void setFieldsInculdeInDisplayName(List fieldsIncludeInDisplayName)
        {
            this.fieldsIncludeInDisplayName = fieldsIncludeInDisplayName;
        }

        [LineNumberTable(new byte[] {
            159, 107, 130, 104
        })]
        public virtual void setDisplayName([DynamicAnnotation((byte)64, "Ljavax/annotation/Nullable;")] System.IComparable value)
        {
            this.displayName = value;
        }

        [LineNumberTable(new byte[] {
            159, 105, 130, 104
        })]
        public virtual void setFieldKeyForSecondResultLine(string fieldKeyForSecondResultLine)
        {
            this.fieldKeyForSecondResultLine = fieldKeyForSecondResultLine;
        }

        [LineNumberTable(new byte[] {
            159, 99, 130, 105, 120, 159, 0
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getFirstResultLine()
        {
            // Built on the first call and cached; later changes to the matches or the display name
            // do not alter it, and the factory must already be set.
            if (this.firstResultLine == null)
            {
                string str = this.displayName != null ? this.displayName.ToString() : null;
                this.firstResultLine = this.resultLineFactory.createFirstResultLine(this.matchedValues, str, this.fieldsIncludeInDisplayName);
            }
            return this.firstResultLine;
        }

        [LineNumberTable(new byte[] {
            159, 96, 130, 105, 159, 11
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSecondResultLine()
        {
            // Cached the same way; if the factory returns null, the line is rebuilt on the next
            // call.
            if (this.secondResultLine == null)
                this.secondResultLine = this.resultLineFactory.createSecondResultLine(this.matchedValues, this.cacheEntry, this.fieldKeyForSecondResultLine, this.engine);
            return this.secondResultLine;
        }
    }
}
