// Stand-in for java.math.BigDecimal: an unscaled System.Numerics.BigInteger and a scale, with Java's rounding, division and text forms.
using java.lang;
using N = global::System.Numerics.BigInteger;

namespace java.math
{
    public partial class BigDecimal : Number, Comparable
    {
        public const int ROUND_UP = 0, ROUND_DOWN = 1, ROUND_CEILING = 2, ROUND_FLOOR = 3, ROUND_HALF_UP = 4, ROUND_HALF_DOWN = 5, ROUND_HALF_EVEN = 6, ROUND_UNNECESSARY = 7;
        public static readonly BigDecimal ZERO = new BigDecimal(N.Zero, 0), ONE = new BigDecimal(N.One, 0), TEN = new BigDecimal(new N(10), 0);

        private readonly N unscaled;
        private readonly int _scale;

        private BigDecimal(N unscaled, int scale) { this.unscaled = unscaled; _scale = scale; }
        public BigDecimal(BigInteger val) : this(val.value, 0) { }
        public BigDecimal(BigInteger unscaledVal, int scale) : this(unscaledVal.value, scale) { }
        public BigDecimal(BigInteger unscaledVal, int scale, MathContext mc) : this(new BigDecimal(unscaledVal.value, scale).round(mc)) { }
        public BigDecimal(int val) : this(new N(val), 0) { }
        public BigDecimal(long val) : this(new N(val), 0) { }
        public BigDecimal(long val, MathContext mc) : this(new BigDecimal(new N(val), 0).round(mc)) { }
        public BigDecimal(string val) : this(parse(val)) { }
        public BigDecimal(string val, MathContext mc) : this(parse(val).round(mc)) { }
        public BigDecimal(char[] val) : this(new string(val)) { }
        public BigDecimal(double val) : this(exact(val)) { }
        public BigDecimal(double val, MathContext mc) : this(exact(val).round(mc)) { }
        private BigDecimal(BigDecimal other) : this(other.unscaled, other._scale) { }

        private static BigDecimal exact(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) throw new NumberFormatException("Infinite or NaN");
            if (d == 0) return new BigDecimal(N.Zero, 0);
            long bits = global::System.BitConverter.DoubleToInt64Bits(d);
            int exponent = (int)((bits >> 52) & 0x7ff);
            long mantissa = bits & 0xfffffffffffffL;
            if (exponent == 0) exponent = 1; else mantissa |= 1L << 52;
            exponent -= 1075;
            while ((mantissa & 1) == 0) { mantissa >>= 1; exponent++; }
            N m = new N(bits < 0 ? -mantissa : mantissa);
            if (exponent >= 0) return new BigDecimal(m << exponent, 0);
            return new BigDecimal(m * N.Pow(5, -exponent), -exponent);
        }

        private static BigDecimal parse(string s)
        {
            if (s == null) throw new NullPointerException();
            int i = 0, n = s.Length, exp = 0, scale = 0;
            bool neg = false, digits = false, point = false;
            var sb = new global::System.Text.StringBuilder();
            if (i < n && (s[i] == '+' || s[i] == '-')) neg = s[i++] == '-';
            for (; i < n; i++)
            {
                char c = s[i];
                if (c >= '0' && c <= '9') { sb.Append(c); digits = true; if (point) scale++; }
                else if (c == '.' && !point) point = true;
                else if ((c == 'e' || c == 'E') && digits)
                {
                    string e = s.Substring(i + 1);
                    if (!int.TryParse(e, global::System.Globalization.NumberStyles.AllowLeadingSign, global::System.Globalization.CultureInfo.InvariantCulture, out exp) || e.Length == 0)
                        throw new NumberFormatException("Character array is missing \"exponent\" mark 'e' or 'E'.");
                    i = n;
                    break;
                }
                else throw new NumberFormatException("Character " + c + " is neither a decimal digit number, decimal point, nor \"e\" notation exponential mark.");
            }
            if (!digits) throw new NumberFormatException("No digits found.");
            N u = N.Parse(sb.ToString(), global::System.Globalization.CultureInfo.InvariantCulture);
            long sc = (long)scale - exp;
            if (sc > int.MaxValue || sc < int.MinValue) throw new NumberFormatException("Scale out of range.");
            return new BigDecimal(neg ? -u : u, (int)sc);
        }

        public static BigDecimal valueOf(long val) => val == 0 ? ZERO : val == 1 ? ONE : val == 10 ? TEN : new BigDecimal(new N(val), 0);
        public static BigDecimal valueOf(long unscaledVal, int scale) => new BigDecimal(new N(unscaledVal), scale);
        public static BigDecimal valueOf(double val) => new BigDecimal(Double.toString(val));

