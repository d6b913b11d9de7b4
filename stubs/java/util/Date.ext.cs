// Stand-in for java.util.Date (ext group's minimum until the util group's version lands).
namespace java.util
{
    public partial class Date : java.lang.Object { }
}
