/*
 * Turns a phone number field into tokens that match the number in different ways of writing it.
 * The value's string form is cut at semicolons and commas, and each part yields its digits for
 * search requests. For boosting, each part also yields itself as written, prefix variants that
 * swap a leading plus for 00 and back, a domestic form for numbers starting with +49 or 0049, and
 * those digit groups of the part that no collected token already starts with. All parts feed one
 * set, which is returned without further normalization.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.utils;
using java.lang;
using java.util;

namespace cytanor.search.tokenizers
{
    [SourceFile("SourceFile")]
    public class PhoneNumberTokenizer : Object, SearchTokenizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 119, 130, 103
        })]
        private List splitIntoDigitGroups(string str)
        {
            // Runs of non-digits become a single space and split then drops empty pieces, so "+49
            // (30) 1234" gives ["49", "30", "1234"] and a leading or trailing separator leaves no
            // empty group.
            string separator = " ";
            return split(String.instancehelper_replaceAll(str, "[^0-9]+", separator), separator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 116, 66, 120, 110, 110, 105, 233, 61, 231,
            70
        })]
        private List split(string str1, string str2)
        {
            // String.split reads the separator as a regular expression, which is why tokens can
            // pass ";|," to cut at either character.
            ArrayList list = new ArrayList(Arrays.asList(String.instancehelper_split(str1, str2)));
            // Walks from the end so that removing an empty entry does not shift the entries still
            // to be checked.
            int i = list.size() - 1;

            while (i >= 0)
            {
                string str3 = (string)list.get(i);

                if (String.instancehelper_isEmpty(str3))
                {
                    list.remove(i);
                }

                i += -1;
            }

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Set<Ljava/lang/String;>;Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 126, 162, 103, 137, 127, 0, 115, 163, 100,
            127, 1, 107, 132, 131, 101, 137, 102
        })]
        private List getPartialNumbers(Set dictionary, string str)
        {
            // Collects the digit groups of str that add something to dictionary: a group is kept
            // only when it is not in dictionary, not already collected, and no dictionary entry
            // starts with it. With dictionary holding "49301234", the group "49" is dropped as its
            // prefix while "1234" is kept.
            ArrayList partialNumbers = new ArrayList();
            List tokens = this.splitIntoDigitGroups(str);
            Iterator iterator = tokens.iterator();

            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                string num = (string)iterator.next();

                if (!dictionary.contains(num))
                {
                    if (((List)partialNumbers).contains(num))
                    {
                        continue;
                    }

                    // Stays 1 unless some entry has num as a prefix; the scan goes on past the
                    // first match.
                    int flag = 1;
                    Iterator iterator1 = dictionary.iterator();

                    while (true)
                    {
                        if (!iterator1.hasNext())
                        {
                            break;
                        }

                        string str1 = (string)iterator1.next();

                        if (String.instancehelper_startsWith(str1, num))
                        {
                            flag = 0;
                        }
                    }

                    if (flag == 0)
                    {
                        continue;
                    }

                    ((List)partialNumbers).add(num);
                }
            }

            return partialNumbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(119)]
        private string digitsOnly(string str)
        {
            // Removes every non-digit, the plus sign included, so "+49-30" becomes "4930".
            return String.instancehelper_replaceAll(str, "[^0-9]+", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 111, 162, 105, 137, 110, 188
        })]
        private string normalizeNumber(string str)
        {
            string str2 = this.digitsOnly(str);
            string str3 = this.digitsAndPlus(str);

            // Checks whether the first digit-or-plus character is a plus, so "(+49) 30" yields
            // "+4930" while "49+30" yields "4930".
            if (String.instancehelper_startsWith(str3, "+"))
            {
                str2 = new StringBuilder().append("+").append(str2).toString();
            }

            return str2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(142)]
        private string digitsAndPlus(string str)
        {
            return String.instancehelper_replaceAll(str, "[^0-9+]", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        public PhoneNumberTokenizer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Object;I)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] {
            159, 136, 66, 100, 137, 103, 147, 127, 0, 106,
            103, 138, 106, 106, 138, 114, 127, 4, 127, 4,
            113, 159, 17, 114, 127, 12, 114, 111, 191, 12,
            105, 144, 134
        })]
        public virtual Set tokens([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })] object value, int type)
        {
            string str;
            if (value != null)
            {
                HashSet hashSet = new HashSet();
                // Cuts at semicolons and commas and drops empty parts, so each listed number is
                // tokenized on its own.
                List strs = this.split(Object.instancehelper_toString(value), ";|,");
                Iterator iterator = strs.iterator();

                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    string str1 = (string)iterator.next();
                    string str2 = this.digitsOnly(str1);

                    if ((type & SearchTokenizer.SEARCH) > 0)
                    {
                        // A part with no digits contributes the empty string here.
                        hashSet.add(str2);
                    }

                    if ((type & SearchTokenizer.BOOSTING) > 0)
                    {
                        // The normalized form is used only to test whether the part has a plus
                        // before its first digit.
                        string str3 = this.normalizeNumber(str1);
                        int num = String.instancehelper_length(str2);

                        // For "+49 30 1234" the digits are "49301234", giving "+49301234",
                        // "0049301234" and, because of the +49 start, "0301234".
                        if (String.instancehelper_startsWith(str3, "+"))
                        {
                            str = new StringBuilder().append("+").append(str2).toString();
                            hashSet.add(str);

                            str = new StringBuilder().append("00").append(str2).toString();
                            hashSet.add(str);

                            // Trims first so a part that follows ", " with a space still matches;
                            // the substring drops the two digits after the plus.
                            if (String.instancehelper_startsWith(String.instancehelper_trim(str1), "+49"))
                            {
                                str = new StringBuilder().append("0").append(String.instancehelper_substring(str2, 2, num)).toString();
                                hashSet.add(str);
                            }
                        }
                        else
                        {
                            // Without a leading plus, a 00 start is rewritten the other way:
                            // "0049301234" gives "+49301234", "49301234" and, through the 0049
                            // check, "0301234".
                            if (String.instancehelper_startsWith(str2, "00"))
                            {
                                string str4 = new StringBuilder().append("+").append(String.instancehelper_substring(str2, 2, num)).toString();
                                hashSet.add(str4);

                                str4 = String.instancehelper_substring(str2, 2, num);
                                hashSet.add(str4);

                                if (String.instancehelper_startsWith(str2, "0049"))
                                {
                                    str4 = new StringBuilder().append("0").append(String.instancehelper_substring(str2, 4, num)).toString();
                                    hashSet.add(str4);
                                }
                            }
                        }

                        // The part as written, surrounding spaces included, is added as well.
                        hashSet.add(str1);

                        // hashSet itself serves as the dictionary, so groups that already are
                        // tokens, or prefixes of any token gathered so far from this or earlier
                        // parts, are skipped.
                        List partialNumbers = this.getPartialNumbers(hashSet, str1);
                        hashSet.addAll(partialNumbers);
                    }
                }

                return hashSet;
            }

            // A null value yields the shared empty set instead of a new HashSet.
            return Collections.emptySet();
        }
    }
}
