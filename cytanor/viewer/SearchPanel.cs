/*
 * Runs a text search over a report and lists the hits in a navigation tab. The user types a phrase
 * and sets the whole-word, regular-expression and case options, and the panel starts a
 * SearchProgress on the report view one page after lastPage. Hits reported through Open are held
 * in pendingResults and move into results when Select runs. SearchStatusUpdater and
 * ResultListRefresher then update the status message, the Next button and the list on the Swing
 * event thread. Selecting or clicking a hit asks the report panel to render its pages. A newer
 * report timestamp empties the results, and all panels share one static search history model.
 */
using System;

namespace cytanor.viewer
{
    [Serializable]
    public class SearchPanel : javax.swing.JPanel, INavigationPanel, NavigationTab, ViewerComponent
    {
        /// <summary>
        /// Static, so every panel's combo box shows one shared history list; SearchAction caps it
        /// at 50 entries.
        /// </summary>
        private static javax.swing.DefaultComboBoxModel searchHistory;

        /// <summary>
        /// Hits the list displays. ResultListRefresher hands this Vector to the JList, and the
        /// selection listener indexes into it, so the list and the Vector must stay the same
        /// length.
        /// </summary>
        private java.util.Vector results;

        /// <summary>
        /// Hits reported through Open since the last search step; they reach results only when
        /// Select runs.
        /// </summary>
        private java.util.Vector pendingResults;

        private SwingNavigationView navigationView;

        private javax.swing.JPanel inputPanel;

        private javax.swing.JComboBox searchComboBox;

        private javax.swing.JPanel optionsPanel;

        private javax.swing.JCheckBox wholeWordCheckBox;

        private javax.swing.JCheckBox regexCheckBox;

        private javax.swing.JCheckBox caseSensitiveCheckBox;

        private javax.swing.JButton searchButton;

        private javax.swing.JScrollPane resultScrollPane;

        private javax.swing.JList resultList;

        private javax.swing.JPanel buttonPanel;

        private javax.swing.JButton nextButton;

        private javax.swing.JButton closeButton;

        /// <summary>
        /// Report timestamp the current results belong to. TimestampChangeListener compares
        /// incoming timestamps against it.
        /// </summary>
        private long timestamp;

        /// <summary>
        /// True only while Select is changing the report timestamp; reload reads it to decide
        /// whether to wipe the panel.
        /// </summary>
        private bool selecting;

        private SearchResult hoveredResult;

        private javax.swing.Action searchAction;

        private RenderData reportData;

        private string searchText;

        private bool wholeWord;

        private bool caseSensitive;

        private bool regularExpression;

        /// <summary>
        /// Page the last search step stopped at. A new search sets it to 0, so StartSearch begins
        /// at page 1.
        /// </summary>
        private int lastPage;

        private javax.swing.Action continueAction;

        /// <summary>
        /// Running or last search; it is cancelled when a new search starts or the panel closes.
        /// </summary>
        private SearchProgress currentSearch;

        private java.awt.@event.KeyListener navigationKeyListener;

        private javax.swing.@event.ListSelectionListener resultSelectionListener;

        private java.awt.@event.MouseListener resultMouseListener;

        private java.awt.@event.MouseMotionListener resultMouseMotionListener;

        private javax.swing.Action closeAction;

        private static java.awt.Font DEFAULT_FONT;

        private javax.swing.ListCellRenderer resultCellRenderer;

        /// <summary>
        /// Added to the report view in init and removed in CloseSearchAction, which needs this same
        /// instance to detach it.
        /// </summary>
        private java.beans.PropertyChangeListener timestampListener;

        /// <summary>
        /// Returns the page ranges of the selected hit, or null when no row is selected.
        /// </summary>
        internal virtual PageTextRange[] GetSelectedPages()
        {
            var result = (SearchResult)resultList.getSelectedValue();
            return ((result != null) ? result.pages : null);
        }

        private void StartSearch()
        {
            // Options are packed as bit flags: whole word 1, case sensitive 2, regex 4. With whole
            // word and regex on, the value is 1 | 4 = 5. The start page is lastPage + 1: 1 for a
            // new search, and 8 after a step that stopped at page 7.
            this.currentSearch = new SearchProgress(this.navigationView.GetReportView(), this, this.searchText, this.lastPage + 1, 
                                (this.wholeWord ? 1 : 0) | 
                                (this.caseSensitive ? 2 : 0) | 
                                (this.regularExpression ? 4 : 0)
                            );
            this.currentSearch.startProgress();
        }

        private void RefreshResultList()
        {
            // Queued onto the Swing event thread, so the list model is replaced there whichever
            // thread calls this.
            javax.swing.SwingUtilities.invokeLater(new ResultListRefresher(this));
        }

