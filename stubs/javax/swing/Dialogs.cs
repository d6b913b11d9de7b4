// Stand-in for javax.swing option panes, file and colour choosers, and the GroupLayout/SpringLayout layouts: dialogs need a screen, so in this headless stand-in they raise HeadlessException as Java does.
using global::System.Collections.Generic;

namespace javax.swing
{
    public partial class JOptionPane : JComponent
    {
        public const int DEFAULT_OPTION = -1, YES_NO_OPTION = 0, YES_NO_CANCEL_OPTION = 1, OK_CANCEL_OPTION = 2;
        public const int YES_OPTION = 0, NO_OPTION = 1, CANCEL_OPTION = 2, OK_OPTION = 0, CLOSED_OPTION = -1;
        public const int ERROR_MESSAGE = 0, INFORMATION_MESSAGE = 1, WARNING_MESSAGE = 2, QUESTION_MESSAGE = 3, PLAIN_MESSAGE = -1;
        public const string ICON_PROPERTY = "icon", MESSAGE_PROPERTY = "message", VALUE_PROPERTY = "value", OPTIONS_PROPERTY = "options",
            INITIAL_VALUE_PROPERTY = "initialValue", MESSAGE_TYPE_PROPERTY = "messageType", OPTION_TYPE_PROPERTY = "optionType",
            SELECTION_VALUES_PROPERTY = "selectionValues", INITIAL_SELECTION_VALUE_PROPERTY = "initialSelectionValue",
            INPUT_VALUE_PROPERTY = "inputValue", WANTS_INPUT_PROPERTY = "wantsInput";
        public static readonly object UNINITIALIZED_VALUE = "uninitializedValue";
        protected Icon icon;
        protected object message, initialValue, value = UNINITIALIZED_VALUE, inputValue = UNINITIALIZED_VALUE, initialSelectionValue;
        protected object[] options, selectionValues;
        protected int messageType, optionType;
        protected bool wantsInput;
        private static java.awt.Frame rootFrame;

        public JOptionPane() : this("JOptionPane message") { }
        public JOptionPane(object message) : this(message, PLAIN_MESSAGE) { }
        public JOptionPane(object message, int messageType) : this(message, messageType, DEFAULT_OPTION) { }
        public JOptionPane(object message, int messageType, int optionType) : this(message, messageType, optionType, null) { }
        public JOptionPane(object message, int messageType, int optionType, Icon icon) : this(message, messageType, optionType, icon, null) { }
        public JOptionPane(object message, int messageType, int optionType, Icon icon, object[] options) : this(message, messageType, optionType, icon, options, null) { }
        public JOptionPane(object message, int messageType, int optionType, Icon icon, object[] options, object initialValue)
        {
            this.message = message; this.options = options; this.initialValue = initialValue; this.icon = icon;
            setMessageType(messageType);
            setOptionType(optionType);
        }
        public override string getUIClassID() => "OptionPaneUI";

