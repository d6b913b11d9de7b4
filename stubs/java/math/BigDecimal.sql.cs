// Stand-in for java.math.BigDecimal: the minimum java.sql needs until its owner's BigDecimal lands.
namespace java.math
{
    public partial class BigDecimal : java.lang.Object
    {
        private readonly string sqlText;
        public BigDecimal(string val) { sqlText = val; }
        public override string toString() => sqlText;
    }
}
