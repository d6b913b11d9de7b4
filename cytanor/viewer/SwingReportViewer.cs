/*
 * Hosts report views as tabs in a Swing panel, with a toolbar fixed at the top and a tabbed pane
 * created when the first view is added. Each open view is kept as a ReportEntry in reportEntries,
 * in the same order as the tabs, so tab indexes and entry indexes are used interchangeably when
 * views are looked up or closed. setCurrentReportView is the one place that syncs the selected
 * tab, the current-view field and the registered ReportViewChangeListeners, and TabChangeListener
 * routes user tab clicks into it. Keyboard actions are bound in the constructor, and viewer-wide
 * settings such as group tree, status bar and state-change listeners are pushed to every open
 * view.
 */
namespace cytanor.viewer
{
    using System;
    using System.Runtime.Serialization;
    using java.applet;
    using java.awt;
    using java.awt.@event;
    using java.beans;
    using java.util;
    using javax.swing;
    using javax.swing.@event;

    [Serializable]
    public class SwingReportViewer : JPanel, ReportViewer, ViewerComponent
    {
        /// <summary>
        /// One shared listener instance, so it can be detached and reattached around programmatic
        /// tab selection and across removeNotify and addNotify.
        /// </summary>
        private ChangeListener tabChangeListener;
        /// <summary>
        /// Starts at 0, which equals PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR, until
        /// setPrinterDefaultFormatHandling changes it.
        /// </summary>
        private int printerFormatHandling;
        public const int VERSION_MAJOR = 0x13;
        public const int VERSION_MINOR = 2;
        public const bool IS_TECHNICAL_BUILD = false;
        private cytanor.viewer.props.ISettingResolver settings;
        internal static Dimension defaultSize;
        /// <summary>
        /// Holds ReportEntry objects in tab order; closeReportView removes from this list at the
        /// same index it removes from the tabbed pane.
        /// </summary>
        private ArrayList reportEntries;
        private bool groupTreeVisible;
        private bool statusBarVisible;
        /// <summary>
        /// Flipped by ToggleGroupTreeAction, and each view's status bar search panel is made
        /// visible or hidden to match it.
        /// </summary>
        private bool groupTreeToggled;
        private SwingReportView currentReportView;
        private ReportTabbedPane tabbedPane;
        private ActionPool actionPool;
        private ArrayList reportViewChangeListeners;
        private SwingToolBar toolBar;
        /// <summary>
        /// Keyed by PromptKey (lowercased prompt name plus value type); a value type of -1 acts as
        /// the fallback for any type in GetCustomPromptEditor.
        /// </summary>
        private Map customPromptEditors;
        private ProgressPool progressPool;
        /// <summary>
        /// Listeners kept here are also attached to the status bar of every view added later, so a
        /// listener registered before a report opens still receives that view's state changes.
        /// </summary>
        private PropertyChangeSupport stateChangeSupport;
        private string exportDirectory;
        private ViewerContext viewerContext;
        public const int PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR = 0;
        public const int PRINTER_USE_REPORT_FORMAT = 1;
        private Exception lastError;
        /// <summary>
        /// Prompt values keyed by lowercased prompt name; the map also serves as the lock for
        /// SetPromptValues.
        /// </summary>
        private HashMap promptValues;
        /// <summary>
        /// Null until setHasGroupTree is called, so callers of GetGroupTreeSetting can tell "never
        /// set" apart from an explicit true or false.
        /// </summary>
        private java.lang.Boolean groupTreeSetting;

        public static void InitializeStatics()
        {
        }

        public static string getVersionSuffix() => 
            "";

        internal virtual HashMap GetPromptValues() => 
            this.promptValues;

        /// <summary>
        /// Stores each prompt's value under its lowercased name, so "Region" and "REGION" land on
        /// the same key. Entries with a null name are skipped, and a later duplicate name
        /// overwrites the earlier value.
        /// </summary>
        internal virtual void SetPromptValues(PromptData[] pdarr)
        {
            lock (this.promptValues)
            {
                int index = 0;
                while (true)
                {
                    if (index >= pdarr.Length)
                    {
                        break;
                    }
                    string name = pdarr[index].getName();
                    if (name != null)
                    {
                        this.promptValues.put(java.lang.String.instancehelper_toLowerCase(name), pdarr[index].getPromptValueObject());
                    }
                    index++;
                }
            }
        }

        public virtual ActionPool getActionPool() => 
            this.actionPool;

        public virtual Exception getLastError() => 
            this.lastError;

        /// <summary>
        /// Reads under the viewer lock, the same lock held while views are added.
        /// </summary>
        public virtual ReportView getCurrentReportView()
        {
            lock (this)
            {
                return this.currentReportView;
            }
        }

