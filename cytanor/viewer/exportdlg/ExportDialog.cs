/*
 * A modal Swing dialog for exporting a report: the user picks an output format from a list and an
 * output path, and the dialog reacts to its buttons and option radio buttons. The format list is
 * backed by static parallel arrays of extensions and labels that LoadFormats fills from the
 * report's allowed items. The list's selected index looks up the extension used by browse, help
 * and path building. ResolveSavePath combines a starting folder with the name from
 * BuildDefaultFileName, BuildOutputPath fits the extension to the format and page count, and
 * ConfirmOverwrite asks before an existing file is replaced, returning null when the user
 * declines.
 */
namespace cytanor.viewer.exportdlg
{
	using cytanor.viewer;
	using cytanor.viewer.i18n;
	using java.io;
	using java.lang;
	using java.util;
	using java.awt;
	using java.awt.@event;
	using javax.swing;
	using javax.swing.border;
	using javax.swing.@event;
	using javax.swing.text;
	
	
	[global::System.Serializable()]
	public partial class ExportDialog : JDialog, ActionListener, global::java.util.EventListener, WindowListener, ListSelectionListener
	{
	private global::java.awt.Component parentComponent;
	
	/// <summary>
	/// Report settings; BuildDefaultFileName reads Caption and Location from it, and LoadFormats
	/// reads Items; either method copes with it being null.
	/// </summary>
	private ViewerSettings reportInfo;
	
	/// <summary>
	/// Fallback folder that ResolveSavePath uses when no save path is stored in the preferences.
	/// </summary>
	private string defaultSavePath;
	
	private ViewerContext viewerContext;
	
	/// <summary>
	/// Page count given to the constructor; when it is above one, BuildOutputPath puts bmp, gif,
	/// jpg and png output into a .zip name.
	/// </summary>
	private int pageCount;
	
	/// <summary>
	/// Created empty in the constructor and handed out by GetProperties.
	/// </summary>
	private global::java.util.Properties exportProperties;
	
	/// <summary>
	/// Static, so one chooser is shared by every dialog instance.
	/// </summary>
	private static JFileChooser fileChooser;
	
	/// <summary>
	/// Value handed out by getStatus.
	/// </summary>
	private int status;
	
	/// <summary>
	/// Parallel to FormatNames: entry i of each describes the same format, and LoadFormats copies
	/// them pairwise by that index.
	/// </summary>
	private static global::java.util.ArrayList SupportedExtensions;
	
	private static global::java.util.ArrayList FormatNames;
	
	/// <summary>
	/// Static and rebuilt by LoadFormats; entry i matches row i of formatList, and actionPerformed,
	/// ResolveSavePath and the browse filter all index it with formatList's selected index.
	/// </summary>
	private static object[] formatExtensions;
	
	/// <summary>
	/// Labels parallel to formatExtensions, used as the description in the browse file filter.
	/// </summary>
	private static object[] formatLabels;
	
	private static EmptyBorder PanelBorder;
	
	private JButton okButton;
	
	private JButton cancelButton;
	
	private JButton helpButton;
	
	private JLabel formatLabel;
	
	private JTextField pathField;
	
	private JButton browseButton;
	
	private JCheckBox optionCheckBox;
	
	private JPanel cardPanel;
	
	private global::java.awt.CardLayout cardLayout;
	
	private global::javax.swing.JList formatList;
	
	private JRadioButton radioCustomName;
	
	private JRadioButton radioSingleFile;
	
	private JRadioButton radioMultiFile;
	
	private JRadioButton radioPerPageFile;
	
	private JRadioButton radioSeparateFolder;
	
	private JRadioButton FormatRadio1;
	
	private JRadioButton FormatRadio2;
	
	private JRadioButton FormatRadio3;
	
	private JRadioButton FormatRadio4;
	
	private JRadioButton FormatRadio5;
	
	private JRadioButton FormatRadio6;
	
	private JComboBox comboOption1;
	
	private JCheckBox checkBoxOption1;
	
	private JCheckBox checkBoxOption2;
	
	private JCheckBox checkBoxOption3;
	
