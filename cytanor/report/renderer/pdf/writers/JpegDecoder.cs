using java.io;

namespace cytanor.report.renderer.pdf.writers
{
	/// <summary>Reads a jpeg file's frame header, so the pdf can embed the data as it is (DCTDecode).</summary>
	public class JpegDecoder : ImageDataReader
	{
		public JpegDecoder(byte[] data, int width, int height) : base(data, width, height)
		{
		}

		/// <summary>
		/// The image's components (the depth), size and resolution from its markers, or null when
		/// the data is no jpeg or has no frame header.
		/// </summary>
		public virtual ImageInfo ReadImageInfo()
		{
			try
			{
				InputStream input = OpenStream();
				if (input.read() != 0xFF || input.read() != 0xD8)
					return null;
				ImageInfo info = new ImageInfo();
				while (true)
				{
					int marker = input.read();
					while (marker == 0xFF)
						marker = input.read();
					if (marker < 0)
						return null;
					if (marker == 0xD9 || marker == 0xDA)
						return null;
					if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
						continue;
					int length = ReadUnsignedShort(input, "invalid jpeg segment length");
					if (marker == 0xE0 && length >= 16)
					{
						byte[] app0 = new byte[length - 2];
						ReadFully(input, app0);
						// "JFIF\0", version (2), units (1 = dots per inch), x density (2), y density (2)
						if (app0[0] == 'J' && app0[1] == 'F' && app0[2] == 'I' && app0[3] == 'F' && app0[7] == 1)
							info.SetDpi(((app0[8] & 0xFF) << 8) | (app0[9] & 0xFF));
						continue;
					}
					bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
					if (frame)
					{
						input.read(); // sample precision
						info.SetHeight(ReadUnsignedShort(input, "invalid jpeg height"));
						info.SetWidth(ReadUnsignedShort(input, "invalid jpeg width"));
						int components = input.read();
						if (components < 0)
							return null;
						info.SetDepth(components);
						return info;
					}
					input.skip(length - 2);
				}
			}
			catch (IOException)
			{
				return null;
			}
		}

		private static void ReadFully(InputStream input, byte[] buffer)
		{
			int off = 0;
			while (off < buffer.Length)
			{
				int n = input.read(buffer, off, buffer.Length - off);
				if (n < 0)
					throw new EOFException();
				off += n;
			}
		}
	}
}
