using System;
using System.Text;
using System.Text.RegularExpressions;
using cytanor.id;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.usersandgroups.api.user;
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.nio;
using javax.imageio;
using javax.imageio.metadata;

namespace cytanor.plugin.image
{
	// A utility method to create an avatar image from a user name.
	public class UserAvatar
	{
		// The key which is used to store the uploaded avatar images as binary data.
		internal static BinaryDataKey binaryKeyUserAvatar = new BinaryDataKey("useravatar", false);


		// Get the hash value of 'hashStr', compute a color from the hash value.
		private static Color computeColor(string hashStr)
		{
			Color c = null;
			var min = 60;
			var max = 160;
			var range = max - min;

			// Uses the Java string hash rather than the .NET one, so a name always maps to the
			// same colour as on the Java side and across process restarts.
			var hashCode = java.lang.String.instancehelper_hashCode(hashStr);
			var lcm = 6*range;
			// The range is 100, so the modulus is 600 and the result lies in -599..599. After
			// Math.Abs the value is 0..599, and dividing by the range gives a phase of 0..5, so
			// one of the cases always matches.
			var normalizedHashValue = hashCode%lcm;
			var hash = Math.Abs(normalizedHashValue);

			// Each phase ramps one channel up or down between 60 and 160 while the other two stay
			// at the limits, walking round a muted hue circle. Example: hash 250 gives phase 2 and
			// hash2 50, so the colour is (60, 110, 160).
			var phase = (int) Math.Floor((Double) hash/range);
			switch (phase)
			{
			case 0:
				c = new Color(max, min, min + hash);
				break;
			case 1:
				var hash1 = hash - range;
				c = new Color(max - hash1, min, max);
				break;
			case 2:
				var hash2 = hash - 2*range;
				c = new Color(min, min + hash2, max);
				break;
			case 3:
				var hash3 = hash - 3*range;
				c = new Color(min, max, max - hash3);
				break;
			case 4:
				var hash4 = hash - 4*range;
				c = new Color(min + hash4, max, min);
				break;
			case 5:
				var hash5 = hash - 5*range;
				c = new Color(max, max - hash5, min);
				break;
			}

			return c;
		}


		/// <summary>
		/// Generates an image with a colored background and the first characters of the 'name' as text, that represents an
		/// acronym of the 'name'. The minus sign and words inside the name will add another character to the acronym.
		/// </summary>
		/// <param name="str">
		///          name to convert. Could not be null.
		/// </param>
		/// <param name="i">
		///          size of the image
		/// </param>
		/// <returns>the acronym image</returns>
		private static BufferedImage generateAcronymImage(string str, int i)
		{
			// Only the part after the last slash or backslash is used, so "dom/jsmith" yields
			// initials from "jsmith".
			var cleanString = str.Replace('/', '\\');
			var pos = cleanString.LastIndexOf('\\');
			if (pos >= 0)
				cleanString = cleanString.Substring(pos + 1);

			return generateAcronymImageString(cleanString, i);
		}


		// Reads the orientation value from an EXIF block, or -1 if the block has none.
		private static int parseExifTag(byte[] barr)
		{
			// No EXIF block means no orientation, the same result as a block without the
			// orientation entry.
			if (barr == null || barr.Length == 0)
			{
				return -1;
			}
			var r = ByteBuffer.wrap(barr);
			if (r.getInt() != 1165519206 || r.getShort() != 0)
				throw new java.lang.IllegalArgumentException("Invalid EXIF Header!");
			// Slicing here makes later offsets relative to the TIFF header, which is what the IFD
			// offset read below counts from.
			r = r.slice();
			var s = r.getShort();
			// These two marks select the byte order for every later read.
			if (s == 18761)
				r.order(ByteOrder.LITTLE_ENDIAN);
			else if (s == 19789)
				r.order(ByteOrder.BIG_ENDIAN);
			else
				throw new java.lang.IllegalArgumentException("Invalid byte order!");
			if (r.getShort() != 42)
				throw new java.lang.IllegalArgumentException("Invalid TIFF Header!");
			// Jumps to the first IFD; its entry count is read unsigned.
			r.position(r.getInt());
			var num = r.getShort() & 65535;
			for (var i = 0; i < num; i++)
			{
				// Each IFD entry is 12 bytes: a 2-byte tag, 6 bytes of type and count, then the
				// value. Tag 274 is taken as the orientation, so the reader skips 6 bytes to its
				// value; any other entry is skipped with the remaining 10 bytes.
				var num2 = r.getShort();
				if (num2 == 274)
				{
					r.position(r.position() + 6);
					// Only the low byte of the short is kept.
					return r.getShort() & 255;
				}
				r.position(r.position() + 10);
			}
			return -1;
		}


