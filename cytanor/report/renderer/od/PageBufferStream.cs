/*
 * Adapts a Java OutputStream to a DocumentOutput. Written bytes are gathered in a fixed 65536-byte
 * buffer and passed to addPage as separate byte arrays. Both write overloads fill the buffer and
 * emit a full page through WritePage once it runs out of room. flush and close emit whatever is
 * buffered as a final, shorter page. WritePage resets count, the only mutable state the methods
 * share, and it is reached only from the synchronized members.
 */
using ikvm.runtime;

using System;

namespace cytanor.report.renderer.od
{
    public class PageBufferStream : global::java.io.OutputStream
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::cytanor.report.output.DocumentOutput output;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] buffer;

		/// <summary>
		/// Number of valid bytes at the start of buffer, from 0 to 65536. It can stay at exactly
		/// 65536 until the next write arrives.
		/// </summary>
		private int count;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 136, 66, 105, 104, 113
		})]
		public PageBufferStream(cytanor.report.output.DocumentOutput output)
		{
			this.output = output;
			this.buffer = new byte[65536];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 125, 98, 111
		})]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void flush()
		{
			// Emits the buffer as it stands, so a flush with nothing buffered still passes a
			// zero-length page to addPage.
			this.WritePage(this.count);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 121, 98, 104, 112, 109, 104
		})]
		private void WritePage(int length)
		{
			// Copies out the first length bytes into a fresh array, because buffer is reused for
			// the next page once count is reset.
			byte[] page = new byte[length];
			global::System.Array.Copy(this.buffer, 0, page, 0, length);
			this.output.addPage(page);
			this.count = 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 134, 130, 110, 140, 125
		})]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void write(int b)
		{
			// A full buffer is emitted only when another byte arrives, so a stream that ends on
			// exactly 65536 bytes keeps them for flush.
			if (this.count >= 65536)
			{
				this.WritePage(65536);
			}
			this.buffer[this.count++] = (byte)b;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 131, 98, 117, 108, 100, 194, 112, 110, 117,
			108, 104, 102, 102, 99, 117, 111
		})]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void write(byte[] b, int off, int len)
		{
			// Any range that does not lie within b is rejected with IndexOutOfBoundsException
			// before anything is copied.
			if (off < 0 || off > b.Length || len < 0 || off + len > b.Length)
			{
				throw new global::java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return;
			}
			// Example: count 65000 and len 2000 give chunk 536, which fills the buffer and is
			// paged. The remaining 1464 bytes then fit, and count ends at 1464. The test is
			// strict, so a write that exactly fills the buffer is left for the next write or
			// flush.
			while (this.count + len > 65536)
			{
				int chunk = 65536 - this.count;
				global::System.Array.Copy(b, off, this.buffer, this.count, chunk);
				this.WritePage(65536);
                this.count = 0;
				len -= chunk;
				off += chunk;
			}
			global::System.Array.Copy(b, off, this.buffer, this.count, len);
			this.count += len;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 123, 98, 105
		})]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void close()
		{
			// Close only flushes, so the last partial page reaches addPage; output is not closed
			// here.
			this.flush();
		}
	}
}
