/*
 * Wraps a Writer so that each character is written XORed with the low byte of the previous
 * character, starting from a fixed key, so decoding needs the stream from its start. With
 * oldEncode set, text is instead held until flush and written by the older rule.
 */
using cytanor.lib.io;
using ikvm.lang;

namespace cytanor.lib.json
{
	public class EncodedWriter : global::java.io.Writer
	{
		public EncodedWriter(global::java.io.OutputStream output)
			: this(new global::cytanor.lib.io.UTF8StreamWriter(output))
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override void close()
		{
			// Flushing first ensures that buffered older-mode text reaches the inner writer before
			// it is closed.
			this.flush();
			this.writer.close();
		}

		public EncodedWriter(global::java.io.Writer output)
		{
			// The key chains across all writes, e.g. 'A' (65) goes out as 65^71 = 6, then 'B' as
			// 66^65 = 3.
			this.key = 71;
			this.writer = output;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override void flush()
		{
			if (this.oldEncodeBuffer != null)
			{
				// The older mode writes the buffered text in reverse, each character raised by
				// one; the buffer is then cleared so the same text is not written again.
				for (int i = this.oldEncodeBuffer.length() - 1; i >= 0; i += -1)
				{
					this.writer.write((ushort)(this.oldEncodeBuffer.charAt(i) + '\u0001'));
				}
				this.oldEncodeBuffer.setLength(0);
			}
			this.writer.flush();
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override void write(int ch)
		{
			if (this.oldEncodeBuffer != null)
			{
				this.oldEncodeBuffer.append((char)ch);
				return;
			}
			// Only the low eight bits change, since key never exceeds 255.
			this.writer.write(ch ^ this.key);
			this.key = (ch & 255);
		}

		public EncodedWriter(global::java.io.OutputStream output, bool oldEncode)
			: this(output)
		{
			if (oldEncode)
			{
				this.oldEncodeBuffer = new global::java.lang.StringBuilder();
			}
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		public override void write(char[] cbuf, int off, int len)
		{
			if (this.oldEncodeBuffer != null)
			{
				this.oldEncodeBuffer.append(cbuf, off, len);
				return;
			}
			for (int i = 0; i < len; i++)
			{
				// Each char goes through write(int) so that the key chain keeps advancing.
				this.write(cbuf[off + i]);
			}
		}

		private global::java.io.Writer writer;

		private int key;

		private global::java.lang.StringBuilder oldEncodeBuffer;
	}
}
