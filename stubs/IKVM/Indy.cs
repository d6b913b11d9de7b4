// Stand-in for the IKVM runtime's invokedynamic support: MH/MHV call-site delegates, IndyCallSite, and the
// ByteCodeHelper entries that load method types and handles and link call sites to java.lang.invoke targets.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using java.lang.invoke;

namespace IKVM.Runtime
{
    public delegate TResult MH<TResult>();
    public delegate void MHV();
    public delegate TResult MH<T1, TResult>(T1 t1);
    public delegate void MHV<T1>(T1 t1);
    public delegate TResult MH<T1, T2, TResult>(T1 t1, T2 t2);
    public delegate void MHV<T1, T2>(T1 t1, T2 t2);
    public delegate TResult MH<T1, T2, T3, TResult>(T1 t1, T2 t2, T3 t3);
    public delegate void MHV<T1, T2, T3>(T1 t1, T2 t2, T3 t3);
    public delegate TResult MH<T1, T2, T3, T4, TResult>(T1 t1, T2 t2, T3 t3, T4 t4);
    public delegate void MHV<T1, T2, T3, T4>(T1 t1, T2 t2, T3 t3, T4 t4);
    public delegate TResult MH<T1, T2, T3, T4, T5, TResult>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5);
    public delegate void MHV<T1, T2, T3, T4, T5>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5);
    public delegate TResult MH<T1, T2, T3, T4, T5, T6, TResult>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6);
    public delegate void MHV<T1, T2, T3, T4, T5, T6>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6);
    public delegate TResult MH<T1, T2, T3, T4, T5, T6, T7, TResult>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6, T7 t7);
    public delegate void MHV<T1, T2, T3, T4, T5, T6, T7>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6, T7 t7);
    public delegate TResult MH<T1, T2, T3, T4, T5, T6, T7, T8, TResult>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6, T7 t7, T8 t8);
    public delegate void MHV<T1, T2, T3, T4, T5, T6, T7, T8>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5, T6 t6, T7 t7, T8 t8);

    public sealed class IndyCallSite<T> where T : Delegate
    {
        private volatile T target;
        private IndyCallSite(T bootstrap) { target = bootstrap; }
        public static IndyCallSite<T> CreateBootstrap(T bootstrap) => new IndyCallSite<T>(bootstrap);
        public T GetTarget() => target;
        internal void SetTarget(T t) { target = t; }
    }

    public static partial class ByteCodeHelper
    {
        private static MethodInfo invokeOf(Type delegateType) => delegateType.GetMethod("Invoke");

        public static MethodType LoadMethodType<T>() where T : Delegate
        {
            MethodInfo inv = invokeOf(typeof(T));
            return MethodType.methodType(java.lang.Class.forType(inv.ReturnType), inv.GetParameters().Select(p => java.lang.Class.forType(p.ParameterType)).ToArray());
        }

        // Resolves a method handle constant: kind is the JVM reference kind, sig a Java method descriptor with dotted class names.
        public static MethodHandle DynamicLoadMethodHandle(ref MethodHandle cache, int kind, string clazz, string name, string sig, ikvm.@internal.CallerID callerID)
        {
            MethodHandle h = cache;
            if (h != null) return h;
            Type owner = java.lang.Class.findType(clazz.Replace('/', '.')) ?? throw new java.lang.NoClassDefFoundError(clazz);
            // Only the parameter part of sig is parsed, so the return type plays no part in the
            // match, whereas JVM resolution matches the full descriptor.
            Type[] ps = parseParams(sig);
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase m = null;
            // Field reference kinds 1 to 4 are looked up as methods here, so they do not give the
            // field getter and setter handles the JVM makes for them.
            if (kind == 8)
                m = owner.GetConstructor(all & ~BindingFlags.Static & ~BindingFlags.DeclaredOnly, null, ps, null);
            else
                for (Type t = owner; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(all).FirstOrDefault(x => x.Name == name && x.IsStatic == (kind == 6) && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(ps));
            if (m == null && kind == 9)
                m = owner.GetInterfaces().Concat(new[] { owner }).SelectMany(i => i.GetMethods()).FirstOrDefault(x => x.Name == name && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(ps));
            if (m == null) throw new java.lang.NoSuchMethodError(clazz + "." + name + sig);
            h = new ReflectiveMethodHandle(m, kind);
            System.Threading.Interlocked.CompareExchange(ref cache, h, null);
            return cache;
        }

        private static Type[] parseParams(string sig)
        {
            var r = new System.Collections.Generic.List<Type>();
            int i = sig.IndexOf('(') + 1;
            while (sig[i] != ')') r.Add(parseType(sig, ref i));
            return r.ToArray();
        }

        private static Type parseType(string s, ref int i)
        {
            char c = s[i++];
            switch (c)
            {
                case 'I': return typeof(int);
                case 'J': return typeof(long);
                case 'Z': return typeof(bool);
                case 'D': return typeof(double);
                case 'F': return typeof(float);
                case 'C': return typeof(char);
                case 'B': return typeof(byte);
                case 'S': return typeof(short);
                case 'V': return typeof(void);
                case '[': return parseType(s, ref i).MakeArrayType();
                case 'L':
                    int end = s.IndexOf(';', i);
                    string n = s.Substring(i, end - i).Replace('/', '.');
                    i = end + 1;
                    if (n == "java.lang.Object") return typeof(object);
                    if (n == "java.lang.Throwable") return typeof(Exception);
                    return java.lang.Class.findType(n) ?? throw new java.lang.NoClassDefFoundError(n);
                default: throw new java.lang.IllegalArgumentException("bad descriptor " + s);
            }
        }

        // Points the call site at a delegate that calls the linked CallSite's target; a failed bootstrap is a BootstrapMethodError.
        public static void LinkIndyCallSite<T>(ref IndyCallSite<T> site, CallSite cs, Exception ex) where T : Delegate
        {
            if (cs == null)
            {
                if (ex is java.lang.BootstrapMethodError) throw ex;
                throw new java.lang.BootstrapMethodError("CallSite bootstrap method initialization exception", ex);
            }
            // The target is read once at link time, so a later setTarget on a mutable CallSite is
            // not seen, unlike Java, where the invokedynamic follows the call site's current
            // target.
            site.SetTarget(toDelegate<T>(cs.getTarget()));
        }

        private static T toDelegate<T>(MethodHandle mh) where T : Delegate
        {
            MethodInfo inv = invokeOf(typeof(T));
            ParameterExpression[] ps = inv.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression args = Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object))));
            Expression call = Expression.Call(Expression.Constant(mh), typeof(MethodHandle).GetMethod("invokeWithArguments", new[] { typeof(object[]) }), args);
            Expression body = inv.ReturnType == typeof(void) ? call : Expression.Convert(call, inv.ReturnType);
            return Expression.Lambda<T>(body, ps).Compile();
        }
    }
}
