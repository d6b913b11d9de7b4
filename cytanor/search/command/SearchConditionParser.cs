/*
 * Splits a trimmed search string into successive tokens. Each call to next() advances a position
 * cursor and classifies the next piece as a field name ended by a colon, a quoted string, a run of
 * plain text, or the end. It stores that piece's text for getToken() to read, so next() must come
 * first; before the first call getToken() yields an empty string.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.annotation;
using java.io;
using java.lang;
using java.util;
namespace cytanor.search.command
{
    [SourceFile("SourceFile")]
	internal class SearchConditionParser : java.lang.Object
	{
        internal const int END = 0;
        internal const int FIELDNAME = 1;
        internal const int TOKENS = 2;
        internal const int QUOTE = 3;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string text;
        /// <summary>
        /// Index of the first character not yet consumed; it starts at 0 and never decreases.
        /// </summary>
        private int position;
        [Nonnull]
        private string token;

        [LineNumberTable(new byte[] {159, 134, 66, 105, 109, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SearchConditionParser([Nonnull] string str)
        {
            this.text = java.lang.String.instancehelper_trim(str);
            this.token = "";
        }
        
        [LineNumberTable(new byte[] {159, 132, 130, 109, 111, 110, 191, 4, 126, 111, 
            118, 104, 195, 113, 101, 118, 106, 131, 143, 131, 126, 
            106, 111, 227, 38, 234, 95, 106, 120, 104, 131, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int next()
        {
            // Scans from the cursor for a quote (34 is a double quote, 39 a single quote) or a
            // colon (58). For name: "a b" x the calls return FIELDNAME "name", QUOTE "a b", TOKENS
            // " x" and then END.
            int length = java.lang.String.instancehelper_length(this.text);
            for (int index = this.position; index < length; index++)
            {
                int ch = java.lang.String.instancehelper_charAt(this.text, index);
                if (ch == 34 || ch == 39)
                {
                    this.token = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(this.text, this.position, index));
                    if (java.lang.String.instancehelper_length(this.token) > 0)
                    {
                        // Text before a quote is returned as plain tokens only when a space
                        // separates them; a quote glued to a word, as in it's, is scanned past as
                        // ordinary text.
                        if (java.lang.String.instancehelper_charAt(this.text, index - 1) == ' ')
                        {
                            this.position = index;
                            return TOKENS;
                        }
                    }
                    else
                    {
                        int end = java.lang.String.instancehelper_indexOf(this.text, ch, index + 1);
                        // With no closing quote the character is not used as a delimiter and
                        // scanning continues.
                        if (end > 0)
                        {
                            this.token = java.lang.String.instancehelper_substring(this.text, index + 1, end);
                            this.position = end + 1;
                            return QUOTE;
                        }
                        this.position++;
                    }
                }
                else if (ch == 58)
                {
                    this.token = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(this.text, this.position, index));
                    // The colon is consumed even when only spaces precede it, so a leading colon
                    // is skipped.
                    this.position = index + 1;
                    if (java.lang.String.instancehelper_length(this.token) > 0)
                    {
                        return FIELDNAME;
                    }
                }
            }
            // The remainder is returned untrimmed and may start with a space.
            if (this.position < length)
            {
                this.token = java.lang.String.instancehelper_substring(this.text, this.position);
                this.position = length;
                return TOKENS;
            }
            else
            {
                this.token = "";
                return END;
            }
        }
        
        [Nonnull]
        [LineNumberTable(89)]
        internal virtual string getToken()
        {
            return this.token;
        }
    }
}
