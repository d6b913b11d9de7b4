/*
 * Keeps the page, column, viewer, data and version settings of one report and carries them to and
 * from XML. The constructor takes the default paper size from configuration and finds its format
 * code in PaperFormats. Each size setter repeats that match, while setPaperOrient stores the code
 * it is given. Reading runs through SetProperty, which parseElement calls for each child element's
 * value attribute and ApplyProperty calls for name-value pairs. WriteXml writes the same names, so
 * its output parses back into the same values. Version numbers and load flags are set only through
 * their internal setters and are not in the block.
 */
using cytanor.report.parser;
using java.io;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// The report-wide settings: paper (size in twips, orientation, paper format code), margins,
	/// multi-column and mailing-label layout, the formats and viewer functions the report allows,
	/// data options (distinct rows, ignored sorting/filtering, row buffer, null values), the
	/// program and XML format versions the report was saved with, and a few load flags. It reads
	/// and writes its own ReportProperties XML block: one element per setting, named like the
	/// setting, with a value attribute.
	/// </summary>
	[System.Serializable]
	public class ReportProperties : java.lang.Object, NodeParser
	{
		/// <summary>Paper format codes (as Windows and the Office formats number them) and their size in twips, portrait.</summary>
		private static readonly int[][] PaperFormats =
		{
			new int[] { 1, 12240, 15840 },  // Letter
			new int[] { 5, 12240, 20160 },  // Legal
			new int[] { 7, 10440, 15120 },  // Executive
			new int[] { 8, 16838, 23811 },  // A3
			new int[] { 9, 11906, 16838 },  // A4
			new int[] { 11, 8391, 11906 },  // A5
			new int[] { 13, 10319, 14571 }, // B5 (JIS)
		};

		/// <summary>The code for a paper size that is none of the known formats.</summary>
		public const int PAPER_USER = 256;

		/// <summary>
		/// Orientation codes held in paperOrient. The size setters ask findPaperFormat for a
		/// landscape match only when paperOrient equals ORIENT_LANDSCAPE, so any other stored
		/// number, including one read from XML, is matched as portrait.
		/// </summary>
		public const int ORIENT_PORTRAIT = 1;

		public const int ORIENT_LANDSCAPE = 2;

		/// <summary>Default paper width and height (twips) from the configured default paper format.</summary>
		internal static readonly cytanor.config.ConfigValue DefaultPaperWidth = new PaperSizeValue(true);

		internal static readonly cytanor.config.ConfigValue DefaultPaperHeight = new PaperSizeValue(false);

		/// <summary>
		/// One class serves both defaults. The bool given to the constructor goes to the base
		/// together with the DEFAULT_PAPERSIZE key, and setOuter unpacks it into width. convert
		/// then returns the width column of the matching table row when width is true and the
		/// height column when it is false.
		/// </summary>
		private sealed class PaperSizeValue : cytanor.config.ConfigValue
		{
			private bool width;

			internal PaperSizeValue(bool width) : base(Outer(java.lang.Boolean.valueOf(width), cytanor.config.ConfigKey.DEFAULT_PAPERSIZE))
			{
			}

			protected override void setOuter(object state)
			{
				width = ((java.lang.Boolean)state).booleanValue();
			}

			/// <summary>
			/// Turns the configured text into a size in twips. The trimmed text is read as a format
			/// code. Non-numeric text makes parseInt throw, which leaves code at 9, and a number
			/// not in the table makes FindFormat return null, so both fall back to the code-9 row.
			/// Example: " 5 " gives the row {5, 12240, 20160}, so width is 12240 and height 20160,
			/// while "abc" or "99" give 11906 and 16838.
			/// </summary>
			protected internal override object convert(string strValue)
			{
				int code = 9;
				try
				{
					code = java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(strValue));
				}
				catch (java.lang.NumberFormatException)
				{
				}
				int[] format = FindFormat(code) ?? FindFormat(9);
				return java.lang.Integer.valueOf(width ? format[1] : format[2]);
			}
		}

		/// <summary>
		/// Linear search of the code column. It returns the shared table row itself, not a copy, so
		/// writing into the returned array would change PaperFormats for every caller. Null means
		/// no row has the code.
		/// </summary>
		private static int[] FindFormat(int code)
		{
			for (int i = 0; i < PaperFormats.Length; i++)
			{
				if (PaperFormats[i][0] == code)
				{
					return PaperFormats[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The paper format code of a page size (landscape pages are compared turned), allowing a
		/// tolerance of 30 twips; PAPER_USER when no known format matches.
		/// </summary>
		public static int findPaperFormat(int width, int height, bool landscape)
		{
			// PaperFormats holds portrait sizes only, so a landscape page is turned back before
			// comparing. Example: width 16838 and height 11906 with landscape true become w =
			// 11906 and h = 16838, an exact match for the code-9 row.
			int w = landscape ? height : width;
			int h = landscape ? width : height;
			for (int i = 0; i < PaperFormats.Length; i++)
			{
				// Both sides must lie within 30 twips of a row, and the first row that fits is
				// returned. Example: 12250 × 15830 in portrait is 10 off the code-1 row on each
				// side and returns 1. The same numbers with landscape true are compared as 15830 ×
				// 12250, fit no row and return PAPER_USER.
				if (System.Math.Abs(PaperFormats[i][1] - w) <= 30 && System.Math.Abs(PaperFormats[i][2] - h) <= 30)
				{
					return PaperFormats[i][0];
				}
			}
			return PAPER_USER;
		}

		/// <summary>Class initialisation hook the report model calls before creating its properties.</summary>
		internal static void InitializeReportPropertiesStatics()
		{
		}

		private readonly DatabaseTables databaseTables;

		/// <summary>The engine of the report; set when the model gets its engine.</summary>
		internal Engine engine;

		/// <summary>
		/// Paper size in twips. Whenever a size setter runs, these two and paperOrient decide
		/// paperFormat; the XML reader sets all four independently.
		/// </summary>
		private int paperWidth;
		private int paperHeight;
		/// <summary>
		/// Start as portrait with no known format; the constructor then replaces paperFormat with
		/// the code it matches from the default size.
		/// </summary>
		private int paperOrient = ORIENT_PORTRAIT;
		private int paperFormat = PAPER_USER;
		/// <summary>
		/// Margins start at 1440 twips, one inch at 1440 twips per inch, and are stored exactly as
		/// given: nothing here compares them with the paper size or rejects negative values.
		/// </summary>
		private int marginLeft = 1440;
		private int marginRight = 1440;
		private int marginTop = 1440;
		private int marginBottom = 1440;

		// Multi-column layout and mailing labels.
		internal bool MultiColumnEnabled;
		internal bool FormatMultipleColumns;
		internal int ColumnCount;
		internal int ColumnWidth;
		internal int ColumnGap;
		private bool acrossThenDown;
		private int horizontal;
		/// <summary>Label width of a mailing-label layout (0: no labels).</summary>
		internal int Ou;
		/// <summary>Name and description of the label template.</summary>
		internal string labelName;
		internal string labelDescription;
		/// <summary>Label height, horizontal and vertical distance between labels.</summary>
		internal int XC;
		internal int XD;
		internal int XE;

		// Load flags set by the binary reader.
		internal bool labelAcrossThenDown;
		internal bool XG;
		internal bool XH;
		internal bool Xz = true;

		/// <summary>
		/// Starts as null. WriteXml skips the element while it is null, so such a report reads back
		/// with null again, whereas an empty array is written as an empty value and reads back as
		/// an empty array.
		/// </summary>
		private string[] enabledFormats;
		/// <summary>
		/// Viewer permissions start switched on. Reading only changes settings whose element is
		/// present, so a block that lacks, say, ExportEnabled leaves it true.
		/// </summary>
		private bool printingEnabled = true;
		private bool exportEnabled = true;
		private bool clipboardEnabled = true;
		private bool groupTreeVisible = true;
		/// <summary>
		/// These flags start false, as do distinct, the two ignore options and
		/// convertNullValuesToDefault below. rowBufferSize starts at 0 and reportLocale at null;
		/// saveDatasource is the only data option that starts true.
		/// </summary>
		private bool showSuppressedGroupTreeNodes;
		private bool formPrint;
		private bool suppressIfNoRows;
		private bool saveDatasource = true;
		private bool distinct;
		private bool ignoreSorting;
		private bool ignoreFiltering;
		private bool convertNullValuesToDefault;
		private int rowBufferSize;
		/// <summary>
		/// Null stands for no report locale. WriteXml then writes no ReportLocale element, and an
		/// empty ReportLocale value also reads back as null.
		/// </summary>
		private Locale reportLocale;

		/// <summary>
		/// Filled only through SetMajorVersion and its sibling setters. WriteXml does not write
		/// them, so reading the block never changes them.
		/// </summary>
		private int majorVersion;
		private int minorVersion;
		private int xmlMajorVersion;
		private int xmlMinorVersion;
		private bool subreport;
		private bool reportFlag;
		private bool textFormat = true;
		private bool ccFormat;
		private bool loadedFromXml;

		/// <summary>
		/// The default size arrives as Integer values from the two config entries and is matched as
		/// portrait, in step with the ORIENT_PORTRAIT start of paperOrient. Example: a configured
		/// code of 1 gives 12240 × 15840 and paperFormat 1.
		/// </summary>
		internal ReportProperties(DatabaseTables databaseTables, Engine engine)
		{
			this.databaseTables = databaseTables;
			this.engine = engine;
			paperWidth = ((java.lang.Integer)DefaultPaperWidth.get()).intValue();
			paperHeight = ((java.lang.Integer)DefaultPaperHeight.get()).intValue();
			paperFormat = findPaperFormat(paperWidth, paperHeight, false);
		}

		// Paper and margins.

		public virtual int getPaperWidth() => paperWidth;

		/// <summary>
		/// Each size setter re-runs the match with the current orientation. Setting width and
		/// height separately matches twice, and only the second result counts. A later
		/// setPaperOrient call replaces the matched code with the one it is passed, so the
		/// orientation goes in first when the code has to follow the size.
		/// </summary>
		public virtual void setPaperWidth(int width)
		{
			paperWidth = width;
			paperFormat = findPaperFormat(paperWidth, paperHeight, paperOrient == ORIENT_LANDSCAPE);
		}

		public virtual int getPaperHeight() => paperHeight;

		public virtual void setPaperHeight(int height)
		{
			paperHeight = height;
			paperFormat = findPaperFormat(paperWidth, paperHeight, paperOrient == ORIENT_LANDSCAPE);
		}

		/// <summary>
		/// One match after both sides are set. Example: 15840 × 12240 with paperOrient landscape
		/// compares as 12240 × 15840 and stores code 1; under portrait the same size stores
		/// PAPER_USER.
		/// </summary>
		public virtual void setPaperSize(int width, int height)
		{
			paperWidth = width;
			paperHeight = height;
			paperFormat = findPaperFormat(paperWidth, paperHeight, paperOrient == ORIENT_LANDSCAPE);
		}

		public virtual int getPaperOrient() => paperOrient;

		/// <summary>Orientation (1 portrait, 2 landscape) and paper format code.</summary>
		public virtual void setPaperOrient(int orient, int format)
		{
			paperOrient = orient;
			// The code is stored as passed, with no match against the current size, and stays
			// until a size setter replaces it.
			paperFormat = format;
		}

		public virtual int getMarginLeft() => marginLeft;
		public virtual void setMarginLeft(int margin) => marginLeft = margin;
		public virtual int getMarginRight() => marginRight;
		public virtual void setMarginRight(int margin) => marginRight = margin;
		public virtual int getMarginTop() => marginTop;
		public virtual void setMarginTop(int margin) => marginTop = margin;
		public virtual int getMarginBottom() => marginBottom;
		public virtual void setMarginBottom(int margin) => marginBottom = margin;

		// Layout.

		public virtual bool isFormatWithMultipleColumns() => FormatMultipleColumns;
		public virtual bool isAcrossThenDown() => acrossThenDown;
		public virtual int getHorizontal() => horizontal;
		public virtual int getLabelWidth() => Ou;

		// Output and viewer.

		public virtual string[] getEnabledFormats() => enabledFormats;
		/// <summary>
		/// Keeps the caller's array itself, so later changes to that array show up in
		/// getEnabledFormats and in the next WriteXml.
		/// </summary>
		public virtual void setEnabledFormats(string[] formats) => enabledFormats = formats;
		public virtual bool isPrintingEnabled() => printingEnabled;
		public virtual void setPrintingEnabled(bool enabled) => printingEnabled = enabled;
		public virtual bool isExportEnabled() => exportEnabled;
		public virtual bool isClipboardEnabled() => clipboardEnabled;
		public virtual bool isGroupTreeVisible() => groupTreeVisible;
		public virtual bool isShowSuppressedGroupTreeNodes() => showSuppressedGroupTreeNodes;
		public virtual bool isFormPrint() => formPrint;
		public virtual Locale getReportLocale() => reportLocale;

		// Data.

		public virtual bool isSuppressIfNoRows() => suppressIfNoRows;
		public virtual void setSuppressIfNoRows(bool suppress) => suppressIfNoRows = suppress;
		public virtual bool isSaveDatasource() => saveDatasource;
		public virtual void setSaveDatasource(bool save) => saveDatasource = save;
		public virtual bool isDistinct() => distinct;
		public virtual bool isIgnoreSorting() => ignoreSorting;
		public virtual bool isIgnoreFiltering() => ignoreFiltering;
		public virtual bool isConvertNullValuesToDefault() => convertNullValuesToDefault;
		public virtual int getRowBufferSize() => rowBufferSize;

		// Versions and load flags.

		internal virtual void SetMajorVersion(int version) => majorVersion = version;
		internal virtual void SetMinorVersion(int version) => minorVersion = version;
		internal virtual void SetXmlMajorVersion(int version) => xmlMajorVersion = version;
		internal virtual void SetXmlMinorVersion(int version) => xmlMinorVersion = version;

		/// <summary>The program version the report was saved with.</summary>
		internal virtual int GetMajorVersion() => majorVersion;
		internal virtual int GetMinorVersion() => minorVersion;

		internal virtual void SetSubreport(bool b) => subreport = b;
		internal virtual void SetReportFlag(bool b) => reportFlag = b;
		internal virtual void SetTextFormat(bool b) => textFormat = b;

		/// <summary>True when the report was read from the XML format (false for the binary one).</summary>
		internal virtual void SetLoadedFromXml(bool b) => loadedFromXml = b;

		public virtual bool isCCFormat() => ccFormat;

		// XML.

		private void SetProperty(string name, string value)
		{
			// Names match the elements WriteXml writes; an unknown name falls through and changes
			// nothing. Integer.parseInt throws NumberFormatException on text such as "" or "12.5"
			// before the field is assigned, so the old value stays. Boolean.parseBoolean gives
			// true only for "true" in any letter case and false for everything else, including "1"
			// or "yes".
			switch (name)
			{
				// Reading PaperWidth, PaperHeight or PaperOrient does not run findPaperFormat.
				// paperFormat is whatever the PaperFormat element holds, or keeps its earlier
				// value when that element is missing.
				case "PaperWidth": paperWidth = java.lang.Integer.parseInt(value); break;
				case "PaperHeight": paperHeight = java.lang.Integer.parseInt(value); break;
				case "PaperOrient": paperOrient = java.lang.Integer.parseInt(value); break;
				case "PaperFormat": paperFormat = java.lang.Integer.parseInt(value); break;
				case "MarginLeft": marginLeft = java.lang.Integer.parseInt(value); break;
				case "MarginRight": marginRight = java.lang.Integer.parseInt(value); break;
				case "MarginTop": marginTop = java.lang.Integer.parseInt(value); break;
				case "MarginBottom": marginBottom = java.lang.Integer.parseInt(value); break;
				case "MultiColumn": MultiColumnEnabled = java.lang.Boolean.parseBoolean(value); break;
				case "FormatMultipleColumns": FormatMultipleColumns = java.lang.Boolean.parseBoolean(value); break;
				case "ColumnCount": ColumnCount = java.lang.Integer.parseInt(value); break;
				case "ColumnWidth": ColumnWidth = java.lang.Integer.parseInt(value); break;
				case "ColumnGap": ColumnGap = java.lang.Integer.parseInt(value); break;
				case "AcrossThenDown": acrossThenDown = java.lang.Boolean.parseBoolean(value); break;
				case "Horizontal": horizontal = java.lang.Integer.parseInt(value); break;
				case "LabelWidth": Ou = java.lang.Integer.parseInt(value); break;
				// Splits at every comma without trimming, so "a, b" yields "a" and " b". The
				// length check keeps an empty value from turning into a one-element array that
				// holds an empty string.
				case "EnabledFormats": enabledFormats = value.Length == 0 ? new string[0] : value.Split(','); break;
				case "PrintingEnabled": printingEnabled = java.lang.Boolean.parseBoolean(value); break;
				case "ExportEnabled": exportEnabled = java.lang.Boolean.parseBoolean(value); break;
				case "ClipboardEnabled": clipboardEnabled = java.lang.Boolean.parseBoolean(value); break;
				case "GroupTreeVisible": groupTreeVisible = java.lang.Boolean.parseBoolean(value); break;
				case "ShowSuppressedGroupTreeNodes": showSuppressedGroupTreeNodes = java.lang.Boolean.parseBoolean(value); break;
				case "FormPrint": formPrint = java.lang.Boolean.parseBoolean(value); break;
				case "SuppressIfNoRows": suppressIfNoRows = java.lang.Boolean.parseBoolean(value); break;
				case "SaveDatasource": saveDatasource = java.lang.Boolean.parseBoolean(value); break;
				case "Distinct": distinct = java.lang.Boolean.parseBoolean(value); break;
				case "IgnoreSorting": ignoreSorting = java.lang.Boolean.parseBoolean(value); break;
				case "IgnoreFiltering": ignoreFiltering = java.lang.Boolean.parseBoolean(value); break;
				case "ConvertNullValuesToDefault": convertNullValuesToDefault = java.lang.Boolean.parseBoolean(value); break;
				case "RowBufferSize": rowBufferSize = java.lang.Integer.parseInt(value); break;
				// forLanguageTag reads the BCP 47 tag that WriteXml writes with toLanguageTag,
				// e.g. "de-CH". An empty value becomes null here rather than the root locale that
				// forLanguageTag would return for it.
				case "ReportLocale": reportLocale = value.Length == 0 ? null : Locale.forLanguageTag(value); break;
			}
		}

		/// <summary>A property line of the old XML format, by name; a malformed number is reported to the parser.</summary>
		internal virtual void ApplyProperty(string name, string value, ReportParser parser)
		{
			// Parses the same way as parseElement, but a malformed number goes to parser.AddError
			// instead of being printed. In both cases the field keeps its earlier value and later
			// properties still load.
			try
			{
				SetProperty(name, value);
			}
			catch (java.lang.NumberFormatException ex)
			{
				parser.AddError(ex);
			}
		}

		public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// Each element that carries a value attribute goes to SetProperty under its tag name;
			// an element without one, or a null attribute list, changes nothing. Null is returned
			// for every tag.
			string value = atts == null ? null : atts.getValue("value");
			if (value != null)
			{
				try
				{
					SetProperty(tag, value);
				}
				catch (java.lang.NumberFormatException ex)
				{
					// Only printed: the field keeps its previous value and reading continues with
					// the next element.
					BaseUtils.printStackTrace(ex);
				}
			}
			return null;
		}

		public virtual void parseText(string text, Map parserMap)
		{
		}

		public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
		}

		/// <summary>
		/// Reading happens in parseElement alone; parseText, parseEndElement and parseDOM do
		/// nothing.
		/// </summary>
		public virtual bool isDOMParser() => false;

		public virtual void parseDOM(org.w3c.dom.Node node, Map parserMap)
		{
		}

		/// <summary>Writes the ReportProperties block that parseElement reads back.</summary>
		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// The settings are gathered in sb first at indent level i + 1 and then printed between
			// the opening and closing ReportProperties tags at level i. For example, with i = 1
			// the tags sit at level 1 and every setting at level 2.
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			int j = i + 1;
			XmlHelper.AppendProperty(sb, j, "PaperWidth", XmlHelper.IntToString(paperWidth));
			XmlHelper.AppendProperty(sb, j, "PaperHeight", XmlHelper.IntToString(paperHeight));
			XmlHelper.AppendProperty(sb, j, "PaperOrient", XmlHelper.IntToString(paperOrient));
			XmlHelper.AppendProperty(sb, j, "PaperFormat", XmlHelper.IntToString(paperFormat));
			XmlHelper.AppendProperty(sb, j, "MarginLeft", XmlHelper.IntToString(marginLeft));
			XmlHelper.AppendProperty(sb, j, "MarginRight", XmlHelper.IntToString(marginRight));
			XmlHelper.AppendProperty(sb, j, "MarginTop", XmlHelper.IntToString(marginTop));
			XmlHelper.AppendProperty(sb, j, "MarginBottom", XmlHelper.IntToString(marginBottom));
			XmlHelper.AppendProperty(sb, j, "MultiColumn", XmlHelper.BoolToString(MultiColumnEnabled));
			XmlHelper.AppendProperty(sb, j, "FormatMultipleColumns", XmlHelper.BoolToString(FormatMultipleColumns));
			XmlHelper.AppendProperty(sb, j, "ColumnCount", XmlHelper.IntToString(ColumnCount));
			XmlHelper.AppendProperty(sb, j, "ColumnWidth", XmlHelper.IntToString(ColumnWidth));
			XmlHelper.AppendProperty(sb, j, "ColumnGap", XmlHelper.IntToString(ColumnGap));
			XmlHelper.AppendProperty(sb, j, "AcrossThenDown", XmlHelper.BoolToString(acrossThenDown));
			XmlHelper.AppendProperty(sb, j, "Horizontal", XmlHelper.IntToString(horizontal));
			XmlHelper.AppendProperty(sb, j, "LabelWidth", XmlHelper.IntToString(Ou));
			// Written only when set; see enabledFormats for how null and an empty list come back
			// on reading.
			if (enabledFormats != null)
			{
				XmlHelper.AppendProperty(sb, j, "EnabledFormats", string.Join(",", enabledFormats));
			}
			XmlHelper.AppendProperty(sb, j, "PrintingEnabled", XmlHelper.BoolToString(printingEnabled));
			XmlHelper.AppendProperty(sb, j, "ExportEnabled", XmlHelper.BoolToString(exportEnabled));
			XmlHelper.AppendProperty(sb, j, "ClipboardEnabled", XmlHelper.BoolToString(clipboardEnabled));
			XmlHelper.AppendProperty(sb, j, "GroupTreeVisible", XmlHelper.BoolToString(groupTreeVisible));
			XmlHelper.AppendProperty(sb, j, "ShowSuppressedGroupTreeNodes", XmlHelper.BoolToString(showSuppressedGroupTreeNodes));
			XmlHelper.AppendProperty(sb, j, "FormPrint", XmlHelper.BoolToString(formPrint));
			XmlHelper.AppendProperty(sb, j, "SuppressIfNoRows", XmlHelper.BoolToString(suppressIfNoRows));
			XmlHelper.AppendProperty(sb, j, "SaveDatasource", XmlHelper.BoolToString(saveDatasource));
			XmlHelper.AppendProperty(sb, j, "Distinct", XmlHelper.BoolToString(distinct));
			XmlHelper.AppendProperty(sb, j, "IgnoreSorting", XmlHelper.BoolToString(ignoreSorting));
			XmlHelper.AppendProperty(sb, j, "IgnoreFiltering", XmlHelper.BoolToString(ignoreFiltering));
			XmlHelper.AppendProperty(sb, j, "ConvertNullValuesToDefault", XmlHelper.BoolToString(convertNullValuesToDefault));
			XmlHelper.AppendProperty(sb, j, "RowBufferSize", XmlHelper.IntToString(rowBufferSize));
			if (reportLocale != null)
			{
				XmlHelper.AppendProperty(sb, j, "ReportLocale", reportLocale.toLanguageTag());
			}
			string indent = BaseUtils.getIndent(i);
			pw.print(indent + "<" + XMLTag.ReportProperties.name() + ">\n");
			pw.print(sb.toString());
			pw.print(indent + "</" + XMLTag.ReportProperties.name() + ">\n");
		}
	}
}
