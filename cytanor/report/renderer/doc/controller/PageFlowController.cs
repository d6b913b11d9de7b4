using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	/// <summary>
	/// ExportWriter that keeps single elements on their current coordinates. Allows to neglect pages/columns in export. Line breaks may cause offsets between different controller mechanisms.
	/// </summary>
	[SourceFile("SourceFile")]
	internal class PageFlowController : RenderVisitor
	{
		/// <summary>
		/// Controller used to resolve the border information of elements.
		/// </summary>
		[Modifiers(Modifiers.Final)]
		private DocumentController documentController;

		/// <summary>
		/// All tracked Y-axis positions.
		/// </summary>
		[Modifiers(Modifiers.Final)]
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/s$e;>;")]
		private ArrayList textLines;

		/// <summary>
		/// Element resolver.
		/// </summary>
		[Modifiers(Modifiers.Final)]
		private RichTextLayouter layouter;

		/// <summary>
		/// Receives the generated elements.
		/// </summary>
		private ElementList elements;

		/// <summary>
		/// Number of generated elements when the current section started.
		/// </summary>
		private int sectionStartIndex;

		/// <summary>
		/// The left border of the current element.
		/// </summary>
		private int elementLeft;

		/// <summary>
		/// The right border of the current element.
		/// </summary>
		private int elementRight;

		/// <summary>
		/// x-coordinate of gap-filling area.
		/// </summary>
		private int gapX;

		/// <summary>
		/// Alignment of gap-filling area.
		/// </summary>
		private int gapAlignment;

		/// <summary>
		/// Last written y-coordinate.
		/// </summary>
		private int lastY;

		/// <summary>
		/// Height of gap-filling lines (a default is used if not positive).
		/// </summary>
		private int lineHeight;

		/// <summary>
		/// Default font for filling gaps.
		/// </summary>
		private cytanor.font.layout.FontMetrics defaultFont;

		/// <summary>
		/// The x-offset of current subreport.
		/// </summary>
		private int offsetX;

		/// <summary>
		/// The y-offset of current subreport.
		/// </summary>
		private int offsetY;

		/// <summary>
		/// Whether backgrounds should be interpreted as being inside a subreport.
		/// </summary>
		private bool inSubreport;

		/// <summary>
		/// Whether the current element must not influence the behavior at all (see section anchoring).
		/// </summary>
		private bool ignorePositions;

		/// <summary>
		/// The currently filled Y-axis position.
		/// </summary>
		private TextLine currentLine;

		/// <summary>
		/// The number of nested meta-elements the current Y-axis position is taken for.
		/// </summary>
		private int nestingDepth;

		/// <summary>
		/// The background of the current element.
		/// </summary>
		private int backColor;

		/// <summary>
		/// The background for the current page.
		/// </summary>
		private int pageBackColor;

		/// <summary>
		/// The background of the current subreport or -1.
		/// </summary>
		private int subreportBaseColor;

		/// <summary>
		/// The background for the current subreport section.
		/// </summary>
		private int subreportBackColor;

		/// <summary>
		/// The background stored before the last change.
		/// </summary>
		private int savedBackColor;

		/// <summary>
		/// Whether a stored background must be restored.
		/// </summary>
		private bool restorePending;

		/// <summary>
		/// Restores the stored background before the next element, if one is pending.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 137, 162, 105, 109, 104,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RestoreBackColor()
		{
			if (restorePending)
			{
				// savedBackColor is written back before it is cleared to -1.
				SetBackColor(savedBackColor);
				savedBackColor = -1;
				restorePending = false;
			}
		}

		/// <summary>
		/// Returns the background for the current rendering position, either within a subreport or within the document.
		/// </summary>
		/// <returns> the background </returns>
		[LineNumberTable(1059)]
		internal virtual int CurrentBackColor()
		{
			return !inSubreport ? pageBackColor : subreportBackColor;
		}

		/// <summary>
		/// Fills a gap with empty lines.
		/// </summary>
		/// <param name="i1">
		///            height of the gap </param>
		/// <param name="i2">
		///            height of the following line </param>
		/// <param name="font">
		///            font of the following line or null </param>
		[LineNumberTable(new byte[]
		{
			159, 74, 66, 106, 140, 110,
			100, 153, 150, 137, 127, 6,
			101, 105, 195, 103, 127, 9,
			114, 136, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillGap(int i1, int i2, cytanor.font.layout.FontMetrics font)
		{
			if (lineHeight <= 0)
			{
				lineHeight = 240;
			}

			// The placeholder height is capped by the previous fill height. On the first call,
			// with no height recorded, 240 is used.
			int placeholderHeight = java.lang.Math.min(i2, lineHeight);
			if (font == null)
			{
				font = defaultFont == null ? new PlaceholderFont(placeholderHeight) : defaultFont;
			}

			/* height of text plus leading */
			int fontHeight = font.getAscent() + font.getDescent() + font.getLeading();
			if (defaultFont != null)
			{
				int defaultFontHeight = defaultFont.getAscent() + defaultFont.getDescent() + defaultFont.getLeading();
				if (defaultFontHeight < fontHeight)
				{
					font = defaultFont;
					fontHeight = defaultFontHeight;
				}
			}

			// A line is emitted while more than half a line height remains. For example, with a
			// gap of 500 and a line height of 240, empty lines are written at 500 and at 260. The
			// loop stops at 20, giving two lines. A gap of 120 or less produces no line, and a
			// zero or negative gap never produces one.
			while (i1 > fontHeight / 2)
			{
				elements.add(new PositionedElement(new cytanor.report.layout.TextRun("", new cytanor.font.layout.FontLayout(font, 0, 0)), 0, 0, 0, -1));
				elements.add(EmptyMarker.Instance);
				i1 -= fontHeight;
			}

			// The following line's height and font become the defaults for the next gap. Because
			// of this, the order in which lines are written matters.
			lineHeight = i2;
			defaultFont = font;
		}

		/// <exception cref="cytanor.report.ReportException">
		///             will never occur </exception>
		/// <returns> height of the element </returns>
		[LineNumberTable(new byte[]
		{
			159, 44, 162, 105, 108, 136,
			100, 142, 104, 112, 104, 114,
			99, 106, 100, 141, 101, 173,
			109, 116, 109, 141, 127, 8,
			138, 106, 139, 136, 100, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[Signature("(Lcom/solrivik/report/renderer/base/h<+Lcom/solrivik/report/Element;>;ILcom/solrivik/report/renderer/doc/controller/ax;)I")]
		internal override int ProcessElements(cytanor.report.renderer.@base.ElementRenderer renderer, int i, BoxCommand box)
		{
			/* set the current Y-axis to null because the content is potentially added after this element */
			if (currentLine != null)
			{
				// Earlier content must not attach to a line that is still growing. The dynamic
				// line is closed before a new element starts.
				currentLine.CloseLine();
				currentLine = null;
			}

			/* open a sub-structure, otherwise it is not clear whether the background must be cleared or not */
			if (box != null)
			{
				elements.add(box);
			}

			Element element = renderer.GetElement();
			int height = layouter.LayoutElement(element, i, true);
			if (height > 0)
			{
				/* determine background of the element; a transparent element takes the background of its parent */
				backColor = cytanor.report.renderer.BorderFormulas.GetBackColor((BorderProperties)element);
				// A parent with its own colour keeps backColor at -1. Only when the parent is also
				// transparent, or when there is no parent box, is the page or subreport colour
				// used.
				int parentBackColor = -1;
				if (backColor == -1)
				{
					if (box != null)
					{
						parentBackColor = box.GetParent().getBackColor();
					}

					if (parentBackColor == -1)
					{
						backColor = CurrentBackColor();
					}
				}

				elementLeft = element.getX();
				elementRight = elementLeft + element.getWidth();
				int countBefore = elements.size();
				layouter.WriteTextElement(element);
				/* only a single drawn element gets its background registered */
				IRenderedPageInfo added = countBefore != elements.size() - 1 ? null : (IRenderedPageInfo)elements.get(countBefore);
				if (added is ElementDrawCommand)
				{
					ElementDrawCommand drawCommand = (ElementDrawCommand)added;
					DrawElement(drawCommand, element, height);
				}
				/* reset for possible later cell reading */
				backColor = -1;
			}

			/* if no sub-structure was opened, it is not necessary to close the structure */
			if (box != null)
			{
				elements.add(EndCellCommand.Instance);
			}

			return height;
		}

		/// <summary>
		/// Draws the background for the element {@code e}.
		/// </summary>
		/// <param name="command">
		///            background command </param>
		/// <param name="e">
		///            the element for which the background is to be drawn </param>
		/// <param name="i">
		///            height of the element {@code e} </param>
		[LineNumberTable(new byte[]
		{
			159, 33, 162, 147, 105, 143,
			163, 115, 127, 20, 122, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawElement([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] ElementDrawCommand command, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] Element e, int i)
		{
			cytanor.report.renderer.doc.BoxStyle boxStyle = documentController.GetBorderInfo((BorderProperties)e);
			int rotation;
			if (e is TextProperties)
			{
				rotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)e);
			}
			else
			{
				rotation = 0;
			}

			// The key is the element's top plus 240 with height 240, so a line overlapping the
			// element's first 240 units is matched or created. The y passed below is relative to that
			// line's top.
			TextLine line = GetOrCreateTextLine(e.getY() + 240, 240);
			command.Reconfigure(e.getX() + offsetX, e.getY() - (line.getY() - offsetY), e.getWidth(), i, boxStyle, rotation, null,
				null);
			// The command was just appended by WriteTextElement. It is taken out of the flow and
			// anchored in its line instead, so it is not written twice.
			elements.remove(elements.size() - 1);
			line.AddItem(command);
		}

		/// <summary>
		/// Registers a new closed tracked position at the specified position.
		/// 
		/// <para>
		/// Register an element which is added after a section.
		/// 
		/// </para>
		/// </summary>
		/// <param name="i1">
		///            y-position </param>
		/// <param name="i2">
		///            advance (height) of the tracked position </param>
		/// <returns> tracked positon </returns>
		[LineNumberTable(new byte[]
		{
			158, 255, 98, 106, 110, 101,
			134, 105, 103, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TextLine CreateTextLine(int i1, int i2)
		{
			// Positions are stored in page coordinates, including the subreport offset.
			int pageY = i1 + offsetY;
			int index = FindOffsetIndex(textLines, pageY);
			if (index < 0)
			{
				// A line at the same offset is not replaced. The new line is inserted before it,
				// so both are kept.
				index = -index - 1;
			}

			TextLine line = new TextLine(pageY, i2);
			// A closed line takes no other elements by overlap, so a table never shares its line.
			line.MarkClosed();
			textLines.add(index, line);
			return line;
		}

		/// <summary>
		/// Registers an element at the specified position.
		/// 
		/// <para>
		/// Returns an existing tracked position that overlaps more than half of the range, otherwise a new one.
		/// 
		/// </para>
		/// </summary>
		/// <param name="i1">
		///            positon </param>
		/// <param name="i2">
		///            advance (height of next line / element) of the tracked position </param>
		/// <returns> a tracking position </returns>
		[LineNumberTable(new byte[]
		{
			158, 250, 98, 106, 110, 101,
			147, 166, 99, 100, 111, 115,
			141, 136, 115, 118, 142, 136,
			106, 131, 106, 132, 106, 111
		})]
		[Modifiers(Modifiers.Final)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		internal virtual TextLine GetOrCreateTextLine(int i1, int i2)
		{
			int pageY = i1 + offsetY;
			int index = FindOffsetIndex(textLines, pageY);
			// An exact bottom match is reused even when that line is closed.
			if (index >= 0)
			{
				return (TextLine)textLines.get(index);
			}

			int posInsert = -index - 1;
			TextLine next = null;
			TextLine prev = null;
			float nextRet;
			if (posInsert < textLines.size())
			{
				next = (TextLine)textLines.get(posInsert);
				nextRet = next.GetOverlap(pageY, i2);
			}
			else
			{
				nextRet = 0.0f;
			}

			float prevRet;
			if (posInsert > 0 && posInsert <= textLines.size())
			{
				prev = (TextLine)textLines.get(posInsert - 1);
				prevRet = prev.GetOverlap(pageY, i2);
			}
			else
			{
				prevRet = 0.0f;
			}

			// The following line is tried first. If both neighbours overlap more than half, the
			// one below wins.
			if (nextRet > 0.5f)
			{
				return next;
			}

			if (prevRet > 0.5f)
			{
				return prev;
			}

			TextLine newTrack = new TextLine(pageY, i2);
			textLines.add(posInsert, newTrack);

			return newTrack;
		}

		/// <summary>
		/// Resets the text transformations of all sections of the report.
		/// </summary>
		/// <param name="report">
		///            the report </param>
		[LineNumberTable(new byte[]
		{
			159, 113, 66, 104, 110, 50,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ResetTextTransformations(cytanor.report.ReportBase report)
		{
			ArrayList sections = report.GetSections();
			int index = 0;
			int count = sections.size();
			while (index < count)
			{
				ResetSection((Section)sections.get(index));
				index++;
			}
		}

		/// <summary>
		/// Returns the index of the specified value in an ordered array via a binary search.
		/// 
		/// <para>
		/// List must be ordered by ascending Position::getOffset(). Returns -(insert position + 1) if the
		/// key is not in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="l">
		///            list </param>
		/// <param name="i">
		///            offset which should located </param>
		/// <returns> index or negative insert position </returns>
		[LineNumberTable(new byte[]
		{
			158, 238, 130, 99, 138, 101,
			103, 147, 101, 103, 101, 135,
			131, 99
		})]
		[Signature("(Ljava/util/List<+Ljavax/swing/text/Position;>;I)I")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static)]
		internal static int FindOffsetIndex(java.util.List l, int i)
		{
			int low = 0;
			int high = l.size() - 1;
			while (low <= high)
			{
				// The midpoint is computed with a shift. The sum would only overflow for lists of
				// over a billion entries.
				int mid = low + high >> 1;
				int offset = ((javax.swing.text.Position)l.get(mid)).getOffset();
				if (offset < i)
				{
					low = mid + 1;
				}
				else if (offset > i)
				{
					high = mid - 1;
				}
				else
				{
					return mid;
				}
			}

			// The result is -(insert index + 1), so an insert at 0 returns -1 and can never be
			// confused with a match.
			return -(low + 1);
		}

		/// <summary>
		/// Sets the stored background for the subreport or the page.
		/// </summary>
		/// <param name="i">
		///            background </param>
		[LineNumberTable(new byte[]
		{
			158, 132, 162, 105, 143, 141
		})]
		internal virtual void SetBackColor(int i)
		{
			// The argument is stored for the subreport or the page, depending on the current
			// position.
			if (inSubreport)
			{
				subreportBackColor = i;
				return;
			}

			pageBackColor = i;
		}

		/// <summary>
		/// Resets the text transformation states of the section, including those in subreports.
		/// </summary>
		/// <param name="s">
		///            section </param>
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 113, 105, 105,
			104, 104, 104, 104, 136, 146,
			246, 53, 234, 78
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static)]
		private static void ResetSection(Section s)
		{
			int index = 0;
			int count = s.getReportElementsCount();
			while (index < count)
			{
				Element element = s.getReportElement(index);
				if (element is TextProperties)
				{
					TextProperties textProperties = (TextProperties)element;
					textProperties.setTextRotation(0);
					textProperties.setTextRotationFormula(null);
					textProperties.setGlyphOrientation(0);
					textProperties.setGlyphOrientationFormula(null);
				}

				// Type 39 is cast to Subreport. Its engine is reset recursively through the same
				// path as the top report.
				if (element.getType() == Element.SUBREPORT)
				{
					ResetTextTransformations(ReportRuntimeSupport.GetEngineHolder(((Subreport)element).getEngine()));
				}

				index++;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 233, 12, 236, 117, 104, 148, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PageFlowController(DocumentController controller)
			: base()
		{
			textLines = new ArrayList();
			documentController = controller;
			layouter = RichTextLayouter.Create(controller, new LineLayouter(false, false));
			// Rotations are reset before any rendering. Coordinates here are taken as unrotated.
			ResetTextTransformations(controller);
		}

		/// <summary>
		/// Change assigned element list.
		/// </summary>
		/// <param name="list">
		///            sub document </param>
		[LineNumberTable(new byte[]
		{
			159, 106, 162, 104
		})]
		internal override void ApplyElements([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] ElementList list)
		{
			elements = list;
		}

		[LineNumberTable(156)]
		internal override void BeginDocument()
		{
		}

		[LineNumberTable(164)]
		internal override void ApplyCommand(ListCheckpoint checkpoint)
		{
		}

		[LineNumberTable(172)]
		internal override void RevertCommand(ListCheckpoint checkpoint)
		{
		}

		[LineNumberTable(180)]
		internal override void MoveTo(int i1, int i2, int i3)
		{
		}

		[LineNumberTable(188)]
		internal override void Reset()
		{
		}

		/// <summary>
		/// Removes all elements added since the current section started.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 94, 162, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void FinishDocument()
		{
			// Everything after the last section start is dropped. Content after that section is
			// never written.
			elements.RemoveFrom(sectionStartIndex);
		}

		[LineNumberTable(204)]
		internal override void BeginSection()
		{
		}

		/// <summary>
		/// Occurs when a section will be rendered.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 90, 162, 114, 109, 105,
			101, 143, 170, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void VisitNode(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i)
		{
			// This start index is what BeginRow and FinishDocument use to find and drop this
			// section's elements.
			sectionStartIndex = elements.size();
			int sectionBackColor = sectionRenderer.GetSection().getBackColor();
			if (inSubreport)
			{
				// A transparent subreport section falls back to the subreport's own colour. That
				// colour already falls back to the page colour.
				if (sectionBackColor == -1)
				{
					subreportBackColor = subreportBaseColor;
					return;
				}

				subreportBackColor = sectionBackColor;
				return;
			}

			pageBackColor = sectionBackColor;
		}

		/// <summary>
		/// Occurs after a section has been rendered.
		/// </summary>
		[LineNumberTable(230)]
		internal override void VisitNodeRange(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i1, int i2)
		{
		}

		/// <summary>
		/// Writes all tracked lines with their elements and fills the gaps between them. Inside a subreport
		/// only the y-offset is advanced.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 83, 98, 105, 108, 136,
			105, 148, 116, 115, 104, 155,
			141, 104, 127, 1, 111, 106,
			111, 99, 114, 237, 50, 234,
			80, 111, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SkipNode(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i)
		{
			if (currentLine != null)
			{
				currentLine.CloseLine();
				currentLine = null;
			}

			if (inSubreport)
			{
				// Inside a subreport nothing is written here. Content stays in textLines and is
				// offset by the accumulated y, then written with the enclosing section.
				offsetY += i;
			}
			else
			{
				// textLines is kept sorted by offset, so gaps are always filled top-down. The gap
				// is measured from the previous line's bottom to this line's top.
				int index = 0;
				while (index < textLines.size())
				{
					/* positions are ordered ascending; fill the gap before each position */
					TextLine line = (TextLine)textLines.get(index);
					int height = line.getHeight();
					FillGap(line.getY() - lastY, height, line.GetFont());
					// Anchored items come before the text runs of the same line.
					line.CopyItems(elements);
					ArrayList runs = line.GetRuns();
					java.util.Iterator iterator = runs.iterator();
					while (iterator.hasNext())
					{
						ElementRun run = (ElementRun)iterator.next();
						elements.add(run);
						ArrayList runItems = run.GetItems();
						elements.addAll(runItems);
					}

					// Every tracked line ends with a marker, after its items and runs.
					elements.add(EmptyMarker.Instance);
					lastY = line.getOffset();
					index++;
				}

				// The next section's positions start again from zero, so lastY is shifted up by
				// this section's height. This keeps the first gap of the next section correct.
				lastY -= i;
				// Lines never carry over into the next section.
				textLines.clear();
			}
		}

		/// <summary>
		/// Detailed Y-axes of all following contents until the next row should be ignored.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 66, 66, 104
		})]
		internal override void EndSection()
		{
			ignorePositions = true;
		}

		/// <summary>
		/// Moves all tables started in the current section, with the elements that follow them, into tracked positions.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 64, 66, 104, 135, 114,
			109, 115, 104, 104, 100, 121,
			40, 169, 111, 104, 115, 58,
			169, 109, 114, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void BeginRow()
		{
			ignorePositions = false;
			// A background saved by ReportProgress applies to one row only, so it is restored
			// before the next row starts.
			RestoreBackColor();
			// Tables are handled from the last one backwards. Each pass cuts the elements from a
			// table start to the end of the list, so the next lookup finds the previous table, and
			// earlier indexes stay valid.
			int tableIndex = elements.LastIndexOfClass(ClassLiteral<TableStart>.Value);
			// Only tables added since the current section started are moved. Older tables stay
			// where they are.
			while (tableIndex >= sectionStartIndex)
			{
				TableStart table = (TableStart)elements.get(tableIndex);
				int tableY = table.getY();
				int[] rowHeights = table.GetRowHeights();
				int totalHeight = 0;
				int[] heights = rowHeights;
				int rowCount = heights.Length;
				int rowIndex = 0;
				int rowHeight;
				while (rowIndex < rowCount)
				{
					rowHeight = heights[rowIndex];
					totalHeight += rowHeight;
					rowIndex++;
				}

				// The line bottom is the table's y plus the sum of its row heights, and its height
				// is that sum. For example, at y 100 with rows 200 and 300, the bottom is 600 and
				// the height 500. CreateTextLine throws if there are no rows or their sum is not
				// positive.
				TextLine line = CreateTextLine(tableY + totalHeight, totalHeight);
				// The table is now positioned relative to its line, so its own y is reset.
				table.setY(0);
				/* copy all elements to Y-axis sub-structure; do not call getStructure().addAll(List, int, int) because
				looked up positions become wrong  */
				int index = tableIndex;
				while (index < elements.size())
				{
					line.AddItem((IRenderedPageInfo)elements.get(index));
					index++;
				}

				// Removal happens only after all elements have been copied, so the copy loop sees
				// a list that does not change.
				elements.RemoveFrom(tableIndex);
				tableIndex = elements.LastIndexOfClass(ClassLiteral<TableStart>.Value);
			}
		}

		/// <summary>
		/// Not relevant for this format.
		/// </summary>
		[LineNumberTable(340)]
		internal override void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b)
		{
		}

		[LineNumberTable(348)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override void DrawLineState([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] cytanor.report.renderer.@base.LineElementState state, int i1, int i2, int i3, int i4, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] AbstractLineElement ale)
		{
		}

		/// <summary>
		/// Lines are not drawn in this format.
		/// </summary>
		[LineNumberTable(356)]
		internal override void DrawLine(int i1, int i2, int i3, int i4, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] Line l, bool b)
		{
		}

		/// <summary>
		/// Registers a subreport to the tracker.
		/// </summary>
		/// <param name="s">
		///            subreport </param>
		[LineNumberTable(new byte[]
		{
			159, 52, 162, 109, 109, 104,
			109, 106, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void RenderSubreport(Subreport s)
		{
			offsetX = s.getX();
			offsetY = s.getY();
			inSubreport = true;
			subreportBaseColor = cytanor.report.renderer.BorderFormulas.GetBackColor(s);
			// -1 means transparent, so the page colour is inherited.
			if (subreportBaseColor == -1)
			{
				subreportBaseColor = pageBackColor;
			}
		}

		/// <summary>
		/// Occurs after a subreport has been rendered.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 48, 98, 115, 104
		})]
		internal override void SetPageNumber(int i)
		{
			offsetY = 0;
			offsetX = 0;
			inSubreport = false;
		}

		/// <summary>
		/// Resets the subreport offsets.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 46, 130, 115, 104
		})]
		internal override void FlushRow()
		{
			offsetY = 0;
			offsetX = 0;
			inSubreport = false;
		}

		/// <exception cref="cytanor.report.ReportException">
		///             will never occur </exception>
		/// <returns> height of the element </returns>
		[LineNumberTable(458)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override int ProcessGroup(cytanor.report.renderer.@base.FieldFormatter formatter, int i, BoxCommand box)
		{
			return ProcessElements(formatter, i, box);
		}

		/// <exception cref="cytanor.report.ReportException">
		///             if an error occurs </exception>
		[LineNumberTable(new byte[]
		{
			159, 26, 130, 105, 159, 17, 158, 105, 159, 16, 104, 104, 118, 106, 105, 117,
			159, 7, 134, 105, 150, 105, 222, 116, 131, 116, 131, 221, 134, 105, 106, 127,
			0, 112, 123, 99, 162, 127, 11, 106, 110, 145, 187, 108, 232, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawLayoutElement([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] cytanor.report.layout.LayoutElement element, int i1, int i2, int i3)
		{
			// Content after an anchored section skips line tracking and is appended in flow order.
			// This lasts until the next BeginRow.
			if (ignorePositions)
			{
				elements.add(new PositionedElement(element, i1 + offsetX, i2 + offsetY, i3, backColor));
				return;
			}

			switch (element.GetOffset())
			{
				case 1:
				{
					/* current Y axis associated with same line should move with text */
					if (currentLine != null)
					{
						currentLine.AddItem(new PositionedElement(element, i1 + offsetX, i2 + offsetY, i3, backColor));
						return;
					}

					cytanor.report.layout.TextRun run = (cytanor.report.layout.TextRun)element;
					cytanor.font.layout.FontMetrics metrics = run.GetMetrics();
					// The font height sets both the line match range and the candidate line
					// height.
					int fontHeight = metrics.getAscent() + metrics.getDescent() + metrics.getLeading();
					TextLine line = GetOrCreateTextLine(i2, fontHeight);
					line.SetFont(fontHeight, metrics);
					// Runs are grouped by the gap x and alignment last set by an offset-2 element.
					ElementRun elementRun = line.GetOrCreateRun(gapX, gapAlignment);
					elementRun.AddElement(new PositionedElement(run, i1 + offsetX, i2 + offsetY, i3, backColor));
					break;
				}

				case 2:
				{
					// Inside an open dynamic line, this kind of element is only recorded as a
					// marker. The gap settings stay unchanged.
					if (currentLine != null)
					{
						currentLine.AddItem(EmptyMarker.Instance);
						return;
					}

					/* there are multiple definitions--use last; there must not be multiple definitions in
						well-designed reports */
					gapAlignment = i3;
					// Alignments 0, 1 and 4 anchor at the left edge, 3 at the right edge, and 2 at
					// the midpoint. For example, left 100 and right 300 give 200. Any other value
					// keeps the previous x.
					switch (i3)
					{
						case 0:
						case 1:
						case 4:
						{
							gapX = elementLeft + offsetX;
							break;
						}

						case 3:
						{
							gapX = elementRight + offsetX;
							break;
						}

						case 2:
						{
							gapX = (elementLeft + elementRight) / 2 + offsetX;
							break;
						}
					}

					break;
				}

				default:
				{
					/* open dynamic track */
					if (currentLine == null)
					{
						// Only an offset-4 element can open a dynamic line. Other kinds are
						// dropped when no line is open.
						if (element.GetOffset() == 4)
						{
							// i2 must be positive here, or creating the line throws.
							int newLineHeight = java.lang.Math.min(i2, lineHeight > 0 ? lineHeight : 240);
							// CreateTextLine adds offsetY itself, so i2 is passed without it.
							currentLine = CreateTextLine(i2, newLineHeight);
							currentLine.AddItem(new ElementRun(i1 + offsetX, i3));
						}
						else
						{
							return;
						}
					}

					currentLine.AddItem(new PositionedElement(element, i1 + offsetX, i2 + offsetY, i3, backColor));
					// Offset-4 elements are treated as list chunks. Beginnings and ends must pair
					// up, because the line closes only when the count returns to zero.
					if (element.GetOffset() == 4)
					{
						if (((cytanor.report.layout.ListChunk)element).IsBeginning())
						{
							nestingDepth++;
						}
						else
						{
							nestingDepth--;
							if (nestingDepth == 0)
							{
								currentLine.CloseLine();
								currentLine = null;
							}
						}
					}

					break;
				}
			}
		}

		/// <summary>
		/// Writes the specifed image into the output file at the specified position.
		/// 
		/// <para>
		/// If the image had to be resized before (due to requested output file format) the image can be
		/// individually adjusted with this function.
		/// 
		/// </para>
		/// </summary>
		/// <param name="i">
		///            Image </param>
		/// <param name="barr">
		///            the byte-array in a specific image format or {@code null} to do your own conversion </param>
		/// <param name="str1">
		///            the path extension representing the image format, can be {@code  null} if byte array not
		///            defined and image resized or rotated </param>
		/// <param name="r1">
		///            Real size of the image file. This value is determined from the coordinates (x..x2, y..y2)
		/// unless (x..x2, y..y2) specify the source area for clipping, in which case the area will be up to
		/// the pixels of the image at the destination </param>
		/// <param name="r2">
		///            Position and size of the image on the destination. </param>
		/// <param name="boxStyle">
		///            the box style of the image </param>
		/// <param name="str2">
		///            Hyperlink </param>
		/// <param name="str3">
		///            Bookmark </param>
		[LineNumberTable(new byte[]
		{
			159, 9, 162, 116, 105, 144,
			122, 117, 124, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawImageData(java.awt.Image i, byte[] barr, string str1, java.awt.Rectangle r1, java.awt.Rectangle r2,
			cytanor.report.renderer.doc.BoxStyle boxStyle, string str2, string str3)
		{
			/* drawn elements must be added to open structure */
			DrawImage image = new DrawImage(i, barr, str1, r2, r2, boxStyle, str2, str3);
			if (ignorePositions)
			{
				elements.add(image);
			}
			else
			{
				// The key is the image top plus 240 with height 240, so a line overlapping the
				// image's first 240 units is matched or created.
				TextLine line = GetOrCreateTextLine(r2.y + 240, 240);
				r2.x += offsetX;
				// r2 is changed in place and now holds a y relative to the line's top. The
				// caller's rectangle no longer has page coordinates.
				r2.y -= line.getY() - offsetY;
				line.AddItem(image);
			}
		}

		/// <returns>
		///           a null-operation element, cannot be null </returns>
		[LineNumberTable(new byte[]
		{
			159, 5, 162, 116, 113, 123,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override ElementDrawCommand BeginTextBlock(int i1, int i2, int i3, int i4, cytanor.report.renderer.doc.BoxStyle boxStyle, cytanor.graphics.buffered.BufferedGraphics2D bgd, string str1, string str2)
		{
			/* drawn elements must be added to open structure */
			TextLine line = GetOrCreateTextLine(i2 + 240, 240);
			int relativeY = i2 - (line.getY() - offsetY);
			ElementDrawCommand command = new ElementDrawCommand(i1 + offsetX, relativeY, i3, i4, boxStyle, bgd, str1, str2);
			line.AddItem(command);
			return command;
		}

		/// <summary>
		/// Only to prevent unnecessary work.
		/// </summary>
		[LineNumberTable(564)]
		internal override void DrawLink(int i1, int i2, int i3, int i4, string str1, string str2)
		{
		}

		/// <summary>
		/// Stores the current background so it is restored before the next row.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 139, 130, 109, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void ReportProgress(int i)
		{
			// The current colour must be saved before SetBackColor changes it. Otherwise there is
			// nothing to restore.
			savedBackColor = CurrentBackColor();
			SetBackColor(i);
			restorePending = true;
		}

		[Serializable]
		[Implements(new string[]
		{
			"javax.swing.text.Position"
		})]
		internal class PositionedElement : LayoutCommandBase, javax.swing.text.Position
		{
			/// <summary>
			/// Element to draw.
			/// </summary>
			private cytanor.report.layout.LayoutElement element;

			/// <summary>
			/// X-coordinate.
			/// </summary>
			private int x;

			/// <summary>
			/// Y-coordinate.
			/// </summary>
			private int y;

			/// <summary>
			/// Padding in enclosing element.
			/// </summary>
			private int padding;

			/// <summary>
			/// Background of the element.
			/// </summary>
			private int backColor;

			/// <param name="layoutElement">
			///            element to draw </param>
			[LineNumberTable(new byte[]
			{
				158, 228, 66, 105, 104, 104,
				104, 105, 105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PositionedElement([DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] cytanor.report.layout.LayoutElement layoutElement, int i1, int i2, int i3, int i4)
				: base()
			{
				element = layoutElement;
				x = i1;
				y = i2;
				padding = i3;
				backColor = i4;
			}

			[LineNumberTable(695)]
			public virtual int getOffset()
			{
				return x;
			}

			/// <returns> positioned element </returns>
			[LineNumberTable(703)]
			internal virtual cytanor.report.layout.LayoutElement GetElement()
			{
				return element;
			}

			/// <exception cref="cytanor.report.ReportException">
			///             will never occur </exception>
			[LineNumberTable(new byte[]
			{
				158, 221, 162, 123
			})]
			[Throws(new string[]
			{
				"cytanor.report.ReportException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void Accept([DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] cytanor.report.renderer.doc.ILayoutRenderer renderer)
			{
				renderer.RenderLayout(element, padding, backColor);
			}

			[LineNumberTable(719)]
			public virtual int getY()
			{
				return y;
			}

			protected PositionedElement(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		internal class TextLine : java.lang.Object, javax.swing.text.Position
		{
			/// <summary>
			/// Y-offset of the bottom of the line.
			/// </summary>
			private int offset;

			/// <summary>
			/// Maximum height.
			/// </summary>
			private int height;

			/// <summary>
			/// All contained meta-elements to anchor.
			/// </summary>
			[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/s$d;>;")]
			[Modifiers(Modifiers.Final)]
			private ArrayList runs;

			/// <summary>
			/// Contains all elements which have to be anchored.
			/// </summary>
			[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/g;>;")]
			private ArrayList items;

			/// <summary>
			/// Used to determine default height.
			/// </summary>
			private cytanor.font.layout.FontMetrics font;

			/// <summary>
			/// Whether {@link #MarkClosed()} was called on this.
			/// </summary>
			private bool closed;

			/// <param name="i1">
			///            Y-offset of the bottom of the line </param>
			/// <param name="i2">
			///            height </param>
			[LineNumberTable(new byte[]
			{
				158, 196, 98, 233, 50, 236,
				79, 104, 104, 101, 159, 7
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TextLine(int i1, int i2)
			{
				runs = new ArrayList();
				offset = i1;
				height = i2;
				// Every tracked line needs a positive height, so every caller must pass i2 > 0. A
				// zero or negative height throws instead of creating an empty line.
				if (i2 <= 0)
				{
					throw new java.lang.IllegalStateException(new java.lang.StringBuilder().append("height: ").append(i2).toString());
				}
			}

			/// <summary>
			/// Corrects the position of the line to the last contained element and resizes it to the
			/// height of its font.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				158, 183, 162, 99, 127, 5,
				105, 104, 119, 110, 142, 136,
				102, 111, 223, 8, 114, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void CloseLine()
			{
				int lastElementY = 0;
				java.util.Iterator iterator = items.iterator();
				while (iterator.hasNext())
				{
					IRenderedPageInfo item = (IRenderedPageInfo)iterator.next();
					if (item is PositionedElement)
					{
						PositionedElement positioned = (PositionedElement)item;
						// The first text run found fixes the font, unless SetFont already set one.
						if (font == null && positioned.GetElement().GetOffset() == 1)
						{
							cytanor.report.layout.TextRun run = (cytanor.report.layout.TextRun)positioned.GetElement();
							font = run.GetMetrics();
						}

						lastElementY = positioned.getY();
					}
				}

				// 240 is the same default line height used by FillGap and the draw methods when no
				// font is known.
				int fontHeight = font == null ? 240 : font.getAscent() + font.getDescent() + font.getLeading();
				// The line is moved to the y of the last positioned element, and the font height
				// is added below it. For example, with offset 1000, a last element y of 1100 and a
				// font height of 200, height becomes 300 and offset becomes 1100. The top stays at
				// 800.
				height = lastElementY - offset + fontHeight;
				offset = lastElementY;
			}

			[LineNumberTable(new byte[]
			{
				158, 172, 162, 104
			})]
			public virtual void MarkClosed()
			{
				closed = true;
			}

			/// <returns> a list of children </returns>
			[LineNumberTable(915)]
			[Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/s$d;>;")]
			public virtual ArrayList GetRuns()
			{
				return runs;
			}

			/// <summary>
			/// Takes the font if none is set yet or if its height is larger than the current height.
			/// </summary>
			/// <param name="i">
			///            height of the font </param>
			/// <param name="metrics">
			///            font </param>
			[LineNumberTable(new byte[]
			{
				158, 193, 162, 114, 104, 136
			})]
			internal virtual void SetFont(int i, [DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] cytanor.font.layout.FontMetrics metrics)
			{
				// The font is replaced only by a taller one. That keeps the tallest font on a
				// shared line, and its height becomes the line height.
				if (font == null || i > height)
				{
					font = metrics;
					height = i;
				}
			}

			/// <param name="item">
			///            element to draw </param>
			[LineNumberTable(new byte[]
			{
				158, 188, 162, 105, 140, 110
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void AddItem([DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] IRenderedPageInfo item)
			{
				if (items == null)
				{
					items = new ArrayList();
				}

				items.add(item);
			}

			/// <summary>
			/// Returns the share of the given range that overlaps this line, 0 if the line is closed.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				158, 176, 130, 105, 135, 119,
				110, 101, 101, 168
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual float GetOverlap(int i1, int i2)
			{
				// A line that is closed never absorbs other elements through overlap. It can still
				// be returned on an exact offset match in GetOrCreateTextLine.
				if (closed)
				{
					return 0.0f;
				}

				// This compares the range [i1 - i2, i1] with the line's range [offset - height,
				// offset]. For example, a line with offset 1000 and height 240 covers 760..1000.
				// The query i1 = 900, i2 = 240 covers 660..900. Their overlap is 760..900, which
				// is 140, and 140 / 240 is about 0.58.
				int overlapStart = java.lang.Math.max(i1 - i2, offset - height);
				int overlapEnd = java.lang.Math.min(i1, offset);
				int overlap = overlapEnd - overlapStart;
				if (overlap >= 0)
				{
					// The result is measured against the queried height i2, not the line height. A
					// short element inside a tall line therefore yields 1.0. i2 must be non-zero.
					return overlap / (float)i2;
				}

				return 0.0f;
			}

			[LineNumberTable(new byte[]
			{
				158, 167, 98, 110, 101, 147,
				105, 113
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual ElementRun GetOrCreateRun(int i1, int i2)
			{
				// runs must be ordered by ascending x for the binary search to work.
				int index = FindOffsetIndex(runs, i1);
				if (index >= 0)
				{
					return (ElementRun)runs.get(index);
				}

				ElementRun run = new ElementRun(i1, i2);
				// runs stays sorted by x, so each x coordinate has exactly one run. A later
				// alignment for the same x is ignored.
				runs.add(-index - 1, run);
				return run;
			}

			/// <returns> default font or null </returns>
			[LineNumberTable(835)]
			[DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nullable;"
			})]
			internal virtual cytanor.font.layout.FontMetrics GetFont()
			{
				return font;
			}

			/// <summary>
			/// Adds all anchored elements to the given list.
			/// </summary>
			/// <param name="target">
			///            target list </param>
			[LineNumberTable(new byte[]
			{
				158, 185, 130, 105, 142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void CopyItems(ElementList target)
			{
				if (items != null)
				{
					target.addAll(items);
				}
			}

			[LineNumberTable(958)]
			public virtual int getHeight()
			{
				return height;
			}

			[LineNumberTable(942)]
			public virtual int getOffset()
			{
				return offset;
			}

			[LineNumberTable(950)]
			public virtual int getY()
			{
				return offset - height;
			}
		}

		/// <summary>
		/// Represents the end of a sub-structure (can usually translated to nothing).
		/// </summary>
		[Serializable]
		internal class EmptyMarker : LayoutCommandBase
		{
			/// <summary>
			/// Shared instance.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final)]
			internal static EmptyMarker Instance;

			/// <exception cref="cytanor.report.ReportException">
			///             never </exception>
			[LineNumberTable(new byte[]
			{
				158, 155, 130, 105
			})]
			[Throws(new string[]
			{
				"cytanor.report.ReportException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void Accept([DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] cytanor.report.renderer.doc.ILayoutRenderer renderer)
			{
				renderer.Flush();
			}

			[LineNumberTable(965)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EmptyMarker()
				: base()
			{
			}

			protected EmptyMarker(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

			[LineNumberTable(967)]
			static EmptyMarker()
			{
				Instance = new EmptyMarker();
			}
		}

		[Serializable]
		[Implements(new string[]
		{
			"javax.swing.text.Position"
		})]
		internal class ElementRun : LayoutCommandBase, javax.swing.text.Position
		{
			/// <summary>
			/// X-coordinate.
			/// </summary>
			private int x;

			/// <summary>
			/// Padding of the container.
			/// </summary>
			private int padding;

			/// <summary>
			/// List of all direct children.
			/// </summary>
			[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/s$b;>;")]
			[Modifiers(Modifiers.Final)]
			private ArrayList items;

			/// <summary>
			/// Creates a new element with no children.
			/// </summary>
			/// <param name="i1">
			///            x-coordinate </param>
			/// <param name="i2">
			///            padding to use when drawing children </param>
			[LineNumberTable(new byte[]
			{
				158, 214, 162, 233, 57, 236,
				72, 104, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ElementRun(int i1, int i2)
				: base()
			{
				items = new ArrayList();
				x = i1;
				padding = i2;
			}

			/// <summary>
			/// Gets all registered wrapper elements.
			/// </summary>
			/// <returns> list of all wrapped element </returns>
			[LineNumberTable(781)]
			[Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/renderer/doc/controller/s$b;>;")]
			internal virtual ArrayList GetItems()
			{
				return items;
			}

			/// <summary>
			/// Adds a new child.
			/// </summary>
			/// <param name="element">
			///            wrapper element </param>
			[LineNumberTable(new byte[]
			{
				158, 205, 98, 110
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void AddElement(PositionedElement element)
			{
				items.add(element);
			}

			[LineNumberTable(751)]
			public virtual int getOffset()
			{
				return x;
			}

			/// <exception cref="cytanor.report.ReportException">
			///             will never occur </exception>
			[LineNumberTable(new byte[]
			{
				158, 209, 162, 117
			})]
			[Throws(new string[]
			{
				"cytanor.report.ReportException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void Accept([DynamicAnnotation(new object[]
			{
				64,
				"Ljavax/annotation/Nonnull;"
			})] cytanor.report.renderer.doc.ILayoutRenderer renderer)
			{
				// A run writes only its position. Its children are added separately by SkipNode
				// right after it.
				renderer.MoveTo(x, padding);
				return;
			}

			protected ElementRun(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// A small font without width, used for filling empty lines.
		/// </summary>
		[Serializable]
		internal class PlaceholderFont : cytanor.font.layout.FontMetrics
		{
			[LineNumberTable(new byte[]
			{
				158, 151, 98, 112
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PlaceholderFont(int i)
				: base("SansSerif", 0, i)
			{
			}

			[LineNumberTable(997)]
			public override int stringWidth(string str)
			{
				// Zero width means the empty gap-filling runs never take horizontal space.
				return 0;
			}

			[LineNumberTable(1005)]
			public override int GetCharWidth(int i)
			{
				return 0;
			}

			[LineNumberTable(1013)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int getAscent()
			{
				return GetSize();
			}

			[LineNumberTable(1021)]
			public override int getDescent()
			{
				return 0;
			}

			[LineNumberTable(1029)]
			public override int getLeading()
			{
				return 0;
			}

			protected PlaceholderFont(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
