/*
 * Builds a PDF type 2 (exponential interpolation) function that goes from one AWT color to another
 * over the domain 0 to 1. FunctionBase writes the type and the domain, and this class then appends
 * /N 1 and the /C0 and /C1 endpoint colors.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class ColorRampFunction : FunctionBase
	{
		private global::java.awt.Color[] colors;

		[LineNumberTable(new byte[] { 159, 137, 98, 117, 117 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorRampFunction(PdfContext context, global::java.awt.Color c1, global::java.awt.Color c2)
			: base(context, 2, 0f, 1f)
		{
			// There are exactly two endpoints, so WriteBody emits only /C0 and /C1.
			colors = new global::java.awt.Color[2] { c1, c2 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 104, 108, 112, 127, 12, 124, 105,
			124, 105, 124, 105, 233, 56, 234, 74
		})]
		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			ms.writeASCII("/N 1\n");
			for (int i = 0; i < colors.Length; i++)
			{
				ms.writeASCII(new global::java.lang.StringBuilder().append(" /C").append(i).append(" [").toString());
				// Each 0 to 255 channel is scaled into 0..1, so green 128 becomes 128/255 ≈ 0.502.
				// The bytes 32, 93 and 10 are a space, ']' and a newline.
				ms.writeFloatAsString(colors[i].getRed() / 255f);
				ms.write(32);
				ms.writeFloatAsString(colors[i].getGreen() / 255f);
				ms.write(32);
				ms.writeFloatAsString(colors[i].getBlue() / 255f);
				ms.write(93);
				ms.write(10);
			}
		}
	}
}
