/*
 * Shows a modal dialog where the source text of another text component can be viewed and edited as
 * plain text, then written back to that component on Apply or OK. The constructor wires the
 * toolbar, text pane, undo handling, key bindings and buttons. The caller then calls setEditor to
 * pick the target component and choose edit or read-only mode, setSourceCode to load the text and
 * reset the undo history and Apply state, and showDialog to display it. Nested listeners reach the
 * dialog's private state through static accessor methods. The enabled Apply button marks unapplied
 * edits, and hiding the dialog clears the pane, so text must be loaded again before each showing.
 */
namespace cytanor.editor {
    using javax.swing.undo;
    
    
    /// <summary>
    /// Simple dialog for editing the source code
    /// </summary>
    [System.Serializable()]
    public class SourceCodeDialog : javax.swing.JDialog {
        
        private const long serialVersionUID = 1L;
        
        /// <summary>
        /// Editing pane, a SourceTextPane, so its width tracking follows the wordwrap flag; its
        /// document feeds both ApplyEnabler and the undo manager.
        /// </summary>
        private javax.swing.JTextPane textpane;
        
        /// <summary>
        /// Owner window passed to the constructor, kept only so showDialog can position the dialog
        /// relative to it.
        /// </summary>
        private java.awt.Window window;
        
        /// <summary>
        /// Shared wrap flag: written by WordwrapAction from the checkbox and read by SourceTextPane
        /// whenever Swing asks whether the pane should track the viewport width.
        /// </summary>
        private bool wordwrap;
        
        private javax.swing.JCheckBox cbWrap;
        
        private javax.swing.JScrollPane scrollPane;
        
        /// <summary>
        /// Target component that applied text is written into; null until setEditor is called, and
        /// while null nothing is ever copied back.
        /// </summary>
        private javax.swing.text.JTextComponent textcomponent;
        
        private javax.swing.JButton btApply;
        
        private javax.swing.JButton btOK;
        
        private javax.swing.JButton btCancel;
        
        private javax.swing.JButton btConvert;
        
        private javax.swing.JToolBar toolbar;
        
        /// <summary>
        /// Collects insert and remove edits from the pane's document; emptied by setSourceCode so
        /// undo cannot step back past freshly loaded text.
        /// </summary>
        private UndoManager undoManager;
        
        /// <summary>
        /// One listener shared by Cancel, Apply and OK; it tells the three apart by comparing the
        /// event source with each button.
        /// </summary>
        private java.awt.@event.ActionListener okApplyAction;
        
