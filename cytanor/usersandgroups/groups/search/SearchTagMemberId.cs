/*
 * Declares the search tag keyed "memberid", whose values are sets of GUIDs. The tokenizer turns
 * each GUID into its string form and returns the distinct strings as a set. Display name, data
 * type and map data are left to SearchTag.
 */
using System;

using cytanor.search;
using cytanor.search.tokenizers;
using Stream = java.util.stream.Stream;
using Collectors = java.util.stream.Collectors;

namespace cytanor.usersandgroups.groups.search
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class SearchTagMemberId : SearchTag
    {
        public const System.String KEY = "memberid";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 137, 66, 123})]
        public SearchTagMemberId() : base("memberid", createTokenizer(), 100, "memberid", false)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(27)]
        private static SearchTokenizer createTokenizer()
        {
            // A fresh tokenizer is built for each tag instance. It only forwards to toTokens.
            return new MemberIdTokenizer();
        }

        private sealed class MemberIdTokenizer : SearchTokenizer
        {
            internal MemberIdTokenizer() {
            }
            public java.util.Set tokens(object obj, int i) => SearchTagMemberId.toTokens(obj, i);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(27)]
        private static java.util.Set toTokens(object obj, int i)
        {
            // The value must be a Set of GUID objects, or a cast throws ClassCastException. Equal
            // strings collapse, so a set of three distinct GUIDs yields three tokens and an empty
            // set yields an empty token set. The int argument is unused.
            return (java.util.Set)((java.util.Set)obj).stream().map(new GuidToString()).collect(java.util.stream.Collectors.toSet());
        }

        private sealed class GuidToString : java.util.function.Function
        {
            internal GuidToString() {
            }
            /// <summary>
            /// Uses the GUID's own toString, so the tokens match whatever text that method
            /// produces.
            /// </summary>
            public object apply(object obj) => java.lang.Object.instancehelper_toString((cytanor.id.GUID)obj);
            public java.util.function.Function compose(java.util.function.Function before) => java.util.function.Function.__DefaultMethods.compose(this, before);
            public java.util.function.Function andThen(java.util.function.Function after) => java.util.function.Function.__DefaultMethods.andThen(this, after);
        }
    }
}
