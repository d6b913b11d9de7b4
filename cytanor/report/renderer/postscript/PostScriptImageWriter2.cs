/*
 * Turns AWT images into PostScript image operators written to a memory stream. The output form
 * depends on the language level and the image: a level-1 hex `colorimage` that reads from
 * `currentfile`, a level-2+ `colorimage` that reads rows from a named global array, a level-3
 * ImageType 4 image with a mask color, or a hand-off to other writers for compressed or Ascii85
 * output. The entry points add context and renderer offsets to the coordinates, store the result
 * in the shared `bounds` array, and call WriteImage, which picks a pixel writer by color model.
 * The pixel writers turn each pixel into three RGB bytes and write them as hex. Transparency
 * handling is stateful: `hasTransparency` and `maskColor` are set as side effects of the pixel
 * writers, so WriteImage runs a throwaway probe pass before the real pass at level 3.
 */
using System;
using global::java.awt;
using global::java.awt.image;
using MemoryStream = global::cytanor.shared.utils.MemoryStream;
using StringBuilder = global::java.lang.StringBuilder;

namespace cytanor.report.renderer.postscript
{
	internal class PostScriptImageWriter2 : global::java.lang.Object
	{
		private static global::cytanor.config.ConfigValue useImageCompression;

		private static global::java.awt.Component observer;

		internal static byte[] imagePrefixBytes;

		private RenderContext context;

		private PostScriptRenderer renderer;

		private int languageLevel;

		private MemoryStream output;

		private global::java.util.HashMap imageNames;

		private int imageCount;

		private MemoryStream imageStream;

		private bool hasTransparency;

		/// <summary>
		/// RGB value marked transparent in ImageType 4 output. The pixel writers choose or bump it
		/// so that it differs from the colors the image actually shows.
		/// </summary>
		private int maskColor;

		/// <summary>
		/// Holds x, y, width and height for the image being drawn. It is one array reused and
		/// overwritten by every draw call.
		/// </summary>
		private int[] bounds;

