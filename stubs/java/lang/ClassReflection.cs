// Stand-in for java.lang.Class's reflection side: methods, fields, constructors, modifiers, annotations and generic supertypes.
using global::System.Linq;
using global::System.Reflection;
using java.lang.reflect;

namespace java.lang
{
    public sealed partial class Class : reflect.Type, AnnotatedElement
    {
        private const BindingFlags PublicAll = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        private static bool sameParams(MethodBase m, Class[] types)
        {
            ParameterInfo[] ps = m.GetParameters();
            types ??= new Class[0];
            if (ps.Length != types.Length) return false;
            for (int i = 0; i < ps.Length; i++) if (ps[i].ParameterType != types[i].getType()) return false;
            return true;
        }

        private static bool visible(MemberInfo m) => !m.IsDefined(typeof(IKVM.Attributes.HideFromJavaAttribute), false);

        // Property accessors (get_X) are left out of listings but can be looked up by name, as IKVM shows .NET properties.
        private global::System.Collections.Generic.IEnumerable<MethodInfo> publicMethods(bool withAccessors = false)
        {
            var seen = new global::System.Collections.Generic.HashSet<string>();
            var types = new global::System.Collections.Generic.List<global::System.Type>();
            for (global::System.Type t = type; t != null; t = t.BaseType) types.Add(t);
            types.AddRange(type.GetInterfaces());
            foreach (global::System.Type t in types)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    if ((withAccessors || !m.IsSpecialName) && visible(m) && seen.Add(m.Name + "(" + string.Join(",", m.GetParameters().Select(p => p.ParameterType.FullName)) + ")"))
                        yield return m;
        }

