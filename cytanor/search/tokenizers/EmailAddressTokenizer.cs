/*
 * Cuts one or more email addresses into search tokens. The type bit flags choose the output:
 * SEARCH adds fine-grained pieces of each address and BOOSTING adds the whole address. When both
 * bits are set, the result is the union of the two.
 */
using System;
namespace cytanor.search.tokenizers
{
public class EmailAddressTokenizer : java.lang.Object, SearchTokenizer
{
    public EmailAddressTokenizer()
    {
    }

    public virtual java.util.Set tokens(object value, int type)
    {
        // Null yields an immutable empty set rather than a new HashSet.
        if (value == null)
        {
            return java.util.Collections.emptySet();
        }
        java.util.HashSet hashSet = new java.util.HashSet();
        // Lower-casing first makes the tokens case-insensitive. The regex ";|," splits a list
        // separated by semicolons or commas.
        string[] addresses = java.lang.String.instancehelper_split(java.lang.String.instancehelper_toLowerCase(value.ToString()), ";|,");
        foreach (string address in addresses)
        {
            string trimmedAddress = java.lang.String.instancehelper_trim(address);
            if (!java.lang.String.instancehelper_isEmpty(trimmedAddress))
            {
                if ((type & SearchTokenizer.SEARCH) > 0)
                {
                    string[] addressParts = java.lang.String.instancehelper_split(trimmedAddress, "@");
                    foreach (string addressPart in addressParts)
                    {
                        string trimmedPart = java.lang.String.instancehelper_trim(addressPart);
                        hashSet.add(trimmedPart);
                        string[] segments = java.lang.String.instancehelper_split(trimmedPart, "\\.");
                        foreach (string segment in segments)
                        {
                            string[] words = cytanor.shared.search.SearchConstants.TEXT_TOKENIZER_SPLIT_PATTERN.split(java.lang.CharSequence.Cast(segment));
                            foreach (string word in words)
                            {
                                hashSet.add(word);
                            }
                        }
                    }
                }
                if ((type & SearchTokenizer.BOOSTING) > 0)
                {
                    hashSet.add(trimmedAddress);
                }
            }
        }
        return hashSet;
    }
}
}
