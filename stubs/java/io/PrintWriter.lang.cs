// Stand-in piece (lang group) for java.io.PrintWriter until the io group's lands: what printStackTrace writes to.
namespace java.io
{
    public partial class PrintWriter
    {
        public virtual void print(string s) => throw new global::System.NotImplementedException("java.io.PrintWriter comes with the io group");
    }
}
