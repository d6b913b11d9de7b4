/*
 * Turns HTML text into element subtrees of the document in three stages. build scans the text once
 * into a tree of Node objects and closes implied elements as tags arrive; head matter such as
 * style, link, base, title and doctype goes straight to the document. flattenBlock then walks that
 * tree into Out objects: whitespace is collapsed and each block's inline content is split into
 * runs ended by CR leaves. prune, ensureNotEmpty and assignOffsets clean the result and place
 * every leaf in one text buffer. parse inserts that buffer at pos, and create turns each Out into
 * document elements below the given parent.
 */
using System.Text;
using cytanor.html.css;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using javax.swing.text;

namespace cytanor.html
{
	/// <summary>
	/// The HTML tokenizer and tree builder of the document: reads HTML text, builds the element tree
	/// of a <see cref="SolrivikHtmlDocument"/> (every tag a branch element named by its
	/// <see cref="HTML.Tag"/>, text in CONTENT leaves) and inserts the text into the content.
	/// Whitespace is collapsed outside PRE; every run of inline content in a block ends with a
	/// one-character "CR" leaf, an empty block holds only such a leaf. BR, IMG, HR and the other
	/// empty elements are one-character leaves. Style elements go into the document's author
	/// style sheet, style attributes into the element's attributes; the text between the
	/// StartFragment and EndFragment comments is reported by <see cref="getContentOffsets"/>.
	/// </summary>
	public class SolrivikHtmlParser : java.lang.Object
	{
		/// <summary>The empty elements: they hold no content and are never filled when empty.</summary>
		public static readonly java.util.Set emptyTags;

		/// <summary>
		/// Tags that start a block: they close an open P in closeImplied, break the flow in
		/// breaksFlow when no display value is set, and are flattened as blocks rather than inline.
		/// </summary>
		private static readonly java.util.Set blockTags;

		/// <summary>
		/// Tags whose content is taken verbatim up to the matching end tag, with no markup parsed
		/// inside it.
		/// </summary>
		private static readonly java.util.Set rawTextTags;

		/// <summary>
		/// Set by parse only when a StartFragment marker was seen, so it stays null for input
		/// without one.
		/// </summary>
		private int[] contentOffsets;

		/// <summary>
		/// Offset of the first StartFragment marker in the text built by assignOffsets, or -1 until
		/// one is met.
		/// </summary>
		private int fragmentStart = -1;

		/// <summary>
		/// Offset of the last EndFragment marker: each later marker overwrites it.
		/// </summary>
		private int fragmentEnd = -1;

		/// <summary>
		/// HR is in both emptyTags and blockTags. flattenChildren leaves it out of the block case,
		/// so it is always handled as a leaf of its own.
		/// </summary>
		static SolrivikHtmlParser()
		{
			emptyTags = new java.util.HashSet();
			foreach (HTML.Tag t in new[] { HTML.Tag.BR, HTML.Tag.IMG, HTML.Tag.HR, HTML.Tag.INPUT, HTML.Tag.META, HTML.Tag.LINK, HTML.Tag.BASE, HTML.Tag.AREA, HTML.Tag.COL, HTML.Tag.PARAM, HTML.Tag.BASEFONT, HTML.Tag.ISINDEX, HTML.Tag.FRAME, HTML.Tag.EMBED })
			{
				emptyTags.add(t);
			}
			blockTags = new java.util.HashSet();
			foreach (HTML.Tag t in new[] { HTML.Tag.P, HTML.Tag.DIV, HTML.Tag.H1, HTML.Tag.H2, HTML.Tag.H3, HTML.Tag.H4, HTML.Tag.H5, HTML.Tag.H6, HTML.Tag.UL, HTML.Tag.OL, HTML.Tag.LI, HTML.Tag.DL, HTML.Tag.DT, HTML.Tag.DD, HTML.Tag.PRE, HTML.Tag.BLOCKQUOTE, HTML.Tag.ADDRESS, HTML.Tag.CENTER, HTML.Tag.TABLE, HTML.Tag.TR, HTML.Tag.TD, HTML.Tag.TH, HTML.Tag.THEAD, HTML.Tag.TBODY, HTML.Tag.TFOOT, HTML.Tag.CAPTION, HTML.Tag.COLGROUP, HTML.Tag.FORM, HTML.Tag.HR, HTML.Tag.BODY, HTML.Tag.HTML, HTML.Tag.DIR, HTML.Tag.MENU, HTML.Tag.NOFRAMES, HTML.Tag.NOSCRIPT, HTML.Tag.FRAMESET, HTML.Tag.LISTING, HTML.Tag.IMPLIED })
			{
				blockTags.add(t);
			}
			rawTextTags = new java.util.HashSet();
			foreach (HTML.Tag t in new[] { HTML.Tag.SCRIPT, HTML.Tag.STYLE, HTML.Tag.TITLE, HTML.Tag.TEXTAREA })
			{
				rawTextTags.add(t);
			}
		}

		public SolrivikHtmlParser()
		{
		}

		/// <summary>The document offsets [start, end) of the text between the StartFragment and EndFragment comments, null without them.</summary>
		public virtual int[] getContentOffsets()
		{
			return contentOffsets;
		}

		/// <summary>An element that stands as one unit (image, line break, form field...): not split, not entered by the caret.</summary>
		public static bool isMonolithic(Element elem)
		{
			// An element named by anything other than an HTML.Tag is never monolithic; for tags,
			// ElementUtils decides.
			object name = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
			return name is HTML.Tag && ElementUtils.isMonolithic((HTML.Tag)name);
		}

