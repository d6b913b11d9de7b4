using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>A pdf object that is an array its subclass writes (a font's widths).</summary>
	public abstract class PdfArrayWriter : PdfObject
	{
		protected PdfArrayWriter(PdfContext context, PdfObject.ObjectKind kind) : base(context, kind)
		{
		}

		/// <summary>Writes the array, brackets included.</summary>
		protected internal abstract void WriteWidths(MemoryStream ms);

		protected internal override void WriteFlags(MemoryStream ms) => WriteWidths(ms);
	}
}