		/// <summary>
		/// Emits the PostScript for one image into a local buffer and copies that buffer to `ms`
		/// only when the whole form has been built. One early exit skips the copy and writes
		/// directly to `ms`: the compression hand-off.
		/// </summary>
		internal virtual void WriteImage(global::java.awt.Image image, int[] imageBounds, MemoryStream ms, string key, bool inlineData, bool skipTransform, object data)
		{
			MemoryStream buffer = new MemoryStream();
			BufferedImage bufferedImage;
			// Type 2 is TYPE_INT_ARGB. Drawing a non-buffered image into it gives an int pixel
			// buffer with alpha, which the direct-color path can read.
			if (!(image is BufferedImage))
			{
				bufferedImage = new BufferedImage(image.getWidth(observer), image.getHeight(observer), 2);
				bufferedImage.getGraphics().drawImage(image, 0, 0, bufferedImage.getWidth(), bufferedImage.getHeight(), null);
				bufferedImage.flush();
			}
			else
			{
				bufferedImage = (BufferedImage)image;
			}
			int width = bufferedImage.getWidth();
			int height = bufferedImage.getHeight();
			ColorModel colorModel = bufferedImage.getColorModel();
			object pixels;
			// Caller-supplied pixel data replaces the raster only when skipTransform is set as
			// well. Otherwise the raster's backing array is used as is, int or byte.
			if (!skipTransform || data == null)
			{
				DataBuffer dataBuffer = bufferedImage.getRaster().getDataBuffer();
				if (dataBuffer is DataBufferInt)
				{
					DataBufferInt dataBufferInt = (DataBufferInt)dataBuffer;
					pixels = dataBufferInt.getData();
				}
				else
				{
					DataBufferByte dataBufferByte = (DataBufferByte)dataBuffer;
					pixels = dataBufferByte.getData();
				}
			}
			else
			{
				pixels = data;
			}
			// Inline drawing always uses the level-1 form. `languageLevel` is forced to 1 so that
			// the pixel writers add their own `readhexstring` procedure, and it is restored on
			// both exits.
			if (this.languageLevel == 1 || inlineData)
			{
				int previousLevel = this.languageLevel;
				this.languageLevel = 1;
				// Default scale when no transform is written: 15 units per pixel. For example, a
				// 40-pixel-wide image gets a scale of 600.
				int scaleX = width * 15;
				int scaleY = height * 15;
				if (inlineData)
				{
					scaleX = imageBounds[2];
					scaleY = imageBounds[3];
					// If the Ascii85 writer handles the image, only a restore is added and the hex
					// form is skipped.
					if (new Ascii85ImageWriter().DrawImage(imageBounds, inlineData, skipTransform, pixels, colorModel, width, height, scaleX, scaleY, buffer))
					{
						PostScriptWriter2.WriteRestoreState(buffer);
						buffer.writeTo(ms);
						this.languageLevel = previousLevel;
						return;
					}
				}
				if (!skipTransform)
				{
					PostScriptWriter2.WriteSaveState(buffer);
				}
				// `pix` is the read buffer for one row of RGB samples. For example, a width of 100
				// gives a 300-byte string that `readhexstring` refills.
				buffer.writeString(new StringBuilder().append("/pix ").append(width * 3).append(" string def ").append("\n").toString());
				buffer.writeString(new StringBuilder().append(width).append(" ").append(height).append(" ").append(8).append("\n").toString());
				if (!skipTransform)
				{
					buffer.writeString(new StringBuilder().append(imageBounds[0]).append(" ").append(imageBounds[1]).append(" translate ").append("\n").toString());
					scaleX = imageBounds[2];
					scaleY = imageBounds[3];
				}
				buffer.writeString(new StringBuilder().append(scaleX).append(" ").append(scaleY).append(" scale").append("\n").toString());
				// Maps the image's width-by-height sample grid onto the unit square that the scale
				// stretches.
				buffer.writeString(new StringBuilder().append("[ ").append(width).append(" 0 0 ").append(height).append(" 0 0]").append("\n").toString());
				// Caller data is taken to be packed RGB triplets already, such as the array built
				// by DrawImageWithMask.
				if (data != null)
				{
					this.WriteRgbBytes(pixels, buffer, false);
				}
				else
				{
					if (colorModel is IndexColorModel)
					{
						this.WriteIndexedPixels((IndexColorModel)colorModel, pixels, width, height, buffer, false);
					}
					else
					{
						if (colorModel is DirectColorModel)
						{
							this.WriteDirectPixels((DirectColorModel)colorModel, pixels, buffer, false);
						}
						else
						{
							this.WriteComponentPixels(bufferedImage.getType(), (ComponentColorModel)colorModel, pixels, buffer, false);
						}
					}
				}
				PostScriptWriter2.WriteRestoreState(buffer);
				this.languageLevel = previousLevel;
			}
			else
			{
				int scaleX = width * 15;
				int scaleY = height * 15;
				if (!skipTransform)
				{
					PostScriptWriter2.WriteSaveState(buffer);
				}
				string procedureName = "";
				string imageProcedure = "";
				// Reset here because the probe and the pixel writers only ever set it to true.
				this.hasTransparency = false;
				// Level-3 probe: the image is written to a discarded stream only so that the pixel
				// writers can detect transparent pixels and settle on `maskColor` before any real
				// output.
				if (this.languageLevel >= 3)
				{
					MemoryStream probe = new MemoryStream();
					this.WriteImageData(bufferedImage, colorModel, pixels, "testdictionary", probe, true);
					probe.reset();
				}
				if (this.hasTransparency)
				{
					// May recolor transparent pixels and move `maskColor` so that it does not
					// collide with an opaque pixel of the same RGB. Byte-backed images come back
					// null and are kept unchanged.
					BufferedImage maskedImage = this.ApplyMaskColor(bufferedImage, colorModel, pixels);
					if (maskedImage != null)
					{
						bufferedImage = maskedImage;
					}
					string dataName = "datastream";
					this.WriteImageData(bufferedImage, colorModel, pixels, dataName, buffer, true);
					// The top 8 bits are dropped because the mask is compared against RGB samples
					// only.
					imageProcedure = this.WriteMaskedImageProcedure(width, height, this.maskColor & 16777215, dataName, buffer);
				}
				else
				{
					// Large images go to the compressing writer. The pixel count must exceed
					// 20000: 200×101 (20200) qualifies, 100×200 (20000) does not.
					if (this.languageLevel >= 3 && pixels != null && ((global::java.lang.Boolean)useImageCompression.get()).booleanValue() && width * height > 20000)
					{
						if (!skipTransform)
						{
							scaleX = imageBounds[2];
							scaleY = imageBounds[3];
						}
						new PostScriptImageWriter(this.context).WriteImage(imageBounds, image, colorModel, width, height, scaleX, scaleY, pixels, ms, skipTransform, false);
						return;
					}
					// `rowi` starts at -1 because the data procedure runs `++` on it before each
					// `get`, so reading starts at element 0 of the array.
					buffer.writeString("/rowi -1 def\n");
					// Returns the name of a global array holding the pixel data, reused when the
					// same image or key was registered before.
					procedureName = this.RegisterImageData(width, height, !(colorModel is IndexColorModel), data != null, colorModel, pixels, bufferedImage, inlineData, key);
					buffer.writeString(new StringBuilder().append(width).append(" ").append(height).append(" ").append(8).append("\n").toString());
				}
				if (!skipTransform)
				{
					buffer.writeString(new StringBuilder().append(imageBounds[0]).append(" ").append(imageBounds[1]).append(" translate ").append("\n").toString());
					scaleX = imageBounds[2];
					scaleY = imageBounds[3];
				}
				buffer.writeString(new StringBuilder().append(scaleX).append(" ").append(scaleY).append(" scale").append("\n").toString());
				if (this.hasTransparency)
				{
					// Only the name of the masked-image procedure is written here; its body was
					// already written into the buffer with the data stream it reads.
					buffer.writeString(new StringBuilder().append(imageProcedure).append("\n").toString());
				}
				else
				{
					buffer.writeString(new StringBuilder().append("[ ").append(width).append(" 0 0 ").append(height).append(" 0 0]").append("\n").toString());
					// Each call of this procedure yields the next element of the registered array
					// as sample data for `colorimage`.
					buffer.writeString(new StringBuilder().append(" { /rowi ++ ").append(procedureName).append(" rowi get } ").append("\n").toString());
					buffer.writeString("false 3 colorimage\n");
				}
				PostScriptWriter2.WriteRestoreState(buffer);
			}
			buffer.writeTo(ms);
		}

