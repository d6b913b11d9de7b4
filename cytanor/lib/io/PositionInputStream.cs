/*
 * Wraps an input stream and counts the bytes read or skipped through it.
 */
using IKVM.Attributes;
using global::java.io;

namespace cytanor.lib.io
{
	public class PositionInputStream : InputStream
	{
		public PositionInputStream(InputStream @in)
		{
			this.@in = @in;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override void close()
		{
			this.@in.close();
		}

		public virtual long getPosition()
		{
			return this.position;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override int read(byte[] b, int off, int len)
		{
			int num = this.@in.read(b, off, len);
			// End of stream returns -1 and a zero-length read returns 0, so neither moves the
			// position.
			if (num > 0)
			{
				this.position += num;
			}
			return num;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override int read()
		{
			int num = this.@in.read();
			if (num >= 0)
			{
				this.position += 1L;
			}
			return num;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override long skip(long skip)
		{
			// Adds the count actually skipped, which may be less than requested.
			long num = this.@in.skip(skip);
			if (num > 0L)
			{
				this.position += num;
			}
			return num;
		}

		public override void mark(int readlimit)
		{
			this.@in.mark(readlimit);
			// Saving the position with the mark lets reset roll it back; e.g. mark at 100, read 20
			// bytes to reach 120, and reset gives 100 again.
			this.markedPosition = this.position;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override void reset()
		{
			this.@in.reset();
			this.position = this.markedPosition;
		}

		[ThrowsAttribute(typeof(IOException))]
		public override int read(byte[] b)
		{
			// Goes through the three-argument read so the bytes are counted once.
			return this.read(b, 0, b.Length);
		}

		[ThrowsAttribute(typeof(IOException))]
		public override int available()
		{
			return this.@in.available();
		}

		public override bool markSupported()
		{
			return this.@in.markSupported();
		}

		private InputStream @in;

		private long position;

		private long markedPosition;
	}
}
