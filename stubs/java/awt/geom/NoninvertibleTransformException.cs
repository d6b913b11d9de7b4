// Stand-in for java.awt.geom.NoninvertibleTransformException.
namespace java.awt.geom
{
    public partial class NoninvertibleTransformException : java.lang.Exception
    {
        public NoninvertibleTransformException(string s) : base(s) { }
    }
}
