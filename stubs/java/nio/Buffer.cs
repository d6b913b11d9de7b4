// Stand-in for java.nio buffers (heap-backed Buffer, ByteBuffer, CharBuffer, ByteOrder).
namespace java.nio
{
    public sealed partial class ByteOrder : java.lang.Object
    {
        private readonly string n;
        private ByteOrder(string n) { this.n = n; }
        public static readonly ByteOrder BIG_ENDIAN = new ByteOrder("BIG_ENDIAN");
        public static readonly ByteOrder LITTLE_ENDIAN = new ByteOrder("LITTLE_ENDIAN");
        public static ByteOrder nativeOrder() => global::System.BitConverter.IsLittleEndian ? LITTLE_ENDIAN : BIG_ENDIAN;
        public override string toString() => n;
    }

    public partial class BufferUnderflowException : java.lang.RuntimeException { }
    public partial class BufferOverflowException : java.lang.RuntimeException { }
    public partial class InvalidMarkException : java.lang.IllegalStateException { }
    public partial class ReadOnlyBufferException : java.lang.UnsupportedOperationException { }

    public abstract partial class Buffer : java.lang.Object
    {
        private protected int pos, lim, cap, mrk = -1, off;
        private protected Buffer(int cap, int off) { this.cap = cap; lim = cap; this.off = off; }
        public int capacity() => cap;
        public int position() => pos;
        public virtual Buffer position(int newPosition)
        {
            if (newPosition > lim || newPosition < 0) throw new java.lang.IllegalArgumentException("newPosition > limit: (" + newPosition + " > " + lim + ")");
            if (mrk > newPosition) mrk = -1;
            pos = newPosition; return this;
        }
        public int limit() => lim;
        public virtual Buffer limit(int newLimit)
        {
            if (newLimit > cap || newLimit < 0) throw new java.lang.IllegalArgumentException("newLimit > capacity: (" + newLimit + " > " + cap + ")");
            lim = newLimit; if (pos > lim) pos = lim; if (mrk > lim) mrk = -1; return this;
        }
        public virtual Buffer mark() { mrk = pos; return this; }
        public virtual Buffer reset() { if (mrk < 0) throw new InvalidMarkException(); pos = mrk; return this; }
        public virtual Buffer clear() { pos = 0; lim = cap; mrk = -1; return this; }
        public virtual Buffer flip() { lim = pos; pos = 0; mrk = -1; return this; }
        public virtual Buffer rewind() { pos = 0; mrk = -1; return this; }
        public int remaining() => global::System.Math.Max(lim - pos, 0);
        public bool hasRemaining() => pos < lim;
        public virtual bool isReadOnly() => false;
        /// <summary>
        /// Stays true for read-only ByteBuffers here; Java gives false for them.
        /// </summary>
        public virtual bool hasArray() => true;
        public virtual int arrayOffset() => off;
        public virtual bool isDirect() => false;
        private protected int nextGet(int n = 1) { if (lim - pos < n) throw new BufferUnderflowException(); int p = pos; pos += n; return p + off; }
        private protected int nextPut(int n = 1) { if (lim - pos < n) throw new BufferOverflowException(); int p = pos; pos += n; return p + off; }
        private protected int check(int i, int n = 1) { if (i < 0 || n > lim - i) throw new java.lang.IndexOutOfBoundsException(); return i + off; }
    }