		/// <summary>
		/// Mixes one channel over a background by alpha out of 255. For example, background 255,
		/// foreground 0, alpha 128 gives 255×127/255 = 127.
		/// </summary>
		private byte BlendComponent(int background, int foreground, int alpha)
		{
			int value = (background * (255 - alpha) + foreground * alpha) / 255;
			return (byte)value;
		}

		/// <summary>
		/// Writes a procedure named `imageData` that draws an ImageType 4 image in DeviceRGB from
		/// the stream named `dataName`. Samples whose RGB equals `color` are masked out.
		/// </summary>
		private string WriteMaskedImageProcedure(double width, double height, int color, string dataName, MemoryStream ms)
		{
			// The signed-byte cast followed by `& 255` yields each channel as 0–255. For example,
			// 0x102030 gives 16, 32 and 48.
			int red = (sbyte)(color >> 16);
			int green = (sbyte)(color >> 8);
			int blue = (sbyte)color;
			ms.writeString("/imageData {\n");
			ms.writeString("q\n");
			ms.writeString(" /DeviceRGB setcolorspace\n");
			ms.writeString("  << /ImageType 4\n");
			ms.writeString(new StringBuilder().append("     /MaskColor [").append(red & 255).append(" ").append(green & 255).append(" ").append(blue & 255).append("]").append("\n").toString());
			ms.writeString(new StringBuilder().append("     /Width ").append(width).append("\n").toString());
			ms.writeString(new StringBuilder().append("     /Height ").append(height).append("\n").toString());
			ms.writeString("     /BitsPerComponent 8\n");
			ms.writeString("     /Decode [0 1 0 1 0 1]\n");
			ms.writeString(new StringBuilder().append("     /ImageMatrix [ ").append(width).append(" 0 0 ").append(height).append(" 0 0 ]").append("\n").toString());
			ms.writeString(new StringBuilder().append("     /DataSource ").append(dataName).append("\n").toString());
			ms.writeString("  >> image\n");
			ms.writeString("Q } def\n");
			return "imageData";
		}

		/// <summary>
		/// Lazily creates the shared image stream, counter and name map. It then appends `/image_N
		/// [ ... ] def` between `true setglobal` and `false setglobal`, so the array lives in
		/// global VM.
		/// </summary>
		private string RegisterImageData(int width, int height, bool directColor, bool rawRgb, ColorModel colorModel, object pixels, BufferedImage image, bool inlineData, string key)
		{
			if (this.imageStream == null)
			{
				this.imageStream = new MemoryStream();
				this.imageCount = 0;
				this.imageNames = new global::java.util.HashMap();
			}
			string name;
			if (key == null)
			{
				// Without a key, the image object itself is the cache key. With a key, the lookup
				// uses the key exactly as passed.
				name = (string)this.imageNames.get(image);
			}
			else
			{
				name = (string)this.imageNames.get(key);
			}
			if (name != null)
			{
				return name;
			}
			string prefix = "image_";
			// The counter is incremented before use, so the first array is `image_1`.
			this.imageCount++;
			name = new StringBuilder().append(prefix).append(this.imageCount).toString();
			// Inline images are never cached, so each inline call writes a fresh copy of its data.
			if (!inlineData)
			{
				// The name is stored under the trimmed key, or under the image when the key is
				// null or blank.
				if (key == null || key.Trim().Length == 0)
				{
					this.imageNames.put(image, name);
				}
				else
				{
					this.imageNames.put(key.Trim(), name);
				}
			}
			this.imageStream.writeString(" true setglobal ");
			this.imageStream.writeByte('\n');
			this.imageStream.writeByte('/');
			this.imageStream.writeString(name);
			this.imageStream.writeByte(' ');
			this.imageStream.writeByte('[');
			this.imageStream.writeByte(' ');
			this.imageStream.writeByte('\n');
			if (rawRgb)
			{
				this.WriteRgbBytes(pixels, this.imageStream, false);
			}
			else
			{
				if (directColor)
				{
					if (colorModel is ComponentColorModel)
					{
						this.WriteComponentPixels(image.getType(), (ComponentColorModel)colorModel, pixels, this.imageStream, false);
					}
					else
					{
						this.WriteDirectPixels((DirectColorModel)colorModel, pixels, this.imageStream, false);
					}
				}
				else
				{
					this.WriteIndexedPixels((IndexColorModel)colorModel, pixels, width, height, this.imageStream, false);
				}
			}
			this.imageStream.writeString(" ]  def ");
			this.imageStream.writeByte('\n');
			this.imageStream.writeString(" false setglobal ");
			this.imageStream.writeByte('\n');
			return name;
		}

