/*
 * Splits text into search tokens and then normalizes them. addTo cuts the string form at
 * whitespace, including the no-break space; for each word it adds the pieces between delimiter
 * characters when SEARCH is set, and the word with delimiters stripped only at its ends when
 * BOOSTING is set. normalize then trims each token, drops empty ones and adds the variants
 * returned by UmlautsUtils. Subclasses change the outcome by overriding isDelimiter or normalize,
 * and DEFAULT gives a shared instance.
 */
using IKVM.Attributes;
using java.util;
using java.util.regex;
using System.Runtime.CompilerServices;
using cytanor.search.utils;
using java.lang;

namespace cytanor.search.tokenizers
{
    [SourceFile("SourceFile")]
    public class TextSearchTokenizer : Object, SearchTokenizer
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Pattern whitespacePattern;

        [DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nonnull;"
        })]
        internal static TextSearchTokenizer defaultInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ensureInitialized()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 134, 66, 137
        })]
        protected internal TextSearchTokenizer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/HashSet<Ljava/lang/String;>;Ljava/lang/String;I)V")]
        [LineNumberTable(new byte[] {
            159, 127, 130, 127, 18, 106, 106, 100, 106, 114,
            103, 147, 231, 59, 233, 72, 103, 179, 138, 102,
            116, 3, 233, 71, 100, 103, 114, 3, 233, 70,
            243, 32, 236, 99
        })]
        protected internal virtual void addTo([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nonnull;"
        })] HashSet result, [DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nonnull;"
        })] string value, int type)
        {
            string strs;
            CharSequence charSequence;
            Pattern pattern = TextSearchTokenizer.whitespacePattern;
            charSequence = CharSequence.Cast(value);
            // A leading or doubled whitespace gives an empty word; SEARCH adds nothing for it,
            // while BOOSTING adds the empty string, which normalize later removes.
            string[] strs1 = pattern.split(charSequence);

            int length = strs1.Length;
            int num = 0;

            while (num < length)
            {
                string str = strs1[num];
                int num1 = String.instancehelper_length(str);

                if ((type & SearchTokenizer.SEARCH) > 0)
                {
                    // num2 marks where the current piece starts; each delimiter closes the piece
                    // before it, and a run of delimiters adds nothing because i then equals num2.
                    // For "world-wide!" this adds "world" and "wide".
                    int num2 = 0;
                    for (int i = 0; i < num1; i++)
                    {
                        if (this.isDelimiter(String.instancehelper_charAt(str, i)))
                        {
                            if (i > num2)
                            {
                                strs = String.instancehelper_substring(str, num2, i);
                                result.add(strs);
                            }

                            num2 = i + 1;
                        }
                    }

                    // Adds the last piece when the word does not end in a delimiter.
                    if (num2 < num1)
                    {
                        strs = String.instancehelper_substring(str, num2, num1);
                        result.add(strs);
                    }
                }

                if ((type & SearchTokenizer.BOOSTING) > 0)
                {
                    // num1 still holds the full word length here; delimiters are trimmed from the
                    // end, then from the start, keeping inner ones, so "(world-wide)!" becomes
                    // "world-wide".
                    while (num1 > 0)
                    {
                        if (!this.isDelimiter(String.instancehelper_charAt(str, num1 - 1)))
                        {
                            break;
                        }

                        num1--;
                    }

                    int num3 = 0;
                    while (num3 < num1)
                    {
                        if (!this.isDelimiter(String.instancehelper_charAt(str, num3)))
                        {
                            break;
                        }

                        num3++;
                    }

                    // A word made only of delimiters yields the empty string.
                    strs = String.instancehelper_substring(str, num3, num1);
                    result.add(strs);
                }

                num++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 116, 129, 67
        })]
        protected internal virtual bool isDelimiter(char ch)
        {
            // A character is a delimiter when it occurs in this fixed set of no-break space, space
            // and common punctuation and symbols; letters and digits never are, and tabs or line
            // breaks never get here because addTo splits on them first.
            int num = ch;
            return String.instancehelper_indexOf("\u00A0 .!?_<>§$%&,:#'´`^|+*~\"/\\()[]={};@-", num) >= 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Set<Ljava/lang/String;>;)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 113, 65, 67, 110, 168, 109, 103, 105, 114,
            105, 131, 110, 115, 147, 102
        })]
        protected internal virtual Set normalize(Set result)
        {
            Set strs = result;

            // An empty input is returned as is; otherwise a new HashSet is built, leaving the
            // caller's set unchanged.
            if (!strs.isEmpty())
            {
                Iterator iterator = strs.iterator();
                strs = new HashSet();

                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    // Each non-empty trimmed token is kept along with its two UmlautsUtils
                    // variants, and the set collapses variants equal to the token.
                    string str = String.instancehelper_trim((string)iterator.next());

                    if (String.instancehelper_isEmpty(str))
                    {
                        continue;
                    }

                    ((Set)(HashSet)strs).add(str);
                    ((Set)(HashSet)strs).add(UmlautsUtils.flattenToAscii(str));
                    ((Set)(HashSet)strs).add(UmlautsUtils.replaceUmlauts(str));
                }
            }

            return strs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Object;I)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 132, 98, 100, 137, 135, 143
        })]
        public virtual Set tokens([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })] object value, int type)
        {
            // Any non-null value is tokenized through its toString.
            if (value != null)
            {
                HashSet hashSet = new HashSet();
                this.addTo(hashSet, Object.instancehelper_toString(value), type);
                return this.normalize(hashSet);
            }

            return Collections.emptySet();
        }

        [LineNumberTable(new byte[] {
            159, 136, 66, 176
        })]
        static TextSearchTokenizer()
        {
            // Matches a single whitespace character or a no-break space, which \s alone does not
            // cover.
            TextSearchTokenizer.whitespacePattern = Pattern.compile("[\\s\u00A0]");
            TextSearchTokenizer.defaultInstance = new TextSearchTokenizer();
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static TextSearchTokenizer DEFAULT
        {
            [HideFromJava]
            get
            {
                // Returns the same instance on every call.
                return TextSearchTokenizer.defaultInstance;
            }
        }
    }
}
