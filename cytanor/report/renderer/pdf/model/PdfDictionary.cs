/*
 * Base for objects serialized as PDF dictionaries: the subclass's WriteBody output is wrapped
 * between the dictionary start and end delimiters.
 */
namespace cytanor.report.renderer.pdf.model
{
	public abstract class PdfDictionary : PdfObject
	{
		protected internal abstract void WriteBody(cytanor.shared.utils.MemoryStream ms);

		protected internal PdfDictionary(PdfContext context, PdfObject.ObjectKind kind) : base(context, kind)
		{
		}

		protected internal override void WriteFlags(cytanor.shared.utils.MemoryStream ms)
		{
			ms.write(PdfSyntax.DictStartData);
			WriteBody(ms);
			ms.write(PdfSyntax.DictEndData);
		}
	}
}
