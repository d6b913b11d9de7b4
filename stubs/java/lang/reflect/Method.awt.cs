// Stand-in for java.lang.reflect.Method (minimum for the awt group: a .NET method seen as a Java method).
namespace java.lang.reflect
{
    public partial class Method : java.lang.Object
    {
        internal readonly global::System.Reflection.MethodInfo awtMethod;
        internal Method(global::System.Reflection.MethodInfo m) { awtMethod = m; }
        public virtual string getName() => awtMethod.Name;
        public virtual java.lang.Class getReturnType() => java.lang.Class.forType(awtMethod.ReturnType);
        public virtual object invoke(object obj, params object[] args)
        {
            try { return awtMethod.Invoke(obj, args); }
            catch (global::System.Reflection.TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
        }
    }
}
