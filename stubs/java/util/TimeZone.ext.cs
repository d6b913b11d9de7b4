// Stand-in for java.util.TimeZone (ext group's minimum until the util group's version lands).
namespace java.util
{
    public abstract partial class TimeZone : java.lang.Object { }
}
