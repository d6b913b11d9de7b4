// Stand-in for the core java.lang interfaces, in the shapes IKVM gives them (ghost interfaces, __Helper and default-method helpers).
namespace java.lang
{
    public partial interface Runnable
    {
        void run();
    }

    public partial interface AutoCloseable : global::System.IDisposable
    {
        void close();
    }

    public partial interface Comparable : global::System.IComparable
    {
        int compareTo(object o);

        public static class __Helper
        {
            public static int compareTo(object self, object other) => self switch
            {
                Comparable c => c.compareTo(other),
                string s => String.instancehelper_compareTo(s, (string)other),
                global::System.IComparable c => c.CompareTo(other),
                _ => throw new ClassCastException(self.GetType().FullName)
            };
        }
    }

    public partial interface Iterable : global::System.Collections.IEnumerable
    {
        java.util.Iterator iterator();

        public static partial class __DefaultMethods
        {
            public static void forEach(Iterable self, java.util.function.Consumer action)
            {
                for (java.util.Iterator it = self.iterator(); it.hasNext();) action.accept(it.next());
            }
        }
    }

    public partial interface Appendable
    {
        Appendable append(CharSequence csq);
        Appendable append(CharSequence csq, int start, int end);
        Appendable append(char c);
    }

    public partial interface Readable { }

    // Ghost interface: a marker that classes implement through the nested __Interface.
    public partial struct Cloneable
    {
        public partial interface __Interface { }

        private object value;

        public static Cloneable Cast(object o)
        {
            if (o != null && !(o is __Interface) && !(o is global::System.Array)) throw new ClassCastException(o.GetType().FullName);
            return new Cloneable { value = o };
        }

        public object ToObject() => value;
        public static implicit operator Cloneable(global::System.Array a) => new Cloneable { value = a };
    }

    // Ghost interface: strings, string builders and classes implementing __Interface are CharSequences.
    public partial struct CharSequence
    {
        public partial interface __Interface
        {
            int length();
            char charAt(int index);
            CharSequence subSequence(int start, int end);
            string toString();
        }

        private object value;

        public static CharSequence Cast(object o)
        {
            if (o != null && !(o is string) && !(o is __Interface)) throw new ClassCastException(o.GetType().FullName);
            return new CharSequence { value = o };
        }

        public static bool IsInstance(object o) => o is string || o is __Interface;

        public object ToObject() => value;

        public static implicit operator CharSequence(string s) => new CharSequence { value = s };

        public int length() => value is string s ? s.Length : ((__Interface)value).length();
        public char charAt(int index)
        {
            if (value is string s)
            {
                if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
                return s[index];
            }
            return ((__Interface)value).charAt(index);
        }
        public CharSequence subSequence(int start, int end) =>
            value is string s ? String.instancehelper_substring(s, start, end) : ((__Interface)value).subSequence(start, end);
        public string toString() => value is string s ? s : ((__Interface)value).toString();
        public override string ToString() => value == null ? "null" : toString();
        public override bool Equals(object obj) => obj is CharSequence c ? Object.Equals(value, c.value) : Object.Equals(value, obj);
        public override int GetHashCode() => value == null ? 0 : Object.instancehelper_hashCode(value);
        public bool isNull() => value == null;
        public static bool operator ==(CharSequence a, CharSequence b) => ReferenceEquals(a.value, b.value);
        public static bool operator !=(CharSequence a, CharSequence b) => !ReferenceEquals(a.value, b.value);
    }
}

namespace java.io
{
    // Ghost interface: a marker that classes implement through the nested __Interface.
    public partial struct Serializable
    {
        public partial interface __Interface { }

        private object value;

        public static Serializable Cast(object o) => new Serializable { value = o };
        public object ToObject() => value;
    }
}
