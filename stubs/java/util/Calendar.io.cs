// Stand-in for java.util.Calendar: the type java.text.DateFormat's calendar field needs until the util group's Calendar lands.
namespace java.util
{
    public abstract partial class Calendar : java.lang.Object { }
}
