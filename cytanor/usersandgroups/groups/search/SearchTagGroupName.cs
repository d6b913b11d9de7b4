/*
 * Defines the search tag keyed "groupname". Each value is indexed as a single token, its whole
 * string form. The tag's map data lists every group's display name, read from the recovery-enabled
 * group manager. Its display label comes from the users-and-groups field name lookup for the same
 * key.
 */
using System;

using cytanor.search;
using cytanor.search.tokenizers;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api;
using Stream = java.util.stream.Stream;
using Collectors = java.util.stream.Collectors;
using Collections = java.util.Collections;
using Map = java.util.Map;

namespace cytanor.usersandgroups.groups.search
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class SearchTagGroupName : SearchTag
    {
        public const System.String KEY = "groupname";

        /// <summary>
        /// Passes the key as both name arguments, the StringMap data type, the whole-value
        /// tokenizer, 150 and true to SearchTag, which defines what those settings mean.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 137, 130, 127, 9})]
        public SearchTagGroupName() : base("groupname", cytanor.search.SearchDataType.StringMap, new GroupNameTokenizer(), 150, "groupname", true)
        {
        }

        private sealed class GroupNameTokenizer : SearchTokenizer
        {
            internal GroupNameTokenizer() {
            }
            public java.util.Set tokens(object obj, int i) => SearchTagGroupName.toTokens(obj, i);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(22)]
        private static java.util.Set toTokens(object obj, int i)
        {
            // A value is never split. For example, "Sales Team" yields the single token "Sales
            // Team". The int argument is ignored.
            return java.util.Collections.singleton(java.lang.Object.instancehelper_toString(obj));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(30)]
        public override System.String getDisplayName()
        {
            // The label is looked up by the same key the tag is registered under, so changing KEY
            // changes both.
            return UsersAndGroups.getFieldDisplayName(KEY);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        [IKVM.Attributes.LineNumberTable(39)]
        [IKVM.Attributes.DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})]
        public override java.util.Map getMapData()
        {
            // Fetches the map from the group manager on every call. Nothing is cached here.
            return cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getAllGroupDisplayNames();
        }
    }
}
