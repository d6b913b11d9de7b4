// Stand-in for the javax.swing.text caret, highlighter and keymap: carets keep dot and mark, highlighters keep their highlights, keymaps their bindings.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial interface Caret
    {
        void install(JTextComponent c);
        void deinstall(JTextComponent c);
        void paint(java.awt.Graphics g);
        void addChangeListener(javax.swing.@event.ChangeListener l);
        void removeChangeListener(javax.swing.@event.ChangeListener l);
        bool isVisible();
        void setVisible(bool v);
        bool isSelectionVisible();
        void setSelectionVisible(bool v);
        void setMagicCaretPosition(java.awt.Point p);
        java.awt.Point getMagicCaretPosition();
        void setBlinkRate(int rate);
        int getBlinkRate();
        int getDot();
        int getMark();
        void setDot(int dot);
        void moveDot(int dot);
    }

    public partial class DefaultCaret : java.awt.Rectangle, Caret, java.awt.@event.FocusListener, java.awt.@event.MouseListener, java.awt.@event.MouseMotionListener
    {
        public const int UPDATE_WHEN_ON_EDT = 0, NEVER_UPDATE = 1, ALWAYS_UPDATE = 2;
        protected javax.swing.@event.EventListenerList listenerList = new javax.swing.@event.EventListenerList();
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();
        private JTextComponent component;
        private int updatePolicy = UPDATE_WHEN_ON_EDT;
        private bool visible, selectionVisible = true;
        private java.awt.Point magicCaretPosition;
        private int blinkRate, dot, mark;
        private Position.Bias dotBias = Position.Bias.Forward, markBias = Position.Bias.Forward;
        private DocListener docListener;

        public DefaultCaret() { }
        public virtual void setUpdatePolicy(int policy) => updatePolicy = policy;
        public virtual int getUpdatePolicy() => updatePolicy;
        protected JTextComponent getComponent() => component;
        protected void repaint() => component?.repaint();
        /// <summary>
        /// Copies r as the caret bounds and repaints nothing. Swing widens the area around r by the
        /// caret width and calls repaint.
        /// </summary>
        protected virtual void damage(java.awt.Rectangle r) { if (r != null) setBounds(r); }
        protected virtual void adjustVisibility(java.awt.Rectangle nloc) => component?.scrollRectToVisible(nloc);
        protected virtual Highlighter.HighlightPainter getSelectionPainter() => DefaultHighlighter.DefaultPainter;
        protected virtual void positionCaret(java.awt.@event.MouseEvent e) { }
        protected virtual void moveCaret(java.awt.@event.MouseEvent e) { }
        /// <summary>
        /// Shows the selection even when the component is disabled, and shows the caret in an
        /// enabled read-only component. Swing does both only for an enabled component, and shows
        /// the caret only if the component is editable.
        /// </summary>
        public virtual void focusGained(java.awt.@event.FocusEvent e) { if (component != null && component.isEnabled()) setVisible(true); setSelectionVisible(true); }
        /// <summary>
        /// Swing also sets selection visibility here from selection ownership or a temporary focus
        /// loss; this stub only hides the caret.
        /// </summary>
        public virtual void focusLost(java.awt.@event.FocusEvent e) => setVisible(false);
        public virtual void mouseClicked(java.awt.@event.MouseEvent e) { }
        public virtual void mousePressed(java.awt.@event.MouseEvent e) { }
        public virtual void mouseReleased(java.awt.@event.MouseEvent e) { }
        public virtual void mouseEntered(java.awt.@event.MouseEvent e) { }
        public virtual void mouseExited(java.awt.@event.MouseEvent e) { }
        public virtual void mouseDragged(java.awt.@event.MouseEvent e) { }
        public virtual void mouseMoved(java.awt.@event.MouseEvent e) { }
        /// <summary>
        /// Draws nothing, and the mouse handlers above never move dot or mark. Swing paints the
        /// caret and positions it on clicks and drags.
        /// </summary>
        public virtual void paint(java.awt.Graphics g) { }
        public virtual void install(JTextComponent c)
        {
            component = c;
            Document doc = c.getDocument();
            dot = mark = 0;
            if (doc != null) doc.addDocumentListener(docListener = new DocListener(this));
            c.addFocusListener(this);
            c.addMouseListener(this);
            c.addMouseMotionListener(this);
        }
        public virtual void deinstall(JTextComponent c)
        {
            c.removeMouseListener(this);
            c.removeMouseMotionListener(this);
            c.removeFocusListener(this);
            if (docListener != null) c.getDocument()?.removeDocumentListener(docListener);
            docListener = null;
            component = null;
        }
        internal void DocumentChanged(Document oldDoc, Document newDoc)
        {
            if (docListener != null) oldDoc?.removeDocumentListener(docListener);
            dot = mark = 0;
            if (newDoc != null) newDoc.addDocumentListener(docListener = new DocListener(this));
            fireStateChanged();
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); }
        }
        public virtual void setSelectionVisible(bool vis) => selectionVisible = vis;
        public virtual bool isSelectionVisible() => selectionVisible;
        public virtual bool isActive() => visible;
        public virtual bool isVisible() => visible;
        public virtual void setVisible(bool e) => visible = e;
        public virtual void setBlinkRate(int rate)
        {
            if (rate < 0) throw new java.lang.IllegalArgumentException("Invalid blink rate: " + rate);
            blinkRate = rate;
        }
        public virtual int getBlinkRate() => blinkRate;
        public virtual int getDot() => dot;
        public virtual int getMark() => mark;
        public virtual void setDot(int dot) => setDot(dot, Position.Bias.Forward);
        public virtual void moveDot(int dot) => moveDot(dot, Position.Bias.Forward);
        public virtual void moveDot(int dot, Position.Bias dotBias)
        {
            if (dotBias == null) throw new java.lang.IllegalArgumentException("null bias");
            if (component == null || !component.isEnabled()) { setDot(dot, dotBias); return; }
            if (dot != this.dot)
            {
                NavigationFilter filter = component.getNavigationFilter();
                if (filter != null) filter.moveDot(getFilterBypass(), dot, dotBias);
                else handleMoveDot(dot, dotBias);
            }
        }
        /// <summary>
        /// Moves only the dot. Swing also adds or updates a selection highlight between mark and
        /// dot, which this stub never creates.
        /// </summary>
        internal void handleMoveDot(int dot, Position.Bias dotBias)
        {
            changeCaretPosition(dot, dotBias);
        }
        public virtual void setDot(int dot, Position.Bias dotBias)
        {
            if (dotBias == null) throw new java.lang.IllegalArgumentException("null bias");
            NavigationFilter filter = component?.getNavigationFilter();
            if (filter != null) filter.setDot(getFilterBypass(), dot, dotBias);
            else handleSetDot(dot, dotBias);
        }
        internal void handleSetDot(int dot, Position.Bias dotBias)
        {
            Document doc = component?.getDocument();
            if (doc != null) dot = global::System.Math.Min(dot, doc.getLength());
            dot = global::System.Math.Max(dot, 0);
            if (dot == 0) dotBias = Position.Bias.Forward;
            mark = dot;
            markBias = dotBias;
            changeCaretPosition(dot, dotBias);
        }
        public virtual Position.Bias getDotBias() => dotBias;
        public virtual Position.Bias getMarkBias() => markBias;
        /// <summary>
        /// Fires on every call, including a setDot to the same place, and keeps the magic caret
        /// position. Swing skips an unchanged setDot, clears the magic position here and scrolls
        /// the new caret into view.
        /// </summary>
        internal void changeCaretPosition(int dot, Position.Bias dotBias)
        {
            Document doc = component?.getDocument();
            if (doc != null) dot = global::System.Math.Max(0, global::System.Math.Min(dot, doc.getLength()));
            this.dot = dot;
            this.dotBias = dotBias;
            fireStateChanged();
        }
        public virtual void setMagicCaretPosition(java.awt.Point p) => magicCaretPosition = p;
        public virtual java.awt.Point getMagicCaretPosition() => magicCaretPosition;
        public override bool equals(object obj) => this == obj;
        public override int hashCode() => global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string toString() => "Dot=(" + dot + ", " + dotBias + ") Mark=(" + mark + ", " + markBias + ")";

        private NavigationFilter.FilterBypass filterBypass;
        private NavigationFilter.FilterBypass getFilterBypass() => filterBypass ??= new DefaultFilterBypass(this);
        private sealed class DefaultFilterBypass : NavigationFilter.FilterBypass
        {
            private readonly DefaultCaret caret;
            public DefaultFilterBypass(DefaultCaret caret) { this.caret = caret; }
            public override Caret getCaret() => caret;
            public override void setDot(int dot, Position.Bias bias) => caret.handleSetDot(dot, bias);
            public override void moveDot(int dot, Position.Bias bias) => caret.handleMoveDot(dot, bias);
        }

        // Keeps dot and mark in place relative to the text as the document changes.
        private sealed class DocListener : java.lang.Object, javax.swing.@event.DocumentListener
        {
            private readonly DefaultCaret c;
            public DocListener(DefaultCaret c) { this.c = c; }
            public void insertUpdate(javax.swing.@event.DocumentEvent e)
            {
                // UPDATE_WHEN_ON_EDT acts like ALWAYS_UPDATE on any thread. Swing leaves the caret
                // alone under that policy when the change comes from off the event dispatch
                // thread. Example: with dot and mark at 5, inserting 3 characters at 5 moves both
                // to 8.
                if (c.updatePolicy == NEVER_UPDATE) return;
                int offset = e.getOffset(), length = e.getLength();
                int newDot = c.dot, newMark = c.mark;
                bool changed = false;
                if (newDot >= offset) { newDot += length; changed = true; }
                if (newMark >= offset) { newMark += length; changed = true; }
                if (changed)
                {
                    // Mark is written directly and dot skips any NavigationFilter. Swing routes
                    // the adjusted positions through setDot and moveDot.
                    c.mark = newMark;
                    if (newDot != c.dot) c.changeCaretPosition(newDot, c.dotBias);
                }
            }
            public void removeUpdate(javax.swing.@event.DocumentEvent e)
            {
                if (c.updatePolicy == NEVER_UPDATE) return;
                int offs0 = e.getOffset(), offs1 = offs0 + e.getLength();
                int newDot = c.dot, newMark = c.mark;
                if (newDot >= offs1) newDot -= offs1 - offs0; else if (newDot >= offs0) newDot = offs0;
                if (newMark >= offs1) newMark -= offs1 - offs0; else if (newMark >= offs0) newMark = offs0;
                c.mark = newMark;
                if (newDot != c.dot) c.changeCaretPosition(newDot, c.dotBias);
            }
            public void changedUpdate(javax.swing.@event.DocumentEvent e) { }
        }
    }

    public partial interface Highlighter
    {
        void install(JTextComponent c);
        void deinstall(JTextComponent c);
        void paint(java.awt.Graphics g);
        object addHighlight(int p0, int p1, HighlightPainter p);
        void removeHighlight(object tag);
        void removeAllHighlights();
        void changeHighlight(object tag, int p0, int p1);
        Highlight[] getHighlights();

        public partial interface HighlightPainter
        {
            void paint(java.awt.Graphics g, int p0, int p1, java.awt.Shape bounds, JTextComponent c);
        }

        public partial interface Highlight
        {
            int getStartOffset();
            int getEndOffset();
            HighlightPainter getPainter();
        }
    }

    public abstract partial class LayeredHighlighter : java.lang.Object, Highlighter
    {
        public abstract void paintLayeredHighlights(java.awt.Graphics g, int p0, int p1, java.awt.Shape viewBounds, JTextComponent editor, View view);
        public abstract void install(JTextComponent c);
        public abstract void deinstall(JTextComponent c);
        public abstract void paint(java.awt.Graphics g);
        public abstract object addHighlight(int p0, int p1, Highlighter.HighlightPainter p);
        public abstract void removeHighlight(object tag);
        public abstract void removeAllHighlights();
        public abstract void changeHighlight(object tag, int p0, int p1);
        public abstract Highlighter.Highlight[] getHighlights();

        public abstract partial class LayerPainter : java.lang.Object, Highlighter.HighlightPainter
        {
            public abstract java.awt.Shape paintLayer(java.awt.Graphics g, int p0, int p1, java.awt.Shape viewBounds, JTextComponent editor, View view);
            public abstract void paint(java.awt.Graphics g, int p0, int p1, java.awt.Shape bounds, JTextComponent c);
        }
    }

    public partial class DefaultHighlighter : LayeredHighlighter
    {
        public static readonly LayeredHighlighter.LayerPainter DefaultPainter = new DefaultHighlightPainter(null);
        private readonly List<HighlightInfo> highlights = new List<HighlightInfo>();
        private JTextComponent component;
        private bool drawsLayeredHighlights = true;

        public override void paint(java.awt.Graphics g) { }
        public override void install(JTextComponent c) { component = c; removeAllHighlights(); }
        public override void deinstall(JTextComponent c) => component = null;
        public override object addHighlight(int p0, int p1, Highlighter.HighlightPainter p)
        {
            if (p0 < 0) throw new BadLocationException("Invalid start offset", p0);
            if (p1 < p0) throw new BadLocationException("Invalid end offset", p1);
            Document doc = component?.getDocument();
            var i = new HighlightInfo { painter = p };
            // With no installed component, offsets are kept as fixed numbers that do not follow
            // edits. Swing reads the component's document unconditionally here.
            i.p0 = doc != null ? doc.createPosition(p0) : new FixedPosition(p0);
            i.p1 = doc != null ? doc.createPosition(p1) : new FixedPosition(p1);
            highlights.Add(i);
            return i;
        }
        public override void removeHighlight(object tag) => highlights.Remove((HighlightInfo)tag);
        public override void removeAllHighlights() => highlights.Clear();
        public override void changeHighlight(object tag, int p0, int p1)
        {
            if (p0 < 0) throw new BadLocationException("Invalid beginning of the range", p0);
            if (p1 < p0) throw new BadLocationException("Invalid end of the range", p1);
            Document doc = component?.getDocument();
            var info = (HighlightInfo)tag;
            info.p0 = doc != null ? doc.createPosition(p0) : new FixedPosition(p0);
            info.p1 = doc != null ? doc.createPosition(p1) : new FixedPosition(p1);
        }
        public override Highlighter.Highlight[] getHighlights() => highlights.ToArray();
        /// <summary>
        /// This and paint above draw nothing. Swing draws each highlight through its painter.
        /// </summary>
        public override void paintLayeredHighlights(java.awt.Graphics g, int p0, int p1, java.awt.Shape viewBounds, JTextComponent editor, View view) { }
        public virtual void setDrawsLayeredHighlights(bool newValue) => drawsLayeredHighlights = newValue;
        public virtual bool getDrawsLayeredHighlights() => drawsLayeredHighlights;

        private sealed class FixedPosition : java.lang.Object, Position
        {
            private readonly int offset;
            public FixedPosition(int offset) { this.offset = offset; }
            public int getOffset() => offset;
        }

        private sealed class HighlightInfo : java.lang.Object, Highlighter.Highlight
        {
            internal Position p0, p1;
            internal Highlighter.HighlightPainter painter;
            public int getStartOffset() => p0.getOffset();
            public int getEndOffset() => p1.getOffset();
            public Highlighter.HighlightPainter getPainter() => painter;
        }

        public partial class DefaultHighlightPainter : LayeredHighlighter.LayerPainter
        {
            private readonly java.awt.Color color;
            public DefaultHighlightPainter(java.awt.Color c) { color = c; }
            public virtual java.awt.Color getColor() => color;
            public override void paint(java.awt.Graphics g, int offs0, int offs1, java.awt.Shape bounds, JTextComponent c) { }
            /// <summary>
            /// Draws nothing and returns the given bounds. Swing fills the range in its color, or
            /// in the component's selection color when that color is null, and returns the area it
            /// painted.
            /// </summary>
            public override java.awt.Shape paintLayer(java.awt.Graphics g, int offs0, int offs1, java.awt.Shape bounds, JTextComponent c, View view) => bounds;
        }
    }

    public partial interface Keymap
    {
        string getName();
        javax.swing.Action getDefaultAction();
        void setDefaultAction(javax.swing.Action a);
        javax.swing.Action getAction(javax.swing.KeyStroke key);
        javax.swing.KeyStroke[] getBoundKeyStrokes();
        javax.swing.Action[] getBoundActions();
        javax.swing.KeyStroke[] getKeyStrokesForAction(javax.swing.Action a);
        bool isLocallyDefined(javax.swing.KeyStroke key);
        void addActionForKeyStroke(javax.swing.KeyStroke key, javax.swing.Action a);
        void removeKeyStrokeBinding(javax.swing.KeyStroke keys);
        void removeBindings();
        Keymap getResolveParent();
        void setResolveParent(Keymap parent);
    }

    internal sealed class DefaultKeymap : java.lang.Object, Keymap
    {
        private readonly string nm;
        private Keymap parent;
        private javax.swing.Action defaultAction;
        private readonly Dictionary<javax.swing.KeyStroke, javax.swing.Action> bindings = new Dictionary<javax.swing.KeyStroke, javax.swing.Action>();

        public DefaultKeymap(string nm, Keymap parent) { this.nm = nm; this.parent = parent; }
        public javax.swing.Action getDefaultAction() => defaultAction ?? parent?.getDefaultAction();
        public void setDefaultAction(javax.swing.Action a) => defaultAction = a;
        public string getName() => nm;
        public javax.swing.Action getAction(javax.swing.KeyStroke key) => bindings.TryGetValue(key, out var a) ? a : parent?.getAction(key);
        public javax.swing.KeyStroke[] getBoundKeyStrokes() { var k = new javax.swing.KeyStroke[bindings.Count]; bindings.Keys.CopyTo(k, 0); return k; }
        public javax.swing.Action[] getBoundActions() { var v = new javax.swing.Action[bindings.Count]; bindings.Values.CopyTo(v, 0); return v; }
        /// <summary>
        /// Searches only local bindings. Swing also adds the parent keymap's keystrokes for the
        /// action that are not bound locally.
        /// </summary>
        public javax.swing.KeyStroke[] getKeyStrokesForAction(javax.swing.Action a)
        {
            var result = new List<javax.swing.KeyStroke>();
            foreach (var kv in bindings) if (kv.Value == a) result.Add(kv.Key);
            return result.Count == 0 ? null : result.ToArray();
        }
        public bool isLocallyDefined(javax.swing.KeyStroke key) => bindings.ContainsKey(key);
        public void addActionForKeyStroke(javax.swing.KeyStroke key, javax.swing.Action a) => bindings[key] = a;
        public void removeKeyStrokeBinding(javax.swing.KeyStroke key) => bindings.Remove(key);
        public void removeBindings() => bindings.Clear();
        public Keymap getResolveParent() => parent;
        public void setResolveParent(Keymap parent) => this.parent = parent;
        public override string toString() => "Keymap[" + nm + "]";
    }
}
