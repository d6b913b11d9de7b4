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
		public virtual int getColorType() => colorType;
		public virtual void setColorType(int colorType) => this.colorType = colorType;

		/// <summary>The palette (three bytes an entry), null without one.</summary>
		public virtual byte[] getPalette() => palette;
		public virtual void setPalette(byte[] palette) => this.palette = palette;

		/// <summary>The bits per sample.</summary>
		public virtual int getBitDepth() => bitDepth;
		public virtual void setBitDepth(int bitDepth) => this.bitDepth = bitDepth;

		/// <summary>The (zlib-compressed) image data.</summary>
		public virtual byte[] getData() => data;
		public virtual void setData(byte[] data) => this.data = data;

		/// <summary>The interlace method (0 none).</summary>
		public virtual int getInterlace() => interlace;
		public virtual void setInterlace(int interlace) => this.interlace = interlace;

		/// <summary>The alpha of each palette entry.</summary>
		public virtual void setPaletteAlpha(int[] alpha) => paletteAlpha = alpha;

		/// <summary>The colour that is transparent in an rgb image.</summary>
		public virtual void setTransparentRgb(int red, int green, int blue) => transparentRgb = new int[] { red, green, blue };

		/// <summary>The gray value that is transparent in a gray image.</summary>
		public virtual void setTransparentGray(int gray) => transparentGray = gray;
	}
}
