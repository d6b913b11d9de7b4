// Stand-in for java.lang.reflect: Method, Field, Constructor and their bases over .NET reflection, with Java boxing of arguments and results.
using global::System.Reflection;
using java.lang.annotation;

namespace java.lang.reflect
{
    public partial interface Type
    {
        string getTypeName() => Object.instancehelper_toString(this);
    }
    public partial interface AnnotatedElement
    {
        Annotation getAnnotation(Class annotationClass);
        bool isAnnotationPresent(Class annotationClass);
        Annotation[] getAnnotations();
    }
    public partial interface Member
    {
        Class getDeclaringClass();
        string getName();
        int getModifiers();
    }
    public partial interface ParameterizedType : Type
    {
        Type[] getActualTypeArguments();
        Type getRawType();
        Type getOwnerType();
    }
    public partial interface GenericArrayType : Type
    {
        Type getGenericComponentType();
    }
    public partial interface TypeVariable : Type
    {
        string getName();
    }
    public partial interface InvocationHandler
    {
        object invoke(object proxy, Method method, object[] args);
    }

    public partial class AccessibleObject : Object, AnnotatedElement
    {
        private bool accessible;
        protected AccessibleObject() { }
        internal virtual MemberInfo member() => null;
        /// <summary>
        /// Only records the flag, and nothing in this stub checks it before invoking, reading or
        /// writing; Java throws IllegalAccessException on an inaccessible member unless it was made
        /// accessible, and setAccessible itself can throw InaccessibleObjectException.
        /// </summary>
        public virtual void setAccessible(bool flag) { accessible = flag; }
        public static void setAccessible(AccessibleObject[] array, bool flag) { foreach (AccessibleObject a in array) a.setAccessible(flag); }
        public virtual bool isAccessible() => accessible;
        public virtual Annotation getAnnotation(Class annotationClass) => Annotations.find(member(), annotationClass);
        public virtual bool isAnnotationPresent(Class annotationClass) => getAnnotation(annotationClass) != null;
        public virtual Annotation[] getAnnotations() => Annotations.all(member());
        public virtual Annotation[] getDeclaredAnnotations() => getAnnotations();
    }

    public abstract partial class Executable : AccessibleObject, Member
    {
        internal abstract MethodBase method();
        internal override MemberInfo member() => method();
        public Class getDeclaringClass() => Class.forType(method().DeclaringType);
        public abstract string getName();
        public int getModifiers() => Modifier.of(method());
        public Class[] getParameterTypes() => global::System.Array.ConvertAll(method().GetParameters(), p => Class.forType(p.ParameterType));
        /// <summary>
        /// Returns raw classes only, so a parameter such as List&lt;String&gt; comes back as plain
        /// List; Java returns a ParameterizedType, GenericArrayType or TypeVariable where the
        /// declaration is generic.
        /// </summary>
        public Type[] getGenericParameterTypes() => global::System.Array.ConvertAll(method().GetParameters(), p => (Type)Class.forType(p.ParameterType));
        public int getParameterCount() => method().GetParameters().Length;
        public Class[] getExceptionTypes()
        {
            var t = method().GetCustomAttribute<IKVM.Attributes.ThrowsAttribute>();
            return t == null ? new Class[0] : global::System.Array.ConvertAll(t.Classes ?? new string[0], n => Class.forName(n));
        }
        public bool isVarArgs() => (getModifiers() & 0x80) != 0 || method().GetParameters() is var ps && ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(global::System.ParamArrayAttribute));
        /// <summary>
        /// Always false here, while Java reports true for compiler-generated members.
        /// </summary>
        public bool isSynthetic() => false;

        internal object[] convertArgs(object[] args)
        {
            ParameterInfo[] ps = method().GetParameters();
            args ??= new object[0];
            if (args.Length != ps.Length) throw new IllegalArgumentException("wrong number of arguments");
            object[] r = new object[args.Length];
            for (int i = 0; i < args.Length; i++) r[i] = Boxing.unbox(args[i], ps[i].ParameterType);
            return r;
        }

