// Stand-in for java.util.NoSuchElementException: the minimum java.sql needs until the util group's lands.
namespace java.util
{
    public partial class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }
}
