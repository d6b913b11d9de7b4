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
        void forEach(java.util.function.Consumer action) => __DefaultMethods.forEach(this, action);
        java.util.Spliterator spliterator() => __DefaultMethods.spliterator(this);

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

        public static Appendable Cast(object o) => (Appendable)o;
    }

    public partial interface Readable { }

    // Ghost interface: a marker that classes implement through the nested __Interface.
    public partial struct Cloneable
    {
        public partial interface __Interface { }

        public object __n419d09ce27d40ccf8a2fb2a7;

        public static Cloneable Cast(object o)
        {
            if (o != null && !(o is __Interface) && !(o is global::System.Array)) throw new ClassCastException(o.GetType().FullName);
            return new Cloneable { __n419d09ce27d40ccf8a2fb2a7 = o };
        }

        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;
        public static implicit operator Cloneable(global::System.Array a) => new Cloneable { __n419d09ce27d40ccf8a2fb2a7 = a };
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

        public object __n419d09ce27d40ccf8a2fb2a7;

        public static CharSequence Cast(object o)
        {
            if (o != null && !(o is string) && !(o is __Interface)) throw new ClassCastException(o.GetType().FullName);
            return new CharSequence { __n419d09ce27d40ccf8a2fb2a7 = o };
        }

        public static bool IsInstance(object o) => o is string || o is __Interface;

        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;

        public static implicit operator CharSequence(string s) => new CharSequence { __n419d09ce27d40ccf8a2fb2a7 = s };
        public static implicit operator CharSequence(AbstractStringBuilder sb) => new CharSequence { __n419d09ce27d40ccf8a2fb2a7 = sb };

        public int length() => __n419d09ce27d40ccf8a2fb2a7 is string s ? s.Length : ((__Interface)__n419d09ce27d40ccf8a2fb2a7).length();
        public char charAt(int index)
        {
            if (__n419d09ce27d40ccf8a2fb2a7 is string s)
            {
                if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
                return s[index];
            }
            return ((__Interface)__n419d09ce27d40ccf8a2fb2a7).charAt(index);
        }
        public CharSequence subSequence(int start, int end) =>
            __n419d09ce27d40ccf8a2fb2a7 is string s ? String.instancehelper_substring(s, start, end) : ((__Interface)__n419d09ce27d40ccf8a2fb2a7).subSequence(start, end);
        public string toString() => __n419d09ce27d40ccf8a2fb2a7 is string s ? s : ((__Interface)__n419d09ce27d40ccf8a2fb2a7).toString();
        public override string ToString() => __n419d09ce27d40ccf8a2fb2a7 == null ? "null" : toString();
        public override bool Equals(object obj) => obj is CharSequence c ? Object.Equals(__n419d09ce27d40ccf8a2fb2a7, c.__n419d09ce27d40ccf8a2fb2a7) : Object.Equals(__n419d09ce27d40ccf8a2fb2a7, obj);
        public override int GetHashCode() => __n419d09ce27d40ccf8a2fb2a7 == null ? 0 : Object.instancehelper_hashCode(__n419d09ce27d40ccf8a2fb2a7);
        public bool isNull() => __n419d09ce27d40ccf8a2fb2a7 == null;
        public static bool operator ==(CharSequence a, CharSequence b) => ReferenceEquals(a.__n419d09ce27d40ccf8a2fb2a7, b.__n419d09ce27d40ccf8a2fb2a7);
        public static bool operator !=(CharSequence a, CharSequence b) => !ReferenceEquals(a.__n419d09ce27d40ccf8a2fb2a7, b.__n419d09ce27d40ccf8a2fb2a7);
    }
}

namespace java.io
{
    // Ghost interface: a marker that classes implement through the nested __Interface.
    public partial struct Serializable
    {
        public partial interface __Interface { }

        public object __n419d09ce27d40ccf8a2fb2a7;

        /// <summary>
        /// This wraps any object with no check, unlike a Java cast to Serializable, which throws
        /// ClassCastException for an object that is not Serializable.
        /// </summary>
        public static Serializable Cast(object o) => new Serializable { __n419d09ce27d40ccf8a2fb2a7 = o };
        public static bool IsInstance(object o) => o is __Interface || o is string || o is global::System.Array;
        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;
    }
}
