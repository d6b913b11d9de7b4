// Stand-in for java.util.Map: the type name java.sql needs until the util group's Map lands.
namespace java.util
{
    public partial interface Map { }
}
