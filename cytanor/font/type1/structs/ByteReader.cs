/*
 * Sequential reader over a byte array with one cursor, position, which starts at 0 and moves with
 * every read, Skip and Seek, so calls must follow the byte layout in order. ReadUnsigned reads
 * big-endian integers, and ReadReal decodes packed nibble-coded reals.
 */
using java.io;
using java.lang;

namespace cytanor.font.type1.structs
{
	public class ByteReader : java.lang.Object
	{
		private byte[] data;

		/// <summary>
		/// Index of the next byte to read. Skip does not check it, so an overshoot shows up at the
		/// next ReadByte or ReadUnsigned as EOFException.
		/// </summary>
		private int position;

		internal virtual byte[] getBuffer()
		{
			return data;
		}

		public ByteReader(byte[] barr) => data = barr;

		internal virtual void Skip(int i)
		{
			int num = position;
			position = num + i;
		}

		internal virtual void Seek(int i)
		{
			bool flag = i >= data.Length;
			if (flag)
			{
				string message = "Index " + i + " is greater then the array length: " + (data.Length - 1);
				throw new IndexOutOfBoundsException(message);
			}
			position = i;
		}

		internal virtual byte ReadByte()
		{
			bool flag = position >= data.Length;
			if (flag)
			{
				throw new EOFException();
			}
			byte[] buffer = data;
			int num = position;
			position = num + 1;
			return buffer[num];
		}

		internal virtual int GetPosition()
		{
			return position;
		}

		/// <summary>
		/// Reads i bytes big-endian, so 0x01 0x02 with i=2 gives 258. It throws EOFException before
		/// consuming anything if fewer than i bytes remain.
		/// </summary>
		internal virtual int ReadUnsigned(int i)
		{
			int num = 0;
			bool flag = data.Length < i + position;
			if (flag)
			{
				throw new EOFException();
			}
			for (int j = 0; j < i; j++)
			{
				int num2 = num << 8;
				byte[] buffer = data;
				int num3 = position;
				position = num3 + 1;
				num = num2 | buffer[num3];
			}
			return num;
		}

		internal virtual int size()
		{
			return data.Length;
		}

		/// <summary>
		/// Takes two 4-bit nibbles per byte, high nibble first. Digits 0-9 build the integer part,
		/// digits after nibble 10 add tenths, hundredths and so on, and digits after 11 or 12 build
		/// a positive or negative exponent. Nibble 14 makes the result negative, and any other
		/// nibble ends the number. Example: 0x1A 0x5F reads 1, point, 5, end, giving 1.5.
		/// </summary>
		internal virtual double ReadReal()
		{
			double value = 0.0;
			int negative = 0;
			int exponentSign = 0;
			int exponent = 0;
			float fraction = 1f;
			int current = (sbyte)data[position++];
			while (true)
			{
				if (current == -35)
				{
					current = (sbyte)data[position++];
				}
				int nibble = current >> 4 & 15;
				// Shifting in 13 marks the used nibble. Once both nibbles are used, current equals
				// 0xDD (-35 as sbyte) and the check above loads the next byte.
				current = (sbyte)(current << 4 | 13);
				if (nibble < 10)
				{
					if (exponentSign != 0)
					{
						exponent = exponent * 10 + nibble;
					}
					else if (fraction == 1f)
					{
						value = value * 10.0 + nibble;
					}
					else
					{
						value = value + (float)(nibble * fraction);
						fraction /= 10f;
					}
				}
				else if (nibble == 10)
				{
					fraction = 0.1f;
				}
				else if (nibble == 11)
				{
					exponentSign = 1;
				}
				else if (nibble == 12)
				{
					exponentSign = -1;
				}
				else if (nibble == 14)
				{
					negative = 1;
				}
				else
				{
					break;
				}
			}
			return (negative == 0 ? 1 : -1) * value * java.lang.Math.pow(10.0, exponent * exponentSign);
		}
	}
}