		// Generates an image with a colored background and the first characters of 'str', that represents an acronym of 'str'.
		// The minus sign and words inside 'str' will add another character to the acronym.
		// i - size of the image.
		private static BufferedImage generateAcronymImageString(string str, int i)
		{
			var bufferedImage = new BufferedImage(i, i, BufferedImage.TYPE_3BYTE_BGR);
			var graphics = bufferedImage.getGraphics();
			var font = graphics.getFont();
			// Initials are the first displayable character overall, the first character of each
			// word split on space or minus, and every ASCII capital. Example: "anna-Maria von
			// Berg" gives "AMVB". Characters the font cannot show are dropped.
			var strArr = Regex.Split(str, " |-");
			var sb = new StringBuilder(strArr.Length);
			foreach (var str2 in strArr)
			{
				if (str2.Length != 0)
				{
					for (var i2 = 0; i2 < str2.Length; i2++)
					{
						var charAt = str2[i2];
						if (!font.canDisplay(charAt))
							continue;
						if (sb.Length == 0 || i2 == 0 || charAt >= 'A' && charAt <= 'Z')
						{
							sb.Append(charAt);
						}
					}
				}
			}
			var upperCase = sb.ToString().ToUpper();
			// The colour hashes the whole cleaned name, not the initials, so names that share
			// initials still get different colours.
			var color = computeColor(str);
			graphics.setColor(color);
			graphics.fillRect(0, 0, bufferedImage.getWidth(), bufferedImage.getHeight());
			if (upperCase.Length != 0)
			{
				((Graphics2D) graphics).setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
				TextLayout textLayout = null;
				// Starting at the full image size forces at least one pass, so textLayout is set
				// whenever there is text.
				double d = i, d2 = i;
				float f = i;
				double d3 = 0.6;
				// A single letter may take 60% of the width, several letters 75%. The height limit
				// is 60% in both cases.
				var d4 = upperCase.Length != 1 ? 0.75 : d3;
				while (d >= bufferedImage.getWidth()*d4 || d2 >= bufferedImage.getHeight()*d3)
				{
					// Shrinks the font one point at a time until the text bounds fit.
					font = font.deriveFont(f = f - 1);
					textLayout = new TextLayout(upperCase, font, ((Graphics2D) graphics).getFontRenderContext());
					d = textLayout.getBounds().getWidth();
					d2 = textLayout.getBounds().getHeight();
				}
				graphics.setFont(font);
				// Subtracting the bounds' x offset centres the visible glyphs rather than the
				// advance box. The baseline at half of height plus text height places the glyphs
				// roughly in the vertical middle.
				var d5 = (bufferedImage.getWidth() - d)/2.0d - (textLayout != null ? textLayout.getBounds().getX() : 0.0d);
				var d6 = (bufferedImage.getHeight() + d2)/2.0d;
				graphics.setColor(Color.WHITE);
				graphics.drawString(upperCase, (int) d5, (int) d6);
			}
			return bufferedImage;
		}

		public static byte[] getAvatar(GUID userId, int size, bool onlyGenerated)
		{
			return getAvatar(userId, size, onlyGenerated, UserManager.getInstance());
		}


