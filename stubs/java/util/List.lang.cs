// Stand-in piece (lang group) for java.util.List until the util group's lands: what ProcessBuilder reads.
namespace java.util
{
    public partial interface List
    {
        int size();
        object get(int index);
    }
}