        private static N pow10(long n) => N.Pow(10, checked((int)n));

        internal static N divRound(N n, N d, RoundingMode mode)
        {
            N q = N.DivRem(n, d, out N r);
            if (r.IsZero) return q;
            int sign = n.Sign * d.Sign;
            int cmp = (N.Abs(r) * 2).CompareTo(N.Abs(d));
            bool up;
            switch (mode.ordinal())
            {
                case ROUND_UP: up = true; break;
                case ROUND_DOWN: up = false; break;
                case ROUND_CEILING: up = sign > 0; break;
                case ROUND_FLOOR: up = sign < 0; break;
                case ROUND_HALF_UP: up = cmp >= 0; break;
                case ROUND_HALF_DOWN: up = cmp > 0; break;
                case ROUND_HALF_EVEN: up = cmp > 0 || (cmp == 0 && !q.IsEven); break;
                default: throw new ArithmeticException("Rounding necessary");
            }
            return up ? q + sign : q;
        }

        private static int digitCount(N v)
        {
            if (v.IsZero) return 1;
            return N.Abs(v).ToString(global::System.Globalization.CultureInfo.InvariantCulture).Length;
        }

        private static int checkScale(long s)
        {
            if (s > int.MaxValue) throw new ArithmeticException("Underflow");
            if (s < int.MinValue) throw new ArithmeticException("Overflow");
            return (int)s;
        }

        public int scale() => _scale;
        public int precision() => digitCount(unscaled);
        public BigInteger unscaledValue() => BigInteger.of(unscaled);
        public int signum() => unscaled.Sign;

        public BigDecimal add(BigDecimal v)
        {
            if (_scale == v._scale) return new BigDecimal(unscaled + v.unscaled, _scale);
            return _scale > v._scale ? new BigDecimal(unscaled + v.unscaled * pow10((long)_scale - v._scale), _scale)
                                     : new BigDecimal(unscaled * pow10((long)v._scale - _scale) + v.unscaled, v._scale);
        }
        public BigDecimal add(BigDecimal v, MathContext mc) => add(v).round(mc);
        public BigDecimal subtract(BigDecimal v) => add(v.negate());
        public BigDecimal subtract(BigDecimal v, MathContext mc) => subtract(v).round(mc);
        public BigDecimal multiply(BigDecimal v) => new BigDecimal(unscaled * v.unscaled, checkScale((long)_scale + v._scale));
        public BigDecimal multiply(BigDecimal v, MathContext mc) => multiply(v).round(mc);
        public BigDecimal negate() => new BigDecimal(-unscaled, _scale);
        public BigDecimal negate(MathContext mc) => negate().round(mc);
        public BigDecimal abs() => unscaled.Sign < 0 ? negate() : this;
        public BigDecimal abs(MathContext mc) => abs().round(mc);
        public BigDecimal plus() => this;
        public BigDecimal plus(MathContext mc) => round(mc);
        public BigDecimal pow(int n)
        {
            if (n < 0 || n > 999999999) throw new ArithmeticException("Invalid operation");
            return new BigDecimal(N.Pow(unscaled, n), checkScale((long)_scale * n));
        }
        public BigDecimal pow(int n, MathContext mc)
        {
            // With a precision of zero and a negative n, this divides one by the exact power, so
            // it returns a result or fails with the non-terminating-expansion error, whereas Java
            // throws for any negative n at precision zero; Java also throws when n has more digits
            // than the precision, and this stub does no such check.
            if (n < 0) return ONE.divide(pow(-n), mc);
            return pow(n).round(mc);
        }

        public BigDecimal divide(BigDecimal divisor, int scale, RoundingMode roundingMode)
        {
            if (divisor.unscaled.IsZero) throw new ArithmeticException(unscaled.IsZero ? "Division undefined" : "Division by zero");
            long e = (long)scale - _scale + divisor._scale;
            N n = unscaled, d = divisor.unscaled;
            if (e >= 0) n *= pow10(e); else d *= pow10(-e);
            return new BigDecimal(divRound(n, d, roundingMode), scale);
        }
        public BigDecimal divide(BigDecimal divisor, int scale, int roundingMode) => divide(divisor, scale, RoundingMode.valueOf(roundingMode));
        public BigDecimal divide(BigDecimal divisor, RoundingMode roundingMode) => divide(divisor, _scale, roundingMode);
        public BigDecimal divide(BigDecimal divisor, int roundingMode) => divide(divisor, _scale, RoundingMode.valueOf(roundingMode));

