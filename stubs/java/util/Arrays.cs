// Stand-in for java.util.Arrays (sorting stable for objects, Java's printing and hashing).
using Sys = global::System;
using System.Linq;

namespace java.util
{
    public partial class Arrays : java.lang.Object
    {
        Arrays() { }
        static int FBits(float f) => float.IsNaN(f) ? 0x7fc00000 : Sys.BitConverter.SingleToInt32Bits(f);
        static void Range(int len, int from, int to)
        {
            if (from > to) throw new java.lang.IllegalArgumentException("fromIndex(" + from + ") > toIndex(" + to + ")");
            if (from < 0) throw new java.lang.ArrayIndexOutOfBoundsException(from);
            if (to > len) throw new java.lang.ArrayIndexOutOfBoundsException(to);
        }
        public static string toString(int[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(java.lang.String.valueOf(v)); } return sb.Append(']').ToString(); }
        /// <summary>
        /// A null array fails here with .NET's ArgumentNullException from Array.Fill, or with
        /// NullReferenceException where a.Length is read first, not with Java's
        /// NullPointerException. The same holds for every overload in this class that uses an array
        /// without first testing it for null.
        /// </summary>
        public static void fill(int[] a, int v) => Sys.Array.Fill(a, v);
        public static void fill(int[] a, int from, int to, int v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        /// <summary>
        /// A negative n throws .NET's OverflowException when the array is created, where Java
        /// throws NegativeArraySizeException. The object[] copyOf gets ArgumentOutOfRangeException
        /// from Array.CreateInstance instead.
        /// </summary>
        public static int[] copyOf(int[] a, int n) { var r = new int[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static int[] copyOfRange(int[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new int[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(int[] a, int[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(int[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + v; return h; }
        public static void sort(int[] a) => Sys.Array.Sort(a, (a, b) => a.CompareTo(b));
        public static void sort(int[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<int>.Create((a, b) => a.CompareTo(b))); }
        public static int binarySearch(int[] a, int key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(int[] arr, int from, int to, int key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; int a = arr[mid], b = key; int r = a.CompareTo(b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(long[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(java.lang.String.valueOf(v)); } return sb.Append(']').ToString(); }
        public static void fill(long[] a, long v) => Sys.Array.Fill(a, v);
        public static void fill(long[] a, int from, int to, long v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static long[] copyOf(long[] a, int n) { var r = new long[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static long[] copyOfRange(long[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new long[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(long[] a, long[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(long[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + (int)(v ^ (v >>> 32)); return h; }
        public static void sort(long[] a) => Sys.Array.Sort(a, (a, b) => a.CompareTo(b));
        public static void sort(long[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<long>.Create((a, b) => a.CompareTo(b))); }
        public static int binarySearch(long[] a, long key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(long[] arr, int from, int to, long key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; long a = arr[mid], b = key; int r = a.CompareTo(b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(double[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(java.lang.Double.toString(v)); } return sb.Append(']').ToString(); }
        public static void fill(double[] a, double v) => Sys.Array.Fill(a, v);
        public static void fill(double[] a, int from, int to, double v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static double[] copyOf(double[] a, int n) { var r = new double[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static double[] copyOfRange(double[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new double[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(double[] a, double[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(java.lang.Double.doubleToLongBits(a[i]) == java.lang.Double.doubleToLongBits(b[i]))) return false; return true; }
        public static int hashCode(double[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + java.lang.Double.hashCode(v); return h; }
        public static void sort(double[] a) => Sys.Array.Sort(a, (a, b) => java.lang.Double.compare(a, b));
        public static void sort(double[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<double>.Create((a, b) => java.lang.Double.compare(a, b))); }
        public static int binarySearch(double[] a, double key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(double[] arr, int from, int to, double key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; double a = arr[mid], b = key; int r = java.lang.Double.compare(a, b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(float[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(java.lang.Float.toString(v)); } return sb.Append(']').ToString(); }
        public static void fill(float[] a, float v) => Sys.Array.Fill(a, v);
        public static void fill(float[] a, int from, int to, float v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static float[] copyOf(float[] a, int n) { var r = new float[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static float[] copyOfRange(float[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new float[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(float[] a, float[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(java.lang.Float.floatToIntBits(a[i]) == java.lang.Float.floatToIntBits(b[i]))) return false; return true; }
        public static int hashCode(float[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + FBits(v); return h; }
        public static void sort(float[] a) => Sys.Array.Sort(a, (a, b) => java.lang.Float.compare(a, b));
        public static void sort(float[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<float>.Create((a, b) => java.lang.Float.compare(a, b))); }
        public static int binarySearch(float[] a, float key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(float[] arr, int from, int to, float key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; float a = arr[mid], b = key; int r = java.lang.Float.compare(a, b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(char[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(v.ToString()); } return sb.Append(']').ToString(); }
        public static void fill(char[] a, char v) => Sys.Array.Fill(a, v);
        public static void fill(char[] a, int from, int to, char v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static char[] copyOf(char[] a, int n) { var r = new char[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static char[] copyOfRange(char[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new char[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(char[] a, char[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(char[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + v; return h; }
        public static void sort(char[] a) => Sys.Array.Sort(a, (a, b) => a.CompareTo(b));
        public static void sort(char[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<char>.Create((a, b) => a.CompareTo(b))); }
        public static int binarySearch(char[] a, char key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(char[] arr, int from, int to, char key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; char a = arr[mid], b = key; int r = a.CompareTo(b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(byte[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(((sbyte)v).ToString()); } return sb.Append(']').ToString(); }
        public static void fill(byte[] a, byte v) => Sys.Array.Fill(a, v);
        public static void fill(byte[] a, int from, int to, byte v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static byte[] copyOf(byte[] a, int n) { var r = new byte[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static byte[] copyOfRange(byte[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new byte[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(byte[] a, byte[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(byte[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + (sbyte)v; return h; }
        public static void sort(byte[] a) => Sys.Array.Sort(a, (a, b) => ((sbyte)a).CompareTo((sbyte)b));
        public static void sort(byte[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<byte>.Create((a, b) => ((sbyte)a).CompareTo((sbyte)b))); }
        public static int binarySearch(byte[] a, byte key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(byte[] arr, int from, int to, byte key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; byte a = arr[mid], b = key; int r = ((sbyte)a).CompareTo((sbyte)b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(short[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append(v.ToString()); } return sb.Append(']').ToString(); }
        public static void fill(short[] a, short v) => Sys.Array.Fill(a, v);
        public static void fill(short[] a, int from, int to, short v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static short[] copyOf(short[] a, int n) { var r = new short[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static short[] copyOfRange(short[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new short[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(short[] a, short[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(short[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + v; return h; }
        public static void sort(short[] a) => Sys.Array.Sort(a, (a, b) => a.CompareTo(b));
        public static void sort(short[] a, int from, int to) { Range(a.Length, from, to); Sys.Array.Sort(a, from, to - from, Sys.Collections.Generic.Comparer<short>.Create((a, b) => a.CompareTo(b))); }
        public static int binarySearch(short[] a, short key) => binarySearch(a, 0, a.Length, key);
        public static int binarySearch(short[] arr, int from, int to, short key) { Range(arr.Length, from, to); int lo = from, hi = to - 1; while (lo <= hi) { int mid = (lo + hi) >>> 1; short a = arr[mid], b = key; int r = a.CompareTo(b); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; } return -(lo + 1); }
        public static string toString(bool[] a) { if (a == null) return "null"; var sb = new Sys.Text.StringBuilder("["); for (int i = 0; i < a.Length; i++) { var v = a[i]; if (i > 0) sb.Append(", "); sb.Append((v ? "true" : "false")); } return sb.Append(']').ToString(); }
        public static void fill(bool[] a, bool v) => Sys.Array.Fill(a, v);
        public static void fill(bool[] a, int from, int to, bool v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static bool[] copyOf(bool[] a, int n) { var r = new bool[n]; Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static bool[] copyOfRange(bool[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = new bool[to - from]; Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(bool[] a, bool[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!(a[i] == b[i])) return false; return true; }
        public static int hashCode(bool[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + (v ? 1231 : 1237); return h; }
        public static string toString(object[] a) { if (a == null) return "null"; return "[" + string.Join(", ", a.Select(JU.Str)) + "]"; }
        /// <summary>
        /// A nested object[] that contains itself recurses here until the stack overflows, whereas
        /// Java prints such an element as "[...]".
        /// </summary>
        public static string deepToString(object[] a) { if (a == null) return "null"; return "[" + string.Join(", ", a.Select(o => o is object[] x ? deepToString(x) : o is Sys.Array arr && !(o is object[]) ? (string)typeof(Arrays).GetMethod("toString", new[] { o.GetType() })?.Invoke(null, new[] { o }) ?? JU.Str(o) : JU.Str(o))) + "]"; }
        /// <summary>
        /// A value that the array's runtime element type cannot hold raises .NET's
        /// ArrayTypeMismatchException here, not Java's ArrayStoreException.
        /// </summary>
        public static void fill(object[] a, object v) => Sys.Array.Fill(a, v);
        public static void fill(object[] a, int from, int to, object v) { Range(a.Length, from, to); Sys.Array.Fill(a, v, from, to - from); }
        public static object[] copyOf(object[] a, int n) { var r = (object[])Sys.Array.CreateInstance(a.GetType().GetElementType(), n); Sys.Array.Copy(a, r, Sys.Math.Min(n, a.Length)); return r; }
        public static object[] copyOfRange(object[] a, int from, int to) { if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from); if (from > to) throw new java.lang.IllegalArgumentException(from + " > " + to); var r = (object[])Sys.Array.CreateInstance(a.GetType().GetElementType(), to - from); Sys.Array.Copy(a, from, r, 0, Sys.Math.Min(a.Length - from, to - from)); return r; }
        public static bool equals(object[] a, object[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!JU.Eq(a[i], b[i])) return false; return true; }
        public static bool deepEquals(object[] a, object[] b) { if (ReferenceEquals(a, b)) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (!Objects.deepEquals(a[i], b[i])) return false; return true; }
        public static int hashCode(object[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + JU.Hash(v); return h; }
        public static int deepHashCode(object[] a) { if (a == null) return 0; int h = 1; foreach (var v in a) h = 31 * h + (v is object[] x ? deepHashCode(x) : JU.Hash(v)); return h; }
        public static void sort(object[] a) => sort(a, null);
        public static void sort(object[] a, Comparator c) => sort(a, 0, a.Length, c);
        public static void sort(object[] a, int from, int to) => sort(a, from, to, null);
        public static void sort(object[] a, int from, int to, Comparator c)
        {
            Range(a.Length, from, to);
            var cmp = new JU.CmpAdapter(c);
            var sorted = a.Skip(from).Take(to - from).OrderBy(x => x, cmp).ToArray();
            Sys.Array.Copy(sorted, 0, a, from, sorted.Length);
        }
        public static int binarySearch(object[] a, object key) => binarySearch(a, 0, a.Length, key, null);
        public static int binarySearch(object[] a, object key, Comparator c) => binarySearch(a, 0, a.Length, key, c);
        public static int binarySearch(object[] a, int from, int to, object key) => binarySearch(a, from, to, key, null);
        public static int binarySearch(object[] arr, int from, int to, object key, Comparator c)
        {
            Range(arr.Length, from, to);
            var cmp = JU.Cmp(c);
            int lo = from, hi = to - 1;
            while (lo <= hi) { int mid = (lo + hi) >>> 1; int r = cmp(arr[mid], key); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; }
            return -(lo + 1);
        }
        public static List asList(params object[] a) => new ArrayList_(a ?? throw new java.lang.NullPointerException());
        public static java.util.stream.Stream stream(object[] a) => java.util.stream.StreamSupport.Of(a);

        // The fixed-size list view over an array that asList returns.
        sealed class ArrayList_ : AbstractList, RandomAccess, java.io.Serializable.__Interface
        {
            readonly object[] a;
            internal ArrayList_(object[] a) => this.a = a;
            public override int size() => a.Length;
            public override object get(int i) { if ((uint)i >= (uint)a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(i); return a[i]; }
            public override object set(int i, object e) { object o = get(i); a[i] = e; return o; }
            public override object[] toArray() => (object[])a.Clone();
            public override int indexOf(object o) { for (int i = 0; i < a.Length; i++) if (JU.Eq(o, a[i])) return i; return -1; }
            public override bool contains(object o) => indexOf(o) >= 0;
            public override void sort(Comparator c) => Arrays.sort(a, c);
        }
    }
}
