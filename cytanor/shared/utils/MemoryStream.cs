using java.io;
using java.lang;

namespace cytanor.shared.utils
{
	/// <summary>
	/// A growable byte buffer the writers build their output in: Java-order (big-endian) and
	/// "inverse" (little-endian) numbers, numbers as ASCII text, strings, the viewer's
	/// variable-length ints, and in-place replacing/inserting at earlier positions.
	/// </summary>
	public class MemoryStream : OutputStream
	{
		private const string HexDigits = "0123456789ABCDEF";

		protected internal byte[] buf;
		protected internal int count;

		public MemoryStream() : this(64) { }

		public MemoryStream(int size)
		{
			buf = new byte[size < 1 ? 1 : size];
		}

		private void ensure(int min)
		{
			if (min > buf.Length)
				System.Array.Resize(ref buf, System.Math.Max(buf.Length * 2, min));
		}

		public override void write(int b)
		{
			ensure(count + 1);
			buf[count++] = (byte)b;
		}

		public override void write(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off) throw new IndexOutOfBoundsException();
			ensure(count + len);
			System.Array.Copy(b, off, buf, count, len);
			count += len;
		}

		public virtual void write(MemoryStream other) => write(other.buf, 0, other.count);

		public virtual int size() => count;

		public virtual int getLength() => count;

		/// <summary>Cuts the content to (or pads it with zero bytes up to) the given length.</summary>
		public virtual void setLength(int length)
		{
			ensure(length);
			if (length > count) System.Array.Clear(buf, count, length - count);
			count = length;
		}

		public virtual void reset() { count = 0; }

		public virtual byte[] toByteArray()
		{
			byte[] r = new byte[count];
			System.Array.Copy(buf, r, count);
			return r;
		}

		/// <summary>The content as an array of exactly its length.</summary>
		public virtual byte[] getBuffer()
		{
			if (buf.Length != count) System.Array.Resize(ref buf, count);
			return buf;
		}

		public virtual void writeTo(OutputStream @out) => @out.write(buf, 0, count);
		public virtual void writeTo(OutputStream @out, int offset, int length) => @out.write(buf, offset, length);

		public override string toString() => System.Text.Encoding.UTF8.GetString(buf, 0, count);

		// ---- Java order (big-endian), as java.io.DataOutput ----

		public virtual void writeByte(int v) => write(v);

		public virtual void writeBoolean(bool v) => write(v ? 1 : 0);

		public virtual void writeShort(int v)
		{
			ensure(count + 2);
			buf[count++] = (byte)(v >> 8);
			buf[count++] = (byte)v;
		}

		public virtual void writeInt(int v) => writeInt(v, 4);

		/// <summary>Writes the low <paramref name="byteCount"/> bytes of the value, high byte first.</summary>
		public virtual void writeInt(int v, int byteCount)
		{
			ensure(count + byteCount);
			for (int i = byteCount - 1; i >= 0; i--)
				buf[count++] = (byte)(v >> (8 * i));
		}

		public virtual void writeLong(long v)
		{
			writeInt((int)(v >> 32));
			writeInt((int)v);
		}

		public virtual void writeFloat(float v) => writeInt(Float.floatToIntBits(v));

		public virtual void writeDouble(double v) => writeLong(Double.doubleToLongBits(v));

		/// <summary>Four zero bytes, to be filled in later with <see cref="replaceInt"/>.</summary>
		public virtual void skipInt() => writeInt(0);

		/// <summary>As java.io.DataOutput.writeUTF: a two-byte length, then modified UTF-8.</summary>
		public virtual void writeUTF(string s)
		{
			int start = count;
			writeShort(0);
			foreach (char c in s)
			{
				if (c >= 1 && c <= 0x7F) write(c);
				else if (c <= 0x7FF) { write(0xC0 | (c >> 6)); write(0x80 | (c & 0x3F)); }
				else { write(0xE0 | (c >> 12)); write(0x80 | ((c >> 6) & 0x3F)); write(0x80 | (c & 0x3F)); }
			}
			int len = count - start - 2;
			if (len > 65535) { count = start; throw new UTFDataFormatException("encoded string too long: " + len + " bytes"); }
			replaceWordBigEndian(len, start);
		}

