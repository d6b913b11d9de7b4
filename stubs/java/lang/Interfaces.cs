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
                // There is no null check on action here. Java's Iterable.forEach throws
                // NullPointerException up front, even for an empty iterable.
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

        public object __ref__;

        public static Cloneable Cast(object o)
        {
            if (o != null && !(o is __Interface) && !(o is global::System.Array)) throw new ClassCastException(o.GetType().FullName);
            return new Cloneable { __ref__ = o };
        }

        public object ToObject() => __ref__;
        public static implicit operator Cloneable(global::System.Array a) => new Cloneable { __ref__ = a };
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

        public object __ref__;

        public static CharSequence Cast(object o)
        {
            if (o != null && !(o is string) && !(o is __Interface)) throw new ClassCastException(o.GetType().FullName);
            return new CharSequence { __ref__ = o };
        }

        public static bool IsInstance(object o) => o is string || o is __Interface;

        public object ToObject() => __ref__;

        public static implicit operator CharSequence(string s) => new CharSequence { __ref__ = s };
        public static implicit operator CharSequence(AbstractStringBuilder sb) => new CharSequence { __ref__ = sb };

        public int length() => __ref__ is string s ? s.Length : ((__Interface)__ref__).length();
        public char charAt(int index)
        {
            if (__ref__ is string s)
            {
                if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
                return s[index];
            }
            return ((__Interface)__ref__).charAt(index);
        }
        public CharSequence subSequence(int start, int end) =>
            __ref__ is string s ? String.instancehelper_substring(s, start, end) : ((__Interface)__ref__).subSequence(start, end);
        public string toString() => __ref__ is string s ? s : ((__Interface)__ref__).toString();
        public override string ToString() => __ref__ == null ? "null" : toString();
        public override bool Equals(object obj) => obj is CharSequence c ? Object.Equals(__ref__, c.__ref__) : Object.Equals(__ref__, obj);
        public override int GetHashCode() => __ref__ == null ? 0 : Object.instancehelper_hashCode(__ref__);
        public bool isNull() => __ref__ == null;
        public static bool operator ==(CharSequence a, CharSequence b) => ReferenceEquals(a.__ref__, b.__ref__);
        public static bool operator !=(CharSequence a, CharSequence b) => !ReferenceEquals(a.__ref__, b.__ref__);
    }
}

namespace java.io
{
    // Ghost interface: a marker that classes implement through the nested __Interface.
    public partial struct Serializable
    {
        public partial interface __Interface { }

        public object __ref__;

        /// <summary>
        /// Any object is accepted here. A Java cast to Serializable throws ClassCastException for
        /// an object that is not serializable.
        /// </summary>
        public static Serializable Cast(object o) => new Serializable { __ref__ = o };
        public static bool IsInstance(object o) => o is __Interface || o is string || o is global::System.Array;
        public object ToObject() => __ref__;
    }
}
