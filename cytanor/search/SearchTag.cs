/*
 * Describes one searchable field: its name, data type, tokenizer, priority, display name and
 * whether it takes part in text search. The central constructor stores these values and, through
 * the SearchDataTypeCases case numbers, requires a tokenizer for String, ID and StringMap tags.
 * The shorter constructors fill in defaults and chain into it. getDisplayValue uses the same case
 * numbers to turn a stored value into text, translating map-backed types through getMapData.
 * Equality and hashing look only at the tag name.
 */
using cytanor.search.index;
using cytanor.search.tokenizers;
using System;

namespace cytanor.search
{
public partial class SearchTag : java.lang.Object, SuggestedTag
{
    private string tag;
    private SearchTokenizer tokenizer;
    private SearchDataType dataType;
    private int priority;
    private string displayName;
    private bool includeInTextSearch;

    public string getTag()
    {
        return this.tag;
    }

    public virtual string getDisplayName()
    {
        return this.displayName;
    }

    public virtual string getDisplayValue(object value)
    {
        if (value == null)
        {
            return "";
        }
        // Case 3 (StringMap) tokenizes the value in SEARCH mode, maps each token through
        // getMapData, drops tokens without an entry and joins the rest with ", ". Case 4
        // (IntegerMap) looks up the whole value directly. Every other type uses ToString.
        int caseNumber = SearchDataTypeCases.ordinalCases[this.dataType.ordinal()];

        switch (caseNumber)
        {
            case 3:
                {
                    // With the base getMapData every lookup returns null and is filtered out, so a
                    // StringMap value displays as an empty string.
                    java.util.Map map = this.getMapData();
                    java.lang.CharSequence charSequence = java.lang.CharSequence.Cast(", ");
                    return (string)this.tokenizer.tokens(value, SearchTokenizer.SEARCH).stream().map(new MapLookupFunction(map)).filter(new NonNullPredicate()).collect(java.util.stream.Collectors.joining(charSequence));
                }
            case 4:
                // The value itself is the key, and a missing entry gives "".
                return (string)this.getMapData().getOrDefault(value, "");

            default:
                {
                    return value.ToString();
                }
        }
    }

    public SearchDataType getDataType()
    {
        return this.dataType;
    }

    /// <summary>
    /// Overridable. The base returns an empty map, so both map-backed types display as empty text
    /// unless a subclass supplies entries.
    /// </summary>
    public virtual java.util.Map getMapData()
    {
        return java.util.Collections.EMPTY_MAP;
    }

    public SearchTokenizer getTokenizer()
    {
        return this.tokenizer;
    }

    public virtual bool isSuggestedTag()
    {
        return this.includeInTextSearch;
    }

    public virtual int getPriority()
    {
        return this.priority;
    }

    public SearchTag(string tag, SearchDataType dataType, SearchTokenizer tokenizer, int priority, string displayName, bool includeInTextSearch)
    {
        this.tag = tag;
        this.displayName = displayName;
        this.priority = priority;
        this.includeInTextSearch = includeInTextSearch;
        this.tokenizer = tokenizer;
        this.dataType = dataType;
        // String, ID and StringMap throw on a null tokenizer, and StringMap needs one in
        // getDisplayValue. IntegerMap and any type whose slot is 0 accept null.
        switch (SearchDataTypeCases.ordinalCases[dataType.ordinal()])
        {
            case 1:
            case 2:
            case 3:
                java.util.Objects.requireNonNull(tokenizer, "tokenizer can't be null");
                return;
            default:
                return;
        }
    }

    internal static string lookupValue(java.util.Map map, string key)
    {
        return (string)map.get(key);
    }

    /// <summary>
    /// A plain text tag using TextSearchTokenizer.DEFAULT, with the tag name as display name and
    /// included in text search.
    /// </summary>
    public SearchTag(string tag, int priority) : this(tag, TextSearchTokenizer.DEFAULT, priority, tag, true)
    {
    }

    /// <summary>
    /// Same defaults, but with a tokenizer chosen by the caller.
    /// </summary>
    public SearchTag(string tag, SearchTokenizer tokenizer, int priority) : this(tag, tokenizer, priority, tag, true)
    {
    }

    /// <summary>
    /// A text tag: its values are strings cut into tokens by the tokenizer.
    /// </summary>
    public SearchTag(string tag, SearchTokenizer tokenizer, int priority, string displayName, bool includeInTextSearch) : this(tag, SearchDataType.String, tokenizer, priority, displayName, includeInTextSearch)
    {
    }

    public SearchTag(string tag, SearchTokenizer tokenizer, int priority, bool includeInTextSearch) : this(tag, tokenizer, priority, tag, includeInTextSearch)
    {
    }

    /// <summary>
    /// A tag of values that are not cut into tokens (numbers, dates), so it has no tokenizer.
    /// </summary>
    public SearchTag(string tag, SearchDataType dataType, int priority, string displayName, bool includeInTextSearch) : this(tag, dataType, null, priority, displayName, includeInTextSearch)
    {
    }

    /// <summary>
    /// Only the tag name is compared, so two tags with the same name are equal even if their types,
    /// priorities or tokenizers differ. hashCode follows the same rule, which keeps HashMap and
    /// HashSet keys consistent.
    /// </summary>
    public override bool equals(object obj)
    {
        if (!(obj is SearchTag))
        {
            return false;
        }
        return java.lang.String.instancehelper_equals(this.tag, ((SearchTag)obj).tag);
    }

    public override int hashCode()
    {
        return java.lang.String.instancehelper_hashCode(this.tag);
    }
}
}
