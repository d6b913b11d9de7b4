/*
 * Assembles an RTF document from page chunks held by a DocumentOutput. The constructor writes the
 * document header and paper size into stream. BeginPage and EndPage then build each page in
 * pageStream from three page buffers and add it to the output, while WriteImage queues picture
 * groups into buffer 0. WriteDocumentBody runs last: it appends the font, color, list, override
 * and info tables and the margins to stream. FinishDocument then puts all of that in front of page
 * 1 and closes the document at the end of the last page.
 */
#pragma warning disable 1591

namespace cytanor.report.renderer.rtf
{
	using global::cytanor.report.output;
	using global::cytanor.report.renderer.doc;
	using global::java.lang;
	using global::java.util;

	internal class RtfWriter : Object
	{
		/// <summary>
		/// Control words are encoded once into shared byte arrays. Groups that open with '{' here
		/// are closed later by writing byte 125 ('}').
		/// </summary>
		static RtfWriter()
		{
			RtfHeader = BaseUtils.getBytes("{\\rtf1\\ansi\\pard\\plain\\uc0");
			MarginLeft = BaseUtils.getBytes("\\margl");
			MarginTop = BaseUtils.getBytes("\\margt");
			MarginRight = BaseUtils.getBytes("\\margr");
			MarginBottom = BaseUtils.getBytes("\\margb");
			ViewKind = BaseUtils.getBytes("\\viewkind1");
			HorizPosPage = BaseUtils.getBytes("\\phpg");
			HorizPosMargin = BaseUtils.getBytes("\\phmrg");
			VertPosPage = BaseUtils.getBytes("\\pvpg");
			VertPosMargin = BaseUtils.getBytes("\\pvmrg");
			PaperWidth = BaseUtils.getBytes("\\paperw");
			PaperHeight = BaseUtils.getBytes("\\paperh");
			Landscape = BaseUtils.getBytes("\\lndscpsxn");
			InfoStart = BaseUtils.getBytes("{\\info");
			TitleStart = BaseUtils.getBytes("{\\title ");
			SubjectStart = BaseUtils.getBytes("{\\subject ");
			AuthorStart = BaseUtils.getBytes("{\\author ");
			KeywordsStart = BaseUtils.getBytes("{\\keywords ");
			CommentStart = BaseUtils.getBytes("{\\comment ");
			CreationTimeStart = BaseUtils.getBytes("{\\creatime ");
			RevisionTimeStart = BaseUtils.getBytes("{\\revtim ");
			Year = BaseUtils.getBytes("\\yr");
			Month = BaseUtils.getBytes("\\mo");
			Day = BaseUtils.getBytes("\\dy");
			Hour = BaseUtils.getBytes("\\hr");
			Minute = BaseUtils.getBytes("\\min");
			Second = BaseUtils.getBytes("\\sec");
			DocCommentStart = BaseUtils.getBytes("{\\doccomm ");
			CreatorPrefix = BaseUtils.getBytes("Creator: ");
			DocumentEnd = BaseUtils.getBytes("\n{\\pard\\fcs0 \\par}}");
			PageBreak = BaseUtils.getBytes("\\pard\\page\\par");
			StyleSheet = BaseUtils.getBytes("{\\stylesheet{\\s6\\snext6 Frame contents;}}");
		}

		private void WritePaperSize()
		{
			// Paper width and height are written as decimal text after their control words. The
			// landscape word is added only for landscape pages, and a newline (byte 10) ends the
			// line.
			this.stream.write(PaperWidth);
			this.stream.writeIntAsString(this.documentWriter.GetPageWidth());
			this.stream.write(PaperHeight);
			this.stream.writeIntAsString(this.documentWriter.GetPageHeight());
			if (this.documentWriter.IsLandscape())
			{
				this.stream.write(Landscape);
			}
			this.stream.write(10);
		}

