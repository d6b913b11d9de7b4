/*
 * Holds references to the document's top-level objects, filled in through setters, and writes them
 * as the entries of the indirect catalog dictionary when WriteBody runs. Only the pages entry is
 * written unconditionally, and every other entry appears only when its field is non-null. The
 * language, marking information and viewer preference are written only inside the structure tree
 * root branch.
 */
using cytanor.report.renderer.pdf.model.structure;
using cytanor.report.renderer.pdf.sec;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>
	///       The catalog is the root for the entire document. It is used as the access point to build the page tree.
	/// </summary>
	public class DocumentCatalog : PdfDictionary
	{
		private PdfObject pages;

		private PdfObject acroForm;

		private PdfObject pageLabels;

		private PdfObject outputIntents;

		private string pageMode;

		private XmpMetadata metadata;

		private StructTreeRoot structTreeRoot;

		private string language;

		public virtual void SetMetadata(XmpMetadata metadata)
		{
			this.metadata = metadata;
		}

		public virtual void SetPages(PdfObject pages)
		{
			this.pages = pages;
		}

		public virtual void SetPageMode(string str)
		{
			pageMode = str;
		}

		public virtual void SetOutputIntents(PdfObject outputIntents)
		{
			this.outputIntents = outputIntents;
		}

		public virtual void SetAcroForm(PdfObject acroForm)
		{
			this.acroForm = acroForm;
		}

		public virtual PdfObject GetPageLabels()
		{
			return pageLabels;
		}

		public virtual void SetStructTreeRoot(StructTreeRoot structTreeRoot)
		{
			this.structTreeRoot = structTreeRoot;
		}

		public virtual void SetLanguage(string str)
		{
			language = str;
		}

		protected internal DocumentCatalog(PdfContext context)
			: base(context, PdfObject.ObjectKind.Indirect)
		{
		}

		public virtual void SetPageLabels(PdfObject pageLabels)
		{
			this.pageLabels = pageLabels;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.write(PdfSyntax.CatalogPagesKeyData);
			// SetPages must be called before the catalog is written, because the pages reference
			// is written with no null check.
			ms.write(pages.GetReference());
			if (pageLabels != null)
			{
				ms.write(PdfSyntax.OutlinesKeyData);
				ms.write(pageLabels.GetReference());
			}
			if (outputIntents != null)
			{
				// The output intents object writes itself between the brackets, and the bytes 93
				// and 10 that follow are ASCII for ']' and a newline.
				ms.writeASCII("/OutputIntents [");
				outputIntents.WriteTo(ms);
				ms.write(93);
				ms.write(10);
			}
			if (pageMode != null)
			{
				// Only "bookmarks" and "pages" produce a page mode entry, so any other string,
				// including an empty one, writes nothing.
				if (String.instancehelper_equals("bookmarks", pageMode))
				{
					ms.write(PdfSyntax.PageModeOutlinesData);
				}
				else if (String.instancehelper_equals("pages", pageMode))
				{
					ms.write(PdfSyntax.PageModeThumbsData);
				}
			}
			if (metadata != null)
			{
				ms.writeASCII("/Metadata ");
				metadata.WriteTo(ms);
				ms.write(10);
			}
			if (acroForm != null)
			{
				ms.writeASCII("/AcroForm ");
				acroForm.WriteTo(ms);
				ms.write(10);
			}
			if (structTreeRoot != null)
			{
				ms.writeASCII("/StructTreeRoot ");
				structTreeRoot.WriteTo(ms);
				// A catalog without a structure tree root gets no /MarkInfo, /Lang or
				// /ViewerPreferences entry.
				ms.writeASCII("/MarkInfo<</Marked true>>");
				ms.writeASCII("/Lang ");
				IPdfEncryptor encryptor = GetContext().GetEncryption();
				// With encryption active, the language bytes go through the encrypted-string
				// writer keyed by this catalog's object number. Otherwise the language is written
				// as a literal string in parentheses.
				if (encryptor != null)
				{
					byte[] bytes = BaseUtils.getBytes(language);
					PdfPrimitiveWriter.WriteEncryptedString(bytes, ms, GetObjectNumber(), GetContext());
				}
				else
				{
					ms.writeASCII(new StringBuilder().append("(").append(language).append(")").toString());
				}
				ms.writeASCII("/ViewerPreferences<</DisplayDocTitle true>>");
				ms.write(10);
			}
		}
	}
}
