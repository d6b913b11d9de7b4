/*
 * Wraps a name string as a PDF name token that writes itself into a stream when asked.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.renderer.pdf
{
	[SourceFile("SourceFile")]
	public class PdfName : Object, IPdfStreamWriter
	{
		private string name;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			105,
			104
		})]
		public PdfName(string name)
		{
			this.name = name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			105,
			143
		})]
		public virtual void WriteTo(MemoryStream ms)
		{
			// Byte 47 is the ASCII slash that opens a PDF name; the name text after it is encoded
			// by PdfPrimitiveWriter.WriteName.
			ms.write(47);
			PdfPrimitiveWriter.WriteName(this.name, ms);
		}
	}
}