        private void init()
        {
            setRequestFocusEnabled(true);
            setFocusable(true);
            repaint();
            results = new java.util.Vector();
            pendingResults = new java.util.Vector();
            inputPanel = new javax.swing.JPanel();
            inputPanel.setRequestFocusEnabled(true);
            inputPanel.setFocusable(true);
            inputPanel.setLayout(new java.awt.GridBagLayout());
            // Anchor 13 is EAST and fill 2 is HORIZONTAL, with a 10-pixel bottom inset. One
            // constraints object is reused for every add because GridBagLayout copies the
            // constraints on each add, so later changes to gridy do not affect rows already added.
            java.awt.GridBagConstraints constraints = new java.awt.GridBagConstraints(0, 0, 1, 1, 1f, 0f, 13, 2, new java.awt.Insets(0, 0, 10, 0), 0, 0);
            javax.swing.JPanel labelPanel = new javax.swing.JPanel();
            labelPanel.setLayout(new javax.swing.BoxLayout(labelPanel, 2));
            javax.swing.JLabel label = new javax.swing.JLabel(i18n.Messages.getMsg("search.word_or_phrase"));
            labelPanel.add(label);
            labelPanel.add(javax.swing.Box.createHorizontalGlue());
            inputPanel.add(labelPanel, constraints);
            // Built on the shared static model, so entries added from any panel appear here. The
            // combo registers itself as a listener on that model, which is why CloseSearchAction
            // later unregisters it.
            searchComboBox = new javax.swing.JComboBox(searchHistory);
            searchComboBox.setEditable(true);
            searchComboBox.setName("Vtf_SearchInput");
            searchComboBox.setRequestFocusEnabled(true);
            searchComboBox.setFocusable(true);
            // Listeners go on the editor's text component, not the combo, because keystrokes and
            // text edits happen in that component.
            javax.swing.text.JTextComponent jTextComponent = (javax.swing.text.JTextComponent)searchComboBox.getEditor().getEditorComponent();
            jTextComponent.addKeyListener(new EnterKeyAdapter(this));
            jTextComponent.getDocument().addDocumentListener(new SearchTextListener(this, jTextComponent));
            // Deferred to a later event-dispatch turn, so it runs after the constructor returns
            // and the panel can be placed in a container.
            javax.swing.SwingUtilities.invokeLater(new ShowAndFocusSearch(this));
            // Input map 1 is WHEN_ANCESTOR_OF_FOCUSED_COMPONENT, so Enter
            // anywhere inside the panel triggers the search.
            javax.swing.KeyStroke keyStroke = javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ENTER, 0);
            javax.swing.InputMap inputMap = getInputMap(1);
            inputMap.put(keyStroke, "enter");
            // searchAction must exist before this line; the constructor creates it before calling
            // init.
            getActionMap().put("enter", searchAction);
            constraints.gridy = 1;
            inputPanel.add(searchComboBox, constraints);
            optionsPanel = new javax.swing.JPanel();
            // Axis 3 is PAGE_AXIS, which stacks the option rows vertically. Each check box sits in
            // its own LINE_AXIS panel with trailing glue, which keeps it at the left edge.
            optionsPanel.setLayout(new javax.swing.BoxLayout(optionsPanel, 3));
            wholeWordCheckBox = new javax.swing.JCheckBox();
            wholeWordCheckBox.setName("Vcb_WholeWord");
            wholeWordCheckBox.setIconTextGap(10);
            wholeWordCheckBox.setText(i18n.Messages.getMsg("search.whole_word"));
            regexCheckBox = new javax.swing.JCheckBox();
            regexCheckBox.setName("Vcb_RegEx");
            regexCheckBox.setIconTextGap(10);
            regexCheckBox.setText(i18n.Messages.getMsg("search.regular_expression"));
            caseSensitiveCheckBox = new javax.swing.JCheckBox();
            caseSensitiveCheckBox.setName("Vcb_CaseSensitive");
            caseSensitiveCheckBox.setIconTextGap(10);
            caseSensitiveCheckBox.setText(i18n.Messages.getMsg("search.case_sensitive"));
            searchButton = new javax.swing.JButton();
            // Position 2 is LEFT, so the label text appears to the left of the icon.
            searchButton.setHorizontalTextPosition(2);
            searchButton.setAction(searchAction);
            searchButton.setIcon(ViewerUtils.getImageIcon("search.gif"));
            // Enabled only if the editor already holds text; SearchTextListener keeps the button
            // in step after this.
            searchButton.setEnabled(jTextComponent.getText() != null && jTextComponent.getText().Length > 0);
            javax.swing.JPanel wholeWordPanel = new javax.swing.JPanel();
            wholeWordPanel.setLayout(new javax.swing.BoxLayout(wholeWordPanel, 2));
            wholeWordPanel.add(wholeWordCheckBox);
            wholeWordPanel.add(javax.swing.Box.createHorizontalGlue());
            javax.swing.JPanel regexPanel = new javax.swing.JPanel();
            regexPanel.setLayout(new javax.swing.BoxLayout(regexPanel, 2));
            regexPanel.add(regexCheckBox);
            regexPanel.add(javax.swing.Box.createHorizontalGlue());
            javax.swing.JPanel caseSensitivePanel = new javax.swing.JPanel();
            caseSensitivePanel.setLayout(new javax.swing.BoxLayout(caseSensitivePanel, 2));
            caseSensitivePanel.add(caseSensitiveCheckBox);
            caseSensitivePanel.add(javax.swing.Box.createHorizontalGlue());
            javax.swing.JPanel searchButtonPanel = new javax.swing.JPanel();
            searchButtonPanel.setLayout(new javax.swing.BoxLayout(searchButtonPanel, 2));
            searchButtonPanel.add(javax.swing.Box.createHorizontalGlue());
            searchButtonPanel.add(searchButton);
            optionsPanel.add(wholeWordPanel);
            optionsPanel.add(regexPanel);
            optionsPanel.add(caseSensitivePanel);
            optionsPanel.add(javax.swing.Box.createRigidArea(new java.awt.Dimension(1, 5)));
            optionsPanel.add(searchButtonPanel);
            optionsPanel.add(javax.swing.Box.createRigidArea(new java.awt.Dimension(1, 10)));
            optionsPanel.add(new widgets.SectionHeader());
            constraints.gridy = 2;
            inputPanel.add(optionsPanel, constraints);
            resultList = new ResultList(this);
            // Keeps the list font's family and size but drops any bold or italic style.
            resultList.setFont(resultList.getFont().deriveFont(java.awt.Font.PLAIN));
            resultList.setName("Vli_resultList");
            // The selection listener reads only the minimum selection
            // index.
            resultList.setSelectionMode(javax.swing.ListSelectionModel.__Fields.SINGLE_SELECTION);
            resultList.addListSelectionListener(resultSelectionListener);
            resultList.addKeyListener(navigationKeyListener);
            resultList.addMouseListener(resultMouseListener);
            resultList.addMouseMotionListener(resultMouseMotionListener);
            resultList.setCellRenderer(resultCellRenderer);
            // With a prototype value, the list computes one cell size from this value instead of
            // measuring every entry.
            resultList.setPrototypeCellValue("123-45-6789");
            resultScrollPane = new javax.swing.JScrollPane(resultList);
            resultScrollPane.setHorizontalScrollBarPolicy(javax.swing.ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_AS_NEEDED);
            buttonPanel = new javax.swing.JPanel();
            nextButton = new javax.swing.JButton();
            nextButton.setHorizontalTextPosition(2);
            nextButton.setAction(continueAction);
            nextButton.setIcon(ViewerUtils.getImageIcon("next.gif"));
            // Stays disabled until SearchStatusUpdater reports a step that stopped before the end.
            nextButton.setEnabled(false);
            closeButton = new javax.swing.JButton();
            closeButton.setAction(closeAction);
            closeButton.setIcon(ViewerUtils.getImageIcon("delete.gif"));
            buttonPanel.add(nextButton, "West");
            buttonPanel.add(closeButton, "East");
            // The panel itself is a three-row grid: the input block, the results pane, and the
            // button row.
            setLayout(new java.awt.GridBagLayout());
            constraints.gridy = 0;
            constraints.insets = new java.awt.Insets(10, 10, 0, 10);
            add(inputPanel, constraints);
            constraints.gridy++;
            // Only the results row gets vertical weight, and fill 1 is BOTH, so all extra height
            // goes to the list.
            constraints.weighty = 1f;
            constraints.fill = 1;
            constraints.insets = new java.awt.Insets(0, 10, 0, 10);
            add(resultScrollPane, constraints);
            constraints.gridy++;
            constraints.weighty = 0f;
            // Back to horizontal fill with no vertical weight for the button row.
            constraints.fill = 2;
            constraints.insets = new java.awt.Insets(0, 10, 10, 10);
            add(buttonPanel, constraints);
            timestampListener = new TimestampChangeListener(this);
            // Makes the panel react when the report's timestamp changes; CloseSearchAction removes
            // this listener again.
            navigationView.GetReportView().addPropertyChangeListener(timestampListener);
        }

