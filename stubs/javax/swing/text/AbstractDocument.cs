// Stand-in for javax.swing.text.AbstractDocument: a real document model (content with tracking positions, element tree, events, undo, locking).
using global::System.Collections.Generic;
using global::System.Threading;
using javax.swing.@event;
using javax.swing.undo;

namespace javax.swing.text
{
    public abstract partial class AbstractDocument : java.lang.Object, Document, java.io.Serializable.__Interface
    {
        public const string ParagraphElementName = "paragraph";
        public const string ContentElementName = "content";
        public const string SectionElementName = "section";
        public const string BidiElementName = "bidi level";
        public const string ElementNameAttribute = "$ename";
        protected const string BAD_LOCATION = "document location failure";

        private Content data;
        private AttributeContext context;
        private java.util.Dictionary documentProperties = new java.util.Hashtable(2);
        protected EventListenerList listenerList = new EventListenerList();
        /// <summary>
        /// Undo listeners live in this list rather than in listenerList, so
        /// listenerList.getListeners for UndoableEditListener finds none in this stub, and they are
        /// called in the order added; Swing keeps them in listenerList and calls the newest first.
        /// </summary>
        private readonly List<UndoableEditListener> undoListeners = new List<UndoableEditListener>();
        private DocumentFilter documentFilter;
        private DocumentFilter.FilterBypass filterBypass;
        private java.lang.Thread currWriter;
        private int numWriters, numReaders;
        private bool notifyingListeners;
        private int asyncLoadPriority = -1;
        private Element bidiRoot;

