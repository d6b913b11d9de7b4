// Stand-in piece (lang group) for java.util.function.Supplier until the util group's lands: what ThreadLocal.withInitial takes.
namespace java.util.function
{
    public partial interface Supplier
    {
        object get();
    }
}
