#pragma warning disable 108, 109, 162
using System;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;

namespace cytanor.html
{
	
	/// <summary>
	/// This document is used by the
	/// <see cref="JHTMLEditor"/>
	/// and the
	/// <see cref="JHTMLEditor"/>
	/// components.
	/// <para>
	/// The <b>parse </b>
	/// function can be used by an Reader to set the document content.</para>
	/// <para>
	/// Or you use the
	/// <see cref="HTMLDocItemReader"/>
	/// , which is used by the
	/// <see cref="JHTMLEditor"/>
	/// component.
	/// </para>
	/// </summary>
    [Serializable]
	public partial class SolrivikHtmlDocument : javax.swing.text.html.HTMLDocument, CssDocument
	{
		
		public const int MAJOR_VERSION = 1;
		
		private StyleResolver styleResolver;
		
		internal static System.Object parserLock;
		
		
		/// <summary>
		/// The doctype is unknown.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_UNKNOWN = 0;
		
		
		/// <summary>
		/// The doctype is html HTML 4.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_HTML = 1;
		
		/// <summary>
		/// The doctype is XHTML, that is HTML 4 compliant
		/// with XML.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_XHTML = 2;
		
		/// <summary>
		/// The doctype is a strict HTML 4 document.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_STRICT = 3;
		
		/// <summary>
		/// The doctype is a transient HTML 4 document.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_TRANSIENT = 4;
		
		/// <summary>
		/// The doctype is a frameset HTML 4 document.
		/// </summary>
		[Obsolete]
		public const int DOCTYPE_FRAMESET = 5;
		
		internal static System.Object propertyKey1;
		internal static System.Object propertyKey2;
		internal static System.Object configurationPropertyKey;
		internal static System.Object propertyKey3;
		internal static System.Object propertyKey4;
		internal static System.Object propertyKey5;
		
		public const string MEDIA_SCREEN = "screen";
		public const string MEDIA_PRINT = "print";
		
		internal static System.Object propertyKey6;
		internal static System.Object defaultStylePropertyKey;
		internal static System.Object propertyKey7;
		internal static System.Object propertyKey8;
		internal static System.Object propertyKey9;
		internal static System.Object propertyKey10;
		internal static System.Object propertyKey11;
		internal static System.Object propertyKey12;
		internal static System.Object propertyKey13;
		internal static System.Object propertyKey14;
		internal static System.Object propertyKey15;
		
		public const int VALUE_CONNECTION_TIMEOUT_DEFAULT = -4242;
		
		private DocType docType;
		private bool eventsLocked;
		private bool allowTableEdit;
		private string defaultStyleName;
		private SolrivikHtmlConfiguration configuration;
		private java.util.Dictionary documentProperties;
		private int siteCount;
		private int revision;
		private static bool dhInit;
		private static string[][] PATH;
		
