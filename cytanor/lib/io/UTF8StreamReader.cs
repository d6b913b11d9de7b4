/*
 * Decodes a UTF-8 byte stream into UTF-16 chars one at a time and drops a leading byte order mark.
 * Characters above U+FFFF become a surrogate pair: read0 returns the high half and keeps the low
 * half in pending for the next call.
 */
using global::java.io;
using global::java.lang;

namespace cytanor.lib.io
{
	public class UTF8StreamReader : global::java.io.Reader
	{
		public UTF8StreamReader(InputStream input)
		{
			this.first = true;
			this.@in = input;
		}

		private int read0()
		{
			if (this.pending != 0)
			{
				int result = this.pending;
				this.pending = 0;
				return result;
			}
			int num = this.@in.read();
			if (num < 0)
			{
				return -1;
			}
			// The lead byte's top four bits give the sequence length: 0-7 means one byte, 12-13
			// two, 14 three and 15 four; 8-11 are stray continuation bytes and fail.
			switch (num >> 4)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				return num;
			case 12:
			case 13:
			{
				int num2 = this.readContinuationByte();
				return (ushort)((num & 31) << 6 | (num2 & 63));
			}
			case 14:
			{
				int num3 = this.readContinuationByte();
				int num4 = this.readContinuationByte();
				return (ushort)((num & 15) << 12 | (num3 & 63) << 6 | (num4 & 63) << 0);
			}
			case 15:
				if ((num & 8) != 0)
				{
					throw new UTFDataFormatException(new StringBuilder().append("malformed input around byte ").append(num).toString());
				}
				num = ((num & 7) << 18 | (this.readContinuationByte() & 63) << 12 | (this.readContinuationByte() & 63) << 6 | (this.readContinuationByte() & 63) << 0);
				// E.g. U+1F600 minus 0x10000 is 0xF600, which gives high 0xD83D and low 0xDE00.
				num -= 65536;
				this.pending = (56320 | (num & 1023));
				return (ushort)(55296 | num >> 10);
			default:
			{
				throw new UTFDataFormatException(new StringBuilder().append("malformed input around byte ").append(num).toString());
			}
			}
		}

		private int readContinuationByte()
		{
			int num = this.@in.read();
			// End of stream reads as -1, which fails this test, so a truncated sequence throws.
			if ((num & 192) != 128)
			{
				throw new UTFDataFormatException(new StringBuilder().append("malformed input around byte ").append(num).toString());
			}
			return num;
		}

		public override int read()
		{
			if (this.first)
			{
				this.first = false;
				int num = this.read0();
				if (num != 65279)
				{
					return num;
				}
			}
			return this.read0();
		}

		public override int read(char[] cbuf, int off, int len)
		{
			int num = off;
			int end = off + len;
			while (off < end)
			{
				int num2 = this.read();
				if (num2 < 0)
				{
					// Returns -1 only when nothing was stored in this call; otherwise it returns
					// the count read before the end.
					return (off <= num) ? -1 : off - num;
				}
				cbuf[off] = (char)num2;
				off++;
			}
			return off - num;
		}

		public override void close()
		{
			this.@in.close();
		}

		public override bool ready()
		{
			return this.@in.available() > 0;
		}

		private InputStream @in;

		private int pending;

		private bool first;
	}
}
