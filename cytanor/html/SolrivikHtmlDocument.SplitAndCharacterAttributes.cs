/*
 * Splits block and inline elements of the HTML element tree at a document offset, and applies
 * character attributes over a range. In both cases the affected elements are rebuilt as copies and
 * swapped into the tree. splitElement builds left and right copies of an element through
 * createCopy and createLeafElement. It can first wrap loose paragraph content in a default block
 * through wrapImpliedElement, and it may insert newline characters and mark leaves with the CR
 * attribute as line breaks. setCharacterAttributesSegment walks the leaves of a range, splits
 * elements at the range ends, then wraps or rebuilds them in span elements carrying the new
 * attributes. Content inserts and element replacements are collected in an EventList, from which
 * one ExtendedDocuementEvent is filled and ended; fireUpdateEvent dispatches such an event to
 * listeners and to undo support.
 */
using java.lang;
using javax.swing.text;
using javax.swing.undo;
using javax.swing.@event;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;

namespace cytanor.html
{
    public partial class SolrivikHtmlDocument : javax.swing.text.html.HTMLDocument, CssDocument
    {
        /// <summary>
        /// Replaces elem in its parent by two copies, one covering start to pos and one covering
        /// pos to end. It returns an ended INSERT event at the original offset with length one,
        /// built from all recorded edits; the event is returned, not fired. rightBlockAttributes,
        /// when not null, become the attributes of the right branch copy. autoWrap lets a branch be
        /// wrapped first through wrapImpliedElement, and autoFill resolves styles on both halves at
        /// the end.
        /// </summary>
        internal virtual AbstractDocument.DefaultDocumentEvent splitElement(Element elem, int pos, AttributeSet rightBlockAttributes, EventList list, bool autoWrap, bool autoFill)
        {
            int wrap = autoWrap ? 1 : 0;
            int fill = autoFill ? 1 : 0;
            // Local list that collects the edits of this split; the nested calls further down
            // record into the caller's list instead.
            EventList eventList = new EventList(list);
            int originalPos = pos;
            // insertBreak starts set only for paragraphs and is cleared whenever the split already
            // yields a newline, so at most one newline is added near the end of the method;
            // wasParagraph keeps the starting value.
            int insertBreak = SolrivikHtmlDocument.isParagraph(elem) ? 1 : 0;
            int wasParagraph = insertBreak;
            AbstractDocument.BranchElement parentElement = (AbstractDocument.BranchElement)elem.getParentElement();
            AbstractDocument.AbstractElement leftElement;
            AbstractDocument.AbstractElement rightElement;
            if (elem is AbstractDocument.BranchElement)
            {
                if (wrap != 0)
                {
                    // When wrapping produces a new block, the split works on that block and its
                    // parent instead of the element passed in.
                    Element wrapped = this.wrapImpliedElement(pos, eventList);
                    if (wrapped != null)
                    {
                        elem = wrapped;
                        parentElement = (AbstractDocument.BranchElement)elem.getParentElement();
                    }
                }
                // Both halves get their own copies of the attributes, so changing one half later
                // leaves the other and the old element untouched.
                leftElement = this.createBranchElement(elem.getParentElement(), elem.getAttributes().copyAttributes());
                rightElement = this.createBranchElement(elem.getParentElement(), rightBlockAttributes == null ? elem.getAttributes().copyAttributes() : rightBlockAttributes);
                int startOffset = elem.getStartOffset();
                int endOffset = elem.getEndOffset();
                // A split at the very start would leave the left half empty, so a newline is
                // placed before the first character. With text "ab" starting at 0, "\na" is
                // inserted after "a" and the first "a" is removed, giving "\nab". pos moves to 1,
                // so the left half holds just the newline and no further break is needed.
                if (startOffset == pos)
                {
                    AbstractDocument.Content content = base.getContent();
                    string text = content.getString(startOffset, 1);
                    eventList.addEvent(content.insertString(startOffset + 1, new StringBuilder().append("\n").append(text).toString()));
                    eventList.addEvent(content.remove(startOffset, 1));
                    ++pos;
                    ++endOffset;
                    insertBreak = 0;
                }
                // A split at the end would leave the right half empty, so a newline is appended to
                // give it one character.
                if (endOffset == pos)
                {
                    eventList.addEvent(base.getContent().insertString(endOffset, "\n"));
                    cytanor.html.utils.Logger.debug(new StringBuilder().append("Split inconsistent in element : ").append(elem).toString());
                    ++endOffset;
                }
                this.createCopy(elem, leftElement, startOffset, pos);
                this.createCopy(elem, rightElement, pos, endOffset);
                // For a paragraph whose left half is a single character and needs no extra break,
                // that character is the newline made above. Its leaf becomes a line-break leaf:
                // the icon is dropped, the name is set to CONTENT and the CR flag is set.
                if (pos - startOffset == 1 && insertBreak == 0 && wasParagraph != 0)
                {
                    Element leafAt = ElementUtils.getLeafAt(leftElement, startOffset);
                    if (leafAt != null)
                    {
                        MutableAttributeSet attributes = (MutableAttributeSet)leafAt.getAttributes();
                        attributes.removeAttribute(StyleConstants.IconAttribute);
                        attributes.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
                        attributes.addAttribute("CR", Boolean.TRUE);
                    }
                }
            }
            else
            {
                // Leaves split into two leaves carrying copies of the same attributes; no newline
                // is inserted for them.
                leftElement = this.createLeafElement(elem.getParentElement(), elem.getAttributes().copyAttributes(), elem.getStartOffset(), pos);
                rightElement = this.createLeafElement(elem.getParentElement(), elem.getAttributes().copyAttributes(), pos, elem.getEndOffset());
                insertBreak = 0;
            }
            // pos may have moved by one above; the child containing it is the one replaced by the
            // two halves.
            int index = parentElement.getElementIndex(pos);
            Element[] add = new Element[2] { leftElement, rightElement };
            parentElement.replace(index, 1, add);
            // The leaf just before the split point decides whether a newline is still needed.
            Element leftLeaf = ElementUtils.getLeafAt(leftElement, pos - 1);
            if (leftLeaf != null)
            {
                // At offset 0 there is no preceding character, so an empty string is compared.
                string str = pos <= 0 ? "" : base.getContent().getString(pos - 1, 1);
                int notContent = ElementUtils.isContent(leftLeaf) ? 0 : 1;
                int isBreak = leftLeaf.getAttributes().containsAttribute("CR", Boolean.TRUE) ? 1 : 0;
                // No break is added when the left half already ends in a non-content leaf flagged
                // CR, or in a content leaf whose last character is a newline.
                if (notContent != 0 && isBreak != 0 || notContent == 0 && "\n".Equals(str))
                    insertBreak = 0;
                if (insertBreak != 0)
                {
                    // The newline goes in at pos and then gets a leaf of its own below.
                    eventList.addEvent(base.getContent().insertString(pos, "\n"));
                    Element leafParent = leftLeaf.getParentElement();
                    // Inside an anchor, the anchor itself is split at pos. Its right part gets
                    // span attributes stripped of href, name, title, alt and class, so the new
                    // line break does not carry the link on.
                    if (leafParent.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.A)
                    {
                        SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet(leafParent.getAttributes());
                        ((MutableAttributeSet)simpleAttributeSet).addAttribute(StyleConstants.NameAttribute, HTML.Tag.SPAN);
                        simpleAttributeSet.removeAttribute(HTML.Attribute.HREF);
                        simpleAttributeSet.removeAttribute(HTML.Attribute.NAME);
                        simpleAttributeSet.removeAttribute(HTML.Attribute.TITLE);
                        simpleAttributeSet.removeAttribute(HTML.Attribute.ALT);
                        simpleAttributeSet.removeAttribute(HTML.Attribute.CLASS);
                        ElementUtils.clearTemp(simpleAttributeSet);
                        // Recursive split without wrapping but with style filling, recording into
                        // the caller's list.
                        this.splitElement(leafParent, pos, simpleAttributeSet, list, false, true);
                        // When the span keeps at most one attribute, the span on the right is
                        // dropped. The leaf at pos is lifted out as a single content element
                        // placed in the span's parent.
                        if (simpleAttributeSet.getAttributeCount() <= 1)
                        {
                            Element rightLeaf = ElementUtils.getLeafAt(parentElement, pos);
                            Element inlineElement = rightLeaf.getParentElement();
                            Element outerElement = inlineElement.getParentElement();
                            Element[] newElements = new Element[1] { new SolrivikHtmlDocument.ContentElement(this, outerElement, rightLeaf.getAttributes(), rightLeaf.getStartOffset(), rightLeaf.getEndOffset()) };
                            this.replaceElements(new Element[1] { inlineElement }, newElements, list);
                        }
                    }
                    else
                        this.splitContentElement(leftLeaf, pos, list);
                    // After the split, the leaf starting at pos in the left half holds the new
                    // newline and is turned into a line-break leaf.
                    leftLeaf = ElementUtils.getLeafAt(leftElement, pos);
                    MutableAttributeSet attributes = (MutableAttributeSet)leftLeaf.getAttributes();
                    ElementUtils.clearTemp(attributes);
                    attributes.removeAttribute(StyleConstants.IconAttribute);
                    attributes.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
                    attributes.addAttribute("CR", Boolean.TRUE);
                }
            }
            // Style resolution runs only when requested; wrapImpliedElement requests a split
            // without it.
            if (fill != 0)
            {
                this.fillAttributes(leftElement);
                this.fillAttributes(rightElement);
            }
            // Records the replacement of elem by the two halves at index in the parent, before the
            // event is built from the list.
            eventList.getEventFor(parentElement, index, new Element[1] { elem }, add);
            // The event covers one character at the offset the caller passed, not at the possibly
            // shifted pos.
            SolrivikHtmlDocument.ExtendedDocuementEvent dce = new SolrivikHtmlDocument.ExtendedDocuementEvent(this, originalPos, 1, DocumentEvent.EventType.INSERT, this);
            eventList.fillEvent(dce);
            dce.end();
            return dce;
        }

