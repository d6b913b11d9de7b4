// Stand-in for java.util.Objects.
using java.util.function;

namespace java.util
{
    public sealed partial class Objects : java.lang.Object
    {
        Objects() { }
        public static bool equals(object a, object b) => JU.Eq(a, b);
        public static bool deepEquals(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            if (a is global::System.Array x && b is global::System.Array y)
            {
                // Requiring the exact same array type differs from Java, where String[] and
                // Object[] with equal elements are deep-equal because both count as Object[].
                if (x.GetType() != y.GetType() || x.Length != y.Length) return false;
                for (int i = 0; i < x.Length; i++) if (!deepEquals(x.GetValue(i), y.GetValue(i))) return false;
                return true;
            }
            return JU.Eq(a, b);
        }
        public static int hashCode(object o) => JU.Hash(o);
        public static int hash(params object[] values) => Arrays.hashCode(values);
        public static string toString(object o) => JU.Str(o);
        public static string toString(object o, string nullDefault) => o == null ? nullDefault : JU.Str(o);
        public static int compare(object a, object b, Comparator c) => ReferenceEquals(a, b) ? 0 : c.compare(a, b);
        public static object requireNonNull(object o) => o ?? throw new java.lang.NullPointerException();
        public static object requireNonNull(object o, string message) => o ?? throw new java.lang.NullPointerException(message);
        public static object requireNonNull(object o, Supplier message) => o ?? throw new java.lang.NullPointerException(message == null ? null : (string)message.get());
        public static object requireNonNullElse(object o, object def) => o ?? requireNonNull(def, "defaultObj");
        public static bool isNull(object o) => o == null;
        public static bool nonNull(object o) => o != null;
    }
}
