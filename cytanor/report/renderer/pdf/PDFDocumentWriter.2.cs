/*
 * Turns the page-rendering lifecycle into PDF bytes. The constructor builds a PdfDocumentWriter,
 * and its document model is shared by a page renderer and a capabilities object. setUserProperties
 * and setMetaData run before startDocument: they choose navigation, fast web view, tagging, PDF/A
 * and encryption, and setMetaData needs the user properties already stored. In direct mode each
 * page's bytes go to the output when the next page starts, and a running byte offset is kept. In
 * fast-web-view mode pages are collected by a PdfDocumentBuilder and rendered in endDocument,
 * which then applies any signature at the final byte length.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.report.renderer.pdf.sec;

namespace cytanor.report.renderer.pdf
{
	[SourceFile("SourceFile")]
	public class PDFDocumentWriter : PageRendererBase
	{
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 233, 37, 232, 73, 232, 
			83, 109, 114, 120, 127, 14
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PDFDocumentWriter(PdfFontOptions config)
		{
			this.encrypted = false;
			this.pageStream = null;
			// The page renderer and the capabilities object are both built on the context this
			// writer returns, so later changes to that context reach both of them.
			this.documentWriter = new PdfDocumentWriter(config);
			this.context = this.documentWriter.GetDocumentModel();
			this.pageRenderer = new PdfPageRenderer(this.documentWriter, this.context);
			this.renderer = new PdfRenderer(this.context.GetWriterState(), this.pageRenderer, this.context.GetRenderer().IsFlagFiveSet());
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 98, 99, 105, 119, 113, 227, 
			69, 147, 109, 134, 113, 104, 235, 69, 
			168, 100, 105, 147, 105, 191, 0, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetUpEncryption()
		{
			// Metadata is encrypted unless "encryptmeta" equals "false" in any letter case; the
			// int is later passed to the encryptor as a bool.
			int num = 1;
			global::java.util.Properties properties = this.userProperties;
			if (properties != null)
			{
				string text = properties.getProperty("encryptmeta", "true");
				if (text != null && global::java.lang.String.instancehelper_equalsIgnoreCase(text, "false"))
				{
					num = 0;
				}
			}
			int num2 = CryptoUtils.GetPermissions(this.clipboardEnabled, this.printingEnabled);
			string[] array = CryptoUtils.GetEncryptionProperties(this.userProperties);
			// Encryption is on when the properties name an algorithm, or when clipboard or
			// printing is disabled. For example, with no algorithm, clipboard allowed and printing
			// disabled, "DEFAULT_ALG" is filled in and the document is encrypted.
			if (array[0] == null)
			{
				if (!this.clipboardEnabled || !this.printingEnabled)
				{
					this.encrypted = true;
					array[0] = "DEFAULT_ALG";
				}
			}
			else
			{
				this.encrypted = true;
			}
			byte[] seed = null;
			if (this.encrypted)
			{
				// The file id seed comes from creationDate, which setMetaData assigns before
				// calling this method.
				seed = CryptoUtils.CreateFileId(this.creationDate.getTime());
			}
			if (this.encrypted)
			{
				this.encryptor = EncryptionFactory.CreateEncryptor(array[0], array[1], array[2], num2, num != 0, this.creationDate, seed);
			}
			// Called even when unencrypted; the encryptor and seed are then null unless an earlier
			// call set the encryptor.
			this.documentWriter.SetEncryption(this.encryptor, seed);
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 161, 67, 100, 140, 108, 105, 
			159, 6, 109, 109, 208, 140, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		private void FinishPage(bool lastPage)
		{
			int num = lastPage ? 1 : 0;
			// Only the last page makes sure a signature field exists.
			if (num != 0)
			{
				this.pageRenderer.EnsureSignatureField();
			}
			this.pageRenderer.endPage();
			// Direct mode. The page number is the output's page count plus one because this page
			// is not added yet. For example, the first page gets number 1 and offset 0; if it
			// produces 1200 bytes, the offset becomes 1200.
			if (this.documentBuilder == null)
			{
				this.documentWriter.WriteContent(this.pageStream, base.GetOutput().getPageCount() + 1, this.offset);
				byte[] array = this.pageStream.toByteArray();
				base.GetOutput().addPage(array);
				this.offset += array.Length;
				this.currentPage.dispose();
			}
			// A null stream means no page is open; startPage and endDocument test for this.
			this.pageStream = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 98, 100, 114, 123, 127, 1, 
			141, 99, 104, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyNavigation(global::java.util.Properties props)
		{
			if (props != null)
			{
				string property = props.getProperty("navview", "");
				// Only "bookmarks" or "pages" are applied; any other value, including the empty
				// default, is ignored without a message.
				if (global::java.lang.String.instancehelper_equals("bookmarks", property) || global::java.lang.String.instancehelper_equals("pages", property))
				{
					BaseUtils.info(new global::java.lang.StringBuilder().append("PDF Export navigation type: ").append(property).toString());
					this.documentWriter.SetTitle(property);
					return;
				}
			}
			else if (BaseUtils.isDebug())
			{
				BaseUtils.debug("pdf export: user properties not defined");
			}
		}

		[LineNumberTable(81)]
		public override IGraphicsSurface getLayout()
		{
			return this.pageRenderer;
		}

		[LineNumberTable(89)]
		public override IRendererCapabilities getCapabilities()
		{
			return this.renderer;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 98, 104, 136, 136, 146, 103, 
			124, 114, 100, 178, 109, 110, 101, 110, 
			195, 100, 109, 109, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setUserProperties(global::java.util.Properties props)
		{
			base.setUserProperties(props);
			this.userProperties = props;
			this.ApplyNavigation(props);
			// Tagging defaults to the renderer's flag and is overridden only by an exact,
			// case-sensitive "true" or "false". The fast-web-view check, by contrast, ignores
			// case.
			bool flag = this.context.GetRenderer().GetFlagThree();
			if (props != null)
			{
				bool flag2 = global::java.lang.String.instancehelper_equalsIgnoreCase("true", props.getProperty("fastwebview", "false"));
				this.context.GetRenderer().SetFlagTwo(flag2);
				if (flag2)
				{
					// A non-null builder switches startPage, FinishPage and endDocument to builder
					// mode, so this must happen before the first startPage.
					this.documentBuilder = new PdfDocumentBuilder(this.context);
				}
				string property = props.getProperty("pdftags");
				if (global::java.lang.String.instancehelper_equals("true", property))
				{
					flag = true;
				}
				else if (global::java.lang.String.instancehelper_equals("false", property))
				{
					flag = false;
				}
			}
			if (flag)
			{
				StructureWriter structureWriter = new StructureWriter(this.context);
				// Registering the writer in the context lets startDocument find it and attach its
				// root.
				this.context.SetStructureRoot(structureWriter);
				this.pageRenderer.SetStructureWriter(structureWriter);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 162, 104, 109, 109, 109, 109, 
			109, 105, 204, 103, 105, 130, 119, 110, 
			105, 141, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setMetaData(IDocumentProperties metaData)
		{
			base.setMetaData(metaData);
			this.documentWriter.setMetaData(metaData);
			this.clipboardEnabled = metaData.isClipboardEnabled();
			this.groupTreeVisible = metaData.isGroupTreeVisible();
			this.printingEnabled = metaData.isPrintingEnabled();
			this.creationDate = metaData.GetSaveDate();
			if (this.creationDate == null)
			{
				// Without a save date, the current time is used, which the encryption seed depends
				// on.
				this.creationDate = new global::java.util.Date();
			}
			// Must follow the assignments above, because the permissions and the seed read those
			// fields.
			this.SetUpEncryption();
			// Without user properties, PDF/A is never considered.
			if (this.userProperties == null)
			{
				return;
			}
			string property = this.userProperties.getProperty("pdfa", "false");
			if (global::java.lang.String.instancehelper_equalsIgnoreCase("true", property))
			{
				// PDF/A is refused for encrypted output: an error is logged and the flag stays
				// unset.
				if (this.encrypted)
				{
					BaseUtils.error("Documents which are encrypted or constraint the access to their content can not be exported in PDF/A format");
					return;
				}
				this.context.GetRenderer().SetFlagOne(true);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 97, 67, 114, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			int num = landscape ? 1 : 0;
			base.setPageLayout(width, height, num != 0, topMargin, leftMargin, bottomMargin, rightMargin);
			// Only width, height, and the left and top margins reach the writer.
			this.documentWriter.SetBounds(width, height, leftMargin, topMargin);
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 130, 103, 108, 104, 109, 100, 
			119, 104, 100, 104, 104, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void startDocument()
		{
			base.startDocument();
			this.documentWriter.start();
			// The offset counts bytes already added to the output; each document starts again from
			// zero.
			this.offset = 0;
			StructureWriter structureWriter = this.context.GetStructureRoot();
			if (structureWriter != null)
			{
				// The structure root and language are set only when tagging was enabled. The
				// language is the locale's string form, for example "en_US".
				this.documentWriter.GetObjectWriter().SetStructTreeRoot(structureWriter.GetRoot());
				IDocumentProperties metaData = base.GetMetaData();
				if (metaData != null)
				{
					global::java.util.Locale locale = metaData.GetLocale();
					string text = locale.toString();
					this.documentWriter.GetObjectWriter().SetLanguage(text);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 94, 130, 135, 110, 100, 136, 114, 
			108, 105, 148, 100, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void startPage()
		{
			base.startPage();
			// True only on the first startPage, because after that a stream stays open until
			// endDocument.
			bool flag = this.pageStream == null;
			if (!flag)
			{
				// The previous page is finished here and not in endPage.
				this.FinishPage(false);
			}
			this.currentPage = this.pageRenderer.BeginPage();
			this.pageStream = new global::cytanor.shared.utils.MemoryStream();
			if (this.documentBuilder != null)
			{
				// In builder mode the page is only registered; no header goes into the stream.
				this.documentBuilder.AddPage(this.currentPage);
				return;
			}
			if (flag)
			{
				// In direct mode the header goes into the first page's stream, so its bytes are
				// counted in the offset.
				this.documentWriter.WriteHeader(this.pageStream);
				return;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 66, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void endPage()
		{
			// The page stays open; its bytes are written on the next startPage or in endDocument.
			base.endPage();
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 130, 135, 105, 200, 105, 155, 
			135, 141, 104, 109, 171, 109, 100, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void endDocument()
		{
			base.endDocument();
			if (this.pageStream != null)
			{
				// The last page is finished with lastPage true, which makes sure a signature field
				// exists.
				this.FinishPage(true);
			}
			int num;
			if (this.documentBuilder != null)
			{
				// The builder writes everything and returns the total byte length.
				num = this.documentBuilder.Render(this.documentWriter, base.GetOutput());
			}
			else
			{
				global::cytanor.shared.utils.MemoryStream stream = new global::cytanor.shared.utils.MemoryStream();
				this.documentWriter.WriteObjects(stream);
				byte[] array = stream.toByteArray();
				base.GetOutput().addPage(array);
				// Remaining objects are appended as one final chunk; the total is the page bytes
				// plus this chunk.
				num = this.offset + array.Length;
			}
			PdfSignatureObject signature = this.pageRenderer.GetSignature();
			if (signature != null)
			{
				// The signature is applied only after every byte is in the output, using the total
				// length.
				signature.ApplySignature(base.GetOutput(), num);
			}
		}

		/// <summary>
		/// Keys looked up in the user properties; the methods above use the same literals directly.
		/// </summary>
		public const string NAVIGATION = "navview";

		public const string NAVIGATION_OUTLINES = "bookmarks";

		public const string NAVIGATION_THUMBNAILS = "pages";

		public const string OWNER_PASS = "opass";

		public const string USER_PASS = "upass";

		public const string ALG_TYPE = "algtype";

		public const string ENCRYPT_METADATA = "encryptmeta";

		public const string USERPROP_PDFA = "pdfa";

		public const string USERPROP_PDFFASTWEBVIEW = "fastwebview";

		public const string PDF_STRUCTURE_TREE = "pdftags";

		/// <summary>
		/// Set by SetUpEncryption; when true, setMetaData refuses PDF/A.
		/// </summary>
		private bool encrypted;

		private IPdfEncryptor encryptor;

		private bool clipboardEnabled;

		private bool printingEnabled;

		private global::java.util.Date creationDate;

		private bool groupTreeVisible;

		/// <summary>
		/// Holds the open page's bytes; null when no page is open.
		/// </summary>
		private global::cytanor.shared.utils.MemoryStream pageStream;

		private PdfDocumentWriter documentWriter;

		private PdfContext context;

		private PdfPageRenderer pageRenderer;

		private PdfRenderer renderer;

		/// <summary>
		/// In direct mode, the bytes already passed to the output; it sets where the next page
		/// starts.
		/// </summary>
		private int offset;

		/// <summary>
		/// Non-null only when "fastwebview" is true.
		/// </summary>
		private PdfDocumentBuilder documentBuilder;

		private global::java.util.Properties userProperties;

		private PageObject currentPage;
	}
}
