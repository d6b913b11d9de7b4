// Stand-in for java.lang.invoke as far as the product's invokedynamic sites use it: method handles over .NET reflection,
// method types, lookups, call sites, and LambdaMetafactory building functional-interface instances through DispatchProxy.
using global::System.Linq;
using global::System.Reflection;

namespace java.lang.invoke
{
    public sealed partial class MethodType : Object
    {
        private readonly Class rtype;
        private readonly Class[] ptypes;

        private MethodType(Class rtype, Class[] ptypes) { this.rtype = rtype; this.ptypes = ptypes; }

        public static MethodType methodType(Class rtype) => new MethodType(rtype, new Class[0]);
        public static MethodType methodType(Class rtype, Class ptype0) => new MethodType(rtype, new[] { ptype0 });
        public static MethodType methodType(Class rtype, Class[] ptypes) => new MethodType(rtype, (Class[])ptypes.Clone());
        public static MethodType methodType(Class rtype, Class ptype0, params Class[] ptypes) => new MethodType(rtype, new[] { ptype0 }.Concat(ptypes).ToArray());
        internal static MethodType of(global::System.Type rtype, global::System.Type[] ptypes) =>
            new MethodType(Class.forType(rtype), ptypes.Select(t => Class.forType(t)).ToArray());

        public Class returnType() => rtype;
        public Class[] parameterArray() => (Class[])ptypes.Clone();
        public int parameterCount() => ptypes.Length;
        public Class parameterType(int i) => ptypes[i];
        public override bool equals(object o) => o is MethodType m && m.rtype == rtype && m.ptypes.SequenceEqual(ptypes);
        public override int hashCode() => ptypes.Aggregate(31 + rtype.hashCode(), (h, p) => 31 * h + p.hashCode());
        public override string toString() => "(" + string.Join(",", ptypes.Select(p => p.getSimpleName())) + ")" + rtype.getSimpleName();
    }

    public abstract partial class MethodHandle : Object
    {
        private readonly MethodType mtype;
        protected MethodHandle(MethodType type) { mtype = type; }
        public MethodType type() => mtype;

        // Arguments and result are plain .NET values (the delegates at the call sites are typed).
        internal abstract object invokeRaw(object[] args);

        public object invokeWithArguments(params object[] arguments) => invokeRaw(arguments ?? new object[0]);
        public object invokeWithArguments(java.util.List arguments)
        {
            object[] a = new object[arguments.size()];
            for (int i = 0; i < a.Length; i++) a[i] = arguments.get(i);
            return invokeRaw(a);
        }
        public object invoke(params object[] args) => invokeRaw(args);
        /// <summary>
        /// Both invoke and invokeExact pass the arguments straight through, with no type check or
        /// conversion. In Java, invokeExact throws WrongMethodTypeException on any mismatch, and
        /// invoke adapts arguments to the handle's type.
        /// </summary>
        public object invokeExact(params object[] args) => invokeRaw(args);
        /// <summary>
        /// No check is made that the handle has a first reference parameter or that x fits it.
        /// Java's bindTo throws IllegalArgumentException or ClassCastException in those cases.
        /// </summary>
        public MethodHandle bindTo(object x) => new Bound(this, x);

        private sealed class Bound : MethodHandle
        {
            private readonly MethodHandle target;
            private readonly object receiver;
            internal Bound(MethodHandle target, object receiver) : base(MethodType.methodType(target.type().returnType(), target.type().parameterArray().Skip(1).ToArray()))
            {
                this.target = target;
                this.receiver = receiver;
            }
            internal override object invokeRaw(object[] args) => target.invokeRaw(new[] { receiver }.Concat(args).ToArray());
        }
    }

    // A handle on a .NET method or constructor; the kind is the JVM's reference kind (5 virtual, 6 static, 7 special, 8 new, 9 interface).
    internal sealed class ReflectiveMethodHandle : MethodHandle
    {
        private readonly MethodBase method;
        private readonly int kind;

        internal ReflectiveMethodHandle(MethodBase method, int kind) : base(typeOf(method, kind))
        {
            this.method = method;
            this.kind = kind;
        }

        private static MethodType typeOf(MethodBase m, int kind)
        {
            var ps = m.GetParameters().Select(p => p.ParameterType);
            if (!m.IsStatic && !(m is ConstructorInfo)) ps = new[] { m.DeclaringType }.Concat(ps);
            global::System.Type r = m is MethodInfo mi ? mi.ReturnType : m.DeclaringType;
            return MethodType.of(r, ps.ToArray());
        }

