/*
 * Loads, decodes, crops and positions report pictures. LoadPictureImage first evaluates a
 * picture's location formula and reads the bytes. It tries a URL relative to the current report
 * file, then an absolute URL, then a file path, and decodes the bytes through DecoderFactory. If
 * that yields nothing, it falls back to the embedded decoder stored in the renderer's encoder map.
 * CropPicture, CropImage and FitImageToViewport each draw a region of the source onto a new
 * transparent image. CalculateImageBounds derives the drawn rectangle from scaling option,
 * alignment and grow/shrink settings, and may change both the passed rectangle and the element's
 * scaling factors.
 */
using System.Runtime.CompilerServices;

using cytanor.report.util;
using cytanor.report.encode;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.net;
using RenderBase = cytanor.report.renderer.@base;

namespace cytanor.report
{
	/// <summary>
	/// Only static helpers. Alignment, shrink and location values come from FormulaEvaluator, which
	/// takes the element's stored property as the fallback where one is passed.
	/// </summary>
	[SourceFile("SourceFile")]
	public class PictureImageHelper : FormulaEvaluator
	{
		/// <summary>
		/// Returns the same instance when it already fits on both axes. Otherwise it crops to the
		/// smaller size on each axis, choosing the kept part by alignment. For example, with a
		/// 200x100 image, a 150x100 viewport and horAlign 2: horFactor is 0.5, width is 150, and
		/// offsetX = d2i(100 - 75) = 25. Drawing at -25 keeps source columns 25 to 174.
		/// </summary>
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[] { 159, 49, 66, 100, 131, 109, 141, 105, 168, 105, 163, 101, 159, 7, 101, 255,
			7, 69, 148, 107, 131, 103, 131, 199, 147, 107, 131, 103, 131, 167, 105, 223, 23, 106, 138,
			120, 152, 108, 122 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image FitImageToViewport(Image image, int viewportWidth, int viewportHeight, int horAlign, int verAlign)
		{
			if (image == null)
			{
				return null;
			}
			int imageHeight = image.getHeight(ImageUtils.HostPanel);
			int imageWidth = image.getWidth(ImageUtils.HostPanel);
			if (!(image is BufferedImage))
			{
				ImageUtils.WaitForImage(image);
			}
			if (viewportWidth >= imageWidth && viewportHeight >= imageHeight)
			{
				return image;
			}
			// These checks run only once the image overflows the viewport on some axis. That is
			// why a non-positive viewport passes silently when the image fits.
			if (viewportWidth <= 0)
			{
				string message = new StringBuilder().append("ViewportWidth must be greater than 0. viewportWidth: ")
					.append(viewportWidth).toString();
				throw new IllegalArgumentException(message);
			}
			if (viewportHeight <= 0)
			{
				string message = new StringBuilder().append("ViewportHeight must be greater than 0. viewportHeight: ")
					.append(viewportHeight).toString();
				throw new IllegalArgumentException(message);
			}
			double verFactor;
			// Value 2 gives factor 0.5 and 3 gives 1.0. Any other value gives 0, keeping the top
			// or left part of the image.
			if (verAlign == 2)
			{
				verFactor = (double)0.5f;
			}
			else
			{
				if (verAlign == 3)
				{
					verFactor = (double)1f;
				}
				else
				{
					verFactor = (double)0f;
				}
			}

			double horFactor;
			if (horAlign == 2)
			{
				horFactor = (double)0.5f;
			}
			else
			{
				if (horAlign == 3)
				{
					horFactor = (double)1f;
				}
				else
				{
					horFactor = (double)0f;
				}
			}

			if (imageWidth < 0 || imageHeight < 0)
			{
				string message = new StringBuilder().append("Illegal image dimension. Width: ").append(imageWidth)
					.append(", Height: ").append(imageHeight).toString();
				throw new IllegalArgumentException(message);
			}
			int width = Math.min(viewportWidth, imageWidth);
			int height = Math.min(viewportHeight, imageHeight);
			// The offset equals factor times the overflow on that axis. It is 0 when the axis
			// already fits, because width then equals the image width.
			int offsetX = ByteCodeHelper.d2i(image.getWidth(null) * horFactor - width * horFactor);
			int offsetY = ByteCodeHelper.d2i(image.getHeight(null) * verFactor - height * verFactor);
			Image result = ImageUtils.CreateTransparentImage(width, height);
			// Drawing at the negative offset moves the kept region onto the new image's origin.
			// Anything outside width by height is clipped.
			result.getGraphics().drawImage(image, -offsetX, -offsetY, ImageUtils.HostPanel);
			return result;
		}

		/// <summary>
		/// Computes where and how large the picture is drawn inside r. It writes to r.width and
		/// r.height when grow or shrink applies. For scaling options 2 to 5, it also stores scaling
		/// factors on the element. The alignment offset is computed after r is resized.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 88, 66, 237, 69, 103, 99, 163, 152, 108, 131, 104, 131, 200, 152, 108,
			131, 104, 131, 200, 106, 170, 100, 124, 105, 136, 109, 173, 106, 145, 102, 105, 143, 105,
			173, 134, 115, 178, 201, 115, 146, 201, 115, 115, 105, 106, 109, 101, 201, 115, 115, 105,
			106, 109, 101, 233, 70, 127, 6, 137, 127, 6, 169, 127, 2, 255, 2, 69 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Rectangle CalculateImageBounds(RenderBase.PictureElementState state, Image image, Rectangle r)
		{
			AbstractPictureElement abstractPictureElement = (AbstractPictureElement)state.GetElement();
			// With no image, the aspect ratio stays 1 and the image size stays 0.
			double aspectRatio = (double)1f;
			int imageWidth = 0;
			int imageHeight = 0;
			int verAlign = GetVerticalAlign(abstractPictureElement);
			double verFactor;
			if (verAlign == 2)
			{
				verFactor = (double)0.5f;
			}
			else
			{
				if (verAlign == 3)
				{
					verFactor = (double)1f;
				}
				else
				{
					verFactor = (double)0f;
				}
			}

			int horAlign = renderer.GeneralPropertyFormulas.GetHorizontalAlign(abstractPictureElement);
			double horFactor;
			if (horAlign == 2)
			{
				horFactor = (double)0.5f;
			}
			else
			{
				if (horAlign == 3)
				{
					horFactor = (double)1f;
				}
				else
				{
					horFactor = (double)0f;
				}
			}

			double widthRenderingFactor = (double)state.getWidthRenderingFactor();
			double heightRenderingFactor = (double)state.getHeightRenderingFactor();
			if (image != null)
			{
				aspectRatio = (double)((double)image.getWidth(ImageUtils.HostPanel) / (double)image.getHeight(ImageUtils.HostPanel));
				if (!(image is BufferedImage))
				{
					ImageUtils.WaitForImage(image);
				}
				imageWidth = image.getWidth(ImageUtils.HostPanel);
				imageHeight = image.getHeight(ImageUtils.HostPanel);
			}
			int width;
			int height;
			// Option 6 fits the image inside r while keeping its aspect ratio. For example, r is
			// 300x100 and the image is 200x200: the ratio 1.0 is below 3.0, so height is 100 and
			// width is 100.
			if (abstractPictureElement.getScalingOption() == 6)
			{
				double boundsRatio = (double)((double)r.getWidth() / (double)r.getHeight());
				if (aspectRatio < boundsRatio)
				{
					height = r.height;
					width = ByteCodeHelper.d2i(aspectRatio * (double)height);
				}
				else
				{
					width = r.width;
					height = ByteCodeHelper.d2i((double)width / aspectRatio);
				}
			}
			else
			{
				// Options 1 and 3 take width from the image, and options 1 and 2 take height from
				// the image. The truncation happens before multiplying by 15, so imageWidth 40 at
				// factor 1.5 gives d2i(60)*15 = 900. Every other option keeps r's size on that
				// axis.
				if (abstractPictureElement.getScalingOption() == 3 || abstractPictureElement.getScalingOption() == 1)
				{
					width = 15 * ByteCodeHelper.d2i((double)imageWidth * widthRenderingFactor);
				}
				else
				{
					width = r.width;
				}
				if (abstractPictureElement.getScalingOption() == 2 || abstractPictureElement.getScalingOption() == 1)
				{
					height = 15 * ByteCodeHelper.d2i((double)imageHeight * heightRenderingFactor);
				}
				else
				{
					height = r.height;
				}
				// The factor is the computed width over the image width times 15. With no image
				// the divisor is 0, and floating-point division gives infinity or NaN rather than
				// throwing. Option 4 then derives height from the aspect ratio and applies the
				// same factor to height.
				if (abstractPictureElement.getScalingOption() == 4 || abstractPictureElement.getScalingOption() == 2)
				{
					double widthFactor = (double)((double)width / ((double)(imageWidth * 15) * (double)1f));
					abstractPictureElement.setWidthScalingFactor(widthFactor);
					if (abstractPictureElement.getScalingOption() == 4)
					{
						height = ByteCodeHelper.d2i((double)width / aspectRatio);
						abstractPictureElement.setHeightScalingFactor(widthFactor);
					}
				}
				// This mirrors the width case. Option 5 derives width from height and applies the
				// height factor to both axes.
				if (abstractPictureElement.getScalingOption() == 5 || abstractPictureElement.getScalingOption() == 3)
				{
					double heightFactor = (double)((double)height / ((double)(imageHeight * 15) * (double)1f));
					abstractPictureElement.setHeightScalingFactor(heightFactor);
					if (abstractPictureElement.getScalingOption() == 5)
					{
						width = ByteCodeHelper.d2i((double)height * aspectRatio);
						abstractPictureElement.setWidthScalingFactor(heightFactor);
					}
				}
			}
			// Growing applies only when the computed size exceeds r, and shrinking only when it is
			// smaller. When neither flag allows a change, r keeps its size and the picture may
			// overflow or underfill it.
			if ((r.width < width && renderer.GeneralPropertyFormulas.CanGrow(abstractPictureElement)) || (r.width > width && GetCanShrink(abstractPictureElement)))
			{
				r.width = width;
			}
			if ((r.height < height && renderer.GeneralPropertyFormulas.CanGrow(abstractPictureElement)) || (r.height > height && GetCanShrink(abstractPictureElement)))
			{
				r.height = height;
			}
			// This uses the possibly updated r. In the option 6 example, if shrinking set r.width
			// to 100, x equals r.x even when centered.
			int x = ByteCodeHelper.d2i((double)r.x + horFactor * (double)r.width - horFactor * (double)width);
			int y = ByteCodeHelper.d2i((double)r.y + verFactor * (double)r.height - verFactor * (double)height);
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// The element's crop values are divided by 15 using integer division, so 40 becomes 2
		/// pixels. The result then passes through CropImage's rules.
		/// </summary>
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[] { 159, 58, 162, 107, 107, 107, 139 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image CropPicture(Image image, AbstractPictureElement ape)
		{
			int left = ape.getLeftCropping() / 15;
			int top = ape.getTopCropping() / 15;
			int right = ape.getRightCropping() / 15;
			int bottom = ape.getBottomCropping() / 15;
			return CropImage(image, left, top, right, bottom);
		}

		/// <summary>
		/// The key is "embedding " followed by ImageId. The map entry is cast, so anything stored
		/// under that key must be an IPictureData.
		/// </summary>
		[LineNumberTable(167)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IPictureData GetPictureDecoder(Picture p)
		{
			string key = new StringBuilder().append("embedding ").append(p.ImageId).toString();
			return (IPictureData)p.Renderer.GetEncoders().get(key);
		}

		/// <summary>
		/// The element's stored value is the fallback. Only database pictures also pass their
		/// field.
		/// </summary>
		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetVerticalAlign(PictureProperties pp)
		{
			return FormulaEvaluator.EvaluateInt(pp.getVerAlignFormula(), pp.getVerAlign(), GetDatabaseField(pp));
		}

		/// <summary>
		/// A location that is null or blank is skipped. If loading from a location fails, the
		/// location formula is cleared, so later calls and GetImageKey no longer use it. The
		/// embedded decoder is the fallback; without one, the result is null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 98, 98, 131, 136, 118, 180, 100, 104, 159, 11, 232, 69, 100, 136, 100,
			104, 159, 1, 131, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image LoadPictureImage(Picture p)
		{
			Image image = null;
			string text = GetImageLocation(p);
			// Trimming means a whitespace-only location counts as empty.
			if (text != null && !String.instancehelper_equals(String.instancehelper_trim(text), ""))
			{
				image = LoadImage(text, p.getWidth(), p.getHeight());
				if (image == null)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning(new StringBuilder().append("No image returned for ").append(text).append(". Using default image.")
							.toString());
					}
					p.setImageLocationFormula(null);
				}
			}
			if (image == null)
			{
				IPictureData decoder = GetPictureDecoder(p);
				if (decoder == null)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning(new StringBuilder().append("Could not create decoder for picture ").append(p).toString());
					}
					return null;
				}
				image = p.CreateImage(decoder);
			}
			return image;
		}