        /// <summary>
        /// Actions and listeners are built before init because init wires them into components and
        /// the action map. navigationView is also set first, since init calls GetReportView.
        /// </summary>
        public SearchPanel(SwingNavigationView snv)
        {
            searchAction = new SearchAction(this, i18n.Messages.getMsg("search.search"));
            // Starts with an empty query and every option off, the same state that reload and Show
            // restore.
            searchText = "";
            wholeWord = false;
            caseSensitive = false;
            regularExpression = false;
            continueAction = new ContinueSearchAction(this, i18n.Messages.getMsg("search.continue"));
            navigationKeyListener = new NavigationKeyAdapter(this);
            resultSelectionListener = new ResultSelectionListener(this);
            resultMouseListener = new ResultMouseListener(this);
            resultMouseMotionListener = new ResultMouseMotionListener(this);
            closeAction = new CloseSearchAction(this, i18n.Messages.getMsg("search.close"));
            resultCellRenderer = new ResultCellRenderer(this);
            navigationView = snv;
            init();
        }

        /// <summary>
        /// Only buffers the hit; it stays invisible until Select moves it into results.
        /// </summary>
        public virtual void Open(string str1, string str2, string str3, PageTextRange[] arr)
        {
            pendingResults.add(new SearchResult(str1, str2, str3, arr));
        }

        /// <summary>
        /// page is the page a search step stopped at, or -1 when the search finished. time is the
        /// report timestamp that the hits belong to.
        /// </summary>
        public virtual void Select(int page, long time)
        {
            int stoppedPage = page;
            // While the flag is set, a reload call only clears the flag instead of wiping the
            // results and query. The finally block clears the flag even if ChangeTimestamp throws.
            selecting = true;
            try
            {
                // Stored before ChangeTimestamp runs. A Timestamp event for this same time is then
                // not newer than the stored value, so TimestampChangeListener keeps the results.
                timestamp = time;
                if (navigationView.GetReportView().GetReportPanel().ChangeTimestamp(time))
                {
                    // Old hits are dropped only when ChangeTimestamp returns true. Otherwise new
                    // hits are appended, which is how continued steps build up one list.
                    results.clear();
                }
            }
            finally
            {
                selecting = false;
            }
            // pendingResults is not emptied here; SearchAction and ContinueSearchAction clear it
            // before the next step starts.
            results.addAll(pendingResults);
            // Status and list updates are queued to the event thread together with the stopped
            // page.
            javax.swing.SwingUtilities.invokeLater(new SearchStatusUpdater(this, stoppedPage));
        }