		/// <summary>
		/// Gets the Avatar image as a byte[]
		/// </summary>
		/// <param name="userId">The user id to get the avatar image for</param>
		/// <param name="size">The size of the avatar image</param>
		/// <param name="onlyGenerated">If true, will NOT use the uploaded user image</param>
		/// <param name="userManager">The instance of the UserManager to use for getting the Avatar</param>
		/// <returns>An image in the form of a byte[]</returns>
		public static byte[] getAvatar(GUID userId, int size, bool onlyGenerated, UserManager userManager)
		{
			try
			{
				if (userId == null)
				{
					return IOFunctions.getFileBuffer(((java.lang.Class) typeof(UserAvatar)).getResource("noimage.png"));
				}

				var userAccount = userManager.getUserAccount(userId);
				// Missing accounts and guest accounts get the placeholder, never a generated
				// tile.
				if (userAccount == null || userAccount.getAccountType() == UserAccountType.Guest)
				{
					return IOFunctions.getFileBuffer(((java.lang.Class) typeof(UserAvatar)).getResource("noimage.png"));
				}

				if (!onlyGenerated)
				{
					var it = userManager.getBinaryData(userId, binaryKeyUserAvatar);
					try
					{
						if (it != null)
						{
							// An uploaded picture is returned as stored, not scaled to size.
							return IOFunctions.readBytes(it);
						}
					}
					finally
					{
						// The stream is closed on every path, including when readBytes throws.
						if (it != null)
							it.close();
					}
				}

				var image = generateAcronymImage(userAccount.getDisplayName(), size);
				if (image != null)
				{
					var outputStream = new java.io.ByteArrayOutputStream();
					ImageIO.write(image, "PNG", outputStream);
					return outputStream.toByteArray();
				}
			}
			catch (java.io.IOException ex)
			{
				LogManager.getApplicationLogger().error(ex);
			}
			// Reached after an IOException or a null image. The placeholder is the fallback, and
			// null is returned only if the placeholder itself cannot be read.
			try
			{
				return IOFunctions.getFileBuffer(((java.lang.Class) typeof(UserAvatar)).getResource("noimage.png"));
			}
			catch (java.io.IOException ex)
			{
				LogManager.getApplicationLogger().error(ex);
				return null;
			}
		}

		/// <summary>
		/// Gets the Avatar image as a byte[]
		/// </summary>
		/// <param name="userId">The user id to get the avatar image for</param>
		/// <returns>An image in the form of a byte[]</returns>
		public static byte[] getAvatar(GUID userId)
		{
			return getAvatar(userId, 300, false);
		}

		/// <summary>
		/// Gets the Avatar image in a circle as a byte[]
		/// </summary>
		/// <param name="userId">The user id to get the avatar image for</param>
		/// <returns>An image in the form of a byte[]</returns>
		public static byte[] getCircleAvatar(GUID userId)
		{
			return getCircleAvatar(userId, 300);
		}

		/// <summary>
		/// Gets the Avatar image in a circle as byte[]
		/// </summary>
		/// <param name="userId">The user id to get the avatar image for</param>
		/// <param name="size">The size of the avatar image</param>
		/// <returns>A circular image in the form of a byte[]</returns>
		public static byte[] getCircleAvatar(GUID userId, int size)
		{
			var avatar = getAvatar(userId, size, false);
			if (avatar != null)
			{
				try
				{
					var original = ImageIO.read(new java.io.ByteArrayInputStream(avatar));
					// ARGB keeps the pixels outside the elliptic clip transparent, which gives the
					// round shape.
					var bi = new BufferedImage(size, size, BufferedImage.TYPE_INT_ARGB);
					var graph = (Graphics2D) bi.getGraphics();
					graph.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
					graph.setRenderingHint(RenderingHints.KEY_RENDERING, RenderingHints.VALUE_RENDER_QUALITY);
					graph.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_OFF);
					graph.setRenderingHint(RenderingHints.KEY_INTERPOLATION, RenderingHints.VALUE_INTERPOLATION_BILINEAR);
					graph.setClip(new Ellipse2D.Float(0.0f, 0.0f, size, size));
					graph.drawImage(original, 0, 0, size, size, null);
					var ms = new java.io.ByteArrayOutputStream();
					ImageIO.write(bi, "PNG", ms);
					avatar = ms.toByteArray();
				}
				catch (java.io.IOException ex)
				{
					// If decoding or encoding fails, the square avatar bytes are returned
					// unchanged.
					LogManager.getApplicationLogger().error(ex);
				}
			}
			return avatar;
		}

