// Stand-in for java.lang.annotation: the Annotation interface, the meta-annotations, and reading annotation attributes back off .NET members.
using global::System.Reflection;

namespace java.lang.annotation
{
    public partial interface Annotation
    {
        Class annotationType();
    }

    public sealed partial class RetentionPolicy : Enum
    {
        public static readonly RetentionPolicy SOURCE = new RetentionPolicy("SOURCE", 0), CLASS = new RetentionPolicy("CLASS", 1), RUNTIME = new RetentionPolicy("RUNTIME", 2);
        private RetentionPolicy(string name, int ordinal) : base(name, ordinal) { }
        public static RetentionPolicy[] values() => new[] { SOURCE, CLASS, RUNTIME };
    }

    public sealed partial class ElementType : Enum
    {
        public static readonly ElementType TYPE = new ElementType("TYPE", 0), FIELD = new ElementType("FIELD", 1), METHOD = new ElementType("METHOD", 2),
            PARAMETER = new ElementType("PARAMETER", 3), CONSTRUCTOR = new ElementType("CONSTRUCTOR", 4), LOCAL_VARIABLE = new ElementType("LOCAL_VARIABLE", 5),
            ANNOTATION_TYPE = new ElementType("ANNOTATION_TYPE", 6), PACKAGE = new ElementType("PACKAGE", 7);
        private ElementType(string name, int ordinal) : base(name, ordinal) { }
        /// <summary>
        /// Java 8 also has TYPE_PARAMETER and TYPE_USE, which this enum lacks.
        /// </summary>
        public static ElementType[] values() => new[] { TYPE, FIELD, METHOD, PARAMETER, CONSTRUCTOR, LOCAL_VARIABLE, ANNOTATION_TYPE, PACKAGE };
    }

    public partial interface Retention : Annotation { RetentionPolicy value(); }
    public partial interface Target : Annotation { ElementType[] value(); }
    public partial interface Documented : Annotation { }
    public partial interface Inherited : Annotation { }

    // Finds annotations among a member's custom attributes: an attribute is the annotation when it implements the
    // annotation interface (IKVM's annotation attribute classes do).
    internal static class Annotations
    {
        internal static Annotation find(MemberInfo m, Class annotationClass)
        {
            if (m == null || annotationClass == null) return null;
            global::System.Type want = annotationClass.getType();
            foreach (object a in m.GetCustomAttributes(true))
            {
                if (want.IsInstanceOfType(a)) return (Annotation)a;
                if (want == typeof(Deprecated) && a is global::System.ObsoleteAttribute) return new DeprecatedAttribute();
                if (a is IKVM.Attributes.DynamicAnnotationAttribute d && want.IsInterface && names(d.Definition, annotationClass))
                    return DynamicAnnotation.create(annotationClass, d.Definition);
            }
            return null;
        }

        // The definition's descriptor ("Lcom/x/Name;") names the annotation interface: by full name, or by simple name
        // where the package differs in the converted code.
        private static bool names(object[] definition, Class c)
        {
            if (definition == null || definition.Length < 2 || !(definition[1] is string desc) || !desc.StartsWith("L")) return false;
            string n = desc.Substring(1, desc.Length - 2).Replace('/', '.');
            if (n == c.getName()) return true;
            int i = n.LastIndexOf('.');
            return n.Substring(i + 1).Replace('$', '.') == c.getSimpleName();
        }

        internal static Annotation[] all(MemberInfo m)
        {
            var r = new global::System.Collections.Generic.List<Annotation>();
            if (m != null)
                foreach (object a in m.GetCustomAttributes(true))
                    if (a is Annotation an) r.Add(an);
            return r.ToArray();
        }
    }
}

namespace java.lang.annotation
{
    // An annotation kept only as IKVM's DynamicAnnotation definition: a proxy of the annotation interface whose methods
    // answer the definition's values, or the method's declared default (null) when absent.
    public class DynamicAnnotation : global::System.Reflection.DispatchProxy
    {
        private Class type;
        private global::System.Collections.Generic.Dictionary<string, object> values;

        internal static Annotation create(Class type, object[] definition)
        {
            object p = Create(type.getType(), typeof(DynamicAnnotation));
            var d = (DynamicAnnotation)p;
            d.type = type;
            d.values = new global::System.Collections.Generic.Dictionary<string, object>();
            for (int i = 2; i + 1 < definition.Length; i += 2) d.values[(string)definition[i]] = definition[i + 1];
            return (Annotation)p;
        }