        public virtual void showError(Exception th)
        {
            navigationView.showError(th);
        }

        public virtual RenderData getReportData()
        {
            return reportData;
        }

        public virtual void SetReportData(RenderData renderData)
        {
            reportData = renderData;
        }

        /// <summary>
        /// Full reset of hits, Next button and stored query, skipped once when the call happens
        /// while Select holds the selecting flag.
        /// </summary>
        public virtual void reload()
        {
            if (!selecting)
            {
                results.clear();
                pendingResults.clear();
                RefreshResultList();
                nextButton.setEnabled(false);
                searchText = "";
                caseSensitive = false;
                regularExpression = false;
                wholeWord = false;
            }
            else
            {
                // Uses up the flag, so the next reload resets normally.
                selecting = false;
            }
        }

        /// <summary>
        /// Resets only the stored query fields. The combo text, check boxes and result list keep
        /// their state.
        /// </summary>
        public virtual void Show()
        {
            searchText = "";
            caseSensitive = false;
            regularExpression = false;
            wholeWord = false;
            navigationView.GetReportView().getStatusBar().clearInfoMessage();
        }

        public virtual java.awt.Component getComponent()
        {
            return this;
        }

        /// <summary>
        /// The static accessors below give the nested helper classes access to private state; each
        /// one takes the owning panel. The setters return the value they store.
        /// </summary>
        internal static javax.swing.JComboBox GetSearchComboBox(SearchPanel panel)
        {
            return panel.searchComboBox;
        }

        internal static javax.swing.JCheckBox GetWholeWordCheckBox(SearchPanel panel)
        {
            return panel.wholeWordCheckBox;
        }

        internal static java.util.Vector GetResults(SearchPanel panel)
        {
            return panel.results;
        }

        internal static java.util.Vector GetPendingResults(SearchPanel panel)
        {
            return panel.pendingResults;
        }

        internal static SearchProgress GetCurrentSearch(SearchPanel panel)
        {
            return panel.currentSearch;
        }

        internal static javax.swing.DefaultComboBoxModel GetSearchHistory()
        {
            return searchHistory;
        }

        internal static string SetSearchText(SearchPanel panel, string text)
        {
            panel.searchText = text;
            return text;
        }

        internal static int SetLastPage(SearchPanel panel, int page)
        {
            panel.lastPage = page;
            return page;
        }

        internal static bool SetWholeWord(SearchPanel panel, bool value)
        {
            panel.wholeWord = value;
            return value;
        }

        /// <summary>
        /// Despite its name, this writes caseSensitive. SearchAction passes the case-sensitive
        /// check box here, so the field matches that box.
        /// </summary>
        internal static bool SetUseRegex(SearchPanel panel, bool value)
        {
            panel.caseSensitive = value;
            return value;
        }

        internal static javax.swing.JCheckBox GetCaseSensitiveCheckBox(SearchPanel panel)
        {
            return panel.caseSensitiveCheckBox;
        }

        /// <summary>
        /// Despite its name, this writes regularExpression. SearchAction passes the regex check box
        /// here, so each option field ends up matching its own box.
        /// </summary>
        internal static bool SetCaseSensitive(SearchPanel panel, bool value)
        {
            panel.regularExpression = value;
            return value;
        }

        internal static javax.swing.JCheckBox GetRegexCheckBox(SearchPanel panel)
        {
            return panel.regexCheckBox;
        }

        internal static SwingNavigationView GetNavigationView(SearchPanel panel)
        {
            return panel.navigationView;
        }

        internal static javax.swing.JList GetResultList(SearchPanel panel)
        {
            return panel.resultList;
        }

        internal static void BeginSearch(SearchPanel panel)
        {
            panel.StartSearch();
        }

        internal static javax.swing.JButton GetNextButton(SearchPanel panel)
        {
            return panel.nextButton;
        }

        internal static SearchResult GetHoveredResult(SearchPanel panel)
        {
            return panel.hoveredResult;
        }

        internal static SearchResult SetHoveredResult(SearchPanel panel, SearchResult result)
        {
            panel.hoveredResult = result;
            return result;
        }

        internal static java.awt.Font GetDefaultFont()
        {
            return DEFAULT_FONT;
        }

        internal static javax.swing.Action GetSearchCommand(SearchPanel panel)
        {
            return panel.searchAction;
        }

        internal static javax.swing.JButton GetSearchButtonControl(SearchPanel panel)
        {
            return panel.searchButton;
        }

        internal static long GetTimestampValue(SearchPanel panel)
        {
            return panel.timestamp;
        }

        internal static void ScheduleListRefresh(SearchPanel panel)
        {
            panel.RefreshResultList();
        }

        internal static long SetTimestamp(SearchPanel panel, long time)
        {
            panel.timestamp = time;
            return time;
        }