        private static void RequireScreen(java.awt.Component parent)
        {
            if (java.awt.GraphicsEnvironment.isHeadless()) throw new java.awt.HeadlessException();
        }
        /// <summary>
        /// When a screen is present, these overloads show nothing and return null. Swing instead
        /// shows a modal input dialog and returns what the user typed or selected.
        /// </summary>
        public static string showInputDialog(object message) { RequireScreen(null); return null; }
        public static string showInputDialog(object message, object initialSelectionValue) { RequireScreen(null); return null; }
        public static string showInputDialog(java.awt.Component parentComponent, object message) { RequireScreen(parentComponent); return null; }
        public static string showInputDialog(java.awt.Component parentComponent, object message, object initialSelectionValue) { RequireScreen(parentComponent); return null; }
        public static string showInputDialog(java.awt.Component parentComponent, object message, string title, int messageType) { RequireScreen(parentComponent); return null; }
        public static object showInputDialog(java.awt.Component parentComponent, object message, string title, int messageType, Icon icon, object[] selectionValues, object initialSelectionValue) { RequireScreen(parentComponent); return null; }
        /// <summary>
        /// When a screen is present, these message dialogs return at once without showing anything.
        /// Swing displays the message and blocks until it is dismissed.
        /// </summary>
        public static void showMessageDialog(java.awt.Component parentComponent, object message) => RequireScreen(parentComponent);
        public static void showMessageDialog(java.awt.Component parentComponent, object message, string title, int messageType) => RequireScreen(parentComponent);
        public static void showMessageDialog(java.awt.Component parentComponent, object message, string title, int messageType, Icon icon) => RequireScreen(parentComponent);
        /// <summary>
        /// With a screen these return CLOSED_OPTION without asking anything, unlike Swing, which
        /// shows the dialog and returns the option the user picked.
        /// </summary>
        public static int showConfirmDialog(java.awt.Component parentComponent, object message) { RequireScreen(parentComponent); return CLOSED_OPTION; }
        public static int showConfirmDialog(java.awt.Component parentComponent, object message, string title, int optionType) { RequireScreen(parentComponent); return CLOSED_OPTION; }
        public static int showConfirmDialog(java.awt.Component parentComponent, object message, string title, int optionType, int messageType) { RequireScreen(parentComponent); return CLOSED_OPTION; }
        public static int showConfirmDialog(java.awt.Component parentComponent, object message, string title, int optionType, int messageType, Icon icon) { RequireScreen(parentComponent); return CLOSED_OPTION; }
        public static int showOptionDialog(java.awt.Component parentComponent, object message, string title, int optionType, int messageType, Icon icon, object[] options, object initialValue) { RequireScreen(parentComponent); return CLOSED_OPTION; }
        public virtual JDialog createDialog(java.awt.Component parentComponent, string title)
        {
            RequireScreen(parentComponent);
            var dialog = new JDialog(getWindowForComponent(parentComponent), title, java.awt.Dialog.ModalityType.DOCUMENT_MODAL);
            dialog.getContentPane().add(this, java.awt.BorderLayout.CENTER);
            return dialog;
        }
        public virtual JDialog createDialog(string title) => createDialog(null, title);
        public static java.awt.Frame getFrameForComponent(java.awt.Component parentComponent)
        {
            if (parentComponent == null) return getRootFrame();
            if (parentComponent is java.awt.Frame f) return f;
            return getFrameForComponent(parentComponent.getParent());
        }
        internal static java.awt.Window getWindowForComponent(java.awt.Component parentComponent)
        {
            if (parentComponent == null) return getRootFrame();
            if (parentComponent is java.awt.Frame || parentComponent is java.awt.Dialog) return (java.awt.Window)parentComponent;
            return getWindowForComponent(parentComponent.getParent());
        }
        public static void setRootFrame(java.awt.Frame newRootFrame) => rootFrame = newRootFrame;
        /// <summary>
        /// With a screen and no frame set, this returns null. Swing falls back to a shared hidden
        /// owner frame instead.
        /// </summary>
        public static java.awt.Frame getRootFrame()
        {
            if (rootFrame == null) RequireScreen(null);
            return rootFrame;
        }
        public virtual void setMessage(object newMessage) { object old = message; message = newMessage; firePropertyChange(MESSAGE_PROPERTY, old, message); }
        public virtual object getMessage() => message;
        public virtual void setIcon(Icon newIcon) { object old = icon; icon = newIcon; firePropertyChange(ICON_PROPERTY, old, icon); }
        public virtual Icon getIcon() => icon;
        public virtual void setValue(object newValue) { object old = value; value = newValue; firePropertyChange(VALUE_PROPERTY, old, value); }
        public virtual object getValue() => value;
        public virtual void setOptions(object[] newOptions) { object[] old = options; options = newOptions; firePropertyChange(OPTIONS_PROPERTY, old, options); }
        public virtual object[] getOptions() => (object[])options?.Clone();
        public virtual void setInitialValue(object newInitialValue) { object old = initialValue; initialValue = newInitialValue; firePropertyChange(INITIAL_VALUE_PROPERTY, old, initialValue); }
        public virtual object getInitialValue() => initialValue;
        public virtual void setMessageType(int newType)
        {
            if (newType != ERROR_MESSAGE && newType != INFORMATION_MESSAGE && newType != WARNING_MESSAGE && newType != QUESTION_MESSAGE && newType != PLAIN_MESSAGE)
                throw new java.lang.RuntimeException("JOptionPane: type must be one of JOptionPane.ERROR_MESSAGE, JOptionPane.INFORMATION_MESSAGE, JOptionPane.WARNING_MESSAGE, JOptionPane.QUESTION_MESSAGE or JOptionPane.PLAIN_MESSAGE");
            int old = messageType; messageType = newType; firePropertyChange(MESSAGE_TYPE_PROPERTY, old, messageType);
        }
        public virtual int getMessageType() => messageType;
        public virtual void setOptionType(int newType)
        {
            if (newType != DEFAULT_OPTION && newType != YES_NO_OPTION && newType != YES_NO_CANCEL_OPTION && newType != OK_CANCEL_OPTION)
                throw new java.lang.RuntimeException("JOptionPane: option type must be one of JOptionPane.DEFAULT_OPTION, JOptionPane.YES_NO_OPTION, JOptionPane.YES_NO_CANCEL_OPTION or JOptionPane.OK_CANCEL_OPTION");
            int old = optionType; optionType = newType; firePropertyChange(OPTION_TYPE_PROPERTY, old, optionType);
        }
        public virtual int getOptionType() => optionType;
        public virtual void setSelectionValues(object[] newValues) { object[] old = selectionValues; selectionValues = newValues; firePropertyChange(SELECTION_VALUES_PROPERTY, old, newValues); if (selectionValues != null) setWantsInput(true); }
        public virtual object[] getSelectionValues() => (object[])selectionValues?.Clone();
        public virtual void setInitialSelectionValue(object newValue) { object old = initialSelectionValue; initialSelectionValue = newValue; firePropertyChange(INITIAL_SELECTION_VALUE_PROPERTY, old, newValue); }
        public virtual object getInitialSelectionValue() => initialSelectionValue;
        public virtual void setInputValue(object newValue) { object old = inputValue; inputValue = newValue; firePropertyChange(INPUT_VALUE_PROPERTY, old, newValue); }
        public virtual object getInputValue() => inputValue;
        public virtual int getMaxCharactersPerLineCount() => int.MaxValue;
        public virtual void setWantsInput(bool newValue) { bool old = wantsInput; wantsInput = newValue; firePropertyChange(WANTS_INPUT_PROPERTY, old, newValue); }
        public virtual bool getWantsInput() => wantsInput;
        /// <summary>
        /// The empty body does nothing, unlike Swing, which asks the pane's UI to give focus to the
        /// initial value.
        /// </summary>
        public virtual void selectInitialValue() { }
    }

