// Stand-in for java.util.Enumeration: the minimum java.sql needs until the util group's lands.
namespace java.util
{
    public partial interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
