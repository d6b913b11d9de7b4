/*
 * Turns render-visitor callbacks into a flat command list (sections, bands, textboxes, cells,
 * lines, boxes, column layouts and subreports), appending to or inserting into the ElementList set
 * by ApplyElements. Section callbacks open a StartSection in VisitNode, size it in VisitNodeRange
 * and close it in SkipNode; vertical gaps between sections are filled with empty sections. Lines
 * and boxes that span several sections are split into one piece per section, placed inside each
 * section's start and end markers. currentSection, maxBottom, currentBand and columnLayout are
 * shared by the callbacks, and checkpoints save and restore the first two. ApplyElements must be
 * called before any callback that touches the list.
 */
using cytanor.font.layout;
using cytanor.graphics.buffered;
using cytanor.lib.util;
using cytanor.permissions;
using cytanor.report;
using cytanor.report.formula.number;
using cytanor.report.layout;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.doc;
using ikvm.@internal;

namespace cytanor.report.renderer.doc.controller
{
	/// <summary>
	/// A child builder reuses its parent's rotated text renderer; the parent is not used for
	/// anything else.
	/// </summary>
	internal class DocumentBuilder : RenderVisitor
	{
		/// <summary>
		/// Assigned once in the static constructor. It blanks cells for suppressed or zero-height
		/// content and styles link-only textboxes.
		/// </summary>
		private static BoxStyle emptyStyle;

		/// <summary>
		/// Supplies report properties, the column and row indexes, border styles and the collection
		/// of line elements that span sections.
		/// </summary>
		private DocumentController controller;

		private IRendererCapabilities capabilities;

		private DocumentBuilder parent;

		/// <summary>
		/// These three flags are fixed in the constructor from the interfaces the surface
		/// implements.
		/// </summary>
		private bool isPageRenderer;

		private bool isTextLayoutWriter;

		private bool isValueFormatter;

		/// <summary>
		/// Passed to the text layouter. It is true when the surface is not an IDocumentWriter.
		/// </summary>
		private bool documentWriterOpen;

		private LayoutMode layoutMode;

		/// <summary>
		/// The output command list. Every drawing callback appends to it or inserts into it.
		/// </summary>
		private ElementList elements;

		/// <summary>
		/// The most recently opened section, or null before the first one. Line, box and link
		/// coordinates are made relative to its top-left corner.
		/// </summary>
		private StartSection currentSection;

		/// <summary>
		/// The filler section added in VisitNode, if any. FinishDocument truncates from this
		/// section so the filler is removed along with the section after it.
		/// </summary>
		private StartSection gapSection;

		/// <summary>
		/// The largest section bottom recorded by SkipNode. It is reset to 0 by BeginDocument and
		/// saved or restored through checkpoints. Column padding and band decisions compare against
		/// it.
		/// </summary>
		private int maxBottom;

		private StartBand currentBand;

		/// <summary>
		/// Reused by MoveTo while the row index offset stays the same.
		/// </summary>
		private ColumnLayout columnLayout;

		/// <summary>
		/// True from MoveTo on a page renderer until Reset closes the layout.
		/// </summary>
		private bool columnLayoutOpen;

		/// <summary>
		/// Opened by RenderSubreport and cleared by SetPageNumber. FlushRow truncates the list from
		/// it.
		/// </summary>
		private StartSubReportCommand currentSubreport;

		/// <summary>
		/// Tells ExtendSectionTo whether the current section may already cover the requested
		/// bottom. BeginSection clears it and VisitNode sets it.
		/// </summary>
		private bool sectionOpen;

		/// <summary>
		/// The section that was current before the latest VisitNode. FinishDocument returns to it.
		/// </summary>
		private StartSection previousSection;

		/// <summary>
		/// Set when the last textbox built in ProcessElements has a rotation of 180.
		/// DrawLayoutElement then shifts text runs by their width.
		/// </summary>
		private bool upsideDown;

		private RichTextLayouter textLayouter;

		private RotatedTextRenderer rotatedTextRenderer;

		/// <summary>
		/// Closes the open band and pushes the controller's column index down to the band bottom if
		/// the index is smaller. For example, a band with top 1000 and height 400 has bottom 1400,
		/// so an index of 1200 becomes 1400 while an index of 1500 is left unchanged.
		/// </summary>
		private void EndCurrentBand()
		{
			if (this.currentBand != null)
			{
				this.elements.add(EndBand.Shared);
				int bottom = this.currentBand.CalcHeight() + this.currentBand.GetTop();
				if (this.controller.GetColumnIndex() < bottom)
				{
					this.controller.SetColumnIndex(bottom);
				}
				this.currentBand = null;
			}
		}