        public BigDecimal divide(BigDecimal divisor)
        {
            if (divisor.unscaled.IsZero) throw new ArithmeticException(unscaled.IsZero ? "Division undefined" : "Division by zero");
            long pref = (long)_scale - divisor._scale;
            if (unscaled.IsZero) return new BigDecimal(N.Zero, checkScale(global::System.Math.Max(global::System.Math.Min(pref, int.MaxValue), int.MinValue)));
            N g = N.GreatestCommonDivisor(unscaled, divisor.unscaled);
            N num = unscaled / g, den = divisor.unscaled / g;
            if (den.Sign < 0) { num = -num; den = -den; }
            int twos = 0, fives = 0;
            while (den.IsEven) { den >>= 1; twos++; }
            while ((den % 5).IsZero) { den /= 5; fives++; }
            if (!den.IsOne) throw new ArithmeticException("Non-terminating decimal expansion; no exact representable decimal result.");
            int k = global::System.Math.Max(twos, fives);
            N q = num * N.Pow(2, k - twos) * N.Pow(5, k - fives);
            return new BigDecimal(q, checkScale(pref + k));
        }

        public BigDecimal divide(BigDecimal divisor, MathContext mc)
        {
            if (mc.getPrecision() == 0) return divide(divisor);
            if (divisor.unscaled.IsZero) throw new ArithmeticException(unscaled.IsZero ? "Division undefined" : "Division by zero");
            long pref = (long)_scale - divisor._scale;
            if (unscaled.IsZero) return new BigDecimal(N.Zero, checkScale(pref));
            // Enough digits, truncated, plus a sticky digit, then one rounding to the precision.
            long s = pref + mc.getPrecision() + digitCount(divisor.unscaled) - digitCount(unscaled) + 3;
            long e = s - _scale + divisor._scale;
            N n = unscaled, d = divisor.unscaled;
            if (e >= 0) n *= pow10(e); else d *= pow10(-e);
            N q = N.DivRem(n, d, out N r);
            if (!r.IsZero) { q = q * 10 + (n.Sign * d.Sign); s++; }
            BigDecimal result = new BigDecimal(q, checkScale(s)).round(mc);
            return result.stripTo(pref);
        }

        private BigDecimal stripTo(long preferredScale)
        {
            N u = unscaled;
            int sc = _scale;
            while (sc > preferredScale && !u.IsZero)
            {
                N q = N.DivRem(u, 10, out N r);
                if (!r.IsZero) break;
                u = q;
                sc--;
            }
            return sc == _scale ? this : new BigDecimal(u, sc);
        }

        public BigDecimal divideToIntegralValue(BigDecimal divisor)
        {
            long pref = (long)_scale - divisor._scale;
            BigDecimal q = divide(divisor, 0, RoundingMode.DOWN);
            return pref >= 0 ? q.setScale(checkScale(pref)) : q.stripTo(pref);
        }
        public BigDecimal remainder(BigDecimal divisor)
        {
            if (divisor.unscaled.IsZero) throw new ArithmeticException("Division by zero");
            int sc = global::System.Math.Max(_scale, divisor._scale);
            return new BigDecimal(N.Remainder(setScale(sc).unscaled, divisor.setScale(sc).unscaled), sc);
        }
        public BigDecimal[] divideAndRemainder(BigDecimal divisor)
        {
            BigDecimal q = divideToIntegralValue(divisor);
            return new[] { q, subtract(q.multiply(divisor)) };
        }

        public BigDecimal round(MathContext mc)
        {
            int p = mc.getPrecision();
            int prec = precision();
            if (p == 0 || prec <= p) return this;
            int drop = prec - p;
            N u = divRound(unscaled, pow10(drop), mc.getRoundingMode());
            long sc = (long)_scale - drop;
            if (digitCount(u) > p) { u /= 10; sc--; }
            return new BigDecimal(u, checkScale(sc));
        }

        public BigDecimal setScale(int newScale, RoundingMode roundingMode)
        {
            if (newScale == _scale) return this;
            if (newScale > _scale) return new BigDecimal(unscaled * pow10((long)newScale - _scale), newScale);
            return new BigDecimal(divRound(unscaled, pow10((long)_scale - newScale), roundingMode), newScale);
        }
        public BigDecimal setScale(int newScale, int roundingMode) => setScale(newScale, RoundingMode.valueOf(roundingMode));
        public BigDecimal setScale(int newScale) => setScale(newScale, RoundingMode.UNNECESSARY);

