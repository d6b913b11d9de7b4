/*
 * Static helpers that turn layout values into attribute text: packed colours are blended or
 * printed as "#" hex, twip and scaled lengths are converted and suffixed with "cm" or "pt",
 * transforms become "matrix(...)" strings, and names are quoted when needed. Most numeric
 * formatters go through RoundToThousandths and FormatNumber, so the value is rounded to three
 * decimals before String.valueOf prints it. Colour ints keep red in the low byte, green in the
 * next, blue in bits 16 to 23, and the top byte is read as transparency rather than opacity.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od
{
	public sealed class OdFormatter : Object
	{
		/// <summary>
		/// Composites i2 over i1: the result opacity is opacity2 + opacity1 × (1 − opacity2), and
		/// each channel is the opacity-weighted mix divided by that value. A value of -1 on either
		/// side counts as absent, and the other colour is returned unchanged. Example: i1 opaque
		/// (top byte 0) with red 200 and i2 at opacity 0.5 with red 100 give combined 1 and red (50
		/// + 100) / 1 = 150.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 67, 162, 101, 131, 101, 163, 104,
			104, 112, 150, 107, 109, 142, 106, 108,
			173, 127, 3, 127, 3, 159, 3
		})]
		public static int BlendArgbColors(int i1, int i2)
		{
			if (i2 == -1)
			{
				return i1;
			}
			if (i1 == -1)
			{
				return i2;
			}
			float opacity1 = AlphaToOpacity(i1);
			float opacity2 = AlphaToOpacity(i2);
			float combined = opacity2 + opacity1 * (1f - opacity2);
			// The result is stored back as transparency, so a fully opaque blend gets a top byte
			// of 0.
			int alpha = Math.round((1f - combined) * 255f);
			// Each channel is masked out and shifted as an int before it is widened to float.
			float red1 = i1 & 255;
			float green1 = (i1 & 65280) >> 8;
			float blue1 = (i1 & 16711680) >> 16;
			int red2 = i2 & 255;
			int green2 = (i2 & 65280) >> 8;
			int blue2 = (i2 & 16711680) >> 16;
			int red = Math.round((red2 * opacity2 + red1 * opacity1 * (1f - opacity2)) / combined);
			int green = Math.round((green2 * opacity2 + green1 * opacity1 * (1f - opacity2)) / combined);
			int blue = Math.round((blue2 * opacity2 + blue1 * opacity1 * (1f - opacity2)) / combined);
			return red + (green << 8) + (blue << 16) + (alpha << 24);
		}

		/// <summary>
		/// Rounds through double to three decimals, e.g. 1.23456f becomes the float nearest 1.235.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(194)]
		public static float RoundFloatValue(float f)
		{
			return (float)RoundToThousandths(f);
		}
		
		/// <summary>
		/// Top byte 0 gives 1.0 (opaque) and top byte 255 gives 0.0, so an int packed by
		/// ColorToRgbInt counts as fully opaque.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 111, 106
		})]
		public static float AlphaToOpacity(int i)
		{
			// Inverting the bits and keeping the low byte turns top byte b into 255 − b, whatever
			// sign the arithmetic shift leaves.
			float opacity = ((i >> 24) ^ -1) & 255;
			return opacity / 255f;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(346)]
		public static float ConvertTwipsToCm(float f)
		{
			return (float)TwipsToCentimeters((double)f);
		}
		
		/// <summary>
		/// Math.rint rounds exact halves to the even neighbour; 1.23456 becomes 1234.56, then 1235,
		/// then 1.235.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(95)]
		public static double RoundToThousandths(double d)
		{
			return Math.rint(d * 1000.0) / 1000.0;
		}
		
		/// <summary>
		/// Java prints 2 as "2.0" and switches to E notation at 10^7 and above, so results are not
		/// always plain decimals.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(113)]
		public static string FormatNumber(double d)
		{
			return String.valueOf(RoundToThousandths(d));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(149)]
		public static string FormatCentimeterValue(double d)
		{
			return new StringBuilder().append(FormatNumber(d)).append("cm").toString();
		}
		
		/// <summary>
		/// Applies ToCentimeterScale before rounding, unlike FormatCentimeterValue, which expects
		/// centimetres already; 567 gives "15.0cm".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(176)]
		public static string FormatScaledCentimeters(double d)
		{
			return new StringBuilder().append(RoundToThousandths(ToCentimeterScale(d))).append("cm").toString();
		}

		/// <summary>
		/// 567 twips per centimetre, so 1134 twips give 2.0.
		/// </summary>
		[LineNumberTable(337)]
		public static double TwipsToCentimeters(double d)
		{
			return d / 567.0;
		}
		
		/// <summary>
		/// Multiplies by 15 before dividing by 567, so 37.8 gives 1.0.
		/// </summary>
		[LineNumberTable(355)]
		public static double ToCentimeterScale(double d)
		{
			return d * 15.0 / 567.0;
		}
		
		/// <summary>
		/// Multiplies by 15/20: 20 gives 15.0 and 4 gives 3.0.
		/// </summary>
		[LineNumberTable(418)]
		public static double ToPointScale(double d)
		{
			return d * 15.0 / 20.0;
		}
		
		/// <summary>
		/// Wraps the string in single quotes when it holds a space, apostrophe or period, and
		/// doubles each apostrophe inside it; other strings, including the empty string, come back
		/// unchanged. Example: "it's" becomes "'it''s'", while "A1" stays "A1".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 132, 66, 99, 113, 105, 189, 223,
			14, 227, 55, 234, 78, 100, 159, 9
		})]
		public static string QuoteIfNeeded(string str)
		{
			int num = 0;
			// Walks from the end so that inserting at j only moves characters that have already
			// been visited.
			for (int j = String.instancehelper_length(str) - 1; j >= 0; j += -1)
			{
				int num2 = String.instancehelper_charAt(str, j);
				int num3 = num2;
				if (num3 != 32)
				{
					if (num3 != 39)
					{
						if (num3 != 46)
						{
							continue;
						}
					}
					else
					{
						// Inserts a second apostrophe at j; the loop then moves to j − 1, so the
						// new character is never scanned again.
						str = new StringBuilder().append(String.instancehelper_substring(str, 0, j)).append('\'').append(String.instancehelper_substring(str, j)).toString();
					}
				}
				// Reached for space, apostrophe and period alike, because any other character
				// takes the continue above.
				num = 1;
			}
			if (num != 0)
			{
				return new StringBuilder().append("'").append(str).append("'").toString();
			}
			return str;
		}
		
		/// <summary>
		/// getMatrix fills the entries in AffineTransform order m00, m10, m01, m11, m02, m12. The
		/// four linear entries print as rounded plain numbers, and the two translations go through
		/// ToCentimeterScale with a "cm" suffix, so the identity gives "matrix(1.0 0.0 0.0 1.0
		/// 0.0cm 0.0cm)".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 126, 162, 103, 104, 104, 139, 101,
			101, 144, 105, 137, 174, 104, 237, 51,
			234, 80
		})]
		public static string FormatTransformMatrix(AffineTransform at)
		{
			StringBuilder stringBuilder = new StringBuilder();
			double[] array = new double[6];
			at.getMatrix(array);
			for (int i = 0; i < array.Length; i++)
			{
				double num = array[i];
				if (i < 4)
				{
					stringBuilder.append(FormatNumber(num));
				}
				else
				{
					if (num != 0.0)
					{
						num = ToCentimeterScale(num);
					}
					stringBuilder.append(FormatCentimeterValue(num));
				}
				// Puts a separator only between entries, never after the last one.
				if (i < array.Length - 1)
				{
					stringBuilder.append(" ");
				}
			}
			return new StringBuilder().append("matrix(").append(stringBuilder.toString()).append(")").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(104)]
		public static string FormatInt(int i)
		{
			return String.valueOf(i);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(140)]
		public static string FormatFloat(float f)
		{
			return FormatNumber(f);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(158)]
		public static string FormatCentimeterFloat(float f)
		{
			return FormatCentimeterValue(f);
		}
		
		/// <summary>
		/// Rounds in float through RoundFloatValue, so 1134 twips print as "2.0cm", the same output
		/// FormatTwipsWithUnit gives.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(167)]
		public static string FormatTwipsAsCentimeters(float f)
		{
			return new StringBuilder().append(RoundFloatValue(ConvertTwipsToCm(f))).append("cm").toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(185)]
		public static string FormatScaledCentimeterFloat(float f)
		{
			return FormatScaledCentimeters(f);
		}
		
		/// <summary>
		/// Scales to thousandths, rounds, then truncates toward zero, so 0.0125 gives "12" and
		/// 0.0019 gives "1".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(203)]
		public static string FormatThousandths(double d)
		{
			return String.valueOf(ByteCodeHelper.d2i(RoundToThousandths(d * 1000.0)));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 89, 66, 109, 159, 5
		})]
		public static string FormatPoints(float f)
		{
			// Whole values print without a fraction: 12f gives "12pt" and 12.5f gives "12.5pt".
			if (f == ByteCodeHelper.f2i(f))
			{
				return new StringBuilder().append(ByteCodeHelper.f2i(f)).append("pt").toString();
			}
			return new StringBuilder().append(f).append("pt").toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(224)]
		public static string FormatPercentInt(int i)
		{
			return new StringBuilder().append(String.valueOf(i)).append("%").toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(233)]
		public static string FormatPercentFloat(float f)
		{
			return new StringBuilder().append(String.valueOf(f)).append("%").toString();
		}

		/// <summary>
		/// Writes '#' and then the low, middle and bits-16-to-23 bytes through
		/// writeByteAsHexString, which matches ColorToRgbInt's layout; the top byte is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 82, 130, 105, 107, 236, 71, 104,
			105, 104, 104, 104
		})]
		public static string FormatHexColor(int i)
		{
			int num = i & 255;
			int num2 = (i & 65280) >> 8;
			int num3 = (i & 16711680) >> 16;
			MemoryStream memoryStream = new MemoryStream(7);
			memoryStream.writeByte(35);
			memoryStream.writeByteAsHexString(num);
			memoryStream.writeByteAsHexString(num2);
			memoryStream.writeByteAsHexString(num3);
			return memoryStream.toString();
		}
		
		/// <summary>
		/// Packs red into the low byte and blue into bits 16 to 23 and leaves the top byte 0, which
		/// AlphaToOpacity reads as opaque.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 76, 162, 104, 104, 104
		})]
		public static int ColorToRgbInt(Color c)
		{
			int blue = c.getBlue();
			int green = c.getGreen();
			int red = c.getRed();
			return red + (green << 8) + (blue << 16);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(427)]
		public static float ToPointScaleFloat(float f)
		{
			return (float)ToPointScale(f);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(445)]
		public static string FormatTwipsWithUnit(float f)
		{
			return new StringBuilder().append(OdFormatter.RoundFloatValue(OdFormatter.ConvertTwipsToCm(f))).append("cm").toString();
		}

		/// <summary>
		/// Divides by the same 15 that ToPointScale and ToCentimeterScale multiply by, so 15 gives
		/// 1.0.
		/// </summary>
		[LineNumberTable(454)]
		public static float ScaleFromFifteen(float f)
		{
			return (float)(f / 15f);
		}

		/// <summary>
		/// Every member is static, and the internal constructor keeps code outside the assembly
		/// from creating instances.
		/// </summary>
		internal OdFormatter()
		{
		}
	}
}
