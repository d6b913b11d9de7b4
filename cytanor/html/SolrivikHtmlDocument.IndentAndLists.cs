/*
 * Implements three edits on the HTML element tree of this document: inserting parsed HTML before
 * an element, raising or lowering indentation over a range, and turning list status on or off over
 * a range. Each takes the write lock, changes elements while collecting undoable changes, releases
 * the lock, and only then fires document and undoable-edit events. changeIndent and
 * changeListStatus gather their element changes in EventList objects. Those changes are folded
 * into one ExtendedDocuementEvent compound edit, so a single undo reverts the whole operation.
 * Both range operations refuse a range crossing a table unless allowTableEdit is set.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using Component = java.awt.Component;
using CSS = cytanor.html.css.CSS;
using HTML = cytanor.html.css.HTML;
using HTMLDocument = javax.swing.text.html.HTMLDocument;
using Element = javax.swing.text.Element;
using Exception = java.lang.Exception;

namespace cytanor.html
{
    public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument, Document
    {
        [ThrowsAttribute(new string[] { "javax.swing.text.BadLocationException", "java.io.IOException" })]
        public override void insertBeforeStart(Element elem, string htmlText) {
            if (Logger.doesLog(4)) {
                Logger.debug("SolrivikHtmlDocument:insertBeforeStart");
            }
            // Records whether this call took the write lock, so the finally block releases only a
            // lock it acquired. A thread that is already the writer proceeds without locking
            // again.
            bool locked = false;
            Element parent = elem.getParentElement();
            AbstractDocument.DefaultDocumentEvent documentEvent = null;
            try {
                int startOffset;
                if (getCurrentWriter() != Thread.currentThread()) {
                    writeLock();
                    locked = true;
                }

                startOffset = elem.getStartOffset();
                // The parsed fragment is placed under elem's parent at elem's start offset. The
                // returned event describes the inserted elements and is reused for both
                // notifications below.
                documentEvent = parseLight(new StringReader(htmlText), startOffset, parent, elem, true, true, null, null);
            }

            catch (Exception exception) {
                // A parse failure is logged and swallowed. Because parseLight is the last
                // statement of the try, documentEvent then stays null and no events are fired.
                if (Logger.doesLog(1)) {
                    Logger.error(exception);
                }
            }

            finally {
                if (locked) {
                    writeUnlock();
                }
            }

            // Listeners are notified only after the finally block has released the lock.
            if (documentEvent != null) {
                fireInsertUpdate(documentEvent);
                UndoableEditEvent undoableEditEvent = new UndoableEditEvent(this,
                    documentEvent);
                fireUndoableEditUpdate(undoableEditEvent);
            }
        }

        /// <summary>
        /// Walks the paragraphs from offset to offset+length. Increasing nests each list item into
        /// a new or shared sub-list; decreasing moves a nested item out one level or unwraps an
        /// enclosing blockquote. For any other paragraph the left margin is changed by step.
        /// </summary>
        public virtual void changeIndent(int step, int offset, int length, bool increase)
        {
            int position = offset;
            // A zero or negative length still covers one character, so the paragraph at the caret
            // is handled. For example, offset 10 and length 0 give end 11, clamped to the model
            // length.
            int end = Math.min(offset + ((length <= 0) ? 1 : length), this.getModelLength());
            BoxElement listBox = null;
            Element listContainer = null;
            // An increase always counts as a change. A decrease sets changed only when something
            // actually moves or a margin shrinks; otherwise the collected edits are rolled back at
            // the end instead of being fired.
            bool changed = increase;
            // Gives the look-and-feel error feedback, such as a beep, and leaves the document
            // untouched.
            if (!allowTableEdit && ElementUtils.crossesTable(offset, end, getDefaultRootElement()))
            {
                UIManager.getLookAndFeel().provideErrorFeedback(null);
                return;
            }

            EventList eventList = new EventList();
            try
            {
                writeLock();
                while (position < end)
                {
                    Element paragraphElement = getParagraphElement(position);
                    // An implied paragraph is wrapped into a real block first so it can be nested
                    // or take a margin. If wrapping fails, the error is logged and the loop
                    // continues with the implied element.
                    if (paragraphElement.getAttributes().getAttribute(StyleConstants.NameAttribute) ==
                        HTML.Tag.IMPLIED)
                    {
                        try
                        {
                            paragraphElement = wrapImpliedElement(position, eventList);
                        }

                        catch (BadLocationException ex)
                        {
                            Logger.error("Exception: " + ((Throwable)ex).getMessage());
                        }
                    }

                    Element listItem = ElementUtils.findListItemParent(paragraphElement);
                    if (listItem != null)
                    {
                        if (increase)
                        {
                            // listBox and listContainer remember the sub-list built for the
                            // previous item. Consecutive selected items from the same container
                            // then join one sub-list instead of each getting its own.
                            Element container = ElementUtils.findListContainer(paragraphElement);
                            if (listBox == null || container != listContainer)
                            {
                                // The sub-list copies the tag of the list that holds the item; if
                                // that block is neither UL nor OL, it defaults to UL.
                                Element list = ElementUtils.findNextHigherBlock(listItem);
                                object tag = list.getAttributes().getAttribute(StyleConstants.NameAttribute);
                                if (tag != HTML.Tag.UL && tag != HTML.Tag.OL)
                                    tag = HTML.Tag.UL;
                                BranchElement branchElement = (BranchElement)listItem.getParentElement();
                                // The item is copied into the new branch at index 0, and the new
                                // branch replaces the original item. The sub-list therefore stands
                                // where the item was.
                                listBox = createBranchElement(branchElement, (HTML.Tag)tag);
                                checkDefaultStyle(listBox);
                                Element[] addedElements = new Element[1] {
                                    listBox
                                };
                                Element[] removedElements = new Element[1] {listItem};
                                createCopy(branchElement, listBox, listItem.getStartOffset(),
                                    listItem.getEndOffset(), 0);
                                replaceElements(removedElements, addedElements, eventList);
                                fillAttributes(listBox);
                                // Continuing from the copied item makes position advance past it
                                // rather than past the removed original.
                                paragraphElement = listBox.getElement(0);
                            }

                            else
                            {
                                // Appends a copy of the item after the children already in listBox
                                // and then deletes the original. For example, with two items
                                // already nested, the copy lands at index 2.
                                BranchElement branchElement = (BranchElement)listItem.getParentElement();
                                int childCount = listBox.getElementCount();
                                createCopy(branchElement, listBox, listItem.getStartOffset(),
                                    listItem.getEndOffset(), childCount);
                                Element[] elements = new Element[0];
                                replaceElements(new Element[1] {listItem}, elements, eventList);
                                Element copiedItem = listBox.getElement(childCount);
                                fillAttributes(listBox);
                                paragraphElement = copiedItem;
                            }

                            // Updated only on increase, so the next item is compared with the
                            // container of this one.
                            listContainer = container;
                        }

                        else

                        {
                            // Outdenting needs the item's list and the block above it to both be
                            // UL or OL, that is, a nested list. An item in a top-level list is
                            // skipped unchanged.
                            Element list = ElementUtils.findNextHigherBlock(listItem);
                            Element outerList = ElementUtils.findNextHigherBlock(list);
                            object listTag = list.getAttributes().getAttribute(StyleConstants.NameAttribute);
                            object outerTag = outerList.getAttributes().getAttribute(StyleConstants.NameAttribute);
                            if ((listTag == HTML.Tag.UL || listTag == HTML.Tag.OL) &&
                                (outerTag == HTML.Tag.UL || outerTag == HTML.Tag.OL))
                            {
                                int itemIndex = ElementUtils.getChildIndex(list, listItem);
                                int listIndex = ElementUtils.getChildIndex(outerList, list);
                                // An item in the middle of its list is first split off, so it
                                // becomes the first item of a second list. The split replaces
                                // elements, so the item, the list and both indices are looked up
                                // again. For example, with five items and itemIndex 2, the item
                                // ends up at index 0 of a list at listIndex+1.
                                if (itemIndex > 0 && itemIndex < list.getElementCount() - 1)
                                {
                                    splitElement(list, listItem.getStartOffset(), null, eventList,
                                        false, true);
                                    listItem = ElementUtils.findListItemParent(
                                        ElementUtils.getLeafAt(outerList, listItem.getStartOffset()));
                                    list = ElementUtils.findNextHigherBlock(listItem);
                                    itemIndex = ElementUtils.getChildIndex(list, listItem);
                                    listIndex = ElementUtils.getChildIndex(outerList, list);
                                }

                                // The first item's copy goes in front of its list at listIndex;
                                // any other item lands behind it at listIndex+1. After the split
                                // above, such an item is always the last one.
                                bool firstItem = itemIndex == 0;
                                createCopy(list, outerList, listItem.getStartOffset(), listItem.getEndOffset(),
                                    listIndex + (firstItem ? 0 : 1));
                                Element[] addedElements =
                                    new Element[1] {outerList.getElement(listIndex + (firstItem ? 0 : 1))};
                                Element[] removedElements = new Element[0];
                                // With only one item, itemIndex is 0, so firstItem holds and the
                                // emptied list now sits at listIndex+1 behind the inserted copy.
                                // That list is removed and reported as removed in the outer event.
                                if (list.getElementCount() <= 1)
                                {
                                    ((BranchElement)outerList).replace(listIndex + (firstItem ? 1 : -1), 1, removedElements);
                                    removedElements = new Element[1] {list};
                                }

                                else
                                {
                                    ((BranchElement)list).replace(itemIndex, 1, removedElements);
                                    // Otherwise only the item leaves the list, and that removal is
                                    // recorded against the inner list.
                                    eventList.getEventFor(list, itemIndex, new Element[1] {listItem}, removedElements);
                                }

                                changed = true;
                                // Records the inserted copy, plus the removed list when it was
                                // emptied, against the outer list.
                                eventList.getEventFor(outerList, listIndex + (firstItem ? 0 : 1), removedElements,
                                    addedElements);
                                fillAttributes(addedElements[0]);
                                paragraphElement = addedElements[0];
                            }
                        }

                        // List items skip the blockquote and margin handling and resume after the
                        // element just processed.
                        position = paragraphElement.getEndOffset();
                        continue;
                    }

                    // A non-list paragraph ends grouping, so a later list item in the selection
                    // starts a fresh sub-list.
                    listBox = null;
                    Element blockquote = null;
                    if (!increase)
                    {
                        // Only a decrease looks for the nearest enclosing blockquote, including
                        // the paragraph itself.
                        Element element = paragraphElement;
                        while (element != null &&
                            element.getAttributes().getAttribute(StyleConstants.NameAttribute) !=
                            HTML.Tag.BLOCKQUOTE)
                        {
                            element = element.getParentElement();
                        }
                        blockquote = element;
                    }

                    if (blockquote != null)
                    {
                        BranchElement branchElement = (BranchElement)blockquote.getParentElement();
                        int childIndex = ElementUtils.getChildIndex(branchElement, blockquote);
                        if (childIndex >= 0)
                        {
                            // When the blockquote is its parent's only child, its children are
                            // copied in after it and the blockquote is dropped. The event reports
                            // the blockquote as replaced by those elementCount children. Otherwise
                            // moveElementTo is given the configured default block.
                            if (((Element)branchElement).getElementCount() == 1)
                            {
                                int elementCount = blockquote.getElementCount();
                                createCopy(blockquote, branchElement, blockquote.getStartOffset(), blockquote.getEndOffset(),
                                    childIndex + 1);
                                branchElement.replace(childIndex, 1, new Element[0]);
                                Element[] children = ElementUtils.getChildren(branchElement, childIndex, elementCount);
                                eventList.getEventFor(branchElement, childIndex, new Element[1] {blockquote},
                                    children);
                            }

                            else
                                moveElementTo(blockquote, configuration.getDefaultBlock(), branchElement,
                                    childIndex, true, eventList, true);

                            // Jumping past the former blockquote handles every paragraph inside it
                            // with this one change.
                            position = getUpperContentBoundary(blockquote.getEndOffset(), branchElement);
                            changed = true;
                            continue;
                        }
                    }

                    LengthUnit marginLeft = (LengthUnit)StyleResolver.getAttributeValue(paragraphElement, AttributeFinder.MARGIN_LEFT);
                    // A missing margin, or a length of type -1, counts as 0.
                    int margin = marginLeft == null || marginLeft.getType() == -1 ? 0 : (int)marginLeft.getValue();
                    SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
                    // With step 20: a margin of 30 decreased becomes 10, and a margin of 10
                    // decreased becomes -10, clamped to 0. A decrease on a margin of 0 changes
                    // nothing and leaves changed untouched.
                    if (margin > 0 || increase)
                    {
                        margin += increase ? step : -step;
                        margin = margin <= 0 ? 0 : margin;
                        CSS.setMarginLeft(simpleAttributeSet, margin);
                        MutableAttributeSet mutableAttributeSet = (MutableAttributeSet)paragraphElement.getAttributes();
                        // The attribute edit is registered in the event list before the new margin
                        // is merged into the paragraph's own attribute set.
                        eventList.addEvent(new HtmlAttributeUndoableEdit(this, paragraphElement,
                            simpleAttributeSet, false));
                        mutableAttributeSet.addAttributes(simpleAttributeSet);
                        ElementUtils.clearTemp(mutableAttributeSet);
                        fillAttributes(paragraphElement);
                        changed = true;
                    }

                    // Moves on to the content boundary after this paragraph.
                    position = getUpperContentBoundary(position, paragraphElement);
                }
            }

            catch (BadLocationException ex)
            {
                // A location error stops the loop and is logged. The lock is still released, and
                // edits collected so far are still fired or rolled back below.
                if (Logger.doesLog(1))
                {
                    Logger.error(ex);
                }
            }

            finally
            {
                writeUnlock();
            }

            // If no element or attribute change was collected, no event is fired at all.
            if (eventList.size() > 0)
            {
                // The reported range spans both the request and every collected edit. For example,
                // offset 10 and length 5 with edits covering 8 to 20 give start 8 and length
                // max(15, 20) - 8 = 12.
                int startOffset = Math.min(offset, eventList.getStartOffset());
                int changeEnd = length + offset;
                int endOffset = eventList.getEndOffset();
                int changeLength = Math.max(changeEnd, endOffset) - startOffset;
                ExtendedDocuementEvent documentEvent = new ExtendedDocuementEvent(this, offset, length, startOffset,
                    changeLength, DocumentEvent.EventType.CHANGE, this);
                eventList.fillEvent(documentEvent);
                ((CompoundEdit)documentEvent).end();
                if (changed)
                {
                    fireChangedUpdate(documentEvent);
                    fireUndoableEditUpdate(new UndoableEditEvent(this, documentEvent));
                }

                else

                {
                    // A decrease that changed nothing is undone under the write lock between
                    // lockEvents and unlockEvents, and no change or undo event is fired.
                    lockEvents();
                    try
                    {
                        writeLock();
                        documentEvent.undo();
                    }

                    finally
                    {
                        writeUnlock();
                        unlockEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Toggles list status over a range. If every paragraph is already an item of a list of the
        /// requested kind, the list is removed; otherwise createList makes the range a list with
        /// the OL or UL tag.
        /// </summary>
        [ThrowsAttribute(new string[] { "javax.swing.text.BadLocationException" })]
        public virtual void changeListStatus(int offset, int length, bool numberedList)
        {
            // Clamps the range to the document length; for example, offset 90 and length 20 in a
            // 100-character document give length 10.
            if (offset + length > this.getLength())
                length = this.getLength() - offset;
            int position = offset;
            int end = offset + length;
            HTML.Tag tag = numberedList ? HTML.Tag.OL : HTML.Tag.UL;
            if (!allowTableEdit && ElementUtils.crossesTable(offset, end, getDefaultRootElement()))
            {
                UIManager.getLookAndFeel().provideErrorFeedback(null);
                return;
            }

            bool hasNonListParagraph = false;
            bool hasUnorderedList = false;
            bool hasOrderedList = false;
            // events collects structural changes made directly. edits collects changes from the
            // implied-paragraph cleanup, which are turned into events just before the loop ends.
            EventList events = new EventList();
            EventList edits = new EventList();
            try
            {
                writeLock();
                while (true)
                {
                    Element paragraphElement = getParagraphElement(position);
                    Element listItem = ElementUtils.findListItemParent(paragraphElement);
                    // Only an implied paragraph whose content boundaries differ from its own
                    // element bounds is touched here. listItem was looked up before any wrapping,
                    // so classification below uses the original paragraph.
                    if (paragraphElement.getAttributes().getAttribute(StyleConstants.NameAttribute) ==
                        HTML.Tag.IMPLIED)
                    {
                        int lowerContentBoundary = getLowerContentBoundary(position, paragraphElement);
                        int upperContentBoundary = getUpperContentBoundary(position, paragraphElement);
                        if (lowerContentBoundary != paragraphElement.getStartOffset() ||
                            upperContentBoundary != paragraphElement.getEndOffset())
                        {
                            Element child = paragraphElement.getElement(paragraphElement.getElementIndex(lowerContentBoundary));
                            // A content span of one character that is a leaf marked CR is deleted,
                            // both the element and its character, instead of being wrapped.
                            if (upperContentBoundary - lowerContentBoundary == 1 && child.isLeaf() &&
                                child.getAttributes().isDefined("CR"))
                            {
                                if (upperContentBoundary <= this.getLength())
                                {
                                    removeCompleteImpl(child, edits);
                                    edits.add(this.getContent().remove(lowerContentBoundary, 1));
                                }
                            }

                            else
                            {
                                try
                                {
                                    paragraphElement = wrapImpliedElement(position, edits);
                                }

                                catch (BadLocationException ex)
                                {
                                    Logger.error("Exception: " + ((Throwable)ex).getMessage());
                                }
                            }
                        }
                    }

                    // Each paragraph is classified as an ordered item, an unordered item, or
                    // outside any list. An item whose parent block is neither OL nor UL sets no
                    // flag.
                    if (listItem != null)
                    {
                        Element parent = ElementUtils.findNextHigherBlock(listItem);
                        if (parent != null)
                        {
                            object parentTag = parent.getAttributes().getAttribute(StyleConstants.NameAttribute);
                            if (parentTag == HTML.Tag.OL)
                            {
                                hasOrderedList = true;
                            }

                            else

                            {
                                if (parentTag == HTML.Tag.UL)
                                    hasUnorderedList = true;
                            }
                        }
                    }

                    else
                        hasNonListParagraph = true;

                    int nextPosition = getUpperContentBoundary(position, paragraphElement);
                    // If the boundary does not move, position steps one character forward so the
                    // loop cannot stall.
                    if (nextPosition == position)
                        ++nextPosition;
                    position = nextPosition;
                    if (position >= end)
                    {
                        // Removal happens only when every paragraph is a list item of the single
                        // requested kind. For example, all UL items with numberedList false
                        // removes the list. A mix of UL and OL, or any plain paragraph, leads to
                        // createList instead.
                        bool removeList = !hasNonListParagraph &&
                            (hasOrderedList && !hasUnorderedList && numberedList || !hasOrderedList && hasUnorderedList && !numberedList);
                        if (!removeList)
                        {
                            createList(offset, length, tag, events, edits);
                        }

                        else

                        {
                            position = offset;
                            Element firstParagraph = getParagraphElement(position);
                            // Starts from the element shared by the whole range and climbs to the
                            // outermost list container holding it.
                            BranchElement sharedParent = (BranchElement)ElementUtils.findSharedParent(offset, length,
                                getDefaultRootElement());
                            while (ElementUtils.findListContainer(sharedParent) != null)
                                sharedParent = (BranchElement)ElementUtils.findListContainer(sharedParent);
                            object sharedTag = sharedParent.getAttributes().getAttribute(StyleConstants.NameAttribute);
                            if (sharedTag != null && (sharedTag == HTML.Tag.OL || sharedTag == HTML.Tag.UL))
                            {
                                int startOffset = sharedParent.getStartOffset();
                                int endOffset = sharedParent.getEndOffset();
                                // When the selection covers the whole list except its final
                                // character, the range is widened by one so that the final
                                // character is included.
                                if (offset == startOffset && end == endOffset - 1 && endOffset > startOffset)
                                {
                                    end++;
                                    length++;
                                }

                                // Paragraphs are moved out into the element that holds the list,
                                // not into the list itself.
                                sharedParent = (BranchElement)sharedParent.getParentElement();
                            }

                            int splitStart = firstParagraph.getStartOffset();
                            Element firstBlock = sharedParent.getElement(sharedParent.getElementIndex(splitStart));
                            // The block holding the first paragraph is split so the moved
                            // paragraphs start a new child. If the split inserted a character, all
                            // offsets shift right by one.
                            if (firstBlock.getStartOffset() != splitStart)
                            {
                                int oldLength = getLength();
                                splitElement(firstBlock, splitStart, null, events, false, true);
                                if (getLength() > oldLength)
                                {
                                    position++;
                                    offset++;
                                    end++;
                                    splitStart++;
                                }
                            }

                            // A second split after the last paragraph keeps content beyond the
                            // range inside the list. It is skipped when the offset already falls
                            // on a child boundary.
                            int splitEnd = getParagraphElement(offset + length - 1, sharedParent, true).getEndOffset();
                            Element lastBlock = sharedParent.getElement(sharedParent.getElementIndex(splitEnd));
                            if (lastBlock != null && lastBlock.getStartOffset() != splitEnd && lastBlock.getEndOffset() != splitEnd)
                            {
                                splitElement(lastBlock, splitEnd, null, events, false, true);
                            }

                            // Each paragraph is moved to the next consecutive index, starting
                            // where the first split begins, so the original order is kept.
                            int index = sharedParent.getElementIndex(splitStart);
                            do
                            {
                                Element paragraph = getParagraphElement(position);
                                DisplayValue displayValue = (DisplayValue)StyleResolver.getAttributeValue(paragraph, AttributeFinder.DISPLAY);
                                // Paragraphs displayed as list items are moved with the configured
                                // default block; others are passed null.
                                if (displayValue != null && displayValue.getDisplay() == DisplayValue.LIST_ITEM)
                                {
                                    moveElementTo(paragraph, configuration.getDefaultBlock(), sharedParent, index++, true,
                                        events, true);
                                }

                                else

                                {
                                    moveElementTo(paragraph, null, sharedParent, index++, true, events, true);
                                }

                                position = getUpperContentBoundary(position, paragraph);
                            } while (
                                position < end);
                        }

                        if (edits.size() > 0)
                        {
                            java.util.Iterator iterator = edits.iterator();
                            while (iterator.hasNext())
                            {
                                object edit = iterator.next();
                                // Element edit buffers from the cleanup become element change
                                // records with their removed and added children. Any other entry
                                // is added as a plain undoable edit.
                                if (edit is ElementEditBuffer)
                                {
                                    ElementEditBuffer elementEditBuffer = (ElementEditBuffer)edit;
                                    Element[] childrenRemoved =
                                        elementEditBuffer.removed == null || elementEditBuffer.removed.size() <= 0
                                            ? new Element[0]
                                            : (Element[])elementEditBuffer.removed.toArray(new Element[elementEditBuffer.removed.size()]);
                                    Element[] childrenAdded =
                                        elementEditBuffer.added == null || elementEditBuffer.added.size() <= 0
                                            ? new Element[0]
                                            : (Element[])elementEditBuffer.added.toArray(new Element[
                                                elementEditBuffer.added.size()]);
                                    events.getEventFor(elementEditBuffer.parent, elementEditBuffer.index, childrenRemoved,
                                        childrenAdded);
                                }

                                else

                                {
                                    events.addEvent((UndoableEdit)edit);
                                }
                            }
                        }

                        // The loop ends once the range is processed, and the lock is then
                        // released.
                        break;
                    }
                }
            }

            finally
            {
                this.writeUnlock();
            }

            // Unlike changeIndent, the change and undo events are fired even when no edit was
            // collected.
            int changeStart = Math.min(offset, events.getStartOffset());
            int changeEnd = length + offset;
            int eventEnd = events.getEndOffset();
            int changeLength = Math.max(changeEnd, eventEnd) - changeStart;
            ExtendedDocuementEvent documentEvent = new ExtendedDocuementEvent(this, offset, length, changeStart, changeLength,
                DocumentEvent.EventType.CHANGE, this);
            events.fillEvent(documentEvent);
            ((CompoundEdit)documentEvent).end();
            this.fireChangedUpdate(documentEvent);
            this.fireUndoableEditUpdate(new UndoableEditEvent(this, documentEvent));
        }
    }
}
