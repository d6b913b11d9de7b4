/*
 * Static helpers for a Swing element tree that holds an HTML document. They descend from a root to
 * the leaf or deepest branch covering an offset range, and climb parent chains to the nearest
 * block, list item, list, table cell, table or tagged ancestor. They also filter attribute sets
 * and decide whether a caret position can be edited. Block, list and table decisions read the
 * resolved CSS display value through StyleResolver with the DISPLAY finder, not the tag name. The
 * only shared state is a count of temporary style attributes, read once in the static constructor
 * and used to size a list in clearTemp.
 */
using javax.swing.text;

namespace cytanor.html.utils
{
  public class ElementUtils 
  {
    /// <summary>
    /// Number of TemporaryStyle.Attribute values, used only as the starting capacity of the removal
    /// list in clearTemp.
    /// </summary>
    private static readonly int TEMP_ATTRIBUTES_COUNT;

    static ElementUtils()
    {
      TEMP_ATTRIBUTES_COUNT = cytanor.html.css.TemporaryStyle.Attribute.values().Length;
    }
    /// <summary>
    /// At each level this picks the child whose range holds offs, through getElementIndex, until it
    /// reaches a leaf. A null root returns null, and a NullReferenceException raised during the
    /// descent is caught and also gives null.
    /// </summary>
    public static Element getLeafAt(Element root, int offs)
    {
      try
      {
        while ((root != null) && (!root.isLeaf())) {
          root = root.getElement(root.getElementIndex(offs));
        }
        return root;
      }
      catch (System.NullReferenceException) {}
      return null;
    }
    /// <summary>
    /// Scans the root elements for one named with the HTML tag, then looks for BODY among that
    /// element's direct children only. Tags are compared by reference, and the method returns null
    /// if either element is missing.
    /// </summary>
    public static Element getBodyElement(SolrivikHtmlDocument doc)
    {
      Element htmlElem = null;
      foreach (Element rootElem in doc.getRootElements()) {
        if (rootElem.getAttributes().getAttribute(StyleConstants.NameAttribute) == cytanor.html.css.HTML.Tag.HTML) {
          htmlElem = rootElem;
          break;
        }
      }
      if (htmlElem == null) {
        return null;
      }
      foreach (Element bodyElem in getAllChildren(htmlElem)) {
        if (bodyElem.getAttributes().getAttribute(StyleConstants.NameAttribute) == cytanor.html.css.HTML.Tag.BODY) {
          return bodyElem;
        }
      }
      return null;
    }
    
    /// <summary>
    /// Descends while offs and offs+len fall in the same child, and remembers the deepest element
    /// passed whose display is non-inline and whose name is not IMPLIED. If there is none, it
    /// returns root. Because end is looked up with getElementIndex, a range that ends exactly at a
    /// child's end offset counts as reaching the next child. For example, with offs 5, len 5 and a
    /// first child covering [0,10), end 10 lands in the second child, so the walk stops at root.
    /// </summary>
    public static Element findSharedParagraph(int offs, int len, Element root) {
      Element current = root;
      Element result = root;
      int end = offs + len;
      Element startChild = current.getElement(current.getElementIndex(offs));
      Element endChild = current.getElement(current.getElementIndex(end));
      // The walk stops when the two ends part or the shared child is a leaf. A leaf is never a
      // candidate result.
      while ((startChild == endChild) && (!startChild.isLeaf())) {
        current = startChild;
        startChild = current.getElement(current.getElementIndex(offs));
        endChild = current.getElement(current.getElementIndex(end));
        cytanor.html.parser.converter.DisplayValue displayVal = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(current, cytanor.html.finder.AttributeFinder.DISPLAY);
        AttributeSet attributes = current.getAttributes();
        if ((displayVal != null) && (displayVal.getDisplay() != cytanor.html.parser.converter.DisplayValue.INLINE) && (attributes.getAttribute(StyleConstants.NameAttribute) != cytanor.html.css.HTML.Tag.IMPLIED))
        {
          result = current;
        }
      }
      return result;
    }
    /// <summary>
    /// Returns a new set, so the input is not changed. The copy leaves out every
    /// TemporaryStyle.Attribute key and any CSS attribute whose value only repeats what the parent
    /// already resolves to. Non-CSS keys and CSS keys without a finder are always copied. A null
    /// set gives null.
    /// </summary>
    public static MutableAttributeSet removeNonessentialAttributes(AttributeSet set, Element parent) {
      if (set == null) {
        return null;
      }
      java.util.Enumeration attributeEnum = set.getAttributeNames();
      SimpleAttributeSet removed = new SimpleAttributeSet();
      while (attributeEnum.hasMoreElements())
      {
        object key = attributeEnum.nextElement();
        if (!(key is cytanor.html.css.TemporaryStyle.Attribute))
        {
          object value = set.getAttribute(key);
          if ((key is cytanor.html.css.CSS.Attribute)) {
            cytanor.html.finder.AttributeFinder finder = cytanor.html.finder.GenericFinder.getFinder((cytanor.html.css.CSS.Attribute)key);
            if (finder != null)
            {
              // Inherited properties, and TEXT_DECORATION treated the same way, are dropped when
              // the value equals the parent's resolved value. A null value is never dropped.
              if ((finder.isInherited()) || (finder == cytanor.html.finder.AttributeFinder.TEXT_DECORATION))
              {
                object parentValue = cytanor.html.css.StyleResolver.getAttributeValue(parent, finder);
                if ((value != null ? value.Equals(parentValue) : false)) {
                  continue;
                }
              } else {
                if (finder == cytanor.html.finder.AttributeFinder.FONT_SIZE)
                {
                  // A FONT_SIZE entry is checked only when the parent carries a temporary font
                  // size. It is dropped if it is INHERIT or if it resolves to the parent's
                  // size in points.
                  if (parent.getAttributes().getAttribute(cytanor.html.css.TemporaryStyle.Attribute.FONT_SIZE) != null)
                  {
                    if (value == cytanor.html.parser.converter.AttributeValue.INHERIT) {
                      continue;
                    }
                    float parentFontSize = cytanor.html.views.RenderContext.getFontSize(parent);
                    // The value is a Float holding points or a FontSize resolved against the
                    // parent's size. Any other type would make the cast throw.
                    float fontSize = (value is java.lang.Float) ? ((java.lang.Float)value).floatValue() : ((cytanor.html.parser.converter.FontSize)value).getValue(parentFontSize);
                    if (parentFontSize == fontSize) {
                      continue;
                    }
                  }
                }
              }
            }
          }
          removed.addAttribute(key, value);
        }
      }
      return removed;
    }
    
