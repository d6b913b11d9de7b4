// Stand-in for the javax.swing labels and text components: JLabel, JToolTip, JTextField, JPasswordField, JFormattedTextField, JTextArea, JEditorPane, JTextPane.
using global::System.Collections.Generic;
using static javax.swing.SwingConstants;
using static javax.swing.ScrollPaneConstants;
using javax.swing.text;

namespace javax.swing
{
    public partial class JLabel : JComponent, SwingConstants
    {
        public const string LABELED_BY_PROPERTY = "labeledBy";
        private string text = "";
        private Icon defaultIcon, disabledIcon;
        private int mnemonic = '\0', mnemonicIndex = -1, iconTextGap = 4;
        private int verticalAlignment = 0, horizontalAlignment = 10, verticalTextPosition = 0, horizontalTextPosition = 11;
        protected java.awt.Component labelFor;

        public JLabel(string text, Icon icon, int horizontalAlignment)
        {
            setText(text);
            setIcon(icon);
            setHorizontalAlignment(horizontalAlignment);
            updateUI();
            setAlignmentX(LEFT_ALIGNMENT);
        }
        public JLabel(string text, int horizontalAlignment) : this(text, null, horizontalAlignment) { }
        public JLabel(string text) : this(text, null, 10) { }
        public JLabel(Icon image, int horizontalAlignment) : this(null, image, horizontalAlignment) { }
        public JLabel(Icon image) : this(null, image, 0) { }
        public JLabel() : this("", null, 10) { }
        protected JLabel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override string getUIClassID() => "LabelUI";
        public virtual string getText() => text;
        public virtual void setText(string text)
        {
            string oldValue = this.text;
            this.text = text;
            firePropertyChange("text", oldValue, text);
            // Swing's setText also recomputes the displayed mnemonic index from the new text; this
            // stub leaves the index unchanged.
            if (text == null || oldValue == null || text != oldValue) { revalidate(); repaint(); }
        }
        public virtual Icon getIcon() => defaultIcon;
        public virtual void setIcon(Icon icon)
        {
            Icon oldValue = defaultIcon;
            defaultIcon = icon;
            // This stub drops any ImageIcon disabled icon when the icon changes, even one given
            // through setDisabledIcon, whereas Swing keeps a disabled icon that was set
            // explicitly.
            if (defaultIcon != oldValue && !(disabledIcon is null) && disabledIcon is ImageIcon) disabledIcon = null;
            firePropertyChange("icon", oldValue, defaultIcon);
            if (defaultIcon != oldValue) { revalidate(); repaint(); }
        }
        public virtual Icon getDisabledIcon()
        {
            if (disabledIcon == null && defaultIcon is ImageIcon ii) disabledIcon = new ImageIcon(GrayFilter.createDisabledImage(ii.getImage()));
            return disabledIcon;
        }
        public virtual void setDisabledIcon(Icon disabledIcon) { Icon old = this.disabledIcon; this.disabledIcon = disabledIcon; firePropertyChange("disabledIcon", old, disabledIcon); }
        /// <summary>
        /// Swing also recomputes the mnemonic index and revalidates and repaints on a change; this
        /// stub only stores the key and fires the property change.
        /// </summary>
        public virtual void setDisplayedMnemonic(int key) { int old = mnemonic; mnemonic = key; firePropertyChange("displayedMnemonic", old, key); }
        /// <summary>
        /// Swing maps the character through KeyEvent's extended key code and ignores characters
        /// without one; this stub passes the upper-cased character's value, so 'a' gives 65.
        /// </summary>
        public virtual void setDisplayedMnemonic(char aChar) => setDisplayedMnemonic((int)char.ToUpperInvariant(aChar));
        public virtual int getDisplayedMnemonic() => mnemonic;
        /// <summary>
        /// Swing throws IllegalArgumentException for an index below -1 or not below the text
        /// length; this stub accepts any index.
        /// </summary>
        public virtual void setDisplayedMnemonicIndex(int index) { int old = mnemonicIndex; mnemonicIndex = index; firePropertyChange("displayedMnemonicIndex", old, index); }
        public virtual int getDisplayedMnemonicIndex() => mnemonicIndex;
        public virtual int getIconTextGap() => iconTextGap;
        public virtual void setIconTextGap(int iconTextGap) { int old = this.iconTextGap; this.iconTextGap = iconTextGap; firePropertyChange("iconTextGap", old, iconTextGap); }
        public virtual int getVerticalAlignment() => verticalAlignment;
        /// <summary>
        /// Swing rejects invalid alignment and text position keys with IllegalArgumentException and
        /// repaints; these stub setters accept any int and only fire the change.
        /// </summary>
        public virtual void setVerticalAlignment(int alignment) { int old = verticalAlignment; verticalAlignment = alignment; firePropertyChange("verticalAlignment", old, alignment); }
        public virtual int getHorizontalAlignment() => horizontalAlignment;
        public virtual void setHorizontalAlignment(int alignment) { int old = horizontalAlignment; horizontalAlignment = alignment; firePropertyChange("horizontalAlignment", old, alignment); }
        public virtual int getVerticalTextPosition() => verticalTextPosition;
        public virtual void setVerticalTextPosition(int textPosition) { int old = verticalTextPosition; verticalTextPosition = textPosition; firePropertyChange("verticalTextPosition", old, textPosition); }
        public virtual int getHorizontalTextPosition() => horizontalTextPosition;
        public virtual void setHorizontalTextPosition(int textPosition) { int old = horizontalTextPosition; horizontalTextPosition = textPosition; firePropertyChange("horizontalTextPosition", old, textPosition); }
        public virtual java.awt.Component getLabelFor() => labelFor;
        /// <summary>
        /// Swing fires this change as "labelFor" and clears the labeledBy client property on the
        /// previous component; this stub fires "labeledBy" and leaves the old component's property
        /// set.
        /// </summary>
        public virtual void setLabelFor(java.awt.Component c) { var old = labelFor; labelFor = c; firePropertyChange(LABELED_BY_PROPERTY, old, c); (c as JComponent)?.putClientProperty(LABELED_BY_PROPERTY, this); }
        public override java.awt.Dimension getPreferredSize()
        {
            // Swing asks the UI delegate; this stub sums text width, icon width and the gap (only
            // when text is non-empty), takes the taller of text and icon, then adds insets:
            // 40-pixel text and a 16-pixel icon give width 60 with zero insets.
            if (isPreferredSizeSet()) return base.getPreferredSize();
            java.awt.FontMetrics fm = getFont() != null ? getFontMetrics(getFont()) : null;
            int w = text != null && fm != null ? fm.stringWidth(text) : 0, h = fm != null ? fm.getHeight() : 0;
            if (defaultIcon != null) { w += defaultIcon.getIconWidth() + (text != null && text.Length > 0 ? iconTextGap : 0); h = global::System.Math.Max(h, defaultIcon.getIconHeight()); }
            java.awt.Insets i = getInsets();
            return new java.awt.Dimension(w + i.left + i.right, h + i.top + i.bottom);
        }
    }

