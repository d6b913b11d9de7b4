// Stand-in for javax.swing.text editor kits and text actions: EditorKit, DefaultEditorKit (plain text read/write and editing actions), StyledEditorKit, TextAction.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public abstract partial class EditorKit : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public EditorKit() { }
        protected EditorKit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public override object clone() => MemberwiseClone();
        public virtual void install(javax.swing.JEditorPane c) { }
        public virtual void deinstall(javax.swing.JEditorPane c) { }
        public abstract string getContentType();
        public abstract ViewFactory getViewFactory();
        public abstract javax.swing.Action[] getActions();
        public abstract Caret createCaret();
        public abstract Document createDefaultDocument();
        public abstract void read(java.io.InputStream @in, Document doc, int pos);
        public abstract void write(java.io.OutputStream @out, Document doc, int pos, int len);
        public abstract void read(java.io.Reader @in, Document doc, int pos);
        public abstract void write(java.io.Writer @out, Document doc, int pos, int len);
    }

    public abstract partial class TextAction : javax.swing.AbstractAction
    {
        public TextAction(string name) : base(name) { }
        protected TextAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected virtual JTextComponent getTextComponent(java.awt.@event.ActionEvent e)
        {
            if (e?.getSource() is JTextComponent tc) return tc;
            return getFocusedComponent();
        }
        /// <summary>
        /// Keeps the order in which each name first appears and lets a later action with the same
        /// name replace the earlier one; Swing's version also replaces by name but returns the
        /// actions in its hashtable's iteration order.
        /// </summary>
        public static javax.swing.Action[] augmentList(javax.swing.Action[] list1, javax.swing.Action[] list2)
        {
            var h = new Dictionary<string, javax.swing.Action>();
            var order = new List<string>();
            foreach (var a in list1) { string value = (string)a.getValue(javax.swing.Action.NAME) ?? ""; if (!h.ContainsKey(value)) order.Add(value); h[value] = a; }
            foreach (var a in list2) { string value = (string)a.getValue(javax.swing.Action.NAME) ?? ""; if (!h.ContainsKey(value)) order.Add(value); h[value] = a; }
            var actions = new javax.swing.Action[order.Count];
            for (int i = 0; i < order.Count; i++) actions[i] = h[order[i]];
            return actions;
        }
        /// <summary>
        /// Returns whatever is stored in the static field focused, whereas Swing returns the text
        /// component that most recently held keyboard focus.
        /// </summary>
        protected JTextComponent getFocusedComponent() => focused;
        internal static JTextComponent focused;
    }

    public partial class DefaultEditorKit : EditorKit
    {
        public const string EndOfLineStringProperty = "__EndOfLine__";
        public const string insertContentAction = "insert-content", insertBreakAction = "insert-break", insertTabAction = "insert-tab",
            deletePrevCharAction = "delete-previous", deleteNextCharAction = "delete-next", deleteNextWordAction = "delete-next-word",
            deletePrevWordAction = "delete-previous-word", readOnlyAction = "set-read-only", writableAction = "set-writable",
            cutAction = "cut-to-clipboard", copyAction = "copy-to-clipboard", pasteAction = "paste-from-clipboard", beepAction = "beep",
            pageUpAction = "page-up", pageDownAction = "page-down", forwardAction = "caret-forward", backwardAction = "caret-backward",
            selectionForwardAction = "selection-forward", selectionBackwardAction = "selection-backward", upAction = "caret-up", downAction = "caret-down",
            selectionUpAction = "selection-up", selectionDownAction = "selection-down", beginWordAction = "caret-begin-word", endWordAction = "caret-end-word",
            beginLineAction = "caret-begin-line", endLineAction = "caret-end-line", beginParagraphAction = "caret-begin-paragraph",
            endParagraphAction = "caret-end-paragraph", beginAction = "caret-begin", endAction = "caret-end", selectionBeginAction = "selection-begin",
            selectionEndAction = "selection-end", selectWordAction = "select-word", selectLineAction = "select-line",
            selectParagraphAction = "select-paragraph", selectAllAction = "select-all", defaultKeyTypedAction = "default-typed",
            nextWordAction = "caret-next-word", previousWordAction = "caret-previous-word", selectionBeginLineAction = "selection-begin-line",
            selectionEndLineAction = "selection-end-line";

        private static javax.swing.Action[] defaultActions;

        public override string getContentType() => "text/plain";
        public DefaultEditorKit() { }
        protected DefaultEditorKit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override ViewFactory getViewFactory() => null;
        /// <summary>
        /// Builds a single shared table of nineteen actions and hands out a copy each time. Swing's
        /// DefaultEditorKit has many more, such as page-up, caret-up, the word and line moves and
        /// the delete-word actions; those names have constants here but no action behind them.
        /// </summary>
        public override javax.swing.Action[] getActions() => (javax.swing.Action[])(defaultActions ??= new javax.swing.Action[]
        {
            new InsertContentAction(), new DeletePrevCharAction(), new DeleteNextCharAction(), new ReadOnlyAction(), new WritableAction(),
            new CutAction(), new CopyAction(), new PasteAction(), new InsertBreakAction(), new BeepAction(), new DefaultKeyTypedAction(),
            new InsertTabAction(), new SelectAllAction(), new CaretMoveAction(beginAction, false, 0), new CaretMoveAction(endAction, false, 1),
            new CaretMoveAction(forwardAction, false, 2), new CaretMoveAction(backwardAction, false, 3),
            new CaretMoveAction(selectionForwardAction, true, 2), new CaretMoveAction(selectionBackwardAction, true, 3)
        }).Clone();
        public override Caret createCaret() => null;
        public override Document createDefaultDocument() => new PlainDocument();

        public override void read(java.io.InputStream @in, Document doc, int pos) => read(new java.io.InputStreamReader(@in), doc, pos);
        public override void write(java.io.OutputStream @out, Document doc, int pos, int len)
        {
            var osw = new java.io.OutputStreamWriter(@out);
            write(osw, doc, pos, len);
            osw.flush();
        }
        public virtual MutableAttributeSet getInputAttributes() => null;
        public override void read(java.io.Reader @in, Document doc, int pos)
        {
            var sb = new global::System.Text.StringBuilder();
            char[] buff = new char[4096];
            int nch;
            while ((nch = @in.read(buff, 0, buff.Length)) != -1) sb.Append(buff, 0, nch);
            string text = sb.ToString();
            string eol = text.Contains("\r\n") ? "\r\n" : text.Contains("\r") ? "\r" : text.Contains("\n") ? "\n" : null;
            text = text.Replace("\r\n", "\n").Replace('\r', '\n');
            if (eol != null) doc.putProperty(EndOfLineStringProperty, eol);
            doc.insertString(pos, text, getInputAttributes());
        }
        public override void write(java.io.Writer @out, Document doc, int pos, int len)
        {
            if (pos < 0 || pos + len > doc.getLength()) throw new BadLocationException("DefaultEditorKit.write", pos);
            string text = doc.getText(pos, len);
            object eolObj = doc.getProperty(EndOfLineStringProperty);
            string endOfLineProperty = eolObj as string ?? global::System.Environment.NewLine;
            if (endOfLineProperty != "\n") text = text.Replace("\n", endOfLineProperty);
            @out.write(text);
            @out.flush();
        }

        public partial class DefaultKeyTypedAction : TextAction
        {
            public DefaultKeyTypedAction() : base(defaultKeyTypedAction) { }
            /// <summary>
            /// Inserts the command text whenever its first character is at least 0x20 and is not
            /// 0x7F. Unlike Swing, it does not check the event's modifier mask, so a keystroke made
            /// with Ctrl or Alt can still insert text.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target != null && e != null && target.isEditable() && target.isEnabled())
                {
                    string content = e.getActionCommand();
                    if (content != null && content.Length > 0 && content[0] >= 0x20 && content[0] != 0x7F) target.replaceSelection(content);
                }
            }
        }

        public partial class InsertContentAction : TextAction
        {
            public InsertContentAction() : base(insertContentAction) { }
            /// <summary>
            /// When the action command is null this stub does nothing, whereas Swing gives the
            /// look-and-feel's error feedback to the target.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target != null && e != null && target.isEditable() && target.isEnabled() && e.getActionCommand() is string content) target.replaceSelection(content);
            }
        }

        public partial class InsertBreakAction : TextAction
        {
            public InsertBreakAction() : base(insertBreakAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target != null && target.isEditable() && target.isEnabled()) target.replaceSelection("\n");
            }
        }

        public partial class InsertTabAction : TextAction
        {
            public InsertTabAction() : base(insertTabAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target != null && target.isEditable() && target.isEnabled()) target.replaceSelection("\t");
            }
        }

        /// <summary>
        /// Deletes the selection, or else exactly one char before the caret. Unlike Swing, which
        /// removes two chars when they form a surrogate pair, this can split a pair; it also gives
        /// no error feedback when there is nothing to delete.
        /// </summary>
        internal sealed class DeletePrevCharAction : TextAction
        {
            public DeletePrevCharAction() : base(deletePrevCharAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target == null || !target.isEditable()) return;
                Document doc = target.getDocument();
                Caret caret = target.getCaret();
                int dot = caret.getDot(), mark = caret.getMark();
                if (dot != mark) doc.remove(global::System.Math.Min(dot, mark), global::System.Math.Abs(dot - mark));
                else if (dot > 0) doc.remove(dot - 1, 1);
            }
        }

        /// <summary>
        /// Deletes the selection, or else exactly one char after the caret. Swing removes both
        /// halves of a surrogate pair that starts at the caret, but this stub always takes one
        /// char.
        /// </summary>
        internal sealed class DeleteNextCharAction : TextAction
        {
            public DeleteNextCharAction() : base(deleteNextCharAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target == null || !target.isEditable()) return;
                Document doc = target.getDocument();
                Caret caret = target.getCaret();
                int dot = caret.getDot(), mark = caret.getMark();
                if (dot != mark) doc.remove(global::System.Math.Min(dot, mark), global::System.Math.Abs(dot - mark));
                else if (dot < doc.getLength()) doc.remove(dot, 1);
            }
        }

        internal sealed class ReadOnlyAction : TextAction
        {
            public ReadOnlyAction() : base(readOnlyAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.setEditable(false);
        }

        internal sealed class WritableAction : TextAction
        {
            public WritableAction() : base(writableAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.setEditable(true);
        }

        public partial class CutAction : TextAction
        {
            public CutAction() : base(cutAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.cut();
        }

        public partial class CopyAction : TextAction
        {
            public CopyAction() : base(copyAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.copy();
        }

        public partial class PasteAction : TextAction
        {
            public PasteAction() : base(pasteAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.paste();
        }

        public partial class BeepAction : TextAction
        {
            public BeepAction() : base(beepAction) { }
            /// <summary>
            /// The empty body makes no sound here, unlike Swing, which beeps through the
            /// look-and-feel's error feedback.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e) { }
        }

        internal sealed class SelectAllAction : TextAction
        {
            public SelectAllAction() : base(selectAllAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e) => getTextComponent(e)?.selectAll();
        }

        /// <summary>
        /// Moves by raw character offsets instead of asking the UI for the next visual position, as
        /// Swing's caret actions do. Kind 0 goes to 0, kind 1 goes to the document length, kind 2
        /// goes one forward capped at the length, and any other kind goes one back floored at 0.
        /// For example, with dot 5 and length 5, kind 2 stays at 5; with select set, the mark stays
        /// put and the selection grows.
        /// </summary>
        internal sealed class CaretMoveAction : TextAction
        {
            private readonly bool select;
            private readonly int kind;
            public CaretMoveAction(string name, bool select, int kind) : base(name) { this.select = select; this.kind = kind; }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                JTextComponent target = getTextComponent(e);
                if (target == null) return;
                int len = target.getDocument().getLength(), dot = target.getCaretPosition();
                int next = kind switch { 0 => 0, 1 => len, 2 => global::System.Math.Min(len, dot + 1), _ => global::System.Math.Max(0, dot - 1) };
                if (select) target.moveCaretPosition(next); else target.setCaretPosition(next);
            }
        }
    }

    public partial class StyledEditorKit : DefaultEditorKit
    {
        private static readonly ViewFactory defaultFactory = new StyledViewFactory();
        private static javax.swing.Action[] defaultActions;
        private Element currentRun, currentParagraph;
        private MutableAttributeSet inputAttributes;
        private javax.swing.JEditorPane editor;
        private AttributeTracker inputAttributeUpdater;

        public StyledEditorKit()
        {
            createInputAttributeUpdated();
            createInputAttributes();
        }
        protected StyledEditorKit(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { createInputAttributeUpdated(); createInputAttributes(); }
        public override MutableAttributeSet getInputAttributes() => inputAttributes;
        public virtual Element getCharacterAttributeRun() => currentRun;
        public override javax.swing.Action[] getActions() => TextAction.augmentList(base.getActions(), defaultActions ??= new javax.swing.Action[]
        {
            new FontFamilyAction("font-family-SansSerif", "SansSerif"), new FontFamilyAction("font-family-Monospaced", "Monospaced"),
            new FontFamilyAction("font-family-Serif", "Serif"), new FontSizeAction("font-size-8", 8), new FontSizeAction("font-size-10", 10),
            new FontSizeAction("font-size-12", 12), new FontSizeAction("font-size-14", 14), new FontSizeAction("font-size-16", 16),
            new FontSizeAction("font-size-18", 18), new FontSizeAction("font-size-24", 24), new FontSizeAction("font-size-36", 36),
            new FontSizeAction("font-size-48", 48), new AlignmentAction("left-justify", StyleConstants.ALIGN_LEFT),
            new AlignmentAction("center-justify", StyleConstants.ALIGN_CENTER), new AlignmentAction("right-justify", StyleConstants.ALIGN_RIGHT),
            new BoldAction(), new ItalicAction(), new StyledInsertBreakAction(), new UnderlineAction()
        });
        public override Document createDefaultDocument() => new DefaultStyledDocument();
        public override void install(javax.swing.JEditorPane c)
        {
            c.addCaretListener(inputAttributeUpdater);
            c.addPropertyChangeListener(inputAttributeUpdater);
            Caret caret = c.getCaret();
            if (caret != null) inputAttributeUpdater.updateInputAttributes(caret.getDot(), caret.getMark(), c);
            editor = c;
        }
        public override void deinstall(javax.swing.JEditorPane c)
        {
            c.removeCaretListener(inputAttributeUpdater);
            c.removePropertyChangeListener(inputAttributeUpdater);
            currentRun = null;
            currentParagraph = null;
            editor = null;
        }
        public override ViewFactory getViewFactory() => defaultFactory;
        public override object clone()
        {
            var o = (StyledEditorKit)base.clone();
            o.currentRun = o.currentParagraph = null;
            o.createInputAttributeUpdated();
            o.createInputAttributes();
            return o;
        }
        private void createInputAttributes()
        {
            inputAttributes = new InputAttributeSet();
        }
        private void createInputAttributeUpdated() => inputAttributeUpdater = new AttributeTracker(this);

        protected virtual void createInputAttributes(Element element, MutableAttributeSet set)
        {
            if (element.getAttributes().getAttributeCount() > 0 || element.getEndOffset() - element.getStartOffset() > 1 || element.getEndOffset() < element.getDocument().getLength())
            {
                set.removeAttributes(set);
                set.addAttributes(element.getAttributes());
                set.removeAttribute(StyleConstants.ComponentAttribute);
                set.removeAttribute(StyleConstants.IconAttribute);
                set.removeAttribute(AbstractDocument.ElementNameAttribute);
                set.removeAttribute(StyleConstants.ComposedTextAttribute);
            }
        }

        private sealed class InputAttributeSet : SimpleAttributeSet { }

        private sealed class AttributeTracker : java.lang.Object, javax.swing.@event.CaretListener, java.beans.PropertyChangeListener
        {
            private readonly StyledEditorKit kit;
            public AttributeTracker(StyledEditorKit kit) { this.kit = kit; }
            internal void updateInputAttributes(int dot, int mark, JTextComponent c)
            {
                Document aDoc = c.getDocument();
                if (!(aDoc is StyledDocument doc)) return;
                int start = global::System.Math.Min(dot, mark);
                Element run;
                Element paragraph = doc.getParagraphElement(start);
                if (paragraph.getStartOffset() == start || dot != mark) run = doc.getCharacterElement(start);
                else run = doc.getCharacterElement(global::System.Math.Max(start - 1, 0));
                if (run != kit.currentRun)
                {
                    kit.currentRun = run;
                    kit.createInputAttributes(kit.currentRun, kit.getInputAttributes());
                }
            }
            public void propertyChange(java.beans.PropertyChangeEvent evt)
            {
                object newValue = evt.getNewValue(), source = evt.getSource();
                if (source is JTextComponent tc && newValue is StyledDocument && evt.getPropertyName() == "document") updateInputAttributes(0, 0, tc);
            }
            public void caretUpdate(javax.swing.@event.CaretEvent e) => updateInputAttributes(e.getDot(), e.getMark(), (JTextComponent)e.getSource());
        }

        private sealed class StyledViewFactory : java.lang.Object, ViewFactory
        {
            public View create(Element elem)
            {
                string kind = elem.getName();
                if (kind != null)
                {
                    if (kind == AbstractDocument.ContentElementName) return new LabelView(elem);
                    if (kind == AbstractDocument.ParagraphElementName) return new ParagraphView(elem);
                    if (kind == AbstractDocument.SectionElementName) return new BoxView(elem, View.Y_AXIS);
                    if (kind == StyleConstants.ComponentElementName) return new ComponentView(elem);
                    if (kind == StyleConstants.IconElementName) return new IconView(elem);
                }
                return new LabelView(elem);
            }
        }

        public abstract partial class StyledTextAction : TextAction
        {
            public StyledTextAction(string nm) : base(nm) { }
            protected StyledTextAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
            protected javax.swing.JEditorPane getEditor(java.awt.@event.ActionEvent e) => getTextComponent(e) as javax.swing.JEditorPane;
            protected StyledDocument getStyledDocument(javax.swing.JEditorPane e) => e.getDocument() as StyledDocument ?? throw new java.lang.IllegalArgumentException("document must be StyledDocument");
            protected StyledEditorKit getStyledEditorKit(javax.swing.JEditorPane e) => e.getEditorKit() as StyledEditorKit ?? throw new java.lang.IllegalArgumentException("EditorKit must be StyledEditorKit");
            protected void setCharacterAttributes(javax.swing.JEditorPane editor, AttributeSet attr, bool replace)
            {
                int p0 = editor.getSelectionStart(), p1 = editor.getSelectionEnd();
                if (p0 != p1) getStyledDocument(editor).setCharacterAttributes(p0, p1 - p0, attr, replace);
                StyledEditorKit k = getStyledEditorKit(editor);
                MutableAttributeSet inputAttributes = k.getInputAttributes();
                if (replace) inputAttributes.removeAttributes(inputAttributes);
                inputAttributes.addAttributes(attr);
            }
            protected void setParagraphAttributes(javax.swing.JEditorPane editor, AttributeSet attr, bool replace)
            {
                int p0 = editor.getSelectionStart(), p1 = editor.getSelectionEnd();
                getStyledDocument(editor).setParagraphAttributes(p0, p1 - p0, attr, replace);
            }
        }

        public partial class FontFamilyAction : StyledTextAction
        {
            private readonly string family;
            public FontFamilyAction(string nm, string family) : base(nm) { this.family = family; }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                string f = e != null && e.getSource() == editor && e.getActionCommand() != null ? e.getActionCommand() : family;
                if (f == null) return;
                var attr = new SimpleAttributeSet();
                StyleConstants.setFontFamily(attr, f);
                setCharacterAttributes(editor, attr, false);
            }
        }

        public partial class FontSizeAction : StyledTextAction
        {
            private readonly int size;
            public FontSizeAction(string nm, int size) : base(nm) { this.size = size; }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                int s = size;
                if (e != null && e.getSource() == editor && int.TryParse(e.getActionCommand(), out int parsed)) s = parsed;
                if (s == 0) return;
                var attr = new SimpleAttributeSet();
                StyleConstants.setFontSize(attr, s);
                setCharacterAttributes(editor, attr, false);
            }
        }

        public partial class ForegroundAction : StyledTextAction
        {
            private readonly java.awt.Color fg;
            public ForegroundAction(string nm, java.awt.Color fg) : base(nm) { this.fg = fg; }
            /// <summary>
            /// Always uses the colour given to the constructor. Swing instead tries to decode the
            /// action command as a colour when the event comes from the editor itself, and this
            /// stub skips that step.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null || fg == null) return;
                var attr = new SimpleAttributeSet();
                StyleConstants.setForeground(attr, fg);
                setCharacterAttributes(editor, attr, false);
            }
        }

        public partial class AlignmentAction : StyledTextAction
        {
            private readonly int a;
            public AlignmentAction(string nm, int a) : base(nm) { this.a = a; }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                int alignment = a;
                if (e != null && e.getSource() == editor && int.TryParse(e.getActionCommand(), out int parsed)) alignment = parsed;
                var attr = new SimpleAttributeSet();
                StyleConstants.setAlignment(attr, alignment);
                setParagraphAttributes(editor, attr, false);
            }
        }

        public partial class BoldAction : StyledTextAction
        {
            public BoldAction() : base("font-bold") { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                StyledEditorKit kit = getStyledEditorKit(editor);
                var sas = new SimpleAttributeSet();
                StyleConstants.setBold(sas, !StyleConstants.isBold(kit.getInputAttributes()));
                setCharacterAttributes(editor, sas, false);
            }
        }

        public partial class ItalicAction : StyledTextAction
        {
            public ItalicAction() : base("font-italic") { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                StyledEditorKit kit = getStyledEditorKit(editor);
                var sas = new SimpleAttributeSet();
                StyleConstants.setItalic(sas, !StyleConstants.isItalic(kit.getInputAttributes()));
                setCharacterAttributes(editor, sas, false);
            }
        }

        public partial class UnderlineAction : StyledTextAction
        {
            public UnderlineAction() : base("font-underline") { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane editor = getEditor(e);
                if (editor == null) return;
                StyledEditorKit kit = getStyledEditorKit(editor);
                var sas = new SimpleAttributeSet();
                StyleConstants.setUnderline(sas, !StyleConstants.isUnderline(kit.getInputAttributes()));
                setCharacterAttributes(editor, sas, false);
            }
        }

        internal sealed class StyledInsertBreakAction : StyledTextAction
        {
            public StyledInsertBreakAction() : base(insertBreakAction) { }
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                javax.swing.JEditorPane target = getEditor(e);
                if (target != null)
                {
                    if (!target.isEditable() || !target.isEnabled()) return;
                    StyledEditorKit sek = getStyledEditorKit(target);
                    SimpleAttributeSet tempSet = new SimpleAttributeSet(sek.getInputAttributes());
                    target.replaceSelection("\n");
                    MutableAttributeSet ia = sek.getInputAttributes();
                    ia.removeAttributes(ia);
                    ia.addAttributes(tempSet);
                }
                else getTextComponent(e)?.replaceSelection("\n");
            }
        }
    }
}
