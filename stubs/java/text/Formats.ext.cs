// Stand-in for java.text.NumberFormat/DateFormat (ext group's minimum until their owner's versions land).
namespace java.text
{
    public abstract partial class Format : java.lang.Object { }
    public abstract partial class NumberFormat : Format { }
    public abstract partial class DateFormat : Format { }
}
