using java.io;
using javax.swing.text;

namespace cytanor.html.parser
{
	/// <summary>
	/// A reader that characters can be pushed back into: the last one pushed is read first. The
	/// CSS parser uses it to look ahead ("&lt;!--", "/*").
	/// </summary>
	public class PushReader : Reader
	{
		private readonly Reader input;

		private char[] pushed = new char[16];

		private int pushedCount;

		public PushReader(Reader input)
		{
			this.input = input;
		}

		/// <summary>Gives c back; the next read returns it.</summary>
		public virtual void push(char c)
		{
			if (pushedCount == pushed.Length)
			{
				char[] bigger = new char[pushed.Length * 2];
				global::System.Array.Copy(pushed, bigger, pushedCount);
				pushed = bigger;
			}
			pushed[pushedCount++] = c;
		}

		public override int read()
		{
			if (pushedCount > 0)
			{
				return pushed[--pushedCount];
			}
			return input.read();
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (len == 0)
			{
				return 0;
			}
			int count = 0;
			while (count < len && pushedCount > 0)
			{
				cbuf[off + count++] = pushed[--pushedCount];
			}
			if (count < len)
			{
				int n = input.read(cbuf, off + count, len - count);
				if (n > 0)
				{
					count += n;
				}
				else if (count == 0)
				{
					return -1;
				}
			}
			return count;
		}

		public override void close()
		{
			input.close();
		}

		/// <summary>
		/// Looks at the start of the text: a UTF-8 byte order mark read in another charset (the
		/// bytes EF BB BF as three characters) means the text is UTF-8, and ChangedCharSetException
		/// says so. Otherwise the characters are given back and a BOM read as UTF-8 is skipped.
		/// </summary>
		public virtual void checkForUtf8Prefix()
		{
			int c1 = read();
			if (c1 == 0xFEFF)
			{
				return;
			}
			if (c1 != 0xEF)
			{
				if (c1 >= 0)
				{
					push((char)c1);
				}
				return;
			}
			int c2 = read();
			if (c2 != 0xBB)
			{
				if (c2 >= 0)
				{
					push((char)c2);
				}
				push((char)c1);
				return;
			}
			int c3 = read();
			if (c3 != 0xBF)
			{
				if (c3 >= 0)
				{
					push((char)c3);
				}
				push((char)c2);
				push((char)c1);
				return;
			}
			throw new ChangedCharSetException("UTF-8", true);
		}
	}
}