		/// <summary>An element that breaks the flow of text: block, list item, table and its parts.</summary>
		public static bool breaksFlow(Element elem)
		{
			if (ElementUtils.isBlockElement(elem))
			{
				return true;
			}
			// Without a display value the tag decides: an element named by a tag in blockTags
			// breaks the flow.
			DisplayValue display = (DisplayValue)StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.DISPLAY);
			if (display == null)
			{
				object name = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
				return blockTags.contains(name);
			}
			// Only the display values 10, 13, 14, 15 and 17 break the flow. Any other value counts
			// as inline here, even for a tag in blockTags.
			switch (display.getDisplay())
			{
				case 10:
				case 13:
				case 14:
				case 15:
				case 17:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the HTML of <paramref name="in"/> into <paramref name="doc"/>: the text is inserted
		/// at <paramref name="pos"/>, the elements below <paramref name="parent"/>. Into the
		/// document's root element the body is built (the root keeps one BODY child); into any other
		/// element the parsed body content is inserted at the child that holds pos.
		/// Content edits and element changes are recorded in <paramref name="events"/> when given.
		/// With <paramref name="ignoreStyles"/> style elements and style sheet links are skipped.
		/// </summary>
		public virtual void parse(java.io.Reader @in, SolrivikHtmlDocument doc, AbstractDocument.BranchElement parent, int pos, SolrivikHtmlDocument.EventList events, bool ignoreStyles, object sourceID)
		{
			parse(@in, doc, parent, pos, events, ignoreStyles, sourceID, -1);
		}

		/// <summary>As <see cref="parse(java.io.Reader, SolrivikHtmlDocument, AbstractDocument.BranchElement, int, SolrivikHtmlDocument.EventList, bool, object)"/>, the new elements going to child index <paramref name="childIndex"/> of parent (-1: the child that holds pos).</summary>
		public virtual void parse(java.io.Reader @in, SolrivikHtmlDocument doc, AbstractDocument.BranchElement parent, int pos, SolrivikHtmlDocument.EventList events, bool ignoreStyles, object sourceID, int childIndex)
		{
			// The whole input is read into memory first, because the scanner looks ahead with
			// IndexOf for the ends of comments, tags and raw text.
			string html = readAll(@in);
			// The root node only holds the body node that build adds below it.
			Node root = new Node(HTML.Tag.HTML, new SimpleAttributeSet());
			Node body = build(html, root, doc, ignoreStyles, sourceID);
			// Leaves and branches to create, with the text of the leaves.
			Out top = new Out(HTML.Tag.BODY, body.attrs);
			// pre starts false, so only a PRE or LISTING inside the body keeps whitespace. The
			// body's own attributes become those of the top BODY Out.
			flattenBlock(body, top, false);
			prune(top);
			// The target counts as the document root only when it has no parent and is named HTML.
			// Then the whole BODY is created; otherwise only the children of top are inserted.
			bool isRoot = parent.getParentElement() == null && parent.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.HTML;
			if (!isRoot && top.children.size() > 1)
			{
				// Content going into an element that already ends its line keeps to that line: the
				// line end of the last run is not carried in.
				Out last = (Out)top.children.get(top.children.size() - 1);
				if (last.isLeaf && last.attrs.isDefined("CR"))
				{
					top.children.remove(top.children.size() - 1);
				}
			}
			// Runs after the CR leaf is dropped, so a body left empty by that still gets one. It
			// must also run before assignOffsets, since the added leaves carry text.
			ensureNotEmpty(top);
			StringBuilder text = new StringBuilder();
			// Gives each Out its [start, end) within text, relative to pos. Example: a body with
			// one P holding "Hi" yields the text "Hi\n". The text leaf gets [0,2), the CR leaf
			// [2,3) and the P [0,3).
			assignOffsets(top, text);
			if (fragmentStart >= 0)
			{
				// Without an EndFragment at or after the start, the fragment runs to the end of
				// the inserted text. Example: pos 10 with markers at 2 and 7 gives {12, 17}.
				contentOffsets = new int[] { pos + fragmentStart, pos + (fragmentEnd >= fragmentStart ? fragmentEnd : text.Length) };
			}
			if (text.Length > 0)
			{
				// The text goes into the content before any element is created, so the offsets
				// that create computes already point into it.
				javax.swing.undo.UndoableEdit edit = doc.getContentImpl().insertString(pos, text.ToString());
				if (events != null)
				{
					events.addEvent(edit);
				}
			}
			Element[] added;
			int index;
			if (isRoot)
			{
				// Into the root, the new BODY goes after the children it already has.
				index = parent.getElementCount();
				added = new Element[] { create(doc, parent, top, pos) };
			}
			else
			{
				index = childIndex;
				if (index < 0)
				{
					index = 0;
					if (parent.getElementCount() > 0)
					{
						// The new elements go before the child that starts at pos, after one that
						// starts before it.
						index = System.Math.Max(0, parent.getElementIndex(pos));
						Element at = parent.getElement(index);
						if (at != null && at.getStartOffset() < pos)
						{
							index++;
						}
					}
				}
				added = new Element[top.children.size()];
				for (int i = 0; i < added.Length; i++)
				{
					added[i] = create(doc, parent, (Out)top.children.get(i), pos);
				}
			}
			// One replace with nothing removed, so the event lists only the added elements.
			parent.replace(index, 0, added);
			if (events != null)
			{
				events.getEventFor(parent, index, new Element[0], added);
			}
			foreach (Element e in added)
			{
				// fillAttributes runs only once the elements are in the tree and their text is in
				// the content.
				doc.fillAttributes(e);
			}
		}

		/// <summary>
		/// Reads until read returns zero or less; a Reader reports the end of input with -1.
		/// </summary>
		private static string readAll(java.io.Reader @in)
		{
			StringBuilder sb = new StringBuilder();
			char[] buf = new char[4096];
			int n;
			while ((n = @in.read(buf, 0, buf.Length)) > 0)
			{
				sb.Append(buf, 0, n);
			}
			return sb.ToString();
		}

		// ---------------------------------------------------------------- tree building

		private sealed class Node
		{
			/// <summary>
			/// Null for text nodes and fragment markers. Otherwise it is the HTML.Tag of the
			/// element, with unknown tags already mapped to SPAN.
			/// </summary>
			internal readonly object tag;
			internal readonly MutableAttributeSet attrs;
			internal readonly java.util.ArrayList children = new java.util.ArrayList();
			internal Node parent;
			/// <summary>
			/// Set only on text nodes; appendText keeps adjacent text in one node.
			/// </summary>
			internal string text;
			internal bool isFragmentStart;
			internal bool isFragmentEnd;

			internal Node(object tag, MutableAttributeSet attrs)
			{
				this.tag = tag;
				this.attrs = attrs;
			}

			/// <summary>
			/// Sets the parent link that find and close walk upward, and returns the child so the
			/// caller can use it.
			/// </summary>
			internal Node add(Node child)
			{
				child.parent = this;
				children.add(child);
				return child;
			}
		}

		/// <summary>Builds the node tree; returns the body node (below root).</summary>
		private Node build(string html, Node root, SolrivikHtmlDocument doc, bool ignoreStyles, object sourceID)
		{
			// The body node exists from the start, so text before any BODY tag lands in it; a
			// later BODY tag only adds its attributes.
			Node body = root.add(new Node(HTML.Tag.BODY, new SimpleAttributeSet()));
			Node head = new Node(HTML.Tag.HEAD, new SimpleAttributeSet());
			Node current = body;
			// While true, text is dropped and start tags are routed to head handling, except raw
			// text tags and BODY.
			bool inHead = false;
			int i = 0;
			int len = html.Length;
			while (i < len)
			{
				char c = html[i];
				// Text runs up to the next '<'. A lone '<' as the last character is taken as text
				// too.
				if (c != '<' || i + 1 >= len)
				{
					int next = html.IndexOf('<', i + 1);
					if (next < 0)
					{
						next = len;
					}
					string chunk = html.Substring(i, next - i);
					if (!inHead)
					{
						appendText(current, decode(chunk));
					}
					i = next;
					continue;
				}
				char c1 = html[i + 1];
				// An unterminated comment swallows the rest of the input.
				if (html.Length >= i + 4 && string.CompareOrdinal(html, i, "<!--", 0, 4) == 0)
				{
					int end = html.IndexOf("-->", i + 4, System.StringComparison.Ordinal);
					string comment = end < 0 ? html.Substring(i + 4) : html.Substring(i + 4, end - i - 4);
					// Only comments naming a fragment leave a marker node; all other comments are
					// dropped. A comment naming both counts as a start.
					if (comment.Contains("StartFragment"))
					{
						current.add(new Node(null, null)).isFragmentStart = true;
					}
					else if (comment.Contains("EndFragment"))
					{
						current.add(new Node(null, null)).isFragmentEnd = true;
					}
					i = end < 0 ? len : end + 3;
					continue;
				}
				// Other declarations and processing instructions are skipped up to the next '>';
				// only a DOCTYPE has an effect.
				if (c1 == '!' || c1 == '?')
				{
					int end = html.IndexOf('>', i + 2);
					string decl = end < 0 ? html.Substring(i + 2) : html.Substring(i + 2, end - i - 2);
					if (c1 == '!' && decl.StartsWith("DOCTYPE", System.StringComparison.OrdinalIgnoreCase))
					{
						readDocType(decl, doc);
					}
					i = end < 0 ? len : end + 1;
					continue;
				}
				if (c1 == '/')
				{
					int end = html.IndexOf('>', i + 2);
					string name = (end < 0 ? html.Substring(i + 2) : html.Substring(i + 2, end - i - 2)).Trim();
					i = end < 0 ? len : end + 1;
					HTML.Tag endTag = HTML.getTag(name);
					// A HEAD end tag ends head mode. End tags of HTML and BODY are ignored, since
					// the body node stays open to the end, and so are all other end tags inside
					// the head.
					if (endTag == HTML.Tag.HEAD)
					{
						inHead = false;
					}
					else if (endTag != null && endTag != HTML.Tag.HTML && endTag != HTML.Tag.BODY && !inHead)
					{
						current = close(current, endTag, body);
					}
					continue;
				}
				// A '<' followed by none of '!', '?', '/' or a letter is literal text. Only the
				// '<' is appended and the scan resumes after it, so "a < b" keeps its text.
				if (!char.IsLetter(c1))
				{
					appendText(current, "<");
					i++;
					continue;
				}
				// A start tag: name, attributes, optional "/>".
				int p = i + 1;
				// The tag name runs up to whitespace, '>' or '/'.
				while (p < len && !char.IsWhiteSpace(html[p]) && html[p] != '>' && html[p] != '/')
				{
					p++;
				}
				string tagName = html.Substring(i + 1, p - i - 1);
				java.util.ArrayList attrNames = new java.util.ArrayList();
				java.util.ArrayList attrValues = new java.util.ArrayList();
				p = readAttributes(html, p, attrNames, attrValues);
				// readAttributes returns the index of the closing '>', so the character before it
				// tells whether the tag ended with "/>". Example: for "<br/>" p is 4 and html[3]
				// is '/'.
				bool selfClosing = p > 0 && html[p - 1] == '/';
				// i moves past the '>'; an unterminated tag ends the scan.
				i = p < len ? p + 1 : len;
				HTML.Tag tag = HTML.getTag(tagName);
				if (tag == null)
				{
					// Unknown elements are kept as spans with their attributes.
					tag = HTML.Tag.SPAN;
				}
				// Raw text runs to the first "</" plus the same tag name, case ignored, and the
				// scan resumes after that end tag's '>'. SCRIPT content is not kept.
				if (rawTextTags.contains(tag))
				{
					int end = indexOfIgnoreCase(html, "</" + tagName, i);
					string raw = end < 0 ? html.Substring(i) : html.Substring(i, end - i);
					i = end < 0 ? len : html.IndexOf('>', end) < 0 ? len : html.IndexOf('>', end) + 1;
					if (tag == HTML.Tag.STYLE)
					{
						if (!ignoreStyles)
						{
							readStyle(raw, doc, sourceID);
						}
					}
					else if (tag == HTML.Tag.TITLE)
					{
						// The title is stored as a document property, decoded and trimmed,
						// wherever the TITLE element appears.
						doc.putProperty(Document.__Fields.TitleProperty, decode(raw).Trim());
					}
					else if (tag == HTML.Tag.TEXTAREA && !inHead)
					{
						// A TEXTAREA in the body holds its text as a VALUE attribute rather than
						// as children, and never becomes the insertion point.
						Node area = current.add(new Node(tag, attributes(doc, tag, attrNames, attrValues)));
						area.attrs.addAttribute(HTML.Attribute.VALUE, new StringValue(decode(raw)));
					}
					continue;
				}
				// The HTML start tag and its attributes are ignored.
				if (tag == HTML.Tag.HTML)
				{
					continue;
				}
				if (tag == HTML.Tag.HEAD)
				{
					inHead = true;
					continue;
				}
				if (tag == HTML.Tag.BODY)
				{
					inHead = false;
					// The attributes of a BODY tag merge into the one body node, and the tag ends
					// head mode.
					body.attrs.addAttributes(attributes(doc, tag, attrNames, attrValues));
					continue;
				}
				// META, BASE and LINK are handled here wherever they appear, not only in the head,
				// and never become body nodes.
				if (inHead || tag == HTML.Tag.META || tag == HTML.Tag.BASE || tag == HTML.Tag.LINK)
				{
					MutableAttributeSet headAttrs = attributes(doc, tag, attrNames, attrValues);
					if (tag == HTML.Tag.BASE)
					{
						readBase(headAttrs, doc);
					}
					else if (tag == HTML.Tag.LINK && !ignoreStyles)
					{
						readLink(headAttrs, doc, sourceID);
					}
					if (!inHead && tag != HTML.Tag.META && tag != HTML.Tag.BASE && tag != HTML.Tag.LINK)
					{
						head.add(new Node(tag, headAttrs));
					}
					continue;
				}
				// Implied ends are applied before the new node is added. Example: "<p>a<p>b" gives
				// two sibling P nodes, not nested ones.
				current = closeImplied(current, tag, body);
				Node node = current.add(new Node(tag, attributes(doc, tag, attrNames, attrValues)));
				// Only elements that can hold content become the insertion point. Empty tags, tags
				// ending in "/>" and SELECT stay childless.
				if (!emptyTags.contains(tag) && !selfClosing && tag != HTML.Tag.SELECT)
				{
					current = node;
				}
				else if (tag == HTML.Tag.SELECT && !selfClosing)
				{
					// The options of a selection list stay with the list element; their text is not
					// part of the document text.
					int end = indexOfIgnoreCase(html, "</select", i);
					// Everything up to and including the SELECT end tag is skipped; without an end
					// tag the rest of the input is skipped.
					i = end < 0 ? len : html.IndexOf('>', end) < 0 ? len : html.IndexOf('>', end) + 1;
				}
			}
			return body;
		}

		private static int indexOfIgnoreCase(string s, string what, int from)
		{
			// Guards a from past the end, where IndexOf would throw; from equal to the length is
			// passed on.
			return from > s.Length ? -1 : s.IndexOf(what, from, System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Reads name[=value] pairs from p and returns the index of the tag's '&gt;', or len.
		/// Example: the text ` a=1 b="x y" c&gt;` gives a→"1", b→"x y" and c→null, and returns the
		/// index of '&gt;'.
		/// </summary>
		private static int readAttributes(string html, int p, java.util.ArrayList names, java.util.ArrayList values)
		{
			int len = html.Length;
			while (p < len)
			{
				while (p < len && char.IsWhiteSpace(html[p]))
				{
					p++;
				}
				if (p >= len || html[p] == '>')
				{
					return p;
				}
				// A '/' not followed by '>' is skipped like whitespace.
				if (html[p] == '/')
				{
					if (p + 1 < len && html[p + 1] == '>')
					{
						return p + 1;
					}
					p++;
					continue;
				}
				int start = p;
				// A name also stops at '=', so "a=1" splits into name a and value 1, and at a "/>"
				// right after it.
				while (p < len && !char.IsWhiteSpace(html[p]) && html[p] != '=' && html[p] != '>' && !(html[p] == '/' && p + 1 < len && html[p + 1] == '>'))
				{
					p++;
				}
				string name = html.Substring(start, p - start);
				while (p < len && char.IsWhiteSpace(html[p]))
				{
					p++;
				}
				string value = null;
				if (p < len && html[p] == '=')
				{
					p++;
					while (p < len && char.IsWhiteSpace(html[p]))
					{
						p++;
					}
					// Quoted values run to the matching quote, or to the end of the input.
					// Unquoted values run to whitespace or '>'.
					if (p < len && (html[p] == '"' || html[p] == '\''))
					{
						char q = html[p];
						int end = html.IndexOf(q, p + 1);
						if (end < 0)
						{
							end = len;
						}
						value = html.Substring(p + 1, end - p - 1);
						p = end + 1;
					}
					else
					{
						start = p;
						while (p < len && !char.IsWhiteSpace(html[p]) && html[p] != '>')
						{
							p++;
						}
						value = html.Substring(start, p - start);
					}
				}
				// An attribute with an empty name, as for a stray '=', is dropped.
				if (name.Length > 0)
				{
					names.add(name);
					// Values are entity-decoded. A bare attribute keeps null, so attributes can
					// tell it apart from an empty value.
					values.add(value == null ? null : decode(value));
				}
			}
			return p;
		}

		/// <summary>The attributes of an element: name, HTML attributes converted to their values, the style attribute parsed into CSS attributes.</summary>
		private static MutableAttributeSet attributes(SolrivikHtmlDocument doc, HTML.Tag tag, java.util.ArrayList names, java.util.ArrayList values)
		{
			SimpleAttributeSet attrs = new SimpleAttributeSet();
			attrs.addAttribute(StyleConstants.NameAttribute, tag);
			for (int i = 0; i < names.size(); i++)
			{
				string name = (string)names.get(i);
				string value = (string)values.get(i);
				HTML.Attribute key = HTML.getAttributeKey(name);
				// The style attribute is not stored as itself: its declarations are parsed
				// straight into attrs as CSS attributes.
				if (key == HTML.Attribute.STYLE)
				{
					if (value != null)
					{
						new CssParser(new PushReader(new java.io.StringReader(value)), doc.getStyleResolver().getStyles(), true).parseStyle(attrs);
					}
					continue;
				}
				// Attributes that getAttributeKey does not know are kept under a lower-cased
				// unknown key, with "" for a bare attribute.
				if (key == null)
				{
					attrs.addAttribute(new HTML.UnknownAttribute(java.lang.String.instancehelper_toLowerCase(name)), value == null ? "" : value);
					continue;
				}
				// Known attributes are kept only when convertValue gives a value; a null result
				// drops the attribute.
				AttributeValue converted = AttributeValue.convertValue(doc, tag, key, value == null ? "" : value);
				if (converted != null)
				{
					attrs.addAttribute(key, converted);
				}
			}
			return attrs;
		}

		/// <summary>
		/// Parses a style element into the document's style set under sourceID, relative to the
		/// current base. Failures other than java.lang.Error are logged, and the HTML parse goes
		/// on.
		/// </summary>
		private static void readStyle(string css, SolrivikHtmlDocument doc, object sourceID)
		{
			try
			{
				Styles styles = doc.getStyleResolver().getStyles();
				new CssParser(new PushReader(new java.io.StringReader(css)), styles, sourceID, doc.getBase(), false, false, false).parseWithID();
			}
			catch (System.Exception ex) when (!(ex is java.lang.Error))
			{
				Logger.error(ex);
			}
		}

		/// <summary>
		/// Only a link that has an href and whose rel, trimmed and with case ignored, is
		/// "stylesheet" is loaded. The href is resolved against the base when one is set.
		/// </summary>
		private static void readLink(MutableAttributeSet attrs, SolrivikHtmlDocument doc, object sourceID)
		{
			object rel = attrs.getAttribute(HTML.Attribute.REL);
			object href = attrs.getAttribute(HTML.Attribute.HREF);
			if (rel == null || href == null || !java.lang.String.instancehelper_equalsIgnoreCase(java.lang.String.instancehelper_trim(rel.ToString()), "stylesheet"))
			{
				return;
			}
			try
			{
				java.net.URL url = doc.getBase() == null ? new java.net.URL(href.ToString()) : new java.net.URL(doc.getBase(), href.ToString());
				Styles styles = doc.getStyleResolver().getStyles();
				new CssParser(url, styles, false, sourceID).parse();
			}
			catch (System.Exception ex) when (!(ex is java.lang.Error))
			{
				Logger.error(ex);
			}
		}

		/// <summary>
		/// A relative href is resolved against the base already set, so a later BASE builds on an
		/// earlier one. A malformed URL is logged and leaves the base as it was.
		/// </summary>
		private static void readBase(MutableAttributeSet attrs, SolrivikHtmlDocument doc)
		{
			object href = attrs.getAttribute(HTML.Attribute.HREF);
			if (href == null)
			{
				return;
			}
			try
			{
				doc.setBase(doc.getBase() == null ? new java.net.URL(href.ToString()) : new java.net.URL(doc.getBase(), href.ToString()));
			}
			catch (java.net.MalformedURLException ex)
			{
				Logger.error(ex);
			}
		}

		/// <summary>
		/// The first match wins, in the order shown. A doctype naming both XHTML and STRICT counts
		/// as XHTML; one naming none of the words falls back to plain HTML.
		/// </summary>
		private static void readDocType(string decl, SolrivikHtmlDocument doc)
		{
			string upper = decl.ToUpperInvariant();
			if (upper.Contains("XHTML"))
			{
				doc.setDocType(SolrivikHtmlDocument.DOCTYPE_XHTML);
			}
			else if (upper.Contains("STRICT"))
			{
				doc.setDocType(SolrivikHtmlDocument.DOCTYPE_STRICT);
			}
			else if (upper.Contains("FRAMESET"))
			{
				doc.setDocType(SolrivikHtmlDocument.DOCTYPE_FRAMESET);
			}
			else if (upper.Contains("TRANSITIONAL"))
			{
				doc.setDocType(SolrivikHtmlDocument.DOCTYPE_TRANSIENT);
			}
			else
			{
				doc.setDocType(SolrivikHtmlDocument.DOCTYPE_HTML);
			}
		}

		private static string decode(string s)
		{
			// The decoder is skipped when there is no '&'; otherwise character references are
			// replaced by WebUtility.HtmlDecode.
			return s.IndexOf('&') < 0 ? s : System.Net.WebUtility.HtmlDecode(s);
		}

		/// <summary>
		/// Empty text adds nothing.
		/// </summary>
		private static void appendText(Node current, string text)
		{
			if (text.Length == 0)
			{
				return;
			}
			int last = current.children.size() - 1;
			// Text merges into the last child when that is a text node. Text split by a dropped
			// comment or a literal '<' therefore stays one node, while fragment markers, which
			// have no text, are never merged into.
			if (last >= 0 && ((Node)current.children.get(last)).tag == null && ((Node)current.children.get(last)).text != null)
			{
				((Node)current.children.get(last)).text += text;
				return;
			}
			current.add(new Node(null, null)).text = text;
		}

		/// <summary>Closes the elements a new start tag ends by itself (an open paragraph before a block, a list item before the next...).</summary>
		private static Node closeImplied(Node current, HTML.Tag tag, Node body)
		{
			// Any block start other than list items, definition parts, rows and cells closes the
			// nearest open P. find stops at a cell or table, so a P outside the current cell stays
			// open.
			if (blockTags.contains(tag) && tag != HTML.Tag.LI && tag != HTML.Tag.DT && tag != HTML.Tag.DD && tag != HTML.Tag.TR && tag != HTML.Tag.TD && tag != HTML.Tag.TH)
			{
				Node p = find(current, HTML.Tag.P, body, null);
				if (p != null)
				{
					current = p.parent;
				}
			}
			if (tag == HTML.Tag.LI)
			{
				// A new LI closes the open LI of the same list but not one of an outer list, since
				// UL, OL, MENU and DIR stop the search.
				Node li = find(current, HTML.Tag.LI, body, new object[] { HTML.Tag.UL, HTML.Tag.OL, HTML.Tag.MENU, HTML.Tag.DIR });
				if (li != null)
				{
					current = li.parent;
				}
			}
			else if (tag == HTML.Tag.DT || tag == HTML.Tag.DD)
			{
				Node d = find(current, HTML.Tag.DD, body, new object[] { HTML.Tag.DL }) ?? find(current, HTML.Tag.DT, body, new object[] { HTML.Tag.DL });
				if (d != null)
				{
					current = d.parent;
				}
			}
			else if (tag == HTML.Tag.TD || tag == HTML.Tag.TH)
			{
				// A new cell closes the open cell of the same row. A TR is created when the cell
				// is not directly inside one, so a cell written straight into a table or section
				// still gets a row.
				Node cell = find(current, HTML.Tag.TD, body, new object[] { HTML.Tag.TR, HTML.Tag.TABLE }) ?? find(current, HTML.Tag.TH, body, new object[] { HTML.Tag.TR, HTML.Tag.TABLE });
				if (cell != null)
				{
					current = cell.parent;
				}
				if (!isTag(current, HTML.Tag.TR))
				{
					current = current.add(new Node(HTML.Tag.TR, named(HTML.Tag.TR)));
				}
			}
			else if (tag == HTML.Tag.TR)
			{
				Node row = find(current, HTML.Tag.TR, body, new object[] { HTML.Tag.TABLE });
				if (row != null)
				{
					current = row.parent;
				}
			}
			else if (tag == HTML.Tag.THEAD || tag == HTML.Tag.TBODY || tag == HTML.Tag.TFOOT)
			{
				Node section = find(current, HTML.Tag.THEAD, body, new object[] { HTML.Tag.TABLE }) ?? find(current, HTML.Tag.TBODY, body, new object[] { HTML.Tag.TABLE }) ?? find(current, HTML.Tag.TFOOT, body, new object[] { HTML.Tag.TABLE });
				if (section != null)
				{
					current = section.parent;
				}
			}
			else if (tag == HTML.Tag.OPTION)
			{
				Node option = find(current, HTML.Tag.OPTION, body, new object[] { HTML.Tag.SELECT });
				if (option != null)
				{
					current = option.parent;
				}
			}
			return current;
		}

		private static MutableAttributeSet named(HTML.Tag tag)
		{
			SimpleAttributeSet attrs = new SimpleAttributeSet();
			attrs.addAttribute(StyleConstants.NameAttribute, tag);
			return attrs;
		}

		private static bool isTag(Node node, HTML.Tag tag)
		{
			return node != null && node.tag == tag;
		}

		/// <summary>The nearest open element of the tag, not looking past a stop tag, a table cell boundary or the body.</summary>
		private static Node find(Node current, HTML.Tag tag, Node body, object[] stops)
		{
			for (Node n = current; n != null && n != body; n = n.parent)
			{
				if (n.tag == tag)
				{
					return n;
				}
				// The tag test comes first, so searching for TD or TH finds the current cell
				// before the cell boundary below ends the search.
				if (stops != null && System.Array.IndexOf(stops, n.tag) >= 0)
				{
					return null;
				}
				if (n.tag == HTML.Tag.TD || n.tag == HTML.Tag.TH || n.tag == HTML.Tag.TABLE)
				{
					return null;
				}
			}
			return null;
		}

		/// <summary>An end tag: closes up to the open element of the tag; an end tag with no open element is ignored.</summary>
		private static Node close(Node current, HTML.Tag tag, Node body)
		{
			for (Node n = current; n != null && n != body; n = n.parent)
			{
				if (n.tag == tag)
				{
					// Returning the parent closes everything from current up to and including the
					// matched element.
					return n.parent;
				}
				// Cell and table boundaries hold for all end tags but row, table and section ones,
				// so a stray end tag inside a cell cannot close elements outside it. Example: in
				// "<td><b>x</td>" the walk passes B, meets TD and returns the row.
				if ((n.tag == HTML.Tag.TD || n.tag == HTML.Tag.TH || n.tag == HTML.Tag.TABLE) && tag != HTML.Tag.TR && tag != HTML.Tag.TABLE && tag != HTML.Tag.TBODY && tag != HTML.Tag.THEAD && tag != HTML.Tag.TFOOT)
				{
					return current;
				}
			}
			return current;
		}

		// ---------------------------------------------------------------- flattening into leaves

		private sealed class Out
		{
			/// <summary>
			/// Null for fragment markers; these hold no text and become no element.
			/// </summary>
			internal readonly object tag;
			internal readonly AttributeSet attrs;
			internal readonly java.util.ArrayList children = new java.util.ArrayList();
			/// <summary>
			/// Leaf text. Its trailing spaces may be trimmed after the leaf is created, when the
			/// line ends.
			/// </summary>
			internal StringBuilder text;
			internal bool isLeaf;
			internal bool fragmentStart;
			internal bool fragmentEnd;
			/// <summary>
			/// Offsets relative to the inserted text, filled by assignOffsets and shifted by pos in
			/// create.
			/// </summary>
			internal int start;
			internal int end;

			internal Out(object tag, AttributeSet attrs)
			{
				this.tag = tag;
				this.attrs = attrs;
			}

			internal static Out leaf(object tag, AttributeSet attrs, string text)
			{
				Out o = new Out(tag, attrs);
				o.isLeaf = true;
				o.text = new StringBuilder(text);
				return o;
			}
		}

		/// <summary>The text state of the inline run being collected in a block.</summary>
		private sealed class Run
		{
			/// <summary>
			/// True at a block start and after a BR, so leading whitespace of the next text is
			/// dropped.
			/// </summary>
			internal bool atLineStart = true;
			/// <summary>
			/// The run's last text leaf, whose trailing space is trimmed when the line ends. It is
			/// null after an object leaf, so that space stays.
			/// </summary>
			internal Out lastText;
			/// <summary>
			/// Whether the run produced any leaf, so that endRun adds a CR only after real content.
			/// </summary>
			internal bool any;
		}

		private static bool isBlock(object tag)
		{
			return blockTags.contains(tag);
		}

		private static Out crLeaf()
		{
			SimpleAttributeSet attrs = new SimpleAttributeSet();
			attrs.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
			// The "CR" attribute marks the line end leaf; parse tests it to drop the last line end
			// of content inserted into an element.
			attrs.addAttribute("CR", java.lang.Boolean.TRUE);
			return Out.leaf(HTML.Tag.CONTENT, attrs, "\n");
		}

		private static Out textLeaf(string text)
		{
			return Out.leaf(HTML.Tag.CONTENT, named(HTML.Tag.CONTENT), text);
		}

		/// <summary>Fills a block: inline runs become leaves ended by a CR leaf, block children are filled in turn.</summary>
		private void flattenBlock(Node node, Out block, bool pre)
		{
			// pre carries into nested blocks, but only a direct PRE skips the newline right after
			// its start tag.
			pre |= node.tag == HTML.Tag.PRE || node.tag == HTML.Tag.LISTING;
			Run run = new Run();
			flattenChildren(node, block, block, run, pre, node.tag == HTML.Tag.PRE);
			endRun(block, run);
		}

		private void endRun(Out block, Run run)
		{
			// Example: a run ending in "Hi " ends as "Hi" followed by the CR leaf. A leaf emptied
			// this way is removed later by prune.
			if (run.lastText != null)
			{
				trimEnd(run.lastText.text);
			}
			if (run.any)
			{
				block.children.add(crLeaf());
			}
			run.atLineStart = true;
			run.lastText = null;
			run.any = false;
		}

		private static void trimEnd(StringBuilder sb)
		{
			while (sb.Length > 0 && sb[sb.Length - 1] == ' ')
			{
				sb.Length--;
			}
		}

		/// <summary>
		/// target receives the inline leaves and may be an inline Out; block is the enclosing block
		/// that receives CR leaves, HR and nested blocks.
		/// </summary>
		private void flattenChildren(Node node, Out target, Out block, Run run, bool pre, bool skipFirstNewline)
		{
			for (int i = 0; i < node.children.size(); i++)
			{
				Node child = (Node)node.children.get(i);
				// Markers stay at their place among the leaves, so assignOffsets meets them
				// between the right pieces of text.
				if (child.isFragmentStart || child.isFragmentEnd)
				{
					Out marker = new Out(null, null);
					marker.fragmentStart = child.isFragmentStart;
					marker.fragmentEnd = child.isFragmentEnd;
					target.children.add(marker);
					continue;
				}
				if (child.tag == null)
				{
					string text = child.text;
					// Only the first child of a PRE has a leading newline removed.
					if (skipFirstNewline && i == 0)
					{
						if (text.StartsWith("\r\n"))
						{
							text = text.Substring(2);
						}
						else if (text.StartsWith("\n"))
						{
							text = text.Substring(1);
						}
					}
					addText(text, target, run, pre);
					continue;
				}
				// HR is left out here and handled with the empty tags below.
				if (isBlock(child.tag) && child.tag != HTML.Tag.HR)
				{
					// Either way the run ends first, and the nested block becomes a child of the
					// enclosing block, not of the inline element.
					if (target != block)
					{
						// A block inside an inline element: the inline element is closed before it.
						flattenBlockChild(child, block, run, pre);
					}
					else
					{
						flattenBlockChild(child, target, run, pre);
					}
					continue;
				}
				// SELECT and TEXTAREA are treated like empty elements: each becomes a
				// one-character leaf.
				if (emptyTags.contains(child.tag) || child.tag == HTML.Tag.SELECT || child.tag == HTML.Tag.TEXTAREA)
				{
					if (child.tag == HTML.Tag.HR)
					{
						// HR ends the current run with its CR and becomes a leaf of the block
						// itself, never of an inline element.
						endRun(block, run);
						block.children.add(Out.leaf(child.tag, child.attrs, "\n"));
						continue;
					}
					// These elements produce no leaf at all.
					if (child.tag == HTML.Tag.META || child.tag == HTML.Tag.LINK || child.tag == HTML.Tag.BASE || child.tag == HTML.Tag.COL || child.tag == HTML.Tag.PARAM || child.tag == HTML.Tag.AREA)
					{
						continue;
					}
					target.children.add(Out.leaf(child.tag, child.attrs, "\n"));
					run.any = true;
					// After a BR the next text starts a fresh line: spaces before the BR are
					// trimmed and leading spaces after it are dropped. After an image or a field,
					// a following space is kept.
					if (child.tag == HTML.Tag.BR)
					{
						if (run.lastText != null)
						{
							trimEnd(run.lastText.text);
						}
						run.atLineStart = true;
						run.lastText = null;
					}
					else
					{
						run.atLineStart = false;
						run.lastText = null;
					}
					continue;
				}
				// An inline element.
				Out inline = new Out(child.tag, child.attrs);
				target.children.add(inline);
				// The run is shared, so whitespace collapses across inline element boundaries.
				// Example: "a <b> b</b>" gives "a " and "b", keeping one space.
				flattenChildren(child, inline, block, run, pre || child.tag == HTML.Tag.PRE, false);
			}
		}

		private void flattenBlockChild(Node child, Out parent, Run run, bool pre)
		{
			// Ending the run first gives the content before the block its CR in the parent.
			endRun(parent, run);
			Out sub = new Out(child.tag, child.attrs);
			parent.children.add(sub);
			flattenBlock(child, sub, pre);
		}

		private static void addText(string text, Out target, Run run, bool pre)
		{
			if (pre)
			{
				// Line breaks become BR leaves between the lines, and spaces are kept. Example:
				// "a\nb" gives "a", a BR leaf and "b"; "a\n" gives "a" and a trailing BR.
				string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
				for (int l = 0; l < lines.Length; l++)
				{
					if (l > 0)
					{
						target.children.add(Out.leaf(HTML.Tag.BR, named(HTML.Tag.BR), "\n"));
						run.any = true;
						run.lastText = null;
					}
					if (lines[l].Length > 0)
					{
						target.children.add(textLeaf(lines[l]));
						run.any = true;
						run.lastText = null;
					}
				}
				run.atLineStart = false;
				return;
			}
			StringBuilder sb = new StringBuilder(text.Length);
			// Starting with space set drops whitespace at a line start or right after a text leaf
			// ending in a space. Example: "  a \n b" at a line start gives "a b ", whose trailing
			// space stays until endRun or a BR trims it.
			bool space = run.atLineStart || (run.lastText != null && run.lastText.text.Length > 0 && run.lastText.text[run.lastText.text.Length - 1] == ' ');
			foreach (char c in text)
			{
				if (c == ' ' || c == '\n' || c == '\r' || c == '\t' || c == '\f')
				{
					if (!space)
					{
						sb.Append(' ');
						space = true;
					}
				}
				else
				{
					sb.Append(c);
					space = false;
				}
			}
			// Whitespace-only text collapsed to nothing adds no leaf and leaves the run state as
			// it was.
			if (sb.Length == 0)
			{
				return;
			}
			Out leaf = textLeaf(sb.ToString());
			target.children.add(leaf);
			run.lastText = leaf;
			run.atLineStart = false;
			run.any = true;
		}

		/// <summary>Drops empty text leaves and inline elements left without content.</summary>
		private static bool prune(Out o)
		{
			// Returns whether o stays. Markers always stay, leaves stay when they have text, and
			// blocks stay even when emptied, for ensureNotEmpty to fill. Inline elements stay only
			// with a child that is not a marker.
			if (o.tag == null)
			{
				return true;
			}
			if (o.isLeaf)
			{
				return o.text.Length > 0;
			}
			// Walked backwards, so removing a child does not shift the ones still to be checked.
			for (int i = o.children.size() - 1; i >= 0; i--)
			{
				if (!prune((Out)o.children.get(i)))
				{
					o.children.remove(i);
				}
			}
			return isBlock(o.tag) || hasContent(o);
		}

		/// <summary>
		/// Fragment markers do not count as content.
		/// </summary>
		private static bool hasContent(Out o)
		{
			for (int i = 0; i < o.children.size(); i++)
			{
				Out c = (Out)o.children.get(i);
				if (c.tag != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>A block without content gets one CR leaf, since a branch element cannot be empty.</summary>
		private static void ensureNotEmpty(Out o)
		{
			if (o.isLeaf || o.tag == null)
			{
				return;
			}
			// Children are filled first, so a block that holds only an emptied block counts as
			// having content and gets no CR of its own.
			for (int i = 0; i < o.children.size(); i++)
			{
				ensureNotEmpty((Out)o.children.get(i));
			}
			if (!hasContent(o))
			{
				o.children.add(crLeaf());
			}
		}

		/// <summary>
		/// Depth-first in child order, so offsets follow document order. Only the first
		/// StartFragment counts, while the last EndFragment wins.
		/// </summary>
		private void assignOffsets(Out o, StringBuilder text)
		{
			if (o.tag == null)
			{
				if (o.fragmentStart && fragmentStart < 0)
				{
					fragmentStart = text.Length;
				}
				if (o.fragmentEnd)
				{
					fragmentEnd = text.Length;
				}
				return;
			}
			// A branch spans from its first to its last child's text.
			o.start = text.Length;
			if (o.isLeaf)
			{
				text.Append(o.text);
			}
			else
			{
				for (int i = 0; i < o.children.size(); i++)
				{
					assignOffsets((Out)o.children.get(i), text);
				}
			}
			o.end = text.Length;
		}

		/// <summary>
		/// Leaves get absolute offsets pos + start and pos + end. Branches are created first and
		/// then get all their children in one replace; markers become no element.
		/// </summary>
		private static Element create(SolrivikHtmlDocument doc, Element parent, Out o, int pos)
		{
			if (o.isLeaf)
			{
				return doc.createLeafElement(parent, o.attrs, pos + o.start, pos + o.end);
			}
			// The attributes are copied, so setting the name does not change the set built during
			// parsing.
			SimpleAttributeSet attrs = new SimpleAttributeSet(o.attrs);
			attrs.addAttribute(StyleConstants.NameAttribute, o.tag);
			SolrivikHtmlDocument.BoxElement branch = doc.createBranchElement(parent, attrs);
			java.util.ArrayList kids = new java.util.ArrayList();
			for (int i = 0; i < o.children.size(); i++)
			{
				Out c = (Out)o.children.get(i);
				if (c.tag != null)
				{
					kids.add(create(doc, branch, c, pos));
				}
			}
			Element[] children = new Element[kids.size()];
			kids.toArray(children);
			branch.replace(0, 0, children);
			return branch;
		}
	}
}
