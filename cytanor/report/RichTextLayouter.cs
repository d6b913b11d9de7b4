using cytanor.font.layout;
using cytanor.report.layout;
using cytanor.report.layout.richhtml;
using cytanor.report.renderer;

namespace cytanor.report
{
	/// <summary>
	/// Lays out the text of a text element (the paragraphs of a Text, the formatted value of a
	/// field element, as plain text, RTF or simple HTML) into lines of the element's width, and
	/// writes those lines to the renderer. LayoutElement measures and keeps the lines in the
	/// LayoutList of the chain; WriteTextElement hands them to the line layouter, which places
	/// each run at the element's position (or, without one, to the flow layouter, which passes
	/// runs on without positions).
	/// </summary>
	public class RichTextLayouter : java.lang.Object
	{
		protected internal readonly ReportRendererBase renderer;

		private readonly LineLayouter lineLayouter;

		private readonly LayoutList layoutList;

		private readonly LineLayouter flowLayouter;

		/// <summary>The filters every laid-out line passes; a LayoutList among them keeps the lines.</summary>
		public ChunkFilter[] layoutChain;

		/// <summary>The HTML layout of the last laid-out field of text interpretation 3 (null for other text).</summary>
		private IRichHtmlRenderer htmlLayout;

		public RichTextLayouter(ReportRendererBase renderer, LineLayouter lineLayouter, LayoutList layoutList, LineLayouter flowLayouter, ChunkFilter[] layoutChain)
		{
			this.renderer = renderer;
			this.lineLayouter = lineLayouter;
			this.layoutList = layoutList;
			this.flowLayouter = flowLayouter;
			this.layoutChain = layoutChain;
		}

		/// <summary>A layouter for the renderer that writes lines through the given line layouter.</summary>
		public static RichTextLayouter Create(ReportRendererBase renderer, LineLayouter lineLayouter)
		{
			LayoutList list = new LayoutList();
			return new RichTextLayouter(renderer, lineLayouter, list, new LayoutAdProcessor(), new ChunkFilter[] { list });
		}

		/// <summary>A layouter with a plain line layouter (left to right, rotated text rotated).</summary>
		public static RichTextLayouter CreateDefault(ReportRendererBase renderer)
		{
			return Create(renderer, new LineLayouter(false, false));
		}

		/// <summary>The layout handler of a text interpretation: 1 RTF, 2 (simple) HTML.</summary>
		public static LayoutHandler CreateElementLayouter(int interpretation)
		{
			if (interpretation == 1)
			{
				return new RtfParser();
			}
			return new RichTextLayout();
		}

		/// <summary>Whether the element's layout is still pending (part of it not yet written).</summary>
		public static bool IsPending(Element element)
		{
			return element.PendingUpdate;
		}

		public static void SetPending(Element element, bool pending)
		{
			element.PendingUpdate = pending;
		}

		/// <summary>The layout state an element keeps between layout and writing (e.g. an HTML view).</summary>
		public static LayoutState GetLayoutState(Element element)
		{
			return element.FormatState;
		}

		public static void SetLayoutState(Element element, LayoutState state)
		{
			element.FormatState = state;
		}

