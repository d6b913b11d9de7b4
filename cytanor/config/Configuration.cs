/*
 * Declares a named, scoped store of string settings that is also Comparable, with typed access
 * through ConfigKey. The nested __DefaultMethods class gives the key-based members their bodies.
 * get(ConfigKey) reads through get(String, String) with the key's default, and getValue turns that
 * text into a typed value with ConfigKey.convert. put(ConfigKey) and putValue write through
 * put(String, String), so typed reads and writes share one stored text form.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.prefs;

namespace cytanor.config
{
    [Implements(new string[] { "java.lang.Comparable" })]
    [SourceFile("SourceFile")]
    public interface Configuration : java.lang.Comparable
    {
        // The three scopes are distinct powers of two: 1, 2 and 4.
        public const int SCOPE_SYSTEM = 1;

        public const int SCOPE_USER = 2;

        public const int SCOPE_TEMP = 4;

        public const string NAME_TEMP = "<temp copy>";

        bool equals(object obj);

        string get(string str1, string str2);

        string get(string str);

        [Modifiers(Modifiers.Public)]
        void put([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] ConfigKey key, string value);

        void put(string str1, string str2);

        string getName();

        int getScope();

        [Modifiers(Modifiers.Public)]
        string get(ConfigKey key);

        [Modifiers(Modifiers.Public), Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/config/ConfigKey;)TT;")]
        object getValue(ConfigKey key);

        [Modifiers(Modifiers.Public)]
        void putValue([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] ConfigKey key, object value);

        Properties getProperties();

        string toString();

        void putAll(Map m);

        [Obsolete, Deprecated(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
        void putAll(Map m, bool b);

        string getDescription();

        void setDescription(string str);

        int compareTo(object obj);

        void clear();

        bool isEmpty();

        /// <exception cref="java.util.prefs.BackingStoreException">BackingStoreException</exception>
        [Throws(new string[] { "java.util.prefs.BackingStoreException" })]
        void flush();

        // Static copies of the interface constants, with the same values.
        [HideFromJava]
        public static class __Fields
        {
            public const int SCOPE_SYSTEM = 1;

            public const int SCOPE_USER = 2;

            public const int SCOPE_TEMP = 4;

            public const string NAME_TEMP = "<temp copy>";
        }
            // Each method takes the instance as self and forwards to one of its own get or put
            // overloads.
            [HideFromJava]
        public static class __DefaultMethods
        {
            // The stored text of the key, or the key's default when it is not stored.
            public static string get(Configuration self, ConfigKey key)
            {
                return self.get(key.getKey(), key.getDefault());
            }
            // The stored text converted to the key's type; null when neither a value nor a default exists.
            public static object getValue(Configuration self, ConfigKey key)
            {
                string text = self.get(key);
                // convert is reached only with non-null text, so a key with no stored value and no
                // default never calls it.
                return text == null ? null : key.convert(text);
            }
            public static void put(Configuration self, ConfigKey key, string value)
            {
                self.put(key.getKey(), value);
            }
            // Text, numbers and booleans are stored as their text, anything else as JSON, the form
            // ConfigKey.convert reads back.
            public static void putValue(Configuration self, ConfigKey key, object value)
            {
                string text;
                if (value == null || value is string || value is java.lang.Number || value is java.lang.Boolean)
                {
                    // For example, an Integer 5 is stored as "5" and a Boolean true as "true". A
                    // null value reaches put as null text.
                    text = value == null ? null : java.lang.String.valueOf(value);
                }
                else
                {
                    text = new cytanor.lib.json.Json().toJson(value);
                }
                self.put(key.getKey(), text);
            }
        }
    }
}
