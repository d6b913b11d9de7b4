using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.font.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.pdf.font {
    [Serializable]
    [SourceFile("SourceFile")]
    public class PdfFontMetrics : FontMetrics
    {
		/**
		 * This FontMetric handles all fonts, which are build in PDF for standard font encoding
		 */
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int ascent;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int descent;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int leading;
		private PdfAsianFontEncoding encoding;

		/// <summary>
		/// Constructor in pdf metric
		/// </summary>
		/// <param name="fontMetricA"></param>
		/// <param name="name"></param>
		/// <param name="style"></param>
		/// <param name="size"></param>
		[LineNumberTable(new byte[] { 
        159, 136, 130, 109, 104, 124, 124, 124
        })]

		public PdfFontMetrics(PdfAsianFontEncoding fontMetricA, string name, int style, int size)
          : base(name, style, size)
		{
			this.encoding = fontMetricA;
			// Metrics are given per 1000 units of font size and are rounded to the nearest whole
			// unit: an ascent of 718 at size 12 gives (8616 + 500) / 1000 = 9.
			this.ascent = (fontMetricA.getAscent() * size + 500) / 1000;
			// The leading field is filled from the cap height, so getLeading returns the scaled
			// cap height.
			this.leading = (fontMetricA.GetCapHeight() * size + 500) / 1000;
			// Rounding uses integer division after adding 500, so for a negative descent the
			// result rounds toward zero rather than to the nearest value.
			this.descent = (fontMetricA.getDescent() * size + 500) / 1000;
		}

		/// <summary>
		/// Returns the width of the char.
		/// </summary>
		/// <param name="i"></param>
		/// <returns> The width of the char </returns>
		[LineNumberTable(36)]
		public sealed override int GetCharWidth(int i) => (this.encoding.GetGlyphWidth(i) * this.GetSize() + 500) / 1000;

		/// <summary>
		/// Returns the ascent of the font.
		/// </summary>
		/// <returns> The ascent of the font </returns>
		[LineNumberTable(42)]
		public sealed override int getAscent() => this.ascent;

		/// <summary>
		/// Returns the descent of the font.
		/// </summary>
		/// <returns> The descent of the font </returns>
		[LineNumberTable(48)]
		public sealed override int getDescent() => this.descent;

		/// <summary>
		/// Returns the leading of the font.
		/// </summary>
		/// <returns> The leading of the font </returns>
		[LineNumberTable(54)]
		public sealed override int getLeading() => this.leading;

		/// <summary>
		/// Does not measure the string and always returns 0.
		/// </summary>
		/// <param name="str"></param>
		/// <returns> 0 </returns>
		[LineNumberTable(62)]
		public override int GetStringWidth(string str) => 0;

		[HideFromJava]
		protected PdfFontMetrics(
		  SerializationInfo info,
		  StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