        /// <summary>
        /// Copies the children of from that overlap limitLeft to limitRight into to, starting at
        /// child index insertIndex, and returns to. When the range is empty or reversed it returns
        /// null and copies nothing. Leaves are clipped to the range, and branches are copied
        /// recursively and added only if they end up with children. Zero-length children lying
        /// exactly on either limit are copied too. For limits 5 and 9, a leaf from 3 to 7 is copied
        /// as 5 to 7, and a leaf from 9 to 12 is skipped.
        /// </summary>
        protected internal virtual Element createCopy(Element from, Element to, int limitLeft, int limitRight, int insertIndex)
        {
            int elementCount = from.getElementCount();
            int inserted = 0;
            if (limitLeft < limitRight)
            {
                for (int index = 0; index < elementCount; ++index)
                {
                    Element element = from.getElement(index);
                    int startOffset = element.getStartOffset();
                    int endOffset = element.getEndOffset();
                    if (startOffset < limitRight && endOffset > limitLeft || startOffset == limitRight && endOffset == limitRight || startOffset == limitLeft && endOffset == limitLeft)
                    {
                        if (element is AbstractDocument.BranchElement)
                        {
                            SolrivikHtmlDocument.BoxElement boxElement = this.createBranchElement(to, element.getAttributes());
                            this.createCopy(element, boxElement, limitLeft, limitRight, 0);
                            if (((Element)boxElement).getElementCount() > 0)
                                ((AbstractDocument.BranchElement)to).replace(insertIndex + inserted, 0, new Element[1] { boxElement });
                        }
                        else
                        {
                            int left = startOffset < limitLeft ? limitLeft : startOffset;
                            int right = endOffset > limitRight ? limitRight : endOffset;
                            SolrivikHtmlDocument.ContentElement contentElement = this.createLeafElement(to, element.getAttributes().copyAttributes(), left, right);
                            ((AbstractDocument.BranchElement)to).replace(insertIndex + inserted, 0, new Element[1] { contentElement });
                        }
                        ++inserted;
                    }
                }
            }
            else
                return null;
            return to;
        }

