// Stand-in for java.util.Calendar: the type name java.sql needs until the util group's Calendar lands.
namespace java.util
{
    public abstract partial class Calendar : java.lang.Object { }
}
