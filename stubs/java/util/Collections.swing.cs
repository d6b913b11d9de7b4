// Stand-in for java.util.Vector, Date and Hashtable members the swing group needs (minimum, dropped at merge).
namespace java.util
{
    public partial class Vector : java.lang.Object
    {
        public virtual int size() => 0;
        public virtual object get(int index) => null;
    }

    public partial class Date : java.lang.Object
    {
        public Date() { }
        public Date(long date) { }
        public virtual long getTime() => 0;
    }
}