        public Method getMethod(string name, Class[] parameterTypes)
        {
            MethodInfo m = publicMethods(true).FirstOrDefault(x => x.Name == name && sameParams(x, parameterTypes));
            return m == null ? throw new NoSuchMethodException(getName() + "." + name + argText(parameterTypes)) : new Method(m);
        }
        public Method getMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID caller) => getMethod(name, parameterTypes);
        public Method getDeclaredMethod(string name, Class[] parameterTypes)
        {
            MethodInfo m = type.GetMethods(Declared).FirstOrDefault(x => x.Name == name && visible(x) && sameParams(x, parameterTypes));
            return m == null ? throw new NoSuchMethodException(getName() + "." + name + argText(parameterTypes)) : new Method(m);
        }
        public Method getDeclaredMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID caller) => getDeclaredMethod(name, parameterTypes);
        public Method[] getMethods() => publicMethods().Select(m => new Method(m)).ToArray();
        public Method[] getMethods(ikvm.@internal.CallerID caller) => getMethods();
        public Method[] getDeclaredMethods() => type.GetMethods(Declared).Where(m => !m.IsSpecialName && visible(m)).Select(m => new Method(m)).ToArray();
        public Method[] getDeclaredMethods(ikvm.@internal.CallerID caller) => getDeclaredMethods();

        public Field getField(string name)
        {
            FieldInfo f = type.GetField(name, PublicAll);
            return f == null || !visible(f) ? throw new NoSuchFieldException(name) : new Field(f);
        }
        public Field getField(string name, ikvm.@internal.CallerID caller) => getField(name);
        public Field getDeclaredField(string name)
        {
            FieldInfo f = type.GetField(name, Declared);
            return f == null || !visible(f) ? throw new NoSuchFieldException(name) : new Field(f);
        }
        public Field getDeclaredField(string name, ikvm.@internal.CallerID caller) => getDeclaredField(name);
        public Field[] getFields() => type.GetFields(PublicAll).Where(visible).Select(f => new Field(f)).ToArray();
        public Field[] getFields(ikvm.@internal.CallerID caller) => getFields();
        public Field[] getDeclaredFields() => type.GetFields(Declared).Where(f => visible(f) && !f.Name.Contains('<')).Select(f => new Field(f)).ToArray();
        public Field[] getDeclaredFields(ikvm.@internal.CallerID caller) => getDeclaredFields();

        public Constructor getConstructor(Class[] parameterTypes)
        {
            ConstructorInfo c = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => visible(x) && sameParams(x, parameterTypes));
            return c == null ? throw new NoSuchMethodException(getName() + ".<init>" + argText(parameterTypes)) : new Constructor(c);
        }
        public Constructor getConstructor(Class[] parameterTypes, ikvm.@internal.CallerID caller) => getConstructor(parameterTypes);
        public Constructor getDeclaredConstructor(Class[] parameterTypes)
        {
            ConstructorInfo c = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => visible(x) && sameParams(x, parameterTypes));
            return c == null ? throw new NoSuchMethodException(getName() + ".<init>" + argText(parameterTypes)) : new Constructor(c);
        }
        public Constructor getDeclaredConstructor(Class[] parameterTypes, ikvm.@internal.CallerID caller) => getDeclaredConstructor(parameterTypes);
        public Constructor[] getConstructors() => type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Where(visible).Select(c => new Constructor(c)).ToArray();
        public Constructor[] getConstructors(ikvm.@internal.CallerID caller) => getConstructors();
        public Constructor[] getDeclaredConstructors() => type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(visible).Select(c => new Constructor(c)).ToArray();
        public Constructor[] getDeclaredConstructors(ikvm.@internal.CallerID caller) => getDeclaredConstructors();

        private static string argText(Class[] types) => "(" + string.Join(", ", (types ?? new Class[0]).Select(t => t.getName())) + ")";

        public int getModifiers() => Modifier.of(type);
        public ClassLoader getClassLoader(ikvm.@internal.CallerID caller) => getClassLoader();
        public bool isMemberClass() => type.IsNested;
        /// <summary>
        /// Always false in this stub, so a class declared inside a method body is never reported as
        /// local, unlike Java.
        /// </summary>
        public bool isLocalClass() => false;
        /// <summary>
        /// Always false in this stub, whereas Java reports true for a class the compiler generated.
        /// </summary>
        public bool isSynthetic() => false;
        public bool isAnnotation() => type.IsInterface && typeof(annotation.Annotation).IsAssignableFrom(type) && type != typeof(annotation.Annotation);
        public Package getPackage() => Package.of(type.Namespace);

        public annotation.Annotation getAnnotation(Class annotationClass) => annotation.Annotations.find(type, annotationClass);
        public bool isAnnotationPresent(Class annotationClass) => getAnnotation(annotationClass) != null;
        public annotation.Annotation[] getAnnotations() => annotation.Annotations.all(type);
        /// <summary>
        /// Gives the same array as getAnnotations, whereas Java's getDeclaredAnnotations leaves out
        /// annotations inherited from superclasses.
        /// </summary>
        public annotation.Annotation[] getDeclaredAnnotations() => getAnnotations();

        public reflect.Type getGenericSuperclass()
        {
            if (type.IsInterface || type.BaseType == null) return null;
            string sig = type.GetCustomAttribute<IKVM.Attributes.SignatureAttribute>(false)?.Signature;
            if (sig != null)
            {
                int i = 0;
                if (sig.StartsWith("<")) GenericSignature.skipFormals(sig, ref i);
                reflect.Type t = GenericSignature.parse(sig, ref i, type.BaseType);
                if (t != null) return t;
            }
            return forType(type.BaseType);
        }
        /// <summary>
        /// Returns the plain interface classes without reading any generic signature, so a generic
        /// interface never comes back as a ParameterizedType, unlike Java.
        /// </summary>
        public reflect.Type[] getGenericInterfaces() => getInterfaces();
    }

    // Reads IKVM Signature attribute text (Java generic signatures) into Class / ParameterizedType / TypeVariable values.
    internal static class GenericSignature
    {
        internal static void skipFormals(string s, ref int i)
        {
            int depth = 0;
            do
            {
                if (s[i] == '<') depth++;
                else if (s[i] == '>') depth--;
                i++;
            } while (depth > 0 && i < s.Length);
        }

        internal static reflect.Type parse(string s, ref int i, global::System.Type raw = null)
        {
            if (i >= s.Length) return null;
            char c = s[i];
            switch (c)
            {
                case 'T':
                {
                    int end = s.IndexOf(';', i);
                    string name = s.Substring(i + 1, end - i - 1);
                    i = end + 1;
                    return new TypeVariableImpl(name);
                }
                case '[':
                {
                    i++;
                    reflect.Type e = parse(s, ref i);
                    return e is Class ec ? Class.forType(ec.getType().MakeArrayType()) : new GenericArrayTypeImpl(e);
                }
                case 'L':
                {
                    int start = ++i;
                    while (i < s.Length && s[i] != '<' && s[i] != ';') i++;
                    string name = s.Substring(start, i - start).Replace('/', '.');
                    global::System.Type t = raw ?? find(name);
                    Class rawClass = t == null ? null : Class.forType(t);
                    if (i < s.Length && s[i] == '<')
                    {
                        i++;
                        var args = new global::System.Collections.Generic.List<reflect.Type>();
                        while (s[i] != '>')
                        {
                            // An unbounded wildcard becomes the Object class, and the next line
                            // drops a + or - marker so a bounded wildcard becomes its bound; Java
                            // gives a WildcardType in both cases.
                            if (s[i] == '*') { i++; args.Add(Class.forType(typeof(object))); continue; }
                            if (s[i] == '+' || s[i] == '-') i++;
                            args.Add(parse(s, ref i));
                        }
                        i++;
                        while (i < s.Length && s[i] == '.') { while (s[i] != ';' && s[i] != '<') i++; if (s[i] == '<') skipFormals(s, ref i); }
                        i++;
                        return new ParameterizedTypeImpl(rawClass, args.ToArray());
                    }
                    i++;
                    return rawClass;
                }
                default:
                    i++;
                    return Class.forType(Class.findType(c switch { 'I' => "int", 'J' => "long", 'Z' => "boolean", 'D' => "double", 'F' => "float", 'C' => "char", 'B' => "byte", 'S' => "short", _ => "void" }));
            }
        }

        private static global::System.Type find(string name)
        {
            global::System.Type t = Class.findType(name);
            if (t == null && name == "java.lang.Object") t = typeof(object);
            // Signatures of the converted code still name its classes under the package they had before the rename.
            if (t == null && name.StartsWith("com.solrivik.")) t = Class.findType("cytanor." + name.Substring(13));
            return t;
        }

        private sealed class TypeVariableImpl : Object, TypeVariable
        {
            private readonly string name;
            internal TypeVariableImpl(string name) { this.name = name; }
            public string getName() => name;
            public override string toString() => name;
        }

        private sealed class GenericArrayTypeImpl : Object, GenericArrayType
        {
            private readonly reflect.Type component;
            internal GenericArrayTypeImpl(reflect.Type component) { this.component = component; }
            public reflect.Type getGenericComponentType() => component;
            public override string toString() => component + "[]";
        }

        private sealed class ParameterizedTypeImpl : Object, ParameterizedType
        {
            private readonly Class raw;
            private readonly reflect.Type[] args;
            internal ParameterizedTypeImpl(Class raw, reflect.Type[] args) { this.raw = raw; this.args = args; }
            public reflect.Type[] getActualTypeArguments() => (reflect.Type[])args.Clone();
            public reflect.Type getRawType() => raw;
            public reflect.Type getOwnerType() => raw?.getDeclaringClass();
            public override string toString() => raw?.getName() + "<" + string.Join(", ", args.Select(a => a is Class c ? c.getTypeName() : Object.instancehelper_toString(a))) + ">";
        }
    }

    public partial class Package : Object
    {
        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, Package> all = new global::System.Collections.Concurrent.ConcurrentDictionary<string, Package>();
        private readonly string name;
        private Package(string name) { this.name = name; }
        internal static Package of(string name) => name == null ? null : all.GetOrAdd(name, n => new Package(n));
        /// <summary>
        /// Only finds packages already created through Class.getPackage, whereas Java finds any
        /// package its class loaders have defined.
        /// </summary>
        public static Package getPackage(string name) => all.TryGetValue(name, out Package p) ? p : null;
        public static Package[] getPackages() => all.Values.ToArray();
        public string getName() => name;
        /// <summary>
        /// Reads the entry assembly's version instead of a manifest entry, so every package reports
        /// the same value.
        /// </summary>
        public string getImplementationVersion() => global::System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
        /// <summary>
        /// Same value as the implementation version, whereas Java reads the specification version
        /// from its own manifest attribute.
        /// </summary>
        public string getSpecificationVersion() => getImplementationVersion();
        /// <summary>
        /// Always null here, whereas Java reads the title from the manifest when it is present.
        /// </summary>
        public string getImplementationTitle() => null;
        /// <summary>
        /// Always null here, whereas Java reads the vendor from the manifest when it is present.
        /// </summary>
        public string getImplementationVendor() => null;
        public override string toString() => "package " + name;
    }
}
