/*
 * Waits until the first write, flush or close to pick an output encoding, then matches the mode
 * its EncodedReader detected: plain UTF-8 for old decoding, EncodedWriter otherwise. The reader
 * must have read data before any output call, or isOldDecoding throws IllegalStateException.
 */
namespace cytanor.lib.json
{
	public class LazyEncodedWriter : java.io.Writer
	{
		private java.io.Writer writer;
		private java.io.OutputStream output;
		private EncodedReader reader;

		private java.io.Writer getWriter()
		{
			// The writer is created once and reused, so the encoding is decided only on first use.
			if (writer == null)
			{
				java.io.Writer newWriter;
				if (reader.isOldDecoding())
					newWriter = new cytanor.lib.io.UTF8StreamWriter(output);
				else
					newWriter = new EncodedWriter(output);
				writer = newWriter;
			}
			return writer;
		}

		public override java.io.Writer append(char c)
		{
			return this.getWriter().append(c);
		}

		public override java.io.Writer append(java.lang.CharSequence csq)
		{
			return this.getWriter().append(csq);
		}

		public override java.io.Writer append(java.lang.CharSequence csq, int start, int end)
		{
			return this.getWriter().append(csq, start, end);
		}

		public LazyEncodedWriter(EncodedReader reader, java.io.OutputStream @out)
		{
			this.reader = reader;
			output = @out;
		}

		public override void write(int c)
		{
			this.getWriter().write(c);
		}

		public override void write(char[] cbuf)
		{
			this.getWriter().write(cbuf);
		}

		public override void write(char[] cbuf, int off, int len)
		{
			this.getWriter().write(cbuf, off, len);
		}

		public override void write(string str)
		{
			this.getWriter().write(str);
		}

		public override void write(string str, int off, int len)
		{
			this.getWriter().write(str, off, len);
		}

		public override void flush()
		{
			this.getWriter().flush();
		}

		/// <summary>
		/// Close also creates the inner writer if none exists yet, so it too needs an initialised
		/// reader.
		/// </summary>
		public override void close()
		{
			this.getWriter().close();
		}
	}
}
