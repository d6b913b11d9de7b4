/*
 * Variant of the text tokenizer that keeps tokens exactly as addTo produced them: its normalize
 * only removes empty strings, with no trimming and no UmlautsUtils variants. A shared instance is
 * reached through DEFAULT.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.search;
using java.lang;
using java.util;

namespace cytanor.search.tokenizers
{
    [SourceFile("SourceFile")]
    public class TextSearchTokenizerWithoutNormalize : TextSearchTokenizer
    {
        internal static TextSearchTokenizerWithoutNormalize withoutNormalizeInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public new static void ensureInitialized()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(12)]
        public TextSearchTokenizerWithoutNormalize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Set<Ljava/lang/String;>;)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 137, 98, 105, 131, 112, 109, 105, 135, 99
        })]
        protected internal override Set normalize(Set result)
        {
            // Edits the given set in place and returns that same set, so the set must support
            // removal through its iterator; the HashSet built by tokens does.
            Set strs = result;

            if (!strs.isEmpty())
            {
                Iterator iterator = strs.iterator();

                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    string str = (string)iterator.next();

                    if (String.instancehelper_isEmpty(str))
                    {
                        // Removing through the iterator rather than the set keeps the walk from
                        // failing with a ConcurrentModificationException.
                        iterator.remove();
                    }
                }
            }

            return result;
        }

        [LineNumberTable(14)]
        static TextSearchTokenizerWithoutNormalize()
        {
            // Calling the base class's static method runs its static constructor before this
            // class's shared instance is created.
            TextSearchTokenizer.ensureInitialized();
            TextSearchTokenizerWithoutNormalize.withoutNormalizeInstance = new TextSearchTokenizerWithoutNormalize();
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static TextSearchTokenizerWithoutNormalize DEFAULT
        {
            [HideFromJava]
            get
            {
                return TextSearchTokenizerWithoutNormalize.withoutNormalizeInstance;
            }
        }
    }
}
