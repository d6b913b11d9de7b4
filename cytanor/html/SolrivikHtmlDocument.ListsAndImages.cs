using System;
using cytanor.html;
using cytanor.html.css;
using cytanor.html.image;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.net;
using java.util;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using Object = System.Object;
namespace cytanor.html
{

	///
	/// 
	/// CSS2.1 compatible <seealso cref="Document" /> for a Swing based HTML render component e.g. <seealso cref="SolrivikHtmlPane" />.<br />
	/// The <seealso cref="SolrivikHtmlPane" /> uses this document <seealso cref="Document" /> as model to display the HTML or x/HMTL documents. <br />
	/// To generate a model first an instance of this object should be created (e.g. using the constructor
	/// <seealso cref="#SolrivikHtmlDocument(SolrivikHtmlConfiguration)" />).
	/// The <seealso cref="SolrivikHtmlConfiguration" /> object passed into the constructor specifies the API side configuration
	/// of this document.<br />
	/// Next this object has to be filled with data. This can be done using an parser that implements the
	/// <seealso cref="SolrivikHtmlParserListener" /> interface. All methods of that interface have direct counterparts in this class.
	/// <para />
	/// 
	/// <img alt="SolrivikHtmlDocument structure" src="{@docRoot}/../doc-files/documentStructure.png" />
	/// <para />
	/// <b>Structure</b>
	/// <para />
	/// The structure of this document is a simple tree with the whanted content. But there are different branches for the different
	/// levels.<br />
	/// Each element description will begin with <code><B>0x00</B></code>, followed with a number between <code>0x00</code> and
	/// <code>0x05</code> to describe the level.<br />
	/// 
	/// 
	/// <h4><B>Root Element</B></h4>
	/// 
	/// The name of the root element is <code>document</code>. This element contains the top level elements. Those top levels
	/// can be one of <code><B>HTML</B></code>, <code><B>HEAD</B></code> or<code><B>BODY</B></code> elements.<br />
	/// An example structure is
	/// <pre>
	///   document
	///     +-- HTML
	/// </pre>
	/// 
	/// <h4><B>HTML, HEAD and BODY elements</B></h4>
	/// 
	/// The <code><B>HTML</B></code> element is the counterpart to the HTML tag and have the <code>document</code> as parent. The
	/// <code><B>BODY</B></code> and <code><B>HEAD</B></code> elements have the <code><B>HTML</B></code> element as parent.<br />
	/// The <code><B>HTML</B></code> element only contains the branches for the <code><B>BODY</B></code> and
	/// <code><B>HEAD</B></code> element.<br />
	/// All informations like the document title will be collected in the <code><B>HEAD</B></code> element.<br />
	/// All displayable content will be in the <code><B>BODY</B></code> element.<br />
	/// An example structure is
	/// <pre>
	///   document
	///     +-- HTML
	///           +-- BODY
	///           +-- HEAD
	/// </pre>
	///
	/// <h4><B>Content elements</B></h4>
	/// These elements only contain inline elements and content elements.<br />
	/// The complete <code><B>BODY</B></code> is only a content element.<br />
	/// This is the first held element that contains leaf elements.
	/// <pre>
	///   document
	///     +-- HTML
	///           +-- BODY
	///                 +-- <i>'content elements'</i>
	///           +-- HEAD
	/// </pre>
	/// <h4><B>Inline Elements</B></h4>
	/// This elements can only contain other inline elements or content elements. An example would be the
	/// <code><B>span-tag</B></code>. This tag is an inline element.<br />
	/// An example structure is
	/// <pre>
	///   document
	///     +-- HTML
	///           +-- BODY
	///                 +-- <i>'inline elements'</i>
	///                       +-- <i>'content elements'</i>
	///           +-- HEAD
	/// </pre>
	///
	/// <h4><B>Block Elements</B></h4>
	/// This elements can contain all other elements except inline and content elements. An example is
	/// <code><B>a-tag</B></code>. This tag is a block element.<br />
	/// An example structure is
	/// <pre>
	///   document
	///     +-- HTML
	///           +-- BODY
	///                 +-- <i>'block elements'</i>
	///                       +-- <i>'inline elements'</i>
	///                             +-- <i>'content elements'</i>
	///           +-- HEAD
	/// </pre>
	///
	/// <h4><B>Leaf elements</B></h4>
	/// This elements can contain some leaf element and specific attribute combinations. An example is
	/// the <code><B>img-tag</B></code>. This tag is a leaf element because it have no real representation and will
	/// just have it attributes.<br />
	/// An example structure is
	/// <pre>
	///   document
	///     +-- HTML
	///           +-- BODY
	///                 +-- <i>'block elements'</i>
	///                       +-- <i>'inline elements'</i>
	///                             +-- <i>'leaf elements'</i>
	///           +-- HEAD
	/// </pre>
	/// 
	/// <b>Example</b>
	/// <p/>
	/// The programmatical creation of a simple HTML document is described in this example.<br />
	/// 
	/// <tt><B style="color: #000099;">SolrivikHtmlDocument</B> doc = <B
	/// style="color: #000099;">CreateDocument.</B>createDocument(<B style="color: #990000;">new</B> <I
	/// style="color: #000000;">SolrivikHtmlConfiguration</I>());
	/// <B style="color: #000099;">SolrivikHtmlPane</B> pane = <B style="color: #990000;">new</B>
	/// <B style="color: #000099;">SolrivikHtmlPane</B>(doc);</tt>
	/// <br />
	/// <tt>doc<B>.</B>enableModificationEvents();</tt> <tt>doc<B>.</B>insertBeforeEnd(doc.getDefaultRootElement(),
	/// SolrivikHtmlParser.<B>CONTENT_TYPE</B>,<B style="color: #990000;">null</B>);</tt> <tt>doc<B>.</B>insertAfterEnd(doc.getDefaultRootElement()<B>.
	/// </B>getFirstChildElement(),</tt> <tt><B style="color: #009900;">"HEAD"</B>, <B
	/// style="color: #990000;">null</B>); <br />
	/// <tt>doc<B>.</B>insertIntoTag(doc.getDefaultRootElement()<B>.</B>getFirstChildElement()<B>.</B>getNextElement(), <B
	/// style="color: #009900;">"BODY"</B>,<B style="color: #990000;">null</B>);</tt> <br />
	/// <tt>doc<B>.</B>insertBeforeEnd(doc.getDefaultRootElement()<B>.</B>getFirstChildElement()<B>.</B>getNextElement()<B>.
	/// </B>getFirstChildElement(),</tt> <tt><B style="color: #009900;">"This is a small example"</B>);</tt> <tt>doc<b>.</b>disableModificationEvents();</tt>
	/// <tt>doc<b>.</b>complete();</tt>
	/// <tt>pane<b>.</b>setDocument(doc);</tt>
	/// <p />
	///  Simple parser
	/// <p />
	/// The parsing of a HTML page using the provided parser into a <seealso cref="SolrivikHtmlDocument" /> is described in this example. <br />
	/// 
	/// <tt><B style="color: #000099;">SolrivikHtmlDocument</B> doc = <B
	/// style="color: #000099;">CreateDocument.</B>createDocument(<B style="color: #990000;">new</B> <I
	/// style="color: #000000;">SolrivikHtmlConfiguration</I>());
	/// <B style="color: #000099;">SolrivikHtmlPane</B> pane = <B style="color: #990000;">new</B>
	/// <B style="color: #000099;">SolrivikHtmlPane</B>(doc);
	/// <B style="color: #000099;">SolrivikHtmlParser</B> parser = <B style="color: #000099;">CreateParser.</B>createParser(doc);
	/// parser.parse(<I>url</I>);
	/// </tt>
	/// <br />
	/// 
	/// <p />
	/// <h3>Structure changes</h3> The document structure was changed and javascript was added to the HtmlDocument in version 11.38.119. Each empty HTML
	/// page contains the BODY element after the default-root element. This can be changed when sending a behavior description within a
	/// CSS file to the document.<br />
	///
	public partial class SolrivikHtmlDocument : javax.swing.text.html.HTMLDocument, CssDocument
	{