		/// <summary>
		/// Precedence is: a non-blank key formula result, returned untrimmed; then a Picture's
		/// non-blank location; then the Picture's identity hash in hex. Other property types yield
		/// null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 123, 130, 111, 114, 131, 105, 109, 114, 131, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetImageKey(PictureProperties pp)
		{
			string text = FormulaEvaluator.EvaluateString(pp.getImageKeyFormula(), null, null);
			if (text != null && String.instancehelper_length(String.instancehelper_trim(text)) > 0)
			{
				return text;
			}
			if (pp is Picture)
			{
				string location = GetImageLocation((Picture)pp);
				if (location != null && String.instancehelper_length(String.instancehelper_trim(location)) > 0)
				{
					return location;
				}
				return Integer.toHexString(Object.instancehelper_hashCode(pp));
			}
			return null;
		}

		/// <summary>
		/// The requested size is divided by 15 before decoding. The image is returned only when
		/// WaitForImage reports status 8.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 22, 130, 112, 104, 101, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image GetDecodedImage(IPictureData decoder, int width, int height)
		{
			Image image = decoder.getImage(width / 15, height / 15);
			int status = ImageUtils.WaitForImage(image);
			if (status != 8)
			{
				return null;
			}
			return image;
		}

		[LineNumberTable(98)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetImageLocation(Picture p)
		{
			return FormulaEvaluator.EvaluateString(p.getImageLocationFormula(), null, null);
		}

		/// <summary>
		/// Tries three sources in order. First, a URL resolved against the current main engine's
		/// report file; failures building it are ignored. If that read gives no bytes, the string
		/// is tried as an absolute URL, then as a file path.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 110, 66, 99, 163, 108, 255, 18, 69, 227, 60, 195,
			3, 163, 100, 105, 101, 228, 69, 252, 74, 227, 55, 99, 133, 255,
			7, 69, 227, 60, 99, 104, 200 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ReadImageBytes(string str)
		{
			URL url = null;
			try
			{
				Engine engine = RenderBase.RenderSession.getCurrent().getMainEngine();
				url = new URL(engine.getReportFile(), str);
			}
			catch (MalformedURLException)
			{
			}
			catch (ReportException)
			{
			}
			if (url != null)
			{
				byte[] array = ReadUrlBytes(url);
				if (array != null)
				{
					return array;
				}
			}
			try
			{
				url = new URL(str);
			}
			catch (MalformedURLException ex)
			{
				try
				{
					url = new File(str).toURI().toURL();
				}
				catch (MalformedURLException)
				{
					if (BaseUtils.isDebug())
					{
						// Only the absolute-URL exception is logged, and only in debug mode.
						BaseUtils.debug(ex);
					}
				}
			}
			return ReadUrlBytes(url);
		}

		/// <summary>
		/// All-zero cropping returns the input unchanged, even when it is null. For example, a
		/// 100x80 image with left 10 and right 20 gives a width of 70, drawn at x = -10. Negative
		/// values enlarge the result and leave a transparent margin.
		/// </summary>
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[] { 159, 7, 66, 110, 131, 100, 163, 109, 141, 105, 168, 105, 177,
			103, 136, 105, 163, 202, 106, 115, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image CropImage(Image image, int left, int top, int right, int bottom)
		{
			if (left == 0 && top == 0 && right == 0 && bottom == 0)
			{
				return image;
			}
			if (image == null)
			{
				return null;
			}
			int width = image.getWidth(ImageUtils.HostPanel);
			int height = image.getHeight(ImageUtils.HostPanel);
			if (!(image is BufferedImage))
			{
				ImageUtils.WaitForImage(image);
			}
			if (width <= 0 || height <= 0)
			{
				string text = "Image Dimension < 0.";
				throw new IllegalArgumentException(text);
			}
			int width2 = width - left - right;
			int height2 = height - top - bottom;
			// Cropping that consumes the whole width or height returns null rather than throwing.
			if (width2 <= 0 || height2 <= 0)
			{
				return null;
			}
			Image result = ImageUtils.CreateTransparentImage(width2, height2);
			Graphics graphics = result.getGraphics();
			graphics.drawImage(image, -left, -top, ImageUtils.HostPanel);
			graphics.dispose();
			return result;
		}

		/// <summary>
		/// Only DatabasePicture supplies a field; every other type gives null.
		/// </summary>
		[LineNumberTable(45)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Field GetDatabaseField(PictureProperties pp)
		{
			return pp is DatabasePicture ? ((DatabasePicture)pp).getField() : null;
		}

		/// <summary>
		/// The decoder is chosen by DecoderFactory from the byte content. The str parameter appears
		/// only in the warning.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 27, 130, 107, 132, 104, 159, 11, 163 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Image DecodeImage(byte[] barr, int width, int height, string str)
		{
			IPictureData decoder = DecoderFactory.getDecoder(barr, 0, barr.Length);
			if (decoder == null)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning(new StringBuilder().append("Could not create decoder for image (").append(str).append(").").toString());
				}
				return null;
			}
			return GetDecodedImage(decoder, width, height);
		}

		/// <summary>
		/// Reads the whole stream into memory. An exception while closing is swallowed so it cannot
		/// replace the result. A null URL or an IOException yields null, and the IOException is
		/// logged as a warning when error logging is on.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 18, 130, 135, 136, 135, 105, 135, 184, 119, 255, 3,
			60, 135, 99, 119, 123, 119, 99, 104, 223, 18 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ReadUrlBytes(URL url)
		{
			if (url != null)
			{
				try
				{
					InputStream inputStream = url.openStream();
					try
					{
						ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
						StreamPump streamPump = new StreamPump(inputStream, byteArrayOutputStream);
						streamPump.CopyRemaining();
						return byteArrayOutputStream.toByteArray();
					}
					finally
					{
						try
						{
							inputStream.close();
						}
						catch (System.Exception)
						{
						}
					}
				}
				catch (IOException ex)
				{
					if (BaseUtils.isError())
					{
						BaseUtils.warning(new StringBuilder().append("Could not open connection to image url (").append(url).append("). Caused by: ")
							.append(ex).toString());
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The stored shrink flag is the fallback.
		/// </summary>
		[LineNumberTable(67)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetCanShrink(PictureProperties pp)
		{
			return FormulaEvaluator.EvaluateBool(pp.getCanShrinkFormula(), pp.isCanShrink(), GetDatabaseField(pp));
		}

		/// <summary>
		/// Returns null when the bytes cannot be read or decoded.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 114, 130, 104, 100, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image LoadImage(string str, int width, int height)
		{
			byte[] array = ReadImageBytes(str);
			if (array != null)
			{
				return DecodeImage(array, width, height, str);
			}
			return null;
		}

		/// <summary>
		/// Same as LoadImage, but skips location resolution and uses the URL text in warnings.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 31, 130, 104, 100, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image LoadImageFromUrl(URL url, int width, int height)
		{
			byte[] array = ReadUrlBytes(url);
			if (array != null)
			{
				return DecodeImage(array, width, height, url.toString());
			}
			return null;
		}
	}
}
