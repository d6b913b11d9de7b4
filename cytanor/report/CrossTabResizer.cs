/*
 * Keeps a crosstab's headers, description section and body cells laid out whenever the crosstab or
 * one of its parts reports a position, size or border change. CrossTabResizer listens for property
 * changes and, while enabled, runs one pipeline on one axis at a time. ComputeLayout measures
 * every slot into a LayoutArrays, AdjustForElement enlarges the slots of the element that changed,
 * and ApplyLayout writes positions and extents back. HorizontalLayoutSource and
 * VerticalLayoutSource implement ICrossTabLayoutSource, so the pipeline sees rows or columns as
 * primary and secondary headers and reads and writes either X and widths or Y and heights. A
 * LayoutArrays holds the primary slots first and then each secondary header's block of summary
 * slots in reverse header order.
 */
using ikvm.@internal;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report;
using cytanor.report.renderer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.beans;
using java.io;
using java.lang;
using java.util;
using Math = java.lang.Math;
using Object = java.lang.Object;

namespace cytanor.report
{
    [Implements(new string[] {"java.beans.PropertyChangeListener", "java.io.Serializable"})]
    [SourceFile("SourceFile")]
    [Serializable]
    internal class CrossTabResizer : Object, PropertyChangeListener, EventListener, Serializable.__Interface, ISerializable
    {
        // The crosstab whose body, headers and description section are positioned; both layout
        // sources reach it, and its options and grid line widths, through GetCrossTab.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private CrossTab crossTab;
        // When false, propertyChange and both layout methods return without touching anything. A
        // new instance starts with it false.
        private bool enabled;

        // Only stores the flag; enabling does not run a layout by itself, so ApplyHorizontalLayout
        // or ApplyVerticalLayout is needed to bring the crosstab up to date.
        [LineNumberTable(new byte[] {159, 131, 65, 67, 104})]
        internal virtual void setEnabled(bool enabled)
        {
            this.enabled = enabled;
        }

        [LineNumberTable(52)]
        internal virtual bool IsEnabled()
        {
            return this.enabled;
        }

