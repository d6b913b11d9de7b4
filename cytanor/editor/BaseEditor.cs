using cytanor.editor.handler;
using cytanor.html;
using cytanor.html.actions;
using cytanor.html.css;
using cytanor.html.handler;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using java.awt;
using java.awt.@event;
using java.beans;
using java.io;
using java.lang;
using java.net;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using List = java.util.List;
using Position = javax.swing.text.Position;

namespace cytanor.editor
{

    /// <summary>
    /// Basic Editor for SolrivikHtml. This editor provides no buttons to change the documents.<br/>
    /// For a full spreaded edit control look at the Mail Editor that is included in the SolrivikHtml.jar.
    /// </summary>
    [System.Serializable]
    public class BaseEditor : JPanel
    {

        /// <summary>
        /// Client property of the editor. If it is set to <c>Boolean.FALSE</c> the view is not scrolled to the top
        /// after a text was loaded.
        /// </summary>
        public const string PROPERTY_AUTO_SCROLL = "autoScroll";

        private const long serialVersionUID = 1L;

        /// <summary>
        /// the edit area.
        /// </summary>
        private readonly SolrivikTextPane text;

        /// <summary>
        /// Allows undo operations.
        /// </summary>
        private readonly UndoAction undoAction;

        /// <summary>
        /// Allows redo operations.
        /// </summary>
        private readonly RedoAction redoAction;

        /// <summary>
        /// Manager for the undo operations.
        /// </summary>
        private readonly UndoManager undoManager;

        /// <summary>
        /// The text at the last call of <see cref="setUnChanged"/>. Used to determine if the text has been changed.
        /// </summary>
        private string compactOriginalText;

        /// <summary>
        /// The content type at the last call of <see cref="setUnChanged"/>.
        /// </summary>
        private bool originalIsHtml;

        /// <summary>
        /// URL to the base page information for external content (e.g links, images).
        /// </summary>
        private URL @base;

        /// <summary>
        /// Toolbar interface to present the data.
        /// </summary>
        private BaseEditorToolBar tools;

        /// <summary>
        /// right mouse click menu.
        /// </summary>
        private readonly JPopupMenu popup;

        private SolrivikHtmlConfiguration editorHtmlConfig;

        private Font defaultFont;

        /// <summary>
        /// The document properties for the current or the next document.
        /// </summary>
        private Dictionary persistentDocProperties;

        /// <summary>
        /// The default document properties.
        /// </summary>
        private static Dictionary defaultProperties;

        /// <summary>
        /// The current load id.
        /// </summary>
        private volatile int loadingID = 0;

        /// <summary>
        /// The last finished loaded id.
        /// </summary>
        private volatile int finishedID = 0;

        /// <summary>
        /// Show the link URL in a tooltip when moving the mouse over a link.
        /// </summary>
        private bool showLinkURL;

        /// <summary>
        /// Enable text anti alias rendering.
        /// </summary>
        private bool textAntiAlias = true;

        /// <summary>
        /// The {@link HyperlinkListener} of this instance.
        /// </summary>
        private DefaultHyperlinkListener hyperlinkListener;

        /// <summary>
        /// Font scale factor. 
        /// </summary>
        private float fontScale = 1.0f;

        private readonly FocusListener internalFocusListener;

        /// <summary>
        /// <see cref="TextLoadListener"/> that getting informed if a text was loaded.
        /// </summary>
        private Set loadListeners = new HashSet();

        private SourceCodeAction sourceCodeAction;

        /// <summary>
        /// Simulate no mouse position for the Java engine. This is required to not grab the hover color if the
        /// component not in the focus.
        /// </summary>
        private bool fakeMousePosition;

        static BaseEditor()
        {
            // The content types are mapped to these kits once per process, so every JEditorPane
            // uses the HTML kit for text/html.
            JEditorPane.registerEditorKitForContentType("text/plain", "javax.swing.text.StyledEditorKit");
            JEditorPane.registerEditorKitForContentType("text/html", "cytanor.html.SolrivikHtmlEditorKit");
            // The properties of an empty styled document become the defaults that every editor
            // copies at start.
            defaultProperties = new DefaultStyledDocument().getDocumentProperties();
        }

        /// <param name="hasScrollpane">Indicates if the editor includes a scroll pane. It is required if the rendered content is
        ///            to big for the view.</param>
        /// <param name="editable">If set true the content is editable.</param>
        /// <param name="hasToolbar">Indicates the use of a toolbar with buttons.</param>
        /// <param name="isHtml">Indicates the content be HTML or not.</param>
        public BaseEditor(bool hasScrollpane, bool editable, bool hasToolbar, bool isHtml)
        {
            undoAction = new UndoAction(this);
            redoAction = new RedoAction(this);
            undoManager = new EditorUndoManager(this);
            popup = new JPopupMenu();
            editorHtmlConfig = SolrivikHtmlConfiguration.getMailEditorConfig();
            internalFocusListener = new FocusForwarder(this);

            setLayout(new BorderLayout());
            Dictionary dict = getDocumentProperties();
            dict.put(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, editorHtmlConfig);
            // The parser version starts at 0 for every editor.
            dict.put(SolrivikHtmlDocument.PARSER_VERSION, Integer.valueOf(0));
            // ignore the charset directive of a loaded page
            dict.put("IgnoreCharsetDirective", Boolean.TRUE);

            if (defaultFont != null)
            {
                dict.put(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, defaultFont);
            }

            if (defaultProperties != null)
            {
                // copy the default document properties over to the initial one
                Enumeration keys = defaultProperties.keys();
                while (keys.hasMoreElements())
                {
                    object key = keys.nextElement();
                    object value = defaultProperties.get(key);
                    persistentDocProperties.put(key, value);
                }
            }

            text = new EditorTextPane(this, isHtml);
            text.setName("BaseEditor.text");
            text.setEditable(editable);
            //setup html editor kit
            text.setEditorKit(createEditorKit(true));
            if (hasScrollpane)
            {// scrollable view                   
                add(new JScrollPane(text, //scrollpane
                   ScrollPaneConstants.__Fields.VERTICAL_SCROLLBAR_AS_NEEDED, //vertical
                   ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_AS_NEEDED), //horizontal
                   BorderLayout.CENTER);
            }
            else
            {
                add(text, "Center");
            }
            text.addFocusListener(internalFocusListener);
            // Verify for changes to set the EditorKit
            text.addPropertyChangeListener(new EditorKitChangeListener(this));

            // map shift-enter to the soft break
            ActionMap am = text.getActionMap();
            InputMap im = text.getInputMap();
            Action action = am.get("insert-softbreak");
            // Shift+Enter uses the action already bound to insert-softbreak.
            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, InputEvent.SHIFT_MASK), "insert-softbreak");
            am.put("insert-softbreak", action);


