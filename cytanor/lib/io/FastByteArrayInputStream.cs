using System;
namespace cytanor.lib.io
{
	/**
	 * This class is an extension of <code>java.io.InputStream</code> and
	 * it's direct replacement when a byte array shall be read.<p>
	 * This version significant faster than {@link java.io.ByteArrayInputStream}
	 * and could made much faster if necessary by some minor modification.
	 * If you want to use this class as replace for the original one then use
	 * variable <code>count</code> instead of a call to the method
	 * {@link #available()} during the read.
	 */
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class FastByteArrayInputStream : global::java.io.InputStream
	{
		/**
		 * The byte array
		 */
		protected internal byte[] buf;

		/**
		 * The current position of the stream
		 */
		protected internal int pos;

		/**
		 * The position of last mark.
		 * @see #mark(int)
		 */
		protected internal int markPosition;

		/**
		 * The size of the current stream.
		 */
		protected internal int count;

		/**
		* Default constructor, just give them to their base class.
		* @param buf array of bytes
		* @see java.io.InputStream#InputStream()
		*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 128, 98, 233, 34, 232, 95, 104,
				104, 113, 104
			})]
		public FastByteArrayInputStream(byte[] buf, int offset, int length)
		{
			this.markPosition = 0;
			this.buf = buf;
			this.pos = offset;
			// count is an end index, not a length. For example, offset 4 and length 10 on an
			// 8-byte array give count 8.
			this.count = global::java.lang.Math.min(offset + length, buf.Length);
			// A reset before any mark returns to offset, not to 0.
			this.markPosition = offset;
		}

		/**
		* Default constructor, just give them to their base class.
		* @param buf array of bytes
		* @see java.io.InputStream#InputStream()
		*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 131, 66, 109
			})]
		public FastByteArrayInputStream(byte[] buf) : this(buf, 0, buf.Length)
		{
		}

		/**
		 * Reads the next byte from the {@link #buf}-array. The current position will be incremented.<br>
		 * {@inheritDoc}
		 *
		 * @see #pos
		 */
		[global::IKVM.Attributes.LineNumberTable(69)]
		public override int read()
		{
			if (this.pos < this.count)
			{
				// A C# byte widens to 0..255, so data bytes never collide with the -1 end marker.
				return this.buf[this.pos++];
			}
			return -1;
		}

		/**
		 * Reads &lt;= <code>len</code> bytes from this byte-array into the buffer array starting at <code>offset</code>.
		 * <br>
		 * {@inheritDoc}
		 */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 123, 98, 112, 172, 111, 163, 111,
				101, 132, 101, 131, 117, 111
			})]
		public override int read(byte[] b, int off, int len)
		{
			// The bounds check runs before the end-of-stream check, so bad arguments throw even at
			// the end.
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new global::java.lang.IndexOutOfBoundsException();
			}
			if (this.pos >= this.count)
			{
				return -1;
			}
			int num = this.count - this.pos;
			if (len > num)
			{
				len = num;
			}
			// A request for 0 bytes returns 0, but only when data remains; at the end the -1 above
			// wins.
			if (len <= 0)
			{
				return 0;
			}
			global::System.Array.Copy(this.buf, this.pos, b, off, len);
			this.pos += len;
			return len;
		}

		/**
		 * {@inheritDoc}
		 */
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 117, 130, 112, 101, 172, 113
			})]
		public override long skip(long n)
		{
			long num = this.count - this.pos;
			if (n < num)
			{
				// A negative n skips nothing; n is also capped at the bytes remaining, as in 5
				// remaining and n = 9 giving 5.
				num = ((n >= 0L) ? n : 0L);
			}
			this.pos += (int)num;
			return num;
		}

		/**
		 * {@inheritDoc}
		 */
		[global::IKVM.Attributes.LineNumberTable(116)]
		public override int available()
		{
			return this.count - this.pos;
		}

		/**
		 * This function exist to provide backwards compatability with Java 1.1 {@link java.io.InputStream}.
		 *
		 * @see #mark(int)
		 * {@inheritDoc}
		 */
		[global::IKVM.Attributes.LineNumberTable(124)]
		public override bool markSupported()
		{
			return true;
		}

		/**
		 * {@inheritDoc}
		 * @see #markPosition
		 */
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 109, 66, 109
			})]
		public override void mark(int readAheadLimit)
		{
			// readAheadLimit is ignored because the whole array stays available for reset.
			this.markPosition = this.pos;
		}

		/**
		 * Resets this buffer by setting the current read position buffer with the last mark ({@link #mark(int)}). <p>
		 * {@inheritDoc}
		 */
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 107, 66, 109
			})]
		public override void reset()
		{
			this.pos = this.markPosition;
		}

		/**
		 * This function does NOT do anything. This is a byte-array and does not need really to be closed.
		 */
		[global::IKVM.Attributes.LineNumberTable(147)]
		public override void close()
		{
		}
	}
}