        /// <summary>
        /// Creates a content element under parent whose fresh attribute set holds only the name
        /// attribute, set to name. Only the HTML root tag may be created without a parent; any
        /// other name with a null parent throws IllegalArgumentException.
        /// </summary>
        protected internal virtual SolrivikHtmlDocument.ContentElement createLeafElement(Element parent, object name, int startOffs, int endOffs)
        {
            if (parent == null && name != HTML.Tag.HTML)
                throw new IllegalArgumentException("Cannot create an element without parent!");
            SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
            simpleAttributeSet.addAttribute(StyleConstants.NameAttribute, name);
            return new SolrivikHtmlDocument.ContentElement(this, parent, simpleAttributeSet, startOffs, endOffs);
        }

        /// <summary>
        /// Dispatches the edits collected in events as one document event with the given offset,
        /// length and type, then passes it on as an undoable edit. An empty list fires nothing.
        /// INSERT and REMOVE go to their matching listener calls, and any other type is fired as a
        /// change.
        /// </summary>
        private void fireUpdateEvent(int offset, int len, DocumentEvent.EventType type, EventList events)
        {
            if (events.size() == 0)
                return;
            SolrivikHtmlDocument.ExtendedDocuementEvent dce = new SolrivikHtmlDocument.ExtendedDocuementEvent(this, offset, len, type, this);
            events.fillEvent(dce);
            dce.end();
            if (type == DocumentEvent.EventType.INSERT)
                this.fireInsertUpdate(dce);
            else if (type == DocumentEvent.EventType.REMOVE)
                this.fireRemoveUpdate(dce);
            else
                this.fireChangedUpdate(dce);
            fireUndoableEditUpdate(new UndoableEditEvent(this, dce));
        }

