/*
 * Writes a PDF FontDescriptor dictionary for one font. The font comes either as an IFont2 whose
 * metrics are copied directly, or as a TrueTypeFont whose metrics are derived from a layout and
 * scaled here. The metrics are recomputed on each WriteBody call, just before the entries are
 * written. The font file stream and CID set are optional and appear only if their setters were
 * called before serialization.
 */
using System;
using cytanor.font;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
using java.awt.geom;

namespace cytanor.report.renderer.pdf.model.font
{
	public class PdfFontDescriptor : ResourceMap
	{
		private int ascent;

		private int descent;

		private int capHeight;

		private int flags;

		private int bboxMinX;

		private int bboxMinY;

		private int bboxMaxX;

		private int bboxMaxY;

		private byte[] fontNameBytes;

		private double italicAngle;

		private int stemV;

		private TrueTypeFont trueTypeFont;

		private IFont2 font;

		private PdfObject fontFile;

		private PdfObject charSet;

		public PdfFontDescriptor(PdfContext context, byte[] fontNameBytes, IFont2 font) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.fontNameBytes = fontNameBytes;
			this.font = font;
		}

		public virtual void SetCharSet(PdfObject charSet)
		{
			this.charSet = charSet;
		}

		public virtual void SetFontFile(PdfObject fontFile)
		{
			this.fontFile = fontFile;
		}

		public PdfFontDescriptor(PdfContext context, byte[] fontNameBytes, TrueTypeFont trueTypeFont) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.fontNameBytes = fontNameBytes;
			this.trueTypeFont = trueTypeFont;
		}

		/// <summary>
		/// Divides the value by the units, except when the units are -1, where it returns the
		/// negated value.
		/// </summary>
		private static int Scale(int value, int unitsPerEm)
		{
			return unitsPerEm == -1 ? -value : value / unitsPerEm;
		}

		private void CalculateMetrics()
		{
			if (font != null)
			{
				ascent = font.getAscent();
				descent = font.getDescent();
				capHeight = font.GetMaxWidth();
				flags = font.GetStyleFlags();
				bboxMinX = font.GetMinX();
				bboxMinY = font.GetMinY();
				bboxMaxX = font.GetMaxX();
				bboxMaxY = font.GetMaxY();
				stemV = font.GetUnitsPerEm();
			}
			else
			{
				// Metrics are scaled into 1000-unit glyph space using the layout size, with
				// integer division truncating; an ascent of 9 at size 12 gives 9000/12 = 750.
				FontMetrics metrics = trueTypeFont.CreateLayout(trueTypeFont.getFontName(), trueTypeFont.GetSize());
				int units = metrics.GetSize();
				ascent = Scale(metrics.getAscent() * 1000, units);
				// The descent is negated before scaling, so a reported descent of 3 at size 12 is
				// written as -3000/12 = -250.
				descent = Scale(-metrics.getDescent() * 1000, units);
				capHeight = ascent;
				stemV = 74;
				Rectangle2D bounds = metrics.GetFont().getMaxCharBounds(FallbackLayout.getFontRenderContext());
				int minX = (int)(bounds.getMinX() * 15.0);
				int minY = (int)(bounds.getMinY() * 15.0);
				int maxX = (int)(bounds.getMaxX() * 15.0);
				int maxY = (int)(bounds.getMaxY() * 15.0);
				// The Y bounds are negated and swapped, so minY feeds bboxMaxY and maxY feeds
				// bboxMinY.
				bboxMinX = Scale(minX * 1000, units);
				bboxMaxY = Scale(-minY * 1000, units);
				bboxMaxX = Scale(maxX * 1000, units);
				bboxMinY = Scale(-maxY * 1000, units);
				bool symbol = trueTypeFont.getFontName() == "Symbol";
				bool nonSymbolic = true;
				if (!symbol)
				{
					nonSymbolic = !metrics.IsSymbolFont();
					if (nonSymbolic)
					{
						nonSymbolic = !PdfFontMapper.IsBarcodeFont(trueTypeFont.getFontName());
					}
				}
				// Flag 4 marks the font as Symbolic: "Symbol", any font the metrics report as
				// symbolic, or a barcode font. Every other font gets 32, Nonsymbolic.
				if (symbol || !nonSymbolic)
				{
					flags = 4;
				}
				else
				{
					flags = 32;
				}
				// Style bit 2 adds 64, the Italic flag, so a symbolic italic font ends with 4 | 64
				// = 68.
				if ((trueTypeFont.getStyle() & 2) != 0)
				{
					flags |= 64;
				}
			}
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			// The metric fields hold nothing meaningful until this call fills them in.
			CalculateMetrics();
			base.WriteBody(ms);
			ms.write(FontMapper.getBytes(" /Type /FontDescriptor"));
			ms.write(FontMapper.getBytes(" /Ascent "));
			ms.writeIntAsString(ascent);
			ms.write(FontMapper.getBytes(" /Descent "));
			ms.writeIntAsString(descent);
			ms.write(FontMapper.getBytes(" /CapHeight "));
			ms.writeIntAsString(capHeight);
			ms.write(FontMapper.getBytes(" /Flags "));
			ms.writeIntAsString(flags);
			ms.write(FontMapper.getBytes(" /FontBBox ["));
			ms.writeIntAsString(bboxMinX);
			ms.write(32);
			ms.writeIntAsString(bboxMinY);
			ms.write(32);
			ms.writeIntAsString(bboxMaxX);
			ms.write(32);
			ms.writeIntAsString(bboxMaxY);
			ms.write(FontMapper.getBytes(" ]"));
			ms.write(FontMapper.getBytes(" /FontName /"));
			ms.write(fontNameBytes);
			// FontFamily is written only on the TrueTypeFont path, as a literal string with the
			// "_NOT_EMB_" marker removed.
			if (trueTypeFont != null)
			{
				ms.write(FontMapper.getBytes(" /FontFamily("));
				string text = trueTypeFont.getFontName();
				if (text.EndsWith("_NOT_EMB_", StringComparison.Ordinal))
				{
					text = text.Substring(0, text.Length - "_NOT_EMB_".Length);
				}
				ms.writeASCII(text);
				ms.write(41);
			}
			ms.write(FontMapper.getBytes(" /ItalicAngle "));
			ms.writeIntAsString((int)italicAngle);
			ms.write(FontMapper.getBytes("\n/StemV "));
			ms.writeIntAsString(stemV);
			if (fontFile != null)
			{
				// FontFile3 is used only when the IFont2 is a cytanor.font.truetype.TrueTypeFont
				// whose data reports Type 1. Otherwise FontFile2 is used, including the
				// TrueTypeFont path where the IFont2 is null.
				bool isType1 = false;
				if (font is cytanor.font.truetype.TrueTypeFont && ((cytanor.font.truetype.TrueTypeFont)font).GetFontData().GetFontData().isType1())
				{
					isType1 = true;
				}
				if (isType1)
				{
					ms.write(FontMapper.getBytes("\n/FontFile3 "));
				}
				else
				{
					ms.write(FontMapper.getBytes("\n/FontFile2 "));
				}
				fontFile.WriteTo(ms);
			}
			if (charSet != null)
			{
				ms.writeASCII("/CIDSet ");
				charSet.WriteTo(ms);
			}
		}
	}
}
