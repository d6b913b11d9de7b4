using java.io;

namespace cytanor.report.renderer.pdf.writers
{
	/// <summary>
	/// Base of the image readers the pdf writer uses to take encoded image data over as it is:
	/// the data, the image's size, and big-endian number readers.
	/// </summary>
	public abstract class ImageDataReader : java.lang.Object
	{
		private readonly byte[] data;
		private readonly int width;
		private readonly int height;

		protected ImageDataReader(byte[] data, int width, int height)
		{
			this.data = data;
			this.width = width;
			this.height = height;
		}

		/// <summary>A fresh stream over the image data.</summary>
		protected internal virtual InputStream OpenStream() => new ByteArrayInputStream(data);

		public virtual int Width() => width;

		public virtual int Height() => height;

		/// <summary>A two-byte big-endian number; the message is the error when the data ends.</summary>
		public static int ReadUnsignedShort(InputStream input, string message)
		{
			int b1 = input.read();
			int b2 = input.read();
			if ((b1 | b2) < 0)
				throw new EOFException(message);
			return (b1 << 8) | b2;
		}

		/// <summary>
		/// A four-byte big-endian number; -1 when the data ends before its first byte, and the
		/// message is the error when it ends inside the number.
		/// </summary>
		public static int ReadInt(InputStream input, string message)
		{
			int b1 = input.read();
			if (b1 < 0)
				return -1;
			int b2 = input.read();
			int b3 = input.read();
			int b4 = input.read();
			if ((b2 | b3 | b4) < 0)
				throw new EOFException(message);
			return (b1 << 24) | (b2 << 16) | (b3 << 8) | b4;
		}
	}
}