        internal override object invokeRaw(object[] args)
        {
            try
            {
                if (method is ConstructorInfo c) return c.Invoke(args);
                if (method.IsStatic) return method.Invoke(null, args);
                if (args.Length == 0 || args[0] == null) throw new NullPointerException();
                return method.Invoke(args[0], args.Skip(1).ToArray());
            }
            catch (TargetInvocationException e)
            {
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public sealed partial class MethodHandles
    {
        private MethodHandles() { }
        /// <summary>
        /// The lookup class here is null, so lookupClass() reports Object. Java's lookup() uses the
        /// calling class.
        /// </summary>
        public static Lookup lookup() => new Lookup(null);
        public static Lookup lookup(ikvm.@internal.CallerID caller) => new Lookup(caller?.getCallerClass());
        public static Lookup publicLookup() => new Lookup(null);

        public sealed partial class Lookup : Object
        {
            private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            private readonly Class lookupCls;
            internal Lookup(Class lookupClass) { lookupCls = lookupClass; }
            public Class lookupClass() => lookupCls ?? Class.forType(typeof(object));

            private static global::System.Type[] types(MethodType t) => t.parameterArray().Select(c => c.getType()).ToArray();

            public MethodHandle findStatic(Class refc, string name, MethodType type)
            {
                // The search includes non-public members, so there is no access check, and only
                // parameter types are matched. Java checks access against the lookup class and
                // also requires the return type to match.
                MethodInfo m = refc.getType().GetMethod(name, All & ~BindingFlags.Instance, null, types(type), null);
                return m == null ? throw new NoSuchMethodException(refc.getName() + "." + name + type) : new ReflectiveMethodHandle(m, 6);
            }
            public MethodHandle findVirtual(Class refc, string name, MethodType type)
            {
                MethodInfo m = refc.getType().GetMethod(name, All & ~BindingFlags.Static, null, types(type), null);
                return m == null ? throw new NoSuchMethodException(refc.getName() + "." + name + type) : new ReflectiveMethodHandle(m, 5);
            }
            public MethodHandle findConstructor(Class refc, MethodType type)
            {
                ConstructorInfo c = refc.getType().GetConstructor(All & ~BindingFlags.Static, null, types(type), null);
                return c == null ? throw new NoSuchMethodException(refc.getName() + ".<init>" + type) : new ReflectiveMethodHandle(c, 8);
            }
            public MethodHandle unreflect(reflect.Method m) => new ReflectiveMethodHandle(m.getMethodInfo(), m.getMethodInfo().IsStatic ? 6 : 5);
        }
    }

    public abstract partial class CallSite : Object
    {
        protected MethodHandle target;
        internal CallSite(MethodHandle target) { this.target = target; }
        public virtual MethodHandle getTarget() => target;
        public virtual void setTarget(MethodHandle newTarget) { target = newTarget; }
        public MethodType type() => target.type();
        /// <summary>
        /// This returns the current target, so a later setTarget on a MutableCallSite is not seen
        /// through it. In Java, the dynamic invoker always follows the site's current target.
        /// </summary>
        public MethodHandle dynamicInvoker() => target;
    }

    public partial class ConstantCallSite : CallSite
    {
        public ConstantCallSite(MethodHandle target) : base(target ?? throw new NullPointerException()) { }
        public sealed override void setTarget(MethodHandle newTarget) => throw new UnsupportedOperationException();
    }

    public partial class MutableCallSite : CallSite
    {
        public MutableCallSite(MethodHandle target) : base(target) { }
    }

    public partial class LambdaConversionException : Exception
    {
        public LambdaConversionException(string message) : base(message) { }
    }

    public sealed partial class LambdaMetafactory
    {
        public const int FLAG_SERIALIZABLE = 1, FLAG_MARKERS = 2, FLAG_BRIDGES = 4;
        private LambdaMetafactory() { }

        // The call site's target takes the captured values and returns an instance of the functional interface whose
        // method `name` calls the implementation with the captured values followed by the call's own arguments.
        public static CallSite metafactory(MethodHandles.Lookup caller, string invokedName, MethodType invokedType, MethodType samMethodType, MethodHandle implMethod, MethodType instantiatedMethodType)
        {
            global::System.Type iface = invokedType.returnType().getType();
            if (!iface.IsInterface) throw new LambdaConversionException(iface.FullName + " is not an interface");
            return new ConstantCallSite(new LambdaFactory(invokedType, iface, invokedName, implMethod));
        }

        /// <summary>
        /// Only the first three extra arguments are used here. The flags, marker interfaces,
        /// bridges and serializability that Java's altMetafactory reads from the remaining
        /// arguments are ignored.
        /// </summary>
        public static CallSite altMetafactory(MethodHandles.Lookup caller, string invokedName, MethodType invokedType, params object[] args) =>
            metafactory(caller, invokedName, invokedType, (MethodType)args[0], (MethodHandle)args[1], (MethodType)args[2]);

        private sealed class LambdaFactory : MethodHandle
        {
            private readonly global::System.Type iface;
            private readonly string name;
            private readonly MethodHandle impl;
            internal LambdaFactory(MethodType type, global::System.Type iface, string name, MethodHandle impl) : base(type)
            {
                this.iface = iface;
                this.name = name;
                this.impl = impl;
            }
            internal override object invokeRaw(object[] captured)
            {
                object proxy = DispatchProxy.Create(iface, typeof(LambdaProxy));
                ((LambdaProxy)proxy).init(name, impl, captured);
                return proxy;
            }
        }
    }

    public class LambdaProxy : DispatchProxy
    {
        private string name;
        private MethodHandle impl;
        private object[] captured;

        internal void init(string name, MethodHandle impl, object[] captured)
        {
            this.name = name;
            this.impl = impl;
            this.captured = captured;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            string called = targetMethod.Name;
            if (targetMethod.DeclaringType == typeof(global::System.IDisposable) && called == "Dispose") called = "close";
            if (called == name) return impl.invokeRaw(captured.Concat(args ?? new object[0]).ToArray());
            switch (called)
            {
                case "Equals": case "equals": return ReferenceEquals(this, args[0]);
                case "GetHashCode": case "hashCode": return global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
                case "ToString": case "toString": return GetType().FullName + "@" + global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this).ToString("x");
            }
            throw new AbstractMethodError(targetMethod.DeclaringType.FullName + "." + targetMethod.Name);
        }
    }
}

namespace java.lang
{
    public partial class BootstrapMethodError : LinkageError
    {
        public BootstrapMethodError() { }
        public BootstrapMethodError(string s) : base(s) { }
        public BootstrapMethodError(string s, global::System.Exception cause) : base(s, cause) { }
        public BootstrapMethodError(global::System.Exception cause) : base(cause == null ? null : Throwable.instancehelper_toString(cause), cause) { }
    }
}
