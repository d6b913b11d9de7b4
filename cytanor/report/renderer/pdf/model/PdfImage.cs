/*
 * Turns AWT images into PDF image XObjects with 8-bit RGB samples and, when needed, a grayscale
 * soft mask holding the alpha. Images that are not ARGB buffers are first drawn into a new
 * transparent ARGB image. The pixels are then split into interleaved RGB bytes and a separate
 * alpha array. WriteDictionaryEntries writes the image dictionary, naming the soft mask and
 * structure parent when present, and GetData hands the pixel bytes to the stream.
 */
using cytanor.report.util;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.awt.image;
using System.Runtime.Serialization;

namespace cytanor.report.renderer.pdf.model
{
	public partial class PdfImage : StreamObject
	{
		[System.Serializable]
		public class ImageException : java.lang.Exception
		{
			public ImageException()
			{
			}

			protected ImageException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// -1 means no structure parent, and the /StructParent entry is then left out.
		/// </summary>
		private int structParent;

		private byte[] data;

		private int width;

		private int height;

		private int reserved;

		private GrayImage softMask;

		public PdfImage(PdfContext context, Image image) : this(context, ToBufferedImage(image), true)
		{
		}

		/// <summary>
		/// Builds a soft mask of the same size from one alpha byte per pixel.
		/// </summary>
		public virtual void SetData(byte[] alpha)
		{
			GrayImage.TriggerInit();
			softMask = new GrayImage(GetContext());
			softMask.setWidth(width);
			softMask.setHeight(height);
			softMask.SetImageData(alpha);
		}

		public static BufferedImage ToBufferedImage(Image image)
		{
			if (!(image is BufferedImage) || ((BufferedImage)image).getType() != BufferedImage.TYPE_INT_ARGB)
			{
				// The image is waited for before its size is read and it is drawn.
				ImageUtils.WaitForImage(image);
				BufferedImage converted = (BufferedImage)ImageUtils.CreateTransparentImage(image.getWidth(null), image.getHeight(null));
				Graphics graphics = converted.createGraphics();
				graphics.drawImage(image, 0, 0, null);
				return converted;
			}
			return (BufferedImage)image;
		}

		/// <summary>
		/// The image's pixels as RGB bytes; with <paramref name="withAlpha"/> the alpha of an
		/// image that is not fully opaque becomes its soft mask.
		/// </summary>
		public PdfImage(PdfContext context, BufferedImage image, bool withAlpha) : base(context, PdfObject.ObjectKind.Indirect)
		{
			structParent = -1;
			width = image.getWidth();
			height = image.getHeight();
			// Packed ARGB ints in row order, with a scan width equal to the image width.
			int[] pixels = image.getRGB(0, 0, width, height, null, 0, width);
			data = new byte[pixels.Length * 3];
			byte[] alpha = new byte[pixels.Length];
			bool opaque = true;
			for (int i = 0; i < pixels.Length; i++)
			{
				int argb = pixels[i];
				// For 0x80FF8000 the RGB bytes are FF 80 00 and the alpha is 0x80; the unsigned
				// shift isolates the top byte.
				data[3 * i] = (byte)(argb >> 16);
				data[3 * i + 1] = (byte)(argb >> 8);
				data[3 * i + 2] = (byte)argb;
				alpha[i] = (byte)((uint)argb >> 24);
				if (alpha[i] != 255)
					opaque = false;
			}
			// The mask is added only when asked for and at least one pixel is not fully opaque.
			if (withAlpha && !opaque)
				SetData(alpha);
		}

		protected internal PdfImage(PdfContext context, byte[] data, int width, int height) : base(context, PdfObject.ObjectKind.Indirect)
		{
			structParent = -1;
			this.data = data;
			this.width = width;
			this.height = height;
		}

		public static BufferedImage RenderToBufferedImage(RenderedImage ri)
		{
			if (!(ri is BufferedImage) || ((BufferedImage)ri).getType() != BufferedImage.TYPE_INT_ARGB)
			{
				BufferedImage bufferedImage = (BufferedImage)ImageUtils.CreateTransparentImage(ri.getWidth(), ri.getHeight());
				bufferedImage.createGraphics().drawRenderedImage(ri, new AffineTransform());
				return bufferedImage;
			}
			return (BufferedImage)ri;
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			ms.writeASCII("/BitsPerComponent 8\n/Type /XObject\n/Subtype /Image\n/Width " + width + "\n/Height " + height + "/ColorSpace " + GetColorSpace() + "\n");
			if (softMask != null)
			{
				ms.writeASCII("/SMask ");
				softMask.WriteTo(ms);
				ms.write(10);
			}
			if (structParent != -1)
			{
				ms.writeASCII("/StructParent ");
				ms.writeIntAsString(structParent);
				ms.write(10);
			}
		}

		/// <summary>
		/// The pixel bytes are handed over once and the field is cleared, so a second call returns
		/// null.
		/// </summary>
		protected internal override byte[] GetData()
		{
			byte[] result = data;
			data = null;
			return result;
		}

		public virtual string getKey()
		{
			// The name is derived from the object number, for example "img12" for object 12.
			return "img" + GetObjectNumber();
		}

		static PdfImage()
		{
			StreamObject.InitializeClass();
		}

		protected internal virtual string GetColorSpace()
		{
			return "/DeviceRGB";
		}

		public virtual int getWidth()
		{
			return width;
		}

		public virtual bool HasSoftMask()
		{
			return softMask != null;
		}

		public static void RunStaticInit()
		{
		}
	}
}