        /// <summary>
        /// Looks first for an editor registered for this exact value type, then falls back to one
        /// registered with -1 for the name. For example, an editor set for ("Region", -1) is
        /// returned for ("region", 3) when none was registered for type 3.
        /// </summary>
        internal virtual CustomPromptEditor GetCustomPromptEditor(string promptName, int valueType)
        {
            CustomPromptEditor editor = (CustomPromptEditor) this.customPromptEditors.get(new PromptKey(java.lang.String.instancehelper_toLowerCase(promptName), valueType));
            if (editor != null)
            {
                return editor;
            }
            return (CustomPromptEditor) this.customPromptEditors.get(new PromptKey(java.lang.String.instancehelper_toLowerCase(promptName), -1));
        }

        /// <summary>
        /// Static bridge that lets PreviousReportViewAction reach the private SelectPreviousTab.
        /// </summary>
        internal static void RunPreviousTab(SwingReportViewer srv)
        {
            srv.SelectPreviousTab();
        }

        /// <summary>
        /// Builds the default state and falls back to a SwingViewerContext when context is null. It
        /// then lays out the toolbar and binds the keyboard actions. The tabbed pane is not created
        /// here but when the first report is added.
        /// </summary>
        public SwingReportViewer(ViewerContext context)
        {
            this.tabChangeListener = new TabChangeListener(this);
            this.settings = new cytanor.viewer.props.SettingRegistry();
            this.reportEntries = new ArrayList();
            this.groupTreeVisible = true;
            this.statusBarVisible = true;
            this.reportViewChangeListeners = new ArrayList();
            this.customPromptEditors = new HashMap();
            this.progressPool = new ProgressPool();
            this.stateChangeSupport = new PropertyChangeSupport(this);
            this.promptValues = new HashMap();
            this.groupTreeSetting = null;
            this.actionPool = new ActionPool(this);
            this.toolBar = new SwingToolBar(this);
            if (context == null)
            {
                context = new SwingViewerContext(this);
            }
            // setViewerContext also links a SwingViewerContext back to this viewer.
            this.setViewerContext(context);
            // Icons are loaded later on the event thread, one per queued run, so construction does
            // not wait for them.
            javax.swing.SwingUtilities.invokeLater(new IconPreloader(this));
            ViewerUtils.logClientData(getVersion());
            this.setRequestFocusEnabled(true);
            this.setFocusable(true);
            // JPanel's default FlowLayout ignores the "North" and "Center" constraints used below,
            // so it is swapped for BorderLayout; a layout already set elsewhere is kept.
            if (this.getLayout() is FlowLayout)
            {
                this.setLayout(new BorderLayout());
            }
            this.add(this.toolBar, "North");
            // The 640x480 default applies only until the first report is added, when
            // AddReportViewInternal clears the preferred size.
            this.setPreferredSize(defaultSize);
            NextReportViewAction action1 = new NextReportViewAction(this);
            // The modifier comes from ViewerUtils.GetMenuShortcutKeyMask(), and the previous-tab binding
            // is the same key with Shift added.
            action1.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_T, ViewerUtils.GetMenuShortcutKeyMask()));
            // RegisterAction reads the accelerator set just above, so each action needs its
            // AcceleratorKey before it is registered.
            this.RegisterAction(action1);
            PreviousReportViewAction action2 = new PreviousReportViewAction(this);
            action2.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_T, ViewerUtils.GetMenuShortcutKeyMask() | InputEvent.SHIFT_DOWN_MASK));
            this.RegisterAction(action2);
            ToggleGroupTreeAction action3 = new ToggleGroupTreeAction(this);
            action3.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_M, ViewerUtils.GetMenuShortcutKeyMask() | InputEvent.SHIFT_DOWN_MASK));
            this.RegisterAction(action3);
            CloseReportViewAction action4 = new CloseReportViewAction(this);
            action4.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_F4, ViewerUtils.GetMenuShortcutKeyMask()));
            this.RegisterAction(action4);
            // These pool actions are registered as the pool provides them, with whatever
            // accelerator the pool gave them.
            ActionPool actionPool = this.getActionPool();
            this.RegisterAction(actionPool.getViewerAction(0x11));
            this.RegisterAction(actionPool.getViewerAction(0x10));
            this.RegisterAction(actionPool.getViewerAction(15));
            this.RegisterAction(actionPool.getViewerAction(13));
            this.RegisterAction(actionPool.getViewerAction(14));
            this.RegisterAction(actionPool.getViewerAction(0x12));
            // Without a security manager nothing is checked and all actions stay enabled; only a
            // denied clipboard permission disables the two pool actions below.
            try
            {
                java.lang.SecurityManager securityManager = java.lang.System.getSecurityManager();
                if (securityManager != null)
                {
                    securityManager.checkPermission(new AWTPermission("accessClipboard"));
                }
            }
            catch (java.lang.SecurityException)
            {
                actionPool.getViewerAction(1).setEnabled(false);
                actionPool.getViewerAction(2).setEnabled(false);
            }
        }

        /// <summary>
        /// Notifies listeners in registration order with the current view, which is null after
        /// closeAllReportViews.
        /// </summary>
        private void FireReportViewChanged()
        {
            int index = 0;
            while (true)
            {
                if (index >= this.reportViewChangeListeners.size())
                {
                    break;
                }
                ((ReportViewChangeListener) this.reportViewChangeListeners.get(index)).reportViewChanged(this.currentReportView);
                index++;
            }
        }

        /// <summary>
        /// Moves to the tab after the current one, wrapping from the last tab to the first. With 3
        /// tabs and the current view at index 2, index becomes 3 and 3 % 3 selects tab 0. A current
        /// view that is not in the pane gives -1 + 1 = 0, the first tab.
        /// </summary>
        private void SelectNextTab()
        {
            if ((this.tabbedPane != null) && (this.tabbedPane.getTabCount() > 0))
            {
                int index = this.tabbedPane.indexOfComponent(this.currentReportView) + 1;
                int tabCount = this.tabbedPane.getTabCount();
                // getTabCount never returns -1, so this always takes the modulo branch. An empty
                // pane is skipped above.
                int num3 = (tabCount == -1) ? 0 : (index % tabCount);
                SwingReportView view = (SwingReportView) this.tabbedPane.getComponentAt(num3);
                this.tabbedPane.setSelectedComponent(view);
                this.setCurrentReportView(view);
            }
        }

        /// <summary>
        /// Moves to the tab before the current one. Index 0 is first replaced by the tab count so
        /// the decrement wraps: with 3 tabs, 0 becomes 3 and then 2, the last tab.
        /// </summary>
        private void SelectPreviousTab()
        {
            if ((this.tabbedPane != null) && (this.tabbedPane.getTabCount() > 0))
            {
                int index = this.tabbedPane.indexOfComponent(this.currentReportView);
                if (index == 0)
                {
                    index = this.tabbedPane.getTabCount();
                }
                index--;
                int tabCount = this.tabbedPane.getTabCount();
                int num3 = (tabCount == -1) ? 0 : (index % tabCount);
                SwingReportView view = (SwingReportView) this.tabbedPane.getComponentAt(num3);
                this.tabbedPane.setSelectedComponent(view);
                this.setCurrentReportView(view);
            }
        }

        internal virtual string ReadExportDirectory() => 
            this.exportDirectory;

        /// <summary>
        /// Runs under the viewer lock. If an equal report is already open, FindOpenReportView
        /// selects its tab and nothing is added.
        /// </summary>
        private void AddReportViewInternal(ReportView rv, RenderData rd, bool isClosable)
        {
            lock (this)
            {
                // Drops the 640x480 default set in the constructor, so the layout can size the
                // viewer from its contents.
                this.setPreferredSize(null);
                base.requestFocusInWindow();
                if (this.FindOpenReportView(rd) == null)
                {
                    this.reportEntries.add(new ReportEntry((SwingReportView) rv, rd.getReportLocation(), rd.getProperties()));
                    // Runs before the tab exists, so the pane does not find the view: only the
                    // field is set and listeners are notified. The tab selection below can then
                    // report the view again through TabChangeListener.
                    this.setCurrentReportView(rv);
                    if (this.tabbedPane == null)
                    {
                        // Created lazily on the first report, so an empty viewer shows only the
                        // toolbar.
                        this.tabbedPane = new ReportTabbedPane(this);
                        this.add(this.tabbedPane, "Center");
                        this.tabbedPane.addChangeListener(this.tabChangeListener);
                    }
                    // Long titles are cut to 20 characters for the tab label.
                    string title = ShortenTitle(rd.getReportTitle());
                    this.tabbedPane.AddTab(title, rv.getComponent(), isClosable);
                    this.tabbedPane.setSelectedComponent(rv.getComponent());
                    // Copies listeners registered before this view existed onto its status bar,
                    // matching what addStateChangeListener does for views that are already open.
                    PropertyChangeListener[] propertyChangeListeners = this.stateChangeSupport.getPropertyChangeListeners();
                    for (int i = 0; i < propertyChangeListeners.Length; i++)
                    {
                        rv.getStatusBar().addStateChangeListener(propertyChangeListeners[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the container chain and returns the first Applet that has an applet context. It
        /// returns null when the top is reached without one, making one recursive call per ancestor
        /// level.
        /// </summary>
        private static Component FindAppletAncestor(Component c)
        {
            Container parent = c.getParent();
            if ((parent != null) && (!(parent is Applet) || (((Applet) parent).getAppletContext() == null)))
            {
                return FindAppletAncestor(parent);
            }
            return parent;
        }

        internal virtual void SetGroupTreeSetting(java.lang.Boolean groupTreeSetting)
        {
            this.groupTreeSetting = groupTreeSetting;
        }

        /// <summary>
        /// Binds the accelerator in the WHEN_IN_FOCUSED_WINDOW input map (condition 2), so the
        /// shortcut works whenever the viewer's window has focus. The action object itself is the
        /// action-map key.
        /// </summary>
        private void RegisterAction(javax.swing.Action a)
        {
            KeyStroke key = (KeyStroke) a.getValue("AcceleratorKey");
            this.getInputMap(2).put(key, a);
            this.getActionMap().put(a, a);
        }

        /// <summary>
        /// The first report added to an empty viewer is not closable; every later one is.
        /// </summary>
        public virtual ReportView addNewReportView(RenderData data)
        {
            bool isClosable = this.reportEntries.size() > 0;
            return this.addNewReportView(data, isClosable);
        }

        /// <summary>
        /// Returns the view that is already open when location and properties match, instead of
        /// creating a second tab. Creating and adding the new view happen under the viewer lock.
        /// </summary>
        public virtual ReportView addNewReportView(RenderData data, bool isClosable)
        {
            if (data == null)
            {
                throw new java.lang.IllegalArgumentException("RenderData is null");
            }
            ReportView view = this.FindOpenReportView(data);
            if (view != null)
            {
                return view;
            }
            lock (this)
            {
                ReportView repView = this.createReportView(data);
                this.addReportView(repView, isClosable);
                return repView;
            }
        }

        public virtual void addReportView(ReportView repView, bool isClosable)
        {
            if (repView == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            // The RenderData used for duplicate detection and for the tab title comes from the
            // view itself.
            RenderData reportData = repView.getReportData();
            this.AddReportViewInternal(repView, reportData, isClosable);
        }

        /// <summary>
        /// A match needs the same report location and either the location "adhoc" or equal
        /// properties, so two "adhoc" reports with different properties still count as one. As a
        /// side effect, the matching tab is selected. Returns null while no tabbed pane exists.
        /// </summary>
        private ReportView FindOpenReportView(RenderData rd)
        {
            Iterator iterator = this.reportEntries.iterator();
            if (this.tabbedPane != null)
            {
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    ReportEntry entry = (ReportEntry) iterator.next();
                    if (ReportEntry.GetReportLocation(entry).Equals(rd.getReportLocation()) && ("adhoc".Equals(ReportEntry.GetReportLocation(entry)) || ReportEntry.GetProperties(entry).equals(rd.getProperties())))
                    {
                        this.tabbedPane.setSelectedComponent(ReportEntry.GetReportView(entry).getComponent());
                        return ReportEntry.GetReportView(entry);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the tab and the entry at the same index, relying on reportEntries being in tab
        /// order. It then makes the pane's new selection current and unregisters the closed view
        /// last.
        /// </summary>
        public virtual void closeReportView(ReportView view)
        {
            if (view == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            if (this.tabbedPane != null)
            {
                int index = this.tabbedPane.indexOfComponent((SwingReportView) view);
                this.tabbedPane.removeTabAt(index);
                this.reportEntries.remove(index);
                // When the last tab is removed the pane has no selection, and the current view
                // becomes null.
                this.setCurrentReportView((SwingReportView) this.tabbedPane.getSelectedComponent());
                ((SwingReportView) view).unregister();
            }
        }

        /// <summary>
        /// Creates a view that shares this viewer's settings and context but does not add it;
        /// addReportView or addNewReportView place it in a tab.
        /// </summary>
        public virtual ReportView createReportView(RenderData data)
        {
            SwingReportView.InitializeStatics();
            SwingReportView view = new SwingReportView(this, this.settings, this.getViewerContext());
            view.init(data);
            return view;
        }

        internal virtual void SetLastError(Exception lastError)
        {
            this.lastError = lastError;
        }

        /// <summary>
        /// Stores the flag read by hasGroupTree and pushes it to each open view under the viewer
        /// lock.
        /// </summary>
        private void ApplyHasGroupTree(bool hasGroupTree)
        {
            this.groupTreeVisible = hasGroupTree;
            lock (this)
            {
                for (int i = 0; i < this.reportEntries.size(); i++)
                {
                    ReportEntry.GetReportView((ReportEntry) this.reportEntries.get(i)).setHasGroupTree(hasGroupTree);
                }
            }
        }

        /// <summary>
        /// Same pattern as ApplyHasGroupTree, for the status bar of each open view.
        /// </summary>
        private void ApplyHasStatusBar(bool hasStatusBar)
        {
            this.statusBarVisible = hasStatusBar;
            lock (this)
            {
                for (int i = 0; i < this.reportEntries.size(); i++)
                {
                    ReportEntry.GetReportView((ReportEntry) this.reportEntries.get(i)).SetStatusBarAttached(hasStatusBar);
                }
            }
        }

        /// <summary>
        /// Titles longer than 20 characters keep their first 17 and gain "...", giving exactly 20;
        /// a 25-character title becomes 17 characters plus "...". Null and short titles pass
        /// through unchanged.
        /// </summary>
        private static string ShortenTitle(string str)
        {
            if ((str != null) && (str.Length > 20))
            {
                return (str.Substring(0, 0x11) + "...");
            }
            return str;
        }

        internal virtual void SetExportDirectory(string exportDirectory)
        {
            this.exportDirectory = exportDirectory;
        }

        public virtual ProgressPool getProgressPool() => 
            this.progressPool;

        /// <summary>
        /// i is the tab position, since entries are kept in tab order; an out-of-range i throws
        /// from the list.
        /// </summary>
        public virtual ReportView getReportView(int i) => 
            ReportEntry.GetReportView((ReportEntry) this.reportEntries.get(i));

        public virtual int getReportViewCount() => 
            this.reportEntries.size();

        /// <summary>
        /// Builds the string from VERSION_MAJOR (0x13, printed as 19), the literal 2 and "832",
        /// separated by dots, then appends getVersionSuffix(). The result therefore begins with
        /// "19.2.832".
        /// </summary>
        public static string getVersion()
        {
            java.lang.StringBuffer buffer = new java.lang.StringBuffer();
            buffer.append(VERSION_MAJOR);
            buffer.append(".");
            buffer.append(2);
            buffer.append(".");
            buffer.append("832");
            buffer.append(getVersionSuffix());
            return buffer.toString();
        }

        public virtual ViewerContext getViewerContext() => 
            this.viewerContext;

        /// <summary>
        /// Touches the pane only when the view is in it and not already selected. The change
        /// listener is removed around setSelectedComponent so the resulting change event does not
        /// call back into this method. Listeners are notified in every case, including for null.
        /// </summary>
        public virtual void setCurrentReportView(ReportView rv)
        {
            if ((rv != null) && (this.tabbedPane != null))
            {
                int index = this.tabbedPane.indexOfComponent(rv.getComponent());
                if ((index != -1) && (index != this.tabbedPane.getSelectedIndex()))
                {
                    this.tabbedPane.removeChangeListener(this.tabChangeListener);
                    this.tabbedPane.setSelectedComponent(rv.getComponent());
                    this.tabbedPane.addChangeListener(this.tabChangeListener);
                    this.repaint();
                }
            }
            this.currentReportView = (SwingReportView) rv;
            this.FireReportViewChanged();
        }

        public virtual void setViewerContext(ViewerContext context)
        {
            if (context == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            if (context is SwingViewerContext)
            {
                ((SwingViewerContext) context).setViewer(this);
            }
            this.viewerContext = context;
        }

        public SwingReportViewer() : this(null)
        {
        }

        /// <summary>
        /// Unregisters and drops every view, then rebuilds the layout with an empty tabbed pane.
        /// The new pane gets the change listener here, so tab clicks update the current view.
        /// </summary>
        public virtual void closeAllReportViews()
        {
            ViewerUtils.debug("closing and disposing of all ReportViews...");
            Iterator iterator = this.reportEntries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                ReportEntry entry = (ReportEntry) iterator.next();
                ReportEntry.GetReportView(entry).unregister();
            }
            this.reportEntries.clear();
            // Runs while the old pane still exists; with a null view only the field is cleared and
            // listeners learn there is no current view.
            this.setCurrentReportView(null);
            // removeAll also drops the toolbar, so the toolbar is added back before the fresh
            // pane.
            this.removeAll();
            this.add(this.toolBar, "North");
            this.tabbedPane = new ReportTabbedPane(this);
            this.add(this.tabbedPane, "Center");
            this.tabbedPane.addChangeListener(this.tabChangeListener);
            this.repaint();
        }

        /// <summary>
        /// index is both the entry and the tab position; the view's component is cast back to
        /// SwingReportView and closed as in a direct close.
        /// </summary>
        public virtual void closeReportView(int index)
        {
            Component component = ReportEntry.GetReportView((ReportEntry) this.reportEntries.get(index)).getComponent();
            this.closeReportView((SwingReportView) component);
        }

        public virtual ToolBar getToolBar() => 
            this.toolBar;

        /// <summary>
        /// Same closability rule as addNewReportView: closable only when other reports are already
        /// open.
        /// </summary>
        public virtual void addReportView(ReportView repView)
        {
            bool isClosable = this.reportEntries.size() > 0;
            this.addReportView(repView, isClosable);
        }

        /// <summary>
        /// Detaches the tab listener and unregisters every view when the viewer leaves its
        /// container hierarchy; addNotify reattaches the listener.
        /// </summary>
        public override void removeNotify()
        {
            if (this.tabbedPane != null)
            {
                this.tabbedPane.removeChangeListener(this.tabChangeListener);
            }
            Iterator iterator = this.reportEntries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                ReportEntry entry = (ReportEntry) iterator.next();
                ReportEntry.GetReportView(entry).unregister();
            }
            base.removeNotify();
        }

        /// <summary>
        /// Requires a Swing root pane and throws ViewerException otherwise. It refreshes each
        /// view's components, then chooses the context: inside an applet that has a context, the
        /// current one is wrapped in an AppletViewerContext; otherwise a SwingViewerContext is
        /// created only if none is set. base.addNotify runs last.
        /// </summary>
        public override void addNotify()
        {
            if (this.tabbedPane != null)
            {
                this.tabbedPane.addChangeListener(this.tabChangeListener);
            }
            if (this.getRootPane() == null)
            {
                throw new ViewerException("The top window must be a Swing component - you cannot add the Viewer to a Frame or Dialog, use a JFrame or JDialog instead.");
            }
            Iterator iterator = this.reportEntries.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                ReportEntry entry = (ReportEntry) iterator.next();
                ReportEntry.GetReportView(entry).RefreshComponents();
            }
            Component c = FindAppletAncestor(this);
            if ((c is Applet) && (((Applet) c).getAppletContext() != null))
            {
                this.setViewerContext(new AppletViewerContext(this.getViewerContext(), (Applet) c));
            }
            else if (this.getViewerContext() == null)
            {
                this.setViewerContext(new SwingViewerContext(this));
            }
            base.addNotify();
        }

        /// <summary>
        /// Opens a subreport tab only when a view state is given and GroupTreeLoader produces data
        /// for it; addNewReportView reuses an open tab for equal data.
        /// </summary>
        internal virtual void AddReportFromData(ViewState state, RenderData rd)
        {
            if (state != null)
            {
                RenderData data1 = GroupTreeLoader.CreateSubreportData(state, rd);
                if (data1 != null)
                {
                    this.addNewReportView(data1);
                }
            }
        }

        /// <summary>
        /// Records the explicit choice for GetGroupTreeSetting, then applies it to every open view.
        /// </summary>
        public virtual void setHasGroupTree(bool hasGroupTree)
        {
            this.SetGroupTreeSetting(hasGroupTree ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE);
            this.ApplyHasGroupTree(hasGroupTree);
        }

        public virtual bool hasGroupTree() => 
            this.groupTreeVisible;

        /// <summary>
        /// Unlike setHasGroupTree, this records no setting; only the flag and the open views
        /// change.
        /// </summary>
        public virtual void setHasStatusBar(bool hasStatusBar)
        {
            this.ApplyHasStatusBar(hasStatusBar);
        }

        public virtual bool hasStatusBar() => 
            this.statusBarVisible;

        internal virtual bool IsGroupTreeToggled() => 
            this.groupTreeToggled;

        public static int getMajorVersion() => 
            VERSION_MAJOR;

        public static int getMinorVersion() => 2;

        public virtual Component getComponent() => 
            this;

        /// <summary>
        /// Null is rejected. The same listener may be added twice and is then notified twice.
        /// </summary>
        public virtual void addReportViewChangeListener(ReportViewChangeListener rvcl)
        {
            if (rvcl == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            this.reportViewChangeListeners.add(rvcl);
        }

        public virtual void removeReportViewChangeListener(ReportViewChangeListener rvcl)
        {
            if (rvcl == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            // Removes only the first matching registration.
            this.reportViewChangeListeners.remove(rvcl);
        }

        public static java.io.PrintStream getLoggingStream() => 
            ViewerUtils.getLogStream();

        public static void setLoggingStream(java.io.PrintStream stream)
        {
            ViewerUtils.setLogStream(stream);
        }

        /// <summary>
        /// Updates the tab label with the shortened title and sets the full title as the tooltip
        /// only when it was cut. A view that is not in the pane is ignored. str must not be null,
        /// since it is compared with Equals.
        /// </summary>
        internal virtual void SetReportTitle(SwingReportView srv, string str)
        {
            if (this.tabbedPane != null)
            {
                int index = this.tabbedPane.indexOfComponent(srv);
                if (index != -1)
                {
                    string tip = ShortenTitle(str);
                    this.tabbedPane.setTitleAt(index, tip);
                    if (!str.Equals(tip))
                    {
                        this.tabbedPane.setToolTipTextAt(index, str);
                    }
                    this.tabbedPane.revalidate();
                }
            }
        }

        /// <summary>
        /// Attaches the listener to the viewer's support, which passes it to views added later, as
        /// well as to the status bar of each open view and to the progress pool.
        /// </summary>
        public virtual void addStateChangeListener(PropertyChangeListener l)
        {
            if (l == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            this.stateChangeSupport.addPropertyChangeListener(l);
            for (int i = 0; i < this.getReportViewCount(); i++)
            {
                this.getReportView(i).getStatusBar().addStateChangeListener(l);
            }
            this.getProgressPool().addStateChangeListener(l);
        }

        /// <summary>
        /// Detaches the listener from the same three places addStateChangeListener used.
        /// </summary>
        public virtual void removeStateChangeListener(PropertyChangeListener l)
        {
            if (l == null)
            {
                throw new java.lang.IllegalArgumentException();
            }
            this.stateChangeSupport.removePropertyChangeListener(l);
            for (int i = 0; i < this.getReportViewCount(); i++)
            {
                this.getReportView(i).getStatusBar().removeStateChangeListener(l);
            }
            this.getProgressPool().removeStateChangeListener(l);
        }

        public virtual string getDefaultExportDirectory() => 
            this.ReadExportDirectory();

        public virtual void setDefaultExportDirectory(string directory)
        {
            this.SetExportDirectory(directory);
        }

        /// <summary>
        /// Records the error before handing it to the viewer context, so getLastError returns it.
        /// </summary>
        internal virtual void showError(Exception th, object source)
        {
            this.SetLastError(th);
            this.getViewerContext().showError(th, source);
        }

        /// <summary>
        /// Names are lowercased so lookups ignore case. A null editor removes the entry for that
        /// exact name and type, and registering with -1 makes the editor the fallback for every
        /// type of that name.
        /// </summary>
        public virtual void setCustomPromptEditor(string promptName, int valueType, CustomPromptEditor editor)
        {
            promptName = java.lang.String.instancehelper_toLowerCase(promptName);
            if (editor == null)
            {
                this.customPromptEditors.remove(new PromptKey(promptName, valueType));
            }
            else
            {
                this.customPromptEditors.put(new PromptKey(promptName, valueType), editor);
            }
        }

        /// <summary>
        /// Only the two PRINTER_ constants, 0 and 1, are accepted; any other value throws and
        /// leaves the current handling unchanged.
        /// </summary>
        public virtual void setPrinterDefaultFormatHandling(int printerDefaultFormatHandling)
        {
            switch (printerDefaultFormatHandling)
            {
                case 0:
                case 1:
                    this.printerFormatHandling = printerDefaultFormatHandling;
                    return;
            }
            throw new java.lang.IllegalArgumentException("parameter must be either PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR or PRINTER_USE_REPORT_FORMAT!");
        }

        public virtual int getPrinterDefaultFormatHandling() => 
            this.printerFormatHandling;

        internal virtual java.lang.Boolean GetGroupTreeSetting() => 
            this.groupTreeSetting;

        public virtual cytanor.viewer.props.DefaultSetting getDefaultSetting(cytanor.viewer.props.DefaultSetting.SettingKey key) => 
            this.settings.GetSetting(key);

        public virtual void setDefaultSetting(cytanor.viewer.props.DefaultSetting.SettingKey key, cytanor.viewer.props.DefaultSetting value)
        {
            this.settings.SetSetting(key, value);
        }

        internal static void RunNextTab(SwingReportViewer srv)
        {
            srv.SelectNextTab();
        }

        /// <summary>
        /// These static accessors give the nested action and helper classes access to the viewer's
        /// private state.
        /// </summary>
        internal static bool WriteGroupTreeToggled(SwingReportViewer srv, bool b) => 
            (srv.groupTreeToggled = b);

        internal static bool ReadGroupTreeToggled(SwingReportViewer srv) => 
            srv.groupTreeToggled;

        internal static ArrayList GetReportEntries(SwingReportViewer srv) => 
            srv.reportEntries;

        internal static ReportTabbedPane GetTabbedPane(SwingReportViewer srv) => 
            srv.tabbedPane;

        internal static SwingReportView GetActiveReportView(SwingReportViewer srv) => 
            srv.currentReportView;

        /// <summary>
        /// defaultSize is the preferred size of an empty viewer.
        /// </summary>
        static SwingReportViewer()
        {
            defaultSize = new Dimension(640, 480);
        }

        protected SwingReportViewer(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Action wrapper that selects the previous tab, wrapping from the first tab to the last.
        /// </summary>
        [Serializable]
        internal class PreviousReportViewAction : AbstractAction
        {
            internal SwingReportViewer viewer;

            internal PreviousReportViewAction(SwingReportViewer viewer)
            {
                this.viewer = viewer;
            }

            public override void actionPerformed(ActionEvent actionEvent)
            {
                SwingReportViewer.RunPreviousTab(this.viewer);
            }

            protected PreviousReportViewAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        /// <summary>
        /// Map key for custom prompt editors: two keys are equal when their value types match and
        /// their names are equal or both null. The hash adds 17 times the value type to the name's
        /// hash, so type 2 adds 34.
        /// </summary>
        internal class PromptKey : java.lang.Object
        {
            private string name;
            private int valueType;

            internal PromptKey(string name, int valueType)
            {
                this.name = name;
                this.valueType = valueType;
            }

            public override bool equals(object obj) => 
                (obj is PromptKey) && (((PromptKey) obj).valueType == this.valueType) && (((((PromptKey) obj).name == null) && (this.name == null)) || ((PromptKey) obj).name.Equals(this.name));

            public override int hashCode() => 
                (java.lang.String.instancehelper_hashCode(this.name) + (this.valueType * 0x11));
        }

        /// <summary>
        /// Pairs an open view with the location and properties it was opened with;
        /// FindOpenReportView compares these to detect a report being opened again.
        /// </summary>
        internal class ReportEntry : java.lang.Object
        {
            private SwingReportView reportView;
            private string reportLocation;
            private java.util.Properties properties;

            internal ReportEntry(SwingReportView reportView, string reportLocation, java.util.Properties properties)
            {
                this.reportView = reportView;
                this.reportLocation = reportLocation;
                this.properties = properties;
            }

            internal static SwingReportView GetReportView(ReportEntry entry) => 
                entry.reportView;

            internal static string GetReportLocation(ReportEntry entry) => 
                entry.reportLocation;

            internal static java.util.Properties GetProperties(ReportEntry entry) => 
                entry.properties;

            public override bool equals(object obj) => 
                this.reportView.equals(obj) || base.equals(obj);
        }

        /// <summary>
        /// Reacts to tab selection by making the selected view current; an index of -1, as after
        /// the last tab is removed, is ignored.
        /// </summary>
        internal class TabChangeListener : java.lang.Object, ChangeListener, EventListener
        {
            internal SwingReportViewer viewer;

            internal TabChangeListener(SwingReportViewer viewer)
            {
                this.viewer = viewer;
            }

            public virtual void stateChanged(ChangeEvent evt)
            {
                JTabbedPane source = (JTabbedPane) evt.getSource();
                int selectedIndex = source.getSelectedIndex();
                if (selectedIndex != -1)
                {
                    this.viewer.setCurrentReportView((SwingReportView) source.getComponentAt(selectedIndex));
                    this.viewer.repaint();
                }
            }
        }

        [Serializable]
        internal class CloseReportViewAction : AbstractAction
        {
            internal SwingReportViewer viewer;

            internal CloseReportViewAction(SwingReportViewer viewer)
            {
                this.viewer = viewer;
            }

            /// <summary>
            /// Closes the current view only when its tab index is above 0, so the first tab cannot
            /// be closed with this shortcut and a view not in the pane (index -1) is ignored.
            /// </summary>
            public override void actionPerformed(ActionEvent actionEvent)
            {
                if ((this.viewer.tabbedPane != null) && (this.viewer.tabbedPane.indexOfComponent(this.viewer.currentReportView) > 0))
                {
                    this.viewer.closeReportView(this.viewer.currentReportView);
                }
            }

            protected CloseReportViewAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        /// <summary>
        /// Action wrapper that selects the next tab, wrapping from the last tab to the first.
        /// </summary>
        [Serializable]
        internal class NextReportViewAction : AbstractAction
        {
            internal SwingReportViewer viewer;

            internal NextReportViewAction(SwingReportViewer viewer)
            {
                this.viewer = viewer;
            }

            public override void actionPerformed(ActionEvent actionEvent)
            {
                SwingReportViewer.RunNextTab(this.viewer);
            }

            protected NextReportViewAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        [Serializable]
        internal class ToggleGroupTreeAction : AbstractAction
        {
            internal SwingReportViewer viewer;

            internal ToggleGroupTreeAction(SwingReportViewer viewer)
            {
                this.viewer = viewer;
            }

            /// <summary>
            /// Flips groupTreeToggled and sets the search panel of each open view's status bar to
            /// match; only the status bar search panels change here.
            /// </summary>
            public override void actionPerformed(ActionEvent actionEvent)
            {
                SwingReportViewer.WriteGroupTreeToggled(this.viewer, !SwingReportViewer.ReadGroupTreeToggled(this.viewer));
                for (int i = 0; i < SwingReportViewer.GetReportEntries(this.viewer).size(); i++)
                {
                    ReportEntry.GetReportView((ReportEntry) SwingReportViewer.GetReportEntries(this.viewer).get(i)).getSwingStatusBar().SetSearchPanelVisible(SwingReportViewer.ReadGroupTreeToggled(this.viewer));
                }
            }

            protected ToggleGroupTreeAction(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        /// <summary>
        /// Loads one icon per run and queues itself again on the event thread until all five names
        /// are done, so no single queued task loads them all. index persists across runs, so an
        /// instance must be queued only once.
        /// </summary>
        internal class IconPreloader : java.lang.Object, java.lang.Runnable
        {
            private string[] iconNames;
            private int index;
            internal SwingReportViewer viewer;

            internal IconPreloader(SwingReportViewer viewer)
            {
                this.viewer = viewer;
                this.iconNames = new string[] { "notfound.gif", "rootnode.gif", "groupnode_magnifier.gif", "groupnodeexp.gif", "groupnode.gif" };
            }

            public virtual void run()
            {
                ViewerUtils.getImageIcon(this.iconNames[this.index++]);
                if (this.index < this.iconNames.Length)
                {
                    javax.swing.SwingUtilities.invokeLater(this);
                }
            }
        }
    }
}
