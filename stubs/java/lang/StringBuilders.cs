// Stand-in for java.lang.StringBuilder and java.lang.StringBuffer (same members; Java's buffer is synchronized, one thread per builder here).
namespace java.lang
{
    public sealed partial class StringBuilder : AbstractStringBuilder, java.io.Serializable.__Interface
    {
        public StringBuilder() { }
        public StringBuilder(int capacity) : base(capacity) { }
        public StringBuilder(string s) : base(s) { }
        public StringBuilder(CharSequence cs) : base(cs.toString()) { }

        public StringBuilder append(object o) { doAppend(o); return this; }
        public StringBuilder append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuilder append(CharSequence cs) { doAppend(cs.isNull() ? null : cs.toString()); return this; }
        public StringBuilder append(CharSequence cs, int start, int end) { string s = cs.isNull() ? "null" : cs.toString(); sb.Append(s, start, end - start); return this; }
        public StringBuilder append(StringBuffer b) { doAppend(b); return this; }
        public StringBuilder append(char[] str) { sb.Append(str); return this; }
        public StringBuilder append(char[] str, int offset, int len) { sb.Append(str, offset, len); return this; }
        public StringBuilder append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public StringBuilder append(char c) { sb.Append(c); return this; }
        public StringBuilder append(int i) { sb.Append(Integer.toString(i)); return this; }
        public StringBuilder append(long l) { sb.Append(Long.toString(l)); return this; }
        public StringBuilder append(float f) { sb.Append(Float.toString(f)); return this; }
        public StringBuilder append(double d) { sb.Append(Double.toString(d)); return this; }
        /// <summary>
        /// ConvertFromUtf32 throws ArgumentOutOfRangeException for a surrogate code point such as
        /// 0xD800, which Java appends as a lone char; Java throws IllegalArgumentException only for
        /// values outside 0 to 0x10FFFF.
        /// </summary>
        public StringBuilder appendCodePoint(int cp) { sb.Append(char.ConvertFromUtf32(cp)); return this; }
        public StringBuilder insert(int offset, object o) { return insert(offset, String.valueOf(o)); }
        public StringBuilder insert(int offset, string s)
        {
            if (offset < 0 || offset > sb.Length) throw new StringIndexOutOfBoundsException(offset);
            sb.Insert(offset, s ?? "null"); return this;
        }
        public StringBuilder insert(int offset, char c) { return insert(offset, c.ToString()); }
        public StringBuilder insert(int offset, char[] str) { return insert(offset, new string(str)); }
        public StringBuilder insert(int index, char[] str, int offset, int len) { return insert(index, new string(str, offset, len)); }
        public StringBuilder insert(int offset, int i) { return insert(offset, Integer.toString(i)); }
        public StringBuilder insert(int offset, long l) { return insert(offset, Long.toString(l)); }
        /// <summary>
        /// There is no float overload, so a float argument binds here and prints as the widened
        /// double: 0.1f gives 0.10000000149011612, where Java's insert(int, float) gives 0.1.
        /// </summary>
        public StringBuilder insert(int offset, double d) { return insert(offset, Double.toString(d)); }
        public StringBuilder insert(int offset, bool b) { return insert(offset, b ? "true" : "false"); }
        public StringBuilder delete(int start, int end)
        {
            if (end > sb.Length) end = sb.Length;
            checkRange(start, end);
            sb.Remove(start, end - start); return this;
        }
        public StringBuilder deleteCharAt(int index)
        {
            if ((uint)index >= (uint)sb.Length) throw new StringIndexOutOfBoundsException(index);
            sb.Remove(index, 1); return this;
        }
        public StringBuilder replace(int start, int end, string str)
        {
            if (end > sb.Length) end = sb.Length;
            checkRange(start, end);
            // A null str deletes the range and inserts nothing, since the .NET Insert ignores
            // null, while Java's replace throws NullPointerException.
            sb.Remove(start, end - start).Insert(start, str); return this;
        }
        public StringBuilder reverse()
        {
            char[] a = sb.ToString().ToCharArray();
            global::System.Array.Reverse(a);
            for (int i = 0; i < a.Length - 1; i++)
                if (char.IsLowSurrogate(a[i]) && char.IsHighSurrogate(a[i + 1])) { (a[i], a[i + 1]) = (a[i + 1], a[i]); i++; }
            sb.Clear().Append(a); return this;
        }
    }

