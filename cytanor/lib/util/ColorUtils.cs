/*
 * Converts between java.awt Color objects and a packed int format with red in bits 0–7, green in
 * 8–15, blue in 16–23 and 255 minus alpha in the top byte. It also blends translucent colours and
 * paints over a background so they draw opaque. The int overloads pass through toJavaColor and
 * toCcColor. It builds checkerboard and stripe texture paints, caching one default checkerboard,
 * and keeps a fixed palette plus a 14-slot user palette shared by all callers.
 */
using java.lang;
using java.awt;
using java.awt.image;

namespace cytanor.lib.util
{
	public class ColorUtils : Object
	{
		/// <summary>
		/// The shift and complement give alpha as 255 minus the top byte, and the 256 adjustment
		/// fixes negative results. Top byte 0x00 gives ~0 = -1, so 255, and top byte 0xFF gives
		/// ~(-1) = 0.
		/// </summary>
		public static int getAlpha(int color)
		{
			int num = color >> 24 ^ -1;
			if (num < 0)
			{
				num = 256 + num;
			}
			return num;
		}

		public static int getBlue(int color)
		{
			return (color & 16711680) >> 16;
		}

		/// <summary>
		/// Draws a 20x20 tile of four 10x10 squares, with c1 top-left and bottom-right and c2 on
		/// the other two, which TexturePaint scales to r and repeats. The image has no alpha
		/// channel, so the tile is always opaque.
		/// </summary>
		public static TexturePaint getCheckesPaint(Rectangle r, Color c1, Color c2)
		{
			BufferedImage bufferedImage = new BufferedImage(20, 20, BufferedImage.TYPE_INT_RGB);
			Graphics2D graphics2D = bufferedImage.createGraphics();
			graphics2D.setColor(c1);
			graphics2D.fillRect(0, 0, 10, 10);
			graphics2D.fillRect(10, 10, 10, 10);
			graphics2D.setColor(c2);
			graphics2D.fillRect(0, 10, 10, 10);
			graphics2D.fillRect(10, 0, 10, 10);
			return new TexturePaint(bufferedImage, r);
		}

		public static int getGreen(int color)
		{
			return (color & 65280) >> 8;
		}

		public static Color getOpaqueColor(Color backColor, Color currentColor)
		{
			if (backColor == null)
			{
				backColor = new Color(255, 255, 255);
			}
			// Returns null rather than the background when there is nothing to draw, and both
			// callers in this class handle that null.
			if (currentColor == null || currentColor.getAlpha() == 0)
			{
				return null;
			}
			// Source-over blend: each channel is back*(1-a) + current*a with a = alpha/255, and
			// each product is truncated separately. The result is fully opaque, and an opaque
			// currentColor comes back with its own RGB.
			float num = (float)(currentColor.getAlpha() / 255f);
			return new Color((int)((float)(backColor.getRed() * (float)(1f - num))) + (int)((float)(currentColor.getRed() * num)), (int)((float)(backColor.getGreen() * (float)(1f - num))) + (int)((float)(currentColor.getGreen() * num)), (int)((float)(backColor.getBlue() * (float)(1f - num))) + (int)((float)(currentColor.getBlue() * num)));
		}

		public static int getRed(int color)
		{
			return color & 255;
		}

		public static int toCcColor(Color color)
		{
			if (color == null)
			{
				// -1 has top byte 0xFF, which getAlpha reads as 0, so toJavaColor turns it back
				// into null.
				return -1;
			}
			int rGB = color.getRGB();
			// Inverts Java's alpha into the top byte and swaps the red and blue bytes, leaving
			// green in place. Opaque Java red 0xFFFF0000 becomes 0x000000FF.
			return (rGB ^ -1) & -16777216 | ((rGB & 255) << 16) + (rGB & 65280) + ((rGB & 16711680) >> 16);
		}

