// Stand-in for java.util.HashMap (ext group's minimum until the util group's version lands).
namespace java.util
{
    public partial class HashMap : java.lang.Object { }
}
