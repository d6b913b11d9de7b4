// Stand-in for java.lang.Class: wraps a global::System.Type and names it the Java way; forName finds .NET types by their Java name.
using global::System.Collections.Concurrent;
using global::System.Reflection;

namespace java.lang
{
    public sealed partial class Class : Object, java.io.Serializable.__Interface
    {
        private static readonly ConcurrentDictionary<global::System.Type, Class> cache = new ConcurrentDictionary<global::System.Type, Class>();
        private readonly global::System.Type type;
        private static readonly ConcurrentDictionary<string, global::System.Type> byName = new ConcurrentDictionary<string, global::System.Type>();

        private Class(global::System.Type type) { this.type = type; }

        public static Class forType(global::System.Type type)
        {
            if (type == null) return null;
            if (type == typeof(String)) type = typeof(string);
            // Every Java value is an Object, strings and .NET objects included, as with IKVM's java.lang.Object = System.Object.
            else if (type == typeof(Object)) type = typeof(object);
            return cache.GetOrAdd(type, t => new Class(t));
        }

        public static implicit operator Class(global::System.Type type) => forType(type);

        public global::System.Type getType() => type;

        public static Class forName(string name) => forName(name, true, null);
        public static Class forName(string name, ikvm.@internal.CallerID caller) => forName(name, true, null);
        /// <summary>
        /// The loader argument is ignored: the name is looked up among all loaded assemblies, where
        /// Java searches only through the given loader.
        /// </summary>
        public static Class forName(string name, bool initialize, ClassLoader loader)
        {
            global::System.Type t = findType(name);
            if (t == null) throw new ClassNotFoundException(name);
            if (initialize) global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return forType(t);
        }
        public static Class forName(string name, bool initialize, ClassLoader loader, ikvm.@internal.CallerID caller) => forName(name, initialize, loader);

        internal static global::System.Type findType(string name)
        {
            if (name == null) return null;
            switch (name)
            {
                case "java.lang.String": return typeof(string);
                case "int": return typeof(int);
                case "long": return typeof(long);
                case "boolean": return typeof(bool);
                case "double": return typeof(double);
                case "float": return typeof(float);
                case "char": return typeof(char);
                case "byte": return typeof(byte);
                case "short": return typeof(short);
                case "void": return typeof(void);
            }
            if (name.StartsWith("["))
            {
                global::System.Type element = name[1] switch
                {
                    'I' => typeof(int), 'J' => typeof(long), 'Z' => typeof(bool), 'D' => typeof(double), 'F' => typeof(float),
                    'C' => typeof(char), 'B' => typeof(byte), 'S' => typeof(short),
                    'L' => findType(name.Substring(2, name.Length - 3)),
                    '[' => findType(name.Substring(1)),
                    _ => null
                };
                return element?.MakeArrayType();
            }
            if (byName.TryGetValue(name, out global::System.Type known)) return known;
            // IKVM names .NET types "cli.<namespace>.<name>".
            string clr = (name.StartsWith("cli.") ? name.Substring(4) : name).Replace('$', '+');
            global::System.Type found = global::System.Type.GetType(clr);
            if (found == null)
                foreach (Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = a.GetType(clr);
                    if (found != null) break;
                }
            if (found != null) byName[name] = found;
            return found;
        }

        public string getName()
        {
            if (type == typeof(string)) return "java.lang.String";
            if (type == typeof(object)) return "java.lang.Object";
            if (type == typeof(global::System.Exception)) return "java.lang.Throwable";
            if (type.IsPrimitive || type == typeof(void)) return primitiveName(type);
            if (type.IsArray) return "[" + descriptor(type.GetElementType());
            string n = (type.FullName ?? type.Name).Replace('+', '$');
            // .NET's own types carry IKVM's "cli." prefix.
            return type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System.") || type.Namespace.StartsWith("Microsoft.")) ? "cli." + n : n;
        }

        private static string primitiveName(global::System.Type t) =>
            t == typeof(int) ? "int" : t == typeof(long) ? "long" : t == typeof(bool) ? "boolean" : t == typeof(double) ? "double" :
            t == typeof(float) ? "float" : t == typeof(char) ? "char" : t == typeof(byte) || t == typeof(sbyte) ? "byte" :
            t == typeof(short) ? "short" : "void";