		public static Color toJavaColor(int abgr)
		{
			if (ColorUtils.getAlpha(abgr) == 0)
			{
				return null;
			}
			return new Color((abgr ^ -1) & -16777216 | (abgr & 255) << 16 | (abgr & 65280) | (abgr & 16711680) >> 16, true);
		}

		public ColorUtils()
		{
		}

		public static int getLumiosity(Color color)
		{
			// Weighted channel sum truncated to int, so white gives about 255.2, which becomes
			// 255.
			return (int)(0.2999 * (double)((double)color.getRed()) + 0.587 * (double)((double)color.getGreen()) + 0.114 * (double)((double)color.getBlue()));
		}

		public static int getColorDistance(Color c1, Color c2)
		{
			int num = c1.getRed() - c2.getRed();
			int num2 = c1.getGreen() - c2.getGreen();
			int num3 = c1.getBlue() - c2.getBlue();
			// Euclidean RGB distance, ignoring alpha and truncated; black to white is about 441.7,
			// so 441.
			return (int)(Math.sqrt((double)((double)(num * num + num3 * num3 + num2 * num2))));
		}

		public static Color addTransparency(Color color, int transparency)
		{
			// transparency is used as alpha, so 0 is invisible and 255 opaque, and the Color
			// constructor rejects values outside 0–255.
			return new Color(color.getRed(), color.getGreen(), color.getBlue(), transparency);
		}

		public static Color getInvertedColor(Color color)
		{
			return new Color(255 - color.getRed(), 255 - color.getGreen(), 255 - color.getBlue(), color.getAlpha());
		}

		public static TexturePaint getDefaultCheckesPaint(Rectangle r)
		{
			// Built once and shared, so the rectangle from the first call fixes the anchor and
			// later r values are ignored.
			if (ColorUtils.checkesPaint == null)
			{
				ColorUtils.checkesPaint = ColorUtils.getCheckesPaint(r, Color.DARK_GRAY, Color.GRAY);
			}
			return ColorUtils.checkesPaint;
		}

		public static TexturePaint getStripesPaint(Rectangle r, Color c1, Color c2)
		{
			BufferedImage bufferedImage = new BufferedImage(20, 20, BufferedImage.TYPE_INT_RGB);
			Graphics2D graphics2D = bufferedImage.createGraphics();
			graphics2D.setColor(c1);
			graphics2D.fillRect(0, 0, 20, 20);
			graphics2D.setColor(c2);
			// c2 ends up wherever (x+y) mod 20 is below 10, covering this corner triangle and the
			// band between x+y=20 and x+y=30, so tiles join into continuous diagonal stripes.
			graphics2D.fillPolygon(new Polygon(new int[]
			{
				0,
				10,
				0
			}, new int[]
			{
				0,
				0,
				10
			}, 3));
			graphics2D.fillPolygon(new Polygon(new int[]
			{
				20,
				20,
				10,
				0
			}, new int[]
			{
				0,
				10,
				20,
				20
			}, 4));
			return new TexturePaint(bufferedImage, r);
		}

		public static Color[] getDefaultPalette()
		{
			return ColorUtils.defaultPalette;
		}

		public static Color[] getUserPalette()
		{
			return ColorUtils.userColors;
		}

		public static void addUserColor(Color c)
		{
			// Null or transparent colours are ignored, as are colours already in either palette,
			// since Color.equals compares the packed ARGB value.
			if (c == null || c.getAlpha() == 0)
			{
				return;
			}
			for (int i = 0; i < ColorUtils.defaultPalette.Length; i++)
			{
				if (c.equals(ColorUtils.defaultPalette[i]))
				{
					return;
				}
			}
			for (int i = 0; i < ColorUtils.userColors.Length; i++)
			{
				if (c.equals(ColorUtils.userColors[i]))
				{
					return;
				}
			}
			for (int i = 0; i < ColorUtils.userColors.Length; i++)
			{
				if (ColorUtils.userColors[i] == null)
				{
					ColorUtils.userColors[i] = c;
					return;
				}
			}
			// When all 14 slots are full, userColorHintPos cycles 0..13 and each new colour
			// overwrites that slot, so the earliest additions are replaced first.
			ColorUtils.userColors[ColorUtils.userColorHintPos] = c;
			ColorUtils.userColorHintPos++;
			if (ColorUtils.userColorHintPos == ColorUtils.userColors.Length)
			{
				ColorUtils.userColorHintPos = 0;
			}
		}

