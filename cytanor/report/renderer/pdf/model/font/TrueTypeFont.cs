/*
 * Supplies what PdfFont needs for a TrueType font dictionary of type 7: metrics from the shared
 * font cache at a stored size, a descriptor built from the written base font name, a one-byte
 * encoding over those metrics, and width bytes for built-in fonts.
 */
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.font;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class TrueTypeFont : PdfFont
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int size;

		[LineNumberTable(new byte[] { 159, 134, 130, 111, 137, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TrueTypeFont(PdfContext context, long number, int index, string name, int fontSize, PdfObjectFactory factory)
			: base(context, number, index, 7, name)
		{
			// Set before Initialize, because Initialize calls CreateLayout, which reads size; set
			// afterwards, the layout would use zero.
			size = fontSize;
			Initialize(factory);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		public override FontMetrics CreateLayout(string name, int fontSize)
		{
			return FontProvider2.GetInstance().CreateFontCache().GetFontLayout(name, getStyle(), fontSize, true);
		}

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override PdfFontDescriptor CreateFontDescriptor()
		{
			// GetEmbeddedBytes reads baseFont, which Initialize sets before it asks for the
			// descriptor.
			return new PdfFontDescriptor(GetContext(), GetEmbeddedBytes(), this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(62)]
		protected internal override cytanor.font.layout.SimpleFontEncoding CreateLayout()
		{
			global::cytanor.font.layout.SimpleFontEncoding.EnsureStaticInit();
			return new cytanor.font.layout.SimpleFontEncoding((IFont)(object)CreateLayout(getFontName(), size));
		}

		[LineNumberTable(70)]
		public virtual int GetSize()
		{
			return size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(78)]
		protected internal override byte[] GetFontFileBytes()
		{
			// PdfFont's widths writer puts these bytes between the brackets for built-in fonts;
			// the cache metrics must be a FallbackLayout for the cast to succeed.
			return ((FallbackLayout)(object)CreateLayout(getFontName(), size)).Widths().toByteArray();
		}

		public static void InitStatics()
		{
		}
	}
}
