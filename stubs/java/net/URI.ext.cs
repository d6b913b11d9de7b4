// Stand-in for java.net.URI (ext group's minimum until the net group's version lands).
namespace java.net
{
    public partial class URI : java.lang.Object { }
}