		/// <summary>
		/// Pads the columns of a column layout with empty sections so every column has an entry.
		/// </summary>
		private void FillColumnGaps()
		{
			// Across-then-down: empty sections of the same size are added to the right, one column
			// width apart, until x reaches the penultimate offset. With width 2000, x 0 and a
			// penultimate offset of 4000, sections at x 2000 and x 4000 are added and the loop
			// stops.
			if (this.controller.getReportProperties().isAcrossThenDown())
			{
				while (this.currentSection.getX() < this.columnLayout.GetPenultimateOffset())
				{
					StartSection next = new StartSection();
					next.SetPosition(this.currentSection.getX() + this.columnLayout.getWidth(), this.currentSection.getY(), -1, false);
					next.SetSize(this.currentSection.getWidth(), this.currentSection.getHeight());
					this.currentSection = next;
					this.elements.add(next);
					this.AddMultiSectionLines(next, this.elements, null);
					this.elements.add(EndSectionCommand.Instance);
				}
				return;
			}
			StartSection previous = null;
			// Down-then-across columns: walk the sections emitted since the column layout started.
			// A section whose x is larger than the one before it starts a new column, so the
			// previous column is padded down to maxBottom before moving on. The gap goes after the
			// previous section's end marker, before this section, so the walk index moves past it.
			int index = this.elements.lastIndexOf(this.columnLayout);
			// The walk starts just after the column layout marker.
			index++;
			while (index < this.elements.size())
			{
				if (this.elements.get(index).GetType() == typeof(StartSection))
				{
					StartSection section = (StartSection)this.elements.get(index);
					if (previous != null && section.getX() > previous.getX())
					{
						int start = this.elements.lastIndexOf(previous);
						// FillGapBelow returns its start index unchanged when it inserts nothing.
						// Otherwise two entries now sit ahead of this section, so the index is
						// moved past them to stay on the section.
						if (this.FillGapBelow(previous, this.maxBottom, start) != start)
						{
							index += 2;
						}
					}
					previous = section;
				}
				index++;
			}
			// The last column is padded too. If a gap was added, it becomes the current section so
			// later output follows it.
			int last = this.FillGapBelow(this.currentSection, this.maxBottom, index - 1);
			if (last != index - 1)
			{
				this.currentSection = (StartSection)this.elements.get(last);
			}
		}

