/*
 * Draws page content onto a java.awt Graphics2D and, while recording is on, collects fonts,
 * adornments and page clips from callers so that later drawing calls can pick fonts and adornments
 * by index. BeginPaint binds the graphics, sets quality hints and applies the base scale, and
 * ApplyScale saves the resulting transform and clip. setTransform, setClip, ResetState and
 * MeasureText all build on that saved base. SetRenderQuality pushes a child graphics under an
 * integer key, SetInterpolation switches between keyed graphics, and dispose drops the current one
 * and returns to key 0. When image transparency is off, setPaint and SetFillPaint blend
 * translucent colors against white; SaveState pauses recording and RestoreState clears what was
 * recorded and resumes it.
 */
using System;
using cytanor.viewer.i18n;
using IKVM.Runtime;
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.text;
using java.util;
using javax.imageio;

namespace cytanor.viewer
{
	internal class Graphics2DRenderer : java.lang.Object, IGraphicsSurface
	{
		/// <summary>
		/// Same values as java.awt.Transparency OPAQUE and BITMASK, compared with ColorModel and
		/// Paint transparency in ReadImage and ResolvePaint.
		/// </summary>
		private const int OpaqueTransparency = 1;

		private const int BitmaskTransparency = 2;

		public static void Touch()
		{
		}

		/// <summary>
		/// Starts recording with transparency and font scaling on and zoom 1. graphics stays null
		/// until BeginPaint, and the drawing calls use it without null checks, so BeginPaint must
		/// come first.
		/// </summary>
		internal Graphics2DRenderer()
		{
			recording = true;
			transparencyEnabled = true;
			graphicsByKey = new Hashtable();
			fonts = new ArrayList(8);
			auxiliary = new ArrayList(8);
			adornments = new ArrayList(8);
			items = new ArrayList(8);
			scaledItems = new ArrayList(8);
			zoom = 1f;
			fontIndex = 0;
			layoutCode = 0;
			fontScaling = true;
			fontScaleFactor = 1f;
		}

		/// <summary>
		/// Clears the keyed graphics table so that key 0 maps only to the new graphics. A null
		/// argument leaves the table empty and skips scaling, so baseTransform and baseClip keep
		/// the values from an earlier paint.
		/// </summary>
		public virtual void BeginPaint(Graphics g)
		{
			graphics = (Graphics2D)g;
			currentKey = new Integer(0);
			graphicsByKey.clear();
			if (graphics != null)
			{
				graphicsByKey.put(currentKey, graphics);
				graphics.setRenderingHint(RenderingHints.KEY_FRACTIONALMETRICS, RenderingHints.VALUE_FRACTIONALMETRICS_ON);
				graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
				graphics.setRenderingHint(RenderingHints.KEY_ALPHA_INTERPOLATION, RenderingHints.VALUE_ALPHA_INTERPOLATION_QUALITY);
				// The base scale is 0.0667 times zoom, so zoom 1.5 scales by 0.1. ApplyScale
				// records the transform and clip after this scale as the base for setTransform and
				// setClip.
				ApplyScale(0.06666666666666667 * zoom);
			}
		}

		public virtual void SetImageTransparency(bool enabled)
		{
			transparencyEnabled = enabled;
		}

		public virtual void SetFastImageScaling(bool enabled)
		{
			fastImageScaling = enabled;
		}

		/// <summary>
		/// Scales by the ratio of the new zoom to the old one, so the total scale follows the new
		/// zoom; going from 1 to 2 scales by 2 on top of the base. ApplyScale also replaces
		/// baseTransform, baseClip and the stroke.
		/// </summary>
		public virtual void setZoomFactor(float newZoom)
		{
			ApplyScale(newZoom / zoom);
			zoom = newZoom;
		}

		internal virtual Graphics2D GetGraphics()
		{
			return graphics;
		}

		internal void SetFontScaling(bool enabled)
		{
			fontScaling = enabled;
		}

		internal virtual ArrayList GetPendingItems()
		{
			return items;
		}

		internal virtual ArrayList GetScaledItems()
		{
			return scaledItems;
		}

		internal virtual void Detach()
		{
			graphics = null;
		}

		/// <summary>
		/// Multiplies the scale into the current transform, then saves the transform and clip as
		/// the base that setTransform, setClip and ResetState return to. It also installs a new
		/// 15-unit stroke with butt caps and miter joins as defaultStroke, which the styled-line
		/// methods restore when they finish. Without graphics it does nothing.
		/// </summary>
		private void ApplyScale(double factor)
		{
			if (graphics != null)
			{
				graphics.scale(factor, factor);
				baseTransform = graphics.getTransform();
				baseClip = graphics.getClip();
				defaultStroke = new BasicStroke(15f, BasicStroke.CAP_BUTT, BasicStroke.JOIN_MITER);
				graphics.setStroke(defaultStroke);
			}
		}

		/// <summary>
		/// Fills with fillPaint, skipping boxes outside the clip and fills whose Color has zero
		/// alpha. When antialias is false, antialiasing is turned off for this fill only and the
		/// previous hint is restored afterwards.
		/// </summary>
		public virtual void DrawBox(int x, int y, int width, int height, bool antialias)
		{
			// Pads the test area by one unit so that a zero-size box still counts when it touches
			// the clip.
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			if (IsVisible(fillPaint))
			{
				var previousHint = graphics.getRenderingHint(RenderingHints.KEY_ANTIALIASING);
				if (!antialias)
				{
					graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_OFF);
				}
				graphics.setPaint(fillPaint);
				graphics.fillRect(x, y, width, height);
				if (!antialias)
				{
					graphics.setRenderingHint(RenderingHints.KEY_ANTIALIASING, previousHint);
				}
			}
		}

