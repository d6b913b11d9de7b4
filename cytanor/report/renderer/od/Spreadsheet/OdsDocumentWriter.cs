/*
 * Adapts the page-renderer lifecycle to spreadsheet output. setOutput builds a buffered stream
 * over the output, an OdsWriter on that stream, and a layout renderer and a text measurer that
 * both wrap the same writer. Later lifecycle calls go to the base class, the writer and the
 * renderer in a fixed order. User properties and metadata are turned into writer settings. The
 * writer, renderer and measurer are created only in setOutput, so that call must come before the
 * lifecycle, layout, property and metadata calls, which dereference those fields.
 */
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.report;
using cytanor.report.output;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	public class OdsDocumentWriter : PageRendererBase
	{
		/// <summary>
		/// Set only in setOutput; it receives document and page start calls and is returned by
		/// getLayout.
		/// </summary>
		private OdsDocumentRenderer renderer;

		private PageBufferStream pageBuffer;

		private OdsWriter writer;

		private TextMeasurer measurer;

		/// <summary>
		/// Static defaults read through the config system; setUserProperties falls back to them
		/// when celldistribution or celltruncate is not given.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static ConfigValue cellDistributionConfig;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static ConfigValue cellTruncateConfig;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 162, 105 })]
		public OdsDocumentWriter()
		{
		}

		/// <summary>
		/// Overridable factory that lets subclasses supply a different writer; setOutput calls it
		/// once with the new page buffer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		protected internal virtual OdsWriter CreateContentWriter(PageBufferStream buffer)
		{
			return new OdsWriter(buffer);
		}

		/// <summary>
		/// Overridable factory for the renderer; it receives the writer just created by
		/// CreateContentWriter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(68)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		protected internal virtual OdsDocumentRenderer CreateLayout(OdsWriter writer)
		{
			return new OdsDocumentRenderer(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 136, 109, 115, 115, 114
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void setOutput(DocumentOutput pages)
		{
			// Order matters: each object below is built from the one created before it, so the
			// buffer must exist before the writer, and the writer before the renderer and the
			// measurer.
			base.setOutput(pages);
			pageBuffer = new PageBufferStream(pages);
			writer = CreateContentWriter(pageBuffer);
			renderer = CreateLayout(writer);
			measurer = new TextMeasurer(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 66, 103, 140, 104, 171, 142
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void startDocument()
		{
			// The base class runs first, then the writer, then the renderer, so the writer has
			// started its document before the renderer is told to start.
			base.startDocument();
			writer.startDocument();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("OdsDocumentWriter.startDocument");
			}
			renderer.startDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 98, 104, 171, 108, 140, 105
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void endDocument()
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("OdsDocumentWriter.endDocument");
			}
			// Reverse of startDocument: the renderer finishes first, then the writer closes its
			// document, then the base class.
			renderer.endDocument();
			writer.endDocument();
			base.endDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 66, 136, 100, 168, 104, 107, 127, 2,
			127, 17, 163, 119, 109, 109, 100, 148, 159, 1,
			120, 110, 127, 14
		})]
		public override void setUserProperties(Properties props)
		{
			base.setUserProperties(props);
			// A null set is replaced by an empty one, so every lookup below takes its default:
			// group level 0, celltruncate from config, firstgroupassheets false and
			// celldistribution from config.
			if (props == null)
			{
				props = new Properties();
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("OdsDocument.setUserProperties");
				Iterator it = ((Map)props).entrySet().iterator();
				while (it.hasNext())
				{
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)it.next();
					BaseUtils.debug(new global::java.lang.StringBuilder().append(entry.getKey()).append("=").append(entry.getValue())
						.toString());
				}
			}
			// parseInt throws NumberFormatException when grouplevel is present but is not an
			// integer; the parsed value goes to SetRevision.
			int num = global::java.lang.Integer.parseInt(props.getProperty("grouplevel", "0"));
			writer.SetRevision(num);
			// An explicit celltruncate property wins over the configured default. parseBoolean
			// yields true only for "true" in any letter case, so any other text gives false.
			string text = props.getProperty("celltruncate");
			if (text != null)
			{
				writer.SetShowGrid(global::java.lang.Boolean.parseBoolean(text));
			}
			else
			{
				writer.SetShowGrid(((global::java.lang.Boolean)cellTruncateConfig.get()).booleanValue());
			}
			// firstgroupassheets is parsed the same way and defaults to false when absent.
			int num2 = (global::java.lang.Boolean.parseBoolean(props.getProperty("firstgroupassheets", "false")) ? 1 : 0);
			writer.SetShowHeaders(num2 != 0);
			// The celldistribution text, or the configured default, goes through
			// LayoutMode.valueOf, so it must match a constant name exactly or the call throws.
			writer.SetBackgroundFill(LayoutMode.valueOf(props.getProperty("celldistribution", (string)cellDistributionConfig.get())));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 107, 65, 67, 114, 121 })]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			// The same layout values go to both the base class and the writer.
			int num = (landscape ? 1 : 0);
			base.setPageLayout(width, height, num != 0, topMargin, leftMargin, bottomMargin, rightMargin);
			writer.setPageLayout(width, height, num != 0, topMargin, leftMargin, bottomMargin, rightMargin);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 105, 98, 111 })]
		public override void setColumnWidths(int[] widths)
		{
			// Widths go only to the writer; the base class is not told.
			writer.setColumnWidths(widths);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 135, 104, 139, 110
		})]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void startPage()
		{
			base.startPage();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("OdsDocumentWriter.startPage");
			}
			renderer.startPage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 100, 130, 135, 104, 141 })]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override void endPage()
		{
			// Only the base class and the debug log see a page end; the renderer and the writer
			// are not called.
			base.endPage();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("OdsDocumentWriter.endPage");
			}
		}

		/// <summary>
		/// Returns the renderer created in setOutput, or null before that call.
		/// </summary>
		[LineNumberTable(182)]
		public override IGraphicsSurface getLayout()
		{
			return renderer;
		}

		/// <summary>
		/// The measurer built over the writer answers capability queries; it is null before
		/// setOutput.
		/// </summary>
		[LineNumberTable(190)]
		public override IRendererCapabilities getCapabilities()
		{
			return measurer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 130, 136, 114, 114, 114, 114, 114, 114,
			104, 108, 135, 109, 114, 114, 116
		})]
		public override void setMetaData(IDocumentProperties metaData)
		{
			base.setMetaData(metaData);
			writer.setThumbnailData(metaData.getThumbnailData());
			writer.SetLocale(metaData.GetLocale());
			writer.SetCurrency(metaData.GetCurrency());
			writer.setAuthor(metaData.getAuthor());
			writer.setKeywords(metaData.GetKeywords());
			writer.setComments(metaData.getComments());
			string text = metaData.getTitle();
			// A null or empty title becomes "Table1", so the writer always receives a non-empty
			// title.
			if (text == null || global::java.lang.String.instancehelper_isEmpty(text))
			{
				text = "Table1";
			}
			writer.setTitle(text);
			writer.setSubject(metaData.getSubject());
			writer.SetMetaDate(metaData.GetCreationDate());
			writer.SetCreationDate(metaData.GetModificationDate());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 87, 98, 105, 142 })]
		public override void clean()
		{
			// The null check lets clean run even when setOutput was never called or failed before
			// the writer was created.
			if (writer != null)
			{
				writer.clean();
			}
		}

		[LineNumberTable(new byte[] { 159, 135, 98, 117 })]
		static OdsDocumentWriter()
		{
			// These config values are created once per type, when the static constructor runs.
			cellDistributionConfig = new ConfigValue(ConfigKey.XLS_CELLDISTRIBUTION);
			cellTruncateConfig = new ConfigValue(ConfigKey.XLS_CELLTRUNCATE);
		}
	}
}
