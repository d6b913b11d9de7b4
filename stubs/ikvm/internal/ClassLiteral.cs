// Stand-in for the IKVM runtime's class-literal cache and caller identity (ikvm.internal).
namespace ikvm.@internal
{
    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value => java.lang.Class.forType(typeof(T));
    }

    public abstract class CallerID
    {
        protected CallerID() { }

        public java.lang.Class getCallerClass() => java.lang.Class.forType(GetType().DeclaringType ?? GetType());

        public java.lang.ClassLoader getCallerClassLoader() => java.lang.ClassLoader.getSystemClassLoader();

        public static CallerID create(System.RuntimeTypeHandle handle) => new TypeCallerID(System.Type.GetTypeFromHandle(handle));

        private sealed class TypeCallerID : CallerID
        {
            private readonly System.Type type;
            internal TypeCallerID(System.Type type) { this.type = type; }
        }
    }
}
