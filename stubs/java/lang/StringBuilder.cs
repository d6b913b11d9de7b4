// Stand-in for java.lang.StringBuilder and StringBuffer over global::System.Text.StringBuilder, with Java's append formatting.
namespace java.lang
{
    public abstract partial class AbstractStringBuilder : Object, CharSequence.__Interface, Appendable
    {
        internal readonly global::System.Text.StringBuilder sb;

        protected AbstractStringBuilder() { sb = new global::System.Text.StringBuilder(); }
        /// <summary>
        /// A negative capacity becomes zero here, while Java's constructor throws
        /// NegativeArraySizeException.
        /// </summary>
        protected AbstractStringBuilder(int capacity) { sb = new global::System.Text.StringBuilder(global::System.Math.Max(capacity, 0)); }
        protected AbstractStringBuilder(string s) { sb = new global::System.Text.StringBuilder(s); }

        public int length() => sb.Length;
        public int capacity() => sb.Capacity;
        /// <summary>
        /// With a negative argument the .NET call throws ArgumentOutOfRangeException, while Java's
        /// ensureCapacity does nothing.
        /// </summary>
        public void ensureCapacity(int c) => sb.EnsureCapacity(c);
        /// <summary>
        /// This does nothing, so capacity() keeps its value; Java shrinks the storage to the
        /// length.
        /// </summary>
        public void trimToSize() { }
        public char charAt(int index)
        {
            if ((uint)index >= (uint)sb.Length) throw new StringIndexOutOfBoundsException(index);
            return sb[index];
        }
        public void setCharAt(int index, char c)
        {
            if ((uint)index >= (uint)sb.Length) throw new StringIndexOutOfBoundsException(index);
            sb[index] = c;
        }
        public void setLength(int len)
        {
            if (len < 0) throw new StringIndexOutOfBoundsException(len);
            if (len <= sb.Length) sb.Length = len; else sb.Append('\0', len - sb.Length);
        }
        public string substring(int start) => substring(start, sb.Length);
        public string substring(int start, int end)
        {
            if (start < 0 || end > sb.Length || start > end) throw new StringIndexOutOfBoundsException("start " + start + ", end " + end + ", length " + sb.Length);
            return sb.ToString(start, end - start);
        }
        public CharSequence subSequence(int start, int end) => substring(start, end);
        public int indexOf(string s) => sb.ToString().IndexOf(s, global::System.StringComparison.Ordinal);
        public int indexOf(string s, int from) => String.instancehelper_indexOf(sb.ToString(), s, from);
        public int lastIndexOf(string s) => String.instancehelper_lastIndexOf(sb.ToString(), s);
        public int lastIndexOf(string s, int from) => String.instancehelper_lastIndexOf(sb.ToString(), s, from);
        public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin) => sb.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
        public int codePointAt(int index) => String.instancehelper_codePointAt(sb.ToString(), index);
        public override string toString() => sb.ToString();

        protected void doAppend(object o)
        {
            switch (o)
            {
                case null: sb.Append("null"); break;
                case string s: sb.Append(s); break;
                case CharSequence cs: sb.Append(cs.ToString()); break;
                default: sb.Append(String.valueOf(o)); break;
            }
        }
        protected void checkRange(int start, int end)
        {
            if (start < 0 || start > end || end > sb.Length) throw new StringIndexOutOfBoundsException("start " + start + ", end " + end + ", length " + sb.Length);
        }
        Appendable Appendable.append(CharSequence csq) { doAppend(csq.isNull() ? null : csq.toString()); return this; }
        Appendable Appendable.append(CharSequence csq, int start, int end) { doAppend((csq.isNull() ? "null" : csq.toString()).Substring(start, end - start)); return this; }
        Appendable Appendable.append(char c) { sb.Append(c); return this; }
    }
}
