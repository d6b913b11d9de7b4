/*
 * Turns cross-tab content into cell blocks for a cell-based output, and arranges laid-out text
 * into cell strings. RenderValue and RenderText each build a CellBox from a field value or from
 * rich text, register it with AddBlock at level 2 and then emit its style with WriteBlock.
 * ApplyCellValues maps a component's stored cell positions through the width table and files the
 * result in the component-span or pending-span map. ArrangeLayout is fed line breaks, text runs
 * and images one by one and builds cell text in RowBuffer or CollectedLines, with BorderFlags
 * holding the font of the last appended run. RenderText and ArrangeLayout's collecting mode both
 * write into the shared CellFonts list.
 */
using System;
using cytanor.lib.list;
using cytanor.report.layout;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.crosstab;
using cytanor.report.renderer.doc;
using cytanor.report.rowsource;

namespace cytanor.report
{
    internal partial class CrossTabRenderer : ReportRendererBase, ICrossTabLayoutBuilder
    {
        /// <summary>
        /// Builds one value cell spanning columns start to start + span + 1, so start 2 with span 1
        /// gives 2 and 4. When element is null the cell has no value, type code 21, the default
        /// back color and an empty hyperlink. For a rich-text interpretation that yields a cached
        /// image, the image is written instead and no cell is added.
        /// </summary>
        internal virtual void RenderValue(int start, int span, int index, AbstractValueElement element, int defaultBackColor, Adornment adornment, int level, int height, bool locked, CellBounds first, CellBounds last)
        {
            BlockStyle style = new BlockStyle(this, adornment);
            int rotation = 0;
            int fontIndex = 0;
            // Type code 21 stays in place whenever no value is found or a text value is blank.
            int valueType = 21;
            int formatIndex = 0;
            int alignment = 0;
            object value = null;
            int backColor;
            if ((element != null))
            {
                rotation = TextPropertiesCodec.ResolveTextRotation(((TextProperties) element));
                backColor = BorderFormulas.GetBackColor(((BorderProperties) element));
                // A back color of -1 from the element means none is set, so the caller's default
                // is used.
                if ((backColor == -1))
                {
                    backColor = defaultBackColor;
                }
                fontIndex = this.GetFontIndex(((AbstractFontElement) element));
                try
                {
                    // The raw field value goes through the element's manual format formula. If
                    // that throws, the stack trace is printed, the message goes to the engine's
                    // error text and the value is cleared, so the fallback below can still supply
                    // one.
                    object rawValue = this.GetDataSource().GetFieldValue(false, element.getField());
                    value = FormulaEvaluator.EvaluateValue(element.getManualFormatFormula(), rawValue, element.getField());
                }
                catch (ReportException ex)
                {
                    BaseUtils.printStackTrace(ex);
                    this.getEngine().setErrorMsg(java.lang.String.valueOf(ex.getMessage()));
                    value = null;
                }
                if ((value == null))
                {
                    // Fallback: take the field's own value. A ReportException here is swallowed
                    // and the cell stays without a value.
                    Field field = element.getField();
                    if ((field != null))
                    {
                        try
                        {
                            value = field.getValue();
                        }
                        catch (ReportException)
                        {
                        }
                    }
                }
                if ((value != null))
                {
                    alignment = GeneralPropertyFormulas.GetHorizontalAlign(element);
                    // Alignment and value type are only worked out for a non-null value. With a
                    // null value the cell keeps alignment 0, format index 0 and type code 21.
                    valueType = this.GetCellValueType(element.getField(), value);
                    int decimals = 0;
                    switch (valueType)
                    {
                        case 6:
                        {
                            // For type code 6, decimals are taken from the value only when the
                            // element is number-formatted. A Number with alignment 0 is given
                            // alignment 3.
                            bool isNumeric = this.IsNumberFormatted(element);
                            if ((isNumeric != false))
                            {
                                decimals = this.GetDecimals(((java.lang.Number) value));
                            }
                            if (((alignment == 0) && (value is java.lang.Number)))
                            {
                                alignment = 3;
                            }
                            formatIndex = this.ResolveValueType(element, valueType, decimals);
                            break;
                        }
                        
                        // Type codes 9, 10 and 15 share the format lookup with decimals left at 0.
                        case 9:
                        
                        case 10:
                        
                        case 15:
                        {
                            formatIndex = this.ResolveValueType(element, valueType, decimals);
                            break;
                        }
                        
                        case 11:
                        {
                            // An EmptyMarker is turned into an empty string, which the blank check
                            // below then changes to type code 21.
                            if ((value.GetType() == typeof(EmptyMarker)))
                            {
                                value = "";
                            }
                            if ((value is string))
                            {
                                if ((((string) value).Trim().Length == 0))
                                {
                                    valueType = 21;
                                }
                                else
                                {
                                    // Interpretation type 3 lays out and writes the element
                                    // through CellPainter. If that leaves a CachedImage, the image
                                    // is placed at the element's position and the method returns
                                    // before any cell is created.
                                    if ((3 == TextInterpretationHelper.GetTextInterpretationType(((FieldElement) element), this)))
                                    {
                                        try
                                        {
                                            this.CellPainter.LayoutElement(((Element) element), height, true);
                                            this.CellPainter.WriteTextElement(((Element) element));
                                            if ((this.CachedImage != null))
                                            {
                                                int x = element.XPosition;
                                                int y = element.YPosition;
                                                int width = element.getWidth();
                                                // The LayoutState2 attached to the element carries
                                                // start as the right offset and start + span as the
                                                // span count, for the image write that follows.
                                                LayoutState2 layoutState = new LayoutState2();
                                                layoutState.SetRightOffset(start);
                                                layoutState.SetSpanCount((start + span));
                                                element.setCustomData(layoutState);
                                                this.WriteImage(this.CachedImage, x, y, width, height, ((Element) element), ((string) null), false, false);
                                                // The cached image is cleared after use so the next
                                                // call does not write it again.
                                                this.CachedImage = null;
                                                return;
                                            }
                                        }
                                        catch (java.lang.Exception ex)
                                        {
                                            // A failure during rich-text painting is only logged.
                                            // The method then carries on and builds an ordinary
                                            // cell from the string.
                                            BaseUtils.printStackTrace(ex);
                                        }
                                    }
                                    else
                                    {
                                        // Other strings have their line ends normalised. A null
                                        // result keeps the original string.
                                        string cleaned = this.NormalizeLineEnds(((string) value));
                                        if ((cleaned != null))
                                        {
                                            value = cleaned;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        
                    }
                }
            }
            else
            {
                backColor = defaultBackColor;
            }
            // The owner combines alignment, rotation, font and format index. The locked flag is
            // passed on to SetVerticalCenter.
            BlockOwner owner = new BlockOwner(this, alignment, rotation, fontIndex, formatIndex);
            BlockOwner.SetVerticalCenter(owner, locked);
            int sharedIndex = -1;
            string url = "";
            bool visible = true;
            if ((element != null))
            {
                url = GeneralPropertyFormulas.GetHyperlinkUrl(((Element) element));
            }
            // Value cells pass the value itself and shared index -1, while RenderText passes a
            // shared-string index instead.
            CellBox cell = new CellBox(this, owner, value, valueType, sharedIndex, backColor, start, start + span + 1, first, last, url, visible);
            cell.Ud = true;
            // The cell is added at level 2 before WriteBlock, because WriteBlock reads the top and
            // bottom bounds from the cell.
            this.AddBlock(((BlockElement) cell), 2);
            this.WriteBlock(style, start, start + span + 1, cell.TopBound, cell.BottomBound, true);
        }
        
        /// <summary>
        /// Builds one rich-text cell. Each run becomes an entry in CellTexts, written as a shared
        /// string, with per-run fonts in CellFonts. Alignment comes from the last non-empty
        /// paragraph and the font index from the last non-empty run.
        /// </summary>
        internal virtual void RenderText(int start, int span, Text text, int backColor, Adornment adornment, int level, int height, bool locked, CellBounds first, CellBounds last)
        {
            // The shared lists are created once and emptied on later calls, so runs from the
            // previous cell do not leak into this one.
            if ((this.CellFonts == null))
            {
                this.CellFonts = new IntList();
            }
            else
            {
                this.CellFonts.setSize(0);
            }
            if ((this.CellTexts == null))
            {
                this.CellTexts = new StringList();
            }
            else
            {
                this.CellTexts.setSize(0);
            }
            BlockStyle style = new BlockStyle(this, adornment);
            // Type code 51 marks a text cell. A null text switches it to 21 and uses the caller's
            // back color.
            int valueType = 51;
            int rotation = 0;
            int fontIndex = 0;
            int alignment = 0;
            int cellBackColor = -1;
            if ((text == null))
            {
                valueType = 21;
                cellBackColor = backColor;
            }
            else
            {
                // A back color set on the text replaces the caller's, but only as the fallback for
                // runs that have none of their own.
                int textBackColor = BorderFormulas.GetBackColor(((BorderProperties) text));
                if ((textBackColor != -1))
                {
                    backColor = textBackColor;
                }
                rotation = text.getTextRotation();
                // Counts paragraphs or empty leading runs that produced no text. The count is
                // turned into extra line feeds before the next paragraph's first run.
                int emptyLines = 0;
                for (int paragraphIndex = 0; (paragraphIndex < text.paragraphs.Length); paragraphIndex++)
                {
                    Paragraph paragraph = text.paragraphs[paragraphIndex];
                    if (((paragraph == null) || (paragraph.Elements == null) || (paragraph.Elements.Length == 0)))
                    {
                        emptyLines++;
                    }
                    else
                    {
                        alignment = paragraph.HorAlign;
                        bool firstInParagraph = true;
                        for (int partIndex = 0; (partIndex < paragraph.Elements.Length); partIndex++)
                        {
                            AbstractFontElement part = paragraph.Elements[partIndex];
                            if (((part == null) || (part.Label == null) || (part.Label.Length == 0)))
                            {
                                // An empty run counts as one empty line only when it is the first
                                // run seen in its paragraph.
                                if (firstInParagraph != false)
                                {
                                    emptyLines++;
                                    firstInParagraph = false;
                                }
                            }
                            else
                            {
                                this.ResetTextBuffer();
                                string label = part.Label;
                                // The first run of a later paragraph gets emptyLines + 1 line
                                // feeds. For example, "A", then an empty paragraph, then "B" gives
                                // the texts "A" and "\n\nB".
                                if (((paragraphIndex > 0) && (firstInParagraph != false)))
                                {
                                    char[] breaks = new char[emptyLines + 1];
                                    int lineFeed = 10;
                                    java.util.Arrays.fill(breaks, ((char) lineFeed));
                                    emptyLines = 0;
                                    label = (new string(breaks) + label);
                                }
                                firstInParagraph = false;
                                this.CellTexts.addElement(label);
                                fontIndex = this.GetFontIndex(part);
                                // Each run's back color, or the fallback when it is -1, overwrites
                                // the cell color, so the last non-empty run decides it. If every
                                // run is empty the color stays -1.
                                cellBackColor = part.getBackColor();
                                if ((cellBackColor == -1))
                                {
                                    cellBackColor = backColor;
                                }
                                // The very first run of paragraph 0 adds no font entry. Every
                                // other non-empty run does, including the first run of a later
                                // paragraph when paragraph 0 had none.
                                if (((partIndex != 0) || (paragraphIndex != 0)))
                                {
                                    this.CellFonts.addElement(fontIndex);
                                }
                            }
                        }
                    }
                }
            }
            // An empty font list is passed as null.
            IntList fonts = ((this.CellFonts.size() == 0) ? null : this.CellFonts);
            int sharedIndex = this.WriteSharedStrings(this.CellTexts, fonts, false);
            // The format index for this cell comes from ComputeLineWidth over the collected texts.
            int formatIndex = ComputeLineWidth(this.CellTexts);
            BlockOwner owner = new BlockOwner(this, alignment, rotation, fontIndex, formatIndex);
            BlockOwner.SetVerticalCenter(owner, locked);
            string url = "";
            bool visible = true;
            if ((text != null))
            {
                url = GeneralPropertyFormulas.GetHyperlinkUrl(((Element) text));
            }
            CellBox cell = new CellBox(this, owner, null, valueType, sharedIndex, cellBackColor, start, start + span + 1, first, last, url, visible);
            cell.Ud = true;
            this.AddBlock(((BlockElement) cell), 2);
            this.WriteBlock(style, start, start + span + 1, cell.TopBound, cell.BottomBound, true);
            return;
        }
        
        /// <summary>
        /// Returns sizes[i] inside the array and extends past the end by 1 per step. With sizes
        /// {10, 20, 30} and i = 5 it returns 30 + 3 = 33. The array must not be empty.
        /// </summary>
        internal virtual int GetSizeAt(int i, int[] sizes)
        {
            int lastIndex = (sizes.Length - 1);
            if ((i > lastIndex))
            {
                int size = (sizes[lastIndex] + (i - lastIndex));
                return size;
            }
            else
            {
                return sizes[i];
            }
        }
        
        /// <summary>
        /// Inside a nested renderer, the parent's FirstColumn is used instead of this one's. The
        /// parent must be a CrossTabRenderer.
        /// </summary>
        internal virtual int GetLevel()
        {
            if ((this.GetParentRenderer() != null))
            {
                return ((CrossTabRenderer) this.GetParentRenderer()).FirstColumn;
            }
            return this.FirstColumn;
        }
        
        /// <summary>
        /// Looks up a height from the font metrics, defaults to 64 when the lookup gives 0, and
        /// multiplies by 128 when b is set. So a lookup of 0 with b set gives 8192.
        /// </summary>
        internal virtual int GetRowHeight(int i, bool b)
        {
            int height = this.FontMetrics.FindPaletteIndex(i, true);
            if ((height == 0))
            {
                height = 64;
            }
            if ((b != false))
            {
                height <<= 7;
            }
            return height;
        }
        
        /// <summary>
        /// Copies the component's cell positions and maps each one through
        /// GetWidths().AddPosition(offset + position, 160). The copy is stored in the
        /// component-span map on the initial call and in the pending-span map otherwise. The
        /// starting positions come from cells when initial is set and from the stored component
        /// span when it is not.
        /// </summary>
        internal virtual void ApplyCellValues(ReportComponent component, int offset, bool initial, CellArray cells, int width)
        {
            CellArray copy;
            if ((initial != false))
            {
                copy = cells.DeepCopy();
            }
            else
            {
                copy = ((CellArray) this.GetComponentSpans().get(component)).DeepCopy();
                if ((copy == null))
                {
                    BaseUtils.error((("xls export: not in array: el=" + component) + " el.type=" + component.type));
                }
            }
            // Components of type 49 lay out their columns from the copy first. The offset is then
            // set to 0, so the mapping below adds nothing to it.
            if ((component.type == 49))
            {
                this.LayoutColumns(((CrossTab) component), width, copy, offset);
                offset = 0;
            }
            // The sum of column depth and cross-tab depth picks the array shape, from a single
            // value up to three nesting levels. Any larger sum throws.
            switch (((CellArray.GetColumnDepth(copy) + CellArray.GetCrossTabDepth(copy))))
            {
                
                case 0:
                {
                    // Depth 0 only records the mapped single position, as the left offset on the
                    // initial call and as the top offset otherwise. It returns without storing the
                    // copy in either map.
                    if ((initial != false))
                    {
                        ((LayoutState2) component.CustomData).SetLeftOffset(this.GetWidths().AddPosition((offset + CellArray.GetSingle(copy)), 160));
                    }
                    else
                    {
                        ((LayoutState2) component.CustomData).SetTopOffset(this.GetWidths().AddPosition((offset + CellArray.GetSingle(copy)), 160));
                    }
                    return;
                }
                
                
                case 1:
                {
                    // An empty one-level array throws. Otherwise every entry is mapped in place
                    // and the first mapped entry becomes the component's left offset.
                    if ((CellArray.GetOne(copy).Length == 0))
                    {
                        string message = "array not defined";
                        throw new java.lang.RuntimeException(message);
                    }
                    for (int i = 0; (i < CellArray.GetOne(copy).Length); i++)
                    {
                        CellArray.GetOne(copy)[i] = this.GetWidths().AddPosition((offset + CellArray.GetOne(copy)[i]), 160);
                    }
                    ((LayoutState2) component.CustomData).SetLeftOffset(CellArray.GetOne(copy)[0]);
                    break;
                }
                
                
                case 2:
                {
                    // The two-level case throws when the outer array or its first row is empty,
                    // because [0][0] is read for the left offset.
                    if (((CellArray.GetTwo(copy).Length == 0) || (CellArray.GetTwo(copy)[0].Length == 0)))
                    {
                        string message = "array not defined";
                        throw new java.lang.RuntimeException(message);
                    }
                    for (int i = 0; (i < CellArray.GetTwo(copy).Length); i++)
                    {
                        for (int j = 0; (j < CellArray.GetTwo(copy)[i].Length); j++)
                        {
                            CellArray.GetTwo(copy)[i][j] = this.GetWidths().AddPosition((offset + CellArray.GetTwo(copy)[i][j]), 160);
                        }
                    }
                    ((LayoutState2) component.CustomData).SetLeftOffset(CellArray.GetTwo(copy)[0][0]);
                    break;
                }
                
                
                case 3:
                {
                    // The three-level case maps every entry but sets no offset on the component.
                    for (int i = 0; (i < CellArray.GetThree(copy).Length); i++)
                    {
                        for (int j = 0; (j < CellArray.GetThree(copy)[i].Length); j++)
                        {
                            for (int k = 0; (k < CellArray.GetThree(copy)[i][j].Length); k++)
                            {
                                CellArray.GetThree(copy)[i][j][k] = this.GetWidths().AddPosition((offset + CellArray.GetThree(copy)[i][j][k]), 160);
                            }
                        }
                    }
                    break;
                }
                
                
                default:
                {
                    string message = ("depth not supported: " + CellArray.GetColumnDepth(cells));
                    throw new java.lang.RuntimeException(message);
                }
                
            }
            if ((initial != false))
            {
                this.GetComponentSpans().put(component, copy);
            }
            else
            {
                this.GetPendingSpans().put(component, copy);
            }
        }
        
        /// <summary>
        /// Keeps only the low two style bits, so style 7 becomes 3, and maps the font family name
        /// before asking the shared font cache for a layout.
        /// </summary>
        public override cytanor.font.layout.FontMetrics CreateLayout(string name, int style, int size, string text)
        {
            int fontStyle = style & 3;
            string fontName = this.MapFontFamily(name);
            return cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetFontLayout(fontName, fontStyle, size, false);
        }
        
        /// <summary>
        /// Handles one laid-out item. Kind 2 is a line break, kind 1 a text run and kind 6 an
        /// image; any other kind only resets BorderFlags. BorderFlags holds the font index of the
        /// last run appended to the current cell, and -1 means nothing has been appended yet.
        /// </summary>
        protected internal override void ArrangeLayout(LayoutElement element, int x, int y, int column)
        {
            int kind = element.GetOffset();
            if ((kind == 2))
            {
                // Span-range computation runs before breaks and runs whenever IsBold is false.
                if ((this.IsBold == false))
                {
                    this.ComputeSpanRange();
                }
                LineBreak lineBreak = ((LineBreak) element);
                this.HasPendingMerge = lineBreak.IsSpaced();
                this.HasPrefix = lineBreak.IsBreakBefore();
                this.CurrentLabel = lineBreak.GetText();
                this.HasHeader = lineBreak.IsSoftBreak();
                // FooterRows counts line breaks. It is compared with HeaderRows, where -1 means no
                // limit, to decide whether the per-line rules below still apply.
                this.FooterRows++;
                this.IsCellLocked = false;
                // The cell is locked for each line in "multicells" mode. Otherwise it is locked
                // only when there is no footer, no label prefix and the root element has rotation
                // 0, still within the HeaderRows limit.
                if (("multicells".Equals(this.CellMode) && ((this.HeaderRows == -1) || (this.FooterRows <= this.HeaderRows))))
                {
                    this.IsCellLocked = true;
                }
                else if (((this.HasFooter == false) && (this.HasPrefix == false) && (TextPropertiesCodec.ResolveTextRotation(((TextProperties) this.GetRootElement())) == 0) && ((this.HeaderRows == -1) || (this.FooterRows <= this.HeaderRows))))
                {
                    this.IsCellLocked = true;
                }
                // A pending merge or a locked cell closes the current cell. A merge sets the
                // border style index to 11, or to 51 while collecting. A locked cell is written
                // with the stored font index and its pending border flag is cleared.
                if (((this.HasPendingMerge != false) || (this.IsCellLocked != false)))
                {
                    if ((this.HasPendingMerge != false))
                    {
                        this.BorderStyleIndex = !(this.IsCollecting != false) ? 11 : 51;
                    }
                    else
                    {
                        this.WriteCell(this.BorderWidthIndex, false);
                        this.HasPendingBorder = false;
                    }
                    if (("mergecells".Equals(this.CellMode)))
                    {
                        this.MergeHeights.clear();
                        this.CellIndexCounter = 0;
                    }
                    // After a cell is closed, the state is reset and BorderFlags is set to -1, so
                    // the next run starts a fresh segment.
                    this.ResetState();
                    this.BorderFlags = -1;
                }
                // In "mergecells" mode each counted line adds a placeholder height, which the next
                // text run overwrites at the last position.
                if (("mergecells".Equals(this.CellMode) && ((this.HeaderRows == -1) || (this.FooterRows <= this.HeaderRows))))
                {
                    this.CellIndexCounter++;
                    this.MergeHeights.add(CachedInteger);
                }
                // When the cell stays open, a soft break adds one line feed and a hard break adds
                // two. While collecting, these are counted instead and prepended to the next run.
                // The soft break before the element's first line (no run placed yet) adds none.
                if (((this.HasPendingMerge == false) && (this.IsCellLocked == false) && (this.HasPrefix == false) && !(this.IsHidden && lineBreak.IsSoftBreak())))
                {
                    if ((lineBreak.IsSoftBreak() != false))
                    {
                        if ((this.IsCollecting != false))
                        {
                            this.FirstRowOffset++;
                        }
                        else
                        {
                            if ((this.RowBuffer == null))
                            {
                                this.RowBuffer = new java.lang.StringBuilder();
                            }
                            this.RowBuffer.append('\n');
                        }
                    }
                    else
                    {
                        if ((this.IsCollecting != false))
                        {
                            this.FirstColumnOffset++;
                        }
                        else
                        {
                            if ((this.RowBuffer == null))
                            {
                                this.RowBuffer = new java.lang.StringBuilder();
                            }
                            this.RowBuffer.append('\n').append('\n');
                        }
                        this.HasHeader = true;
                    }
                    this.BorderFlags = -1;
                }
                // Every break moves to the given column, except in "singlecell" mode, which stays
                // at column 0.
                this.CurrentSheetIndex = !("singlecell".Equals(this.CellMode)) ? column : 0;
                return;
            }
            if ((kind == 1))
            {
                TextRun run = ((TextRun) element);
                cytanor.font.layout.FontMetrics metrics = run.GetMetrics();
                cytanor.font.layout.FontLayout font = run.GetFont();
                int color = font.getColor();
                int fontIndex = this.FindFontIndex(metrics, color, font.GetStyle());
                string text = run.getText();
                // An empty run is ignored once something has been appended, but it is kept as the
                // first run of a cell.
                if (((text.Length == 0) && (this.BorderFlags != -1)))
                {
                    return;
                }
                bool isFirst = run.isFirst();
                if ((this.IsBold == false))
                {
                    this.ComputeSpanRange();
                }
                // A hidden state, or the first run of a locked cell, starts a new line. Its height
                // is ascent + descent + leading (for example 10 + 3 + 2 = 15) and is recorded
                // along with the run's font for WriteCell.
                if (((this.IsHidden != false) || ((isFirst != false) && (this.IsCellLocked != false))))
                {
                    this.BorderBottomRow = (metrics.getAscent() + metrics.getDescent() + metrics.getLeading());
                    this.BorderWidthIndex = fontIndex;
                    this.IsHidden = false;
                    if (("mergecells".Equals(this.CellMode) && ((this.HeaderRows == -1) || (this.FooterRows <= this.HeaderRows))))
                    {
                        this.MergeHeights.set(this.MergeHeights.size() - 1, java.lang.Integer.valueOf(this.BorderBottomRow));
                    }
                }
                else
                {
                    // In "mergecells" mode the line keeps the tallest run height. A stored 12
                    // against a run of 15 becomes 15, and that value replaces the line's last
                    // merge-height entry.
                    if ("mergecells".Equals(this.CellMode))
                    {
                        int lineHeight = (metrics.getAscent() + metrics.getDescent() + metrics.getLeading());
                        if ((this.BorderBottomRow < lineHeight))
                        {
                            this.BorderBottomRow = lineHeight;
                        }
                        if (((this.HeaderRows == -1) || (this.FooterRows <= this.HeaderRows)))
                        {
                            this.MergeHeights.set(this.MergeHeights.size() - 1, java.lang.Integer.valueOf(this.BorderBottomRow));
                        }
                    }
                    // A run in the same font as the previous one is joined to the last collected
                    // line, or to RowBuffer, instead of starting a new segment. Only the label
                    // prefix is added to it, on the first run of a line.
                    if (((this.BorderFlags != -1) && (fontIndex == this.BorderFlags)))
                    {
                        if (((this.HasPrefix != false) && (isFirst != false) && (this.CurrentLabel.Length > 0)))
                        {
                            text = (this.CurrentLabel + text);
                        }
                        if ((this.IsCollecting != false))
                        {
                            int count = this.CollectedLines.size();
                            if ((count > 0))
                            {
                                string lastLine = this.CollectedLines.elementAt(count - 1);
                                this.CollectedLines.setElementAt((lastLine + text), count - 1);
                            }
                        }
                        else
                        {
                            this.RowBuffer.append(text);
                        }
                        return;
                    }
                    if ((this.IsCollecting != false))
                    {
                        // While collecting, every new segment records its font in the shared
                        // CellFonts list, one entry per CollectedLines entry added below.
                        this.CellFonts.addElement(fontIndex);
                    }
                    if (((isFirst != false) && (this.HasPrefix != false) && (this.CurrentLabel.Length > 0)))
                    {
                        text = (this.CurrentLabel + text);
                    }
                    else
                    {
                        // Line feeds counted during collection are put in front of the next run.
                        // Soft breaks go first, then hard breaks, so one of each gives "\n\n\n" +
                        // text. A label prefix on a first run takes the place of these line feeds.
                        for (; (this.FirstRowOffset > 0); this.FirstRowOffset--)
                        {
                            text = ('\n' + text);
                        }
                        for (; (this.FirstColumnOffset > 0); this.FirstColumnOffset--)
                        {
                            text = ("\n\n" + text);
                        }
                    }
                }
                if ((this.IsCollecting != false))
                {
                    this.CollectedLines.addElement(text);
                }
                else
                {
                    // Only text that goes straight into RowBuffer has carriage returns, line feeds
                    // or tabs replaced. Collected lines keep them as they are.
                    if (((text.IndexOf('\r') != -1) || (text.IndexOf('\n') != -1) || (text.IndexOf('\t') != -1)))
                    {
                        text = this.ReplaceLineEndsAndTabs(text);
                    }
                    this.RowBuffer.append(text);
                }
                // Remembers this run's font so that a following run in the same font is merged
                // into it.
                this.BorderFlags = fontIndex;
                return;
            }
            if ((kind == 6))
            {
                java.awt.Image image = ((ImageElement) element).getImage();
                // Image width and height are multiplied by 15, so a width of 20 becomes 300. The
                // top is y plus the column index, ColumnShift and that height; the left is x plus
                // the row index and OffsetX.
                int width = (((ImageElement) element).getWidth() * 15);
                int height = (((ImageElement) element).getHeight() * 15);
                int top = (y + (this.GetColumnIndex() + this.ColumnShift + height));
                int left = (x + (this.GetRowIndex() + this.OffsetX));
                this.WriteImage(image, left, top, width, height, this.GetRootElement(), GeneralPropertyFormulas.GetToolTipText(this.GetRootElement()), true, false);
                // An image ends the current text segment, so the next run cannot merge into text
                // placed before it.
                this.BorderFlags = -1;
                return;
            }
            this.BorderFlags = -1;
        }
        
        /// <summary>
        /// When a section closes, cell rows are trimmed if a left row band exists, and any open
        /// bottom cell region is closed at level 0.
        /// </summary>
        protected internal override void OnSectionClosed(SectionRenderer renderer, bool b, GroupNode2 group)
        {
            if ((this.LeftRowBand != null))
            {
                this.TrimCellRows(this.ColumnWidthBuffer);
            }
            if ((this.BottomCellRegion != null))
            {
                this.CloseBlock(((BlockElement) this.BottomCellRegion), 0);
            }
            return;
        }
        
        protected internal override void OnSubreportRendered(ReportRendererBase renderer, Subreport s)
        {
            this.CloseSubreportRegion(((CrossTabRenderer) renderer), s);
            return;
        }
        
        internal virtual int GetFirstRow()
        {
            return this.FirstRow2;
        }
        
        internal virtual int GetCurrentRow()
        {
            return this.ColumnCursor;
        }
        
        internal virtual void SetCurrentRow(int i)
        {
            this.ColumnCursor = i;
        }
        
        internal virtual int GetNextIndex()
        {
            return (this.CurrentRowIndex + 1);
        }
        
        internal virtual string GetLabel()
        {
            return this.Label;
        }
        
        /// <summary>
        /// Positions the section at the current row and column indexes, registers line elements
        /// that run into other sections, draws the lines that finish here and then prunes the
        /// section's line state.
        /// </summary>
        protected internal override void RenderSection(SectionRenderer renderer)
        {
            Section section = renderer.GetSection();
            section.XPosition = this.GetRowIndex();
            section.YPosition = this.GetColumnIndex();
            int drawnLines = 0;
            Element[] elements = section.getElements();
            for (int i = 0; (i < elements.Length); i++)
            {
                Element element = elements[i];
                switch ((element.type))
                {
                    case 36:
                    {
                        // Fields of type 13 are evaluated here for their side effects. If the
                        // evaluation throws FormulaEvalException, that exception object is removed
                        // from the pending items.
                        if ((element.getField().type == 13))
                        {
                            try
                            {
                                this.GetDataSource().GetFieldValue(false, element.getField());
                            }
                            catch (FormulaEvalException ex)
                            {
                                this.GetPendingItems().remove(ex);
                            }
                        }
                        break;
                    }
                    
                    case 37:
                    
                    case 38:
                    {
                        // Types 37 and 38 are treated as line elements. One is registered only
                        // when it is not suppressed, starts left of the row index plus the section
                        // width and ends in a different, non-null section.
                        if (((!GeneralPropertyFormulas.IsSuppressed(element)) && ((element.XPosition < (this.GetRowIndex() + section.width)))))
                        {
                            AbstractLineElement line = ((AbstractLineElement) element);
                            if (((!object.ReferenceEquals(section, line.getEndSection())) && (line.getEndSection() != null)))
                            {
                                this.GetLayout().GetOrAddElement(line);
                            }
                        }
                        break;
                    }
                }
            }
            ElementCollection collection = this.GetLayout();
            java.util.Iterator iterator = collection.IterateSection(section);
            while ((iterator.hasNext() != false))
            {
                LineElementState state = ((LineElementState) iterator.next());
                AbstractLineElement line = state.GetLineElement();
                bool draw = false;
                // Only lines that end in this section are considered. When GetSuppressFlag is
                // false the continuation flags are cleared without drawing; when it is true the
                // line is drawn unless it continues past the section, and it is always drawn at
                // the end.
                if ((object.ReferenceEquals(section, line.getEndSection())))
                {
                    if ((line.GetSuppressFlag() == false))
                    {
                        state.SetContinuesPastSection(false);
                        state.SetExtendsToNextSection(false);
                        line.setExtendToBottomOfSectionWhenPrinting(false);
                    }
                    else
                    {
                        draw = (state.GetContinuesPastSection() == false) || (this.IsAtEnd() != false);
                    }
                }
                if ((draw != false))
                {
                    this.RenderLine(section, line);
                    drawnLines++;
                    state.SetContinuesPastSection(false);
                    state.SetExtendsToNextSection(false);
                    line.setExtendToBottomOfSectionWhenPrinting(false);
                }
            }
            // Line rows are assigned only for the top-level renderer, where subreportId is 0, and
            // only when at least one line was drawn.
            if ((this.subreportId == 0) && (drawnLines > 0))
            {
                this.AssignSectionLineRows(renderer);
            }
            // Pruning runs after drawing, so the states read in the loop above are still present
            // while it runs.
            this.GetLayout().PruneForSection(renderer);
        }
        
        protected internal override void ProcessSectionElements(SectionRenderer renderer, int i, bool b)
        {
        }
        
        internal virtual int GetCurrentColumn()
        {
            return this.CurrentColumn2;
        }
        
        internal virtual void SetCurrentColumn(int i)
        {
            this.CurrentColumn2 = i;
        }
        
        /// <summary>
        /// Stores the value in ColumnAdvance, which GetPadding returns.
        /// </summary>
        internal virtual void SetPadding(int i)
        {
            this.ColumnAdvance = i;
        }
        
        internal virtual int GetPadding()
        {
            return this.ColumnAdvance;
        }
    }
}