		/// <summary>
		/// Copy to new location </summary>
		private void moveElementTo(Element source, object newName, Element newContainer, int index, bool removeOld, SolrivikHtmlDocument.EventList list, bool fillAttributes)
		{
			if (source == null)
				return;
			// A source whose start or end paragraph is already of this tag is not wrapped again.
			// Its content is copied into the container at the index, and the source is removed.
			if (newName == (object) HTML.Tag.P)
			{
				Element firstParagraph = this.getParagraphElement(source.getStartOffset(), source, true);
				Element lastParagraph = this.getParagraphElement(source.getEndOffset() - 1, source, true);
				if (firstParagraph.getAttributes().getAttribute((object) StyleConstants.NameAttribute) == (object) HTML.Tag.P || lastParagraph.getAttributes().getAttribute((object) StyleConstants.NameAttribute) == (object) HTML.Tag.P)
				{
					this.createCopy(source, newContainer, source.getStartOffset(), source.getEndOffset(), index);
					// The copy adds source.getElementCount() children starting at index, and they
					// are read back here to report them as added in one event.
					Element[] array = ElementUtils.getChildren(newContainer, index, source.getElementCount());
					list.getEventFor(newContainer, index, new Element[0], array);
					this.removeCompleteImpl(source, list);
					return;
				}
			}
			AbstractDocument.AbstractElement newElement;
			if (source is AbstractDocument.BranchElement)
			{
				// With a null newName the copy keeps the source's own element name. Otherwise only
				// the name attribute is replaced and the other attributes are copied.
				object name = newName != null ? newName : source.getAttributes().getAttribute((object) StyleConstants.NameAttribute);
				SimpleAttributeSet attr = new SimpleAttributeSet(source.getAttributes());
				((MutableAttributeSet) attr).addAttribute((object) StyleConstants.NameAttribute, name);
				// Temporary attributes must not be carried into the new branch.
				ElementUtils.clearTemp(attr);
				newElement = this.createBranchElement(newContainer, (AttributeSet) attr);
				this.createCopy(source, newElement, source.getStartOffset(), source.getEndOffset(), 0);
			}
			else
				newElement = this.createLeafElement(newContainer, source.getAttributes(), source.getStartOffset(), source.getEndOffset());
			Element parent = source.getParentElement();
			int elementIndex = ElementUtils.getChildIndex(parent, source);
			Element[] insert = new Element[1]
			{
				newElement
			};
			// When the new element would take the source's own slot in the same parent, the
			// element is swapped in place. Inserting and then removing would shift the index.
			if (parent != newContainer || index != elementIndex)
			{
				Element[] remove = new Element[0];
				// With removeOld false the old element stays in the tree. createList relies on
				// that because the paragraphs it moves sit in a detached copy that is discarded.
				if (removeOld)
					this.removeCompleteImpl(source, list);
				((AbstractDocument.BranchElement) newContainer).replace(index, 0, insert);
				list.getEventFor(newContainer, index, remove, insert);
			}
			else
			{
				this.replaceElements(new Element[1]
				{
					source
				}, insert, list);
			}
			if (fillAttributes)
				this.fillAttributes(newElement);
		}

