// Stand-in for java.awt.AWTError.
namespace java.awt
{
    public partial class AWTError : java.lang.Error
    {
        public AWTError(string msg) : base(msg) { }
    }
}
