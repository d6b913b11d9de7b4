// Stand-in for java.util.NoSuchElementException until the util group's lands.
namespace java.util
{
    public partial class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string s) : base(s) { }
    }
}