        /// <summary>
        /// Applies the attributes s to the leaves of p from offset to offset plus length, handling
        /// one leaf or inline element per loop pass. Leaves that already match s are skipped.
        /// Otherwise the range ends are split off, and the text is either wrapped in a span
        /// carrying s or its inline parent is rebuilt with s added. replace empties the new
        /// attribute set before s is added. forceStacking makes nested leaves be cut individually
        /// instead of at their inline parent.
        /// </summary>
        private void setCharacterAttributesSegment(int offset, int length, Element p, AttributeSet s, bool replace, bool forceStacking, SolrivikHtmlDocument.EventList list)
        {
            int stacking = forceStacking ? 1 : 0;
            int replaceAll = replace ? 1 : 0;
            int position = offset;
            Element element = null;
            int end = offset + length;
            // Whether the new attributes describe an anchor; used below to keep links off
            // line-break leaves.
            int hasTag = s.containsAttribute(StyleConstants.NameAttribute, HTML.Tag.A) ? 1 : 0;
            while (position < end)
            {
                element = ElementUtils.getLeafAt(p, position);
                // Offsets without a leaf are stepped over one at a time.
                if (element == null)
                {
                    ++position;
                }
                else
                {
                    int endOffset = element.getEndOffset();
                    if (StyleResolver.matchesAttributes(element, s))
                    {
                        // Jumps past a matching leaf; when its end equals position, the step is
                        // one so the loop still advances.
                        position = endOffset != position ? endOffset : endOffset + 1;
                    }
                    else
                    {
                        // Inside an inline element, unless the configuration is inline-box
                        // compatible or stacking is forced, the whole inline parent is split at
                        // position and at end. The parent then lies within the range and can take
                        // s as a whole.
                        if (element.getParentElement() != p && !this.configuration.isInlineBoxCompatible() && stacking == 0)
                        {
                            Element parentElement = element.getParentElement();
                            try
                            {
                                if (position > parentElement.getStartOffset())
                                {
                                    // After this split, the leaf at position belongs to the right
                                    // half, and that half's parent is the one split at end.
                                    this.splitElement(parentElement, position, null, list, false, true);
                                    Element leafAt = ElementUtils.getLeafAt(p, position);
                                    parentElement = leafAt.getParentElement();
                                }
                                if (parentElement.getEndOffset() > end)
                                    this.splitElement(parentElement, end, null, list, false, true);
                            }
                            catch (BadLocationException ex)
                            {
                                // A failed split is only logged, at level 4, and the pass
                                // continues with the leaf looked up again at position.
                                if (cytanor.html.utils.Logger.doesLog(4))
                                    cytanor.html.utils.Logger.debug(ex.getMessage());
                            }
                            element = ElementUtils.getLeafAt(p, position);
                        }
                        else
                        {
                            // Otherwise the leaf itself is cut at position and at end, and it is
                            // looked up again after each cut because the cuts replace it.
                            if (position > element.getStartOffset())
                            {
                                this.splitContentElement(element, position, list);
                                element = ElementUtils.getLeafAt(p, position);
                            }
                            if (endOffset > end)
                            {
                                this.splitContentElement(element, end, list);
                                element = ElementUtils.getLeafAt(p, position);
                                endOffset = element.getEndOffset();
                            }
                        }
                        Element parent = element.getParentElement();
                        if (parent != p)
                        {
                            // The inline parent lies fully inside the range, so it is rebuilt with
                            // its own attributes, with temp entries cleared, plus s.
                            if (parent.getStartOffset() >= offset && parent.getEndOffset() <= end)
                            {
                                SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet(parent.getAttributes());
                                ElementUtils.clearTemp(simpleAttributeSet);
                                if (replaceAll != 0)
                                    ((MutableAttributeSet)simpleAttributeSet).removeAttributes(simpleAttributeSet);
                                ((MutableAttributeSet)simpleAttributeSet).addAttributes(s);
                                // Limits of 0 and the model length make createCopy take every
                                // child of parent.
                                Element copy = this.createCopy(parent, this.createBranchElement(parent.getParentElement(), simpleAttributeSet), 0, this.getModelLength());
                                this.fillAttributes(copy);
                                // If the merged attributes still yield relevant inline styles, the
                                // copy replaces parent. Otherwise parent is unwrapped and copies
                                // of its children go straight into its own parent.
                                if (StyleResolver.hasRelevantInlineStyles(copy))
                                {
                                    this.replaceElements(new Element[1] { parent }, new Element[1] { copy }, list);
                                }
                                else
                                {
                                    Element[] newElements = new Element[parent.getElementCount()];
                                    for (int i = 0; i < parent.getElementCount(); ++i)
                                    {
                                        Element child = parent.getElement(i);
                                        if (child.isLeaf())
                                            newElements[i] = this.createLeafElement(parent.getParentElement(), child.getAttributes().copyAttributes(), child.getStartOffset(), child.getEndOffset());
                                        else
                                            newElements[i] = this.createCopy(child, this.createBranchElement(parent.getParentElement(), child.getAttributes().copyAttributes()), 0, this.getModelLength());
                                    }
                                    this.replaceElements(new Element[1] { parent }, newElements, list);
                                }
                                this.splice(p, position, list, false);
                                int scanForAttributes = this.scanForAttributes(parent, s, true);
                                // Continues at the offset returned by scanForAttributes, but at
                                // least one past position; a negative result makes the loop jump
                                // to the end of the copy.
                                position = scanForAttributes < 0 ? copy.getEndOffset() : System.Math.Max(scanForAttributes, position + 1);
                            }
                            else
                            {
                                // The inline parent reaches past the range, so only its part from
                                // the leaf start to endOffset is copied into a new span under
                                // parent that carries s.
                                SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
                                ((MutableAttributeSet)simpleAttributeSet).addAttribute(StyleConstants.NameAttribute, HTML.Tag.SPAN);
                                if (replaceAll != 0)
                                    ((MutableAttributeSet)simpleAttributeSet).removeAttributes(simpleAttributeSet);
                                ((MutableAttributeSet)simpleAttributeSet).addAttributes(s);
                                SolrivikHtmlDocument.BoxElement branchElement = this.createBranchElement(parent, simpleAttributeSet);
                                Element[] oldElements = new Element[1] { element };
                                this.createCopy(parent, branchElement, element.getStartOffset(), endOffset);
                                this.fillAttributes(branchElement);
                                // The span replaces the leaf only when it has relevant inline
                                // styles; position moves to the span's end either way.
                                if (StyleResolver.hasRelevantInlineStyles(branchElement))
                                    this.replaceElements(oldElements, new Element[1] { branchElement }, list);
                                this.splice(p, position, list, false);
                                position = ((Element)branchElement).getEndOffset();
                            }
                        }
                        else
                        {
                            // A leaf directly under p is wrapped in a new span holding a copy of
                            // the leaf and the attributes s.
                            SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
                            if (replaceAll != 0)
                                ((MutableAttributeSet)simpleAttributeSet).removeAttributes(simpleAttributeSet);
                            ((MutableAttributeSet)simpleAttributeSet).addAttribute(StyleConstants.NameAttribute, HTML.Tag.SPAN);
                            ((MutableAttributeSet)simpleAttributeSet).addAttributes(s);
                            // Adding s can set the name to A. For a line-break leaf, which has CR
                            // defined, the name is set back to span and the link attributes are
                            // stripped.
                            if (hasTag != 0 && element.getAttributes().isDefined("CR"))
                            {
                                ((MutableAttributeSet)simpleAttributeSet).addAttribute(StyleConstants.NameAttribute, HTML.Tag.SPAN);
                                ((MutableAttributeSet)simpleAttributeSet).removeAttribute(HTML.Attribute.HREF);
                                ((MutableAttributeSet)simpleAttributeSet).removeAttribute(HTML.Attribute.NAME);
                                ((MutableAttributeSet)simpleAttributeSet).removeAttribute(HTML.Attribute.TITLE);
                                ((MutableAttributeSet)simpleAttributeSet).removeAttribute(HTML.Attribute.ALT);
                                ((MutableAttributeSet)simpleAttributeSet).removeAttribute(HTML.Attribute.CLASS);
                            }
                            SolrivikHtmlDocument.BoxElement branchElement = this.createBranchElement(p, simpleAttributeSet);
                            SolrivikHtmlDocument.ContentElement contentElement = this.createLeafElement(branchElement, element.getAttributes().copyAttributes(), element.getStartOffset(), endOffset);
                            Element[] oldElements = new Element[1] { element };
                            ((AbstractDocument.BranchElement)branchElement).replace(0, 0, new Element[1] { (Element)contentElement });
                            ElementUtils.clearTemp(branchElement);
                            this.fillAttributes(branchElement);
                            if (StyleResolver.hasRelevantInlineStyles(branchElement))
                                this.replaceElements(oldElements, new Element[1] { branchElement }, list);
                            this.splice(p, position, list, false);
                            position = ((Element)branchElement).getEndOffset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a copy of from under newParent, limited to limitLeft to limitRight, with temp
        /// attributes removed from the copied set. A leaf takes those limits directly, while a
        /// branch receives its children that overlap them.
        /// </summary>
        protected internal virtual Element createCopy(Element from, int limitLeft, int limitRight, Element newParent)
        {
            SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet(from.getAttributes());
            ElementUtils.clearTemp(simpleAttributeSet);
            if (from.isLeaf())
                return this.createLeafElement(newParent, simpleAttributeSet, limitLeft, limitRight);
            SolrivikHtmlDocument.BoxElement boxElement = this.createBranchElement(newParent, simpleAttributeSet);
            this.createCopy(from, boxElement, limitLeft, limitRight);
            return boxElement;
        }

        /// <summary>
        /// Makes sure the content at pos sits in a block of its own. It returns the paragraph
        /// itself when the content boundaries span all of it and it is not the body, a list item or
        /// a table part. Otherwise it moves the content between the boundaries into a new default
        /// block inside the paragraph and returns that block. It takes the write lock unless the
        /// current thread already holds it, and releases only a lock it took.
        /// </summary>
        private Element wrapImpliedElement(int pos, EventList list)
        {
            int locked = 0;
            try
            {
                if (base.getCurrentWriter() != Thread.currentThread())
                {
                    base.writeLock();
                    locked = 1;
                }
                Element paragraphElement = this.getParagraphElement(pos);
                int lowerContentBoundary = this.getLowerContentBoundary(pos, paragraphElement);
                int upperContentBoundary = this.getUpperContentBoundary(pos, paragraphElement);
                object attribute = paragraphElement.getAttributes().getAttribute(StyleConstants.NameAttribute);
                DisplayValue attributeValue = (DisplayValue)StyleResolver.getAttributeValue(paragraphElement, AttributeFinder.DISPLAY);
                if (lowerContentBoundary == paragraphElement.getStartOffset() && upperContentBoundary == paragraphElement.getEndOffset() && attribute != HTML.Tag.BODY && (attributeValue == null || attributeValue.getDisplay() != DisplayValue.LIST_ITEM) && !ElementUtils.isTablePart(paragraphElement))
                    return paragraphElement;
                // The new block uses the configured default block attributes and receives the
                // content between the two boundaries.
                SolrivikHtmlDocument.BoxElement boxElement = this.createBranchElement(paragraphElement, this.configuration.getDefaultBlock());
                this.checkDefaultStyle(boxElement);
                this.createCopy(paragraphElement, boxElement, lowerContentBoundary, upperContentBoundary);
                int firstIndex = paragraphElement.getElementIndex(lowerContentBoundary);
                int lastIndex = paragraphElement.getElementIndex(upperContentBoundary - 1);
                SolrivikHtmlDocument.BoxElement leftBranch = null;
                SolrivikHtmlDocument.BoxElement rightBranch = null;
                // When the lower boundary falls inside a child, the part of that child before the
                // boundary is kept as a separate left copy, because the replace below removes the
                // whole child.
                if (lowerContentBoundary > paragraphElement.getStartOffset() && firstIndex == paragraphElement.getElementIndex(lowerContentBoundary - 1))
                {
                    Element element = paragraphElement.getElement(paragraphElement.getElementIndex(lowerContentBoundary - 1));
                    leftBranch = this.createBranchElement(paragraphElement, element.getAttributes().copyAttributes());
                    this.createCopy(element, leftBranch, element.getStartOffset(), lowerContentBoundary);
                }
                // Likewise, the part of a child lying after the upper boundary is kept as a
                // separate right copy.
                if (upperContentBoundary < paragraphElement.getEndOffset() && lastIndex == paragraphElement.getElementIndex(upperContentBoundary))
                {
                    Element element = paragraphElement.getElement(paragraphElement.getElementIndex(upperContentBoundary + 1));
                    rightBranch = this.createBranchElement(paragraphElement, element.getAttributes().copyAttributes());
                    this.createCopy(element, rightBranch, upperContentBoundary, element.getEndOffset());
                }
                // Turns lastIndex into an exclusive end, so count is the number of children
                // replaced: children 2 to 4 give count 3.
                ++lastIndex;
                java.util.ArrayList arrayList = new java.util.ArrayList(3);
                if (leftBranch != null)
                    arrayList.add(leftBranch);
                arrayList.add(boxElement);
                if (rightBranch != null)
                    arrayList.add(rightBranch);
                int count = lastIndex - firstIndex;
                Element[] add = (Element[])arrayList.toArray(new Element[arrayList.size()]);
                Element[] children = ElementUtils.getChildren(paragraphElement, firstIndex, count);
                // The event is recorded with the old children before replace changes the
                // paragraph.
                list.getEventFor(paragraphElement, firstIndex, children, add);
                ((AbstractDocument.BranchElement)paragraphElement).replace(firstIndex, count, add);
                int endOffset = ((Element)boxElement).getEndOffset();
                Element leafAt = ElementUtils.getLeafAt(boxElement, endOffset - 1);
                // When the block's last leaf is not a line break, a newline is appended at the
                // block end and that leaf is split there. A CONTENT leaf flagged CR, covering the
                // new character, then replaces the last child of that leaf's parent.
                if (leafAt != null && !leafAt.getAttributes().isDefined("CR"))
                {
                    list.addEvent(base.getContent().insertString(endOffset, "\n"));
                    Element lastLeaf = ElementUtils.getLeafAt(boxElement, endOffset);
                    Element parentElement = lastLeaf.getParentElement();
                    this.splitElement(lastLeaf, endOffset, null, list, false, false);
                    SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
                    ((MutableAttributeSet)simpleAttributeSet).addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
                    ((MutableAttributeSet)simpleAttributeSet).addAttribute("CR", Boolean.TRUE);
                    Element breakElement = this.createLeafElement(parentElement, simpleAttributeSet, endOffset, endOffset + 1);
                    Element[] newElements = new Element[1] { breakElement };
                    Element[] oldElements = new Element[1] { parentElement.getElement(parentElement.getElementCount() - 1) };
                    this.replaceElements(oldElements, newElements, list);
                }
                // Styles are resolved without locking, since this method already holds the write
                // lock or runs on the writing thread.
                this.styleResolver.fillAttributesNonLocked(boxElement, null);
                return boxElement;
            }
            finally
            {
                // Only a lock taken by this method is released.
                if (locked != 0)
                    base.writeUnlock();
            }
        }
    }
}