        protected override object Invoke(MethodInfo m, object[] args)
        {
            switch (m.Name)
            {
                case "annotationType": return type;
                case "toString": case "ToString": return "@" + type.getName() + "(" + string.Join(", ", global::System.Linq.Enumerable.Select(values, kv => kv.Key + "=" + kv.Value)) + ")";
                // Java's annotation hash combines every member's name and value, while this uses
                // the type's hash alone.
                case "hashCode": case "GetHashCode": return type.hashCode();
                // This is reference identity only; Java's annotation equals holds for any
                // annotation of the same type with equal member values.
                case "equals": case "Equals": return ReferenceEquals(this, args[0]);
            }
            if (values.TryGetValue(m.Name, out object v))
            {
                if (m.ReturnType == typeof(string[]) && v is object[] arr) return global::System.Array.ConvertAll(arr, x => (string)x);
                return v;
            }
            // A member missing from the definition answers an empty string, zero or null, not the
            // default declared on the annotation interface, which Java returns.
            if (m.ReturnType == typeof(string)) return "";
            return m.ReturnType.IsValueType ? global::System.Activator.CreateInstance(m.ReturnType) : null;
        }
    }
}

namespace java.lang
{
    public partial interface Deprecated : annotation.Annotation { }
    public partial interface FunctionalInterface : annotation.Annotation { }
    public partial interface SafeVarargs : annotation.Annotation { }
    public partial interface Override : annotation.Annotation { }
    public partial interface SuppressWarnings : annotation.Annotation { string[] value(); }

    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed partial class DeprecatedAttribute : ikvm.@internal.AnnotationAttributeBase, Deprecated
    {
        public DeprecatedAttribute() : base(typeof(Deprecated)) { }
        public DeprecatedAttribute(object[] definition) : this() { setDefinition(definition); }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed partial class FunctionalInterfaceAttribute : ikvm.@internal.AnnotationAttributeBase, FunctionalInterface
    {
        public FunctionalInterfaceAttribute() : base(typeof(FunctionalInterface)) { }
        public FunctionalInterfaceAttribute(object[] definition) : this() { setDefinition(definition); }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed partial class SafeVarargsAttribute : ikvm.@internal.AnnotationAttributeBase, SafeVarargs
    {
        public SafeVarargsAttribute() : base(typeof(SafeVarargs)) { }
        public SafeVarargsAttribute(object[] definition) : this() { setDefinition(definition); }
    }
}

namespace ikvm.@internal
{
    // IKVM's base for annotation attribute classes: holds the element values given as named properties or as the
    // definition array ((byte)64, descriptor, name, value, name, value…) and answers the annotation's methods.
    public abstract partial class AnnotationAttributeBase : global::System.Attribute, java.lang.annotation.Annotation
    {
        private readonly java.lang.Class type;
        private readonly global::System.Collections.Generic.Dictionary<string, object> values = new global::System.Collections.Generic.Dictionary<string, object>();

        protected AnnotationAttributeBase(java.lang.Class annotationType) { type = annotationType; }

        protected void setDefinition(object[] array)
        {
            if (array == null) return;
            int start = array.Length > 0 && array[0] is byte ? 2 : 0;
            for (int i = start; i + 1 < array.Length; i += 2) values[(string)array[i]] = decode(array[i + 1]);
        }

        private static object decode(object v)
        {
            if (v is object[] arr && arr.Length > 0 && arr[0] is byte tag)
            {
                if (tag == (byte)'[')
                {
                    object[] r = new object[arr.Length - 1];
                    for (int i = 1; i < arr.Length; i++) r[i - 1] = decode(arr[i]);
                    return r;
                }
                if (tag == (byte)'c' && arr.Length > 1 && arr[1] is string desc)
                {
                    string n = desc.StartsWith("L") && desc.EndsWith(";") ? desc.Substring(1, desc.Length - 2).Replace('/', '.') : desc;
                    // A class that cannot be loaded gives null, while Java throws
                    // TypeNotPresentException when the member is read.
                    try { return java.lang.Class.forName(n); } catch (java.lang.ClassNotFoundException) { return null; }
                }
                if (tag == (byte)'e' && arr.Length > 2) return arr[2];
            }
            return v;
        }

        protected void setValue(string name, object value) { values[name] = value; }
        protected object getValue(string name) => values.TryGetValue(name, out object v) ? v : null;
        protected string getStringValue(string name, string def = "") => getValue(name) as string ?? def;
        protected bool getBooleanValue(string name, bool def = false) => getValue(name) is bool b ? b : def;
        protected int getIntValue(string name, int def = 0) => getValue(name) is int i ? i : def;

        public java.lang.Class annotationType() => type;
        /// <summary>
        /// Array values compare by reference here, while Java compares array members by content.
        /// </summary>
        public override bool Equals(object obj) => obj is AnnotationAttributeBase a && a.type == type && a.values.Count == values.Count &&
            global::System.Linq.Enumerable.All(values, kv => a.values.TryGetValue(kv.Key, out object v) && global::System.Object.Equals(v, kv.Value));
        public override int GetHashCode() => type.GetHashCode();
        public override string ToString() =>
            "@" + type.getName() + "(" + string.Join(", ", global::System.Linq.Enumerable.Select(values, kv => kv.Key + "=" + kv.Value)) + ")";
        public bool equals(object o) => Equals(o);
        public int hashCode() => GetHashCode();
        public string toString() => ToString();
    }
}