		/// <summary>
		/// Create the list table. Needed when typing in the text area to create elements. Not used by the parser. </summary>
		private void createList(int offset, int length, HTML.Tag tag, SolrivikHtmlDocument.EventList list, SolrivikHtmlDocument.EventList wrapList)
		{
			SolrivikHtmlDocument.BoxElement newListRoot = null;
			int start = offset;
			int end = offset + length;
			Element paragraph = this.getParagraphElement(start);
			Element listContainer = ElementUtils.findListContainer(paragraph);
			AbstractDocument.BranchElement listElement;
			int idx;
			// An existing list is reused or split only when it reaches beyond the selected range.
			// A list fully inside the selection is rebuilt from scratch by the branch below.
			if (listContainer != null && (listContainer.getStartOffset() < offset || listContainer.getEndOffset() > offset + length))
			{
				// The same list type means items are added to the existing list at the paragraph's
				// child index, and no new root is created.
				if (listContainer.getAttributes().getAttribute((object) StyleConstants.NameAttribute) == (object) tag)
				{
					listElement = (AbstractDocument.BranchElement) listContainer;
					idx = listContainer.getElementIndex(offset);
				}
				else
				{
					Element outerContainer = ElementUtils.findListContainer(listContainer);
					// Climb to the outermost enclosing list so that the new list of the other type
					// replaces the whole nesting at that point.
					while (outerContainer != null)
					{
						listContainer = outerContainer;
						outerContainer = ElementUtils.findListContainer(listContainer);
					}
					Element containerParent = listContainer.getParentElement();
					// The outer list is split at the paragraph so that the items before the
					// selection stay in the old list.
					if (paragraph.getStartOffset() > listContainer.getStartOffset())
						this.splitElement(listContainer, paragraph.getStartOffset(), null, list, false, true);
					listElement = this.createBranchElement(containerParent, (object) tag);
					this.checkDefaultStyle((SolrivikHtmlDocument.BoxElement) listElement);
					this.fillAttributes((SolrivikHtmlDocument.BoxElement) listElement);
					newListRoot = (SolrivikHtmlDocument.BoxElement) listElement;
					idx = containerParent.getElementIndex(offset);
				}
			}
			else
			{
				// A paragraph of this tag or a table part is first wrapped in an implied element
				// so that it can be moved into a list item. A failed wrap is logged, and the
				// unwrapped paragraph is used.
				if (paragraph.getAttributes().getAttribute((object) StyleConstants.NameAttribute) == (object) HTML.Tag.BODY || ElementUtils.isTablePart(paragraph))
				{
					try
					{
						paragraph = this.wrapImpliedElement(start, wrapList);
					}
					catch (BadLocationException ex)
					{
						string message = ex.getMessage();
						Logger.error(new StringBuilder().append("Exception: ").append(message).toString());
					}
				}
				int startOffset = paragraph.getStartOffset();
				// For a non-empty range the last paragraph is taken at end - 1, so a selection
				// ending exactly at a paragraph start does not pull in the following paragraph.
				Element lastParagraph = this.getParagraphElement(start + length - (length > 0 ? 1 : 0));
				int paragraphEndOffset = lastParagraph.getEndOffset() - 1;
				Element container = ElementUtils.findSharedParent(startOffset, paragraphEndOffset - startOffset, this.getRootElements()[0]);
				if (ElementUtils.isRelated(container, paragraph) || ElementUtils.isRelated(container, lastParagraph))
					container = paragraph.getParentElement();
				object name = container.getAttributes().getAttribute((object) StyleConstants.NameAttribute);
				// Move up while the container lies completely inside the selected paragraphs,
				// stopping at the two tags checked. This way the new list is inserted into an
				// element that survives the range removal.
				while (name != (object) HTML.Tag.BODY && name != (object) HTML.Tag.HTML && container.getStartOffset() >= startOffset && container.getEndOffset() <= paragraphEndOffset + 1)
				{
					container = container.getParentElement();
					name = container.getAttributes().getAttribute((object) StyleConstants.NameAttribute);
				}
				listElement = this.createBranchElement(container, (object) tag);
				this.checkDefaultStyle((SolrivikHtmlDocument.BoxElement) listElement);
				this.fillAttributes((SolrivikHtmlDocument.BoxElement) listElement);
				newListRoot = (SolrivikHtmlDocument.BoxElement) listElement;
				idx = container.getElementIndex(offset);
			}
			// target is a scratch branch. The selected range is copied into it and removed from
			// the body, and then each paragraph is taken from the copy and placed into the new
			// list.
			SolrivikHtmlDocument.BoxElement target = this.createBranchElement(this.getDefaultRootElement(), (object) HTML.Tag.BODY);
			this.fillAttributes(target);
			Element firstParagraph = this.getParagraphElement(offset);
			Element beforeEndParagraph = end <= 0 ? null : this.getParagraphElement(end - 1);
			Element endParagraph = this.getParagraphElement(end);
			// A monolithic paragraph before end, or an end lying exactly on a paragraph start in a
			// non-empty range, makes the previous paragraph the last one converted.
			if (beforeEndParagraph != null && SolrivikHtmlParser.isMonolithic(beforeEndParagraph) && end != endParagraph.getStartOffset() || endParagraph.getStartOffset() == end && length > 0)
				endParagraph = beforeEndParagraph;
			AbstractDocument.BranchElement current = listElement;
			int i = 1;
			int referenceOffset = firstParagraph.getStartOffset();
			int copyEnd = endParagraph == null ? referenceOffset : endParagraph.getEndOffset();
			end = copyEnd;
			// When the first paragraph is already an item of this list, or ends together with it,
			// it is kept in place and conversion starts after it.
			if (ElementUtils.isRelated(firstParagraph, listElement) && (ElementUtils.findListItemParent(firstParagraph) != null || firstParagraph.getEndOffset() == listElement.getEndOffset()))
				referenceOffset = firstParagraph.getEndOffset();
			start = referenceOffset;
			Element body = ElementUtils.getBodyElement(this);
			this.createCopy(body, (Element) target, referenceOffset, copyEnd);
			this.removeRange(body, referenceOffset, copyEnd, list);
			// For an empty range, end is pushed one past start so the do-while loop still converts
			// the paragraph at start.
			if (start >= end)
				end = start + 1;
			do
			{
				paragraph = this.getParagraphElement(start, (Element) target, true);
				int level = 0;
				Element elem = ElementUtils.findListItemParent(paragraph);
				if (elem != null)
				{
					// The nesting level is the number of enclosing blocks with either of these two
					// list tags, up to the scratch root. The minimum is 1, which is the top list
					// itself.
					for (Element up = ElementUtils.findNextHigherBlock(elem); up != null && up != target; up = ElementUtils.findNextHigherBlock(up))
					{
						object upName = up.getAttributes().getAttribute((object) StyleConstants.NameAttribute);
						if (upName == (object) HTML.Tag.OL || upName == (object) HTML.Tag.UL)
							++level;
					}
				}
				if (level < 1)
					level = 1;
				// Nested sublists are opened until current sits at the paragraph's level. For
				// example, going from level 1 to level 3 appends two sublists, each as the last
				// child of the one before.
				while (level > i)
				{
					SolrivikHtmlDocument.BoxElement subList = this.createBranchElement((Element) current, (object) tag);
					this.checkDefaultStyle(subList);
					int subIndex = current.getElementCount();
					Element[] addedIni = new Element[1]
					{
						(Element) subList
					};
					current.replace(current.getElementCount(), 0, addedIni);
					list.getEventFor((Element) current, subIndex, new Element[0], addedIni);
					current = (AbstractDocument.BranchElement) subList;
					this.fillAttributes(subList);
					++i;
				}
				// Close back up to shallower levels, but never above the top list at level 1.
				while (level < i && i > 1)
				{
					current = (AbstractDocument.BranchElement) current.getParentElement();
					--i;
				}
				int index = current.getElementCount();
				if (index > 0)
				{
					try
					{
						int childStart = current.getElement(index - 1).getStartOffset();
						// Step the index back past children that start at or after start, so that
						// a paragraph is inserted before content already placed behind it. Null
						// dereferences during the scan are swallowed, and the last index reached
						// is kept.
						while (start <= childStart && index > 0)
						{
							index--;
							childStart = index <= 0 ? 0 : current.getElement(index - 1).getStartOffset();
						}
					}
					catch (NullPointerException)
					{
					}
					catch (NullReferenceException)
					{
					}
				}
				if (elem != null)
				{
					// An existing list item is moved whole, attributes included, and the scan
					// continues after its end.
					this.moveElementTo(elem, null, (Element) current, index, false, list, true);
					start = elem.getEndOffset();
				}
				else
				{
					if (paragraph.isLeaf())
					{
						SolrivikHtmlDocument.BoxElement listItem = this.createBranchElement((Element) current, (object) HTML.Tag.LI);
						this.checkDefaultStyle(listItem);
						// The leaf is moved into the new item without filling attributes, because
						// the item's own attributes are filled after it is placed.
						this.moveElementTo(paragraph, null, (Element) listItem, 0, false, list, false);
						listElement.replace(index, 0, new Element[1]
						{
							(Element) listItem
						});
						list.getEventFor((Element) current, index, new Element[0], new Element[1]
						{
							(Element) listItem
						});
						this.fillAttributes(listItem);
					}
					else
					{
						int paraEnd = this.getUpperContentBoundary(start, paragraph);
						int paraStart = this.getLowerContentBoundary(start, paragraph);
						if (paragraph.getStartOffset() < paraStart || paragraph.getEndOffset() > paraEnd)
						{
							// A trailing item consisting only of a single CR leaf is dropped from
							// both the element tree and the content rather than becoming an empty
							// list item. end shrinks by one to match.
							if (paraEnd - start == 1 && ElementUtils.getLeafAt(paragraph, start).getAttributes().isDefined((object) "CR"))
							{
								this.removeCompleteImpl(ElementUtils.getLeafAt(paragraph, start), list);
								UndoableEdit crEdit = base.getContent().remove(start, 1);
								list.add((object) crEdit);
								end--;
							}
							else
							{
								SolrivikHtmlDocument.BoxElement listItem = this.createBranchElement((Element) current, (object) HTML.Tag.LI);
								this.checkDefaultStyle(listItem);
								this.createCopy(paragraph, (Element) listItem, paraStart, paraEnd, 0);
								listElement.replace(index, 0, new Element[1]
								{
									(Element) listItem
								});
								list.getEventFor((Element) current, index, new Element[0], new Element[1]
								{
									(Element) listItem
								});
								this.fillAttributes(listItem);
							}
						}
						else
							this.moveElementTo(paragraph, (object) HTML.Tag.LI, (Element) current, index, false, list, true);
					}
					// Continue with the paragraph that follows the current one's content in the
					// scratch copy.
					start = this.getUpperContentBoundary(start, paragraph);
				}
			}
			while (start < end);
			// A newly created list root is attached to its container only after all its items are
			// filled, so one event reports the finished list.
			if (newListRoot != null)
			{
				Element[] added = new Element[1]
				{
					(Element) newListRoot
				};
				Element parent = ((Element) newListRoot).getParentElement();
				((AbstractDocument.BranchElement) parent).replace(idx, 0, added);
				list.getEventFor(parent, idx, new Element[0], added);
			}
			list.clean();
		}