	private JPasswordField passwordField1;
	
	private JPasswordField passwordField2;
	
	private JComboBox comboOption2;
	
	private JTextField customNameField;
	
	private JTextField customSuffixField;
	
	private JCheckBox IncludeHeaderBox;
	
	private JCheckBox IncludeFooterBox;
	
	private JTextField OutputFolderField;
	
	private JTextField FileNameField;
	
	private JCheckBox CompressBox;
	
	private JCheckBox EmbedFontsBox;
	
	private JCheckBox SearchableBox;
	
	private JComboBox QualityCombo;
	
	private JComboBox PageSizeCombo;
	
	private JCheckBox LandscapeBox;
	
	private JComboBox OrientationCombo;
	
	private static JRadioButton RangeAllRadio;
	
	private static JRadioButton RangeCurrentRadio;
	
	private static JRadioButton RangeSelectionRadio;
	
	private JTextField RangeFromField;

	private JTextField MarginRightField;

	private JTextField MarginLeftField;

	private JTextField RangeToField;

	private JComboBox ScalingCombo;

	private JComboBox ColorModeCombo;

	private JComboBox ResolutionCombo;
	
	private global::java.util.Properties defaultProperties;

        /// <summary>
        /// The dialog is modal (the true passed to the base constructor), with its title taken from
        /// the "export.title" message.
        /// </summary>
        public ExportDialog(Frame owner, ViewerContext context, ViewerSettings settings, string savePath, global::java.util.Properties defaults, int pages) : base(owner, Messages.getMsg("export.title"), true)
        {
            this.exportProperties = new global::java.util.Properties();
            cardLayout = new CardLayout();
            parentComponent = owner;
            viewerContext = context;
            reportInfo = settings;
            defaultSavePath = savePath;
            defaultProperties = defaults;
            pageCount = pages;
            // Runs after every field above is assigned, so those values are already set when
            // component setup begins.
            InitializeComponents();
        }
        
        public virtual global::java.util.Properties GetProperties()
        {
            return exportProperties;
        }
        
        public virtual int getStatus()
        {
            return status;
        }

