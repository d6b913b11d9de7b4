namespace cytanor.report.renderer.pdf.writers
{
	/// <summary>
	/// What a png file says about its image, as the pdf writer takes it over: the size, the bit
	/// depth, the colour type (0 gray, 2 rgb, 3 palette, 4 gray with alpha, 6 rgb with alpha),
	/// the interlace method, the palette, the transparency and the compressed image data.
	/// </summary>
	public class DecodedImageInfo : java.lang.Object
	{
		private readonly int width;
		private readonly int height;
		private int bitDepth;
		private int colorType;
		private int interlace;
		private byte[] palette;
		private byte[] data;
		private int[] paletteAlpha;
		private int[] transparentRgb;
		private int transparentGray = -1;

		public DecodedImageInfo(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public virtual int getWidth() => width;
		public virtual int getHeight() => height;

		/// <summary>The colour type.</summary>
		public virtual int Nh() => colorType;
		public virtual void iZ(int colorType) => this.colorType = colorType;

		/// <summary>The palette (three bytes an entry), null without one.</summary>
		public virtual byte[] Ni() => palette;
		public virtual void aY(byte[] palette) => this.palette = palette;

		/// <summary>The bits per sample.</summary>
		public virtual int Nj() => bitDepth;
		public virtual void jb(int bitDepth) => this.bitDepth = bitDepth;

		/// <summary>The (zlib-compressed) image data.</summary>
		public virtual byte[] Nk() => data;
		public virtual void aZ(byte[] data) => this.data = data;

		/// <summary>The interlace method (0 none).</summary>
		public virtual int Nl() => interlace;
		public virtual void jc(int interlace) => this.interlace = interlace;

		/// <summary>The alpha of each palette entry.</summary>
		public virtual void r(int[] alpha) => paletteAlpha = alpha;

		/// <summary>The colour that is transparent in an rgb image.</summary>
		public virtual void D(int red, int green, int blue) => transparentRgb = new int[] { red, green, blue };

		/// <summary>The gray value that is transparent in a gray image.</summary>
		public virtual void ja(int gray) => transparentGray = gray;
	}
}