		/// <summary>
		/// Collect all images in the given element </summary>
		private void findImages(Element elem, java.util.List imgList)
		{
			for (int i = 0; i < elem.getElementCount(); ++i)
			{
				Element child = elem.getElement(i);
				AttributeSet conf = child.getAttributes();
				// An element that already carries an icon contributes that image, after being
				// re-bound to this child. An element of this tag with this attribute and no icon
				// gets a new image with no pixels and only the attribute value as URL.
				if (conf.isDefined((object) StyleConstants.IconAttribute))
				{
					DocumentImage image = (DocumentImage) conf.getAttribute((object) StyleConstants.IconAttribute);
					image.setRefElement(child);
					imgList.add((object) image);
				}
				else if (conf.getAttribute((object) StyleConstants.NameAttribute) == (object) HTML.Tag.IMG && conf.isDefined((object) HTML.Attribute.SRC))
				{
					DocumentImage image = new DocumentImage((Image) null, child);
					image.setURL(java.lang.Object.instancehelper_toString(conf.getAttribute((object) HTML.Attribute.SRC)));
					imgList.add((object) image);
				}
				// The recursion descends into every branch, so images inside nested blocks are
				// collected too. The list is appended to and is never cleared.
				if (!child.isLeaf())
					findImages(child, imgList);
			}
		}

