/*
 * Tokenizer that keeps a value whole instead of splitting it into words. For a search request it
 * yields the lowercased string form of the value as a single token, then runs the inherited
 * normalize of TextSearchTokenizer, which trims it, drops it if empty and adds the variants
 * produced by UmlautsUtils.
 */
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;
using java.lang;

namespace cytanor.search.tokenizers
{
    [SourceFile("SourceFile")]
    public class NoTokenTokenizer : TextSearchTokenizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public new static void ensureInitialized()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public NoTokenTokenizer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Object;I)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 137, 130, 100, 137, 103, 103, 147
        })]
        public override Set tokens([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })] object value, int type)
        {
            if (value == null) {
                return Collections.emptySet();
            }
            HashSet hashSet = new HashSet();
            // Only the SEARCH bit is honored; with just BOOSTING set the set stays empty and
            // normalize returns it unchanged.
            if ((type & SearchTokenizer.SEARCH) > 0) {
                string str = String.instancehelper_toLowerCase(Object.instancehelper_toString(value));
                hashSet.add(str);
            }
            return normalize(hashSet);
        }

        [HideFromJava]
        static NoTokenTokenizer() => TextSearchTokenizer.ensureInitialized();
    }
}