		/// <summary>
		/// Create a well scaled image for avatars
		/// </summary>
		/// <param name="imageStream">the original image stream or null for an empty result</param>
		/// <param name="width">The desired width of the final image. Also bounds the maximum x coordinate of pixels, taken from the original image</param>
		/// <param name="height">The desired height of the final image. Also bounds the maximum y coordinate of pixels, taken from the original image</param>
		/// <param name="left">The left offset of the visible area on the original image, where 0 is the left edge and 300 is the right edge of the image</param>
		/// <param name="top">The top offset of the visible area on the original image, where 0 is the top edge and 300 is the bottom edge of the image</param>
		/// <returns>image as byte field</returns>
		public static byte[] createScaledUserImage(java.io.InputStream imageStream, int width, int height, int left, int top)
		{
			var byteArrayOutputStream = new java.io.ByteArrayOutputStream();
			BufferedImage image = null;
			// A null stream gives an empty array; a stream that decodes to no image gives null.
			if (imageStream != null)
			{
				var exifTag = -1;
				var imageInputStream = ImageIO.createImageInputStream(imageStream);
				try
				{
					var iterator = ImageIO.getImageReaders(imageInputStream);
					if (iterator != null && iterator.hasNext())
					{
						var imageReader = (ImageReader) iterator.next();
						if (imageReader != null)
						{
							imageReader.setInput(imageInputStream);
							var numImages = imageReader.getNumImages(true);
							if (numImages > 0)
							{
								image = imageReader.read(0);
							}
							// Orientation is optional. Any metadata failure is logged only at
							// debug level, and the image is then used unrotated.
							try
							{
								var imageMetadata = imageReader.getImageMetadata(0);
								if (imageMetadata.isStandardMetadataFormatSupported())
								{
									var node =
										imageMetadata.getAsTree("javax_imageio_jpeg_image_1.0").getChildNodes();
									for (var i = 0; i < node.getLength(); i++)
									{
										if ("markerSequence".Equals(node.item(i).getNodeName()))
										{
											var childNodes = node.item(i).getChildNodes();
											for (var i2 = 0; i2 < childNodes.getLength(); i2++)
											{
												var item =
													(IIOMetadataNode)
													childNodes.item(i2);
												var userObject = (byte[]) item.getUserObject();
												if (userObject == null)
												{
													continue;
												}
												var bArr2 = new byte[4];
												ByteBuffer.wrap(userObject).get(bArr2);
												if ("Exif".Equals(Encoding.ASCII.GetString(bArr2)))
												{
													exifTag = parseExifTag(userObject);
												}
												// Stops at the first segment that yields an
												// orientation.
												if (exifTag != -1)
												{
													break;
												}
											}
										}
										if (exifTag != -1)
										{
											break;
										}
									}
								}
							}
							catch (Exception ex)
							{
								LogManager.getApplicationLogger().debug("Error reading user image meta data");
								LogManager.getApplicationLogger().debug(ex);
							}
						}
					}
					if (image != null)
					{
						var w = image.getWidth();
						var h = image.getHeight();
						// Values 2..8 mirror and/or rotate the pixels so the image appears
						// upright. For 5..8 width and height swap, and the destination image is
						// sized from the transform.
						if (exifTag != -1)
						{
							var transform = new AffineTransform();
							switch (exifTag)
							{
							case 1:
								break;
							case 2:
								transform.scale(-1, 1);
								transform.translate(-w, 0);
								break;
							case 3:
								transform.translate(w, h);
								transform.rotate(Math.PI);
								break;
							case 4:
								transform.scale(1, -1);
								transform.translate(0, -h);
								break;
							case 5:
								transform.rotate(-Math.PI/2.0f);
								transform.scale(-1, 1);
								break;
							case 6:
								transform.translate(h, 0);
								transform.rotate(Math.PI/2.0f);
								break;
							case 7:
								transform.scale(-1, 1);
								transform.translate(-h, 0);
								transform.translate(0, w);
								transform.rotate(3.0f*Math.PI/2.0f);
								break;
							case 8:
								transform.translate(0, w);
								transform.rotate(3.0f*Math.PI/2.0f);
								break;
							}

							var op = new AffineTransformOp(transform, AffineTransformOp.TYPE_BICUBIC);
							// Grey images keep their colour model. Others get a model chosen by
							// the op, so the output matches the source type only for grey images.
							var image2 = op.createCompatibleDestImage(image,
							                                          image.getType() !=
							                                          BufferedImage.TYPE_BYTE_GRAY ?
								                                          null :
								                                          image.getColorModel());
							var graph = (Graphics2D) image2.getGraphics();
							graph.setTransform(transform);
							graph.drawImage(image, 0, 0, null);
							graph.dispose();
							image = image2;
							w = image.getWidth();
							h = image.getHeight();
						}
						// A scale factor is original pixels per target pixel. The crop window is
						// 300*scale source pixels starting at -left*scale. Example: w 600, width
						// 300, left -50 gives scale 2 and source x 100..700.
						var scaleX = w/(double) width;
						var scaleY = h/(double) height;
						BufferedImage image3;
						// Only scaleX decides the branch. Both branches always produce a 300x300
						// picture, whatever width and height are.
						if (scaleX < 1.0d)
							// Smaller than the target resolution, user scaled it up to avoid pixel artefacts
						{
							var scaledImage = new BufferedImage(300, 300, BufferedImage.TYPE_INT_ARGB);
							var graph = (Graphics2D) scaledImage.getGraphics();
							graph.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING,
							                       RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
							graph.setRenderingHint(RenderingHints.KEY_RENDERING,
							                       RenderingHints.VALUE_RENDER_QUALITY);
							graph.setRenderingHint(RenderingHints.KEY_ANTIALIASING,
							                       RenderingHints.VALUE_ANTIALIAS_OFF);
							graph.setRenderingHint(RenderingHints.KEY_INTERPOLATION,
							                       RenderingHints.VALUE_INTERPOLATION_BILINEAR);
							graph.drawImage(image, 0, 0, 300, 300, (int) java.lang.Math.round(-left*scaleX),
							                (int) java.lang.Math.round(-top*scaleY),
							                (int) java.lang.Math.round(-left*scaleX) + (int) java.lang.Math.round(300*scaleX),
							                (int) java.lang.Math.round(-top*scaleY) + (int) java.lang.Math.round(300*scaleY),
							                null);
							graph.dispose();
							image3 = scaledImage;
						}
						else
						{
							var scaledWidth = (int) java.lang.Math.round(300*scaleX);
							var scaledHeight = (int) java.lang.Math.round(300*scaleY);
							var scaledLeft = (int) java.lang.Math.round(-left*scaleX);
							var scaledTop = (int) java.lang.Math.round(-top*scaleY);
							var cutImage = new BufferedImage(scaledWidth, scaledHeight,
							                                 BufferedImage.TYPE_INT_ARGB);
							var original = (Graphics2D) cutImage.getGraphics();
							original.drawImage(image, 0, 0, scaledWidth, scaledHeight, scaledLeft, scaledTop,
							                   scaledLeft + scaledWidth, scaledTop + scaledHeight, null);
							original.dispose();
							// SCALE_SMOOTH is used when shrinking, because drawImage with bilinear
							// hints alone gives visible aliasing at large reduction factors.
							var scaledImage =
								cutImage.getScaledInstance(300, 300, java.awt.Image.SCALE_SMOOTH);
							image3 = new BufferedImage(300, 300, BufferedImage.TYPE_INT_ARGB);
							var gfx = image3.getGraphics();
							gfx.drawImage(scaledImage, 0, 0, null);
							gfx.dispose();
						}

						ImageIO.write(image3, "PNG", byteArrayOutputStream);
					}
					else
					{
						return null;
					}
				}
				finally
				{
					if (imageInputStream != null)
						imageInputStream.close();
				}
			}

			return byteArrayOutputStream.toByteArray();
		}

		public static BinaryDataKey BINARYKEY_USERAVATAR => binaryKeyUserAvatar;
	}
}
