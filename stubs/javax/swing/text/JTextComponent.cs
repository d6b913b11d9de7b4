// Stand-in for javax.swing.text.JTextComponent: an editable view of a Document with caret, selection, highlighter, keymap and clipboard edits.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public abstract partial class JTextComponent : javax.swing.JComponent, javax.swing.Scrollable
    {
        public const string FOCUS_ACCELERATOR_KEY = "focusAcceleratorKey";
        public const string DEFAULT_KEYMAP = "default";
        private static readonly Dictionary<string, Keymap> keymapTable = new Dictionary<string, Keymap>();
        private Document model;
        private Caret caret;
        private NavigationFilter navigationFilter;
        private Highlighter highlighter;
        private Keymap keymap;
        private java.awt.Color caretColor, selectionColor, selectedTextColor, disabledTextColor;
        private bool editable = true, dragEnabled;
        private java.awt.Insets margin;
        private char focusAccelerator = '\0';
        private readonly List<javax.swing.@event.CaretListener> caretListeners = new List<javax.swing.@event.CaretListener>();
        private CaretForwarder caretEvent;
        private static readonly java.awt.datatransfer.Clipboard localClipboard = new java.awt.datatransfer.Clipboard("JTextComponent");

        public JTextComponent()
        {
            caretEvent = new CaretForwarder(this);
            setFocusable(true);
            setEditable(true);
            // The component installs its own keymap, caret and highlighter here; in Swing the
            // look-and-feel UI installs them. The default keymap is created with no default
            // action, whereas Swing's has DefaultEditorKit.DefaultKeyTypedAction as its default
            // action.
            setKeymap(getKeymap(DEFAULT_KEYMAP) ?? addKeymap(DEFAULT_KEYMAP, null));
            setCaret(new DefaultCaret());
            setHighlighter(new DefaultHighlighter());
            updateUI();
        }
        protected JTextComponent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual javax.swing.plaf.TextUI getUI() => (javax.swing.plaf.TextUI)ui;
        public virtual void setUI(javax.swing.plaf.TextUI ui) => base.setUI(ui);
        /// <summary>
        /// Installs no UI, unlike Swing, which sets the TextUI from UIManager; getUI() stays null
        /// until setUI is called, so getActions, modelToView, viewToModel, read and write take
        /// their no-UI paths.
        /// </summary>
        public override void updateUI() { }
        public virtual void addCaretListener(javax.swing.@event.CaretListener listener) { if (listener != null) caretListeners.Add(listener); }
        public virtual void removeCaretListener(javax.swing.@event.CaretListener listener) => caretListeners.Remove(listener);
        public virtual javax.swing.@event.CaretListener[] getCaretListeners() => caretListeners.ToArray();
        protected virtual void fireCaretUpdate(javax.swing.@event.CaretEvent e)
        {
            for (int i = caretListeners.Count - 1; i >= 0; i--) caretListeners[i].caretUpdate(e);
        }

        public virtual void setDocument(Document doc)
        {
            Document old = model;
            try
            {
                if (old is AbstractDocument ao) ao.readLock();
                model = doc;
                (caret as DefaultCaret)?.DocumentChanged(old, doc);
                firePropertyChange("document", old, doc);
            }
            finally
            {
                if (old is AbstractDocument ao) ao.readUnlock();
            }
            revalidate();
            repaint();
        }
        public virtual Document getDocument() => model;
        public virtual javax.swing.Action[] getActions() => getUI()?.getEditorKit(this)?.getActions() ?? new javax.swing.Action[0];
        public virtual void setMargin(java.awt.Insets m) { var old = margin; margin = m; firePropertyChange("margin", old, m); invalidate(); }
        public virtual java.awt.Insets getMargin() => margin;
        public virtual void setNavigationFilter(NavigationFilter filter) => navigationFilter = filter;
        public virtual NavigationFilter getNavigationFilter() => navigationFilter;
        public virtual Caret getCaret() => caret;
        public virtual void setCaret(Caret c)
        {
            if (caret != null) { caret.removeChangeListener(caretEvent); caret.deinstall(this); }
            Caret old = caret;
            caret = c;
            if (caret != null) { caret.install(this); caret.addChangeListener(caretEvent); }
            firePropertyChange("caret", old, caret);
        }
        public virtual Highlighter getHighlighter() => highlighter;
        public virtual void setHighlighter(Highlighter h)
        {
            highlighter?.deinstall(this);
            Highlighter old = highlighter;
            highlighter = h;
            highlighter?.install(this);
            firePropertyChange("highlighter", old, h);
        }
        public virtual void setKeymap(Keymap map) { Keymap old = keymap; keymap = map; firePropertyChange("keymap", old, keymap); }
        public virtual Keymap getKeymap() => keymap;
        public static Keymap addKeymap(string nm, Keymap parent)
        {
            Keymap map = new DefaultKeymap(nm, parent);
            if (nm != null) lock (keymapTable) keymapTable[nm] = map;
            return map;
        }
        /// <summary>
        /// A null name makes the dictionary throw ArgumentNullException; Swing's removeKeymap
        /// returns null for it.
        /// </summary>
        public static Keymap removeKeymap(string nm) { lock (keymapTable) { if (keymapTable.TryGetValue(nm, out Keymap k)) { keymapTable.Remove(nm); return k; } } return null; }
        public static Keymap getKeymap(string nm) { lock (keymapTable) return nm != null && keymapTable.TryGetValue(nm, out Keymap k) ? k : null; }
        public static void loadKeymap(Keymap map, KeyBinding[] bindings, javax.swing.Action[] actions)
        {
            var h = new Dictionary<string, javax.swing.Action>();
            foreach (var a in actions) { string value = (string)a.getValue(javax.swing.Action.NAME); h[value ?? ""] = a; }
            foreach (var b in bindings) if (h.TryGetValue(b.actionName, out var a)) map.addActionForKeyStroke(b.key, a);
        }
        public virtual void setDragEnabled(bool b) => dragEnabled = b;
        public virtual bool getDragEnabled() => dragEnabled;
        public virtual java.awt.Color getCaretColor() => caretColor;
        public virtual void setCaretColor(java.awt.Color c) { var old = caretColor; caretColor = c; firePropertyChange("caretColor", old, c); }
        public virtual java.awt.Color getSelectionColor() => selectionColor;
        public virtual void setSelectionColor(java.awt.Color c) { var old = selectionColor; selectionColor = c; firePropertyChange("selectionColor", old, c); }
        public virtual java.awt.Color getSelectedTextColor() => selectedTextColor;
        public virtual void setSelectedTextColor(java.awt.Color c) { var old = selectedTextColor; selectedTextColor = c; firePropertyChange("selectedTextColor", old, c); }
        public virtual java.awt.Color getDisabledTextColor() => disabledTextColor;
        public virtual void setDisabledTextColor(java.awt.Color c) { var old = disabledTextColor; disabledTextColor = c; firePropertyChange("disabledTextColor", old, c); }

        public virtual void replaceSelection(string content)
        {
            Document doc = getDocument();
            if (doc == null) return;
            try
            {
                int p0 = global::System.Math.Min(caret.getDot(), caret.getMark()), p1 = global::System.Math.Max(caret.getDot(), caret.getMark());
                if (doc is AbstractDocument ad) ad.replace(p0, p1 - p0, content, null);
                else
                {
                    if (p0 != p1) doc.remove(p0, p1 - p0);
                    if (content != null && content.Length > 0) doc.insertString(p0, content, null);
                }
            }
            catch (BadLocationException) { java.awt.Toolkit.getDefaultToolkit().beep(); }
        }
        public virtual string getText(int offs, int len) => getDocument().getText(offs, len);
        public virtual java.awt.Rectangle modelToView(int pos)
        {
            javax.swing.plaf.TextUI u = getUI();
            if (u != null) return u.modelToView(this, pos);
            // Without a UI this checks the range and returns an empty rectangle at 0,0; Swing
            // calls the UI and throws NullPointerException when there is none.
            if (pos < 0 || pos > getDocument().getLength()) throw new BadLocationException("Invalid position", pos);
            return new java.awt.Rectangle(0, 0, 0, 0);
        }
        public virtual java.awt.geom.Rectangle2D modelToView2D(int pos) => modelToView(pos);
        /// <summary>
        /// Without a UI this gives -1 instead of the NullPointerException Swing throws.
        /// </summary>
        public virtual int viewToModel(java.awt.Point pt) => getUI()?.viewToModel(this, pt) ?? -1;
        public virtual int viewToModel2D(java.awt.geom.Point2D pt) => viewToModel(new java.awt.Point((int)pt.getX(), (int)pt.getY()));

        /// <summary>
        /// Cut, copy and paste use the system clipboard, or a shared local one when that throws,
        /// instead of the component's TransferHandler as in Swing.
        /// </summary>
        public virtual void cut()
        {
            if (isEditable() && isEnabled()) { copy(); replaceSelection(""); }
        }
        public virtual void copy()
        {
            string selected = getSelectedText();
            if (selected != null) ClipboardFor().setContents(new java.awt.datatransfer.StringSelection(selected), null);
        }
        public virtual void paste()
        {
            if (!isEditable() || !isEnabled()) return;
            try
            {
                object data = ClipboardFor().getData(java.awt.datatransfer.DataFlavor.stringFlavor);
                if (data is string s) replaceSelection(s);
            }
            catch (java.lang.Exception) { }
        }
        private java.awt.datatransfer.Clipboard ClipboardFor()
        {
            try { return getToolkit().getSystemClipboard(); }
            catch (java.lang.Exception) { return localClipboard; }
        }
        public virtual void moveCaretPosition(int pos)
        {
            Document doc = getDocument();
            if (doc != null)
            {
                if (pos > doc.getLength() || pos < 0) throw new java.lang.IllegalArgumentException("bad position: " + pos);
                caret.moveDot(pos);
            }
        }
        public virtual void setFocusAccelerator(char aKey) { char old = focusAccelerator; focusAccelerator = char.ToUpperInvariant(aKey); firePropertyChange(FOCUS_ACCELERATOR_KEY, old, focusAccelerator); }
        public virtual char getFocusAccelerator() => focusAccelerator;
        public virtual void read(java.io.Reader @in, object desc)
        {
            // With no UI this falls back to a new DefaultEditorKit, and a BadLocationException
            // from kit.read is not wrapped in an IOException as Swing does.
            EditorKit kit = getUI()?.getEditorKit(this) ?? new DefaultEditorKit();
            Document doc = kit.createDefaultDocument();
            if (desc != null) doc.putProperty(Document.__Fields.StreamDescriptionProperty, desc);
            kit.read(@in, doc, 0);
            setDocument(doc);
        }
        public virtual void write(java.io.Writer @out)
        {
            Document doc = getDocument();
            (getUI()?.getEditorKit(this) ?? new DefaultEditorKit()).write(@out, doc, 0, doc.getLength());
        }
        public virtual void setCaretPosition(int position)
        {
            Document doc = getDocument();
            if (doc != null)
            {
                if (position > doc.getLength() || position < 0) throw new java.lang.IllegalArgumentException("bad position: " + position);
                caret.setDot(position);
            }
        }
        public virtual int getCaretPosition() => caret.getDot();
        public virtual void setText(string t)
        {
            Document doc = getDocument();
            // A BadLocationException is not caught here, whereas Swing's setText catches it and
            // gives error feedback; a null document does nothing instead of throwing.
            if (doc is AbstractDocument ad) ad.replace(0, doc.getLength(), t, null);
            else if (doc != null)
            {
                doc.remove(0, doc.getLength());
                if (t != null) doc.insertString(0, t, null);
            }
        }
        public virtual string getText()
        {
            Document doc = getDocument();
            try { return doc.getText(0, doc.getLength()); }
            catch (BadLocationException) { return null; }
        }
        public virtual string getSelectedText()
        {
            int p0 = global::System.Math.Min(caret.getDot(), caret.getMark()), p1 = global::System.Math.Max(caret.getDot(), caret.getMark());
            if (p0 != p1)
            {
                try { return getDocument().getText(p0, p1 - p0); }
                catch (BadLocationException e) { throw new java.lang.IllegalArgumentException(e.getMessage()); }
            }
            return null;
        }
        public virtual bool isEditable() => editable;
        public virtual void setEditable(bool b)
        {
            if (b != editable)
            {
                bool oldVal = editable;
                editable = b;
                firePropertyChange("editable", java.lang.Boolean.valueOf(oldVal), java.lang.Boolean.valueOf(editable));
                repaint();
            }
        }
        public virtual int getSelectionStart() => global::System.Math.Min(caret.getDot(), caret.getMark());
        public virtual void setSelectionStart(int selectionStart) => select(selectionStart, getSelectionEnd());
        public virtual int getSelectionEnd() => global::System.Math.Max(caret.getDot(), caret.getMark());
        public virtual void setSelectionEnd(int selectionEnd) => select(getSelectionStart(), selectionEnd);
        public virtual void select(int selectionStart, int selectionEnd)
        {
            int docLength = getDocument().getLength();
            if (selectionStart < 0) selectionStart = 0;
            if (selectionStart > docLength) selectionStart = docLength;
            if (selectionEnd > docLength) selectionEnd = docLength;
            if (selectionEnd < selectionStart) selectionEnd = selectionStart;
            setCaretPosition(selectionStart);
            moveCaretPosition(selectionEnd);
        }
        public virtual void selectAll()
        {
            Document doc = getDocument();
            if (doc != null) { setCaretPosition(0); moveCaretPosition(doc.getLength()); }
        }
        public virtual java.awt.Dimension getPreferredScrollableViewportSize() => getPreferredSize();
        public virtual int getScrollableUnitIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) =>
            orientation == javax.swing.SwingConstants.VERTICAL ? visibleRect.height / 10 : visibleRect.width / 10;
        public virtual int getScrollableBlockIncrement(java.awt.Rectangle visibleRect, int orientation, int direction) =>
            orientation == javax.swing.SwingConstants.VERTICAL ? visibleRect.height : visibleRect.width;
        public virtual bool getScrollableTracksViewportWidth() => getParent() is javax.swing.JViewport vp && vp.getWidth() > getPreferredSize().width;
        public virtual bool getScrollableTracksViewportHeight() => getParent() is javax.swing.JViewport vp && vp.getHeight() > getPreferredSize().height;
        /// <summary>
        /// Prints nothing and returns false; Swing's print() shows a print dialog and prints the
        /// text.
        /// </summary>
        public virtual bool print() => false;

        public partial class KeyBinding : java.lang.Object
        {
            public javax.swing.KeyStroke key;
            public string actionName;
            public KeyBinding(javax.swing.KeyStroke key, string actionName) { this.key = key; this.actionName = actionName; }
        }

        private sealed class CaretForwarder : javax.swing.@event.CaretEvent, javax.swing.@event.ChangeListener
        {
            private readonly JTextComponent c;
            private int dot, mark;
            public CaretForwarder(JTextComponent c) : base(c) { this.c = c; }
            public void stateChanged(javax.swing.@event.ChangeEvent e)
            {
                Caret caret = c.getCaret();
                dot = caret.getDot(); mark = caret.getMark();
                c.fireCaretUpdate(this);
            }
            public override int getDot() => dot;
            public override int getMark() => mark;
            public override string toString() => "dot=" + dot + ",mark=" + mark;
        }
    }
}
