/*
 * Turns a report request, given either as a URL query string or as a ready Properties set, into a
 * parameter set and derives an identifying string from it. The URL constructor parses the pairs
 * with ReportRuntimeSupport and then runs decodeProps, which repairs mis-decoded UTF-8 and numeric
 * character references in keys and values and lowercases the keys. The Properties constructor
 * stores the given set as it is, with no decoding. getReportId builds the identifier from the
 * parameters through UrlParameters once and caches it, and getReportName and toString return that
 * same string.
 */
using cytanor.report.util;
using IKVM.Attributes;
using ikvm.@internal;
using java.beans;
using java.io;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report
{
    /// <summary>
    /// Work on an instance want to create a key for the parameter set.
    /// </summary>
    [Implements(new[] { "java.io.Serializable" })]
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class ReportKeyFactory : Object, Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        // The parameter set every getter reads; the Properties constructor stores the caller's own
        // object, so changes either side makes are seen by both.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Properties parameters;
        // Cached identifier, built on the first getReportId call; it is not rebuilt if the
        // parameters change afterwards.
        private string reportId;

        [LineNumberTable(152)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string decode(string value)
        {
            return cytanor.lib.util.EncodingFunctions.decodeUrlParameter(value);
        }

        [LineNumberTable(101)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getRelevantParamsNoSort(Properties props)
        {
            // Differs from getRelevantParams only in the second argument passed to BuildUrlQuery
            // (false here, true there).
            return UrlParameters.BuildUrlQuery(props, false, false);
        }

        [LineNumberTable(new byte[]
            {
                159, 101, 66, 109, 108, 105, 137, 99, 131, 230,
                57, 231, 76, 100, 133, 109, 110, 112, 99, 227,
                61, 233, 73, 100, 119, 112, 102, 166, 117, 191,
                37, 3, 163, 103, 134
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DecodeCharacters(string str)
        {
            // Each char is copied into one byte, so a string whose chars all fit in 0..255 can be
            // reread as UTF-8 bytes; for example the two chars 0xC3 0xA9 become the single char é.
            var array = new byte[String.instancehelper_length(str)];
            int i = 0;
            while (true)
            {
                if (i >= String.instancehelper_length(str))
                {
                    break;
                }
                int num = String.instancehelper_charAt(str, i);
                if (num > 255)
                {
                    // A char above 255 cannot be a raw byte, so the byte pass is abandoned and the
                    // input is kept as it is.
                    array = null;
                    break;
                }
                // The sbyte cast keeps the low 8 bits, so chars 128..255 land as the same bit
                // pattern in the byte.
                array[i] = (byte)(sbyte)num;
                i++;
            }
            string text;
            if (array == null)
            {
                text = str;
            }
            else
            {
                text = String.newhelper(array, java.nio.charset.StandardCharsets.UTF_8);
                int i2 = 0;
                while (true)
                {
                    if (i2 >= String.instancehelper_length(text))
                    {
                        break;
                    }
                    // 65533 is U+FFFD, which the UTF-8 decoder puts in place of malformed bytes;
                    // if any appears, the bytes were not valid UTF-8 and the original string is
                    // used instead.
                    if (String.instancehelper_charAt(text, i2) == 65533)
                    {
                        text = str;
                        break;
                    }
                    i2++;
                }
            }

            int num2 = 0;
            while (true)
            {
                // Numeric character references such as &#233; are replaced in place; only decimal
                // digits parse, so hex forms like &#xE9; throw and stay untouched.
                if ((num2 = String.instancehelper_indexOf(text, "&#", num2)) < 0)
                {
                    break;
                }
                int num3 = String.instancehelper_indexOf(text, ";", num2);
                if (num3 < 0)
                {
                    // With no ';' after the current "&#", no later reference can be complete
                    // either, so the whole scan stops.
                    break;
                }

                try
                {
                    // The cast to ushort keeps only the low 16 bits, so &#65601; becomes char 65
                    // and yields A.
                    int num4 = (ushort)Integer.parseInt(String.instancehelper_substring(text, num2 + 2, num3));
                    text = new StringBuilder().append(String.instancehelper_substring(text, 0, num2)).append((char)num4).append(String.instancehelper_substring(text, num3 + 1))
                        .toString();
                }
                catch (NumberFormatException)
                {
                    // not a numeric character reference, leave it as it is
                }

                // The scan resumes one past the start of the reference just handled, so a
                // replacement is not decoded again; for example "&#38;#65;" becomes "&#65;" and
                // stays that way.
                num2++;
            }

            // An empty input passes through every step unchanged and returns "".
            return text;
        }

        [LineNumberTable(new byte[]
            {
                159, 69, 162, 105, 163, 195, 126, 163, 106, 101,
                170
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual string TrimAfterLastColon(string str)
        {
            // Empty input is returned at once, which also covers the "" default that
            // getOutputFormat and getExportFormat pass for a missing export_fmt.
            if (String.instancehelper_length(str) == 0)
            {
                return str;
            }

            string text = str;
            // When an "init" parameter is present and non-empty, the format is returned untrimmed.
            if (String.instancehelper_length(parameters.getProperty("init", "")) > 0)
            {
                return text;
            }

            // 58 is the char code of ':'; only the text before the last colon is kept, so
            // "pdf:landscape" gives "pdf" and "a:b:c" gives "a:b", while text with no colon is
            // returned whole.
            int num = String.instancehelper_lastIndexOf(text, 58);
            if (num != -1)
            {
                text = String.instancehelper_substring(text, 0, num);
            }

            return text;
        }

        [LineNumberTable(new byte[]
            {
                159, 89, 130, 103, 127, 5, 109, 110, 110, 107,
                131, 105, 106, 106, 108, 102, 103, 106
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void decodeProps(Properties props)
        {
            // Decoded entries go into a separate map, because changing props while its entry set
            // is being iterated would make the iterator fail.
            var hashtable = new HashMap();
            Iterator iterator = props.entrySet().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                var entry = (Map.Entry)iterator.next();
                string text = (string)entry.getKey();
                string text2 = (string)entry.getValue();
                // The "content" key is matched case-sensitively, and its key and value are copied
                // raw with no decoding or lowercasing.
                if (String.instancehelper_equals("content", text))
                {
                    hashtable.put(text, text2);
                    continue;
                }

                string str = DecodeCharacters(text);
                string text3 = String.instancehelper_toLowerCase(str);
                string str2 = DecodeCharacters(text2);
                // Keys that differ only in case, or that decode to the same text, collapse into
                // one entry, and whichever one the iteration reaches last wins.
                hashtable.put(text3, str2);
            }

            // props is only replaced once iteration has finished, and the same object is refilled,
            // so callers holding props see the decoded entries.
            props.clear();
            props.putAll(hashtable);
        }

        [LineNumberTable(new byte[] { 159, 83, 130, 105, 153 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getReportId()
        {
            if (reportId == null)
            {
                reportId = String.instancehelper_toString(UrlParameters.BuildUrlQuery(parameters, true, false));
            }

            return reportId;
        }

        [LineNumberTable(new byte[] { 159, 134, 66, 105, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ReportKeyFactory()
        {
            // Leaves parameters null, so the getters that read it have no set to work on with this
            // constructor.
            parameters = null;
        }

        [LineNumberTable(new byte[]
            {
                159, 130, 162, 105, 103, 105, 103, 104
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportKeyFactory(string url)
        {
            var properties = new Properties();
            // The parsed pairs are then decoded and their keys lowercased before they are stored.
            ReportRuntimeSupport.ParseParameterPairs(url, properties, true);
            decodeProps(properties);
            parameters = properties;
        }

        [LineNumberTable(new byte[] { 159, 125, 98, 105, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportKeyFactory(Properties props)
        {
            parameters = props;
        }

        [LineNumberTable(87)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getRelevantParams(Properties props)
        {
            return UrlParameters.BuildUrlQuery(props, true, false);
        }

        [LineNumberTable(new byte[]
            {
                159, 114, 130, 103, 141, 99, 127, 3, 111, 163,
                106, 138, 163, 137, 105, 59, 201
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StringBuilder BuildSortedParamString(Properties props)
        {
            var stringBuilder = new StringBuilder();
            // The array is sized by props.size(); only its first num slots are filled, which is
            // why the sort and the append loop both stop at num.
            var array = new string[props.size()];
            int num = 0;
            Iterator iterator = props.stringPropertyNames().iterator();
            string text;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                text = (string)iterator.next();
                // "password" is left out before the exclusion check, so it never reaches the
                // result.
                if (String.instancehelper_equals("password", text))
                {
                    continue;
                }

                if (!UrlParameters.IsExcludedParameter(text))
                {
                    string[] array2 = array;
                    int num2 = num++;
                    array2[num2] = text;
                }
            }

            Arrays.sort(array, 0, num);
            int num3 = 0;
            while (true)
            {
                if (num3 >= num)
                {
                    break;
                }

                // Each name is followed directly by its raw value with no separator; for {b=2,
                // a=1} the result is "a1b2".
                stringBuilder.append(array[num3]).append(props.get(array[num3]));
                num3++;
            }

            return stringBuilder;
        }

        [LineNumberTable(254)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getReportName()
        {
            return getReportId();
        }

        [LineNumberTable(265)]
        public virtual Properties getProperties()
        {
            return parameters;
        }

        [LineNumberTable(278)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getOutputFormat()
        {
            // Reads the same export_fmt value and applies the same trimming as getExportFormat.
            return TrimAfterLastColon(parameters.getProperty("export_fmt", ""));
        }

        [LineNumberTable(291)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getExportFormat()
        {
            return TrimAfterLastColon(parameters.getProperty("export_fmt", ""));
        }

        [LineNumberTable(new byte[] { 159, 62, 162, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return getReportId();
        }

        [HideFromJava]
        public static implicit operator Serializable(ReportKeyFactory reportKeyFactory)
        {
            Serializable serializable = default;
            serializable.__ref__ = reportKeyFactory;
            return serializable;
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The explicit interface implementation below forwards here, so subclasses can
            // override this virtual method to change what is written.
            Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected ReportKeyFactory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Restores the fields through IKVM's Serialization helper; this is the constructor
            // that .NET serialization calls.
            Serialization.readObject(this, info);
        }
    }
}
