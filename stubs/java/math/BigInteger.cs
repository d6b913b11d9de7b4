// Stand-in for java.math.BigInteger over System.Numerics.BigInteger, with Java's two's-complement byte order and radix text.
using java.lang;
using N = global::System.Numerics.BigInteger;

namespace java.math
{
    public partial class BigInteger : Number, Comparable
    {
        public static readonly BigInteger ZERO = new BigInteger(N.Zero), ONE = new BigInteger(N.One), TWO = new BigInteger(new N(2)), TEN = new BigInteger(new N(10));
        internal readonly N value;

        internal BigInteger(N value) { this.value = value; }
        public BigInteger(byte[] val)
        {
            if (val.Length == 0) throw new NumberFormatException("Zero length BigInteger");
            value = new N(val, isUnsigned: false, isBigEndian: true);
        }
        public BigInteger(int signum, byte[] magnitude)
        {
            if (signum < -1 || signum > 1) throw new NumberFormatException("Invalid signum value");
            N m = new N(magnitude, isUnsigned: true, isBigEndian: true);
            if (signum == 0 && !m.IsZero) throw new NumberFormatException("signum-magnitude mismatch");
            value = signum < 0 ? -m : m;
        }
        public BigInteger(string val) : this(val, 10) { }
        public BigInteger(string val, int radix) { value = parse(val, radix); }

        internal static N parse(string s, int radix)
        {
            if (s == null) throw new NullPointerException();
            if (radix < Character.MIN_RADIX || radix > Character.MAX_RADIX) throw new NumberFormatException("Radix out of range");
            int i = 0;
            bool neg = false;
            if (s.Length > 0 && (s[0] == '-' || s[0] == '+')) { neg = s[0] == '-'; i = 1; }
            if (i >= s.Length) throw new NumberFormatException("Zero length BigInteger");
            N r = N.Zero;
            for (; i < s.Length; i++)
            {
                int d = Character.digit(s[i], radix);
                if (d < 0) throw new NumberFormatException("For input string: \"" + s + "\"" + (radix != 10 ? " under radix " + radix : ""));
                r = r * radix + d;
            }
            return neg ? -r : r;
        }

        internal static BigInteger of(N v) => v.IsZero ? ZERO : v.IsOne ? ONE : new BigInteger(v);
        public static BigInteger valueOf(long val) => of(new N(val));