		public static int getShadowColor(int color)
		{
			// Keeps the RGB of a packed colour and sets alpha 127, which is stored as top byte
			// 128.
			return ColorUtils.toCcColor(new Color(ColorUtils.getRed(color), ColorUtils.getGreen(color), ColorUtils.getBlue(color), 127));
		}

		public static int getOpaqueColor(int backColor, int currentColor)
		{
			Color javaColor = ColorUtils.toJavaColor(backColor);
			Color javaColor2 = ColorUtils.toJavaColor(currentColor);
			// A transparent background becomes white inside getOpaqueColor, and a transparent
			// current colour yields null, which comes back as -1.
			return ColorUtils.toCcColor(ColorUtils.getOpaqueColor(javaColor, javaColor2));
		}

		public static Paint getOpaquePaint(Color backColor, Paint p)
		{
			int transparency = p.getTransparency();
			// 1 and 2 are Transparency.OPAQUE and BITMASK, so only translucent Color and
			// GradientPaint are blended, and any other paint is returned unchanged.
			if (transparency != 1 && transparency != 2)
			{
				if (p is Color)
				{
					Color currentColor = (Color)p;
					return ColorUtils.getOpaqueColor(backColor, currentColor);
				}
				if (p is GradientPaint)
				{
					GradientPaint gradientPaint = (GradientPaint)p;
					Color opaqueColor = ColorUtils.getOpaqueColor(backColor, gradientPaint.getColor1());
					if (opaqueColor == null || opaqueColor.getAlpha() == 0)
					{
						opaqueColor = Color.WHITE;
					}
					Color opaqueColor2 = ColorUtils.getOpaqueColor(backColor, gradientPaint.getColor2());
					if (opaqueColor2 == null || opaqueColor2.getAlpha() == 0)
					{
						opaqueColor2 = Color.WHITE;
					}
					return new GradientPaint(gradientPaint.getPoint1(), opaqueColor, gradientPaint.getPoint2(), opaqueColor2);
				}
			}
			return p;
		}

		public static int getRgbColorVal(int argbColorVal)
		{
			return argbColorVal & 16777215;
		}

		public static int setMinTransparenceLevel(int abgr, float alpha)
		{
			int alpha2 = ColorUtils.getAlpha(abgr);
			// alpha is a 0–1 fraction turned into a 0–255 cap, and opacity is only ever lowered.
			// With 0.5 the cap is 127: an opaque colour gets top byte 128, while one with alpha
			// 100 is returned unchanged.
			int num = (int)((float)(255f * (float)alpha));
			if (num < alpha2)
			{
				abgr = ((abgr & 16777215) | ((num ^ -1) << 24));
			}
			return abgr;
		}

		static ColorUtils()
		{
		}

		private static TexturePaint checkesPaint = null;

		private static Color[] defaultPalette = new Color[]
		{
			Color.black,
			Color.blue,
			Color.cyan,
			Color.darkGray,
			Color.gray,
			Color.green,
			Color.lightGray,
			Color.magenta,
			Color.orange,
			Color.pink,
			Color.red,
			Color.white,
			Color.yellow,
			new Color(200, 70, 100)
		};

		private static Color[] userColors = new Color[14];

		/// <summary>
		/// Next slot to overwrite, which only advances once userColors is full.
		/// </summary>
		private static int userColorHintPos = 0;
	}
}