		/// <summary>
		/// Converts byte-backed component images to RGB. The BufferedImage type sets the layout:
		/// type 5 is three-byte BGR, type 10 is one gray byte, and the default is four bytes in A,
		/// B, G, R order with alpha blending. Data that is not a byte array writes only the
		/// newline.
		/// </summary>
		private void WriteComponentPixels(int imageType, ComponentColorModel colorModel, object data, MemoryStream ms, bool asHex)
		{
			int bytesPerPixel;
			bool blendAlpha;
			switch (imageType)
			{
			case 5:
				bytesPerPixel = 3;
				blendAlpha = false;
				break;
			case 10:
				bytesPerPixel = 1;
				blendAlpha = false;
				break;
			case 8:
			case 9:
			case 11:
				bytesPerPixel = 4;
				blendAlpha = false;
				break;
			default:
				bytesPerPixel = 4;
				blendAlpha = true;
				break;
			}
			if (this.languageLevel == 1 && !asHex)
			{
				ms.writeString("{currentfile pix readhexstring pop}\n");
				ms.writeString("false 3 colorimage\n");
			}
			if (data is byte[])
			{
				byte[] bytes = (byte[])data;
				int length = bytes.Length;
				// At level 3, alpha pixels are scanned first so that `maskColor` avoids every
				// visible color.
				if (blendAlpha && bytesPerPixel == 4 && this.languageLevel == 3)
				{
					this.FindUnusedMaskColor(bytes);
				}
				byte[] rgb = new byte[length / bytesPerPixel * 3];
				int position = 0;
				if (bytesPerPixel == 4)
				{
					// The bound of length - 3 keeps index + 3 inside the array for each four-byte
					// pixel.
					for (int index = 0; index < length - 3; index += bytesPerPixel)
					{
						// Read as a signed byte, so a fully opaque pixel has the value -1.
						int alpha = (sbyte)bytes[index];
						// In blend mode every pixel that is not fully opaque is blended, including
						// fully transparent ones. The weight is 1 minus alpha/255; for example,
						// alpha 64 gives about 0.749.
						if (blendAlpha && alpha != -1)
						{
							double weight = 1f - (alpha & 255) / 255d;
							rgb[position++] = PostScriptColorWriter.BlendChannel((sbyte)bytes[index + 3], weight);
							rgb[position++] = PostScriptColorWriter.BlendChannel((sbyte)bytes[index + 2], weight);
							rgb[position++] = PostScriptColorWriter.BlendChannel((sbyte)bytes[index + 1], weight);
						}
						else
						{
							// Reached only when blending is off or the pixel is opaque.
							// Transparent pixels then take the mask color once transparency is
							// known.
							if (alpha == 0 && this.hasTransparency)
							{
								rgb[position++] = (byte)(this.maskColor >> 16);
								rgb[position++] = (byte)(this.maskColor >> 8);
								rgb[position++] = (byte)this.maskColor;
							}
							else
							{
								rgb[position++] = bytes[index + 3];
								rgb[position++] = bytes[index + 2];
								rgb[position++] = bytes[index + 1];
							}
						}
					}
				}
				else
				{
					if (bytesPerPixel == 1)
					{
						for (int index = 0; index < length; index++)
						{
							byte gray = bytes[index];
							rgb[position++] = gray;
							rgb[position++] = gray;
							rgb[position++] = gray;
						}
					}
					else
					{
						// Three-byte BGR is reversed into RGB order.
						for (int index = 0; index < length; index += bytesPerPixel)
						{
							rgb[position++] = bytes[index + 2];
							rgb[position++] = bytes[index + 1];
							rgb[position++] = bytes[index];
						}
					}
				}
				if (this.languageLevel == 1 || asHex)
				{
					for (int index = 0; index < rgb.Length; index++)
					{
						ms.writeByteAsHexString((sbyte)rgb[index]);
					}
				}
				else
				{
					string text = PostScriptWriter2.ToHexString(rgb);
					ms.writeString(text);
				}
			}
			ms.writeString("\n");
		}

		/// <summary>
		/// Draws from a buffered image or from caller-supplied RGB data, always inline with no
		/// transform. Any other image is passed to DrawImage. It returns false in both cases.
		/// </summary>
		internal virtual bool DrawImageWithData(global::java.awt.Image image, int x, int y, int width, int height, object data)
		{
			bool result;
			if (image is BufferedImage || data != null)
			{
				int left = x + (this.context.GetOriginX() + this.renderer.GetOffsetX() + this.renderer.GetClipOffsetX());
				// The text offset is added only to the vertical position.
				int top = y + (this.context.GetOriginY() + this.renderer.GetOffsetY() + this.renderer.GetClipOffsetY() + this.renderer.GetTextOffsetY());
				this.bounds[0] = left;
				this.bounds[1] = top;
				this.bounds[2] = width;
				this.bounds[3] = height;
				this.WriteImage(image, this.bounds, this.output, null, true, true, data);
				result = false;
			}
			else
			{
				result = this.DrawImage(image, x, y, width, height, true);
			}
			return result;
		}

