/*
 * Declares the search tag keyed "grouptype", using NoTokenTokenizer, 100 and false. Unlike the
 * group name tag, it supplies no data type, map data or display name of its own and leaves those
 * to SearchTag.
 */
using System;

using cytanor.search;
using cytanor.search.tokenizers;

namespace cytanor.usersandgroups.groups.search
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class SearchTagGroupType : SearchTag
    {
        public const System.String KEY = "grouptype";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 138, 66, 123})]
        public SearchTagGroupType() : base("grouptype", new cytanor.search.tokenizers.NoTokenTokenizer(), 100, "grouptype", false)
        {
        }
    }
}
