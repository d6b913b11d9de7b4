/*
 * A page renderer that builds an XLSX workbook from report pages. setUserProperties,
 * setPageLayout, setColumnWidths, setOutput and setMetaData only store their values in fields. For
 * the last two settings, each falls back to a static config value when its property is absent.
 * startDocument then creates the XlsxWriter from the stored output and metadata and passes the
 * options to it, so those setters have to run first. Each startPage enters a new level on the
 * writer and starts a fresh row table, and endDocument calls Finish. The getters expose the stored
 * layout values and the writer to part writers such as the content-types part.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.config;
using cytanor.report;
using cytanor.report.output;
using cytanor.report.renderer;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using cytanor.report.renderer.xlsx;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	public class XlsxDocumentWriter : PageRendererBase
	{
		/// <summary>
		/// Read only when the "celldistribution" property is absent; its string value must name a
		/// LayoutMode constant.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static cytanor.config.ConfigValue cellDistributionConfig;

		/// <summary>
		/// Fallback used only when the "celltruncate" property is absent.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static cytanor.config.ConfigValue cellTruncateConfig;

		/// <summary>
		/// Stays null until startDocument runs, so GetPartWriter returns null before that call.
		/// </summary>
		private XlsxWriter writer;

		private bool firstGroupAsSheets;

		private int groupLevel;

		private bool cellTruncate;

		private LayoutMode cellDistribution;

		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		private XlsxLayoutRenderer layout;

		private TextMeasurer capabilities;

		private IDocumentProperties metaData;

		/// <summary>
		/// Created in setOutput and handed to the XlsxWriter in startDocument, so setOutput has to
		/// run before startDocument.
		/// </summary>
		private PageBufferStream output;

		private int pageWidth;

		private int pageHeight;

		private int topMargin;

		private int leftMargin;

		private int bottomMargin;

		private int rightMargin;

		private bool landscape;

		/// <summary>
		/// The array is stored as given, with no copy, so later changes by the caller show through
		/// GetColumnWidths.
		/// </summary>
		private int[] columnWidths;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			127,
			162,
			233,
			70,
			205,
			140
		})]
		public XlsxDocumentWriter()
		{
			this.layout = new XlsxLayoutRenderer(this);
			this.capabilities = new TextMeasurer();
		}

		[LineNumberTable(82)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public override IGraphicsSurface getLayout()
		{
			return this.layout;
		}

		[LineNumberTable(90)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public override IRendererCapabilities getCapabilities()
		{
			return this.capabilities;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			130,
			136,
			104
		})]
		public override void setMetaData(IDocumentProperties metaData)
		{
			base.setMetaData(metaData);
			this.metaData = metaData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			115,
			66,
			136,
			100,
			162,
			104,
			107,
			127,
			2,
			127,
			17,
			227,
			75,
			156,
			109,
			100,
			143,
			155,
			156,
			109,
			100,
			153,
			219
		})]
		public override void setUserProperties(Properties props)
		{
			// The base class sees the properties even when they are null. On null this method
			// returns early, and every option field keeps its earlier value.
			base.setUserProperties(props);
			if (props == null)
			{
				return;
			}
			// The debug dump masks the value of any key containing "password" in any case. For
			// example, "DbPassword" is logged as "DbPassword = ****".
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("XlsxDocumentWriter.setUserProperties");
				Iterator iterator = props.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					object value = entry.getValue();
					string key = java.lang.String.valueOf(entry.getKey());
					if (key.ToLowerInvariant().Contains("password"))
					{
						value = "****";
					}
					BaseUtils.debug(new StringBuilder().append(entry.getKey()).append(" = ").append(value).toString());
				}
			}
			// Defaults to 0 when the property is absent; a non-numeric value makes parseInt throw.
			this.groupLevel = Integer.parseInt(props.getProperty("grouplevel", "0"));
			// An explicit property overrides the config value. parseBoolean gives true only for
			// "true" in any case, so "yes" gives false.
			string property = props.getProperty("celltruncate");
			if (property != null)
			{
				this.cellTruncate = java.lang.Boolean.parseBoolean(property);
			}
			else
			{
				this.cellTruncate = ((java.lang.Boolean)cellTruncateConfig.get()).booleanValue();
			}
			this.firstGroupAsSheets = java.lang.Boolean.parseBoolean(props.getProperty("firstgroupassheets", "false"));
			string property2 = props.getProperty("celldistribution");
			if (property2 != null)
			{
				// valueOf needs the exact name of a LayoutMode constant; any other text throws.
				this.cellDistribution = LayoutMode.valueOf(props.getProperty("celldistribution"));
			}
			else
			{
				this.cellDistribution = LayoutMode.valueOf((string)cellDistributionConfig.get());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			129,
			67,
			146,
			104,
			136,
			136,
			105,
			105,
			105,
			137
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightBottom)
		{
			bool flag = landscape;
			// The base class gets the layout first, then each value is stored for the getters. The
			// parameter rightBottom is stored as the right margin.
			base.setPageLayout(width, height, flag, topMargin, leftMargin, bottomMargin, rightBottom);
			this.pageWidth = width;
			this.pageHeight = height;
			this.landscape = flag;
			this.topMargin = topMargin;
			this.leftMargin = leftMargin;
			this.bottomMargin = bottomMargin;
			this.rightMargin = rightBottom;
		}

		[LineNumberTable(new byte[]
		{
			159,
			99,
			98,
			104
		})]
		public override void setColumnWidths(int[] widths)
		{
			this.columnWidths = widths;
		}

		[LineNumberTable(181)]
		internal virtual int[] GetColumnWidths()
		{
			return this.columnWidths;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			95,
			98,
			200,
			173
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setOutput(DocumentOutput pages)
		{
			base.setOutput(pages);
			this.output = new PageBufferStream(pages);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			90,
			66,
			104,
			235,
			69,
			121,
			114,
			114,
			114,
			114,
			172,
			140,
			105
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void startDocument()
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("XlsxDocumentWriter.startDocument");
			}
			// The options are passed to the writer before CreateDrawingPart and layout.Initialize
			// run, and base.startDocument runs last. The first-group flag goes to SetAutoFilter,
			// the group level to SetIndentLevel, and cell truncation to SetRowAutoFit.
			this.writer = new XlsxWriter(this, this.output, this.metaData);
			this.writer.SetAutoFilter(this.firstGroupAsSheets);
			this.writer.SetIndentLevel(this.groupLevel);
			this.writer.SetRowAutoFit(this.cellTruncate);
			this.writer.SetRenderMode(this.cellDistribution);
			this.writer.CreateDrawingPart();
			this.layout.Initialize();
			base.startDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			84,
			98,
			104,
			235,
			71,
			140,
			137
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void endDocument()
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("XlsxDocumentWriter.endDocument");
			}
			// The writer finishes before the base class ends the document.
			this.writer.Finish();
			base.endDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			79,
			66,
			135,
			104,
			255,
			13,
			69,
			140,
			120,
			140,
			248,
			71,
			110,
			114,
			107,
			171,
			255,
			7,
			69,
			153
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void startPage()
		{
			base.startPage();
			if (BaseUtils.isDebug())
			{
				// The logged number adds 1 because EnterLevel has not yet run. A page entered at
				// level 0 is logged as 1.
				BaseUtils.debug(new StringBuilder().append("XlsxDocumentWriter.startPage: ").append(this.writer.GetLevel() + 1).toString());
			}
			this.writer.EnterLevel();
			// Row state for the new level is reset after EnterLevel, so the reset uses the new
			// level number.
			this.writer.SetRowHidden(false, this.writer.GetLevel());
			this.writer.AddCellRow();
			this.writer.SetRowCollapsed(false, this.writer.GetLevel());
			// When IsAutoFilter holds, the first cell gets the sheet name trimmed and cut to at most 25
			// characters, plus " - 1". For example, a 30-character name becomes its first 25
			// characters followed by " - 1", 29 characters in all.
			if (this.writer.IsAutoFilter())
			{
				string text = java.lang.String.instancehelper_trim(this.writer.GetSheetName());
				if (java.lang.String.instancehelper_length(text) > 25)
				{
					text = java.lang.String.instancehelper_substring(text, 0, 25);
				}
				this.writer.AddString(new StringBuilder().append(text).append(" - 1").toString());
			}
			// Each page starts with a new XlsxTable as its current row holder.
			this.writer.SetCurrentRow(new XlsxTable(this.writer));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			69,
			66,
			135,
			104,
			141
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void endPage()
		{
			base.endPage();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("XlsxDocumentWriter.endPage");
			}
		}

		[LineNumberTable(311)]
		protected internal virtual XlsxWriter GetPartWriter()
		{
			return this.writer;
		}

		[LineNumberTable(320)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		internal virtual LayoutMode GetCellDistribution()
		{
			return this.cellDistribution;
		}

		[LineNumberTable(328)]
		internal virtual bool IsCellTruncate()
		{
			return this.cellTruncate;
		}

		[LineNumberTable(336)]
		public virtual int GetPageWidth()
		{
			return this.pageWidth;
		}

		[LineNumberTable(344)]
		public virtual int GetPageHeight()
		{
			return this.pageHeight;
		}

		[LineNumberTable(352)]
		public virtual bool IsLandscape()
		{
			return this.landscape;
		}

		[LineNumberTable(360)]
		public virtual int GetLeftMargin()
		{
			return this.leftMargin;
		}

		[LineNumberTable(368)]
		public virtual int GetTopMargin()
		{
			return this.topMargin;
		}

		[LineNumberTable(376)]
		public virtual int GetRightMargin()
		{
			return this.rightMargin;
		}

		[LineNumberTable(384)]
		public virtual int GetBottomMargin()
		{
			return this.bottomMargin;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			117
		})]
		static XlsxDocumentWriter()
		{
			// Both config values are created once, when the class is first used.
			cellDistributionConfig = new cytanor.config.ConfigValue(ConfigKey.XLS_CELLDISTRIBUTION);
			cellTruncateConfig = new cytanor.config.ConfigValue(ConfigKey.XLS_CELLTRUNCATE);
		}

		[HideFromJava]
		protected internal object GetPartWriterObject() => this.GetPartWriter();
	}
}
