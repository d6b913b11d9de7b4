// Stand-in for java.util.Map: the minimum the io group's java.text needs until the util group's Map lands.
namespace java.util
{
    public partial interface Map
    {
        object get(object key);
        Set keySet();
    }
    public partial interface Set : Collection { }
    public partial interface Collection : java.lang.Iterable { }
}
