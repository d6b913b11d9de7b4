// Stand-in for javax.print.attribute: attributes as values (EnumSyntax, IntegerSyntax, TextSyntax, SetOfIntegerSyntax) and attribute sets keyed by category.
using global::System.Collections.Generic;

namespace javax.print.attribute
{
    public partial interface Attribute : java.io.Serializable.__Interface
    {
        java.lang.Class getCategory();
        string getName();
    }
    public partial interface PrintRequestAttribute : Attribute { }
    public partial interface PrintJobAttribute : Attribute { }
    public partial interface DocAttribute : Attribute { }
    public partial interface PrintServiceAttribute : Attribute { }
    public partial interface SupportedValuesAttribute : Attribute { }

    public partial interface AttributeSet
    {
        Attribute get(java.lang.Class category);
        bool add(Attribute attribute);
        bool remove(java.lang.Class category);
        bool remove(Attribute attribute);
        bool containsKey(java.lang.Class category);
        bool containsValue(Attribute attribute);
        bool addAll(AttributeSet attributes);
        int size();
        Attribute[] toArray();
        void clear();
        bool isEmpty();
    }
    public partial interface PrintRequestAttributeSet : AttributeSet { }
    public partial interface DocAttributeSet : AttributeSet { }
    public partial interface PrintJobAttributeSet : AttributeSet { }
    public partial interface PrintServiceAttributeSet : AttributeSet { }

