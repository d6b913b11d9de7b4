/*
 * Supplies a compressed stream whose content is the ToUnicode map built by a StandardFontEncoding.
 * Nothing is built at construction; each GetData call asks the layout for BuildToUnicodeMap and
 * returns its bytes. ToUnicodeMap builds the same kind of map from a FontSubsetWriter's glyph map
 * instead.
 */
using System.Runtime.CompilerServices;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.font;
using cytanor.shared.utils;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class GlyphToUnicodeMap : StreamObject
	{
		private cytanor.font.layout.StandardFontEncoding layout;

		[LineNumberTable(new byte[] { 159, 137, 162, 111, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GlyphToUnicodeMap(PdfContext context, cytanor.font.layout.StandardFontEncoding fontLayout) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			layout = fontLayout;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		protected internal override byte[] GetData()
		{
			return layout.BuildToUnicodeMap().toByteArray();
		}

		[LineNumberTable(40)]
		protected internal override bool IsCompressed()
		{
			return true;
		}

		public static void InitStatics()
		{
		}
	}
}
