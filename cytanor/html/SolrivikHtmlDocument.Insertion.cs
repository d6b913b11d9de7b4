/*
 * Supplies resolved foreground and background colors and handles insertion into this HTML
 * document: HTML fragments, plain strings and paragraph breaks. The three element-relative HTML
 * insert methods share one pattern. Each takes the write lock only when the calling thread is not
 * already the writer, parses the fragment with parseLight at an element offset, and logs and
 * swallows failures. It then unlocks and fires an insert event and an undoable edit outside the
 * lock, while insertHTML hands off to pasteHTML. insertString and performParagraphBreak instead
 * edit the content and element tree directly, collect changes in an EventList and report them with
 * fireUpdateEvent after unlocking. Color and attribute resolution go through StyleResolver and the
 * styleResolver instance, and element lookups go through ElementUtils.
 */
using cytanor.html;
using cytanor.html.css;
using cytanor.html.utils;
using System;
using IKVM.Attributes;
namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : javax.swing.text.html.HTMLDocument, CssDocument
	{
		/// <summary>
		/// Reads the resolved COLOR value through StyleResolver, casts it to ColorValue and unwraps
		/// it to an AWT color.
		/// </summary>
		public virtual java.awt.Color getForeground(javax.swing.text.Element elem)
		{
			return ((cytanor.html.parser.converter.ColorValue) StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.COLOR)).getValue();
		}
		
		public virtual java.awt.Color getBackground(javax.swing.text.Element elem)
		{
			cytanor.html.parser.converter.ColorValue colorValue = (cytanor.html.parser.converter.ColorValue) StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.BACKGROUND_COLOR);
			// When no background color resolves through StyleResolver, the inherited HTMLDocument
			// lookup on the element's attribute set decides.
			if (colorValue != null)
			{
				return colorValue.getValue();
			}
			return base.getBackground(elem.getAttributes());
		}
		
		public virtual javax.swing.text.AbstractDocument.BranchElement createAnnonymousElement(javax.swing.text.Element parent)
		{
			// Each call builds a new ImpliedElement owned by this document with the given parent,
			// returned typed as a BranchElement.
			return (javax.swing.text.AbstractDocument.BranchElement) new SolrivikHtmlDocument.ImpliedElement(this, parent);
		}
		
		[Throws(new String[] {"javax.swing.text.BadLocationException", "java.io.IOException"})]
		public override void insertAfterEnd(javax.swing.text.Element elem, String htmlText)	
		{
			if (Logger.doesLog(4))
			{
				Logger.debug("SolrivikHtmlDocument:insertAfterEnd");
			}
			// locked records whether this call took the write lock, so the finally block releases
			// only a lock it acquired and an outer write-locked edit keeps its own.
			bool locked = false;
			javax.swing.text.AbstractDocument.DefaultDocumentEvent defaultDocumentEvent = null;
			javax.swing.text.Element element = elem.getParentElement();
			try
			{
				if (getCurrentWriter() != java.lang.Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				int parseEndOffset = elem.getEndOffset();
				// The fragment is parsed at elem's end offset with elem's parent passed as the
				// containing element; the two false flags differ from the true, true used by
				// insertAfterStart and insertBeforeEnd.
				defaultDocumentEvent = parseLight(new java.io.StringReader(htmlText), parseEndOffset, element, elem, false, false, null, null);
			}
			catch (Exception ex)
			{
				// Failures inside the try, including parse and location errors, are logged and
				// swallowed; defaultDocumentEvent then stays null and no event is fired.
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			
			// Events go out only after the lock is released and only when parsing produced an
			// event; listeners get the insert first, then an undoable edit wrapping the same
			// event.
			if (defaultDocumentEvent != null)
			{
				fireInsertUpdate(defaultDocumentEvent);
				var u = new javax.swing.@event.UndoableEditEvent(this, defaultDocumentEvent);
				fireUndoableEditUpdate(u);
			}
		}

		public virtual void insertHTML(String html, int position)
		{
			if (Logger.doesLog(4))
			{
				Logger.debug(new java.lang.StringBuilder("SolrivikHtmlDocument:insertHTML(").append(position).append(")").ToString());
			}
			// Start and end positions are equal, so the fragment replaces an empty range at
			// position.
			pasteHTML(html, position, position);
		}
		
		[Throws(new String[] {"javax.swing.text.BadLocationException", "java.io.IOException"})]
		public override void insertAfterStart(javax.swing.text.Element elem, String htmlText)	
		{
			if (Logger.doesLog(4))
			{
				Logger.debug("SolrivikHtmlDocument:insertAfterEnd");
			}
			bool locked = false;
			javax.swing.text.Element element = elem.getParentElement();
			javax.swing.text.AbstractDocument.DefaultDocumentEvent defaultDocumentEvent = null;
			try
			{
				if (getCurrentWriter() != java.lang.Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				int parseEndOffset = elem.getStartOffset();
				// Parsing starts at elem's start offset, still with elem's parent as the
				// containing element.
				defaultDocumentEvent = parseLight(new java.io.StringReader(htmlText), parseEndOffset, element, elem, true, true, null, null);
			}
			catch (Exception ex)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			
			if (defaultDocumentEvent != null)
			{
				fireInsertUpdate(defaultDocumentEvent);
				var u = new javax.swing.@event.UndoableEditEvent(this, defaultDocumentEvent);
				fireUndoableEditUpdate(u);
			}
		}

		[Throws(new String[] {"javax.swing.text.BadLocationException", "java.io.IOException"})]
		public override void insertBeforeEnd(javax.swing.text.Element elem, String htmlText)
		{
			if (Logger.doesLog(4))
			{
				Logger.debug("SolrivikHtmlDocument:insertAfterEnd");
			}
			bool locked = false;
			// Unlike the other two insert methods, elem itself is the containing element, and the
			// fragment is parsed at its end offset.
			javax.swing.text.Element element = elem;
			javax.swing.text.AbstractDocument.DefaultDocumentEvent defaultDocumentEvent = null;
			try
			{
				if (getCurrentWriter() != java.lang.Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				int parseEndOffset = elem.getEndOffset();
				defaultDocumentEvent = parseLight(new java.io.StringReader(htmlText), parseEndOffset, element, elem, true, true, null, null);
			}
			catch (Exception ex)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			
			if (defaultDocumentEvent != null)
			{
				fireInsertUpdate(defaultDocumentEvent);
				var u = new javax.swing.@event.UndoableEditEvent(this, defaultDocumentEvent);
				fireUndoableEditUpdate(u);
			}
		}

		[Throws(new String[] {"javax.swing.text.BadLocationException"})]
		public override void insertString(int offs, String str, javax.swing.text.AttributeSet a)	
		{
			if (Logger.doesLog(4))
			{
				Logger.debug(new java.lang.StringBuilder("SolrivikHtmlDocument:insertString(").append(offs).append(", \"").append(str).append("\")").ToString());
			}
			// A null string is ignored and an empty one returns early, so neither changes content
			// or fires an event.
			if (str != null)
			{
				if (str.Length == 0)
				{
					return;
				}
				javax.swing.text.Element paragraphElement = getParagraphElement(offs);
				javax.swing.text.Element leafAt = ElementUtils.getLeafAt(paragraphElement, offs);
				// The leaves on both sides of the caret decide whether the text lands at a link
				// boundary, goes before a non-content leaf, or is inserted into the run at offs.
				javax.swing.text.Element previousLeaf = ElementUtils.getLeafAt(paragraphElement, offs - 1);
				if (leafAt != null)
				{
					// Only an A element enclosing the leaf before the caret leads to the
					// link-boundary cases below, and only when ElementUtils.isRelated reports it
					// as unrelated to the paragraph.
					javax.swing.text.Element element = ElementUtils.findParentByTag(previousLeaf, HTML.Tag.A);
					if (element != null && !ElementUtils.isRelated(paragraphElement, element))
					{
						// Caret right at the link's end: the text is placed before leafAt and
						// takes leafAt's attributes rather than the caller's.
						if (element.getEndOffset() == offs)
						{
							insertStringBeforeStart(leafAt, str, leafAt.getAttributes());
							return;
						}
						if (element.getStartOffset() == offs)
						{
							// Caret at the link's start: the text goes in front of the whole
							// anchor element.
							insertStringBeforeStart(element, str, leafAt.getAttributes());
							return;
						}
						javax.swing.text.AttributeSet attributes = leafAt.getAttributes();
						// Caret on the anchor's last character, which is a CR leaf: the anchor is
						// split at offs and the text gets its own content leaf followed by a CR
						// leaf.
						if (element.getEndOffset() == offs + 1 && attributes.isDefined("CR"))
						{
							javax.swing.text.AbstractDocument.Content documentContent = this.getContent();
							var eventList = new SolrivikHtmlDocument.EventList();
							writeLock();
							try
							{
								javax.swing.text.Element parentElement = element.getParentElement();
								this.splitElement(element, offs, null, eventList, false, true);
								int subLength = str.Length;

								// Inserting str plus a newline after the CR and then deleting the
								// CR leaves str followed by a newline at offs; with offs 10 and
								// str "ab", "ab\n" ends up at 10..12, a net growth of 2.
								eventList.addEvent(documentContent.insertString(offs + 1, str + "\n"));
								eventList.addEvent(documentContent.remove(offs, 1));

								// The split reshaped the tree, so the leaf and its anchor are
								// looked up again from the saved parent.
								leafAt = ElementUtils.getLeafAt(parentElement, offs);
								element = ElementUtils.findParentByTag(leafAt, HTML.Tag.A);
								var mutableAttributeSet = (javax.swing.text.MutableAttributeSet)element.getAttributes();
								// The split-off element is renamed to HTML.Tag.SPAN, and the
								// attributes removed below do not carry over to the new paragraph.
								mutableAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, HTML.Tag.SPAN);

								mutableAttributeSet.removeAttribute(HTML.Attribute.HREF);
								mutableAttributeSet.removeAttribute(HTML.Attribute.NAME);
								mutableAttributeSet.removeAttribute(HTML.Attribute.ALT);
								mutableAttributeSet.removeAttribute(HTML.Attribute.CLASS);
								// The set returned by removeNonessentialAttributes replaces the
								// working set, and the count check below reads that returned set.
								mutableAttributeSet = ElementUtils.removeNonessentialAttributes(mutableAttributeSet, element.getParentElement());
								ElementUtils.clearTemp(mutableAttributeSet);

								// With one attribute left, createCopy is called for listParent at
								// childIndex, the elementCount children from childIndex are
								// collected for the event, and the single child at childIndex +
								// elementCount is removed; e.g. childIndex 2 with 3 children
								// removes index 5.
								if (mutableAttributeSet.getAttributeCount() == 1)
								{
									javax.swing.text.Element listParent = element.getParentElement();
									int childIndex = ElementUtils.getChildIndex(listParent, element);

									createCopy(element, listParent, element.getStartOffset(), element.getEndOffset(), childIndex);
									int elementCount = element.getElementCount();
									javax.swing.text.Element[] children = ElementUtils.getChildren(listParent, childIndex, elementCount);

									((javax.swing.text.AbstractDocument.BranchElement)listParent).replace(childIndex + elementCount, 1, new javax.swing.text.Element[0]);

									eventList.getEventFor(listParent, childIndex, new javax.swing.text.Element[] { element }, children);
									// leafAt is re-read because the removal shifted the children
									// of listParent.
									leafAt = ElementUtils.getLeafAt(listParent, offs);
								}

								parentElement = leafAt.getParentElement();
								// The leaf at offs is replaced by two leaves: a CONTENT leaf over
								// the inserted text and a one-character leaf flagged CR over the
								// newline after it.
								SolrivikHtmlDocument.ContentElement textElement = this.createLeafElement(parentElement, HTML.Tag.CONTENT, offs, offs + subLength);

								var simpleAttributeSet = new javax.swing.text.SimpleAttributeSet();
								simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, HTML.Tag.CONTENT);
								simpleAttributeSet.addAttribute("CR", java.lang.Boolean.TRUE);

								SolrivikHtmlDocument.ContentElement breakElement = this.createLeafElement(parentElement, simpleAttributeSet, offs + subLength, offs + subLength + 1);
								this.replaceElements(new javax.swing.text.Element[] { leafAt }, new javax.swing.text.Element[] { textElement, breakElement }, eventList);

								// Resolved styles are refilled for the anchor and both new leaves
								// while the lock is still held.
								this.styleResolver.fillAttributesNonLocked(element, null);
								this.styleResolver.fillAttributesNonLocked(textElement, null);
								this.styleResolver.fillAttributesNonLocked(breakElement, null);
							}
							finally
							{
								writeUnlock();
							}

							// The event reports only the length of str, not the added newline.
							this.fireUpdateEvent(offs, str.Length, javax.swing.@event.DocumentEvent.EventType.INSERT, eventList);
							return;
						}
					}
					else if (!ElementUtils.isContent(leafAt))
					{
						// When no unrelated anchor precedes the caret and the leaf there is not
						// content, the text goes in front of that leaf with the caller's
						// attributes.
						insertStringBeforeStart(leafAt, str, a);
						return;
					}
				}
				javax.swing.text.AbstractDocument.Content content = this.getContent();
				var events = new SolrivikHtmlDocument.EventList();
				// Newlines become spaces, so this path never adds a line break, and the length
				// used for the attribute range and the event matches what is inserted.
				str = str.Replace("\n", " ");

				// At a paragraph start or after a non-content leaf, the text is inserted after the
				// character at offs together with a copy of it, then the original is removed;
				// "Xab" at offs 0 with "hi" gives "XhiXab", then "hiXab".
				if (offs == paragraphElement.getStartOffset() || (previousLeaf != null && !ElementUtils.isContent(previousLeaf)))
				{
					String strNext = content.getString(offs, 1);
					events.add(content.insertString(offs + 1, str + strNext));
					events.add(content.remove(offs, 1));
				}
				else
				{
					events.add(content.insertString(offs, str));
				}

				javax.swing.text.Element insertedLeaf = ElementUtils.getLeafAt(paragraphElement, offs);
				// The caller's attributes are reduced by removeNonessentialAttributes against the
				// leaf's parent, and only a mismatch with the leaf now at offs restyles the range.
				javax.swing.text.MutableAttributeSet insertAttributes = (javax.swing.text.MutableAttributeSet)ElementUtils.removeNonessentialAttributes(a, insertedLeaf.getParentElement());
				if (!StyleResolver.matchesAttributes(insertedLeaf, insertAttributes))
				{
					writeLock();
					try
					{
						setCharacterAttributesSegment(offs, str.Length, paragraphElement, insertAttributes, false, false, events);
						// Splicing at both ends of the new range, offs and offs + str.Length, runs
						// after the attributes are applied.
						splice(paragraphElement, offs, events, false);
						splice(paragraphElement, offs + str.Length, events, false);
					}
					finally
					{
						writeUnlock();
					}
				}

				fireUpdateEvent(offs, str.Length, javax.swing.@event.DocumentEvent.EventType.INSERT, events);
			}
		}
		
		public virtual void performParagraphBreak(int pos)
		{
			if (Logger.doesLog(4))
			{
				Logger.debug(new java.lang.StringBuilder("SolrivikHtmlDocument:performParagraphBreak( ").append(pos).append(" )").ToString());
			}
			javax.swing.text.Element paragraphElement = getParagraphElement(pos);
			// Inside table parts a break is refused with look-and-feel error feedback unless
			// allowTableEdit is set.
			if (!allowTableEdit && ElementUtils.isTablePart(paragraphElement))
			{
				javax.swing.UIManager.getLookAndFeel().provideErrorFeedback(null);
				return;
			}
			javax.swing.text.Element leafAt = ElementUtils.getLeafAt(paragraphElement, pos);
			// When the leaf at pos is a non-content paragraph leaf, a paragraph holding one space
			// is inserted before it instead of splitting anything.
			if (leafAt != null && !ElementUtils.isContent(leafAt) && isParagraph(leafAt))
			{
				try
				{
					insertBeforeStart(leafAt, "<p> </p>");
				}
				catch (java.io.IOException e)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(e);
					}
				}
				catch (javax.swing.text.BadLocationException e2)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(e2);
					}
				}
			}
			else
			{
				javax.swing.text.Element listItemParent = ElementUtils.findListItemParent(paragraphElement);
				var eventList = new SolrivikHtmlDocument.EventList();
				bool locked = false;
				bool replaced = false;
				try
				{
					if (getCurrentWriter() != java.lang.Thread.currentThread())
					{
						writeLock();
						locked = true;
					}
					int endOffset = paragraphElement.getEndOffset();
					int startOffset = paragraphElement.getStartOffset();
					if (listItemParent != null)
					{
						// A list paragraph of length one or less holds at most its line end, so a
						// break there leaves the list instead of splitting the item.
						if (endOffset - startOffset <= 1)
						{
							javax.swing.text.Element listContainer = ElementUtils.findListContainer(listItemParent);
							if (listContainer != null)
							{
								javax.swing.text.Element outerListContainer = ElementUtils.findListContainer(listContainer);
								// In a nested list the item is outdented one level; in a top-level
								// list changeListStatus is called on it with the list's ordered
								// flag.
								if (outerListContainer != null)
								{
									changeIndent(-1, startOffset, 1, false);
								}
								else
								{
									object listTag = listContainer.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
									var isOrderedList = listTag == HTML.Tag.OL;
									changeListStatus(startOffset, 1, isOrderedList);
								}
							}
							else
							{
								// convert the list item in to a standard item
								var branchElement = this.createBranchElement(listItemParent.getParentElement(), this.configuration.getDefaultBlock());

								// With no list container, the item is replaced by a default block
								// holding one CR content leaf that spans the item's whole range.
								checkDefaultStyle(branchElement);
								var simpleAttributeSet = new javax.swing.text.SimpleAttributeSet();
								simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, HTML.Tag.CONTENT);
								simpleAttributeSet.addAttribute("CR", java.lang.Boolean.TRUE);

								javax.swing.text.Element leafElement = this.createLeafElement((javax.swing.text.Element)branchElement, simpleAttributeSet, listItemParent.getStartOffset(), listItemParent.getEndOffset());
								((javax.swing.text.AbstractDocument.BranchElement)branchElement).replace(0, 0, new javax.swing.text.Element[] { leafElement });

								replaceElements(new javax.swing.text.Element[] { listItemParent }, new javax.swing.text.Element[] { branchElement }, eventList);
								replaced = true;
							}
							// This return skips the fireUpdateEvent call at the end of the method;
							// only the replacement path fires its event, in the finally block.
							return;
						}
						// A non-empty list item is split at pos as a whole, while an ordinary
						// paragraph is split with the fifth flag set to true.
						splitElement(listItemParent, pos, null, eventList, false, true);
					}
					else
					{
						splitElement(paragraphElement, pos, null, eventList, true, true);
					}
				}
				catch (javax.swing.text.BadLocationException e)
				{
					// A location error is logged, and control still reaches the INSERT event
					// below.
					if (Logger.doesLog(1))
					{
						Logger.error(e);
					}
				}
				finally
				{
					if (locked)
					{
						writeUnlock();
					}
					if (replaced)
					{
						fireUpdateEvent(pos, 1, javax.swing.@event.DocumentEvent.EventType.CHANGE, eventList);
					}
				}

				// Reached after the split paths and after a caught exception; the break is
				// reported as an INSERT of one character at pos.
				fireUpdateEvent(pos, 1, javax.swing.@event.DocumentEvent.EventType.INSERT, eventList);
			}
		}
	}
}