        public BigDecimal movePointLeft(int n)
        {
            BigDecimal r = new BigDecimal(unscaled, checkScale((long)_scale + n));
            return r._scale < 0 ? r.setScale(0) : r;
        }
        public BigDecimal movePointRight(int n)
        {
            BigDecimal r = new BigDecimal(unscaled, checkScale((long)_scale - n));
            return r._scale < 0 ? r.setScale(0) : r;
        }
        public BigDecimal scaleByPowerOfTen(int n) => new BigDecimal(unscaled, checkScale((long)_scale - n));
        public BigDecimal stripTrailingZeros() => unscaled.IsZero ? ZERO : stripTo(long.MinValue);
        public BigDecimal ulp() => new BigDecimal(N.One, _scale);
        public BigDecimal max(BigDecimal v) => compareTo(v) >= 0 ? this : v;
        public BigDecimal min(BigDecimal v) => compareTo(v) <= 0 ? this : v;

        public BigInteger toBigInteger() => BigInteger.of(setScale(0, RoundingMode.DOWN).unscaled);
        public BigInteger toBigIntegerExact() => BigInteger.of(setScale(0, RoundingMode.UNNECESSARY).unscaled);
        public override int intValue() => toBigInteger().intValue();
        public override long longValue() => toBigInteger().longValue();
        public int intValueExact()
        {
            BigInteger b = toBigIntegerExact();
            return b.intValueExact();
        }
        public long longValueExact() => toBigIntegerExact().longValueExact();
        public short shortValueExact()
        {
            int i = intValueExact();
            if (i < short.MinValue || i > short.MaxValue) throw new ArithmeticException("Overflow");
            return (short)i;
        }
        public override double doubleValue() => double.Parse(toString(), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture);
        public override float floatValue() => float.Parse(toString(), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture);

        public int compareTo(object o)
        {
            BigDecimal v = (BigDecimal)o;
            if (_scale == v._scale) return unscaled.CompareTo(v.unscaled);
            if (unscaled.Sign != v.unscaled.Sign) return unscaled.Sign.CompareTo(v.unscaled.Sign);
            return _scale > v._scale ? unscaled.CompareTo(v.unscaled * pow10((long)_scale - v._scale))
                                     : (unscaled * pow10((long)v._scale - _scale)).CompareTo(v.unscaled);
        }
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is BigDecimal b && b._scale == _scale && b.unscaled == unscaled;
        public override int hashCode() => 31 * BigInteger.of(unscaled).hashCode() + _scale;

        public override string toString()
        {
            string coeff = N.Abs(unscaled).ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            string sign = unscaled.Sign < 0 ? "-" : "";
            long adjusted = -(long)_scale + (coeff.Length - 1);
            if (_scale >= 0 && adjusted >= -6) return sign + plain(coeff);
            string s = coeff.Length > 1 ? coeff.Substring(0, 1) + "." + coeff.Substring(1) : coeff;
            return sign + s + "E" + (adjusted >= 0 ? "+" : "") + adjusted;
        }

        public string toEngineeringString()
        {
            string coeff = N.Abs(unscaled).ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            long adjusted = -(long)_scale + (coeff.Length - 1);
            if (_scale >= 0 && adjusted >= -6) return toString();
            string sign = unscaled.Sign < 0 ? "-" : "";
            long sig = adjusted % 3;
            if (sig < 0) sig += 3;
            adjusted -= sig;
            int intDigits = (int)sig + 1;
            string s;
            if (unscaled.IsZero)
            {
                // Zero: keep the exponent a multiple of three.
                s = "0";
                if (sig == 1) { s = "0.00"; adjusted += 3; }
                else if (sig == 2) { s = "0.0"; adjusted += 3; }
            }
            else if (coeff.Length <= intDigits) s = coeff + new string('0', intDigits - coeff.Length);
            else s = coeff.Substring(0, intDigits) + "." + coeff.Substring(intDigits);
            return adjusted == 0 ? sign + s : sign + s + "E" + (adjusted > 0 ? "+" : "") + adjusted;
        }

        private string plain(string coeff)
        {
            if (_scale <= 0) return unscaled.IsZero ? "0" : coeff + new string('0', -_scale);
            if (coeff.Length <= _scale) return "0." + new string('0', _scale - coeff.Length) + coeff;
            return coeff.Substring(0, coeff.Length - _scale) + "." + coeff.Substring(coeff.Length - _scale);
        }

        public string toPlainString()
        {
            string coeff = N.Abs(unscaled).ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            return (unscaled.Sign < 0 ? "-" : "") + plain(coeff);
        }
    }
}