		/// <summary>
		/// Lays out the element's text and gives the height it takes: 0 when there is no text to
		/// print, else the element's height, or the text's height when that is taller and the
		/// element can grow (at most its can-grow line count, when it has one). The lines are kept
		/// for WriteTextElement.
		/// </summary>
		public virtual int LayoutElement(Element element, int available, bool open)
		{
			layoutList.Clear();
			htmlLayout = null;
			// HTML text (interpretation 3) is laid out by its own layout, which draws onto the renderer's graphics.
			if (element is FieldElement && TextInterpretationHelper.GetTextInterpretationType((FieldElement)element, renderer) == 3)
			{
				string html = GetFieldText((FieldElement)element);
				if (html == null || html.Length == 0)
				{
					return 0;
				}
				htmlLayout = new RichHtmlLayout();
				return htmlLayout.RenderField((FieldElement)element, html, available, renderer);
			}
			int rotation = (element is TextProperties) ? TextPropertiesCodec.ResolveTextRotation((TextProperties)element) : 0;
			int width = (rotation == 90 || rotation == 270) ? element.getHeight() : element.getWidth();
			TextLayoutEngine engine = new TextLayoutEngine(width, layoutChain);
			bool hasText;
			try
			{
				if (element is FieldElement)
				{
					hasText = AddField((FieldElement)element, engine);
				}
				else if (element is Text)
				{
					hasText = AddParagraphs((Text)element, engine);
				}
				else
				{
					hasText = false;
				}
				engine.FlushPendingLine();
			}
			catch (RtfParseException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex.toString());
				}
				hasText = layoutList.GetItems().size() > 0;
			}
			if (!hasText)
			{
				return 0;
			}
			int height = element.getHeight();
			if (GeneralPropertyFormulas.CanGrow(element))
			{
				int textHeight = MeasureLines(CanGrowCount(element));
				if (textHeight > height)
				{
					height = textHeight;
				}
			}
			return height;
		}

		/// <summary>Writes the lines of the last LayoutElement for this element.</summary>
		public virtual void WriteTextElement(Element element)
		{
			if (htmlLayout != null)
			{
				htmlLayout.Render(element, renderer);
				return;
			}
			LineLayouter writer = lineLayouter ?? flowLayouter;
			if (writer == null)
			{
				return;
			}
			writer.Initialize(element, renderer);
			java.util.ArrayList lines = layoutList.GetItems();
			int limit = GeneralPropertyFormulas.CanGrow(element) ? CanGrowCount(element) : 0;
			for (int i = 0; i < lines.size() && (limit <= 0 || i < limit); i++)
			{
				writer.Accepts((TextLine)lines.get(i));
			}
		}

		/// <summary>The most lines a growing element shows; 0 for no limit.</summary>
		private static int CanGrowCount(Element element)
		{
			if (element is FieldElement)
			{
				return ((FieldElement)element).getCanGrowCount();
			}
			if (element is Text)
			{
				return ((Text)element).getCanGrowCount();
			}
			return 0;
		}

		/// <summary>The height of the kept lines (at most limit lines when limit is positive), by their line spacing.</summary>
		private int MeasureLines(int limit)
		{
			java.util.ArrayList lines = layoutList.GetItems();
			int height = 0;
			int spacing = 0;
			for (int i = 0; i < lines.size() && (limit <= 0 || i < limit); i++)
			{
				TextLine line = (TextLine)lines.get(i);
				// An empty line has no spacing of its own and takes the one of the line before.
				if (line.GetLineSpacing() != 0)
				{
					spacing = line.GetLineSpacing();
				}
				height += spacing;
			}
			return height;
		}

		/// <summary>The field's text: its label in a crosstab, else its formatted value (null without one).</summary>
		private string GetFieldText(FieldElement element)
		{
			if (element.InCrossTab)
			{
				return element.Label;
			}
			object value;
			try
			{
				value = renderer.GetDataSource().GetFieldValue(false, element.getField());
			}
			catch (FormulaEvalException ex)
			{
				// A value known only later (the page count) is filled in by the renderer's pending items.
				ex.SetElement(element);
				renderer.GetElementValue(element, ex);
				throw;
			}
			return (value == null) ? null : ElementUtil.ResolveValue(element, renderer, value);
		}

		private bool AddField(FieldElement element, TextLayoutEngine engine)
		{
			string text = GetFieldText(element);
			if (text == null || text.Length == 0)
			{
				return false;
			}
			engine.SetContext(ParagraphLayout.FromParagraphProperties(element));
			engine.SetAlignment(GeneralPropertyFormulas.GetHorizontalAlign(element));
			int interpretation = TextInterpretationHelper.GetTextInterpretationType(element, renderer);
			if (interpretation == 1 || interpretation == 2)
			{
				LayoutHandler handler = CreateElementLayouter(interpretation);
				handler.RenderField(text, FontFormulas.GetFontName(element), FontFormulas.GetEffectiveFontSizeTwips(element), element.ResolveFlags(renderer), element.ResolveFontColor(renderer), GeneralPropertyFormulas.GetHorizontalAlign(element));
				handler.Render(engine, renderer);
			}
			else
			{
				engine.SetFont(GetFont(element, text));
				engine.AddText(text);
			}
			return true;
		}

		private bool AddParagraphs(Text element, TextLayoutEngine engine)
		{
			bool hasText = false;
			Paragraph[] paragraphs = element.paragraphs;
			for (int i = 0; i < paragraphs.Length; i++)
			{
				Paragraph paragraph = paragraphs[i];
				engine.SetContext(ParagraphLayout.FromParagraphProperties(paragraph));
				engine.SetAlignment(GeneralPropertyFormulas.GetHorizontalAlign(paragraph));
				AbstractFontElement[] parts = paragraph.Elements;
				for (int j = 0; j < parts.Length; j++)
				{
					AbstractFontElement part = parts[j];
					string text;
					if (part.type == 60)
					{
						try
						{
							object value = renderer.GetDataSource().GetFieldValue(false, part.getField());
							text = (value == null) ? null : ElementUtil.ResolveValue((FieldPart)part, renderer, value);
						}
						catch (ReportException ex)
						{
							text = ex.getMessage();
						}
					}
					else
					{
						text = part.Label;
					}
					if (text == null || text.Length == 0)
					{
						continue;
					}
					hasText = true;
					engine.SetFont(GetFont(part, text));
					engine.AddText(text);
				}
				// Each paragraph ends its line; the next one starts on a new line.
				engine.FlushPendingLine();
			}
			return hasText;
		}

		/// <summary>The font of a text part: its cached layout, or one made by the renderer (and cached when the font has no formulas).</summary>
		private FontLayout GetFont(AbstractFontElement element, string text)
		{
			FontLayout layout = element.GetLayout();
			if (layout != null)
			{
				return layout;
			}
			int flags = element.ResolveFlags(renderer);
			FontMetrics metrics = renderer.CreateLayout(FontFormulas.GetFontName(element), flags, FontFormulas.GetEffectiveFontSizeTwips(element), text);
			layout = new FontLayout(metrics, element.ResolveFontColor(renderer), flags);
			element.SetLayout(layout);
			return layout;
		}
	}
}
