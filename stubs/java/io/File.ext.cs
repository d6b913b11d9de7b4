// Stand-in for java.io.File (ext group's minimum until the io group's version lands).
namespace java.io
{
    public partial class File : java.lang.Object
    {
        private readonly string path;
        public File(string pathname) { path = pathname; }
        public virtual string getPath() => path;
        public virtual string getName() => global::System.IO.Path.GetFileName(path);
    }
}