		/// <summary>
		/// Insert an image into the document.<br />
		/// The parent location of this element is determent based on the offset. If this offset is inside of a tag the position for
		/// the image will change to the next possible location befor this tag.
		/// </summary>
		/// <param name="image"> the image </param>
		/// <param name="pos"> the position inside the document. </param>
		/// <param name="alt"> the alternative text of the image </param>
		/// <param name="location"> the location of the image </param>
		public virtual void insertImage(Image image, int pos, string alt, File location)
		{
			// Without a file location, an image is inserted only when the configuration allows
			// internal images. Otherwise the call does nothing and fires no event.
			if (!this.configuration.isAllowInternalImages() && location == null)
				return;
			Element rootElem = this.getParagraphElement(pos);
			Element leafElement = ElementUtils.getLeafAt(rootElem, pos);
			Element parentByTag = ElementUtils.findParentByTag(leafElement, HTML.Tag.A);
			int moveBreak = 1;
			// moveBreak is 0 only when pos is the start of an element of this tag that lies inside
			// the paragraph but does not begin it. In that case the newline is inserted directly
			// at pos.
			if (parentByTag != null && parentByTag.getStartOffset() == pos && ElementUtils.isRelated(parentByTag, rootElem) && parentByTag.getStartOffset() != rootElem.getStartOffset())
				moveBreak = 0;
			EventList list = new EventList();
			int writeLock2 = 0;
			try
			{
				// The write lock is taken only if this thread does not already hold it, and only a
				// lock taken here is released in finally. This makes the method callable from
				// inside another locked edit.
				if (base.getCurrentWriter() != Thread.currentThread())
				{
					base.writeLock();
					writeLock2 = 1;
				}
				// A content leaf that pos cuts through is split first, so the image leaf can sit
				// between the two halves.
				if (ElementUtils.isContent(leafElement) && pos > leafElement.getStartOffset())
					this.splitContentElement(leafElement, pos, list);
				SimpleAttributeSet imgAttr = new SimpleAttributeSet();
				imgAttr.addAttribute((object) StyleConstants.NameAttribute, (object) HTML.Tag.IMG);
				if (image != null)
				{
					((MutableAttributeSet) imgAttr).addAttribute((object) HTML.Attribute.WIDTH, (object) new LengthUnit(image.getWidth((ImageObserver) null)));
					((MutableAttributeSet) imgAttr).addAttribute((object) HTML.Attribute.HEIGHT, (object) new LengthUnit(image.getHeight((ImageObserver) null)));
				}
				if (alt != null)
					((MutableAttributeSet) imgAttr).addAttribute((object) HTML.Attribute.ALT, (object) new StringValue(alt));
				int actPos = pos;
				AbstractDocument.Content content = base.getContent();
				Element parentElem;
				if (moveBreak != 0)
				{
					// The character at pos is moved one position right, with a newline put before
					// it. For example, "ab" with pos 0 becomes "\na b"-ordered content "\na"
					// followed by "b", where position 0 holds the image's placeholder character,
					// and the leaf at pos is then cropped to start after it.
					string text = content.getString(actPos, 1);
					UndoableEdit edit = content.insertString(actPos + 1, new StringBuilder().append("\n").append(text).toString());
					list.addEvent(edit);
					UndoableEdit edit2 = content.remove(actPos, 1);
					list.addEvent(edit2);
					Element leafAt = ElementUtils.getLeafAt(rootElem, actPos);
					this.cropElement(leafAt, actPos + 1, leafAt.getEndOffset(), list);
					parentElem = leafAt.getParentElement();
				}
				else
				{
					UndoableEdit edit = content.insertString(actPos, "\n");
					list.addEvent(edit);
					Element leafAt = ElementUtils.getLeafAt(rootElem, actPos);
					this.cropElement(leafAt, leafAt.getStartOffset(), leafAt.getEndOffset() - 1, list);
					parentElem = leafAt.getParentElement();
				}
				// The image leaf spans exactly the one placeholder character at pos.
				SolrivikHtmlDocument.ContentElement imgLeaf = this.createLeafElement(parentElem, (AttributeSet) imgAttr, pos, pos + 1);
				DocumentImage simpleImage;
				if (image != null)
					simpleImage = new DocumentImage(image, imgLeaf);
				else
					simpleImage = new DocumentImage((Image) null, imgLeaf);
				if (location != null)
				{
					// The absolute path is used as a fallback when the file cannot be turned into
					// a URL.
					string fileName = location.getAbsolutePath();
					try
					{
						fileName = location.toURI().toURL().toString();
					}
					catch (MalformedURLException ue)
					{
						if (Logger.doesLog(1))
							Logger.error(ue);
						Logger.error(ue);
					}
					simpleImage.setURL(fileName);
					// The cache entry for this URL is dropped so that a file changed on disk is
					// loaded again instead of coming from the cache.
					ImageCache.getStaticInstance().removeKey(fileName, this.getBase());
				}
				((MutableAttributeSet) imgLeaf.getAttributes()).addAttribute((object) StyleConstants.IconAttribute, (object) simpleImage);
				this.styleResolver.fillAttributesNonLocked(imgLeaf, null);
				int index = parentElem.getElementIndex(actPos);
				Element[] added = new Element[1]
				{
					(Element) imgLeaf
				};
				((AbstractDocument.BranchElement) parentElem).replace(index, 0, added);
				list.getEventFor(parentElem, index, new Element[0], added);
			}
			catch (BadLocationException be)
			{
				if (Logger.doesLog(1))
					Logger.error(be);
			}
			finally
			{
				if (writeLock2 != 0)
					base.writeUnlock();
			}
			// The insert event is fired even after a BadLocationException, with whatever edits the
			// list holds by then.
			this.fireUpdateEvent(pos, 1, DocumentEvent.EventType.INSERT, list);
		}

