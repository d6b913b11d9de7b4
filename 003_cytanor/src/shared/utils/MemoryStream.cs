using java.io;
using java.lang;

namespace cytanor.shared.utils
{
	/// <summary>
	/// A growable byte buffer that the writers of every output format fill: raw bytes, big-endian
	/// numbers (Java DataOutput order), little-endian ("inverse") numbers for the binary Office
	/// formats, numbers as ASCII text for PDF/PostScript/HTML/SVG, and the variable-length integers
	/// and strings of the viewer's token format (read back by cytanor.viewer.TokenReader). Values
	/// already written can be replaced or have bytes inserted before them.
	/// </summary>
	public class MemoryStream : OutputStream
	{
		private static readonly byte[] HexDigits = System.Text.Encoding.ASCII.GetBytes("0123456789ABCDEF");

		private byte[] buf;

		private int count;

		public MemoryStream() : this(1024)
		{
		}

		public MemoryStream(int size)
		{
			buf = new byte[System.Math.Max(size, 16)];
		}

		private void Ensure(int extra)
		{
			int needed = count + extra;
			if (needed > buf.Length)
			{
				byte[] grown = new byte[System.Math.Max(needed, buf.Length * 2)];
				System.Array.Copy(buf, grown, count);
				buf = grown;
			}
		}

		public override void write(int b)
		{
			Ensure(1);
			buf[count++] = (byte)b;
		}

		public override void write(byte[] b)
		{
			write(b, 0, b.Length);
		}

		public override void write(byte[] b, int off, int len)
		{
			Ensure(len);
			System.Array.Copy(b, off, buf, count, len);
			count += len;
		}

		/// <summary>Appends the whole content of another buffer.</summary>
		public virtual void write(MemoryStream other)
		{
			write(other.buf, 0, other.count);
		}

		public virtual int size()
		{
			return count;
		}

		public virtual int getLength()
		{
			return count;
		}

		/// <summary>Cuts the content to the given length (or grows it with zero bytes).</summary>
		public virtual void setLength(int length)
		{
			if (length > count)
			{
				Ensure(length - count);
				System.Array.Clear(buf, count, length - count);
			}
			count = length;
		}

		public virtual void reset()
		{
			count = 0;
		}

		/// <summary>The internal array; only the first size() bytes are content.</summary>
		public virtual byte[] getBuffer()
		{
			return buf;
		}

		public virtual byte[] toByteArray()
		{
			byte[] result = new byte[count];
			System.Array.Copy(buf, result, count);
			return result;
		}

		public virtual void writeTo(OutputStream output)
		{
			output.write(buf, 0, count);
		}

		public virtual void writeTo(OutputStream output, int offset, int length)
		{
			output.write(buf, offset, length);
		}

		public virtual void writeByte(int b)
		{
			write(b);
		}

		public virtual void writeBoolean(bool b)
		{
			write(b ? 1 : 0);
		}

		// Big-endian values, as java.io.DataOutputStream writes them.

		public virtual void writeShort(int v)
		{
			Ensure(2);
			buf[count++] = (byte)(v >> 8);
			buf[count++] = (byte)v;
		}

		public virtual void writeInt(int v)
		{
			writeInt(v, 4);
		}

		/// <summary>The lowest <paramref name="bytes"/> bytes of the value, big-endian.</summary>
		public virtual void writeInt(int v, int bytes)
		{
			Ensure(bytes);
			for (int shift = (bytes - 1) * 8; shift >= 0; shift -= 8)
			{
				buf[count++] = (byte)(v >> shift);
			}
		}

		public virtual void writeLong(long v)
		{
			writeInt((int)(v >> 32));
			writeInt((int)v);
		}

		public virtual void writeFloat(float f)
		{
			writeInt(Float.floatToIntBits(f));
		}

		public virtual void writeDouble(double d)
		{
			writeLong(Double.doubleToLongBits(d));
		}

