/*
 * Builds a framed copy of an image with a mirrored, fading reflection below it and an optional
 * text label drawn over that reflection. The setters store settings in fields, and
 * createReflection reads them. It sizes the output from the target size, margins and reflection
 * height, draws the scaled image, and draws it again flipped into the reflection band. It then
 * adds borders, covers the band with a gradient of the background colour, and finally draws the
 * label. drawLabel draws the label plainly, unless a label background, a positive glow radius and
 * a start alpha below 255 are all set; then drawGlowLabel renders the text into a scratch image,
 * spreads it with filterGlow and draws the text again on top. main shows one configured use in a
 * window.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.lang;
using java.net;
using javax.swing;

namespace cytanor.lib.swing.image
{
	[SourceFile("SourceFile")]
	public class ImageReflection : Object
	{
		/// <summary>
		/// Defaults are a fixed 96 by 96 target, a 30 pixel reflection, a white background, no
		/// border width, no glow and baseline placement; a startAlpha of 170 leaves the top of the
		/// reflection partly visible under the gradient.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 233, 29, 105, 105, 105, 104, 104,
			108, 104, 104, 108, 104, 108, 104, 108, 240, 87
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageReflection()
		{
			reflectionSize = 30;
			targetWidth = 96;
			targetHeight = 96;
			targetSizePercent = false;
			reflectionSizePercent = false;
			backgroundColor = Color.WHITE;
			labelBackground = null;
			glowRadius = 0;
			centerMode = CENTER_MODE.BASELINE;
			borderSize = 0;
			borderColor = Color.GRAY;
			reflectBorder = true;
			startAlpha = 170;
			margin = new Insets(0, 0, 0, 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 98, 103, 104, 103, 101, 105, 127, 8
		})]
		private float getWeightedBrightness(int rgb)
		{
			// Weights the colour channels by brightness and multiplies by alpha, so transparent
			// pixels score zero; opaque pure white gives (0.3 + 0.59 + 0.11) * 255 * 255 = 65025,
			// and filterGlow never picks a pixel that scores 0.
			int mask = 255;
			int red = rgb >> 16 & mask;
			int green = rgb >> 8 & mask;
			int blue = rgb & 255;
			int alpha = rgb >> 24 & 255;
			return (0.3f * red + 0.59f * green + 0.11f * blue) * alpha;
		}

		[LineNumberTable(new byte[]
		{
			159, 83, 98, 108, 109
		})]
		private int scaleAlpha(int rgb, float factor)
		{
			// Replaces only the alpha byte with alpha times factor, truncated, and keeps the low
			// 24 colour bits; a factor of 0.4 on alpha 255 gives alpha 102.
			int alpha = rgb >> 24 & 255;
			int scaledAlpha = ByteCodeHelper.f2i(alpha * factor);
			return (scaledAlpha << 24) + (rgb & 16777215);
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 98, 127, 3, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dimension getTargetSize(Dimension imageSize)
		{
			// In percent mode the target is a share of the source size, so a 400 wide image at 50
			// gives 200; otherwise the stored pixel sizes are used unchanged.
			int width = !targetSizePercent ? targetWidth : imageSize.width * targetWidth / 100;
			int height = !targetSizePercent ? targetHeight : imageSize.height * targetHeight / 100;
			return new Dimension(width, height);
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 98, 124, 111, 131, 111, 114, 159, 4,
			114, 191, 4
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dimension getScaledSize(Dimension imageSize, Dimension targetSize)
		{
			// Only fixed-pixel targets outside AUTOSCALE keep the aspect ratio; percent targets
			// and AUTOSCALE stretch the image to the whole target.
			if (!targetSizePercent && centerMode != CENTER_MODE.AUTOSCALE)
			{
				if (imageSize.width == imageSize.height)
				{
					return targetSize;
				}
				// A portrait image is fitted to the target height: a 100x200 image in a 96x96
				// target gives a ratio of 200/96 ≈ 2.083 and a width of round(100/2.083) = 48, so
				// the result is 48x96.
				if (imageSize.width < imageSize.height)
				{
					double heightRatio = imageSize.height / (double)targetSize.height;
					return new Dimension((int)Math.round(imageSize.width / heightRatio), targetSize.height);
				}
				// A landscape image is fitted to the target width instead, so its height falls
				// below the target and leaves vertical free space for getVerticalOffset.
				double widthRatio = imageSize.width / (double)targetSize.width;
				return new Dimension(targetSize.width, (int)Math.round(imageSize.height / widthRatio));
			}
			return targetSize;
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 130, 109, 118, 118, 116, 116, 109, 115,
			159, 2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void drawBorder(Rectangle rect, Graphics2D g2d)
		{
			// The rectangle shrinks by half the stroke width on each side because a BasicStroke is
			// centred on the path, so the frame stays within the original area; the passed
			// Rectangle is changed in place, and callers here pass a new one each time.
			if (borderSize > 0)
			{
				rect.x += borderSize / 2;
				rect.y += borderSize / 2;
				rect.height -= borderSize;
				rect.width -= borderSize;
				g2d.setColor(borderColor);
				g2d.setStroke(new BasicStroke(borderSize));
				g2d.drawRect(rect.x, rect.y, rect.width, rect.height);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 71, 66, 123, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getPixel(BufferedImage image, int x, int y)
		{
			// Out-of-range coordinates read as 0, a fully transparent pixel, so filterGlow can
			// probe past the image edges and such probes score zero brightness.
			if (x >= 0 && y >= 0 && x < image.getWidth() && y < image.getHeight())
			{
				return image.getRGB(x, y);
			}
			return 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 98, 106, 99, 104, 108, 101, 159, 6,
			107, 105, 105, 114, 127, 36
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void drawLabel(string text, java.awt.Font font, Color color, Graphics2D g2d, int width, int centerY)
		{
			FontMetrics fontMetrics = g2d.getFontMetrics(font);
			string shownText = text;
			int length = String.instancehelper_length(text);
			// Text wider than the available width loses one character at a time and gets a "..."
			// suffix until it fits.
			while (fontMetrics.stringWidth(shownText) > width)
			{
				length--;
				shownText = new StringBuilder().append(String.instancehelper_substring(text, 0, length)).append("...").toString();
			}
			Rectangle2D stringBounds = fontMetrics.getStringBounds(shownText, g2d);
			g2d.setFont(font);
			g2d.setColor(color);
			g2d.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
			// The text is centred across width; vertically, centerY minus half the string height
			// plus the ascent places the baseline so the text box is centred on centerY.
			g2d.drawString(shownText, ByteCodeHelper.d2i((width - stringBounds.getWidth()) / 2.0), centerY - ByteCodeHelper.d2i(stringBounds.getHeight() / 2.0) + fontMetrics.getAscent());
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 98, 110, 121, 141, 106, 100, 105, 113,
			103, 191, 8, 109, 104, 109, 113, 159, 37, 148,
			159, 14, 132, 178, 111, 105, 105, 114, 159, 38,
			127, 2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void drawGlowLabel(string text, java.awt.Font font, Color color, Graphics2D g2d, Rectangle imageBounds)
		{
			// Works in a scratch ARGB image the size of the current clip bounds, which
			// createReflection has set to the reflection band, so coordinates here are relative to
			// that band and the result is drawn back at bounds.x, bounds.y.
			Rectangle bounds = g2d.getClip().getBounds();
			BufferedImage glowSource = new BufferedImage(bounds.width, bounds.height, BufferedImage.TYPE_INT_ARGB);
			Graphics2D glowGraphics = (Graphics2D)glowSource.getGraphics();
			FontMetrics fontMetrics = g2d.getFontMetrics(font);
			string shownText = text;
			int length = String.instancehelper_length(text);
			while (fontMetrics.stringWidth(shownText) > bounds.width)
			{
				length--;
				shownText = new StringBuilder().append(String.instancehelper_substring(text, 0, length)).append("...").toString();
			}
			Rectangle2D stringBounds = fontMetrics.getStringBounds(shownText, g2d);
			glowGraphics.setFont(font);
			glowGraphics.setColor(labelBackground);
			// The first pass draws in the label background colour without antialiasing, which
			// gives filterGlow solid-coloured pixels to spread.
			glowGraphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_OFF);
			// The baseline sits at half the string height plus the ascent from the top of the
			// scratch image, unlike drawLabel, which centres on a given y.
			glowGraphics.drawString(shownText, ByteCodeHelper.d2i((bounds.width - stringBounds.getWidth()) / 2.0), ByteCodeHelper.d2i(stringBounds.getHeight() / 2.0) + fontMetrics.getAscent());
			Rectangle glowClip;
			// When the label background equals the reflection background, the glow is computed
			// only in a column as wide as the image and centred like it; otherwise the whole band
			// is filtered. A 400 wide band and a 96 wide image give a column starting at x 152.
			if (labelBackground.equals(backgroundColor))
			{
				glowClip = new Rectangle((bounds.width - imageBounds.width) / 2, 0, imageBounds.width, bounds.height);
			}
			else
			{
				glowClip = new Rectangle(0, 0, bounds.width, bounds.height);
			}
			// filterGlow returns a new image, so the second pass draws onto that output and puts
			// crisp antialiased text in the label colour over the glow.
			BufferedImage image = filterGlow(glowSource, glowRadius, glowClip);
			Graphics2D imageGraphics = (Graphics2D)image.getGraphics();
			imageGraphics.setFont(font);
			imageGraphics.setColor(color);
			imageGraphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
			imageGraphics.drawString(shownText, ByteCodeHelper.d2i((bounds.width - stringBounds.getWidth()) / 2.0), ByteCodeHelper.d2i(stringBounds.getHeight() / 2.0) + fontMetrics.getAscent());
			// A fully transparent background colour is passed, so only glow and text pixels cover
			// the gradient beneath.
			g2d.drawImage(image, bounds.x, bounds.y, new Color(0, 0, 0, 0), null);
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 66, 111, 159, 8, 131, 133, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getVerticalOffset(Dimension targetSize, Dimension scaledSize)
		{
			// Case 1 is AUTOSCALE, case 2 CENTER and case 3 BASELINE, as set in
			// CenterModeSwitchMap. With a 96 high target and a 48 high scaled image, CENTER gives
			// 24 and BASELINE gives 48, which puts the image on the reflection's top edge.
			int freeSpace = targetSize.height - scaledSize.height;
			switch (CenterModeSwitchMap.map[centerMode.ordinal()])
			{
			case 1:
				return 0;
			case 2:
				return freeSpace / 2;
			case 3:
				return freeSpace;
			default:
				return 0;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 48, 162, 122, 105, 170, 182, 127, 6, 159,
			6, 146, 139, 159, 4, 140, 118, 143, 110, 178,
			159, 1, 137, 106, 137, 127, 10, 138, 159, 23,
			202, 191, 3, 105, 105, 159, 6, 127, 21, 159,
			20, 127, 0, 106, 147, 103, 125, 106, 127, 0,
			159, 2, 255, 7, 69, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Image createReflection(Image img, string label, Color labelColor, java.awt.Font labelFont)
		{
			Dimension imageSize = new Dimension(img.getWidth(null), img.getHeight(null));
			Dimension targetSize = getTargetSize(imageSize);
			Dimension scaledSize = getScaledSize(imageSize, targetSize);
			// The offset is computed before margins are added to targetSize, so it covers only the
			// space inside the target; the top margin is then added to it.
			int imageY = getVerticalOffset(targetSize, scaledSize) + margin.top;
			targetSize.height += margin.top + margin.bottom;
			targetSize.width += margin.left + margin.right;
			// Horizontal centring uses the widened size: with 100 pixel left and right margins and
			// a 200 wide target, a 200 wide image lands at x 100, and unequal margins are
			// averaged.
			int imageX = (targetSize.width - scaledSize.width) / 2;
			int reflectionY = imageY + scaledSize.height;
			// In percent mode the reflection height is a share of the target height including
			// margins; 25 percent of a 96 high target with no margins gives 24 pixels.
			int reflectionHeight = !reflectionSizePercent ? reflectionSize : reflectionSize * targetSize.height / 100;
			int totalHeight = targetSize.height + reflectionHeight;
			BufferedImage result = new BufferedImage(targetSize.width, totalHeight, BufferedImage.TYPE_INT_ARGB);
			Graphics2D graphics2D = (Graphics2D)result.getGraphics();
			graphics2D.setColor(backgroundColor);
			graphics2D.fillRect(0, 0, targetSize.width, totalHeight);
			graphics2D.drawImage(img, imageX, imageY, scaledSize.width, scaledSize.height, backgroundColor, null);
			if (reflectionHeight > 0)
			{
				// Saves the current clip so the optional narrower clip for the reflection can be
				// undone afterwards.
				Shape clip = graphics2D.getClip();
				if (!reflectBorder)
				{
					// Without reflected borders, the reflection is clipped inward by borderSize on
					// the left and right so the frame edges do not appear mirrored there.
					Rectangle reflectionClip = new Rectangle(imageX + borderSize, reflectionY, scaledSize.width - borderSize * 2, reflectionHeight);
					graphics2D.setClip(reflectionClip);
				}
				// The source rectangle runs from the bottom row to the top row, so the image is
				// drawn upside down. The destination spans one full scaled height from
				// reflectionY, and rows past the output's bottom edge are cut off.
				graphics2D.drawImage(img, imageX, reflectionY, imageX + scaledSize.width, imageY + scaledSize.height * 2, 0, imageSize.height, imageSize.width, 0, backgroundColor, null);
				graphics2D.setClip(clip);
			}
			// The border is drawn after both image copies so it lies on top of them.
			drawBorder(new Rectangle(imageX, imageY, scaledSize.width, scaledSize.height), graphics2D);
			if (reflectionHeight > 0)
			{
				if (reflectBorder)
				{
					// The mirrored frame starts one pixel higher, so its top edge overlaps the
					// bottom edge of the image's frame.
					drawBorder(new Rectangle(imageX, reflectionY - 1, scaledSize.width, scaledSize.height), graphics2D);
				}
				// The gradient goes from the background colour at startAlpha to the opaque
				// background colour across the reflection height; with startAlpha 170, about two
				// thirds of the background covers the top row.
				Color gradientStart = new Color(backgroundColor.getRed(), backgroundColor.getGreen(), backgroundColor.getBlue(), startAlpha);
				Color gradientEnd = new Color(backgroundColor.getRed(), backgroundColor.getGreen(), backgroundColor.getBlue(), 255);
				GradientPaint paint = new GradientPaint(0f, reflectionY, gradientStart, 0f, reflectionY + reflectionHeight, gradientEnd);
				graphics2D.setPaint(paint);
				graphics2D.fillRect(0, reflectionY, targetSize.width, totalHeight);
				if (label != null)
				{
					// Confines the label to the reflection band; drawGlowLabel takes its scratch
					// image size and position from this clip.
					Rectangle labelClip = new Rectangle(0, reflectionY, ByteCodeHelper.d2i(targetSize.getWidth()), reflectionHeight);
					graphics2D.setClip(labelClip);
					// The plain label is also used when startAlpha is 255, where the reflection's
					// top is already fully covered.
					if (labelBackground == null || glowRadius <= 0 || startAlpha == 255)
					{
						drawLabel(label, labelFont, labelColor, graphics2D, ByteCodeHelper.d2i(targetSize.getWidth()), reflectionY + reflectionHeight / 2);
					}
					else
					{
						string text = label;
						java.awt.Font font = labelFont;
						Color color = labelColor;
						Graphics2D labelGraphics = graphics2D;
						drawGlowLabel(text, font, color, labelGraphics, new Rectangle(imageX, imageY, scaledSize.width, scaledSize.height));
					}
				}
			}
			// Releases the graphics context; the returned image keeps what was drawn.
			graphics2D.dispose();
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 98, 126, 123, 123, 99, 104, 104, 109,
			109, 114, 117, 122, 109, 100, 101, 229, 57, 44,
			236, 76, 106, 119, 235, 46, 42, 234, 87
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual BufferedImage filterGlow(BufferedImage input, int radius, Rectangle clip)
		{
			// For each pixel inside clip, picks the one neighbour within radius whose brightness
			// times (1 - distance/radius) is highest, and copies it with alpha scaled by that same
			// falloff. Pixels outside clip, or with no weight above zero, stay transparent in the
			// blank output.
			BufferedImage output = new BufferedImage(input.getWidth(), input.getHeight(), input.getType());
			int x = clip.x;
			while (x < clip.width + clip.x)
			{
				int y = clip.y;
				while (y < clip.height + clip.y)
				{
					int bestPixel = 0;
					float bestWeight = 0f;
					// This start value is never used, since the result is written only after a
					// positive weight has also set bestDistance.
					float bestDistance = 3.40282347E+38f;
					int dx = -radius;
					while (dx <= radius)
					{
						int dy = -radius;
						while (dy <= radius)
						{
							int pixel = getPixel(input, x + dx, y + dy);
							float distance = (float)Math.sqrt(dx * dx + dy * dy);
							// With radius 5, an opaque white pixel 3 away weighs 65025 * 0.4 =
							// 26010, and if chosen its alpha becomes 102.
							float weight = (float)(getWeightedBrightness(pixel) * (float)(1f - distance / radius));
							// The distance test rejects offsets in the square's corners beyond the
							// radius, so the search area is a disc; on ties the strict comparison
							// keeps the first pixel found.
							if (weight > bestWeight && distance <= radius)
							{
								bestPixel = pixel;
								bestWeight = weight;
								bestDistance = distance;
							}
							dy++;
						}
						dx++;
					}
					if (bestWeight > 0f)
					{
						int rgb = scaleAlpha(bestPixel, (float)(1f - bestDistance / radius));
						output.setRGB(x, y, rgb);
					}
					y++;
				}
				x++;
			}
			return output;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 104, 104
		})]
		public virtual void setBorder(int size, Color color)
		{
			// A size of 0 turns borders off, since drawBorder draws only when borderSize is
			// positive; the size also sets the inward reflection clip.
			borderSize = size;
			borderColor = color;
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 130, 104
		})]
		public virtual void setCenterMode(CENTER_MODE mode)
		{
			centerMode = mode;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 162, 104, 104
		})]
		public virtual void setLabelBg(Color labelBg, int radius)
		{
			// createReflection takes the glow path only when this colour is non-null and the
			// radius is positive.
			labelBackground = labelBg;
			glowRadius = radius;
		}

		[LineNumberTable(new byte[]
		{
			159, 89, 66, 104
		})]
		public virtual void setMargin(Insets margin)
		{
			// Margins enlarge the output around the target area and shift the image by the top
			// margin.
			this.margin = margin;
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 97, 67, 104
		})]
		public virtual void setReflectBorder(bool reflectBorder)
		{
			int flag = reflectBorder ? 1 : 0;
			// When false, the reflection is clipped inside the border width and no mirrored frame
			// is drawn.
			this.reflectBorder = flag != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 104
		})]
		public virtual void setReflectionBGColor(Color bgColor)
		{
			// This colour fills the whole output first, backs transparent image pixels, and is the
			// colour the reflection gradient fades into.
			backgroundColor = bgColor;
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 97, 67, 104, 104
		})]
		public virtual void setReflectionSize(int reflectSize, bool percent)
		{
			int flag = percent ? 1 : 0;
			// With percent set, reflectSize is a share of the target height plus the top and
			// bottom margins.
			reflectionSize = reflectSize;
			reflectionSizePercent = flag != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 92, 162, 126
		})]
		public virtual void setStartAlpha(int alpha)
		{
			// Clamped to 0..255 because it becomes a Color alpha: 300 becomes 255 and -5 becomes
			// 0.
			startAlpha = ((alpha >= 0) ? ((alpha <= 255) ? alpha : 255) : 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 65, 67, 104, 104, 104
		})]
		public virtual void setTargetSize(int width, int height, bool percent)
		{
			int flag = percent ? 1 : 0;
			// With percent set, width and height are shares of the source image size.
			targetWidth = width;
			targetHeight = height;
			targetSizePercent = flag != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(367)]
		public virtual Image createReflection(Image img)
		{
			// Passes no label, so createReflection skips the label step and never reads the null
			// colour and font.
			return createReflection(img, null, null, null);
		}

		[Throws(new string[] { "java.net.MalformedURLException" })]
		[LineNumberTable(new byte[]
		{
			159, 28, 98, 182, 103, 106, 114, 108, 108, 109,
			105, 104, 122, 141, 103, 127, 26, 108, 108, 104,
			108, 109, 103, 104, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void main(string[] args)
		{
			// Builds a reflector with a 200 by 200 target, a 40 pixel reflection, wide margins and
			// a white label background with radius 5, so the long label below goes through
			// truncation and the glow path.
			javax.swing.ImageIcon imageIcon = new javax.swing.ImageIcon(new URL("http://intranet.example/chrome/site/logo.gif"));
			ImageReflection imageReflection = new ImageReflection();
			imageReflection.setReflectionSize(40, false);
			imageReflection.setTargetSize(200, 200, false);
			imageReflection.setCenterMode(CENTER_MODE.BASELINE);
			imageReflection.setReflectionBGColor(Color.WHITE);
			imageReflection.setBorder(0, Color.GRAY);
			imageReflection.setStartAlpha(70);
			imageReflection.setReflectBorder(false);
			imageReflection.setMargin(new Insets(200, 100, 200, 100));
			imageReflection.setLabelBg(Color.WHITE, 5);
			JFrame jFrame = new JFrame();
			JLabel jLabel = new JLabel(new javax.swing.ImageIcon(imageReflection.createReflection(imageIcon.getImage(), "TestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabelTestlabel", Color.BLACK, new java.awt.Font("SansSerif", java.awt.Font.PLAIN, 11))));
			jFrame.setBackground(Color.GRAY);
			jLabel.setBackground(Color.GRAY);
			jLabel.setOpaque(false);
			jFrame.setLayout(new BorderLayout());
			jFrame.add(jLabel, "Center");
			jFrame.pack();
			jFrame.setVisible(true);
			jFrame.setDefaultCloseOperation(JFrame.EXIT_ON_CLOSE);
		}

		/// <summary>
		/// Reflection height in pixels, or in percent when reflectionSizePercent is set.
		/// </summary>
		private int reflectionSize;

		private int targetWidth;

		private int targetHeight;

		private bool targetSizePercent;

		private bool reflectionSizePercent;

		private Color backgroundColor;

		/// <summary>
		/// When null, labels are always drawn without glow.
		/// </summary>
		private Color labelBackground;

		private int glowRadius;

		/// <summary>
		/// Read by getScaledSize and getVerticalOffset.
		/// </summary>
		private CENTER_MODE centerMode;

		private int borderSize;

		private Color borderColor;

		private bool reflectBorder;

		/// <summary>
		/// Kept within 0..255; it is the gradient alpha at the top of the reflection.
		/// </summary>
		private int startAlpha;

		private Insets margin;

		/// <summary>
		/// Maps each CENTER_MODE ordinal to the case number used in getVerticalOffset's switch;
		/// entries left at 0 fall into its default case.
		/// </summary>
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class CenterModeSwitchMap : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Synthetic | Modifiers.Final)]
			internal static int[] map;

			[LineNumberTable(169)]
			static CenterModeSwitchMap()
			{
				map = new int[ImageReflection.CENTER_MODE.values().Length];
				// Each entry is set in its own try, so a missing constant reported as
				// NoSuchFieldError leaves only that entry at 0; any other exception is rethrown.
				try
				{
					map[ImageReflection.CENTER_MODE.AUTOSCALE.ordinal()] = 1;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError error = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
				}
				try
				{
					map[ImageReflection.CENTER_MODE.CENTER.ordinal()] = 2;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError error = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
				}
				try
				{
					map[ImageReflection.CENTER_MODE.BASELINE.ordinal()] = 3;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError error = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Placement of the scaled image inside the target: centred, resting on the bottom edge, or
		/// stretched to fill. Ordinals follow declaration order, with center 0, baseline 1 and
		/// autoscale 2.
		/// </summary>
		[System.Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/lib/swing/image/ImageReflection$CENTER_MODE;>;")]
		public sealed class CENTER_MODE : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CENTER_MODE CENTER;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CENTER_MODE BASELINE;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CENTER_MODE AUTOSCALE;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static CENTER_MODE[] allValues;

			[LineNumberTable(new byte[]
			{
				159, 132, 98, 145, 145, 241, 55
			})]
			static CENTER_MODE()
			{
				CENTER = new CENTER_MODE("center", 0);
				BASELINE = new CENTER_MODE("baseline", 1);
				AUTOSCALE = new CENTER_MODE("autoscale", 2);
				allValues = new CENTER_MODE[] { CENTER, BASELINE, AUTOSCALE };
			}

			[Signature("()V")]
			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private CENTER_MODE(string name, int ordinal) : base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CENTER_MODE valueOf(string name)
			{
				// Names are matched against those given in the static constructor, such as
				// "baseline".
				return (CENTER_MODE)Enum.valueOf(ClassLiteral<CENTER_MODE>.Value, name);
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CENTER_MODE[] values()
			{
				// Returns a copy, so callers cannot change the shared array.
				return (CENTER_MODE[])allValues.Clone();
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CENTER_MODE center
			{
				[HideFromJava]
				get
				{
					return CENTER;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CENTER_MODE baseline
			{
				[HideFromJava]
				get
				{
					return BASELINE;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CENTER_MODE autoscale
			{
				[HideFromJava]
				get
				{
					return AUTOSCALE;
				}
			}

			/// <summary>
			/// Lists the constants in the same order as their ordinals.
			/// </summary>
			[System.Serializable]
			[HideFromJava]
			public enum __Enum
			{
				center,
				baseline,
				autoscale
			}
		}
	}
}