		private void WriteInfo()
		{
			// The info group is built in its own buffer and copied into stream in one step. Title,
			// subject, author, keywords and comments each get a group only when non-null and
			// non-empty. The creator goes into a document-comment group behind the creator prefix.
			this.infoStream = new global::cytanor.shared.utils.MemoryStream();
			this.infoStream.write(InfoStart);
			if (this.properties.getTitle() != null && this.properties.getTitle().Length > 0)
			{
				this.infoStream.write(TitleStart);
				this.infoStream.write(BaseUtils.getBytes(this.properties.getTitle()));
				this.infoStream.write(125);
			}
			if (this.properties.getSubject() != null && this.properties.getSubject().Length > 0)
			{
				this.infoStream.write(SubjectStart);
				this.infoStream.write(BaseUtils.getBytes(this.properties.getSubject()));
				this.infoStream.write(125);
			}
			if (this.properties.getAuthor() != null && this.properties.getAuthor().Length > 0)
			{
				this.infoStream.write(AuthorStart);
				this.infoStream.write(BaseUtils.getBytes(this.properties.getAuthor()));
				this.infoStream.write(125);
			}
			if (this.properties.GetKeywords() != null && this.properties.GetKeywords().Length > 0)
			{
				this.infoStream.write(KeywordsStart);
				this.infoStream.write(BaseUtils.getBytes(this.properties.GetKeywords()));
				this.infoStream.write(125);
			}
			if (this.properties.getComments() != null && this.properties.getComments().Length > 0)
			{
				this.infoStream.write(CommentStart);
				this.infoStream.write(BaseUtils.getBytes(this.properties.getComments()));
				this.infoStream.write(125);
			}
			if (this.properties.getCreator() != null && this.properties.getCreator().Length > 0)
			{
				this.infoStream.write(DocCommentStart);
				this.infoStream.write(CreatorPrefix);
				this.infoStream.write(BaseUtils.getBytes(this.properties.getCreator()));
				this.infoStream.write(125);
			}
			// Creation time is optional. WriteDate writes the closing brace of the time group that
			// CreationTimeStart opens.
			if (this.properties.GetCreationDate() != null)
			{
				this.infoStream.write(CreationTimeStart);
				this.WriteDate(this.properties.GetCreationDate());
			}
			// Unlike the creation date, the revision time is written unconditionally from the save
			// date, with no null check.
			this.infoStream.write(RevisionTimeStart);
			this.WriteDate(this.properties.GetSaveDate());
			// This brace closes the group opened by InfoStart.
			this.infoStream.write(125);
			this.infoStream.write(10);
			// WriteDate writes to infoStream, so it only works while this method holds the buffer.
			this.infoStream.writeTo(this.stream);
			this.infoStream = null;
		}

		private void FinishDocument(DocumentOutput documentOutput)
		{
			// Everything in stream (header, tables, info, margins) is placed before page 1's own
			// bytes, and page 1 is replaced with the combined data. Pages are numbered from 1
			// here. With three pages, the closing bytes go into page number 3 via InsertIntoPage's
			// pageIndex + 1.
			int pageCount = documentOutput.getPageCount();
			// With no first page there is nothing to attach the header to, so the method stops
			// without closing the document.
			if (pageCount < 1)
			{
				BaseUtils.error("rtf export : page count < 2 :" + (pageCount + 1));
				return;
			}
			byte[] pageData = documentOutput.getPageData(1);
			this.stream.write(pageData);
			documentOutput.setPageData(this.stream.toByteArray(), 1);
			// stream is released after the merge; nothing may write to it afterwards.
			this.stream = null;
			this.InsertIntoPage(documentOutput, DocumentEnd, -1, pageCount - 1);
		}

