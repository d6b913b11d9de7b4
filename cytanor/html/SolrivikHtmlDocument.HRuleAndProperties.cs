/*
 * Provides editing and lookup operations on an HTML text model built from nested branch and leaf
 * elements. It covers inserting horizontal rules, building the default html/body root, changing
 * paragraph and element attributes, finding word gaps, and resolving referrer URLs, charsets and
 * timeouts. insertHRule, setParagraphAttributes and setElementAttributes take the document write
 * lock and collect their structural and attribute changes in an EventList. They release the lock
 * and then fire one update event for the whole change. Style resolution ties the steps together:
 * display values decide where elements are split or wrapped, and changed elements get their
 * resolved attributes refilled.
 */
using System;

namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : global::javax.swing.text.html.HTMLDocument, global::cytanor.html.CssDocument, global::javax.swing.text.Document
	{
		/// <summary>
		/// Places an HR leaf at pos. When pos is inside a paragraph, the paragraph is split there
		/// first so the rule becomes a sibling of the two halves in their parent. When the leaf at
		/// pos is already an HR, no split is made and the new rule goes into the current block.
		/// </summary>
		public virtual void insertHRule(int pos)
		{
			// getParagraphElement can return a leaf, and a leaf cannot take a child, so the search
			// climbs to the nearest enclosing block.
			global::javax.swing.text.Element paragraphElement = getParagraphElement(pos);
			if (paragraphElement.isLeaf())
			{
				paragraphElement = global::cytanor.html.utils.ElementUtils.findNextHigherBlock(paragraphElement);
			}
			object attribute = paragraphElement.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
			global::javax.swing.text.Element leafAt = global::cytanor.html.utils.ElementUtils.getLeafAt(paragraphElement, pos);
			// The tag of the leaf under pos, or null when no leaf covers it. It is compared
			// against HR below to skip splitting.
			object attribute2 = (leafAt == null) ? null : leafAt.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
			global::cytanor.html.parser.converter.DisplayValue displayValue = (global::cytanor.html.parser.converter.DisplayValue)global::cytanor.html.css.StyleResolver.getAttributeValue(paragraphElement, global::cytanor.html.finder.AttributeFinder.DISPLAY);
			global::cytanor.html.SolrivikHtmlDocument.EventList eventList = new global::cytanor.html.SolrivikHtmlDocument.EventList();
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			try
			{
				// The lock is taken only when this thread is not already the writer, so the method
				// also works inside an outer write. num remembers whether the finally block must
				// unlock.
				bool flag = getCurrentWriter() != global::java.lang.Thread.currentThread();
				if (flag)
				{
					writeLock();
					num = 1;
				}
				if (attribute2 != global::cytanor.html.css.HTML.Tag.HR)
				{
					// Content that sits directly in body, or in an element displayed as a list
					// item, is first wrapped in an implied paragraph. The split below then cuts
					// that wrapper rather than the body or the list item.
					if (attribute == global::cytanor.html.css.HTML.Tag.BODY || (displayValue != null && displayValue.getDisplay() == global::cytanor.html.parser.converter.DisplayValue.LIST_ITEM))
					{
						paragraphElement = wrapImpliedElement(pos, eventList);
					}
					// No split is needed at the very start of the element. After a split, pos
					// moves up by one and num2 records it, so the update event can start one
					// character earlier.
					bool flag2 = pos > paragraphElement.getStartOffset();
					if (flag2)
					{
						splitElement(paragraphElement, pos, null, eventList, false, true);
						num2 = 1;
						pos++;
					}
					// The rule is inserted into the parent, next to the paragraph (or its two
					// halves).
					paragraphElement = paragraphElement.getParentElement();
				}
				// num3 is 1 exactly when a split happened. It widens the fired range, e.g. pos 10
				// split gives pos 11 and an event at offset 10, length 2.
				num3 = ((num2 == 0) ? 0 : 1);
				global::javax.swing.text.SimpleAttributeSet simpleAttributeSet = new global::javax.swing.text.SimpleAttributeSet();
				simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, global::cytanor.html.css.HTML.Tag.HR);
				int offset = pos;
				global::javax.swing.text.AbstractDocument.Content content = getContent();
				// This grows the text by one newline at offset. Trace with "abc", offset 1: insert
				// "\nb" at 2 gives "ab\nbc", remove(1,1) gives "a\nbc". The newline now sits at
				// offset and the old character moves to offset+1.
				string @string = content.getString(offset, 1);
				eventList.addEvent(content.insertString(offset + 1, "\n" + @string));
				eventList.addEvent(content.remove(offset, 1));
				global::javax.swing.text.Element leafAt2 = global::cytanor.html.utils.ElementUtils.getLeafAt(paragraphElement, offset);
				// The leaf that covered offset is shrunk to start at offset+1, leaving [offset,
				// offset+1) free for the HR leaf.
				cropElement(leafAt2, offset + 1, leafAt2.getEndOffset(), eventList);
				global::cytanor.html.SolrivikHtmlDocument.ContentElement contentElement = createLeafElement(paragraphElement, simpleAttributeSet, pos, pos + 1);
				// The index is taken before the insert, so the HR lands just before the cropped
				// leaf in the parent.
				int elementIndex = paragraphElement.getElementIndex(offset);
				global::javax.swing.text.Element[] array = new global::javax.swing.text.Element[]
				{
					contentElement
				};
				((global::javax.swing.text.AbstractDocument.BranchElement)paragraphElement).replace(elementIndex, 0, array);
				// Records the child replacement so the fired event and undo see the new HR
				// element.
				eventList.getEventFor(paragraphElement, elementIndex, new global::javax.swing.text.Element[0], array);
			}
			catch (global::javax.swing.text.BadLocationException er)
			{
				// A bad offset is only logged at level 1. The lock is still released and the
				// update event still fires.
				bool flag3 = global::cytanor.html.utils.Logger.doesLog(1);
				if (flag3)
				{
					global::cytanor.html.utils.Logger.error(er);
				}
			}
			finally
			{
				bool flag5 = num != 0;
				if (flag5)
				{
					writeUnlock();
				}
			}
			fireUpdateEvent(pos - num3, 1 + num3, global::javax.swing.@event.DocumentEvent.EventType.INSERT, eventList);
		}

		/// <summary>
		/// Rebuilds the model as html &gt; body &gt; one content leaf covering [0,1). Any existing
		/// text is cleared and replaced by a single newline for that leaf to span.
		/// </summary>
		protected override global::javax.swing.text.AbstractDocument.AbstractElement createDefaultRoot()
		{
			try
			{
				writeLock();
				global::javax.swing.text.SimpleAttributeSet simpleAttributeSet = new global::javax.swing.text.SimpleAttributeSet();
				try
				{
					global::javax.swing.text.AbstractDocument.Content content = getContent();
					int modelLength = getModelLength();
					bool flag = modelLength > 0;
					if (flag)
					{
						// Old text is removed first. The length is then read again, because a
						// newline is inserted only when the model is actually empty afterwards.
						content.remove(0, modelLength);
						modelLength = getModelLength();
					}
					bool flag2 = modelLength <= 0;
					if (flag2)
					{
						content.insertString(0, "\n");
					}
				}
				catch (global::javax.swing.text.BadLocationException er)
				{
					bool flag3 = global::cytanor.html.utils.Logger.doesLog(1);
					if (flag3)
					{
						global::cytanor.html.utils.Logger.error(er);
					}
				}
				simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, global::cytanor.html.css.HTML.Tag.HTML);
				// One attribute set is reused for all three elements. copyAttributes gives each
				// branch its own snapshot, and removeAttributes with itself empties the working
				// set before the next tag is added.
				global::cytanor.html.SolrivikHtmlDocument.BoxElement boxElement = createBranchElement(null, simpleAttributeSet.copyAttributes());
				simpleAttributeSet.removeAttributes(simpleAttributeSet);
				simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, global::cytanor.html.css.HTML.Tag.BODY);
				global::cytanor.html.SolrivikHtmlDocument.BoxElement boxElement2 = createBranchElement(boxElement, simpleAttributeSet.copyAttributes());
				simpleAttributeSet.removeAttributes(simpleAttributeSet);
				simpleAttributeSet.addAttribute(javax.swing.text.StyleConstants.NameAttribute, global::cytanor.html.css.HTML.Tag.CONTENT);
				global::cytanor.html.SolrivikHtmlDocument.ContentElement contentElement = createLeafElement(boxElement2, simpleAttributeSet, 0, 1);
				global::javax.swing.text.Element[] array = new global::javax.swing.text.Element[]
				{
					contentElement
				};
				boxElement2.replace(0, 0, array);
				// The one-slot array is reused: after holding the content leaf for body, it holds
				// body for insertion under html.
				array[0] = boxElement2;
				boxElement.replace(0, 0, array);
				// Style attributes are filled for the whole tree only when a style resolver is
				// already set; otherwise the root is returned unstyled.
				bool flag4 = styleResolver != null;
				if (flag4)
				{
					fillAttributes(boxElement);
				}
				return boxElement;
			}
			finally
			{
				writeUnlock();
			}
		}

		/// <summary>
		/// Fills resolved attributes lazily, and only when the calling thread is the current writer
		/// and the element lacks the FLAG_INIT marker. The marker keeps an element from being
		/// filled twice.
		/// </summary>
		public virtual void checkInit(global::javax.swing.text.Element elem)
		{
			bool flag = getCurrentWriter() != null && getCurrentWriter() == global::java.lang.Thread.currentThread() && !elem.getAttributes().isDefined(global::cytanor.html.SolrivikHtmlDocument.FLAG_INIT);
			if (flag)
			{
				fillAttributes(elem);
			}
		}

		/// <summary>
		/// Adds one attribute under the write lock. The call does nothing when the value, the set
		/// or the name is null, or when the set is not mutable. No update event is fired.
		/// </summary>
		public virtual void addAttribute(global::javax.swing.text.AttributeSet attrs, object name, object value)
		{
			try
			{
				writeLock();
				bool flag = value != null && attrs != null && name != null && attrs is global::javax.swing.text.MutableAttributeSet;
				if (flag)
				{
					((global::javax.swing.text.MutableAttributeSet)attrs).addAttribute(name, value);
				}
			}
			finally
			{
				writeUnlock();
			}
		}

		[global::System.ObsoleteAttribute]
		public virtual void setDocType(int docType)
		{
			setDocVariant(docType);
		}

		[global::System.ObsoleteAttribute]
		public virtual void setDocVersion(float docVersion)
		{
			getDocType().setVersion(docVersion);
		}

		[global::System.ObsoleteAttribute]
		public virtual float getHtmlVersion()
		{
			// The doc type's kind is mapped through a switch table. Case 1 returns its version as
			// is. Case 2 adds 3 to versions below 2, e.g. 1.0 becomes 4.0. Any other kind reports
			// 3.2.
			int ordinal = global::cytanor.html.parser.DocType.TypeSwitchMap.ordinals[(int)this.docType.getType().ordinal()];
			if (ordinal == 1)
			{
				return this.docType.getVersion();
			}
			if (ordinal == 2)
			{
				bool flag = this.docType.getVersion() < 2f;
				if (flag)
				{
					return (float)(this.docType.getVersion() + 3f);
				}
				return this.docType.getVersion();
			}
			return 3.2f;
		}

		/// <summary>
		/// Starts at root and descends, each step into the child that contains pos. It stops at the
		/// first element that is not displayed inline, is the top of the tree, or is an IMPLIED
		/// element. A root with no children is returned as is.
		/// </summary>
		public virtual global::javax.swing.text.Element getNextParagraphElement(int pos, global::javax.swing.text.Element root)
		{
			global::javax.swing.text.Element element = root;
			bool flag = element.getElementCount() == 0;
			global::javax.swing.text.Element result;
			if (flag)
			{
				result = element;
			}
			else
			{
				global::cytanor.html.parser.converter.DisplayValue displayValue = (global::cytanor.html.parser.converter.DisplayValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.DISPLAY);
				element = root;
				while (element != null && displayValue.getDisplay() == global::cytanor.html.parser.converter.DisplayValue.INLINE && element.getParentElement() != null && element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute) != global::cytanor.html.css.HTML.Tag.IMPLIED)
				{
					int elementIndex = element.getElementIndex(pos);
					element = element.getElement(elementIndex);
					displayValue = (global::cytanor.html.parser.converter.DisplayValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.DISPLAY);
				}
				result = element;
			}
			return result;
		}

		public virtual int getBlockStart(int pos)
		{
			// The block start is the lower content boundary of the paragraph found for pos.
			return getLowerContentBoundary(pos, getParagraphElement(pos, getDefaultRootElement(), true));
		}

		public override void setCharacterAttributes(int offset, int length, global::javax.swing.text.AttributeSet s, bool replace)
		{
			int replace2 = replace ? 1 : 0;
			// Forwards to the five-argument overload with false as the extra flag.
			setCharacterAttributes(offset, length, s, replace2 != 0, false);
		}

		/// <summary>
		/// Searches up to 3000 characters in one direction for a blank: space, non-breaking space
		/// or newline. Forward, it returns the blank's offset. Backward, it returns the offset just
		/// after the blank. When no blank is found it returns the window edge, and on a read error
		/// it returns startOffset.
		/// </summary>
		public virtual int findNextBlank(int startOffset, bool directionForward)
		{
			int replace = directionForward ? 1 : 0;
			// Only the side being searched gets the window. Backward from 100 reads [0,100);
			// forward from 100 in a 5000-character text reads [100,3100).
			int num = global::java.lang.Math.max(0, startOffset - ((replace == 0) ? 3000 : 0));
			int num2 = global::java.lang.Math.min(getLength(), startOffset + ((replace == 0) ? 0 : 3000));
			global::javax.swing.text.Segment segment = new global::javax.swing.text.Segment();
			try
			{
				getContent().getChars(num, num2 - num, segment);
			}
			catch (global::javax.swing.text.BadLocationException)
			{
				return startOffset;
			}
			// Segment indexes are positions in its backing array, starting at getBeginIndex.
			// Adding num3 turns such an index back into a document offset.
			int num3 = num - segment.getBeginIndex();
			bool flag = replace != 0;
			if (flag)
			{
				char first = segment.first();
				while (segment.getIndex() < segment.getEndIndex())
				{
					if (first == ' ' || first == '\u00a0' || first == '\n')
					{
						return segment.getIndex() + num3;
					}
					first = segment.next();
				}
				return segment.getEndIndex() + num3;
			}
			char last = segment.last();
			while (segment.getIndex() > segment.getBeginIndex())
			{
				if (last == ' ' || last == '\u00a0' || last == '\n')
				{
					// The +1 makes the backward result the start of the word after the blank. E.g.
					// a blank at offset 95 gives 96.
					return segment.getIndex() + num3 + 1;
				}
				last = segment.previous();
			}
			return segment.getBeginIndex() + num3;
		}

		public override void setParagraphAttributes(int offset, int length, global::javax.swing.text.AttributeSet s, bool replace)
		{
			int replace2 = replace ? 1 : 0;
			// When table editing is off, a range that crosses a table gets look-and-feel error
			// feedback and nothing is changed.
			bool flag = !allowTableEdit && global::cytanor.html.utils.ElementUtils.crossesTable(offset, offset + length, getDefaultRootElement());
			if (flag)
			{
				global::javax.swing.UIManager.getLookAndFeel().provideErrorFeedback(null);
			}
			else
			{
				int num = offset;
				// A zero or negative length is treated as 1, so the paragraph at a bare caret is
				// still changed. The end is clamped to the model length.
				int num2 = global::java.lang.Math.min(offset + ((length <= 0) ? 1 : length), getModelLength());
				global::javax.swing.text.AttributeSet attributeSet = s.copyAttributes();
				global::cytanor.html.SolrivikHtmlDocument.EventList eventList = new global::cytanor.html.SolrivikHtmlDocument.EventList();
				try
				{
					writeLock();
					while (num < num2)
					{
						global::javax.swing.text.Element element = getParagraphElement(num);
						bool flag2 = global::cytanor.html.utils.ElementUtils.isTablePart(element);
						// Content directly in body or in a table part is wrapped in an implied
						// paragraph. Otherwise the new paragraph attributes would land on the body
						// or cell itself. Table parts are always wrapped; body content is wrapped
						// only when its content span differs from the element's own bounds.
						bool flag3 = (element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute) == global::cytanor.html.css.HTML.Tag.BODY || flag2) && global::cytanor.html.utils.ElementUtils.isContent(element);
						if (flag3)
						{
							int lowerContentBoundary = getLowerContentBoundary(num, element);
							int upperContentBoundary = getUpperContentBoundary(num, element);
							bool flag5 = lowerContentBoundary != element.getStartOffset() || upperContentBoundary != element.getEndOffset() || flag2;
							if (flag5)
							{
								try
								{
									element = wrapImpliedElement(num, eventList);
								}
								catch (global::javax.swing.text.BadLocationException ex)
								{
									// A failed wrap is logged and the loop continues with the
									// unwrapped element.
									global::cytanor.html.utils.Logger.error("Exception: " + global::java.lang.Throwable.instancehelper_getMessage(ex));
								}
							}
						}
						bool flag7 = element.isLeaf();
						if (flag7)
						{
							// A leaf cannot take paragraph attributes, so the scan just moves on
							// by one character.
							num++;
						}
						else
						{
							setAttributeToElement(element, attributeSet, replace2 != 0, eventList);
						}
						// Jumping to the upper content boundary moves the scan to the next
						// paragraph in one step.
						num = getUpperContentBoundary(num, element);
					}
				}
				finally
				{
					writeUnlock();
				}
				// The event uses the caller's offset and length, not the widened range walked
				// above.
				fireUpdateEvent(offset, length, global::javax.swing.@event.DocumentEvent.EventType.CHANGE, eventList);
			}
		}

		public virtual void setElementAttributes(global::javax.swing.text.Element elem, global::javax.swing.text.AttributeSet attributes, bool replace)
		{
			int replace2 = replace ? 1 : 0;
			// Elements of another document and null attribute sets are ignored silently.
			bool flag = elem.getDocument() != this || attributes == null;
			if (!flag)
			{
				global::javax.swing.text.MutableAttributeSet mutableAttributeSet = (global::javax.swing.text.MutableAttributeSet)elem.getAttributes();
				global::javax.swing.text.SimpleAttributeSet simpleAttributeSet = new global::javax.swing.text.SimpleAttributeSet(attributes);
				bool flag2 = replace2 == 0;
				if (flag2)
				{
					// When not replacing, the old attributes are merged into the copy. The undo
					// edit then holds the full resulting set, with temporary attributes cleared by
					// clearTemp.
					simpleAttributeSet.addAttributes(mutableAttributeSet);
				}
				global::cytanor.html.utils.ElementUtils.clearTemp(simpleAttributeSet);
				// The undo edit is built before the element is changed.
				global::cytanor.html.SolrivikHtmlDocument.HtmlAttributeUndoableEdit htmlAttributeUndoableEdit = new global::cytanor.html.SolrivikHtmlDocument.HtmlAttributeUndoableEdit(this, elem, simpleAttributeSet, replace2 != 0);
				try
				{
					writeLock();
					bool flag3 = replace2 != 0;
					if (flag3)
					{
						mutableAttributeSet.removeAttributes(mutableAttributeSet);
					}
					mutableAttributeSet.addAttributes(attributes);
					// After the raw attributes change, the element's resolved style attributes are
					// refilled while the lock is still held.
					styleResolver.fillAttributesNonLocked(elem, null);
				}
				finally
				{
					writeUnlock();
				}
				int startOffset = elem.getStartOffset();
				// The change event covers exactly the element's span.
				int num = elem.getEndOffset() - startOffset;
				global::cytanor.html.SolrivikHtmlDocument.EventList eventList = new global::cytanor.html.SolrivikHtmlDocument.EventList();
				eventList.addEvent(htmlAttributeUndoableEdit);
				fireUpdateEvent(startOffset, num, global::javax.swing.@event.DocumentEvent.EventType.CHANGE, eventList);
			}
		}

		public virtual bool isAllowInternalImages()
		{
			return configuration.isAllowInternalImages();
		}

		public override global::java.util.Enumeration getStyleNames()
		{
			return styleResolver.getStyleNames();
		}

		public virtual int getSiteCount()
		{
			return siteCount;
		}

		public virtual int getRevision()
		{
			return revision;
		}

		public override global::javax.swing.text.html.HTMLDocument.Iterator getIterator(global::javax.swing.text.html.HTML.Tag t)
		{
			return new global::cytanor.html.SolrivikHtmlDocumentIterator(this, t);
		}

		public virtual global::java.net.URL getURLwithReferrer(global::java.net.URL url)
		{
			bool flag = url == null;
			global::java.net.URL result;
			if (flag)
			{
				result = null;
			}
			else
			{
				// Rebuilds the URL with the same protocol, host, port, path, query and fragment.
				// The new URL uses a stream handler that carries the document base as referrer.
				global::cytanor.html.utils.SolrivikStreamHandler solrivikStreamHandler = new global::cytanor.html.utils.SolrivikStreamHandler(url);
				solrivikStreamHandler.setReferrer(getBase());
				string str = url.getPath() + ((url.getQuery() == null) ? "" : ("?" + url.getQuery()));
				str += ((url.getRef() == null) ? "" : ("#" + url.getRef()));
				try
				{
					result = new global::java.net.URL(url.getProtocol(), url.getHost(), url.getPort(), str, solrivikStreamHandler);
				}
				catch (global::java.net.MalformedURLException)
				{
					// When the URL cannot be rebuilt or the handler is not allowed, the original
					// URL is returned without a referrer.
					result = url;
				}
				catch (global::java.lang.SecurityException)
				{
					bool flag2 = global::cytanor.html.utils.Logger.doesLog(4);
					if (flag2)
					{
						global::cytanor.html.utils.Logger.debug("Could not attach referrer due to security restriction. URL was '" + url + "'");
					}
					result = url;
				}
			}
			return result;
		}

		public virtual bool readStylesOfVirtualTags()
		{
			return false;
		}

		/// <summary>
		/// Pulls the charset value out of a content-type spec. "text/html; charset=UTF-8" yields
		/// "UTF-8". A null spec, or one with neither ';' nor '=', is returned unchanged.
		/// </summary>
		public static string getEncoding(global::javax.swing.text.ChangedCharSetException charSetEx)
		{
			string charSetSpec = charSetEx.getCharSetSpec();
			bool flag = charSetSpec == null || (charSetSpec.IndexOf(';') < 0 && charSetSpec.IndexOf('=') < 0);
			string result;
			if (flag)
			{
				result = charSetSpec;
			}
			else
			{
				string[] array = global::java.lang.String.instancehelper_split(charSetSpec, ";");
				// Falls back to the first ';' part when no part mentions charset. E.g.
				// "text/html;x" yields "text/html", since that part has no '=' and is returned
				// trimmed.
				string text = array[0];
				string[] array2 = array;
				int i = 0;
				int num = array2.Length;
				while (i < num)
				{
					bool flag2 = global::java.lang.String.instancehelper_toLowerCase(array2[i]).Contains("charset");
					if (flag2)
					{
						text = array2[i];
						break;
					}
					i++;
				}
				array = global::java.lang.String.instancehelper_split(text, "=");
				bool flag3 = array.Length < 2;
				if (flag3)
				{
					result = global::java.lang.String.instancehelper_trim(array[0]);
				}
				else
				{
					result = global::java.lang.String.instancehelper_trim(array[1]);
				}
			}
			return result;
		}

		public virtual global::cytanor.html.SolrivikHtmlDocument.TimeoutProvider getTimeoutProvider()
		{
			// The timeout property may hold a provider, a Number (cut to int), or a numeric
			// string. For example, "5000" becomes a static timeout of 5000, while "abc" or any
			// other type gives null.
			object property = getProperty(global::cytanor.html.SolrivikHtmlDocument.PROPERTY_CONNECTION_TIMEOUT);
			bool flag = property == null;
			global::cytanor.html.SolrivikHtmlDocument.TimeoutProvider result;
			if (flag)
			{
				result = null;
			}
			else
			{
				bool flag2 = property is global::cytanor.html.SolrivikHtmlDocument.TimeoutProvider;
				if (flag2)
				{
					result = (global::cytanor.html.SolrivikHtmlDocument.TimeoutProvider)property;
				}
				else
				{
					bool flag3 = property is global::java.lang.Number;
					if (flag3)
					{
						result = new global::cytanor.html.SolrivikHtmlDocument.StaticTimeout(((global::java.lang.Number)property).intValue());
					}
					else
					{
						bool flag5 = !(property is string);
						if (flag5)
						{
							result = null;
						}
						else
						{
							try
							{
								result = new global::cytanor.html.SolrivikHtmlDocument.StaticTimeout(global::java.lang.Integer.parseInt((string)property));
							}
							catch (global::java.lang.NumberFormatException)
							{
								result = null;
							}
						}
					}
				}
			}
			return result;
		}
	}
}