        /// <summary>
        /// Dispatches on the event source; an event from any source not tested here falls through
        /// every branch and changes nothing.
        /// </summary>
        public virtual void actionPerformed(ActionEvent e)
        {
            object source = e.getSource();
            string command = e.getActionCommand();
            if (source == cancelButton)
            {
                // Cancel and OK both go through ConfirmExport, told apart only by the flag: true
                // for cancel, false for OK.
                ConfirmExport(true);
            }
            else
            {
                if (source == browseButton)
                {
                    int selectedIndex = formatList.getSelectedIndex();
                    global::java.io.File currentFile = new global::java.io.File(pathField.getText());
                    JFileChooser chooser = this.GetFileChooser(currentFile);
                    ExportFileFilter filter;
                    // SVG output is written as a ".svg.htm" file by BuildOutputPath, so the
                    // chooser filters on "htm" and shows "SVG" as the label.
                    if (global::java.lang.Object.instancehelper_equals(formatExtensions[selectedIndex], "svg"))
                    {
                        filter = new ExportFileFilter("htm", "SVG");
                    }
                    else
                    {
                        filter = new ExportFileFilter((string)formatExtensions[selectedIndex], (string)formatLabels[selectedIndex]);
                    }
                    chooser.resetChoosableFileFilters();
                    chooser.setFileFilter(filter);
                    int result = chooser.showSaveDialog(parentComponent);
                    if (result == JFileChooser.APPROVE_OPTION)
                    {
                        string selectedPath = String.instancehelper_trim(chooser.getSelectedFile().getPath());
                        // Passing false keeps an extension the user typed in the file name; only a
                        // name without one gets the format's extension appended.
                        string outputPath = this.BuildOutputPath(selectedPath, (string)formatExtensions[selectedIndex], false);
                        pathField.setText(outputPath);
                    }
                }
                else
                {
                    if (source == okButton)
                    {
                        ConfirmExport(false);
                    }
                    else
                    {
                        // Help opens from the Help button or from any source whose action command
                        // is "COMMAND_HELP".
                        if (source == helpButton || String.instancehelper_equals("COMMAND_HELP", command))
                        {
                            int helpIndex = formatList.getSelectedIndex();
                            string extension = (string)formatExtensions[helpIndex];
                            string topic;
                            // Maps the selected extension to a help topic suffix: svg and xml use
                            // the base topic, the spreadsheet and image families share one suffix
                            // each, and any other extension is used directly, so "pdf" opens
                            // "java-viewer-export-formats.pdf".
                            if (extension == "svg" || extension == "xml")
                            {
                                topic = "";
                            }
                            else
                            {
                                if (extension == "htm" || extension == "html")
                                {
                                    topic = ".html";
                                }
                                else
                                {
                                    if (extension == "ods" || extension == "xls" || extension == "xlsx")
                                    {
                                        topic = ".spreadsheet";
                                    }
                                    else
                                    {
                                        if (extension == "gif" || extension == "jpg" || extension == "png" || extension == "bmp")
                                        {
                                            topic = ".image";
                                        }
                                        else
                                        {
                                            topic = "." + extension;
                                        }
                                    }
                                }
                            }
                            viewerContext.showHelp("java-viewer-export-formats" + topic, parentComponent);
                        }
                        else if (source == radioCustomName)
                        {
                            // Custom naming enables the name and suffix fields and locks the plain
                            // file name field.
                            customNameField.setEditable(true);
                            customNameField.setEnabled(true);
                            FileNameField.setEditable(false);
                            FileNameField.setEnabled(false);
                            customSuffixField.setEditable(true);
                            customSuffixField.setEnabled(true);
                        }
                        else
                        {
                            if (source == radioSingleFile || source == radioMultiFile || source == radioPerPageFile)
                            {
                                // These three modes share one layout: both name fields locked,
                                // suffix field open.
                                customNameField.setEditable(false);
                                customNameField.setEnabled(false);
                                FileNameField.setEditable(false);
                                FileNameField.setEnabled(false);
                                customSuffixField.setEditable(true);
                                customSuffixField.setEnabled(true);
                            }
                            else
                            {
                                if (source == radioSeparateFolder)
                                {
                                    // The separate folder mode is the inverse of custom naming:
                                    // only the file name field stays editable.
                                    FileNameField.setEditable(true);
                                    FileNameField.setEnabled(true);
                                    customNameField.setEditable(false);
                                    customNameField.setEnabled(false);
                                    customSuffixField.setEditable(false);
                                    customSuffixField.setEnabled(false);
                                }
                                else
                                {
                                    if (source == FormatRadio3)
                                    {
                                        // FormatRadio3 opens RangeFromField, and FormatRadio1 or
                                        // FormatRadio2 closes it again.
                                        RangeFromField.setEditable(true);
                                        RangeFromField.setEnabled(true);
                                    }
                                    else
                                    {
                                        if (source == FormatRadio1 || source == FormatRadio2)
                                        {
                                            RangeFromField.setEditable(false);
                                            RangeFromField.setEnabled(false);
                                        }
                                        else
                                        {
                                            if (source == FormatRadio4)
                                            {
                                                // FormatRadio4, 5 and 6 act as a trio: each enables
                                                // exactly one of ScalingCombo, RangeToField and
                                                // MarginLeftField and disables the other two.
                                                ScalingCombo.setEnabled(true);
                                                RangeToField.setEditable(false);
                                                RangeToField.setEnabled(false);
                                                MarginLeftField.setEditable(false);
                                                MarginLeftField.setEnabled(false);
                                            }
                                            else
                                            {
                                                if (source == FormatRadio5)
                                                {
                                                    ScalingCombo.setEnabled(false);
                                                    RangeToField.setEditable(true);
                                                    RangeToField.setEnabled(true);
                                                    MarginLeftField.setEditable(false);
                                                    MarginLeftField.setEnabled(false);
                                                }
                                                else
                                                {
                                                    if (source == FormatRadio6)
                                                    {
                                                        ScalingCombo.setEnabled(false);
                                                        RangeToField.setEditable(false);
                                                        RangeToField.setEnabled(false);
                                                        MarginLeftField.setEditable(true);
                                                        MarginLeftField.setEnabled(true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds Escape, while the dialog window has focus, to a CancelKeyAction through the cancel
        /// button's input and action maps.
        /// </summary>
        private void RegisterCancelKey()
        {
            CancelKeyAction action = new CancelKeyAction(this);
            KeyStroke keyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0);
            InputMap inputMap = cancelButton.getInputMap(JComponent.WHEN_IN_FOCUSED_WINDOW);
            ActionMap actionMap = cancelButton.getActionMap();
            // The binding is made only when both maps exist; otherwise the key is left unbound and
            // no error is raised.
            if (inputMap != null && actionMap != null)
            {
                inputMap.put(keyStroke, "cancel");
                actionMap.put("cancel", action);
            }
        }

        /// <summary>
        /// Binds Enter, window-wide, to a SizeToggleAction through the OK button's maps under the
        /// "ok" key, guarded the same way as the Escape binding.
        /// </summary>
        private void RegisterOkKey()
        {
            SizeToggleAction action = new SizeToggleAction(this);
            KeyStroke keyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0);
            InputMap inputMap = okButton.getInputMap(JComponent.WHEN_IN_FOCUSED_WINDOW);
            ActionMap actionMap = okButton.getActionMap();
            if (inputMap != null && actionMap != null)
            {
                inputMap.put(keyStroke, "ok");
                actionMap.put("ok", action);
            }
        }

        /// <summary>
        /// Fills pathField with a starting output path. The folder comes from the stored
        /// "paths/savePath" preference, then the constructor's save path, then the user.home
        /// property, then the current directory, and the default file name is joined to it.
        /// </summary>
        private void ResolveSavePath()
        {
            string defaultName = BuildDefaultFileName();
            string outputPath;
            try
            {
                string directory = ViewerUtils.getStringPref("paths", "savePath", null);
                if (directory == null || String.instancehelper_length(directory) == 0)
                {
                    if (defaultSavePath != null && String.instancehelper_length(defaultSavePath) > 0)
                    {
                        directory = defaultSavePath;
                    }
                    else
                    {
                        try
                        {
                            // If reading user.home throws, the canonical path of the current
                            // directory is tried next.
                            directory = global::java.lang.System.getProperty("user.home");
                        }
                        catch (global::System.Exception)
                        {
                            try
                            {
                                directory = new File(".").getCanonicalPath();
                            }
                            catch (global::java.lang.SecurityException securityException)
                            {
                                // With no folder available, the bare default file name is shown
                                // and no extension is added.
                                ViewerUtils.printStackTrace(securityException);
                                pathField.setText(BuildDefaultFileName());
                                return;
                            }
                        }
                    }
                }
                File location = new File(directory);
                string folder;
                // A stored path naming a file rather than a folder falls back to that file's
                // parent folder, or to the path itself when it has no parent.
                if (location.isDirectory())
                {
                    folder = location.getAbsolutePath();
                }
                else
                {
                    folder = (location.getParentFile() != null) ? location.getParentFile().getAbsolutePath() : location.getAbsolutePath();
                }
                // A separator is added only when the folder doesn't already end with one, so
                // "/home/u" plus "Sales" gives "/home/u" + File.separator + "Sales", while "C:\"
                // gives "C:\Sales".
                string fullPath = (String.instancehelper_endsWith(folder, "/") || String.instancehelper_endsWith(folder, "\\")) ? (folder + defaultName) : (folder + File.separator + defaultName);
                // Replace mode strips a stale supported extension before the selected format's
                // extension is added, so "/home/u/Sales" with pdf becomes "/home/u/Sales.pdf".
                outputPath = BuildOutputPath(fullPath, (string)formatExtensions[formatList.getSelectedIndex()], true);
            }
            catch (global::java.io.IOException ioException)
            {
                // An IOException here, which getCanonicalPath can throw, also ends with the bare
                // default file name in pathField.
                ViewerUtils.printStackTrace(ioException);
                outputPath = BuildDefaultFileName();
            }
            pathField.setText(outputPath);
        }
        
        /// <summary>
        /// Builds a file name from the report caption, else its location, else "Report1". Each
        /// character that is not allowed in Windows file names is replaced one by one with a
        /// look-alike, so "A/B: C?" becomes "A_B; C!".
        /// </summary>
        private string BuildDefaultFileName()
        {
            string name = null;
            if (reportInfo != null)
            {
                if (reportInfo.Caption != null && String.instancehelper_length(reportInfo.Caption) > 0)
                {
                    // A caption of only spaces passes the length check and is trimmed, so the
                    // location is not used in that case.
                    name = String.instancehelper_trim(reportInfo.Caption);
                }
                else
                {
                    if (reportInfo.Location != null && String.instancehelper_length(reportInfo.Location) > 0)
                    {
                        name = String.instancehelper_trim(reportInfo.Location);
                    }
                }
            }
            if (name == null)
            {
                name = "Report1";
            }
            string step1 = String.instancehelper_replace(name, '\\', '_');
            string step2 = String.instancehelper_replace(step1, '/', '_');
            string step3 = String.instancehelper_replace(step2, ':', ';');
            string step4 = String.instancehelper_replace(step3, '*', 'x');
            string step5 = String.instancehelper_replace(step4, '?', '!');
            string step6 = String.instancehelper_replace(step5, '"', '\'');
            string step7 = String.instancehelper_replace(step6, '<', '(');
            string step8 = String.instancehelper_replace(step7, '>', ')');
            return String.instancehelper_replace(step8, '|', 'I');
        }

        /// <summary>
        /// Rebuilds the static format arrays. With no settings or an empty Items list, every
        /// supported format is offered. Otherwise only supported extensions that appear in Items
        /// are offered, in SupportedExtensions order rather than Items order.
        /// </summary>
        private void LoadFormats()
        {
            int target = 0;
            int count = 0;
            if (reportInfo != null)
            {
                count = reportInfo.Items.size();
            }
            if (count == 0)
            {
                formatExtensions = SupportedExtensions.toArray();
                formatLabels = FormatNames.toArray();
            }
            else
            {
                // "java" is in Items but not offered in the list, so it is taken off the array
                // size.
                if (reportInfo.Items.contains("java"))
                {
                    count--;
                }
                formatExtensions = new object[count];
                formatLabels = new object[count];
                for (int i = 0; i < SupportedExtensions.size(); i++)
                {
                    if (reportInfo.Items.contains(SupportedExtensions.@get(i)))
                    {
                        formatExtensions[target] = SupportedExtensions.@get(i);
                        formatLabels[target] = FormatNames.@get(i);
                        target++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the final output path, or null when the user turns down one of the overwrite
        /// prompts; the path always has an extension, because BuildOutputPath either keeps an
        /// existing one or appends one.
        /// </summary>
        private string ConfirmOverwrite(string fileName, string format)
        {
            string path = BuildOutputPath(fileName, format, false);
            if (new File(path).exists())
            {
                int answer = global::javax.swing.JOptionPane.showConfirmDialog(parentComponent, Messages.getMsg("export.File_exists_overwrite", path), Messages.getMsg("export.File_exists_Title"), JOptionPane.YES_NO_OPTION);
                // Any answer other than Yes, including closing the dialog, stops the export.
                if (answer == JOptionPane.NO_OPTION || answer == JOptionPane.CANCEL_OPTION || answer == JOptionPane.CLOSED_OPTION)
                {
                    return null;
                }
            }
            // HTML and SVG exports also check the name without its final extension, such as
            // "/out/r" for "/out/r.htm" or "/out/r.svg" for "/out/r.svg.htm". If something that is
            // not a directory exists at that name, the user is asked through a default confirm
            // dialog.
            if (String.instancehelper_equalsIgnoreCase(format, "html") || String.instancehelper_equalsIgnoreCase(format, "svg"))
            {
                File directory = new File(String.instancehelper_substring(path, 0, String.instancehelper_lastIndexOf(path, 46)));
                if (directory.exists() && !directory.isDirectory())
                {
                    int answer = global::javax.swing.JOptionPane.showConfirmDialog(parentComponent, Messages.getMsg("export.Directory_exists_overwrite", directory.getName()));
                    if (answer == JOptionPane.NO_OPTION || answer == JOptionPane.CANCEL_OPTION || answer == JOptionPane.CLOSED_OPTION)
                    {
                        return null;
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Character codes 46 and 47 are '.' and '/'. Once any period is found, backslashes become
        /// slashes; swapping one character for another keeps the length, so dotIndex stays valid.
        /// In replace mode, a trailing supported extension is removed when it differs from the
        /// format or the path ends in ".svg.htm", along with a ".svg" before an htm extension or an
        /// image extension before a zip. Without replace mode, a name that already has an extension
        /// after its last slash is returned unchanged.
        /// </summary>
        private string BuildOutputPath(string path, string format, bool replaceExtension)
        {
            int replace = replaceExtension ? 1 : 0;
            int dotIndex = String.instancehelper_lastIndexOf(path, 46);
            if (dotIndex != -1)
            {
                path = String.instancehelper_replace(path, '\\', '/');
                if (replace != 0)
                {
                    string extension = String.instancehelper_substring(path, dotIndex + 1);
                    if (SupportedExtensions.contains(extension) && (!String.instancehelper_equalsIgnoreCase(extension, format) || String.instancehelper_endsWith(path, ".svg.htm")))
                    {
                        path = String.instancehelper_substring(path, 0, dotIndex);
                        // Removes both parts of a two-part extension. For example,
                        // "C:\out\r.svg.htm" exported as pdf, with htm supported, becomes
                        // "C:/out/r.svg", then "C:/out/r", then "C:/out/r.pdf".
                        if (String.instancehelper_startsWith(extension, "htm") && String.instancehelper_equals(String.instancehelper_substring(path, String.instancehelper_lastIndexOf(path, 46) + 1), "svg"))
                        {
                            path = String.instancehelper_substring(path, 0, String.instancehelper_lastIndexOf(path, 46));
                        }
                        else
                        {
                            if (String.instancehelper_startsWith(extension, "zip") && (String.instancehelper_equals(String.instancehelper_substring(path, String.instancehelper_lastIndexOf(path, 46) + 1), "bmp") || String.instancehelper_equals(String.instancehelper_substring(path, String.instancehelper_lastIndexOf(path, 46) + 1), "gif") || String.instancehelper_equals(String.instancehelper_substring(path, String.instancehelper_lastIndexOf(path, 46) + 1), "jpg") || String.instancehelper_equals(String.instancehelper_substring(path, String.instancehelper_lastIndexOf(path, 46) + 1), "png")))
                            {
                                path = String.instancehelper_substring(path, 0, String.instancehelper_lastIndexOf(path, 46));
                            }
                        }
                    }
                }
                else
                {
                    int lastDot = String.instancehelper_lastIndexOf(path, 46);
                    // A period that comes before the last slash belongs to a folder name, so
                    // "/a.b/report" still gets an extension appended.
                    if (lastDot > -1 && lastDot > String.instancehelper_lastIndexOf(path, 47))
                    {
                        return path;
                    }
                }
            }
            // Adds the extension for the format: svg gives ".svg.htm", and an image format with
            // more than one page gets ".zip" after its own extension, so "r" as png with 3 pages
            // becomes "r.png.zip", but with 1 page becomes "r.png".
            if (String.instancehelper_equals(format, "svg"))
            {
                return (path + ".svg" + '.' + "htm");
            }
            else
            {
                if (String.instancehelper_equals(format, "htm"))
                {
                    return (path + '.' + "htm");
                }
                else
                {
                    if (String.instancehelper_equals(format, "bmp") || String.instancehelper_equals(format, "gif") || String.instancehelper_equals(format, "jpg") || String.instancehelper_equals(format, "png"))
                    {
                        if (pageCount > 1)
                        {
                            return (path + '.' + format + '.' + "zip");
                        }
                        else
                        {
                            return (path + '.' + format);
                        }
                    }
                    else
                    {
                        return (path + '.' + format);
                    }
                }
            }
        }
	}
}