        internal static string GetSearchText(SearchPanel panel)
        {
            return panel.searchText;
        }

        internal static int GetLastPage(SearchPanel panel)
        {
            return panel.lastPage;
        }

        /// <summary>
        /// Runs once per type, so the history model and font are shared by all panels.
        /// </summary>
        static SearchPanel()
        {
            searchHistory = new javax.swing.DefaultComboBoxModel();
            DEFAULT_FONT = new java.awt.Font("Dialog", java.awt.Font.PLAIN, 12);
        }

        /// <summary>
        /// Explicit interface member that forwards to the component name. CloseSearchAction looks
        /// up the tab index by this name.
        /// </summary>
        string NavigationTab.getName()
        {
            return this.getName();
        }

        protected SearchPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Untyped overload that casts to PageTextRange[]; any other runtime type throws
        /// InvalidCastException.
        /// </summary>
        public void Open(string str1, string str2, string str3, object ranges)
        {
            Open(str1, str2, str3, (PageTextRange[])ranges);
        }

        [Serializable]
        internal class ResultList : javax.swing.JList
        {
            internal SearchPanel Owner;

            internal ResultList(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Caches the chosen position in the client property as {row, x, y}. While the mouse
            /// stays on one row the tooltip then keeps still, and it is placed afresh when the row
            /// changes.
            /// </summary>
            public override java.awt.Point getToolTipLocation(java.awt.@event.MouseEvent e)
            {
                var point = e.getPoint();
                int index = SearchPanel.GetResultList(Owner).locationToIndex(point);
                // The point is not over any row: the cache is cleared and null lets Swing choose
                // the default location.
                if (index == -1)
                {
                    SearchPanel.GetResultList(Owner).putClientProperty(
                        "TOOLTIP_PROPS_KEY",
                        null
                    );
                    return null;
                }

                var array = (int[])SearchPanel.GetResultList(Owner).getClientProperty("TOOLTIP_PROPS_KEY");
                // Same row as the cached entry, so the stored position is reused.
                if (array != null && array[0] == index)
                {
                    return new java.awt.Point(array[1], array[2]);
                }

                var rectangle = SearchPanel.GetResultList(Owner).getCellBounds(index, index);
                // A throwaway JToolTip with the current text measures the tooltip width before
                // placing it.
                var toolTipText = SearchPanel.GetResultList(Owner).getToolTipText();
                var jToolTip = new javax.swing.JToolTip();
                jToolTip.setTipText(toolTipText);
                var preferredSize = jToolTip.getPreferredSize();
                // Aligns the tooltip with the top of the row.
                point.y = rectangle.y;
                // The tooltip flips to the left of the pointer if it would overflow the right
                // edge. With width 200 and tooltip width 80 the limit is 117: x = 150 becomes 150
                // - 83 = 67, while x = 50 becomes 53.
                if (point.x > getWidth() - preferredSize.width - 3)
                {
                    point.x -= preferredSize.width + 3;
                }
                else
                {
                    point.x += 3;
                }

                // Remembers the row and position for the next call.
                SearchPanel.GetResultList(Owner).putClientProperty(
                    "TOOLTIP_PROPS_KEY",
                    new[]
                    {
                        index,
                        point.x,
                        point.y
                    }
                );
                return point;
            }

            protected ResultList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }

        /// <summary>
        /// Blocks list navigation keys while the report panel has a layout pending.
        /// </summary>
        internal class NavigationKeyAdapter : java.awt.@event.KeyAdapter
        {
            internal SearchPanel Owner;

            internal NavigationKeyAdapter(SearchPanel panel)
            {
                Owner = panel;
            }

            public override void keyPressed(java.awt.@event.KeyEvent e)
            {
                // When the report panel
                // refuses these keys, the event is consumed so the list does not move its
                // selection either.
                if (e.getKeyCode() == java.awt.@event.KeyEvent.VK_PAGE_DOWN || e.getKeyCode() == java.awt.@event.KeyEvent.VK_PAGE_UP || e.getKeyCode() == java.awt.@event.KeyEvent.VK_DOWN || e.getKeyCode() == java.awt.@event.KeyEvent.VK_UP)
                {
                    if (SearchPanel.GetNavigationView(Owner).GetReportView().GetReportPanel().IsLayoutPending())
                    {
                        e.consume();
                        return;
                    }
                }

                // Other keys, and navigation keys once no layout is pending, pass through.
                base.keyPressed(e);
            }
        }

        /// <summary>
        /// Shows the panel and moves keyboard focus into the search field.
        /// </summary>
        internal class ShowAndFocusSearch : java.lang.Object, java.lang.Runnable
        {
            internal SearchPanel Owner;

            internal ShowAndFocusSearch(SearchPanel panel)
            {
                Owner = panel;
            }

            public virtual void run()
            {
                Owner.setVisible(true);
                SearchPanel.GetSearchComboBox(Owner).requestFocusInWindow();
            }
        }

        [Serializable]
        internal class SearchAction : javax.swing.AbstractAction
        {
            internal SearchPanel Owner;

            internal SearchAction(SearchPanel panel, string str)
                : base(str)
            {
                Owner = panel;
            }