    public partial class ByteBuffer : Buffer, java.lang.Comparable
    {
        internal readonly byte[] hb;
        private bool bigEndian = true;
        private readonly bool ro;
        private ByteBuffer(byte[] hb, int off, int cap, bool ro) : base(cap, off) { this.hb = hb; this.ro = ro; }
        public static ByteBuffer allocate(int capacity) { if (capacity < 0) throw new java.lang.IllegalArgumentException("capacity < 0: (" + capacity + " < 0)"); return new ByteBuffer(new byte[capacity], 0, capacity, false); }
        /// <summary>
        /// Gives an ordinary heap buffer; in Java a direct buffer reports isDirect true and has no
        /// accessible array.
        /// </summary>
        public static ByteBuffer allocateDirect(int capacity) => allocate(capacity);
        public static ByteBuffer wrap(byte[] array) => new ByteBuffer(array, 0, array.Length, false);
        /// <summary>
        /// Offset and length are not checked here, nor in CharBuffer.wrap; Java throws
        /// IndexOutOfBoundsException for a range outside the array.
        /// </summary>
        public static ByteBuffer wrap(byte[] array, int offset, int length) { var b = new ByteBuffer(array, 0, array.Length, false); b.lim = offset + length; b.pos = offset; return b; }
        public ByteBuffer slice() { var b = new ByteBuffer(hb, off + pos, remaining(), ro); b.bigEndian = true; return b; }
        public ByteBuffer duplicate() { var b = new ByteBuffer(hb, off, cap, ro) { bigEndian = bigEndian }; b.pos = pos; b.lim = lim; b.mrk = mrk; return b; }
        /// <summary>
        /// The mark is not carried over here; Java's read-only copy keeps it.
        /// </summary>
        public ByteBuffer asReadOnlyBuffer() { var b = new ByteBuffer(hb, off, cap, true) { bigEndian = bigEndian }; b.pos = pos; b.lim = lim; return b; }
        public override bool isReadOnly() => ro;
        private void w() { if (ro) throw new ReadOnlyBufferException(); }
        public byte[] array() { w(); return hb; }
        public ByteOrder order() => bigEndian ? ByteOrder.BIG_ENDIAN : ByteOrder.LITTLE_ENDIAN;
        public ByteBuffer order(ByteOrder bo) { bigEndian = bo == ByteOrder.BIG_ENDIAN; return this; }
        public byte get() => hb[nextGet()];
        public byte get(int index) => hb[check(index)];
        public ByteBuffer get(byte[] dst) => get(dst, 0, dst.Length);
        public ByteBuffer get(byte[] dst, int offset, int length) { int p = nextGet(length); global::System.Array.Copy(hb, p, dst, offset, length); return this; }
        public ByteBuffer put(byte b) { w(); hb[nextPut()] = b; return this; }
        public ByteBuffer put(int index, byte b) { w(); hb[check(index)] = b; return this; }
        public ByteBuffer put(byte[] src) => put(src, 0, src.Length);
        public ByteBuffer put(byte[] src, int offset, int length) { w(); int p = nextPut(length); global::System.Array.Copy(src, offset, hb, p, length); return this; }
        public ByteBuffer put(ByteBuffer src) { int n = src.remaining(); byte[] t = new byte[n]; src.get(t); return put(t); }
        public ByteBuffer compact() { w(); int n = remaining(); global::System.Array.Copy(hb, off + pos, hb, off, n); pos = n; lim = cap; mrk = -1; return this; }
        private long rd(int p, int n) { long v = 0; for (int i = 0; i < n; i++) v = bigEndian ? (v << 8) | hb[p + i] : v | ((long)hb[p + i] << (8 * i)); return v; }
        private void wr(int p, int n, long v) { for (int i = 0; i < n; i++) hb[p + i] = (byte)(bigEndian ? v >> (8 * (n - 1 - i)) : v >> (8 * i)); }
        public short getShort() => (short)rd(nextGet(2), 2);
        public short getShort(int i) => (short)rd(check(i, 2), 2);
        public char getChar() => (char)rd(nextGet(2), 2);
        public char getChar(int i) => (char)rd(check(i, 2), 2);
        public int getInt() => (int)rd(nextGet(4), 4);
        public int getInt(int i) => (int)rd(check(i, 4), 4);
        public long getLong() => rd(nextGet(8), 8);
        public long getLong(int i) => rd(check(i, 8), 8);
        public float getFloat() => global::System.BitConverter.Int32BitsToSingle(getInt());
        public float getFloat(int i) => global::System.BitConverter.Int32BitsToSingle(getInt(i));
        public double getDouble() => global::System.BitConverter.Int64BitsToDouble(getLong());
        public double getDouble(int i) => global::System.BitConverter.Int64BitsToDouble(getLong(i));
        public ByteBuffer putShort(short v) { w(); wr(nextPut(2), 2, v); return this; }
        public ByteBuffer putShort(int i, short v) { w(); wr(check(i, 2), 2, v); return this; }
        public ByteBuffer putChar(char v) { w(); wr(nextPut(2), 2, v); return this; }
        public ByteBuffer putInt(int v) { w(); wr(nextPut(4), 4, v); return this; }
        public ByteBuffer putInt(int i, int v) { w(); wr(check(i, 4), 4, v); return this; }
        public ByteBuffer putLong(long v) { w(); wr(nextPut(8), 8, v); return this; }
        public ByteBuffer putLong(int i, long v) { w(); wr(check(i, 8), 8, v); return this; }
        public ByteBuffer putFloat(float v) => putInt(global::System.BitConverter.SingleToInt32Bits(v));
        public ByteBuffer putDouble(double v) => putLong(global::System.BitConverter.DoubleToInt64Bits(v));
        public new ByteBuffer position(int p) { base.position(p); return this; }
        public new ByteBuffer limit(int l) { base.limit(l); return this; }
        public new ByteBuffer flip() { base.flip(); return this; }
        public new ByteBuffer clear() { base.clear(); return this; }
        public new ByteBuffer rewind() { base.rewind(); return this; }
        public new ByteBuffer mark() { base.mark(); return this; }
        public new ByteBuffer reset() { base.reset(); return this; }
        public int compareTo(object o)
        {
            var that = (ByteBuffer)o;
            int n = global::System.Math.Min(remaining(), that.remaining());
            // C# bytes are unsigned, so 0x80 sorts above 0x7F here; Java compares bytes as signed,
            // where 0x80 is -128 and sorts first.
            for (int i = 0; i < n; i++) { int c = hb[off + pos + i].CompareTo(that.hb[that.off + that.pos + i]); if (c != 0) return c; }
            return remaining() - that.remaining();
        }
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is ByteBuffer b && compareTo(b) == 0;
        /// <summary>
        /// Also sums unsigned byte values, so a buffer holding any byte of 0x80 or more hashes
        /// differently from Java.
        /// </summary>
        public override int hashCode() { int h = 1; for (int i = lim - 1; i >= pos; i--) h = 31 * h + hb[off + i]; return h; }
        public override string toString() => "java.nio.HeapByteBuffer[pos=" + pos + " lim=" + lim + " cap=" + cap + "]";
    }