    public partial class JFileChooser : JComponent
    {
        public const int OPEN_DIALOG = 0, SAVE_DIALOG = 1, CUSTOM_DIALOG = 2;
        public const int CANCEL_OPTION = 1, APPROVE_OPTION = 0, ERROR_OPTION = -1;
        public const int FILES_ONLY = 0, DIRECTORIES_ONLY = 1, FILES_AND_DIRECTORIES = 2;
        public const string CANCEL_SELECTION = "CancelSelection", APPROVE_SELECTION = "ApproveSelection";
        private string dialogTitle, approveButtonText, approveButtonToolTipText;
        private int dialogType = OPEN_DIALOG, fileSelectionMode = FILES_ONLY, approveButtonMnemonic;
        private bool multiSelectionEnabled, useFileHiding = true, controlsShown = true, acceptAllFileFilterUsed = true, dragEnabled;
        private java.io.File currentDirectory, selectedFile;
        private java.io.File[] selectedFiles = new java.io.File[0];
        private readonly List<filechooser.FileFilter> filters = new List<filechooser.FileFilter>();
        private filechooser.FileFilter fileFilter;
        private readonly filechooser.FileFilter acceptAll = new AcceptAllFileFilter();
        private JComponent accessory;
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private filechooser.FileSystemView fileSystemView;

