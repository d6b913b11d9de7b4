/*
 * Builds the direct information dictionary from an IDocumentProperties instance, so it reflects
 * the property values current when WriteBody runs. Each text property is written only when it is
 * non-null and non-empty. Each one is converted to bytes with FontMapper and passed to the
 * encrypted-string writer with this object's number and context.
 */
using cytanor.font;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>
	///       The document information dictionary with author, creator, dates, title, subject and keywords
	///       taken from the document properties.
	/// </summary>
	public class DocumentInfo : PdfDictionary
	{
		private IDocumentProperties properties;

		protected internal DocumentInfo(PdfContext context, IDocumentProperties properties)
			: base(context, PdfObject.ObjectKind.Direct)
		{
			this.properties = properties;
		}

		/// <summary>
		/// Entries are written in a fixed order: author, creator, dates, title, subject, keywords.
		/// If every property is null or empty, the body is empty.
		/// </summary>
		protected internal override void WriteBody(MemoryStream ms)
		{
			string author = properties.getAuthor();
			if (author != null && String.instancehelper_length(author) > 0)
			{
				ms.write(PdfSyntax.AuthorKeyData);
				PdfPrimitiveWriter.WriteEncryptedString(FontMapper.getBytes(author), ms, GetObjectNumber(), GetContext());
			}
			string creator = properties.getCreator();
			if (creator != null && String.instancehelper_length(creator) > 0)
			{
				// The creator value is written under the key held in PdfSyntax.ProducerKeyData.
				ms.write(PdfSyntax.ProducerKeyData);
				PdfPrimitiveWriter.WriteEncryptedString(FontMapper.getBytes(creator), ms, GetObjectNumber(), GetContext());
			}
			// The one creation date feeds both the creation date and the modification date
			// entries, so the two entries always match. A null date leaves both out.
			if (properties.GetCreationDate() != null)
			{
				ms.write(PdfSyntax.CreationDateKeyData);
				PdfPrimitiveWriter.WriteDate(properties.GetCreationDate(), ms, GetObjectNumber(), GetContext());
				ms.write(PdfSyntax.ModDateKeyData);
				PdfPrimitiveWriter.WriteDate(properties.GetCreationDate(), ms, GetObjectNumber(), GetContext());
			}
			string title = properties.getTitle();
			if (title != null && String.instancehelper_length(title) > 0)
			{
				ms.write(PdfSyntax.TitleInfoKeyData);
				PdfPrimitiveWriter.WriteEncryptedString(FontMapper.getBytes(title), ms, GetObjectNumber(), GetContext());
			}
			string subject = properties.getSubject();
			if (subject != null && String.instancehelper_length(subject) != 0)
			{
				ms.write(PdfSyntax.SubjectKeyData);
				PdfPrimitiveWriter.WriteEncryptedString(FontMapper.getBytes(subject), ms, GetObjectNumber(), GetContext());
			}
			// Keywords are read through GetKeywords separately for the null check, the length
			// check and the write.
			if (properties.GetKeywords() != null && String.instancehelper_length(properties.GetKeywords()) > 0)
			{
				ms.write(PdfSyntax.KeywordsKeyData);
				PdfPrimitiveWriter.WriteEncryptedString(FontMapper.getBytes(properties.GetKeywords()), ms, GetObjectNumber(), GetContext());
			}
		}
	}
}
