// Stand-in for java.net.URL (minimum for the swing group).
namespace java.net
{
    public sealed partial class URL : java.lang.Object { }
}
