/*
 * Writes a PDF /Encoding dictionary inline (Direct kind). It starts from WinAnsiEncoding and
 * overrides character codes with /Differences entries streamed from the supplied source.
 */
using cytanor.font;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.font
{
	public class DifferencesEncoding : PdfDictionary
	{
		private IStreamSource differences;

		public DifferencesEncoding(PdfContext context, IStreamSource differences) : base(context, PdfObject.ObjectKind.Direct)
		{
			this.differences = differences;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.write(FontMapper.getBytes(" /Type /Encoding /BaseEncoding /WinAnsiEncoding /Differences ["));
			this.differences.OpenStream().writeTo(ms);
			// 93 is ']', which closes the array opened in the header above, so the source must
			// emit only the array's entries and no brackets.
			ms.write(93);
		}
	}
}
