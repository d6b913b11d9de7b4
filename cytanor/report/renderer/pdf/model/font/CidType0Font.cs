/*
 * Describes a CID font drawn from a predefined Asian encoding instead of an embedded file. Its
 * name, widths, ordering and supplement all come from the PdfAsianFontEncoding, and the
 * constructor builds the descriptor and BaseFont from the encoding's name. WriteBody adds the /W
 * array, the default width and CIDSystemInfo after the base entries.
 */
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.layout;
using cytanor.font.unicode;
using cytanor.report;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using ikvm.extensions;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class CidType0Font : PdfFontResource
	{
		private PdfFontDescriptor descriptor;

		private cytanor.report.renderer.pdf.font.PdfAsianFontEncoding encoding;

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 110, 105, 127, 1, 114, 121, 63,
			6, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CidType0Font(PdfContext context, long number, int index, string name, cytanor.report.renderer.pdf.font.PdfAsianFontEncoding fontEncoding)
			: base(context, number, index, name)
		{
			encoding = fontEncoding;
			descriptor = new PdfFontDescriptor(GetContext(), global::cytanor.font.FontMapper.getBytes(fontEncoding.getName()), fontEncoding);
			this.SetEntry("FontDescriptor", descriptor);
			// Style bit 1 adds ",Bold" to the BaseFont name.
			this.SetEntry("BaseFont", new cytanor.report.renderer.pdf.PdfName(new StringBuilder().append(fontEncoding.getName()).append(((getStyle() & 1) != 0) ? ",Bold" : "").toString()));
		}

		/// <summary>
		/// Accepts any text; CreateLayout returns null and WriteText writes nothing.
		/// </summary>
		[LineNumberTable(43)]
		public override bool CanHandle(string text)
		{
			return true;
		}

		[LineNumberTable(50)]
		public override FontMetrics CreateLayout(string name, int size)
		{
			return null;
		}

		/// <summary>
		/// getType reports 5, where CidFontDictionary reports 0.
		/// </summary>
		[LineNumberTable(56)]
		public override int getType()
		{
			return 5;
		}

		[LineNumberTable(63)]
		public override void WriteText(string text, MemoryStream output)
		{
		}

		/// <summary>
		/// The subtype is always CIDFontType0, with none of the Type 1 check that CidFontDictionary
		/// makes.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 125, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteSubtypeDetails(MemoryStream output)
		{
			output.writeASCII("CIDFontType0");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 130, 104, 108, 114, 108, 114, 108, 114,
			110
		})]
		protected internal override void WriteBody(MemoryStream output)
		{
			// Base entries come first. The closing " >> " ends only CIDSystemInfo, and codes
			// missing from /W take the default width 1000.
			base.WriteBody(output);
			output.writeASCII(" /W ");
			// The widths string is copied as given, so GetWidthsString must already be in /W array
			// syntax.
			output.writeASCII(encoding.GetWidthsString());
			output.writeASCII(" /DW 1000 /CIDSystemInfo << /Registry  (Adobe) /Ordering  (");
			// The registry is a fixed literal, while ordering and supplement come from the
			// encoding, and ordering is written as raw ASCII between the parentheses.
			output.writeASCII(encoding.GetOrdering());
			output.writeASCII(") /Supplement ");
			output.writeIntAsString(encoding.GetSupplement());
			output.writeASCII(" >> ");
		}
	}
}
