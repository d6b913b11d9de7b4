// Stand-in for java.lang.Number and the boxed primitives, with Java parsing, formatting, equality and hashing.
using global::System.Globalization;

namespace java.lang
{
    public abstract partial class Number : Object, java.io.Serializable.__Interface
    {
        protected Number() { }
        // IKVM gives serializable classes a deserialization constructor that subclasses chain to.
        protected Number(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public abstract int intValue();
        public abstract long longValue();
        public abstract float floatValue();
        public abstract double doubleValue();
        public virtual byte byteValue() => (byte)intValue();
        public virtual short shortValue() => (short)intValue();
    }

    public sealed partial class Integer : Number, Comparable
    {
        public const int MIN_VALUE = int.MinValue;
        public const int MAX_VALUE = int.MaxValue;
        public const int SIZE = 32;
        public static readonly Class TYPE = typeof(int);
        private static readonly Integer[] small = new Integer[256];
        private readonly int value;

        public Integer(int value) { this.value = value; }
        public Integer(string s) : this(parseInt(s)) { }
        public static Integer valueOf(int i)
        {
            if (i < -128 || i > 127) return new Integer(i);
            return small[i + 128] ??= new Integer(i);
        }
        public static Integer valueOf(string s) => valueOf(parseInt(s, 10));
        public static Integer valueOf(string s, int radix) => valueOf(parseInt(s, radix));
        public static int parseInt(string s) => parseInt(s, 10);
        public static int parseInt(string s, int radix)
        {
            long v = Long.parse(s, radix, int.MinValue, int.MaxValue);
            return (int)v;
        }
        public static Integer decode(string s) => valueOf((int)Long.decodeValue(s, int.MinValue, int.MaxValue));
        public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);
        public static string toString(int i, int radix) => Long.toString(i, radix);
        public static string toHexString(int i) => ((uint)i).ToString("x");
        public static string toBinaryString(int i) => global::System.Convert.ToString(i, 2);
        public static string toOctalString(int i) => global::System.Convert.ToString(i, 8);
        public static int compare(int a, int b) => a < b ? -1 : a == b ? 0 : 1;
        public static int signum(int i) => global::System.Math.Sign(i);
        public static int bitCount(int i) => global::System.Numerics.BitOperations.PopCount((uint)i);
        public static int hashCode(int i) => i;
        public static int max(int a, int b) => global::System.Math.Max(a, b);
        public static int min(int a, int b) => global::System.Math.Min(a, b);
        public static int sum(int a, int b) => a + b;
        public static int numberOfLeadingZeros(int i) => global::System.Numerics.BitOperations.LeadingZeroCount((uint)i);
        public static int numberOfTrailingZeros(int i) => i == 0 ? 32 : global::System.Numerics.BitOperations.TrailingZeroCount(i);
        public static int highestOneBit(int i) => i == 0 ? 0 : (int)(0x80000000u >> numberOfLeadingZeros(i));
        public static int reverseBytes(int i) => global::System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(i);
        public static Integer getInteger(string name, int def)
        {
            string v = System.getProperty(name);
            try { return v == null ? valueOf(def) : decode(v); } catch (NumberFormatException) { return valueOf(def); }
        }

