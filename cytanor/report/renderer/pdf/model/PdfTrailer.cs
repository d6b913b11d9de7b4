/*
 * Writes the PDF trailer dictionary and the closing startxref line from the values passed to the
 * constructor; Root is always written, while Info, Encrypt and ID appear only when non-null.
 */
using cytanor.font;
using cytanor.shared.utils;
using java.lang;


namespace cytanor.report.renderer.pdf.model
{
	public class PdfTrailer : Object
	{
		private PdfObject info;

		private EncryptedObject encryption;

		private int startXref;

		private byte[] documentId;

		private PdfContext context;

		private readonly DocumentCatalog catalog;

		public PdfTrailer(PdfContext context, PdfObject info, EncryptedObject encryption, DocumentCatalog catalog, int startXref, byte[] documentId)
		{
			this.context = context;
			this.info = info;
			this.encryption = encryption;
			this.catalog = catalog;
			this.startXref = startXref;
			this.documentId = documentId;
		}

		public virtual void WriteTrailer(MemoryStream ms)
		{
			ms.write(PdfSyntax.TrailerStartData);
			ms.write(PdfSyntax.SizeKeyData);
			// Size uses the same id counter plus one as the xref section header, so both report
			// the same object count.
			ms.writeIntAsString((this.context.GetResources().GetIdCounter().@get() + 1));
			// Byte 32 is an ASCII space separating the size number from the next key.
			ms.write(32);
			if ((this.info != null))
			{
				ms.write(PdfSyntax.InfoKeyData);
				ms.write(this.info.GetReference());
			}
			ms.write(PdfSyntax.RootKeyData);
			ms.write(this.catalog.GetReference());
			if ((this.encryption != null))
			{
				ms.write(PdfSyntax.EncryptKeyData);
				ms.write(this.encryption.GetReference());
			}
			if ((this.documentId != null))
			{
				ms.write(PdfSyntax.IdKeyData);
				// The ID array holds the same bytes twice as hex strings, so both identifiers are
				// equal.
				ms.write(FontMapper.getBytes("[<"));
				ms.writeBytesAsHexString(this.documentId);
				ms.write(FontMapper.getBytes(">\n<"));
				ms.writeBytesAsHexString(this.documentId);
				ms.write(FontMapper.getBytes(">] "));
			}
			ms.write(PdfSyntax.StartXrefTrailerData);
			// The cross-reference offset given at construction, followed by the end-of-file
			// marker.
			ms.writeIntAsString(this.startXref);
			ms.write(PdfSyntax.EofMarkerData);
		}
	}
}