    /// <summary>
    /// Returns true when ancestor is currentElem itself or any element on its parent chain, and
    /// false when either argument is null.
    /// </summary>
    public static bool isRelated(Element currentElem, Element ancestor)
    {
      Element parent = currentElem;
      if ((currentElem == null) || (ancestor == null)) {
        return false;
      }
      while ((parent != null) && (parent != ancestor))
      {
        parent = parent.getParentElement();
      }
      if (parent == ancestor) {
        return true;
      }
      return false;
    }
    /// <summary>
    /// The search starts at the parent, so elem itself is never returned. It climbs while the
    /// display is null or inline and returns the first ancestor with another display, or null once
    /// the chain ends.
    /// </summary>
    public static Element findNextHigherBlock(Element elem) {
      if (elem == null) {
        return null;
      }
      Element found = elem.getParentElement();
      cytanor.html.parser.converter.DisplayValue display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(found, cytanor.html.finder.AttributeFinder.DISPLAY);
      while (((display == null) || (display.getDisplay() == cytanor.html.parser.converter.DisplayValue.INLINE)) && (found != null)) {
        found = found.getParentElement();
        if (found != null) {
          display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(found, cytanor.html.finder.AttributeFinder.DISPLAY);
        }
      }
      return found;
    }
    /// <summary>
    /// Copies the direct children in order into a new array. A leaf gives an empty array.
    /// </summary>
    public static Element[] getAllChildren(Element parent)
    {
      int count = parent.getElementCount();
      Element[] result = new Element[count];
      for (int i = 0; i < count; i++) {
        result[i] = parent.getElement(i);
      }
      return result;
    }
    /// <summary>
    /// Returns len consecutive children starting at offset. It returns null when offset is not
    /// below the child count or when len is zero or negative.
    /// </summary>
    public static Element[] getChildren(Element parent, int offset, int len) {
      if ((offset < parent.getElementCount()) && (len > 0)) {
        Element[] result = new Element[len];
        for (int i = 0; i < len; i++) {
          result[i] = parent.getElement(i + offset);
        }
        return result;
      }
      return null;
    }
    /// <summary>
    /// Returns -1 unless child reports parent as its parent. Otherwise it returns the position
    /// found by a linear scan.
    /// </summary>
    public static int getChildIndex(Element parent, Element child) {
      if (child.getParentElement() != parent) {
        return -1;
      }
      for (int i = 0; i < parent.getElementCount(); i++) {
        if (parent.getElement(i) == child) {
          return i;
        }
      }
      return -1;
    }
    /// <summary>
    /// Detaches children offset to offset+len-1 and returns an ElementEdit that records them, or
    /// null when getChildren returns null. The parent must be an AbstractDocument.BranchElement for
    /// the cast.
    /// </summary>
    public static AbstractDocument.ElementEdit removeChildren(Element parent, int offset, int len) {
      // The removed children are read before replace runs, so the edit records the elements that
      // were actually taken out.
      Element[] removedElements = getChildren(parent, offset, len);
      if (removedElements != null)
      {
        Element[] noneElem = new Element[0];
        ((AbstractDocument.BranchElement)parent).replace(offset, len, noneElem);
        return new AbstractDocument.ElementEdit(parent, offset, removedElements, noneElem);
      }
      return null;
    }
    /// <summary>
    /// Decides whether the range from start to end runs across table cell boundaries. A missing
    /// leaf at start counts as crossing, and an end inside the same leaf as start does not. For
    /// example, start 10 in a cell covering [10,20) and end 25 in a table covering [5,40): the end
    /// lies outside the cell and start is not the table's start, so the method returns true.
    /// </summary>
    public static bool crossesTable(int start, int end, Element root)
    {
      Element leaf = getLeafAt(root, start);
      if (leaf == null) {
        return true;
      }
      if ((end >= leaf.getStartOffset()) && (end < leaf.getEndOffset())) {
        return false;
      }
      Element cell = leaf.getParentElement();
      Element tableElement = null;
      Element rowElement = null;
      cytanor.html.parser.converter.DisplayValue display;
      // rowElement keeps the nearest ancestor whose display is TABLE_CELL. The climb stops at the
      // first ancestor whose display is TABLE.
      while (cell != null)
      {
        display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(cell, cytanor.html.finder.AttributeFinder.DISPLAY);
        if (display != null) {
          if ((display.getDisplay() == cytanor.html.parser.converter.DisplayValue.TABLE_CELL) && (rowElement == null)) {
            rowElement = cell;
          } else if (display.getDisplay() == cytanor.html.parser.converter.DisplayValue.TABLE) {
            tableElement = cell;
            break;
          }
        }
        cell = cell.getParentElement();
      }
      if ((rowElement != null) && (end >= rowElement.getStartOffset()) && (end < rowElement.getEndOffset()))
        return false;
      // The only way through with both elements set is a range that begins at the table's start
      // and reaches its end offset, which means the whole table is covered.
      if (((rowElement != null) && (tableElement != null) && ((end < rowElement.getStartOffset()) || (end >= rowElement.getEndOffset())) && ((start != tableElement.getStartOffset()) || (end < tableElement.getEndOffset()))))
      {
        return true;
      }
      // This point is reached when start is not in a table cell, or when the whole table is
      // covered. It finds the cell around end and reports crossing if start lies outside that
      // cell.
      cell = getLeafAt(root, end).getParentElement();
      while (cell != null)
      {
        display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(cell, cytanor.html.finder.AttributeFinder.DISPLAY);
        if ((display != null) && (display.getDisplay() == cytanor.html.parser.converter.DisplayValue.TABLE_CELL)) {
          break;
        }
        cell = cell.getParentElement();
      }
      if ((cell != null) && (
        (start < cell.getStartOffset()) || (start >= cell.getEndOffset()))) {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Returns node itself if its name is tag. Otherwise it returns the nearest ancestor with that
    /// name, or null if there is none.
    /// </summary>
    public static Element findParentByTag(Element node, cytanor.html.css.HTML.Tag tag) {
      while ((node != null) && (node.getAttributes().getAttribute(StyleConstants.NameAttribute) != tag)) {
        node = node.getParentElement();
      }
      return node;
    }
    /// <summary>
    /// Removes, in place, every TemporaryStyle.Attribute key and the ElementNameAttribute. Keys are
    /// collected first and removed only after the enumeration ends, so the set is not changed while
    /// it is being enumerated. The list is created only when a temporary key turns up.
    /// </summary>
    public static void clearTemp(MutableAttributeSet attr) {
      java.util.Enumeration enumeration = attr.getAttributeNames();
      object key = null;
      java.util.ArrayList toRemove = null;
      while (enumeration.hasMoreElements()) {
        key = enumeration.nextElement();
        if ((key is cytanor.html.css.TemporaryStyle.Attribute))
        {
          if (toRemove == null) {
            toRemove = new java.util.ArrayList(TEMP_ATTRIBUTES_COUNT);
          }
          toRemove.add(key);
        }
      }
      if (toRemove != null) {
        for (int i = 0; i < toRemove.size(); i++) {
          attr.removeAttribute(toRemove.get(i));
        }
      }
      attr.removeAttribute(SolrivikHtmlDocument.ElementNameAttribute);
    }
    /// <summary>
    /// Returns true only for a leaf named CONTENT that does not carry Boolean TRUE under the "CR"
    /// key.
    /// </summary>
    public static bool isContent(Element elem) {
      if (elem == null) {
        return false;
      }
      if (!elem.isLeaf()) {
        return false;
      }
      AttributeSet attr = elem.getAttributes();
      object skipMark = attr.getAttribute("CR");
      if (java.lang.Boolean.TRUE.equals(skipMark)) {
        return false;
      }
      object name = attr.getAttribute(StyleConstants.NameAttribute);
      if (name == cytanor.html.css.HTML.Tag.CONTENT) {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Same as the two-argument form with excludeTableContainer set to false.
    /// </summary>
    public static bool isTablePart(Element elem) {
      return isTablePart(elem, false);
    }
    /// <summary>
    /// Starts at paragraph itself and climbs to the first element whose display is LIST_ITEM. It
    /// returns null when none is found.
    /// </summary>
    public static Element findListItemParent(Element paragraph) {
      cytanor.html.parser.converter.DisplayValue displayVal = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(paragraph, cytanor.html.finder.AttributeFinder.DISPLAY);
      Element liElem = paragraph;
      while ((displayVal == null || displayVal.getDisplay() != cytanor.html.parser.converter.DisplayValue.LIST_ITEM) && (liElem != null))
      {
        liElem = liElem.getParentElement();
        if (liElem != null) {
          displayVal = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(liElem, cytanor.html.finder.AttributeFinder.DISPLAY);
        }
      }
      return liElem;
    }
    /// <summary>
    /// Climbs from the parent to the nearest OL or UL. It stops early, returning that element, at
    /// the first element with no name attribute, and returns null when the chain ends. elem must
    /// have a parent.
    /// </summary>
    public static Element findListContainer(Element elem) {
      if (elem == null) {
        return null;
      }
      Element parent = elem.getParentElement();
      object parentTag = parent.getAttributes().getAttribute(StyleConstants.NameAttribute);
      while ((parent != null) && 
        (parentTag != null) && (
        (parentTag != cytanor.html.css.HTML.Tag.OL) && (parentTag != cytanor.html.css.HTML.Tag.UL)))
      {
        parent = parent.getParentElement();
        if (parent != null) {
          parentTag = parent.getAttributes().getAttribute(StyleConstants.NameAttribute);
        }
      }
      return parent;
    }
    /// <summary>
    /// Uses the same descent as findSharedParagraph with no display filter. It returns the deepest
    /// element where the range spans more than one child, or whose shared child is a leaf.
    /// </summary>
    public static Element findSharedParent(int offs, int len, Element root) {
      Element current = root;
      Element startChild = current.getElement(current.getElementIndex(offs));
      int end = offs + len;
      Element endChild = current.getElement(current.getElementIndex(end));
      while ((startChild == endChild) && (!startChild.isLeaf())) {
        current = startChild;
        startChild = current.getElement(current.getElementIndex(offs));
        endChild = current.getElement(current.getElementIndex(end));
      }
      return current;
    }
    /// <summary>
    /// Display codes 8 and 9 count as table parts unless excludeTableContainer is true. Codes 10 to
    /// 17 always count, and any other code or a null display does not.
    /// </summary>
    public static bool isTablePart(Element elem, bool excludeTableContainer)
    {
      bool mightBeTable = excludeTableContainer;
      if (elem == null) {
        return false;
      }
      cytanor.html.parser.converter.DisplayValue displayVal = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.DISPLAY);
      if (displayVal != null) {
        switch (displayVal.getDisplay()) {
        case 8:
        case 9:
          if (mightBeTable) {
            return false;
          }
          return true;
        case 10:
        case 11:
        case 12:
        case 13:
        case 14:
        case 15:
        case 16:
        case 17:
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Returns true only for the seven tags tested here, compared by reference.
    /// </summary>
    public static bool isMonolithic(cytanor.html.css.HTML.Tag tag) {
      if (tag == cytanor.html.css.HTML.Tag.ASSET
        || tag == cytanor.html.css.HTML.Tag.IMG
        || tag == cytanor.html.css.HTML.Tag.APPLET
        || tag == cytanor.html.css.HTML.Tag.BR
        || tag == cytanor.html.css.HTML.Tag.SELECT
        || tag == cytanor.html.css.HTML.Tag.PARAM
        || tag == cytanor.html.css.HTML.Tag.TEXTAREA) {
        return true;
      }
      return false;
    }
    /// <summary>
    /// A root element returns itself. Otherwise the method climbs while the display is inline, a
    /// parent exists and the name is not IMPLIED. For example, if a leaf and its bold parent
    /// resolve to inline and the paragraph above them does not, the paragraph is returned.
    /// </summary>
    public static Element getParagraphFor(Element e) {
      if (e.getParentElement() == null) {
        return e;
      }
      cytanor.html.parser.converter.DisplayValue display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(e, cytanor.html.finder.AttributeFinder.DISPLAY);
      while ((display != null) && (display.getDisplay() == cytanor.html.parser.converter.DisplayValue.INLINE) && (e.getParentElement() != null) && (e.getAttributes().getAttribute(StyleConstants.NameAttribute) != cytanor.html.css.HTML.Tag.IMPLIED))
      {
        e = e.getParentElement();
        display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(e, cytanor.html.finder.AttributeFinder.DISPLAY);
      }
      return e;
    }
    
    /// <summary>
    /// CONTENT elements and elements without a display value are never blocks. Otherwise only
    /// display codes 1, 3, 4, 5, 6, 8 and 12 count as blocks.
    /// </summary>
    public static bool isBlockElement(Element elem) {
      if (elem.getAttributes().getAttribute(StyleConstants.NameAttribute) == cytanor.html.css.HTML.Tag.CONTENT) {
        return false;
      }
      cytanor.html.parser.converter.DisplayValue display = (cytanor.html.parser.converter.DisplayValue)cytanor.html.css.StyleResolver.getAttributeValue(elem, cytanor.html.finder.AttributeFinder.DISPLAY);
      if (display == null) {
        return false;
      }
      switch (display.getDisplay()) {
      case 1: 
      case 3: 
      case 4: 
      case 5: 
      case 6: 
      case 8: 
      case 12: 
        return true;
      }
      return false;
    }
    /// <summary>
    /// Climbs until some element on the chain is not the first child of its parent. It then takes
    /// the preceding sibling and follows last children down to a leaf. For example, if elem is the
    /// first child of a paragraph that is body's third child, the result is the last leaf of body's
    /// second child.
    /// </summary>
    public static Element getPreviousContent(Element elem) {
      Element parent = elem.getParentElement();
      Element before = elem;
      int index = 0;
      do {
        if ((index = getChildIndex(parent, before)) != 0) {
          break;
        }
        before = parent;
        parent = parent.getParentElement();
      }
      while (parent != null);
      
      // Every element up to the top was a first child, so nothing precedes elem.
      if (parent == null) {
        return null;
      }
      // A -1 from getChildIndex means a child did not name this parent as its parent.
      if (index < 0) {
        return null;
      }
      Element element = parent.getElement(index - 1);
      while ((element != null) && (!element.isLeaf())) {
        element = element.getElement(element.getElementCount() - 1);
      }
      return element;
    }
    /// <summary>
    /// Follows first children down to a leaf and returns its start offset. It returns -1 for null
    /// or for a branch with no children on the way.
    /// </summary>
    public static int getStartOffset(Element e) {
      if (e == null) {
        return -1;
      }
      while (!e.isLeaf()) {
        if (e.getElementCount() == 0) {
          return -1;
        }
        e = e.getElement(0);
      }
      return e.getStartOffset();
    }
    /// <summary>
    /// Rejects positions outside 0 to getLength, positions whose text cannot be read, and positions
    /// inside a surrogate pair. It also rejects the position just after a BR when that position is
    /// the last offset of the block around the BR.
    /// </summary>
    public static bool isValidEditPosition(int position, javax.swing.text.Document doc) {
      if ((position < 0) || (position > doc.getLength())) {
        return false;
      }
      int ch;
      try {
        ch = doc.getText(position, 1)[0];
      } catch (javax.swing.text.BadLocationException) {
        return false;
      }
      // A low surrogate is the second half of a UTF-16 pair, so a caret here would split the
      // character.
      if (java.lang.Character.isLowSurrogate((char)ch)) {
        return false;
      }
      if (position == 0) {
        return true;
      }
      Element leaf = getLeafAt(doc.getDefaultRootElement(), position - 1);
      if ((leaf != null) && (leaf.getAttributes().containsAttribute(StyleConstants.NameAttribute, cytanor.html.css.HTML.Tag.BR)))
      {
        Element block = findNextHigherBlock(leaf);
        // The BR block's end offset minus one is its final position. A caret there, right after
        // the BR, is refused.
        if (position == block.getEndOffset() - 1) {
          return false;
        }
      }
      return true;
    }
  }
}