		/// <summary>
		/// Always returns false. Images that are not BufferedImage go through DrawNonBufferedImage;
		/// any exception there is caught and logged, and that image is not drawn.
		/// </summary>
		internal virtual bool DrawImage(global::java.awt.Image image, int x, int y, int width, int height, bool skipTransform)
		{
			if (image is BufferedImage)
			{
				int left = x + (this.context.GetOriginX() + this.renderer.GetOffsetX() + this.renderer.GetClipOffsetX());
				int top = y + (this.context.GetOriginY() + this.renderer.GetOffsetY() + this.renderer.GetClipOffsetY() + this.renderer.GetTextOffsetY());
				this.bounds[0] = left;
				this.bounds[1] = top;
				this.bounds[2] = width;
				this.bounds[3] = height;
				if (!skipTransform)
				{
					// Writes the position followed by `m`, then draws the image without its own
					// translate.
					this.output.writeString(new StringBuilder().append(left).append(" ").append(" ").append(top).append(" m").append("\n").toString());
				}
				this.WriteImage(image, this.bounds, this.output, null, true, skipTransform, null);
			}
			else
			{
				try
				{
					this.DrawNonBufferedImage(image, x, y, width, height);
				}
				catch (global::java.lang.Exception)
				{
					BaseUtils.warning(new StringBuilder().append("Someone has passed us an image ").append(image).append(" which is not a BufferedImage. Image ignored.").toString());
				}
			}
			return false;
		}

		/// <summary>
		/// Looks for an opaque pixel with the mask's RGB (the mask color with alpha forced to
		/// 0xFF). Only int-backed rasters are handled; the changed array is written back with
		/// `setRGB`.
		/// </summary>
		private BufferedImage ApplyMaskColor(BufferedImage image, ColorModel colorModel, object data)
		{
			int color = this.maskColor | -16777216;
			DataBuffer dataBuffer = image.getRaster().getDataBuffer();
			if (dataBuffer is DataBufferInt)
			{
				DataBufferInt dataBufferInt = (DataBufferInt)dataBuffer;
				int[] pixels = dataBufferInt.getData();
				int[] replaced = this.ReplaceMaskColor(color, pixels);
				image.setRGB(0, 0, image.getWidth(), image.getHeight(), replaced, 0, image.getWidth());
				return image;
			}
			return null;
		}

		/// <summary>
		/// Wraps the hex data as a reusable filtered stream on `currentfile`, ends it with `&gt;`
		/// (the ASCIIHex end marker), and binds it to `name`. Every image type except 8, 9 and 11
		/// rereads its pixels from the raster, so any recoloring done by ApplyMaskColor is picked
		/// up.
		/// </summary>
		private void WriteImageData(BufferedImage image, ColorModel colorModel, object data, string name, MemoryStream ms, bool asHex)
		{
			ms.writeString("currentfile /ASCIIHexDecode filter /ReusableStreamDecode filter\n");
			object pixels = data;
			ColorModel model = colorModel;
			if (image.getType() != 9 && image.getType() != 8 && image.getType() != 11)
			{
				model = image.getColorModel();
				DataBuffer dataBuffer = image.getRaster().getDataBuffer();
				if (dataBuffer is DataBufferInt)
				{
					DataBufferInt dataBufferInt = (DataBufferInt)dataBuffer;
					pixels = dataBufferInt.getData();
				}
				else
				{
					DataBufferByte dataBufferByte = (DataBufferByte)dataBuffer;
					pixels = dataBufferByte.getData();
				}
			}
			if (model is IndexColorModel)
			{
				this.WriteIndexedPixels((IndexColorModel)model, pixels, image.getWidth(), image.getHeight(), ms, asHex);
			}
			else
			{
				if (model is DirectColorModel)
				{
					this.WriteDirectPixels((DirectColorModel)model, pixels, ms, asHex);
				}
				else
				{
					this.WriteComponentPixels(image.getType(), (ComponentColorModel)model, pixels, ms, asHex);
				}
			}
			ms.writeString(" >\n");
			ms.writeString(new StringBuilder().append(" /").append(name).append(" exch def").append("\n").toString());
		}

