// Stand-in for the IKVM runtime's JNI entry type (IKVM.Runtime.JNI): only named by `using` aliases in the product.
namespace IKVM.Runtime
{
    public static class JNI { }
}
