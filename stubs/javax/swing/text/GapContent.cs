// Stand-in for javax.swing.text.GapContent and StringContent: document text with positions that follow edits, and undoable content edits.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial class GapContent : java.lang.Object, AbstractDocument.Content, java.io.Serializable.__Interface
    {
        private readonly global::System.Text.StringBuilder text = new global::System.Text.StringBuilder();
        private readonly List<WeakMark> marks = new List<WeakMark>();

        internal sealed class Mark : java.lang.Object, Position
        {
            internal int offset;
            public Mark(int offset) { this.offset = offset; }
            public int getOffset() => offset;
            public override string toString() => java.lang.Integer.toString(offset);
        }

        private sealed class WeakMark
        {
            public readonly global::System.WeakReference<Mark> Ref;
            public WeakMark(Mark m) { Ref = new global::System.WeakReference<Mark>(m); }
        }

        public GapContent() : this(10) { }
        public GapContent(int initialLength) { text.Append('\n'); }

        public virtual Position createPosition(int offset)
        {
            if (offset < 0 || offset > text.Length) throw new BadLocationException("Invalid position", offset);
            lock (marks)
            {
                if (marks.Count > 256 && marks.Count % 256 == 0) marks.RemoveAll(w => !w.Ref.TryGetTarget(out _));
                var m = new Mark(offset);
                marks.Add(new WeakMark(m));
                return m;
            }
        }
        public virtual int length() => text.Length;
        public virtual javax.swing.undo.UndoableEdit insertString(int where, string str)
        {
            if (where >= text.Length || where < 0) throw new BadLocationException("Invalid insert", text.Length);
            Insert(where, str);
            return new InsertUndo(this, where, str.Length);
        }
        public virtual javax.swing.undo.UndoableEdit remove(int where, int nitems)
        {
            if (where + nitems >= text.Length) throw new BadLocationException("Invalid remove", text.Length + 1);
            string removed = text.ToString(where, nitems);
            Remove(where, nitems);
            return new RemoveUndo(this, where, removed);
        }
        public virtual string getString(int where, int len)
        {
            if (where + len > text.Length || where < 0 || len < 0) throw new BadLocationException("Invalid range", text.Length);
            return text.ToString(where, len);
        }
        public virtual void getChars(int where, int len, Segment chars)
        {
            if (where + len > text.Length || where < 0 || len < 0) throw new BadLocationException("Invalid location", text.Length);
            char[] a = new char[len];
            // Copies into a fresh array on every call; Swing's GapContent may point the segment at
            // its internal buffer instead.
            text.CopyTo(where, a, 0, len);
            chars.array = a; chars.offset = 0; chars.count = len;
        }

        private void Insert(int where, string str)
        {
            text.Insert(where, str);
            lock (marks)
                foreach (var w in marks)
                    if (w.Ref.TryGetTarget(out Mark m) && m.offset >= where && m.offset != 0) m.offset += str.Length;
        }
        private void Remove(int where, int n)
        {
            text.Remove(where, n);
            int end = where + n;
            lock (marks)
                foreach (var w in marks)
                    if (w.Ref.TryGetTarget(out Mark m))
                    {
                        if (m.offset >= end) m.offset -= n;
                        else if (m.offset > where) m.offset = where;
                    }
        }

        private sealed class InsertUndo : javax.swing.undo.AbstractUndoableEdit
        {
            private readonly GapContent store;
            private readonly int offset, length;
            private string text;
            public InsertUndo(GapContent store, int offset, int length) { this.store = store; this.offset = offset; this.length = length; }
            public override void undo()
            {
                base.undo();
                text = store.text.ToString(offset, length);
                store.Remove(offset, length);
            }
            public override void redo()
            {
                base.redo();
                store.Insert(offset, text);
                text = null;
            }
        }

        private sealed class RemoveUndo : javax.swing.undo.AbstractUndoableEdit
        {
            private readonly GapContent store;
            private readonly int offset;
            private readonly string text;
            public RemoveUndo(GapContent store, int offset, string text) { this.store = store; this.offset = offset; this.text = text; }
            public override void undo()
            {
                base.undo();
                // Marks that the removal collapsed onto offset end up after the reinserted text,
                // or stay at 0 when offset is 0; Swing's GapContent puts them back at their former
                // offsets inside it.
                store.Insert(offset, text);
            }
            public override void redo()
            {
                base.redo();
                store.Remove(offset, text.Length);
            }
        }
    }

    public partial class StringContent : GapContent
    {
        /// <summary>
        /// StringContent extends GapContent here, so type checks see it as a GapContent, unlike
        /// Swing's StringContent.
        /// </summary>
        public StringContent() : this(10) { }
        public StringContent(int initialLength) : base(initialLength) { }
    }
}
