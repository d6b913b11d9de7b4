/*
 * Decodes a character stream in one of three modes chosen from its first character: text starting
 * with '[' or '{' passes through unchanged, text starting with '~' is buffered and rewritten, and
 * anything else is undone with a chained XOR. The mode is fixed on the first bulk read, and
 * isOldDecoding throws until then.
 */
using cytanor.lib.io;

namespace cytanor.lib.json
{
	public class EncodedReader : java.io.Reader
	{
		private const char OLD_DECODING = '~';

		internal const char START_XOR = 'G';

		private bool init;

		private bool oldDecoding;

		private java.io.Reader input;

		/// <summary>
		/// Running key: the previously decoded character masked to 8 bits, so each character
		/// depends on the one before it.
		/// </summary>
		private int xor;

		public EncodedReader(java.io.InputStream input) : this(new UTF8StreamReader(input))
		{
		}

		public EncodedReader(java.io.Reader input)
		{
			this.input = input;
		}

		public override void close()
		{
			input.close();
		}

		/// <summary>
		/// Test the encoding mode of this reader.
		/// </summary>
		/// <returns>true if old mode, false otherwise</returns>
		/// <exception cref="java.lang.IllegalStateException">if no data has been read yet</exception>
		public virtual bool isOldDecoding()
		{
			if (!init)
			{
				throw new java.lang.IllegalStateException("No data read");
			}
			return oldDecoding;
		}

		public override int read()
		{
			if (!init)
			{
				return base.read();
			}
			if (oldDecoding)
			{
				return input.read();
			}
			int value = input.read();
			if (value < 0)
			{
				return -1;
			}
			int output = xor ^= value;
			// next xor only 8 bit
			xor &= 255;
			return output;
		}

		public override int read(char[] cbuf, int off, int len)
		{
			int pos = 0;
			if (!init)
			{
				if (len == 0)
				{
					return 0;
				}
				// Set before reading, so an empty stream still counts as initialised.
				init = true;
				int ch = input.read();
				if (ch < 0)
				{
					return -1;
				}
				switch (ch)
				{
					case '[':
					case '{':
						oldDecoding = true;
						cbuf[off] = (char)ch;
						// The bracket becomes the first output character and the raw input fills
						// the rest of the request.
						return input.read(cbuf, off + 1, len - 1) + 1;
					case OLD_DECODING:
						oldDecoding = true;
						java.lang.StringBuilder sbin = new java.lang.StringBuilder();
						sbin.append((char)ch);
						char[] bin = new char[1024];
						int nin;
						while ((nin = input.read(bin)) > 0)
						{
							sbin.append(bin, 0, nin);
						}
						// Reverses the whole buffered text, including the leading '~', and lowers
						// each character by one.
						char[] x = new char[sbin.length()];
						for (int i = x.Length - 1, j = 0; i >= 0; i--)
						{
							x[j++] = (char)(sbin.charAt(i) - 1);
						}
						input.close();
						input = new FastStringReader(java.lang.String.valueOf(x));
						break;
					default:
						oldDecoding = false;
						xor = START_XOR;
						// The seed 'G' applies only to the first character: input 0x2C gives 0x47
						// ^ 0x2C = 0x6B, which becomes the next key.
						xor = cbuf[off + (pos++)] = (char)(ch ^ xor);
						// next xor only 8 bit
						xor &= 255;
						break;
				}
			}
			if (oldDecoding)
			{
				return input.read(cbuf, off, len);
			}

			while (pos < len)
			{
				int value = input.read();
				if (value < 0)
				{
					// Returns -1 only when this call decoded nothing.
					return pos == 0 ? -1 : pos;
				}
				xor = cbuf[off + (pos++)] = (char)(xor ^ value);
				// next xor only 8 bit
				xor &= 255;
			}
			return pos;
		}
	}
}
