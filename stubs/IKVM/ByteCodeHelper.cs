// Stand-in for the IKVM runtime's bytecode helpers (IKVM.Runtime.ByteCodeHelper): conversions, array copies, exception mapping.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace IKVM.Runtime
{
    public static partial class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags { None = 0, NoRemapping = 1, Unused = 2 }

        // Java narrowing conversions: NaN gives 0, out-of-range values saturate.
        public static int d2i(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= int.MaxValue) return int.MaxValue;
            if (d <= int.MinValue) return int.MinValue;
            return (int)d;
        }

        public static long d2l(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= long.MaxValue) return long.MaxValue;
            if (d <= long.MinValue) return long.MinValue;
            return (long)d;
        }

        public static int f2i(float f) => d2i(f);
        public static long f2l(float f) => d2l(f);

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);
        public static void arraycopy_fast(Array src, int srcPos, Array dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);
        public static void arraycopy_primitive_1(Array src, int srcPos, Array dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);
        public static void arraycopy_primitive_2(Array src, int srcPos, Array dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);
        public static void arraycopy_primitive_4(Array src, int srcPos, Array dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);
        public static void arraycopy_primitive_8(Array src, int srcPos, Array dest, int destPos, int length) =>
            java.lang.System.arraycopy(src, srcPos, dest, destPos, length);

        public static long VolatileRead(ref long v) => Volatile.Read(ref v);
        public static double VolatileRead(ref double v) => Volatile.Read(ref v);
        public static void VolatileWrite(ref long v, long value) => Volatile.Write(ref v, value);
        public static void VolatileWrite(ref double v, double value) => Volatile.Write(ref v, value);

        // Maps a caught .NET exception to the Java exception a catch clause expects. When the mapped
        // exception is not a T, it is rethrown, as the catch clause would not have caught it.
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            Exception mapped = (mode & MapFlags.NoRemapping) != 0 ? x : java.lang.Throwable.__mapImpl(x);
            if (mapped is T t) return t;
            ExceptionDispatchInfo.Capture(mapped).Throw();
            return null;
        }

        public static T MapException<T>(Exception x, int mode) where T : Exception => MapException<T>(x, (MapFlags)mode);
    }
}