    public partial class HashAttributeSet : java.lang.Object, AttributeSet, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private readonly Dictionary<global::System.Type, Attribute> attrMap = new();
        private readonly global::System.Type myInterface;
        public HashAttributeSet() : this(typeof(Attribute)) { }
        public HashAttributeSet(Attribute attribute) : this(attribute, typeof(Attribute)) { }
        public HashAttributeSet(Attribute[] attributes) : this(attributes, typeof(Attribute)) { }
        public HashAttributeSet(AttributeSet attributes) : this(attributes, typeof(Attribute)) { }
        protected HashAttributeSet(java.lang.Class interfaceName) : this(interfaceName.getType()) { }
        internal HashAttributeSet(global::System.Type iface) { myInterface = iface; }
        internal HashAttributeSet(Attribute attribute, global::System.Type iface) : this(iface) => add(attribute);
        internal HashAttributeSet(Attribute[] attributes, global::System.Type iface) : this(iface) { if (attributes != null) foreach (var a in attributes) add(a); }
        internal HashAttributeSet(AttributeSet attributes, global::System.Type iface) : this(iface) { if (attributes != null) addAll(attributes); }
        public virtual Attribute get(java.lang.Class category) => category != null && attrMap.TryGetValue(category.getType(), out var a) ? a : null;
        public virtual bool add(Attribute attribute)
        {
            if (attribute == null) throw new java.lang.NullPointerException();
            if (!myInterface.IsInstanceOfType(attribute)) throw new java.lang.ClassCastException(attribute.GetType().FullName);
            var key = attribute.getCategory().getType();
            bool changed = !attrMap.TryGetValue(key, out var old) || !java.lang.Object.instancehelper_equals(old, attribute);
            attrMap[key] = attribute;
            return changed;
        }
        public virtual bool remove(java.lang.Class category) => category != null && attrMap.Remove(category.getType());
        public virtual bool remove(Attribute attribute) => attribute != null && attrMap.TryGetValue(attribute.getCategory().getType(), out var a) && java.lang.Object.instancehelper_equals(a, attribute) && attrMap.Remove(attribute.getCategory().getType());
        public virtual bool containsKey(java.lang.Class category) => category != null && attrMap.ContainsKey(category.getType());
        public virtual bool containsValue(Attribute attribute) => attribute != null && attrMap.TryGetValue(attribute.getCategory().getType(), out var a) && java.lang.Object.instancehelper_equals(a, attribute);
        public virtual bool addAll(AttributeSet attributes) { bool r = false; foreach (var a in attributes.toArray()) r |= add(a); return r; }
        public virtual int size() => attrMap.Count;
        public virtual Attribute[] toArray() { var r = new Attribute[attrMap.Count]; attrMap.Values.CopyTo(r, 0); return r; }
        public virtual void clear() => attrMap.Clear();
        public virtual bool isEmpty() => attrMap.Count == 0;
        public override bool equals(object o) => o is AttributeSet s && s.size() == size() && global::System.Linq.Enumerable.All(toArray(), s.containsValue);
        public override int hashCode() { int h = 0; foreach (var a in attrMap.Values) h += java.lang.Object.instancehelper_hashCode(a); return h; }
        public override object clone() { var c = new HashAttributeSet(myInterface); foreach (var kv in attrMap) c.attrMap[kv.Key] = kv.Value; return c; }
    }

    public partial class HashPrintRequestAttributeSet : HashAttributeSet, PrintRequestAttributeSet
    {
        public HashPrintRequestAttributeSet() : base(typeof(PrintRequestAttribute)) { }
        public HashPrintRequestAttributeSet(PrintRequestAttribute attribute) : base(attribute, typeof(PrintRequestAttribute)) { }
        public HashPrintRequestAttributeSet(PrintRequestAttribute[] attributes) : base(attributes, typeof(PrintRequestAttribute)) { }
        public HashPrintRequestAttributeSet(PrintRequestAttributeSet attributes) : base(attributes, typeof(PrintRequestAttribute)) { }
    }
    public partial class HashDocAttributeSet : HashAttributeSet, DocAttributeSet
    {
        public HashDocAttributeSet() : base(typeof(DocAttribute)) { }
    }
    public partial class HashPrintJobAttributeSet : HashAttributeSet, PrintJobAttributeSet
    {
        public HashPrintJobAttributeSet() : base(typeof(PrintJobAttribute)) { }
    }
    public partial class HashPrintServiceAttributeSet : HashAttributeSet, PrintServiceAttributeSet
    {
        public HashPrintServiceAttributeSet() : base(typeof(PrintServiceAttribute)) { }
    }

    public abstract partial class EnumSyntax : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        private readonly int value;
        protected EnumSyntax(int value) { this.value = value; }
        public virtual int getValue() => value;
        public override object clone() => this;
        public override int hashCode() => value;
        protected virtual string[] getStringTable() => null;
        protected virtual EnumSyntax[] getEnumValueTable() => null;
        protected virtual int getOffset() => 0;
        internal string[] StringTable => getStringTable();
        public override string toString()
        {
            var t = getStringTable(); int i = value - getOffset();
            return t != null && i >= 0 && i < t.Length ? t[i] : java.lang.Integer.toString(value);
        }
        public override bool equals(object o) => o is EnumSyntax e && e.GetType() == GetType() && e.value == value;
    }

    public abstract partial class IntegerSyntax : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        private readonly int value;
        protected IntegerSyntax(int value) { this.value = value; }
        protected IntegerSyntax(int value, int lowerBound, int upperBound)
        {
            if (lowerBound > value || value > upperBound) throw new java.lang.IllegalArgumentException("Value " + value + " not in range " + lowerBound + ".." + upperBound);
            this.value = value;
        }
        public virtual int getValue() => value;
        public override bool equals(object o) => o is IntegerSyntax i && i.GetType() == GetType() && i.value == value;
        public override int hashCode() => value;
        public override string toString() => java.lang.Integer.toString(value);
    }

    public abstract partial class TextSyntax : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        private readonly string value;
        private readonly java.util.Locale locale;
        /// <summary>
        /// A null locale is kept as null, whereas the JDK substitutes the default locale, so
        /// getLocale can return null here.
        /// </summary>
        protected TextSyntax(string value, java.util.Locale locale) { this.value = value ?? throw new java.lang.NullPointerException(" value is null"); this.locale = locale; }
        public virtual string getValue() => value;
        public virtual java.util.Locale getLocale() => locale;
        /// <summary>
        /// Equality and hashCode below use the text only; the JDK's TextSyntax also compares the
        /// locale and mixes its hash in.
        /// </summary>
        public override bool equals(object o) => o is TextSyntax t && t.GetType() == GetType() && t.value == value;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(value);
        public override string toString() => value;
    }

    public abstract partial class SetOfIntegerSyntax : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        private readonly int[][] members;
        protected SetOfIntegerSyntax(string members) { this.members = Parse(members); }
        protected SetOfIntegerSyntax(int[][] members) { this.members = Normalize(members); }
        protected SetOfIntegerSyntax(int member) { if (member < 0) throw new java.lang.IllegalArgumentException("Member is negative"); members = new[] { new[] { member, member } }; }
        protected SetOfIntegerSyntax(int lowerBound, int upperBound)
        {
            if (lowerBound <= upperBound && lowerBound < 0) throw new java.lang.IllegalArgumentException("Member is negative");
            members = lowerBound <= upperBound ? new[] { new[] { lowerBound, upperBound } } : new int[0][];
        }
        private static int[][] Parse(string s)
        {
            var ranges = new List<int[]>();
            if (s == null) return new int[0][];
            foreach (var part in s.Split(new[] { ',', ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries))
            {
                var bounds = part.Split(new[] { '-', ':' });
                try
                {
                    int lo = int.Parse(bounds[0].Trim()), hi = bounds.Length > 1 ? int.Parse(bounds[1].Trim()) : lo;
                    if (lo < 0 || hi < 0) throw new java.lang.IllegalArgumentException("Member is negative");
                    ranges.Add(new[] { lo, hi });
                }
                catch (global::System.FormatException) { throw new java.lang.IllegalArgumentException("Invalid integer set: " + s); }
            }
            return Normalize(ranges.ToArray());
        }
        private static int[][] Normalize(int[][] input)
        {
            var list = new List<int[]>();
            foreach (var r in input)
            {
                int lo = r[0], hi = r.Length == 1 ? r[0] : r[1];
                if (lo < 0) throw new java.lang.IllegalArgumentException("Member is negative");
                if (lo <= hi) list.Add(new[] { lo, hi });
            }
            list.Sort((a, b) => a[0].CompareTo(b[0]));
            var merged = new List<int[]>();
            foreach (var r in list)
                if (merged.Count > 0 && r[0] <= merged[^1][1] + 1) merged[^1][1] = global::System.Math.Max(merged[^1][1], r[1]);
                else merged.Add(r);
            return merged.ToArray();
        }
        public virtual int[][] getMembers() { var r = new int[members.Length][]; for (int i = 0; i < r.Length; i++) r[i] = (int[])members[i].Clone(); return r; }
        public virtual bool contains(int x) { foreach (var r in members) if (x >= r[0] && x <= r[1]) return true; return false; }
        public virtual bool contains(IntegerSyntax attribute) => contains(attribute.getValue());
        public virtual int next(int x)
        {
            foreach (var r in members) { if (x < r[0]) return r[0]; if (x < r[1]) return x + 1; }
            return -1;
        }
        public override bool equals(object o)
        {
            if (!(o is SetOfIntegerSyntax s) || s.GetType() != GetType() || s.members.Length != members.Length) return false;
            for (int i = 0; i < members.Length; i++) if (s.members[i][0] != members[i][0] || s.members[i][1] != members[i][1]) return false;
            return true;
        }
        public override int hashCode() { int h = 0; foreach (var r in members) h += r[0] + r[1]; return h; }
        public override string toString() => string.Join(",", global::System.Linq.Enumerable.Select(members, r => r[0] == r[1] ? r[0].ToString() : r[0] + "-" + r[1]));
    }

    public abstract partial class Size2DSyntax : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        public const int INCH = 25400, MM = 1000;
        private readonly int x, y;
        protected Size2DSyntax(float x, float y, int units)
        {
            if (x < 0.0f) throw new java.lang.IllegalArgumentException("x < 0");
            if (y < 0.0f) throw new java.lang.IllegalArgumentException("y < 0");
            if (units < 1) throw new java.lang.IllegalArgumentException("units is < 1");
            this.x = (int)(x * units + 0.5f); this.y = (int)(y * units + 0.5f);
        }
        protected Size2DSyntax(int x, int y, int units)
        {
            if (x < 0 || y < 0 || units < 1) throw new java.lang.IllegalArgumentException("negative size or units");
            this.x = x * units; this.y = y * units;
        }
        private static float Convert(int v, int units) { if (units < 1) throw new java.lang.IllegalArgumentException("units is < 1"); return (float)v / units; }
        public virtual float[] getSize(int units) => new[] { getX(units), getY(units) };
        public virtual float getX(int units) => Convert(x, units);
        public virtual float getY(int units) => Convert(y, units);
        protected int getXMicrometers() => x;
        protected int getYMicrometers() => y;
        public override bool equals(object o) => o is Size2DSyntax s && s.x == x && s.y == y;
        public override int hashCode() => (x & 0xFFFF) | ((y & 0xFFFF) << 16);
        public override string toString() => x + "x" + y + " um";
    }
}