        private const bool DEBUG_MODE = true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName()]
        public static void initializeClass() {
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static UndoManager accessUndoManager(SourceCodeDialog dialog) {
            // Static accessor that lets the nested action classes reach this private field; the
            // other access methods below follow the same pattern.
            return dialog.undoManager;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 104, 66, 113, 104, 109, 140, 108, 141, 127, 
                2, 109, 242, 74, 147, 123, 242, 76, 109, 147, 
                146, 237, 72, 109, 109, 237, 82, 237, 77, 141, 
                119, 110, 155, 109, 120, 120, 148, 109, 242, 74, 
                242, 74, 242, 72, 149, 123, 114, 175, 123, 114, 
                109, 175, 123, 114, 111, 112})]
        private void initGui() {
            // Builds the whole component tree once per dialog instance, so it must run after
            // okApplyAction and wordwrap are set, because both are read here.
            this.setTitle(HtmlEditorUtils.getTranslation("sourcecode"));
            this.setModal(true);
            javax.swing.JPanel contentPane = ((javax.swing.JPanel)(this.getContentPane()));
            contentPane.setLayout(new java.awt.BorderLayout());
            this.toolbar = new javax.swing.JToolBar();
            this.toolbar.setFloatable(false);
            // The checkbox starts in whatever state wordwrap holds at this point, which the
            // constructors set to false before calling initGui.
            this.cbWrap = new javax.swing.JCheckBox(HtmlEditorUtils.getTranslation("autowordwrap"), this.wordwrap);
            this.cbWrap.setContentAreaFilled(false);
            this.cbWrap.addActionListener(new WordwrapAction(this));
            this.toolbar.add(this.cbWrap);
            this.btConvert = new javax.swing.JButton(HtmlEditorUtils.getTranslation("convertToInline"));
            this.btConvert.addActionListener(new ConvertAction(this));
            // Hidden by default; setEditor shows it only for an editable target when the debug
            // system property is "true".
            this.btConvert.setVisible(false);
            this.toolbar.add(this.btConvert);
            contentPane.add(this.toolbar, "North");
            this.textpane = new SourceTextPane(this);
            this.textpane.setEditable(true);
            javax.swing.text.Document document = this.textpane.getDocument();
            // Fires on every insert, remove or attribute change, including programmatic setText
            // calls, so loading text also enables Apply until setSourceCode disables it again.
            document.addDocumentListener(new ApplyEnabler(this));
            this.undoManager = new SourceUndoManager(this);
            // Registered after the ApplyEnabler, and SourceUndoManager drops attribute-change
            // edits so only inserts and removes can be undone.
            document.addUndoableEditListener(this.undoManager);
            this.scrollPane = new javax.swing.JScrollPane(this.textpane);
            contentPane.add(this.scrollPane);
            // Preferred size of the text area; pack in showDialog sizes the dialog around it plus
            // the toolbar and the button row.
            this.scrollPane.setPreferredSize(new java.awt.Dimension(600, 400));
            // The default input map of the pane only applies while the pane has focus, so these
            // shortcuts work only when the caret is in the text area.
            javax.swing.InputMap actionFromKeyevent = this.textpane.getInputMap();
            actionFromKeyevent.put(javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_Z, cytanor.html.SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "undo");
            actionFromKeyevent.put(javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_Y, cytanor.html.SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "redo");
            // Escape has no modifier mask, and its action disposes the dialog rather than going
            // through the Cancel button's listener.
            actionFromKeyevent.put(javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ESCAPE, 0), "cancel");
            javax.swing.ActionMap actionMap = this.textpane.getActionMap();
            actionMap.put("undo", new UndoAction(this));
            actionMap.put("redo", new RedoAction(this));
            actionMap.put("cancel", new CancelAction(this));
            javax.swing.JPanel buttonPane = new javax.swing.JPanel(new java.awt.FlowLayout(java.awt.FlowLayout.RIGHT, 5, 5));
            this.btCancel = new javax.swing.JButton(HtmlEditorUtils.getTranslation("cancel"));
            this.btCancel.addActionListener(this.okApplyAction);
            buttonPane.add(this.btCancel);
            this.btApply = new javax.swing.JButton(HtmlEditorUtils.getTranslation("applyChanges"));
            this.btApply.addActionListener(this.okApplyAction);
            // Starts disabled because nothing has been edited yet; ApplyEnabler turns it on with
            // the first document change.
            this.btApply.setEnabled(false);
            buttonPane.add(this.btApply);
            this.btOK = new javax.swing.JButton(HtmlEditorUtils.getTranslation("ok"));
            this.btOK.addActionListener(this.okApplyAction);
            buttonPane.add(this.btOK);
            contentPane.add(buttonPane, "South");
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 109, 97, 67, 100, 147, 236, 73, 106})]
        public override void setVisible(bool b) {
            // Hiding wipes the pane, which keeps stale text from showing next time but also fires
            // ApplyEnabler, leaving Apply enabled until setSourceCode resets it.
            if (!b) {
                this.textpane.setText("");
            }
            else {
                // The focus request is queued on the event thread because a modal setVisible(true)
                // does not return until the dialog is hidden; the queued runnable runs once the
                // dialog is on screen.
                javax.swing.SwingUtilities.invokeLater(new FocusRequester(this));
            }
            base.setVisible(b);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 123, 130, 234, 30, 200, 232, 72, 237, 87, 
                104, 105})]
        public SourceCodeDialog(javax.swing.JFrame frame) : 
                base(frame) {
            // These fields must be set before initGui, which builds the checkbox from wordwrap and
            // attaches okApplyAction to the three buttons.
            this.wordwrap = false;
            this.textcomponent = null;
            this.okApplyAction = new OkApplyListener(this);
            // The three constructors differ only in the owner type given to the base dialog; each
            // stores the owner for later positioning.
            this.window = frame;
            this.initGui();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 120, 66, 234, 20, 200, 232, 72, 237, 97, 
                104, 105})]
        public SourceCodeDialog(java.awt.Frame frame) : 
                base(frame) {
            this.wordwrap = false;
            this.textcomponent = null;
            this.okApplyAction = new OkApplyListener(this);
            this.window = frame;
            this.initGui();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 118, 130, 234, 10, 200, 232, 72, 237, 107, 
                104, 105})]
        public SourceCodeDialog(javax.swing.JDialog frame) : 
                base(frame) {
            this.wordwrap = false;
            this.textcomponent = null;
            this.okApplyAction = new OkApplyListener(this);
            this.window = frame;
            this.initGui();
        }

        /// <summary>
        /// Set the corresponding editor, source code updates on it,
        /// when applied.
        /// </summary>
        /// <param name="textcomponent">the text component</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 115, 66, 104, 114, 109, 109, 141, 119, 223, 
                0, 3, 130, 131, 109, 109, 109, 141})]
        public virtual void setEditor(javax.swing.text.JTextComponent textcomponent) {
            // Edit mode requires a non-null, editable target. For example, a read-only target
            // hides Apply, Cancel and Convert and locks the pane, so only OK remains, and OK then
            // just closes the dialog.
            this.textcomponent = textcomponent;
            if (((textcomponent != null) 
                        && textcomponent.isEditable())) {
                this.btApply.setVisible(true);
                this.btCancel.setVisible(true);
                this.textpane.setEditable(true);
                // Reading a system property can throw SecurityException under a restrictive
                // security manager; the exception is swallowed, so Convert simply stays hidden.
                try {
                    if (("true" == java.lang.System.getProperty("debug"))) {
                        this.btConvert.setVisible(true);
                    }
                }
                catch (java.lang.SecurityException) {
                }
            }
            else {
                this.btApply.setVisible(false);
                this.btCancel.setVisible(false);
                this.btConvert.setVisible(false);
                this.textpane.setEditable(false);
            }
        }
        
        /// <summary>
        /// set code for editor
        /// </summary>
        /// <param name="code">Source code</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 68, 98, 109, 113, 109, 109, 110})]
        public virtual void setSourceCode(string code) {
            // The order matters: setText fires ApplyEnabler and records undoable inserts, so
            // disabling Apply and discarding edits has to come after it, or the freshly loaded
            // text would look modified and be undoable.
            this.textpane.setText(code);
            this.textpane.setContentType("text/plain");
            // Moves the caret to the start so a long document opens scrolled to its top instead of
            // its end.
            this.textpane.setCaretPosition(0);
            this.btApply.setEnabled(false);
            this.undoManager.discardAllEdits();
        }
        
        /// <summary>
        /// shows dialog
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 65, 98, 103, 109, 108, 106})]
        public virtual void showDialog() {
            // Pack is redone on every showing so the dialog fits the current preferred sizes, and
            // it is placed over the owner window.
            base.pack();
            base.setLocationRelativeTo(this.window);
            this.textpane.updateUI();
            // For this modal dialog this call blocks until OK, Cancel or another path hides it;
            // the overridden setVisible also queues the focus request.
            this.setVisible(true);
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.text.JTextComponent accessTextComponent(SourceCodeDialog dialog) {
            return dialog.textcomponent;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JButton accessApplyButton(SourceCodeDialog dialog) {
            return dialog.btApply;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JButton accessCancelButton(SourceCodeDialog dialog) {
            return dialog.btCancel;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JTextPane accessTextPane(SourceCodeDialog dialog) {
            return dialog.textpane;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JButton accessOkButton(SourceCodeDialog dialog) {
            return dialog.btOK;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 133, 129, 67})]
        internal static bool accessSetWordwrap(SourceCodeDialog dialog, bool value) {
            dialog.wordwrap = value;
            // Returns the value it stored, so it can be used as an expression as well as a setter.
            return value;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JCheckBox accessWrapCheckBox(SourceCodeDialog dialog) {
            return dialog.cbWrap;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static javax.swing.JScrollPane accessScrollPane(SourceCodeDialog dialog) {
            return dialog.scrollPane;
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        [IKVM.Attributes.LineNumberTable(38)]
        internal static bool accessWordwrap(SourceCodeDialog dialog) {
            return dialog.wordwrap;
        }
        
        [IKVM.Attributes.HideFromJava()]
        static SourceCodeDialog() {
            // Runs the base dialog class's static initialisation before this class is used.
            javax.swing.JDialog.__clinit__();
        }
        
        [IKVM.Attributes.HideFromJava()]
        protected SourceCodeDialog(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Action for redo only
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class RedoAction : javax.swing.AbstractAction {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(255)]
            internal RedoAction(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// Invoked when an action occurs. Perform a redo if
            /// undoManager can redo
            /// </summary>
            /// <param name="e">ActionEvent object</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 77, 66, 115, 147})]
            public override void actionPerformed(java.awt.@event.ActionEvent e) {
                // The canRedo check avoids the exception UndoManager throws when there is nothing
                // to redo, so the shortcut is a no-op in that case.
                if (SourceCodeDialog.accessUndoManager(this.dialog).canRedo()) {
                    SourceCodeDialog.accessUndoManager(this.dialog).redo();
                }
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected RedoAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// Action for undo only
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class UndoAction : javax.swing.AbstractAction {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(245)]
            internal UndoAction(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// Invoked when an action occurs. Perform an undo if
            /// undoManager can undo
            /// </summary>
            /// <param name="e">ActionEvent object</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 80, 130, 115, 147})]
            public override void actionPerformed(java.awt.@event.ActionEvent e) {
                // Same guard as redo: with an empty history or right after setSourceCode discarded
                // all edits, the undo shortcut does nothing.
                if (SourceCodeDialog.accessUndoManager(this.dialog).canUndo()) {
                    SourceCodeDialog.accessUndoManager(this.dialog).undo();
                }
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected UndoAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// Document Listener for the {@link JTextPane}
        /// to enable the apply button, when the pane is modified
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        [IKVM.Attributes.Implements(new string[] {
                "javax.swing.event.DocumentListener"})]
        internal class ApplyEnabler : java.lang.Object, javax.swing.@event.DocumentListener {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(202)]
            internal ApplyEnabler(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// enable butten on remove update event
            /// </summary>
            /// <param name="e">document event</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 91, 130, 116})]
            public virtual void removeUpdate(javax.swing.@event.DocumentEvent e) {
                // Any removal, including the text being cleared when the dialog is hidden, marks
                // the pane as changed.
                SourceCodeDialog.accessApplyButton(this.dialog).setEnabled(true);
            }

            /// <summary>
            /// enable butten on insert update event
            /// </summary>
            /// <param name="e">document event</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 90, 162, 116})]
            public virtual void insertUpdate(javax.swing.@event.DocumentEvent e) {
                // Inserts from typing, pasting, undo, redo or setText all enable Apply alike; the
                // listener cannot tell user edits from programmatic ones.
                SourceCodeDialog.accessApplyButton(this.dialog).setEnabled(true);
            }

            /// <summary>
            /// enable butten on change update event
            /// </summary>
            /// <param name="e">document event</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 88, 66, 116})]
            public virtual void changedUpdate(javax.swing.@event.DocumentEvent e) {
                // Attribute changes also enable Apply, even though SourceUndoManager keeps them
                // out of the undo history.
                SourceCodeDialog.accessApplyButton(this.dialog).setEnabled(true);
            }
        }
        
        /// <summary>
        /// AbstractAction for Esc key to dispose window
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class CancelAction : javax.swing.AbstractAction {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(265)]
            internal CancelAction(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// Invoked when an action occurs. Dispose the dialog.
            /// </summary>
            /// <param name="e">ActionEvent object</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 75, 130, 110})]
            public override void actionPerformed(java.awt.@event.ActionEvent e) {
                // Dispose releases the window without passing through OkApplyListener, so nothing
                // is applied to the target on Escape.
                this.dialog.dispose();
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected CancelAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// Converts document to inline CSS
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class ConvertAction : javax.swing.AbstractAction {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(175)]
            internal ConvertAction(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 97, 66, 110, 114, 119, 148})]
            public override void actionPerformed(java.awt.@event.ActionEvent e) {
                // Conversion only runs when a target component is set; the converted text replaces
                // the pane content but reaches the target only on a later Apply or OK.
                if ((SourceCodeDialog.accessTextComponent(this.dialog) != null)) {
                    string orginalText = this.dialog.textpane.getText();
                    // The whole pane text is converted in one call, and the replacement is
                    // recorded by the undo manager, so it can be undone.
                    string editedText = HtmlConverter.html2inlinedHtml(orginalText);
                    this.dialog.textpane.setText(editedText);
                    // Apply is enabled explicitly here, even though the setText call above already
                    // fires the document listener.
                    SourceCodeDialog.accessApplyButton(this.dialog).setEnabled(true);
                }
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected ConvertAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// custom Runnable to pass the focus to the SourceCodeDialog
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "setVisible", "(Z)V")]
        internal class FocusRequester : java.lang.Object, java.lang.Runnable {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(136)]
            internal FocusRequester(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// pass focus to textpane
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 107, 66, 115})]
            public virtual void run() {
                // Focus goes to the text pane so typing and the pane-bound shortcuts work as soon
                // as the dialog appears.
                this.dialog.textpane.requestFocus();
            }
        }
        
        /// <summary>
        /// Change text pane for wordwrap and re arrange dialog layout
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class WordwrapAction : javax.swing.AbstractAction {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(162)]
            internal WordwrapAction(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 101, 162, 125, 113, 115})]
            public override void actionPerformed(java.awt.@event.ActionEvent e) {
                // Copies the checkbox state into the shared flag first, so that the layout pass
                // and the UI refresh that follow read the new value.
                SourceCodeDialog.accessSetWordwrap(this.dialog, SourceCodeDialog.accessWrapCheckBox(this.dialog).isSelected());
                // Laying out the scroll pane again and refreshing the pane's UI make Swing ask
                // getScrollableTracksViewportWidth again, so wrapping switches at once without
                // retyping.
                SourceCodeDialog.accessScrollPane(this.dialog).doLayout();
                SourceCodeDialog.accessTextPane(this.dialog).updateUI();
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected WordwrapAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }

        /// <summary>
        /// Action listener for the {@link JButton}.
        /// This performs the apply changes behavior
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, null, null)]
        [IKVM.Attributes.Implements(new string[] {
                "java.awt.event.ActionListener"})]
        internal class OkApplyListener : java.lang.Object, java.awt.@event.ActionListener {
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(56)]
            internal OkApplyListener(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 127, 66, 127, 38, 114, 114, 146, 127, 8, 
                    143})]
            public virtual void actionPerformed(java.awt.@event.ActionEvent e) {
                // Text is written back only when there is a target, Apply is enabled (unapplied
                // edits exist) and visible (edit mode), and the click did not come from Cancel.
                // For example, OK after typing copies the text, while OK with no edits copies
                // nothing.
                if ((((SourceCodeDialog.accessTextComponent(this.dialog) != null) 
                            && SourceCodeDialog.accessApplyButton(this.dialog).isEnabled()) 
                            && (SourceCodeDialog.accessApplyButton(this.dialog).isVisible() 
                            && (e.getSource() != SourceCodeDialog.accessCancelButton(this.dialog))))) {
                    string text = this.dialog.textpane.getText();
                    // The whole target text is replaced with the pane content; disabling Apply
                    // afterwards marks the two as in sync, so a second Apply click does nothing.
                    SourceCodeDialog.accessTextComponent(this.dialog).setText(text);
                    SourceCodeDialog.accessApplyButton(this.dialog).setEnabled(false);
                }
                // Apply leaves the dialog open for more editing; only OK and Cancel hide it, which
                // also clears the pane through the overridden setVisible.
                if (((e.getSource() == SourceCodeDialog.accessOkButton(this.dialog)) 
                            || (e.getSource() == SourceCodeDialog.accessCancelButton(this.dialog)))) {
                    this.dialog.setVisible(false);
                }
            }
        }
        
        /// <summary>
        /// custom TextPane for showing line number for SourceEditor
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class SourceTextPane : LineNumTextPane {
            
            private const long serialVersionUID = 9134047444951675867L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName()]
            public static void initializeClass() {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(192)]
            internal SourceTextPane(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// retrieving the flag if the wordwrap should be enabled
            /// </summary>
            /// <returns>true, if wordwrap shold be activated</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(197)]
            public override bool getScrollableTracksViewportWidth() {
                // Returning true makes the pane as wide as the viewport so long lines wrap; false
                // lets the pane grow past it so the scroll pane shows a horizontal scrollbar.
                return SourceCodeDialog.accessWordwrap(this.dialog);
            }
            
            [IKVM.Attributes.HideFromJava()]
            static SourceTextPane() {
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected SourceTextPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// custom undomanager
        /// </summary>
        [System.Serializable()]
        [System.Runtime.CompilerServices.SpecialName()]
        [IKVM.Attributes.EnclosingMethod(null, "initGui", "()V")]
        internal class SourceUndoManager : javax.swing.undo.UndoManager {
            
            private const long serialVersionUID = 1L;
            
            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
            internal SourceCodeDialog dialog;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(220)]
            internal SourceUndoManager(SourceCodeDialog dialog) {
                this.dialog = dialog;
            }

            /// <summary>
            /// check for formatting edits to be ignored for undo
            /// </summary>
            /// <param name="anEdit">the edit</param>
            /// <returns>true if added</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 86, 66, 105, 104, 110, 163})]
            public override bool addEdit(javax.swing.undo.UndoableEdit anEdit) {
                // Only document events are inspected; any other kind of edit is passed straight to
                // the base manager.
                if ((anEdit is javax.swing.text.AbstractDocument.DefaultDocumentEvent)) {
                    javax.swing.text.AbstractDocument.DefaultDocumentEvent anEventEvent = ((javax.swing.text.AbstractDocument.DefaultDocumentEvent)(anEdit));
                    // Attribute-change events are refused with false so undo steps cover only text
                    // inserts and removals, not formatting updates made while the text is shown.
                    if ((anEventEvent.getType() == javax.swing.@event.DocumentEvent.EventType.CHANGE)) {
                        return false;
                    }
                }
                return base.addEdit(anEdit);
            }
            
            [IKVM.Attributes.HideFromJava()]
            protected SourceUndoManager(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
            }
        }
    }
}
