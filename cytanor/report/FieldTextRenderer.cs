/*
 * Works out how far down a report element's text reaches. A field element's value, or each part of
 * a text element's paragraphs, is resolved through the renderer's data source. The text is fed
 * into a TextLayoutEngine, which is then flushed. The result is the element's bottom edge, or 0
 * when there is nothing to show. Field values may be routed through a rich-text layouter chosen by
 * interpretation type. Text parts always use a font built on the shared empty metrics. Create
 * passes one LayoutList in as both the layout list and the only chunk filter.
 */
using System;

using ikvm.extensions;

using cytanor.report;
using cytanor.report.layout;
using cytanor.font.layout;
using cytanor.report.renderer;

namespace cytanor.report
{
	
	public class FieldTextRenderer : RichTextLayouter
	{
		/// <summary>
		/// Shared by every instance and set once in the static constructor; both plain-text paths
		/// build their FontLayout on it with 0 for the two numeric arguments.
		/// </summary>
		private static readonly EmptyFontMetrics emptyMetrics;
		
		public static void ResetState()
		{
		}
		
		/// <summary>
		/// isField selects the cast: true treats element as a FieldElement, false as a Text
		/// element, and a mismatch fails the cast. Returns 0 when the element has no visible text,
		/// otherwise YPosition plus height.
		/// </summary>
		public int LayoutElement(Element element, ReportRendererBase renderer, bool isField)
		{
			TextLayoutEngine engine = new TextLayoutEngine(System.Int32.MaxValue, layoutChain);
			engine.BeginMeasure();
			if (isField)
			{
				string text = null;
				System.Object value = null;
				
				
				try
				{
					// Fields inside a cross tab show their Label instead of a data-source value.
					if (!((FieldElement)element).InCrossTab)
					{
						value = renderer.GetDataSource().GetFieldValue(false, ((FieldElement)element).getField());
						if (value == null)
						{
							text = null;
						}
						else
						{
							text = ElementUtil.ResolveValue((FieldElement)element, renderer, value);
						}
					}
					else
					{
						text = ((FieldElement)element).Label;
					}
					// For fields of type 12 the resolved text replaces the raw value, so the
					// duplicate check below compares text rather than the underlying value.
					if (((FieldElement)element).getField() != null && ((FieldElement)element).getField().type == 12)
					{
						value = text;
					}
				}
				catch (System.Exception throwable)
				{
					{
						// A failure is not rethrown: its message becomes the text to lay out and
						// is also recorded as the engine's error message.
						BaseUtils.printStackTrace(throwable);
						
						text = java.lang.String.valueOf(throwable.getMessage());
						renderer.getEngine().setErrorMsg(text);
					}
				}
				// Null or empty text, including a null field value, takes no space.
				if (text == null || text.Length == 0)
				{
					return 0;
				}
				// LayoutState holds the previous value. When the new value differs, the old one
				// moves to RenderState and the new one is stored. An equal value returns 0, so a
				// repeated value takes no space. The comparison uses the formula context's AST
				// factory when one exists, else FormulaComparer.
				if (cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressIfDuplicated((FieldElement) element))
				{
					if (renderer.GetFormulaContext() != null ? 0 != renderer.GetFormulaContext().GetAstFactory().compare(((FieldElement) element).LayoutState, value) : cytanor.report.formula.FormulaComparer.CompareValues(((FieldElement) element).LayoutState, value) != 0)
					{
						((FieldElement) element).RenderState = ((FieldElement) element).LayoutState;
						((FieldElement) element).LayoutState = value;
					}
					else
					{
						return 0;
					}
				}
				try
				{
					cytanor.report.layout.LayoutHandler handler;
					// Interpretation 1 or 2 goes through a rich-text layouter given font name,
					// size in twips, flags, color and horizontal alignment; any other value is
					// added as plain text.
					int interpretation = TextInterpretationHelper.GetTextInterpretationType((FieldElement) element, renderer);
					
					switch (interpretation)
					{
						
						case 1:  case 2: 
							handler = cytanor.report.RichTextLayouter.CreateElementLayouter(interpretation);
							handler.RenderField(text, cytanor.report.renderer.FontFormulas.GetFontName((FontProperties) element), cytanor.report.renderer.FontFormulas.GetEffectiveFontSizeTwips((FieldElement) element), ((AbstractFontElement) element).ResolveFlags(renderer), ((FieldElement) element).ResolveFontColor(renderer), cytanor.report.renderer.GeneralPropertyFormulas.GetHorizontalAlign((FieldElement) element));
							handler.Render(engine, renderer);
							break;
						
						default: 
							engine.SetFont(new FontLayout(emptyMetrics, 0, 0));
							engine.AddText(text);
							break;
						
					}
				}
				catch (cytanor.report.layout.RtfParseException p)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(p.toString());
					}
				}
				// The last line is flushed separately; parse errors here and above are only logged
				// in debug mode and do not change the returned height.
				try
				{
					engine.FlushPendingLine();
				}
				catch (cytanor.report.layout.RtfParseException p)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(p.toString());
					}
				}
				return element.YPosition + element.getHeight();
			}
			else
			{
				// Stays 1 until a part with non-whitespace text is added; it then becomes 0 and
				// decides the early return below.
				int noText = 1;
				Text textElement = (Text) element;
				
				{
					Paragraph[] paragraphArray = textElement.paragraphs;
					for (int paragraphIndex = 0; paragraphIndex < paragraphArray.Length; paragraphIndex++)
					{
						Paragraph paragraph = paragraphArray[paragraphIndex];
						{
							AbstractFontElement[] abstractfontelementArray = paragraph.Elements;
							for (int elementIndex = 0; elementIndex < abstractfontelementArray.Length; elementIndex++)
							{
								AbstractFontElement abstractfontelement = abstractfontelementArray[elementIndex];
								System.String part;
								switch (abstractfontelement.type)
								{
									
									// Parts of type 59 contribute their Label; parts of type 60
									// contribute their resolved field value.
									case 59: 
										part = abstractfontelement.Label;
										break;
									
									case 60: 
										try
										{
											part = ElementUtil.ResolveValue((FieldPart) abstractfontelement, renderer, renderer.GetDataSource().GetFieldValue(false, abstractfontelement.getField()));
										}
										catch (ReportException reportexception)
										{
											// A ReportException during lookup puts its message in
											// place of the value, so the error text is laid out.
											part = reportexception.getMessage();
										}
										break;
									
									// Any other part type is laid out as a fixed error text rather
									// than skipped.
									default: 
										part = "Error - neither text nor field";
										break;
									
								}
								
								
								// Null and whitespace-only parts are skipped and do not clear
								// noText.
								if (part == null)
								{
									continue;
								}
								if (part.Trim().Length == 0)
								{
									continue;
								}
								noText = 0;
								engine.SetFont(new FontLayout(emptyMetrics, 0, 0));
								try
								{
									engine.AddText(part);
								}
								catch (cytanor.report.layout.RtfParseException p)
								{
									if (BaseUtils.isDebug())
									{
										BaseUtils.debug(p.toString());
									}
								}
							}
						}
					}
				}
				
				if (noText != 0)
				{
					return 0;
				}
				
				try
				{
					engine.FlushPendingLine();
				}
				catch (cytanor.report.layout.RtfParseException p)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(p.toString());
					}
				}
				
				return element.YPosition + element.getHeight();
			}
		}
		
		/// <summary>
		/// The same LayoutList instance serves as the layout list and as the sole chunk filter.
		/// </summary>
		internal static FieldTextRenderer Create(CsvExport export)
		{
			LayoutList layoutList = new LayoutList();
			return new FieldTextRenderer(export, layoutList, new cytanor.report.layout.ChunkFilter[]{layoutList});
		}
		
		public FieldTextRenderer(ReportRendererBase renderer, LayoutList layoutList, cytanor.report.layout.ChunkFilter[] filters):base(renderer, null, layoutList, new LayoutAdProcessor(), filters)
		{
		}
		
		static FieldTextRenderer()
		{
			emptyMetrics = new EmptyFontMetrics();
		}
	}
}