		/// <summary>Java's modified UTF-8 with a two-byte length, as DataOutput.writeUTF.</summary>
		public virtual void writeUTF(string s)
		{
			int start = count;
			writeShort(0);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c >= 1 && c <= 0x7F)
				{
					write(c);
				}
				else if (c <= 0x7FF)
				{
					write(0xC0 | (c >> 6));
					write(0x80 | (c & 0x3F));
				}
				else
				{
					write(0xE0 | (c >> 12));
					write(0x80 | ((c >> 6) & 0x3F));
					write(0x80 | (c & 0x3F));
				}
			}
			int length = count - start - 2;
			if (length > 65535)
			{
				count = start;
				throw new UTFDataFormatException("encoded string too long: " + length + " bytes");
			}
			buf[start] = (byte)(length >> 8);
			buf[start + 1] = (byte)length;
		}

		// Little-endian values for the binary Office formats.

		public virtual void writeInversShort(int v)
		{
			Ensure(2);
			buf[count++] = (byte)v;
			buf[count++] = (byte)(v >> 8);
		}

		public virtual void writeInverseInt(int v)
		{
			Ensure(4);
			buf[count++] = (byte)v;
			buf[count++] = (byte)(v >> 8);
			buf[count++] = (byte)(v >> 16);
			buf[count++] = (byte)(v >> 24);
		}

		public virtual void writeInverseDouble(double d)
		{
			long bits = Double.doubleToLongBits(d);
			writeInverseInt((int)bits);
			writeInverseInt((int)(bits >> 32));
		}

		/// <summary>Writes a little-endian 16-bit value over the bytes at <paramref name="offset"/>.</summary>
		public virtual void replaceWord(int value, int offset)
		{
			buf[offset] = (byte)value;
			buf[offset + 1] = (byte)(value >> 8);
		}

		/// <summary>Writes a little-endian 32-bit value over the bytes at <paramref name="offset"/>.</summary>
		public virtual void replaceDWord(int value, int offset)
		{
			buf[offset] = (byte)value;
			buf[offset + 1] = (byte)(value >> 8);
			buf[offset + 2] = (byte)(value >> 16);
			buf[offset + 3] = (byte)(value >> 24);
		}

		/// <summary>Writes a big-endian 32-bit value over the bytes at <paramref name="offset"/>.</summary>
		public virtual void replaceInt(int value, int offset)
		{
			buf[offset] = (byte)(value >> 24);
			buf[offset + 1] = (byte)(value >> 16);
			buf[offset + 2] = (byte)(value >> 8);
			buf[offset + 3] = (byte)value;
		}

		public virtual void replaceByte(int value, int offset)
		{
			buf[offset] = (byte)value;
		}

		/// <summary>Copies <paramref name="length"/> bytes of <paramref name="src"/> over the content at <paramref name="destOffset"/>.</summary>
		public virtual void replaceBytes(byte[] src, int srcOffset, int destOffset, int length)
		{
			if (destOffset + length > count)
			{
				setLength(destOffset + length);
			}
			System.Array.Copy(src, srcOffset, buf, destOffset, length);
		}

		/// <summary>Reserves four bytes, to be filled later with replaceInt.</summary>
		public virtual void skipInt()
		{
			Ensure(4);
			count += 4;
		}

		public virtual void insertBytes(int offset, byte[] bytes)
		{
			insertBytes(offset, bytes, 0, bytes.Length);
		}

		public virtual void insertBytes(int offset, MemoryStream other)
		{
			insertBytes(offset, other.buf, 0, other.count);
		}

		public virtual void insertBytes(int offset, byte[] bytes, int start, int length)
		{
			Ensure(length);
			System.Array.Copy(buf, offset, buf, offset + length, count - offset);
			System.Array.Copy(bytes, start, buf, offset, length);
			count += length;
		}

		// Text.

		/// <summary>Each char as one byte (its low eight bits).</summary>
		public virtual void writeASCII(string s)
		{
			Ensure(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				buf[count++] = (byte)s[i];
			}
		}

		/// <summary>Each char as one byte (its low eight bits), as writeASCII.</summary>
		public virtual void writeString(string s)
		{
			writeASCII(s);
		}

		/// <summary>The string's UTF-8 bytes, with no length.</summary>
		public virtual void writeUTF8(string s)
		{
			write(System.Text.Encoding.UTF8.GetBytes(s));
		}

		public virtual void writeIntAsString(int v)
		{
			writeASCII(System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The number in plain decimal notation (never an exponent) rounded to
		/// <paramref name="fractionDigits"/> places, trailing zeros and a trailing point dropped.
		/// </summary>
		public virtual void writeDoubleAsString(double d, int fractionDigits)
		{
			writeDoubleAsString(d, fractionDigits, true);
		}

		/// <summary>
		/// The number rounded to <paramref name="fractionDigits"/> places in plain decimal notation;
		/// with <paramref name="trimZeros"/> the trailing zeros (and a trailing point) are dropped,
		/// otherwise all places are written.
		/// </summary>
		public virtual void writeDoubleAsString(double d, int fractionDigits, bool trimZeros)
		{
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				d = 0;
			}
			string text = System.Math.Round(d, System.Math.Min(fractionDigits, 15), System.MidpointRounding.AwayFromZero)
				.ToString("F" + fractionDigits, System.Globalization.CultureInfo.InvariantCulture);
			if (trimZeros && text.IndexOf('.') >= 0)
			{
				text = text.TrimEnd('0').TrimEnd('.');
			}
			if (text == "-0")
			{
				text = "0";
			}
			writeASCII(text);
		}

		/// <summary>The number with up to four fraction digits, trailing zeros dropped.</summary>
		public virtual void writeFloatAsString(float f)
		{
			writeDoubleAsString(f, 4, true);
		}

		public virtual void writeFloatAsString(float f, int fractionDigits)
		{
			writeDoubleAsString(f, fractionDigits, true);
		}

		/// <summary>A length in twips (1/20 point) as points, up to two fraction digits.</summary>
		public virtual void writeTwipsAsPoints(int twips)
		{
			writeDoubleAsString(twips / 20.0, 2, true);
		}

		/// <summary>Two upper-case hex digits for the low eight bits.</summary>
		public virtual void writeByteAsHexString(int b)
		{
			Ensure(2);
			buf[count++] = HexDigits[(b >> 4) & 15];
			buf[count++] = HexDigits[b & 15];
		}

		public virtual void writeBytesAsHexString(byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				writeByteAsHexString(bytes[i]);
			}
		}

		// The viewer's token format.

		/// <summary>
		/// A variable-length integer: the count of leading zero bits of the first byte gives the length.
		/// 1xxxxxxx is 0..127, 01xxxxxx + 1 byte is up to 14 bits, 001xxxxx + 2 bytes 21 bits,
		/// 0001xxxx + 3 bytes 28 bits; 00001xxx (+0), 000001xx (+1), 0000001x (+2) and 00000001 (+3 bytes)
		/// carry negative values in two's complement; the single byte 0 is -1.
		/// </summary>
		public virtual void writeUTF8Int(int v)
		{
			byte[] encoded = EncodeUTF8Int(v);
			write(encoded, 0, encoded.Length);
		}

		/// <summary>Inserts a variable-length integer at <paramref name="offset"/>, as a length prefix.</summary>
		public virtual void insertUTF8Int(int offset, int v)
		{
			byte[] encoded = EncodeUTF8Int(v);
			insertBytes(offset, encoded, 0, encoded.Length);
		}

		private static byte[] EncodeUTF8Int(int v)
		{
			if (v == -1)
			{
				return new byte[] { 0 };
			}
			if (v >= 0)
			{
				if (v < 0x80)
				{
					return new byte[] { (byte)(0x80 | v) };
				}
				if (v < 0x4000)
				{
					return new byte[] { (byte)(0x40 | (v >> 8)), (byte)v };
				}
				if (v < 0x200000)
				{
					return new byte[] { (byte)(0x20 | (v >> 16)), (byte)(v >> 8), (byte)v };
				}
				return new byte[] { (byte)(0x10 | ((v >> 24) & 0x0F)), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
			}
			if (v >= -8)
			{
				return new byte[] { (byte)(0x08 | (v & 0x07)) };
			}
			if (v >= -0x400)
			{
				return new byte[] { (byte)(0x04 | ((v >> 8) & 0x03)), (byte)v };
			}
			if (v >= -0x20000)
			{
				return new byte[] { (byte)(0x02 | ((v >> 16) & 0x01)), (byte)(v >> 8), (byte)v };
			}
			return new byte[] { 0x01, (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}

		public virtual void writeUTF8Boolean(bool b)
		{
			writeUTF8Int(b ? 1 : 0);
		}

		/// <summary>
		/// A string of the token format: its length as a variable-length integer (-1 for null),
		/// then each char as two bytes, big-endian.
		/// </summary>
		public virtual void writeStringJava2(CharSequence cs)
		{
			object value = cs.ToObject();
			if (value == null)
			{
				writeUTF8Int(-1);
				return;
			}
			string s = cs.toString();
			writeUTF8Int(s.Length);
			Ensure(s.Length * 2);
			for (int i = 0; i < s.Length; i++)
			{
				buf[count++] = (byte)(s[i] >> 8);
				buf[count++] = (byte)s[i];
			}
		}

		public override string toString()
		{
			return System.Text.Encoding.Latin1.GetString(buf, 0, count);
		}
	}
}
