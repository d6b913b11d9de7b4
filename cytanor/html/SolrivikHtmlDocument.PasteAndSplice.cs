/*
 * Implements paste, removal, body reset and element merging for the styled HTML document, along
 * with its element factories and event gating. Each mutation follows one pattern. It takes the
 * write lock only if the current thread is not already the writer, and records every content and
 * structural change in an EventList. It releases the lock in finally, then builds and fires one
 * document event from that list. pasteHTML reduces clipboard fragment markup to its marked range
 * before inserting it, and splice merges matching neighbours across a boundary, recursing into
 * merged branches.
 */
using System;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using IKVM.Runtime;
using java.awt;
using java.io;
using java.lang;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using Boolean = java.lang.Boolean;
using Exception = System.Exception;
using HTMLDocument = javax.swing.text.html.HTMLDocument;
using Object = java.lang.Object;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
using Thread = java.lang.Thread;

namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument, Document
	{
		/// <summary>
		/// Replaces start..end with the parsed html and reports both as a single INSERT event.
		/// Exceptions that map to java.lang.Exception are logged and swallowed, so an event is
		/// still fired for whatever changed before the failure.
		/// </summary>
		public virtual void pasteHTML(string html, int start, int end, object sourceID)
		{
			if (Logger.doesLog(4))
			{
				Logger.debug(new StringBuilder().append("SolrivikHtmlDocument:pasteHTML(").append(start)
					.append(")")
					.toString());
				Logger.debug("PASTE CONTENT START ###");
				Logger.debug(html);
				Logger.debug("PASTE CONTENT END ###");
			}
			// Ranges crossing a table are refused with error feedback and no event unless
			// allowTableEdit is set, which clearBody does while it runs.
			if (!allowTableEdit && ElementUtils.crossesTable(start, end, getDefaultRootElement()))
			{
				UIManager.getLookAndFeel().provideErrorFeedback(null);
				return;
			}
			var eventList = new EventList();
			var oldLength = 0;
			var editLines = 0;
			var locked = false;
			try
			{
				// Reentrant locking: a thread that already writes is not locked again, and the
				// finally unlocks only what this method took.
				if (getCurrentWriter() != Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				if (end > start)
				{
					// The removal goes into the same eventList, so the fired event and its undo
					// cover both removal and insertion.
					removeImpl(start, end - start, eventList);
				}
				// Read after the removal so the later length difference counts only inserted
				// characters.
				oldLength = getContent().length();
				// Markup that holds both fragment markers is parsed into a scratch document
				// sharing this document's properties. The parser's content offsets select the
				// range that is written back out as inline HTML and replaces html. If the offsets
				// are null, html is used unchanged.
				if (html.Contains("Fragment-->"))
				{
					if (html.Contains("<!--StartFragment-->"))
					{
						if (html.Contains("<!--EndFragment-->"))
						{
							var solrivikHtmlDocument = new SolrivikHtmlDocument();
							solrivikHtmlDocument.writeLock();
							solrivikHtmlDocument.setDocumentProperties(getDocumentProperties());
							solrivikHtmlDocument.setDocumentProperty("IgnoreCharsetDirective", Boolean.TRUE);
							var branchElement = (AbstractDocument.BranchElement) solrivikHtmlDocument.getRootElements()[0];
							var childCount = branchElement.getChildCount();
							// Empties the scratch root so the parser builds into a blank tree from
							// offset 0.
							branchElement.replace(0, childCount, new Element[0]);
							var solrivikHtmlParser = new SolrivikHtmlParser();
							solrivikHtmlParser.parse(new StringReader(html), solrivikHtmlDocument, branchElement, 0, null,
								false, sourceID);
							solrivikHtmlDocument.writeUnlock();
							var contentOffsets = solrivikHtmlParser.getContentOffsets();
							if (contentOffsets != null)
							{
								var stringWriter = new StringWriter();
								var solrivikHtmlWriter = new SolrivikHtmlWriter(stringWriter, solrivikHtmlDocument, contentOffsets[0],
									contentOffsets[1] - contentOffsets[0]);
								solrivikHtmlWriter.setAllowStyleSpan(true);
								solrivikHtmlWriter.setInlineMode(true);
								solrivikHtmlWriter.write();
								html = stringWriter.toString();
							}
						}
					}
				}
				parseLight(new StringReader(html), start, null, null, false, false, eventList, sourceID);
				// Example: start 10, content length 100 before and 125 after gives insertEnd 35,
				// so the last inserted character is at 34.
				var insertEnd = start + getContent().length() - oldLength;
				// Only edits with a sourceID try appendEditLine. When it reports true, editLines
				// counts that character so insertedLength excludes it.
				if (insertEnd > 0 && sourceID != null &&
				    appendEditLine(eventList, insertEnd - 1))
				{
					editLines++;
				}
			}
			catch (Exception ex)
			{
				var mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				if (Logger.doesLog(1))
				{
					Logger.error(mapped);
				}
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			// The event's change range comes from the offsets gathered in eventList, which can
			// extend beyond start..start+insertedLength when a removal preceded the insert.
			var startOffset = eventList.getStartOffset();
			var eventLength = eventList.getEndOffset() - startOffset;
			var insertedLength = getContent().length() - oldLength - editLines;
			var fireEvent = new ExtendedDocuementEvent(this, start, insertedLength, startOffset, eventLength,
				DocumentEvent.EventType.INSERT, this);
			eventList.fillEvent(fireEvent);
			fireEvent.end();
			// Listeners and undo observers are notified after the write lock has been released.
			fireInsertUpdate(fireEvent);
			fireUndoableEditUpdate(new UndoableEditEvent(this, fireEvent));
		}

		public virtual void insertImage(Image image, int pos, File location)
		{
			this.insertImage(image, pos, null, location);
		}

		/// <summary>
		/// Same conditional locking as pasteHTML; the REMOVE event is built from eventList after
		/// unlocking.
		/// </summary>
		public override void remove(int offs, int len)
		{
			var eventList = new EventList();
			var locked = false;
			try
			{
				if (getCurrentWriter() != Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				removeImpl(offs, len, eventList);
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			fireUpdateEvent(offs, len, DocumentEvent.EventType.REMOVE, eventList);
		}

		/// <summary>
		/// Only an element named HTML may lack a parent, since it is the root; any other parentless
		/// request throws.
		/// </summary>
		protected internal virtual BoxElement createBranchElement(Element parent, AttributeSet a)
		{
			if (parent == null)
			{
				if (a.getAttribute(StyleConstants.NameAttribute) != HTML.Tag.HTML)
				{
					throw new IllegalArgumentException("Cannot create an element without parent!");
				}
			}
			return new BoxElement(this, parent, a);
		}

		/// <summary>
		/// Runs the resolver's non-locking fill under this document's write lock, taking the lock
		/// only when the thread does not already hold it.
		/// </summary>
		protected internal virtual void fillAttributes(Element root)
		{
			var locked = false;
			try
			{
				if (getCurrentWriter() != Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				styleResolver.fillAttributesNonLocked(root, null);
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
		}

		/// <summary>
		/// Clears the flag that fireInsertUpdate and fireChangedUpdate check before notifying.
		/// </summary>
		private void unlockEvents()
		{
			eventsLocked = false;
		}

		/// <summary>
		/// While set, insert and change notifications are dropped and revision is not incremented.
		/// </summary>
		private void lockEvents()
		{
			eventsLocked = true;
		}

		/// <summary>
		/// Returns true when the class resource location starts with a fixed prefix, or when the
		/// current stack trace contains, for some row of PATH, all of that row's strings in order.
		/// Exceptions in the first two checks are swallowed.
		/// </summary>
		private bool isInitialized()
		{
			try
			{
				var text = String.instancehelper_toLowerCase(Object.instancehelper_getClass(this).getResource("")
					.toString());
				if (String.instancehelper_startsWith(text, "jar:http://www.vendor.example/_media/other-products/jwebengine/samples/"))
				{
					return true;
				}
			}
			catch (Exception)
			{
			}
			try
			{
				// When the system property cytanor.html.dump equals "true" ignoring case, the
				// current stack trace is written to a file in the working directory; failures are
				// ignored.
				if (String.instancehelper_equalsIgnoreCase("true", java.lang.System.getProperty("cytanor.html.dump")))
				{
					var printWriter = new PrintWriter(new File("./JWebEngine.dump"));
					Throwable.instancehelper_printStackTrace(new Throwable(), printWriter);
					printWriter.close();
				}
			}
			catch (Exception)
			{
			}
			var byteArrayOutputStream = new ByteArrayOutputStream();
			var traceWriter = new PrintWriter(byteArrayOutputStream);
			Throwable.instancehelper_printStackTrace(new Throwable(), traceWriter);
			traceWriter.flush();
			var stackTrace = byteArrayOutputStream.toString();
			// Each search starts just after the previous match, so a row's entries must occur in
			// order: row {"a","b"} matches "..a..b" but not "..b..a". An empty PATH yields false.
			for (var i = 0; i < PATH.Length; i++)
			{
				var entries = PATH[i];
				var index = -1;
				var found = true;
				for (var j = 0; j < entries.Length; j++)
				{
					var next = String.instancehelper_indexOf(stackTrace, entries[j], index + 1);
					if (next < 0)
					{
						found = false;
						break;
					}
					index = next;
				}
				if (found)
				{
					return true;
				}
			}
			return false;
		}

		protected internal virtual ContentElement createLeafElement(Element parent, AttributeSet a,
			int startOffs, int endOffs)
		{
			return new ContentElement(this, parent, a, startOffs, endOffs);
		}

		/// <summary>
		/// Replaces a run of consecutive siblings starting at old[0] under old[0]'s parent and
		/// records it in list. A null or empty old is a no-op, so newElems are never inserted on
		/// their own.
		/// </summary>
		private void replaceElements(Element[] old, Element[] newElems, EventList list)
		{
			if (old == null || old.Length == 0)
			{
				return;
			}
			var branchElement = (AbstractDocument.BranchElement) old[0].getParentElement();
			var childIndex = ElementUtils.getChildIndex(branchElement, old[0]);
			branchElement.replace(childIndex, old.Length, newElems);
			list.getEventFor(branchElement, childIndex, old, newElems);
		}

		/// <summary>
		/// Resets the model to an empty body: one BODY branch holding a single CR content leaf over
		/// a newline. Styles are reset from property ps, with an optional default font from pp.
		/// allowTableEdit is held true for the duration and cleared in finally.
		/// </summary>
		private void clearBody(EventList @event)
		{
			var modelLength = getModelLength();
			siteCount++;
			var locked = false;
			try
			{
				allowTableEdit = true;
				if (getCurrentWriter() != Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				var branchElement = (AbstractDocument.BranchElement) getDefaultRootElement();
				var content = getContent();
				// After all content is removed the length is read again; a newline is inserted
				// only if nothing remains, giving the 0..1 leaf its character.
				if (modelLength > 0)
				{
					@event.add(content.remove(0, modelLength));
					modelLength = getModelLength();
				}
				if (modelLength <= 0)
				{
					@event.add(content.insertString(0, "\n"));
				}
				var simpleAttributeSet = new SimpleAttributeSet();
				simpleAttributeSet.addAttribute(StyleConstants.NameAttribute, HTML.Tag.BODY);
				var element = createBranchElement(branchElement, simpleAttributeSet);
				simpleAttributeSet = new SimpleAttributeSet();
				simpleAttributeSet.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
				simpleAttributeSet.addAttribute("CR", Boolean.TRUE);
				var array = new Element[]
				{
					createLeafElement(element, simpleAttributeSet, 0, 1)
				};
				element.replace(0, 0, array);
				array = new Element[]
				{
					element
				};
				// A null children result counts as zero elements to replace and as an empty old
				// list in the event.
				var children = ElementUtils.getChildren(branchElement, 0, branchElement.getElementCount());
				branchElement.replace(0, (children == null) ? 0 : children.Length, array);
				// Records the outgoing styles so undo can restore them.
				@event.add(new StyleSheetClearEdit(this, styleResolver.getStyles()));
				var styles = new Styles("INLINE", (Styles) getProperty(ps));
				styleResolver.setStyles(styles);
				var value = getProperty(pp);
				if (value != null)
				{
					// A Font becomes CSS size, family, italic and bold as an initial body rule; a
					// MutableAttributeSet is added as is. The two checks are independent.
					if (value is Font)
					{
						var fontAttributes = new SimpleAttributeSet();
						var font = (Font) value;
						FontSize.staticInit();
						fontAttributes.addAttribute(CSS.Attribute.FONT_SIZE, new FontSize(font.getSize(), true));
						CSS.setFontFamily(fontAttributes, font.getName());
						CSS.setFontStyle(fontAttributes, font.isItalic());
						CSS.setFontWeight(fontAttributes, font.isBold());
						styles.addInitialRule("body", fontAttributes, null);
					}
					if (value is MutableAttributeSet)
					{
						styles.addInitialRule("body", (MutableAttributeSet) value, null);
					}
				}
				ElementUtils.clearTemp(branchElement);
				ElementUtils.clearTemp(element);
				fillAttributes(branchElement);
				@event.getEventFor(branchElement, 0,
					(children == null) ? new Element[0] : children, array);
			}
			catch (BadLocationException ex)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			finally
			{
				allowTableEdit = false;
				if (locked)
				{
					writeUnlock();
				}
			}
		}

		/// <summary>
		/// Merges the children of elem on either side of position when their attributes match both
		/// ways and each is a branch or content leaf. With autoBlockSplice, the paragraphs at
		/// position-1 and position are compared instead, and two block-display elements always
		/// merge. Positions below 1 or at or beyond elem's end are ignored.
		/// </summary>
		private void splice(Element elem, int position, EventList docEvent, bool autoBlockSplice)
		{
			if (position < 1 || position >= elem.getEndOffset())
			{
				return;
			}
			Element previous;
			Element next;
			if (autoBlockSplice)
			{
				previous = getParagraphElement(position - 1);
				next = getParagraphElement(position);
			}
			else
			{
				previous = elem.getElement(elem.getElementIndex(position - 1));
				next = elem.getElement(elem.getElementIndex(position));
			}
			// One child spans the boundary, so the merge is attempted inside it unless it is a
			// leaf.
			if (previous == next)
			{
				if (previous != null && !previous.isLeaf())
				{
					splice(previous, position, docEvent, false);
				}
				return;
			}
			var merge =
				StyleResolver.matchesAttributes(previous, next.getAttributes()) &&
				StyleResolver.matchesAttributes(next, previous.getAttributes()) &&
				(!previous.isLeaf() || ElementUtils.isContent(previous)) &&
				(!next.isLeaf() || ElementUtils.isContent(next));
			if (autoBlockSplice)
			{
				var displayValue = (DisplayValue) StyleResolver.getAttributeValue(previous, AttributeFinder.DISPLAY);
				var displayValue2 = (DisplayValue) StyleResolver.getAttributeValue(next, AttributeFinder.DISPLAY);
				if (displayValue != null && displayValue.isBlockElement() && displayValue2 != null &&
				    displayValue2.isBlockElement())
				{
					merge = true;
				}
			}
			if (merge)
			{
				// Two leaves become one leaf with a copy of previous's attributes; for example
				// [5,8) and [8,12) become [5,12).
				if (previous.isLeaf() && next.isLeaf())
				{
					var oldElems = new Element[]
					{
						previous,
						next
					};
					var newElems = new Element[]
					{
						createLeafElement(elem, previous.getAttributes().copyAttributes(), previous.getStartOffset(),
							next.getEndOffset())
					};
					var index = ElementUtils.getChildIndex(elem, previous);
					((AbstractDocument.BranchElement) elem).replace(index, 2, newElems);
					if (docEvent != null)
					{
						docEvent.getEventFor(elem, index, oldElems, newElems);
					}
				}
				else
				{
					// Branch case: next's children move into previous, and an empty trailing child
					// of previous (start equals end) is dropped as well.
					Element spliced = null;
					var last = previous.getElement(previous.getElementCount() - 1);
					var addLastEvent = 0;
					if (last != null && last.getStartOffset() == last.getEndOffset())
					{
						addLastEvent = 1;
					}
					// spliceElements is tried only when events are recorded. A non-null result
					// takes the place of previous's last non-empty child and next's first child.
					if (docEvent != null)
					{
						var lastIndex = previous.getElementCount() - 1 - addLastEvent;
						// Clamped to 0 when previous holds only the empty trailing child.
						lastIndex = (lastIndex < 0) ? 0 : lastIndex;
						spliced = spliceElements(previous.getElement(lastIndex), next.getElement(0));
					}
					Element[] removed;
					if (spliced != null)
					{
						if (addLastEvent > 0)
						{
							removed = new Element[]
							{
								previous.getElement(previous.getElementCount() - 2),
								last
							};
						}
						else
						{
							removed = new Element[]
							{
								previous.getElement(previous.getElementCount() - 1)
							};
						}
					}
					else if (addLastEvent > 0)
					{
						removed = new Element[]
						{
							last
						};
					}
					else
					{
						removed = new Element[0];
					}
					var added = new Element[next.getElementCount()];
					for (var j = 0; j < next.getElementCount(); j++)
					{
						if (spliced != null && j == 0)
						{
							added[j] = spliced;
						}
						else
						{
							var child = next.getElement(j);
							if (child is ElementClonable)
							{
								added[j] = ((ElementClonable) child).clone(previous);
							}
							else
							{
								Logger.error("The current document object is not a valid SolrivikHtml document.");
							}
						}
					}
					// The removed elements are the tail of previous, so replacement starts at its
					// count minus their number.
					var replaceIndex = previous.getElementCount() - removed.Length;
					((AbstractDocument.BranchElement) previous).replace(replaceIndex, removed.Length, added);
					if (docEvent != null)
					{
						docEvent.getEventFor(previous, replaceIndex, removed, added);
					}
					// After next is removed, the call recurses into previous at the same position
					// to merge the children that are now adjacent.
					removeCompleteImpl(next, docEvent);
					splice(previous, position, docEvent, false);
				}
				// The newline just before the boundary is deleted when it lies in a content leaf,
				// joining both parts into one line; this happens only when docEvent is present.
				var crPosition = position - 1;
				try
				{
					if (docEvent != null && "\n".Equals(getText(crPosition, 1)) &&
					    ElementUtils.isContent(ElementUtils.getLeafAt(previous, crPosition)))
					{
						UndoableEdit undoableEdit = getContent().remove(crPosition, 1);
						docEvent.addEvent(undoableEdit);
					}
				}
				catch (BadLocationException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
			}
		}

		/// <summary>
		/// revision counts only the insert and change events actually fired.
		/// </summary>
		protected override void fireInsertUpdate(DocumentEvent e)
		{
			if (!eventsLocked)
			{
				revision++;
				fireDocumentEvent(e);
			}
		}

		protected override void fireChangedUpdate(DocumentEvent e)
		{
			if (!eventsLocked)
			{
				revision++;
				fireDocumentEvent(e);
			}
		}
	}
}
