/*
 * Joins byte arrays from the subclass's nextChunk into one stream, swapping in a new array as the
 * buffer whenever reads or available find the current one used up.
 */
namespace cytanor.lib.io
{
	public abstract class ChunkedInputStream : FastByteArrayInputStream
	{
		private void  fill()
		{
			if (base.available() == 0)
			{
				byte[] b = nextChunk();
				// A null chunk means no more data, so the spent buffer stays in place.
				if (b != null)
				{
					this.buf = b;
					this.pos = 0;
					this.count = buf.Length;
				}
			}
		}
		
		public ChunkedInputStream(byte[] firstChunk) : base(firstChunk)
		{
		}
		
		public override int  available()
		{
			fill();
			return base.available();
		}
		
		public override bool  markSupported()
		{
			return false;
		}
		
		public override void  mark(int readAheadLimit)
		{
		}
		
		public override int  read()
		{
			fill();
			return base.read();
		}
		
		public override int  read(byte[] b, int off, int len)
		{
			fill();
			return base.read(b, off, len);
		}
		
		protected internal abstract byte[] nextChunk();
	}
}