		/// <summary>
		/// Splices data into the page numbered pageIndex + 1 at offset, shifting the bytes after
		/// offset to the right; an offset of -1 means append.
		/// </summary>
		private void InsertIntoPage(DocumentOutput documentOutput, byte[] data, int offset, int pageIndex)
		{
			byte[] pageData = documentOutput.getPageData(pageIndex + 1);
			// If the page already ends with a paragraph token, only a single closing brace is
			// inserted instead of the given data.
			if (RtfTokens.EndsWithParagraphToken(pageData))
			{
				data = new byte[1]
				{
					125
				};
			}
			byte[] array = new byte[pageData.Length + data.Length];
			if (offset == -1)
			{
				offset = pageData.Length;
			}
			// For a 10-byte page and 3 bytes of data at offset -1, offset becomes 10. The first
			// copy takes all 10 bytes, the data fills positions 10 to 12 and the last copy moves
			// zero bytes.
			global::System.Array.Copy(pageData, 0, array, 0, offset);
			global::System.Array.Copy(data, 0, array, offset, data.Length);
			global::System.Array.Copy(pageData, offset, array, offset + data.Length, pageData.Length - offset);
			documentOutput.setPageData(array, pageIndex + 1);
		}

		private void WriteDate(Date date)
		{
			// Splits the date into calendar fields in the default time zone and writes each field
			// as a control word followed by its decimal value.
			GregorianCalendar gregorianCalendar = new GregorianCalendar();
			gregorianCalendar.setTime(date);
			this.infoStream.write(Year);
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.YEAR));
			this.infoStream.write(Month);
			// Calendar months start at 0, so March (2) is written as 3.
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.MONTH) + 1);
			this.infoStream.write(Day);
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.DAY_OF_MONTH));
			this.infoStream.write(Hour);
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.HOUR_OF_DAY));
			this.infoStream.write(Minute);
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.MINUTE));
			this.infoStream.write(Second);
			this.infoStream.writeIntAsString(gregorianCalendar.get(Calendar.SECOND));
			this.infoStream.write(125);
		}

		internal RtfWriter(RtfDocumentWriter documentWriter, IDocumentProperties properties, global::cytanor.shared.utils.MemoryStream stream)
		{
			// The header and paper size go into stream immediately, so they come before everything
			// written later. pageHandler is fetched once and gates page and body output.
			this.documentWriter = documentWriter;
			this.properties = properties;
			this.stream = stream;
			this.pageHandler = documentWriter.PageHandler();
			this.pageCount = 0;
			stream.write(RtfHeader);
			this.WritePaperSize();
		}

		protected internal virtual void WriteDocumentBody(global::cytanor.shared.utils.MemoryStream fontTable, global::cytanor.shared.utils.MemoryStream colorTable, ArrayList pageBuffers, DocumentOutput documentOutput)
		{
			// When the page handler is disabled, nothing is written and FinishDocument does not
			// run, so page 1 gets no header.
			if (!this.pageHandler.IsEnabled())
			{
				return;
			}
			// The font and color tables arrive without closing braces; they are closed here and
			// copied in font, then color, order.
			fontTable.write(125);
			fontTable.writeTo(this.stream);
			colorTable.write(125);
			colorTable.write(10);
			colorTable.writeTo(this.stream);
			RenderState renderState = this.pageHandler.GetRenderState();
			global::cytanor.shared.utils.MemoryStream listTable = renderState.GetListTable();
			if (listTable != null)
			{
				// Each list not marked to skip its header adds its definition to the list table
				// and its override to the override table. This fills the override table before its
				// emptiness is checked below.
				for (int i = 0; i < renderState.GetLists().size(); i++)
				{
					RtfListWriter list = renderState.GetList(i);
					if (list != null && !list.GetSkipHeader())
					{
						list.WriteListDefinition(listTable);
						list.WriteListOverride(renderState.GetListOverrideTable());
					}
				}
				// The stylesheet group is written just ahead of the list table, and only when a
				// list table exists.
				if (StyleSheet != null)
				{
					this.stream.write(StyleSheet);
				}
				listTable.write(125);
				listTable.write(10);
				listTable.writeTo(this.stream);
			}
			global::cytanor.shared.utils.MemoryStream overrideTable = null;
			// The override table is emitted only when it holds entries, and is closed with a brace
			// and a newline first.
			if (!renderState.IsListOverrideTableEmpty())
			{
				overrideTable = renderState.GetListOverrideTable();
			}
			if (overrideTable != null)
			{
				overrideTable.write(125);
				overrideTable.write(10);
				overrideTable.writeTo(this.stream);
			}
			this.WriteInfo();
			// Margins follow the info group, each written as a control word plus the value from
			// the document writer.
			this.stream.write(MarginLeft);
			this.stream.writeIntAsString(this.documentWriter.GetLeftMargin());
			this.stream.write(MarginTop);
			this.stream.writeIntAsString(this.documentWriter.GetTopMargin());
			this.stream.write(MarginRight);
			this.stream.writeIntAsString(this.documentWriter.GetRightMargin());
			this.stream.write(MarginBottom);
			this.stream.writeIntAsString(this.documentWriter.GetBottomMargin());
			this.stream.write(ViewKind);
			this.FinishDocument(documentOutput);
		}

		protected internal virtual void BeginPage()
		{
			if (!this.pageHandler.IsEnabled())
			{
				return;
			}
			// Each page gets a fresh buffer. Every page after the first begins with a page-break
			// sequence, so no break comes before the first page.
			this.pageStream = new global::cytanor.shared.utils.MemoryStream();
			if (this.pageCount > 0)
			{
				this.pageStream.write(PageBreak);
			}
		}

		protected internal virtual void EndPage(ArrayList pageBuffers, DocumentOutput documentOutput)
		{
			// Buffers are drained from index 2 down to 0, so buffer 2 content comes first in the
			// page and buffer 0 content last. Entries that are neither a MemoryStream nor a byte
			// array are skipped.
			int num = 2;
			while (num >= 0)
			{
				for (int i = 0; i < ((ArrayList)pageBuffers.get(num)).size(); i++)
				{
					object obj = ((ArrayList)pageBuffers.get(num)).get(i);
					if (obj is global::cytanor.shared.utils.MemoryStream)
					{
						((global::cytanor.shared.utils.MemoryStream)obj).writeTo(this.pageStream);
					}
					else if (obj is byte[])
					{
						this.pageStream.write((byte[])obj);
					}
				}
				num--;
			}
			// All three buffers are cleared so the next page starts empty; a null buffer is left
			// alone here.
			for (int j = 0; j < 3; j++)
			{
				if (pageBuffers.get(j) != null)
				{
					((ArrayList)pageBuffers.get(j)).clear();
				}
			}
			// The count rises with each finished page, which makes the next BeginPage emit a page
			// break.
			this.pageCount++;
			byte[] pageData = this.pageStream.toByteArray();
			documentOutput.addPage(pageData);
		}

		internal virtual int GetItemCount()
		{
			return this.itemCount;
		}

		internal virtual int GetItemIndex()
		{
			return this.itemIndex;
		}

		internal virtual void WriteImage(object picture, int posX, int posY, int width, int height, int lineStyle, bool framed, int lineWidth, int topLine, int leftLine, int bottomLine, int rightLine)
		{
			// Queues one picture group into page buffer 0 in three parts: the frame and picture
			// header, the hex-encoded image bytes and the closing text. picture must be a byte
			// array; a null picture is reported and skipped.
			int frame = (framed ? 1 : 0);
			if (picture == null)
			{
				BaseUtils.error("RendererRTF writeImageEx: picture == null");
				return;
			}
			// Width and height are scaled by 127/72 with integer division, so a 72 x 36 picture
			// gives 127 x 63.
			int pictureWidth = width * 127 / 72;
			int pictureHeight = height * 127 / 72;
			int left = posX;
			int top = posY;
			byte[] imageData = (byte[])picture;
			byte[] hexData = RtfImageWriter.EncodeHex(imageData);
			global::cytanor.shared.utils.MemoryStream memoryStream = new global::cytanor.shared.utils.MemoryStream();
			// A framed picture with no line style gets style 0, so the line-width rules below
			// apply.
			if (frame != 0 && lineStyle == -1)
			{
				lineStyle = 0;
			}
			int frameWidth;
			if (lineStyle != -1)
			{
				int noLines;
				if (topLine == 0 && rightLine == 0 && leftLine == 0 && bottomLine == 0 && frame == 0)
				{
					noLines = 1;
				}
				else
				{
					noLines = 0;
				}
				// Line width is adjusted only when a border line or the frame is requested and the
				// width is not 15. Values above 150 clamp to 150 and are then halved, 76 to 150
				// are halved, and zero or less becomes 15. For example, 200 becomes 75 and 100
				// becomes 50.
				if (noLines == 0 && lineWidth != 15)
				{
					if (lineWidth > 150)
					{
						lineWidth = 150;
					}
					if (lineWidth > 75)
					{
						lineWidth /= 2;
					}
					else if (lineWidth <= 0)
					{
						lineWidth = 15;
					}
				}
			}
			memoryStream.write(123);
			memoryStream.write(RtfTokens.ParagraphDefaultToken);
			// The frame width adds three line widths when framed and two otherwise: width 100 with
			// line width 20 gives 160 or 140.
			if (frame != 0)
			{
				frameWidth = width + 3 * lineWidth;
			}
			else
			{
				frameWidth = width + 2 * lineWidth;
			}
			RtfWriter2.WriteFrameProperties(memoryStream, this);
			int wrapFlag = 0;
			// The shape is placed at posX and posY with the widened frame width and the unchanged
			// height. The wrap argument is false because wrapFlag is 0.
			this.pageHandler.GetPage().WriteShapePosition(memoryStream, left, top, frameWidth, height, false, wrapFlag != 0);
			memoryStream.write(RtfWriter2.PictureGroupStart);
			memoryStream.write(RtfImageWriter.PictStart);
			memoryStream.writeIntAsString(pictureWidth);
			memoryStream.write(RtfImageWriter.PicHeightPrefix);
			memoryStream.writeIntAsString(pictureHeight);
			memoryStream.write(RtfImageWriter.EmfBlipTag);
			this.documentWriter.AddToPageBuffer(0, memoryStream);
			this.documentWriter.AddToPageBuffer(0, hexData);
			this.documentWriter.AddToPageBuffer(0, BaseUtils.getBytes("}\n\\par}"));
		}

		private static byte[] RtfHeader;

		private static byte[] MarginLeft;

		private static byte[] MarginTop;

		private static byte[] MarginRight;

		private static byte[] MarginBottom;

		private static byte[] ViewKind;

		internal static byte[] HorizPosPage;

		internal static byte[] HorizPosMargin;

		internal static byte[] VertPosPage;

		internal static byte[] VertPosMargin;

		private static byte[] PaperWidth;

		private static byte[] PaperHeight;

		private static byte[] Landscape;

		private static byte[] InfoStart;

		private static byte[] TitleStart;

		private static byte[] SubjectStart;

		private static byte[] AuthorStart;

		private static byte[] KeywordsStart;

		private static byte[] CommentStart;

		private static byte[] CreationTimeStart;

		private static byte[] RevisionTimeStart;

		private static byte[] Year;

		private static byte[] Month;

		private static byte[] Day;

		private static byte[] Hour;

		private static byte[] Minute;

		private static byte[] Second;

		private static byte[] DocCommentStart;

		private static byte[] CreatorPrefix;

		private static byte[] DocumentEnd;

		private static byte[] PageBreak;

		private static byte[] StyleSheet;

		private int itemCount;

		private int itemIndex;

		private RtfDocumentWriter documentWriter;

		private IDocumentProperties properties;

		private ImageExportRenderer pageHandler;

		/// <summary>
		/// Holds the header and tables until FinishDocument moves them into page 1, after which it
		/// is null.
		/// </summary>
		private global::cytanor.shared.utils.MemoryStream stream;

		private global::cytanor.shared.utils.MemoryStream infoStream;

		/// <summary>
		/// Bytes of the current page, created by BeginPage and filled by EndPage.
		/// </summary>
		private global::cytanor.shared.utils.MemoryStream pageStream;

		/// <summary>
		/// Pages finished by EndPage; used only to decide whether BeginPage writes a page break.
		/// </summary>
		private int pageCount;
	}
}

#pragma warning restore 1591