		private void replaceWordBigEndian(int v, int pos)
		{
			buf[pos] = (byte)(v >> 8);
			buf[pos + 1] = (byte)v;
		}

		// ---- "inverse" order (little-endian) ----

		public virtual void writeInversShort(int v)
		{
			ensure(count + 2);
			buf[count++] = (byte)v;
			buf[count++] = (byte)(v >> 8);
		}

		public virtual void writeInverseInt(int v)
		{
			ensure(count + 4);
			for (int i = 0; i < 4; i++) buf[count++] = (byte)(v >> (8 * i));
		}

		public virtual void writeInverseDouble(double v)
		{
			long bits = Double.doubleToLongBits(v);
			writeInverseInt((int)bits);
			writeInverseInt((int)(bits >> 32));
		}

		// ---- replacing and inserting at earlier positions ----

		public virtual void replaceByte(int v, int pos) => buf[pos] = (byte)v;

		/// <summary>Overwrites two bytes at <paramref name="pos"/>, low byte first.</summary>
		public virtual void replaceWord(int v, int pos)
		{
			buf[pos] = (byte)v;
			buf[pos + 1] = (byte)(v >> 8);
		}

		/// <summary>Overwrites four bytes at <paramref name="pos"/>, low byte first.</summary>
		public virtual void replaceDWord(int v, int pos)
		{
			for (int i = 0; i < 4; i++) buf[pos + i] = (byte)(v >> (8 * i));
		}

		/// <summary>Overwrites four bytes at <paramref name="pos"/>, high byte first.</summary>
		public virtual void replaceInt(int v, int pos)
		{
			for (int i = 0; i < 4; i++) buf[pos + i] = (byte)(v >> (8 * (3 - i)));
		}

		public virtual void replaceBytes(byte[] src, int srcOffset, int pos, int length)
		{
			System.Array.Copy(src, srcOffset, buf, pos, length);
		}

		public virtual void insertBytes(int pos, byte[] b, int off, int len)
		{
			ensure(count + len);
			System.Array.Copy(buf, pos, buf, pos + len, count - pos);
			System.Array.Copy(b, off, buf, pos, len);
			count += len;
		}

		public virtual void insertBytes(int pos, byte[] b) => insertBytes(pos, b, 0, b.Length);

		public virtual void insertBytes(int pos, MemoryStream other) => insertBytes(pos, other.buf, 0, other.count);

		// ---- text ----

		/// <summary>The low byte of each character (ASCII / ISO-8859-1 text).</summary>
		public virtual void writeASCII(string s)
		{
			int n = s.Length;
			ensure(count + n);
			for (int i = 0; i < n; i++) buf[count++] = (byte)s[i];
		}

		public virtual void writeASCII(char[] s)
		{
			ensure(count + s.Length);
			foreach (char c in s) buf[count++] = (byte)c;
		}

		/// <summary>The string as UTF-8 bytes, without a length.</summary>
		public virtual void writeUTF8(string s)
		{
			if (s == null) return;
			write(System.Text.Encoding.UTF8.GetBytes(s));
		}

		/// <summary>The string one byte a character (its low byte, as ISO-8859-1), without a length.</summary>
		public virtual void writeString(string s) => writeASCII(s);

		/// <summary>
		/// The viewer's string: its length as a variable-length int (-1 for null), then each
		/// character as two bytes, high byte first.
		/// </summary>
		public virtual void writeStringJava2(CharSequence cs) => writeStringJava2(cs.ToObject() == null ? null : cs.toString());

		public virtual void writeStringJava2(string s)
		{
			if (s == null)
			{
				writeUTF8Int(-1);
				return;
			}
			writeUTF8Int(s.Length);
			ensure(count + 2 * s.Length);
			foreach (char c in s)
			{
				buf[count++] = (byte)(c >> 8);
				buf[count++] = (byte)c;
			}
		}

		public virtual void writeUTF8Boolean(bool b) => writeUTF8Int(b ? 1 : 0);

