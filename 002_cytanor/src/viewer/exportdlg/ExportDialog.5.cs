using System;
using System.Runtime.Serialization;
using cytanor.viewer.i18n;
using cytanor.viewer.widgets;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;

namespace cytanor.viewer.exportdlg {
    /// <summary>
    /// Export-Dialog with Format-Dialog
    /// </summary>
    public partial class ExportDialog : JDialog, ActionListener, EventListener, WindowListener, ListSelectionListener {
        /// <summary>
        /// Panel for image settings in Export-dialog.
        /// </summary>
        internal partial class ButtonGroupPanel : JPanel {
            public ButtonGroupPanel(ExportDialog exportDialog, ActionListener actionListener)
                : base() {
                this.owner = exportDialog;
                this.setLayout(new GridBagLayout());
                this.setBorder((javax.swing.border.Border)ExportDialog.CreateContentBorder());
                var jRadioButton1 = new JRadioButton(Messages.getMsg("export.zoom_"));
                exportDialog.zoomButton = jRadioButton1;
                ((Component)exportDialog.zoomButton).setName("Vrb_Zoom");
                exportDialog.zoomButton.addActionListener(actionListener);
                var jRadioButton2 = new JRadioButton(Messages.getMsg("export.imagewidth_"));
                exportDialog.imageWidthButton = jRadioButton2;
                ((Component)exportDialog.imageWidthButton).setName("Vrb_ImageWidth");
                exportDialog.imageWidthButton.addActionListener(actionListener);
                var jRadioButton3 = new JRadioButton(Messages.getMsg("export.imageheight_"));
                exportDialog.imageHeightButton = jRadioButton3;
                ((Component)exportDialog.imageHeightButton).setName("Vrb_ImageHeight");
                exportDialog.imageHeightButton.addActionListener(actionListener);
                this.buttonGroup = new ButtonGroup();
                this.buttonGroup.add((AbstractButton)exportDialog.zoomButton);
                this.buttonGroup.add((AbstractButton)exportDialog.imageWidthButton);
                this.buttonGroup.add((AbstractButton)exportDialog.imageHeightButton);
                // The entries are display strings with a trailing percent sign, so any reader of
                // the selected zoom must strip the "%" before parsing.
                string[] array = new string[7] {
                    "200%",
                    "150%",
                    "100%",
                    "75%",
                    "50%",
                    "25%",
                    "10%"
                };
                var jComboBox = new JComboBox(array);
                exportDialog.zoomComboBox = jComboBox;
                ((Component)exportDialog.zoomComboBox).setName("Vcb_Zoom");
                ((JComponent)exportDialog.zoomComboBox).setToolTipText(Messages.getMsg("export.zoomToolTip"));
                // Starts disabled; only the control for the selected size mode is enabled by the
                // switch below, so the other two stay locked.
                exportDialog.zoomComboBox.setEnabled(false);
                var jTextField1 = new JTextField();
                exportDialog.imageWidthField = jTextField1;
                ((Component)exportDialog.imageWidthField).setName("Vtf_Width");
                ((JComponent)exportDialog.imageWidthField).setToolTipText(Messages.getMsg("export.imagewidthToolTip"));
                ((JComponent)exportDialog.imageWidthField).setEnabled(false);
                ((JComponent)exportDialog.imageWidthField).setMinimumSize(((JComponent)exportDialog.zoomComboBox).getPreferredSize());
                var jTextField2 = new JTextField();
                exportDialog.imageHeightField = jTextField2;
                ((Component)exportDialog.imageHeightField).setName("Vtf_Height");
                ((JComponent)exportDialog.imageHeightField).setToolTipText(Messages.getMsg("export.imageheightToolTip"));
                // Sets a width of 10 columns so the preferred size read in the next lines gives
                // the field a usable minimum size.
                exportDialog.imageHeightField.setColumns(10);
                ((JComponent)exportDialog.imageHeightField).setEnabled(false);
                ((JComponent)exportDialog.imageHeightField).setMinimumSize(exportDialog.imageHeightField.getPreferredSize());
                int imageSize;
                try {
                    // An empty or non-numeric "imagesize" throws NumberFormatException, which is
                    // caught below and treated as 0.
                    imageSize = Integer.parseInt(exportDialog.exportProperties.getProperty("imagesize", "0"));
                }
                catch (NumberFormatException) {
                    imageSize = 0;
                }
                // Any imagesize other than 1 or 2, including a missing or unparsable value (both
                // read as 0), falls back to zoom mode, so exactly one size mode is always
                // selected.
                switch (imageSize) {
                    case 1:
                        exportDialog.imageWidthButton.setSelected(true);
                        ((javax.swing.text.JTextComponent)exportDialog.imageWidthField).setText(exportDialog.exportProperties.getProperty("width", ""));
                        ((JComponent)exportDialog.imageWidthField).setEnabled(true);
                        break;
                    case 2:
                        exportDialog.imageHeightButton.setSelected(true);
                        ((javax.swing.text.JTextComponent)exportDialog.imageHeightField).setText(exportDialog.exportProperties.getProperty("height", ""));
                        ((JComponent)exportDialog.imageHeightField).setEnabled(true);
                        break;
                    default:
                        exportDialog.zoomButton.setSelected(true);
                        // If the saved "zoom" string is not one of the seven listed entries, the
                        // combo box keeps its current selection; the default "100%" matches an
                        // entry.
                        exportDialog.zoomComboBox.setSelectedItem((object)exportDialog.exportProperties.getProperty("zoom", "100%"));
                        exportDialog.zoomComboBox.setEnabled(true);
                        break;
                }
                var jTextField3 = new JTextField();
                exportDialog.backgroundField = jTextField3;
                ((Component)exportDialog.backgroundField).setName("Vtf_Background");
                ((JComponent)exportDialog.backgroundField).setToolTipText(Messages.getMsg("export.backgroundToolTip"));
                exportDialog.backgroundField.setColumns(10);
                ((javax.swing.text.JTextComponent)exportDialog.backgroundField).setText(exportDialog.exportProperties.getProperty("background"));
                ((JComponent)exportDialog.backgroundField).setMinimumSize(exportDialog.backgroundField.getPreferredSize());
                // Called before each SectionHeader is created, so its static setup is in place
                // even if this panel is built first.
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.imagesize")), (object)new GridBagConstraints(0, 0, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.zoomButton, (object)new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add((Component)exportDialog.zoomComboBox, (object)new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.imageWidthButton, (object)new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add((Component)exportDialog.imageWidthField, (object)new GridBagConstraints(1, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.imageHeightButton, (object)new GridBagConstraints(0, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add((Component)exportDialog.imageHeightField, (object)new GridBagConstraints(1, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                // Empty label in column 2 fills the third column that both section headers span.
                this.add((Component)new JLabel(), (object)new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.background")), (object)new GridBagConstraints(0, 4, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                // Weight y of 1.0 on the last row takes the spare vertical space, keeping the rows
                // above packed at the top.
                this.add((Component)exportDialog.backgroundField, (object)new GridBagConstraints(0, 5, 2, 1, 0.0, 1.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
            }

            protected ButtonGroupPanel(SerializationInfo info, StreamingContext context)
                : base(info, context) {
            }
        }

        /// <summary>
        /// Button action that calls ToggleSize on the owning dialog with false.
        /// </summary>
        [Serializable]
        internal class SizeToggleAction : AbstractAction {
            internal ExportDialog owner;

            internal SizeToggleAction(ExportDialog exportDialog)
                : base() {
                this.owner = exportDialog;
            }

            /// <summary>
            /// Runs the shared size-toggle logic for the owner; the dialog must have been set in
            /// the constructor.
            /// </summary>
            public override void actionPerformed(ActionEvent e) {
                ExportDialog.ToggleSize(this.owner, false);
            }

            protected SizeToggleAction(SerializationInfo info, StreamingContext context)
                : base(info, context) {
            }
        }

        /// <summary>
        /// Panel for PDF Setting in Export-dialog.
        /// </summary>
        [Serializable]
        internal partial class EncryptionOptionsPanel : JPanel, ItemListener, EventListener {
            private string[] navigationOptions;
            private JLabel navigationLabel;
            private JLabel userPasswordLabel;
            private JLabel ownerPasswordLabel;
            private JLabel tagsLabel;
            private string[] tagOptions;
            internal ExportDialog dialog;

            public static void StaticInitializer() {
            }

            public EncryptionOptionsPanel(ExportDialog exportDialog, ActionListener actionListener)
                : base() {
                this.dialog = exportDialog;
                // The order of these options is the index stored as "navview": 0 bookmarks, 1
                // pages, 2 none.
                this.navigationOptions = new string[3] {
                    Messages.getMsg("export.bookmarks"),
                    Messages.getMsg("export.pages"),
                    Messages.getMsg("export.none")
                };
                // The order of these options is the index stored as "pdftags": 0 true, 1 false, 2
                // server default.
                this.tagOptions = new string[3] {
                    Messages.getMsg("prompt.true"),
                    Messages.getMsg("prompt.false"),
                    Messages.getMsg("export.serverdefault")
                };
                this.setLayout(new GridBagLayout());
                this.setBorder((javax.swing.border.Border)ExportDialog.CreateContentBorder());
                var jComboBox = new JComboBox(this.navigationOptions);
                exportDialog.navigationComboBox = jComboBox;
                ((JComponent)exportDialog.navigationComboBox).setToolTipText(Messages.getMsg("export.pdfNavigationToolTip"));
                ((JComponent)exportDialog.navigationComboBox).setMinimumSize(((JComponent)exportDialog.navigationComboBox).getPreferredSize());
                this.navigationLabel = new JLabel(Messages.getMsg("export.pdfNavigationDescription"));
                var jCheckBox1 = new JCheckBox(Messages.getMsg("export.pdfA"));
                exportDialog.pdfACheckBox = jCheckBox1;
                ((Component)exportDialog.pdfACheckBox).setName("Vcb_PdfA");
                // This panel listens to the three PDF checkboxes so it can enable or disable the
                // others when one changes.
                exportDialog.pdfACheckBox.addItemListener((ItemListener)this);
                var jCheckBox2 = new JCheckBox(Messages.getMsg("export.pdfFastWebView"));
                exportDialog.fastWebViewCheckBox = jCheckBox2;
                ((Component)exportDialog.fastWebViewCheckBox).setName("Vcb_PdfFastWebView");
                exportDialog.fastWebViewCheckBox.addItemListener((ItemListener)this);
                var jCheckBox3 = new JCheckBox(Messages.getMsg("export.pdfEncryption"));
                exportDialog.encryptionCheckBox = jCheckBox3;
                ((Component)exportDialog.encryptionCheckBox).setName("Vcb_PdfEncryption");
                exportDialog.encryptionCheckBox.addItemListener((ItemListener)this);
                this.userPasswordLabel = new JLabel(Messages.getMsg("export.pdfEncryption.UserPassword"));
                ((JComponent)this.userPasswordLabel).setToolTipText(Messages.getMsg("export.pdfEncryption.UserPassword.ToolTip"));
                var jPasswordField1 = new JPasswordField();
                exportDialog.userPasswordField = jPasswordField1;
                ((Component)exportDialog.userPasswordField).setName("Vpf_UserPassword");
                ((JComponent)exportDialog.userPasswordField).setToolTipText(Messages.getMsg("export.pdfEncryption.UserPassword.ToolTip"));
                this.ownerPasswordLabel = new JLabel(Messages.getMsg("export.pdfEncryption.OwnerPassword"));
                ((JComponent)this.ownerPasswordLabel).setToolTipText(Messages.getMsg("export.pdfEncryption.OwnerPassword.ToolTip"));
                var jPasswordField2 = new JPasswordField();
                exportDialog.ownerPasswordField = jPasswordField2;
                ((Component)exportDialog.ownerPasswordField).setName("Vpf_OwnerPassword");
                ((JComponent)exportDialog.ownerPasswordField).setToolTipText(Messages.getMsg("export.pdfEncryption.OwnerPassword.ToolTip"));
                this.tagsLabel = new JLabel(Messages.getMsg("export.pdfTagsDescription"));
                var jComboBox2 = new JComboBox(this.tagOptions);
                exportDialog.tagsComboBox = jComboBox2;
                ((JComponent)exportDialog.tagsComboBox).setToolTipText(Messages.getMsg("export.pdfTagsToolTip"));
                ((JComponent)exportDialog.tagsComboBox).setMinimumSize(((JComponent)exportDialog.tagsComboBox).getPreferredSize());
                int navview;
                try {
                    // getProperty without a default can return null; Integer.parseInt throws
                    // NumberFormatException for null as well as for bad text, so both land in the
                    // fallback.
                    navview = Integer.parseInt(exportDialog.exportProperties.getProperty("navview"));
                }
                catch (NumberFormatException) {
                    // Index 2 selects the third navigation option, "none".
                    navview = 2;
                }
                // The saved value is used as an index with no range check; it must lie between 0
                // and 2, the number of navigation options.
                exportDialog.navigationComboBox.setSelectedIndex(navview);
                int pdftags;
                try {
                    pdftags = Integer.parseInt(exportDialog.exportProperties.getProperty("pdftags"));
                }
                catch (NumberFormatException) {
                    // Index 2 selects the third tag option, the server default.
                    pdftags = 2;
                }
                // As with navigation, the saved index must lie between 0 and 2 to match
                // tagOptions.
                exportDialog.tagsComboBox.setSelectedIndex(pdftags);
                // Boolean.valueOf is true only for "true" in any case; any other text reads as
                // false.
                var boolean1 = java.lang.Boolean.valueOf(exportDialog.exportProperties.getProperty("pdfa", "false"));
                bool pdfa = boolean1.booleanValue();
                var boolean2 = java.lang.Boolean.valueOf(exportDialog.exportProperties.getProperty("fastwebview", "false"));
                bool fastwebview = boolean2.booleanValue();
                var boolean3 = java.lang.Boolean.valueOf(exportDialog.exportProperties.getProperty("pdfencryption", "false"));
                bool pdfencryption = boolean3.booleanValue();
                exportDialog.pdfACheckBox.setSelected(pdfa);
                // PDF/A is disabled while fast web view or encryption is on, and those two are
                // disabled while PDF/A is on, so the saved state never offers both sides at once.
                // A box that is already checked stays enabled so it can be cleared.
                if (!pdfa) {
                    if (fastwebview || pdfencryption) {
                        exportDialog.pdfACheckBox.setEnabled(false);
                    }
                }
                exportDialog.fastWebViewCheckBox.setSelected(fastwebview);
                // Fast web view stays enabled when it is already checked, even with PDF/A on, so a
                // saved conflicting state can still be undone.
                if (!fastwebview && pdfa) {
                    exportDialog.fastWebViewCheckBox.setEnabled(false);
                }
                exportDialog.encryptionCheckBox.setSelected(pdfencryption);
                // Encryption follows the same rule as fast web view: disabled only when unchecked
                // and PDF/A is on.
                if (!pdfencryption && pdfa) {
                    exportDialog.encryptionCheckBox.setEnabled(false);
                }
                // Password labels and fields are enabled only when encryption is on.
                this.userPasswordLabel.setEnabled(pdfencryption);
                ((javax.swing.JComponent)exportDialog.userPasswordField).setEnabled(pdfencryption);
                // Saved passwords are loaded only when encryption is on; otherwise the fields stay
                // empty.
                if (pdfencryption) {
                    ((javax.swing.text.JTextComponent)exportDialog.userPasswordField).setText(exportDialog.exportProperties.getProperty("upass"));
                }
                this.ownerPasswordLabel.setEnabled(pdfencryption);
                ((javax.swing.JComponent)exportDialog.ownerPasswordField).setEnabled(pdfencryption);
                if (pdfencryption) {
                    ((javax.swing.text.JTextComponent)exportDialog.ownerPasswordField).setText(exportDialog.exportProperties.getProperty("opass"));
                }
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.pdfNavigation")), (object)new GridBagConstraints(0, 0, 4, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.navigationComboBox, (object)new GridBagConstraints(0, 1, 4, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                // The description label starts in column 1 on the same row as the combo box, which
                // also spans from column 0, so the two overlap in the grid.
                this.add((Component)this.navigationLabel, (object)new GridBagConstraints(1, 1, 4, 1, 0.0, 0.0, 18, 0, new Insets(14, 10, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.pdfa-titel")), (object)new GridBagConstraints(0, 2, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.pdfACheckBox, (object)new GridBagConstraints(0, 3, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.pdfFastWebView-titel")), (object)new GridBagConstraints(0, 4, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.fastWebViewCheckBox, (object)new GridBagConstraints(0, 5, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.pdfEncryption.Titel")), (object)new GridBagConstraints(0, 6, 4, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.encryptionCheckBox, (object)new GridBagConstraints(0, 7, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                this.add((Component)this.userPasswordLabel, (object)new GridBagConstraints(0, 8, 1, 1, 0.0, 0.0, 17, 2, new Insets(10, 21, 0, 0), 0, 0));
                this.add((Component)exportDialog.userPasswordField, (object)new GridBagConstraints(2, 8, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                // Weight y of 1.0 on the owner password row takes the spare vertical space for the
                // panel.
                this.add((Component)this.ownerPasswordLabel, (object)new GridBagConstraints(0, 9, 1, 1, 0.0, 1.0, 18, 2, new Insets(12, 21, 0, 0), 0, 0));
                this.add((Component)exportDialog.ownerPasswordField, (object)new GridBagConstraints(2, 9, 4, 1, 0.0, 1.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add((Component)new SectionHeader(Messages.getMsg("export.pdfTags")), (object)new GridBagConstraints(0, 10, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add((Component)exportDialog.tagsComboBox, (object)new GridBagConstraints(0, 11, 4, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                this.add((Component)this.tagsLabel, (object)new GridBagConstraints(1, 11, 4, 1, 0.0, 0.0, 18, 0, new Insets(14, 10, 0, 0), 0, 0));
            }
        }
    }
}
