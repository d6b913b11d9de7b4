// Stand-in for java.io.File as far as java.util.zip needs it until the io group's lands (its path is its toString()).
namespace java.io
{
    public partial class File : java.lang.Object { }
}
