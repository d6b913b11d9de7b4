// Stand-in for java.lang.Enum: the base of the product's Java enums (name, ordinal, valueOf by name).
namespace java.lang
{
    public abstract partial class Enum : Object, Comparable, java.io.Serializable.__Interface
    {
        private readonly string _name;
        private readonly int _ordinal;

        protected Enum(string name, int ordinal) { _name = name; _ordinal = ordinal; }

        public string name() => _name;
        public int ordinal() => _ordinal;
        public override string toString() => _name;
        public sealed override bool equals(object o) => ReferenceEquals(this, o);
        public sealed override int hashCode() => base.hashCode();
        /// <summary>
        /// Enums of different types compare by ordinal difference here, whereas Java's compareTo
        /// throws ClassCastException when the enum types differ.
        /// </summary>
        public int compareTo(object o) => _ordinal - ((Enum)o)._ordinal;
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public Class getDeclaringClass()
        {
            global::System.Type t = GetType();
            return Class.forType(t.BaseType != typeof(Enum) && t.BaseType != null ? t.BaseType : t);
        }

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null) throw new NullPointerException("Name is null");
            object[] all = enumType.getEnumConstants() ?? throw new IllegalArgumentException(enumType.getName() + " is not an enum type");
            foreach (Enum e in all)
                if (e._name == name) return e;
            throw new IllegalArgumentException("No enum constant " + enumType.getCanonicalName() + "." + name);
        }
    }
}
