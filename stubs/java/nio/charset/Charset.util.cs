// Stand-in for java.nio.charset.Charset as far as java.util.zip names it until its owner's lands.
namespace java.nio.charset
{
    public abstract partial class Charset : java.lang.Object { }
}
