// Stand-in for java.util.Enumeration until the util group's lands.
namespace java.util
{
    public partial interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