            // The existing Enter action is wrapped, so it still runs.
            am.put("insert-break", new EnterAction(am.get("insert-break")));

            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_Z, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "undo");
            am.put("undo", undoAction);

            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_Y, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "redo");
            am.put("redo", redoAction);
            
            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_H, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK + InputEvent.SHIFT_MASK), "hyperlink");
            am.put("hyperlink", new HyperlinkAction());
            
            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_U, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "sourcecode");
            sourceCodeAction = new SourceCodeAction();
            am.put("sourcecode", sourceCodeAction);
            
            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_G, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "addimage");
            am.put("addimage", new AddImageAction());

            im.put(KeyStroke.getKeyStroke(KeyEvent.VK_CONTEXT_MENU, 0), "showpopup");
            am.put("showpopup", new ShowPopupAction(this));

            // The toolbar must exist before the undo state and image paste are set, because those
            // calls update its buttons.
            tools = new BaseEditorToolBar(this, hasToolbar, editable, isHtml);

            //setup HTML content
            Document doc = text.getDocument();

            if (doc is SolrivikHtmlDocument)
            {
                SolrivikHtmlDocument idoc = (SolrivikHtmlDocument)text.getDocument();
                idoc.setDocumentProperties(persistentDocProperties);
                idoc.setPreservesUnknownTags(false);
                URL theURLBase = getBase();
                if (theURLBase != null)
                {
                    idoc.setBase(theURLBase);
                }
                // keep the caret in place while the content is cleared
                BlockingNavigationFilter navigationFilter = new BlockingNavigationFilter();
                text.setNavigationFilter(navigationFilter);
                try
                {
                    text.getDocument().remove(0, text.getDocument().getLength());
                }
                catch (BadLocationException)
                {
                    // ignore
                }
                text.setNavigationFilter(null);
            }
            text.addFocusListener(new SelectionFocusListener(this));
            hyperlinkListener = new DefaultHyperlinkListener(this);
            text.addHyperlinkListener(hyperlinkListener);

            text.addMouseListener(new PopupMouseListener(this));
            addMouseListener(new FocusRequestMouseListener(this));

            fireCaretUpdateForToolbar();
            updateCursor();
            SpellCheckerProxy.enableAutoSpell(text, isAutoSpellCheck());
            // Edits made during construction are discarded, and the listener is added only after
            // the document has been cleared, so the user cannot undo into the initial setup.
            undoManager.discardAllEdits();
            doc.addUndoableEditListener(undoManager);

            undoAction.updateState();
            redoAction.updateState();

            allowImagePaste(editorHtmlConfig.isAllowInternalImages());
            // The empty initial document becomes the unchanged baseline.
            setUnChanged();
            text.setBackground(Color.WHITE);

            // The popup is built at the end, once the kit, actions and editable state are final.
            createPopup(popup);
            setFocusable(true);
            addFocusListener(new FocusRedirectListener(this));
        }

        /// <summary>
        /// Sets an empty border to the text pane that depends on the content type.
        /// </summary>
        private void adjustTextpaneBorders(bool isHtml)
        {
            // The border is replaced only when the insets change, which avoids a new layout on
            // every load. HTML gets 3 pixels and plain text 8.
            Insets current = text.getBorder().getBorderInsets(text);
            Insets insets = isHtml ? new Insets(3, 3, 3, 3) : new Insets(8, 8, 8, 8);
            if (!insets.equals(current))
            {
                text.setBorder(new EmptyBorder(insets));
            }
        }

        private void notifyNewModel(bool isHtml, bool external, Document doc)
        {
            if (!isHtml)
            {
                text.setTransferHandler(new SolrivikHtmlTransferHandler(text));
            }
            // The undo listener is taken off before the caret reset and the toolbar updates, and
            // added back after discardAllEdits. The new document therefore starts with an empty
            // undo history.
            doc.removeUndoableEditListener(undoManager);
            text.setCaretPosition(0);
            fireCaretUpdateForToolbar();
            updateCursor();
            tools.notifyFormat(isHtml);
            tools.setEnableFormatButtons(isHtml);
            // Only loads from outside (setText, setPage) reset the unchanged baseline. An internal
            // load keeps the previous original for isChanged().
            if (external)
            {
                setUnChanged();
            }

            // Automatic spell checking is active only when the toolbar enables it and the pane is
            // editable.
            SpellCheckerProxy.enableAutoSpell(text, isAutoSpellCheck() && isEditable());
            undoManager.discardAllEdits();
            doc.addUndoableEditListener(undoManager);
            undoAction.updateState();
            redoAction.updateState();
            allowImagePaste(editorHtmlConfig.isAllowInternalImages());
        }

        /// <summary>
        /// Scroll to the anchor of the URL if there is one.
        /// </summary>
        private void scrollToAnchor(URL url)
        {
            if (url.getRef() == null)
            {
                // no anchor
                return;
            }
            SolrivikHtmlDocument doc = (SolrivikHtmlDocument)text.getDocument();
            // The anchor is passed through the same string cache as the attributes, because
            // findAnchorElement compares by reference.
            string anchor = SolrivikHtmlDocument.getCachedString(url.getRef());
            try
            {
                // Encoded anchors such as %20 are decoded before the search. If decoding fails,
                // the raw ref is used.
                anchor = URLDecoder.decode(anchor, "UTF-8");
            }
            catch (UnsupportedEncodingException)
            {
                // ignore
            }
            // The search starts at the first root element, and an element counts if its name or
            // its id matches.
            Element element = findAnchorElement(anchor, doc.getRootElements()[0]);
            if (element != null)
            {
                try
                {
                    Rectangle r = text.modelToView(element.getStartOffset());
                    int height = ((JComponent)this.text).getVisibleRect().height;
                    if (r != null)
                    {
                        // The target rect is at least as high as the viewport, so the anchor is
                        // scrolled to the top of the view and not just barely into view.
                        r.height = height <= r.height ? r.height : height;
                        ((JComponent)this.text).scrollRectToVisible(r);
                    }
                }
                catch (BadLocationException e)
                {
                    if (Logger.doesLog(1))
                    {
                        Logger.error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Detect if the actions should be enabled or disabled. Copy and cut are only enabled if there is a selection.
        /// All other actions use their own enabled state.
        /// </summary>
        private bool isActionEnabled(Action action)
        {
            // Components without an action, such as spell check submenus, stay enabled.
            if (action == null)
            {
                return true;
            }
            // A nameless action is compared as an empty string, so it falls through to its own
            // enabled state.
            string id = action.getValue(Action.__Fields.NAME) == null ? "" : action.getValue(Action.__Fields.NAME).ToString();
            if (id == "copy-to-clipboard" || id == "cut-to-clipboard")
            {
                // Copy and cut are enabled only when there is a selection, that is when start and
                // end differ.
                return text.getSelectionStart() != text.getSelectionEnd();
            }
            return action.isEnabled();
        }

        /// <summary>
        /// Gets a copy of the {@link Dictionary} containing the document properties.
        /// </summary>
        /// <returns> the {@link Dictionary} containing the document properties. </returns>
        public virtual Dictionary getDocumentProperties()
        {
            if (persistentDocProperties == null)
            {
                persistentDocProperties = new AnonymousDictionary(this, 2);
            }

            if (text != null && text.getDocument() != null)
            {
                Document document = text.getDocument();
                if (document is SolrivikHtmlDocument)
                {
                    Dictionary props = ((AbstractDocument)document).getDocumentProperties();

                    // The document's own properties are merged into the persistent set. The check
                    // for the same instance avoids copying a dictionary onto itself when the
                    // document already shares it.
                    if (props != null && props != persistentDocProperties)
                    {
                        Enumeration keys = props.keys();

                        while (keys.hasMoreElements())
                        {
                            object key = keys.nextElement();
                            object value = props.get(key);
                            persistentDocProperties.put(key, value);
                        }
                    }
                }
            }
            return persistentDocProperties;
        }

        /// <summary>
        /// Create the editor kit based on the {@link SolrivikHtmlConfiguration}.
        /// </summary>
        protected internal virtual StyledEditorKit createEditorKit(bool isHtml)
        {
            EditorKit kit = (text == null ? null : text.getEditorKit());
            if (isHtml)
            {
                SolrivikHtmlEditorKit types;
                // A SetPageEditorKit is not reused for text loads. It fires editorContent events
                // for setPage, so a new SolrivikHtmlEditorKit is made instead.
                if (kit is SolrivikHtmlEditorKit && !(kit is SetPageEditorKit))
                {
                    types = (SolrivikHtmlEditorKit)kit;
                }
                else
                {
                    types = new SolrivikHtmlEditorKit(textAntiAlias);
                }
                types.setDefaultConfig(editorHtmlConfig);
                return types;
            }
            else if (kit != null && kit.GetType() == typeof(StyledEditorKit))
            {
                return (StyledEditorKit)kit;
            }
            else
            {
                return new StyledEditorKit();
            }
        }

        protected internal virtual URL getBase()
        {
            return @base;
        }

        /// <summary>
        /// Update the toolbar by notify all {@link CaretListener}.
        /// </summary>
        private void fireCaretUpdateForToolbar()
        {
            CaretListener[] listener1 = text.getCaretListeners();
            if (listener1 != null)
            {
                CaretEvent @event = new SimpleCaretEvent(text, 0, 0);
                foreach (CaretListener caretListener in listener1)
                {
                    caretListener.caretUpdate(@event);
                }
            }
        }

        /// <summary>
        /// Updates the cursor of the editor with the correct cursor for the current state.
        /// </summary>
        private void updateCursor()
        {
            if (isEditable())
            {
                text.setCursor(Cursor.getPredefinedCursor(Cursor.TEXT_CURSOR));
            }
            else
            {
                text.setCursor(Cursor.getPredefinedCursor(Cursor.DEFAULT_CURSOR));
            }
            EditorKit kit = text.getEditorKit();
            if (kit is SolrivikHtmlEditorKit)
            {
                ((SolrivikHtmlEditorKit)kit).setDefaultCursor(text.getCursor());
            }
        }

        /// <seealso cref="setAutoSpellCkeck(bool)"/>
        /// <returns> true if auto spellcheck is enabled </returns>
        protected internal virtual bool isAutoSpellCheck()
        {
            // Without a toolbar, automatic spell checking counts as off.
            return tools != null && tools.isAutoSpellCheck();
        }

        /// <summary>
        /// Disable or enable the paste of images from the clipboard direct into the editor.
        /// </summary>
        /// <param name="allowImagePaste"> true to allow the paste of images; false otherwise </param>
        public virtual void allowImagePaste(bool allowImagePaste)
        {
            editorHtmlConfig.setAllowInternalImages(allowImagePaste);
            // The state of the document and the toolbar is updated only when the toolbar provides
            // an add image action. The configuration is always updated.
            Action addImgAction = tools.getAddImageAction();
            if (addImgAction != null)
            {
                addImgAction.setEnabled(allowImagePaste);
                tools.setAddImageEnabled(addImgAction.isEnabled());
                if (text != null)
                {
                    Document document = text.getDocument();
                    if (document != null && document is SolrivikHtmlDocument)
                    {
                        ((SolrivikHtmlDocument)document).setAllowInternalImages(allowImagePaste);
                    }
                }
            }
        }

        /// <summary>
        /// Notifies the interface, that the current state was the original state. It is used to determine if changes exsits.<br/>
        /// Default the method is called after a page or text was loaded.
        /// </summary>
        public virtual void setUnChanged()
        {
            compactOriginalText = getText();
            originalIsHtml = isHtml();
        }

        protected internal virtual void createPopup(JPopupMenu popupMenu)
        {
            if (SpellCheckerProxy.isSpellCheckerAvailable() && isEditable())
            {
                SpellCheckActivation testerAc5 = new SpellCheckActivation(this, popupMenu);
                SpellCheckerProxy.activate(testerAc5);
                putClientProperty("activator", testerAc5);
            }
            if (isEditable())
            {
                createActionComponent(new HyperlinkActionPopup(text), "hyperlinkpopup", null, popup);
            }
            ActionMap actionMap = text.getActionMap();
            Action copyAction = actionMap.get("copy-to-clipboard");
            Action cutAction = actionMap.get("cut-to-clipboard");
            Action pasteAction = actionMap.get("paste-from-clipboard");
            Action pastePlainAction = actionMap.get("paste-from-clipboard-plain");
            Action copyPlainAction = actionMap.get("copy-to-clipboard-plain");

            // Find appropriate accelerators for the actions
            InputMap inputMap = text.getInputMap();
            KeyStroke[] allKeys = inputMap.allKeys();
            if (copyAction != null || cutAction != null || pasteAction != null || pastePlainAction != null)
            {
                if (copyAction != null)
                {
                    createActionComponent(copyAction, "copy", getAccelerator(allKeys, inputMap, "copy-to-clipboard", KeyEvent.VK_C), popup);
                }
                addPlainAction(copyPlainAction, false, "copy-to-clipboard", "copycontent", KeyEvent.VK_C, inputMap, allKeys);

                if (cutAction != null && isEditable())
                {
                    createActionComponent(cutAction, "cut", getAccelerator(allKeys, inputMap, "cut-to-clipboard", KeyEvent.VK_X), popup);
                }
                if (pasteAction != null && isEditable())
                {
                    createActionComponent(pasteAction, "paste", getAccelerator(allKeys, inputMap, "paste-from-clipboard", KeyEvent.VK_V), popup);
                }
                addPlainAction(pastePlainAction, true, "paste-from-clipboard", "pastecontent", KeyEvent.VK_V, inputMap, allKeys);
                popupMenu.add(new JSeparator());
            }

            EditorKit kit = text.getEditorKit();
            if (kit is SolrivikHtmlEditorKit)
            {
                List additionalActions = ((SolrivikHtmlEditorKit)kit).getCurrentCustomActions();
                for (Iterator iter = additionalActions.iterator(); iter.hasNext();)
                {
                    Action action = (Action)iter.next();
                    popupMenu.add(action);
                }
                // A separator follows the kit's custom actions only when there is at least one of
                // them.
                if (additionalActions.size() > 0)
                {
                    popupMenu.add(new JSeparator());
                }
            }
            // The source code entry is always the last one in the popup.
            popupMenu.add(actionMap.get("sourcecode"));
        }

        /// <returns> true if editable. false otherwise </returns>
        public virtual bool isEditable()
        {
            return text.isEditable();
        }

        /// <summary>
        /// Create a component for the MenuItem.
        /// </summary>
        private void createActionComponent(Action a, string i18nKey, KeyStroke keyStroke, JPopupMenu menu)
        {
            JMenuItem mi = new JMenuItem(a);
            mi.setText(HtmlEditorUtils.getTranslation("popup." + i18nKey));
            mi.setToolTipText(HtmlEditorUtils.getTranslation("popup." + i18nKey + "Help"));
            mi.setAccelerator(keyStroke);

            mi.setIcon(HtmlEditorUtils.getResourceImage(i18nKey + "image.gif"));

            mi.setHorizontalTextPosition(SwingConstants.__Fields.TRAILING);
            mi.setVerticalTextPosition(SwingConstants.__Fields.CENTER);

            menu.add(mi);
        }

        private KeyStroke getAccelerator(KeyStroke[] allKeys, InputMap inputMap, string actionKey, int fallBackKey)
        {
            for (int i = 0; i < allKeys.Length; i++)
            {
                KeyStroke keyStroke = allKeys[i];
                // The first pass looks for a key bound to the action that uses the usual letter
                // (for example C for copy). Only if none is found does the second pass take any
                // key bound to the action.
                if (keyStroke.getKeyCode() == fallBackKey && (object)actionKey == inputMap.get(keyStroke))
                {
                    return keyStroke;
                }
            }
            for (int i = 0; i < allKeys.Length; i++)
            {
                KeyStroke keyStroke = allKeys[i];
                if ((object)actionKey == inputMap.get(keyStroke))
                {
                    return keyStroke;
                }
            }
            // Null means the action has no key in this map, and the menu item then shows no
            // accelerator.
            return null;
        }

        /// Add a special copy paste for the plain-text only
        private void addPlainAction(Action action, bool requiresEditable, string key, string name, int keyCode, InputMap inputMap, KeyStroke[] allKeys)
        {
            if (action != null && (isEditable() || !requiresEditable))
            {
                try
                {
                    // Reading the clipboard and checking the permission throw when clipboard
                    // access is denied. The catch then leaves the plain entry out of the menu.
                    Toolkit.getDefaultToolkit().getSystemClipboard();
                    if (java.lang.System.getSecurityManager() != null)
                    {
                        java.lang.System.getSecurityManager().checkPermission(new AWTPermission("accessClipboard"));
                    }
                    KeyStroke keyStroke = getAccelerator(allKeys, inputMap, key, keyCode);
                    // The plain variant shows the same key as the normal action with Shift added,
                    // for example Ctrl+C becomes Ctrl+Shift+C.
                    createActionComponent(action, name, KeyStroke.getKeyStroke(keyStroke.getKeyCode(), keyStroke.getModifiers() + InputEvent.SHIFT_DOWN_MASK), popup);
                }
                catch (System.Exception)
                {
                    if (Logger.doesLog(2))
                    {
                        Logger.warning("Unable to install Copy/Paste-Plain action due to security restrictions");
                    }
                }
            }
        }

        /// <returns> true if the content html</returns>
        /// <seealso cref="JEditorPane.getContentType()"/>
        public virtual bool isHtml()
        {
            return string.Equals("text/html", text.getContentType(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sets the text url. Show the content of the URL in the editor area. With tags because the textpane will be
        /// initialized with an <see cref="EditorKit"/>. <br/>
        /// Scroll to the top of the content after loading unless the client property <see cref="PROPERTY_AUTO_SCROLL"/>
        /// is set to false.
        /// </summary>
        /// <param name="page"> URL for the content </param>
        public virtual void setPage(URL page)
        {
            PageLoadListener pageLoadListener = null;
            try
            {
                // The id is incremented before the load, so isLoading() reports true until
                // PageLoadedTask moves finishedID.
                loadingID++;
                setBase(page);
                // setPage needs the kit that reports read completion. Without it the load would
                // never finish.
                if (!(text.getEditorKit() is SetPageEditorKit))
                {
                    text.setEditorKit(new SetPageEditorKit(this));
                }
                setFontScale(fontScale);

                // The same page is read again, so the content event of this load is fired.
                if (page != null && page.equals(text.getPage()))
                {
                    text.getDocument().putProperty(Document.__Fields.StreamDescriptionProperty, null);
                }
                pageLoadListener = new PageLoadListener(this, page);
                text.addPropertyChangeListener("editorContent", pageLoadListener);
                text.setPage(page);
            }
            catch (System.Exception e)
            {
                if (pageLoadListener != null)
                {
                    text.removePropertyChangeListener("editorContent", pageLoadListener);
                }
                if (Logger.doesLog(1))
                {
                    Logger.error("Unable to open page: " + page);
                    Logger.error(e);
                }
                // If setPage fails, an error page with the URL is shown as HTML through the normal
                // text load.
                java.lang.StringBuilder html = new java.lang.StringBuilder();
                html.append("<html><head><title>");
                html.append(HtmlEditorUtils.getTranslation("setPageErrorH1"));
                html.append("</title></head><body><h1>");
                html.append(HtmlEditorUtils.getTranslation("setPageErrorH1"));
                html.append("</h1><p>");
                html.append(HtmlEditorUtils.getTranslation("setPageErrorBody1"));
                html.append(page == null ? "<no URL>" : page.toString());
                html.append(HtmlEditorUtils.getTranslation("setPageErrorBody2"));
                html.append("</p></body></html>");
                setText(html.toString(), true);
            }
        }

        /// <summary>
        /// Find the element whose name or id attribute matches the anchor.
        /// </summary>
        /// <param name="anchor"> the anchor value of a name or id attribute </param>
        /// <param name="root"> the root element from where we want to start the search including root items </param>
        /// <returns> the targeting HTML Element or null </returns>
        private Element findAnchorElement(string anchor, Element root)
        {
            anchor = SolrivikHtmlDocument.getCachedString(anchor);
            if (root is AbstractDocument.BranchElement)
            {
                AbstractDocument.BranchElement branch = (AbstractDocument.BranchElement)root;
                for (int iChildren = 0; iChildren < branch.getElementCount(); iChildren++)
                {
                    Element child = branch.getElement(iChildren);
                    AttributeSet attr = child.getAttributes();
                    if (attr.isDefined(HTML.Attribute.NAME))
                    {
                        object value = attr.getAttribute(HTML.Attribute.NAME);
                        if ((object)anchor == value)
                        {
                            return child;
                        }
                    }
                    if (attr.isDefined(HTML.Attribute.ID) && (object)anchor == attr.getAttribute(HTML.Attribute.ID))
                    {
                        return child;
                    }
                    // The search is depth first, so the first match in document order wins.
                    Element childSearch = findAnchorElement(anchor, child);
                    if (childSearch != null)
                    {
                        return childSearch;
                    }
                }
            }
            return null;
        }

        internal virtual int setText(string str, bool isHtml, bool external)
        {
            // The id is taken once into a local, so this load keeps its own number even if another
            // load increments loadingID before the task starts. For example, two quick calls get
            // ids 5 and 6, and only 6 can finish.
            int actionid = ++loadingID; // make it local to prevent change while we didnt set it yet.
            LoaderData data = new LoaderData(this, actionid, isHtml, external);
            // Asynchronous load gives the caller the time to set additional attributes to the document.
            new Thread(new TextLoaderTask(this, data, str)).start();
            return actionid;
        }

        /// <returns> Text from the {@link #getEditor()}. </returns>
        public virtual string getText()
        {
            return text.getText();
        }

        public virtual void setEditable(bool editable)
        {
            bool oldEditable = isEditable();
            if (oldEditable != editable)
            {
                text.setEditable(editable);

                // The caret is shown only when the pane is editable and holds the focus.
                if (isEditable() && text.isFocusOwner())
                {
                    text.getCaret().setVisible(true);
                }
                else
                {
                    text.getCaret().setVisible(false);
                }
                tools.setEditable(editable);
                firePropertyChange("editable", oldEditable, editable);
                // The popup is rebuilt later, because its entries for cut, paste and the spell
                // checker depend on whether the pane is editable.
                SwingUtilities.invokeLater(new PopupRebuilder(this));
            }
            updateCursor();
            undoAction.updateState();
            redoAction.updateState();
        }

        /// <summary>
        /// Retrieve the default font for new text or deleted font.
        /// </summary>
        /// <returns> the default font </returns>
        public virtual Font getDefaultFont()
        {
            return defaultFont;
        }

        /// <summary>
        /// Checks if the content of the editor is plain text. That mean that there are no styles applied. This method checks
        /// the CSS nodes in the HTML and also for font sizes in the InlineStyle.
        /// </summary>
        /// <returns> true if plain text; false otherwise. </returns>
        private bool isOnlyPlainTextNode(Element elem)
        {
            object name = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
            if (!(name is HTML.Tag))
            {
                return false;
            }
            HTML.Tag tag = (HTML.Tag)name;
            // Text runs and line breaks are always plain. Any tag other than body, div, p, span,
            // html or implied is not.
            if (tag == HTML.Tag.CONTENT || tag == HTML.Tag.BR)
            {
                return true;
            }
            if (tag != HTML.Tag.BODY && tag != HTML.Tag.DIV && tag != HTML.Tag.P && tag != HTML.Tag.SPAN
                && tag != HTML.Tag.HTML && tag != HTML.Tag.IMPLIED)
            {
                return false;
            }
            if (name != HTML.Tag.HTML)
            {
                AttributeSet attributes2 = elem.getAttributes();
                for (Enumeration en = attributes2.getAttributeNames(); en.hasMoreElements();)
                {
                    object key = en.nextElement();
                    // StyleConstants, temporary style keys and the size attribute are ignored.
                    // Font size and background are allowed only on p and implied paragraphs, and
                    // any other attribute counts as styling.
                    if (key is StyleConstants || key is TemporaryStyle.Attribute || key == HTML.Attribute.SIZE)
                    {
                        continue;
                    }
                    if ((name == HTML.Tag.P || name == HTML.Tag.IMPLIED) && (key == CSS.Attribute.FONT_SIZE || key == CSS.Attribute.BACKGROUND_COLOR))
                    {
                        continue;
                    }
                    return false;
                }
            }
            int count = elem.getElementCount();
            for (int i = 0; i < count; i++)
            {
                if (!isOnlyPlainTextNode(elem.getElement(i)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Insert the given HTML text at the position of the caret. If the document is HTML, the HTML-Parser will be used to
        /// parse the text.
        /// </summary>
        /// <param name="htmlText"> the HTML text </param>
        public virtual void insertHtml(string htmlText)
        {
            if (htmlText == null)
            {
                return;
            }
            try
            {
                Caret caret = text.getCaret();
                int @from = Math.min(caret.getMark(), caret.getDot());
                int to = Math.max(caret.getMark(), caret.getDot());
                bool isHtml = "text/html".Equals(text.getContentType());
                // Text is parsed as HTML only when the document is HTML and the text contains a
                // '<'. Otherwise it is converted to plain text and replaces the selection.
                if (isHtml && htmlText.IndexOf('<') >= 0)
                {
                    Document doc = text.getDocument();
                    if (doc is SolrivikHtmlDocument)
                    {
                        ((SolrivikHtmlDocument)doc).pasteHTML(htmlText, @from, to);
                        // After pasteHTML the caret is collapsed to the start of the selection
                        // range.
                        caret.setDot(Math.min(caret.getMark(), caret.getDot()));
                    }
                    else
                    {
                        text.replaceSelection("");
                        EditorKit kit = text.getEditorKit();
                        kit.read(new StringReader(htmlText), doc, text.getCaretPosition());
                    }
                }
                else
                {
                    text.replaceSelection(HtmlConverter.html2text(htmlText));
                }
            }
            catch (System.Exception e)
            {
                HtmlEditorUtils.printStackTrace(e);
            }
        }

        /// <summary>
        /// Sets a document property with specified name.
        /// </summary>
        /// <param name="key"> the non-<code>null</code> property name </param>
        /// <param name="value"> the attribute value </param>
        public virtual void setDocumentProperty(object key, object value)
        {
            if (persistentDocProperties == null)
            {
                persistentDocProperties = new AnonymousDictionary(this, 2);
            }
            persistentDocProperties.put(key, value);

            Document document = text.getDocument();
            if (document != null && document is SolrivikHtmlDocument)
            {
                ((SolrivikHtmlDocument)document).setDocumentProperty(key, value);
            }
        }

        private void setFontScaled(Font font)
        {
            if (fontScale != 1)
            {
                // With a scale of 1.5, a 12 pt font becomes 18.
                font = font.deriveFont((float)(font.getSize() * fontScale));
            }
            text.setFont(font);
        }

        /// <summary>
        /// Sets the actual URL base. The base is used for load external documents relative to the <code>base</code>.
        /// </summary>
        /// <param name="base"> the URL base for all relative links </param>
        public virtual void setBase(URL @base)
        {
            if (@base != null)
            {
                try
                {
                    @base.toURI();
                }
                catch (URISyntaxException)
                {
                    // try to use at least the path to construct a base
                    try
                    {
                        // When the URL is not a valid URI, its whole string is used as the path of
                        // a new URI, which escapes the illegal characters. If that also fails, the
                        // original URL is kept.
                        URI uri = new URI(null, @base.toString(), null);
                        this.@base = uri.toURL();
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        Logger.error(ex);
                    }
                }
            }
            this.@base = @base;
        }

        /// <summary>
        /// Set an new font scale factor depend of <code>scale</code>.
        /// </summary>
        /// <param name="scale"> the font scale factor between 0.1 and 10. 1&gt; is a large font. 1&lt; is a small font. </param>
        public virtual void setFontScale(float scale)
        {
            // The scale is limited to the range 0.1 to 10. For example, 0.05 becomes 0.1 and 12
            // becomes 10.
            if (scale < 0.1)
            {
                scale = 0.1f;
            }
            if (scale > 10f)
            {
                scale = 10f;
            }
            fontScale = scale;
            // prepare base font size
            if (((JEditorPane)text).getEditorKit() is SolrivikHtmlEditorKit)
            {
                ((SolrivikHtmlEditorKit)((JEditorPane)text).getEditorKit()).setFontScale(scale);
            }
            // The first call takes the pane's current font as the default, so later scaling always
            // starts from the unscaled size.
            if (defaultFont == null)
            {
                defaultFont = text.getFont();
            }
            setFontScaled(defaultFont);
        }

        public virtual void setText(string str, bool isHtml)
        {
            setText(str, isHtml, true);
        }

        public override void requestFocus()
        {
            text.requestFocusInWindow();
        }

        /// <param name="enabled"> false = spell check is disabled; true = spell check is enabled </param>
        protected internal virtual void setAutoSpellCkeck(bool enabled)
        {
            SpellCheckerProxy.enableAutoSpell(text, enabled);
            tools.setAutoSpellSelected(enabled);
        }

        /// <summary>
        /// Default implementation adds no buttons. Can be overwritten to add own buttons.
        /// </summary>
        protected internal virtual void addButtons(List defaultComponents, List editComponents, List formatComponents)
        {
        }

        protected internal virtual bool hasFormatButton()
        {
            return true;
        }

        /// <summary>
        /// Show the document of the URL. If the URL points to the current page only the anchor is scrolled into view.
        /// </summary>
        /// <param name="url"> the URL to show </param>
        /// <param name="target"> the target frame name </param>
        public virtual void showDocument(URL url, string target)
        {
            if (url == null)
            {
                return;
            }
            URL currentBase = getBase();
            string basePath = currentBase == null ? null : currentBase.getPath();
            string path = url.getPath();
            // Two URLs count as the same page when both paths are null or both are equal. Only
            // then, and only for HTML with a ref, is the view scrolled without loading.
            bool samePage = (basePath == null && path == null) || (basePath != null && path != null && basePath.Equals(path));
            if (samePage && url.getRef() != null && isHtml())
            {
                scrollToAnchor(url);
            }
            else
            {
                setPage(url);
            }
        }

        /// <summary>
        /// Sets the text and returns the load id of this text.
        /// </summary>
        public virtual int setTextWithLoadID(string str, bool isHtml)
        {
            return setText(str, isHtml, true);
        }

        /// <returns> the id of the last finished load </returns>
        public virtual int getCurrentLoadID()
        {
            return finishedID;
        }

        /// <summary>
        /// Called if a text was loaded. Default implementation adjusts the borders and informs all listeners.
        /// </summary>
        protected internal virtual void textLoaded()
        {
            adjustTextpaneBorders(isHtml());
            for (Iterator iter = loadListeners.iterator(); iter.hasNext();)
            {
                TextLoadListener listener = (TextLoadListener)iter.next();
                listener.notifyTextLoaded(text.getDocument());
            }
        }

        /// <returns> true if the content was changed since the last {@link #setUnChanged()}. </returns>
        public virtual bool isChanged()
        {
            // During a load the text is in a half-replaced state, so it is reported as unchanged
            // instead of being compared with the stored original.
            if (loadingID != finishedID)
            {
                return false; // still loading
            }
            // A switch between HTML and plain text counts as a change even when getText() returns
            // the same string.
            return isHtml() != originalIsHtml || !getText().Equals(compactOriginalText);
        }

        /// <summary>
        /// A text is currently loaded if this method returns true.
        /// </summary>
        /// <returns> true if the text is currently set; false otherwise. </returns>
        public virtual bool isLoading()
        {
            return loadingID != finishedID;
        }

        public virtual void setTextShowMode()
        {
            setEditable(false);
            tools.setToolbarVisible(false);
        }

        public override void setEnabled(bool enabled)
        {
            text.setEnabled(enabled);
            tools.setEnabled(enabled);

            base.setEnabled(enabled);
            undoAction.updateState();
            redoAction.updateState();
        }

        /// <returns> the editor </returns>
        public virtual JTextPane getEditor()
        {
            return text;
        }

        /// <returns> toolbar toolbar </returns>
        public virtual JToolBar getToolbar()
        {
            return tools.getToolbar();
        }

        /// <returns> toolBarController </returns>
        public virtual BaseEditorToolBar getToolBarController()
        {
            return tools;
        }

        /// <summary>
        /// Determines if the content is text only. If the content is HTML, this method will return false if some kind of
        /// styles (bold; italic; size) are set in the HTML.
        /// </summary>
        /// <returns> true, if the HTML-Content contains only textnodes and breaks </returns>
        internal virtual bool isOnlyPlainText()
        {
            Document document = text.getDocument();
            if (!(document is SolrivikHtmlDocument))
            {
                return true;
            }
            SolrivikHtmlDocument htmlDoc = (SolrivikHtmlDocument)document;
            Styles style = htmlDoc.getStyleSheet("INLINE");
            // Every rule added to the inline style sheet beyond its initial rules counts as
            // styling.
            if (style != null && style.getRuleCount() > style.getInitialCount())
            {
                return false;
            }
            int pos = document.getLength();
            Element rootElement = document.getDefaultRootElement();
            // With a default font set, every content leaf must use exactly that font. Any other
            // font, size or style counts as formatting.
            if (getDefaultFont() != null)
            {
                for (int i = 0; i < pos; i++)
                {
                    Element cellar = ElementUtils.getLeafAt(rootElement, i);
                    if (cellar != null && cellar.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.CONTENT)
                    {
                        Font font = SolrivikHtmlDocument.getFont(cellar);
                        if (!font.equals(getDefaultFont()))
                        {
                            return false;
                        }
                    }
                }
            }
            return isOnlyPlainTextNode(rootElement);
        }

        /// <summary>
        /// Insert HTML content of the passed editor at the position of the caret.
        /// </summary>
        public virtual void insertFrom(BaseEditor editor)
        {
            JTextPane otherDoc = editor.text;
            Caret caret = otherDoc.getCaret();
            int selectionStart = Math.min(caret.getDot(), caret.getMark());
            int selectionEnd = Math.max(caret.getDot(), caret.getMark());
            string textInBytes = null;
            try
            {
                // With a selection, only that range is written through the source editor's kit.
                // Without one, or if writing fails, the whole text is taken.
                if (selectionStart != selectionEnd)
                {
                    StringWriter writer = new StringWriter();
                    otherDoc.getEditorKit().write(writer, otherDoc.getDocument(), selectionStart, selectionEnd - selectionStart);
                    textInBytes = writer.toString();
                }
            }
            catch (System.Exception e)
            {
                HtmlEditorUtils.printStackTrace(e);
            }
            if (textInBytes == null)
            {
                textInBytes = otherDoc.getText();
            }
            // The source editor's type decides the conversion, not the type of this editor.
            if (!editor.isHtml())
            {
                // Plain source text is converted to HTML using the preformatted descriptor from
                // this editor's properties, which may be null.
                object o = persistentDocProperties.get(SolrivikHtmlDocument.PREFORMATTED_DESCRIPTOR);
                string encoding = o == null ? null : o.ToString();
                textInBytes = HtmlConverter.text2html(textInBytes, null, true, encoding);
            }
            insertHtml(textInBytes);
        }

        /// <summary>
        /// Adds an action listener to this editor.
        /// </summary>
        /// <param name="listener"> the custom {@link ActionListener ActionListeners } </param>
        public virtual void addActionListener(ActionListener listener)
        {
            listenerList.add(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ActionListener).TypeHandle), listener);
        }

        /// <summary>
        /// Get the delivered images as before found in the HTML document. Hint: the result is <code>null</code> if the
        /// document is not a HTML document.
        /// </summary>
        /// <returns> persistent <see cref="EmbeddedImage"/>. Can be null. </returns>
        public virtual EmbeddedImage[] getEmbeddedImages()
        {
            if (text != null && text.getDocument() != null && text.getDocument() is SolrivikHtmlDocument)
            {
                return ((SolrivikHtmlDocument)text.getDocument()).getEmbeddedImages();
            }
            return null;
        }

        /// <summary>
        /// Returns the undo manager for this editor.
        /// </summary>
        /// <returns> the {@link UndoManager} </returns>
        public virtual UndoManager getUndoManager()
        {
            return undoManager;
        }

        public override Dimension getPreferredSize()
        {
            if (isPreferredSizeSet())
            {
                return base.getPreferredSize();
            }
            else
            {
                return base.getMinimumSize();
            }
        }

        public override Dimension getMinimumSize()
        {
            Dimension dim = base.getMinimumSize();
            // The minimum width is at most 100 pixels, so the panel can still be made narrow.
            // getPreferredSize uses this minimum unless a preferred size was set.
            if (dim.width > 100)
            {
                dim.width = 100;
            }
            return dim;
        }

        /// <summary>
        /// Sets the html configuration for this editor.
        /// </summary>
        /// <param name="htmlConfiguration"> new html configuration </param>
        public virtual void setConfiguration(SolrivikHtmlConfiguration htmlConfiguration)
        {
            if (editorHtmlConfig == htmlConfiguration)
            {
                return;
            }
            editorHtmlConfig = htmlConfiguration;

            if (text != null && text.getDocument() is SolrivikHtmlDocument)
            {
                // The configuration is put on the current document directly and then through
                // setDocumentProperty, so the next documents get it too.
                text.getDocument().putProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, editorHtmlConfig);
                setDocumentProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, editorHtmlConfig);
                // The kit is created again, so it picks up the new configuration.
                text.setEditorKit(createEditorKit(true));
            }
        }

        /// <summary>
        /// Sets the default font. Use this method instead of {@link #setFont(Font)} to set the font for new text and remove
        /// any empty text that might have been added while setting the default.
        /// </summary>
        /// <param name="defaultFont"> the font as a non-<code>null</code> value </param>
        public virtual void setDefaultFont(Font defaultFont)
        {
            if (defaultFont != null)
            {
                // A point size is turned into pixels here. setDefaultFontPX turns pixels into
                // points for the document property, so the stored property holds the same unit in
                // both cases.
                float size = LengthUnit.getPXforPT(defaultFont.getSize());
                Font font = defaultFont.deriveFont(size);
                this.defaultFont = font;
                // The document property gets the font exactly as passed, while the field keeps the
                // size converted to pixels.
                setDocumentProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, defaultFont);
            }
            else
            {
                this.defaultFont = null;
                setDocumentProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, null);
            }
            if (((JEditorPane)text).getEditorKit() is SolrivikHtmlEditorKit)
            {
                ((SolrivikHtmlEditorKit)((JEditorPane)text).getEditorKit()).forceUpdateInputAttributes(text);
            }
            else
            {
                // For a kit that is not HTML, a caretUpdate property event asks listeners to
                // refresh the input attributes.
                text.firePropertyChange("caretUpdate", null, text.getDocument());
            }
            fireCaretUpdateForToolbar();
        }

        /// <summary>
        /// Sets the default font with a size in pixel. Use this method instead of {@link #setFont(Font)} to set the font
        /// for new text and remove any empty text that might have been added while setting the default.
        /// </summary>
        /// <param name="defaultFont"> the font as a non-<code>null</code> value </param>
        public virtual void setDefaultFontPX(Font defaultFont)
        {
            if (defaultFont != null)
            {
                setDocumentProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, defaultFont.deriveFont(LengthUnit.getPTforPX(defaultFont.getSize())));
                if (((JEditorPane)text).getEditorKit() is SolrivikHtmlEditorKit)
                {
                    ((SolrivikHtmlEditorKit)((JEditorPane)text).getEditorKit()).forceUpdateInputAttributes(text);
                }
                else
                {
                    text.firePropertyChange("caretUpdate", null, text.getDocument());
                }
                fireCaretUpdateForToolbar();
            }
            else
            {
                setDocumentProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, null);
            }
            this.defaultFont = defaultFont;
            setFontScaled(defaultFont);
        }

        /// <summary>
        /// Set the default HTML properties for the document.
        /// </summary>
        /// <param name="properties"> a map with key - value pairs for each property </param>
        public virtual void setDocumentProperties(Dictionary properties)
        {
            // The set is cleared first, so getDocumentProperties creates a fresh dictionary and
            // fills it from the current document before the given properties are laid over it.
            persistentDocProperties = null;
            persistentDocProperties = getDocumentProperties();
            // copy the document properties over to the current one
            Enumeration keys = properties.keys();
            while (keys.hasMoreElements())
            {
                object key = keys.nextElement();
                object value = properties.get(key);
                persistentDocProperties.put(key, value);
            }
        }

        /// <summary>
        /// Show the link URL in a tooltip when moving the mouse over a link.
        /// </summary>
        /// <param name="showLinkURL"> true to show the link URL </param>
        public virtual void setShowLinkURL(bool showLinkURL)
        {
            this.showLinkURL = showLinkURL;
        }

        /// <summary>
        /// Checks if the link-URL should be shown when moving the mouse over a link.
        /// </summary>
        /// <returns> true if the link-URL is shown </returns>
        public virtual bool isShowLinkURL()
        {
            return showLinkURL;
        }

        /// <summary>
        /// Set a custom {@link HyperlinkHandler} that is called if a hyperlink is clicked.
        /// </summary>
        /// <param name="handler"> the custom {@link HyperlinkHandler} </param>
        public virtual void setCustomHyperlinkHandler(HyperlinkHandler handler)
        {
            if (hyperlinkListener != null)
            {
                hyperlinkListener.setCustomHyperlinkHandler(handler);
            }
        }

        /// <summary>
        /// Set a custom {@link PasteFileHandler} that converts files to html content during paste
        /// </summary>
        /// <param name="handler"> custom {@link PasteFileHandler} </param>
        public virtual void setCustomPasteHandler(PasteFileHandler handler)
        {
            text.putClientProperty("PasteFileHandler", handler);
            TransferHandler callback = text.getTransferHandler();
            if (callback != null && callback is SolrivikHtmlTransferHandler)
            {
                ((SolrivikHtmlTransferHandler)callback).updatePasteFileHandler();
            }
        }

        /// <summary>
        /// Anti alias text rendering for html text documents.
        /// </summary>
        /// <param name="enabled"> true to enable text anti aliasing. </param>
        public virtual void setTextAntiAlias(bool enabled)
        {
            this.textAntiAlias = enabled;
        }

        /// <summary>
        /// Show/hide the search toolbar buttons
        /// </summary>
        /// <param name="visible"> true to show search toolbar </param>
        public virtual void setSearchVisible(bool visible)
        {
            tools.setSearchVisible(visible);
        }

        /// <summary>
        /// Add a {@link TextLoadListener} that is called if the loaded document are ready.
        /// </summary>
        /// <param name="listener"> the {@link TextLoadListener} to add </param>
        public virtual void addTextLoadListener(TextLoadListener listener)
        {
            loadListeners.add(listener);
        }

        /// <summary>
        /// Remove a added {@link TextLoadListener} from this editor instance.
        /// </summary>
        /// <param name="listener"> the {@link TextLoadListener} to remove </param>
        public virtual void removeTextLoadListener(TextLoadListener listener)
        {
            loadListeners.remove(listener);
        }

        /// <summary>
        /// Set to false to suppress the text selection.
        /// </summary>
        /// <param name="enabled"> the flag for text selection capabilities. true is the default. </param>
        public virtual void setTextSelectionEnabled(bool enabled)
        {
            if (enabled)
            {
                // Installing the UI again restores the default caret that NoSelectionCaret
                // replaced.
                text.getUI().installUI(text);
            }
            else
            {
                text.setCaret(new NoSelectionCaret());
            }
        }

        /// <summary>
        /// The text pane of the editor that creates its editor kit with the editor and can hide the mouse position.
        /// </summary>
        [System.Serializable]
        private class EditorTextPane : SolrivikTextPane
        {
            private readonly bool isHtml;
            private readonly BaseEditor outerInstance;

            internal EditorTextPane(BaseEditor outerInstance, bool isHtml)
            {
                this.outerInstance = outerInstance;
                this.isHtml = isHtml;
            }

            protected override EditorKit createDefaultEditorKit()
            {
                // The base constructor calls this before outerInstance is assigned. A plain
                // StyledEditorKit covers that call.
                if (outerInstance == null)
                {
                    // called from the base constructor before the editor is known
                    return new StyledEditorKit();
                }
                // While the editor's own text field is still unset (during its constructor), the
                // constructor flag decides the content type. After that, the current content type
                // decides.
                return outerInstance.createEditorKit(outerInstance.text == null ? isHtml : outerInstance.isHtml());
            }

            public override Point getMousePosition()
            {
                // While the keyboard popup is being built, the pane reports no mouse position, so
                // hover effects do not follow a mouse that happens to lie over the text.
                return outerInstance.fakeMousePosition ? null : base.getMousePosition();
            }

            public override Point getMousePosition(bool allowChildren)
            {
                return outerInstance.fakeMousePosition ? null : base.getMousePosition(allowChildren);
            }
        }

        /// <summary>
        /// Shows the popup menu at the caret position.
        /// </summary>
        [System.Serializable]
        private class ShowPopupAction : AbstractAction
        {
            private readonly BaseEditor outerInstance;

            internal ShowPopupAction(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public override void actionPerformed(ActionEvent @event)
            {
                SolrivikTextPane text = outerInstance.text;
                if (!text.isEditable())
                {
                    return;
                }
                try
                {
                    Caret caret = text.getCaret();
                    Rectangle r = text.modelToView(caret.getDot());
                    // The flag is reset in finally, so a failure while building the popup never
                    // leaves the pane without a mouse position.
                    outerInstance.fakeMousePosition = true;

                    outerInstance.popup.removeAll();
                    outerInstance.createPopup(outerInstance.popup);
                    Component[] components = outerInstance.popup.getComponents();
                    foreach (Component component in components)
                    {
                        if (component is JMenuItem)
                        {
                            ((JMenuItem)component).setEnabled(outerInstance.isActionEnabled(((JMenuItem)component).getAction()));
                        }
                    }
                    // The popup opens just below the caret line. For example, a caret box at y 40
                    // with height 15 places the menu at y 55.
                    outerInstance.popup.show(text, r.x, r.y + r.height);
                }
                catch (BadLocationException ex)
                {
                    ex.printStackTrace(java.lang.System.err);
                }
                finally
                {
                    outerInstance.fakeMousePosition = false;
                }
            }
        }

        /// <summary>
        /// Updates the format buttons if the editor kit changes.
        /// </summary>
        private class EditorKitChangeListener : PropertyChangeListener
        {
            private readonly BaseEditor outerInstance;

            internal EditorKitChangeListener(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void propertyChange(PropertyChangeEvent evt)
            {
                if ("editorKit".Equals(evt.getPropertyName()))
                {
                    object oldValue = evt.getOldValue();
                    // An old value of null is the first kit installed during construction, so the
                    // toolbar is not updated for it.
                    if (oldValue == null)
                    {
                        return;
                    }
                    System.Type oldClass = oldValue.GetType();
                    System.Type newClass = evt.getNewValue().GetType();
                    // Only a change of kit class updates the format buttons and the source code
                    // action. Replacing a kit with one of the same class does nothing.
                    if (oldClass != newClass)
                    {
                        bool isHtml2 = evt.getNewValue() is SolrivikHtmlEditorKit;
                        outerInstance.tools.notifyFormat(isHtml2);
                        outerInstance.tools.setEnableFormatButtons(isHtml2);
                        // When the kit changes to the plain StyledEditorKit, a fresh kit and its
                        // default document are set, so plain text is never kept inside an HTML
                        // document.
                        if (newClass == typeof(StyledEditorKit))
                        {
                            outerInstance.text.setEditorKit(new StyledEditorKit());
                            outerInstance.text.setDocument(((StyledEditorKit)outerInstance.text.getEditorKit()).createDefaultDocument());
                        }
                        outerInstance.sourceCodeAction.setEnabled(isHtml2);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches the focus events of the text pane as focus events of the editor.
        /// </summary>
        private class FocusForwarder : FocusListener
        {
            private readonly BaseEditor outerInstance;

            internal FocusForwarder(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            /// <summary>
            /// Dispatch the focus event with the editor as source.
            /// </summary>
            /// <param name="ev"> the {@link FocusEvent} </param>
            private void processFocusEvent(FocusEvent ev)
            {
                // The event is created again with the editor as source, so listeners on the panel
                // see focus changes of the inner pane.
                ev = new FocusEvent(outerInstance, ev.getID(), ev.isTemporary(), ev.getOppositeComponent());
                outerInstance.processFocusEvent(ev);
            }

            public virtual void focusGained(FocusEvent ev)
            {
                processFocusEvent(ev);
            }

            public virtual void focusLost(FocusEvent ev)
            {
                processFocusEvent(ev);
            }
        }

        private class SelectionFocusListener : FocusListener
        {
            private readonly BaseEditor outerInstance;

            internal SelectionFocusListener(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void focusGained(FocusEvent e)
            {
                outerInstance.text.getCaret().setSelectionVisible(true);
            }

            public virtual void focusLost(FocusEvent e)
            {
            }
        }

        private class FocusRedirectListener : FocusListener
        {
            private readonly BaseEditor outerInstance;

            internal FocusRedirectListener(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void focusLost(FocusEvent e)
            {
            }

            public virtual void focusGained(FocusEvent e)
            {
                // Focus that reaches the panel itself is passed on to the text pane.
                outerInstance.requestFocus();
            }
        }

        private class FocusRequestMouseListener : MouseAdapter
        {
            private readonly BaseEditor outerInstance;

            internal FocusRequestMouseListener(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public override void mousePressed(MouseEvent me)
            {
                outerInstance.text.requestFocusInWindow();
            }
        }

        private class PopupMouseListener : MouseAdapter
        {
            private readonly BaseEditor outerInstance;

            internal PopupMouseListener(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            private void showPopup(MouseEvent me)
            { //show this events popup.
                // The popup trigger comes on press on some platforms and on release on others, so
                // both events are handled.
                if (me.isPopupTrigger() && outerInstance.isEnabled())
                {
                    outerInstance.popup.removeAll();
                    outerInstance.createPopup(outerInstance.popup);
                    Component[] components = outerInstance.popup.getComponents();
                    foreach (Component component in components)
                    {
                        if (component is JMenuItem)
                        {
                            ((JMenuItem)component).setEnabled(outerInstance.isActionEnabled(((JMenuItem)component).getAction()));
                        }
                    }
                    outerInstance.popup.show(me.getComponent(), me.getX(), me.getY());
                }
            }

            public override void mousePressed(MouseEvent me)
            {
                if (!outerInstance.hasFocus())
                {
                    outerInstance.text.requestFocusInWindow();
                }
                showPopup(me);
            }

            public override void mouseReleased(MouseEvent me)
            {
                showPopup(me);
            }
        }

        /// <summary>
        /// Navigation filter that does not move the caret.
        /// </summary>
        private class BlockingNavigationFilter : NavigationFilter
        {
            public override void moveDot(NavigationFilter.FilterBypass fb, int dot, Position.Bias bias)
            {
            }

            public override void setDot(NavigationFilter.FilterBypass fb, int dot, Position.Bias bias)
            {
            }
        }

        /// <summary>
        /// Adds the spell checker menus to the popup menu if the spell checker is active.
        /// </summary>
        private class SpellCheckActivation : SpellCheckerProxy.ActivationCallback
        {
            private readonly JPopupMenu popupMenu;
            private readonly BaseEditor outerInstance;

            internal SpellCheckActivation(BaseEditor outerInstance, JPopupMenu popupMenu)
            {
                this.outerInstance = outerInstance;
                this.popupMenu = popupMenu;
            }

            public virtual void setActive(bool active)
            {
                // The activator property is cleared once the spell checker answers, and the menus
                // are added at the top of the popup.
                outerInstance.putClientProperty("activator", null);
                if (active)
                {
                    JMenu checkerMenu = SpellCheckerProxy.createCheckerMenu();
                    JMenu languagesMenu = SpellCheckerProxy.createLanguagesMenu();
                    JSeparator separator = new JSeparator();
                    // The items are inserted at index 0 in reverse order, so the final order is
                    // checker menu, languages menu, separator.
                    popupMenu.add(separator, 0);
                    popupMenu.add(languagesMenu, 0);
                    popupMenu.add(checkerMenu, 0);
                }
            }
        }

        private class PopupRebuilder : Runnable
        {
            private readonly BaseEditor outerInstance;

            internal PopupRebuilder(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void run()
            {
                outerInstance.popup.removeAll();
                outerInstance.createPopup(outerInstance.popup);
            }
        }

        /// <summary>
        /// Listens for the loaded content of <see cref="setPage(URL)"/>.
        /// </summary>
        private class PageLoadListener : PropertyChangeListener
        {
            private readonly URL url;
            private readonly BaseEditor outerInstance;

            internal PageLoadListener(BaseEditor outerInstance, URL url)
            {
                this.outerInstance = outerInstance;
                this.url = url;
            }

            public virtual void propertyChange(PropertyChangeEvent evt)
            {
                // wait for editor to paint, before requesting visible rect
                SwingUtilities.invokeLater(new PageLoadedTask(this));
                // The listener removes itself after the first content event, so every setPage
                // handles exactly one load.
                outerInstance.text.removePropertyChangeListener("editorContent", this);
            }

            private class PageLoadedTask : Runnable
            {
                private readonly PageLoadListener listener;

                internal PageLoadedTask(PageLoadListener listener)
                {
                    this.listener = listener;
                }

                public virtual void run()
                {
                    BaseEditor editor = listener.outerInstance;
                    Document document = editor.text.getDocument();
                    // While the parser still holds the document lock, the task queues itself again
                    // on the EDT. It keeps doing so until the document is free, and only then
                    // reads positions or finishes the load.
                    if (document is SolrivikHtmlDocument && ((SolrivikHtmlDocument)document).isLocked())
                    {
                        // Do not work with a locked document. Try it again later.
                        SwingUtilities.invokeLater(this);
                        return;
                    }
                    if (listener.url != null && listener.url.getRef() != null)
                    {
                        editor.scrollToAnchor(listener.url);
                    }
                    // A page load finishes by taking the current loadingID. setPage increments
                    // loadingID, so this also completes the page load in isLoading().
                    editor.finishedID = editor.loadingID;
                    editor.notifyNewModel(editor.isHtml(), true, editor.text.getDocument());
                    editor.textLoaded();
                }
            }
        }

        /// <summary>
        /// Creates the new document in a background thread and starts the steps that finish the load on the EDT.
        /// </summary>
        private class TextLoaderTask : Runnable
        {
            private readonly LoaderData data;
            private readonly string str;
            private readonly BaseEditor outerInstance;

            internal TextLoaderTask(BaseEditor outerInstance, LoaderData data, string str)
            {
                this.outerInstance = outerInstance;
                this.data = data;
                this.str = str;
            }

            public virtual void run()
            {
                try
                {
                    // The kit and document are created off the EDT, and the pane still shows the
                    // old document until ModelLoader installs this one.
                    data.kit = outerInstance.createEditorKit(data.isHtml);
                    data.doc = data.kit.createDefaultDocument();
                    if (data.isHtml)
                    {
                        SolrivikHtmlDocument idoc = (SolrivikHtmlDocument)data.doc;
                        idoc.setDocumentProperties(outerInstance.persistentDocProperties);
                        idoc.setPreservesUnknownTags(false);
                        URL theURLBase = outerInstance.getBase();
                        if (theURLBase != null)
                        {
                            idoc.setBase(theURLBase);
                        }
                    }

                    if (Logger.doesLog(4))
                    {
                        Logger.debug("Set Text: " + str);
                    }

                    // remove all area highlighting
                    Highlighter hilit = outerInstance.text.getHighlighter();
                    // Highlights are removed from the end to the front, so removing one does not
                    // shift the entries still to be processed.
                    Highlighter.Highlight[] array = hilit.getHighlights();
                    for (int i = array.Length; --i >= 0;)
                    {
                        Highlighter.Highlight hi = array[i];
                        hilit.removeHighlight(hi);
                    }

                    // The new document may contain default content, which is removed so that only
                    // the parsed text remains.
                    data.doc.remove(0, data.doc.getLength());
                    // For a null or empty string the document stays empty.
                    if (str != null && str.Length > 0)
                    {
                        StringReader r = new StringReader(str);
                        data.kit.read(r, data.doc, 0);
                    }
                    EDTLoader loader = new EDTLoader(outerInstance, data);
                    loader.add(new InitKitLoader(outerInstance));
                    loader.add(new ModelLoader(outerInstance));
                    loader.add(new NewModelNotifyLoader(outerInstance));
                    loader.add(new SizeUpdateLoader(outerInstance));
                    loader.add(new UpdatePopupLoader(outerInstance));
                    loader.start();
                }
                catch (System.Exception t)
                {
                    // On failure, finishedID is only moved if no newer load has started. That ends
                    // isLoading() for this load without hiding a newer load that is still running.
                    if (data.thisActionID == outerInstance.loadingID)
                    {
                        outerInstance.finishedID = outerInstance.loadingID;
                    }
                    Logger.error(t);
                }
            }
        }

        /// <summary>
        /// A deferred setText to support EDT safe setText. The steps are run one after the other in the EDT.
        /// </summary>
        private class EDTLoader
        {
            private readonly BaseEditor outerInstance;
            private readonly LoaderData data;
            /// <summary>
            /// The steps list is filled on the loader thread before start and then used only from
            /// the EDT.
            /// </summary>
            private readonly List steps = new ArrayList();

            public EDTLoader(BaseEditor outerInstance, LoaderData data)
            {
                this.outerInstance = outerInstance;
                this.data = data;
            }

            public virtual void add(LoaderStep step)
            {
                steps.add(step);
                step.setLoader(this);
            }

            public virtual void start()
            {
                next();
            }

            public virtual void next()
            {
                if (steps.size() == 0)
                {
                    return;
                }
                // Steps are taken from the front in the order they were added: kit, model, notify,
                // size, popup. Once the list is empty, next() does nothing.
                LoaderStep step = (LoaderStep)steps.remove(0);
                step.start(data);
            }
        }

        /// <summary>
        /// A single step of the <see cref="EDTLoader"/>. It is only executed if no newer load was started.
        /// </summary>
        private abstract class LoaderStep : Runnable
        {
            private LoaderData data;
            private EDTLoader edtLoader;
            internal readonly BaseEditor outerInstance;

            internal LoaderStep(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public abstract void execute(LoaderData data);

            public virtual void setLoader(EDTLoader edtLoader)
            {
                this.edtLoader = edtLoader;
            }

            public virtual void start(LoaderData data)
            {
                this.data = data;
                // A step runs only while its load is still the newest one and has not been
                // overtaken by a finished load. If setText or setPage is called again, loadingID
                // moves past thisActionID, and every step still queued for the older load returns
                // without doing anything.
                if (data.thisActionID != outerInstance.loadingID || data.thisActionID <= outerInstance.finishedID)
                {
                    return;
                }
                SwingUtilities.invokeLater(this);
            }

            public virtual void run()
            {
                // The check is repeated on the EDT because another setText may raise loadingID
                // between invokeLater and the run. A stale step must not replace the document of
                // the newer load.
                if (data.thisActionID != outerInstance.loadingID || data.thisActionID <= outerInstance.finishedID)
                {
                    return;
                }
                try
                {
                    execute(data);
                    // The next step is queued only after this one succeeds, so the steps keep
                    // their order across separate EDT turns and never run at the same time.
                    edtLoader.next();
                }
                catch (System.Exception e)
                {
                    // If a step fails, the remaining steps are dropped. The popup is still rebuilt
                    // and listeners are still told, so the UI is not left waiting. finishedID is
                    // not moved here.
                    outerInstance.popup.removeAll();
                    outerInstance.createPopup(outerInstance.popup);
                    outerInstance.textLoaded();
                    if (Logger.doesLog(1))
                    {
                        Logger.error(e);
                    }
                }
            }
        }

        private class LoaderData
        {
            internal readonly BaseEditor outerInstance;

            internal readonly int thisActionID;
            internal readonly bool isHtml;
            internal readonly bool isExternal;
            /// <summary>
            /// kit and doc are filled by the background task before the first step is queued.
            /// </summary>
            internal EditorKit kit;
            internal Document doc;

            internal LoaderData(BaseEditor outerInstance, int thisActionID, bool isHtml, bool isExternal)
            {
                this.outerInstance = outerInstance;
                this.thisActionID = thisActionID;
                this.isHtml = isHtml;
                this.isExternal = isExternal;
            }
        }

        private class InitKitLoader : LoaderStep
        {
            internal InitKitLoader(BaseEditor outerInstance) : base(outerInstance)
            {
            }

            public override void execute(LoaderData data)
            {
                // prepare the Document
                if (!data.isHtml)
                {
                    // For plain text, a fresh styled document is installed first, so the HTML
                    // document is dropped before the loader's own kit is set.
                    StyledEditorKit nkit = outerInstance.createEditorKit(false);
                    outerInstance.text.setEditorKit(nkit);
                    outerInstance.text.setDocument(nkit.createDefaultDocument());
                    outerInstance.text.setEditorKit(data.kit);
                }
                else
                {
                    // An HTML kit is set only if its class differs, because setEditorKit would
                    // otherwise replace the document.
                    if (outerInstance.text.getEditorKit().GetType() != data.kit.GetType())
                    {
                        outerInstance.text.setEditorKit(data.kit);
                    }
                }
                // The font scale is applied again, because a new kit starts with its own scale.
                outerInstance.setFontScale(outerInstance.fontScale);
            }
        }

        private class ModelLoader : LoaderStep
        {
            internal ModelLoader(BaseEditor outerInstance) : base(outerInstance)
            {
            }

            public override void execute(LoaderData data)
            {
                outerInstance.setFontScale(outerInstance.fontScale);
                outerInstance.adjustTextpaneBorders(data.isHtml);
                try
                {
                    outerInstance.text.setDocument(data.doc);
                }
                catch (System.Exception e)
                {
                    if (Logger.doesLog(1))
                    {
                        Logger.error(e);
                    }
                }
            }
        }

        private class NewModelNotifyLoader : LoaderStep
        {
            internal NewModelNotifyLoader(BaseEditor outerInstance) : base(outerInstance)
            {
            }

            public override void execute(LoaderData data)
            {
                outerInstance.notifyNewModel(data.isHtml, data.isExternal, data.doc);
            }
        }

        private class SizeUpdateLoader : LoaderStep
        {
            internal SizeUpdateLoader(BaseEditor outerInstance) : base(outerInstance)
            {
            }

            public override void execute(LoaderData data)
            {
                try
                {
                    // The preferred size is asked for once so the views are laid out before the
                    // popup is rebuilt and the pane scrolls.
                    outerInstance.text.getPreferredSize();
                }
                catch (System.NullReferenceException e)
                {
                    if (Logger.doesLog(1))
                    {
                        Logger.error(e);
                    }
                }
            }
        }

        private class UpdatePopupLoader : LoaderStep
        {
            internal UpdatePopupLoader(BaseEditor outerInstance) : base(outerInstance)
            {
            }

            public override void execute(LoaderData data)
            {
                // Setting finishedID here marks the load as finished. isChanged() and isLoading()
                // switch back to normal comparison from this point on.
                outerInstance.finishedID = data.thisActionID;
                outerInstance.popup.removeAll();
                outerInstance.createPopup(outerInstance.popup);
                outerInstance.textLoaded();
                // Scrolling to the top is skipped only when the client property is exactly
                // Boolean.FALSE. A null or any other value still scrolls.
                if (!Boolean.FALSE.equals(outerInstance.getClientProperty(PROPERTY_AUTO_SCROLL)))
                {
                    outerInstance.text.scrollRectToVisible(new Rectangle(0, 0, 0, 0));
                }
            }
        }

        /// <summary>
        /// Document properties that apply a new html configuration to the editor.
        /// </summary>
        [System.Serializable]
        private class AnonymousDictionary : Hashtable
        {
            private readonly BaseEditor outerInstance;

            internal AnonymousDictionary(BaseEditor outerInstance, int capacity) : base(capacity)
            {
                this.outerInstance = outerInstance;
            }

            public override object put(object key, object value)
            {
                // put is synchronized, because the background loader and the EDT both use this
                // dictionary.
                lock (this)
                {
                    // Putting an HTML configuration into the properties also applies it to the
                    // editor. setConfiguration returns early for the same instance, which ends the
                    // recursion through setDocumentProperty.
                    if (key == SolrivikHtmlDocument.PROPERTY_CONFIGURATION && value != null && value is SolrivikHtmlConfiguration)
                    {
                        outerInstance.setConfiguration((SolrivikHtmlConfiguration)value);
                    }
                    return base.put(key, value);
                }
            }
        }

        /// generate CaretEvents
        [System.Serializable]
        public class SimpleCaretEvent : CaretEvent
        {
            private const long serialVersionUID = -6561566333480275448L;
            private int dot;
            private int mark;

            public SimpleCaretEvent(object source, int dot, int mark) : base(source)
            {
                this.dot = dot;
                this.mark = mark;
            }

            public override int getDot()
            {
                return dot;
            }

            public override int getMark()
            {
                return mark;
            }
        }

        /// <summary>
        /// Undo manager that merges edits which happen in fast succession into one edit.
        /// </summary>
        [System.Serializable]
        private class EditorUndoManager : UndoManager, Runnable
        {
            private const long serialVersionUID = 447739009751130194L;
            private CompoundEdit recent;
            private long lastDoTime;
            private const int EVENT_LATENCY_TOLERANCE = 10; // time in millisec between two editing steps to still count as one Edit
            private readonly BaseEditor outerInstance;

            internal EditorUndoManager(BaseEditor outerInstance)
            {
                this.outerInstance = outerInstance;
                recent = null;
                lastDoTime = 0L;
            }

            public override void undoableEditHappened(UndoableEditEvent ev)
            {
                // Edits that arrive less than 10 ms after the last compound edit was started are
                // added to it, so one user action that fires several document events is undone in
                // one step.
                if (recent != null && (java.lang.System.currentTimeMillis() - lastDoTime) < EVENT_LATENCY_TOLERANCE)
                {
                    // Edits happened quite fast -> merge Edits into one single Edit
                    recent.addEdit(ev.getEdit());
                }
                else
                {
                    // end previous edit if recent edit is known
                    if (recent != null)
                    {
                        recent.end();
                    }

                    // create new (compound) Edit
                    recent = new ClosedCompoundEdit();
                    recent.addEdit(ev.getEdit());
                    // The manager receives the compound edit instead of the single edit, so later
                    // fast edits that are added to recent become part of the same undo entry.
                    ev = new UndoableEditEvent(ev.getSource(), recent);

                    base.undoableEditHappened(ev);
                    lastDoTime = java.lang.System.currentTimeMillis();

                    // update the undo and redo state
                    SwingUtilities.invokeLater(this);
                }
            }

            public override void undo()
            {
                lock (this)
                {
                    if (recent != null)
                    {
                        // The open compound edit is closed before undoing, so edits that arrive
                        // after the undo start a new entry instead of joining the one just undone.
                        recent.end();
                    }
                    base.undo();
                    // Dropping recent makes sure the next edit never merges into an edit that has
                    // already been undone.
                    recent = null;
                }
            }

            public virtual void run()
            {
                outerInstance.undoAction.updateState();
                outerInstance.redoAction.updateState();
            }

            [System.Serializable]
            private class ClosedCompoundEdit : CompoundEdit
            {
                public override bool isInProgress()
                {
                    // The compound edit reports that it is not in progress even before end(), so
                    // UndoManager can undo it while fast edits are still being merged into it.
                    return false;
                }
            }
        }

        [System.Serializable]
        private class NoSelectionCaret : DefaultCaret
        {
            private const long serialVersionUID = -3468079662160318085L;

            internal NoSelectionCaret()
            {
            }

            public override void setSelectionVisible(bool vis)
            {
                base.setSelectionVisible(false);
            }

            public override void setDot(int dot)
            {
                // This caret always stays at offset 0, so no selection can be made.
                base.setDot(0);
            }

            public override void moveDot(int dot)
            {
                base.moveDot(0);
            }
        }

        /// <summary>
        /// Editor Kit which notifies the editor if the content of <see cref="setPage(URL)"/> was read.
        /// </summary>
        [System.Serializable]
        public class SetPageEditorKit : SolrivikHtmlEditorKit
        {
            private const string PROPERTY_EDITOR_CONTENT = "editorContent";

            private readonly BaseEditor editor;

            public SetPageEditorKit(BaseEditor editor)
            {
                this.editor = editor;
                if (editor.editorHtmlConfig != null)
                {
                    setDefaultConfig(editor.editorHtmlConfig);
                }
            }

            public override SolrivikHtmlDocument createDefaultDocument()
            {
                // A page document starts with a copy of the editor's persistent properties
                // (configuration, default font and so on), because setPage does not pass through
                // TextLoaderTask.
                SolrivikHtmlDocument doc = (SolrivikHtmlDocument)base.createDefaultDocument();
                //copy the document properties of the editor over to the new one
                if (editor.persistentDocProperties != null)
                {
                    Dictionary docProperties = doc.getDocumentProperties();
                    Enumeration keys = editor.persistentDocProperties.keys();
                    while (keys.hasMoreElements())
                    {
                        object key = keys.nextElement();
                        docProperties.put(key, editor.persistentDocProperties.get(key));
                    }
                }
                return doc;
            }

            public override void read(Reader @in, Document doc, int pos)
            {
                try
                {
                    base.read(@in, doc, pos);
                }
                catch (System.Exception t)
                {
                    // A charset change is thrown again so that JEditorPane can read the page again
                    // with the new charset. Any other error is only printed.
                    if (t is ChangedCharSetException)
                    {
                        throw (ChangedCharSetException)t;
                    }
                    HtmlEditorUtils.printStackTrace(t);
                }
                finally
                {
                    // editorContent is fired even when reading fails, so the PageLoadListener that
                    // setPage registered is always removed and the load can finish.
                    editor.text.firePropertyChange(PROPERTY_EDITOR_CONTENT, null, null);
                }
            }
        }

        /// <summary>
        /// Redo action of the editor.
        /// </summary>
        [System.Serializable]
        private class RedoAction : AbstractAction
        {
            private const long serialVersionUID = 5558159401954793463L;
            private readonly BaseEditor outerInstance;

            public RedoAction(BaseEditor outerInstance) : base("Redo")
            {
                this.outerInstance = outerInstance;
            }

            internal virtual void updateState()
            {
                setEnabled(outerInstance.undoManager.canRedo());
                // The toolbar button follows only canRedo, not the editable and enabled checks in
                // isEnabled.
                outerInstance.tools.setRedoButtonEnabled(outerInstance.undoManager.canRedo());
                putValue(Action.__Fields.SHORT_DESCRIPTION, outerInstance.undoManager.getRedoPresentationName());
            }

            public override bool isEnabled()
            {
                // Undo and redo are refused on a disabled or read-only pane, even when the manager
                // has edits left.
                return outerInstance.text.isEnabled() && outerInstance.text.isEditable() && base.isEnabled();
            }

            public override void actionPerformed(ActionEvent e)
            {
                if (!isEnabled())
                {
                    return;
                }
                try
                {
                    outerInstance.undoManager.redo();
                }
                catch (CannotRedoException ex)
                {
                    HtmlEditorUtils.printStackTrace(ex);
                }
                updateState();
                outerInstance.undoAction.updateState();
            }
        }

        /// <summary>
        /// Undo action of the editor.
        /// </summary>
        [System.Serializable]
        private class UndoAction : AbstractAction
        {
            private const long serialVersionUID = -338168489010023258L;
            private readonly BaseEditor outerInstance;

            public UndoAction(BaseEditor outerInstance) : base("Undo")
            {
                this.outerInstance = outerInstance;
            }

            public virtual void updateState()
            {
                setEnabled(outerInstance.undoManager.canUndo());
                outerInstance.tools.setUndoButtonEnabled(outerInstance.undoManager.canUndo());
                putValue(Action.__Fields.SHORT_DESCRIPTION, outerInstance.undoManager.getUndoPresentationName());
            }

            public override bool isEnabled()
            {
                return outerInstance.text.isEnabled() && outerInstance.text.isEditable() && base.isEnabled();
            }

            public override void actionPerformed(ActionEvent e)
            {
                if (!isEnabled())
                {
                    return;
                }
                try
                {
                    outerInstance.undoManager.undo();
                }
                catch (CannotUndoException ex)
                {
                    HtmlEditorUtils.printStackTrace(ex);
                }
                updateState();
                outerInstance.redoAction.updateState();
            }
        }

        /// <summary>
        /// Listener that getting informed if the document as loaded normally. Not for partially loaded documents. Just to
        /// distiguish a complete load of the document and the automatic immediatly modifications of the document.<br/>
        /// Add a TextLoadListener if you need a direct notification that text is set. If you need to modify the document to
        /// your need you must use {@link SolrivikHtmlDocument#lockDocument()} with SwingUtilities.invokeLater to get the result.
        /// </summary>
        public interface TextLoadListener
        {
            void notifyTextLoaded(Document d);
        }
    }

}