        public JFileChooser() : this((string)null) { }
        public JFileChooser(string currentDirectoryPath) : this(currentDirectoryPath, null) { }
        public JFileChooser(java.io.File currentDirectory) : this(currentDirectory, null) { }
        public JFileChooser(filechooser.FileSystemView fsv) : this((java.io.File)null, fsv) { }
        public JFileChooser(java.io.File currentDirectory, filechooser.FileSystemView fsv) { fileSystemView = fsv ?? filechooser.FileSystemView.getFileSystemView(); addChoosableFileFilter(acceptAll); setCurrentDirectory(currentDirectory); }
        public JFileChooser(string currentDirectoryPath, filechooser.FileSystemView fsv) : this(currentDirectoryPath == null ? null : new java.io.File(currentDirectoryPath), fsv) { }
        public override string getUIClassID() => "FileChooserUI";
        public virtual void setDragEnabled(bool b) => dragEnabled = b;
        public virtual bool getDragEnabled() => dragEnabled;
        public virtual java.io.File getSelectedFile() => selectedFile;
        public virtual void setSelectedFile(java.io.File file)
        {
            java.io.File old = selectedFile;
            selectedFile = file;
            if (selectedFile != null && file.isAbsolute() && !(getCurrentDirectory()?.equals(file.getParentFile()) ?? false)) setCurrentDirectory(selectedFile.getParentFile());
            firePropertyChange("SelectedFileChangedProperty", old, selectedFile);
        }
        public virtual java.io.File[] getSelectedFiles() => (java.io.File[])selectedFiles.Clone();
        public virtual void setSelectedFiles(java.io.File[] selectedFiles)
        {
            java.io.File[] old = this.selectedFiles;
            this.selectedFiles = selectedFiles == null || selectedFiles.Length == 0 ? new java.io.File[0] : (java.io.File[])selectedFiles.Clone();
            setSelectedFile(this.selectedFiles.Length > 0 ? this.selectedFiles[0] : null);
            firePropertyChange("SelectedFilesChangedProperty", old, this.selectedFiles);
        }
        public virtual java.io.File getCurrentDirectory() => currentDirectory;
        public virtual void setCurrentDirectory(java.io.File dir)
        {
            java.io.File old = currentDirectory;
            if (dir == null) dir = fileSystemView.getDefaultDirectory();
            while (dir != null && !dir.isDirectory()) dir = dir.getParentFile();
            currentDirectory = dir;
            firePropertyChange("directoryChanged", old, currentDirectory);
        }
        public virtual void changeToParentDirectory() { java.io.File p = getCurrentDirectory()?.getParentFile(); if (p != null) setCurrentDirectory(p); }
        /// <summary>
        /// Both bodies are empty, unlike Swing, which passes these calls to the chooser's UI to
        /// reload the listing or scroll to the file.
        /// </summary>
        public virtual void rescanCurrentDirectory() { }
        public virtual void ensureFileIsVisible(java.io.File f) { }
        public virtual int showOpenDialog(java.awt.Component parent) { setDialogType(OPEN_DIALOG); return showDialog(parent, null); }
        public virtual int showSaveDialog(java.awt.Component parent) { setDialogType(SAVE_DIALOG); return showDialog(parent, null); }
        /// <summary>
        /// With a screen this returns ERROR_OPTION without showing anything. Swing shows a modal
        /// chooser and returns APPROVE_OPTION or CANCEL_OPTION from the user's choice.
        /// </summary>
        public virtual int showDialog(java.awt.Component parent, string approveButtonText)
        {
            if (approveButtonText != null) setApproveButtonText(approveButtonText);
            if (java.awt.GraphicsEnvironment.isHeadless()) throw new java.awt.HeadlessException();
            return ERROR_OPTION;
        }
        public virtual bool getControlButtonsAreShown() => controlsShown;
        public virtual void setControlButtonsAreShown(bool b) { bool old = controlsShown; controlsShown = b; firePropertyChange("ControlButtonsAreShownChangedProperty", old, b); }
        public virtual int getDialogType() => dialogType;
        public virtual void setDialogType(int dialogType)
        {
            if (dialogType != OPEN_DIALOG && dialogType != SAVE_DIALOG && dialogType != CUSTOM_DIALOG) throw new java.lang.IllegalArgumentException("Incorrect Dialog Type: " + dialogType);
            int old = this.dialogType; this.dialogType = dialogType; firePropertyChange("DialogTypeChangedProperty", old, dialogType);
        }
        public virtual void setDialogTitle(string dialogTitle) { string old = this.dialogTitle; this.dialogTitle = dialogTitle; firePropertyChange("DialogTitleChangedProperty", old, dialogTitle); }
        public virtual string getDialogTitle() => dialogTitle;
        public virtual void setApproveButtonToolTipText(string toolTipText) { string old = approveButtonToolTipText; approveButtonToolTipText = toolTipText; firePropertyChange("ApproveButtonToolTipTextChangedProperty", old, toolTipText); }
        public virtual string getApproveButtonToolTipText() => approveButtonToolTipText;
        public virtual int getApproveButtonMnemonic() => approveButtonMnemonic;
        public virtual void setApproveButtonMnemonic(int mnemonic) { int old = approveButtonMnemonic; approveButtonMnemonic = mnemonic; firePropertyChange("ApproveButtonMnemonicChangedProperty", old, mnemonic); }
        public virtual void setApproveButtonText(string approveButtonText) { string old = this.approveButtonText; this.approveButtonText = approveButtonText; firePropertyChange("ApproveButtonTextChangedProperty", old, approveButtonText); }
        public virtual string getApproveButtonText() => approveButtonText;
        public virtual filechooser.FileFilter[] getChoosableFileFilters() => filters.ToArray();
        public virtual void addChoosableFileFilter(filechooser.FileFilter filter)
        {
            if (filter != null && !filters.Contains(filter))
            {
                filechooser.FileFilter[] old = getChoosableFileFilters();
                filters.Add(filter);
                firePropertyChange("ChoosableFileFilterChangedProperty", old, getChoosableFileFilters());
                if (fileFilter == null && filters.Count == 1) setFileFilter(filter);
            }
            setFileFilter(filter);
        }
        public virtual bool removeChoosableFileFilter(filechooser.FileFilter f)
        {
            int index = filters.IndexOf(f);
            if (index < 0) return false;
            if (getFileFilter() == f)
            {
                filechooser.FileFilter aaff = getAcceptAllFileFilter();
                if (isAcceptAllFileFilterUsed() && aaff != f) setFileFilter(aaff);
                else if (index > 0) setFileFilter(filters[0]);
                else if (filters.Count > 1) setFileFilter(filters[1]);
                else setFileFilter(null);
            }
            filechooser.FileFilter[] old = getChoosableFileFilters();
            filters.Remove(f);
            firePropertyChange("ChoosableFileFilterChangedProperty", old, getChoosableFileFilters());
            return true;
        }
        public virtual void resetChoosableFileFilters()
        {
            filechooser.FileFilter[] old = getChoosableFileFilters();
            setFileFilter(null);
            filters.Clear();
            if (isAcceptAllFileFilterUsed()) addChoosableFileFilter(getAcceptAllFileFilter());
            firePropertyChange("ChoosableFileFilterChangedProperty", old, getChoosableFileFilters());
        }
        public virtual filechooser.FileFilter getAcceptAllFileFilter() => acceptAll;
        public virtual bool isAcceptAllFileFilterUsed() => acceptAllFileFilterUsed;
        public virtual void setAcceptAllFileFilterUsed(bool b)
        {
            bool old = acceptAllFileFilterUsed;
            acceptAllFileFilterUsed = b;
            if (!b) removeChoosableFileFilter(getAcceptAllFileFilter());
            else { removeChoosableFileFilter(getAcceptAllFileFilter()); addChoosableFileFilter(getAcceptAllFileFilter()); }
            firePropertyChange("acceptAllFileFilterUsedChanged", old, acceptAllFileFilterUsed);
        }
        public virtual JComponent getAccessory() => accessory;
        public virtual void setAccessory(JComponent newAccessory) { var old = accessory; accessory = newAccessory; firePropertyChange("AccessoryChangedProperty", old, accessory); }
        public virtual void setFileSelectionMode(int mode)
        {
            if (mode != FILES_ONLY && mode != DIRECTORIES_ONLY && mode != FILES_AND_DIRECTORIES) throw new java.lang.IllegalArgumentException("Incorrect Mode for file selection: " + mode);
            int old = fileSelectionMode; fileSelectionMode = mode; firePropertyChange("fileSelectionChanged", old, mode);
        }
        public virtual int getFileSelectionMode() => fileSelectionMode;
        public virtual bool isFileSelectionEnabled() => fileSelectionMode == FILES_ONLY || fileSelectionMode == FILES_AND_DIRECTORIES;
        public virtual bool isDirectorySelectionEnabled() => fileSelectionMode == DIRECTORIES_ONLY || fileSelectionMode == FILES_AND_DIRECTORIES;
        public virtual void setMultiSelectionEnabled(bool b) { bool old = multiSelectionEnabled; multiSelectionEnabled = b; firePropertyChange("MultiSelectionEnabledChangedProperty", old, b); }
        public virtual bool isMultiSelectionEnabled() => multiSelectionEnabled;
        public virtual bool isFileHidingEnabled() => useFileHiding;
        public virtual void setFileHidingEnabled(bool b) { bool old = useFileHiding; useFileHiding = b; firePropertyChange("FileHidingChanged", old, b); }
        /// <summary>
        /// The selection is left untouched. Swing drops a selected file, or selected files in
        /// multi-selection mode, that the new filter does not accept.
        /// </summary>
        public virtual void setFileFilter(filechooser.FileFilter filter) { var old = fileFilter; fileFilter = filter; firePropertyChange("fileFilterChanged", old, fileFilter); }
        public virtual filechooser.FileFilter getFileFilter() => fileFilter;
        public virtual filechooser.FileSystemView getFileSystemView() => fileSystemView;
        public virtual void setFileSystemView(filechooser.FileSystemView fsv) { var old = fileSystemView; fileSystemView = fsv; firePropertyChange("FileSystemViewChanged", old, fsv); }
        /// <summary>
        /// These answer from the File alone (its name, or null), unlike Swing, which asks the
        /// chooser's FileView or its UI's view.
        /// </summary>
        public virtual string getName(java.io.File f) => f?.getName();
        public virtual string getDescription(java.io.File f) => f?.getName();
        public virtual string getTypeDescription(java.io.File f) => null;
        public virtual Icon getIcon(java.io.File f) => null;
        public virtual bool isTraversable(java.io.File f) => f != null && f.isDirectory();
        public virtual bool accept(java.io.File f) => f == null || fileFilter == null || fileFilter.accept(f);
        public virtual void approveSelection() => fireActionPerformed(APPROVE_SELECTION);
        public virtual void cancelSelection() => fireActionPerformed(CANCEL_SELECTION);
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) actionListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l) => actionListeners.Remove(l);
        public virtual java.awt.@event.ActionListener[] getActionListeners() => actionListeners.ToArray();
        protected virtual void fireActionPerformed(string command)
        {
            var e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, command, java.lang.System.currentTimeMillis(), 0);
            for (int i = actionListeners.Count - 1; i >= 0; i--) actionListeners[i].actionPerformed(e);
        }
        /// <summary>
        /// The dialog comes back empty. Swing puts the chooser itself into the dialog's content
        /// pane, then packs and positions it.
        /// </summary>
        protected virtual JDialog createDialog(java.awt.Component parent)
        {
            if (java.awt.GraphicsEnvironment.isHeadless()) throw new java.awt.HeadlessException();
            return new JDialog(JOptionPane.getWindowForComponent(parent), getDialogTitle());
        }

        private sealed class AcceptAllFileFilter : filechooser.FileFilter
        {
            public override bool accept(java.io.File f) => true;
            public override string getDescription() => "All Files";
        }
    }

    public partial class JColorChooser : JComponent
    {
        private java.awt.Color color;
        public JColorChooser() : this(java.awt.Color.white) { }
        public JColorChooser(java.awt.Color initialColor) { color = initialColor; }
        /// <summary>
        /// With a screen this returns null without showing a chooser. Swing shows a modal dialog
        /// and returns the picked colour, or null on cancel.
        /// </summary>
        public static java.awt.Color showDialog(java.awt.Component component, string title, java.awt.Color initialColor)
        {
            if (java.awt.GraphicsEnvironment.isHeadless()) throw new java.awt.HeadlessException();
            return null;
        }
        public override string getUIClassID() => "ColorChooserUI";
        public virtual java.awt.Color getColor() => color;
        public virtual void setColor(java.awt.Color color) { var old = this.color; this.color = color; firePropertyChange("color", old, color); }
        public virtual void setColor(int r, int g, int b) => setColor(new java.awt.Color(r, g, b));
        public virtual void setColor(int c) => setColor((c >> 16) & 0xFF, (c >> 8) & 0xFF, c & 0xFF);
    }

    public partial class GroupLayout : java.lang.Object, java.awt.LayoutManager2
    {
        public const int DEFAULT_SIZE = -1, PREFERRED_SIZE = -2;
        public sealed partial class Alignment : java.lang.Enum
        {
            public enum __Enum { LEADING, TRAILING, CENTER, BASELINE }
            private Alignment(string n, int o) : base(n, o) { }
            public static readonly Alignment LEADING = new Alignment("LEADING", 0), TRAILING = new Alignment("TRAILING", 1), CENTER = new Alignment("CENTER", 2), BASELINE = new Alignment("BASELINE", 3);
            public static Alignment[] values() => new[] { LEADING, TRAILING, CENTER, BASELINE };
        }

        private readonly java.awt.Container host;
        private Group horizontalGroup, verticalGroup;
        private bool autocreateGaps, autocreateContainerGaps, honorsVisibility = true;

        public GroupLayout(java.awt.Container host) { this.host = host ?? throw new java.lang.IllegalArgumentException("Container must be non-null"); }
        public virtual void setHonorsVisibility(bool honorsVisibility) => this.honorsVisibility = honorsVisibility;
        public virtual bool getHonorsVisibility() => honorsVisibility;
        /// <summary>
        /// These flags are only stored, and Span and Place never read them. Swing inserts preferred
        /// gaps between components and at the container edges when they are set.
        /// </summary>
        public virtual void setAutoCreateGaps(bool autoCreatePadding) => autocreateGaps = autoCreatePadding;
        public virtual bool getAutoCreateGaps() => autocreateGaps;
        public virtual void setAutoCreateContainerGaps(bool autoCreateContainerPadding) => autocreateContainerGaps = autoCreateContainerPadding;
        public virtual bool getAutoCreateContainerGaps() => autocreateContainerGaps;
        public virtual void setHorizontalGroup(Group group) { horizontalGroup = group ?? throw new java.lang.IllegalArgumentException("Group must be non-null"); AddAll(group); }
        public virtual void setVerticalGroup(Group group) { verticalGroup = group ?? throw new java.lang.IllegalArgumentException("Group must be non-null"); AddAll(group); }
        private void AddAll(Group g)
        {
            foreach (var c in g.Components()) if (c.getParent() != host) host.add(c);
        }
        public virtual SequentialGroup createSequentialGroup() => new SequentialGroup();
        public virtual ParallelGroup createParallelGroup() => createParallelGroup(Alignment.LEADING);
        public virtual ParallelGroup createParallelGroup(Alignment alignment) => createParallelGroup(alignment, true);
        public virtual ParallelGroup createParallelGroup(Alignment alignment, bool resizable) => new ParallelGroup(alignment, resizable);
        /// <summary>
        /// The anchorBaselineToTop argument is ignored. BASELINE alignment is laid out like LEADING
        /// here, while Swing lines children up on their baselines.
        /// </summary>
        public virtual ParallelGroup createBaselineGroup(bool resizable, bool anchorBaselineToTop) => new ParallelGroup(Alignment.BASELINE, resizable);
        /// <summary>
        /// Both overloads ignore their arguments, unlike Swing, which gives linked components the
        /// same size along the axis.
        /// </summary>
        public virtual void linkSize(params java.awt.Component[] components) { }
        public virtual void linkSize(int axis, params java.awt.Component[] components) { }
        public virtual void replace(java.awt.Component existingComponent, java.awt.Component newComponent)
        {
            horizontalGroup?.Replace(existingComponent, newComponent);
            verticalGroup?.Replace(existingComponent, newComponent);
            host.remove(existingComponent);
            if (newComponent != null) host.add(newComponent);
        }
        public virtual void addLayoutComponent(string name, java.awt.Component component) { }
        public virtual void removeLayoutComponent(java.awt.Component component) { horizontalGroup?.Replace(component, null); verticalGroup?.Replace(component, null); }
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container parent) => Size(parent, 1);
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container parent) => Size(parent, 0);
        /// <summary>
        /// This fixed size ignores the groups, unlike Swing, which sums the groups' maximum sizes
        /// and adds the insets.
        /// </summary>
        public virtual java.awt.Dimension maximumLayoutSize(java.awt.Container parent) => new java.awt.Dimension(short.MaxValue, short.MaxValue);
        private java.awt.Dimension Size(java.awt.Container parent, int type)
        {
            java.awt.Insets i = parent.getInsets();
            int w = horizontalGroup?.Span(0, type, honorsVisibility) ?? 0, h = verticalGroup?.Span(1, type, honorsVisibility) ?? 0;
            return new java.awt.Dimension(w + i.left + i.right, h + i.top + i.bottom);
        }
        public virtual void layoutContainer(java.awt.Container parent)
        {
            java.awt.Insets i = parent.getInsets();
            var bounds = new Dictionary<java.awt.Component, int[]>();
            horizontalGroup?.Place(0, i.left, parent.getWidth() - i.left - i.right, bounds, honorsVisibility);
            verticalGroup?.Place(1, i.top, parent.getHeight() - i.top - i.bottom, bounds, honorsVisibility);
            foreach (var kv in bounds) kv.Key.setBounds(kv.Value[0], kv.Value[2], kv.Value[1], kv.Value[3]);
        }
        public virtual void addLayoutComponent(java.awt.Component component, object constraints) { }
        public virtual float getLayoutAlignmentX(java.awt.Container parent) => 0.5f;
        public virtual float getLayoutAlignmentY(java.awt.Container parent) => 0.5f;
        public virtual void invalidateLayout(java.awt.Container parent) { }
        public virtual LayoutStyle getLayoutStyle() => LayoutStyle.getInstance();
        /// <summary>
        /// The style passed in is dropped, and getLayoutStyle keeps returning the shared instance.
        /// Swing stores this style and uses it for preferred and container gaps.
        /// </summary>
        public virtual void setLayoutStyle(LayoutStyle layoutStyle) { }

        public abstract partial class Spring_ : java.lang.Object
        {
            internal abstract int Span(int axis, int type, bool honorsVisibility);
            internal abstract void Place(int axis, int origin, int size, Dictionary<java.awt.Component, int[]> bounds, bool honorsVisibility);
            internal virtual IEnumerable<java.awt.Component> Components() { yield break; }
            internal virtual void Replace(java.awt.Component a, java.awt.Component b) { }
        }

        internal sealed class ComponentSpring : Spring_
        {
            internal java.awt.Component component;
            private readonly int min, pref, max;
            public ComponentSpring(java.awt.Component component, int min, int pref, int max) { this.component = component; this.min = min; this.pref = pref; this.max = max; }
            private int Size(int axis, int which, int v)
            {
                if (v >= 0) return v;
                // A minimum given as PREFERRED_SIZE still reads getMinimumSize here, because the
                // which == 0 test comes first. Swing treats it as the preferred size.
                java.awt.Dimension d = which == 0 ? component.getMinimumSize() : which == 1 || v == PREFERRED_SIZE ? component.getPreferredSize() : component.getMaximumSize();
                return axis == 0 ? d.width : d.height;
            }
            internal override int Span(int axis, int type, bool hv) => component == null || (hv && !component.isVisible()) ? 0 : type == 0 ? Size(axis, 0, min) : Size(axis, 1, pref);
            internal override void Place(int axis, int origin, int size, Dictionary<java.awt.Component, int[]> bounds, bool hv)
            {
                if (component == null) return;
                if (!bounds.TryGetValue(component, out int[] b)) bounds[component] = b = new int[4];
                b[axis * 2] = origin;
                // With a DEFAULT_SIZE maximum, the component fills the whole given size and its
                // getMaximumSize is never read. Swing caps it at that maximum.
                b[axis * 2 + 1] = global::System.Math.Min(size, max >= 0 ? global::System.Math.Max(max, Size(axis, 1, pref)) : max == PREFERRED_SIZE ? Size(axis, 1, pref) : size);
            }
            internal override IEnumerable<java.awt.Component> Components() { if (component != null) yield return component; }
            internal override void Replace(java.awt.Component a, java.awt.Component b) { if (component == a) component = b; }
        }

        internal sealed class GapSpring : Spring_
        {
            private readonly int min, pref, max;
            public GapSpring(int min, int pref, int max) { this.min = min; this.pref = pref; this.max = max; }
            internal override int Span(int axis, int type, bool hv) => type == 0 ? global::System.Math.Max(0, min) : global::System.Math.Max(0, pref);
            internal override void Place(int axis, int origin, int size, Dictionary<java.awt.Component, int[]> bounds, bool hv) { }
        }

        public abstract partial class Group : Spring_
        {
            internal readonly List<Spring_> springs = new List<Spring_>();
            internal Group() { }
            public virtual Group addGroup(Group group) { springs.Add(group); return this; }
            public virtual Group addComponent(java.awt.Component component) => addComponent(component, DEFAULT_SIZE, DEFAULT_SIZE, DEFAULT_SIZE);
            public virtual Group addComponent(java.awt.Component component, int min, int pref, int max) { springs.Add(new ComponentSpring(component, min, pref, max)); return this; }
            public virtual Group addGap(int size) => addGap(size, size, size);
            public virtual Group addGap(int min, int pref, int max) { springs.Add(new GapSpring(min, pref, max)); return this; }
            internal override IEnumerable<java.awt.Component> Components() { foreach (var s in springs) foreach (var c in s.Components()) yield return c; }
            internal override void Replace(java.awt.Component a, java.awt.Component b) { foreach (var s in springs) s.Replace(a, b); }
        }

        public partial class SequentialGroup : Group
        {
            public new virtual SequentialGroup addGroup(Group group) { base.addGroup(group); return this; }
            /// <summary>
            /// The useAsBaseline flag is ignored, so the child is added as plain addGroup or
            /// addComponent would add it.
            /// </summary>
            public virtual SequentialGroup addGroup(bool useAsBaseline, Group group) { base.addGroup(group); return this; }
            public new virtual SequentialGroup addComponent(java.awt.Component component) { base.addComponent(component); return this; }
            public virtual SequentialGroup addComponent(bool useAsBaseline, java.awt.Component component) { base.addComponent(component); return this; }
            public new virtual SequentialGroup addComponent(java.awt.Component component, int min, int pref, int max) { base.addComponent(component, min, pref, max); return this; }
            public new virtual SequentialGroup addGap(int size) { base.addGap(size); return this; }
            public new virtual SequentialGroup addGap(int min, int pref, int max) { base.addGap(min, pref, max); return this; }
            public virtual SequentialGroup addComponent(bool useAsBaseline, java.awt.Component component, int min, int pref, int max) { base.addComponent(component, min, pref, max); return this; }
            public virtual SequentialGroup addPreferredGap(java.awt.Component comp1, java.awt.Component comp2, LayoutStyle.ComponentPlacement type) => addPreferredGap(type);
            /// <summary>
            /// Fixed gaps of 12 or 6 are used, and comp1 and comp2 are ignored. Swing asks the
            /// LayoutStyle for the gap between those components.
            /// </summary>
            public virtual SequentialGroup addPreferredGap(LayoutStyle.ComponentPlacement type) { springs.Add(new GapSpring(0, type == LayoutStyle.ComponentPlacement.UNRELATED ? 12 : 6, DEFAULT_SIZE)); return this; }
            public virtual SequentialGroup addPreferredGap(LayoutStyle.ComponentPlacement type, int pref, int max) { springs.Add(new GapSpring(0, pref >= 0 ? pref : 6, max)); return this; }
            /// <summary>
            /// The container gap is a fixed 10 here, not the LayoutStyle's container gap as in
            /// Swing.
            /// </summary>
            public virtual SequentialGroup addContainerGap() { springs.Add(new GapSpring(0, 10, DEFAULT_SIZE)); return this; }
            public virtual SequentialGroup addContainerGap(int pref, int max) { springs.Add(new GapSpring(0, pref >= 0 ? pref : 10, max)); return this; }
            internal override int Span(int axis, int type, bool hv) { int s = 0; foreach (var sp in springs) s += sp.Span(axis, type, hv); return s; }
            internal override void Place(int axis, int origin, int size, Dictionary<java.awt.Component, int[]> bounds, bool hv)
            {
                // All extra space goes to the last spring. For preferred spans 50, 30 and 20 in a
                // size of 120, the last spring gets 40. When the size is below the preferred
                // total, every spring still keeps its preferred span and the row overruns. Swing
                // spreads surplus or shortfall across resizable springs within their minimum and
                // maximum.
                int pref = Span(axis, 1, hv), extra = global::System.Math.Max(0, size - pref), pos = origin;
                for (int i = 0; i < springs.Count; i++)
                {
                    int s = springs[i].Span(axis, 1, hv) + (i == springs.Count - 1 ? extra : 0);
                    springs[i].Place(axis, pos, s, bounds, hv);
                    pos += s;
                }
            }
        }

        public partial class ParallelGroup : Group
        {
            private readonly Alignment alignment;
            private readonly bool resizable;
            internal ParallelGroup(Alignment alignment, bool resizable) { this.alignment = alignment; this.resizable = resizable; }
            public new virtual ParallelGroup addGroup(Group group) { base.addGroup(group); return this; }
            /// <summary>
            /// The per-child alignment argument here and in addComponent is ignored, so the group's
            /// own alignment applies. Swing honours the child's alignment.
            /// </summary>
            public virtual ParallelGroup addGroup(Alignment alignment, Group group) { base.addGroup(group); return this; }
            public new virtual ParallelGroup addComponent(java.awt.Component component) { base.addComponent(component); return this; }
            public virtual ParallelGroup addComponent(java.awt.Component component, Alignment alignment) { base.addComponent(component); return this; }
            public new virtual ParallelGroup addComponent(java.awt.Component component, int min, int pref, int max) { base.addComponent(component, min, pref, max); return this; }
            public virtual ParallelGroup addComponent(java.awt.Component component, Alignment alignment, int min, int pref, int max) { base.addComponent(component, min, pref, max); return this; }
            public new virtual ParallelGroup addGap(int pref) { base.addGap(pref); return this; }
            public new virtual ParallelGroup addGap(int min, int pref, int max) { base.addGap(min, pref, max); return this; }
            internal override int Span(int axis, int type, bool hv) { int s = 0; foreach (var sp in springs) s = global::System.Math.Max(s, sp.Span(axis, type, hv)); return s; }
            internal override void Place(int axis, int origin, int size, Dictionary<java.awt.Component, int[]> bounds, bool hv)
            {
                foreach (var sp in springs)
                {
                    int pref = sp.Span(axis, 1, hv);
                    // In a resizable group, each child is placed at origin with the full size, and
                    // the alignment is skipped. A TRAILING child whose maximum is PREFERRED_SIZE
                    // therefore sits at the leading edge, where Swing would put it at the trailing
                    // edge.
                    if (sp is Group || resizable) sp.Place(axis, origin, size, bounds, hv);
                    else if (alignment == Alignment.TRAILING) sp.Place(axis, origin + size - pref, pref, bounds, hv);
                    else if (alignment == Alignment.CENTER) sp.Place(axis, origin + (size - pref) / 2, pref, bounds, hv);
                    else sp.Place(axis, origin, pref, bounds, hv);
                }
            }
        }
    }

    public abstract partial class LayoutStyle : java.lang.Object
    {
        private static LayoutStyle instance;
        public sealed partial class ComponentPlacement : java.lang.Enum
        {
            public enum __Enum { RELATED, UNRELATED, INDENT }
            private ComponentPlacement(string n, int o) : base(n, o) { }
            public static readonly ComponentPlacement RELATED = new ComponentPlacement("RELATED", 0), UNRELATED = new ComponentPlacement("UNRELATED", 1), INDENT = new ComponentPlacement("INDENT", 2);
            public static ComponentPlacement[] values() => new[] { RELATED, UNRELATED, INDENT };
        }
        public static void setInstance(LayoutStyle style) => instance = style;
        public static LayoutStyle getInstance() => instance ??= new DefaultLayoutStyle();
        public abstract int getPreferredGap(JComponent component1, JComponent component2, ComponentPlacement type, int position, java.awt.Container parent);
        public abstract int getContainerGap(JComponent component, int position, java.awt.Container parent);
        private sealed class DefaultLayoutStyle : LayoutStyle
        {
            /// <summary>
            /// These are fixed numbers, unlike Swing, where getInstance returns the current look
            /// and feel's LayoutStyle and the gaps come from it.
            /// </summary>
            public override int getPreferredGap(JComponent component1, JComponent component2, ComponentPlacement type, int position, java.awt.Container parent) => type == ComponentPlacement.UNRELATED ? 12 : type == ComponentPlacement.INDENT ? 10 : 6;
            public override int getContainerGap(JComponent component, int position, java.awt.Container parent) => 10;
        }
    }
}

