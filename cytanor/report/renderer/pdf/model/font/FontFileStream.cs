/*
 * Wraps a FontSubsetWriter as a stream object whose bytes are produced only when GetData is
 * called, by running the writer's BuildBitmapStream. CidFontDictionary attaches one as the
 * descriptor's char set when the renderer's GetFlagOne is set. Each GetData call builds the bytes
 * again.
 */
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.layout;
using cytanor.font.truetype;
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
	public class FontFileStream : StreamObject
	{
		private FontSubsetWriter fontWriter;

		[LineNumberTable(new byte[] { 159, 137, 66, 111, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontFileStream(PdfContext context, FontSubsetWriter writer) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			fontWriter = writer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(27)]
		protected internal override byte[] GetData()
		{
			return fontWriter.BuildBitmapStream().toByteArray();
		}

		public static void InitStatics()
		{
		}
	}
}
