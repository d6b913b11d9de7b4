// Stand-in for the javax.swing.text document interfaces and small value types (Document, Element, Position, Segment, BadLocationException, DocumentFilter).
namespace javax.swing.text
{
    public partial interface Document
    {
        int getLength();
        void addDocumentListener(javax.swing.@event.DocumentListener listener);
        void removeDocumentListener(javax.swing.@event.DocumentListener listener);
        void addUndoableEditListener(javax.swing.@event.UndoableEditListener listener);
        void removeUndoableEditListener(javax.swing.@event.UndoableEditListener listener);
        object getProperty(object key);
        void putProperty(object key, object value);
        void remove(int offs, int len);
        void insertString(int offset, string str, AttributeSet a);
        string getText(int offset, int length);
        void getText(int offset, int length, Segment txt);
        Position getStartPosition();
        Position getEndPosition();
        Position createPosition(int offs);
        Element[] getRootElements();
        Element getDefaultRootElement();
        void render(java.lang.Runnable r);

        public static class __Fields
        {
            public const string StreamDescriptionProperty = "stream";
            public const string TitleProperty = "title";
        }
    }

    public partial interface StyledDocument : Document
    {
        Style addStyle(string nm, Style parent);
        void removeStyle(string nm);
        Style getStyle(string nm);
        void setCharacterAttributes(int offset, int length, AttributeSet s, bool replace);
        void setParagraphAttributes(int offset, int length, AttributeSet s, bool replace);
        void setLogicalStyle(int pos, Style s);
        Style getLogicalStyle(int p);
        Element getParagraphElement(int pos);
        Element getCharacterElement(int pos);
        java.awt.Color getForeground(AttributeSet attr);
        java.awt.Color getBackground(AttributeSet attr);
        java.awt.Font getFont(AttributeSet attr);
    }

    public partial interface Element
    {
        Document getDocument();
        Element getParentElement();
        string getName();
        AttributeSet getAttributes();
        int getStartOffset();
        int getEndOffset();
        int getElementIndex(int offset);
        int getElementCount();
        Element getElement(int index);
        bool isLeaf();
    }

    public partial interface Position
    {
        int getOffset();

        public sealed partial class Bias : java.lang.Object
        {
            public static readonly Bias Forward = new Bias("Forward");
            public static readonly Bias Backward = new Bias("Backward");
            private readonly string name;
            private Bias(string name) { this.name = name; }
            public override string toString() => name;
        }
    }

    public partial class BadLocationException : java.lang.Exception
    {
        private readonly int offs;
        public BadLocationException(string s, int offs) : base(s) { this.offs = offs; }
        protected BadLocationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual int offsetRequested() => offs;
    }

    public partial class ChangedCharSetException : java.io.IOException
    {
        private readonly string charSetSpec;
        private readonly bool charSetKey;
        public ChangedCharSetException(string charSetSpec, bool charSetKey) { this.charSetSpec = charSetSpec; this.charSetKey = charSetKey; }
        protected ChangedCharSetException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual string getCharSetSpec() => charSetSpec;
        public virtual bool keyEqualsCharSet() => charSetKey;
    }

    public partial class Segment : java.lang.Object, java.lang.Cloneable.__Interface, java.lang.CharSequence.__Interface
    {
        public char[] array;
        public int offset;
        public int count;
        private bool partialReturn;
        private int pos;

        public Segment() { }
        public Segment(char[] array, int offset, int count) { this.array = array; this.offset = offset; this.count = count; }
        public virtual void setPartialReturn(bool p) => partialReturn = p;
        public virtual bool isPartialReturn() => partialReturn;
        public override string toString() => array != null ? new string(array, offset, count) : "";
        public virtual char first() { pos = offset; return count != 0 ? array[pos] : '\uffff'; }
        public virtual char last() { pos = offset + count; if (count != 0) { pos -= 1; return array[pos]; } return '\uffff'; }
        public virtual char current() => count != 0 && pos < offset + count ? array[pos] : '\uffff';
        public virtual char next() { pos += 1; int end = offset + count; if (pos >= end) { pos = end; return '\uffff'; } return current(); }
        public virtual char previous() { if (pos == offset) return '\uffff'; pos -= 1; return current(); }
        public virtual char setIndex(int position)
        {
            int end = offset + count;
            if (position < offset || position > end) throw new java.lang.IllegalArgumentException("bad position: " + position);
            pos = position;
            return pos != end && count != 0 ? array[pos] : '\uffff';
        }
        public virtual int getBeginIndex() => offset;
        public virtual int getEndIndex() => offset + count;
        public virtual int getIndex() => pos;
        public virtual char charAt(int index)
        {
            if (index < 0 || index >= count) throw new java.lang.StringIndexOutOfBoundsException(index);
            return array[offset + index];
        }
        public virtual int length() => count;
        public virtual java.lang.CharSequence subSequence(int start, int end)
        {
            // Every bad argument reports start here. Swing's Segment reports end when end exceeds
            // count, and end - start when start exceeds end.
            if (start < 0 || end > count || start > end) throw new java.lang.StringIndexOutOfBoundsException(start);
            return java.lang.CharSequence.Cast(new Segment(array, offset + start, end - start));
        }
    }

    public partial class DocumentFilter : java.lang.Object
    {
        public virtual void remove(FilterBypass fb, int offset, int length) => fb.remove(offset, length);
        public virtual void insertString(FilterBypass fb, int offset, string @string, AttributeSet attr) => fb.insertString(offset, @string, attr);
        public virtual void replace(FilterBypass fb, int offset, int length, string text, AttributeSet attrs) => fb.replace(offset, length, text, attrs);

        public abstract partial class FilterBypass : java.lang.Object
        {
            public abstract Document getDocument();
            public abstract void remove(int offset, int length);
            public abstract void insertString(int offset, string @string, AttributeSet attr);
            public abstract void replace(int offset, int length, string @string, AttributeSet attrs);
        }
    }
}
