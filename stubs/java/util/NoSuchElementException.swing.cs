// Stand-in for java.util.NoSuchElementException (minimum for the swing group).
namespace java.util
{
    public partial class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }
}