		/// <summary>
		/// Send an event to all <code>DocumentListener</code> elements.
		/// </summary>
		/// <param name="e">
		///            event to send </param>
		private void fireDocumentEvent(DocumentEvent e)
		{
			// A null event is ignored, so callers may pass the result of an event build that
			// produced nothing.
			if (e == null)
				return;
			Object[] listeners = base.listenerList.getListenerList();
			// Swing's listener list stores pairs of (listener class, listener), so the loop steps
			// by two from the last pair back to the first, calling the most recently added
			// listener first.
			for (int i = listeners.Length - 2; i >= 0; i -= 2)
			{
				// Only entries registered as DocumentListener are notified. Other listener types
				// in the same list are skipped.
				if (listeners[i] == (object) ikvm.@internal.ClassLiteral<DocumentListener>.Value)
				{
					// A throwing listener is caught and, when logging is on, logged, so the
					// remaining listeners still get the event.
					try
					{
						if (e.getType() == DocumentEvent.EventType.INSERT)
							((DocumentListener) listeners[i + 1]).insertUpdate(e);
						else if (e.getType() == DocumentEvent.EventType.REMOVE)
							((DocumentListener) listeners[i + 1]).removeUpdate(e);
						else
							((DocumentListener) listeners[i + 1]).changedUpdate(e);
					}
					catch (System.Exception ex)
					{
						if (Logger.doesLog(1))
							Logger.error(ex);
					}
				}
			}
		}

		public static bool isReady()
		{
			return dhInit;
		}

		/// <summary>
		/// Test and clean the document structure. The structure of this document have to be a block element that contain inline
		/// elements that contain content.<br />
		/// The parser have to be changed if this method changed something. </summary>
		private void checkAndCleanModel(EventList list)
		{
			this.checkAndCleanModelRecurse(this.getDefaultRootElement(), list);
		}

		/// <summary>
		/// Get the content. </summary>
		protected internal AbstractDocument.Content getContentImpl()
		{
			return base.getContent();
		}
	}

}
