// Stand-in for java.net.URL (minimum for the awt group).
namespace java.net
{
    public partial class URL : java.lang.Object { }
}

namespace java.net
{
    public partial class URI : java.lang.Object { }
}
