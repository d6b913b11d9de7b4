/*
 * Edits the element tree of an HTML document. It creates branch elements, crops, splits and
 * splices elements, finds paragraph boundaries, merges blocks when a deletion crosses paragraphs,
 * removes element ranges, and scans or sets attributes. Most tree changes are recorded in an
 * EventList while they happen. mergeBlocks and removeComplete then turn that list into a single
 * REMOVE document event and fire it. Both take the write lock only when the current thread is not
 * already the writer, and release only a lock they took themselves.
 */
using System;
using javax.swing.text;
using javax.swing.text.html;
using cytanor.html.css;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using javax.swing;
using javax.swing.undo;
using javax.swing.@event;
using cytanor.html.finder;
using cytanor.html.parser;

using HTML = cytanor.html.css.HTML;
using CSS = cytanor.html.css.CSS;

namespace cytanor.html
{
  public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument
  {
    ///<inheritDoc/>
    protected internal virtual BoxElement createBranchElement(Element parent, object name)
    {
      // Only the root HTML tag may be created without a parent; the tag is compared by reference.
      if (parent == null && name != HTML.Tag.HTML)
      {
        String message = "Cannot create an element without parent!";
        throw new java.lang.IllegalArgumentException(message);
      }
      // The new branch starts with only its tag name as an attribute; everything else is added
      // later.
      SimpleAttributeSet attr = new SimpleAttributeSet();
      attr.addAttribute(StyleConstants.NameAttribute, name);
      return new BoxElement(this, parent, attr);
    }

    /// <summary>
    /// Adds defaultStyleName as a class on e and then re-resolves e's styles. This is skipped when
    /// the parent is not BODY and has a class attribute that lacks the default style, including a
    /// class attribute that is defined but null.
    /// </summary>
    private void checkDefaultStyle(Element e)
    {
      if (this.defaultStyleName != null)
      {
        Element parent = e.getParentElement();
        ClassValue classValue;
        if (HTML.Tag.BODY != parent.getAttributes().getAttribute(StyleConstants.NameAttribute)
            && parent.getAttributes().isDefined(HTML.Attribute.CLASS))
        {
          //check that parent does not have style
          classValue = (ClassValue)parent.getAttributes().getAttribute(HTML.Attribute.CLASS);
          if (classValue == null || !classValue.getClassNames().contains(this.defaultStyleName))
            return;
        }
        // Assumes the element's attribute set is mutable; the cast throws otherwise.
        MutableAttributeSet attr = ((MutableAttributeSet)e.getAttributes());
        if (!attr.isDefined(HTML.Attribute.CLASS))
        {
          //add default class
          ClassValue classValue1 = new ClassValue();
          classValue1.addClass(this.defaultStyleName);
          attr.addAttribute(HTML.Attribute.CLASS, classValue1);
        }
        else
        {
          //insert class to existing values
          ClassValue val = (ClassValue)(attr.getAttribute(HTML.Attribute.CLASS));
          // Prevents the same class name from being listed twice.
          if (!val.getClassNames().contains(defaultStyleName))
            val.addClass(this.defaultStyleName);
        }
        // The class list has changed, so the computed style attributes are filled again for e.
        this.styleResolver.fillAttributesNonLocked(e, null);
      }
    }

    /// <summary>
    /// Trims an element to the range limitLeft..limitRight and does nothing if it already lies
    /// inside it. Branches drop the children that lie wholly outside the range and recurse into the
    /// children that straddle a limit. Leaves are replaced by a new leaf holding only the part
    /// inside the range.
    /// </summary>
    private void cropElement(Element elementToCrop, int limitLeft, int limitRight, EventList docEvent)
    {
      if (elementToCrop.getStartOffset() < limitLeft || elementToCrop.getEndOffset() > limitRight)
      {
        if (!elementToCrop.isLeaf())
        {
          int start = -1;
          int end = -1;
          int leftCropChildPos = -1;
          int rightElseReplace = -1;
          int rightElseEnd = -1;
          int rightCropChildPos = -1;

          int chLen = elementToCrop.getElementCount();
          for (int childPosition = 0; childPosition < chLen; childPosition++)
          {
            Element ch = elementToCrop.getElement(childPosition);
            // Children that end strictly before limitLeft form a run from index 0, with end as the
            // exclusive upper index.
            if (ch.getEndOffset() < limitLeft)
            {
              if (start <= 0)
              {
                start = 0;
              }
              end = childPosition + 1;
            }
            // Children that start strictly after limitRight form the right run that gets removed.
            if (ch.getStartOffset() > limitRight)
            {
              if (rightElseReplace <= 0)
              {
                rightElseReplace = childPosition;
              }
              rightElseEnd = childPosition + 1;
            }

            // A child that crosses limitLeft is recursed into instead of being removed.
            if (ch.getStartOffset() < limitLeft && ch.getEndOffset() > limitLeft)
            {
              leftCropChildPos = childPosition;
            }
            if (ch.getStartOffset() < limitRight && ch.getEndOffset() > limitRight)
            {
              rightCropChildPos = childPosition;
            }
          }

          // The straddling children are cropped before any removal. A cropped leaf is replaced one
          // for one, so the indexes found by the loop above stay valid.
          if (leftCropChildPos >= 0)
          {
            Element childToCrop = elementToCrop.getElement(leftCropChildPos);
            //branch element
            cropElement(childToCrop, limitLeft, limitRight, docEvent);
          }
          // When one child crosses both limits it is cropped only once.
          if (rightCropChildPos >= 0 && rightCropChildPos != leftCropChildPos)
          {
            Element childToCrop = elementToCrop.getElement(rightCropChildPos);
            //branch element
            cropElement(childToCrop, limitLeft, limitRight, docEvent);
          }

          // Example: if children 0 and 1 end before limitLeft, then start is 0, end is 2 and
          // length is 2.
          if (start >= 0)
          {
            int length = end - start;
            Element[] removedElements = new Element[length];
            for (int count = 0; count < length; count++)
            {
              removedElements[count] = elementToCrop.getElement(start + count);
            }
            ((BranchElement)elementToCrop).replace(start, length, new Element[0]);
            // Each removal is recorded with its parent and index so that views and undo can replay
            // it.
            if (docEvent != null)
              docEvent.getEventFor(elementToCrop, start, removedElements, new Element[0]);
            // When there is no right run, rightElseReplace stays negative after the shift, so the
            // block below is skipped.
            rightElseReplace -= length;
            rightElseEnd -= length;
          }
          // The right run is removed after the left run, with its indexes shifted down by the
          // number of children the left run removed.
          if (rightElseReplace >= 0)
          {
            int length = rightElseEnd - rightElseReplace;
            Element[] removedElements = new Element[length];
            for (int count = 0; count < length; count++)
            {
              removedElements[count] = elementToCrop.getElement(rightElseReplace + count);
            }
            ((BranchElement)elementToCrop).replace(rightElseReplace, length, new Element[0]);
            if (docEvent != null)
              docEvent.getEventFor(elementToCrop, rightElseReplace, removedElements, new Element[0]);
          }

        }
        else
        {//leaf element
          // The new leaf takes a copy of the old attributes and clamps its offsets. For example, a
          // leaf spanning 5..20 cropped to 8..15 becomes a leaf spanning 8..15.
          Element parent = elementToCrop.getParentElement();
          AttributeSet attr = elementToCrop.getAttributes().copyAttributes();
          int start = elementToCrop.getStartOffset() <= limitLeft ? limitLeft : elementToCrop.getStartOffset();
          int end = elementToCrop.getEndOffset() >= limitRight ? limitRight : elementToCrop.getEndOffset();
          ContentElement newCont = createLeafElement(parent, attr, start, end);

          // The index in the parent tells where the single replacement element goes.
          int leaveOnChildPosition = ElementUtils.getChildIndex(parent, elementToCrop);
          Element[] removedElements = { elementToCrop };
          Element[] addedElements = { newCont };

          ((BranchElement)parent).replace(leaveOnChildPosition, 1, addedElements);
          if (docEvent != null)
            docEvent.getEventFor(parent, leaveOnChildPosition, removedElements, addedElements);
        }
      }
    }

    ///<inheritDoc/>
    protected internal virtual Element createCopy(Element from, Element to, int limitLeft, int limitRight)
    {
      // Appends the copy after all of to's existing children.
      return createCopy(from, to, limitLeft, limitRight, to.getElementCount());
    }

    /// <summary>
    /// Splits a leaf at pos into two leaves with copied attributes. For example, a leaf spanning
    /// 10..20 split at 14 becomes 10..14 and 14..20. If pos is on either edge, or the element is
    /// not a LeafElement, nothing is done.
    /// </summary>
    internal virtual void splitContentElement(Element content, int pos, EventList list)
    {
      if (pos == content.getStartOffset() || pos == content.getEndOffset() || !(content is LeafElement))
        return;

      BranchElement parent = (BranchElement)content.getParentElement();
      AttributeSet old = content.getAttributes();

      ContentElement newContent1 = createLeafElement(parent, old.copyAttributes(), content.getStartOffset(), pos);
      ContentElement newContent2 = createLeafElement(parent, old.copyAttributes(), pos, content.getEndOffset());
      Element[] removedElements = { content };
      Element[] addedElements = { newContent1, newContent2 };

      // Both new leaves take the old leaf's single slot, so later siblings shift up by one.
      int where = ElementUtils.getChildIndex(parent, content);
      parent.replace(where, 1, addedElements);
      if (list != null)
        list.getEventFor(parent, where, removedElements, addedElements);
    }

    /// <summary>
    /// Walks backward from the child that holds pos and returns the end offset of the nearest
    /// preceding paragraph. It descends into branches that are not paragraphs and returns -1 if it
    /// finds none.
    /// </summary>
    private int getLowerContentBoundary(int pos, Element topLevelParagraph, Element currentElem)
    {
      int elemIndex = currentElem.getElementIndex(pos);
      int addOnBoundary = -1;
      for (int currentChild = elemIndex; currentChild >= 0; currentChild--)
      {
        Element child = currentElem.getElement(currentChild);
        if (!child.isLeaf())//is it a paragraph?
        {
          if (isParagraph(child))
            return child.getEndOffset();
          else
          {
            int offs1 = child.getEndOffset();
            // pos is clamped to the child's end, so the nested search starts from the child's last
            // position when pos lies after it.
            offs1 = pos >= offs1 ? offs1 : pos;
            addOnBoundary = this.getLowerContentBoundary(offs1, topLevelParagraph, child);
            // A hit inside a nested branch ends the search; on a miss, the loop moves on to
            // earlier siblings.
            if (addOnBoundary >= 0)
              break;
            // found one - back up
          }
        }
        else if (isParagraph(child))
          return child.getEndOffset();
      }

      return addOnBoundary;
    }

    /// <summary>
    /// Forward mirror of getLowerContentBoundary. It returns the start offset of the next paragraph
    /// at or after pos, and -1 if there is none. When it is called on a leaf, it returns that
    /// leaf's end offset.
    /// </summary>
    private int getUpperContentBoundaryImpl(int pos, Element topLevelParagraph, Element currentElem)
    {
      int elemIndex = currentElem.getElementIndex(pos);
      int subBranchBoundary = -1;
      if (currentElem.isLeaf())
        return currentElem.getEndOffset();
      for (int currentChild = elemIndex; currentChild < currentElem.getElementCount(); currentChild++)
      {
        Element child = currentElem.getElement(currentChild);
        if (!child.isLeaf())//is it a paragraph?
        {
          if (isParagraph(child))
            return child.getStartOffset();
          else
          {
            int offs1 = child.getStartOffset();
            // pos is clamped up to the child's start so that the nested search begins inside the
            // child.
            offs1 = pos <= offs1 ? offs1 : pos;
            subBranchBoundary = getUpperContentBoundaryImpl(offs1, topLevelParagraph, child);
            if (subBranchBoundary >= 0)
              break;
          }
        }
        else if (isParagraph(child))
          return child.getStartOffset();
      }
      return subBranchBoundary;
    }

    /// <summary>
    /// Deletes offs..offs+len when the deletion may cross paragraph boundaries. The content that
    /// follows the range is moved into the paragraph where the range starts. Returns false when
    /// nothing was changed.
    /// </summary>
    private bool mergeBlocks(int offs, int len, bool allowSplice)
    {
      /*After this call the change records will hold
       all the changes and all the views should be updated from the change records */
      int splice = allowSplice ? 1 : 0;

      // Finds the smallest paragraph and parent that hold both ends of the range; the two end
      // paragraphs are then looked up below local.
      Element sharedBlock = ElementUtils.findSharedParagraph(offs, len, this.getDefaultRootElement());
      Element local = ElementUtils.findSharedParent(offs, len, sharedBlock);
      int end = offs + len;
      Element fromElem = getParagraphElement(offs, local, true);
      Element toElem = getParagraphElement(end, local, true);
      Element first = ElementUtils.getLeafAt(fromElem, offs);
      if (first == null)
        return false;
      bool fromIsShared = fromElem == sharedBlock;
      bool toIsShared = toElem == sharedBlock;

      // Both ends lie in the shared block, and no paragraph starts before the end of the range, so
      // the range stays within one paragraph. Only a one-character leaf is then removed whole.
      if (fromIsShared && toIsShared && getUpperContentBoundary(offs, sharedBlock) >= (offs + len))
      {
        if (first.isLeaf() && len == 1 && (first.getEndOffset() - first.getStartOffset()) == 1)
        {
          removeComplete(first);
          return true;
        }
        else
        {
          //nothing to do
          return false;
        }
      }

      // A paragraph that spans exactly one character is removed whole when one character is
      // deleted.
      if (len == 1 && (fromElem.getEndOffset() - fromElem.getStartOffset()) == 1)
      {
        removeComplete(fromElem);
        return true;
      }

      int wlock = 0;
      bool completeBlock = false;
      EventList events = new EventList();
      try
      {
        // wlock records whether this call took the lock, so that only a lock taken here is
        // released.
        if (getCurrentWriter() != java.lang.Thread.currentThread())
        {
          writeLock();
          wlock = 1;
        }
        // This runs when the range does not start at the paragraph start and the first leaf is not
        // an HR.
        if (offs != fromElem.getStartOffset()
            && first.getAttributes().getAttribute(StyleConstants.NameAttribute) != HTML.Tag.HR)
        {//if in tag p at the start of the element (<p></p>) we dont need this, or if in tag p<b>text</b> first removes all tags and fills 
          // upper is where the next paragraph starts after the range; the text between end and
          // upper is what moves into fromElem.
          int upper = this.getUpperContentBoundary(end, toElem);
          Element copyTo = this.createCopy(toElem, end, upper, fromElem);
          // When the copy has no children, the removal is widened by one character, and a newline
          // is inserted at offs afterwards.
          if (copyTo.getElementCount() == 0)
          {
            upper++;
            len++;
          }
          Element f1 = fromElem.getElement(fromElem.getElementIndex(offs));
          // A branch child longer than one character is split at offs. The split can change the
          // content length, so upper and len are shifted by the difference, and the blocks are
          // looked up again in the changed tree.
          if (!f1.isLeaf() && (f1.getEndOffset() - f1.getStartOffset()) > 1)
          {
            int cnt = getContent().length();
            this.splitElement(f1, offs, null, events, false, true);
            int diff = getContent().length() - cnt;
            upper = upper + diff;
            len = len + diff;
            sharedBlock = ElementUtils.findSharedParagraph(offs, len, this.getDefaultRootElement());
            local = ElementUtils.findSharedParent(offs, len, sharedBlock);
            fromElem = getParagraphElement(offs, local, true);
          }
          // The elements are removed before the text, and both steps are added to the same event
          // list.
          this.removeRange(sharedBlock, offs, upper, events);
          events.addEvent(getContent().remove(offs, len));

          if (copyTo.getElementCount() > 0)
          {
            // When the child at offs ends exactly at offs, the copied children go after it, not
            // before it.
            int childPos = fromElem.getElementIndex(offs);
            if (fromElem.getElement(childPos).getEndOffset() == offs)
              childPos++;
            this.createCopy(copyTo, fromElem, copyTo.getStartOffset(), copyTo.getEndOffset(), childPos);
            Element[] added = ElementUtils.getChildren(fromElem, childPos, copyTo.getElementCount());
            // The re-attached children are recorded as additions at childPos.
            events.getEventFor(fromElem, childPos, new Element[0], added);
            if (splice != 0)
              this.splice(sharedBlock, offs, events, false);
          }
          else
          {
            events.addEvent(getContent().insertString(offs, "\n"));
          }
        }
        else
        {//nothing to copy - make build in transaction
          // At the paragraph start, or after an HR, the range is simply cut out of the elements
          // and the text.
          removeRange(sharedBlock, offs, offs + len, events);
          events.addEvent(getContent().remove(offs, len));
        }
        completeBlock = true;
      }
      finally
      {
        // The finally block releases the lock only when an exception escapes. On success it is
        // released after the try, so it is never released twice.
        if (!completeBlock)
        {
          if (wlock == 1)
            writeUnlock();
        }
      }
      if (wlock == 1)
        writeUnlock();

      // The event's extra length runs from offs to the furthest offset that the recorded changes
      // touched.
      int end1 = events.getEndOffset() - offs;
      ExtendedDocuementEvent evt = new ExtendedDocuementEvent(this, offs, len,
          end1,
          DocumentEvent.EventType.REMOVE, this);
      events.fillEvent(evt);
      evt.end();
      // Listeners are notified first, and then the same event is sent out as an undoable edit.
      this.fireRemoveUpdate(evt);
      UndoableEditEvent ue = new UndoableEditEvent(this, evt);
      this.fireUndoableEditUpdate(ue);
      return true;
    }

    /// <summary>
    /// Removes from parent every child lying wholly within start..end and recurses into the
    /// children cut at either edge. Example: children spanning 0..5, 5..10 and 10..15 with a range
    /// of 3..12. The first and last children are trimmed recursively, and only the middle one is
    /// removed.
    /// </summary>
    private void removeRange(Element parent, int start, int end, EventList list)
    {
      if (parent.isLeaf())
        return;
      int childPosStart = parent.getElementIndex(start);
      int childPosEnd = parent.getElementIndex(end);
      Element childStart = parent.getElement(childPosStart);
      Element childEnd = parent.getElement(childPosEnd);
      int endPosStart = childStart.getEndOffset();
      int startPosStart = childStart.getStartOffset();
      int endPosEnd = childEnd.getEndOffset();
      int startPosEnd = childEnd.getStartOffset();

      if (childStart == childEnd)
      {
        // A child that covers exactly start..end is removed whole by widening the count to one.
        if ((startPosStart == start) && (endPosStart == end))
        {
          childPosEnd = childPosStart + 1;
        }//eo if exact start and end
        else
        {
          this.removeRange(childStart, start, end, list);
        }//start end different
      }//single element
      else
      {//start end different
        // A partly covered first child is trimmed and kept, so removal starts at the next index.
        if ((startPosStart < start))
        {
          this.removeRange(childStart, start, endPosStart, list);
          childPosStart++;
        }//endof start child cut
        if (endPosEnd > end)
        {//end child cut
          // An end child that starts at or after end is left untouched.
          if (startPosEnd < end)
          {
            this.removeRange(childEnd, startPosEnd, end, list);
          }  //eo end child
        }
        else
        {
          // The end child lies wholly within the range, so it is added to the removal.
          childPosEnd++;
        }
      }//eo start end different   
      int count = childPosEnd - childPosStart;
      if (count > 0)
      {
        Element[] children = new Element[0];
        Element[] removedElements = ElementUtils.getChildren(parent, childPosStart, count);
        bool non_editable_table_removal = false;
        foreach (Element element in removedElements)
        {
          // When tables may not be edited, a table part is emptied recursively instead of being
          // dropped. In that case no child of this batch is removed here, including siblings that
          // are not table parts.
          if (!this.allowTableEdit && ElementUtils.isTablePart(element, true))
          {
            //split remove event into single remove events for non removable tables
            this.removeRange(element, element.getStartOffset(), element.getEndOffset(), list);
            non_editable_table_removal = true;
          }
        }
        if (!non_editable_table_removal)
        {
          // The event is recorded before replace so that it holds the children still in place.
          if (list != null)
            list.getEventFor(parent, childPosStart, removedElements, children);
          ((BranchElement)parent).replace(childPosStart, count, children);
        }
      }
    }

    /// <summary>
    /// Removes one element and its text under the write lock and fires a single REMOVE event. A
    /// BadLocationException is only logged, and the event is still fired.
    /// </summary>
    private void removeComplete(Element toRemove)
    {
      int wlock = 0;
      int start = toRemove.getStartOffset();
      int end = toRemove.getEndOffset();
      EventList evt = new EventList();
      try
      {
        if (getCurrentWriter() != java.lang.Thread.currentThread())
        {
          writeLock();
          wlock = 1;
        }
        this.removeCompleteImpl(toRemove, evt);
        evt.addEvent(getContent().remove(start, end - start));
      }
      catch (javax.swing.text.BadLocationException be)
      {
        if (Logger.doesLog(1))
          Logger.error(be);
      }
      finally
      {
        if (wlock == 1)
          writeUnlock();
      }
      this.fireUpdateEvent(start, end - start, DocumentEvent.EventType.REMOVE, evt);
    }

    // ----- AbstractDocument methods --------------------
    /// <summary>Actually does the notification.</summary>
    protected override void fireRemoveUpdate(DocumentEvent e)
    {
      // While events are locked, the revision counter is not advanced and no listener is notified.
      if (!this.eventsLocked)
      {
        this.revision++;
        this.fireDocumentEvent(e);
      }
    }

    /// <summary>
    /// Builds one new element joining two neighbours that have equal attributes, or returns null
    /// when they cannot be joined. The result is not put into the tree; the caller must insert it.
    /// </summary>
    private Element spliceElements(Element leftElem, Element rightElem)
    {
      //no change if on the same element
      if (leftElem == rightElem || leftElem == null || rightElem == null)
        return null;
      if (!leftElem.getAttributes().isEqual(rightElem.getAttributes()))
        return null;
      // Leaves that are not content are never joined.
      if (leftElem.isLeaf() && !ElementUtils.isContent(leftElem))
        return null;
      if (rightElem.isLeaf() && !ElementUtils.isContent(rightElem))
        return null;

      if (leftElem.isLeaf() && rightElem.isLeaf())
      {
        // Two leaves become one leaf that runs from the left leaf's start to the right leaf's end.
        return createLeafElement(leftElem.getParentElement(),
                                 leftElem.getAttributes().copyAttributes(),
                                 leftElem.getStartOffset(),
                                 rightElem.getEndOffset());
      }

      // For branches, the children of both are cloned under a new parent: left children first,
      // then right children.
      Element[] children = new Element[leftElem.getElementCount() + rightElem.getElementCount()];
      BoxElement parent = createBranchElement(leftElem.getParentElement(),
                                              leftElem.getAttributes().copyAttributes());
      for (int count = 0; count < leftElem.getElementCount(); count++)
      {
        children[count] = ((ElementClonable)leftElem.getElement(count)).clone(parent);
      }
      int offset = leftElem.getElementCount();
      for (int count = 0; count < rightElem.getElementCount(); count++)
      {
        children[offset + count] = ((ElementClonable)rightElem.getElement(count)).clone(parent);
      }
      parent.replace(0, 0, children);
      return parent;
    }

    /// <summary>
    /// Changes one aspect of the doc type per call. Codes 0, 1 and 2 set the type to quirks, HTML
    /// or XHTML. Codes 3, 4 and 5 set the variant to Strict, Transitional or Frameset. Any other
    /// value changes nothing.
    /// </summary>
    [Obsolete]
    public virtual void setDocVariant(int docVariant)
    {
      cytanor.html.parser.DocType docType = getDocType();
      switch (docVariant)
      {
        case 1:
          {
            docType.setType(DocType.Type.HTML);
            break;
          }

        case 3:
          {
            docType.setVariant(DocType.Variant.Strict);
            break;
          }

        case 5:
          {
            docType.setVariant(DocType.Variant.Frameset);
            break;
          }

        case 2:
          {
            docType.setType(DocType.Type.XHTML);
            break;
          }

        case 4:
          {
            docType.setVariant(DocType.Variant.Transitional);
            break;
          }

        case 0:
          {
            docType.setType(DocType.Type.quirks);
            break;
          }
      }
    }

    /// <summary>
    /// Searches depth first for the first branch element whose resolved value for any key in set
    /// differs from the value in set. It returns that element's start offset, or -1 when no branch
    /// element differs. Only the top call has isRoot true.
    /// </summary>
    private int scanForAttributes(Element parent, AttributeSet set, bool isRoot)
    {
      int root = isRoot ? 1 : 0;

      for (int index = 0; index < parent.getElementCount(); index++)
      {
        Element child = parent.getElement(index);
        if (!(child is LeafElement))
        {

          java.util.Enumeration e = set.getAttributeNames();
          while (e.hasMoreElements())
          {
            object key = e.nextElement();
            object value = set.getAttribute(key);
            object cssvalue = null;
            if (key is HTML.Attribute)
            {
              HTML.Attribute attribute = (HTML.Attribute)key;
              AttributeFinder finder = GenericFinder.getFinder(attribute);
              // Attributes that are not inherited are checked only among the top parent's direct
              // children.
              if ((!finder.isInherited()) && (root == 0))
              {
                continue;
              }
              cssvalue = StyleResolver.getAttributeValue(child, finder);
            }
            else
            {
              if (key is CSS.Attribute)
              {
                CSS.Attribute attribute = (CSS.Attribute)key;
                AttributeFinder finder = GenericFinder.getFinder(attribute);
                if ((!finder.isInherited()) && (root == 0))
                {
                  continue;
                }
                cssvalue = StyleResolver.getAttributeValue(child, finder);
              }
              else
              {
                // Keys that are neither HTML nor CSS attributes are skipped at the top level.
                if (root != 0)
                {
                  continue;
                }
                else
                {
                  value = set.getAttribute(key);
                }
              }
            }
            if (value != null)
            {
              // Values are compared with Java equals; a null value in set matches only a null
              // resolved value.
              if (java.lang.Object.instancehelper_equals(value, cssvalue))
              {
                continue;
              }
            }
            else
            {
              if (cssvalue == null)
              {
                continue;
              }
            }
            return child.getStartOffset();
          }
        }

        // Leaves are compared with nothing, but every child, leaf or not, is searched in turn
        // before the next sibling.
        int val = this.scanForAttributes(child, set, false);
        if (val >= 0)
        {
          return val;
        }
      }
      return -1;
    }

    /// <summary>
    /// Records an undoable edit and then applies set to elem, either replacing or merging its
    /// attributes, before refreshing its computed attributes. list must not be null.
    /// </summary>
    private void setAttributeToElement(Element elem, AttributeSet set, bool replace, EventList list)
    {
      int replaceInt = replace ? 1 : 0;

      MutableAttributeSet attr = (MutableAttributeSet)elem.getAttributes();
      // The edit is added before the change is made.
      list.addEvent(new HtmlAttributeUndoableEdit(this, elem, set, replaceInt != 0));
      if (replaceInt != 0)
      {
        // Removing the set from itself clears every attribute before the new ones are added.
        attr.removeAttributes(attr);
      }
      attr.addAttributes(set);
      this.fillAttributes(elem);
    }
  }
}
