/*
 * A SubmitForm action that writes its type and a URL file specification after the base flag entry.
 * The constructor's canonicalName argument is stored as the target URL.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class SubmitFormAction : ActionWithFlags
	{
		private string url;

		public SubmitFormAction(global::cytanor.report.renderer.pdf.model.PdfContext l, int i, string canonicalName)
			: base(l, i)
		{
			url = canonicalName;
		}

		protected internal override void WriteFlags(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteFlags(ms);
			ms.writeASCII("/S/SubmitForm");
			ms.writeASCII("/F<</F(");
			ms.writeASCII(url);
			ms.write(41);
			ms.writeASCII("/FS/URL>>>>");
			ms.write(10);
		}
	}
}
