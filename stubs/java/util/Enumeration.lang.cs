// Stand-in piece (lang group) for java.util.Enumeration until the util group's lands: what ClassLoader.getResources returns.
namespace java.util
{
    public partial interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