namespace javax.swing.filechooser
{
    public abstract partial class FileFilter : java.lang.Object
    {
        public abstract bool accept(java.io.File f);
        public abstract string getDescription();
    }

    public sealed partial class FileNameExtensionFilter : FileFilter
    {
        private readonly string description;
        private readonly string[] extensions, lowerCaseExtensions;
        public FileNameExtensionFilter(string description, params string[] extensions)
        {
            if (extensions == null || extensions.Length == 0) throw new java.lang.IllegalArgumentException("Extensions must be non-null and not empty");
            this.description = description;
            this.extensions = (string[])extensions.Clone();
            lowerCaseExtensions = new string[extensions.Length];
            for (int i = 0; i < extensions.Length; i++)
            {
                if (extensions[i] == null || extensions[i].Length == 0) throw new java.lang.IllegalArgumentException("Each extension must be non-null and not empty");
                lowerCaseExtensions[i] = extensions[i].ToLowerInvariant();
            }
        }
        public override bool accept(java.io.File f)
        {
            if (f == null) return false;
            if (f.isDirectory()) return true;
            string fileName = f.getName();
            int i = fileName.LastIndexOf('.');
            if (i > 0 && i < fileName.Length - 1)
            {
                string desiredExtension = fileName.Substring(i + 1).ToLowerInvariant();
                foreach (string extension in lowerCaseExtensions) if (desiredExtension == extension) return true;
            }
            return false;
        }
        public override string getDescription() => description;
        public string[] getExtensions() => (string[])extensions.Clone();
        public override string toString() => base.toString() + "[description=" + getDescription() + " extensions=[" + string.Join(", ", extensions) + "]]";
    }

