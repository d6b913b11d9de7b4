// Stand-in for java.net.MalformedURLException (ext group's minimum until the net group's version lands).
namespace java.net
{
    public partial class MalformedURLException : java.io.IOException
    {
        public MalformedURLException(string msg) : base(msg) { }
    }
}
