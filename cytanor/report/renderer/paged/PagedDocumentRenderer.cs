/*
 * Renders report pages into per-page binary blobs and hands them to a DocumentOutput. The
 * constructor chains a text renderer into an embedded font writer, a section writer and a
 * JavaDocumentRenderer, which is the drawing surface returned by getLayout. setPageLayout must run
 * before endPage because endPage reads the stored dimensions. Each endPage writes a header, a
 * version block, a document block on page 1 only, a page geometry block, the fonts and sections,
 * and a checksum. endDocument then adds the outline as a group tree.
 */
using cytanor.config;
using cytanor.report;
using cytanor.report.output;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.sec;
using cytanor.shared.utils;
using java.awt;
using CharSequence = java.lang.CharSequence;

namespace cytanor.report.renderer.paged
{
	public class PagedDocumentRenderer : PageRendererBase
	{
		public PagedDocumentRenderer()
			: this(new FontTextRenderer())
		{
		}

		/// <summary>
		/// The same FontTextRenderer serves as the capabilities object and feeds the font writer,
		/// which in turn feeds the section writer.
		/// </summary>
		protected internal PagedDocumentRenderer(FontTextRenderer textRenderer)
		{
			pageNumber = 1;
			capabilities = textRenderer;
			fontWriter = new EmbeddedFontWriter(textRenderer);
			sectionWriter = new SectionStreamWriter(fontWriter, new Point());
			documentRenderer = new JavaDocumentRenderer(sectionWriter);
		}

		protected internal virtual DocumentOutput CreateDocumentOutput()
		{
			return GetOutput();
		}

		public override IGraphicsSurface getLayout()
		{
			return this.documentRenderer;
		}

		public override IRendererCapabilities getCapabilities()
		{
			return this.capabilities;
		}

		public override void startDocument()
		{
			base.startDocument();
		}

		public override void endDocument()
		{
			base.endDocument();
			// The group tree is built only after the base class finishes, so the outline contains
			// every page.
			this.GetOutput().setGroupTree(ExportDataWriter.BuildGroupTree(this.documentRenderer.GetOutline()));
		}

		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			base.setPageLayout(width, height, landscape, topMargin, leftMargin, bottomMargin, rightMargin);
			this.width = width;
			this.height = height;
			this.landscape = landscape;
			this.topMargin = topMargin;
			this.leftMargin = leftMargin;
			this.bottomMargin = bottomMargin;
			this.rightMargin = rightMargin;
			// Drawing coordinates start at the top-left margin corner.
			this.documentRenderer.SetOrigin(leftMargin, topMargin);
		}

		public override void startPage()
		{
			base.startPage();
			this.documentRenderer.startPage();
		}

