// Stand-in for java.lang.Math and StrictMath, handed on to global::System.Math with Java's rounding rules.
namespace java.lang
{
    public static partial class Math
    {
        public const double PI = global::System.Math.PI;
        public const double E = global::System.Math.E;
        private static readonly global::System.Random rnd = new global::System.Random();

        public static int abs(int a) => a < 0 ? -a : a;
        public static long abs(long a) => a < 0 ? -a : a;
        public static float abs(float a) => global::System.Math.Abs(a);
        public static double abs(double a) => global::System.Math.Abs(a);
        public static int max(int a, int b) => global::System.Math.Max(a, b);
        public static long max(long a, long b) => global::System.Math.Max(a, b);
        public static float max(float a, float b) => float.IsNaN(a) || float.IsNaN(b) ? float.NaN : global::System.Math.Max(a, b);
        public static double max(double a, double b) => double.IsNaN(a) || double.IsNaN(b) ? double.NaN : global::System.Math.Max(a, b);
        public static int min(int a, int b) => global::System.Math.Min(a, b);
        public static long min(long a, long b) => global::System.Math.Min(a, b);
        public static float min(float a, float b) => float.IsNaN(a) || float.IsNaN(b) ? float.NaN : global::System.Math.Min(a, b);
        public static double min(double a, double b) => double.IsNaN(a) || double.IsNaN(b) ? double.NaN : global::System.Math.Min(a, b);
        /// <summary>
        /// Halves go up through floor(a + 0.5), so 0.49999999999999994 gives 1 here because the sum
        /// rounds to 1.0, while Java's Math.round returns 0 for it.
        /// </summary>
        public static long round(double a) => double.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2l(global::System.Math.Floor(a + 0.5));
        public static int round(float a) => float.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Floor(a + 0.5f));
        public static double rint(double a) => global::System.Math.Round(a, global::System.MidpointRounding.ToEven);
        public static double floor(double a) => global::System.Math.Floor(a);
        public static double ceil(double a) => global::System.Math.Ceiling(a);
        public static double sqrt(double a) => global::System.Math.Sqrt(a);
        public static double cbrt(double a) => global::System.Math.Cbrt(a);
        public static double pow(double a, double b) => global::System.Math.Pow(a, b);
        public static double exp(double a) => global::System.Math.Exp(a);
        public static double log(double a) => global::System.Math.Log(a);
        public static double log10(double a) => global::System.Math.Log10(a);
        public static double sin(double a) => global::System.Math.Sin(a);
        public static double cos(double a) => global::System.Math.Cos(a);
        public static double tan(double a) => global::System.Math.Tan(a);
        public static double asin(double a) => global::System.Math.Asin(a);
        public static double acos(double a) => global::System.Math.Acos(a);
        public static double atan(double a) => global::System.Math.Atan(a);
        public static double atan2(double y, double x) => global::System.Math.Atan2(y, x);
        /// <summary>
        /// The squares are formed first and can overflow, so hypot(1e200, 1e200) gives Infinity
        /// here, while Java's Math.hypot avoids that overflow and returns about 1.414e200.
        /// </summary>
        public static double hypot(double x, double y) => global::System.Math.Sqrt(x * x + y * y);
        public static double toRadians(double deg) => deg / 180.0 * PI;
        public static double toDegrees(double rad) => rad * 180.0 / PI;
        public static double signum(double d) => d == 0 || double.IsNaN(d) ? d : global::System.Math.Sign(d);
        public static float signum(float f) => f == 0 || float.IsNaN(f) ? f : global::System.Math.Sign(f);
        public static double random() { lock (rnd) return rnd.NextDouble(); }
        public static int floorDiv(int x, int y) { int q = x / y; return (x % y != 0 && ((x ^ y) < 0)) ? q - 1 : q; }
        public static long floorDiv(long x, long y) { long q = x / y; return (x % y != 0 && ((x ^ y) < 0)) ? q - 1 : q; }
        public static int floorMod(int x, int y) => x - floorDiv(x, y) * y;
        public static long floorMod(long x, long y) => x - floorDiv(x, y) * y;
        public static int addExact(int a, int b) { try { return checked(a + b); } catch (global::System.OverflowException) { throw new ArithmeticException("integer overflow"); } }
        public static long addExact(long a, long b) { try { return checked(a + b); } catch (global::System.OverflowException) { throw new ArithmeticException("long overflow"); } }
        public static int multiplyExact(int a, int b) { try { return checked(a * b); } catch (global::System.OverflowException) { throw new ArithmeticException("integer overflow"); } }
        public static long multiplyExact(long a, long b) { try { return checked(a * b); } catch (global::System.OverflowException) { throw new ArithmeticException("long overflow"); } }
        public static int toIntExact(long v) { if (v < int.MinValue || v > int.MaxValue) throw new ArithmeticException("integer overflow"); return (int)v; }
        /// <summary>
        /// For infinity this gives NaN (Infinity minus Infinity), and for MAX_VALUE it gives
        /// Infinity, while Java's Math.ulp returns positive infinity and 2^971 for those.
        /// </summary>
        public static double ulp(double d) => global::System.Math.BitIncrement(global::System.Math.Abs(d)) - global::System.Math.Abs(d);
    }

    public static partial class StrictMath
    {
        public static double sqrt(double a) => global::System.Math.Sqrt(a);
        public static double floor(double a) => global::System.Math.Floor(a);
        public static double ceil(double a) => global::System.Math.Ceiling(a);
        public static double pow(double a, double b) => global::System.Math.Pow(a, b);
        public static double log(double a) => global::System.Math.Log(a);
        public static double abs(double a) => global::System.Math.Abs(a);
    }
}
