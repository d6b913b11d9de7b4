using cytanor.report.certificate;
using java.util;

namespace cytanor.report.renderer.doc
{
	/// <summary>The document's meta data and viewer settings, as the writers put them in the output.</summary>
	public interface IDocumentProperties
	{
		byte[] getThumbnailData();
		string getTitle();
		Locale GetLocale();
		Currency GetCurrency();
		string getAuthor();
		string getComments();
		Date GetCreationDate();
		Date GetModificationDate();
		string GetKeywords();
		string getSubject();
		string getTemplate();
		CertificateInfo GetCertificate();
		bool isClipboardEnabled();
		bool isGroupTreeVisible();
		bool isPrintingEnabled();
		Date GetSaveDate();
		string getCreator();
		string[] getEnabledFormats();
		java.net.URL GetHomeUrl();
		bool isFormPrint();
	}
}