		/// <summary>
		/// <strong>Constructor description: </strong>Makes an instance of
		/// <see cref="SolrivikHtmlDocument"/>
		/// . It is normaly used by an
		/// <see cref="JHTMLEditor"/>
		/// </summary>
		public SolrivikHtmlDocument() : base()
		{
			docType = new DocType();
			eventsLocked = false;
			allowTableEdit = false;
			defaultStyleName = null;
			configuration = SolrivikHtmlConfiguration.getMailEditorConfig();
			siteCount = 0;
			revision = 0;
			// The resolver is created before fillAttributes and the leaf lookup below, since
			// getParagraphElement returns null while styleResolver is still null.
			if (styleResolver == null)
			{
				styleResolver = new StyleResolver();
			}
			
			AttributeFinder bodyFinder = AttributeFinder.BACKGROUND;
			fillAttributes(this.getDefaultRootElement());
			if (!SolrivikHtmlDocument.dhInit)
			{
				SolrivikHtmlDocument.dhInit = this.isInitialized();
			}
			// The write lock is taken directly because the first leaf's attribute set is mutated
			// outside any edit; without it a concurrent reader could see a half-changed set.
			base.writeLock();
			// The "CR" flag marks the first leaf of the empty document, matching the leaf that
			// parse creates when the parsed content ends up empty.
			Element elem = ElementUtils.getLeafAt(this.getDefaultRootElement(), 0);
			((MutableAttributeSet) elem.getAttributes()).addAttribute("CR", java.lang.Boolean.TRUE);
			base.writeUnlock();
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Sets the document properties, ignoring all not known
		/// document properties.<br/>
		/// <strong>Setted properties: </strong>
		/// <ul>
		/// <li>default stylename, for example:<br/>
		/// "type" ==> "text/css"
		/// </li>
		/// <li>base url for finding relative addresses
		/// </li>
		/// <li>the clientproperties, which contains the
		/// HTML-Converter and the other
		/// objects
		/// </li>
		/// </ul>
		/// </summary>
		/// <param name="x">a dictonary containing the new document properties
		/// 
		/// </param>
		public override void  setDocumentProperties(java.util.Dictionary x)
		{
			// Pulling the dictionary through getDocumentProperties guarantees it exists, because
			// setDocumentProperty silently drops every key while documentProperties is null.
			documentProperties = getDocumentProperties();
			java.util.Enumeration e = x.keys();
			while (e.hasMoreElements())
			{
				System.Object key = e.nextElement();
				setDocumentProperty(key, x.get(key));
			}
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Sets the base url for resolution the urls with relative
		/// addresses.
		/// </summary>
		/// <param name="base">an
		/// <see cref="java.net.URL"/>
		/// to the base url
		/// </param>
		public override void  setBase(java.net.URL @base)
		{
			// The base is encoded before it is stored, so getBase always returns the encoded form
			// rather than the caller's URL.
			@base = URLUtils.safeEncode(@base);
			base.putProperty("stream", @base);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the cached version of any string. Please use this
		/// function to cache strings, which are often used, to optimize the
		/// performance.
		/// </summary>
		/// <param name="value">the string to be cached
		/// </param>
		/// <returns> the cached version of the string
		/// </returns>
		public static System.String getCachedString(System.String value)
		{
			return string.Intern(value);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the TagValues for the specified tag from the
		/// stylesheet with the given name.
		/// </summary>
		/// <param name="nm">the name of the stylesheet
		/// </param>
		/// <returns>A Styles to use if implementing CSS, otherwise null
		/// 
		/// </returns>
		public virtual Styles getStyleSheet(System.String nm)
		{
			return styleResolver.getStyleSheet(nm);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Calculated the font from the default size and the font
		/// settings of the element given as parameter. Use this
		/// function to determine the font, even if no preparement of
		/// the attributes has been done. If the preparement has been
		/// done, you can use the normal getFont function.
		/// </summary>
		/// <param name="elem">the element (normaly a leaf) to get the font
		/// </param>
		/// <returns> the font
		/// </returns>
		public static java.awt.Font getFont(Element elem)
		{
			return SolrivikHtmlDocument.getFont(elem, cytanor.html.views.RenderContext.getFontSize(elem));
		}

		/// <summary>
		/// The font of an element at the given size: the element's font family, with bold and
		/// italic taken from its font weight and font style.
		/// </summary>
		public static java.awt.Font getFont(Element elem, float size)
		{
			cytanor.html.parser.converter.FontFamily fontFamily = (cytanor.html.parser.converter.FontFamily)StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.FONT_FAMILY);
			string family = fontFamily == null ? "Dialog" : fontFamily.getFamily();
			int style = 0;
			object value = StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.FONT_STYLE);
			if (value is cytanor.html.parser.converter.FontStyle && ((cytanor.html.parser.converter.FontStyle)value).isItalic())
			{
				style |= java.awt.Font.ITALIC;
			}
			value = StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.FONT_WEIGHT);
			if (value is cytanor.html.parser.converter.FontWeight && ((cytanor.html.parser.converter.FontWeight)value).isBold())
			{
				style |= java.awt.Font.BOLD;
			}
			java.awt.Font font = new java.awt.Font(family, style, (int)size);
			return size != (float)(int)size ? font.deriveFont(size) : font;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Replaces the content between the given <code> start </code>
		/// and <code>end</code>  with the given html text.
		/// </summary>
		/// <param name="html">the new HTML-text</param>
		/// <param name="start">start of block</param>
		/// <param name="end">end of block</param>
		public virtual void  pasteHTML(System.String html, int start, int end)
		{
			pasteHTML(html, start, end, new System.Object());
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Gets all embedded images.
		/// </summary>
		///
		/// <returns>images, but no data
		/// </returns>
		public virtual EmbeddedImage[] getEmbeddedImages()
		{
			java.util.ArrayList images = new java.util.ArrayList();
			findImages(this.getDefaultRootElement(), images);
			return (EmbeddedImage[]) images.toArray(new EmbeddedImage[images.size()]);
		}
		
		
		/// <summary>
		/// Control is internal images are allowed.
		/// </summary>
		/// <param name="allowInternalImages">true if allowed</param>
		public virtual void  setAllowInternalImages(bool allowInternalImages)
		{
			configuration.setAllowInternalImages(allowInternalImages?true:false);
		}
		
		/// <summary> <strong>Function description: </strong>Is used
		/// to add or to change the given document property. Only known
		/// document properties are setted and !!!default stylesheet!!! hack.
		/// 
		/// </summary>
		/// <param name="key">the name of the property
		/// </param>
		/// <param name="value">the value of the property
		/// </param>
		public virtual void  setDocumentProperty(System.Object key, System.Object value)
		{
            if (documentProperties != null)
            {
                documentProperties.put(key, value);
                // The key is compared by reference, so only the shared static key object triggers
                // this branch; an equal but distinct key is stored without updating configuration.
                // A value that is not a SolrivikHtmlConfiguration is stored but leaves the current
                // configuration unchanged.
                if (ReferenceEquals(key, SolrivikHtmlDocument.PROPERTY_CONFIGURATION) && value != null && value is SolrivikHtmlConfiguration)
                {
                    configuration = (SolrivikHtmlConfiguration)value;
                }
                if (ReferenceEquals(key, SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS))
                {
                    // The style name is lower-cased and interned so later lookups can compare it
                    // by reference; a null value clears the default style.
                    this.defaultStyleName = value == null ? null : string.Intern(value.ToString().ToLower());
                }
            }
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Parse a reader from start to end of the stream and make
		/// an list of all tokens of the inputstream. It is known you
		/// correctly nest html, residuals of white spaces are removed
		/// and comments are removed.
		/// </summary>
		/// <param name="in">the reader to read html from it
		/// </param>
		/// <param name="pos">the position to insert the data from the reader
		/// </param>
		public virtual void  parse(java.io.Reader @in, int pos)
		{
			SolrivikHtmlParser parser = new SolrivikHtmlParser();
			int len = getModelLength();
			// A model length of 1 means the document holds only its trailing newline, so content
			// is inserted into the paragraph at pos only when there is more than that; otherwise
			// the whole root is replaced.
			bool editstyle = len > 1;
			AbstractDocument.BranchElement elem;
			
			if (editstyle)
			{
				// The paragraph is looked up at pos - 1 so that inserting at the end of a
				// paragraph joins the preceding one; pos 0 or below is clamped to 0.
				int p0 = pos <= 0?0:pos - 1;
				elem = (AbstractDocument.BranchElement) getParagraphElement(p0);
			}
			else
			{
				elem = (AbstractDocument.BranchElement) this.getDefaultRootElement();
			}
            EventList createdEvents = new EventList();
			
			Element[] prevChildren = ElementUtils.getAllChildren(elem);
			Element[] newChildren = null;
			int lol = 0;
			
			try
			{
				base.writeLock();
				if (!editstyle)
				{
					int n = elem.getElementCount();
					// In replace mode all root children and all content are dropped first, and
					// both removals are recorded so the change event and undo cover them.
					elem.replace(0, n, new Element[0]);
					createdEvents.getEventFor(elem, 0, prevChildren, new Element[0]);
					createdEvents.addEvent(base.getContent().remove(0, len));
					siteCount++;
				}
				
				parser.parse(@in, this, elem, pos, createdEvents, false, null);
				
				newChildren = ElementUtils.getAllChildren(elem);
				// A parse that produced no text would leave the document without its trailing
				// newline, so one newline and a single "CR" leaf are inserted to keep the model
				// non-empty.
				if (getModelLength() == 0)
				{
					createdEvents.addEvent(base.getContent().insertString(0, "\n"));
					int bodyIndex = 0;
					AbstractDocument.BranchElement body = (AbstractDocument.BranchElement) elem.getElement(bodyIndex);
					if (body != null)
					{
						SimpleAttributeSet textAttr = new SimpleAttributeSet();
						textAttr.addAttribute(StyleConstants.NameAttribute, cytanor.html.css.HTML.Tag.CONTENT);
						textAttr.addAttribute("CR", java.lang.Boolean.TRUE);
						Element[] elements = new Element[]{createLeafElement(body, textAttr, 0, 1)};
						replaceElements(ElementUtils.getChildren(body, 0, 1), elements, createdEvents);
						createdEvents.getEventFor(elem, 0, new Element[0], ElementUtils.getChildren(elem, 0, 1));
					}
					else
					{
						clearBody(createdEvents);
					}
				}
				// lol is set only after every step succeeded; if parsing throws, the finally block
				// puts the old children back so the tree is not left half-replaced.
				lol = 1;
			}
			finally
			{
				if (!(lol != 0))
				{
					elem.replace(0, elem.getElementCount(), prevChildren);
				}
				// The resolver is optimized on both the success and the failure path, before the
				// lock is released.
				styleResolver.optimize();
				base.writeUnlock();
			}
			
			ExtendedDocuementEvent event_Renamed = null;
			if (editstyle)
			{
				// newChildren is read here without a check, so this path requires that parsing
				// succeeded and left at least one child in elem.
				int startOffset = newChildren[0].getStartOffset();
                // Despite its name, endOffset holds the length of the inserted range. For example,
                // children from offset 10 to 25 give 15.
                int endOffset = newChildren[newChildren.Length - 1].getEndOffset() - startOffset;
                event_Renamed = new ExtendedDocuementEvent(this, startOffset, endOffset, DocumentEvent.EventType.INSERT, this);
                createdEvents.getEventFor(elem, 0, prevChildren, newChildren);
				try
				{
					base.writeLock();
					// Both ends of the inserted range are spliced, so the new content is merged
					// with its neighbours at the insertion point and at the far end.
					splice(elem, pos, createdEvents, false);
					splice(elem, pos + (getModelLength() - len), createdEvents, false);
				}
				finally
				{
					base.writeUnlock();
				}
			}
			else
			{
				event_Renamed = new ExtendedDocuementEvent(this, 0, getModelLength(), DocumentEvent.EventType.CHANGE, this);
			}
			
			// The event is filled, ended and fired only after the write lock is released, so
			// listeners can read the document.
			createdEvents.fillEvent(event_Renamed);
            event_Renamed.end();
			// Insert mode reports an insert of the new range, while replace mode reports a change
			// of the whole document.
			if (editstyle)
			{
				fireInsertUpdate(event_Renamed);
			}
			else
			{
				fireChangedUpdate(event_Renamed);
			}


            UndoableEdit edit = event_Renamed;

            UndoableEditEvent editEvent = new UndoableEditEvent(this, edit);
			fireUndoableEditUpdate(editEvent);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the length of the document <b>without</b> the
		/// EOF character.
		/// </summary>
		/// <returns> the visible length of the document
		/// </returns>
		public override int getLength()
		{
			// The model always ends with a newline that the user cannot see, so the visible length
			// is one less. For example, a model of "ab\n" has a visible length of 2.
			return base.getLength() - 1;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the length of all ReferenceElements in the
		/// document <b>without</b> the <code> / n'</code>in the end.
		/// </summary>
		///
		/// <returns> the length of the document (in all Elements)
		/// </returns>
		public virtual int getModelLength()
		{
			return base.getLength();
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Gets the particular element for the character at a given
		/// model position. If the document is a styled document, then
		/// the element returned will be a tree of elements where the
		/// root of the tree represents the document, and the leaf is the
		/// Element returned. Between the root and the leaf will be a set
		/// of other elements modeling the style attributes applied to
		/// the text. An element without enclosing tags will have a
		/// single <b>HTML.Tag.IMPLIED </b>
		/// attribute, one end tag will have
		/// two attributes: the <b>IMPLIED </b>
		/// and the tag itself, and will have two tags
		/// in the tree. If the document's top element is a paragraph,
		/// the tree would have the following form:
		/// <code>
		/// <blockquote><pre>
		/// HTML.Tag.PARAGRAPH
		/// HTML.Tag.IMPLIED
		/// HTML.Tag.CONTENT
		/// </pre></blockquote></code>
		/// <br>
		/// <p>
		/// If the parameter is out of the range of the document model,
		/// an
		/// exception is thrown.
		/// <br>
		/// <p>
		/// If the document is not a styled document, the returned
		/// element has no attributes, but still represents the
		/// lexical token at the model position indicated.
		/// 
		/// <br>
		/// 
		/// </summary>
		/// <param name="pos">the position to translate &gt;= 0
		/// </param>
		/// <returns> the element, null if none found.
		/// </returns>
		public override Element getCharacterElement(int pos)
		{
			try
			{
				base.readLock();

				return ElementUtils.getLeafAt(this.getDefaultRootElement(), pos);
			}
			finally
			{
				base.readUnlock();
			}
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns a dictonary containing the document properties.
		/// Normaly, the properties about the used HTML-converter
		/// <see cref="SolrivikHtmlConfiguration"/>
		/// , the url of the current html file and the
		/// used default stylesheet is contained.
		/// 
		/// </summary>
		/// <returns> the document properties
		/// </returns>
		public override java.util.Dictionary getDocumentProperties()
		{
			if (documentProperties == null)
			{
				// The dictionary is created lazily on first access, so calling this method never
				// returns null.
				documentProperties = new DocumentPropertyTable(this, 2);
			}
			return documentProperties;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Removes attribute-settings from all character tag elements
		/// between the given positions. 
		/// </summary>
		/// <param name="selector">Style attribute to remove 
		/// </param>
		/// <param name="start">starting offset in document
		/// </param>
		/// <param name="end">ending offset in document
		/// </param>
		/// <param name="keepStyles">keep all style settings.
		/// </param>
		public virtual void  removeElement(AttributeSet selector, int start, int end, bool keepStyles)
		{
			int bulk = false?1:0;
			
			int bulkLevel = 0;
            EventList createdEvents = new EventList();
			try
			{
				// The lock is taken only when the current thread is not already the writer, so
				// this method can run inside an outer edit. bulkLevel records whether this call
				// owns the lock and must release it.
				if (base.getCurrentWriter() != java.lang.Thread.currentThread())
				{
					base.writeLock();
                    bulkLevel = 1;
				}
				
				int pos = start;
				while (pos < end)
				{
					Element let = null;
					let = ElementUtils.getLeafAt(this.getDefaultRootElement(), pos);
					
					// The walk goes upward from the leaf to the nearest element that matches the
					// selector; if none matches, the position advances by one character.
					while (let != null)
					{
						if (StyleResolver.matchesAttributes(let, selector))
							break;
						let = let.getParentElement();
					}
					
					if (let != null)
					{
						int oldEnd = let.getEndOffset();
						// A matching leaf cannot be unwrapped, so its range is only skipped over.
						if (let.isLeaf())
							pos = oldEnd;
						else
						{
							Element tag = let.getParentElement();
							int index = ElementUtils.getChildIndex(tag, let);
							int offs = let.getStartOffset();
							
							((AbstractDocument.BranchElement) tag).replace(index, 1, new Element[0]);
							createCopy(let, tag, offs, oldEnd, index);
							Element[] tags = ElementUtils.getChildren(tag, index, let.getElementCount());
							Element[] removed = new Element[]{let};
							createdEvents.getEventFor(tag, index, removed, tags);
							
							// When styles are kept, the removed tag's own attributes minus its
							// name, icon and the listed HTML attributes are re-applied as
							// character attributes on the freed range. Splicing then continues
							// from the enclosing block.
							if (keepStyles)
							{
								SimpleAttributeSet textAttr = new SimpleAttributeSet(let.getAttributes());
								
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.ALINK);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.ALT);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.CLASS);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.CLEAR);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.HREF);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.NAME);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.ID);
								textAttr.removeAttribute(cytanor.html.css.HTML.Attribute.SRC);
								textAttr.removeAttribute(StyleConstants.NameAttribute);
								textAttr.removeAttribute(StyleConstants.IconAttribute);
								ElementUtils.clearTemp(textAttr);
								
								Element topLevelParagraph = ElementUtils.findNextHigherBlock(let);
								setCharacterAttributesSegment(offs, oldEnd - offs, topLevelParagraph, textAttr, false, false, createdEvents);
								// Go up from now on.
								tag = topLevelParagraph;
							}
							
							splice(tag, offs, createdEvents, bulk != 0);
							splice(tag, oldEnd, createdEvents, bulk != 0);
							
							// Scanning resumes at the old end of the removed tag, so text that was
							// inside it is not visited again.
							pos = oldEnd;
						}
					}
					else
						pos++;
				}
			}
			finally
			{
				if ((bulkLevel != 0))
				{
					base.writeUnlock();
				}
			}
			// The change event is fired after the lock is released and spans the whole requested
			// range, even when nothing matched.
			fireUpdateEvent(start, end - start, DocumentEvent.EventType.CHANGE, createdEvents);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Replaces a part of the document with the given text.
		/// If the part crosses a table and table editing is not allowed,
		/// nothing is changed and an error feedback is given.
		/// </summary>
		/// <param name="offset">document model position to start at</param>
		/// <param name="length">how many characters to remove</param>
		/// <param name="text">the text to insert</param>
		/// <param name="attrs">the attributes of the inserted text</param>
		/// <exception cref="BadLocationException">if a bad document model position is given.
		/// Position must be >= 0 and <= length of document
		/// </exception>
		public override void  replace(int offset, int length, System.String text, AttributeSet attrs)
		{
			if (Logger.doesLog(4))
			{
				Logger.debug("SolrivikHtmlDocument:replace(" + offset + ", " + length + ", '" + text + "', " + (attrs == null?(System.Object)"no attributes":attrs.getAttribute(StyleConstants.NameAttribute)) + ")");
			}
			// An edit that crosses a table is rejected with look-and-feel error feedback and no
			// change, unless table editing is allowed. allowTableEdit is false by default.
			if (!allowTableEdit && ElementUtils.crossesTable(offset, offset + length, this.getDefaultRootElement()))
			{
				LookAndFeel lookAndFeel = UIManager.getLookAndFeel();
				lookAndFeel.provideErrorFeedback(null);
				return ;
			}
			base.replace(offset, length, text, attrs);
		}
		
		
		/// <summary>
		/// <strong>Function description: </strong>Sets the attributes for a block of text. The range is
		/// specified to start offset cs.length from the given offset and
		/// have a length indicated by the given parameter. The
		/// attributes set are defined by the given AttributeSet.
		/// If <tt> replace </tt> is true, the attributes of the existing
		/// range are replaced by the given set, otherwise the new
		/// attributes are merged with the existing attributes.
		/// 
		/// </summary>
		/// <param name="offset">the offset from the start of the document >= 0
		/// </param>
		/// <param name="length">the number of characters affected &gt; 0
		/// </param>
		/// <param name="s">the attributes
		/// </param>
		/// <param name="replace">true if the existing attributes should be replaced
		/// false if the existing attributes should be merged
		/// </param>
		public virtual void  setCharacterAttributes(int offset, int length, AttributeSet s, bool replace, bool forceStacking)
		{
			int bulk = false?1:0;
			int replaceFlag = replace?1:0;
			int forceFlag = forceStacking?1:0;
			
			EventList createdEvents = new EventList();
			
			Element section = getParagraphElement(offset);
			int tag0 = offset;
			int text_end = offset + length;
			
			Element tmpSecond = getParagraphElement(text_end);
			
			// When the range ends right before its paragraph's closing newline, the newline is
			// included too, so the paragraph's end mark takes the new attributes.
			if (text_end == tmpSecond.getEndOffset() - 1)
			{
				length++;
				text_end++;
			}
			
			int maxOffset = 0;

            try
            {
                base.writeLock();
                while (tag0 < text_end)
                {
                    Element topLevelParagraph = getParagraphElement(tag0);

                    // Each step formats at most up to the next content boundary, so one segment
                    // never spans elements with different inheritance.
                    maxOffset = getUpperContentBoundary(tag0, topLevelParagraph);

                    // A boundary that does not advance, including the error value -1, would loop
                    // forever, so the position steps on by one character.
                    if (maxOffset <= tag0)
                    {
                        tag0++;
                        continue;
                    }
                    // A leaf paragraph has no children to restyle, so it is skipped as a whole.
                    if (topLevelParagraph.isLeaf())
                    {
                        tag0 = maxOffset;
                        continue;
                    }

                    setCharacterAttributesSegment(tag0, ((maxOffset >= text_end) ? text_end : maxOffset) - tag0, topLevelParagraph, s, replaceFlag != 0, forceFlag != 0, createdEvents);

                    tag0 = maxOffset;
                }
                // Splicing at both ends merges the new segments with unchanged neighbours that
                // carry equal attributes.
                splice(section, offset, createdEvents, bulk != 0);
                splice(getParagraphElement(text_end), text_end, createdEvents, bulk != 0);
            }
            finally
            {
                base.writeUnlock();
            }

			fireUpdateEvent(offset, length, DocumentEvent.EventType.CHANGE, createdEvents);
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the element for the paragraph at a given html
		/// position. In the HTML Document there are no real
		/// "paragraph" (those are imitated by styles). This function
		/// returns the element for the tag containing the given position.
		/// It is identical to the
		/// <see cref="getCharacterElement(int)"/>
		/// except that it returns the parent Element instead of the leaf.
		/// Like in the
		/// <see cref="Document.getCharacterElement(int)"/>
		/// the document
		/// model position must be a value &gt;= 0 and &lt;= document length.
		/// 
		/// </summary>
		/// <param name="pos">the position
		/// </param>
		/// <returns> element, null if none found
		/// </returns>
		public override Element getParagraphElement(int pos)
		{
			// Returns null while styleResolver is still null, because the base constructor can
			// call this before the field is set.
			if (styleResolver == null)
				return null;
			
			try
			{
				base.readLock();
				return getParagraphElement(pos, this.getDefaultRootElement(), true);
			}
			finally
			{
				base.readUnlock();
			}
		}
		
		/// <summary>
		/// The paragraph at pos below parent: the innermost branch whose child at pos is a leaf or
		/// an inline element such as b or span, which belong to the paragraph's text (deep), or the
		/// child of parent that holds pos (not deep).
		/// </summary>
		public virtual Element getParagraphElement(int pos, Element parent, bool deep)
		{
			Element elem = parent;
			while (elem != null && !elem.isLeaf())
			{
				Element child = elem.getElement(elem.getElementIndex(pos));
				if (child == null || child.isLeaf() || (deep && !isParagraph(child)))
				{
					return elem;
				}
				if (!deep)
				{
					return child;
				}
				elem = child;
			}
			return elem;
		}

		/// <summary>
		/// <strong>Function description: </strong>Returns the boundary at which an element with the specified
		/// end will have to inherit from higher, non-ClassSelector elements.
		/// </summary>
		public virtual int getUpperContentBoundary(int pos, Element topLevelParagraph)
		{
			try
			{
				base.readLock();
				// At the paragraph's end there is nothing left to format, and returning pos lets
				// the caller step forward.
				if (pos == topLevelParagraph.getEndOffset())
					return pos;

				int ret = getUpperContentBoundaryImpl(pos, topLevelParagraph, topLevelParagraph);

                if (ret >= 0)
					return ret;
				
				// When the implementation finds no inner boundary, the paragraph's end is used. -1
				// is returned only if that lookup fails.
				try
				{
					return topLevelParagraph.getEndOffset();
				}
				catch (System.Exception e)
				{

	                Logger.error(e.Message);
	                return - 1;
				}
			}
			finally
			{
				base.readUnlock();
			}
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the boundary for all children of the topLevelParagraph
		/// below the supplied pos.
		/// </summary>
		public virtual int getLowerContentBoundary(int pos, Element topLevelParagraph)
		{
			try
			{
				base.readLock();

				int ret = getLowerContentBoundary(pos, topLevelParagraph, topLevelParagraph);
                if (ret >= 0)
				{
					return ret;
				}
				// When no inner boundary is found, the paragraph's start is used as the lower
				// bound.
				return topLevelParagraph.getStartOffset();
			}
			finally
			{
				base.readUnlock();
			}
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns <b>true</b>, if the document is locked for writing.
		/// </summary>
		public virtual bool isLocked()
		{
			// This reports true for any writer, including the calling thread itself.
			return base.getCurrentWriter() != null;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the current configuration for this document, which
		/// is set using the
		/// <see cref="configurationPropertyKey"/>
		/// document property.
		/// </summary>
		public virtual SolrivikHtmlConfiguration getConfiguration()
		{
			return configuration;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns true, if the Element is a paragraph.
		/// </summary>
		/// <param name="elem">the element
		/// </param>
		/// <returns> true, when the element is a paragraph otherwise false
		/// 
		/// </returns>
		internal static bool isParagraph(Element elem)
		{
            DisplayValue disp = (DisplayValue)StyleResolver.getAttributeValue(elem, AttributeFinder.DISPLAY);
            // Display values 1 and 2 and the ast tag are excluded. An element with no display
            // value is never treated as a paragraph.
            if (disp != null && disp.getDisplay() != 2 && disp.getDisplay() != 1 && elem.getAttributes().getAttribute(StyleConstants.NameAttribute) != cytanor.html.css.HTML.Tag.IMPLIED)
				return true;
			return false;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Returns the DocType of the document.
		/// </summary>
		/// <returns> the valid documenttype
		/// </returns>
		public virtual DocType getDocType()
		{
			return docType;
		}
		
		/// <summary>
		/// <strong>Function description: </strong>Gets the base specification of the document.
		/// </summary>
		///
		/// <returns>an URL
		/// </returns>
		public override java.net.URL getBase()
		{
			System.Object base_Renamed = base.getProperty("stream");
			// Any non-URL value stored under "stream" is treated as no base, and null is returned.
			if (base_Renamed is java.net.URL)
			{
				return (java.net.URL) base_Renamed;
			}
			return null;
		}
		
		/// <summary> <strong>Function description: </strong>Returns the StyleResolver for this document.
		/// 
		/// </summary>
		/// <returns>a StyleResolver
		/// </returns>
		public virtual StyleResolver getStyleResolver()
		{
			return styleResolver;
		}
	}
}