        public override bool equals(object o) => o is Executable e && e.method() == method();
        public override int hashCode() => method().GetHashCode();
    }

    public sealed partial class Method : Executable
    {
        private readonly MethodInfo info;
        internal Method(MethodInfo info) { this.info = info; }
        internal override MethodBase method() => info;
        public MethodInfo getMethodInfo() => info;
        public override string getName() => info.Name;
        public Class getReturnType() => Class.forType(info.ReturnType);
        /// <summary>
        /// Always the raw return class; Java gives a generic Type for a generic return.
        /// </summary>
        public Type getGenericReturnType() => Class.forType(info.ReturnType);
        /// <summary>
        /// isDefault, isBridge and getDefaultValue return fixed values here, whereas Java gives
        /// true for default interface methods and bridge methods, and the element default of an
        /// annotation method.
        /// </summary>
        public bool isDefault() => false;
        public bool isBridge() => false;
        public object getDefaultValue() => null;

        public object invoke(object obj, object[] args, ikvm.@internal.CallerID caller) => invoke(obj, args);
        public object invoke(object obj, params object[] args)
        {
            if (!info.IsStatic)
            {
                if (obj == null) throw new NullPointerException();
                if (!info.DeclaringType.IsInstanceOfType(obj)) throw new IllegalArgumentException("object is not an instance of declaring class");
            }
            object[] a = convertArgs(args);
            try
            {
                return Boxing.box(info.Invoke(info.IsStatic ? null : obj, a), info.ReturnType);
            }
            catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
        }

        public override string toString()
        {
            string ps = string.Join(",", global::System.Array.ConvertAll(info.GetParameters(), p => Class.forType(p.ParameterType).getTypeName()));
            string mods = Modifier.toString(getModifiers());
            return (mods.Length > 0 ? mods + " " : "") + getReturnType().getTypeName() + " " + getDeclaringClass().getTypeName() + "." + info.Name + "(" + ps + ")";
        }
    }

    public sealed partial class Constructor : Executable
    {
        private readonly ConstructorInfo info;
        internal Constructor(ConstructorInfo info) { this.info = info; }
        internal override MethodBase method() => info;
        public override string getName() => getDeclaringClass().getName();

        public object newInstance(object[] args, ikvm.@internal.CallerID caller) => newInstance(args);
        public object newInstance(params object[] args)
        {
            if (info.DeclaringType.IsAbstract) throw new InstantiationException(getName());
            object[] a = convertArgs(args);
            try { return info.Invoke(a); }
            catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
            catch (global::System.ArgumentException e) { throw new IllegalArgumentException(e.Message); }
        }

        public override string toString()
        {
            string ps = string.Join(",", global::System.Array.ConvertAll(info.GetParameters(), p => Class.forType(p.ParameterType).getTypeName()));
            string mods = Modifier.toString(getModifiers());
            return (mods.Length > 0 ? mods + " " : "") + getName() + "(" + ps + ")";
        }
    }

    public sealed partial class Field : AccessibleObject, Member
    {
        private readonly FieldInfo info;
        internal Field(FieldInfo info) { this.info = info; }
        internal override MemberInfo member() => info;
        public FieldInfo getFieldInfo() => info;
        public Class getDeclaringClass() => Class.forType(info.DeclaringType);
        public string getName() => info.Name;
        public int getModifiers() => Modifier.of(info);
        public Class getType() => Class.forType(info.FieldType);
        // The generic type from the field's IKVM Signature attribute (List<String> ...); a plain Class when it has none.
        public Type getGenericType()
        {
            string sig = info.GetCustomAttribute<IKVM.Attributes.SignatureAttribute>(false)?.Signature;
            if (sig != null && (sig.StartsWith("L") || sig.StartsWith("[")))
            {
                int i = 0;
                Type t = GenericSignature.parse(sig, ref i, sig.StartsWith("L") ? info.FieldType : null);
                if ((t is ParameterizedType p && global::System.Array.IndexOf(p.getActualTypeArguments(), null) < 0) || t is GenericArrayType) return t;
            }
            return Class.forType(info.FieldType);
        }
        public bool isEnumConstant() => info.IsStatic && info.FieldType == info.DeclaringType && typeof(Enum).IsAssignableFrom(info.FieldType);
        public bool isSynthetic() => false;

        private object target(object obj)
        {
            if (info.IsStatic) return null;
            if (obj == null) throw new NullPointerException();
            if (!info.DeclaringType.IsInstanceOfType(obj)) throw new IllegalArgumentException("Can not get field " + info.Name + " on " + obj.GetType().FullName);
            return obj;
        }

        public object get(object obj) => Boxing.box(info.GetValue(target(obj)), info.FieldType);
        public object get(object obj, ikvm.@internal.CallerID caller) => get(obj);
        public void set(object obj, object value)
        {
            if (info.IsLiteral || (info.IsInitOnly && !isAccessible())) throw new IllegalAccessException("Can not set final field " + info.Name);
            info.SetValue(target(obj), Boxing.unbox(value, info.FieldType));
        }
        public void set(object obj, object value, ikvm.@internal.CallerID caller) => set(obj, value);
        /// <summary>
        /// Convert.ToInt32 also accepts and narrows long, double or float fields, rounding doubles;
        /// Java's getInt throws IllegalArgumentException for any field type wider than int.
        /// </summary>
        public int getInt(object obj) => global::System.Convert.ToInt32(info.GetValue(target(obj)));
        public long getLong(object obj) => global::System.Convert.ToInt64(info.GetValue(target(obj)));
        public bool getBoolean(object obj) => (bool)info.GetValue(target(obj));
        public double getDouble(object obj) => global::System.Convert.ToDouble(info.GetValue(target(obj)));
        public float getFloat(object obj) => global::System.Convert.ToSingle(info.GetValue(target(obj)));
        public void setInt(object obj, int v) => set(obj, Integer.valueOf(v));
        public void setLong(object obj, long v) => set(obj, Long.valueOf(v));
        public void setBoolean(object obj, bool v) => set(obj, Boolean.valueOf(v));
        public void setDouble(object obj, double v) => set(obj, Double.valueOf(v));
        public int getInt(object obj, ikvm.@internal.CallerID caller) => getInt(obj);
        public bool getBoolean(object obj, ikvm.@internal.CallerID caller) => getBoolean(obj);
        public void setInt(object obj, int v, ikvm.@internal.CallerID caller) => setInt(obj, v);
        public void setBoolean(object obj, bool v, ikvm.@internal.CallerID caller) => setBoolean(obj, v);

        public override bool equals(object o) => o is Field f && f.info == info;
        public override int hashCode() => info.GetHashCode();
        public override string toString()
        {
            string mods = Modifier.toString(getModifiers());
            return (mods.Length > 0 ? mods + " " : "") + getType().getTypeName() + " " + getDeclaringClass().getTypeName() + "." + info.Name;
        }
    }

    // Java boxes (Integer, Boolean…) to .NET primitives for parameters, and back for results.
    internal static class Boxing
    {
        internal static object unbox(object v, global::System.Type t)
        {
            if (v == null)
            {
                if (t.IsValueType && Nullable.GetUnderlyingType(t) == null) throw new IllegalArgumentException("null for primitive " + t.Name);
                return null;
            }
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsPrimitive)
            {
                // Any Number is narrowed to the parameter type, so a Long or Double argument for
                // an int parameter is silently truncated; Java accepts only widening conversions
                // and throws IllegalArgumentException otherwise, and it also widens Character to
                // long, float and double, which this switch rejects.
                object raw = v switch
                {
                    Number n when t == typeof(int) => n.intValue(),
                    Number n when t == typeof(long) => n.longValue(),
                    Number n when t == typeof(double) => n.doubleValue(),
                    Number n when t == typeof(float) => n.floatValue(),
                    Number n when t == typeof(short) => n.shortValue(),
                    Number n when t == typeof(byte) => n.byteValue(),
                    Boolean b when t == typeof(bool) => b.booleanValue(),
                    Character c when t == typeof(char) => c.charValue(),
                    Character c when t == typeof(int) => (int)c.charValue(),
                    _ => null
                };
                if (raw != null) return raw;
                throw new IllegalArgumentException("argument type mismatch");
            }
            if (t.IsEnum && v is Number num) return global::System.Enum.ToObject(t, num.longValue());
            throw new IllegalArgumentException("argument type mismatch");
        }

        internal static object box(object v, global::System.Type t) => v switch
        {
            null => null,
            int i => Integer.valueOf(i),
            long l => Long.valueOf(l),
            double d => Double.valueOf(d),
            float f => Float.valueOf(f),
            bool b => Boolean.valueOf(b),
            char c => Character.valueOf(c),
            short s => Short.valueOf(s),
            byte b => Byte.valueOf(b),
            sbyte b => Byte.valueOf((byte)b),
            _ => v
        };

        private static class Nullable
        {
            internal static global::System.Type GetUnderlyingType(global::System.Type t) => global::System.Nullable.GetUnderlyingType(t);
        }
    }

    public partial class Modifier : Object
    {
        public const int PUBLIC = 0x1, PRIVATE = 0x2, PROTECTED = 0x4, STATIC = 0x8, FINAL = 0x10, SYNCHRONIZED = 0x20, VOLATILE = 0x40,
            TRANSIENT = 0x80, NATIVE = 0x100, INTERFACE = 0x200, ABSTRACT = 0x400, STRICT = 0x800;

        public static bool isPublic(int m) => (m & PUBLIC) != 0;
        public static bool isPrivate(int m) => (m & PRIVATE) != 0;
        public static bool isProtected(int m) => (m & PROTECTED) != 0;
        public static bool isStatic(int m) => (m & STATIC) != 0;
        public static bool isFinal(int m) => (m & FINAL) != 0;
        public static bool isSynchronized(int m) => (m & SYNCHRONIZED) != 0;
        public static bool isVolatile(int m) => (m & VOLATILE) != 0;
        public static bool isTransient(int m) => (m & TRANSIENT) != 0;
        public static bool isNative(int m) => (m & NATIVE) != 0;
        public static bool isInterface(int m) => (m & INTERFACE) != 0;
        public static bool isAbstract(int m) => (m & ABSTRACT) != 0;
        public static bool isStrict(int m) => (m & STRICT) != 0;

        public static string toString(int m)
        {
            var parts = new global::System.Collections.Generic.List<string>();
            if (isPublic(m)) parts.Add("public");
            if (isProtected(m)) parts.Add("protected");
            if (isPrivate(m)) parts.Add("private");
            if (isAbstract(m)) parts.Add("abstract");
            if (isStatic(m)) parts.Add("static");
            if (isFinal(m)) parts.Add("final");
            if (isTransient(m)) parts.Add("transient");
            if (isVolatile(m)) parts.Add("volatile");
            if (isSynchronized(m)) parts.Add("synchronized");
            if (isNative(m)) parts.Add("native");
            if (isStrict(m)) parts.Add("strictfp");
            if (isInterface(m)) parts.Add("interface");
            return string.Join(" ", parts);
        }

        // Java modifiers of a .NET member: the IKVM Modifiers attribute where present, else read off the member.
        internal static int of(MemberInfo m)
        {
            var attr = m.GetCustomAttribute<IKVM.Attributes.ModifiersAttribute>();
            if (attr != null) return (int)attr.Modifiers & 0xfff;
            int r = 0;
            switch (m)
            {
                case MethodBase mb:
                    r |= mb.IsPublic ? PUBLIC : mb.IsPrivate ? PRIVATE : mb.IsFamily || mb.IsFamilyOrAssembly ? PROTECTED : 0;
                    if (mb.IsStatic) r |= STATIC;
                    if (mb.IsAbstract) r |= ABSTRACT;
                    if (mb is MethodInfo && !mb.IsVirtual && !mb.IsStatic && !mb.IsConstructor) r |= FINAL;
                    if (mb.IsFinal) r |= FINAL;
                    break;
                case FieldInfo f:
                    r |= f.IsPublic ? PUBLIC : f.IsPrivate ? PRIVATE : f.IsFamily || f.IsFamilyOrAssembly ? PROTECTED : 0;
                    if (f.IsStatic) r |= STATIC;
                    if (f.IsInitOnly || f.IsLiteral) r |= FINAL;
                    if (f.IsNotSerialized) r |= TRANSIENT;
                    break;
                case global::System.Type t:
                    r |= t.IsPublic || t.IsNestedPublic ? PUBLIC : t.IsNestedPrivate ? PRIVATE : t.IsNestedFamily ? PROTECTED : 0;
                    if (t.IsInterface) r |= INTERFACE | ABSTRACT;
                    else if (t.IsAbstract && t.IsSealed) r |= STATIC | FINAL;
                    else if (t.IsAbstract) r |= ABSTRACT;
                    else if (t.IsSealed) r |= FINAL;
                    if (t.IsNested && !t.IsInterface && t.IsSealed && t.IsAbstract) r |= STATIC;
                    break;
            }
            return r;
        }
    }

    public partial class InvocationTargetException : ReflectiveOperationException
    {
        private readonly global::System.Exception target;
        public InvocationTargetException() { }
        public InvocationTargetException(global::System.Exception target) : base((string)null, target) { this.target = target; }
        public InvocationTargetException(global::System.Exception target, string s) : base(s, target) { this.target = target; }
        public global::System.Exception getTargetException() => target;
        public override global::System.Exception getCause() => target;
    }

    public partial class UndeclaredThrowableException : RuntimeException
    {
        public UndeclaredThrowableException(global::System.Exception undeclared) : base((string)null, undeclared) { }
        public UndeclaredThrowableException(global::System.Exception undeclared, string s) : base(s, undeclared) { }
        public global::System.Exception getUndeclaredThrowable() => getCause();
    }

    public sealed partial class Array
    {
        private Array() { }
        public static object newInstance(Class componentType, int length)
        {
            if (length < 0) throw new NegativeArraySizeException(length.ToString());
            return global::System.Array.CreateInstance(componentType.getType(), length);
        }
        public static object newInstance(Class componentType, params int[] dimensions)
        {
            global::System.Type t = componentType.getType();
            if (dimensions.Length == 1) return newInstance(componentType, dimensions[0]);
            for (int i = 1; i < dimensions.Length; i++) t = t.MakeArrayType();
            // An empty dimensions array reaches dimensions[0] here and fails with the .NET index
            // error, where Java throws IllegalArgumentException.
            global::System.Array a = global::System.Array.CreateInstance(t, dimensions[0]);
            int[] rest = new int[dimensions.Length - 1];
            global::System.Array.Copy(dimensions, 1, rest, 0, rest.Length);
            for (int i = 0; i < dimensions[0]; i++) a.SetValue(newInstance(componentType, rest), i);
            return a;
        }
        private static global::System.Array arr(object a) => a as global::System.Array ?? (a == null ? throw new NullPointerException() : throw new IllegalArgumentException("Argument is not an array"));
        private static void check(global::System.Array a, int i)
        {
            if ((uint)i >= (uint)a.Length) throw new ArrayIndexOutOfBoundsException(i);
        }
        public static int getLength(object array) => arr(array).Length;
        public static object get(object array, int index)
        {
            global::System.Array a = arr(array);
            check(a, index);
            return Boxing.box(a.GetValue(index), a.GetType().GetElementType());
        }
        public static void set(object array, int index, object value)
        {
            global::System.Array a = arr(array);
            check(a, index);
            a.SetValue(Boxing.unbox(value, a.GetType().GetElementType()), index);
        }
        /// <summary>
        /// These accessors skip the bounds check that get and set make, so a bad index gives the
        /// .NET IndexOutOfRangeException rather than ArrayIndexOutOfBoundsException.
        /// </summary>
        public static int getInt(object array, int index) => global::System.Convert.ToInt32(arr(array).GetValue(index));
        public static long getLong(object array, int index) => global::System.Convert.ToInt64(arr(array).GetValue(index));
        public static double getDouble(object array, int index) => global::System.Convert.ToDouble(arr(array).GetValue(index));
        public static bool getBoolean(object array, int index) => (bool)arr(array).GetValue(index);
        public static void setInt(object array, int index, int v) => arr(array).SetValue(v, index);
        public static void setDouble(object array, int index, double v) => arr(array).SetValue(v, index);
    }

    // Java dynamic proxies over .NET's DispatchProxy: every interface call goes to the handler with its java.lang.reflect.Method.
    public partial class Proxy : Object
    {
        protected InvocationHandler h;
        protected Proxy(InvocationHandler h) { this.h = h; }

        public static object newProxyInstance(ClassLoader loader, Class[] interfaces, InvocationHandler h)
        {
            if (h == null) throw new NullPointerException();
            // Java accepts many interfaces in one proxy and uses the class loader; this stub takes
            // exactly one interface and ignores loader.
            if (interfaces.Length != 1) throw new IllegalArgumentException("only single-interface proxies are supported");
            object p = DispatchProxy.Create(interfaces[0].getType(), typeof(Dispatcher));
            ((Dispatcher)p).handler = h;
            return p;
        }
        public static object newProxyInstance(ClassLoader loader, Class[] interfaces, InvocationHandler h, ikvm.@internal.CallerID caller) => newProxyInstance(loader, interfaces, h);
        public static bool isProxyClass(Class c) => typeof(Dispatcher).IsAssignableFrom(c.getType());
        public static InvocationHandler getInvocationHandler(object proxy) =>
            proxy is Dispatcher d ? d.handler : throw new IllegalArgumentException("not a proxy instance");

        public class Dispatcher : DispatchProxy
        {
            internal InvocationHandler handler;
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                object[] boxed = args == null || args.Length == 0 ? null : global::System.Array.ConvertAll(args, a => Boxing.box(a, null));
                object r;
                try { r = handler.invoke(this, new Method(targetMethod), boxed); }
                catch (RuntimeException) { throw; }
                catch (Error) { throw; }
                catch (global::System.Exception e) when (e is Throwable && !declares(targetMethod, e)) { throw new UndeclaredThrowableException(e); }
                // A null result for a primitive return type gives IllegalArgumentException here,
                // and a result of the wrong type likewise; Java throws NullPointerException and
                // ClassCastException in those cases.
                return targetMethod.ReturnType == typeof(void) ? null : Boxing.unbox(r, targetMethod.ReturnType);
            }
            /// <summary>
            /// Always true, so a checked exception that the interface method does not declare is
            /// rethrown as is; Java wraps it in UndeclaredThrowableException.
            /// </summary>
            private static bool declares(MethodInfo m, global::System.Exception e) => true;
        }
    }
}