    public abstract partial class FileSystemView : java.lang.Object
    {
        private static FileSystemView instance;
        public static FileSystemView getFileSystemView() => instance ??= new DefaultFileSystemView();
        public virtual java.io.File getDefaultDirectory() => getHomeDirectory();
        public virtual java.io.File getHomeDirectory() => new java.io.File(java.lang.System.getProperty("user.home"));
        public virtual java.io.File[] getRoots() => java.io.File.listRoots();
        public virtual bool isRoot(java.io.File f) => f != null && f.getParentFile() == null;
        public virtual bool isHiddenFile(java.io.File f) => f.isHidden();
        public virtual string getSystemDisplayName(java.io.File f) => f?.getName();
        public virtual java.io.File getParentDirectory(java.io.File dir) => dir?.getParentFile();
        /// <summary>
        /// The useFileHiding argument is ignored, so hidden files are listed as well. Swing leaves
        /// them out when it is true.
        /// </summary>
        public virtual java.io.File[] getFiles(java.io.File dir, bool useFileHiding) => dir?.listFiles() ?? new java.io.File[0];
        public abstract java.io.File createNewFolder(java.io.File containingDir);
        private sealed class DefaultFileSystemView : FileSystemView
        {
            public override java.io.File createNewFolder(java.io.File containingDir)
            {
                if (containingDir == null) throw new java.io.IOException("Containing directory is null:");
                var newFolder = new java.io.File(containingDir, "NewFolder");
                for (int i = 2; newFolder.exists(); i++) newFolder = new java.io.File(containingDir, "NewFolder." + i);
                if (!newFolder.mkdir()) throw new java.io.IOException("Directory creation failed: " + newFolder.getAbsolutePath());
                return newFolder;
            }
        }
    }
}