    public sealed partial class StringBuffer : AbstractStringBuilder, java.io.Serializable.__Interface
    {
        public StringBuffer() { }
        public StringBuffer(int capacity) : base(capacity) { }
        public StringBuffer(string s) : base(s) { }
        public StringBuffer(CharSequence cs) : base(cs.toString()) { }

        public StringBuffer append(object o) { doAppend(o); return this; }
        public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuffer append(CharSequence cs) { doAppend(cs.isNull() ? null : cs.toString()); return this; }
        public StringBuffer append(CharSequence cs, int start, int end) { string s = cs.isNull() ? "null" : cs.toString(); sb.Append(s, start, end - start); return this; }
        public StringBuffer append(StringBuffer b) { doAppend(b); return this; }
        public StringBuffer append(char[] str) { sb.Append(str); return this; }
        public StringBuffer append(char[] str, int offset, int len) { sb.Append(str, offset, len); return this; }
        public StringBuffer append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public StringBuffer append(char c) { sb.Append(c); return this; }
        public StringBuffer append(int i) { sb.Append(Integer.toString(i)); return this; }
        public StringBuffer append(long l) { sb.Append(Long.toString(l)); return this; }
        public StringBuffer append(float f) { sb.Append(Float.toString(f)); return this; }
        public StringBuffer append(double d) { sb.Append(Double.toString(d)); return this; }
        public StringBuffer appendCodePoint(int cp) { sb.Append(char.ConvertFromUtf32(cp)); return this; }
        public StringBuffer insert(int offset, object o) { return insert(offset, String.valueOf(o)); }
        public StringBuffer insert(int offset, string s)
        {
            if (offset < 0 || offset > sb.Length) throw new StringIndexOutOfBoundsException(offset);
            sb.Insert(offset, s ?? "null"); return this;
        }
        public StringBuffer insert(int offset, char c) { return insert(offset, c.ToString()); }
        public StringBuffer insert(int offset, char[] str) { return insert(offset, new string(str)); }
        public StringBuffer insert(int offset, int i) { return insert(offset, Integer.toString(i)); }
        public StringBuffer insert(int offset, long l) { return insert(offset, Long.toString(l)); }
        /// <summary>
        /// As in StringBuilder, a float lands here and prints as a double.
        /// </summary>
        public StringBuffer insert(int offset, double d) { return insert(offset, Double.toString(d)); }
        public StringBuffer insert(int offset, bool b) { return insert(offset, b ? "true" : "false"); }
        public StringBuffer delete(int start, int end)
        {
            if (end > sb.Length) end = sb.Length;
            checkRange(start, end);
            sb.Remove(start, end - start); return this;
        }
        public StringBuffer deleteCharAt(int index)
        {
            if ((uint)index >= (uint)sb.Length) throw new StringIndexOutOfBoundsException(index);
            sb.Remove(index, 1); return this;
        }
        public StringBuffer replace(int start, int end, string str)
        {
            if (end > sb.Length) end = sb.Length;
            checkRange(start, end);
            // Here too a null str is ignored, where Java throws NullPointerException.
            sb.Remove(start, end - start).Insert(start, str); return this;
        }
        public StringBuffer reverse()
        {
            char[] a = sb.ToString().ToCharArray();
            global::System.Array.Reverse(a);
            for (int i = 0; i < a.Length - 1; i++)
                if (char.IsLowSurrogate(a[i]) && char.IsHighSurrogate(a[i + 1])) { (a[i], a[i + 1]) = (a[i + 1], a[i]); i++; }
            sb.Clear().Append(a); return this;
        }
    }
}
