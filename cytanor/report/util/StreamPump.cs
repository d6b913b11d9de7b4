/*
 * Copies bytes from one stream to another, either up to a byte count or until end of input. Both
 * streams are fixed at construction and must be non-null. CopyBytes holds the loop, and
 * CopyRemaining and CopyRemainingAndClose are built on it.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.report.util
{
	/// <summary>
	/// Copies the content from one {@link InputStream} to another {@link OutputStream}
	/// </summary>
	[SourceFile("SourceFile")]
	public class StreamPump : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			130,
			233,
			52,
			104,
			232,
			76,
			104,
			104,
			113,
			145
		})]
		public StreamPump(InputStream @is, OutputStream output)
		{
			this.input = null;
			this.output = null;
			this.input = @is;
			this.output = output;
			// Either null stream throws IllegalArgumentException.
			if (this.input == null || this.output == null)
			{
				string message = "The passed InputStream/OutputStream was null";
				throw new IllegalArgumentException(message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			107
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public virtual void CopyRemaining()
		{
			// -1 means no limit, so copying runs until end of input.
			this.CopyBytes(-1L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			103,
			108,
			110
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public virtual void CopyRemainingAndClose()
		{
			// The streams are closed only after copying finishes. If copying throws, both stay
			// open.
			this.CopyRemaining();
			this.input.close();
			this.output.close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			107,
			102,
			227,
			69,
			100,
			236,
			69,
			106,
			137,
			110,
			179,
			226,
			69,
			100,
			162,
			189,
			3,
			163,
			133,
			131,
			111,
			134,
			105
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public virtual void CopyBytes(long length)
		{
			long remaining = long.MaxValue;
			if (length != -1L)
			{
				remaining = length;
			}
			// Ten zero-byte reads, each followed by a 10 ms sleep, are allowed for the whole copy,
			// since successful reads don't reset the count. Interruptions during the sleep are
			// ignored.
			int retries = 10;
			byte[] buffer = new byte[3072];
			do
			{
				if (remaining < 3072L)
				{
					// Near the limit, the buffer shrinks so a read can't pass it. With length
					// 5000, the first read takes up to 3072 bytes, then the buffer becomes 1928
					// bytes.
					buffer = new byte[remaining];
				}
				int read = this.input.read(buffer);
				if (read == -1)
				{
					break;
				}
				if (read == 0)
				{
					if (retries == 0)
					{
						break;
					}
					try
					{
						java.lang.Thread.sleep(10L);
					}
					catch (InterruptedException)
					{
					}
					retries--;
					continue;
				}
				this.output.write(buffer, 0, read);
				remaining -= read;
			}
			while (remaining != 0L);
		}

		private InputStream input;

		private OutputStream output;
	}
}
