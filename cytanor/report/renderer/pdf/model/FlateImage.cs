/*
 * Turns AWT images into PDF image objects whose pixel data comes from a PNG encoding and is
 * declared as FlateDecode. FromAwtImage draws the image onto a white opaque copy, encodes that
 * copy as PNG and passes the bytes to CreateFromBytes. CreateFromBytes reads them with
 * PngImageReader and builds a FlateImage for gray or RGB data, or an indexed image for palette
 * data when ImageEncoder.PreserveDirectPng is set. When the source has transparency and the
 * renderer's GetFlagOne is set, ApplyColorKey rewrites the source pixels in place instead. At
 * write time the stored colorType selects the predictor parameters and the color space.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class FlateImage : PdfImage
	{
		/// <summary>
		/// This is the PNG color type of the decoded data (0 gray, 2 RGB, 3 palette, 4 gray with
		/// alpha). WriteDictionaryEntries and GetColorSpace both switch on it.
		/// </summary>
		private int colorType;

		[LineNumberTable(new byte[]
		{
			159, 103, 98, 104, 104, 104, 133, 107, 106, 109,
			108, 109, 141, 142, 100, 105, 119, 100, 227, 61,
			233, 70, 114, 108, 172, 104, 112, 100, 108, 114,
			101, 105, 105, 117, 9, 201, 170
		})]
		[Throws(new string[] { "cytanor.report.renderer.pdf.model.y$a", "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PdfImage FromAwtImage(PdfContext context, global::java.awt.Image image, int backgroundColor)
		{
			global::java.awt.image.BufferedImage bufferedImage = PdfImage.ToBufferedImage(image);
			int width = bufferedImage.getWidth();
			int height = bufferedImage.getHeight();
			int num = width * height;
			// Type 1 is BufferedImage.TYPE_INT_RGB, which has no alpha. The white fill and the Src
			// draw below therefore give an opaque copy, and that copy is what gets PNG-encoded.
			global::java.awt.image.BufferedImage bufferedImage2 = new global::java.awt.image.BufferedImage(width, height, 1);
			global::java.awt.Graphics2D graphics2D = bufferedImage2.createGraphics();
			graphics2D.setColor(global::java.awt.Color.WHITE);
			graphics2D.fillRect(0, 0, width, height);
			graphics2D.setComposite((global::java.awt.Composite)global::java.awt.AlphaComposite.Src);
			graphics2D.drawImage(bufferedImage, 0, 0, null);
			// Elements are read as packed ARGB ints, one per pixel, so the top byte is alpha. The
			// loop stops at the first pixel whose alpha is not 255 (that is, not sbyte -1).
			global::java.awt.image.DataBuffer dataBuffer = bufferedImage.getRaster().getDataBuffer();
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if ((sbyte)(dataBuffer.getElem(i) >> 24 & 0xFF) != -1)
				{
					num2 = 1;
					break;
				}
			}
			// With transparency present and GetFlagOne set, the source buffer itself is rewritten
			// by ApplyColorKey and wrapped directly, so no PNG encoding takes place.
			if (num2 != 0 && context.GetRenderer().GetFlagOne())
			{
				ApplyColorKey(dataBuffer, width * height, backgroundColor);
				return new PdfImage(context, bufferedImage, false);
			}
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			javax.imageio.ImageIO.write(bufferedImage2, "PNG", byteArrayOutputStream);
			PdfImage pdfImage = null;
			// Only RenderedImage inputs go through CreateFromBytes; any other image makes the
			// method return null.
			if (image is global::java.awt.image.RenderedImage)
			{
				pdfImage = CreateFromBytes(context, byteArrayOutputStream.toByteArray(), width, height);
				// For transparent sources, the per-pixel alpha bytes are collected in buffer order
				// and passed to SetData on the built image.
				if (num2 != 0)
				{
					byte[] array = new byte[num];
					for (int j = 0; j < num; j++)
					{
						int num3 = dataBuffer.getElem(j) >> 24 & 0xFF;
						array[j] = (byte)(sbyte)num3;
					}
					pdfImage.SetData(array);
				}
			}
			return pdfImage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.renderer.pdf.model.y$a" })]
		[LineNumberTable(new byte[]
		{
			159, 113, 98, 99, 111, 103, 191, 3, 118, 131,
			104, 237, 72, 227, 69, 100, 191, 11
		})]
		public static PdfImage CreateFromBytes(PdfContext context, byte[] data, int width, int height)
		{
			PdfImage pdfImage = null;
			// Returns null when the reader yields no info. A decoded color type that still
			// produced no image is logged at debug level.
			DecodedImageInfo info = new PngImageReader(data, width, height).ReadPdfImage();
			if (info != null)
			{
				switch (info.getColorType())
				{
				// Gray (0) and RGB (2) become a FlateImage directly. Palette (3) is built only
				// when PreserveDirectPng is set. Gray with alpha (4) and any other type leave
				// pdfImage null.
				case 0:
				case 2:
					pdfImage = new FlateImage(context, info.getData(), width, height, info.getColorType());
					break;
				case 3:
					if (ImageEncoder.PreserveDirectPng)
					{
						pdfImage = CreateIndexed(context, info, width, height);
					}
					break;
				case 4:
					break;
				}
				if (pdfImage == null)
				{
					cytanor.logging.LogManager.getApplicationLogger().debug(new global::java.lang.StringBuilder().append("pdf image of this type can not be built direct: ").append(info.getColorType()).toString());
				}
			}
			return pdfImage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 98, 110, 105 })]
		protected internal FlateImage(PdfContext context, byte[] data, int width, int height, int type)
			: base(context, data, width, height)
		{
			colorType = type;
		}

		/// <summary>
		/// Blends background i1 toward foreground i2 by alpha i3 out of 255, using integer
		/// division. For i1 255, i2 0, i3 128 the result is (255*127)/255 = 127. An i3 of 255 gives
		/// i2, and an i3 of 0 gives i1.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 78, 130, 113 })]
		internal static byte Blend(int i1, int i2, int i3)
		{
			int num = (i1 * (255 - i3) + i2 * i3) / 255;
			return (byte)(sbyte)num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.renderer.pdf.model.y$a" })]
		[LineNumberTable(new byte[]
		{
			159, 67, 98, 103, 104, 101, 112, 172, 104, 101,
			112, 172, 136, 105, 112, 176, 106, 112, 168, 219,
			227, 61, 99, 163, 105, 113
		})]
		private static PdfImage CreateIndexed(PdfContext context, DecodedImageInfo info, int width, int height)
		{
			string text = "DeviceRGB";
			int num = info.getColorType();
			if (num != 3)
			{
				cytanor.logging.LogManager.getApplicationLogger().error("iNDEXED image is supported for TRUE_COLOR type only");
				throw new PdfImage.ImageException();
			}
			int num2 = info.getBitDepth();
			if (num2 != 8)
			{
				cytanor.logging.LogManager.getApplicationLogger().error("iNDEXED image is supported for 8 bits per component only");
				throw new PdfImage.ImageException();
			}
			byte[] array = info.getPalette();
			// num3 is the highest palette index: a 768-byte palette holds 256 entries and gives
			// 255. Larger palettes are clamped to 255 after a warning, and a length not divisible
			// by 3 only produces a warning.
			int num3 = array.Length / 3 - 1;
			int num4 = array.Length;
			if (num4 % 3 != 0)
			{
				cytanor.logging.LogManager.getApplicationLogger().warn("lookup array size must be multiple of 3 for RGB ColorSpace");
			}
			if (num3 > 255)
			{
				cytanor.logging.LogManager.getApplicationLogger().warn("lookup array size must be not greater than 255");
				num3 = 255;
			}
			// An IOException from WriteImageData makes the method return null rather than throw.
			try
			{
				IndexedColorSpace.WriteImageData(info);
			}
			catch (global::java.io.IOException)
			{
				return null;
			}
			byte[] data = info.getData();
			return new IndexedColorSpace(context, data, width, height, text, num3, array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 98, 104, 104, 104, 115, 106, 159, 12,
			108, 107, 142, 104, 103, 137, 109, 110, 109, 139,
			110, 110, 110, 144, 139, 173, 103, 134, 139, 235,
			36, 236, 95
		})]
		internal static void ApplyColorKey(global::java.awt.image.DataBuffer db, int count, int backgroundColor)
		{
			// num is the background's red, green and blue, as ColorUtils returns them, packed with
			// a zero top byte. It is used only when backgroundColor is not -1.
			int red = cytanor.lib.util.ColorUtils.getRed(backgroundColor);
			int green = cytanor.lib.util.ColorUtils.getGreen(backgroundColor);
			int blue = cytanor.lib.util.ColorUtils.getBlue(backgroundColor);
			int num = ((backgroundColor == -1) ? 0 : (red << 16 | green << 8 | blue));
			// Only single-bank buffers are accepted, because getElem(i) reads one packed pixel
			// from the first bank.
			if (db.getNumBanks() != 1)
			{
				throw new global::java.lang.UnsupportedOperationException(new global::java.lang.StringBuilder().append("bank number ").append(db.getNumBanks()).toString());
			}
			for (int i = 0; i < count; i++)
			{
				int num2 = db.getElem(i);
				int num3 = num2 >> 24 & 0xFF;
				// With a real background, pixels fall into three cases. Alpha below 20 becomes the
				// background RGB with alpha 0. Alpha from 20 to 249 is blended against the
				// background and made opaque. Alpha of 250 or more is only made opaque, by OR-ing
				// 0xFF000000 (-16777216). For example, a black pixel at alpha 128 over a red
				// background becomes red 127, green 0, blue 0.
				if (backgroundColor != -1)
				{
					int value;
					if (num3 < 20)
					{
						value = num;
					}
					else
					{
						if (num3 < 250)
						{
							int num4 = num2 >> 16 & 0xFF;
							int num5 = num2 >> 8 & 0xFF;
							int num6 = num2 & 0xFF;
							int num7 = Blend(red, num4, num3);
							int num8 = Blend(green, num5, num3);
							int num9 = Blend(blue, num6, num3);
							num2 = num7 << 16 | num8 << 8 | num9;
						}
						value = num2 | -16777216;
					}
					db.setElem(i, value);
				}
				else
				{
					// For backgroundColor -1, nothing is blended. Pixels with alpha under 20
					// become -1, which is opaque white, and the rest keep their RGB with full
					// alpha.
					int value = ((num3 >= 20) ? (num2 | -16777216) : (-1));
					db.setElem(i, value);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 168, 159, 3, 100, 99, 131, 100,
			99, 131, 99, 99, 131, 99, 99, 163, 159, 12,
			100, 108, 109, 127, 2, 127, 2, 172, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			base.WriteDictionaryEntries(ms);
			int num;
			int num2;
			// Color types 0 and 2 get predictor 15, /Columns set to the image width and /Colors 1
			// or 3, so a PDF reader can size each PNG-filtered row. Types 3 and 4 get no
			// /DecodeParms, and any other type throws.
			switch (colorType)
			{
			case 0:
				num = 15;
				num2 = 1;
				break;
			case 2:
				num = 15;
				num2 = 3;
				break;
			case 3:
				num = 0;
				num2 = 3;
				break;
			case 4:
				num = 0;
				num2 = 1;
				break;
			default:
			{
				throw new global::java.lang.UnsupportedOperationException(new global::java.lang.StringBuilder().append("colorType:").append(colorType).toString());
			}
			}
			if (num != 0)
			{
				ms.writeASCII(" /DecodeParms << /Columns ");
				ms.writeIntAsString(getWidth());
				ms.writeASCII(new global::java.lang.StringBuilder().append(" /Predictor ").append(num).toString());
				ms.writeASCII(new global::java.lang.StringBuilder().append(" /Colors ").append(num2).toString());
				ms.writeASCII(">>\n");
			}
			ms.writeASCII("/Filter /FlateDecode\n");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 152, 135, 135
		})]
		protected internal override string GetColorSpace()
		{
			// Only gray and RGB map to a color space here; asking for any other colorType throws.
			switch (colorType)
			{
			default:
			{
				throw new global::java.lang.UnsupportedOperationException(new global::java.lang.StringBuilder().append("colorType:").append(colorType).toString());
			}
			case 0:
				return "/DeviceGray";
			case 2:
				return "/DeviceRGB";
			}
		}

		/// <summary>
		/// Returning false stops StreamObject.WriteFlags from deflating these bytes a second time
		/// and from adding its own filter key. The /Filter /FlateDecode key is already written by
		/// WriteDictionaryEntries.
		/// </summary>
		[LineNumberTable(102)]
		protected internal override bool IsCompressed()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeType()
		{
		}

		[HideFromJava]
		static FlateImage()
		{
			// Runs PdfImage's shared static setup before this type is used.
			PdfImage.RunStaticInit();
		}
	}
}
