/*
 * Builds a spreadsheet document package as a zip archive on a caller's output stream, writing XML
 * parts through StAX writers and collecting reusable styles in per-kind IdRegistry objects. The
 * constructor sets up the zip stream, an XML writer over it and the part objects, but writes
 * nothing yet. startDocument writes the mimetype and settings entries, then redirects every
 * element and text write to a temporary XML file, so the body can be produced while styles, fonts
 * and images keep accumulating. endDocument switches back to the archive writer, hands the sorted
 * registries and font list to the content and styles parts, writes meta, an optional thumbnail and
 * the manifest, and closes the zip.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 109


namespace cytanor.report.renderer.od.Spreadsheet
{
	/// <summary>
	/// Owner object passed as this to every part and style object it creates. It holds the single
	/// zip stream, the switch between archive and temp XML output, the style registries, and the
	/// page and sheet settings that those objects read back through the getters.
	/// </summary>
	[SourceFile("SourceFile")]
	public class OdsWriter : global::java.lang.Object
	{
		/// <summary>
		/// XML writer over archiveStream, so its output goes into whichever zip entry is open; it
		/// is current before startDocument and again after endDocument switches back.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::javax.xml.stream.XMLStreamWriter archiveXmlWriter;

		/// <summary>
		/// Single zip stream for the whole package; PutEntry opens entries, FlushEntry closes them,
		/// and WriteEntryFromStream writes raw bytes straight into it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::java.util.zip.ZipOutputStream zipStream;

		/// <summary>
		/// Buffered layer between the archive XML writer and the zip stream; CopyTempToArchive also
		/// copies the temp file through it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::java.io.BufferedOutputStream archiveStream;

		/// <summary>
		/// Holds the body XML from startDocument until CopyTempToArchive; null before
		/// startDocument.
		/// </summary>
		private global::java.io.File tempFile;

		private global::java.io.OutputStream tempStream;

		private global::javax.xml.stream.XMLStreamWriter tempXmlWriter;

		/// <summary>
		/// Target of StartElement, WriteAttribute, WriteText and the other XML helpers;
		/// startDocument points it at tempXmlWriter and endDocument points it back at
		/// archiveXmlWriter, so callers never pick the destination.
		/// </summary>
		private global::javax.xml.stream.XMLStreamWriter currentXmlWriter;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MetaDataPart metaData;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SettingsDocument settings;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ContentXml content;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private StylesPart styles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ManifestWriter manifest;

		/// <summary>
		/// Each IdRegistry field collects one kind of style through its Cache method and is read
		/// back sorted in endDocument; all are built with 0 except numberStyles, which is built
		/// with 1000.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry rowStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry cellRefs;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry cellStyleRefs;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry tableCellStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry textStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry graphicStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry paragraphStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry borderLineStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry drawingStyles;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IdRegistry numberStyles;

		/// <summary>
		/// Declared fonts keyed by resolved name; seeded with four defaults, extended by
		/// RegisterFontFace, and sorted by name for both content and styles in endDocument.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/renderer/od/ods/l;>;")]
		private global::java.util.Map fontFaces;

		/// <summary>
		/// Static, so shared by all writers; filled only by FontMappingConfig.changed, which maps
		/// Monospaced, Serif and SansSerif to configured names.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private static global::java.util.Map fontAliases;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::cytanor.config.ConfigValues fontMappingConfig;

		/// <summary>
		/// Bumped once per CreateSheetItem call through IncrementTableCount and passed to the
		/// metadata in endDocument.
		/// </summary>
		private int tableCount;

		/// <summary>
		/// Incremented through IncrementRowCount and reported to the metadata as its cell count.
		/// </summary>
		private int rowCount;

		private int objectCount;

		/// <summary>
		/// PNG bytes written as Thumbnails/thumbnail.png in endDocument when not null.
		/// </summary>
		private byte[] thumbnailData;

		private global::java.util.Locale locale;

		private global::java.util.Currency currency;

		private string title;

		/// <summary>
		/// Handed to each table created by CreateSheetItem; the array reference is stored, so later
		/// changes to its elements by the caller show up in tables created afterwards.
		/// </summary>
		private int[] columnWidths;

		/// <summary>
		/// Locale-based style registered by SetLocale; null until SetLocale has been called.
		/// </summary>
		private NumberStyle2 currentSheet;

		/// <summary>
		/// Running shape index shared by CreateShape and CreateBitmapShape.
		/// </summary>
		private int shapeCounter;

		/// <summary>
		/// Timestamp given to each zip entry; set lazily by GetCreationDate or explicitly by
		/// SetCreationDate.
		/// </summary>
		private global::java.util.Date creationDate;

		private int revision;

		private bool showGrid;

		private bool showHeaders;

		private global::cytanor.report.renderer.doc.LayoutMode backgroundFill;

		private int pageWidth;

		private int pageHeight;

		private bool landscape;

		private int marginTop;

		private int marginLeft;

		private int marginBottom;

		private int marginRight;

		/// <summary>
		/// Closes the innermost open element on the current writer; like the other XML helpers
		/// here, it turns an XMLStreamException into a ReportException through the factory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 77, 66, 190, 3, 98, 141 })]
		internal virtual void EndElement()
		{
			try
			{
				currentXmlWriter.writeEndElement();
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// StAX accepts an attribute only right after StartElement or EmptyElement, before any text
		/// or child element is written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 80, 66, 191, 1, 3, 98, 141 })]
		internal virtual void WriteAttribute(string name, string value)
		{
			try
			{
				currentXmlWriter.writeAttribute(name, value);
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 84, 130, 191, 0, 3, 98, 141 })]
		internal virtual void StartElement(string name)
		{
			try
			{
				currentXmlWriter.writeStartElement(name);
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Registers the border line style in borderLineStyles and returns what the registry hands
		/// back; that registry becomes the styles part's secondary styles in endDocument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(867)]
		internal virtual BorderLineStyle CacheCellStyle(BorderLineStyle style)
		{
			return (BorderLineStyle)borderLineStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// Builds a border line style without registering it; route it through CacheCellStyle to
		/// have it written out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(586)]
		internal virtual BorderLineStyle CreateCellStyle(CellBorders.BorderStyle borderStyle, float width)
		{
			return new BorderLineStyle(this, borderStyle, width);
		}

		[LineNumberTable(1223)]
		internal virtual bool ShowsGrid()
		{
			return showGrid;
		}

		[LineNumberTable(1248)]
		[DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nullable;" })]
		public virtual global::cytanor.report.renderer.doc.LayoutMode GetBackgroundFill()
		{
			return backgroundFill;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(685)]
		internal virtual TextStyle CreateDefaultFontStyle()
		{
			return new TextStyle(this);
		}

		[LineNumberTable(1256)]
		internal virtual bool ShowsHeaders()
		{
			return showHeaders;
		}

		/// <summary>
		/// Captures the locale as it stands at call time, null before SetLocale; the same holds for
		/// every locale-taking factory below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(729)]
		internal virtual BooleanValueElement CreateRenderItem(global::cytanor.report.renderer.doc.IntKey key)
		{
			return new BooleanValueElement(this, locale, key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(750)]
		internal virtual DateStyle CreateLayoutItem(global::cytanor.report.renderer.doc.DateOrderSeparator separator, global::cytanor.report.renderer.doc.DateFormatSettings dateSettings, global::cytanor.report.renderer.doc.TimeFormatInfo timeInfo)
		{
			return new DateStyle(this, locale, separator, dateSettings, timeInfo);
		}

		/// <summary>
		/// Passes locale and currency as they are now; a later SetCurrency reassigns the field but
		/// does not change what this element was given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(694)]
		internal virtual NumberStyleElement CreateCellItem(global::cytanor.report.renderer.doc.NumberFormatSettings settings)
		{
			return new NumberStyleElement(this, locale, currency, settings);
		}

		/// <summary>
		/// Text styles registered here are handed to content as its page styles in endDocument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(849)]
		internal virtual TextStyle CacheFontStyle(TextStyle style)
		{
			return (TextStyle)textStyles.GetOrAssignId(style);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(738)]
		internal virtual DateField2 CreateImageItem(global::cytanor.report.renderer.doc.DateFormatSettings dateSettings)
		{
			return new DateField2(this, locale, dateSettings);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(703)]
		internal virtual CurrencyStyle CreateRowItem(global::cytanor.report.renderer.doc.NumberFormatSettings settings)
		{
			return new CurrencyStyle(this, locale, currency, settings);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(759)]
		internal virtual TimeField CreateShapeItem(global::cytanor.report.renderer.doc.TimeFormatInfo timeInfo)
		{
			return new TimeField(this, locale, timeInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(661)]
		internal virtual TextStyle CreateFontStyleFrom(TextPropertiesStyle textProperties)
		{
			return new TextStyle(this, textProperties);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(712)]
		internal virtual PercentageFormat CreateBorderItem(global::cytanor.report.renderer.doc.NumberFormatSettings settings)
		{
			return new PercentageFormat(this, locale, currency, settings);
		}

		/// <summary>
		/// Registers in numberStyles, whose sorted items become the content's number items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(768)]
		internal virtual NumberStyle2 CacheSheetModel(NumberStyle2 style)
		{
			return (NumberStyle2)numberStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// Counts the table, builds a fresh table style, routes it through rowStyles and uses the
		/// registry's returned instance, then has content add the table with the current column
		/// widths; setColumnWidths must come first for the widths to apply.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 11, 130, 103, 104, 105 })]
		internal virtual TableElement CreateSheetItem(string sheetName)
		{
			IncrementTableCount();
			TableStyleElement newStyle = CreateRowStyle();
			TableStyleElement tableStyle = CacheRowStyle(newStyle);
			return content.AddTable(sheetName, tableStyle, columnWidths);
		}

		/// <summary>
		/// Resolves the alias, adds a declaration under the resolved name only if none exists, and
		/// returns the resolved name so callers reference exactly what is declared. Example: with
		/// Serif aliased to a configured font X, the first call declares X and returns X; a second
		/// call finds X and adds nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 174, 66, 137, 115, 100, 150 })]
		internal virtual string RegisterFontFace(string fontName)
		{
			string text = ResolveFontName(fontName);
			FontFaceDeclaration fontFace = (FontFaceDeclaration)fontFaces.get(text);
			if (fontFace == null)
			{
				fontFaces.put(text, new FontFaceDeclaration(this, text, text));
			}
			return text;
		}

		[LineNumberTable(1164)]
		internal virtual string getTitle()
		{
			return title;
		}

		[LineNumberTable(1207)]
		internal virtual int GetDocumentVersion()
		{
			return revision;
		}

		[LineNumberTable(new byte[] { 158, 149, 130, 111 })]
		internal virtual void IncrementRowCount()
		{
			rowCount++;
		}

		/// <summary>
		/// Writes character data, which the StAX writer escapes; spaces pass through unchanged,
		/// unlike WriteWrappedText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 71, 130, 191, 0, 3, 98, 141 })]
		internal virtual void WriteText(string text)
		{
			try
			{
				currentXmlWriter.writeCharacters(text);
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 103, 65, 67, 111 })]
		internal virtual void SetContentFlag(bool include)
		{
			content.SetIncludeGraphicStyles(include);
		}

		/// <summary>
		/// Builds a row style for the index and returns the instance kept by cellRefs, whose sorted
		/// items become the content's header items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 6, 130, 105, 105 })]
		internal virtual TableRow2 CreateCellRef(int index)
		{
			TableRow2 row = new TableRow2(this, index);
			return CacheCellRef(row);
		}

		/// <summary>
		/// StAX writeEndDocument also closes any elements still open on the current writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 56, 162, 190, 3, 98, 141 })]
		internal virtual void CloseXmlDocument()
		{
			try
			{
				currentXmlWriter.writeEndDocument();
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Flushes the current writer before closing the zip entry, so buffered XML lands in the
		/// entry it belongs to; any failure comes out as IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 36, 162, 108, 191, 4, 3, 98, 141 })]
		internal virtual void FlushEntry()
		{
			try
			{
				currentXmlWriter.flush();
				zipStream.closeEntry();
			}
			catch (global::java.lang.Exception ex)
			{
				throw new global::java.lang.IllegalArgumentException(ex);
			}
		}

		/// <summary>
		/// Writes the XML declaration with the given encoding and version; the writers themselves
		/// are created with UTF-8 output in CreateXmlWriter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 87, 98, 191, 1, 3, 98, 141 })]
		internal virtual void StartXmlDocument(string encoding, string version)
		{
			try
			{
				currentXmlWriter.writeStartDocument(encoding, version);
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Opens a new entry at compression level 9 with no data yet; the caller writes its content
		/// and closes it with FlushEntry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 40, 98, 114 })]
		internal virtual void StartEmptyEntry(string name)
		{
			PutEntry(name, null, 9);
		}

		/// <summary>
		/// Writes a self-closing element; attributes may follow, but no EndElement is needed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 74, 98, 191, 0, 3, 98, 141 })]
		internal virtual void EmptyElement(string name)
		{
			try
			{
				currentXmlWriter.writeEmptyElement(name);
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Builds a column style for the index and returns the instance kept by cellStyleRefs,
		/// whose sorted items become the content items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 3, 98, 105, 105 })]
		internal virtual TableColumnStyle CreateCellStyleRef(int index)
		{
			TableColumnStyle columnStyle = new TableColumnStyle(this, index);
			return CacheCellStyleRef(columnStyle);
		}

		/// <summary>
		/// Looks the name up in the static alias map and falls back to the name itself, so "Arial"
		/// stays "Arial", and every name passes through unchanged until changed() has filled the
		/// map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 171, 162, 114, 100, 131 })]
		internal virtual string ResolveFontName(string fontName)
		{
			string text = (string)fontAliases.get(fontName);
			if (text == null)
			{
				text = fontName;
			}
			return text;
		}

		/// <summary>
		/// Draw-kind graphic style from width and color, unregistered until passed to CacheElement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(596)]
		internal virtual GraphicStyle CreateElement(float width, int color)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.Draw, width, color);
		}

		/// <summary>
		/// graphicStyles' sorted items become the content's date items in endDocument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(858)]
		internal virtual GraphicStyle CacheElement(GraphicStyle style)
		{
			return (GraphicStyle)graphicStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// Closes the temp writer and stream so every body byte is on disk, then copies the file
		/// into archiveStream, that is into whichever zip entry is open. The finally block calls
		/// clean, so the temp file is deleted whether the copy succeeds or throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 53, 162, 108, 108, 114, 110, 217, 103, 39, 103, 229, 60, 98, 141, 103, 98 })]
		internal virtual void CopyTempToArchive()
		{
			try
			{
				tempXmlWriter.close();
				tempStream.close();
				global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(tempFile);
				global::cytanor.lib.util.IOFunctions.copyData(fileInputStream, archiveStream);
				fileInputStream.close();
			}
			catch (global::java.lang.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			finally
			{
				clean();
			}
		}

		/// <summary>
		/// Fixes the timestamp on first use, so entries written afterwards share it;
		/// SetCreationDate after entries exist affects only later entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 101, 66, 105, 140 })]
		internal virtual global::java.util.Date GetCreationDate()
		{
			if (creationDate == null)
			{
				creationDate = new global::java.util.Date();
			}
			return creationDate;
		}

		/// <summary>
		/// Unregistered table style; CreateSheetItem runs it through CacheRowStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(537)]
		internal virtual TableStyleElement CreateRowStyle()
		{
			return new TableStyleElement(this);
		}

		/// <summary>
		/// Pre-declares four fonts under their own names, so RegisterFontFace finds them and does
		/// not add them again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 166, 130, 127, 3, 127, 3, 127, 3, 127, 3 })]
		private void RegisterDefaultFonts()
		{
			fontFaces.put("Arial", new FontFaceDeclaration(this, "Arial", "Arial"));
			fontFaces.put("Lucida Sans Unicode", new FontFaceDeclaration(this, "Lucida Sans Unicode", "Lucida Sans Unicode"));
			fontFaces.put("SimSun", new FontFaceDeclaration(this, "SimSun", "SimSun"));
			fontFaces.put("Tahoma", new FontFaceDeclaration(this, "Tahoma", "Tahoma"));
		}

		[LineNumberTable(new byte[] { 158, 151, 162, 111 })]
		internal virtual void IncrementTableCount()
		{
			tableCount++;
		}

		/// <summary>
		/// Opens an entry at level 0, meaning no compression, and writes the string's bytes from
		/// BaseUtils.getBytes; the entry stays open until FlushEntry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 38, 130, 113 })]
		internal virtual void WriteStoredEntry(string name, string data)
		{
			PutEntry(name, BaseUtils.getBytes(data), 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(831)]
		internal virtual TableColumnStyle CacheCellStyleRef(TableColumnStyle style)
		{
			return (TableColumnStyle)cellStyleRefs.GetOrAssignId(style);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(822)]
		internal virtual TableRow2 CacheCellRef(TableRow2 style)
		{
			return (TableRow2)cellRefs.GetOrAssignId(style);
		}

		/// <summary>
		/// rowStyles' sorted items become the content's pre items in endDocument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(813)]
		internal virtual TableStyleElement CacheRowStyle(TableStyleElement style)
		{
			return (TableStyleElement)rowStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// The archive and temp writers both come from this factory with UTF-8 output; a failure
		/// becomes a ReportException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 91, 162, 127, 8, 98 })]
		private static global::javax.xml.stream.XMLStreamWriter CreateXmlWriter(global::java.io.OutputStream output)
		{
			try
			{
				return global::cytanor.classloader.LoaderUtils.newXMLOutputFactory().createXMLStreamWriter(output, "UTF-8");
			}
			catch (global::javax.xml.stream.XMLStreamException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Opens a level-9 entry, copies the input one byte at a time straight into zipStream,
		/// bypassing the buffered stream and XML writers, then closes the entry. The input is
		/// closed in finally even when reading fails, and read or close failures surface as
		/// IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 157, 162, 168, 108, 250, 69, 132, 185, 3,
			98, 173, 231, 57, 135, 187, 6, 99, 242, 57,
			99, 142, 132, 187, 3, 98, 168, 98, 103
		})]
		internal virtual void WriteEntryFromStream(string name, global::java.io.InputStream input)
		{
			StartEmptyEntry(name);
			try
			{
				while (true)
				{
					int value = input.read();
					if (value == -1)
					{
						break;
					}
					zipStream.write(value);
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw new global::java.lang.IllegalArgumentException(ex);
			}
			finally
			{
				if (input != null)
				{
					try
					{
						input.close();
					}
					catch (global::java.io.IOException closeException)
					{
						throw new global::java.lang.IllegalArgumentException(closeException);
					}
				}
			}
			// Reached only after a complete copy; when an exception is thrown the entry is left
			// open.
			FlushEntry();
		}

		/// <summary>
		/// Sets the level before putNextEntry so it applies to this entry; putNextEntry also closes
		/// any entry still open. Null or empty data writes nothing and leaves the entry open for
		/// streaming. The entry time comes from GetCreationDate, so the first entry written fixes
		/// the date for the rest unless SetCreationDate intervenes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 44, 66, 109, 104, 114, 109, 105, 223, 3,
			3, 98, 141
		})]
		private void PutEntry(string name, byte[] data, int level)
		{
			try
			{
				zipStream.setLevel(level);
				global::java.util.zip.ZipEntry zipEntry = new global::java.util.zip.ZipEntry(name);
				zipEntry.setTime(GetCreationDate().getTime());
				zipStream.putNextEntry(zipEntry);
				if (data != null && data.Length != 0)
				{
					zipStream.write(data, 0, data.Length);
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw new global::java.lang.IllegalArgumentException(ex);
			}
		}

		/// <summary>
		/// The manifest picks the entry name, the bytes are written as that entry and the name is
		/// returned for referencing. Since body XML goes to the temp file between startDocument and
		/// endDocument, images added mid-body do not split the body.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 163, 162, 146, 104, 105 })]
		internal virtual string AddPngImage(byte[] imageData)
		{
			string text = manifest.AddPicture("text/png");
			global::java.io.ByteArrayInputStream input = new global::java.io.ByteArrayInputStream(imageData);
			WriteEntryFromStream(text, input);
			return text;
		}

		/// <summary>
		/// CopyTempToArchive calls this after it has already closed the stream; an IOException from
		/// closing again is swallowed here before the file is deleted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 48, 66, 190, 3, 162, 109 })]
		public virtual void clean()
		{
			try
			{
				tempStream.close();
			}
			catch (global::java.io.IOException)
			{
			}
			tempFile.delete();
		}

		[LineNumberTable(new byte[] { 158, 129, 130, 104 })]
		internal virtual void SetCurrentSheet(NumberStyle2 sheet)
		{
			currentSheet = sheet;
		}

		/// <summary>
		/// Builds the registries, the zip stream over the caller's output, the buffered stream and
		/// the archive XML writer, and makes that writer current; nothing reaches the output yet.
		/// The parts are created with this writer, and the manifest is told about the four standard
		/// parts up front, before pictures or the thumbnail are added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 97, 98, 233, 11, 109, 109, 109, 109, 109,
			109, 109, 109, 109, 145, 236, 107, 109, 114, 125,
			109, 109, 109, 109, 141, 113, 113, 113, 145, 105
		})]
		internal OdsWriter(global::java.io.OutputStream output)
		{
			rowStyles = new IdRegistry(0);
			cellRefs = new IdRegistry(0);
			cellStyleRefs = new IdRegistry(0);
			tableCellStyles = new IdRegistry(0);
			textStyles = new IdRegistry(0);
			graphicStyles = new IdRegistry(0);
			paragraphStyles = new IdRegistry(0);
			borderLineStyles = new IdRegistry(0);
			drawingStyles = new IdRegistry(0);
			numberStyles = new IdRegistry(1000);
			fontFaces = new global::java.util.HashMap();
			zipStream = new global::java.util.zip.ZipOutputStream(output);
			archiveStream = new global::java.io.BufferedOutputStream(zipStream);
			global::javax.xml.stream.XMLStreamWriter xmlWriter = CreateXmlWriter(archiveStream);
			archiveXmlWriter = xmlWriter;
			currentXmlWriter = xmlWriter;
			metaData = new MetaDataPart(this);
			content = new ContentXml(this);
			settings = new SettingsDocument(this);
			styles = new StylesPart(this);
			manifest = new ManifestWriter(this);
			manifest.AddFile("content.xml");
			manifest.AddFile("styles.xml");
			manifest.AddFile("meta.xml");
			manifest.AddFile("settings.xml");
			RegisterDefaultFonts();
		}

		/// <summary>
		/// Splits text into runs of ordinary characters and runs of repeated spaces, handing each
		/// run's end index to the shared TextSpanWriter, which writes to the current writer. A
		/// single space between words stays in the character run. Trace "ab  c": chars open at 0,
		/// the space at 2 only sets the flag, the space at 3 ends chars at 2 and opens spaces at 2,
		/// 'c' ends spaces at 4, and the final call ends chars at 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 68, 130, 103, 104, 99, 104, 106, 106, 106,
			100, 105, 103, 109, 108, 112, 103, 207, 165, 100,
			105, 110, 103, 106, 105, 103, 232, 69, 227, 35,
			234, 98, 110, 105
		})]
		internal virtual void WriteWrappedText(string text)
		{
			TextSpanWriter spanWriter = TextSpanWriter.GetInstance();
			spanWriter.setText(text);
			// Starting true makes the first character open a run from the idle state; a single
			// leading space therefore opens a space run.
			bool previousWasSpace = true;
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{
				int ch = global::java.lang.String.instancehelper_charAt(text, i);
				if (ch == 32)
				{
					if (previousWasSpace)
					{
						if (spanWriter.IsIdle())
						{
							spanWriter.BeginSpaces();
							spanWriter.SetOffset(i);
						}
						else if (spanWriter.IsCharacters())
						{
							// Second space in a row: the character run is cut before the first
							// space, index i - 1, and the space run starts there so it includes
							// that space.
							spanWriter.WriteTo(currentXmlWriter, i - 1);
							spanWriter.BeginSpaces();
							spanWriter.SetOffset(i - 1);
						}
					}
					else
					{
						// First space after a non-space is only remembered; it stays inside the
						// current character run.
						previousWasSpace = true;
					}
				}
				else if (previousWasSpace)
				{
					if (spanWriter.IsSpaces())
					{
						// First non-space after a space run closes that run at i and opens a
						// character run at i.
						spanWriter.WriteTo(currentXmlWriter, i);
						spanWriter.BeginCharacters();
						spanWriter.SetOffset(i);
					}
					else if (spanWriter.IsIdle())
					{
						spanWriter.BeginCharacters();
						spanWriter.SetOffset(i);
					}
					previousWasSpace = false;
				}
			}
			// Writes whatever run is still open up to the end, then reset leaves the shared writer
			// idle for the next call; with empty text the loop never runs and only this call
			// happens.
			spanWriter.WriteTo(currentXmlWriter, length);
			spanWriter.reset();
		}

		/// <summary>
		/// Writes the mimetype entry first at level 0 and closes it, then the settings part, then
		/// opens the temp file and makes its writer current before content writes the body start.
		/// Body output from here until endDocument goes to the temp file. If creating the temp file
		/// fails, a ReportException is thrown and the archive writer stays current.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 32, 66, 113, 167, 172, 118, 124, 191, 10,
			3, 98, 141, 109, 108
		})]
		internal virtual void startDocument()
		{
			WriteStoredEntry("mimetype", "application/vnd.oasis.opendocument.spreadsheet");
			FlushEntry();
			settings.WritePart();
			try
			{
				tempFile = global::java.io.File.createTempFile("ods", ".xml");
				tempStream = new global::java.io.BufferedOutputStream(new global::java.io.FileOutputStream(tempFile));
				tempXmlWriter = CreateXmlWriter(tempStream);
			}
			catch (global::java.lang.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			currentXmlWriter = tempXmlWriter;
			content.WriteBodyStart();
		}

		/// <summary>
		/// Finishes the body in the temp file, then switches back to the archive writer so the
		/// following parts go into the zip. The registries are complete only now, so each is sorted
		/// and handed over before content.WritePart, and the same sorted font list goes to both
		/// content and styles.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 27, 130, 108, 173, 119, 119, 119, 119, 151,
			114, 109, 119, 119, 119, 172, 109, 119, 119, 172,
			114, 114, 114, 204, 105, 109, 109, 141, 172, 190,
			3, 98, 141
		})]
		internal virtual void endDocument()
		{
			content.WriteBodyEnd();
			currentXmlWriter = archiveXmlWriter;
			content.SetNumberItems(numberStyles.GetSortedItems());
			content.SetPageStyles(textStyles.GetSortedItems());
			content.SetFooterItems(tableCellStyles.GetSortedItems());
			content.SetContentItems(cellStyleRefs.GetSortedItems());
			content.SetHeaderItems(cellRefs.GetSortedItems());
			global::java.util.List list = IdRegistry.SortByName(fontFaces.values());
			content.SetFontFaces(list);
			content.SetDateItems(graphicStyles.GetSortedItems());
			content.SetTimeItems(paragraphStyles.GetSortedItems());
			content.SetPreItems(rowStyles.GetSortedItems());
			content.WritePart();
			styles.SetFontFaces(list);
			styles.SetPrimaryStyles(drawingStyles.GetSortedItems());
			styles.SetSecondaryStyles(borderLineStyles.GetSortedItems());
			styles.WritePart();
			// Counts gathered during rendering go into the metadata; rowCount is passed as the
			// cell count.
			metaData.SetTableCount(tableCount);
			metaData.SetCellCount(rowCount);
			metaData.SetObjectCount(objectCount);
			metaData.WritePart();
			// Written before manifest.WritePart so the manifest can list the thumbnail.
			if (thumbnailData != null)
			{
				global::java.io.ByteArrayInputStream input = new global::java.io.ByteArrayInputStream(thumbnailData);
				WriteEntryFromStream("Thumbnails/thumbnail.png", input);
				manifest.SetHasThumbnail(true);
			}
			// The manifest goes last, after every picture and the thumbnail have been added.
			// Closing zipStream finishes the archive and, as ZipOutputStream does, also closes the
			// caller's output stream.
			manifest.WritePart();
			try
			{
				zipStream.close();
			}
			catch (global::java.io.IOException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Table cell style tied to the number style; register it through CacheTableStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(568)]
		internal virtual TableCellStyle CreateTableCellStyle(NumberStyle2 numberStyle)
		{
			return new TableCellStyle(this, numberStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(607)]
		internal virtual GraphicStyle CreateBorderedElement(CellBorders.BorderStyle borderStyle, float width, int color)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.Draw, borderStyle, width, color);
		}

		/// <summary>
		/// Text-kind graphic style carrying the given value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 244, 66, 110 })]
		internal virtual GraphicStyle CreateNumberElement(int value)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.Text, value);
		}

		/// <summary>
		/// These factories differ only in the fill kind: FillSolid takes a color, FillGradient and
		/// FillBitmap take a name, FillImage takes nothing; none is registered here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(626)]
		internal virtual GraphicStyle CreateIndexElement(int color)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.FillSolid, color);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(635)]
		internal virtual GraphicStyle CreateNamedElement(string name)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.FillGradient, name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(644)]
		internal virtual GraphicStyle CreateStyledElement(string name)
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.FillBitmap, name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(652)]
		internal virtual GraphicStyle CreateEmptyElement()
		{
			return new GraphicStyle(this, GraphicStyle.FillKind.FillImage);
		}

		/// <summary>
		/// The font name is passed as given; this method does not run it through ResolveFontName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 229, 97, 77 })]
		internal virtual TextStyle CreateFontStyle(string fontName, float size, int color, bool bold, bool italic, bool underline, bool lineThrough)
		{
			return new TextStyle(this, fontName, size, color, bold, italic, underline, lineThrough);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(776)]
		internal virtual ParagraphStyle CreateFillStyle()
		{
			return new ParagraphStyle(this);
		}

		/// <summary>
		/// Fill styles built from AWT paints; this class does not register any of the three.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(785)]
		internal virtual LinearGradientStyle CreatePaintFill(global::java.awt.Paint paint)
		{
			return new LinearGradientStyle(this, paint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(795)]
		internal virtual RadialGradientStyle CreateRadialGradient(global::java.awt.RadialGradientPaint paint, global::java.awt.geom.Rectangle2D bounds)
		{
			return new RadialGradientStyle(this, paint, bounds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(804)]
		internal virtual ImageFill CreateTexturePaint(global::java.awt.TexturePaint paint)
		{
			return new ImageFill(this, paint);
		}

		/// <summary>
		/// tableCellStyles' sorted items become the content's footer items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(840)]
		internal virtual TableCellStyle CacheTableStyle(TableCellStyle style)
		{
			return (TableCellStyle)tableCellStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// paragraphStyles' sorted items become the content's time items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(876)]
		internal virtual ParagraphStyle CacheFillStyle(ParagraphStyle style)
		{
			return (ParagraphStyle)paragraphStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// drawingStyles' sorted items become the styles part's primary styles.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(885)]
		internal virtual ElementBase CacheBorderStyle(ElementBase style)
		{
			return (ElementBase)drawingStyles.GetOrAssignId(style);
		}

		/// <summary>
		/// PNG-encodes the image, stores it as a new entry through AddPngImage and returns the
		/// entry name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(956)]
		internal virtual string EncodeImagePng(global::java.awt.Image image)
		{
			return AddPngImage(global::cytanor.graphics.encode.PNGEncoder.getPNGImageData(image));
		}

		/// <summary>
		/// Stores the reference; null means endDocument writes no thumbnail entry.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 143, 98, 104 })]
		internal virtual void setThumbnailData(byte[] thumbnailData)
		{
			this.thumbnailData = thumbnailData;
		}

		/// <summary>
		/// Stores the locale, then registers a locale-based style in numberStyles and makes it the
		/// current sheet; each call goes through the registry again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 139, 98, 104, 105, 112 })]
		internal virtual void SetLocale(global::java.util.Locale locale)
		{
			this.locale = locale;
			SetCurrentSheet(CacheSheetModel(new TextStyleElement(this, locale)));
		}

		[LineNumberTable(new byte[] { 158, 137, 162, 104 })]
		internal virtual void SetCurrency(global::java.util.Currency currency)
		{
			this.currency = currency;
		}

		/// <summary>
		/// Stores the array reference and, in debug mode, logs each width with the running
		/// position, e.g. widths {1440, 720} log positions 1440 and 2160.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 135, 162, 136, 107, 107, 139, 99, 107, 108,
			104, 255, 40, 61, 234, 71, 141
		})]
		internal virtual void setColumnWidths(int[] columnWidths)
		{
			this.columnWidths = columnWidths;
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("**********************************************");
				BaseUtils.debug("columnWidths[twips]\t\t\tposition[twips]");
				int position = 0;
				for (int i = 0; i < columnWidths.Length; i++)
				{
					position += this.columnWidths[i];
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new global::java.lang.StringBuilder().append("c[").append(i).append("] ").append(this.columnWidths[i]).append("\t\t\t\t")
							.append(position)
							.toString());
					}
				}
				BaseUtils.debug("**********************************************");
			}
		}

		[LineNumberTable(1086)]
		internal virtual NumberStyle2 GetCurrentSheet()
		{
			return currentSheet;
		}

		/// <summary>
		/// Post-increment gives indices 0, 1, 2 and so on, shared with CreateBitmapShape, so a text
		/// box followed by an image get 0 and 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1101)]
		internal virtual TextBox CreateShape(GraphicStyle style, string text1, string text2, string text3, global::java.awt.geom.Rectangle2D bounds, global::java.awt.geom.AffineTransform transform)
		{
			int index = shapeCounter++;
			return new TextBox(this, style, text1, text2, text3, bounds, transform, index);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1116)]
		internal virtual ImageElement CreateBitmapShape(GraphicStyle style, string name, byte[] data, global::java.awt.Rectangle bounds, global::java.awt.geom.AffineTransform transform, string text)
		{
			int index = shapeCounter++;
			return new ImageElement(this, style, name, data, bounds, transform, text, index);
		}

		/// <summary>
		/// Sets the date in the metadata part only; zip entry times still come from creationDate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 117, 66, 111 })]
		internal virtual void SetMetaDate(global::java.util.Date date)
		{
			metaData.SetCreationDate(date);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 115, 66, 111 })]
		internal virtual void setAuthor(string author)
		{
			metaData.setAuthor(author);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 113, 66, 111 })]
		internal virtual void setKeywords(string keyWords)
		{
			metaData.setKeywords(keyWords);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 111, 66, 111 })]
		internal virtual void setComments(string comments)
		{
			metaData.setComments(comments);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 109, 66, 111 })]
		internal virtual void setSubject(string subject)
		{
			metaData.setSubject(subject);
		}

		/// <summary>
		/// Stored only here and read back through getTitle; this class does not pass it to
		/// metaData.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 105, 66, 104 })]
		internal virtual void setTitle(string title)
		{
			this.title = title;
		}

		/// <summary>
		/// Sets the zip entry time for entries written later; null makes the next GetCreationDate
		/// take the current time again.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 99, 162, 104 })]
		internal virtual void SetCreationDate(global::java.util.Date date)
		{
			creationDate = date;
		}

		/// <summary>
		/// Returned unchanged by GetDocumentVersion.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 95, 162, 104 })]
		public virtual void SetRevision(int revision)
		{
			this.revision = revision;
		}

		[LineNumberTable(new byte[] { 158, 91, 161, 67, 104 })]
		public virtual void SetShowGrid(bool show)
		{
			showGrid = show;
		}

		/// <summary>
		/// Null is allowed and is returned as is by GetBackgroundFill.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 89, 162, 104 })]
		public virtual void SetBackgroundFill([DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nullable;" })] global::cytanor.report.renderer.doc.LayoutMode fill)
		{
			backgroundFill = fill;
		}

		[LineNumberTable(new byte[] { 158, 82, 65, 67, 104 })]
		public virtual void SetShowHeaders(bool show)
		{
			showHeaders = show;
		}

		/// <summary>
		/// Stores the values without conversion; the getters below return them exactly as given.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 77, 129, 67, 104, 104, 104, 105, 105, 105, 105 })]
		public virtual void setPageLayout(int width, int height, bool landscape, int marginTop, int marginLeft, int marginBottom, int marginRight)
		{
			pageWidth = width;
			pageHeight = height;
			this.landscape = landscape;
			this.marginTop = marginTop;
			this.marginLeft = marginLeft;
			this.marginBottom = marginBottom;
			this.marginRight = marginRight;
		}

		[LineNumberTable(1300)]
		public virtual int GetPageWidth()
		{
			return pageWidth;
		}

		[LineNumberTable(1308)]
		public virtual int GetPageHeight()
		{
			return pageHeight;
		}

		[LineNumberTable(1316)]
		public virtual bool IsLandscape()
		{
			return landscape;
		}

		[LineNumberTable(1324)]
		public virtual int getMarginTop()
		{
			return marginTop;
		}

		[LineNumberTable(1332)]
		public virtual int getMarginLeft()
		{
			return marginLeft;
		}

		[LineNumberTable(1340)]
		public virtual int getMarginBottom()
		{
			return marginBottom;
		}

		[LineNumberTable(1348)]
		public virtual int getMarginRight()
		{
			return marginRight;
		}

		/// <summary>
		/// The alias map is created before the config object, since changed() writes into
		/// fontAliases; being static it is shared by every writer, and ConcurrentHashMap allows
		/// concurrent reads and updates.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 171
		})]
		static OdsWriter()
		{
			fontAliases = new global::java.util.concurrent.ConcurrentHashMap();
			fontMappingConfig = new FontMappingConfig(new global::cytanor.config.ConfigKey[3]
			{
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED,
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF,
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF
			});
		}

		/// <summary>
		/// ConfigValues over the three font-mapping keys whose changes feed fontAliases.
		/// </summary>
		[EnclosingMethod(null, null, null)]
		internal sealed class FontMappingConfig : global::cytanor.config.ConfigValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(143)]
			internal FontMappingConfig(params global::cytanor.config.ConfigKey[] keys)
				: base(keys)
			{
			}

			/// <summary>
			/// Copies the three configured values into fontAliases, overwriting earlier ones, so
			/// later ResolveFontName calls on any writer see the new mapping; fonts already
			/// declared in a writer's fontFaces stay as they are.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 106, 130, 127, 2, 127, 2, 127, 2 })]
			protected internal override void changed()
			{
				fontAliases.put("Monospaced", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED));
				fontAliases.put("Serif", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF));
				fontAliases.put("SansSerif", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF));
			}
		}
	}
}