        protected AbstractDocument(Content data) : this(data, StyleContext.getDefaultStyleContext()) { }
        protected AbstractDocument(Content data, AttributeContext context)
        {
            this.data = data;
            this.context = context;
            // The i18n property is fixed to false here; Swing's constructor takes its default from
            // the i18n system property and also builds the bidi root right away.
            putProperty("i18n", java.lang.Boolean.FALSE);
        }
        protected AbstractDocument(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        /// <summary>
        /// Returns the field as is, so after setDocumentProperties(null) the property methods fail
        /// in this stub, whereas Swing's getter makes a new table when the field is null.
        /// </summary>
        public virtual java.util.Dictionary getDocumentProperties() => documentProperties;
        public virtual void setDocumentProperties(java.util.Dictionary x) => documentProperties = x;
        /// <summary>
        /// A null key gives null here; Swing passes it to the table, and a Hashtable throws
        /// NullPointerException for a null key.
        /// </summary>
        public object getProperty(object key) => key == null ? null : documentProperties.get(key);
        /// <summary>
        /// Only stores or removes the value; Swing also rebuilds the bidi structure under the write
        /// lock when the run-direction attribute changes while i18n is true.
        /// </summary>
        public void putProperty(object key, object value)
        {
            if (value != null) documentProperties.put(key, value); else documentProperties.remove(key);
        }

        protected virtual void fireInsertUpdate(DocumentEvent e)
        {
            notifyingListeners = true;
            try { foreach (var l in getDocumentListeners()) l.insertUpdate(e); }
            finally { notifyingListeners = false; }
        }
        protected virtual void fireChangedUpdate(DocumentEvent e)
        {
            notifyingListeners = true;
            try { foreach (var l in getDocumentListeners()) l.changedUpdate(e); }
            finally { notifyingListeners = false; }
        }
        protected virtual void fireRemoveUpdate(DocumentEvent e)
        {
            notifyingListeners = true;
            try { foreach (var l in getDocumentListeners()) l.removeUpdate(e); }
            finally { notifyingListeners = false; }
        }
        protected virtual void fireUndoableEditUpdate(UndoableEditEvent e)
        {
            foreach (var l in getUndoableEditListeners()) l.undoableEditHappened(e);
        }

        public virtual int getAsynchronousLoadPriority() => asyncLoadPriority;
        public virtual void setAsynchronousLoadPriority(int p) => asyncLoadPriority = p;
        public virtual void setDocumentFilter(DocumentFilter filter) => documentFilter = filter;
        public virtual DocumentFilter getDocumentFilter() => documentFilter;

        public virtual void render(java.lang.Runnable r)
        {
            readLock();
            try { r.run(); } finally { readUnlock(); }
        }
        public virtual int getLength() => data.length() - 1;
        // Kept in listenerList, which subclasses read to send their own events.
        public virtual void addDocumentListener(DocumentListener listener) => listenerList.add(ikvm.@internal.ClassLiteral<DocumentListener>.Value, listener);
        public virtual void removeDocumentListener(DocumentListener listener) => listenerList.remove(ikvm.@internal.ClassLiteral<DocumentListener>.Value, listener);
        public virtual DocumentListener[] getDocumentListeners() => global::System.Array.ConvertAll(listenerList.getListeners(ikvm.@internal.ClassLiteral<DocumentListener>.Value), l => (DocumentListener)l);
        public virtual void addUndoableEditListener(UndoableEditListener listener) { if (listener != null) lock (undoListeners) undoListeners.Add(listener); }
        public virtual void removeUndoableEditListener(UndoableEditListener listener) { lock (undoListeners) undoListeners.Remove(listener); }
        public virtual UndoableEditListener[] getUndoableEditListeners() { lock (undoListeners) return undoListeners.ToArray(); }

        public virtual void remove(int offs, int len)
        {
            DocumentFilter filter = getDocumentFilter();
            writeLock();
            try
            {
                if (filter != null) filter.remove(getFilterBypass(), offs, len);
                else handleRemove(offs, len);
            }
            finally { writeUnlock(); }
        }

        internal void handleRemove(int offs, int len)
        {
            if (len > 0)
            {
                if (offs < 0 || offs + len > getLength()) throw new BadLocationException("Invalid remove", getLength() + 1);
                var chng = new DefaultDocumentEvent(this, offs, len, DocumentEvent.EventType.REMOVE);
                removeUpdate(chng);
                UndoableEdit u = data.remove(offs, len);
                if (u != null) chng.addEdit(u);
                postRemoveUpdate(chng);
                chng.end();
                fireRemoveUpdate(chng);
                // Swing sends no undoable edit when the removal starts inside composed
                // (input-method) text; this stub sends one whenever the content returns an edit.
                if (u != null) fireUndoableEditUpdate(new UndoableEditEvent(this, chng));
            }
        }

        public virtual void replace(int offset, int length, string text, AttributeSet attrs)
        {
            if (length == 0 && (text == null || text.Length == 0)) return;
            DocumentFilter filter = getDocumentFilter();
            writeLock();
            try
            {
                if (filter != null) filter.replace(getFilterBypass(), offset, length, text, attrs);
                else
                {
                    if (length > 0) remove(offset, length);
                    if (text != null && text.Length > 0) insertString(offset, text, attrs);
                }
            }
            finally { writeUnlock(); }
        }

        public virtual void insertString(int offs, string str, AttributeSet a)
        {
            if (str == null || str.Length == 0) return;
            DocumentFilter filter = getDocumentFilter();
            writeLock();
            try
            {
                if (filter != null) filter.insertString(getFilterBypass(), offs, str, a);
                else handleInsertString(offs, str, a);
            }
            finally { writeUnlock(); }
        }

        internal void handleInsertString(int offs, string str, AttributeSet a)
        {
            if (str == null || str.Length == 0) return;
            if (offs < 0 || offs > getLength()) throw new BadLocationException("Invalid insert", offs);
            UndoableEdit u = data.insertString(offs, str);
            var e = new DefaultDocumentEvent(this, offs, str.Length, DocumentEvent.EventType.INSERT);
            if (u != null) e.addEdit(u);
            // Swing first scans the inserted text and sets the i18n property to true when it needs
            // bidi or complex layout; this stub never does, and its insertUpdate is empty.
            insertUpdate(e, a);
            e.end();
            fireInsertUpdate(e);
            // Sent even for text that carries the composed-text attribute, which Swing leaves out
            // of undo.
            if (u != null) fireUndoableEditUpdate(new UndoableEditEvent(this, e));
        }

        public virtual string getText(int offset, int length)
        {
            if (length < 0) throw new BadLocationException("Length must be positive", length);
            return data.getString(offset, length);
        }
        public virtual void getText(int offset, int length, Segment txt)
        {
            if (length < 0) throw new BadLocationException("Length must be positive", length);
            data.getChars(offset, length, txt);
        }
        public virtual Position createPosition(int offs) => data.createPosition(offs);
        /// <summary>
        /// An offset the content rejects throws here; Swing catches BadLocationException in
        /// getStartPosition and getEndPosition and returns null.
        /// </summary>
        public Position getStartPosition() => createPosition(0);
        public Position getEndPosition() => createPosition(data.length());
        public virtual Element[] getRootElements() => new[] { getDefaultRootElement(), getBidiRootElement() };
        public abstract Element getDefaultRootElement();
        public virtual Element getBidiRootElement()
        {
            // Built on the first call, with one level-0 leaf covering the whole content as it
            // stands then; Swing builds it in the document's constructor and, when i18n is true,
            // rebuilds the levels on each edit, which this stub never does.
            if (bidiRoot == null)
            {
                var root = new BidiRootElement(this);
                var leaf = new BranchElementLeaf(this, root);
                root.replace(0, 0, new Element[] { leaf });
                bidiRoot = root;
            }
            return bidiRoot;
        }
        public abstract Element getParagraphElement(int pos);
        protected AttributeContext getAttributeContext() => context;

        /// <summary>
        /// These hooks do nothing in this stub; in Swing, insertUpdate and postRemoveUpdate update
        /// the bidi elements when i18n is true, and insertUpdate also sets a document property when
        /// a character above 255 is inserted.
        /// </summary>
        protected virtual void insertUpdate(DefaultDocumentEvent chng, AttributeSet attr) { }
        protected virtual void removeUpdate(DefaultDocumentEvent chng) { }
        protected virtual void postRemoveUpdate(DefaultDocumentEvent chng) { }

        protected Content getContent() => data;
        protected virtual Element createLeafElement(Element parent, AttributeSet a, int p0, int p1) => new LeafElement(this, parent, a, p0, p1);
        protected virtual Element createBranchElement(Element parent, AttributeSet a) => new BranchElement(this, parent, a);

        protected java.lang.Thread getCurrentWriter() { lock (this) return currWriter; }

        protected void writeLock()
        {
            lock (this)
            {
                try
                {
                    while (numReaders > 0 || (currWriter != null && currWriter != java.lang.Thread.currentThread())) Monitor.Wait(this);
                }
                catch (ThreadInterruptedException) { throw new java.lang.Error("Interrupted attempt to acquire write lock"); }
                if (notifyingListeners) throw new java.lang.IllegalStateException("Attempt to mutate in notification");
                currWriter = java.lang.Thread.currentThread();
                numWriters++;
            }
        }
        protected void writeUnlock()
        {
            lock (this)
            {
                if (--numWriters <= 0) { numWriters = 0; currWriter = null; }
                Monitor.PulseAll(this);
            }
        }
        public void readLock()
        {
            lock (this)
            {
                try
                {
                    while (currWriter != null)
                    {
                        if (currWriter == java.lang.Thread.currentThread()) return;
                        Monitor.Wait(this);
                    }
                }
                catch (ThreadInterruptedException) { throw new java.lang.Error("Interrupted attempt to acquire read lock"); }
                numReaders++;
            }
        }
        public void readUnlock()
        {
            lock (this)
            {
                if (currWriter == java.lang.Thread.currentThread()) return;
                if (numReaders <= 0) throw new StateInvariantError(BAD_LOCK_STATE);
                numReaders--;
                Monitor.PulseAll(this);
            }
        }
        private const string BAD_LOCK_STATE = "document lock failure";

        private DocumentFilter.FilterBypass getFilterBypass() => filterBypass ??= new DefaultFilterBypass(this);

        private sealed class DefaultFilterBypass : DocumentFilter.FilterBypass
        {
            private readonly AbstractDocument doc;
            public DefaultFilterBypass(AbstractDocument doc) { this.doc = doc; }
            public override Document getDocument() => doc;
            public override void remove(int offset, int length) => doc.handleRemove(offset, length);
            public override void insertString(int offset, string @string, AttributeSet attr) => doc.handleInsertString(offset, @string, attr);
            public override void replace(int offset, int length, string text, AttributeSet attrs)
            {
                doc.handleRemove(offset, length);
                doc.handleInsertString(offset, text, attrs);
            }
        }

        public partial interface Content
        {
            Position createPosition(int offset);
            int length();
            UndoableEdit insertString(int where, string str);
            UndoableEdit remove(int where, int nitems);
            string getString(int where, int len);
            void getChars(int where, int len, Segment txt);
        }

        public partial interface AttributeContext
        {
            AttributeSet addAttribute(AttributeSet old, object name, object value);
            AttributeSet addAttributes(AttributeSet old, AttributeSet attr);
            AttributeSet removeAttribute(AttributeSet old, object name);
            AttributeSet removeAttributes(AttributeSet old, java.util.Enumeration names);
            AttributeSet removeAttributes(AttributeSet old, AttributeSet attrs);
            AttributeSet getEmptySet();
            void reclaim(AttributeSet a);
        }

        public abstract partial class AbstractElement : java.lang.Object, Element, MutableAttributeSet, java.io.Serializable.__Interface, javax.swing.tree.TreeNode
        {
            private Element parent;
            /// <summary>
            /// Attributes sit in a private mutable set; Swing takes them from the document's
            /// AttributeContext and, on each change, requires the calling thread to hold the write
            /// lock, throwing StateInvariantError otherwise, which no mutator here checks.
            /// </summary>
            private SimpleAttributeSet attributes = new SimpleAttributeSet();
            internal readonly AbstractDocument doc;

            public AbstractElement(AbstractDocument doc, Element parent, AttributeSet a)
            {
                this.doc = doc;
                this.parent = parent;
                if (a != null) attributes.addAttributes(a);
            }
            protected AbstractElement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

            public virtual int getAttributeCount() => attributes.getAttributeCount();
            public virtual bool isDefined(object attrName) => attributes.isDefined(attrName);
            public virtual bool isEqual(AttributeSet attr) => attributes.isEqual(attr);
            public virtual AttributeSet copyAttributes() => attributes.copyAttributes();
            public virtual object getAttribute(object attrName)
            {
                object value = attributes.getAttribute(attrName);
                if (value == null)
                {
                    AttributeSet a = parent != null ? parent.getAttributes() : null;
                    if (a != null) value = a.getAttribute(attrName);
                }
                return value;
            }
            public virtual java.util.Enumeration getAttributeNames() => attributes.getAttributeNames();
            public virtual bool containsAttribute(object name, object value) => attributes.containsAttribute(name, value);
            public virtual bool containsAttributes(AttributeSet attrs) => attributes.containsAttributes(attrs);
            public virtual AttributeSet getResolveParent()
            {
                AttributeSet a = attributes.getResolveParent();
                if (a == null && parent != null) a = parent.getAttributes();
                return a;
            }
            public virtual void addAttribute(object name, object value) => attributes.addAttribute(name, value);
            public virtual void addAttributes(AttributeSet attr) => attributes.addAttributes(attr);
            public virtual void removeAttribute(object name) => attributes.removeAttribute(name);
            public virtual void removeAttributes(java.util.Enumeration names) => attributes.removeAttributes(names);
            public virtual void removeAttributes(AttributeSet attrs)
            {
                if (attrs == this) attributes = new SimpleAttributeSet(); else attributes.removeAttributes(attrs);
            }
            public virtual void setResolveParent(AttributeSet parent)
            {
                if (parent != null) attributes.addAttribute(StyleConstants.ResolveAttribute, parent);
                else attributes.removeAttribute(StyleConstants.ResolveAttribute);
            }

            public virtual Document getDocument() => doc;
            public virtual Element getParentElement() => parent;
            internal void SetParent(Element p) => parent = p;
            public virtual AttributeSet getAttributes() => this;
            public virtual string getName() => attributes.isDefined(ElementNameAttribute) ? (string)attributes.getAttribute(ElementNameAttribute) : null;
            public abstract int getStartOffset();
            public abstract int getEndOffset();
            public abstract Element getElement(int index);
            public abstract int getElementCount();
            public abstract int getElementIndex(int offset);
            public abstract bool isLeaf();

            public virtual javax.swing.tree.TreeNode getChildAt(int childIndex) => (javax.swing.tree.TreeNode)getElement(childIndex);
            public virtual int getChildCount() => getElementCount();
            public virtual javax.swing.tree.TreeNode getParent() => (javax.swing.tree.TreeNode)getParentElement();
            public virtual int getIndex(javax.swing.tree.TreeNode node)
            {
                for (int counter = getChildCount() - 1; counter >= 0; counter--) if (getChildAt(counter) == node) return counter;
                return -1;
            }
            public abstract bool getAllowsChildren();
            public abstract java.util.Enumeration children();
        }

        public partial class BranchElement : AbstractElement
        {
            private Element[] kids = new Element[1];
            private int nchildren;
            private int lastIndex = -1;

            public BranchElement(AbstractDocument doc, Element parent, AttributeSet a) : base(doc, parent, a) { }
            protected BranchElement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            public virtual Element positionToElement(int pos)
            {
                int index = getElementIndex(pos);
                Element child = kids[index];
                int p0 = child.getStartOffset(), p1 = child.getEndOffset();
                return pos >= p0 && pos < p1 ? child : null;
            }
            public virtual void replace(int offset, int length, Element[] elems)
            {
                // A null array counts as empty here, where Swing's replace throws
                // NullPointerException; slots freed by shrinking are also cleared below, which
                // Swing does not do.
                elems ??= new Element[0];
                int delta = elems.Length - length;
                int src = offset + length, nmove = nchildren - src, dest = src + delta;
                if (nchildren + delta >= kids.Length)
                {
                    int newLength = global::System.Math.Max(2 * kids.Length, nchildren + delta);
                    var newChildren = new Element[newLength];
                    global::System.Array.Copy(kids, 0, newChildren, 0, offset);
                    global::System.Array.Copy(elems, 0, newChildren, offset, elems.Length);
                    global::System.Array.Copy(kids, src, newChildren, dest, nmove);
                    kids = newChildren;
                }
                else
                {
                    global::System.Array.Copy(kids, src, kids, dest, nmove);
                    global::System.Array.Copy(elems, 0, kids, offset, elems.Length);
                    for (int i = nchildren + delta; i < nchildren; i++) kids[i] = null;
                }
                nchildren += delta;
            }
            public override string toString() => "BranchElement(" + getName() + ") " + getStartOffset() + "," + getEndOffset() + "\n";
            public override string getName() => base.getName() ?? ParagraphElementName;
            public override int getStartOffset() => nchildren > 0 ? kids[0].getStartOffset() : throw new java.lang.Error("Invalid element (empty branch)");
            public override int getEndOffset()
            {
                Element child = nchildren > 0 ? kids[nchildren - 1] : kids[0];
                if (child == null) throw new java.lang.Error("Invalid element (empty branch)");
                return child.getEndOffset();
            }
            public override Element getElement(int index) => index < nchildren && index >= 0 ? kids[index] : null;
            public override int getElementCount() => nchildren;
            public override int getElementIndex(int offset)
            {
                int index, lower = 0, upper = nchildren - 1, mid = 0;
                int p0 = getStartOffset(), p1;
                if (nchildren == 0) return 0;
                if (offset >= getEndOffset()) return nchildren - 1;
                if (lastIndex >= lower && lastIndex <= upper)
                {
                    Element lastHit = kids[lastIndex];
                    p0 = lastHit.getStartOffset(); p1 = lastHit.getEndOffset();
                    if (offset >= p0 && offset < p1) return lastIndex;
                    if (offset < p0) upper = lastIndex; else lower = lastIndex;
                }
                while (lower <= upper)
                {
                    mid = lower + ((upper - lower) / 2);
                    Element elem = kids[mid];
                    p0 = elem.getStartOffset(); p1 = elem.getEndOffset();
                    if (offset >= p0 && offset < p1) { lastIndex = mid; return mid; }
                    if (offset < p0) upper = mid - 1; else lower = mid + 1;
                }
                index = offset < p0 ? mid : mid + 1;
                lastIndex = index >= nchildren ? nchildren - 1 : index;
                return lastIndex;
            }
            public override bool isLeaf() => false;
            public override bool getAllowsChildren() => true;
            public override java.util.Enumeration children()
            {
                var list = new List<object>();
                for (int i = 0; i < nchildren; i++) list.Add(kids[i]);
                return nchildren == 0 ? null : new javax.swing.ListEnumeration(list);
            }
        }

        public partial class LeafElement : AbstractElement
        {
            private Position p0, p1;

            public LeafElement(AbstractDocument doc, Element parent, AttributeSet a, int offs0, int offs1) : base(doc, parent, a)
            {
                try
                {
                    p0 = doc.createPosition(offs0);
                    p1 = doc.createPosition(offs1);
                }
                catch (BadLocationException)
                {
                    p0 = null; p1 = null;
                    throw new StateInvariantError("Can't create Position references");
                }
            }
            protected LeafElement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            public override string toString() => "LeafElement(" + getName() + ") " + p0 + "," + p1 + "\n";
            public override int getStartOffset() => p0.getOffset();
            public override int getEndOffset() => p1.getOffset();
            public override string getName() => base.getName() ?? ContentElementName;
            public override int getElementIndex(int pos) => -1;
            public override Element getElement(int index) => null;
            public override int getElementCount() => 0;
            public override bool isLeaf() => true;
            public override bool getAllowsChildren() => false;
            public override java.util.Enumeration children() => null;
        }

        private sealed class BidiRootElement : BranchElement
        {
            public BidiRootElement(AbstractDocument doc) : base(doc, null, null) { }
            public override string getName() => "bidi root";
        }

        private sealed class BranchElementLeaf : LeafElement
        {
            public BranchElementLeaf(AbstractDocument doc, Element parent) : base(doc, parent, null, 0, doc.getLength() + 1)
            {
                addAttribute(StyleConstants.BidiLevel, java.lang.Integer.valueOf(0));
            }
            public override string getName() => BidiElementName;
        }

        public partial class DefaultDocumentEvent : CompoundEdit, DocumentEvent
        {
            private readonly int offset, length;
            private readonly DocumentEvent.EventType type;
            private Dictionary<Element, DocumentEvent.ElementChange> changeLookup;
            private readonly AbstractDocument doc;

            public DefaultDocumentEvent(AbstractDocument doc, int offs, int len, DocumentEvent.EventType type)
            {
                this.doc = doc; offset = offs; length = len; this.type = type;
            }
            protected DefaultDocumentEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            public override string toString() => list.ToString();
            public override bool addEdit(UndoableEdit anEdit)
            {
                if (anEdit is DocumentEvent.ElementChange ec)
                {
                    changeLookup ??= new Dictionary<Element, DocumentEvent.ElementChange>(ReferenceEqualityComparer.Instance);
                    changeLookup[ec.getElement()] = ec;
                }
                return base.addEdit(anEdit);
            }
            public override void redo()
            {
                doc.writeLock();
                try
                {
                    base.redo();
                    var ev = new UndoRedoDocumentEvent(this, false);
                    if (type == DocumentEvent.EventType.INSERT) doc.fireInsertUpdate(ev);
                    else if (type == DocumentEvent.EventType.REMOVE) doc.fireRemoveUpdate(ev);
                    else doc.fireChangedUpdate(ev);
                }
                finally { doc.writeUnlock(); }
            }
            public override void undo()
            {
                doc.writeLock();
                try
                {
                    base.undo();
                    var ev = new UndoRedoDocumentEvent(this, true);
                    if (type == DocumentEvent.EventType.REMOVE) doc.fireInsertUpdate(ev);
                    else if (type == DocumentEvent.EventType.INSERT) doc.fireRemoveUpdate(ev);
                    else doc.fireChangedUpdate(ev);
                }
                finally { doc.writeUnlock(); }
            }
            public override bool isSignificant() => true;
            public override string getPresentationName()
            {
                DocumentEvent.EventType t = getType();
                if (t == DocumentEvent.EventType.INSERT) return "addition";
                if (t == DocumentEvent.EventType.REMOVE) return "deletion";
                return "style change";
            }
            public override string getUndoPresentationName() => "Undo " + getPresentationName();
            public override string getRedoPresentationName() => "Redo " + getPresentationName();
            public virtual DocumentEvent.EventType getType() => type;
            public virtual int getOffset() => offset;
            public virtual int getLength() => length;
            public virtual Document getDocument() => doc;
            public virtual DocumentEvent.ElementChange getChange(Element elem)
            {
                if (changeLookup != null) return changeLookup.TryGetValue(elem, out var c) ? c : null;
                foreach (UndoableEdit u in list) if (u is DocumentEvent.ElementChange ec && elem.Equals(ec.getElement())) return ec;
                return null;
            }
        }

        private sealed class UndoRedoDocumentEvent : java.lang.Object, DocumentEvent
        {
            private readonly DefaultDocumentEvent src;
            private readonly DocumentEvent.EventType type;
            public UndoRedoDocumentEvent(DefaultDocumentEvent src, bool isUndo)
            {
                this.src = src;
                DocumentEvent.EventType t = src.getType();
                type = !isUndo ? t : t == DocumentEvent.EventType.INSERT ? DocumentEvent.EventType.REMOVE : t == DocumentEvent.EventType.REMOVE ? DocumentEvent.EventType.INSERT : t;
            }
            public int getOffset() => src.getOffset();
            public int getLength() => src.getLength();
            public Document getDocument() => src.getDocument();
            public DocumentEvent.EventType getType() => type;
            public DocumentEvent.ElementChange getChange(Element elem) => src.getChange(elem);
        }

        public partial class ElementEdit : AbstractUndoableEdit, DocumentEvent.ElementChange
        {
            private readonly Element e;
            private readonly int index;
            private Element[] removed, added;

            public ElementEdit(Element e, int index, Element[] removed, Element[] added)
            {
                this.e = e; this.index = index; this.removed = removed; this.added = added;
            }
            protected ElementEdit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            public virtual Element getElement() => e;
            public virtual int getIndex() => index;
            public virtual Element[] getChildrenRemoved() => removed;
            public virtual Element[] getChildrenAdded() => added;
            public override void redo()
            {
                base.redo();
                Element[] tmp = removed; removed = added; added = tmp;
                ((BranchElement)e).replace(index, removed.Length, added);
            }
            public override void undo()
            {
                base.undo();
                ((BranchElement)e).replace(index, added.Length, removed);
                Element[] tmp = removed; removed = added; added = tmp;
            }
        }
    }

    internal sealed class StateInvariantError : java.lang.Error
    {
        public StateInvariantError(string s) : base(s) { }
    }
}