		/// <summary>
		/// Resizes the font until the width that GetTextBounds measures is within tolerance of
		/// targetWidth, or until 100 tries have run. Each try multiplies the size by (target/width
		/// + n)/(n + 1), so the first try applies the full ratio and later tries take smaller
		/// steps. For example, width 110 against target 100 gives a factor of 0.909; if the text
		/// then measures 98, the next factor is (1.0204 + 1)/2 = 1.0102.
		/// </summary>
		private Font FitFont(Font font, string text, float targetWidth, FontRenderContext frc, int direction, int angle, int alignment, float x)
		{
			var bounds = GetTextBounds(text, font, frc, direction);
			var width = (float)bounds.getWidth();
			var iterations = 0;
			// For unrotated text wider than 2000 units with alignment 0 or 1, if the text would
			// end within 0.5% of the clip's right edge or past it, the target shrinks by 0.5% and
			// is truncated to an int; a target of 4000 becomes 3980.
			if (angle == 0 && targetWidth > 2000f && graphics.getClip() != null)
			{
				var clipBounds = graphics.getClip().getBounds2D();
				var clipRight = (float)(clipBounds.getX() + clipBounds.getWidth());
				var room = (float)((float)(clipRight - x) - targetWidth);
				if ((float)(room / targetWidth) < 0.005 && (alignment == 0 || alignment == 1))
				{
					targetWidth = ByteCodeHelper.d2i(targetWidth * 0.995);
				}
			}
			// A zero Y scale is treated as 1 so the division below cannot fail.
			var scale = java.lang.Math.abs(graphics.getTransform().getScaleY());
			if (scale == 0f)
			{
				scale = 1f;
			}
			// The tolerance is in user units and equals one device unit (1/scale), or 0.67/scale
			// below scale 0.1; scale 0.05 gives 13.4 units.
			var tolerance = (scale < 0.1 ? 0.67 : 1.0) / scale;
			while (java.lang.Math.abs(width - targetWidth) > tolerance && iterations < 100)
			{
				var size = font.getSize2D();
				var factor = (float)((float)(targetWidth / width) + iterations) / (iterations + 1);
				font = font.deriveFont(size * factor);
				var newBounds = GetTextBounds(text, font, frc, direction);
				width = (float)newBounds.getWidth();
				iterations++;
			}
			return font;
		}

		/// <summary>
		/// Fills a frame in drawPaint's color at alpha 128. The frame is the shape grown by width/2
		/// on every side and shifted 75 units right and down, with the original shape subtracted so
		/// the shadow shows only outside it. drawPaint must be a Color for the cast to work, and
		/// the graphics paint is left set to the shadow color.
		/// </summary>
		private void DrawShadow(RoundRectangle2D shape, int width)
		{
			var color = (Color)drawPaint;
			graphics.setPaint(ResolvePaint(new Color(color.getRed(), color.getGreen(), color.getBlue(), 128)));
			var outer = new RoundRectangle2D.Double(shape.getX() - width / 2.0 + 75.0, shape.getY() - width / 2.0 + 75.0,
				shape.getWidth() + width, shape.getHeight() + width, shape.getArcWidth(), shape.getArcHeight());
			var area = new Area(outer);
			area.subtract(new Area(shape));
			graphics.fill(area);
		}

		/// <summary>
		/// Resizes to exactly the target size by redrawing into new ARGB images with the given
		/// interpolation hint. In progressive mode with a larger source, each pass halves any
		/// dimension still above its target, stopping at the target; 1000x400 to 300x300 goes to
		/// 500x300 and then 300x300. Without progressive mode, or when either source side is below
		/// its target, a single pass draws straight at the target size.
		/// </summary>
		public virtual BufferedImage ScaleImage(BufferedImage source, int targetWidth, int targetHeight, object interpolation, bool progressive)
		{
			if (targetWidth <= 0 || targetHeight <= 0)
			{
				throw new IllegalArgumentException(new StringBuilder().append("targetWidth or targetHeight may not be 0 or less! ")
					.append(targetWidth).append(", ")
					.append(targetHeight)
					.toString());
			}
			var result = source;
			int width;
			int height;
			if (progressive)
			{
				width = source.getWidth();
				height = source.getHeight();
				if (width < targetWidth || height < targetHeight)
				{
					width = targetWidth;
					height = targetHeight;
				}
			}
			else
			{
				width = targetWidth;
				height = targetHeight;
			}
			do
			{
				if (progressive && width > targetWidth)
				{
					width /= 2;
					if (width < targetWidth)
					{
						width = targetWidth;
					}
				}
				if (progressive && height > targetHeight)
				{
					height /= 2;
					if (height < targetHeight)
					{
						height = targetHeight;
					}
				}
				// BufferedImage rejects sizes below 1, so each pass is kept at least 1x1.
				if (height <= 0)
				{
					height = 1;
				}
				if (width <= 0)
				{
					width = 1;
				}
				var step = new BufferedImage(width, height, BufferedImage.TYPE_INT_ARGB);
				var stepGraphics = step.createGraphics();
				stepGraphics.setRenderingHint(RenderingHints.KEY_INTERPOLATION, interpolation);
				stepGraphics.drawImage(result, 0, 0, width, height, null);
				stepGraphics.dispose();
				result = step;
			} while (width != targetWidth || height != targetHeight);
			return result;
		}

		/// <summary>
		/// Draws each char on its own copy of graphics, rotated around the current (x, y), then
		/// advances x. Directions 1 and 2 advance by ascent plus descent and direction 3 by the
		/// glyph width. Direction 1 turns a quarter turn, 2 a quarter turn the other way and 3 a
		/// half turn, and each translate then positions the glyph in its rotated frame. Any other
		/// direction draws unrotated with the ascent-plus-descent advance. Disposing each copy
		/// leaves the shared transform untouched.
		/// </summary>
		private void DrawRotatedChars(string text, Font font, int x, int y, int direction)
		{
			var chars = text.ToCharArray();
			graphics.setFont(font);
			var frc = graphics.getFontRenderContext();
			var ascent = ByteCodeHelper.f2i(font.getLineMetrics(text, frc).getAscent());
			var descent = ByteCodeHelper.f2i(font.getLineMetrics(text, frc).getDescent());
			var lineHeight = ascent + descent;
			for (var index = 0; index < chars.Length; index++)
			{
				var charBounds = font.getStringBounds(text.Substring(index, 1), frc);
				var charWidth = ByteCodeHelper.d2i(charBounds.getWidth());
				var charGraphics = (Graphics2D)graphics.create();
				switch (direction)
				{
					case 1:
						charGraphics.rotate(quarterTurn, x, y);
						charGraphics.translate((charWidth - ascent) / 2 - charWidth, -descent);
						break;
					case 2:
						charGraphics.rotate(-quarterTurn, x, y);
						charGraphics.translate((ascent - charWidth) / 2, ascent);
						break;
					case 3:
						charGraphics.rotate(halfTurn, x, y);
						charGraphics.translate(-charWidth, ascent / 2);
						break;
				}
				charGraphics.drawChars(chars, index, 1, x, y);
				charGraphics.dispose();
				if (direction != 3)
				{
					x += lineHeight;
				}
				else
				{
					x += charWidth;
				}
			}
		}