		/// <summary>
		/// Writes int ARGB pixels as RGB hex. Fully transparent pixels (no alpha bits set) are
		/// handled by level: at level 3 the first one seen becomes `maskColor` and each keeps its
		/// own RGB, while below level 3 they are written as white (-1 gives FF FF FF).
		/// </summary>
		private void WriteDirectPixels(DirectColorModel colorModel, object data, MemoryStream ms, bool asHex)
		{
			int alphaMask = colorModel.getAlphaMask();
			if (this.languageLevel == 1 && !asHex)
			{
				ms.writeString("{currentfile pix readhexstring pop}\n");
				ms.writeString("false 3 colorimage\n");
			}
			if (data is int[])
			{
				int[] pixels = (int[])data;
				int count = pixels.Length;
				if (this.languageLevel == 1 || asHex)
				{
					for (int index = 0; index < count; index++)
					{
						int pixel = pixels[index];
						if (alphaMask != 0 && (pixel & alphaMask) == 0)
						{
							if (this.languageLevel == 3)
							{
								if (!this.hasTransparency)
								{
									this.hasTransparency = true;
									this.maskColor = pixel;
								}
								ms.writeByteAsHexString((sbyte)(pixel >> 16));
								ms.writeByteAsHexString((sbyte)(pixel >> 8));
								ms.writeByteAsHexString((sbyte)pixel);
							}
							else
							{
								int white = -1;
								ms.writeByteAsHexString((sbyte)(white >> 16));
								ms.writeByteAsHexString((sbyte)(white >> 8));
								ms.writeByteAsHexString((sbyte)white);
							}
						}
						else
						{
							int alpha = pixel >> 24 & 255;
							// At levels 1 and 2, partly transparent pixels are blended because
							// those levels have no masking.
							if (this.languageLevel <= 2 && alpha > 0 && alpha < 255)
							{
								double weight = 1f - colorModel.getAlpha(pixel) / 255d;
								ms.writeByteAsHexString((sbyte)PostScriptColorWriter.BlendChannel(pixel >> 16, weight));
								ms.writeByteAsHexString((sbyte)PostScriptColorWriter.BlendChannel(pixel >> 8, weight));
								ms.writeByteAsHexString((sbyte)PostScriptColorWriter.BlendChannel(pixel, weight));
							}
							else
							{
								ms.writeByteAsHexString((sbyte)(pixel >> 16));
								ms.writeByteAsHexString((sbyte)(pixel >> 8));
								ms.writeByteAsHexString((sbyte)pixel);
							}
						}
					}
				}
				else
				{
					byte[] rgb = new byte[3 * count];
					int position = 0;
					for (int index = 0; index < count; index++)
					{
						int pixel = pixels[index];
						int alpha = pixels[index] >> 24 & 255;
						// This branch runs only at level 2 or above without hex, so blending
						// applies just at level 2. It includes alpha 0, which fully transparent
						// pixels reach here.
						if (this.languageLevel <= 2 && alpha >= 0 && alpha < 255)
						{
							double weight = 1f - colorModel.getAlpha(pixel) / 255d;
							rgb[position++] = PostScriptColorWriter.BlendChannel(pixel >> 16, weight);
							rgb[position++] = PostScriptColorWriter.BlendChannel(pixel >> 8, weight);
							rgb[position++] = PostScriptColorWriter.BlendChannel(pixel, weight);
						}
						else
						{
							rgb[position++] = (byte)(pixel >> 16);
							rgb[position++] = (byte)(pixel >> 8);
							rgb[position++] = (byte)pixel;
						}
					}
					string text = PostScriptWriter2.ToHexString(rgb);
					ms.writeString(text);
				}
			}
			ms.writeString("\n");
		}

		private void WriteIndexedPixels(IndexColorModel colorModel, object data, int width, int height, MemoryStream ms, bool asHex)
		{
			try
			{
				// Any palette entry with zero alpha marks transparency. The palette RGBs are then
				// sorted so `maskColor` can be bumped past them. For example, a mask of 0 with
				// palette colors 0 and 1 becomes 2.
				if (this.languageLevel >= 3 && !this.hasTransparency)
				{
					int[] palette = new int[colorModel.getMapSize()];
					for (int index = 0; index < palette.Length; index++)
					{
						int rgb = colorModel.getRGB(index);
						if ((rgb & -16777216) == 0)
						{
							this.hasTransparency = true;
						}
						palette[index] = (rgb & 16777215);
					}
					if (this.hasTransparency)
					{
						global::java.util.Arrays.sort(palette);
						while (global::java.util.Arrays.binarySearch(palette, this.maskColor) >= 0)
						{
							this.maskColor++;
						}
					}
				}
				if (this.languageLevel == 1 && !asHex)
				{
					ms.writeString("{currentfile pix readhexstring pop}\n");
					ms.writeString("false 3 colorimage\n");
				}
				if (data is int[])
				{
					int[] pixels = (int[])data;
					int count = pixels.Length;
					if (this.languageLevel == 1 || asHex)
					{
						for (int index = 0; index < pixels.Length; index++)
						{
							// Each index is expanded through the palette to its RGB.
							int rgb = colorModel.getRGB(pixels[index]);
							ms.writeByteAsHexString((sbyte)(rgb >> 16));
							ms.writeByteAsHexString((sbyte)(rgb >> 8));
							ms.writeByteAsHexString((sbyte)rgb);
						}
					}
					else
					{
						byte[] rgbBytes = new byte[3 * count];
						int position = 0;
						for (int index = 0; index < count; index++)
						{
							int pixel = pixels[index];
							rgbBytes[position++] = (byte)(pixel >> 16);
							rgbBytes[position++] = (byte)(pixel >> 8);
							rgbBytes[position++] = (byte)pixel;
						}
						string text = PostScriptWriter2.ToHexString(rgbBytes);
						ms.writeString(text);
					}
				}
				else
				{
					byte[] packed = (byte[])data;
					int length = packed.Length;
					int pixelSize = colorModel.getPixelSize();
					byte[] rgbBytes = new byte[3 * width * height];
					int position = 0;
					int column = 0;
					for (int index = 0; index < length; index++)
					{
						// Samples are packed most significant bits first. With a pixel size of 2,
						// the byte 0b11100100 yields indices 3, 2, 1 and 0.
						int packedValue = packed[index] & 255;
						int bitOffset = 8;
						while (bitOffset > 0)
						{
							int rgb = colorModel.getRGB((packedValue >> bitOffset - pixelSize) & ((1 << pixelSize) - 1));
							int alpha = (int)((uint)rgb >> 24);
							if (alpha == 0 && this.hasTransparency)
							{
								rgb = this.maskColor;
								alpha = 255;
							}
							if (alpha != 255)
							{
								double weight = 1f - alpha / 255d;
								rgbBytes[position++] = PostScriptColorWriter.BlendChannel(rgb >> 16, weight);
								rgbBytes[position++] = PostScriptColorWriter.BlendChannel(rgb >> 8, weight);
								rgbBytes[position++] = PostScriptColorWriter.BlendChannel(rgb, weight);
							}
							else
							{
								rgbBytes[position++] = (byte)(rgb >> 16);
								rgbBytes[position++] = (byte)(rgb >> 8);
								rgbBytes[position++] = (byte)rgb;
							}
							column++;
							// The inner loop stops at the end of each row, so the next row starts
							// on a fresh byte and the padding bits are skipped.
							if (column == width)
							{
								column = 0;
								break;
							}
							bitOffset -= pixelSize;
						}
					}
					if (this.languageLevel == 1 || asHex)
					{
						for (int index = 0; index < rgbBytes.Length; index++)
						{
							ms.writeByteAsHexString((sbyte)rgbBytes[index]);
						}
					}
					else
					{
						string text2 = PostScriptWriter2.ToHexString(rgbBytes);
						ms.writeString(text2);
					}
				}
				ms.writeString("\n");
			}
			catch (global::java.lang.Exception ex)
			{
				// Errors are only logged; the trailing newline below is still written, so a
				// successful call ends with two newlines.
				BaseUtils.printStackTrace(ex);
			}
			ms.writeString("\n");
		}

