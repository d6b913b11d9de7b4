/*
 * Writes one Adornment's four sides as a SpreadsheetML border element. WriteBorder emits left,
 * right, top and bottom in that order. A side becomes an empty element when its style is 0, its
 * color is -1 or its width is at most 0; otherwise it gets a style name from GetBorderStyle and a
 * color child from WriteColor. HasBorder is a static pre-check on any Adornment, IsSameBorder
 * compares the held Adornment with another, and the outline level is kept apart and is only read
 * and set here.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.lang;

namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	internal class BorderWriter : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			233,
			56,
			232,
			73,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BorderWriter(Adornment adornment)
		{
			// The outline level starts at 0 and changes only through SetOutlineLevel.
			this.outlineLevel = 0;
			// IsSameBorder allows this to be null, but WriteBorder calls its getters without a
			// check, so writing needs a non-null Adornment.
			this.adornment = adornment;
		}

		[LineNumberTable(44)]
		public virtual int GetOutlineLevel()
		{
			return this.outlineLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			99,
			234,
			69,
			106,
			117,
			151,
			106,
			113,
			114,
			4,
			139,
			118,
			121,
			112,
			2,
			118,
			121,
			112,
			1,
			118,
			121,
			112,
			1,
			118,
			121,
			112,
			1,
			114,
			100,
			172,
			113,
			196,
			106,
			113,
			186
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal virtual void WriteBorder(XlsxWriter writer)
		{
			// The border element opened here is closed by the final EndElement. Its children come
			// in the left, right, top, bottom, diagonal sequence that the SpreadsheetML border
			// type defines.
			writer.StartElement("border");
			// A side is drawn only when all three tests pass: nonzero style, color not -1, and
			// positive width. Failing any one still writes the side, as an empty element, so all
			// four side elements are always present.
			if (this.adornment.getLeftStyle() == 0 || this.adornment.getLeftBorderColor() == -1 || this.adornment.getLeftLineWidth() <= 0.0)
			{
				writer.EmptyElement("left");
			}
			else
			{
				writer.StartElement("left");
				// The style attribute is written before the color child, because attributes belong
				// to the element opened just before them.
				writer.WriteAttribute("style", this.GetBorderStyle(this.adornment.getLeftStyle(), this.adornment.getLeftLineWidth()));
				this.WriteColor(this.adornment.getLeftBorderColor(), writer);
				writer.EndElement();
			}
			if (this.adornment.getRightStyle() == 0 || this.adornment.getRightBorderColor() == -1 || this.adornment.getRightLineWidth() <= 0.0)
			{
				writer.EmptyElement("right");
			}
			else
			{
				writer.StartElement("right");
				writer.WriteAttribute("style", this.GetBorderStyle(this.adornment.getRightStyle(), this.adornment.getRightLineWidth()));
				this.WriteColor(this.adornment.getRightBorderColor(), writer);
				writer.EndElement();
			}
			if (this.adornment.getTopStyle() == 0 || this.adornment.getTopBorderColor() == -1 || this.adornment.getTopLineWidth() <= 0.0)
			{
				writer.EmptyElement("top");
			}
			else
			{
				writer.StartElement("top");
				writer.WriteAttribute("style", this.GetBorderStyle(this.adornment.getTopStyle(), this.adornment.getTopLineWidth()));
				this.WriteColor(this.adornment.getTopBorderColor(), writer);
				writer.EndElement();
			}
			if (this.adornment.getBottomStyle() == 0 || this.adornment.getBottomBorderColor() == -1 || this.adornment.getBottomLineWidth() <= 0.0)
			{
				writer.EmptyElement("bottom");
			}
			else
			{
				writer.StartElement("bottom");
				writer.WriteAttribute("style", this.GetBorderStyle(this.adornment.getBottomStyle(), this.adornment.getBottomLineWidth()));
				this.WriteColor(this.adornment.getBottomBorderColor(), writer);
				writer.EndElement();
			}
			// The diagonal is always written empty; no diagonal data is read from the adornment.
			writer.EmptyElement("diagonal");
			writer.EndElement();
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			108,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsSameBorder(Adornment other)
		{
			// If either side is null the result is false, even when both are null; otherwise
			// Adornment.equals decides.
			return this.adornment != null && other != null && this.adornment.equals(other);
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			100,
			131,
			106,
			105,
			105,
			104,
			131,
			107,
			106,
			106,
			105,
			131,
			107,
			106,
			106,
			105,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool HasBorder(Adornment adornment)
		{
			bool result;
			if (adornment == null)
			{
				result = false;
			}
			else if (adornment.getBottomStyle() == 0 && adornment.getTopStyle() == 0 && adornment.getLeftStyle() == 0 && adornment.getRightStyle() == 0)
			{
				result = false;
			}
			else if (adornment.getBottomBorderColor() == -1 && adornment.getTopBorderColor() == -1 && adornment.getLeftBorderColor() == -1 && adornment.getRightBorderColor() == -1)
			{
				result = false;
			}
			else
			{
				result = (adornment.getBottomLineWidth() > 0.0 || adornment.getTopLineWidth() > 0.0 || adornment.getLeftLineWidth() > 0.0 || adornment.getRightLineWidth() > 0.0);
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			101,
			130,
			104
		})]
		public virtual void SetOutlineLevel(int level)
		{
			// A negative level is ignored and the previous value stays; 0 is accepted.
			if (level < 0)
			{
				return;
			}
			this.outlineLevel = level;
		}

		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			140,
			104,
			105,
			104,
			104,
			127,
			5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		private void WriteColor(int color, XlsxWriter writer)
		{
			// The color element is written empty, and the rgb attribute that follows is attached
			// to it.
			writer.EmptyElement("color");
			int alpha = ColorUtils.getAlpha(color);
			// Masking keeps only the low 24 bits, so 0x80FF0000 passes 0xFF0000 as the rgb part;
			// the alpha is taken separately through ColorUtils.getAlpha.
			int rgb = color & 16777215;
			string alphaHex = DrawingXml.AlphaToHex(alpha);
			string colorHex = DrawingXml.ColorToHex(rgb);
			// The alpha hex comes first and the color hex follows, giving one ARGB-ordered value.
			writer.WriteAttribute("rgb", new StringBuilder().append(alphaHex).append(colorHex).toString());
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			162,
			104,
			135,
			103,
			155,
			102,
			131,
			102,
			137,
			135,
			131,
			103,
			131,
			102,
			137,
			135,
			131,
			167
		})]
		private string GetBorderStyle(int style, int width)
		{
			string result;
			// Style 0 or a width of 0 or less gives "none". WriteBorder has already filtered these
			// cases, so this branch serves other callers.
			if (style == 0 || width <= 0)
			{
				result = "none";
			}
			else
			{
				string text = "thin";
				// For style 1 the width picks the weight: up to 20 gives "thin", 21 to 59 gives
				// "medium", and 60 or more gives "thick"; for example, width 40 yields "medium".
				if (style == 1)
				{
					if (width > 20)
					{
						text = ((width < 60) ? "medium" : "thick");
					}
				}
				else if (style == 2)
				{
					text = "double";
				}
				else if (style == 3)
				{
					// For style 3, width 30 gives "dashed" and width 80 gives "mediumDashed".
					text = ((width < 60) ? "dashed" : "mediumDashed");
				}
				else if (style == 4)
				{
					text = "dotted";
				}
				// Any style other than 1 to 4, such as 5, keeps the default "thin".
				result = text;
			}
			return result;
		}

		private int outlineLevel;

		private Adornment adornment;
	}
}
