/*
 * Supplies a font program as a compressed indirect PDF stream, taking its bytes from a
 * FontSubsetWriter only when the stream data is requested, and reports whether that font data is
 * Type 1.
 */
using cytanor.font.truetype;
using cytanor.report.renderer.pdf.model;

namespace cytanor.report.renderer.pdf.model.font
{
	public class EmbeddedFontFile : StreamObject
	{
		private readonly FontSubsetWriter fontWriter;

		public static void ResetStatics()
		{
		}

		public virtual bool isType1()
		{
			return fontWriter.GetFontData().GetFontData().isType1();
		}

		public EmbeddedFontFile(PdfContext context, FontSubsetWriter fontWriter) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.fontWriter = fontWriter;
		}

		protected internal override byte[] GetData()
		{
			try
			{
				return fontWriter.BuildBytes(false, true);
			}
			catch (java.io.IOException ex)
			{
				string message = new java.lang.StringBuilder().append("Cannot access font file:").append(fontWriter.GetFontData().GetFullName()).toString();
				throw new java.lang.IllegalStateException(message, ex);
			}
		}

		protected internal override bool IsCompressed()
		{
			return true;
		}

		static EmbeddedFontFile()
		{
			StreamObject.InitializeClass();
		}
	}
}