		/// <summary>
		/// Lays out one element and emits either a textbox or the given cell around its content. It
		/// returns the bordered height, or 0 when nothing with height was emitted. HTML text
		/// (interpretation type 3 on a text layout writer) is measured by an HtmlTextBlock; all
		/// other elements go through the rich text layouter.
		/// </summary>
		internal override int ProcessElements(@base.ElementRenderer renderer, int available, BoxCommand box)
		{
			Element element = renderer.GetElement();
			int height;
			HtmlTextBlock htmlBlock;
			if (this.isTextLayoutWriter && element is FieldElement && TextInterpretationHelper.GetTextInterpretationType((FieldElement)element, this.controller) == 3)
			{
				FieldFormatter formatter = (FieldFormatter)renderer;
				string text = (string)this.EvaluateFieldValue(formatter);
				htmlBlock = HtmlTextBlock.GetOrCreate(this.controller, text, this.capabilities, formatter, available);
				height = htmlBlock.ReserveLength(available);
			}
			else
			{
				height = this.textLayouter.LayoutElement(element, available, this.documentWriterOpen);
				htmlBlock = null;
			}
			string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(element);
			string toolTip = GeneralPropertyFormulas.GetToolTipText(element);
			if (height > 0 || box != null)
			{
				int x = element.getX();
				int y = element.getY();
				int width = element.getWidth();
				object command;
				BoxStyle style;
				int rotation;
				if (box != null)
				{
					command = box;
					// A zero height or a suppressed element still emits the cell, but blanked with
					// the empty style and with zero height.
					if (height == 0 || GeneralPropertyFormulas.IsSuppressed(element))
					{
						height = 0;
						box.SetFormat(DocumentBuilder.emptyStyle);
					}
					style = box.GetFormat();
					rotation = 0;
				}
				else
				{
					style = this.controller.GetBorderInfo((BorderProperties)element);
					bool full = GeneralPropertyFormulas.CanGrow(element);
					rotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)element);
					this.upsideDown = (rotation == 180);
					int glyphOrientation = TextPropertiesCodec.ResolveGlyphOrientation((TextProperties)element);
					command = new StartTextbox(x, y, width, height, full, style, rotation, glyphOrientation, hyperlink, toolTip, htmlBlock != null);
					this.rotatedTextRenderer.SetRotation(rotation);
				}
				this.elements.add(command);
				// Marks where the content starts, so the code can check whether the writer
				// produced an ElementDrawCommand there through BeginTextBlock.
				int size = this.elements.size();
				int result = this.controller.ComputeBorderedHeight((BorderProperties)element, element.getY(), height);
				if (height > 0)
				{
					if (htmlBlock != null)
					{
						TextRunCommand fragment = htmlBlock.TakeFragment();
						this.elements.add(fragment);
					}
					else
					{
						this.textLayouter.WriteTextElement(element);
					}
				}
				// When the first content is an ElementDrawCommand, it takes the element's geometry
				// and style. Outside a cell, the StartTextbox wrapper just added is removed, and
				// any nested StartTextbox after it (such as DrawLink output) is shifted by the
				// element's x and y. No end marker is added in that case.
				if (this.elements.size() > size && this.elements.get(size) is ElementDrawCommand)
				{
					ElementDrawCommand drawCommand = (ElementDrawCommand)this.elements.get(size);
					drawCommand.Reconfigure(x, y, width, height, style, rotation, hyperlink, toolTip);
					if (box == null)
					{
						this.elements.remove(size - 1);
						for (int j = size; j < this.elements.size(); j++)
						{
							object item = this.elements.get(j);
							if (item.GetType() == typeof(StartTextbox))
							{
								StartTextbox textbox = (StartTextbox)item;
								textbox.setX(textbox.getX() + x);
								textbox.setY(textbox.getY() + y);
							}
						}
					}
					else
					{
						this.elements.add(EndCellCommand.Instance);
					}
				}
				else
				{
					this.elements.add((box != null) ? EndCellCommand.Instance : EndTextboxCommand.Instance);
				}
				return result;
			}
			// With nothing to draw but a hyperlink, an empty-styled textbox covering the element
			// bounds is emitted so the hyperlink area is still output.
			if (hyperlink != null)
			{
				StartTextbox link = new StartTextbox(element.getX(), element.getY(), element.getWidth(), element.getHeight(), false, DocumentBuilder.emptyStyle, 0, 0, hyperlink, null, false);
				this.elements.add(link);
				this.elements.add(EndTextboxCommand.Instance);
			}
			return 0;
		}

		/// <summary>
		/// Reads the raw field value from the data source and applies the manual format formula.
		/// Formula errors are tagged with the element, reported to the controller and rethrown, and
		/// access denials are rethrown. Any other ReportException becomes the value as its message
		/// text.
		/// </summary>
		private object EvaluateFieldValue(FieldFormatter formatter)
		{
			FieldElement fieldElement = (FieldElement)formatter.GetElement();
			object value;
			try
			{
				Field field = fieldElement.getField();
				object raw = this.controller.GetDataSource().GetFieldValue(true, field);
				value = FormulaEvaluator.EvaluateValue(fieldElement.getManualFormatFormula(), raw, field);
			}
			catch (FormulaEvalException ex)
			{
				ex.SetElement(fieldElement);
				this.controller.GetElementValue(fieldElement, ex);
				throw;
			}
			catch (AccessDeniedException)
			{
				throw;
			}
			catch (ReportException ex)
			{
				value = ex.getMessage();
			}
			// With suppress-if-duplicated, a value that compares equal to the formatter's previous
			// value yields null, which ProcessGroup turns into a height of 0.
			if (GeneralPropertyFormulas.IsSuppressIfDuplicated(fieldElement) && this.controller.GetFormulaContext().GetAstFactory().CompareObjects(formatter.GetElementValue(), value) == 0)
			{
				return null;
			}
			return value;
		}

		/// <summary>
		/// Builds a typed command (number, date, time, date-time or boolean) for the value. It
		/// returns the bordered height when something is emitted, 0 for a grouped zero number
		/// outside a cell, and -1 when the value type is not handled and there is no cell; for -1,
		/// ProcessGroup falls back to ProcessElements.
		/// </summary>
		private int AddFormattedValue(FieldFormatter formatter, object value, BoxCommand box)
		{
			FieldElement fieldElement = (FieldElement)formatter.GetElement();
			// The formatter keeps this value, and EvaluateFieldValue compares later values against
			// it for duplicate suppression.
			formatter.ClearElementValue();
			formatter.SetElementValue(value);
			string text = ElementUtil.ResolveValue(fieldElement, this.controller, value);
			bool canGrow = GeneralPropertyFormulas.CanGrow(fieldElement);
			int height = fieldElement.getHeight();
			// A field that can grow is at least one font size tall: a height of 200 with a
			// 240-twip font becomes 240.
			if (canGrow)
			{
				height = global::java.lang.Math.max(height, fieldElement.getFontSizeTwips());
			}
			int result = this.controller.ComputeBorderedHeight(fieldElement, fieldElement.getY(), height);
			int alignment = GeneralPropertyFormulas.GetHorizontalAlign(fieldElement);
			int rotation = TextPropertiesCodec.ResolveTextRotation(fieldElement);
			int glyphOrientation = TextPropertiesCodec.ResolveGlyphOrientation(fieldElement);
			cytanor.font.layout.FontLayout lines = this.controller.ResolveFontLayout(formatter, text);
			TextBase command = null;
			if (value is global::java.lang.Number)
			{
				NumberFormatSettings numberFormat = formatter.GetNumberFormat(this.controller);
				// Outside a cell, a number whose format has grouping enabled and whose value is 0
				// emits nothing and reports a height of 0.
				if (box == null && numberFormat.IsGroupingEnabled())
				{
					bool isZero;
					if (value is FormulaNumber)
					{
						isZero = ((global::java.lang.Number)value).doubleValue() == 0.0;
					}
					else
					{
						isZero = ((global::java.lang.Number)value).doubleValue() == 0.0;
					}
					if (isZero)
					{
						return 0;
					}
				}
				global::java.lang.Number number = numberFormat.RoundTripNumber((global::java.lang.Number)value);
				command = new NumericTextCommand(number, text, numberFormat, lines, alignment);
			}
			else if (value is global::java.sql.Date)
			{
				command = new DateElement((global::java.util.Date)value, text, formatter.GetDateFormat(), lines, alignment);
			}
			else if (value is global::java.sql.Time)
			{
				command = new DateFieldCommand((global::java.util.Date)value, text, formatter.GetTimeFormat(), lines, alignment);
			}
			else if (value is global::java.util.Date)
			{
				// Date-time order 2 emits a date-only command, order 3 a time-only command, and
				// any other order a combined date and time command.
				DateOrderSeparator dateTimeFormat = formatter.GetDateTimeFormat();
				int dateTimeOrder = dateTimeFormat.getDateTimeOrder();
				if (dateTimeOrder == 2)
				{
					command = new DateElement((global::java.util.Date)value, text, formatter.GetDateFormat(), lines, alignment);
				}
				else if (dateTimeOrder == 3)
				{
					command = new DateFieldCommand((global::java.util.Date)value, text, formatter.GetTimeFormat(), lines, alignment);
				}
				else
				{
					command = new DateField2((global::java.util.Date)value, text, dateTimeFormat, formatter.GetDateFormat(), formatter.GetTimeFormat(), lines, alignment);
				}
			}
			else if (value is global::java.lang.Boolean)
			{
				command = new TextElement((global::java.lang.Boolean)value, text, new IntKey(FormatFormulaResolver.GetBooleanFormatOutputType(fieldElement)), lines, alignment);
			}
			// Outside a cell, the typed command is wrapped in its own textbox using the element's
			// border, rotation, hyperlink and tooltip.
			if (command != null && box == null)
			{
				BoxStyle style = this.controller.GetBorderInfo(fieldElement);
				string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(fieldElement);
				string toolTip = GeneralPropertyFormulas.GetToolTipText(fieldElement);
				StartTextbox textbox = new StartTextbox(fieldElement.getX(), fieldElement.getY(), fieldElement.getWidth(), height, canGrow, style, rotation, glyphOrientation, hyperlink, toolTip, false);
				this.elements.add(textbox);
				this.elements.add(command);
				this.elements.add(EndTextboxCommand.Instance);
				return result;
			}
			// Inside a cell, the command is emitted unless the element is suppressed or no command
			// was built; in those cases the cell is blanked.
			if (box != null)
			{
				this.elements.add(box);
				if (command != null && !GeneralPropertyFormulas.IsSuppressed(fieldElement))
				{
					this.elements.add(command);
				}
				else
				{
					box.SetFormat(DocumentBuilder.emptyStyle);
				}
				this.elements.add(EndCellCommand.Instance);
				return result;
			}
			return -1;
		}

		/// <summary>
		/// If the section ends above bottom, a filler section with the same x and width is inserted
		/// just after the first section end marker at or after index. It returns the filler's
		/// index, or the given index when no filler is needed or no end marker is found. For
		/// example, a section at y 0 with height 500 and a bottom of 800 gets a filler at y 500
		/// with height 300.
		/// </summary>
		private int FillGapBelow(StartSection section, int bottom, int index)
		{
			int sectionBottom = section.getY() + section.getHeight();
			if (sectionBottom < bottom)
			{
				StartSection gap = new StartSection();
				gap.SetPosition(section.getX(), sectionBottom, -1, false);
				gap.SetSize(section.getWidth(), bottom - sectionBottom);
				int position = this.elements.IndexOfFrom(EndSectionCommand.Instance, index);
				if (position < 0)
				{
					return index;
				}
				position++;
				this.elements.add(position, gap);
				position++;
				this.elements.add(position, EndSectionCommand.Instance);
				// The one-entry sublist view makes the pieces of lines spanning sections land
				// inside the filler, between it and its end marker.
				this.AddMultiSectionLines(gap, this.elements.subList(position - 1, position), null);
				return position - 1;
			}
			return index;
		}

		/// <summary>
		/// Adds the piece of each line or box that spans several sections and falls within this
		/// section. It returns at once when IsBoldSupported is true. Lines whose end section equals
		/// endSection, lines that do not span sections, lines that already continue past their
		/// section, and lines without start or end indexes are skipped.
		/// </summary>
		private void AddMultiSectionLines(StartSection section, global::java.util.List list, Section endSection)
		{
			if (this.capabilities.IsBoldSupported())
			{
				return;
			}
			int insertIndex = -1;
			int horizontal = this.controller.getReportProperties().getHorizontal();
			ElementCollection layout = this.controller.GetLayout();
			int size = layout.Size();
			for (int i = 0; i < size; i++)
			{
				LineElementState state = layout.GetAt(i);
				AbstractLineElement line = state.GetLineElement();
				if (line.getEndSection() == endSection)
				{
					continue;
				}
				if (!line.isMultiSectionElement() || state.GetContinuesPastSection())
				{
					continue;
				}
				// For an end section of type 1, only lines whose parent section has type 0 or 1
				// are drawn.
				if (endSection != null && endSection.getType() == 1)
				{
					int parentType = ((Section)line.getParent()).getType();
					if (parentType != 0 && parentType != 1)
					{
						continue;
					}
				}
				int x = line.getX();
				int start = state.GetStartIndex();
				int width = line.getX2() - x;
				if (start < 0 || state.GetEndIndex() < 0)
				{
					continue;
				}
				int sectionX = ((Section)line.getParent()).getX();
				// The line's x is moved from its parent section's coordinates into this section's.
				// Pieces left of 0 or beyond the width plus the horizontal setting are skipped.
				int left = x + (sectionX - section.getX());
				if (left < 0 || left > section.getWidth() + horizontal)
				{
					continue;
				}
				int height;
				int top;
				bool firstSection;
				// A line that starts inside the section runs from its start to the section bottom
				// and counts as the first section. Otherwise it fills the whole height. For
				// example, with section y 1000, height 500 and start 1200, the piece has top 200
				// and height 300.
				if (start >= section.getY())
				{
					height = section.getY() + section.getHeight() - start;
					top = start - section.getY();
					firstSection = true;
				}
				else
				{
					top = 0;
					height = section.getHeight();
					firstSection = false;
				}
				if (line.getType() == Element.LINE)
				{
					BoxStyle style = this.controller.GetBorderInfo(line);
					// Fully transparent lines are skipped.
					if (ColorUtils.getAlpha(style.getForeColor()) == 0)
					{
						continue;
					}
					DrawLine value = new DrawLine(left, top, width, height, style);
					list.add(value);
				}
				else if (line.getType() == Element.BOX)
				{
					BoxStyle style = this.controller.CreateBoxStyle(line, firstSection, false);
					string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(line);
					string toolTip = GeneralPropertyFormulas.GetToolTipText(line);
					StartBox startBox = new StartBox(left, top, width, height, style, hyperlink, toolTip, true);
					// The box is stored on the line state, so DrawLineState can later give it the
					// bottom border.
					state.SetController(startBox);
					// Boxes are inserted in order right after the section start marker, while
					// lines are appended to the end of the list.
					if (insertIndex < 0)
					{
						insertIndex = list.lastIndexOf(section);
					}
					insertIndex++;
					list.add(insertIndex, startBox);
				}
			}
		}

		/// <summary>
		/// Makes sure a section reaches bottom. If the open section already covers it, nothing
		/// changes. Otherwise a new section is appended directly below the current one, or at the
		/// origin with the parent section's width, and it is left open.
		/// </summary>
		private void ExtendSectionTo(int bottom, AbstractLineElement line)
		{
			int top = (this.currentSection != null) ? this.currentSection.getY() : 0;
			int distance = bottom - top;
			if (this.sectionOpen && distance <= this.currentSection.getHeight())
			{
				return;
			}
			StartSection section = new StartSection();
			int width;
			if (this.currentSection != null)
			{
				section.SetPosition(this.currentSection.getX(), this.currentSection.getY() + this.currentSection.getHeight(), -1, false);
				width = this.currentSection.getWidth();
			}
			else
			{
				section.SetPosition(0, 0, -1, false);
				width = ((Section)line.getParent()).getWidth();
			}
			int height = bottom - section.getY();
			// Nothing is added when bottom is not below the new section's top.
			if (height <= 0)
			{
				return;
			}
			// The band is started before the section is appended, so the section falls inside the
			// band.
			this.StartBandIfNeeded(false);
			section.SetSize(width, height);
			this.currentSection = section;
			this.elements.add(section);
			this.AddMultiSectionLines(section, this.elements, null);
			this.elements.add(EndSectionCommand.Instance);
			this.sectionOpen = true;
		}

		/// <summary>
		/// Opens a new band for main reports on surfaces that support clipping. Without force, no
		/// band is started inside a column layout.
		/// </summary>
		private void StartBandIfNeeded(bool force)
		{
			if (!this.controller.IsMainReport() || !this.capabilities.SupportsClipping())
			{
				return;
			}
			if (!force && this.columnLayout != null)
			{
				return;
			}
			// The open band is kept while the column index is below maxBottom, or while the band
			// is still the last entry and so empty.
			if (this.currentBand != null && (this.controller.GetColumnIndex() < this.maxBottom || this.elements.IsLastElement(this.currentBand)))
			{
				return;
			}
			// When the column index has passed maxBottom, the current section is first padded down
			// to the index so no vertical hole is left before the new band.
			if (this.controller.GetColumnIndex() > this.maxBottom)
			{
				int index = this.FillGapBelow(this.currentSection, this.controller.GetColumnIndex(), this.elements.lastIndexOf(this.currentSection));
				this.currentSection = (StartSection)this.elements.get(index);
			}
			this.EndCurrentBand();
			this.currentBand = new StartBand(this.controller.GetColumnIndex(), this.elements, this.controller.GetDistribution());
			this.elements.add(this.currentBand);
		}

		/// <summary>
		/// Flags are derived from the surface type. A surface that is not an IDocumentWriter is
		/// treated as open. Root builders create a rotated text renderer from the capabilities, and
		/// child builders share their parent's.
		/// </summary>
		internal DocumentBuilder(DocumentController controller, IRendererCapabilities capabilities, DocumentBuilder parent, IGraphicsSurface surface)
		{
			this.controller = controller;
			this.capabilities = capabilities;
			this.isPageRenderer = (surface is IDocumentPageRenderer);
			this.isTextLayoutWriter = (surface is ITextLayoutWriter);
			this.isValueFormatter = (surface is IValueFormatter);
			if (surface is IDocumentWriter)
			{
				this.documentWriterOpen = ((IDocumentWriter)surface).IsOpen();
				this.layoutMode = ((IDocumentWriter)surface).GetResult();
			}
			else
			{
				this.documentWriterOpen = true;
				this.layoutMode = null;
			}
			this.parent = parent;
			this.textLayouter = RichTextLayouter.Create(controller, new LineLayouter(capabilities.SupportsRotatedText(), false));
			if (parent == null)
			{
				this.rotatedTextRenderer = capabilities.CreateTextRenderer();
				return;
			}
			this.rotatedTextRenderer = parent.rotatedTextRenderer;
		}

		internal override void ApplyElements(ElementList value)
		{
			this.elements = value;
		}

		/// <summary>
		/// In a main report any open band is closed, and the section bottom tracking starts again
		/// from 0.
		/// </summary>
		internal override void BeginDocument()
		{
			if (this.controller.IsMainReport())
			{
				this.EndCurrentBand();
			}
			this.maxBottom = 0;
		}

		/// <summary>
		/// Copies the checkpoint's saved maxBottom and section back into the builder; RevertCommand
		/// copies them the other way.
		/// </summary>
		internal override void ApplyCommand(ListCheckpoint checkpoint)
		{
			this.maxBottom = checkpoint.pendingCount;
			this.currentSection = checkpoint.lastStart;
		}

		internal override void RevertCommand(ListCheckpoint checkpoint)
		{
			checkpoint.pendingCount = this.maxBottom;
			checkpoint.lastStart = this.currentSection;
		}

		/// <summary>
		/// Drops the current section (or the filler before it) and everything after it, then
		/// returns to the previous section. A section counts as open only if there is one.
		/// </summary>
		internal override void FinishDocument()
		{
			this.elements.RemoveElementAndAfter(this.gapSection ?? this.currentSection);
			this.gapSection = null;
			this.currentSection = this.previousSection;
			this.sectionOpen = (this.currentSection != null);
		}

		/// <summary>
		/// Clearing the flag makes the next ExtendSectionTo append a new section instead of reusing
		/// the current one.
		/// </summary>
		internal override void BeginSection()
		{
			this.sectionOpen = false;
		}

		/// <summary>
		/// Opens a section at the visited section's position with its back color and underlay flag;
		/// its size is set later by VisitNodeRange.
		/// </summary>
		internal override void VisitNode(SectionRenderer sectionRenderer, int i)
		{
			Section section = sectionRenderer.GetSection();
			this.gapSection = null;
			// When the new section starts below the previous bottom at the same x, a filler
			// section spans the gap. Before any section exists, a zero-height section at the
			// origin with this section's width acts as the previous one. For example, a previous
			// section at y 0 with height 600 and a new one at y 900 give a filler at y 600 with
			// height 300.
			if (!this.capabilities.IsBoldSupported())
			{
				StartSection previous;
				if (this.currentSection != null)
				{
					previous = this.currentSection;
				}
				else
				{
					previous = new StartSection();
					previous.SetSize(section.getWidth(), 0);
				}
				int bottom = previous.getY() + previous.getHeight();
				int y = section.getY();
				if (bottom < y && previous.getX() == section.getX())
				{
					this.gapSection = new StartSection();
					this.gapSection.SetPosition(previous.getX(), bottom, -1, false);
					this.gapSection.SetSize(previous.getWidth(), y - bottom);
					this.elements.add(this.gapSection);
					this.AddMultiSectionLines(this.gapSection, this.elements, null);
					this.elements.add(EndSectionCommand.Instance);
				}
			}
			this.StartBandIfNeeded(false);
			this.previousSection = this.currentSection;
			this.currentSection = new StartSection();
			this.currentSection.SetPosition(section.getX(), section.getY(), sectionRenderer.GetBackColor(), sectionRenderer.IsUnderlayFollowing());
			this.elements.add(this.currentSection);
			this.sectionOpen = true;
		}

		/// <summary>
		/// Passing the section makes AddMultiSectionLines skip lines whose end section is this one.
		/// </summary>
		internal override void VisitNodeRange(SectionRenderer sectionRenderer, int width, int height)
		{
			this.currentSection.SetSize(width, height);
			this.AddMultiSectionLines(this.currentSection, this.elements, sectionRenderer.GetSection());
		}

		/// <summary>
		/// Forces a band, then on page renderers appends a column layout. The existing layout is
		/// reused when its offset equals the current row index.
		/// </summary>
		internal override void MoveTo(int i1, int i2, int i3)
		{
			int offset = this.controller.GetRowIndex();
			this.StartBandIfNeeded(true);
			if (this.isPageRenderer)
			{
				if (this.columnLayout == null || this.columnLayout.getOffset() != offset)
				{
					this.columnLayout = new ColumnLayout(offset, i1, i2, i3, this.controller.getReportProperties().isAcrossThenDown());
				}
				this.elements.add(this.columnLayout);
				this.columnLayoutOpen = true;
			}
		}

		/// <summary>
		/// Closes an open column layout. A layout with nothing after it is removed. Otherwise the
		/// columns are padded (when IsBoldSupported is false and there are line elements), closed
		/// with an end marker, and followed by a forced new band.
		/// </summary>
		internal override void Reset()
		{
			if (!this.columnLayoutOpen)
			{
				return;
			}
			if (this.elements.IsLastElement(this.columnLayout))
			{
				this.elements.remove(this.elements.size() - 1);
			}
			else
			{
				if (!this.capabilities.IsBoldSupported() && this.controller.GetLayout().Size() > 0)
				{
					this.FillColumnGaps();
				}
				this.elements.add(EndMultiColumnCommand.Instance);
				this.StartBandIfNeeded(true);
			}
			this.columnLayoutOpen = false;
		}

		/// <summary>
		/// Closes the current section and raises maxBottom to its bottom. For example, y 1000 with
		/// height 400 and a maxBottom of 1200 gives 1400.
		/// </summary>
		internal override void SkipNode(SectionRenderer sectionRenderer, int height)
		{
			this.elements.add(EndSectionCommand.Instance);
			this.maxBottom = global::java.lang.Math.max(this.maxBottom, this.currentSection.getY() + height);
		}

		/// <summary>
		/// Emits a box for a line element in coordinates relative to the current section. Boxes
		/// that span sections or extend to the bottom are inserted at the last section start plus
		/// its NextIndex, and nothing is drawn if no section exists. Other boxes are appended.
		/// </summary>
		internal override void DrawLineElement(int x1, int y1, int x2, int y2, AbstractLineElement line, bool b)
		{
			int top = (this.currentSection != null) ? this.currentSection.getY() : 0;
			int left = (this.currentSection != null) ? (this.currentSection.getX() - this.controller.GetRowIndex()) : 0;
			int x = x1 - left;
			int width = x2 - x1;
			int index;
			if (line.isMultiSectionElement() || line.isExtendToBottomOfSectionWhenPrinting())
			{
				int sectionIndex = this.elements.LastIndexOfClass(ClassLiteral<StartSection>.Value);
				if (sectionIndex < 0)
				{
					return;
				}
				StartSection section = (StartSection)this.elements.get(sectionIndex);
				index = sectionIndex + section.NextIndex();
			}
			else
			{
				index = this.elements.size();
			}
			int y;
			int height;
			BoxStyle style;
			// When IsBoldSupported is false, a box spanning sections starts at the section top and
			// runs to y2. It is styled as the first piece only when it begins exactly at that top.
			if (this.capabilities.IsBoldSupported() || !line.isMultiSectionElement())
			{
				y = y1 - top;
				height = y2 - y1;
				style = this.controller.GetBorderInfo(line);
			}
			else
			{
				y = 0;
				height = y2 - top;
				bool firstSection = y1 == top;
				style = this.controller.CreateBoxStyle(line, firstSection, true);
			}
			string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(line);
			string toolTip = GeneralPropertyFormulas.GetToolTipText(line);
			StartBox value = new StartBox(x, y, width, height, style, hyperlink, toolTip, line.isMultiSectionElement());
			this.elements.add(index, value);
		}

		/// <summary>
		/// When IsBoldSupported is false and the line continues past its section or has no end
		/// index yet, the line is split over the sections emitted since the last page start (or
		/// subreport start in subreports). Each overlapping section gets a piece.
		/// </summary>
		internal override void DrawLineState(LineElementState state, int x1, int y1, int x2, int y2, AbstractLineElement line)
		{
			if (!this.capabilities.IsBoldSupported())
			{
				if (state.GetContinuesPastSection() || state.GetEndIndex() < 0)
				{
					int index = this.elements.LastIndexOfClass(!this.controller.IsMainReport() ? ClassLiteral<StartSubReportCommand>.Value : ClassLiteral<StartPageOperation>.Value);
					int currentX = (this.currentSection == null) ? 0 : this.currentSection.getX();
					while (true)
					{
						if (index >= this.elements.size())
						{
							// The walk reached the end of the list, so y2 is recorded as the end
							// index and processing continues below.
							state.SetEndIndex(y2);
							break;
						}
						if (this.elements.get(index).GetType() != typeof(StartSection))
						{
							index++;
							continue;
						}
						int end = index + 1;
						while (true)
						{
							// A section with no end marker yet is painted directly by the
							// controller.
							if (end >= this.elements.size())
							{
								this.controller.PaintLineElement(state, x1, y1, x2, y2, line);
								return;
							}
							object item = this.elements.get(end);
							if (item == EndSectionCommand.Instance)
							{
								break;
							}
							if (item.GetType() == typeof(StartSubReportCommand))
							{
								// A nested subreport is skipped up to its EndColumn; if none
								// exists, the method stops.
								int columnEnd = this.elements.IndexOfFrom(EndColumn.instance, end);
								if (columnEnd < 0)
								{
									return;
								}
								end = columnEnd;
							}
							end++;
						}
						StartSection section = (StartSection)this.elements.get(index);
						index++;
						int top = section.getY();
						int height = section.getHeight();
						int bottom = top + height;
						int sectionX = section.getX();
						// Sections left of the current x are skipped. The walk stops at a section
						// that starts at or below y2, or that lies to the right.
						if (y1 < bottom)
						{
							if (currentX > sectionX)
							{
								continue;
							}
							if (top >= y2 || currentX < sectionX)
							{
								return;
							}
							// A band directly before the section is reset.
							if (this.elements.get(index - 2).GetType() == typeof(StartBand))
							{
								((StartBand)this.elements.get(index - 2)).reset();
							}
							// For example, section top 1000, height 500, y1 1200 and y2 2000 give
							// offset 200 and piece height min(300, 1000) = 300.
							int offset = global::java.lang.Math.max(0, y1 - top);
							int partHeight = global::java.lang.Math.min(height - offset, y2 - section.getY());
							if (line.getType() == Element.LINE)
							{
								BoxStyle style = this.controller.GetBorderInfo(line);
								this.elements.add(end, new DrawLine(x1, offset, x2 - x1, partHeight, style));
								end++;
							}
							else
							{
								// Box pieces go right after the section start, and the piece that
								// reaches y2 ends the walk. Line pieces go before the section end
								// marker.
								bool lastPart = y2 <= bottom;
								BoxStyle style = this.controller.CreateBoxStyle(line, y1 >= top, lastPart);
								string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(line);
								string toolTip = GeneralPropertyFormulas.GetToolTipText(line);
								StartBox value = new StartBox(x1, offset, x2 - x1, partHeight, style, hyperlink, toolTip, true);
								this.elements.add(index, value);
								if (lastPart)
								{
									return;
								}
								end++;
							}
							index = end + 1;
						}
					}
				}
				// Grows the section to y2. When y2 lands exactly on the current section's bottom
				// and the ordering check holds, the stored box gets the full style's bottom border
				// and is released, and the controller does not paint.
				this.ExtendSectionTo(y2, line);
				if (this.currentSection != null && y2 == this.currentSection.getY() + this.currentSection.getHeight() && this.elements.IsOrderedBefore(ClassLiteral<EndSectionCommand>.Value, ClassLiteral<StartSection>.Value))
				{
					if (line.getType() == Element.BOX)
					{
						StartBox startBox = state.GetController();
						if (startBox != null)
						{
							state.SetController(null);
							BoxStyle style = this.controller.CreateBoxStyle(line, true, true);
							startBox.GetStyle().SetBottomStyle(style.getBottomStyle());
						}
					}
					return;
				}
			}
			this.controller.PaintLineElement(state, x1, y1, x2, y2, line);
		}

		/// <summary>
		/// Appends a line relative to the current section. Fully transparent lines and lines with
		/// zero width and height are dropped. When IsBoldSupported is false, a line spanning
		/// sections runs from the section top to y2.
		/// </summary>
		internal override void DrawLine(int x1, int y1, int x2, int y2, Line line, bool b)
		{
			int top = (this.currentSection != null) ? this.currentSection.getY() : 0;
			int left = (this.currentSection != null) ? (this.currentSection.getX() - this.controller.GetRowIndex()) : 0;
			BoxStyle style = this.controller.GetBorderInfo(line);
			if (ColorUtils.getAlpha(style.getForeColor()) == 0)
			{
				return;
			}
			int x = x1 - left;
			int width = x2 - x1;
			int index = this.elements.size();
			int height;
			int y;
			if (!this.capabilities.IsBoldSupported() && line.isMultiSectionElement())
			{
				height = y2 - top;
				y = 0;
			}
			else
			{
				y = y1 - top;
				height = y2 - y1;
			}
			if (index > 0)
			{
				// Under the ordering check, the line goes in before the last section end marker.
				// Otherwise a list that ends with a column layout end marker takes no line.
				if (this.elements.IsOrderedBefore(ClassLiteral<EndSectionCommand>.Value, ClassLiteral<StartSection>.Value))
				{
					index = this.elements.lastIndexOf(EndSectionCommand.Instance);
				}
				else
				{
					if (this.elements.IsLastElement(EndMultiColumnCommand.Instance))
					{
						return;
					}
				}
			}
			if (height > 0 || width > 0)
			{
				DrawLine value = new DrawLine(x, y, width, height, style);
				this.elements.add(index, value);
			}
		}

		/// <summary>
		/// Opens a subreport. SetPageNumber must follow to set its height and close it with
		/// EndColumn.
		/// </summary>
		internal override void RenderSubreport(Subreport subreport)
		{
			string toolTip = GeneralPropertyFormulas.GetToolTipText(subreport);
			this.currentSubreport = new StartSubReportCommand(subreport.getX(), subreport.getY(), subreport.getWidth(), this.controller.GetBorderInfo(subreport), toolTip);
			this.elements.add(this.currentSubreport);
		}

		internal override void SetPageNumber(int height)
		{
			this.currentSubreport.setHeight(height);
			this.currentSubreport = null;
			this.elements.add(EndColumn.instance);
		}

		/// <summary>
		/// Removes the open subreport and everything emitted after it.
		/// </summary>
		internal override void FlushRow()
		{
			this.elements.RemoveElementAndAfter(this.currentSubreport);
		}

		/// <summary>
		/// On value formatters, typed values go through AddFormattedValue. A null value from
		/// duplicate suppression yields 0. Strings, date values of group name fields and a -1
		/// result from AddFormattedValue fall back to ProcessElements, and other surfaces always
		/// use ProcessElements.
		/// </summary>
		internal override int ProcessGroup(FieldFormatter formatter, int available, BoxCommand box)
		{
			if (this.isValueFormatter)
			{
				object value = this.EvaluateFieldValue(formatter);
				if (value == null)
				{
					return 0;
				}
				if (!(value is string))
				{
					FieldElement fieldElement = (FieldElement)formatter.GetElement();
					if (value is global::java.util.Date && fieldElement.getField().getType() == Field.GROUP_NAME_FIELD)
					{
						return this.ProcessElements(formatter, available, box);
					}
					int result = this.AddFormattedValue(formatter, value, box);
					if (result >= 0)
					{
						return result;
					}
				}
			}
			return this.ProcessElements(formatter, available, box);
		}

		internal override void DrawLayoutElement(LayoutElement layoutElement, int i1, int i2, int i3)
		{
			// Upside-down text runs are moved right by their width. Every text run goes to the
			// shared rotated text renderer, and other layout elements are appended with their
			// position.
			if (this.upsideDown && layoutElement is TextRun)
			{
				i1 += layoutElement.getWidth();
			}
			if (layoutElement is TextRun)
			{
				this.rotatedTextRenderer.DrawLayoutText((TextRun)layoutElement, i1, i2, i3, this.controller);
				return;
			}
			this.elements.add(new PositionedLayoutCommand(layoutElement, i1, i2, i3));
		}

		internal override void DrawImageData(global::java.awt.Image image, byte[] data, string str1, global::java.awt.Rectangle r1, global::java.awt.Rectangle r2, BoxStyle style, string str2, string str3)
		{
			this.elements.add(new DrawImage(image, data, str1, r1, r2, style, str2, str3));
		}

		/// <summary>
		/// The command is appended and returned for the caller to draw into; ProcessElements finds
		/// it as the first entry after its textbox.
		/// </summary>
		internal override ElementDrawCommand BeginTextBlock(int i1, int i2, int i3, int i4, BoxStyle style, BufferedGraphics2D graphics, string str1, string str2)
		{
			ElementDrawCommand command = new ElementDrawCommand(i1, i2, i3, i4, style, graphics, str1, str2);
			this.elements.add(command);
			return command;
		}

		internal override void DrawLink(int i1, int i2, int i3, int i4, string str1, string str2)
		{
			// Coordinates are multiplied by 15 before use, so an x of 10 becomes 150.
			this.elements.add(new StartTextbox(i1 * 15, i2 * 15, i3 * 15, i4 * 15, false, DocumentBuilder.emptyStyle, 0, 0, str1, str2, false));
			this.elements.add(EndTextboxCommand.Instance);
		}

		/// <summary>
		/// Applies the element's position, width and border with the given height and no rotation.
		/// </summary>
		internal override void DrawElement(ElementDrawCommand command, Element element, int height)
		{
			string hyperlink = GeneralPropertyFormulas.GetHyperlinkUrl(element);
			string toolTip = GeneralPropertyFormulas.GetToolTipText(element);
			command.Reconfigure(element.getX(), element.getY(), element.getWidth(), height, this.controller.GetBorderInfo((BorderProperties)(object)element), 0, hyperlink, toolTip);
		}

		internal override void EndSection()
		{
		}

		internal override void BeginRow()
		{
		}

		/// <summary>Does nothing; calling it makes sure the class is initialised.</summary>
		internal static void DoNothing()
		{
		}

		/// <summary>
		/// The shared empty style is built once, with -1 passed to BoxStyle.
		/// </summary>
		static DocumentBuilder()
		{
			DocumentBuilder.emptyStyle = new BoxStyle(-1);
		}
	}
}