		/// <summary>
		/// Measures text the way each direction lays it out. Direction 0 uses normal string bounds
		/// and direction 3 adds up the widths of single chars. Every other direction gives each
		/// char a cell of ascent plus descent, so "abc" with ascent 10 and descent 3 is 39 wide.
		/// Only width and height are meaningful here, because x and y are always 0.
		/// </summary>
		private Rectangle2D GetTextBounds(string text, Font font, FontRenderContext frc, int direction)
		{
			if (direction == 0)
			{
				return font.getStringBounds(text, frc);
			}
			if (direction == 3)
			{
				double width = 0f;
				for (var index = 0; index < text.Length; index++)
				{
					width += font.getStringBounds(text.Substring(index, 1), frc).getWidth();
				}
				return new Rectangle2D.Double(0.0, 0.0, width, font.getStringBounds(text, frc).getHeight());
			}
			var textLayout = new TextLayout(text, font, frc);
			var height = (float)(textLayout.getAscent() + textLayout.getDescent() + textLayout.getLeading());
			return new Rectangle2D.Double(0.0, 0.0,
				(float)(text.Length * (float)(textLayout.getAscent() + textLayout.getDescent())), height);
		}

		/// <summary>
		/// Draws the underline as a filled bar below the baseline. Its offset and thickness grow
		/// with font size, it is thicker for bold fonts, and its length is the direction-aware
		/// width from GetTextBounds. DrawTextEx calls it only for directions other than 0.
		/// </summary>
		private void DrawUnderline(string text, Font font, FontRenderContext frc, int x, int y, int direction)
		{
			var offset = (float)(font.getSize2D() / 16.437788f);
			float thickness;
			if (font.isBold())
			{
				thickness = (float)(font.getSize2D() / 9.65334f);
			}
			else
			{
				thickness = (float)(font.getSize2D() / 12.525581f);
			}
			graphics.fillRect(x, ByteCodeHelper.f2i(y + offset), ByteCodeHelper.d2i(GetTextBounds(text, font, frc, direction).getWidth()),
				ByteCodeHelper.f2i(thickness));
		}

		/// <summary>
		/// Only reports an index past the end through ViewerUtils.error; the callers do the
		/// fallback to 0 themselves.
		/// </summary>
		private void CheckIndex(ArrayList list, int index, string kind)
		{
			if (index >= list.size())
			{
				ViewerUtils.error(new StringBuilder().append(Messages.getMsg("error.index_out_of_bounds"))
					.append(" ").append(index).append(" >= ").append(list.size()).append(" (").append(kind).append(")...fallback to 0")
					.toString());
			}
		}

		/// <summary>
		/// For direction 0 the bar sits above the baseline at a distance that grows with font size,
		/// because the offset is negative. Other directions place it half the ascent up.
		/// </summary>
		private void DrawStrikethrough(string text, Font font, FontRenderContext frc, int x, int y, int direction)
		{
			double offset;
			if (direction == 0)
			{
				offset = (float)(font.getSize2D() / -3.564151f);
			}
			else
			{
				offset = (float)(-font.getLineMetrics(text, frc).getAscent() / 2f);
			}
			var thickness = (float)(font.getSize2D() / 20.078432f);
			graphics.fillRect(x, ByteCodeHelper.d2i(y + offset), ByteCodeHelper.d2i(GetTextBounds(text, font, frc, direction).getWidth()),
				ByteCodeHelper.f2i(thickness));
		}

		/// <summary>
		/// Turns style bits into an attribute map that always includes SIZE: 1 is bold, 2 oblique,
		/// 4 underline and 8 strikethrough, so style 5 gives bold and underline. DrawTextEx later
		/// reads UNDERLINE and STRIKETHROUGH back from this map.
		/// </summary>
		private static Hashtable CreateFontAttributes(int style, int size)
		{
			var hashtable = new Hashtable();
			hashtable.put(TextAttribute.SIZE, new java.lang.Float(size));
			if ((style & 1) > 0)
			{
				hashtable.put(TextAttribute.WEIGHT, TextAttribute.WEIGHT_BOLD);
			}
			if ((style & 2) > 0)
			{
				hashtable.put(TextAttribute.POSTURE, TextAttribute.POSTURE_OBLIQUE);
			}
			if ((style & 4) > 0)
			{
				hashtable.put(TextAttribute.UNDERLINE, TextAttribute.UNDERLINE_ON);
			}
			if ((style & 8) > 0)
			{
				hashtable.put(TextAttribute.STRIKETHROUGH, TextAttribute.STRIKETHROUGH_ON);
			}
			return hashtable;
		}

		/// <summary>
		/// Decodes the bytes with ImageIO and returns opaque images and null results unchanged. An
		/// image with any transparency is redrawn onto a new image: ARGB over a fully transparent
		/// background when transparency is enabled, or 3-byte BGR over white otherwise, which
		/// flattens the alpha onto white. Any exception is printed and null is returned, and
		/// DrawImage then draws nothing.
		/// </summary>
		private BufferedImage ReadImage(byte[] data)
		{
			try
			{
				var bufferedImage = ImageIO.read(new ByteArrayInputStream(data));
				if (bufferedImage == null || bufferedImage.getColorModel().getTransparency() == OpaqueTransparency)
				{
					return bufferedImage;
				}
				BufferedImage converted;
				if (transparencyEnabled)
				{
					converted = new BufferedImage(bufferedImage.getWidth(), bufferedImage.getHeight(), BufferedImage.TYPE_INT_ARGB);
				}
				else
				{
					converted = new BufferedImage(bufferedImage.getWidth(), bufferedImage.getHeight(), BufferedImage.TYPE_3BYTE_BGR);
				}
				var imageGraphics = converted.createGraphics();
				if (transparencyEnabled)
				{
					imageGraphics.setBackground(new Color(255, 255, 255, 0));
				}
				else
				{
					imageGraphics.setBackground(Color.WHITE);
				}
				imageGraphics.clearRect(0, 0, bufferedImage.getWidth(), bufferedImage.getHeight());
				imageGraphics.drawImage(bufferedImage, 0, 0, null);
				imageGraphics.dispose();
				return converted;
			}
			catch (System.Exception value)
			{
				var ex = ByteCodeHelper.MapException<System.Exception>(value, ByteCodeHelper.MapFlags.None);
				ViewerUtils.printStackTrace(ex);
			}
			return null;
		}