        public BigInteger add(BigInteger v) => of(value + v.value);
        public BigInteger subtract(BigInteger v) => of(value - v.value);
        public BigInteger multiply(BigInteger v) => of(value * v.value);
        public BigInteger divide(BigInteger v) { checkZero(v); return of(N.Divide(value, v.value)); }
        public BigInteger remainder(BigInteger v) { checkZero(v); return of(N.Remainder(value, v.value)); }
        public BigInteger[] divideAndRemainder(BigInteger v) { checkZero(v); N q = N.DivRem(value, v.value, out N r); return new[] { of(q), of(r) }; }
        public BigInteger mod(BigInteger m)
        {
            if (m.value.Sign <= 0) throw new ArithmeticException("BigInteger: modulus not positive");
            N r = N.Remainder(value, m.value);
            return of(r.Sign < 0 ? r + m.value : r);
        }
        public BigInteger modPow(BigInteger exponent, BigInteger m)
        {
            if (m.value.Sign <= 0) throw new ArithmeticException("BigInteger: modulus not positive");
            if (exponent.value.Sign < 0) return modInverse(m).modPow(exponent.negate(), m);
            N r = N.ModPow(value, exponent.value, m.value);
            return of(r.Sign < 0 ? r + m.value : r);
        }
        public BigInteger modInverse(BigInteger m)
        {
            N a = mod(m).value, mm = m.value, x0 = N.Zero, x1 = N.One, b = mm;
            while (!a.IsZero)
            {
                N q = N.DivRem(b, a, out N r);
                (b, a) = (a, r);
                (x0, x1) = (x1, x0 - q * x1);
            }
            if (!b.IsOne) throw new ArithmeticException("BigInteger not invertible.");
            return of(((x0 % mm) + mm) % mm);
        }
        public BigInteger pow(int exponent)
        {
            if (exponent < 0) throw new ArithmeticException("Negative exponent");
            return of(N.Pow(value, exponent));
        }
        public BigInteger gcd(BigInteger v) => of(N.GreatestCommonDivisor(value, v.value));
        public BigInteger negate() => of(-value);
        public BigInteger abs() => value.Sign < 0 ? of(-value) : this;
        public int signum() => value.Sign;
        public BigInteger min(BigInteger v) => compareTo(v) <= 0 ? this : v;
        public BigInteger max(BigInteger v) => compareTo(v) >= 0 ? this : v;
        public BigInteger shiftLeft(int n) => n >= 0 ? of(value << n) : of(value >> -n);
        public BigInteger shiftRight(int n) => n >= 0 ? of(value >> n) : of(value << -n);
        public BigInteger and(BigInteger v) => of(value & v.value);
        public BigInteger or(BigInteger v) => of(value | v.value);
        public BigInteger xor(BigInteger v) => of(value ^ v.value);
        public BigInteger not() => of(-value - 1);
        public BigInteger andNot(BigInteger v) => of(value & (-v.value - 1));
        public bool testBit(int n)
        {
            if (n < 0) throw new ArithmeticException("Negative bit address");
            return !((value >> n) & N.One).IsZero;
        }
        /// <summary>
        /// A negative n leaves the value unchanged in this stub for setBit, clearBit and flipBit
        /// alike, because shifting one by a negative count yields zero; Java throws
        /// ArithmeticException for a negative bit address in all three.
        /// </summary>
        public BigInteger setBit(int n) => of(value | (N.One << n));
        public BigInteger clearBit(int n) => of(value & ~(N.One << n));
        public BigInteger flipBit(int n) => of(value ^ (N.One << n));
        public int bitLength() => (int)(value.Sign < 0 ? (-value - 1).GetBitLength() : value.GetBitLength());
        public int bitCount()
        {
            N v = value.Sign < 0 ? -value - 1 : value;
            int c = 0;
            foreach (byte b in v.ToByteArray(isUnsigned: true)) c += global::System.Numerics.BitOperations.PopCount(b);
            return c;
        }
        public int getLowestSetBit()
        {
            if (value.IsZero) return -1;
            int i = 0;
            while (((value >> i) & N.One).IsZero) i++;
            return i;
        }
        /// <summary>
        /// The certainty argument is ignored here: Java returns true for any certainty of zero or
        /// less, while this stub always runs trial division and then Miller-Rabin with the twelve
        /// primes from 2 to 37 as bases, so its answer does not depend on certainty.
        /// </summary>
        public bool isProbablePrime(int certainty)
        {
            N n = N.Abs(value);
            if (n < 2) return false;
            foreach (int p in new[] { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37 })
            {
                if (n == p) return true;
                if ((n % p).IsZero) return false;
            }
            N d = n - 1;
            int s = 0;
            while (d.IsEven) { d >>= 1; s++; }
            foreach (int a in new[] { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37 })
            {
                N x = N.ModPow(a, d, n);
                if (x.IsOne || x == n - 1) continue;
                bool composite = true;
                for (int r = 1; r < s && composite; r++)
                {
                    x = N.ModPow(x, 2, n);
                    if (x == n - 1) composite = false;
                }
                if (composite) return false;
            }
            return true;
        }
        public byte[] toByteArray() => value.ToByteArray(isUnsigned: false, isBigEndian: true);

        public override int intValue() => (int)(uint)(value & uint.MaxValue);
        public override long longValue() => (long)(ulong)(value & ulong.MaxValue);
        public override float floatValue() => (float)value;
        public override double doubleValue() => (double)value;
        public long longValueExact()
        {
            if (value < long.MinValue || value > long.MaxValue) throw new ArithmeticException("BigInteger out of long range");
            return (long)value;
        }
        public int intValueExact()
        {
            if (value < int.MinValue || value > int.MaxValue) throw new ArithmeticException("BigInteger out of int range");
            return (int)value;
        }

        public int compareTo(object o) => value.CompareTo(((BigInteger)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is BigInteger b && b.value == value;
        public override int hashCode()
        {
            // Java's hash: over the magnitude's 32-bit words, most significant first, times the sign.
            byte[] mag = N.Abs(value).ToByteArray(isUnsigned: true, isBigEndian: true);
            int h = 0, start = mag.Length % 4;
            if (start != 0)
            {
                int w = 0;
                for (int i = 0; i < start; i++) w = (w << 8) | mag[i];
                h = w;
            }
            for (int i = start; i < mag.Length; i += 4)
                h = 31 * h + ((mag[i] << 24) | (mag[i + 1] << 16) | (mag[i + 2] << 8) | mag[i + 3]);
            return h * value.Sign;
        }
        public override string toString() => value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public string toString(int radix)
        {
            if (radix == 10 || radix < Character.MIN_RADIX || radix > Character.MAX_RADIX) return toString();
            if (value.IsZero) return "0";
            N v = N.Abs(value);
            var sb = new global::System.Text.StringBuilder();
            while (!v.IsZero)
            {
                v = N.DivRem(v, radix, out N r);
                sb.Insert(0, Character.forDigit((int)r, radix));
            }
            if (value.Sign < 0) sb.Insert(0, '-');
            return sb.ToString();
        }

        private static void checkZero(BigInteger v)
        {
            if (v.value.IsZero) throw new ArithmeticException("BigInteger divide by zero");
        }
    }
}