        private static string descriptor(global::System.Type t)
        {
            if (t.IsArray) return "[" + descriptor(t.GetElementType());
            if (t == typeof(int)) return "I";
            if (t == typeof(long)) return "J";
            if (t == typeof(bool)) return "Z";
            if (t == typeof(double)) return "D";
            if (t == typeof(float)) return "F";
            if (t == typeof(char)) return "C";
            if (t == typeof(byte) || t == typeof(sbyte)) return "B";
            if (t == typeof(short)) return "S";
            return "L" + forType(t).getName() + ";";
        }

        public string getSimpleName()
        {
            if (type.IsArray) return forType(type.GetElementType()).getSimpleName() + "[]";
            string n = getName();
            int i = global::System.Math.Max(n.LastIndexOf('.'), n.LastIndexOf('$'));
            return n.Substring(i + 1);
        }
        public string getCanonicalName() => type.IsArray ? forType(type.GetElementType()).getCanonicalName() + "[]" : getName().Replace('$', '.');
        public string getTypeName() => getCanonicalName();
        /// <summary>
        /// .NET does not count void as primitive, so void prints as "class void" here, where Java
        /// prints just "void".
        /// </summary>
        public override string toString() => (type.IsInterface ? "interface " : type.IsPrimitive ? "" : "class ") + getName();

        public bool isInstance(object o) => o != null && type.IsInstanceOfType(o);
        public bool isAssignableFrom(Class c) => type.IsAssignableFrom(c.type);
        public bool isArray() => type.IsArray;
        public bool isInterface() => type.IsInterface;
        public bool isPrimitive() => type.IsPrimitive || type == typeof(void);
        public bool isEnum() => type.BaseType != null && type.BaseType == typeof(Enum);
        /// <summary>
        /// Always false here, where Java returns true for an anonymous class.
        /// </summary>
        public bool isAnonymousClass() => false;
        public Class getComponentType() => type.IsArray ? forType(type.GetElementType()) : null;
        /// <summary>
        /// For an array or a primitive this returns the .NET base type, System.Array or
        /// System.ValueType, where Java returns Object for an array and null for a primitive.
        /// </summary>
        public Class getSuperclass() => type.IsInterface || type.BaseType == null ? null : forType(type.BaseType);
        // Java lists only the directly declared interfaces; .NET lists all of them.
        public Class[] getInterfaces()
        {
            var all = new global::System.Collections.Generic.List<global::System.Type>(type.GetInterfaces());
            var inherited = new global::System.Collections.Generic.HashSet<global::System.Type>(type.BaseType?.GetInterfaces() ?? global::System.Type.EmptyTypes);
            foreach (global::System.Type i in all) foreach (global::System.Type j in i.GetInterfaces()) inherited.Add(j);
            return all.FindAll(i => !inherited.Contains(i)).ConvertAll(t => forType(t)).ToArray();
        }
        public Class getEnclosingClass() => forType(type.DeclaringType);
        public Class getDeclaringClass() => forType(type.DeclaringType);
        public object cast(object o)
        {
            if (o != null && !type.IsInstanceOfType(o)) throw new ClassCastException("Cannot cast " + Object.instancehelper_getClass(o).getName() + " to " + getName());
            return o;
        }
        /// <summary>
        /// Always false here, as if assertions were never enabled, whatever the JVM flags would
        /// have said.
        /// </summary>
        public bool desiredAssertionStatus() => false;
        /// <summary>
        /// The system loader is returned for every class, where Java returns null for classes of
        /// the bootstrap loader, such as String.
        /// </summary>
        public ClassLoader getClassLoader() => ClassLoader.getSystemClassLoader();

        public object newInstance()
        {
            try
            {
                // The true argument lets a non-public parameterless constructor run, where Java
                // throws IllegalAccessException when the constructor is not accessible.
                return global::System.Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) { throw e.InnerException; }
            catch (global::System.MissingMethodException e) { throw new InstantiationException(e.Message); }
        }
        public object newInstance(ikvm.@internal.CallerID caller) => newInstance();

        public object[] getEnumConstants()
        {
            if (!isEnum()) return null;
            MethodInfo values = type.GetMethod("values", BindingFlags.Public | BindingFlags.Static);
            return values == null ? null : (object[])values.Invoke(null, null);
        }

        public override bool equals(object o) => ReferenceEquals(this, o);
        public override int hashCode() => global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }
}
