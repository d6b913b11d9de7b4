// Stand-in for java.lang.reflect.InvocationTargetException (minimum for the awt group).
namespace java.lang.reflect
{
    public partial class InvocationTargetException : java.lang.Exception
    {
        public InvocationTargetException(global::System.Exception target) : base((string)null, target) { }
    }
}