        public override int intValue() => value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Integer)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Integer i && i.value == value;
        public override int hashCode() => value;
        public override string toString() => toString(value);
    }

    public sealed partial class Long : Number, Comparable
    {
        public const long MIN_VALUE = long.MinValue;
        public const long MAX_VALUE = long.MaxValue;
        public const int SIZE = 64;
        public static readonly Class TYPE = typeof(long);
        private readonly long value;

        public Long(long value) { this.value = value; }
        public Long(string s) : this(parseLong(s)) { }
        /// <summary>
        /// This allocates on every call, so two calls with the same small value give distinct
        /// objects, unlike Java's Long.valueOf, which always caches -128 to 127.
        /// </summary>
        public static Long valueOf(long l) => new Long(l);
        public static Long valueOf(string s) => new Long(parseLong(s));
        public static long parseLong(string s) => parse(s, 10, long.MinValue, long.MaxValue);
        public static long parseLong(string s, int radix) => parse(s, radix, long.MinValue, long.MaxValue);
        public static Long decode(string s) => new Long(decodeValue(s, long.MinValue, long.MaxValue));

        // Java's integer parsing: optional sign, digits of the radix only, range checked.
        internal static long parse(string s, int radix, long min, long max)
        {
            if (s == null) throw new NumberFormatException("Cannot parse null string: null");
            if (s.Length == 0) throw new NumberFormatException("For input string: \"\"" + (radix == 10 ? "" : " under radix " + radix));
            int i = 0;
            bool negative = false;
            if (s[0] == '-' || s[0] == '+') { negative = s[0] == '-'; i++; }
            if (i == s.Length) throw NumberFormat(s);
            global::System.Numerics.BigInteger v = 0;
            for (; i < s.Length; i++)
            {
                int d = Character.digit(s[i], radix);
                if (d < 0) throw NumberFormat(s);
                v = v * radix + d;
                if (v > (global::System.Numerics.BigInteger)max + 1) throw NumberFormat(s);
            }
            if (negative) v = -v;
            if (v < min || v > max) throw NumberFormat(s);
            return (long)v;
        }

        internal static long decodeValue(string s, long min, long max)
        {
            if (s.Length == 0) throw new NumberFormatException("Zero length string");
            int i = 0;
            bool negative = false;
            if (s[0] == '-' || s[0] == '+') { negative = s[0] == '-'; i++; }
            int radix = 10;
            if (String.instancehelper_startsWith(s, "0x", i) || String.instancehelper_startsWith(s, "0X", i)) { radix = 16; i += 2; }
            else if (String.instancehelper_startsWith(s, "#", i)) { radix = 16; i++; }
            else if (String.instancehelper_startsWith(s, "0", i) && s.Length > i + 1) { radix = 8; i++; }
            string digits = s.Substring(i);
            if (digits.StartsWith("-") || digits.StartsWith("+")) throw new NumberFormatException("Sign character in wrong position");
            return parse((negative ? "-" : "") + digits, radix, min, max);
        }

        private static NumberFormatException NumberFormat(string s) => new NumberFormatException("For input string: \"" + s + "\"");

        public static string toString(long l) => l.ToString(CultureInfo.InvariantCulture);
        public static string toString(long l, int radix)
        {
            if (radix < 2 || radix > 36) radix = 10;
            if (l == 0) return "0";
            var sb = new global::System.Text.StringBuilder();
            global::System.Numerics.BigInteger v = global::System.Numerics.BigInteger.Abs(l);
            while (v > 0) { sb.Insert(0, Character.forDigit((int)(v % radix), radix)); v /= radix; }
            if (l < 0) sb.Insert(0, '-');
            return sb.ToString();
        }
        public static string toHexString(long l) => ((ulong)l).ToString("x");
        public static string toBinaryString(long l) => global::System.Convert.ToString(l, 2);
        public static int compare(long a, long b) => a < b ? -1 : a == b ? 0 : 1;
        public static int signum(long l) => global::System.Math.Sign(l);
        public static int hashCode(long l) => (int)(l ^ (long)((ulong)l >> 32));
        public static long max(long a, long b) => global::System.Math.Max(a, b);
        public static long min(long a, long b) => global::System.Math.Min(a, b);
        public static long sum(long a, long b) => a + b;
        public static int numberOfLeadingZeros(long l) => global::System.Numerics.BitOperations.LeadingZeroCount((ulong)l);
        public static int numberOfTrailingZeros(long l) => l == 0 ? 64 : global::System.Numerics.BitOperations.TrailingZeroCount(l);
        public static int bitCount(long l) => global::System.Numerics.BitOperations.PopCount((ulong)l);

        public override int intValue() => (int)value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Long)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Long l && l.value == value;
        public override int hashCode() => hashCode(value);
        public override string toString() => toString(value);
    }

    public sealed partial class Double : Number, Comparable
    {
        public const double MAX_VALUE = double.MaxValue;
        public const double MIN_VALUE = double.Epsilon;
        public const double POSITIVE_INFINITY = double.PositiveInfinity;
        public const double NEGATIVE_INFINITY = double.NegativeInfinity;
        public const double NaN = double.NaN;
        public static readonly Class TYPE = typeof(double);
        private readonly double value;

        public Double(double value) { this.value = value; }
        public Double(string s) { value = parseDouble(s); }
        public static Double valueOf(double d) => new Double(d);
        public static Double valueOf(string s) => new Double(parseDouble(s));
        public static double parseDouble(string s)
        {
            if (s == null) throw new NullPointerException();
            string t = String.instancehelper_trim(s);
            if (t.EndsWith("d") || t.EndsWith("D") || t.EndsWith("f") || t.EndsWith("F")) t = t.Substring(0, t.Length - 1);
            switch (t)
            {
                case "NaN": return double.NaN;
                case "Infinity": case "+Infinity": return double.PositiveInfinity;
                case "-Infinity": return double.NegativeInfinity;
            }
            // Hexadecimal floating strings such as "0x1p3" throw NumberFormatException here
            // because double.TryParse does not read them, while Java's parseDouble accepts them.
            if (t.Length == 0 || t.Contains(',') || t.Contains(' ') || t.Contains('_') ||
                !double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                throw new NumberFormatException(s.Length == 0 ? "empty String" : "For input string: \"" + s + "\"");
            return d;
        }

        // Java's Double.toString: shortest round-trip digits, at least one decimal, E notation outside 1e-3..1e7.
        public static string toString(double d) => format(d, d.ToString("R", CultureInfo.InvariantCulture));

        internal static string format(double d, string roundTrip)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            double abs = global::System.Math.Abs(d);
            if (abs >= 1e-3 && abs < 1e7)
            {
                string s = d.ToString("F20", CultureInfo.InvariantCulture);
                string plain = decimal.TryParse(roundTrip, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal m)
                    ? m.ToString(CultureInfo.InvariantCulture) : s.TrimEnd('0');
                if (!plain.Contains('.')) plain += ".0";
                if (plain.EndsWith(".")) plain += "0";
                return plain;
            }
            string e = roundTrip.Contains('E') ? roundTrip : d.ToString("E16", CultureInfo.InvariantCulture);
            int ei = e.IndexOf('E');
            string mant = e.Substring(0, ei);
            int exp = int.Parse(e.Substring(ei + 1), CultureInfo.InvariantCulture);
            if (mant.Contains('.')) mant = mant.TrimEnd('0');
            if (!mant.Contains('.')) mant += ".0";
            if (mant.EndsWith(".")) mant += "0";
            return mant + "E" + exp.ToString(CultureInfo.InvariantCulture);
        }

        public static bool isNaN(double d) => double.IsNaN(d);
        public static bool isInfinite(double d) => double.IsInfinity(d);
        public static bool isFinite(double d) => double.IsFinite(d);
        public static int compare(double a, double b)
        {
            if (a < b) return -1;
            if (a > b) return 1;
            long x = doubleToLongBits(a), y = doubleToLongBits(b);
            return x == y ? 0 : x < y ? -1 : 1;
        }
        public static long doubleToLongBits(double d) => double.IsNaN(d) ? 0x7ff8000000000000L : global::System.BitConverter.DoubleToInt64Bits(d);
        public static long doubleToRawLongBits(double d) => global::System.BitConverter.DoubleToInt64Bits(d);
        public static double longBitsToDouble(long l) => global::System.BitConverter.Int64BitsToDouble(l);
        public static int hashCode(double d) => Long.hashCode(doubleToLongBits(d));
        public static double max(double a, double b) => global::System.Math.Max(a, b);
        public static double min(double a, double b) => global::System.Math.Min(a, b);
        public static double sum(double a, double b) => a + b;

        public bool isNaN() => double.IsNaN(value);
        public bool isInfinite() => double.IsInfinity(value);
        public override int intValue() => IKVM.Runtime.ByteCodeHelper.d2i(value);
        public override long longValue() => IKVM.Runtime.ByteCodeHelper.d2l(value);
        public override float floatValue() => (float)value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Double)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Double d && doubleToLongBits(d.value) == doubleToLongBits(value);
        public override int hashCode() => hashCode(value);
        public override string toString() => toString(value);
    }

    public sealed partial class Float : Number, Comparable
    {
        public const float MAX_VALUE = float.MaxValue;
        public const float MIN_VALUE = float.Epsilon;
        public const float POSITIVE_INFINITY = float.PositiveInfinity;
        public const float NEGATIVE_INFINITY = float.NegativeInfinity;
        public const float NaN = float.NaN;
        public static readonly Class TYPE = typeof(float);
        private readonly float value;

        public Float(float value) { this.value = value; }
        public Float(double value) { this.value = (float)value; }
        public static Float valueOf(float f) => new Float(f);
        public static Float valueOf(string s) => new Float(parseFloat(s));
        /// <summary>
        /// Parsing to double and then narrowing rounds twice, so in rare cases the float can be one
        /// unit off from Java's parseFloat, which rounds the decimal string to float directly.
        /// </summary>
        public static float parseFloat(string s) => (float)Double.parseDouble(s);
        public static string toString(float f) => Double.format(f, f.ToString("R", CultureInfo.InvariantCulture));
        public static bool isNaN(float f) => float.IsNaN(f);
        public static bool isInfinite(float f) => float.IsInfinity(f);
        public static int compare(float a, float b) => Double.compare(a, b);
        public static int floatToIntBits(float f) => float.IsNaN(f) ? 0x7fc00000 : global::System.BitConverter.SingleToInt32Bits(f);
        public static int floatToRawIntBits(float f) => global::System.BitConverter.SingleToInt32Bits(f);
        public static float intBitsToFloat(int i) => global::System.BitConverter.Int32BitsToSingle(i);
        public static int hashCode(float f) => floatToIntBits(f);
        public static float max(float a, float b) => global::System.Math.Max(a, b);
        public static float min(float a, float b) => global::System.Math.Min(a, b);

        public bool isNaN() => float.IsNaN(value);
        public bool isInfinite() => float.IsInfinity(value);
        public override int intValue() => IKVM.Runtime.ByteCodeHelper.f2i(value);
        public override long longValue() => IKVM.Runtime.ByteCodeHelper.f2l(value);
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Float)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Float f && floatToIntBits(f.value) == floatToIntBits(value);
        public override int hashCode() => floatToIntBits(value);
        public override string toString() => toString(value);
    }

    public sealed partial class Short : Number, Comparable
    {
        public const short MIN_VALUE = short.MinValue;
        public const short MAX_VALUE = short.MaxValue;
        public static readonly Class TYPE = typeof(short);
        private readonly short value;

        public Short(short value) { this.value = value; }
        /// <summary>
        /// This allocates on every call, unlike Java's Short.valueOf, which always caches -128 to
        /// 127.
        /// </summary>
        public static Short valueOf(short s) => new Short(s);
        public static Short valueOf(string s) => new Short(parseShort(s));
        public static short parseShort(string s) => (short)Long.parse(s, 10, short.MinValue, short.MaxValue);
        public static short parseShort(string s, int radix) => (short)Long.parse(s, radix, short.MinValue, short.MaxValue);
        public static string toString(short s) => s.ToString(CultureInfo.InvariantCulture);
        public static int compare(short a, short b) => a - b;

        public override int intValue() => value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public override short shortValue() => value;
        public int compareTo(object o) => value - ((Short)o).value;
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Short s && s.value == value;
        public override int hashCode() => value;
        public override string toString() => toString(value);
    }

    // Java's byte is signed; IKVM maps it to global::System.Byte and the code keeps the bits.
    public sealed partial class Byte : Number, Comparable
    {
        public const sbyte MIN_VALUE = sbyte.MinValue;
        public const sbyte MAX_VALUE = sbyte.MaxValue;
        public static readonly Class TYPE = typeof(byte);
        private readonly byte value;

        public Byte(byte value) { this.value = value; }
        /// <summary>
        /// This allocates on every call, unlike Java's Byte.valueOf, which returns a cached
        /// instance for every byte value.
        /// </summary>
        public static Byte valueOf(byte b) => new Byte(b);
        public static Byte valueOf(string s) => new Byte(parseByte(s));
        public static byte parseByte(string s) => (byte)Long.parse(s, 10, sbyte.MinValue, sbyte.MaxValue);
        public static byte parseByte(string s, int radix) => (byte)Long.parse(s, radix, sbyte.MinValue, sbyte.MaxValue);
        public static string toString(byte b) => ((sbyte)b).ToString(CultureInfo.InvariantCulture);
        public static int compare(byte a, byte b) => (sbyte)a - (sbyte)b;
        public static int toUnsignedInt(byte b) => b;

        public override int intValue() => (sbyte)value;
        public override long longValue() => (sbyte)value;
        public override float floatValue() => (sbyte)value;
        public override double doubleValue() => (sbyte)value;
        public override byte byteValue() => value;
        public int compareTo(object o) => compare(value, ((Byte)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Byte b && b.value == value;
        public override int hashCode() => (sbyte)value;
        public override string toString() => toString(value);
    }

    public sealed partial class Boolean : Object, java.io.Serializable.__Interface, Comparable
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        public static readonly Class TYPE = typeof(bool);
        private readonly bool value;

        public Boolean(bool value) { this.value = value; }
        public Boolean(string s) { value = parseBoolean(s); }
        public static Boolean valueOf(bool b) => b ? TRUE : FALSE;
        public static Boolean valueOf(string s) => parseBoolean(s) ? TRUE : FALSE;
        public static bool parseBoolean(string s) => s != null && s.Equals("true", global::System.StringComparison.OrdinalIgnoreCase);
        public static bool getBoolean(string name) => parseBoolean(System.getProperty(name));
        public static string toString(bool b) => b ? "true" : "false";
        public static int compare(bool a, bool b) => a == b ? 0 : a ? 1 : -1;
        public static int hashCode(bool b) => b ? 1231 : 1237;
        public static bool logicalAnd(bool a, bool b) => a && b;
        public static bool logicalOr(bool a, bool b) => a || b;

        public bool booleanValue() => value;
        public int compareTo(object o) => compare(value, ((Boolean)o).value);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Boolean b && b.value == value;
        public override int hashCode() => hashCode(value);
        public override string toString() => toString(value);
    }
}
