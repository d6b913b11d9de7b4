/*
 * Provides a non-embedded Type0 font for Asian text. An encoding chosen from the renderer's code
 * page supplies the CMap and base font names, and a CidType0Font built from that encoding is
 * written as the single descendant. Text is emitted as raw UTF-16 code units rather than glyph
 * indices.
 */
using cytanor.font.layout;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	public class SystemType0Font : PdfFontResource
	{
		private CidType0Font descendantFont;

		private PdfAsianFontEncoding encoding;

		public SystemType0Font(PdfContext context, long length, int style, string name) : base(context, length, style, name)
		{
			// The encoding must be set before the descendant font, which is built from it.
			this.encoding = PdfAsianFontEncoding.ForCodePage(this.GetContext().GetRenderer().GetCodePage());
			this.descendantFont = new CidType0Font(this.GetContext(), this.GetByteLength(), this.getStyle(), name, this.encoding);
		}

		public override bool CanHandle(string str)
		{
			return true;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			// After the base entries, the descendant is serialized inline. /BaseFont takes the
			// encoding's name, not the name passed to the constructor.
			base.WriteBody(ms);
			ms.writeASCII("/DescendantFonts [");
			this.descendantFont.Serialize(ms);
			ms.writeASCII(" ]\n");
			ms.writeASCII("/Encoding /");
			ms.writeASCII(this.encoding.GetCMapName());
			ms.writeByte(10);
			ms.writeASCII("/BaseFont /");
			ms.writeASCII(this.encoding.getName());
			ms.writeByte(10);
		}

		protected internal override void WriteSubtypeDetails(MemoryStream ms)
		{
			ms.writeASCII("Type0");
		}

		public override int getType()
		{
			return 5;
		}

		public override FontMetrics CreateLayout(string str, int num)
		{
			// style & 3 keeps only the two low style bits.
			return new PdfFontMetrics(this.encoding, str, this.getStyle() & 3, num);
		}

		public override void WriteText(string str, MemoryStream ms)
		{
			ms.write(60);
			for (int i = 0; i < String.instancehelper_length(str); i++)
			{
				int num = String.instancehelper_charAt(str, i);
				if (num == 9)
				{
					num = 32;
				}
				switch (num)
				{
				case 10:
				case 13:
					continue;
				}
				// Each code unit goes out as its high byte then its low byte; for example, 'A'
				// (65) becomes 0 and 65. Surrogate halves are written separately, with tab written
				// as a space and CR/LF dropped.
				ms.writeByteAsHexString((int)((sbyte)(num >> 8)));
				ms.writeByteAsHexString((int)((sbyte)(num & 255)));
			}
			ms.write(62);
		}

		public override bool GetPrimaryFlag()
		{
			return false;
		}

		public override bool GetSecondaryFlag()
		{
			return (this.getStyle() & 2) > 0 != false;
		}
	}
}
