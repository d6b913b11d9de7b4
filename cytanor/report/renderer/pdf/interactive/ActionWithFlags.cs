/*
 * Writes an action's flag entry into a PDF object body, but only when the flag value is nonzero.
 * Subclasses call WriteFlags and then add their own entries.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class ActionWithFlags : global::cytanor.report.renderer.pdf.model.PdfObject
	{
		private int flags;

		public ActionWithFlags(global::cytanor.report.renderer.pdf.model.PdfContext l, int i)
			: base(l, global::cytanor.report.renderer.pdf.model.PdfObject.ObjectKind.Direct)
		{
			flags = i;
		}

		protected internal override void WriteFlags(global::cytanor.shared.utils.MemoryStream ms)
		{
			if (flags != 0)
			{
				ms.writeASCII("/A<</Flags " + flags);
				ms.write(10);
			}
		}
	}
}
