/*
 * Turns an image for the PDF renderer into a PdfImage model, preferring to reuse or re-encode
 * compressed bytes and falling back to converting pixels. CreateImageModel inspects the image's
 * color model. It then either sniffs the supplied bytes with DetectFormat or writes the image
 * through ImageIO in the order GetFormatOrder gives, handing each byte array to DecodeImageModel.
 * When no encoded form yields a model, it tries FlateImage.FromAwtImage and finally a plain
 * PdfImage. CreateImageModel overwrites preferredFormat on every call, so the order GetFormatOrder
 * returns depends on the last image processed.
 */
using System;
namespace cytanor.report.renderer.pdf
{
	public class ImageEncoder : global::java.lang.Object
	{
		/// <summary>
		/// Selects which format GetFormatOrder tries first; the constructor replaces this initial
		/// value.
		/// </summary>
		private string preferredFormat = "JPG";

		/// <summary>
		/// When true, CreateImageModel may pass the caller's bytes straight to DecodeImageModel as
		/// PNG for indexed three-component images without alpha; the static constructor sets it to
		/// true.
		/// </summary>
		public static bool PreserveDirectPng;

		public virtual string[] GetFormatOrder()
		{
			string[] array = new string[] { "JPG", "PNG" };
			// Any value other than exactly "PNG", including null, keeps JPG first.
			if (("PNG".Equals(preferredFormat)))
			{
				array[0] = "PNG";
				array[1] = "JPG";
			}
			return array;
		}

		public static global::cytanor.report.renderer.pdf.model.PdfImage DecodeImageModel(global::cytanor.report.renderer.pdf.model.PdfContext context, byte[] data, int width, int height, string format)
		{
			global::cytanor.report.renderer.pdf.model.PdfImage image = null;
			// A format other than these two, or null, matches no case and yields null.
			switch (format)
			{
				case "JPG":
					image = global::cytanor.report.renderer.pdf.model.JpegImage.Create(context, data, width, height);
					break;
				case "PNG":
					try
					{
						image = global::cytanor.report.renderer.pdf.model.FlateImage.CreateFromBytes(context, data, width, height);
					}
					catch (global::cytanor.report.renderer.pdf.model.PdfImage.ImageException ex)
					{
						// A failed PNG decode is only logged, leaving image null so the caller can
						// try another route.
						BaseUtils.printStackTrace(ex);
					}
					break;
			}
			return image;
		}

		private string DetectFormat(byte[] data)
		{
			// Arrays of 10 bytes or fewer are never classified; leading bytes that match neither
			// fixed pattern also give null.
			if (data != null && data.Length > 10)
			{
				if (data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF) return "JPG";
				if (data[0] == 0x89 && data[1] == 80 && data[2] == 78 && data[3] == 71) return "PNG";
			}
			return null;
		}

		public ImageEncoder(string format)
		{
			preferredFormat = format;
		}

		internal virtual global::cytanor.report.renderer.pdf.model.PdfImage CreateImageModel(global::cytanor.report.renderer.pdf.model.PdfContext context, global::java.awt.Image image, byte[] data, int width, int height, int imageMode)
		{
			global::java.awt.image.ColorModel colorModel = null;
			// Both flags start true, so an image that is not a RenderedImage skips the
			// encoded-bytes paths and goes to the fallback conversion.
			bool hasAlpha = true;
			bool indexed = true;
			global::cytanor.report.renderer.pdf.model.PdfImage result = null;
			// Reset on each call; only SerializableImage instances switch the order back to JPG
			// first.
			preferredFormat = "PNG";
			global::java.awt.image.RenderedImage rendered = image is global::java.awt.image.RenderedImage ? (global::java.awt.image.RenderedImage) (object) image : null;
			if (rendered != null)
			{
				colorModel = rendered.getColorModel();
				hasAlpha = colorModel.hasAlpha();
				indexed = colorModel is global::java.awt.image.IndexColorModel;
				if (rendered is global::cytanor.cache.image.SerializableImage)
					preferredFormat = "JPG";
			}
			if (!hasAlpha && !indexed)
			{
				if (data != null)
				{
					// An unrecognised header gives a null format, so DecodeImageModel returns null
					// and control falls through to the fallback below.
					string format = DetectFormat(data);
					result = DecodeImageModel(context, data, width, height, format);
					if (result != null) return result;
				}
				else
				{
					global::java.io.ByteArrayOutputStream output = new global::java.io.ByteArrayOutputStream();
					string[] formats = GetFormatOrder();
					for (int i = 0; i < formats.Length; i++)
					{
						string format = formats[i];
						// An IOException from one format moves on to the next format in the order.
						try
						{
							global::javax.imageio.ImageIO.write(rendered, format, output);
							byte[] bytes = output.toByteArray();
							result = DecodeImageModel(context, bytes, width, height, format);
							if (result != null)
								return result;
						}
						catch (global::java.io.IOException)
						{
						}
					}
				}
			}
			else
			{
				if (colorModel != null)
				{
					int components = colorModel.getNumComponents();
					// Only three-component indexed images without alpha reuse the caller's bytes,
					// and only while PreserveDirectPng is set; other images with alpha or a
					// palette go to the fallback.
					if (!hasAlpha && indexed && components == 3 && data != null && PreserveDirectPng) result = DecodeImageModel(context, data, width, height, "PNG");
				}
			}
			if (result == null)
			{
				try
				{
					result = global::cytanor.report.renderer.pdf.model.FlateImage.FromAwtImage(context, image, imageMode);
				}
				catch (global::System.Exception ex)
				{
					// Java-mapped exceptions are swallowed so the plain PdfImage below is used;
					// any other exception is rethrown.
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null) throw;
				}
			}
			if (result == null) result = new global::cytanor.report.renderer.pdf.model.PdfImage(context, image);
			return result;
		}

		static ImageEncoder()
		{
			PreserveDirectPng = true;
		}
	}
}
