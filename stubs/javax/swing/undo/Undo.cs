// Stand-in for javax.swing.undo: undoable edits, compound edits and the undo manager (real behaviour, as in the JDK).
using global::System.Collections.Generic;

namespace javax.swing.undo
{
    public partial interface UndoableEdit
    {
        void undo();
        bool canUndo();
        void redo();
        bool canRedo();
        void die();
        bool addEdit(UndoableEdit anEdit);
        bool replaceEdit(UndoableEdit anEdit);
        bool isSignificant();
        string getPresentationName();
        string getUndoPresentationName();
        string getRedoPresentationName();
    }

    public partial class CannotUndoException : java.lang.RuntimeException
    {
        public CannotUndoException() { }
        protected CannotUndoException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class CannotRedoException : java.lang.RuntimeException
    {
        public CannotRedoException() { }
        protected CannotRedoException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public partial class AbstractUndoableEdit : java.lang.Object, UndoableEdit, java.io.Serializable.__Interface
    {
        protected const string UndoName = "Undo";
        protected const string RedoName = "Redo";
        private bool hasBeenDone = true, alive = true;

        public AbstractUndoableEdit() { }
        protected AbstractUndoableEdit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public virtual void die() => alive = false;
        public virtual void undo()
        {
            if (!canUndo()) throw new CannotUndoException();
            hasBeenDone = false;
        }
        public virtual bool canUndo() => alive && hasBeenDone;
        public virtual void redo()
        {
            if (!canRedo()) throw new CannotRedoException();
            hasBeenDone = true;
        }
        public virtual bool canRedo() => alive && !hasBeenDone;
        public virtual bool addEdit(UndoableEdit anEdit) => false;
        public virtual bool replaceEdit(UndoableEdit anEdit) => false;
        public virtual bool isSignificant() => true;
        public virtual string getPresentationName() => "";
        public virtual string getUndoPresentationName()
        {
            string name = getPresentationName();
            // Built from the fixed UndoName text and the presentation name (for example "Undo
            // Typing"), whereas the JDK reads the word from UIManager's
            // "AbstractUndoableEdit.undoText" key, so it can be localized; getRedoPresentationName
            // below likewise fixes "Redo" in place of "AbstractUndoableEdit.redoText".
            return name != "" ? UndoName + " " + name : UndoName;
        }
        public virtual string getRedoPresentationName()
        {
            string name = getPresentationName();
            return name != "" ? RedoName + " " + name : RedoName;
        }
        public override string toString() => base.toString() + " hasBeenDone: " + (hasBeenDone ? "true" : "false") + " alive: " + (alive ? "true" : "false");
    }

    public partial class CompoundEdit : AbstractUndoableEdit
    {
        internal bool inProgress = true;
        internal readonly List<UndoableEdit> list = new List<UndoableEdit>();

        public CompoundEdit() { }
        protected CompoundEdit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override void undo()
        {
            base.undo();
            for (int i = list.Count - 1; i >= 0; i--) list[i].undo();
        }
        public override void redo()
        {
            base.redo();
            foreach (UndoableEdit e in list) e.redo();
        }
        protected virtual UndoableEdit lastEdit() => list.Count > 0 ? list[list.Count - 1] : null;
        public override void die()
        {
            for (int i = list.Count - 1; i >= 0; i--) list[i].die();
            base.die();
        }
        public override bool addEdit(UndoableEdit anEdit)
        {
            if (!inProgress) return false;
            UndoableEdit last = lastEdit();
            if (last == null) Add(anEdit);
            else if (!last.addEdit(anEdit))
            {
                if (anEdit.replaceEdit(last)) RemoveAt(list.Count - 1);
                Add(anEdit);
            }
            return true;
        }
        internal void Add(UndoableEdit e) => list.Add(e);
        internal void RemoveAt(int i) => list.RemoveAt(i);
        internal void ClearEdits() => list.Clear();
        public virtual void end() => inProgress = false;
        public override bool canUndo() => !isInProgress() && base.canUndo();
        public override bool canRedo() => !isInProgress() && base.canRedo();
        public virtual bool isInProgress() => inProgress;
        public override bool isSignificant()
        {
            foreach (UndoableEdit e in list) if (e.isSignificant()) return true;
            return false;
        }
        public override string getPresentationName() { UndoableEdit last = lastEdit(); return last != null ? last.getPresentationName() : base.getPresentationName(); }
        public override string getUndoPresentationName() { UndoableEdit last = lastEdit(); return last != null ? last.getUndoPresentationName() : base.getUndoPresentationName(); }
        public override string getRedoPresentationName() { UndoableEdit last = lastEdit(); return last != null ? last.getRedoPresentationName() : base.getRedoPresentationName(); }
    }

    public partial class UndoManager : CompoundEdit, javax.swing.@event.UndoableEditListener
    {
        private int indexOfNextAdd;
        private int limit = 100;

        public UndoManager() { }
        protected UndoManager(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual int getLimit() { lock (this) return limit; }
        public virtual void discardAllEdits()
        {
            lock (this)
            {
                foreach (UndoableEdit e in list) e.die();
                ClearEdits();
                indexOfNextAdd = 0;
            }
        }
        protected virtual void trimForLimit()
        {
            if (limit >= 0 && list.Count > limit)
            {
                int halfLimit = limit / 2;
                int keepFrom = indexOfNextAdd - 1 - halfLimit, keepTo = indexOfNextAdd - 1 + halfLimit;
                if (keepTo - keepFrom + 1 > limit) keepFrom++;
                if (keepFrom < 0) { keepTo -= keepFrom; keepFrom = 0; }
                if (keepTo >= list.Count) { int delta = list.Count - keepTo - 1; keepTo += delta; keepFrom += delta; }
                trimEdits(keepTo + 1, list.Count - 1);
                trimEdits(0, keepFrom - 1);
            }
        }
        protected virtual void trimEdits(int from, int to)
        {
            if (from > to) return;
            for (int i = to; from <= i; i--) { list[i].die(); RemoveAt(i); }
            if (indexOfNextAdd > to) indexOfNextAdd -= to - from + 1;
            else if (indexOfNextAdd >= from) indexOfNextAdd = from;
        }
        public virtual void setLimit(int l)
        {
            lock (this)
            {
                if (!inProgress) throw new java.lang.RuntimeException("Attempt to call UndoManager.setLimit() after UndoManager.end() has been called");
                limit = l;
                trimForLimit();
            }
        }
        protected virtual UndoableEdit editToBeUndone()
        {
            for (int i = indexOfNextAdd; i > 0;) { UndoableEdit e = list[--i]; if (e.isSignificant()) return e; }
            return null;
        }
        protected virtual UndoableEdit editToBeRedone()
        {
            for (int i = indexOfNextAdd; i < list.Count;) { UndoableEdit e = list[i++]; if (e.isSignificant()) return e; }
            return null;
        }
        protected virtual void undoTo(UndoableEdit edit)
        {
            bool done = false;
            while (!done) { UndoableEdit next = list[--indexOfNextAdd]; next.undo(); done = next == edit; }
        }
        protected virtual void redoTo(UndoableEdit edit)
        {
            bool done = false;
            while (!done) { UndoableEdit next = list[indexOfNextAdd++]; next.redo(); done = next == edit; }
        }
        public virtual void undoOrRedo()
        {
            lock (this)
            {
                if (indexOfNextAdd == list.Count) undo(); else redo();
            }
        }
        public virtual bool canUndoOrRedo() { lock (this) return indexOfNextAdd == list.Count ? canUndo() : canRedo(); }
        public override void undo()
        {
            lock (this)
            {
                if (inProgress)
                {
                    UndoableEdit edit = editToBeUndone();
                    if (edit == null) throw new CannotUndoException();
                    undoTo(edit);
                }
                else base.undo();
            }
        }
        public override bool canUndo()
        {
            lock (this)
            {
                if (inProgress) { UndoableEdit edit = editToBeUndone(); return edit != null && edit.canUndo(); }
                return base.canUndo();
            }
        }
        public override void redo()
        {
            lock (this)
            {
                if (inProgress)
                {
                    UndoableEdit edit = editToBeRedone();
                    if (edit == null) throw new CannotRedoException();
                    redoTo(edit);
                }
                else base.redo();
            }
        }
        public override bool canRedo()
        {
            lock (this)
            {
                if (inProgress) { UndoableEdit edit = editToBeRedone(); return edit != null && edit.canRedo(); }
                return base.canRedo();
            }
        }
        public override bool addEdit(UndoableEdit anEdit)
        {
            lock (this)
            {
                trimEdits(indexOfNextAdd, list.Count - 1);
                bool retVal = base.addEdit(anEdit);
                if (inProgress) retVal = true;
                indexOfNextAdd = list.Count;
                trimForLimit();
                return retVal;
            }
        }
        public override void end() { lock (this) { base.end(); trimEdits(indexOfNextAdd, list.Count - 1); } }
        public virtual string getUndoOrRedoPresentationName() { lock (this) return indexOfNextAdd == list.Count ? getUndoPresentationName() : getRedoPresentationName(); }
        public override string getUndoPresentationName()
        {
            lock (this)
            {
                // While in progress with nothing to undo, this stub returns the literal "Undo"
                // (and getRedoPresentationName returns "Redo"), where the JDK returns the
                // UIManager "AbstractUndoableEdit.undoText" or "redoText" strings.
                if (inProgress) return canUndo() ? editToBeUndone().getUndoPresentationName() : "Undo";
                return base.getUndoPresentationName();
            }
        }
        public override string getRedoPresentationName()
        {
            lock (this)
            {
                if (inProgress) return canRedo() ? editToBeRedone().getRedoPresentationName() : "Redo";
                return base.getRedoPresentationName();
            }
        }
        public virtual void undoableEditHappened(javax.swing.@event.UndoableEditEvent e) => addEdit(e.getEdit());
        /// <summary>
        /// The text lacks the " inProgress: ... edits: ..." part that the JDK's
        /// CompoundEdit.toString adds, because CompoundEdit in this stub does not override
        /// toString, so only the AbstractUndoableEdit fields come before limit and indexOfNextAdd.
        /// </summary>
        public override string toString() => base.toString() + " limit: " + limit + " indexOfNextAdd: " + indexOfNextAdd;
    }
}
