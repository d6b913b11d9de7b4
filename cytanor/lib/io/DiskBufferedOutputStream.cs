/*
 * Collects written bytes in a buffered stream whose inner stream keeps each chunk it receives in a
 * disk-backed map, under the next integer key counting from 0. writeTo replays those chunks in key
 * order, then writes the bytes still held in the base buffer.
 */
using IKVM.Attributes;
using cytanor.cache;
using global::java.io;
using global::java.lang;
using global::java.util;

namespace cytanor.lib.io
{
	public class DiskBufferedOutputStream : FastBufferedOutputStream
	{
		public DiskBufferedOutputStream() : base(new DiskBufferedOutputStream.DiskStoreOutputStream(), 32768)
		{
		}

		[ThrowsAttribute(typeof(IOException))]
		public virtual void writeTo(OutputStream target)
		{
			((DiskBufferedOutputStream.DiskStoreOutputStream)this.@out).writeEntries(target);
			// Bytes still in the buffer come after the stored chunks, which keeps the original
			// write order.
			target.write(this.buf, 0, this.count);
		}

		[ThrowsAttribute(typeof(IOException))]
		public override void close()
		{
			this.flush();
			base.close();
		}

		private sealed class DiskStoreOutputStream : OutputStream
		{
			internal DiskStoreOutputStream()
			{
				this.store = new HardDiskStoreMap(CacheStrategy.FrequentlyChanged);
			}

			[ThrowsAttribute(typeof(IOException))]
			public override void close()
			{
				this.store.close();
			}

			[ThrowsAttribute(typeof(IOException))]
			internal void writeEntries(OutputStream os)
			{
				for (int i = 0; i < this.index; i++)
				{
					os.write((byte[])this.store.@get(Integer.valueOf(i)));
				}
			}

			[ThrowsAttribute(typeof(IOException))]
			public override void write(byte[] b, int off, int len)
			{
				// The slice is copied so the caller may reuse its array after the call returns.
				byte[] value = Arrays.copyOfRange(b, off, off + len);
				int key = this.index;
				this.index = key + 1;
				this.store.put(Integer.valueOf(key), value);
			}

			[ThrowsAttribute(typeof(IOException))]
			public override void write(int b)
			{
				throw new IOException();
			}

			private HardDiskStoreMap store;

			private int index;
		}
	}
}
