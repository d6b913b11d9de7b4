// Stand-in for java.net.URL: the minimum java.sql needs until its owner's URL lands.
namespace java.net
{
    public partial class URL : java.lang.Object
    {
        private readonly string sqlSpec;
        public URL(string spec) { sqlSpec = spec; }
        public override string toString() => sqlSpec;
    }
}
