// Stand-in for javax.swing.text.DefaultStyledDocument: sections of paragraphs of attributed runs, rebuilt on each edit (a simpler element buffer than the JDK's).
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial class DefaultStyledDocument : AbstractDocument, StyledDocument
    {
        public const int BUFFER_SIZE_DEFAULT = 4096;
        protected ElementBuffer buffer;
        private readonly BranchElement root;
        private int[] pendingRemove;

        public DefaultStyledDocument(Content c, StyleContext styles) : base(c, styles)
        {
            buffer = new ElementBuffer(this);
            root = (BranchElement)createDefaultRoot();
            Style defaultStyle = styles.getStyle(StyleContext.DEFAULT_STYLE);
            if (defaultStyle != null) setLogicalStyle(0, defaultStyle);
        }
        public DefaultStyledDocument(StyleContext styles) : this(new GapContent(BUFFER_SIZE_DEFAULT), styles) { }
        public DefaultStyledDocument() : this(new GapContent(BUFFER_SIZE_DEFAULT), new StyleContext()) { }
        protected DefaultStyledDocument(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override Element getDefaultRootElement() => root;

        protected virtual AbstractElement createDefaultRoot()
        {
            writeLock();
            try
            {
                var section = new SectionElement(this);
                var paragraph = new BranchElement(this, section, null);
                var brk = new LeafElement(this, paragraph, null, 0, 1);
                paragraph.replace(0, 0, new Element[] { brk });
                section.replace(0, 0, new Element[] { paragraph });
                return section;
            }
            finally { writeUnlock(); }
        }

        public virtual Style addStyle(string nm, Style parent) => ((StyleContext)getAttributeContext()).addStyle(nm, parent);
        public virtual void removeStyle(string nm) => ((StyleContext)getAttributeContext()).removeStyle(nm);
        public virtual Style getStyle(string nm) => ((StyleContext)getAttributeContext()).getStyle(nm);
        public virtual java.util.Enumeration getStyleNames() => ((StyleContext)getAttributeContext()).getStyleNames();

        /// <summary>
        /// This only sets the paragraph's resolve parent. Swing's DefaultStyledDocument also fires
        /// a CHANGE event over the paragraph and records an undoable edit for it, and this stub
        /// does neither.
        /// </summary>
        public virtual void setLogicalStyle(int pos, Style s)
        {
            Element paragraph = getParagraphElement(pos);
            if (paragraph is AbstractElement p)
            {
                writeLock();
                try { p.setResolveParent(s); }
                finally { writeUnlock(); }
            }
        }
        public virtual Style getLogicalStyle(int p)
        {
            Element paragraph = getParagraphElement(p);
            return paragraph?.getAttributes().getResolveParent() as Style;
        }

        /// <summary>
        /// The affected leaves are replaced by new elements, recorded as an ElementEdit. Swing
        /// instead changes the attribute sets of the existing, split leaves in place with
        /// AttributeUndoableEdit. As a result, leaf elements fetched before this call are no longer
        /// part of the tree afterwards.
        /// </summary>
        public virtual void setCharacterAttributes(int offset, int length, AttributeSet s, bool replace)
        {
            if (length == 0) return;
            writeLock();
            try
            {
                var changes = new DefaultDocumentEvent(this, offset, length, javax.swing.@event.DocumentEvent.EventType.CHANGE);
                int end = offset + length;
                Rebuild(changes, offset, end, (r0, r1, attrs) =>
                {
                    if (r1 <= offset || r0 >= end) return attrs;
                    var a = new SimpleAttributeSet(attrs);
                    if (replace) a = new SimpleAttributeSet();
                    a.addAttributes(s);
                    return a;
                }, true);
                changes.end();
                fireChangedUpdate(changes);
                fireUndoableEditUpdate(new javax.swing.@event.UndoableEditEvent(this, changes));
            }
            finally { writeUnlock(); }
        }

        /// <summary>
        /// Paragraph attributes are changed in place, but no AttributeUndoableEdit is added to the
        /// event, so undoing it leaves them as they were set. Swing records one such edit per
        /// paragraph.
        /// </summary>
        public virtual void setParagraphAttributes(int offset, int length, AttributeSet s, bool replace)
        {
            writeLock();
            try
            {
                var changes = new DefaultDocumentEvent(this, offset, length, javax.swing.@event.DocumentEvent.EventType.CHANGE);
                Element section = getDefaultRootElement();
                int index0 = section.getElementIndex(offset), index1 = section.getElementIndex(offset + (length > 0 ? length - 1 : 0));
                for (int i = index0; i <= index1; i++)
                {
                    var paragraph = (AbstractElement)section.getElement(i);
                    if (replace) paragraph.removeAttributes(paragraph);
                    paragraph.addAttributes(s);
                }
                changes.end();
                fireChangedUpdate(changes);
                fireUndoableEditUpdate(new javax.swing.@event.UndoableEditEvent(this, changes));
            }
            finally { writeUnlock(); }
        }

        public override Element getParagraphElement(int pos)
        {
            Element e;
            for (e = getDefaultRootElement(); !e.isLeaf();)
            {
                int index = e.getElementIndex(pos);
                e = e.getElement(index);
            }
            return e?.getParentElement();
        }
        public virtual Element getCharacterElement(int pos)
        {
            Element e;
            for (e = getDefaultRootElement(); !e.isLeaf();)
            {
                int index = e.getElementIndex(pos);
                e = e.getElement(index);
            }
            return e;
        }

        protected override void insertUpdate(DefaultDocumentEvent chng, AttributeSet attr)
        {
            int offset = chng.getOffset(), end = offset + chng.getLength();
            AttributeSet inserted = attr != null ? attr.copyAttributes() : SimpleAttributeSet.EMPTY;
            Rebuild(chng, offset, end, (r0, r1, attrs) => r0 >= offset && r1 <= end ? inserted : attrs, true);
            base.insertUpdate(chng, attr);
        }
        protected override void removeUpdate(DefaultDocumentEvent chng)
        {
            Element section = getDefaultRootElement();
            int offset = chng.getOffset();
            pendingRemove = new[] { section.getElementIndex(offset), section.getElementIndex(offset + chng.getLength()) };
            base.removeUpdate(chng);
        }
        protected override void postRemoveUpdate(DefaultDocumentEvent chng)
        {
            int offset = chng.getOffset();
            RebuildParagraphs(chng, pendingRemove[0], pendingRemove[1], null, offset, offset, false);
            pendingRemove = null;
            base.postRemoveUpdate(chng);
        }

        public virtual java.awt.Color getForeground(AttributeSet attr) => ((StyleContext)getAttributeContext()).getForeground(attr);
        public virtual java.awt.Color getBackground(AttributeSet attr) => ((StyleContext)getAttributeContext()).getBackground(attr);
        public virtual java.awt.Font getFont(AttributeSet attr) => ((StyleContext)getAttributeContext()).getFont(attr);

        /// <summary>
        /// This body is empty here. In Swing, when the document has content, this queues a changed
        /// update covering the whole document.
        /// </summary>
        protected virtual void styleChanged(Style style) { }

        private delegate AttributeSet RunAttributes(int r0, int r1, AttributeSet attrs);

        private void Rebuild(DefaultDocumentEvent chng, int start, int end, RunAttributes f, bool splitAtRange)
        {
            Element section = getDefaultRootElement();
            int i0 = section.getElementIndex(start), i1 = section.getElementIndex(end);
            RebuildParagraphs(chng, i0, i1, f, start, end, splitAtRange);
        }

        // Re-creates the paragraphs [i0, i1] from their runs: runs are split at start/end (when asked) and at newlines.
        private void RebuildParagraphs(DefaultDocumentEvent chng, int i0, int i1, RunAttributes f, int start, int end, bool splitAtRange)
        {
            var section = (BranchElement)getDefaultRootElement();
            i1 = global::System.Math.Min(i1, section.getElementCount() - 1);
            var runs = new List<(int p0, int p1, AttributeSet a)>();
            AttributeSet paraAttrs = section.getElement(i0).getAttributes().copyAttributes();
            var removed = new Element[i1 - i0 + 1];
            for (int i = i0; i <= i1; i++)
            {
                Element para = section.getElement(i);
                removed[i - i0] = para;
                for (int j = 0; j < para.getElementCount(); j++)
                {
                    Element leaf = para.getElement(j);
                    int p0 = leaf.getStartOffset(), p1 = leaf.getEndOffset();
                    if (p1 <= p0) continue;
                    AttributeSet a = leaf.getAttributes().copyAttributes();
                    var cuts = new List<int> { p0 };
                    if (splitAtRange) { if (start > p0 && start < p1) cuts.Add(start); if (end > p0 && end < p1) cuts.Add(end); }
                    cuts.Add(p1);
                    for (int k = 0; k + 1 < cuts.Count; k++) runs.Add((cuts[k], cuts[k + 1], f != null ? f(cuts[k], cuts[k + 1], a) : a));
                }
            }
            int totalEnd = removed[removed.Length - 1].getEndOffset();
            string text = getText(removed[0].getStartOffset(), totalEnd - removed[0].getStartOffset());
            int textBase = removed[0].getStartOffset();
            // Adjacent runs with equal attributes are joined, then cut into paragraphs after each newline.
            var merged = new List<(int p0, int p1, AttributeSet a)>();
            foreach (var run in runs)
            {
                if (merged.Count > 0 && merged[merged.Count - 1].p1 == run.p0 && merged[merged.Count - 1].a.isEqual(run.a)
                    && text[merged[merged.Count - 1].p1 - 1 - textBase] != '\n')
                    merged[merged.Count - 1] = (merged[merged.Count - 1].p0, run.p1, merged[merged.Count - 1].a);
                else merged.Add(run);
            }
            var added = new List<Element>();
            BranchElement current = null;
            foreach (var run in merged)
            {
                int p = run.p0;
                while (p < run.p1)
                {
                    int nl = text.IndexOf('\n', p - textBase, run.p1 - p);
                    int q = nl < 0 ? run.p1 : textBase + nl + 1;
                    if (current == null) { current = (BranchElement)createBranchElement(section, paraAttrs); added.Add(current); }
                    current.replace(current.getElementCount(), 0, new[] { createLeafElement(current, run.a, p, q) });
                    if (nl >= 0) current = null;
                    p = q;
                }
            }
            var addedArr = added.ToArray();
            chng.addEdit(new ElementEdit(section, i0, removed, addedArr));
            section.replace(i0, removed.Length, addedArr);
        }

        public partial class SectionElement : BranchElement
        {
            public SectionElement(DefaultStyledDocument doc) : base(doc, null, null) { }
            public override string getName() => SectionElementName;
        }

        public partial class ElementBuffer : java.lang.Object, java.io.Serializable.__Interface
        {
            private readonly DefaultStyledDocument doc;
            /// <summary>
            /// This holds only the document and its root. Swing's ElementBuffer also performs the
            /// insert, remove and change work on the element tree, which here is done by the
            /// document's Rebuild and RebuildParagraphs.
            /// </summary>
            public ElementBuffer(DefaultStyledDocument doc) { this.doc = doc; }
            public virtual Element getRootElement() => doc.getDefaultRootElement();
        }

        public partial class AttributeUndoableEdit : javax.swing.undo.AbstractUndoableEdit
        {
            protected AttributeSet newAttributes, copy;
            protected bool isReplacing;
            protected Element element;
            public AttributeUndoableEdit(Element element, AttributeSet newAttributes, bool isReplacing)
            {
                this.element = element; this.newAttributes = newAttributes; this.isReplacing = isReplacing;
                copy = element.getAttributes().copyAttributes();
            }
            public override void redo()
            {
                base.redo();
                var @as = (MutableAttributeSet)element.getAttributes();
                if (isReplacing) @as.removeAttributes(@as);
                @as.addAttributes(newAttributes);
            }
            public override void undo()
            {
                base.undo();
                var @as = (MutableAttributeSet)element.getAttributes();
                @as.removeAttributes(@as);
                @as.addAttributes(copy);
            }
        }
    }
}
