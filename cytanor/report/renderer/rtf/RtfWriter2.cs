using cytanor.font.layout;
using cytanor.report.layout;
using cytanor.shared.utils;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Writes the text of laid-out paragraphs as RTF: each text run as a group with its font,
	/// size, colour and styles, plus the paragraph-level control words the renderers share
	/// (alignment, line spacing, frame properties, text flow).
	/// </summary>
	internal class RtfWriter2 : java.lang.Object
	{
		/// <summary>Line spacing: \slN, negative N for an exact height.</summary>
		internal static readonly byte[] LineSpacingToken = BaseUtils.getBytes("\\sl");

		/// <summary>Font size in half points.</summary>
		internal static readonly byte[] FontSizeToken = BaseUtils.getBytes("\\fs");

		/// <summary>Closes a hyperlink field opened by RtfTokens.WriteHyperlink: its inner group, the result and the field.</summary>
		internal static readonly byte[] HyperlinkFieldEnd = BaseUtils.getBytes("}}}");

		/// <summary>Ends a paragraph.</summary>
		internal static readonly byte[] ParagraphEndToken = BaseUtils.getBytes("\\par");

		/// <summary>Resets the paragraph format before a frame is placed.</summary>
		internal static readonly byte[] ParagraphResetToken = BaseUtils.getBytes("\\pard");

		/// <summary>No extra space between a frame's bottom border and its text.</summary>
		internal static readonly byte[] NoBorderSpacingToken = BaseUtils.getBytes("\\brsp0");

		/// <summary>Separates a frame's position from the picture group that follows it.</summary>
		internal static readonly byte[] PictureGroupStart = BaseUtils.getBytes("\n");

		private static readonly byte[] FrameDistance = BaseUtils.getBytes("\\dxfrtext0\\dfrmtxtx0\\dfrmtxty0");

		private static readonly byte[] NoParagraphSpacing = BaseUtils.getBytes("\\sb0\\sa0");

		private static readonly byte[] MultipleSpacing = BaseUtils.getBytes("\\slmult1");

		private static readonly byte[] ExactSpacing = BaseUtils.getBytes("\\slmult0");

		private static readonly byte[] LineToken = BaseUtils.getBytes("\\line ");

		/// <summary>Paragraph alignment by the layout's code: 1 left, 2 centre, 3 right, 4 justified.</summary>
		private static readonly byte[][] AlignmentTokens = new byte[][]
		{
			BaseUtils.getBytes("\\ql"),
			BaseUtils.getBytes("\\ql"),
			BaseUtils.getBytes("\\qc"),
			BaseUtils.getBytes("\\qr"),
			BaseUtils.getBytes("\\qj")
		};

		private readonly RtfDocumentWriter document;

		private bool breakBefore;

		private string breakText;

		private MemoryStream paragraphStream;

		private bool paragraphStarted;

		private MemoryStream hyperlinkBuffer;

		private string hyperlinkTarget;

		internal RtfWriter2(RtfDocumentWriter document)
		{
			this.document = document;
			breakText = "";
		}

		/// <summary>
		/// Writes the paragraph alignment; a paragraph that starts afresh also drops the space
		/// before and after it, since the spacing is carried by the line spacing.
		/// </summary>
		internal static void WriteAlignment(MemoryStream ms, int alignment, bool newParagraph)
		{
			if (alignment < 0 || alignment >= AlignmentTokens.Length)
			{
				alignment = 0;
			}
			ms.write(AlignmentTokens[alignment]);
			if (newParagraph)
			{
				ms.write(NoParagraphSpacing);
			}
		}

		/// <summary>
		/// Writes a line spacing of the given height in twips times the factor: an exact height
		/// when exact is set, otherwise an "at least" height.
		/// </summary>
		internal static void WriteLineSpacing(MemoryStream ms, int height, bool exact, double factor)
		{
			int value = (int)(height * factor);
			ms.write(LineSpacingToken);
			ms.writeIntAsString(exact ? -value : value);
			ms.write(ExactSpacing);
		}

		/// <summary>Writes the distance of a frame from the text around it (none), so frames keep their places.</summary>
		internal static void WriteFrameProperties(MemoryStream ms, RtfWriter writer)
		{
			ms.write(FrameDistance);
		}

		/// <summary>Writes the text flow of a frame turned by 90 or 270 degrees.</summary>
		internal static void WriteTextFlow(MemoryStream ms, int rotation)
		{
			switch (rotation)
			{
				case 90:
					ms.write(BaseUtils.getBytes("\\frmtxbtlr"));
					break;
				case 270:
					ms.write(BaseUtils.getBytes("\\frmtxtbrl"));
					break;
			}
		}

		/// <summary>Whether the next run follows a line break inside the paragraph.</summary>
		internal virtual void SetBreakBefore(bool breakBefore)
		{
			this.breakBefore = breakBefore;
		}

		/// <summary>The text of the line break before the next run, written ahead of it.</summary>
		internal virtual void SetBreakText(string text)
		{
			breakText = text == null ? "" : text;
		}

		/// <summary>The stream that takes the paragraph format of the line that follows (editable RTF).</summary>
		internal virtual void SetParagraphStream(MemoryStream ms)
		{
			paragraphStream = ms;
			paragraphStarted = false;
		}

		/// <summary>
		/// Writes a text run of a paragraph and returns the height of its line in twips: the
		/// absolute line spacing when set, otherwise the font's line height times the relative
		/// spacing; -1 when the run wrote no text.
		/// </summary>
		internal virtual int WriteParagraphRun(LayoutElement element, int alignment, int lineSpacingAbsolute, double lineSpacingRelative, MemoryStream ms)
		{
			if (!(element is TextRun))
			{
				return -1;
			}
			TextRun run = (TextRun)element;
			if (breakText.Length > 0)
			{
				WriteText(ms, breakText);
			}
			if (breakBefore)
			{
				ms.write(LineToken);
			}
			string text = run.getText();
			if (text == null || text.Length == 0)
			{
				return -1;
			}
			WriteRun(run, ms);
			if (lineSpacingAbsolute != int.MinValue)
			{
				return lineSpacingAbsolute;
			}
			FontMetrics metrics = run.GetMetrics();
			double factor = lineSpacingRelative <= 0 ? 1.0 : lineSpacingRelative;
			return (int)((metrics.getAscent() + metrics.getDescent() + metrics.getLeading()) * factor);
		}

		/// <summary>
		/// Writes a text run into a cross-tab cell's row buffer, inside a hyperlink to the bookmark
		/// when one is given. The cell places the text, so position and rotation are not written.
		/// </summary>
		internal virtual void WriteCellRun(LayoutElement element, int x, int y, int rotation, string bookmark, MemoryStream ms, int lineY)
		{
			if (!(element is TextRun))
			{
				return;
			}
			// One link per cell: a run of the same cell (same buffer and target) stays in the open link.
			if (bookmark != null && bookmark.Length > 0 && (hyperlinkBuffer != ms || !bookmark.Equals(hyperlinkTarget)))
			{
				RtfTokens.WriteHyperlink(ms, bookmark);
				hyperlinkBuffer = ms;
				hyperlinkTarget = bookmark;
			}
			WriteRun((TextRun)element, ms);
		}

		/// <summary>
		/// Writes a text run of an editable RTF line; the first run after SetParagraphStream gives the line its
		/// exact height from the run's font.
		/// </summary>
		internal virtual void WriteEditableRun(LayoutElement element, MemoryStream ms, int lineY)
		{
			if (!(element is TextRun))
			{
				return;
			}
			TextRun run = (TextRun)element;
			if (paragraphStream != null && !paragraphStarted)
			{
				FontMetrics metrics = run.GetMetrics();
				WriteLineSpacing(paragraphStream, metrics.getAscent() + metrics.getDescent() + metrics.getLeading(), true, 1.0);
				paragraphStarted = true;
			}
			WriteRun(run, ms);
		}

		/// <summary>Writes {\fN\fsN\cfN\b\i\ul\strike text} for a run.</summary>
		private void WriteRun(TextRun run, MemoryStream ms)
		{
			FontLayout font = run.GetFont();
			ms.write(123);
			if (font != null)
			{
				FontMetrics metrics = font.GetMetrics();
				FontTableWriter fonts = document.StreamWriter();
				int fontId = fonts.GetFontId(metrics);
				if (fontId == 0)
				{
					fontId = fonts.RegisterFont(metrics.getName(), 0);
				}
				ms.write(BaseUtils.getBytes("\\f"));
				ms.writeIntAsString(fontId);
				// The size is in twips, RTF wants half points.
				ms.write(FontSizeToken);
				ms.writeIntAsString(metrics.GetSize() / 10);
				int color = ColorTableWriter.ToRtfColor(font.getColor());
				if (color != -1)
				{
					ms.write(BaseUtils.getBytes("\\cf"));
					ms.writeIntAsString(document.FieldWriter().RegisterColor(color));
				}
				if (font.isBold())
				{
					ms.write(BaseUtils.getBytes("\\b"));
				}
				if (font.isItalic())
				{
					ms.write(BaseUtils.getBytes("\\i"));
				}
				if (font.isUnderline())
				{
					ms.write(BaseUtils.getBytes("\\ul"));
				}
				if (font.IsStrikethrough())
				{
					ms.write(BaseUtils.getBytes("\\strike"));
				}
			}
			ms.write(32);
			WriteText(ms, run.getText());
			ms.write(125);
		}

		/// <summary>
		/// Escapes text: backslash and braces get a backslash, tabs become \tab, characters above
		/// 127 become \uN (signed 16 bit; the header's \uc0 says no fallback follows).
		/// </summary>
		internal static void WriteText(MemoryStream ms, string text)
		{
			for (int index = 0; index < text.Length; index++)
			{
				char ch = text[index];
				switch (ch)
				{
					case '\\':
					case '{':
					case '}':
						ms.write(92);
						ms.write(ch);
						break;
					case '\t':
						ms.write(BaseUtils.getBytes("\\tab "));
						break;
					case '\n':
						ms.write(LineToken);
						break;
					case '\r':
						break;
					default:
						if (ch > 127)
						{
							ms.write(BaseUtils.getBytes("\\u"));
							ms.writeIntAsString((short)ch);
							ms.write(32);
						}
						else
						{
							ms.write(ch);
						}
						break;
				}
			}
		}
	}
}