		/// <summary>
		/// The data is already RGB triplets, so it is only hex-encoded. It always returns null.
		/// </summary>
		private MemoryStream WriteRgbBytes(object data, MemoryStream ms, bool asHex)
		{
			if (this.languageLevel == 1 && !asHex)
			{
				ms.writeString("{currentfile pix readhexstring pop}\n");
				ms.writeString("false 3 colorimage\n");
			}
			if (data is byte[])
			{
				byte[] bytes = (byte[])data;
				int length = bytes.Length;
				if (this.languageLevel == 1 || asHex)
				{
					for (int index = 0; index < length; index += 3)
					{
						ms.writeByteAsHexString((sbyte)bytes[index]);
						ms.writeByteAsHexString((sbyte)bytes[index + 1]);
						ms.writeByteAsHexString((sbyte)bytes[index + 2]);
					}
				}
				else
				{
					byte[] copy = new byte[length];
					int position = 0;
					for (int index = 0; index < length; index += 3)
					{
						copy[position++] = bytes[index];
						copy[position++] = bytes[index + 1];
						copy[position++] = bytes[index + 2];
					}
					string text = PostScriptWriter2.ToHexString(copy);
					ms.writeString(text);
				}
			}
			ms.writeString("\n");
			return null;
		}

		/// <summary>
		/// Sets transparency if any four-byte A, B, G, R pixel has zero alpha. It also collects the
		/// distinct RGB values of pixels with nonzero alpha into a sorted array and then bumps
		/// `maskColor` past them.
		/// </summary>
		private void FindUnusedMaskColor(byte[] bytes)
		{
			int limit = bytes.Length - 4;
			int[] colors = new int[0];
			for (int index = 0; index < limit; index += 4)
			{
				if (bytes[index] == 0)
				{
					this.hasTransparency = true;
				}
				else
				{
					// C# bytes are unsigned, so the shifted channels combine without sign
					// extension into 0–0xFFFFFF.
					int color = (bytes[index + 3] << 16) | (bytes[index + 2] << 8) | bytes[index + 1];
					int found = global::java.util.Arrays.binarySearch(colors, color);
					if (found < 0)
					{
						// The sorted insert point comes from binarySearch. For example, with [5,
						// 9] and the color 7, found is -2, insertAt is 1, and the result is [5, 7,
						// 9].
						int insertAt = -found - 1;
						int[] grown = new int[colors.Length + 1];
						Array.Copy(colors, 0, grown, 0, insertAt);
						Array.Copy(colors, insertAt, grown, insertAt + 1, colors.Length - insertAt);
						grown[insertAt] = color;
						colors = grown;
					}
				}
			}
			while (global::java.util.Arrays.binarySearch(colors, this.maskColor) >= 0)
			{
				this.maskColor++;
			}
		}

		/// <summary>
		/// On the first pixel equal to `color`, picks a replacement value starting at 1 and steps
		/// it past matching pixels in a single pass. Every pixel equal to the old `maskColor` is
		/// then rewritten to the replacement, which becomes the new mask. For example, a mask of
		/// 0x00FFFFFF alongside an opaque white pixel turns the transparent pixels into 1, giving
		/// /MaskColor [0 0 1].
		/// </summary>
		private int[] ReplaceMaskColor(int color, object data)
		{
			int[] pixels = (int[])data;
			int replacement = 0;
			for (int index = 0; index < pixels.Length; index++)
			{
				if (pixels[index] == color)
				{
					replacement++;
					for (int other = 0; other < pixels.Length; other++)
					{
						if (pixels[other] == replacement)
						{
							replacement++;
						}
					}
					for (int other = 0; other < pixels.Length; other++)
					{
						if (pixels[other] == this.maskColor)
						{
							pixels[other] = replacement;
						}
					}
					this.maskColor = replacement;
					break;
				}
			}
			return pixels;
		}

