// Stand-in for the IKVM runtime's bit converters (IKVM.Runtime.FloatConverter/DoubleConverter): Float.intBitsToFloat and kin.
using System;

namespace IKVM.Runtime
{
    public struct FloatConverter
    {
        /// <summary>
        /// Ignores c, which IKVM's converter uses as overlaid float and int fields.
        /// </summary>
        public static float ToFloat(int i, ref FloatConverter c) => BitConverter.Int32BitsToSingle(i);
        public static int ToInt(float f, ref FloatConverter c) => BitConverter.SingleToInt32Bits(f);
    }

    public struct DoubleConverter
    {
        public static double ToDouble(long l, ref DoubleConverter c) => BitConverter.Int64BitsToDouble(l);
        public static long ToLong(double d, ref DoubleConverter c) => BitConverter.DoubleToInt64Bits(d);
    }
}