    public partial class CharBuffer : Buffer, java.lang.Comparable, java.lang.CharSequence.__Interface, java.lang.Appendable, java.lang.Readable
    {
        internal readonly char[] hb;
        private CharBuffer(char[] hb, int off, int cap) : base(cap, off) { this.hb = hb; }
        public static CharBuffer allocate(int capacity) => new CharBuffer(new char[capacity], 0, capacity);
        public static CharBuffer wrap(char[] array) => new CharBuffer(array, 0, array.Length);
        public static CharBuffer wrap(char[] array, int offset, int length) { var b = wrap(array); b.lim = offset + length; b.pos = offset; return b; }
        /// <summary>
        /// Gives a writable buffer over a copy; Java's CharSequence wrap is read-only.
        /// </summary>
        public static CharBuffer wrap(java.lang.CharSequence csq) => wrap(csq.toString().ToCharArray());
        public char[] array() => hb;
        public char get() => hb[nextGet()];
        public char get(int index) => hb[check(index)];
        public CharBuffer get(char[] dst) => get(dst, 0, dst.Length);
        public CharBuffer get(char[] dst, int offset, int length) { int p = nextGet(length); global::System.Array.Copy(hb, p, dst, offset, length); return this; }
        public CharBuffer put(char c) { hb[nextPut()] = c; return this; }
        public CharBuffer put(char[] src) => put(src, 0, src.Length);
        public CharBuffer put(char[] src, int offset, int length) { int p = nextPut(length); global::System.Array.Copy(src, offset, hb, p, length); return this; }
        public CharBuffer put(string s) => put(s.ToCharArray());
        public CharBuffer slice() => new CharBuffer(hb, off + pos, remaining());
        public new CharBuffer position(int p) { base.position(p); return this; }
        public new CharBuffer limit(int l) { base.limit(l); return this; }
        public new CharBuffer flip() { base.flip(); return this; }
        public new CharBuffer clear() { base.clear(); return this; }
        public new CharBuffer rewind() { base.rewind(); return this; }
        public int length() => remaining();
        public char charAt(int index) => get(pos + index);
        public java.lang.CharSequence subSequence(int start, int end) => java.lang.CharSequence.Cast(new string(hb, off + pos + start, end - start));
        public override string toString() => new string(hb, off + pos, remaining());
        public java.lang.Appendable append(java.lang.CharSequence csq) => put(csq.toString());
        public java.lang.Appendable append(java.lang.CharSequence csq, int start, int end) => put(csq.toString().Substring(start, end - start));
        public java.lang.Appendable append(char c) => put(c);
        public int compareTo(object o) => string.CompareOrdinal(toString(), ((CharBuffer)o).toString());
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is CharBuffer b && toString() == b.toString();
        /// <summary>
        /// Uses the string hash of the remaining chars; Java's CharBuffer hashes like ByteBuffer,
        /// starting at 1 and running from limit-1 down to position, so the values differ.
        /// </summary>
        public override int hashCode() => java.lang.String.instancehelper_hashCode(toString());
    }
}
