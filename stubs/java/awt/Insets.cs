// Stand-in for java.awt.Insets.
namespace java.awt
{
    public partial class Insets : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public int top, left, bottom, right;
        public Insets(int top, int left, int bottom, int right) { set(top, left, bottom, right); }
        public virtual void set(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
        public override bool equals(object obj) => obj is Insets i && i.top == top && i.left == left && i.bottom == bottom && i.right == right;
        public override int hashCode()
        {
            int sum1 = left + bottom, sum2 = right + top;
            int val1 = sum1 * (sum1 + 1) / 2 + left, val2 = sum2 * (sum2 + 1) / 2 + top, sum3 = val1 + val2;
            return sum3 * (sum3 + 1) / 2 + val2;
        }
        public override string toString() => getClass().getName() + "[top=" + top + ",left=" + left + ",bottom=" + bottom + ",right=" + right + "]";
        public override object clone() => MemberwiseClone();
    }
}
