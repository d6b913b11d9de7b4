namespace cytanor.html.actions.search{
    /// <summary>
    /// Search dialog attached to one JEditorPane; the Swing components are built lazily by initGui
    /// and discarded by close, while the last search text, direction and case flag survive in
    /// static fields between openings.
    /// </summary>
    public class DefaultSearchDialog : global::java.lang.Object, global::cytanor.html.actions.search.ISearchDialog, global::java.awt.@event.ActionListener{
        /// <summary>
        /// Null until initGui runs and again after close; the getters fall back to the static
        /// values whenever this is null.
        /// </summary>
        private global::javax.swing.JTextField text;
        
        private global::javax.swing.JRadioButton forward;
        
        private global::javax.swing.JRadioButton backward;
        
        private global::javax.swing.JCheckBox caseSensitive;
        
        private global::javax.swing.JButton search;
        
        private global::javax.swing.JButton closeButton;
        
        private global::javax.swing.JLabel status;
        
        /// <summary>
        /// Static, so shared by every instance: close writes it, initGui prefills the text field
        /// from it, and getSearchString returns it while the field is null. The static constructor
        /// starts it as an empty string.
        /// </summary>
        private static string lastSearch;
        
        private static bool lastCS;
        
        private static bool lastForward;
        
        /// <summary>
        /// Stays null until the first initGui centers the dialog over its owner window; close
        /// leaves it set, so later openings of the same instance reuse that point.
        /// </summary>
        private global::java.awt.Point lastPosition;
        
        /// <summary>
        /// Set through setController; fireSearchTextChanged, actionPerformed and close call it
        /// without a null check, so it must be set before the dialog is shown.
        /// </summary>
        private global::cytanor.html.actions.search.SearchControl control;
        
        /// <summary>
        /// Serves as the "GUI is built" flag: initGui returns early while it is non-null, and close
        /// resets it to null.
        /// </summary>
        private global::javax.swing.JDialog dialog;
        
        private global::javax.swing.JEditorPane editor;
        
        /// <summary>
        /// Created once in the constructor so that close can remove the same instance that initGui
        /// added.
        /// </summary>
        private global::java.beans.PropertyChangeListener listener;
        
        /// <summary>
        /// Static accessors that let the nested listener and task classes reach private members of
        /// the owning dialog.
        /// </summary>
        internal static global::javax.swing.JTextField getTextField(global::cytanor.html.actions.search.DefaultSearchDialog owner){
            return owner.text;
        }
        
        internal static void searchTextChanged(global::cytanor.html.actions.search.DefaultSearchDialog owner){
            owner.fireSearchTextChanged();
        }
        
        /// <summary>
        /// Collapses the editor selection to its start (forward) or its end (backward) before
        /// searching. For example, a forward search with selection 10..15 becomes 10..10, so the
        /// next search starts at the beginning of the current match, not after it. This path passes
        /// false to doSearch, while the Next button and Enter pass true.
        /// </summary>
        private void fireSearchTextChanged(){
            if (this.isForward()){
                this.editor.setSelectionEnd(this.editor.getSelectionStart());
            }
            else{
                this.editor.setSelectionStart(this.editor.getSelectionEnd());
            }
            this.control.doSearch(this.isForward(), false);
        }
        
        /// <summary>
        /// Returns at once if a dialog already exists, so repeated calls to requestShow keep the
        /// same components and their current values.
        /// </summary>
        private void initGui(){
            if (this.dialog != null){
                return;
            }
            // A Dialog ancestor becomes the owner of a Dialog-owned JDialog. Any other ancestor is
            // cast to Frame.
            global::java.awt.Window a = global::javax.swing.SwingUtilities.getWindowAncestor(this.editor);
            if (((object)a) is global::java.awt.Dialog){
                this.dialog = new global::javax.swing.JDialog(((global::java.awt.Dialog)a));
            }
            else{
                this.dialog = new global::javax.swing.JDialog(((global::java.awt.Frame)a));
            }
            // DISPOSE_ON_CLOSE: closing from the title bar disposes the window and fires
            // windowClosed, which DialogCloseListener turns into a call to close().
            this.dialog.setDefaultCloseOperation(2);
            global::java.awt.Container b = this.dialog.getContentPane();
            global::java.awt.GridBagLayout c = new global::java.awt.GridBagLayout();
            b.setLayout(c);
            string d = global::cytanor.editor.HtmlEditorUtils.getTranslation("search.title");
            this.dialog.setTitle(d);
            global::java.awt.Insets e = new global::java.awt.Insets(2, 2, 2, 2);
            // The field is built with the remembered text before its document listener is added,
            // so this prefill does not start a search.
            this.text = new global::javax.swing.JTextField(global::cytanor.html.actions.search.DefaultSearchDialog.lastSearch, 20);
            global::javax.swing.JLabel f = new global::javax.swing.JLabel(d + ":");
            f.setLabelFor(this.text);
            // Grid rows: 0 holds the label and the text field, 1 forward, 2 backward, 3 case
            // sensitivity, 4 the buttons, 5 the status label. On row 0, only the text field takes
            // horizontal weight and stretches.
            b.add(f, new global::java.awt.GridBagConstraints(0, 0, 1, 1, 0f, 0f, 10, 0, new global::java.awt.Insets(5, 8, 3, 2), 0, 0));
            b.add(this.text, new global::java.awt.GridBagConstraints(1, 0, 1, 1, 1f, 0f, 10, 2, new global::java.awt.Insets(5, 2, 2, 2), 0, 0));
            // Every edit to the search text reruns the search through fireSearchTextChanged, which
            // gives search-as-you-type behaviour.
            this.text.getDocument().addDocumentListener(new global::cytanor.html.actions.search.DefaultSearchDialog.SearchTextListener(this));
            // Pressing Enter in the field fires actionPerformed with the field as its source,
            // which searches in the same way as the Next button.
            this.text.addActionListener(this);
            global::javax.swing.ButtonGroup g = new global::javax.swing.ButtonGroup();
            this.forward = new global::javax.swing.JRadioButton(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.forward"));
            // Only the forward button is set from the stored direction; isForward reads only this
            // button.
            this.forward.setSelected(global::cytanor.html.actions.search.DefaultSearchDialog.lastForward);
            b.add(this.forward, new global::java.awt.GridBagConstraints(0, 1, 2, 1, 1f, 0f, 10, 2, e, 0, 0));
            g.add(this.forward);
            this.backward = new global::javax.swing.JRadioButton(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.backward"));
            b.add(this.backward, new global::java.awt.GridBagConstraints(0, 2, 2, 1, 1f, 0f, 10, 2, e, 0, 0));
            g.add(this.backward);
            this.caseSensitive = new global::javax.swing.JCheckBox(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.caseSensitive"));
            b.add(this.caseSensitive, new global::java.awt.GridBagConstraints(0, 3, 2, 1, 1f, 0f, 10, 2, e, 0, 0));
            this.caseSensitive.addActionListener(this);
            this.caseSensitive.setSelected(global::cytanor.html.actions.search.DefaultSearchDialog.lastCS);
            this.search = new global::javax.swing.JButton(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.next"));
            // Makes Enter anywhere in the dialog press the Next button.
            this.dialog.getRootPane().setDefaultButton(this.search);
            this.search.addActionListener(this);
            this.closeButton = new global::javax.swing.JButton(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.close"));
            this.closeButton.addActionListener(this);
            // Condition 2 makes it fire whenever the
            // dialog window has focus, whichever child holds it.
            this.dialog.getRootPane().registerKeyboardAction(this, global::javax.swing.KeyStroke.getKeyStroke(global::java.awt.@event.KeyEvent.VK_ESCAPE, 0), 2);
            global::javax.swing.JPanel h = new global::javax.swing.JPanel(new global::java.awt.FlowLayout(2));
            h.add(this.search);
            h.add(this.closeButton);
            // Uses the panel background as a plain Color to draw a lighter and a darker one-pixel
            // bottom line, which gives an etched separator below the buttons.
            global::java.awt.Color i = new global::java.awt.Color(h.getBackground().getRGB());
            h.setBorder(global::javax.swing.BorderFactory.createCompoundBorder(global::javax.swing.BorderFactory.createMatteBorder(0, 0, 1, 0, i.brighter()), global::javax.swing.BorderFactory.createMatteBorder(0, 0, 1, 0, i.darker())));
            b.add(h, new global::java.awt.GridBagConstraints(0, 4, 2, 1, 1f, 0f, 10, 2, new global::java.awt.Insets(0, 0, 0, 0), 0, 0));
            // Starts with a single space so the label has a text height when the dialog is packed,
            // which reserves its row.
            this.status = new global::javax.swing.JLabel(" ");
            b.add(this.status, new global::java.awt.GridBagConstraints(0, 5, 2, 1, 1f, 1f, 18, 0, e, 0, 0));
            // The packed size also becomes the minimum and preferred size, so the user cannot
            // shrink the dialog below its layout.
            this.dialog.pack();
            this.dialog.setMinimumSize(this.dialog.getSize());
            this.dialog.setPreferredSize(this.dialog.getSize());
            if (this.lastPosition == null){
                global::java.awt.Dimension j = this.dialog.getSize();
                global::java.awt.Rectangle k = a.getBounds();
                // Centers the dialog on its owner. For example, an owner at (100,100) sized
                // 800x600 and a dialog sized 300x200 give (100+400-150, 100+300-100) = (350,300).
                this.lastPosition = new global::java.awt.Point(k.x + k.width / 2 - j.width / 2, k.y + k.height / 2 - j.height / 2);
            }
            this.dialog.setLocation(this.lastPosition);
            this.dialog.addWindowListener(new global::cytanor.html.actions.search.DefaultSearchDialog.DialogCloseListener(this));
            // When the editor's document is replaced, DocumentPropertyListener refreshes the
            // search against the new content; close removes this listener.
            this.editor.addPropertyChangeListener("document", this.listener);
        }
        
        /// <summary>
        /// Does nothing before the GUI exists. Setting empty text fires the document listener, so a
        /// search runs with the cleared text.
        /// </summary>
        public virtual void clear(){
            if (this.text != null){
                this.text.setText("");
                this.status.setText("");
                this.forward.setSelected(true);
            }
        }
        
        /// <summary>
        /// Falls back to the stored direction while the GUI is absent, so the controller can query
        /// the direction while the dialog is closed.
        /// </summary>
        public virtual bool isForward(){
            return this.forward == null ? global::cytanor.html.actions.search.DefaultSearchDialog.lastForward : this.forward.isSelected();
        }
        
        /// <summary>
        /// The settings are saved into the statics before the fields are nulled. The getters read
        /// the components while they exist, so this order keeps the latest values. The dialog is
        /// only hidden here, and the nulled fields make the next requestShow rebuild everything
        /// through initGui.
        /// </summary>
        public virtual void close(){
            this.editor.removePropertyChangeListener("document", this.listener);
            global::cytanor.html.actions.search.DefaultSearchDialog.lastSearch = this.getSearchString();
            global::cytanor.html.actions.search.DefaultSearchDialog.lastForward = this.isForward();
            global::cytanor.html.actions.search.DefaultSearchDialog.lastCS = this.isCaseSensitive();
            this.control.clearHighlights();
            this.dialog.setVisible(false);
            this.dialog = null;
            this.text = null;
            this.backward = null;
            this.caseSensitive = null;
            this.closeButton = null;
            this.forward = null;
            this.search = null;
            this.status = null;
        }
        
        public virtual string getSearchString(){
            return this.text == null ? global::cytanor.html.actions.search.DefaultSearchDialog.lastSearch : this.text.getText();
        }
        
        public virtual bool isCaseSensitive(){
            return this.caseSensitive == null ? global::cytanor.html.actions.search.DefaultSearchDialog.lastCS : this.caseSensitive.isSelected();
        }
        
        /// <summary>
        /// Builds no GUI; it only stores the editor and creates the document-property listener that
        /// initGui will register.
        /// </summary>
        public DefaultSearchDialog(global::javax.swing.JEditorPane editor)
         : 
                base(){
            this.lastPosition = null;
            this.listener = new global::cytanor.html.actions.search.DefaultSearchDialog.DocumentPropertyListener(this);
            this.editor = editor;
        }
        
        public virtual int getPatternType(){
            return 1;
        }
        
        /// <summary>
        /// False both before the GUI is first built and after close.
        /// </summary>
        public virtual bool isVisible(){
            return this.dialog != null && this.dialog.isVisible();
        }
        
        /// <summary>
        /// Builds the dialog if needed, optionally clears it, and shows it. Focusing the text field
        /// is deferred with invokeLater, so it happens after the dialog is visible.
        /// </summary>
        public virtual void requestShow(bool clear){
            bool a = clear;
            this.initGui();
            if (a){
                this.clear();
            }
            this.dialog.setVisible(true);
            global::javax.swing.SwingUtilities.invokeLater(new global::cytanor.html.actions.search.DefaultSearchDialog.FocusSearchTextTask(this));
        }
        
        public virtual void setController(global::cytanor.html.actions.search.SearchControl control){
            this.control = control;
        }
        
        /// <summary>
        /// The three checks are independent ifs. The close button or the root pane (the Escape
        /// binding) closes the dialog. The case checkbox reruns doSearch with false. The Next
        /// button or Enter in the text field calls doSearch with true.
        /// </summary>
        public virtual void actionPerformed(global::java.awt.@event.ActionEvent e){
            object a = ((global::java.util.EventObject)e).getSource();
            if (a == this.closeButton || a == this.dialog.getRootPane()){
                if (this.dialog != null){
                    this.close();
                }
            }
            if (a == this.caseSensitive){
                this.control.doSearch(this.isForward(), false);
            }
            if (a == this.search || a == this.text){
                this.control.doSearch(this.isForward(), true);
            }
        }
        
        /// <summary>
        /// Ignored while the dialog is closed. An empty search text blanks the status. Otherwise
        /// the label shows the count (3 gives the translated "matches" text followed by ": 3") or
        /// the translated no-match message.
        /// </summary>
        public virtual void notifyMatches(int matches){
            if (this.text == null){
                return;
            }
            if (global::java.lang.String.instancehelper_length(this.text.getText()) == 0){
                this.status.setText("");
            }
            else{
                if (matches > 0){
                    this.status.setText(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.matches") + ": " + matches);
                }
                else{
                    this.status.setText(global::cytanor.editor.HtmlEditorUtils.getTranslation("search.noMatches"));
                }
            }
        }
        
        internal static global::javax.swing.JDialog getDialog(global::cytanor.html.actions.search.DefaultSearchDialog owner){
            return owner.dialog;
        }
        /// <summary>
        /// Initial remembered settings: an empty search, case-insensitive, forward.
        /// </summary>
        static DefaultSearchDialog(){
            global::cytanor.html.actions.search.DefaultSearchDialog.lastSearch = "";
            global::cytanor.html.actions.search.DefaultSearchDialog.lastCS = false;
            global::cytanor.html.actions.search.DefaultSearchDialog.lastForward = true;
        }
        
        /// <summary>
        /// Reacts to the editor's "document" property change by queuing a refresh on the event
        /// thread instead of running it during the property event.
        /// </summary>
        internal sealed class DocumentPropertyListener : global::java.lang.Object, global::java.beans.PropertyChangeListener{
            
            internal global::cytanor.html.actions.search.DefaultSearchDialog owner;
            
            internal DocumentPropertyListener(global::cytanor.html.actions.search.DefaultSearchDialog a){
                this.owner = a;
            }
            
            public void propertyChange(global::java.beans.PropertyChangeEvent evt){
                global::javax.swing.SwingUtilities.invokeLater(new global::cytanor.html.actions.search.DefaultSearchDialog.DocumentPropertyListener.RefreshSearchTask(this));
            }
            
            internal sealed class RefreshSearchTask : global::java.lang.Object, global::java.lang.Runnable{
                
                internal global::cytanor.html.actions.search.DefaultSearchDialog.DocumentPropertyListener listener;
                
                internal RefreshSearchTask(global::cytanor.html.actions.search.DefaultSearchDialog.DocumentPropertyListener a){
                    this.listener = a;
                }
                
                /// <summary>
                /// Focuses the search field. If the field has text, it reruns the search and
                /// selects the whole text, so typing replaces it; for example, "abc" gets selection
                /// 0..3.
                /// </summary>
                public void run(){
                    global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.listener.owner).requestFocus();
                    int a = global::java.lang.String.instancehelper_length(global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.listener.owner).getText());
                    if (a > 0){
                        global::cytanor.html.actions.search.DefaultSearchDialog.searchTextChanged(this.listener.owner);
                        global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.listener.owner).setSelectionStart(0);
                        global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.listener.owner).setSelectionEnd(a);
                    }
                }
            }
        }
        
        /// <summary>
        /// Inserts, removals and attribute changes to the search text all rerun the search the same
        /// way.
        /// </summary>
        internal sealed class SearchTextListener : global::java.lang.Object, global::javax.swing.@event.DocumentListener{
            
            internal global::cytanor.html.actions.search.DefaultSearchDialog owner;
            
            internal SearchTextListener(global::cytanor.html.actions.search.DefaultSearchDialog a){
                this.owner = a;
            }
            
            public void changedUpdate(global::javax.swing.@event.DocumentEvent e){
                global::cytanor.html.actions.search.DefaultSearchDialog.searchTextChanged(this.owner);
            }
            
            public void insertUpdate(global::javax.swing.@event.DocumentEvent e){
                global::cytanor.html.actions.search.DefaultSearchDialog.searchTextChanged(this.owner);
            }
            
            public void removeUpdate(global::javax.swing.@event.DocumentEvent e){
                global::cytanor.html.actions.search.DefaultSearchDialog.searchTextChanged(this.owner);
            }
        }
        
        /// <summary>
        /// Runs after requestShow has made the dialog visible: it focuses the field and, when the
        /// field has text, searches and selects that text so the user can type over it.
        /// </summary>
        internal sealed class FocusSearchTextTask : global::java.lang.Object, global::java.lang.Runnable{
            
            internal global::cytanor.html.actions.search.DefaultSearchDialog owner;
            
            internal FocusSearchTextTask(global::cytanor.html.actions.search.DefaultSearchDialog a){
                this.owner = a;
            }
            
            public void run(){
                global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.owner).requestFocus();
                int a = global::java.lang.String.instancehelper_length(global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.owner).getText());
                if (a > 0){
                    global::cytanor.html.actions.search.DefaultSearchDialog.searchTextChanged(this.owner);
                    global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.owner).setSelectionStart(0);
                    global::cytanor.html.actions.search.DefaultSearchDialog.getTextField(this.owner).setSelectionEnd(a);
                }
            }
        }
        
        /// <summary>
        /// Catches windowClosed, which follows the DISPOSE_ON_CLOSE disposal from the title bar.
        /// </summary>
        internal sealed class DialogCloseListener : global::java.awt.@event.WindowAdapter{
            
            internal global::cytanor.html.actions.search.DefaultSearchDialog owner;
            
            internal DialogCloseListener(global::cytanor.html.actions.search.DefaultSearchDialog a){
                this.owner = a;
            }
            
            public override void windowClosed(global::java.awt.@event.WindowEvent e){
                // close sets the dialog field to null, so this check keeps an already-completed
                // close from running again.
                if (global::cytanor.html.actions.search.DefaultSearchDialog.getDialog(this.owner) != null){
                    this.owner.close();
                }
            }
        }
    }
}
