/*
 * Renders a report as XML text, appending tag fragments to the base renderer's auxStream as the
 * base class calls back for sections, fields, labels, lines, boxes and subreports. Each element
 * becomes an Element block holding an optional Border, the text laid out by a RichTextLayouter and
 * a Bounds tag. Text arrives in ArrangeLayout as runs and line breaks, with paragraphOpen linking
 * it to WriteElement. For the main report, CreateElementWriter starts reportStream with the XML
 * header; SetPrinting moves auxStream into it and flushes it in chunks, and WriteOutputFile adds
 * the footer and flushes the rest. Recorded auxStream lengths let section output and saved render
 * states be cut back by truncation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using cytanor.font.layout;
using cytanor.report.layout;
using cytanor.report.renderer.@base;
using cytanor.shared.utils;
using IKVM.Attributes;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	internal sealed class XmlReportWriter : ReportRendererBase
	{
		/// <summary>
		/// Markup fragments, all built once in the static constructor. Each attribute fragment ends
		/// with an opening double quote, which callers close by writing byte 34 (an ASCII double
		/// quote) after the value.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] XmlHeader;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] XmlFooter;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] SectionStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] SectionEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] TagEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ElementStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ElementEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ParagraphStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ParagraphEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] TextStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] TextEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] LineStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] LineEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BoxStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BoxEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] SubreportStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] SubreportEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] FontStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BorderStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BoundsStart;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] EmptyTagEnd;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] SizeAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] NameAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ColorAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ItalicAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] BoldAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] UnderlineAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] StrikeoutAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] X1Attribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] X2Attribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] Y1Attribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] Y2Attribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] StyleLeftAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] StyleRightAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] StyleTopAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] StyleBottomAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] WidthAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] CornerWidthAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] CornerHeightAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ShadowFalseAttribute;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] ShadowTrueAttribute;

		/// <summary>
		/// Accumulated output of the main report. It exists only after CreateElementWriter has run
		/// on the main report, and SetPrinting and WriteOutputFile read it only in that case.
		/// </summary>
		private MemoryStream reportStream;

		/// <summary>
		/// auxStream length at the latest BeginSection or OnSectionStarted; OnSectionClosed
		/// truncates back to it.
		/// </summary>
		[NonSerialized]
		private int sectionStartPosition;

		/// <summary>
		/// Created in CreateElementWriter with this writer passed in; WriteElement uses it to lay
		/// out and write element text.
		/// </summary>
		[NonSerialized]
		private RichTextLayouter textLayouter;

		/// <summary>
		/// True from the moment ArrangeLayout writes a paragraph opener until WriteElement closes
		/// it at the end of the element. This keeps every p tag balanced within its Element.
		/// </summary>
		private bool paragraphOpen;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reset()
		{
		}

		/// <summary>
		/// Starts with no paragraph open and hands the engine to the base renderer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 233, 161, 162, 232, 158, 95, 106
		})]
		public XmlReportWriter(Engine e)
		{
			paragraphOpen = false;
			base.SetEngine(e);
		}

		/// <summary>
		/// Used only by CloneRenderer; the base copy constructor receives the source renderer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 234, 161, 156, 232, 158, 101
		})]
		private XmlReportWriter(ReportRendererBase ct)
			: base(ct)
		{
			paragraphOpen = false;
		}

		/// <summary>
		/// Writes nothing when all four side styles are zero and there is no drop shadow. Otherwise
		/// only the nonzero side styles are written, followed by width, the two corner attributes
		/// and the shadow flag. For example, left style 1 with the rest zero and no shadow gives
		/// Border StyleLeft="1", then width, CornerEllipseWidth, CornerEllipseHeight and
		/// shadow="false".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 63, 98, 104, 104, 104, 104, 137, 244, 69,
			172, 100, 108, 104, 201, 100, 108, 104, 201, 100,
			108, 104, 201, 100, 108, 104, 201, 108, 109, 169,
			108, 114, 169, 108, 114, 169, 151, 142
		})]
		private void WriteBorder(BorderProperties bp, MemoryStream ms)
		{
			int i = cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(bp);
			int j = cytanor.report.renderer.BorderFormulas.GetRightLineStyle(bp);
			int k = cytanor.report.renderer.BorderFormulas.GetTopLineStyle(bp);
			int l = cytanor.report.renderer.BorderFormulas.GetBottomLineStyle(bp);
			bool flag = cytanor.report.renderer.BorderFormulas.GetDropShadow(bp);
			if (i == 0 && j == 0 && k == 0 && l == 0 && !flag)
			{
				return;
			}

			ms.write(BorderStart);
			if (i != 0)
			{
				ms.write(StyleLeftAttribute);
				ms.writeIntAsString(i);
				ms.write(34);
			}
			if (j != 0)
			{
				ms.write(StyleRightAttribute);
				ms.writeIntAsString(j);
				ms.write(34);
			}
			if (k != 0)
			{
				ms.write(StyleTopAttribute);
				ms.writeIntAsString(k);
				ms.write(34);
			}
			if (l != 0)
			{
				ms.write(StyleBottomAttribute);
				ms.writeIntAsString(l);
				ms.write(34);
			}
			ms.write(WidthAttribute);
			ms.writeIntAsString(cytanor.report.renderer.BorderFormulas.GetLineWidth(bp));
			ms.write(34);
			ms.write(CornerWidthAttribute);
			// The corner ellipse sizes come from the element's SortOrder and SortIndex, which
			// relies on bp also being an Element.
			ms.writeIntAsString(((Element)bp).SortOrder);
			ms.write(34);
			ms.write(CornerHeightAttribute);
			ms.writeIntAsString(((Element)bp).SortIndex);
			ms.write(34);
			if (!flag)
			{
				ms.write(ShadowFalseAttribute);
			}
			else
			{
				ms.write(ShadowTrueAttribute);
			}

			ms.write(EmptyTagEnd);
		}

		/// <summary>
		/// Converts position and size into corner coordinates: XPosition 10 with width 50 gives x2
		/// = 60. WriteBounds always writes to auxStream.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 47, 98, 127, 16 })]
		private void WriteElementBounds(Element e, MemoryStream ms)
		{
			WriteBounds(e.XPosition, e.YPosition, e.XPosition + e.getWidth(), e.YPosition + e.getHeight());
		}

		/// <summary>
		/// Writes a self-closing Font tag with the escaped font name and point size. Color is
		/// written only when it is nonzero. Style bits map as 2 = italic, 1 = bold, 4 = underline
		/// and 8 = strikeout, and the attributes appear in that order. A style of 3 therefore gives
		/// italic="true" bold="true".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 141, 140, 108, 110, 169, 108, 109,
			169, 104, 100, 108, 104, 201, 109, 104, 105, 105,
			105, 111, 112, 112, 144, 142
		})]
		private void WriteFont(cytanor.report.layout.TextRun ct, MemoryStream ms)
		{
			FontMetrics metrics = ct.GetFont().GetMetrics();
			ms.write(FontStart);
			ms.write(NameAttribute);
			WriteEscaped(ms, metrics.getName());
			ms.write(34);
			ms.write(SizeAttribute);
			ms.writeIntAsString(metrics.GetPointSize());
			ms.write(34);
			int i = ct.getColor();
			if (i != 0)
			{
				ms.write(ColorAttribute);
				ms.writeIntAsString(i);
				ms.write(34);
			}
			int i2 = ct.GetFont().GetStyle();
			bool flag = (i2 & 2) > 0;
			bool flag2 = (i2 & 1) > 0;
			bool flag3 = (i2 & 4) > 0;
			bool flag4 = (i2 & 8) > 0;
			if (flag)
			{
				ms.write(ItalicAttribute);
			}

			if (flag2)
			{
				ms.write(BoldAttribute);
			}

			if (flag3)
			{
				ms.write(UnderlineAttribute);
			}

			if (flag4)
			{
				ms.write(StrikeoutAttribute);
			}

			ms.write(EmptyTagEnd);
		}

		/// <summary>
		/// Strips NUL characters, XML-escapes the text and writes it as UTF-8 bytes. Any exception,
		/// including one from a null string, is caught and printed, so the text is left out and
		/// rendering continues.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 39, 98, 114, 127, 15, 106
		})]
		private void WriteEscaped(MemoryStream ms, string str)
		{
			try
			{
				string text = str.Replace("\0", "");
				ms.write(Encoding.UTF8.GetBytes(XmlHelper.EscapeText(text)));
			}
			catch (Exception cause)
			{
				BaseUtils.printStackTrace(cause);
			}
		}

		/// <summary>
		/// Writes a self-closing Bounds tag to auxStream, with attributes in the fixed order x1,
		/// y1, x2, y2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 46, 98, 104, 172, 108, 104, 169, 108, 104,
			169, 108, 104, 169, 108, 105, 137, 110
		})]
		private void WriteBounds(int i1, int i2, int i3, int i4)
		{
			MemoryStream ms = auxStream;
			ms.write(BoundsStart);
			ms.write(X1Attribute);
			ms.writeIntAsString(i1);
			ms.write(34);
			ms.write(Y1Attribute);
			ms.writeIntAsString(i2);
			ms.write(34);
			ms.write(X2Attribute);
			ms.writeIntAsString(i3);
			ms.write(34);
			ms.write(Y2Attribute);
			ms.writeIntAsString(i4);
			ms.write(34);
			ms.write(EmptyTagEnd);
		}

		/// <summary>
		/// Lays out the element with unlimited height (int.MaxValue) and writes its text only when
		/// the layout count is positive; that count is returned to WriteLabel and WriteField. The
		/// finally block closes an open paragraph and always writes the bounds and the closing
		/// Element tag, even when layout throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			159, 83, 162, 136, 113, 147, 131, 116, 101, 177,
			105, 113, 136, 110, 113, 228, 58, 227, 70, 99
		})]
		private int WriteElement(Element e)
		{
			SetCurrentElement(e);
			auxStream.write(ElementStart);
			// Casts the element to BorderProperties, so every element passed here must implement
			// it.
			WriteBorder((BorderProperties)e, auxStream);
			int count;
			try
			{
				count = textLayouter.LayoutElement(e, int.MaxValue, false);
				if (count > 0)
				{
					textLayouter.WriteTextElement(e);
				}
			}
			finally
			{
				if (paragraphOpen)
				{
					auxStream.write(ParagraphEnd);
					paragraphOpen = false;
				}
				WriteElementBounds(e, auxStream);
				auxStream.write(ElementEnd);
			}
			return count;
		}

		[LineNumberTable(84)]
		protected internal override void ArrangeSection(SectionRenderer ct, int i1, int i2)
		{
		}

		/// <summary>
		/// Closes the section with a Bounds tag built from the row index as x1, the column index as
		/// y1, the section width as x2 and i as y2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 162, 104, 122, 115
		})]
		protected internal override void FinishSection(SectionRenderer ct, int i)
		{
			Section section = ct.GetSection();
			WriteBounds(GetRowIndex(), GetColumnIndex(), section.width, i);
			auxStream.write(SectionEnd);
		}

		/// <summary>
		/// Wraps the coordinates in a line tag; the Line object and the flag are not written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 113, 108, 115
		})]
		protected internal override void DrawLine(int i1, int i2, int i3, int i4, Line l, bool b)
		{
			auxStream.write(LineStart);
			WriteBounds(i1, i2, i3, i4);
			auxStream.write(LineEnd);
		}

		/// <summary>
		/// For the main report, auxStream is appended to reportStream. Once reportStream grows past
		/// 100000 bytes it is written out as a page and cleared, so 120000 buffered bytes trigger a
		/// flush while 90000 wait. For any other report, auxStream goes straight to
		/// WritePageStream.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 114, 66, 137, 114, 115, 115, 175, 149
		})]
		protected internal override void SetPrinting(bool b)
		{
			if (IsMainReport())
			{
				auxStream.writeTo(reportStream);
				if (reportStream.size() > 100000)
				{
					WritePageStream(reportStream, GetColumnIndex());
					reportStream.setLength(0);
				}
			}
			else
			{
				WritePageStream(auxStream, GetColumnIndex());
			}
		}

		/// <summary>
		/// Wraps the coordinates in a box tag; the line element itself is not written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 98, 113, 108, 115
		})]
		protected internal override void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b)
		{
			auxStream.write(BoxStart);
			WriteBounds(i1, i2, i3, i4);
			auxStream.write(BoxEnd);
		}

		/// <summary>
		/// Must run before SetPrinting or WriteOutputFile on the main report. Only the main report
		/// gets reportStream, starting at 2048 bytes of capacity with the XML header already
		/// written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 109, 105, 113, 147
		})]
		protected internal override void CreateElementWriter()
		{
			textLayouter = RichTextLayouter.CreateDefault(this);
			if (IsMainReport())
			{
				reportStream = new MemoryStream(2048);
				reportStream.write(XmlHeader);
			}
		}

		/// <summary>
		/// The copy starts with paragraphOpen false. textLayouter is set on the copy only when its
		/// CreateElementWriter runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(151)]
		protected internal override ReportRendererBase CloneRenderer()
		{
			return new XmlReportWriter(this);
		}

		/// <summary>
		/// Appends the footer and flushes whatever remains after the chunked flushes in
		/// SetPrinting. It does nothing for subreports or when reportStream was never created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 103, 162, 113, 113, 149
		})]
		protected internal override void WriteOutputFile()
		{
			if (IsMainReport() && reportStream != null)
			{
				reportStream.write(XmlFooter);
				WritePageStream(reportStream, GetColumnIndex());
			}
		}

		/// <summary>
		/// The mark is taken before the section tag is written, so truncating back to it also
		/// removes that opening tag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.permissions.AccessDeniedException" })]
		[LineNumberTable(new byte[]
		{
			159, 100, 130, 105, 114, 115
		})]
		protected internal override void BeginSection(SectionRenderer ct, int i)
		{
			base.BeginSection(ct, i);
			sectionStartPosition = auxStream.size();
			auxStream.write(SectionStart);
		}

		/// <summary>
		/// Drops everything written to auxStream since the last mark. Nothing happens if no bytes
		/// were added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 97, 66, 116, 148
		})]
		protected internal override void OnSectionClosed(SectionRenderer ct, bool b, GroupNode2 cu)
		{
			if (sectionStartPosition < auxStream.size())
			{
				auxStream.setLength(sectionStartPosition);
			}
		}

		/// <summary>
		/// Moves the mark to the current end of auxStream without writing a section tag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 95, 130, 104, 114
		})]
		protected internal override void OnSectionStarted(Section s)
		{
			base.OnSectionStarted(s);
			sectionStartPosition = auxStream.size();
		}

		/// <summary>
		/// Embeds bytes that are already rendered, wrapped in subreport tags. A null array writes
		/// nothing at all, not even the tags.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 101, 113, 110, 147
		})]
		protected internal override void RenderSubreport(ReportRendererBase ct, Subreport s, int i, bool b, byte[] barr)
		{
			if (barr != null)
			{
				auxStream.write(SubreportStart);
				auxStream.write(barr);
				auxStream.write(SubreportEnd);
			}
		}

		/// <summary>
		/// Pictures are not written; a fixed 1 is returned.
		/// </summary>
		[LineNumberTable(211)]
		protected internal override int MeasureElement(PictureElementState ct, int i)
		{
			return 1;
		}

		/// <summary>
		/// Charts are not written; a fixed 1 is returned.
		/// </summary>
		[LineNumberTable(219)]
		protected internal override int MeasureChart(Chart2 c)
		{
			return 1;
		}

		[LineNumberTable(227)]
		protected internal override int ArrangeContent(PictureElementState ct, int i)
		{
			return 1;
		}

		/// <summary>
		/// Returns the layout count from WriteElement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(266)]
		protected internal override int WriteLabel(Text t, int i)
		{
			return WriteElement(t);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(274)]
		protected internal override int WriteField(FieldElement fe, int i)
		{
			return WriteElement(fe);
		}

		[LineNumberTable(423)]
		internal override bool CanRender(AbstractValueElement ave)
		{
			return true;
		}

		/// <summary>
		/// The state object only stores an auxStream length in QueryCount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(434)]
		protected internal override LineRenderState CreatePageStyle()
		{
			return new SerializableState();
		}

		/// <summary>
		/// Records the current auxStream length so ApplyGroupState can later cut back to it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 32, 130, 104, 146
		})]
		protected internal override void ApplyRenderState(LineRenderState ct)
		{
			SerializableState s = (SerializableState)ct;
			s.QueryCount = auxStream.size();
		}

		/// <summary>
		/// Truncates auxStream to the saved length. If the saved length is larger than the stream,
		/// the bytes past it are already gone, so it throws. For example, a mark of 500 against a
		/// current size of 300 fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 29, 130, 104, 127, 5, 116
		})]
		protected internal override void ApplyGroupState(LineRenderState ct)
		{
			SerializableState s = (SerializableState)ct;
			if (s.QueryCount > auxStream.size())
			{
				throw new java.lang.RuntimeException("restore impossible, data lost");
			}
			auxStream.setLength(s.QueryCount);
		}

		/// <summary>
		/// Restore, group trees, page breaks and row merging are all declared unsupported by this
		/// writer.
		/// </summary>
		[LineNumberTable(463)]
		protected internal override bool CanRestore()
		{
			return false;
		}

		[LineNumberTable(469)]
		public override bool hasGroupTree()
		{
			return false;
		}

		[LineNumberTable(476)]
		protected internal override bool AllowsPageBreak()
		{
			return false;
		}

		[LineNumberTable(484)]
		protected internal override int ComputeHeight(global::cytanor.report.renderer.@base.CrossTabRenderer ct, int i)
		{
			return 0;
		}

		/// <summary>
		/// Offset 1 is treated as a text run and written as a text tag containing a Font tag and
		/// the escaped text, with a name attribute when the root element's type is 36. Offset 2 is
		/// a line break: any open paragraph is closed, a hard break adds an empty paragraph, and a
		/// new paragraph is opened. For example, a hard break inside an open paragraph writes a
		/// closing p, an empty p pair and an opening p. Any other offset writes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 19, 162, 104, 187, 105, 140, 110, 108, 140,
			108, 104, 166, 108, 112, 108, 120, 137, 108, 110,
			115, 238, 69
		})]
		protected internal override void ArrangeLayout(LayoutElement ct, int i1, int i2, int i3)
		{
			MemoryStream ms = auxStream;
			int num = ct.GetOffset();
			if (num == 1)
			{
				ms.write(TextStart);
				if (GetRootElement().type == 36)
				{
					ms.write(NameAttribute);
					WriteEscaped(ms, GetRootElement().getField().getRefName());
					ms.write(34);
				}
				ms.write(TagEnd);
				WriteFont((cytanor.report.layout.TextRun)ct, ms);
				WriteEscaped(ms, ((cytanor.report.layout.TextRun)ct).getText());
				ms.write(TextEnd);
			}
			else if (num == 2)
			{
				if (paragraphOpen)
				{
					ms.write(ParagraphEnd);
				}
				if (!((LineBreak)ct).IsSoftBreak())
				{
					ms.write(ParagraphStart);
					ms.write(ParagraphEnd);
				}
				ms.write(ParagraphStart);
				paragraphOpen = true;
			}
		}

		[LineNumberTable(532)]
		protected internal override bool CanMergeRows()
		{
			return false;
		}

		/// <summary>
		/// Calls ReportRendererBase.Marker and then converts each markup string into bytes once.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 103, 112, 112, 112, 112, 112, 112, 112,
			112, 112, 112, 112, 112, 112, 112, 112, 112, 144,
			112, 112, 112, 144, 112, 112, 112, 112, 112, 112,
			112, 112, 112, 112, 144, 112, 112, 112, 112, 112,
			112, 112, 112
		})]
		static XmlReportWriter()
		{
			ReportRendererBase.Marker();
			XmlHeader = BaseUtils.getBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<FormatedReport xmlns=\"www.reportvendor.example\">");
			XmlFooter = BaseUtils.getBytes("</FormatedReport>\n");
			SectionStart = BaseUtils.getBytes("<section>\n");
			SectionEnd = BaseUtils.getBytes("</section>\n");
			TagEnd = BaseUtils.getBytes(">");
			ElementStart = BaseUtils.getBytes("<Element>\n");
			ElementEnd = BaseUtils.getBytes("</Element>\n");
			ParagraphStart = BaseUtils.getBytes("<p>\n");
			ParagraphEnd = BaseUtils.getBytes("</p>\n");
			TextStart = BaseUtils.getBytes("<text");
			TextEnd = BaseUtils.getBytes("</text>");
			LineStart = BaseUtils.getBytes("<line>\n");
			LineEnd = BaseUtils.getBytes("</line>\n");
			BoxStart = BaseUtils.getBytes("<box>\n");
			BoxEnd = BaseUtils.getBytes("</box>\n");
			SubreportStart = BaseUtils.getBytes("<subreport>\n");
			SubreportEnd = BaseUtils.getBytes("</subreport>\n");
			FontStart = BaseUtils.getBytes("<Font");
			BorderStart = BaseUtils.getBytes("<Border");
			BoundsStart = BaseUtils.getBytes("<Bounds");
			EmptyTagEnd = BaseUtils.getBytes(" />\n");
			SizeAttribute = BaseUtils.getBytes(" size=\"");
			NameAttribute = BaseUtils.getBytes(" name=\"");
			ColorAttribute = BaseUtils.getBytes(" color=\"");
			ItalicAttribute = BaseUtils.getBytes(" italic=\"true\"");
			BoldAttribute = BaseUtils.getBytes(" bold=\"true\"");
			UnderlineAttribute = BaseUtils.getBytes(" underline=\"true\"");
			StrikeoutAttribute = BaseUtils.getBytes(" strikeout=\"true\"");
			X1Attribute = BaseUtils.getBytes(" x1=\"");
			X2Attribute = BaseUtils.getBytes(" x2=\"");
			Y1Attribute = BaseUtils.getBytes(" y1=\"");
			Y2Attribute = BaseUtils.getBytes(" y2=\"");
			StyleLeftAttribute = BaseUtils.getBytes(" StyleLeft=\"");
			StyleRightAttribute = BaseUtils.getBytes(" StyleRight=\"");
			StyleTopAttribute = BaseUtils.getBytes(" StyleTop=\"");
			StyleBottomAttribute = BaseUtils.getBytes(" StyleBottom=\"");
			WidthAttribute = BaseUtils.getBytes(" width=\"");
			CornerWidthAttribute = BaseUtils.getBytes(" CornerEllipseWidth=\"");
			CornerHeightAttribute = BaseUtils.getBytes(" CornerEllipseHeight=\"");
			ShadowFalseAttribute = BaseUtils.getBytes(" shadow=\"false\"");
			ShadowTrueAttribute = BaseUtils.getBytes(" shadow=\"true\"");
		}

		/// <summary>
		/// Deserialization constructor; the NonSerialized fields keep their default values.
		/// </summary>
		[HideFromJava]
		protected XmlReportWriter(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
