// Stand-in for the IKVM runtime's type and exception helpers (ikvm.runtime.Util).
namespace ikvm.runtime
{
    public static class Util
    {
        public static java.lang.Class getClassFromObject(object o) => java.lang.Object.instancehelper_getClass(o);
        public static java.lang.Class getClassFromTypeHandle(System.RuntimeTypeHandle handle) =>
            java.lang.Class.forType(System.Type.GetTypeFromHandle(handle));
        public static java.lang.Class getClassFromTypeHandle(System.RuntimeTypeHandle handle, int rank)
        {
            System.Type t = System.Type.GetTypeFromHandle(handle);
            for (int i = 0; i < rank; i++) t = t.MakeArrayType();
            return java.lang.Class.forType(t);
        }
        public static System.Type getInstanceTypeFromClass(java.lang.Class c) => c.getType();
        public static System.Exception mapException(System.Exception x) => java.lang.Throwable.__mapImpl(x);
    }
}
