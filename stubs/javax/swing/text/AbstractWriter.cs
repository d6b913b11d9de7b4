// Stand-in for javax.swing.text.AbstractWriter and ElementIterator: writing a document's element tree out with indentation, line wrapping and line separators.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public abstract partial class AbstractWriter : java.lang.Object
    {
        protected const char NEWLINE = '\n';
        private readonly ElementIterator it;
        private readonly java.io.Writer @out;
        private int indentLevel, indentSpace = 2, maxLineLength = 100, currLength, startOffset, endOffset, offsetIndent;
        private readonly Document doc;
        private string lineSeparator;
        private bool canWrapLines, isLineEmpty_ = true;
        private char[] indentChars, tempChars, newlineChars;
        private readonly Segment segment = new Segment();

        protected AbstractWriter(java.io.Writer w, Document doc) : this(w, doc, 0, doc.getLength()) { }
        protected AbstractWriter(java.io.Writer w, Document doc, int pos, int len)
        {
            this.doc = doc;
            it = new ElementIterator(doc.getDefaultRootElement());
            @out = w;
            startOffset = pos;
            endOffset = pos + len;
            object docNewline = doc.getProperty(DefaultEditorKit.EndOfLineStringProperty);
            setLineSeparator(docNewline as string ?? (java.lang.System.getProperty("line.separator") ?? "\n"));
            canWrapLines = true;
        }
        protected AbstractWriter(java.io.Writer w, Element root) : this(w, root, 0, root.getEndOffset()) { }
        protected AbstractWriter(java.io.Writer w, Element root, int pos, int len)
        {
            doc = root.getDocument();
            it = new ElementIterator(root);
            @out = w;
            startOffset = pos;
            endOffset = pos + len;
            canWrapLines = true;
            setLineSeparator(java.lang.System.getProperty("line.separator") ?? "\n");
        }
        public virtual int getStartOffset() => startOffset;
        public virtual int getEndOffset() => endOffset;
        protected virtual ElementIterator getElementIterator() => it;
        protected virtual java.io.Writer getWriter() => @out;
        protected virtual Document getDocument() => doc;
        protected virtual bool inRange(Element next)
        {
            int startOffset = getStartOffset(), endOffset = getEndOffset();
            return (next.getStartOffset() >= startOffset && next.getStartOffset() < endOffset) || (startOffset >= next.getStartOffset() && startOffset < next.getEndOffset());
        }
        public abstract void write(); // public: every JDK writer (HTMLWriter, MinimalHTMLWriter) widens it, and C# overrides cannot
        protected virtual string getText(Element elem) => doc.getText(elem.getStartOffset(), elem.getEndOffset() - elem.getStartOffset());
        protected virtual void text(Element elem)
        {
            int start = global::System.Math.Max(getStartOffset(), elem.getStartOffset());
            int end = global::System.Math.Min(getEndOffset(), elem.getEndOffset());
            if (start < end)
            {
                getDocument().getText(start, end - start, segment);
                if (segment.count > 0) write(segment.array, segment.offset, segment.count);
            }
        }
        protected virtual void setLineLength(int l) => maxLineLength = l;
        protected virtual int getLineLength() => maxLineLength;
        protected virtual void setCurrentLineLength(int length) { currLength = length; isLineEmpty_ = currLength == 0; }
        protected virtual int getCurrentLineLength() => currLength;
        protected virtual bool isLineEmpty() => isLineEmpty_;
        protected virtual void setCanWrapLines(bool newValue) => canWrapLines = newValue;
        protected virtual bool getCanWrapLines() => canWrapLines;
        protected virtual void setIndentSpace(int space) => indentSpace = space;
        protected virtual int getIndentSpace() => indentSpace;
        public virtual void setLineSeparator(string value) => lineSeparator = value;
        public virtual string getLineSeparator() => lineSeparator;
        protected virtual void incrIndent()
        {
            if (offsetIndent > 0) offsetIndent++;
            else if (++indentLevel * getIndentSpace() >= getLineLength()) { offsetIndent++; --indentLevel; }
        }
        protected virtual void decrIndent()
        {
            if (offsetIndent > 0) --offsetIndent;
            else indentLevel--;
        }
        protected virtual int getIndentLevel() => indentLevel;
        protected virtual void indent()
        {
            int max = getIndentLevel() * getIndentSpace();
            if (indentChars == null || max > indentChars.Length)
            {
                indentChars = new char[max];
                for (int counter = 0; counter < max; counter++) indentChars[counter] = ' ';
            }
            int length = getCurrentLineLength();
            bool wasEmpty = isLineEmpty();
            output(indentChars, 0, max);
            if (wasEmpty && length == 0) isLineEmpty_ = true;
        }
        protected virtual void write(char ch)
        {
            tempChars ??= new char[128];
            tempChars[0] = ch;
            write(tempChars, 0, 1);
        }
        protected virtual void write(string content)
        {
            if (content == null) return;
            char[] chars = content.ToCharArray();
            write(chars, 0, chars.Length);
        }
        protected virtual void writeLineSeparator()
        {
            string newline = getLineSeparator();
            int length = newline.Length;
            if (newlineChars == null || newlineChars.Length < length) newlineChars = new char[length];
            newline.CopyTo(0, newlineChars, 0, length);
            output(newlineChars, 0, length);
            setCurrentLineLength(0);
        }
        protected virtual void write(char[] chars, int startIndex, int length)
        {
            if (!getCanWrapLines())
            {
                int lastIndex = startIndex, endIndex = startIndex + length;
                int newlineIndex = global::System.Array.IndexOf(chars, NEWLINE, startIndex, length);
                while (newlineIndex != -1)
                {
                    if (newlineIndex > lastIndex) output(chars, lastIndex, newlineIndex - lastIndex);
                    writeLineSeparator();
                    lastIndex = newlineIndex + 1;
                    newlineIndex = lastIndex < endIndex ? global::System.Array.IndexOf(chars, NEWLINE, lastIndex, endIndex - lastIndex) : -1;
                }
                if (lastIndex < endIndex) output(chars, lastIndex, endIndex - lastIndex);
            }
            else
            {
                int lastIndex = startIndex, endIndex = startIndex + length, lineLength = getCurrentLineLength(), maxLength = getLineLength();
                while (lastIndex < endIndex)
                {
                    int newlineIndex = global::System.Array.IndexOf(chars, NEWLINE, lastIndex, endIndex - lastIndex);
                    bool needsNewline = false, forceNewLine = false;
                    lineLength = getCurrentLineLength();
                    if (newlineIndex != -1 && lineLength + (newlineIndex - lastIndex) < maxLength)
                    {
                        if (newlineIndex > lastIndex) output(chars, lastIndex, newlineIndex - lastIndex);
                        lastIndex = newlineIndex + 1;
                        forceNewLine = true;
                    }
                    else if (newlineIndex == -1 && lineLength + (endIndex - lastIndex) < maxLength)
                    {
                        if (endIndex > lastIndex) output(chars, lastIndex, endIndex - lastIndex);
                        lastIndex = endIndex;
                    }
                    else
                    {
                        int breakPoint = -1, maxBreak = global::System.Math.Min(endIndex - lastIndex, maxLength - lineLength - 1);
                        int counter = 0;
                        while (counter < maxBreak) { if (char.IsWhiteSpace(chars[counter + lastIndex])) breakPoint = counter; counter++; }
                        if (breakPoint != -1) { breakPoint += lastIndex + 1; output(chars, lastIndex, breakPoint - lastIndex); lastIndex = breakPoint; needsNewline = true; }
                        else
                        {
                            counter = global::System.Math.Max(0, maxBreak);
                            maxBreak = endIndex - lastIndex;
                            while (counter < maxBreak) { if (char.IsWhiteSpace(chars[counter + lastIndex])) { breakPoint = counter; break; } counter++; }
                            if (breakPoint == -1) { output(chars, lastIndex, endIndex - lastIndex); breakPoint = endIndex; }
                            else { breakPoint += lastIndex; if (chars[breakPoint] == NEWLINE) { output(chars, lastIndex, breakPoint++ - lastIndex); forceNewLine = true; } else { output(chars, lastIndex, ++breakPoint - lastIndex); needsNewline = true; } }
                            lastIndex = breakPoint;
                        }
                    }
                    if (forceNewLine || needsNewline || lastIndex < endIndex)
                    {
                        writeLineSeparator();
                        if (lastIndex < endIndex || !forceNewLine) indent();
                    }
                }
            }
        }
        protected virtual void writeAttributes(AttributeSet attr)
        {
            for (java.util.Enumeration names = attr.getAttributeNames(); names.hasMoreElements();)
            {
                object name = names.nextElement();
                write(" " + name + "=" + attr.getAttribute(name));
            }
        }
        protected virtual void output(char[] content, int start, int length)
        {
            getWriter().write(content, start, length);
            setCurrentLineLength(getCurrentLineLength() + length);
        }
    }

    public partial class ElementIterator : java.lang.Object, java.lang.Cloneable.__Interface
    {
        private readonly Element root;
        private Stack<(Element item, int childIndex)> elementStack;

        public ElementIterator(Document document) { root = document.getDefaultRootElement(); }
        public ElementIterator(Element root) { this.root = root; }
        public virtual Element first()
        {
            if (root == null) return null;
            elementStack = new Stack<(Element, int)>();
            if (root.getElementCount() != 0) elementStack.Push((root, -1));
            return root;
        }
        public virtual int depth() => elementStack?.Count ?? 0;
        public virtual Element current()
        {
            if (elementStack == null) return first();
            if (elementStack.Count > 0)
            {
                var (item, index) = elementStack.Peek();
                return index == -1 ? item : item.getElement(index);
            }
            return null;
        }
        public virtual Element next()
        {
            if (elementStack == null) return first();
            if (elementStack.Count == 0) return null;
            var (elem, index) = elementStack.Peek();
            if (elem.getElementCount() > index + 1)
            {
                elementStack.Pop();
                // The parent's index moves to the child before the child is pushed, whereas
                // Swing's ElementIterator leaves the parent's index where it was while a non-leaf
                // child is on the stack and only moves it once that child is done.
                elementStack.Push((elem, index + 1));
                Element child = elem.getElement(index + 1);
                if (child.getElementCount() > 0) elementStack.Push((child, -1));
                return child;
            }
            elementStack.Pop();
            while (elementStack.Count > 0)
            {
                var (top, topIndex) = elementStack.Pop();
                if (top.getElementCount() > topIndex + 1)
                {
                    elementStack.Push((top, topIndex + 1));
                    Element nextChild = top.getElement(topIndex + 1);
                    if (nextChild.getElementCount() > 0) elementStack.Push((nextChild, -1));
                    return nextChild;
                }
            }
            return null;
        }
        public virtual Element previous()
        {
            if (elementStack == null || elementStack.Count == 0) return null;
            var (elem, index) = elementStack.Peek();
            if (index > 0) return getDeepestLeaf(elem.getElement(index - 1));
            if (index == 0) return elem;
            if (index == -1)
            {
                if (elementStack.Count == 1) return null;
                var arr = elementStack.ToArray();
                var (parent, pindex) = arr[1];
                // Because next() has already moved the parent's index onto the current element,
                // this returns the deepest leaf inside the current element; Swing's
                // ElementIterator returns the element before it here, either the parent or the
                // deepest leaf of the preceding sibling.
                return pindex == -1 ? parent : getDeepestLeaf(parent.getElement(pindex));
            }
            return null;
        }
        private static Element getDeepestLeaf(Element parent)
        {
            if (parent.isLeaf()) return parent;
            int childCount = parent.getElementCount();
            return childCount == 0 ? parent : getDeepestLeaf(parent.getElement(childCount - 1));
        }
        public override object clone()
        {
            var it = (ElementIterator)MemberwiseClone();
            if (elementStack != null) it.elementStack = new Stack<(Element, int)>(new Stack<(Element, int)>(elementStack));
            return it;
        }
    }
}
