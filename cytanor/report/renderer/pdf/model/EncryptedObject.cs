/*
 * A direct PDF object that writes nothing of its own: everything it emits comes from the encryptor
 * it was given.
 */
namespace cytanor.report.renderer.pdf.model
{
	public class EncryptedObject : PdfObject
	{
		private cytanor.report.renderer.pdf.sec.IPdfEncryptor encryptor;

		protected internal EncryptedObject(PdfContext context, cytanor.report.renderer.pdf.sec.IPdfEncryptor encryptor) : base(context, PdfObject.ObjectKind.Direct)
		{
			this.encryptor = encryptor;
		}

		protected internal override void WriteFlags(cytanor.shared.utils.MemoryStream memoryStream)
		{
			// The whole serialized form is the encryptor's Finish output, written into the
			// caller's stream.
			encryptor.Finish(memoryStream);
		}
	}
}
