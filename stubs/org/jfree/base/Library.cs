// Stand-in for JCommon's library descriptions (org.jfree.base.Library, org.jfree.JCommon).
namespace org.jfree.@base
{
    public partial class Library : java.lang.Object
    {
        private readonly string name, version, licenceName, info;
        public Library(string name, string version, string licence, string info) { this.name = name; this.version = version; licenceName = licence; this.info = info; }
        public virtual string getName() => name;
        public virtual string getVersion() => version;
        public virtual string getLicenceName() => licenceName;
        public virtual string getInfo() => info;
        public override string toString() => name + " " + version;
    }
}

namespace org.jfree
{
    public sealed partial class JCommon : java.lang.Object
    {
        public static readonly @base.Library INFO = new("JCommon", "1.0.16", "LGPL", "http://www.jfree.org/jcommon/");
        private JCommon() { }
    }
}
