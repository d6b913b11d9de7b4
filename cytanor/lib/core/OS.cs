/*
 * Models the operating system as a fixed Java-style enum of eight constants and detects which one
 * the process runs on. The static initializer creates the constants and then classifies the
 * os.name system property once with parseOS. The result goes into the private current field, which
 * the isWindows, isLinux, isMac, isSolaris and isUnix checks compare against. Display names come
 * from a message bundle, created last in the initializer and keyed by the lowercased constant
 * name. The properties and the nested __Enum give .NET callers the same constants and ordinals.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.http.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;

namespace cytanor.lib.core {
    [System.Serializable]
    [SourceFile("SourceFile")]
    [Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/lib/core/OS;>;")]
    public sealed class OS : java.lang.Enum {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS windows;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS linux;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS mac;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS solaris;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS android;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS iphone;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS ipad;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static OS unknown;

        /// <summary>
        /// Set only in the static initializer, so the results of the is... checks cannot change
        /// while the program runs.
        /// </summary>
        private static OS current;
        private static I18nMessages messages;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static OS[] allValues;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(35)]
        public string getDisplayName() {
            // The key is "os." plus the lowercased constant name, so iPhone looks up "os.iphone".
            // An empty argument array is passed because there are no placeholders to fill.
            return messages.getMsg(new StringBuilder().append("os.").append(@String.instancehelper_toLowerCase(name())).toString(),
                new object[0]);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [LineNumberTable(110)]
        public static bool isWindows() {
            return current == windows;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [LineNumberTable(102)]
        public static bool isLinux() {
            // Android counts as Linux here, so isLinux and isUnix are also true on Android.
            return current == linux || current == android;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [LineNumberTable(78)]
        public static bool isMac() {
            return current == mac;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 98, 100, 135, 105, 126, 135, 126, 135, 126, 135, 127, 28, 135, 126,
            135, 126, 135, 126, 135 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        public static OS parseOS([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] string str) {
            // A null name, for example when os.name is unset, maps to unknown rather than to null.
            if (str == null) {
                return unknown;
            }
            // Matching is a case-insensitive substring search done in a fixed order, and the first
            // match wins.
            str = @String.instancehelper_toLowerCase(str);
            if (str.Contains("windows")) {
                return windows;
            }
            // Android is tested before linux, so a name containing both words is reported as
            // android.
            if (str.Contains("android")) {
                return android;
            }
            if (str.Contains("linux")) {
                return linux;
            }
            if (str.Contains("sunos") || str.Contains("solaris")) {
                return solaris;
            }
            // iphone and ipad are tested before mac. A name like "Mac OS X" lowercases to "mac os
            // x" and reaches mac, while a name matching none of the words, such as "FreeBSD",
            // gives unknown.
            if (str.Contains("iphone")) {
                return iphone;
            }
            if (str.Contains("ipad")) {
                return ipad;
            }
            if (str.Contains("mac")) {
                return mac;
            }
            return unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(22)]
        private OS(string str, int i) : base(str, i) {
            System.GC.KeepAlive(this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [LineNumberTable(94)]
        public static bool isSolaris() {
            return current == solaris;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(21)]
        public static OS[] values() {
            // Returns a copy, so callers cannot reorder or replace the entries of the shared
            // array.
            return (OS[]) allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(21)]
        public static OS valueOf(string name) {
            // Uses Java enum lookup, which matches only an exact constant name such as "Windows"
            // and throws IllegalArgumentException for any other string, including "windows".
            return (OS) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<OS>.Value, name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        [LineNumberTable(86)]
        public static bool isUnix() {
            // Mac is not included, so isUnix is false on macOS.
            return isSolaris() || isLinux();
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 66, 255, 98, 61, 255, 45, 69, 149
        })]
        static OS() {
            // The second argument is the ordinal, 0 to 7, matching the values in __Enum.
            windows = new OS("Windows", 0);
            linux = new OS("Linux", 1);
            mac = new OS("Mac", 2);
            solaris = new OS("Solaris", 3);
            android = new OS("Android", 4);
            iphone = new OS("iPhone", 5);
            ipad = new OS("iPad", 6);
            unknown = new OS("Unknown", 7);
            allValues = new[] {windows, linux, mac, solaris, android, iphone, ipad, unknown};
            // Must come after the constants are created, because parseOS returns these static
            // fields and would return null if they were still unset.
            current = parseOS(java.lang.System.getProperty("os.name"));
            // Created last, so getDisplayName works only once initialization has finished. The
            // bundle is located through the Browser class.
            messages = new I18nMessages("cytanor.http.i18n.Http", ikvm.@internal.ClassLiteral<Browser>.Value);
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Windows {
            [HideFromJava]
            get => windows;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Linux {
            [HideFromJava]
            get => linux;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Mac {
            [HideFromJava]
            get => mac;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Solaris {
            [HideFromJava]
            get => solaris;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Android {
            [HideFromJava]
            get => android;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS iPhone {
            [HideFromJava]
            get => iphone;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS iPad {
            [HideFromJava]
            get => ipad;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static OS Unknown {
            [HideFromJava]
            get => unknown;
        }

        /// <summary>
        /// Mirrors the eight constants with the same ordinals, for use as a plain .NET enum.
        /// </summary>
        [System.Serializable]
        [HideFromJava]
        public enum __Enum {
            Windows = 0,
            Linux = 1,
            Mac = 2,
            Solaris = 3,
            Android = 4,
            iPhone = 5,
            iPad = 6,
            Unknown = 7,
        }
    }
}