            /// <summary>
            /// Starts a new search from the editor text; empty or null text does nothing.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                // Reads the editor's current item, so typed text counts even before the combo
                // commits it to the model.
                string text = (string)SearchPanel.GetSearchComboBox(Owner).getEditor().getItem();
                if (text == null || text.Length == 0)
                {
                    return;
                }

                // The whole-word option is read before any state is cleared.
                bool wholeWordSelected = SearchPanel.GetWholeWordCheckBox(Owner).isSelected();
                SearchPanel.GetResults(Owner).clear();
                SearchPanel.GetPendingResults(Owner).clear();
                Owner.repaint();
                // An unfinished earlier search is cancelled, so its hits do not mix with the new
                // ones.
                if (SearchPanel.GetCurrentSearch(Owner) != null && !SearchPanel.GetCurrentSearch(Owner).isFinished())
                {
                    SearchPanel.GetCurrentSearch(Owner).cancel();
                }

                // Text already in the history is not added again and does not change the history
                // selection.
                if (SearchPanel.GetSearchHistory().getIndexOf(text) < 0)
                {
                    SearchPanel.GetSearchHistory().addElement(text);
                    // When the list reaches 51 entries, the entry at index 0 is removed, so the
                    // list stays at 50.
                    if (SearchPanel.GetSearchHistory().getSize() > 50)
                    {
                        SearchPanel.GetSearchHistory().removeElementAt(0);
                    }

                    SearchPanel.GetSearchHistory().setSelectedItem(text);
                }

                SearchPanel.SetSearchText(Owner, text);
                // lastPage 0 makes StartSearch begin at page 1.
                SearchPanel.SetLastPage(Owner, 0);
                SearchPanel.SetWholeWord(Owner, wholeWordSelected);
                // The case-sensitive box goes through SetUseRegex and the regex box through
                // SetCaseSensitive; given what those setters write, each field ends up holding its
                // own option.
                SearchPanel.SetUseRegex(Owner, SearchPanel.GetCaseSensitiveCheckBox(Owner).isSelected());
                SearchPanel.SetCaseSensitive(Owner, SearchPanel.GetRegexCheckBox(Owner).isSelected());
                SearchPanel.GetNavigationView(Owner).GetReportView().getStatusBar().setInfoMessage(i18n.Messages.getMsg("search.searching"));
                // Clears any selection left over from the old list before the new results arrive.
                SearchPanel.GetResultList(Owner).clearSelection();
                SearchPanel.BeginSearch(Owner);
            }

            protected SearchAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }

        [Serializable]
        internal class ContinueSearchAction : javax.swing.AbstractAction
        {
            internal SearchPanel Owner;

            internal ContinueSearchAction(SearchPanel panel, string str)
                : base(str)
            {
                Owner = panel;
            }

            /// <summary>
            /// Resumes from lastPage + 1 with the stored query. results is kept, so the new hits
            /// are appended to it.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                // Disabled until SearchStatusUpdater reports the outcome of this step.
                SearchPanel.GetNextButton(Owner).setEnabled(false);
                SearchPanel.GetNextButton(Owner).repaint();
                SearchPanel.GetPendingResults(Owner).clear();
                SearchPanel.GetNavigationView(Owner).GetReportView().getStatusBar().setInfoMessage(i18n.Messages.getMsg("search.searching"));
                SearchPanel.BeginSearch(Owner);
            }