		/// <summary>
		/// The viewer's variable-length int. A single 0 byte is -1. Otherwise the position of the
		/// first set bit of the first byte gives the length: 0x80 one byte (7 value bits), 0x40 two
		/// (14), 0x20 three (21), 0x10 four (28). Negative values use the markers 0x08 (one byte),
		/// 0x04 (two), 0x02 (three) and 0x01 (four), their remaining bits sign-extended.
		/// </summary>
		public virtual void writeUTF8Int(int v)
		{
			byte[] enc = encodeUTF8Int(v);
			write(enc, 0, enc.Length);
		}

		/// <summary>Inserts a variable-length int at <paramref name="pos"/>, moving the rest back.</summary>
		public virtual void insertUTF8Int(int pos, int v)
		{
			byte[] enc = encodeUTF8Int(v);
			insertBytes(pos, enc, 0, enc.Length);
		}

		private static byte[] encodeUTF8Int(int v)
		{
			if (v == -1) return new byte[] { 0 };
			int n;
			int mask;
			if (v >= 0)
			{
				n = v < 0x80 ? 1 : v < 0x4000 ? 2 : v < 0x200000 ? 3 : 4;
				mask = 0x80 >> (n - 1);
			}
			else
			{
				n = v >= -8 ? 1 : v >= -1024 ? 2 : v >= -(2 << 16) ? 3 : 4;
				mask = 0x08 >> (n - 1);
			}
			byte[] r = new byte[n];
			int hi = v >> (8 * (n - 1));
			r[0] = (byte)(v >= 0 ? (mask | (hi & (mask - 1))) : (mask | ((hi + mask) & (mask - 1))));
			for (int i = 1; i < n; i++)
				r[i] = (byte)(v >> (8 * (n - 1 - i)));
			return r;
		}

		// ---- numbers as text ----

		public virtual void writeIntAsString(int v) => writeASCII(System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));

		public virtual void writeIntAsString(long v) => writeASCII(System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));

		public virtual void writeDoubleAsString(double v) => writeDoubleAsString(v, 4, true);

		public virtual void writeDoubleAsString(double v, int fractionDigits) => writeDoubleAsString(v, fractionDigits, true);

		/// <summary>
		/// The number in plain decimal notation with at most <paramref name="fractionDigits"/>
		/// fraction digits (rounded half up); with <paramref name="trimZeros"/> trailing zeros and a
		/// bare point are left off.
		/// </summary>
		public virtual void writeDoubleAsString(double v, int fractionDigits, bool trimZeros)
		{
			if (double.IsNaN(v) || double.IsInfinity(v)) v = 0;
			decimal d;
			try { d = (decimal)v; }
			catch (System.OverflowException) { writeASCII(v.ToString("F0", System.Globalization.CultureInfo.InvariantCulture)); return; }
			d = System.Math.Round(d, System.Math.Min(fractionDigits, 28), System.MidpointRounding.AwayFromZero);
			string s = d.ToString("F" + fractionDigits, System.Globalization.CultureInfo.InvariantCulture);
			if (trimZeros && s.IndexOf('.') >= 0)
				s = s.TrimEnd('0').TrimEnd('.');
			if (s == "-0" || (s.StartsWith("-") && s.Trim('-', '0', '.').Length == 0)) s = s.Substring(1);
			writeASCII(s);
		}

		public virtual void writeFloatAsString(float v) => writeDoubleAsString(v, 4, true);

		public virtual void writeFloatAsString(float v, int fractionDigits) => writeDoubleAsString(v, fractionDigits, true);

		/// <summary>A size in twips (1/20 point) written as points.</summary>
		public virtual void writeTwipsAsPoints(int twips) => writeDoubleAsString(twips / 20.0, 2, true);

		/// <summary>Two upper-case hex digits of the low byte.</summary>
		public virtual void writeByteAsHexString(int b)
		{
			ensure(count + 2);
			buf[count++] = (byte)HexDigits[(b >> 4) & 0xF];
			buf[count++] = (byte)HexDigits[b & 0xF];
		}

		public virtual void writeBytesAsHexString(byte[] b)
		{
			foreach (byte x in b) writeByteAsHexString(x);
		}
	}
}
