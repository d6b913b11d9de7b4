/*
 * Finishes a stream object by writing the filter and length entries, closing the dictionary the
 * caller opened, and then writing the stream data. Data is deflated before it is encrypted, so a
 * reader decrypts first and then inflates. The length counts the bytes left after both steps.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.sec;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.interactive
{
	public class ContentStreamWriter : Object
	{
		public static void WriteStream(MemoryStream ms, byte[] data, bool compress, IPdfEncryptor encryptor, int objectNumber)
		{
			if (compress)
			{
				ms.write(PdfSyntax.FlateFilterKeyData);
				data = FlateCompressor.Compress(data);
			}
			// Object number 0 skips encryption; otherwise the encryptor is keyed to this object
			// with generation 0.
			if (encryptor != null && objectNumber != 0)
			{
				encryptor.SetObjectId(objectNumber, 0);
				data = encryptor.Encrypt(data).toByteArray();
			}
			ms.write(PdfSyntax.LengthKeyData);
			if (data.Length == 0)
			{
				data = PdfSyntax.InUseFlagData;
			}
			ms.writeIntAsString(data.Length);
			ms.write(10);
			ms.write(PdfSyntax.DictEndData);
			ms.write(PdfSyntax.StreamStartData);
			ms.write(data);
			ms.write(PdfSyntax.StreamEndData);
		}
	}
}
