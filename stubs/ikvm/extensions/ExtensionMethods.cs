// Stand-in for IKVM's ikvm.extensions.ExtensionMethods: Java's Object, Throwable and String methods callable on .NET receivers.
using JString = java.lang.String;
using JThrowable = java.lang.Throwable;
using JObject = java.lang.Object;

namespace ikvm.extensions
{
    public static class ExtensionMethods
    {
        // java.lang.Object
        public static java.lang.Class getClass(this object o) => JObject.instancehelper_getClass(o);
        public static bool equals(this object o, object other) => JObject.instancehelper_equals(o, other);
        public static int hashCode(this object o) => JObject.instancehelper_hashCode(o);
        public static string toString(this object o) => JObject.instancehelper_toString(o);
        public static void notify(this object o) => JObject.instancehelper_notify(o);
        public static void notifyAll(this object o) => JObject.instancehelper_notifyAll(o);
        public static void wait(this object o) => JObject.instancehelper_wait(o);
        public static void wait(this object o, long timeout) => JObject.instancehelper_wait(o, timeout);
        public static void wait(this object o, long timeout, int nanos) => JObject.instancehelper_wait(o, timeout, nanos);
        public static bool IsInstanceOf<T>(this object o) => o is T;
        public static T CastTo<T>(this object o) => (T)o;

        // java.lang.Throwable
        public static string getMessage(this global::System.Exception e) => JThrowable.instancehelper_getMessage(e);
        public static string getLocalizedMessage(this global::System.Exception e) => JThrowable.instancehelper_getLocalizedMessage(e);
        public static global::System.Exception getCause(this global::System.Exception e) => JThrowable.instancehelper_getCause(e);
        public static global::System.Exception initCause(this global::System.Exception e, global::System.Exception cause) => JThrowable.instancehelper_initCause(e, cause);
        public static void printStackTrace(this global::System.Exception e) => JThrowable.instancehelper_printStackTrace(e);
        public static void addSuppressed(this global::System.Exception e, global::System.Exception s) => JThrowable.instancehelper_addSuppressed(e, s);
        public static global::System.Exception[] getSuppressed(this global::System.Exception e) => JThrowable.instancehelper_getSuppressed(e);
        public static java.lang.StackTraceElement[] getStackTrace(this global::System.Exception e) => JThrowable.instancehelper_getStackTrace(e);
        public static void setStackTrace(this global::System.Exception e, java.lang.StackTraceElement[] st) => JThrowable.instancehelper_setStackTrace(e, st);
        public static global::System.Exception fillInStackTrace(this global::System.Exception e) => JThrowable.instancehelper_fillInStackTrace(e);

        // java.lang.String
        public static int length(this string s) => JString.instancehelper_length(s);
        public static char charAt(this string s, int index) => JString.instancehelper_charAt(s, index);
        public static bool isEmpty(this string s) => JString.instancehelper_isEmpty(s);
        public static string substring(this string s, int begin) => JString.instancehelper_substring(s, begin);
        public static string substring(this string s, int begin, int end) => JString.instancehelper_substring(s, begin, end);
        public static int indexOf(this string s, int ch) => JString.instancehelper_indexOf(s, ch);
        public static int indexOf(this string s, int ch, int from) => JString.instancehelper_indexOf(s, ch, from);
        public static int indexOf(this string s, string str) => JString.instancehelper_indexOf(s, str);
        public static int indexOf(this string s, string str, int from) => JString.instancehelper_indexOf(s, str, from);
        public static int lastIndexOf(this string s, int ch) => JString.instancehelper_lastIndexOf(s, ch);
        public static int lastIndexOf(this string s, int ch, int from) => JString.instancehelper_lastIndexOf(s, ch, from);
        public static int lastIndexOf(this string s, string str) => JString.instancehelper_lastIndexOf(s, str);
        public static int lastIndexOf(this string s, string str, int from) => JString.instancehelper_lastIndexOf(s, str, from);
        public static bool startsWith(this string s, string prefix) => JString.instancehelper_startsWith(s, prefix);
        public static bool endsWith(this string s, string suffix) => JString.instancehelper_endsWith(s, suffix);
        public static bool contains(this string s, string cs) => JString.instancehelper_contains(s, cs);
        public static bool equalsIgnoreCase(this string s, string other) => JString.instancehelper_equalsIgnoreCase(s, other);
        public static int compareTo(this string s, string other) => JString.instancehelper_compareTo(s, other);
        public static int compareToIgnoreCase(this string s, string other) => JString.instancehelper_compareToIgnoreCase(s, other);
        public static string toLowerCase(this string s) => JString.instancehelper_toLowerCase(s);
        public static string toUpperCase(this string s) => JString.instancehelper_toUpperCase(s);
        public static string trim(this string s) => JString.instancehelper_trim(s);
        public static string replace(this string s, char oldChar, char newChar) => JString.instancehelper_replace(s, oldChar, newChar);
        public static string replace(this string s, string target, string replacement) => JString.instancehelper_replace(s, target, replacement);
        public static string replaceAll(this string s, string regex, string replacement) => JString.instancehelper_replaceAll(s, regex, replacement);
        public static char[] toCharArray(this string s) => JString.instancehelper_toCharArray(s);
        public static byte[] getBytes(this string s) => JString.instancehelper_getBytes(s);
        public static byte[] getBytes(this string s, string charsetName) => JString.instancehelper_getBytes(s, charsetName);
        public static string concat(this string s, string other) => JString.instancehelper_concat(s, other);
        public static string intern(this string s) => JString.instancehelper_intern(s);
    }
}