            protected ContinueSearchAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }

        internal class EnterKeyAdapter : java.awt.@event.KeyAdapter
        {
            internal SearchPanel Owner;

            internal EnterKeyAdapter(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Enter pressed in the search field runs the search action directly.
            /// </summary>
            public override void keyPressed(java.awt.@event.KeyEvent e)
            {
                if (e.getKeyCode() == java.awt.@event.KeyEvent.VK_ENTER)
                {
                    var action = SearchPanel.GetSearchCommand(Owner);
                    // The synthetic event uses id 0 and the command "enter"; SearchAction ignores
                    // the event and reads the editor text instead.
                    action.actionPerformed(
                        new java.awt.@event.ActionEvent(e.getSource(), 0, "enter")
                    );
                }
            }
        }

        internal class SearchTextListener : java.lang.Object, javax.swing.@event.DocumentListener, java.util.EventListener
        {
            internal javax.swing.text.JTextComponent TextComponent;

            internal SearchPanel Owner;

            internal SearchTextListener(SearchPanel panel, javax.swing.text.JTextComponent jtc)
            {
                Owner = panel;
                TextComponent = jtc;
            }

            /// <summary>
            /// Each text edit enables the search button only while the field is non-empty.
            /// </summary>
            public virtual void removeUpdate(javax.swing.@event.DocumentEvent e)
            {
                string text = TextComponent.getText();
                SearchPanel.GetSearchButtonControl(Owner).setEnabled((text != null && text.Length > 0) ? true : false);
            }

            public virtual void insertUpdate(javax.swing.@event.DocumentEvent e)
            {
                string text = TextComponent.getText();
                SearchPanel.GetSearchButtonControl(Owner).setEnabled((text != null && text.Length > 0) ? true : false);
            }

            /// <summary>
            /// Attribute changes do not alter the text, so the button state stays as it is.
            /// </summary>
            public virtual void changedUpdate(javax.swing.@event.DocumentEvent e)
            {
            }
        }

        internal class TimestampChangeListener : java.lang.Object, java.beans.PropertyChangeListener, java.util.EventListener
        {
            internal SearchPanel Owner;

            internal TimestampChangeListener(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Discards hits that belong to an older report state. With stored 100 and an event of
            /// 120 plus three hits, the list empties and the stored value becomes 120. An event of
            /// 100 is ignored, and so is any event while results is empty, which leaves the stored
            /// timestamp unchanged.
            /// </summary>
            public virtual void propertyChange(java.beans.PropertyChangeEvent evt)
            {
                if (string.Equals(evt.getPropertyName(), "Timestamp"))
                {
                    long newTimestamp = ((java.lang.Long)evt.getNewValue()).longValue();
                    if (newTimestamp > SearchPanel.GetTimestampValue(Owner) && SearchPanel.GetResults(Owner).size() > 0)
                    {
                        SearchPanel.GetResults(Owner).clear();
                        SearchPanel.ScheduleListRefresh(Owner);
                        // Clears the stored query; the combo text stays as typed.
                        SearchPanel.SetSearchText(Owner, "");
                        SearchPanel.SetTimestamp(Owner, newTimestamp);
                        SearchPanel.GetNavigationView(Owner).GetReportView().getStatusBar().setInfoMessage(
                            i18n.Messages.getMsg("search.search_results_out_of_date")
                        );
                    }
                }
            }
        }

        internal class ResultSelectionListener : java.lang.Object, javax.swing.@event.ListSelectionListener, java.util.EventListener
        {
            internal SearchPanel Owner;

            internal ResultSelectionListener(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Renders the selected hit's pages once a selection change is complete; intermediate
            /// adjusting events are skipped.
            /// </summary>
            public virtual void valueChanged(javax.swing.@event.ListSelectionEvent e)
            {
                if (!e.getValueIsAdjusting())
                {
                    int minSelectionIndex = ((javax.swing.JList)e.getSource()).getMinSelectionIndex();
                    // Skips an index beyond the current model size.
                    if (minSelectionIndex >= ((javax.swing.JList)e.getSource()).getModel().getSize())
                    {
                        return;
                    }

                    // With no selection, RenderPages is called with null.
                    SearchResult result = ((minSelectionIndex != -1) ? ((SearchResult)SearchPanel.GetResults(Owner).get(minSelectionIndex)) : null);
                    SearchPanel.GetNavigationView(Owner).GetReportView().GetReportPanel().RenderPages(((result != null) ? result.pages : null));
                }
            }
        }

        internal class ResultMouseMotionListener : java.awt.@event.MouseMotionAdapter
        {
            internal SearchPanel Owner;

            internal ResultMouseMotionListener(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Sets the tooltip to the page number of the hovered hit.
            /// </summary>
            public override void mouseMoved(java.awt.@event.MouseEvent e)
            {
                int index = SearchPanel.GetResultList(Owner).locationToIndex(e.getPoint());
                if (index > -1)
                {
                    SearchResult result = (SearchResult)SearchPanel.GetResultList(Owner).getModel().getElementAt(index);
                    // Only hits with a page greater than 0 get a tooltip; all other cases fall
                    // through to the reset below.
                    if (result.page > 0)
                    {
                        SearchPanel.GetResultList(Owner).setToolTipText(i18n.Messages.getMsg("search.page") + " " + result.page);
                        if (result != SearchPanel.GetHoveredResult(Owner))
                        {
                            SearchPanel.SetHoveredResult(Owner, result);
                        }

                        return;
                    }
                }

                // The pointer is off every row or the hit has no positive page, so the hover state
                // and tooltip are cleared.
                SearchPanel.SetHoveredResult(Owner, null);
                SearchPanel.GetResultList(Owner).setToolTipText(null);
            }
        }

        [Serializable]
        internal class CloseSearchAction : javax.swing.AbstractAction
        {
            internal SearchPanel Owner;

            internal CloseSearchAction(SearchPanel panel, string str)
                : base(str)
            {
                Owner = panel;
            }

            /// <summary>
            /// Takes the tab down, detaches listeners, hides the navigation view when no tabs
            /// remain, cancels any search and empties the panel.
            /// </summary>
            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                SearchPanel.GetNavigationView(Owner).removeNavigationTab(SearchPanel.GetNavigationView(Owner).getNavigationTabIndex(Owner.getName()));
                // Without this, the report view would keep notifying the closed panel of timestamp
                // changes.
                SearchPanel.GetNavigationView(Owner).GetReportView().removePropertyChangeListener(Owner.timestampListener);
                if (SearchPanel.GetNavigationView(Owner).getNavigationTabsCount() == 0)
                {
                    SearchPanel.GetNavigationView(Owner).setVisible(false);
                }

                if (SearchPanel.GetCurrentSearch(Owner) != null)
                {
                    SearchPanel.GetCurrentSearch(Owner).cancel();
                }

                // The combo registered itself on the static history model. Removing it stops the
                // shared model from notifying, and holding on to, this closed panel's combo.
                SearchPanel.GetSearchHistory().removeListDataListener(
                    SearchPanel.GetSearchComboBox(Owner)
                );
                Owner.removeAll();
            }

            protected CloseSearchAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }

        [Serializable]
        internal class ResultCellRenderer : javax.swing.DefaultListCellRenderer
        {
            internal SearchPanel Owner;

            internal ResultCellRenderer(SearchPanel panel)
            {
                Owner = panel;
                setFont(SearchPanel.GetDefaultFont());
                setOpaque(true);
                setVerticalAlignment(1);
            }

            /// <summary>
            /// Only "text" changes are passed on, with the old value null, so an equal-value check
            /// cannot suppress them. All other property events are dropped.
            /// </summary>
            protected override void firePropertyChange(string str, object obj, object obj2)
            {
                if (string.Equals("text", str))
                {
                    base.firePropertyChange(str, null, obj2);
                }
            }

            protected ResultCellRenderer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }
        }

        internal class SearchStatusUpdater : java.lang.Object, java.lang.Runnable
        {
            internal int StoppedPage;

            internal SearchPanel Owner;

            internal SearchStatusUpdater(SearchPanel panel, int page)
            {
                Owner = panel;
                StoppedPage = page;
            }

            /// <summary>
            /// Builds the HTML status line. The query goes through EscapeHtml because it is
            /// embedded in markup.
            /// </summary>
            public virtual void run()
            {
                string text;
                // -1 means the search finished, so Next is disabled.
                if (StoppedPage == -1)
                {
                    SearchPanel.GetNextButton(Owner).setEnabled(false);
                    text = "<html><nobr>" + i18n.Messages.getMsg("search.search_finished_for") + " '<b>" + ViewerUtils.EscapeHtml(SearchPanel.GetSearchText(Owner)) + "</b>'. " + i18n.Messages.getMsg("search.found") + " <b>" + SearchPanel.GetResults(Owner).size() + "</b> " + i18n.Messages.getMsg("search.results") + ".</nobr></html>";
                }
                else
                {
                    // Storing the stopped page makes Continue start one page later: a stop at 12
                    // resumes at 13.
                    SearchPanel.SetLastPage(Owner, StoppedPage);
                    text = "<html><nobr>" + i18n.Messages.getMsg("search.search_for") + " '<b>" + ViewerUtils.EscapeHtml(SearchPanel.GetSearchText(Owner)) + "</b>' " + i18n.Messages.getMsg("search.stopped_at_page") + " <b>" + SearchPanel.GetLastPage(Owner) + "</b>. " + i18n.Messages.getMsg("search.found") + " <b>" + SearchPanel.GetResults(Owner).size() + "</b> " + i18n.Messages.getMsg("search.results") + ".</nobr></html>";
                    SearchPanel.GetNextButton(Owner).setEnabled(true);
                }

                SwingReportView sReport = SearchPanel.GetNavigationView(Owner).GetReportView();
                // Clears the "searching" message before the viewer context shows the summary.
                sReport.getStatusBar().clearInfoMessage();
                sReport.getReportViewer().getViewerContext().showStatusMessage(sReport, text, false);
                // Rebuilds the list so the newly added hits appear.
                SearchPanel.ScheduleListRefresh(Owner);
            }
        }

        internal class ResultMouseListener : java.awt.@event.MouseAdapter
        {
            internal SearchPanel Owner;

            internal ResultMouseListener(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Clicking the row that is already selected renders its pages again, because the
            /// selection listener only fires when the selection changes.
            /// </summary>
            public override void mouseClicked(java.awt.@event.MouseEvent e)
            {
                int index = SearchPanel.GetResultList(Owner).locationToIndex(e.getPoint());
                if (index == -1)
                {
                    return;
                }

                if (index == SearchPanel.GetResultList(Owner).getSelectedIndex())
                {
                    object elementAt = SearchPanel.GetResultList(Owner).getModel().getElementAt(index);
                    if (elementAt != null && elementAt is SearchResult)
                    {
                        SearchPanel.GetNavigationView(Owner).GetReportView().GetReportPanel().RenderPages(((SearchResult)elementAt).pages);
                    }

                    base.mouseClicked(e);
                }
            }

            /// <summary>
            /// Drops the cached tooltip position, so the next hover computes it afresh.
            /// </summary>
            public override void mouseExited(java.awt.@event.MouseEvent e)
            {
                SearchPanel.GetResultList(Owner).putClientProperty("TOOLTIP_PROPS_KEY", null);
            }
        }

        internal class ResultListRefresher : java.lang.Object, java.lang.Runnable
        {
            internal SearchPanel Owner;

            internal ResultListRefresher(SearchPanel panel)
            {
                Owner = panel;
            }

            /// <summary>
            /// Installs results as the list data and then, for a non-empty list, sets the anchor
            /// and lead to 0 and clears the selection. setValueIsAdjusting(true) is set first, so
            /// the selection listener skips the intermediate steps.
            /// </summary>
            public virtual void run()
            {
                SearchPanel.GetResultList(Owner).setListData(SearchPanel.GetResults(Owner));
                if (SearchPanel.GetResults(Owner).size() > 0)
                {
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setValueIsAdjusting(true);
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setLeadAnchorNotificationEnabled(false);
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setAnchorSelectionIndex(0);
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setLeadSelectionIndex(0);
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).clearSelection();
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setLeadAnchorNotificationEnabled(true);
                    ((javax.swing.DefaultListSelectionModel)SearchPanel.GetResultList(Owner).getSelectionModel()).setValueIsAdjusting(false);
                }

                // Repaints the panel once the new data is in place.
                Owner.repaint();
            }
        }
    }
}
