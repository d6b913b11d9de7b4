/*
 * Streams an XLSX workbook as a ZIP archive: the constructor chains the caller's output stream
 * through a ZipOutputStream, a buffer and a UTF-8 StAX writer. Each entry is opened with
 * CreateEntry, filled through the element, attribute and character helpers, and closed with
 * FlushEntry. Alongside the raw writing it keeps shared render state: a nesting level, a stack of
 * current tables, per-level anchor lists and flags, style ids keyed by text and level, image
 * numbering, and chart and merged-region lists. Finish runs last; it writes the property,
 * relationship and content-type parts and then closes the archive. XML failures surface as report
 * exceptions, and ZIP write failures as IllegalArgumentException.
 */
using System;
namespace cytanor.report.renderer.xlsx
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class XlsxWriter : global::java.lang.Object
	{
		/// <summary>
		/// Writes the package-level parts in a fixed order and then closes the ZIP stream. Closing
		/// it finishes the archive, so no entry can be added after this call.
		/// </summary>
		protected internal virtual void Finish()
		{
			new AppPropertiesPart(this).WritePart();
			new CorePropertiesPart(this).WritePart();
			// Only constructed, with no WritePart call, unlike the parts around it.
			new XlsxPartsWriter(this);
			new RelationshipsPart(this).WritePart();
			new ContentTypesPart(this).WritePart();
			try
			{
				// Closing the ZipOutputStream also closes the caller's output stream passed to the
				// constructor.
				this.zipStream.close();
			}
			catch (global::java.io.IOException ioexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ioexception);
			}
		}

		internal virtual void EndElement()
		{
			try
			{
				this.xmlWriter.writeEndElement();
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		internal virtual void EndDocument()
		{
			try
			{
				this.xmlWriter.writeEndDocument();
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		/// <summary>
		/// Ends the current ZIP entry. The XML writer's cached output is flushed first so the text
		/// already written lands in this entry rather than in the next one. Any failure, including
		/// an XML one, is rethrown as IllegalArgumentException rather than as a report exception.
		/// </summary>
		internal virtual void FlushEntry()
		{
			try
			{
				this.xmlWriter.flush();
				this.zipStream.closeEntry();
			}
			catch (global::java.lang.Exception exception)
			{
				throw new global::java.lang.IllegalArgumentException(exception);
			}
		}

		/// <summary>
		/// StAX's writeStartDocument takes no standalone argument, so the whole declaration is
		/// written as a processing instruction whose target is xml. It must be the first thing
		/// written into an entry.
		/// </summary>
		internal virtual void WriteXmlDeclaration()
		{
			try
			{
				this.xmlWriter.writeProcessingInstruction("xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"");
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		internal virtual void CreateDrawingPart()
		{
			this.drawingPart = new DrawingPart2(this);
		}

		/// <summary>
		/// Level starts at 0 and has no bounds check here, so each EnterLevel needs a matching
		/// ExitLevel. Several methods fall back to the current level when given a number of 0 or
		/// less.
		/// </summary>
		protected internal virtual void EnterLevel()
		{
			int num = this.level;
			int num2 = num + 1;
			this.level = num2;
		}

		protected internal virtual void ExitLevel()
		{
			int num = this.level;
			int num2 = num - 1;
			this.level = num2;
		}

		public virtual int GetLevel()
		{
			return this.level;
		}

		/// <summary>
		/// Adds an empty anchor list for one more level; lists are addressed 1-based, so after two
		/// calls AddCell(anchor, 2) uses the second list.
		/// </summary>
		internal virtual void AddCellRow()
		{
			if (this.cellRows == null)
			{
				java.util.ArrayList arrayList = new java.util.ArrayList();
				this.cellRows = arrayList;
			}
			this.cellRows.add(new java.util.ArrayList());
		}

		public virtual void SetRenderMode([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})] cytanor.report.renderer.doc.LayoutMode property)
		{
			this.renderMode = property;
		}

		/// <summary>
		/// A non-null table becomes current and is also pushed onto rowStack. Passing null clears
		/// the current table but leaves the stack untouched, so a later PopRow restores whatever is
		/// on top.
		/// </summary>
		public virtual void SetCurrentRow(XlsxTable layoutInfo)
		{
			this.currentRow = layoutInfo;
			if (layoutInfo == null)
			{
				return;
			}
			if (this.rowStack == null)
			{
				java.util.ArrayList arrayList = new java.util.ArrayList();
				this.rowStack = arrayList;
			}
			this.rowStack.add(layoutInfo);
		}

		public virtual void SetRowAutoFit(bool flag)
		{
			// The boolean goes through an sbyte and back unchanged: true stays true, false stays
			// false.
			sbyte flag3 = flag ? (sbyte)1 : (sbyte)0;
			this.rowAutoFit = (flag3 != 0);
		}

		public virtual void SetAutoFilter(bool flag)
		{
			sbyte flag3 = flag ? (sbyte)1 : (sbyte)0;
			this.autoFilter = (flag3 != 0);
		}

		public virtual bool IsAutoFilter()
		{
			return this.autoFilter;
		}

		/// <summary>
		/// Null strings are dropped silently, as are all strings if the list was never created.
		/// </summary>
		internal virtual void AddString(string str)
		{
			if (str != null && this.strings != null)
			{
				this.strings.add(str);
			}
		}

		/// <summary>
		/// Values outside 0..9 are reset to 0 rather than clamped, so 12 becomes 0, not 9.
		/// </summary>
		public virtual void SetIndentLevel(int i)
		{
			if (i < 0 || i > 9)
			{
				i = 0;
			}
			this.indentLevel = i;
		}

		/// <summary>
		/// Sets the first flag of the FlagHolder at index i, growing the list if needed;
		/// HasOutlineFlag reads this same flag back.
		/// </summary>
		internal virtual void SetRowHidden(bool flag, int i)
		{
			sbyte flag3 = flag ? (sbyte)1 : (sbyte)0;
			this.GetSheetEntry(i).SetFirstFlag(flag3 != 0);
		}

		public virtual string GetSheetName()
		{
			return this.sheetName;
		}

		/// <summary>
		/// An index of 0 or less falls back to the current level. The second flag set here is what
		/// IsSheetHidden reads.
		/// </summary>
		internal virtual void SetRowCollapsed(bool flag, int i)
		{
			sbyte flag3 = flag ? (sbyte)1 : (sbyte)0;
			if (i <= 0)
			{
				i = this.level;
			}
			this.GetSheetEntry(i).SetSecondFlag(flag3 != 0);
		}

		internal virtual void WriteAttribute(string name, string val)
		{
			try
			{
				this.xmlWriter.writeAttribute(name, val);
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		/// <summary>
		/// Formats with NumberFormatter, so the value always uses a period and one or two decimals
		/// whatever the document locale: 15 is written as "15.0" and 11.25 as "11.25".
		/// </summary>
		internal virtual void WriteDoubleAttribute(string name, double val)
		{
			try
			{
				this.xmlWriter.writeAttribute(name, this.NumberFormatter.format(val));
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		/// <summary>
		/// Converts twips to points at 20 twips per point: 300 twips is written as "15.0", 225 as
		/// "11.25".
		/// </summary>
		internal virtual void WriteTwipsAttribute(string name, int twips)
		{
			this.WriteDoubleAttribute(name, twips / 20d);
		}

		internal virtual void WriteInteger(int value)
		{
			try
			{
				this.xmlWriter.writeCharacters(global::java.lang.Integer.toString(value));
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		/// <summary>
		/// Opens a new entry at maximum compression with no content. The caller writes the body
		/// through the XML helpers and ends it with FlushEntry.
		/// </summary>
		internal virtual void CreateEntry(string folder)
		{
			this.WriteEntry(folder, null, 9);
		}

		/// <summary>
		/// Level 9 is Deflater's best compression. Every entry gets the document's modification
		/// date as its timestamp. Content is written only when data is non-null and non-empty;
		/// otherwise the entry is left open for later writes.
		/// </summary>
		private void WriteEntry(string name, byte[] data, int compressionLevel)
		{
			try
			{
				this.zipStream.setLevel(compressionLevel);
				global::java.util.zip.ZipEntry zipEntry = new global::java.util.zip.ZipEntry(name);
				zipEntry.setTime(this.GetModificationDate().getTime());
				this.zipStream.putNextEntry(zipEntry);
				if (data != null && data.Length > 0)
				{
					this.zipStream.write(data, 0, data.Length);
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw new global::java.lang.IllegalArgumentException(ex);
			}
		}

		/// <summary>
		/// Grows the list with fresh FlagHolders until index nr exists, then returns that holder.
		/// From an empty list, nr 2 adds three holders (0, 1 and 2). nr must be non-negative, since
		/// get would throw otherwise.
		/// </summary>
		public virtual global::cytanor.report.renderer.xlsx.FlagHolder GetSheetEntry(int nr)
		{
			while (this.sheetEntries.size() <= nr)
			{
				this.sheetEntries.add(new FlagHolder());
			}
			return (global::cytanor.report.renderer.xlsx.FlagHolder)this.sheetEntries.get(nr);
		}

		internal virtual bool HasOutlineFlag(int nr)
		{
			return this.GetSheetEntry(nr).GetFirstFlag();
		}

		internal virtual bool IsSheetHidden(int nr)
		{
			return this.GetSheetEntry(nr).GetSecondFlag();
		}

		/// <summary>
		/// Returns -1 for null or whitespace-only text. Otherwise it looks up the text in a
		/// per-style map, keyed by the current level when style is 0 or less, and hands out a new
		/// id the first time. Ids come from styleCounter, which starts at 5, so the first id is 6.
		/// The same text under the same style always returns the same id, while the same text under
		/// another style gets a new one. Each call also leaves currentStyleMap pointing at the
		/// chosen map.
		/// </summary>
		internal virtual int GetStyleIndex(string text, int style)
		{
			if (text == null || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text)) == 0)
			{
				return -1;
			}
			if (style <= 0)
			{
				style = this.level;
			}
			this.currentStyleMap = (global::java.util.HashMap)this.styleMaps.get(new global::java.lang.Integer(style));
			if (this.currentStyleMap == null)
			{
				this.currentStyleMap = new global::java.util.HashMap();
				this.styleMaps.put(new global::java.lang.Integer(style), this.currentStyleMap);
			}
			global::java.lang.Integer num = (global::java.lang.Integer)this.currentStyleMap.get(text);
			if (num == null)
			{
				global::java.lang.Integer integer = new global::java.lang.Integer(this.NextStyleId());
				num = integer;
				this.currentStyleMap.put(text, num);
			}
			return num.intValue();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void StartElement(string name)
		{
			try
			{
				this.xmlWriter.writeStartElement(name);
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		public virtual global::java.util.ArrayList GetMergedRegions()
		{
			return this.mergedRegions;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void EmptyElement(string name)
		{
			try
			{
				this.xmlWriter.writeEmptyElement(name);
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		public virtual string GetLocaleTag()
		{
			return this.localeTag;
		}

		public virtual string GetLanguageCode()
		{
			return this.languageCode;
		}

		/// <summary>
		/// Pre-increments a counter shared with GetImageId, so the first id is 1 and numbers never
		/// repeat between the two methods.
		/// </summary>
		public virtual int NextImageId()
		{
			int num = this.imageCounter;
			int num2 = num + 1;
			this.imageCounter = num2;
			return num2;
		}

		/// <summary>
		/// The counter starts at 1000, so the first shape id is 1001.
		/// </summary>
		public virtual int NextShapeId()
		{
			int num = this.shapeCounter;
			int num2 = num + 1;
			this.shapeCounter = num2;
			return num2;
		}

		/// <summary>
		/// Appends the new tracker to mergedRegions, where FindMergedRegion later finds it.
		/// </summary>
		internal virtual global::cytanor.report.renderer.xlsx.ListLevelTracker AddMergedRegion(int width, int bestFit)
		{
			global::cytanor.report.renderer.xlsx.ListLevelTracker result = new global::cytanor.report.renderer.xlsx.ListLevelTracker(width, bestFit);
			this.mergedRegions.add(result);
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void WriteEscapedCharacters(string str)
		{
			try
			{
				global::java.lang.StringBuilder stringBuilder = null;
				int num = global::java.lang.String.instancehelper_length(str);
				int num2 = 0;
				for (int i = 0; i < num; i++)
				{
					int num3 = global::java.lang.String.instancehelper_charAt(str, i);
					int num4 = num3;
					if (num4 != 0 && num4 != 1 && num4 != 2 && num4 != 3 && num4 != 4 && num4 != 5 && num4 != 6 && num4 != 7 && num4 != 8 && num4 != 11 && num4 != 12 && num4 != 14 && num4 != 15 && (num4 < 16 || num4 > 31))
					{
						continue;
					}
					if (stringBuilder == null)
					{
						stringBuilder = new global::java.lang.StringBuilder(num * 2);
					}
					// Copies the run of ordinary characters since the last escaped one; num2 then
					// moves past the current character.
					stringBuilder.append(global::java.lang.String.instancehelper_substring(str, num2, i));
					if (num3 > 0)
					{
						stringBuilder.append("_x");
						stringBuilder.append(global::java.lang.String.format("%04x", new object[]
						{
							global::java.lang.Integer.valueOf(num3)
						}));
						stringBuilder.append("_");
					}
					num2 = i + 1;
				}
				if (stringBuilder != null)
				{
					// Appends the tail after the last escaped character.
					stringBuilder.append(global::java.lang.String.instancehelper_substring(str, num2, num));
					this.xmlWriter.writeCharacters(stringBuilder.toString());
				}
				else
				{
					this.xmlWriter.writeCharacters(str);
				}
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		/// <summary>
		/// Linear search by Index(); returns null when no image matches, and also when none were
		/// added, since GetImages returns null for an empty list.
		/// </summary>
		internal virtual global::cytanor.report.renderer.xlsx.ExcelImage FindImage(int nr)
		{
			global::java.util.ArrayList arrayList = this.GetImages();
			if (arrayList == null)
			{
				return null;
			}
			global::java.util.Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.renderer.xlsx.ExcelImage image = (global::cytanor.report.renderer.xlsx.ExcelImage)iterator.next();
				if (image.Index() == nr)
				{
					return image;
				}
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual global::cytanor.report.renderer.xlsx.ListLevelTracker FindMergedRegion(int number)
		{
			for (int i = 0; i < this.mergedRegions.size(); i++)
			{
				global::cytanor.report.renderer.xlsx.ListLevelTracker tracker = (global::cytanor.report.renderer.xlsx.ListLevelTracker)this.mergedRegions.get(i);
				if (tracker != null && !tracker.IsBulleted())
				{
					if (tracker.GetListId() == number)
					{
						return tracker;
					}
				}
			}
			return null;
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public virtual cytanor.report.renderer.doc.LayoutMode GetRenderMode()
		{
			return this.renderMode;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::java.util.Date GetModificationDate()
		{
			return this.documentProperties.GetModificationDate();
		}

		public virtual XlsxTable GetCurrentRow()
		{
			return this.currentRow;
		}

		/// <summary>
		/// Removes the top table and makes the new top current, or clears the current table once
		/// the stack is empty. It does nothing on a missing or empty stack.
		/// </summary>
		internal virtual void PopRow()
		{
			if (this.rowStack == null || this.rowStack.isEmpty())
			{
				return;
			}
			this.rowStack.remove(this.rowStack.size() - 1);
			if (this.rowStack.isEmpty())
			{
				this.currentRow = null;
			}
			else
			{
				this.currentRow = (global::cytanor.report.renderer.xlsx.XlsxTable)this.rowStack.get(this.rowStack.size() - 1);
			}
		}

		public virtual cytanor.report.renderer.doc.IDocumentProperties GetDocumentInfo()
		{
			return this.documentProperties;
		}

		public virtual global::cytanor.report.renderer.xlsx.XlsxDocumentWriter GetContext()
		{
			return this.documentWriter;
		}

		public virtual global::java.util.Locale getLocale()
		{
			return this.locale;
		}

		public virtual int[] GetColumnWidths()
		{
			return this.documentWriter.GetColumnWidths();
		}

		private int NextStyleId()
		{
			int num = this.styleCounter;
			int num2 = num + 1;
			this.styleCounter = num2;
			return num2;
		}

		public virtual global::cytanor.report.renderer.xlsx.DrawingPart2 GetDrawingPart()
		{
			return this.drawingPart;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::javax.xml.stream.XMLStreamWriter CreateXmlWriter(global::java.io.OutputStream os)
		{
			try
			{
				if (global::cytanor.report.renderer.xlsx.XlsxWriter.xmlOutputFactory == null)
				{
					global::cytanor.report.renderer.xlsx.XlsxWriter.xmlOutputFactory = global::cytanor.classloader.LoaderUtils.newXMLOutputFactory();
				}
				return global::cytanor.report.renderer.xlsx.XlsxWriter.xmlOutputFactory.createXMLStreamWriter(os, "UTF-8");
			}
			catch (global::javax.xml.stream.XMLStreamException xmlstreamexception)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(xmlstreamexception);
			}
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public virtual global::java.util.Map GetStyleMap(int nr)
		{
			// Returns null when GetStyleIndex has never been called for this style number.
			return (global::java.util.Map)this.styleMaps.get(global::java.lang.Integer.valueOf(nr));
		}

		public virtual global::java.util.ArrayList GetRowStack()
		{
			return this.rowStack;
		}

		/// <summary>
		/// Returns null for a negative index or one past the end, instead of throwing.
		/// </summary>
		internal virtual XlsxTable GetRow(int i)
		{
			if (this.rowStack == null || i < 0 || i > this.rowStack.size() - 1)
			{
				return null;
			}
			return (XlsxTable)this.rowStack.get(i);
		}

		/// <summary>
		/// Stores the bytes uncompressed-by-caller as a complete entry under xl/media/ using the
		/// given name; the bytes go straight to the ZIP stream, so no XML should be pending in this
		/// entry.
		/// </summary>
		internal virtual void WriteMedia(string name, byte[] data)
		{
			this.CreateEntry(new global::java.lang.StringBuilder().append("xl/media/").append(name).toString());
			try
			{
				this.zipStream.write(data);
			}
			catch (global::java.io.IOException ex)
			{
				throw new global::java.lang.IllegalArgumentException(ex);
			}
			this.FlushEntry();
		}

		public virtual global::java.util.ArrayList GetStrings()
		{
			return this.strings;
		}

		public virtual global::cytanor.report.renderer.xlsx.StylesPart GetStyleBuilder()
		{
			return this.stylesPart;
		}

		internal virtual int GetOutlineLevel()
		{
			return this.outlineLevel;
		}

		/// <summary>
		/// Values outside 0..9 are reset to 0, as in SetIndentLevel.
		/// </summary>
		public virtual void SetOutlineLevel(int i)
		{
			if (i < 0 || i > 9)
			{
				i = 0;
			}
			this.outlineLevel = i;
		}

		/// <summary>
		/// Returns null rather than an empty list when no image was added.
		/// </summary>
		public virtual global::java.util.ArrayList GetImages()
		{
			if (!this.images.isEmpty())
			{
				return this.images;
			}
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal string SanitizeSheetName(string str)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			for (int i = 0; i < global::java.lang.String.instancehelper_length(str); i++)
			{
				int num = global::java.lang.String.instancehelper_charAt(str, i);
				switch (num)
				{
				case '\'':
				case '*':
				case '/':
				case ':':
				case '?':
				case '\\':
					break;
				case '[':
					stringBuilder.append('(');
					break;
				case ']':
					stringBuilder.append(')');
					break;
				default:
					stringBuilder.append((char)num);
					break;
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// The index is 1-based into cellRows. A list is returned only when the first flag of that
		/// index is set, which AddCell does after storing an anchor, so a level with no anchors
		/// yields null.
		/// </summary>
		internal virtual global::java.util.ArrayList GetCellRow(int i)
		{
			if (i > 0 && i <= this.cellRows.size() && this.HasOutlineFlag(i))
			{
				return (global::java.util.ArrayList)this.cellRows.get(i - 1);
			}
			return null;
		}

		/// <summary>
		/// Searches only the current level's anchor list and returns the first anchor whose
		/// MatchesLayout accepts the arguments.
		/// </summary>
		internal virtual global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor FindCell(int elementId, int i, int groupId, global::cytanor.report.renderer.doc.BoxStyle nextField)
		{
			global::java.util.ArrayList arrayList = this.GetCellRow(this.GetLevel());
			if (arrayList == null)
			{
				return null;
			}
			global::java.util.Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor anchor = (global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor)iterator.next();
				sbyte b = anchor.MatchesLayout(elementId, i, groupId, nextField) ? (sbyte)1 : (sbyte)0;
				if (b != 0)
				{
					return anchor;
				}
			}
			return null;
		}

		/// <summary>
		/// Scans levels 1 up to the current level in order, so a match at a lower level wins over
		/// one at a deeper level. Levels with no list are skipped.
		/// </summary>
		internal virtual global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor FindCellAnyLevel(int elementId, int i, int groupId, global::cytanor.report.renderer.doc.BoxStyle section)
		{
			for (int i2 = 1; i2 <= this.GetLevel(); i2++)
			{
				global::java.util.ArrayList arrayList = this.GetCellRow(i2);
				if (arrayList == null)
				{
					continue;
				}
				global::java.util.Iterator iterator = arrayList.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor anchor = (global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor)iterator.next();
					if (anchor.MatchesLayout(elementId, i, groupId, section))
					{
						return anchor;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Images are keyed by title when there is one, and by the image object otherwise. The
		/// first element for a key draws a new number from imageCounter, stores it on the element
		/// and records it. Later elements with the same key get that same number; for example, two
		/// elements titled "logo" both receive 1 if that was the first number drawn. When both
		/// title and image are null, a new number is returned without being recorded or set on the
		/// element.
		/// </summary>
		internal virtual int GetImageId(global::cytanor.report.renderer.xlsx.ExcelImage elem)
		{
			global::java.awt.Image image = elem.getImage();
			string str = elem.Title();
			global::java.lang.Integer integer;
			if (str == null)
			{
				if (image == null)
				{
					int num = this.imageCounter;
					int num2 = num + 1;
					this.imageCounter = num2;
					return num2;
				}
				integer = (global::java.lang.Integer)this.imageIds.get(image);
			}
			else
			{
				integer = (global::java.lang.Integer)this.imageIds.get(str);
			}
			global::java.lang.Integer num3 = integer;
			if (num3 == null)
			{
				global::cytanor.report.renderer.xlsx.ExcelImage excelImage = elem;
				int num4 = this.imageCounter;
				int num5 = num4 + 1;
				this.imageCounter = num5;
				excelImage.Number(num5);
				if (str == null)
				{
					this.imageIds.put(image, new global::java.lang.Integer(this.imageCounter));
				}
				else
				{
					this.imageIds.put(str, new global::java.lang.Integer(this.imageCounter));
				}
			}
			else
			{
				elem.Number(num3.intValue());
				return num3.intValue();
			}
			return this.imageCounter;
		}

		/// <summary>
		/// Null images are ignored. Adding one also sets the second flag for sheetNr, or for the
		/// current level when sheetNr is 0 or less.
		/// </summary>
		internal virtual void AddImage(global::cytanor.report.renderer.xlsx.ExcelImage image, int sheetNr)
		{
			if (image == null)
			{
				return;
			}
			this.images.add(image);
			this.SetRowCollapsed(true, sheetNr);
		}

		/// <summary>
		/// Null anchors and sheet numbers outside 1..cellRows.size() are ignored. A stored anchor
		/// also sets the first flag that GetCellRow requires.
		/// </summary>
		internal virtual void AddCell(global::cytanor.report.renderer.xlsx.XlsxDrawingAnchor table, int sheetNr)
		{
			if (table == null)
			{
				return;
			}
			if (sheetNr > 0 && sheetNr <= this.cellRows.size())
			{
				global::java.util.ArrayList arrayList = (global::java.util.ArrayList)this.cellRows.get(sheetNr - 1);
				arrayList.add(table);
				this.SetRowHidden(true, sheetNr);
			}
		}

		/// <summary>
		/// Null charts are ignored. The chart list and the hasCharts flag are single values for the
		/// whole writer, so sheetNr does not select a list.
		/// </summary>
		internal virtual void AddChart(global::cytanor.report.renderer.xlsx.XlsxTextBodyWriter chart, int sheetNr)
		{
			if (chart == null)
			{
				return;
			}
			this.charts.add(chart);
			this.SetHasCharts(true, sheetNr);
		}

		private bool HasCharts(int nr)
		{
			return this.hasCharts;
		}

		private void SetHasCharts(bool flag, int sheetNr)
		{
			sbyte flag3 = flag ? (sbyte)1 : (sbyte)0;
			if (sheetNr <= 0)
			{
				int num = this.level;
			}
			this.hasCharts = (flag3 != 0);
		}

		/// <summary>
		/// Returns the whole shared chart list, whatever i is, once any chart was added; otherwise
		/// it returns null.
		/// </summary>
		internal virtual global::java.util.ArrayList GetChartList(int i)
		{
			if (this.HasCharts(i) && !this.charts.isEmpty())
			{
				return this.charts;
			}
			return null;
		}

		internal virtual int GetIndentLevel()
		{
			return this.indentLevel;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal XlsxWriter(global::cytanor.report.renderer.xlsx.XlsxDocumentWriter writer, global::java.io.OutputStream os, global::cytanor.report.renderer.doc.IDocumentProperties options)
		{
			this.NumberFormatter = new global::java.text.DecimalFormat("0.0#", new global::java.text.DecimalFormatSymbols(global::java.util.Locale.US));
			this.locale = global::java.util.Locale.US;
			this.localeTag = "en-US";
			this.languageCode = "en";
			this.renderMode = cytanor.report.renderer.doc.LayoutMode.StaticLayoutValue;
			this.sheetEntries = new global::java.util.ArrayList();
			this.hasCharts = false;
			this.sheetName = "Sheet";
			this.documentWriter = writer;
			this.outputStream = os;
			this.documentProperties = options;
			global::java.util.Locale documentLocale = this.documentProperties.GetLocale();
			this.locale = documentLocale;
			this.languageCode = documentLocale.getLanguage();
			string country = documentLocale.getCountry();
			this.localeTag = new global::java.lang.StringBuilder().append(this.languageCode).append("-").append(country).toString();
			this.zipStream = new global::java.util.zip.ZipOutputStream(os);
			this.bufferedStream = new global::java.io.BufferedOutputStream(this.zipStream);
			this.xmlWriter = global::cytanor.report.renderer.xlsx.XlsxWriter.CreateXmlWriter(this.bufferedStream);
			string title = this.documentProperties.getTitle();
			if (title != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(title)) > 0)
			{
				this.sheetName = this.SanitizeSheetName(title);
			}
			this.rowStack = new global::java.util.ArrayList();
			this.level = 0;
			this.strings = new global::java.util.ArrayList();
			this.cellRows = new global::java.util.ArrayList();
			this.imageCounter = 0;
			this.imageIds = new global::java.util.HashMap();
			this.images = new global::java.util.ArrayList();
			this.charts = new global::java.util.ArrayList();
			this.hasCharts = false;
			this.shapeCounter = 1000;
			this.styleCounter = 5;
			this.styleMaps = new global::java.util.HashMap();
			this.mergedRegions = new global::java.util.ArrayList();
			this.stylesPart = new global::cytanor.report.renderer.xlsx.StylesPart(this);
		}

		/// <summary>
		/// Uses the pattern "0.0#" with US symbols: at least one and at most two decimals, and
		/// always a period.
		/// </summary>
		internal global::java.text.NumberFormat NumberFormatter;

		private static javax.xml.stream.XMLOutputFactory xmlOutputFactory;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.util.zip.ZipOutputStream zipStream;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::java.io.BufferedOutputStream bufferedStream;

		private global::java.io.OutputStream outputStream;

		private javax.xml.stream.XMLStreamWriter xmlWriter;

		private global::cytanor.report.renderer.xlsx.XlsxDocumentWriter documentWriter;

		private global::cytanor.report.renderer.doc.IDocumentProperties documentProperties;

		private global::java.util.Locale locale;

		private string localeTag;

		private string languageCode;

		private global::cytanor.report.renderer.xlsx.XlsxTable currentRow;

		/// <summary>
		/// Stack of tables pushed by SetCurrentRow; the last element is the current table.
		/// </summary>
		private global::java.util.ArrayList rowStack;

		/// <summary>
		/// Nesting depth changed by EnterLevel and ExitLevel; it serves as the default level or
		/// style number where callers pass 0 or less.
		/// </summary>
		private int level;

		private int indentLevel;

		private int outlineLevel;

		private bool rowAutoFit;

		private cytanor.report.renderer.doc.LayoutMode renderMode;

		private bool autoFilter;

		private global::java.util.ArrayList strings;

		/// <summary>
		/// Per-level anchor lists, indexed 1-based by AddCell and GetCellRow.
		/// </summary>
		private global::java.util.ArrayList cellRows;

		/// <summary>
		/// FlagHolders indexed by number, grown on demand by GetSheetEntry. The first flag gates
		/// GetCellRow, and the second flag is set when an image is added.
		/// </summary>
		private global::java.util.ArrayList sheetEntries;

		private global::java.util.ArrayList images;

		/// <summary>
		/// Maps an image title or image object to the number it was given.
		/// </summary>
		private global::java.util.HashMap imageIds;

		private int imageCounter;

		private bool hasCharts;

		private global::java.util.ArrayList charts;

		private int shapeCounter;

		/// <summary>
		/// Maps a style number to a map of text to style id.
		/// </summary>
		private global::java.util.HashMap styleMaps;

		private global::java.util.HashMap currentStyleMap;

		private int styleCounter;

		private global::cytanor.report.renderer.xlsx.StylesPart stylesPart;

		private global::cytanor.report.renderer.xlsx.DrawingPart2 drawingPart;

		private string sheetName;

		private global::java.util.ArrayList mergedRegions;
	}
}