		private bool DrawNonBufferedImage(global::java.awt.Image image, int x, int y, int width, int height)
		{
			int left = x + (this.context.GetOriginX() + this.renderer.GetOffsetX() + this.renderer.GetClipOffsetX());
			int top = y + (this.context.GetOriginY() + this.renderer.GetOffsetY() + this.renderer.GetClipOffsetY() + this.renderer.GetTextOffsetY());
			this.bounds[0] = left;
			this.bounds[1] = top;
			this.bounds[2] = width;
			this.bounds[3] = height;
			this.output.writeString(new StringBuilder().append(left).append(" ").append(" ").append(top).append(" m").append("\n").toString());
			this.WriteImage(image, this.bounds, this.output, null, true, false, null);
			return false;
		}

		/// <summary>
		/// The language level defaults to 1. A null context leaves the context, renderer and output
		/// unset, so the draw methods cannot be used.
		/// </summary>
		internal PostScriptImageWriter2(RenderContext renderContext)
		{
			this.languageLevel = 1;
			this.bounds = new int[4];
			if (renderContext == null)
			{
				return;
			}
			this.context = renderContext;
			this.renderer = (PostScriptRenderer)renderContext.getLayout();
			this.languageLevel = renderContext.GetLevel();
			this.output = renderContext.GetDrawingBuffer();
		}

		/// <summary>
		/// Grabs the image as default ARGB pixels and flattens them to RGB before drawing through
		/// DrawImageWithData. With a background, alpha below 20 gives the background, alpha 20–249
		/// blends, and 250 or more keeps the pixel. For example, a background red of 255, a pixel
		/// red of 0 and alpha 100 give 155.
		/// </summary>
		internal virtual bool DrawImageWithMask(global::java.awt.Image image, int x, int y, int width, int height, Color background)
		{
			int startX = 0;
			int startY = 0;
			int imageWidth = image.getWidth(observer);
			int imageHeight = image.getHeight(observer);
			PixelGrabber pixelGrabber = new PixelGrabber(image, startX, startY, imageWidth, imageHeight, true);
			try
			{
				pixelGrabber.grabPixels();
			}
			catch (global::java.lang.InterruptedException)
			{
				BaseUtils.error("interrupted waiting for pixels!");
			}
			// 128 is ImageObserver.ABORT.
			if ((pixelGrabber.getStatus() & 128) != 0)
			{
				BaseUtils.error("image fetch aborted or errored");
			}
			// An image that is not loaded yet can report -1 for its size, so the grabber's
			// dimensions are used instead.
			if (imageWidth < 0 || imageHeight < 0)
			{
				imageWidth = pixelGrabber.getWidth();
				imageHeight = pixelGrabber.getHeight();
			}
			int[] pixels = (int[])pixelGrabber.getPixels();
			if (pixels.Length != imageWidth * imageHeight)
			{
				BaseUtils.error(new StringBuilder().append("invalid image size ").append(pixels.Length).toString());
			}
			byte[] rgb = new byte[imageWidth * imageHeight * 3];
			int position = 0;
			if (background != null)
			{
				int red = background.getRed();
				int green = background.getGreen();
				int blue = background.getBlue();
				for (int index = 0; index < pixels.Length; index++)
				{
					int alpha = pixels[index] >> 24 & 255;
					if (alpha < 20)
					{
						rgb[position++] = (byte)red;
						rgb[position++] = (byte)green;
						rgb[position++] = (byte)blue;
					}
					else
					{
						int pixelRed = pixels[index] >> 16 & 255;
						int pixelGreen = pixels[index] >> 8 & 255;
						int pixelBlue = pixels[index] & 255;
						if (alpha < 250)
						{
							rgb[position++] = this.BlendComponent(red, pixelRed, alpha);
							rgb[position++] = this.BlendComponent(green, pixelGreen, alpha);
							rgb[position++] = this.BlendComponent(blue, pixelBlue, alpha);
						}
						else
						{
							rgb[position++] = (byte)pixelRed;
							rgb[position++] = (byte)pixelGreen;
							rgb[position++] = (byte)pixelBlue;
						}
					}
				}
			}
			else
			{
				for (int index = 0; index < pixels.Length; index++)
				{
					int alpha = (sbyte)(pixels[index] >> 24 & 255);
					if (alpha == 0)
					{
						// Without a background, fully transparent pixels become opaque white (-1).
						pixels[index] = -1;
					}
					rgb[position++] = (byte)(pixels[index] >> 16 & 255);
					rgb[position++] = (byte)(pixels[index] >> 8 & 255);
					rgb[position++] = (byte)(pixels[index] & 255);
				}
			}
			return this.DrawImageWithData(image, x, y, width, height, rgb);
		}

		/// <summary>
		/// Returns null until the first array is registered. After that it holds every `/image_N`
		/// definition written so far.
		/// </summary>
		protected internal virtual MemoryStream GetImageStream()
		{
			return this.imageStream;
		}

		static PostScriptImageWriter2()
		{
			useImageCompression = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.USE_IMAGE_COMPRESSION);
			// Serves as the ImageObserver for size queries on non-buffered images.
			observer = new Panel();
			// Matches the name prefix that RegisterImageData uses.
			imagePrefixBytes = System.Text.Encoding.ASCII.GetBytes("image_");
		}
	}
}
