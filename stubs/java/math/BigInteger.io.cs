// Stand-in for java.math.BigInteger: the minimum the io group's certificates need until the lang group's BigInteger lands.
namespace java.math
{
    public partial class BigInteger : java.lang.Number
    {
        private readonly global::System.Numerics.BigInteger v;
        public BigInteger(string val, int radix)
        {
            v = 0;
            foreach (char c in val) v = v * radix + global::System.Convert.ToInt32(c.ToString(), radix);
        }
        public override int intValue() => (int)(v & uint.MaxValue);
        public override long longValue() => (long)(ulong)(v & ulong.MaxValue);
        public override float floatValue() => (float)v;
        public override double doubleValue() => (double)v;
        public override string toString() => v.ToString();
    }
}
