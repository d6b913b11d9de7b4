// Stand-in for java.net.URL (ext group's minimum until the net group's version lands).
namespace java.net
{
    public partial class URL : java.lang.Object { }
}
