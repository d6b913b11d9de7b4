/*
 * Writes PostScript fill colors and shadings into a memory buffer. WriteRgbColor reads red from
 * the low byte and blue from bits 16–23, so setColor swaps a color's channels before writing it.
 * WriteColor first blends any color that is not fully opaque against a background.
 * WriteAxialShading writes a linear RGB gradient pattern to the context's drawing buffer.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.postscript
{
	[SourceFile("SourceFile")]
	internal class PostScriptColorWriter : global::java.lang.Object
	{
		/// <summary>
		/// Last color given to setColor, unswapped and possibly null.
		/// </summary>
		private global::java.awt.Color currentColor;

		private MemoryStream stream;

		[LineNumberTable(new byte[]
		{
			159, 110, 98, 99, 110, 169, 106
		}), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static void WriteColor(MemoryStream ms, int background, int color)
		{
			int opaque = color;
			// Any alpha other than 255 is replaced by ColorUtils.getOpaqueColor(background,
			// color).
			if (ColorUtils.getAlpha(color) != 255)
			{
				opaque = ColorUtils.getOpaqueColor(background, color);
			}
			WriteRgbColor(ms, opaque);
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 162, 105, 107, 108, 127, 19
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static void WriteRgbColor(MemoryStream ms, int i)
		{
			// Example: i = 0x0000FF writes red 1.0, green 0.0 and blue 0.0; the top byte is
			// ignored.
			int red = i & 255;
			int green = (i >> 8) & 255;
			int blue = (i >> 16) & 255;
			PostScriptWriter2.WriteDoubleTriple(ms, red / 255.0, green / 255.0, blue / 255.0, " rg ");
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 98, 140, 113, 112, 110, 103, 233, 70,
			104, 100, 108, 105, 176
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setColor(global::java.awt.Color color)
		{
			currentColor = color;
			// A null or fully transparent color is stored but writes nothing. Otherwise (200, 100,
			// 50) becomes 0x3264C8, which WriteRgbColor reads back as red 200/255.
			if (color != null && color.getAlpha() != 0)
			{
				int blue = (color.getBlue() & 255) << 16;
				int green = (color.getGreen() & 255) << 8;
				int red = color.getRed() & 255;
				int swapped = blue | green | red;
				color = new global::java.awt.Color(swapped);
			}
			if (color != null && color.getAlpha() != 0)
			{
				int rgb = color.getRGB();
				WriteRgbColor(stream, rgb);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 233, 54, 236, 75, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PostScriptColorWriter(MemoryStream ms)
		{
			currentColor = global::java.awt.Color.BLACK;
			stream = ms;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 113, 113, 145, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetAverageColor(float[] farr1, float[] farr2)
		{
			// Channel-wise mean: [1,0,0] and [0,0,1] give (0.5, 0, 0.5), which the float Color
			// constructor takes as 0–1 values.
			float r = (farr1[0] + farr2[0]) / 2f;
			float g = (farr1[1] + farr2[1]) / 2f;
			float b = (farr1[2] + farr2[2]) / 2f;
			setColor(new global::java.awt.Color(r, g, b));
		}

		[LineNumberTable(71)]
		protected internal virtual global::java.awt.Color GetFillColor()
		{
			return currentColor;
		}

		/// <summary>
		/// (d1, d2) to (d3, d4) is the gradient axis, farr1 and farr2 give the RGB colors at its
		/// ends, and Extend continues them beyond both ends.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 101, 162, 110, 137, 108, 108, 108,
			108, 159, 76, 108, 108, 108, 108, 127, 60, 127,
			60, 108, 172, 172, 108, 108, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void WriteAxialShading(float[] farr1, float[] farr2, double d1, double d2, double d3, double d4, RenderContext context, bool b)
		{
			if (context == null)
			{
				return;
			}
			// The pattern is written only when GetLevel() is at least 3; otherwise nothing is emitted.
			if (context.GetLevel() >= 3)
			{
				MemoryStream ms = context.GetDrawingBuffer();
				ms.writeString("<< /PatternType 2\n");
				ms.writeString("   /Shading\n");
				ms.writeString("   << /ShadingType 2\n");
				ms.writeString("      /ColorSpace /DeviceRGB\n");
				ms.writeString((new global::java.lang.StringBuilder().append("      /Coords [").append(d1).append(" ").append(d2).append(" ").append(d3).append(" ")
					.append(d4)
					.append("]")
					.append("\n")).toString());
				ms.writeString("      /Function\n");
				ms.writeString("      << /FunctionType 2\n");
				ms.writeString("         /Domain [0 1]\n");
				ms.writeString("         /Range [0 1 0 1 0 1]\n");
				ms.writeString((new global::java.lang.StringBuilder().append("         /C0 [").append(farr1[0]).append(" ").append(farr1[1]).append(" ").append(farr1[2])
					.append("]")
					.append("\n")).toString());
				ms.writeString((new global::java.lang.StringBuilder().append("         /C1 [").append(farr2[0]).append(" ").append(farr2[1]).append(" ").append(farr2[2])
					.append("]")
					.append("\n")).toString());
				// A type 2 function with N 1 interpolates linearly from C0 to C1.
				ms.writeString("         /N 1\n");
				ms.writeString("      >>\n");
				ms.writeString("      /Extend [true true]\n");
				ms.writeString("   >>\n");
				ms.writeString(">>\n");
				ms.writeString("matrix makepattern setpattern\n");
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 66, 105
		}), Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static byte BlendChannel(int i, double factor)
		{
			// Moves the low byte toward 255 and truncates: 100 with factor 0.5 gives 177.5, so
			// 177. Factor 0 keeps the channel, and factor 1 gives 255.
			int channel = i & 255;
			return (byte)ByteCodeHelper.d2i(channel + (255 - channel) * factor);
		}
	}
}