    public partial class JToolTip : JComponent
    {
        private string tipText;
        private JComponent component;
        /// <summary>
        /// Swing's constructor also calls updateUI to install the look-and-feel delegate; this stub
        /// does not.
        /// </summary>
        public JToolTip() { setOpaque(true); }
        public override string getUIClassID() => "ToolTipUI";
        public virtual void setTipText(string tipText) { string old = this.tipText; this.tipText = tipText; firePropertyChange("tiptext", old, tipText); }
        public virtual string getTipText() => tipText;
        public virtual void setComponent(JComponent c) { var old = component; component = c; firePropertyChange("component", old, c); }
        public virtual JComponent getComponent() => component;
    }

    public partial class JTextField : JTextComponent, SwingConstants
    {
        public const string notifyAction = "notify-field-accept";
        private int horizontalAlignment = 10, columns, scrollOffset;
        private Action action;
        private string command;
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private BoundedRangeModel visibility = new DefaultBoundedRangeModel();

        public JTextField() : this(null, null, 0) { }
        public JTextField(string text) : this(null, text, 0) { }
        public JTextField(int columns) : this(null, null, columns) { }
        public JTextField(string text, int columns) : this(null, text, columns) { }
        public JTextField(Document doc, string text, int columns)
        {
            if (columns < 0) throw new java.lang.IllegalArgumentException("columns less than zero.");
            this.columns = columns;
            doc ??= createDefaultModel();
            setDocument(doc);
            if (text != null) setText(text);
        }
        protected JTextField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override string getUIClassID() => "TextFieldUI";
        public override void setDocument(Document doc)
        {
            doc?.putProperty("filterNewlines", java.lang.Boolean.TRUE);
            base.setDocument(doc);
        }
        public override bool isValidateRoot() => !(SwingUtilities.getUnwrappedParent(this) is JViewport);
        public virtual int getHorizontalAlignment() => horizontalAlignment;
        /// <summary>
        /// Swing accepts only LEFT, CENTER, RIGHT, LEADING and TRAILING, throwing
        /// IllegalArgumentException otherwise, then invalidates and repaints; this stub stores any
        /// value.
        /// </summary>
        public virtual void setHorizontalAlignment(int alignment) { int old = horizontalAlignment; horizontalAlignment = alignment; firePropertyChange("horizontalAlignment", old, alignment); }
        protected virtual Document createDefaultModel() => new PlainDocument();
        public virtual int getColumns() => columns;
        public virtual void setColumns(int columns)
        {
            if (columns < 0) throw new java.lang.IllegalArgumentException("columns less than zero.");
            if (columns != this.columns) { this.columns = columns; invalidate(); }
        }
        protected virtual int getColumnWidth() { java.awt.FontMetrics metrics = getFont() != null ? getFontMetrics(getFont()) : null; return metrics?.charWidth('m') ?? 8; }
        public override java.awt.Dimension getPreferredSize()
        {
            // Swing takes the unset size from the UI delegate; this stub starts from width 0 and
            // the font height, or 16 with no font, so 10 columns of 8 pixels with 2-pixel side
            // insets give width 84.
            java.awt.Dimension size = isPreferredSizeSet() ? base.getPreferredSize() : new java.awt.Dimension(0, getFont() != null ? getFontMetrics(getFont()).getHeight() : 16);
            if (columns != 0) { java.awt.Insets insets = getInsets(); size.width = columns * getColumnWidth() + insets.left + insets.right; }
            return size;
        }
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) actionListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l) { if (l != null && getAction() == l) setAction(null); else actionListeners.Remove(l); }
        public virtual java.awt.@event.ActionListener[] getActionListeners() => actionListeners.ToArray();
        protected virtual void fireActionPerformed()
        {
            var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, command ?? getText(), java.lang.System.currentTimeMillis(), 0);
            for (int i = actionListeners.Count - 1; i >= 0; i--) actionListeners[i].actionPerformed(e);
        }
        public virtual void setActionCommand(string command) => this.command = command;
        public virtual void setAction(Action a)
        {
            Action oldValue = getAction();
            // Swing also copies the action's properties, such as tooltip and action command, onto
            // the field and tracks later changes to them; this stub copies only the enabled state
            // once.
            if (action == null || !action.Equals(a))
            {
                if (action != null) removeActionListener(action);
                action = a;
                if (action != null) { setEnabled(action.isEnabled()); if (!actionListeners.Contains(action)) addActionListener(action); }
                firePropertyChange("action", oldValue, action);
            }
        }
        public virtual Action getAction() => action;
        public virtual void postActionEvent() => fireActionPerformed();
        public virtual BoundedRangeModel getHorizontalVisibility() => visibility;
        /// <summary>
        /// Swing reads and writes the offset through the horizontal visibility model's value; this
        /// stub keeps a separate field, so setting one leaves the other unchanged.
        /// </summary>
        public virtual int getScrollOffset() => scrollOffset;
        public virtual void setScrollOffset(int scrollOffset) => this.scrollOffset = scrollOffset;
        public override bool getScrollableTracksViewportWidth() => true;
    }

    public partial class JPasswordField : JTextField
    {
        private char echoChar = '*';
        private bool echoCharSet;
        public JPasswordField() : this(null, null, 0) { }
        public JPasswordField(string text) : this(null, text, 0) { }
        public JPasswordField(int columns) : this(null, null, columns) { }
        public JPasswordField(string text, int columns) : this(null, text, columns) { }
        /// <summary>
        /// The private enableInputMethods below ignores its argument, whereas AWT's
        /// enableInputMethods(false) turns input method support off.
        /// </summary>
        public JPasswordField(Document doc, string txt, int columns) : base(doc, txt, columns) { enableInputMethods(false); }
        public override string getUIClassID() => "PasswordFieldUI";
        public virtual char getEchoChar() => echoChar;
        public virtual void setEchoChar(char c) { echoChar = c; echoCharSet = true; repaint(); revalidate(); }
        public virtual bool echoCharIsSet() => echoChar != 0;
        /// <summary>
        /// Swing's cut and copy give error feedback unless the client property
        /// JPasswordField.cutCopyAllowed is true; these stub overrides do nothing at all.
        /// </summary>
        public override void cut() { }
        public override void copy() { }
        public override string getText() => base.getText();
        public override string getText(int offs, int len) => base.getText(offs, len);
        public virtual char[] getPassword()
        {
            Document doc = getDocument();
            var txt = new Segment();
            try { doc.getText(0, doc.getLength(), txt); }
            catch (BadLocationException) { return null; }
            var retValue = new char[txt.count];
            global::System.Array.Copy(txt.array, txt.offset, retValue, 0, txt.count);
            return retValue;
        }
        private void enableInputMethods(bool enable) { }
    }

    public partial class JFormattedTextField : JTextField
    {
        public const int COMMIT = 0, COMMIT_OR_REVERT = 1, REVERT = 2, PERSIST = 3;
        private AbstractFormatterFactory factory;
        private AbstractFormatter format;
        private object value;
        private bool editValid = true, edited;
        /// <summary>
        /// This stub only stores the behavior; Swing commits, reverts or keeps the text by this
        /// value when the field loses focus.
        /// </summary>
        private int focusLostBehavior = COMMIT_OR_REVERT;

        public JFormattedTextField() { }
        public JFormattedTextField(object value) : this() { setValue(value); }
        public JFormattedTextField(java.text.Format format) : this() { setFormatterFactory(getDefaultFormatterFactory(format)); }
        public JFormattedTextField(AbstractFormatter formatter) : this(new javax.swing.text.DefaultFormatterFactory(formatter)) { }
        public JFormattedTextField(AbstractFormatterFactory factory) : this() { setFormatterFactory(factory); }
        public JFormattedTextField(AbstractFormatterFactory factory, object currentValue) : this(currentValue) { setFormatterFactory(factory); }
        protected JFormattedTextField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual void setFocusLostBehavior(int behavior)
        {
            if (behavior != COMMIT && behavior != COMMIT_OR_REVERT && behavior != PERSIST && behavior != REVERT)
                throw new java.lang.IllegalArgumentException("setFocusLostBehavior must be one of: JFormattedTextField.COMMIT, JFormattedTextField.COMMIT_OR_REVERT, JFormattedTextField.PERSIST or JFormattedTextField.REVERT");
            focusLostBehavior = behavior;
        }
        public virtual int getFocusLostBehavior() => focusLostBehavior;
        public virtual void setFormatterFactory(AbstractFormatterFactory tf)
        {
            AbstractFormatterFactory oldFactory = factory;
            factory = tf;
            firePropertyChange("formatterFactory", oldFactory, tf);
            setValue(getValue(), true, false);
        }
        public virtual AbstractFormatterFactory getFormatterFactory() => factory;
        protected virtual void setFormatter(AbstractFormatter format)
        {
            AbstractFormatter oldFormat = this.format;
            oldFormat?.uninstall();
            setEditValid(true);
            this.format = format;
            format?.install(this);
            setEdited(false);
            firePropertyChange("textFormatter", oldFormat, format);
        }
        public virtual AbstractFormatter getFormatter() => format;
        public virtual void setValue(object value)
        {
            if (value != null && getFormatterFactory() == null) setFormatterFactory(getDefaultFormatterFactory(value));
            setValue(value, true, true);
        }
        public virtual object getValue() => value;
        public virtual void commitEdit()
        {
            AbstractFormatter format = getFormatter();
            if (format != null) setValue(format.stringToValue(getText()), false, true);
        }
        private void setEditValid(bool isValid) { if (isValid != editValid) { editValid = isValid; firePropertyChange("editValid", java.lang.Boolean.valueOf(!isValid), java.lang.Boolean.valueOf(isValid)); } }
        public virtual bool isEditValid() => editValid;
        /// <summary>
        /// Swing gives look-and-feel error feedback here; this stub's body is empty.
        /// </summary>
        protected virtual void invalidEdit() { }
        private void setEdited(bool edited) => this.edited = edited;
        /// <summary>
        /// Swing attaches a document listener here that marks the field edited on each change; this
        /// stub adds none, so edited is only ever set to false.
        /// </summary>
        public override void setDocument(Document doc) { base.setDocument(doc); }
        private void setValue(object value, bool createFormat, bool firePC)
        {
            object oldValue = this.value;
            this.value = value;
            if (createFormat)
            {
                AbstractFormatterFactory ff = getFormatterFactory();
                AbstractFormatter atf = ff?.getFormatter(this);
                setFormatter(atf);
            }
            else setEditValid(true);
            // Swing leaves the text to the formatter's install; this stub also writes the
            // formatted value, or toString() or "" with no formatter, and drops a ParseException.
            if (format != null && createFormat)
            {
                try { base.setText(format.valueToString(value)); } catch (java.text.ParseException) { }
            }
            else if (format == null && createFormat) base.setText(value == null ? "" : java.lang.Object.instancehelper_toString(value));
            setEdited(false);
            if (firePC) firePropertyChange("value", oldValue, value);
        }
        private AbstractFormatterFactory getDefaultFormatterFactory(object type)
        {
            if (type is java.text.DateFormat df) return new DefaultFormatterFactory(new DateFormatter(df));
            if (type is java.text.NumberFormat nf) return new DefaultFormatterFactory(new NumberFormatter(nf));
            if (type is java.text.Format f) return new DefaultFormatterFactory(new InternationalFormatter(f));
            if (type is java.util.Date) return new DefaultFormatterFactory(new DateFormatter());
            // Swing also sets each number formatter's value class to the value's class, so edits
            // commit as that Number type; this stub leaves it unset.
            if (type is java.lang.Number) { var display = new NumberFormatter(); var edit = new NumberFormatter(new java.text.DecimalFormat("#.#")); return new DefaultFormatterFactory(display, display, edit); }
            return new DefaultFormatterFactory(new DefaultFormatter());
        }

        public abstract partial class AbstractFormatterFactory : java.lang.Object
        {
            public abstract AbstractFormatter getFormatter(JFormattedTextField tf);
        }

        public abstract partial class AbstractFormatter : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
        {
            private JFormattedTextField ftf;
            public virtual void install(JFormattedTextField ftf)
            {
                this.ftf = ftf;
                if (ftf != null)
                {
                    try { ftf.setText(valueToString(ftf.getValue())); }
                    catch (java.text.ParseException) { ftf.setText(""); }
                }
            }
            public virtual void uninstall() => ftf = null;
            public abstract object stringToValue(string text);
            public abstract string valueToString(object value);
            protected virtual JFormattedTextField getFormattedTextField() => ftf;
            protected virtual void invalidEdit() => ftf?.invalidEdit();
            protected virtual void setEditValid(bool valid) => ftf?.setEditValid(valid);
            protected virtual Action[] getActions() => null;
            protected virtual DocumentFilter getDocumentFilter() => null;
            protected virtual NavigationFilter getNavigationFilter() => null;
            /// <summary>
            /// Swing clears the field reference on the copy; MemberwiseClone here keeps it, so the
            /// clone still points at the installed field.
            /// </summary>
            public override object clone() => MemberwiseClone();
        }
    }

    public partial class JTextArea : JTextComponent
    {
        private int rows, columns, tabSize = 8;
        private bool wrap, word;

        public JTextArea() : this(null, null, 0, 0) { }
        public JTextArea(string text) : this(null, text, 0, 0) { }
        public JTextArea(int rows, int columns) : this(null, null, rows, columns) { }
        public JTextArea(string text, int rows, int columns) : this(null, text, rows, columns) { }
        public JTextArea(Document doc) : this(doc, null, 0, 0) { }
        public JTextArea(Document doc, string text, int rows, int columns)
        {
            if (rows < 0) throw new java.lang.IllegalArgumentException("rows: " + rows);
            if (columns < 0) throw new java.lang.IllegalArgumentException("columns: " + columns);
            this.rows = rows; this.columns = columns;
            setDocument(doc ?? createDefaultModel());
            if (text != null) setText(text);
            LookAndFeel.installColorsAndFont(this, "TextArea.background", "TextArea.foreground", "TextArea.font"); // as the text area's UI does
        }
        protected JTextArea(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public override string getUIClassID() => "TextAreaUI";
        protected virtual Document createDefaultModel() => new PlainDocument();
        public virtual void setTabSize(int size)
        {
            Document doc = getDocument();
            if (doc != null) { int old = getTabSize(); doc.putProperty(PlainDocument.tabSizeAttribute, java.lang.Integer.valueOf(size)); firePropertyChange("tabSize", old, size); }
            tabSize = size;
        }
        /// <summary>
        /// With no tab size property on the document, Swing returns 8; this stub returns the last
        /// size passed to setTabSize, or 8 if none was.
        /// </summary>
        public virtual int getTabSize() => getDocument()?.getProperty(PlainDocument.tabSizeAttribute) is java.lang.Integer i ? i.intValue() : tabSize;
        public virtual void setLineWrap(bool wrap) { bool old = this.wrap; this.wrap = wrap; firePropertyChange("lineWrap", old, wrap); }
        public virtual bool getLineWrap() => wrap;
        public virtual void setWrapStyleWord(bool word) { bool old = this.word; this.word = word; firePropertyChange("wrapStyleWord", old, word); }
        public virtual bool getWrapStyleWord() => word;
        public virtual int getLineOfOffset(int offset)
        {
            Document doc = getDocument();
            if (offset < 0) throw new BadLocationException("Can't translate offset to line", -1);
            if (offset > doc.getLength()) throw new BadLocationException("Can't translate offset to line", doc.getLength() + 1);
            return doc.getDefaultRootElement().getElementIndex(offset);
        }
        public virtual int getLineCount() => getDocument().getDefaultRootElement().getElementCount();
        public virtual int getLineStartOffset(int line)
        {
            int lineCount = getLineCount();
            if (line < 0) throw new BadLocationException("Negative line", -1);
            if (line >= lineCount) throw new BadLocationException("No such line", getDocument().getLength() + 1);
            return getDocument().getDefaultRootElement().getElement(line).getStartOffset();
        }
        public virtual int getLineEndOffset(int line)
        {
            int lineCount = getLineCount();
            if (line < 0) throw new BadLocationException("Negative line", -1);
            if (line >= lineCount) throw new BadLocationException("No such line", getDocument().getLength() + 1);
            int endOffset = getDocument().getDefaultRootElement().getElement(line).getEndOffset();
            return line == lineCount - 1 ? endOffset - 1 : endOffset;
        }
        public virtual void insert(string str, int pos)
        {
            Document doc = getDocument();
            // Swing rethrows BadLocationException from insert and replaceRange as
            // IllegalArgumentException and ignores it in append; this stub lets it pass in all
            // three.
            doc?.insertString(pos, str, null);
        }
        public virtual void append(string str)
        {
            Document doc = getDocument();
            if (doc != null && str != null) doc.insertString(doc.getLength(), str, null);
        }
        public virtual void replaceRange(string str, int start, int end)
        {
            if (end < start) throw new java.lang.IllegalArgumentException("end before start");
            Document doc = getDocument();
            if (doc is AbstractDocument ad) ad.replace(start, end - start, str, null);
            else if (doc != null) { doc.remove(start, end - start); doc.insertString(start, str, null); }
        }
        public virtual int getRows() => rows;
        public virtual void setRows(int rows)
        {
            if (rows < 0) throw new java.lang.IllegalArgumentException("rows less than zero.");
            if (rows != this.rows) { this.rows = rows; invalidate(); }
        }
        public virtual int getColumns() => columns;
        public virtual void setColumns(int columns)
        {
            if (columns < 0) throw new java.lang.IllegalArgumentException("columns less than zero.");
            if (columns != this.columns) { this.columns = columns; invalidate(); }
        }
        public override bool getScrollableTracksViewportWidth() => wrap || base.getScrollableTracksViewportWidth();
    }

    public partial class JEditorPane : JTextComponent
    {
        public const string W3C_LENGTH_UNITS = "JEditorPane.w3cLengthUnits", HONOR_DISPLAY_PROPERTIES = "JEditorPane.honorDisplayProperties";
        private static readonly Dictionary<string, string> kitTypeRegistry = new Dictionary<string, string>
        {
            ["text/plain"] = "javax.swing.JEditorPane$PlainEditorKit",
            ["text/html"] = "javax.swing.text.html.HTMLEditorKit",
            ["text/rtf"] = "javax.swing.text.rtf.RTFEditorKit",
            ["application/rtf"] = "javax.swing.text.rtf.RTFEditorKit",
        };
        private static readonly Dictionary<string, EditorKit> defaultEditorKitMap = new Dictionary<string, EditorKit>();
        private EditorKit kit;
        private bool isUserSetEditorKit;
        private Dictionary<string, EditorKit> typeHandlers;
        private readonly List<javax.swing.@event.HyperlinkListener> hyperlinkListeners = new List<javax.swing.@event.HyperlinkListener>();

        public JEditorPane() { setFocusCycleRoot(true); }
        public JEditorPane(java.net.URL initialPage) : this() { setPage(initialPage); }
        public JEditorPane(string url) : this() { setPage(url); }
        public JEditorPane(string type, string text) : this() { setContentType(type); setText(text); }
        protected JEditorPane(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual void addHyperlinkListener(javax.swing.@event.HyperlinkListener listener) { if (listener != null) hyperlinkListeners.Add(listener); }
        public virtual void removeHyperlinkListener(javax.swing.@event.HyperlinkListener listener) => hyperlinkListeners.Remove(listener);
        public virtual javax.swing.@event.HyperlinkListener[] getHyperlinkListeners() => hyperlinkListeners.ToArray();
        public virtual void fireHyperlinkUpdate(javax.swing.@event.HyperlinkEvent e)
        {
            for (int i = hyperlinkListeners.Count - 1; i >= 0; i--) hyperlinkListeners[i].hyperlinkUpdate(e);
        }

        public virtual void setPage(java.net.URL page)
        {
            if (page == null) throw new java.io.IOException("invalid url");
            java.net.URL loaded = getPage();
            if (loaded == null || !loaded.sameFile(page))
            {
                java.io.InputStream @in = getStream(page);
                if (kit != null)
                {
                    Document doc = kit.createDefaultDocument();
                    doc.putProperty(Document.__Fields.StreamDescriptionProperty, page);
                    try { read(@in, doc); }
                    finally { @in.close(); }
                    setDocument(doc);
                }
            }
            string reference = page.getRef();
            if (reference != null) { scrollToReference(reference); getDocument().putProperty(Document.__Fields.StreamDescriptionProperty, page); }
            firePropertyChange("page", loaded, page);
        }
        public virtual void setPage(string url)
        {
            if (url == null) throw new java.io.IOException("invalid url");
            setPage(new java.net.URL(url));
        }
        public virtual java.net.URL getPage() => getDocument()?.getProperty(Document.__Fields.StreamDescriptionProperty) as java.net.URL;
        public virtual void read(java.io.InputStream @in, object desc)
        {
            if (desc is Document doc && kit != null) { read(@in, doc); setDocument(doc); return; }
            base.read(new java.io.InputStreamReader(@in), desc);
        }
        private void read(java.io.InputStream @in, Document doc)
        {
            string charset = (string)getClientProperty("charset");
            java.io.Reader r = charset != null ? new java.io.InputStreamReader(@in, charset) : new java.io.InputStreamReader(@in);
            kit.read(r, doc, 0);
        }
        protected virtual java.io.InputStream getStream(java.net.URL page)
        {
            java.net.URLConnection conn = page.openConnection();
            if (conn is java.net.HttpURLConnection hconn)
            {
                // Swing reads the response code and, for 300 to 399, reopens at the Location
                // header's URL; this stub turns automatic redirects off without following them, so
                // the redirect response itself is read.
                hconn.setInstanceFollowRedirects(false);
                object postData = getPostData();
                if (postData != null) handlePostData(hconn, postData);
            }
            string type = conn.getContentType();
            if (type != null) setContentType(type);
            return conn.getInputStream();
        }
        private object getPostData() => getDocument()?.getProperty("javax.swing.JEditorPane.postdata");
        private void handlePostData(java.net.HttpURLConnection conn, object postData)
        {
            conn.setDoOutput(true);
            conn.setRequestProperty("Content-Type", "application/x-www-form-urlencoded");
            var os = new java.io.DataOutputStream(conn.getOutputStream());
            try { os.writeBytes((string)postData); } finally { os.close(); }
        }
        /// <summary>
        /// Swing scrolls to the named anchor of an HTML document; this stub does nothing.
        /// </summary>
        public virtual void scrollToReference(string reference) { }
        public virtual EditorKit getEditorKit() => kit ??= createDefaultEditorKit();
        public string getContentType() => kit?.getContentType();
        public void setContentType(string type)
        {
            if (type == null) return;
            string paramList = null;
            int parm = type.IndexOf(';');
            if (parm > -1) { paramList = type.Substring(parm); type = type.Substring(0, parm).Trim(); }
            if (type.ToLowerInvariant().StartsWith("text/")) setCharsetFromContentTypeParameters(paramList);
            if (kit == null || type != kit.getContentType() || !isUserSetEditorKit)
            {
                EditorKit k = getEditorKitForContentType(type);
                if (k != null && k != kit) { setEditorKit(k); isUserSetEditorKit = false; }
            }
        }
        private void setCharsetFromContentTypeParameters(string paramlist)
        {
            if (paramlist == null) return;
            foreach (string p in paramlist.Split(';'))
            {
                string[] kv = p.Split('=', 2);
                if (kv.Length == 2 && kv[0].Trim().ToLowerInvariant() == "charset") putClientProperty("charset", kv[1].Trim());
            }
        }
        public virtual void setEditorKit(EditorKit kit)
        {
            EditorKit old = this.kit;
            isUserSetEditorKit = true;
            old?.deinstall(this);
            this.kit = kit;
            if (this.kit != null)
            {
                this.kit.install(this);
                setDocument(this.kit.createDefaultDocument());
            }
            firePropertyChange("editorKit", old, kit);
        }
        public virtual EditorKit getEditorKitForContentType(string type)
        {
            typeHandlers ??= new Dictionary<string, EditorKit>();
            if (!typeHandlers.TryGetValue(type, out EditorKit k))
            {
                k = createEditorKitForContentType(type);
                if (k != null) setEditorKitForContentType(type, k);
            }
            return k ?? createDefaultEditorKit();
        }
        public virtual void setEditorKitForContentType(string type, EditorKit k) => (typeHandlers ??= new Dictionary<string, EditorKit>())[type] = k;
        public override void replaceSelection(string content)
        {
            if (!isEditable()) return;
            EditorKit kit = getEditorKit();
            if (kit is StyledEditorKit sek && getDocument() is StyledDocument)
            {
                Document doc = getDocument();
                Caret caret = getCaret();
                int p0 = global::System.Math.Min(caret.getDot(), caret.getMark()), p1 = global::System.Math.Max(caret.getDot(), caret.getMark());
                if (doc is AbstractDocument ad) ad.replace(p0, p1 - p0, content, sek.getInputAttributes());
                else
                {
                    if (p0 != p1) doc.remove(p0, p1 - p0);
                    if (content != null && content.Length > 0) doc.insertString(p0, content, sek.getInputAttributes());
                }
            }
            else base.replaceSelection(content);
        }
        public static EditorKit createEditorKitForContentType(string type)
        {
            EditorKit k;
            lock (defaultEditorKitMap)
            {
                if (!defaultEditorKitMap.TryGetValue(type, out k))
                {
                    string classname;
                    lock (kitTypeRegistry) kitTypeRegistry.TryGetValue(type, out classname);
                    if (classname == null) return null;
                    try
                    {
                        java.lang.Class c = java.lang.Class.forName(classname);
                        k = (EditorKit)c.newInstance();
                        defaultEditorKitMap[type] = k;
                    }
                    catch (global::System.Exception) { return null; }
                }
            }
            return (EditorKit)k.clone();
        }
        public static void registerEditorKitForContentType(string type, string classname) => registerEditorKitForContentType(type, classname, null);
        public static void registerEditorKitForContentType(string type, string classname, java.lang.ClassLoader loader)
        {
            // The loader is ignored here; Swing records it and loads the kit class through it.
            lock (kitTypeRegistry) kitTypeRegistry[type] = classname;
            lock (defaultEditorKitMap) defaultEditorKitMap.Remove(type);
        }
        public static string getEditorKitClassNameForContentType(string type) { lock (kitTypeRegistry) return kitTypeRegistry.TryGetValue(type, out string c) ? c : null; }
        protected virtual EditorKit createDefaultEditorKit() => new PlainEditorKit();
        public override string getUIClassID() => "EditorPaneUI";
        /// <summary>
        /// Swing's updateUI asks UIManager for the delegate named by getUIClassID; this stub always
        /// installs BasicEditorPaneUI, for JTextPane as well.
        /// </summary>
        public override void updateUI() => setUI(new javax.swing.plaf.basic.BasicEditorPaneUI());
        public override void setText(string t)
        {
            try
            {
                Document doc = getDocument();
                doc.remove(0, doc.getLength());
                if (t == null || t.Length == 0) return;
                getEditorKit().read(new java.io.StringReader(t), doc, 0);
            }
            catch (java.io.IOException) { }
            catch (BadLocationException) { }
        }
        public override string getText()
        {
            try
            {
                var buf = new java.io.StringWriter();
                Document doc = getDocument();
                getEditorKit().write(buf, doc, 0, doc.getLength());
                return buf.toString();
            }
            catch (java.io.IOException) { return null; }
            catch (BadLocationException) { return null; }
        }
        /// <summary>
        /// Swing returns true only when the pane is in a viewport whose width lies between the UI's
        /// minimum and maximum widths; this stub always returns true.
        /// </summary>
        public override bool getScrollableTracksViewportWidth() => true;
        public override bool getScrollableTracksViewportHeight() => base.getScrollableTracksViewportHeight();

        internal sealed class PlainEditorKit : DefaultEditorKit, ViewFactory
        {
            public override ViewFactory getViewFactory() => this;
            /// <summary>
            /// Swing's PlainEditorKit returns a WrappedPlainView, or bidirectional views when the
            /// document's i18n property is true; this stub always returns a vertical BoxView.
            /// </summary>
            public View create(Element elem) => new BoxView(elem, View.Y_AXIS);
        }
    }

    public partial class JTextPane : JEditorPane
    {
        public JTextPane()
        {
            EditorKit editorKit = createDefaultEditorKit();
            string contentType = editorKit.getContentType();
            if (contentType != null && getEditorKitClassNameForContentType(contentType) == null) setEditorKitForContentType(contentType, editorKit);
            setEditorKit(editorKit);
        }
        public JTextPane(StyledDocument doc) : this() { setStyledDocument(doc); }
        protected JTextPane(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "TextPaneUI";
        public override void setDocument(Document doc)
        {
            if (doc is StyledDocument) base.setDocument(doc);
            else throw new java.lang.IllegalArgumentException("Model must be StyledDocument");
        }
        public virtual void setStyledDocument(StyledDocument doc) => base.setDocument(doc);
        public virtual StyledDocument getStyledDocument() => (StyledDocument)getDocument();
        public override void replaceSelection(string content) => base.replaceSelection(content);
        public virtual void insertComponent(java.awt.Component c)
        {
            var inputAttributes = getInputAttributes();
            inputAttributes.removeAttributes(inputAttributes);
            StyleConstants.setComponent(inputAttributes, c);
            replaceSelection(" ");
            inputAttributes.removeAttributes(inputAttributes);
        }
        public virtual void insertIcon(Icon g)
        {
            var inputAttributes = getInputAttributes();
            inputAttributes.removeAttributes(inputAttributes);
            StyleConstants.setIcon(inputAttributes, g);
            replaceSelection(" ");
            inputAttributes.removeAttributes(inputAttributes);
        }
        public virtual Style addStyle(string nm, Style parent) => getStyledDocument().addStyle(nm, parent);
        public virtual void removeStyle(string nm) => getStyledDocument().removeStyle(nm);
        public virtual Style getStyle(string nm) => getStyledDocument().getStyle(nm);
        public virtual void setLogicalStyle(Style s) => getStyledDocument().setLogicalStyle(getCaretPosition(), s);
        public virtual Style getLogicalStyle() => getStyledDocument().getLogicalStyle(getCaretPosition());
        public virtual AttributeSet getCharacterAttributes()
        {
            Element run = getStyledDocument().getCharacterElement(getCaretPosition());
            return run?.getAttributes();
        }
        public virtual void setCharacterAttributes(AttributeSet attr, bool replace)
        {
            int p0 = getSelectionStart(), p1 = getSelectionEnd();
            if (p0 != p1) getStyledDocument().setCharacterAttributes(p0, p1 - p0, attr, replace);
            else
            {
                MutableAttributeSet inputAttributes = getInputAttributes();
                if (replace) inputAttributes.removeAttributes(inputAttributes);
                inputAttributes.addAttributes(attr);
            }
        }
        public virtual AttributeSet getParagraphAttributes()
        {
            Element paragraph = getStyledDocument().getParagraphElement(getCaretPosition());
            return paragraph?.getAttributes();
        }
        public virtual void setParagraphAttributes(AttributeSet attr, bool replace)
        {
            int p0 = getSelectionStart(), p1 = getSelectionEnd();
            getStyledDocument().setParagraphAttributes(p0, p1 - p0, attr, replace);
        }
        public virtual MutableAttributeSet getInputAttributes() => getStyledEditorKit().getInputAttributes();
        protected StyledEditorKit getStyledEditorKit() => (StyledEditorKit)getEditorKit();
        protected override EditorKit createDefaultEditorKit() => new StyledEditorKit();
        public override void setEditorKit(EditorKit kit)
        {
            if (kit is StyledEditorKit) base.setEditorKit(kit);
            else throw new java.lang.IllegalArgumentException("Must be StyledEditorKit");
        }
    }
}