		/// <summary>
		/// Installs the stroke for a border style code. Style 3 dashes with a period of ten times
		/// max(10, width), the dash falling short of half by width: width 4 gives [46, 54]. Style 4
		/// uses equal dashes and gaps of max(15, width) and forces butt caps. Other codes give a
		/// solid line, and callers restore defaultStroke afterwards.
		/// </summary>
		private void ApplyLineStyle(int style, int width, bool squareCaps)
		{
			float[] dash = null;
			if (style == 3)
			{
				var gap = (float)(java.lang.Math.max(10, width) * 5);
				dash = new[]
				{
					(float)(gap - width),
					(float)(gap + width)
				};
			}
			else if (style == 4)
			{
				var length = (float)java.lang.Math.max(15, width);
				dash = new[]
				{
					length,
					length
				};
				squareCaps = false;
			}
			// Width is raised to 1 only after the dashes are computed, so width 0 with style 3
			// yields equal dashes of 50.
			if (width <= 0)
			{
				width = 1;
			}
			graphics.setStroke(new BasicStroke(width, squareCaps ? BasicStroke.CAP_SQUARE : BasicStroke.CAP_BUTT, BasicStroke.JOIN_MITER, 10f, dash, 0f));
		}

		/// <summary>
		/// ORs 61440 into each char code. DrawTextEx uses the result when the font can show it but
		/// not the original text.
		/// </summary>
		private string ToSymbolRange(string text)
		{
			var stringBuilder = new StringBuilder();
			for (var index = 0; index < text.Length; index++)
			{
				stringBuilder.append((char)(61440 | text[index]));
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Only a Color with alpha 0 counts as invisible; gradients and other paints always count
		/// as visible.
		/// </summary>
		private bool IsVisible(Paint paint)
		{
			if (!(paint is Color))
			{
				return true;
			}
			return ((Color)paint).getAlpha() != 0;
		}

		/// <summary>
		/// Passes paints through unchanged while transparency is on. Otherwise a translucent Color
		/// is flattened onto white, each channel becoming 255(1 - a) + c·a with each term
		/// truncated, so pure red at alpha 128 becomes roughly (255, 127, 127). A translucent
		/// GradientPaint has both end colors flattened the same way. Java reports alpha 0 as
		/// BITMASK, so a fully transparent Color is returned as is; in gradients such an end is
		/// replaced by white.
		/// </summary>
		private Paint ResolvePaint(Paint paint)
		{
			if (transparencyEnabled)
			{
				return paint;
			}
			var transparency = paint.getTransparency();
			if (transparency != OpaqueTransparency && transparency != BitmaskTransparency)
			{
				if (paint is Color)
				{
					var color = (Color)paint;
					var alpha = (float)(color.getAlpha() / 255f);
					var white = ByteCodeHelper.f2i(255f * (1f - alpha));
					return new Color(white + ByteCodeHelper.f2i(color.getRed() * alpha),
						white + ByteCodeHelper.f2i(color.getGreen() * alpha),
						white + ByteCodeHelper.f2i(color.getBlue() * alpha));
				}
				if (paint is GradientPaint)
				{
					var gradientPaint = (GradientPaint)paint;
					var color1 = (Color)ResolvePaint(gradientPaint.getColor1());
					if (!IsVisible(color1))
					{
						color1 = Color.WHITE;
					}
					var color2 = (Color)ResolvePaint(gradientPaint.getColor2());
					if (!IsVisible(color2))
					{
						color2 = Color.WHITE;
					}
					return new GradientPaint(gradientPaint.getPoint1(), color1, gradientPaint.getPoint2(), color2);
				}
			}
			return paint;
		}

		/// <summary>
		/// Makes the graphics stored under key current. An unknown key leaves graphics null until a
		/// known key is selected.
		/// </summary>
		public virtual void SetInterpolation(int key)
		{
			currentKey = new Integer(key);
			graphics = (Graphics2D)graphicsByKey.get(currentKey);
		}

		/// <summary>
		/// Records a font made from font plus style and size attributes, but only while recording;
		/// it draws nothing. SetTextAntialiasing later selects it by its position in fonts.
		/// </summary>
		public virtual void DrawText(Font font, int style, int size)
		{
			if (!recording)
			{
				return;
			}
			fonts.add(new StyledFont(font, CreateFontAttributes(style, size)));
		}

		/// <summary>
		/// Records a font described only by attributes, with family added to those from the style
		/// bits.
		/// </summary>
		public virtual void DrawLabel(string family, int style, int size)
		{
			if (!recording)
			{
				return;
			}
			var hashtable = CreateFontAttributes(style, size);
			hashtable.put(TextAttribute.FAMILY, family);
			fonts.add(new StyledFont(hashtable));
		}

		/// <summary>
		/// SetAntialiasing later selects a recorded adornment by its position in the list.
		/// </summary>
		public virtual void RenderSpec(Adornment adornment)
		{
			if (recording)
			{
				adornments.add(adornment);
			}
		}

		public virtual void RenderElement(ViewerSettings settings)
		{
		}

		/// <summary>
		/// The code stored here is passed to each TextRun that MeasureText builds.
		/// </summary>
		public virtual void RenderImage(LayoutMetrics metrics)
		{
			layoutCode = metrics.GetCode();
		}

		/// <summary>
		/// GetPendingItems returns this same list, and RestoreState clears it while holding its
		/// lock.
		/// </summary>
		public virtual void RenderItem(PageClip clip)
		{
			if (recording)
			{
				items.add(clip);
			}
		}

		/// <summary>
		/// Graphics2D.clip narrows the current clip rather than replacing it; ResetState returns to
		/// the clip saved by ApplyScale.
		/// </summary>
		public virtual void setClip(int x, int y, int width, int height)
		{
			graphics.clip(new Rectangle(x, y, width, height));
		}

		public virtual void ResetState()
		{
			graphics.setClip(baseClip);
		}

		/// <summary>
		/// Selects the adornment SetBounds uses. An out-of-range index is logged and falls back to
		/// 0, and with no adornments recorded get(0) throws.
		/// </summary>
		public virtual void SetAntialiasing(int index)
		{
			CheckIndex(adornments, index, "Adornment");
			if (index >= adornments.size())
			{
				index = 0;
			}
			currentAdornment = (Adornment)adornments.get(index);
		}

		/// <summary>
		/// The paint is only stored. Each drawing call sets it on graphics itself, because other
		/// calls replace the graphics paint in between.
		/// </summary>
		public virtual void setPaint(Paint paint)
		{
			drawPaint = ResolvePaint(paint);
		}

		public virtual void SetFillPaint(Paint paint)
		{
			fillPaint = ResolvePaint(paint);
		}

		/// <summary>
		/// Picks which recorded font later text calls use. An index past the end is logged and
		/// replaced by 0.
		/// </summary>
		public virtual void SetTextAntialiasing(int index)
		{
			CheckIndex(fonts, index, "Font");
			if (index >= fonts.size())
			{
				index = 0;
			}
			fontIndex = index;
		}

		/// <summary>
		/// Builds a TextRun for text without drawing it. If font scaling is on, the font size is
		/// multiplied by the ratio that the last DrawTextEx fit applied, and the ratio is reset to
		/// 1 so it affects one measurement only. The layouts are made with zoom divided out of the
		/// transform, and a copy of that transform with its translation zeroed goes into the
		/// TextRun.
		/// </summary>
		public virtual TextRun MeasureText(string text, float x, float y, int alignment, int direction)
		{
			var styledFont = (StyledFont)fonts.get(fontIndex);
			var font = styledFont.getFont();
			if (fontScaling)
			{
				font = font.deriveFont(font.getSize2D() * fontScaleFactor);
				fontScaleFactor = 1f;
			}
			var transform = graphics.getTransform();
			graphics.scale(1f / zoom, 1f / zoom);
			var textTransform = graphics.getTransform();
			var matrix = new double[6];
			textTransform.getMatrix(matrix);
			textTransform.setTransform(matrix[0], matrix[1], matrix[2], matrix[3], 0.0, 0.0);
			var layouts = new ArrayList();
			// Direction 3 gets one layout per char, matching the per-char drawing; other
			// directions get one layout for the whole text.
			if (direction != 3)
			{
				var textLayout = new TextLayout(text, font, graphics.getFontRenderContext());
				layouts.add(textLayout);
			}
			else
			{
				for (var index = 0; index < text.Length; index++)
				{
					var charLayout = new TextLayout(text.Substring(index, 1), font, graphics.getFontRenderContext());
					layouts.add(charLayout);
				}
			}
			// The transform is restored before the position is mapped, because the zoom division
			// above changed it.
			graphics.setTransform(transform);
			var point = new Point2D.Double(x, y);
			// Maps the point to device space and then back through the base, giving coordinates
			// relative to the transform set at BeginPaint.
			transform.transform(point, point);
			try
			{
				// If the base cannot be inverted, the error is printed and the point stays in
				// device coordinates.
				baseTransform.createInverse().transform(point, point);
			}
			catch (NoninvertibleTransformException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			if (direction != 3)
			{
				TextRun.InitializeStatics();
				// Adding 0.5 before truncating rounds the position, so 12.6 becomes 13.
				return new TextRun((TextLayout)layouts.get(0), textTransform, ByteCodeHelper.d2i(point.getX() + 0.5),
					ByteCodeHelper.d2i(point.getY() + 0.5), layoutCode, text, alignment, direction);
			}
			TextRun.InitializeStatics();
			return new TextRun(layouts, textTransform, ByteCodeHelper.d2i(point.getX() + 0.5), ByteCodeHelper.d2i(point.getY() + 0.5),
				layoutCode, text, alignment, direction);
		}

		/// <summary>
		/// Draws text at (x, y) turned by angle degrees, optionally fitted to width. On the root
		/// graphics (key 0), text whose size times zoom is below 10 is skipped.
		/// </summary>
		public virtual void DrawTextEx(string text, int x, int y, int angle, int alignment, int direction, int width, int fitMode)
		{
			var styledFont = (StyledFont)fonts.get(fontIndex);
			var font = styledFont.getFont();
			if (currentKey.intValue() == 0 && font.getSize2D() * zoom < 10f)
			{
				return;
			}
			// canDisplayUpTo returns -1 when every char can be shown. Otherwise the ORed form is
			// tried, then a font from ViewerUtils.getFontFor with the same style and size; if
			// neither works, the original text and font are used.
			if (font.canDisplayUpTo(text) >= 0)
			{
				var symbolText = ToSymbolRange(text);
				if (font.canDisplayUpTo(symbolText) < 0)
				{
					text = symbolText;
				}
				else
				{
					var fallbackFont = ViewerUtils.getFontFor(text);
					if (fallbackFont != null)
					{
						font = fallbackFont.deriveFont(font.getStyle(), font.getSize2D());
					}
				}
			}
			graphics.setPaint(drawPaint);
			var startX = x;
			var startY = y;
			// The rotation is undone after the try, so a caught exception still leaves the
			// transform unrotated.
			graphics.rotate(-angle / 180f * 3.1415926535897931, x, y);
			try
			{
				var fittedFont = font;
				var fontRenderContext = graphics.getFontRenderContext();
				if (fontScaling && fitMode > 0)
				{
					fittedFont = FitFont(fittedFont, text, width, fontRenderContext, direction, angle, alignment, x);
				}
				// Records how much fitting changed the size for the next MeasureText; fitting 12
				// down to 10.8 gives 0.9.
				fontScaleFactor = fittedFont.getSize2D() / font.getSize2D();
				var attributedString = new AttributedString(text);
				var attributes = styledFont.GetAttributes();
				attributedString.addAttribute(TextAttribute.FONT, fittedFont);
				// Horizontal text carries its decorations as text attributes. Other directions
				// draw bars instead, because DrawRotatedChars draws plain chars.
				if (direction == 0)
				{
					var strikethrough = attributes.get(TextAttribute.STRIKETHROUGH);
					if (strikethrough != null)
					{
						attributedString.addAttribute(TextAttribute.STRIKETHROUGH, strikethrough);
					}
					var underline = attributes.get(TextAttribute.UNDERLINE);
					if (underline != null)
					{
						attributedString.addAttribute(TextAttribute.UNDERLINE, underline);
					}
				}
				else
				{
					if (attributes.get(TextAttribute.UNDERLINE) != null)
					{
						var offset = 0;
						// For angle 270 with direction 2, the underline moves up by the
						// direction-aware text height.
						if (angle == 270 && direction == 2)
						{
							offset = -ByteCodeHelper.d2i(GetTextBounds(text, fittedFont, fontRenderContext, direction).getHeight());
						}
						DrawUnderline(text, fittedFont, fontRenderContext, x, y + offset, direction);
					}
					if (attributes.get(TextAttribute.STRIKETHROUGH) != null)
					{
						DrawStrikethrough(text, fittedFont, fontRenderContext, x, y, direction);
					}
				}
				if (direction != 0)
				{
					DrawRotatedChars(text, fittedFont, x, y, direction);
				}
				else
				{
					var iterator = attributedString.getIterator();
					// A single attribute means only FONT was added, so the plain-string path below
					// can run; otherwise the attributed iterator draws the decorations.
					if (iterator.getAttributes().size() != 1)
					{
						graphics.drawString(attributedString.getIterator(), x, y);
					}
					else
					{
						var transform = graphics.getTransform();
						try
						{
							// Divides the X scale out of graphics and multiplies it into the font
							// size and the coordinates, so the glyphs are laid out at device size.
							// At scale 0.1, a size-120 font is drawn at size 12 at (0.1x, 0.1y).
							// Rotated text and non-positive scales use 1.
							var scale = (float)transform.getScaleX();
							if (scale <= 0f || angle != 0)
							{
								scale = 1f;
							}
							graphics.scale(1f / scale, 1f / scale);
							var scaledFont = fittedFont.deriveFont(fittedFont.getSize2D() * scale);
							graphics.setFont(scaledFont);
							graphics.drawString(text, x * scale, y * scale);
						}
						finally
						{
							graphics.setTransform(transform);
						}
					}
				}
			}
			catch (System.Exception value)
			{
				// Java exceptions are printed and swallowed; anything that maps to none of them is
				// rethrown.
				var ex = ByteCodeHelper.MapException<java.lang.Exception>(value, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				ViewerUtils.printStackTrace(ex);
			}
			graphics.rotate(angle / 180f * 3.1415926535897931, startX, startY);
		}

		/// <summary>
		/// Draws unrotated text with drawPaint, fitting the font when width is positive. There is
		/// no symbol fallback and no small-size skip, and the font stays set on graphics
		/// afterwards.
		/// </summary>
		public virtual void DrawStringAt(string text, float x, float y, float width)
		{
			var styledFont = (StyledFont)fonts.get(fontIndex);
			var font = styledFont.getFont();
			if (fontScaling && width > 0f)
			{
				font = FitFont(font, text, width, graphics.getFontRenderContext(), 0, 0, 0, x);
			}
			graphics.setFont(font);
			graphics.setPaint(drawPaint);
			graphics.drawString(text, x, y);
		}

		public virtual void drawLine(int x1, int y1, int x2, int y2)
		{
			// Adding 1 to the end point gives horizontal and vertical lines bounds with area, so
			// the clip test can still succeed.
			var line = new Line2D.Double(x1, y1, x2 + 1, y2 + 1);
			if (!graphics.getClip().intersects(line.getBounds2D()))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			graphics.drawLine(x1, y1, x2, y2);
		}

		public virtual void DrawPie(int x1, int y1, int x2, int y2, int style, int width)
		{
			var line = new Line2D.Double(x1, y1, x2 + 1, y2 + 1);
			if (!graphics.getClip().intersects(line.getBounds2D()))
			{
				return;
			}
			if (style <= 0)
			{
				return;
			}
			ApplyLineStyle(style, width, false);
			graphics.setPaint(drawPaint);
			graphics.drawLine(x1, y1, x2, y2);
			if (style == 2)
			{
				if (width == 0)
				{
					width = 1;
				}
				if (y1 == y2)
				{
					graphics.drawLine(x1, y1 + 2 * width, x2, y2 + 2 * width);
				}
				else
				{
					graphics.drawLine(x1 + 2 * width, y1, x2 + 2 * width, y2);
				}
			}
			graphics.setStroke(defaultStroke);
		}

		public virtual void drawRect(int x, int y, int width, int height)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			graphics.drawRect(x, y, width, height);
		}

		public virtual void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			// The OR is positive only when neither value is negative and at least one is nonzero;
			// otherwise a plain rectangle is drawn.
			if ((arcWidth | arcHeight) > 0)
			{
				graphics.drawRoundRect(x, y, width, height, arcWidth, arcHeight);
			}
			else
			{
				graphics.drawRect(x, y, width, height);
			}
		}

		public virtual void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			graphics.setPaint(fillPaint);
			graphics.fillRoundRect(x, y, width, height, arcWidth, arcHeight);
		}

		/// <summary>
		/// Draws a bordered box from currentAdornment: first the fill, then either a rounded
		/// outline in topStyle when any ellipse size is nonzero, or a separate line for each side.
		/// Nothing is drawn when no adornment is selected, and the border is skipped when drawPaint
		/// is invisible.
		/// </summary>
		public virtual void SetBounds(int x, int y, int width, int height)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height) + 1))
			{
				return;
			}
			if (currentAdornment == null)
			{
				return;
			}
			var ellipseWidth = currentAdornment.ellipseWidth;
			var ellipseHeight = currentAdornment.ellipseHeight;
			var lineWidth = currentAdornment.lineWidth;
			var outline = new RoundRectangle2D.Float(x, y, width, height, ellipseWidth, ellipseHeight);
			if (IsVisible(fillPaint))
			{
				graphics.setPaint(fillPaint);
				graphics.fill(outline);
			}
			if (!IsVisible(drawPaint))
			{
				return;
			}
			if ((ellipseWidth | ellipseHeight) != 0)
			{
				if (currentAdornment.topStyle != 0)
				{
					graphics.setPaint(drawPaint);
					ApplyLineStyle(currentAdornment.topStyle, lineWidth, true);
					graphics.draw(outline);
					if (currentAdornment.topStyle == 2)
					{
						// Double style draws a second outline 2·lineWidth outside on every side;
						// lineWidth 2 grows it by 4 on each side and enlarges the arcs by 8. The
						// shadow then follows this outer shape.
						outline = new RoundRectangle2D.Float(x - 2 * lineWidth, y - 2 * lineWidth, width + 4 * lineWidth, height + 4 * lineWidth, ellipseWidth + 4 * lineWidth,
							ellipseHeight + 4 * lineWidth);
						graphics.draw(outline);
					}
				}
				if (currentAdornment.shadow != 0)
				{
					DrawShadow(outline, lineWidth);
				}
				graphics.setStroke(defaultStroke);
				return;
			}
			var left = x;
			var right = x + width;
			var top = y;
			var bottom = y + height;
			var outerLeft = left;
			var outerRight = right;
			var outerTop = top;
			var outerBottom = bottom;
			// Each side with style 2 pushes that side's outer edge out by 2·lineWidth. The outer
			// box is used for the shadow and for the second lines.
			if (currentAdornment.topStyle == 2)
			{
				outerTop -= 2 * lineWidth;
			}
			if (currentAdornment.rightStyle == 2)
			{
				outerRight += 2 * lineWidth;
			}
			if (currentAdornment.bottomStyle == 2)
			{
				outerBottom += 2 * lineWidth;
			}
			if (currentAdornment.leftStyle == 2)
			{
				outerLeft -= 2 * lineWidth;
			}
			if (currentAdornment.shadow != 0)
			{
				DrawShadow(new RoundRectangle2D.Float(outerLeft, outerTop, outerRight - outerLeft, outerBottom - outerTop, 0f, 0f), lineWidth);
			}
			graphics.setPaint(drawPaint);
			// When all four sides share one nonzero style, two rectangles replace the separate
			// lines. The outer one is drawn only when the top edge moved, which then means every
			// side moved.
			if (currentAdornment.topStyle != 0 && currentAdornment.topStyle == currentAdornment.rightStyle && currentAdornment.topStyle == currentAdornment.leftStyle && currentAdornment.topStyle == currentAdornment.bottomStyle)
			{
				ApplyLineStyle(currentAdornment.topStyle, lineWidth, true);
				graphics.drawRect(left, top, right - left, bottom - top);
				if (top != outerTop)
				{
					graphics.drawRect(outerLeft, outerTop, outerRight - outerLeft, outerBottom - outerTop);
				}
			}
			else
			{
				// Each side uses its own stroke. The outer lines run between the corners of the
				// outer box, so double sides meet.
				if (currentAdornment.topStyle != 0)
				{
					ApplyLineStyle(currentAdornment.topStyle, lineWidth, true);
					graphics.drawLine(left, top, right, top);
					if (top != outerTop)
					{
						graphics.drawLine(outerLeft, outerTop, outerRight, outerTop);
					}
				}
				if (currentAdornment.rightStyle != 0)
				{
					ApplyLineStyle(currentAdornment.rightStyle, lineWidth, true);
					graphics.drawLine(right, top, right, bottom);
					if (right != outerRight)
					{
						graphics.drawLine(outerRight, outerTop, outerRight, outerBottom);
					}
				}
				if (currentAdornment.bottomStyle != 0)
				{
					ApplyLineStyle(currentAdornment.bottomStyle, lineWidth, true);
					graphics.drawLine(left, bottom, right, bottom);
					if (bottom != outerBottom)
					{
						graphics.drawLine(outerLeft, outerBottom, outerRight, outerBottom);
					}
				}
				if (currentAdornment.leftStyle != 0)
				{
					ApplyLineStyle(currentAdornment.leftStyle, lineWidth, true);
					graphics.drawLine(left, top, left, bottom);
					if (left != outerLeft)
					{
						graphics.drawLine(outerLeft, outerTop, outerLeft, outerBottom);
					}
				}
			}
			graphics.setStroke(defaultStroke);
		}

		public virtual void fillRect(int x, int y, int width, int height)
		{
			DrawBox(x, y, width, height, false);
		}

		/// <summary>
		/// Decodes the bytes and draws the image into the box. The device scale is
		/// sqrt(determinant), or 1 for a negative determinant. Above one million device pixels, or
		/// when the OS code is 2 and fast scaling is on, the image is drawn directly and graphics
		/// scales it. Otherwise the image is prescaled to device size and drawn with the scale
		/// divided out; a 200x100 box at scale 0.5 becomes a 100x50 bitmap.
		/// </summary>
		public virtual void DrawImage(byte[] data, int x, int y, int width, int height, int sourceWidth, int sourceHeight)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			var bufferedImage = ReadImage(data);
			if (bufferedImage == null)
			{
				return;
			}
			try
			{
				var transform = graphics.getTransform();
				var determinant = transform.getDeterminant();
				double scale = 1f;
				if (determinant >= 0f)
				{
					scale = java.lang.Math.sqrt(determinant);
				}
				var scaledWidth = ByteCodeHelper.d2i(width * scale);
				var scaledHeight = ByteCodeHelper.d2i(height * scale);
				if (scaledWidth * scaledHeight > 1000000 || (ViewerUtils.getOperatingSystem() == 2 && fastImageScaling))
				{
					graphics.drawImage(bufferedImage, x, y, width, height, null);
					return;
				}
				if (scaledWidth > 0 && scaledHeight > 0)
				{
					try
					{
						graphics.scale(1f / scale, 1f / scale);
						graphics.drawImage(
							ScaleImage(bufferedImage, scaledWidth, scaledHeight, RenderingHints.VALUE_INTERPOLATION_BILINEAR, true),
							ByteCodeHelper.d2i(x * scale),
							ByteCodeHelper.d2i(y * scale), null);
					}
					finally
					{
						// Restores the transform even if scaling or drawing throws.
						graphics.setTransform(transform);
					}
				}
			}
			catch (System.Exception value)
			{
				var ex = ByteCodeHelper.MapException<System.Exception>(value, ByteCodeHelper.MapFlags.None);
				ViewerUtils.printStackTrace(ex);
			}
		}

		public virtual void drawPolygon(Polygon polygon)
		{
			if (!graphics.getClip().intersects(polygon.getBounds2D()))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			graphics.drawPolygon(polygon);
		}

		public virtual void fillPolygon(Polygon polygon)
		{
			if (!graphics.getClip().intersects(polygon.getBounds2D()))
			{
				return;
			}
			// Fully transparent color fills are skipped, as in the other fill methods.
			if (IsVisible(fillPaint))
			{
				graphics.setPaint(fillPaint);
				graphics.fillPolygon(polygon);
			}
		}

		public virtual void drawOval(int x, int y, int width, int height)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			graphics.drawOval(x, y, width, height);
		}

		public virtual void fillOval(int x, int y, int width, int height)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			if (IsVisible(fillPaint))
			{
				graphics.setPaint(fillPaint);
				graphics.fillOval(x, y, width, height);
			}
		}

		public virtual void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			graphics.setPaint(drawPaint);
			graphics.drawArc(x, y, width, height, startAngle, arcAngle);
		}

		public virtual void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (!graphics.getClip().intersects(x, y, java.lang.Math.abs(width) + 1, java.lang.Math.abs(height + 1)))
			{
				return;
			}
			if (IsVisible(fillPaint))
			{
				graphics.setPaint(fillPaint);
				graphics.fillArc(x, y, width, height, startAngle, arcAngle);
			}
		}

		/// <summary>
		/// Stores the clip scaled by the current zoom, but only while recording; RenderShadow does
		/// the same.
		/// </summary>
		public virtual void RenderOutline(PageClip clip)
		{
			if (recording)
			{
				scaledItems.add(clip.Scale(zoom));
			}
		}

		public virtual void RenderShadow(PageClip clip)
		{
			if (recording)
			{
				scaledItems.add(clip.Scale(zoom));
			}
		}

		/// <summary>
		/// Stops recording, so the font, adornment and item calls are ignored until RestoreState.
		/// </summary>
		public virtual void SaveState()
		{
			recording = false;
		}

		/// <summary>
		/// Clears every recorded list and resumes recording. The two item lists are cleared under
		/// their own locks because GetPendingItems and GetScaledItems hand them out. fontIndex and
		/// currentAdornment are not reset.
		/// </summary>
		public virtual void RestoreState()
		{
			auxiliary.clear();
			fonts.clear();
			lock (scaledItems)
			{
				scaledItems.clear();
			}
			lock (items)
			{
				items.clear();
			}
			adornments.clear();
			recording = true;
		}

		/// <summary>
		/// Makes a child copy of the current graphics with a default BasicStroke, stores it under
		/// key and makes it current. Changes to it leave the parent unchanged. dispose later
		/// returns to key 0, not to the previously current key.
		/// </summary>
		public virtual void SetRenderQuality(int key)
		{
			graphics = (Graphics2D)graphics.create();
			graphics.setStroke(new BasicStroke());
			currentKey = new Integer(key);
			graphicsByKey.put(currentKey, graphics);
		}

		/// <summary>
		/// When the current key is 0, this disposes and removes the root graphics, and
		/// SetInterpolation(0) then leaves graphics null.
		/// </summary>
		public virtual void dispose()
		{
			graphics.dispose();
			graphicsByKey.remove(currentKey);
			SetInterpolation(0);
		}

		public virtual void transform(AffineTransform transform)
		{
			graphics.transform(transform);
		}

		/// <summary>
		/// preConcatenate makes user points pass through the given transform first and then the
		/// base, so callers work relative to the BeginPaint space. The argument is changed in
		/// place.
		/// </summary>
		public virtual void setTransform(AffineTransform transform)
		{
			transform.preConcatenate(baseTransform);
			graphics.setTransform(transform);
		}

		/// <summary>
		/// Intersects the shape with the base clip mapped into the current user space, so the clip
		/// never reaches beyond the area saved at ApplyScale. If the current transform cannot be
		/// inverted, the error is printed and the shape is used as given.
		/// </summary>
		public virtual void setClip(Shape shape)
		{
			var clip = shape;
			try
			{
				var baseShape = baseTransform.createTransformedShape(baseClip);
				var localShape = graphics.getTransform().createInverse().createTransformedShape(baseShape);
				var area = new Area(localShape);
				area.intersect(new Area(clip));
				clip = area;
			}
			catch (System.Exception value)
			{
				var ex = ByteCodeHelper.MapException<java.lang.Exception>(value, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				ViewerUtils.printStackTrace(ex);
			}
			graphics.setClip(clip);
		}

		public virtual void draw(Shape shape)
		{
			graphics.setPaint(drawPaint);
			graphics.draw(shape);
		}

		/// <summary>
		/// Unlike the fill helpers above, this fills even when fillPaint is fully transparent.
		/// </summary>
		public virtual void fill(Shape shape)
		{
			graphics.setPaint(fillPaint);
			graphics.fill(shape);
		}

		public virtual void setStroke(Stroke stroke)
		{
			graphics.setStroke(stroke);
		}

		public virtual void setComposite(Composite comp)
		{
			graphics.setComposite(comp);
		}

		/// <summary>
		/// Radian constants for the quarter and half turns in DrawRotatedChars.
		/// </summary>
		static Graphics2DRenderer()
		{
			quarterTurn = java.lang.Math.toRadians(90.0);
			halfTurn = java.lang.Math.toRadians(180.0);
		}

		/// <summary>
		/// The current drawing target, swapped by SetRenderQuality, SetInterpolation and dispose.
		/// </summary>
		private Graphics2D graphics;

		/// <summary>
		/// Key of graphics in graphicsByKey; 0 is the root set by BeginPaint.
		/// </summary>
		private Integer currentKey;

		/// <summary>
		/// While false, the recording methods ignore their arguments.
		/// </summary>
		private bool recording;

		/// <summary>
		/// Transform right after the last ApplyScale; setTransform, setClip and MeasureText work
		/// relative to it.
		/// </summary>
		private AffineTransform baseTransform;

		private Stroke defaultStroke;

		/// <summary>
		/// Clip in user space at the last ApplyScale, which ResetState restores.
		/// </summary>
		private Shape baseClip;

		private bool transparencyEnabled;

		/// <summary>
		/// Maps Integer keys to graphics copies; the Integer values compare by value.
		/// </summary>
		private Hashtable graphicsByKey;

		/// <summary>
		/// StyledFont entries in the order they were recorded, indexed by fontIndex.
		/// </summary>
		private ArrayList fonts;

		private ArrayList auxiliary;

		private ArrayList adornments;

		private ArrayList items;

		private ArrayList scaledItems;

		private float zoom;

		/// <summary>
		/// Fill paint already passed through ResolvePaint.
		/// </summary>
		private Paint fillPaint;

		/// <summary>
		/// Stroke and text paint already passed through ResolvePaint; DrawShadow needs it to be a
		/// Color.
		/// </summary>
		private Paint drawPaint;

		private Adornment currentAdornment;

		private int fontIndex;

		private int layoutCode;

		private bool fontScaling;

		/// <summary>
		/// Ratio set by DrawTextEx fitting and used once by the next MeasureText.
		/// </summary>
		private float fontScaleFactor;

		/// <summary>
		/// Together with OS code 2, makes DrawImage skip prescaling.
		/// </summary>
		private bool fastImageScaling;

		internal static double quarterTurn;

		internal static double halfTurn;
	}
}
