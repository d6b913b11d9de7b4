/*
 * Extracts search tokens from HTML in a single scan. The decoded text between tags goes to the
 * inherited addTo, and the collected set is normalized at the end. Text that follows an opening
 * head, script, title or applet tag is left out up to the next '<'. A body tag clears any pending
 * skip.
 */
using System;
namespace cytanor.search.tokenizers
{
public class HtmlSearchTokenizer : TextSearchTokenizer
{
    /// <summary>
    /// Tags whose following text is not indexed.
    /// </summary>
    private static java.util.Set skippedTags;

    public override java.util.Set tokens(object value, int type)
    {
        if (value == null)
        {
            return java.util.Collections.emptySet();
        }
        java.util.HashSet hashSet = new java.util.HashSet();
        string text = value.ToString();
        // tagStart is -1 outside a tag, and textStart marks where the current text run began.
        // skipDepth counts skipped tags still waiting for their next '<'.
        int tagStart = -1;
        int textStart = 0;
        int skipDepth = 0;
        int length = text.Length;
        for (int i = 0; i < length; i++)
        {
            char current = text[i];
            if (current == '<')
            {
                // Inside skipped content a '<' only consumes one level of skipDepth, so the text
                // before it is dropped. For example, "<title>Hi</title>Body" skips "Hi" and keeps
                // "Body".
                if (skipDepth > 0)
                {
                    skipDepth--;
                }
                else if (i > textStart)
                {
                    this.addTo(hashSet, cytanor.lib.util.StringFunctions.decodeHTML(java.lang.String.instancehelper_substring(text, textStart, i)), type);
                }
                tagStart = i;
            }
            else if (current == '>')
            {
                // A '>' with no open '<' is treated as ordinary text.
                if (tagStart >= 0)
                {
                    string tagContent = java.lang.String.instancehelper_substring(text, tagStart + 1, i);
                    // The tag name is the text up to the first space, lower-cased, so "<SCRIPT
                    // type=x>" matches "script". Closing tags such as "/head" never match.
                    string[] parts = java.lang.String.instancehelper_split(tagContent, " ");
                    if (parts.Length > 0)
                    {
                        string tagName = java.lang.String.instancehelper_toLowerCase(parts[0]);
                        if (HtmlSearchTokenizer.skippedTags.contains(tagName))
                        {
                            skipDepth++;
                        }
                        else if (java.lang.String.instancehelper_equals("body", tagName))
                        {
                            skipDepth = 0;
                        }
                    }
                    textStart = i + 1;
                    tagStart = -1;
                }
            }
        }
        // Text after the last '>' has no tag following it, so it is added here.
        if (length > textStart)
        {
            this.addTo(hashSet, cytanor.lib.util.StringFunctions.decodeHTML(java.lang.String.instancehelper_substring(text, textStart, length)), type);
        }
        return this.normalize(hashSet);
    }

    static HtmlSearchTokenizer()
    {
        HtmlSearchTokenizer.skippedTags = new java.util.HashSet(java.util.Arrays.asList(new string[]
        {
            "head",
            "script",
            "title",
            "applet"
        }));
    }
}
}