		public override void endPage()
		{
			base.endPage();
			MemoryStream memoryStream = new MemoryStream();
			ExportDataWriter.WriteHeader(memoryStream);
			memoryStream.writeUTF8Int(0);
			int num = memoryStream.size();
			memoryStream.writeStringJava2(CharSequence.Cast(Engine.getVersion()));
			memoryStream.writeStringJava2(CharSequence.Cast("2.1"));
			memoryStream.insertUTF8Int(num, memoryStream.size() - num);
			// Document-wide settings are sent only with the first page.
			if (this.pageNumber == 1)
			{
				memoryStream.writeUTF8Int(5);
				int num2 = memoryStream.size();
				IDocumentProperties j = this.GetMetaData();
				string[] enabledFormats = this.GetMetaData().getEnabledFormats();
				// Builds a flag mask. For example, form print, printing enabled and a visible
				// group tree give 1|2|16 = 19.
				int num3 = 0;
				if (j.isFormPrint())
				{
					num3 |= 1;
				}
				if (j.isPrintingEnabled())
				{
					num3 |= 2;
				}
				if (j.isClipboardEnabled())
				{
					num3 |= 4;
				}
				// Export is flagged when no format list exists, or when the list is non-empty and
				// its first entry is not export-not-enabled. An empty array leaves the flag clear.
				if (enabledFormats == null || (enabledFormats.Length > 0 && !"export-not-enabled".Equals(enabledFormats[0])))
				{
					num3 |= 8;
				}
				if (j.isGroupTreeVisible())
				{
					num3 |= 16;
				}
				if (((global::java.lang.Boolean)fontAutoScaling.get()).booleanValue())
				{
					num3 |= 32;
				}
				if (CryptoUtils.IsAes256Supported())
				{
					num3 |= 128;
				}
				memoryStream.writeUTF8Int(num3);
				if (enabledFormats == null)
				{
					memoryStream.writeUTF8Int(0);
				}
				else
				{
					memoryStream.writeUTF8Int(enabledFormats.Length);
					for (int i = 0; i < enabledFormats.Length; i++)
					{
						memoryStream.writeStringJava2(CharSequence.Cast(enabledFormats[i]));
					}
				}
				// Derives a short name from the home URL path by removing the extension and then
				// the directories. For example, /reports/sales.rpt becomes /reports/sales and then
				// sales. Each step applies only when its separator index is above 0.
				string str = this.GetMetaData().GetHomeUrl().getPath();
				int num4 = str.LastIndexOf('.');
				if (num4 > 0)
				{
					str = str.Substring(0, num4);
				}
				int num5 = str.LastIndexOf('/');
				if (num5 > 0)
				{
					str = str.Substring(num5 + 1);
				}
				string text = this.GetMetaData().getTitle();
				// An empty or missing title falls back to the derived name.
				if (text == null || text.Length == 0)
				{
					text = str;
				}
				memoryStream.writeStringJava2(CharSequence.Cast(text));
				memoryStream.writeStringJava2(CharSequence.Cast(str));
				memoryStream.insertUTF8Int(num2, memoryStream.size() - num2);
			}
			memoryStream.writeUTF8Int(6);
			int num6 = memoryStream.size();
			memoryStream.writeUTF8Int(this.pageNumber);
			// Writes the printable area. For example, a width of 612 with left and right margins
			// of 36 gives 540.
			memoryStream.writeUTF8Int(this.width - this.leftMargin - this.rightMargin);
			memoryStream.writeUTF8Int(this.height - this.topMargin - this.bottomMargin);
			memoryStream.writeUTF8Int(this.leftMargin);
			memoryStream.writeUTF8Int(this.rightMargin);
			memoryStream.writeUTF8Int(this.topMargin);
			memoryStream.writeUTF8Int(this.bottomMargin);
			// 1 means portrait and 2 means landscape.
			memoryStream.writeUTF8Int((!this.landscape) ? 1 : 2);
			memoryStream.writeLong(this.GetMetaData().GetSaveDate().getTime());
			memoryStream.insertUTF8Int(num6, memoryStream.size() - num6);
			DocumentOutput documentOutput = this.CreateDocumentOutput();
			// Fonts are written before sections, and both go after the page block.
			this.fontWriter.WriteTo(memoryStream, documentOutput);
			this.sectionWriter.WriteTo(memoryStream);
			ExportDataWriter.AppendAdler32Checksum(memoryStream);
			documentOutput.addPage(memoryStream.toByteArray());
			this.pageNumber++;
			// Advances the page counter and passes the next page's number to the outline.
			this.documentRenderer.SetOutlineLevel(this.pageNumber);
		}

		public static void TypeInitHelper()
		{
		}

		static PagedDocumentRenderer()
		{
			fontAutoScaling = new ConfigValue(ConfigKey.FONT_AUTO_SCALING);
		}

		/// <summary>
		/// Read on each endPage for the first page to set the auto-scaling flag (32).
		/// </summary>
		private static readonly ConfigValue fontAutoScaling;

		private readonly FontTextRenderer capabilities;

		private readonly EmbeddedFontWriter fontWriter;

		private readonly SectionStreamWriter sectionWriter;

		private readonly JavaDocumentRenderer documentRenderer;

		/// <summary>
		/// Starts at 1; only page 1 receives the document settings block.
		/// </summary>
		private int pageNumber;

		private int width;

		private int height;

		private bool landscape;

		private int topMargin;

		private int leftMargin;

		private int bottomMargin;

		private int rightMargin;
	}
}
