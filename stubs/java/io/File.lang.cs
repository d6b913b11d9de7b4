// Stand-in piece (lang group) for java.io.File until the io group's lands: what ProcessBuilder uses.
namespace java.io
{
    public partial class File : java.lang.Object
    {
        private readonly string langPath;
        public File(string pathname) { langPath = pathname; }
        public virtual string getPath() => langPath;
    }
}
