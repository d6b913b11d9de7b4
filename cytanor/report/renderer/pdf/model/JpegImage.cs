/*
 * Wraps JPEG bytes as a PDF image that is embedded unchanged and decoded by the reader's DCTDecode
 * filter. Create parses the header through JpegDecoder and returns null when no ImageInfo comes
 * back. The stored info later chooses between gray and RGB as the color space.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class JpegImage : PdfImage
	{
		private ImageInfo imageInfo;

		[LineNumberTable(new byte[] { 159, 126, 98, 106, 104, 100, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JpegImage Create(PdfContext context, byte[] data, int width, int height)
		{
			JpegDecoder decoder = new JpegDecoder(data, width, height);
			ImageInfo info = decoder.ReadImageInfo();
			// Null means JpegDecoder returned no ImageInfo for these bytes, so no image is built
			// and callers must handle that.
			if (info == null)
			{
				return null;
			}
			return new JpegImage(context, data, width, height, info);
		}

		[LineNumberTable(new byte[] { 159, 136, 66, 110, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JpegImage(PdfContext context, byte[] data, int width, int height, ImageInfo info)
			: base(context, data, width, height)
		{
			imageInfo = info;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 162, 104, 110 })]
		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			base.WriteDictionaryEntries(ms);
			ms.writeASCII("/Filter /DCTDecode\n");
		}

		/// <summary>
		/// The bytes are embedded as given under /Filter /DCTDecode, so WriteFlags must not deflate
		/// them or add a Flate filter key.
		/// </summary>
		[LineNumberTable(38)]
		protected internal override bool IsCompressed()
		{
			return false;
		}

		[LineNumberTable(new byte[] { 159, 131, 130, 105, 109, 101, 167 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetColorSpace()
		{
			// A Depth() of 1 gives gray; any other depth, and a null info, fall back to RGB.
			if (imageInfo != null)
			{
				int num = imageInfo.Depth();
				if (num == 1)
				{
					return "/DeviceGray";
				}
			}
			return "/DeviceRGB";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeType()
		{
		}

		[HideFromJava]
		static JpegImage()
		{
			PdfImage.RunStaticInit();
		}
	}
}