        // Lays out the X axis with no element to grow and no shift, so every slot comes only from
        // measured content.
        [LineNumberTable(new byte[] {159, 21, 162, 107})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void ApplyHorizontalLayout()
        {
            this.LayoutHorizontal(null, 0);
        }

        // Lays out the Y axis with no element to grow and no shift, so every slot comes only from
        // measured content.
        [LineNumberTable(new byte[] {159, 15, 130, 107})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void ApplyVerticalLayout()
        {
            this.LayoutVertical(null, 0);
        }

        // Measures every slot on one axis into four parallel arrays. Slots 0 to primaryCount-1
        // belong to the primary headers; after them each secondary header gets summaryCount slots,
        // with header c starting at spans.Length - (c+1)*summaryCount, so the last header's block
        // comes first. For each slot, widths keeps the largest leading border, offsets the largest
        // padding and spans the extent. Example: three unindented primary headers, two secondary
        // headers, one summary part: length 4, slots 0-1 primary, slot 2 for header 1, slot 3 for
        // header 0.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 126, 66, 104, 104, 141, 104, 113, 105, 116, 107, 107, 109, 107, 139, 103,
            105, 113, 107, 106, 118, 118, 252, 59, 236, 71, 107, 143, 106, 106, 118, 118,
            109, 107, 102, 109, 114, 120, 120, 113, 238, 59, 236, 71, 140, 113, 107, 109,
            100, 132, 115, 109, 113, 107, 112, 108, 114, 114, 116, 166, 111, 52, 233, 54,
            236, 83, 121, 106, 100, 101, 101, 139, 101, 146, 103, 165, 105, 101, 155, 101,
            187, 106, 168, 113, 104, 104, 104, 106, 239, 8, 12, 236, 126, 109, 105, 107,
            107, 107, 107
        })]
        [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
        private LayoutArrays ComputeLayout([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ICrossTabLayoutSource source)
        {
            var primary = source.GetPrimaryHeaders();
            var secondary = source.GetSecondaryHeaders();
            CrossTabBody body = this.crossTab.getBody();
            var indentLabel = primary.getIndentLabel();
            // A header list of size n takes n - 1 leading slots, with at least one, or a single
            // shared slot when its labels are indented. This suggests entry 0 is a separate title
            // header whose field slot is shared.
            var primaryCount = !indentLabel ? Math.max(1, primary.size() - 1) : 1;
            var summaryCount = source.GetSummaryCount();
            var widths = new int[secondary.size() * summaryCount + primaryCount];
            var offsets = new int[widths.Length];
            var spans = new int[widths.Length];
            // One entry longer than the slots so the gap before slot 0 and the gap after the last
            // slot both fit; entries never assigned stay 0, which is the case between the summary
            // parts of one secondary header.
            var margins = new int[spans.Length + 1];
            // The cell margin is counted on both sides of a field element's extent in the
            // unindented primary branch.
            var doubleMargin = 2 * source.GetCellMarginX();
            margins[0] = source.GetLabelGap();
            // With indented labels all primary headers share slot 0, so its span must fit the
            // widest header plus its indentation; a header at index 2 with span 100 and indent
            // size 20 needs 140.
            if (indentLabel)
            {
                var indentSize = primary.getIndentLabelSize();
                for (var index = 0; index < primary.size(); ++index)
                {
                    var header = primary.get(index);
                    var element = header.GetEffectiveElement();
                    widths[0] = Math.max(widths[0], source.GetLeadingBorder(element));
                    offsets[0] = Math.max(offsets[0], source.GetElementPadding(element));
                    spans[0] = Math.max(spans[0], source.GetHeaderSpan(header) + index * indentSize);
                }

                // With one primary slot this is the gap after the whole primary block.
                margins[1] = source.GetMaxGap();
            }
            else if (primary.size() == 1)
            {
                var header = primary.get(0);
                var element = header.GetEffectiveElement();
                widths[0] = Math.max(widths[0], source.GetLeadingBorder(element));
                offsets[0] = Math.max(offsets[0], source.GetElementPadding(element));
                spans[0] = source.GetHeaderSpan(header);
                margins[1] = source.GetMaxGap();
            }
            else
            {
                // Slot i holds the field element of header i+1 and gets a leading gap after it;
                // the gap after the last primary slot is then replaced by the max gap, so the
                // primary block ends with it.
                for (var index = 0; index < primaryCount; ++index)
                {
                    var fieldElement = primary.get(index + 1).getFieldElement();
                    widths[index] = Math.max(widths[index], source.GetLeadingBorder(fieldElement));
                    offsets[index] = Math.max(offsets[index], source.GetElementPadding(fieldElement));
                    spans[index] = source.GetElementExtent(fieldElement) + doubleMargin;
                    margins[index + 1] = source.GetLeadingGap();
                }

                margins[primaryCount] = source.GetMaxGap();
            }

            // Each secondary header contributes summaryCount slots, one per summary part; the body
            // cells matched to that header decide how large each part must be.
            for (var column = 0; column < secondary.size(); ++column)
            {
                var header = secondary.get(column);
                for (var part = 0; part < summaryCount; ++part)
                {
                    var leading = 0;
                    var padding = 0;
                    // With one part the header's own span is the floor; with several parts the
                    // header covers the whole block, so each part starts from 0.
                    var extent = summaryCount != 1 ? 0 : source.GetHeaderSpan(header);
                    // Without summary fields no cell is examined and the slot keeps only the
                    // header-derived values.
                    if (body.getSummaryFieldsCount() > 0)
                    {
                        for (var cellIndex = 0; cellIndex < body.getCellCount(); ++cellIndex)
                        {
                            var cell = body.getCell(cellIndex);
                            // Cells are matched to the header by reference, through the source's
                            // notion of a cell's column.
                            if (source.GetCellColumn(cell) == header)
                            {
                                var fieldElement = cell.getFieldElement(part);
                                leading = Math.max(leading, source.GetLeadingBorder(fieldElement));
                                padding = Math.max(padding, source.GetElementPadding(fieldElement));
                                extent = Math.max(extent, source.GetCellExtent(cell, part));
                                // With one part every field element of the cell shares the slot,
                                // so fields after the first count too; GetCellExtent adds no
                                // margins for an index of 1 or more when summaryCount is 1.
                                if (summaryCount == 1)
                                    for (var field = 1; field < cell.getFieldElementCount(); ++field)
                                        extent = Math.max(extent, source.GetCellExtent(cell, field));
                            }
                        }
                    }

                    // The last secondary header's text is left out of the border values below;
                    // only its field element is considered.
                    Text text = null;
                    if (column != secondary.size() - 1)
                        text = header.getText();
                    var headerField = header.getFieldElement();
                    var border = 0;
                    // The first part raises leading to the header's leading border; the last part
                    // puts the header's trailing border, padding minus leading border, into
                    // border. With a single part both run, so border ends as the larger of the
                    // two.
                    if (part == 0)
                    {
                        if (text != null)
                            border = source.GetLeadingBorder(text);
                        if (headerField != null)
                            border = Math.max(border, source.GetLeadingBorder(headerField));
                        if (border > leading)
                            leading = border;
                    }

                    if (part == summaryCount - 1)
                    {
                        if (text != null)
                            border = Math.max(border, source.GetElementPadding(text) - source.GetLeadingBorder(text));
                        if (headerField != null)
                            border = Math.max(border, source.GetElementPadding(headerField) - source.GetLeadingBorder(headerField));
                    }

                    // Padding must cover leading plus the header border; for a middle part border
                    // is 0, so padding is only kept at least leading. Example: leading 2, header
                    // trailing border 3, cell padding 4 gives padding 5.
                    if (border + leading > padding)
                        padding = border + leading;
                    // With 2 primary slots, summaryCount 2 and 3 secondary headers (length 8),
                    // header 0 part 1 lands in slot 8-2+1 = 7 and header 2 part 0 in slot 2.
                    var slot = spans.Length - (column + 1) * summaryCount + part;
                    widths[slot] = leading;
                    offsets[slot] = padding;
                    spans[slot] = extent;
                    // Every header except 0 gets the pair gap right after its block; header 0's
                    // block is last, so the gap after it is the trail gap set below.
                    if (part == 0 && column > 0)
                        margins[slot + summaryCount] = source.GetPairGap();
                }
            }

            margins[spans.Length] = source.GetTrailGap();
            var layout = new LayoutArrays();
            LayoutArrays.SetWidths(layout, widths);
            LayoutArrays.SetOffsets(layout, offsets);
            LayoutArrays.SetSpans(layout, spans);
            LayoutArrays.SetMargins(layout, margins);
            return layout;
        }

        // Turns the slot arrays into absolute positions and extents along the axis. It places the
        // description section and primary headers over the primary slots, then walks secondary
        // headers from last to first, which is slot order, placing each header, its field element
        // and its body cells. A non-zero shift moves every element of the description section.
        // Finally the crosstab's extent is set from GetX() to past the last block's trailing gap.
        [LineNumberTable(new byte[]
        {
            159, 60, 66, 104, 104, 104, 104, 105, 105, 110, 142, 106, 106, 121, 137, 105,
            141, 100, 106, 49, 169, 170, 107, 107, 100, 106, 111, 113, 10, 233, 71, 107,
            106, 107, 114, 107, 101, 148, 109, 167, 114, 108, 202, 101, 106, 104, 102, 102,
            108, 99, 105, 105, 105, 147, 107, 113, 139, 101, 109, 141, 106, 113, 249, 36,
            236, 95, 100, 133, 116, 108, 100, 106, 53, 169, 109, 103, 135, 109, 172, 106,
            107, 113, 107, 118, 106, 101, 135, 136, 101, 113, 150, 101, 211, 114, 108, 112,
            100, 107, 100, 114, 140, 102, 143, 112, 103, 103, 109, 101, 136, 105, 200, 116,
            110, 102, 232, 43, 236, 88, 244, 34, 236, 97, 115, 240, 159, 188, 236, 160,
            71, 120
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLayout([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ICrossTabLayoutSource source,
            [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] LayoutArrays layout, int shift)
        {
            var widths = LayoutArrays.GetWidths(layout);
            var offsets = LayoutArrays.GetOffsets(layout);
            var spans = LayoutArrays.GetSpans(layout);
            var margins = LayoutArrays.GetMargins(layout);
            var primary = source.GetPrimaryHeaders();
            var secondary = source.GetSecondaryHeaders();
            CrossTabBody body = this.crossTab.getBody();
            CrossTabDescriptionSection descriptionSection = this.crossTab.getDescriptionSection();
            var primaryIndent = primary.getIndentLabel();
            var secondaryIndent = secondary.getIndentLabel();
            // Recomputed with the same rule as ComputeLayout so the slot indices agree with the
            // arrays.
            var primaryCount = !primaryIndent ? Math.max(1, primary.size() - 1) : 1;
            var summaryCount = source.GetSummaryCount();
            var margin = source.GetCellMarginX();
            // Layout starts after the label gap.
            var position = source.GetX() + margins[0];
            var descriptionExtent = 0;
            // Sums the primary slots and the gap after each; subtracting the max gap after the
            // block leaves the area shared by the description section and header 0. Example: spans
            // [80, 90], margins 2, 1, 3 before the body: 80+1+90+3 = 174, remaining 171.
            for (var index = 0; index < primaryCount; ++index)
                descriptionExtent += spans[index] + margins[index + 1];
            var remaining = descriptionExtent - margins[primaryCount];
            source.SetComponentOffset(descriptionSection, position);
            source.SetComponentExtent(descriptionSection, remaining);
            // The shift goes to SetComponentPosition as a delta for each description element; only
            // propertyChange can pass a non-zero shift.
            if (shift != 0)
            {
                var elements = descriptionSection.GetElementList();
                for (var index = 0; index < elements.size(); ++index)
                {
                    // Each entry of the description section's element list is cast to
                    // ReportComponent.
                    var component = (ReportComponent) elements.get(index);
                    source.SetComponentPosition(component, shift);
                }
            }

            // Header 0 covers the whole primary area; its text sits after one margin and slot 0's
            // leading border.
            var firstHeader = primary.get(0);
            var firstText = firstHeader.getText();
            source.SetHeaderPosition(firstHeader, position);
            source.SetComponentOffset(firstText, position + margin + widths[0]);
            source.SetHeaderExtent(firstHeader, remaining);
            // In indent mode header 0's text width is left as it is.
            if (!primaryIndent)
                source.SetComponentExtent(firstText, remaining - 2 * margin - offsets[0]);
            // The secondary area starts after the primary area and the max gap; bodyWidth, the
            // first secondary slot's leading border, is reused as the inset for every secondary
            // field element.
            var bodyPosition = position + remaining + margins[primaryCount];
            var bodyWidth = widths[primaryCount];
            // Header i uses slot i-1 for its field element. Unindented, position and remaining
            // advance past that slot and its gap, so the header's text covers the rest of the
            // primary area. Continuing the example with X 10: header 1 sits at 12 with extent 80,
            // remaining becomes 90 and its text starts at 93; header 2 sits at 93, remaining
            // becomes -3, so its text width is clamped to 0.
            for (var index = 1; index < primary.size(); ++index)
            {
                var header = primary.get(index);
                var fieldElement = header.getFieldElement();
                int leading;
                int padding;
                int extent;
                // Indent mode moves each header one indent size further in, cumulatively, and
                // shortens it by indent size times index; with span 140 and indent 20, header 2
                // starts 40 in with extent 100, and remaining is not reduced.
                if (primaryIndent)
                {
                    var indentLabelSize = primary.getIndentLabelSize();
                    position += indentLabelSize;
                    leading = widths[0];
                    padding = offsets[0];
                    extent = spans[0] - indentLabelSize * index;
                }
                else
                {
                    // Unindented, the field element's width is its slot minus both margins and the
                    // slot's padding.
                    leading = widths[index - 1];
                    padding = offsets[index - 1];
                    extent = spans[index - 1];
                    source.SetComponentExtent(fieldElement, extent - 2 * margin - padding);
                }

                source.SetHeaderPosition(header, position);
                source.SetComponentOffset(fieldElement, position + margin + leading);
                source.SetHeaderExtent(header, extent);
                if (!primaryIndent)
                {
                    remaining -= extent + margins[index];
                    position += extent + margins[index];
                }

                var text = header.getText();
                source.SetComponentOffset(text, position + margin + leading);
                source.SetComponentExtent(text, Math.max(0, remaining - 2 * margin - padding));
            }

            // previousExtent carries the unindented field extent of the headers already placed
            // plus their trailing gaps, while cellPosition walks the secondary area.
            var previousExtent = 0;
            var cellPosition = bodyPosition;
            // Counting down from the last header walks the slots in increasing order, so the last
            // header is placed first, next to the primary area.
            for (var index = secondary.size() - 1; index >= 0; --index)
            {
                var header = secondary.get(index);
                var headerExtent = 0;
                for (var part = 0; part < summaryCount; ++part)
                    headerExtent += spans[spans.Length - index * summaryCount - part - 1];
                // firstSlot and lastSlot bound this header's block; trailing is the last slot's
                // padding beyond its leading border, kept free at the end of the header's text and
                // field element.
                var firstSlot = spans.Length - (index + 1) * summaryCount;
                var leading = widths[firstSlot];
                var padding = offsets[firstSlot];
                var lastSlot = spans.Length - index * summaryCount - 1;
                var trailing = offsets[lastSlot] - widths[lastSlot];
                var text = header.getText();
                source.SetHeaderPosition(header, cellPosition);
                source.SetComponentOffset(text, cellPosition + margin + leading);
                source.SetHeaderExtent(header, headerExtent);
                source.SetComponentExtent(text, headerExtent - 2 * margin - trailing - leading);
                var fieldElement = header.getFieldElement();
                int fieldExtent;
                // Unindented, bodyPosition never moves, so each field element starts at the
                // beginning of the secondary area and spans every block placed so far plus this
                // one; indented, it covers only this block. Example: blocks 100 and 120 with gap 2
                // give field extents 100 and 222 unindented.
                if (secondaryIndent)
                    fieldExtent = headerExtent;
                else
                    fieldExtent = previousExtent + headerExtent;
                // Headers without a field element skip this placement.
                if (fieldElement != null)
                {
                    source.SetComponentOffset(fieldElement, bodyPosition + margin + bodyWidth);
                    source.SetComponentExtent(fieldElement, fieldExtent - 2 * margin - trailing - bodyWidth);
                }

                if (secondaryIndent)
                    bodyPosition += headerExtent + margins[spans.Length - index * summaryCount];
                // Every cell matched to this header starts at the header's position.
                for (var cellIndex = 0; cellIndex < body.getCellCount(); ++cellIndex)
                {
                    var cell = body.getCell(cellIndex);
                    if (source.GetCellColumn(cell) == header)
                    {
                        // cellOffset is the current part's distance from the cell's start.
                        var cellOffset = 0;
                        source.SetCellPosition(cell, cellPosition);
                        var cellExtent = 0;
                        for (var part = 0; part < cell.getFieldElementCount(); ++part)
                        {
                            var cellField = cell.getFieldElement(part);
                            int fieldSize;
                            // With one part every field element fills the header minus both
                            // margins at one offset, keeping the first slot's leading border and
                            // padding. With several parts field k takes slot k, the first and last
                            // lose one margin each, and cellOffset advances by the field size.
                            // Example: spans 70, 60, 70, margin 4: sizes 66, 60, 66 at offsets 0,
                            // 66, 126, cell extent 200.
                            if (summaryCount == 1)
                            {
                                fieldSize = headerExtent - 2 * margin;
                            }
                            else
                            {
                                var slot = spans.Length - (index + 1) * summaryCount + part;
                                leading = widths[slot];
                                padding = offsets[slot];
                                cellExtent += fieldSize = spans[slot];
                                if (part == 0)
                                    fieldSize -= margin;
                                if (part + 1 == summaryCount)
                                    fieldSize -= margin;
                            }

                            source.SetComponentOffset(cellField, leading + cellPosition + cellOffset + margin);
                            source.SetComponentExtent(cellField, fieldSize - padding);
                            if (summaryCount > 1)
                                cellOffset += fieldSize;
                        }

                        // A multi-part cell's extent is the sum of the slots it visited; a
                        // single-part cell takes the header extent.
                        source.SetCellExtent(cell, summaryCount != 1 ? cellExtent : headerExtent);
                    }
                }

                // Both values step past this block's following gap, so the next header starts
                // beyond it.
                cellPosition += headerExtent + margins[spans.Length - index * summaryCount];
                previousExtent = fieldExtent + margins[spans.Length - index * summaryCount];
            }

            // The crosstab spans from its start to past the trail gap of the last block.
            source.SetComponentExtent(this.crossTab, cellPosition - source.GetX());
        }

        // Scales the spans of slots start to end-1 so that together they hold extent plus the
        // run's outer borders: the first slot's leading border and the last slot's padding beyond
        // its leading border. The target is at least 60 per slot, plus two margins when margins
        // are not split. Each span is multiplied by target/total and truncated, so the sum may
        // fall a few units short. Example: spans 100 and 100, extent 300, first leading 2, last
        // padding 4 and leading 2, margin 5: target 304, factor 1.52, spans 152 and 152.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 73, 161, 68, 104, 104, 104, 105, 105, 111, 168, 106, 106, 117, 26, 234,
            70, 100, 106, 42, 169, 183, 125, 107, 106, 50, 201, 133, 106, 117, 26, 234,
            69
        })]
        private void DistributeExtent([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ICrossTabLayoutSource source,
            [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] LayoutArrays layout, int start, int end,
            int extent, bool splitMargins)
        {
            var spans = LayoutArrays.GetSpans(layout);
            var widths = LayoutArrays.GetWidths(layout);
            var offsets = LayoutArrays.GetOffsets(layout);
            var margin = source.GetCellMarginX();
            // step is the number of slots per secondary block.
            var step = source.GetSummaryCount();
            // Only with three or more parts per block are the margins held by each block's first
            // and last slot taken out before scaling and put back after, so they keep their size;
            // the loop treats each step slots from start as one block.
            var adjustMargins = splitMargins && step >= 3;
            if (adjustMargins)
            {
                extent -= 2 * margin;
                for (var index = start; index < end; index += step)
                {
                    spans[index] -= margin;
                    spans[index + step - 1] -= margin;
                }
            }

            var total = 0;
            for (var index = start; index < end; ++index)
                total += spans[index];
            var required = extent + (widths[start] + offsets[end - 1] - widths[end - 1]);
            var target = Math.max(required, (end - start) * 60 + (!adjustMargins ? 2 * margin : 0));
            var factor = (double) target / total;
            for (var index = start; index < end; ++index)
                spans[index] = ByteCodeHelper.d2i(spans[index] * factor);
            if (!adjustMargins)
                return;
            for (var index = start; index < end; index += step)
            {
                spans[index] += margin;
                spans[index + step - 1] += margin;
            }
        }

        // Grows the slots that hold the element reported by the change, so they fit that element's
        // current extent. The requirement is the element's extent minus its padding, at least 60,
        // plus both margins. The element is looked up among the primary headers, then the
        // secondary headers, then the body cells; anything else throws IllegalStateException. The
        // crosstab itself and null leave the arrays unchanged.
        [LineNumberTable(new byte[]
        {
            159, 95, 130, 104, 104, 141, 130, 104, 104, 142, 191, 3, 106, 105, 105, 101,
            105, 107, 127, 15, 99, 113, 107, 178, 178, 194, 106, 105, 113, 105, 109, 107,
            105, 101, 149, 155, 136, 142, 149, 194, 107, 105, 108, 105, 108, 134, 141, 124,
            108, 162
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdjustForElement([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ICrossTabLayoutSource source,
            [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] LayoutArrays layout,
            [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] Element element)
        {
            var spans = LayoutArrays.GetSpans(layout);
            var offsets = LayoutArrays.GetOffsets(layout);
            if (element == this.crossTab || element == null)
                return;
            var primary = source.GetPrimaryHeaders();
            var secondary = source.GetSecondaryHeaders();
            CrossTabBody body = this.crossTab.getBody();
            // Example: extent 150, padding 6, margin 4 gives max(144, 60) + 8 = 152.
            var required = Math.max(source.GetElementExtent(element) - source.GetElementPadding(element), 60) + 2 * source.GetCellMarginX();
            var primaryIndex = primary.IndexOfElement(element);
            if (primaryIndex >= 0)
            {
                // Indented, the shared slot 0 must fit the element at its depth plus slot 0's
                // padding, and no less than all indentation levels plus both margins and 60.
                if (primary.getIndentLabel())
                {
                    var indentSize = primary.getIndentLabelSize();
                    spans[0] = Math.max(spans[0], Math.max(required + indentSize * primaryIndex + offsets[0], (primary.size() - 1) * indentSize +
                                                                                   2 * source.GetCellMarginX() + 60));
                }
                else
                {
                    var primaryCount = Math.max(1, primary.size() - 1);
                    // With primaryIndex as the header's place in the list, a type-36 element sets
                    // slot primaryIndex-1, the slot ApplyLayout gives that header's field element;
                    // any other element is spread over slots primaryIndex to primaryCount-1, the
                    // run that header's text covers.
                    if (element.getType() == 36)
                        spans[primaryIndex - 1] = required + offsets[primaryIndex - 1];
                    else
                        this.DistributeExtent(source, layout, primaryIndex, primaryCount, required, false);
                }
            }
            else
            {
                var secondaryIndex = secondary.IndexOfElement(element);
                if (secondaryIndex >= 0)
                {
                    var secondaryCount = Math.max(1, secondary.size() - 1);
                    var summaryCount = source.GetSummaryCount();
                    // slot is the first slot of the header's block.
                    var slot = spans.Length - (secondaryIndex + 1) * summaryCount;
                    // A type-36 element is spread over its own block when indented; unindented,
                    // from the first secondary slot through this block, matching the cumulative
                    // field extent ApplyLayout gives it.
                    if (element.getType() == 36)
                    {
                        if (secondary.getIndentLabel())
                            this.DistributeExtent(source, layout, slot, slot + summaryCount, required, true);
                        else
                            this.DistributeExtent(source, layout, spans.Length - (secondaryCount + 1) * summaryCount, slot + summaryCount, required, true);
                    }
                    else if (summaryCount == 1)
                        spans[slot] = required + offsets[slot];
                    else
                        this.DistributeExtent(source, layout, slot, slot + summaryCount, required, true);
                }
                else
                {
                    // For a body cell fieldIndex picks the part; with several parts the
                    // requirement becomes that part's GetCellExtent, whose margins already count
                    // only at the block ends.
                    var cellIndex = body.IndexOfElement(element);
                    if (cellIndex >= 0)
                    {
                        var cell = body.getCell(cellIndex);
                        var summaryCount = source.GetSummaryCount();
                        var fieldIndex = source.GetFieldIndex(cell, element);
                        if (summaryCount > 1)
                            required = source.GetCellExtent(cell, fieldIndex);
                        var slot = spans.Length - (secondary.IndexOfHeader(source.GetCellColumn(cell)) + 1) * summaryCount + fieldIndex;
                        spans[slot] = required + offsets[slot];
                    }
                    else
                        throw new IllegalStateException();
                }
            }
        }

        // Runs measure, grow for e and apply on the X axis, in that order, since AdjustForElement
        // edits the measured arrays and ApplyLayout reads the edited ones; each call measures
        // afresh.
        [LineNumberTable(new byte[] {159, 18, 98, 105, 130, 105, 105, 106, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutHorizontal([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] Element e, int shift)
        {
            if (!this.enabled)
                return;
            var source = new HorizontalLayoutSource(this);
            var layout = this.ComputeLayout(source);
            this.AdjustForElement(source, layout, e);
            this.ApplyLayout(source, layout, shift);
        }

        // Outer width used by every horizontal measurement: the width plus GetBorderBottom and
        // GetBorderTopBottom, the same pair HorizontalLayoutSource.GetElementPadding adds.
        [LineNumberTable(589)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetOuterWidth(Element e)
        {
            return e.getWidth() + BorderMetrics.GetBorderBottom(e) + BorderMetrics.GetBorderTopBottom(e);
        }

        // Runs measure, grow for e and apply on the Y axis, in the same order as LayoutHorizontal.
        [LineNumberTable(new byte[] {159, 12, 66, 105, 130, 105, 105, 106, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutVertical([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] Element e, int shift)
        {
            if (!this.enabled)
                return;
            var source = new VerticalLayoutSource(this);
            var layout = this.ComputeLayout(source);
            this.AdjustForElement(source, layout, e);
            this.ApplyLayout(source, layout, shift);
        }

        // Outer height used by every vertical measurement: the height plus GetBorderTop and
        // GetBorderLeftRight, the same pair VerticalLayoutSource.GetElementPadding adds.
        [LineNumberTable(600)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetOuterHeight(Element e)
        {
            return e.getHeight() + BorderMetrics.GetBorderTop(e) + BorderMetrics.GetBorderLeftRight(e);
        }

        // Only stores the crosstab; the resizer starts disabled.
        [LineNumberTable(new byte[] {159, 134, 98, 105, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CrossTabResizer([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] CrossTab ct)
        {
            this.crossTab = ct;
        }

        // Maps a changed property to a relayout of one axis: x position, width and left or right
        // border redo X; y position, height and top or bottom border redo Y. Other names are
        // ignored, as is every event while disabled. The event source is handed on so its slots
        // are grown to fit.
        [LineNumberTable(new byte[]
        {
            159, 9, 130, 105, 130, 109, 104, 169, 116, 155, 131, 107, 130, 169, 116, 155,
            131, 107, 130, 137, 107, 130, 137, 107, 130, 113, 107, 130, 113, 107, 130
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void propertyChange([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] PropertyChangeEvent evt)
        {
            if (!this.enabled)
                return;
            // The cast requires every event source to be an Element.
            var source = (Element) evt.getSource();
            var propertyName = evt.getPropertyName();
            if (propertyName == "x_position")
            {
                // Only when the source's runtime type is exactly CrossTab is the move turned into
                // a shift, new position minus old, with the old value read as a java.lang.Integer.
                // Example: X from 100 to 130 passes 30 to SetComponentPosition for each
                // description element, while AdjustForElement ignores the crosstab itself.
                var shift = source.GetType() != typeof(CrossTab) ? 0
                    : source.getX() - ((Integer) evt.getOldValue()).intValue();
                this.LayoutHorizontal(source, shift);
            }
            else if (propertyName == "y_position")
            {
                var shift = source.GetType() != typeof(CrossTab) ? 0
                    : source.getY() - ((Integer) evt.getOldValue()).intValue();
                this.LayoutVertical(source, shift);
            }
            else if (propertyName == "width")
                this.LayoutHorizontal(source, 0);
            else if (propertyName == "height")
                this.LayoutVertical(source, 0);
            else if (propertyName == "left border" || propertyName == "right border")
                this.LayoutHorizontal(source, 0);
            else
            {
                // Top and bottom borders redo Y; any other property returns without a layout.
                if (!(propertyName == "top border") && !(propertyName == "bottom border"))
                    return;
                this.LayoutVertical(source, 0);
            }
        }

        // Gives the layout sources access to the crosstab field.
        [LineNumberTable(19)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static CrossTab GetCrossTab(CrossTabResizer resizer)
        {
            return resizer.crossTab;
        }

        // Lets HorizontalLayoutSource reach GetOuterWidth.
        [LineNumberTable(19)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MeasureWidth(Element e)
        {
            return CrossTabResizer.GetOuterWidth(e);
        }

        // Lets VerticalLayoutSource reach GetOuterHeight.
        [LineNumberTable(19)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MeasureHeight(Element e)
        {
            return CrossTabResizer.GetOuterHeight(e);
        }

        // Hands .NET serialization to IKVM's Serialization.writeObject.
        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => Serialization.writeObject(
            this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        // Deserialization constructor; the state is restored by Serialization.readObject.
        [HideFromJava]
        protected CrossTabResizer(SerializationInfo info, StreamingContext context) => Serialization.readObject(
            this, info);

        // Binds the shared layout to the X axis: rows are the primary headers and columns the
        // secondary ones, positions are X coordinates, extents are widths, and the horizontal cell
        // margins apply.
        [InnerClass(null, Modifiers.Private)]
        internal class HorizontalLayoutSource : Object, ICrossTabLayoutSource
        {
            /// <summary>
            /// The resizer whose crosstab every member reads; set once in the constructor.
            /// </summary>
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal CrossTabResizer owner;

            [LineNumberTable(811)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal HorizontalLayoutSource(CrossTabResizer owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Cells split into summary parts along X only when the options say summaries run
            /// horizontally, and then into at least one part even with no summary fields;
            /// VerticalLayoutSource returns the opposite, so at most one axis has more than one
            /// part.
            /// </summary>
            [LineNumberTable(963)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetSummaryCount()
            {
                return !CrossTabResizer.GetCrossTab(this.owner).getOptions().getSummaryHorizontal()
                    ? 1
                    : Math.max(1, CrossTabResizer.GetCrossTab(this.owner).getBody().getSummaryFieldsCount());
            }

            [LineNumberTable(818)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual CrossTabHeaderList GetPrimaryHeaders()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getRows();
            }

            [LineNumberTable(826)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual CrossTabHeaderList GetSecondaryHeaders()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getColumns();
            }

            [LineNumberTable(834)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetX()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getX();
            }

            [LineNumberTable(842)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetCellMarginX()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsX();
            }

            /// <summary>
            /// The same two border values GetOuterWidth adds, so an element's extent minus its
            /// padding is its plain width.
            /// </summary>
            [LineNumberTable(850)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetElementPadding(Element element)
            {
                return BorderMetrics.GetBorderBottom(element) + BorderMetrics.GetBorderTopBottom(element);
            }

            /// <summary>
            /// The header's effective element's outer width plus a cell margin on each side.
            /// </summary>
            [LineNumberTable(858)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetHeaderSpan(CrossTabHeader cth)
            {
                return CrossTabResizer.MeasureWidth(cth.GetEffectiveElement()) + 2 * CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsX();
            }

            /// <summary>
            /// Only GetBorderBottom counts as leading on this axis; the rest of the padding is
            /// treated as trailing.
            /// </summary>
            [LineNumberTable(866)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetLeadingBorder(Element element)
            {
                return BorderMetrics.GetBorderBottom(element);
            }

            /// <summary>
            /// At least 60 per field, plus a margin when the field is the first part and another
            /// when it is the last; outer width 40 and margin 5 with one part gives 60+5+5 = 70,
            /// while the middle of three parts gives 60.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {158, 180, 130, 119, 110, 106, 100, 133, 108, 133})]
            public virtual int GetCellExtent(CrossTabBodyCell ctbc, int index)
            {
                var cellMarginsX = CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsX();
                var fieldWidth = CrossTabResizer.MeasureWidth(ctbc.getFieldElement(index));
                var extent = Math.max(fieldWidth, 60);
                if (index == 0)
                    extent += cellMarginsX;
                if (this.GetSummaryCount() == index + 1)
                    extent += cellMarginsX;
                return extent;
            }

            [LineNumberTable(891)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetElementExtent(Element element)
            {
                return CrossTabResizer.MeasureWidth(element);
            }

            /// <summary>
            /// ApplyLayout passes its shift here, handed to ReportHelpers.MoveHorizontal, whereas
            /// SetComponentOffset sets the absolute X.
            /// </summary>
            [LineNumberTable(new byte[] {158, 174, 162, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetComponentPosition(ReportComponent rc, int value)
            {
                ReportHelpers.MoveHorizontal(rc, value);
            }

            [LineNumberTable(new byte[] {158, 172, 162, 104})]
            public virtual void SetComponentOffset(ReportComponent rc, int value)
            {
                rc.XPosition = value;
            }

            [LineNumberTable(new byte[] {158, 170, 162, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetHeaderPosition(CrossTabHeader cth, int value)
            {
                cth.setX(value);
            }

            [LineNumberTable(new byte[] {158, 168, 162, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetCellPosition(CrossTabBodyCell ctbc, int value)
            {
                ctbc.setX(value);
            }

            /// <summary>
            /// Negative widths from the subtractions in ApplyLayout are clamped to 0; header and
            /// cell extents are passed on without clamping.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {158, 166, 162, 110})]
            public virtual void SetComponentExtent(ReportComponent rc, int value)
            {
                rc.width = Math.max(0, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {158, 164, 162, 106})]
            public virtual void SetHeaderExtent(CrossTabHeader cth, int value)
            {
                cth.setWidth(value);
            }

            [LineNumberTable(new byte[] {158, 162, 162, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetCellExtent(CrossTabBodyCell ctbc, int value)
            {
                ctbc.setWidth(value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(955)]
            public virtual CrossTabHeader GetCellColumn(CrossTabBodyCell ctbc)
            {
                return ctbc.getColumn();
            }

            /// <summary>
            /// Only when summaries run horizontally can a cell have several parts on this axis, so
            /// only then is the element searched among the cell's field elements, throwing
            /// IllegalStateException if absent; otherwise the part is 0.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                158, 156, 162, 120, 104, 103, 107, 3, 231, 69,
                140
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetFieldIndex(
                [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] CrossTabBodyCell ctbc,
                [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] Element element)
            {
                if (CrossTabResizer.GetCrossTab(this.owner).getOptions().getSummaryHorizontal())
                {
                    var fieldElementCount = ctbc.getFieldElementCount();
                    for (var index = 0; index < fieldElementCount; ++index)
                    {
                        if (ctbc.getFieldElement(index) == element)
                            return index;
                    }

                    throw new IllegalStateException();
                }

                return 0;
            }

            /// <summary>
            /// Each gap getter returns one grid line width of the crosstab or the larger of two.
            /// ComputeLayout puts the label gap before slot 0, the leading gap after each
            /// unindented primary slot, the max gap after the primary block, the pair gap after
            /// each secondary block except header 0's, and the trail gap at the end.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(989)]
            public virtual int GetLabelGap()
            {
                return CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(4);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(997)]
            public virtual int GetLeadingGap()
            {
                return CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(0);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1005)]
            public virtual int GetMaxGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(5), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(10));
            }

            [LineNumberTable(1013)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetPairGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(12), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(6));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1021)]
            public virtual int GetTrailGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(15), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(11));
            }
        }

        // Holds the four per-slot arrays one measurement produces; AdjustForElement and
        // DistributeExtent change spans in place before ApplyLayout reads all four.
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class LayoutArrays : Object
        {
            /// <summary>
            /// Largest leading border per slot; ApplyLayout insets fields and text by it.
            /// </summary>
            private int[] widths;
            /// <summary>
            /// Largest padding per slot, leading plus trailing border, subtracted from field
            /// extents.
            /// </summary>
            private int[] offsets;
            /// <summary>
            /// Extent per slot including cell margins; the only array the adjust step rewrites.
            /// </summary>
            private int[] spans;
            /// <summary>
            /// Gaps around the slots, one entry longer: entry i precedes slot i and the last
            /// follows the last slot.
            /// </summary>
            private int[] margins;

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] GetSpans(LayoutArrays layout)
            {
                return layout.spans;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] SetWidths(LayoutArrays layout, int[] values)
            {
                layout.widths = values;
                return values;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] GetOffsets(LayoutArrays layout)
            {
                return layout.offsets;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] SetOffsets(LayoutArrays layout, int[] values)
            {
                layout.offsets = values;
                return values;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] GetWidths(LayoutArrays layout)
            {
                return layout.widths;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] SetSpans(LayoutArrays layout, int[] values)
            {
                layout.spans = values;
                return values;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] GetMargins(LayoutArrays layout)
            {
                return layout.margins;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(606)]
            internal static int[] SetMargins(LayoutArrays layout, int[] values)
            {
                layout.margins = values;
                return values;
            }

            [LineNumberTable(606)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal LayoutArrays()
            {
            }
        }

        // Binds the shared layout to the Y axis: columns become primary headers and rows
        // secondary, positions are Y, extents are heights and the vertical cell margins apply, so
        // GetX returns the crosstab's Y.
        [InnerClass(null, Modifiers.Private)]
        internal class VerticalLayoutSource : Object, ICrossTabLayoutSource
        {
            /// <summary>
            /// The resizer whose crosstab every member reads; set once in the constructor.
            /// </summary>
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal CrossTabResizer owner;

            [LineNumberTable(1028)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal VerticalLayoutSource(CrossTabResizer owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Splits cells along Y only when summaries do not run horizontally, again with at
            /// least one part.
            /// </summary>
            [LineNumberTable(1180)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetSummaryCount()
            {
                return !CrossTabResizer.GetCrossTab(this.owner).getOptions().getSummaryHorizontal()
                    ? Math.max(1, CrossTabResizer.GetCrossTab(this.owner).getBody().getSummaryFieldsCount())
                    : 1;
            }

            [LineNumberTable(1035)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual CrossTabHeaderList GetPrimaryHeaders()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getColumns();
            }

            [LineNumberTable(1043)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual CrossTabHeaderList GetSecondaryHeaders()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getRows();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1051)]
            public virtual int GetX()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getY();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1059)]
            public virtual int GetCellMarginX()
            {
                return CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsY();
            }

            /// <summary>
            /// The same two border values GetOuterHeight adds, so extent minus padding is the plain
            /// height.
            /// </summary>
            [LineNumberTable(1067)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetElementPadding(Element element)
            {
                return BorderMetrics.GetBorderTop(element) + BorderMetrics.GetBorderLeftRight(element);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1075)]
            public virtual int GetHeaderSpan(CrossTabHeader cth)
            {
                return CrossTabResizer.MeasureHeight(cth.GetEffectiveElement()) + 2 * CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsY();
            }

            /// <summary>
            /// Only GetBorderTop counts as leading on this axis.
            /// </summary>
            [LineNumberTable(1083)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetLeadingBorder(Element element)
            {
                return BorderMetrics.GetBorderTop(element);
            }

            /// <summary>
            /// Same rule as the horizontal version with heights: at least 60, plus a margin at each
            /// end of the block.
            /// </summary>
            [LineNumberTable(new byte[] {158, 126, 162, 119, 110, 106, 100, 133, 108, 133})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetCellExtent(CrossTabBodyCell ctbc, int index)
            {
                var cellMarginsY = CrossTabResizer.GetCrossTab(this.owner).getOptions().getCellMarginsY();
                var fieldHeight = CrossTabResizer.MeasureHeight(ctbc.getFieldElement(index));
                var extent = Math.max(fieldHeight, 60);
                if (index == 0)
                    extent += cellMarginsY;
                if (this.GetSummaryCount() == index + 1)
                    extent += cellMarginsY;
                return extent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1108)]
            public virtual int GetElementExtent(Element element)
            {
                return CrossTabResizer.MeasureHeight(element);
            }

            /// <summary>
            /// Receives ApplyLayout's shift as a delta for ReportHelpers.MoveVertical.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {158, 119, 66, 106})]
            public virtual void SetComponentPosition(ReportComponent rc, int value)
            {
                ReportHelpers.MoveVertical(rc, value);
            }

            [LineNumberTable(new byte[] {158, 117, 66, 104})]
            public virtual void SetComponentOffset(ReportComponent rc, int value)
            {
                rc.YPosition = value;
            }

            [LineNumberTable(new byte[] {158, 115, 66, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetHeaderPosition(CrossTabHeader cth, int value)
            {
                cth.setY(value);
            }

            [LineNumberTable(new byte[] {158, 113, 66, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetCellPosition(CrossTabBodyCell ctbc, int value)
            {
                ctbc.setY(value);
            }

            /// <summary>
            /// Negative heights are clamped to 0.
            /// </summary>
            [LineNumberTable(new byte[] {158, 111, 66, 110})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetComponentExtent(ReportComponent rc, int value)
            {
                rc.Height = Math.max(0, value);
            }

            [LineNumberTable(new byte[] {158, 109, 66, 106})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetHeaderExtent(CrossTabHeader cth, int value)
            {
                cth.setHeight(value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {158, 107, 66, 106})]
            public virtual void SetCellExtent(CrossTabBodyCell ctbc, int value)
            {
                ctbc.setHeight(value);
            }

            [LineNumberTable(1172)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual CrossTabHeader GetCellRow(CrossTabBodyCell ctbc)
            {
                return ctbc.getRow();
            }

            /// <summary>
            /// The layout always asks for a cell's column; on this axis that is its row.
            /// </summary>
            CrossTabHeader ICrossTabLayoutSource.GetCellColumn(CrossTabBodyCell ctbc)
            {
                return this.GetCellRow(ctbc);
            }

            /// <summary>
            /// The mirror of the horizontal rule: the element is searched only when summaries do
            /// not run horizontally, throwing IllegalStateException if absent.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                158, 101, 66, 120, 131, 104, 103, 107, 3, 231,
                69
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetFieldIndex(
                [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] CrossTabBodyCell ctbc,
                [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] Element element)
            {
                if (CrossTabResizer.GetCrossTab(this.owner).getOptions().getSummaryHorizontal())
                    return 0;
                var fieldElementCount = ctbc.getFieldElementCount();
                for (var index = 0; index < fieldElementCount; ++index)
                {
                    if (ctbc.getFieldElement(index) == element)
                        return index;
                }

                throw new IllegalStateException();
            }

            /// <summary>
            /// Same gap roles as the horizontal source, read from different grid line widths.
            /// </summary>
            [LineNumberTable(1206)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetLabelGap()
            {
                return CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(8);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1214)]
            public virtual int GetLeadingGap()
            {
                return CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(7);
            }

            [LineNumberTable(1222)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int GetMaxGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(9), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(2));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1230)]
            public virtual int GetPairGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(13), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(1));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(1238)]
            public virtual int GetTrailGap()
            {
                return Math.max(CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(14), CrossTabResizer.GetCrossTab(this.owner).GetGridLineWidth(3));
            }
        }

        // Everything the axis-neutral layout needs: which header lists act as primary and
        // secondary, how to measure elements, headers and cells on the axis, the gaps between
        // slots, and setters for absolute offsets, deltas and extents.
        [InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Interface | Modifiers.Abstract)]
        internal interface ICrossTabLayoutSource
        {
            /// <summary>
            /// The secondary header a cell belongs to, compared with == to match cells to headers.
            /// </summary>
            [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
            CrossTabHeader GetCellColumn([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] CrossTabBodyCell ctbc);

            /// <summary>
            /// Extent needed by part i of a cell, with margins added only at the ends of the block.
            /// </summary>
            int GetCellExtent(CrossTabBodyCell ctbc, int i);

            int GetFieldIndex([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] CrossTabBodyCell ctbc, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] Element e);

            void SetHeaderPosition(CrossTabHeader cth, int i);

            /// <summary>
            /// Moves a component by a delta, unlike SetComponentOffset, which sets its absolute
            /// coordinate.
            /// </summary>
            void SetComponentPosition(ReportComponent rc, int i);

            void SetCellPosition(CrossTabBodyCell ctbc, int i);

            void SetHeaderExtent(CrossTabHeader cth, int i);

            void SetComponentOffset(ReportComponent rc, int i);

            void SetCellExtent(CrossTabBodyCell ctbc, int i);

            void SetComponentExtent(ReportComponent rc, int i);

            int GetHeaderSpan(CrossTabHeader cth);

            CrossTabHeaderList GetPrimaryHeaders();

            CrossTabHeaderList GetSecondaryHeaders();

            /// <summary>
            /// Start coordinate of the crosstab on the axis.
            /// </summary>
            int GetX();

            /// <summary>
            /// Cell margin on the axis, applied on both sides of a slot's content.
            /// </summary>
            int GetCellMarginX();

            /// <summary>
            /// Slots per secondary header, never below 1 in either implementation.
            /// </summary>
            int GetSummaryCount();

            int GetElementPadding(Element e);

            int GetLabelGap();

            int GetLeadingGap();

            int GetMaxGap();

            int GetPairGap();

            int GetTrailGap();

            int GetLeadingBorder(Element e);

            int GetElementExtent(Element e);
        }
    }
}
