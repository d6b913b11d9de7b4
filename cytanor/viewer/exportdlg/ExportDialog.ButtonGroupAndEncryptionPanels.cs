/*
 * Builds the image-size and PDF-options panels of the export dialog, plus an action that ends the
 * dialog with a false result. Each panel constructor creates Swing controls and stores them in
 * fields of the owning ExportDialog, so the dialog reads user input from those fields later. It
 * then seeds their state from the dialog's defaultProperties and lays them out with GridBagLayout.
 * The image panel keeps one size mode active and enables only its input. The PDF panel listens to
 * its three checkboxes and starts with PDF/A excluding fast web view and encryption.
 */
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
            /// <summary>
            /// Creates the three size-mode radios and their inputs and assigns them to the owner's
            /// FormatRadio4-6, ScalingCombo, RangeToField and MarginLeftField. The owner must not
            /// read those fields before this runs. Radio clicks go to the supplied actionListener.
            /// This constructor only sets the initial selection and enabled state from the stored
            /// imagesize mode.
            /// </summary>
            public ButtonGroupPanel(ExportDialog exportDialog, ActionListener actionListener)
                : base() {
                this.owner = exportDialog;
                this.setLayout(new GridBagLayout());
                this.setBorder(ExportDialog.GetEmptyBorder());
                var jRadioButton1 = new JRadioButton(Messages.getMsg("export.zoom_"));
                exportDialog.FormatRadio4 = jRadioButton1;
                exportDialog.FormatRadio4.setName("Vrb_Zoom");
                exportDialog.FormatRadio4.addActionListener(actionListener);
                var jRadioButton2 = new JRadioButton(Messages.getMsg("export.imagewidth_"));
                exportDialog.FormatRadio5 = jRadioButton2;
                exportDialog.FormatRadio5.setName("Vrb_ImageWidth");
                exportDialog.FormatRadio5.addActionListener(actionListener);
                var jRadioButton3 = new JRadioButton(Messages.getMsg("export.imageheight_"));
                exportDialog.FormatRadio6 = jRadioButton3;
                exportDialog.FormatRadio6.setName("Vrb_ImageHeight");
                exportDialog.FormatRadio6.addActionListener(actionListener);
                // Grouping the radios makes them mutually exclusive, so selecting one deselects
                // the other two and exactly one size mode is marked.
                this.buttonGroup = new ButtonGroup();
                this.buttonGroup.add(exportDialog.FormatRadio4);
                this.buttonGroup.add(exportDialog.FormatRadio5);
                this.buttonGroup.add(exportDialog.FormatRadio6);
                // These strings are the combo's items, and the stored zoom value is matched
                // against them by setSelectedItem below, so a saved value must use this exact
                // form, such as "75%".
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
                exportDialog.ScalingCombo = jComboBox;
                exportDialog.ScalingCombo.setName("Vcb_Zoom");
                exportDialog.ScalingCombo.setToolTipText(Messages.getMsg("export.zoomToolTip"));
                // All three size inputs start disabled; the switch below enables only the one
                // belonging to the selected mode.
                exportDialog.ScalingCombo.setEnabled(false);
                var jTextField1 = new JTextField();
                exportDialog.RangeToField = jTextField1;
                exportDialog.RangeToField.setName("Vtf_Width");
                exportDialog.RangeToField.setToolTipText(Messages.getMsg("export.imagewidthToolTip"));
                exportDialog.RangeToField.setEnabled(false);
                // The width field sets no column count, so its minimum size borrows the zoom
                // combo's preferred size to keep GridBagLayout from shrinking it to nothing. The
                // height field instead sets 10 columns and uses its own preferred size.
                exportDialog.RangeToField.setMinimumSize(exportDialog.ScalingCombo.getPreferredSize());
                var jTextField2 = new JTextField();
                exportDialog.MarginLeftField = jTextField2;
                exportDialog.MarginLeftField.setName("Vtf_Height");
                exportDialog.MarginLeftField.setToolTipText(Messages.getMsg("export.imageheightToolTip"));
                exportDialog.MarginLeftField.setColumns(10);
                exportDialog.MarginLeftField.setEnabled(false);
                exportDialog.MarginLeftField.setMinimumSize(exportDialog.MarginLeftField.getPreferredSize());
                // Mode 1 selects width and mode 2 selects height; any other number selects zoom. A
                // missing key defaults to "0" and non-numeric text such as "abc" is caught as 0,
                // so both end in zoom mode.
                int imageSize;
                try {
                    imageSize = Integer.parseInt(exportDialog.defaultProperties.getProperty("imagesize", "0"));
                }
                catch (NumberFormatException) {
                    imageSize = 0;
                }
                switch (imageSize) {
                    case 1:
                        exportDialog.FormatRadio5.setSelected(true);
                        // The stored width is shown as text without validation; a missing key
                        // leaves the field empty.
                        exportDialog.RangeToField.setText(exportDialog.defaultProperties.getProperty("width", ""));
                        exportDialog.RangeToField.setEnabled(true);
                        break;
                    case 2:
                        exportDialog.FormatRadio6.setSelected(true);
                        exportDialog.MarginLeftField.setText(exportDialog.defaultProperties.getProperty("height", ""));
                        exportDialog.MarginLeftField.setEnabled(true);
                        break;
                    default:
                        exportDialog.FormatRadio4.setSelected(true);
                        // For a non-editable JComboBox, an item not in the list is ignored. A
                        // saved "33%" therefore leaves the initial first item, "200%", selected.
                        exportDialog.ScalingCombo.setSelectedItem(exportDialog.defaultProperties.getProperty("zoom", "100%"));
                        exportDialog.ScalingCombo.setEnabled(true);
                        break;
                }
                var jTextField3 = new JTextField();
                exportDialog.MarginRightField = jTextField3;
                exportDialog.MarginRightField.setName("Vtf_Background");
                exportDialog.MarginRightField.setToolTipText(Messages.getMsg("export.backgroundToolTip"));
                exportDialog.MarginRightField.setColumns(10);
                // No default is passed here, so a missing background key yields null rather than
                // an empty string.
                exportDialog.MarginRightField.setText(exportDialog.defaultProperties.getProperty("background"));
                exportDialog.MarginRightField.setMinimumSize(exportDialog.MarginRightField.getPreferredSize());
                SectionHeader.StaticInitialize();
                // Row 0 holds a header spanning three columns. Rows 1 to 3 each pair a radio in
                // column 0 with its input in column 1. Anchor 18 is NORTHWEST and fill 2 is
                // HORIZONTAL. The header's weightx of 1.0 takes the spare width.
                this.add(new SectionHeader(Messages.getMsg("export.imagesize")), new GridBagConstraints(0, 0, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add(exportDialog.FormatRadio4, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add(exportDialog.ScalingCombo, new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add(exportDialog.FormatRadio5, new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add(exportDialog.RangeToField, new GridBagConstraints(1, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                this.add(exportDialog.FormatRadio6, new GridBagConstraints(0, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                this.add(exportDialog.MarginLeftField, new GridBagConstraints(1, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                // The empty label gives column 2 a real cell, the third column that the section
                // headers span.
                this.add(new JLabel(), new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add(new SectionHeader(Messages.getMsg("export.background")), new GridBagConstraints(0, 4, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                // The background field spans columns 0 and 1 with fill 0 (NONE), so it keeps its
                // preferred width. Its weighty of 1.0 gives the last row all leftover height and
                // pushes everything above to the top.
                this.add(exportDialog.MarginRightField, new GridBagConstraints(0, 5, 2, 1, 0.0, 1.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
            }

            /// <summary>
            /// Deserialization constructor; it only passes the data to the base class and sets no
            /// fields.
            /// </summary>
            protected ButtonGroupPanel(SerializationInfo info, StreamingContext context)
                : base(info, context) {
            }
        }

        /// <summary>
        /// Whatever event arrives, this action calls SetDialogResult on its owner with false; the
        /// event itself is not inspected.
        /// </summary>
        [Serializable]
        internal class SizeToggleAction : AbstractAction {
            internal ExportDialog owner;

            internal SizeToggleAction(ExportDialog exportDialog)
                : base() {
                this.owner = exportDialog;
            }

            public override void actionPerformed(ActionEvent e) {
                ExportDialog.SetDialogResult(this.owner, false);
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
            /// <summary>
            /// The array order defines the stored navview index: 0 bookmarks, 1 pages, 2 none.
            /// </summary>
            private string[] navigationOptions;
            private JLabel navigationLabel;
            private JLabel userPasswordLabel;
            private JLabel ownerPasswordLabel;
            private JLabel tagsLabel;
            /// <summary>
            /// The array order defines the stored pdftags index: 0 true, 1 false, 2 server default.
            /// </summary>
            private string[] tagOptions;
            internal ExportDialog dialog;

            public static void StaticInitializer() {
            }

            /// <summary>
            /// Builds the PDF controls and stores them in the owner's comboOption1-2,
            /// checkBoxOption1-3 and passwordField1-2. It selects the saved navigation and tag
            /// indexes, restores the three flags with their exclusion rules, fills the passwords
            /// only when encryption is on, and lays out a four-column grid of titled sections.
            /// </summary>
            public EncryptionOptionsPanel(ExportDialog exportDialog, ActionListener actionListener)
                : base() {
                this.dialog = exportDialog;
                this.navigationOptions = new string[3] {
                    Messages.getMsg("export.bookmarks"),
                    Messages.getMsg("export.pages"),
                    Messages.getMsg("export.none")
                };
                this.tagOptions = new string[3] {
                    Messages.getMsg("prompt.true"),
                    Messages.getMsg("prompt.false"),
                    Messages.getMsg("export.serverdefault")
                };
                this.setLayout(new GridBagLayout());
                this.setBorder(ExportDialog.GetEmptyBorder());
                var jComboBox = new JComboBox(this.navigationOptions);
                exportDialog.comboOption1 = jComboBox;
                exportDialog.comboOption1.setToolTipText(Messages.getMsg("export.pdfNavigationToolTip"));
                exportDialog.comboOption1.setMinimumSize(exportDialog.comboOption1.getPreferredSize());
                this.navigationLabel = new JLabel(Messages.getMsg("export.pdfNavigationDescription"));
                var jCheckBox1 = new JCheckBox(Messages.getMsg("export.pdfA"));
                exportDialog.checkBoxOption1 = jCheckBox1;
                exportDialog.checkBoxOption1.setName("Vcb_PdfA");
                // The panel registers as item listener before the setSelected calls below. A
                // stored true flag therefore fires itemStateChanged on this panel while it is
                // still being built.
                exportDialog.checkBoxOption1.addItemListener(this);
                var jCheckBox2 = new JCheckBox(Messages.getMsg("export.pdfFastWebView"));
                exportDialog.checkBoxOption2 = jCheckBox2;
                exportDialog.checkBoxOption2.setName("Vcb_PdfFastWebView");
                exportDialog.checkBoxOption2.addItemListener(this);
                var jCheckBox3 = new JCheckBox(Messages.getMsg("export.pdfEncryption"));
                exportDialog.checkBoxOption3 = jCheckBox3;
                exportDialog.checkBoxOption3.setName("Vcb_PdfEncryption");
                exportDialog.checkBoxOption3.addItemListener(this);
                this.userPasswordLabel = new JLabel(Messages.getMsg("export.pdfEncryption.UserPassword"));
                this.userPasswordLabel.setToolTipText(Messages.getMsg("export.pdfEncryption.UserPassword.ToolTip"));
                var jPasswordField1 = new JPasswordField();
                exportDialog.passwordField1 = jPasswordField1;
                exportDialog.passwordField1.setName("Vpf_UserPassword");
                exportDialog.passwordField1.setToolTipText(Messages.getMsg("export.pdfEncryption.UserPassword.ToolTip"));
                this.ownerPasswordLabel = new JLabel(Messages.getMsg("export.pdfEncryption.OwnerPassword"));
                this.ownerPasswordLabel.setToolTipText(Messages.getMsg("export.pdfEncryption.OwnerPassword.ToolTip"));
                var jPasswordField2 = new JPasswordField();
                exportDialog.passwordField2 = jPasswordField2;
                exportDialog.passwordField2.setName("Vpf_OwnerPassword");
                exportDialog.passwordField2.setToolTipText(Messages.getMsg("export.pdfEncryption.OwnerPassword.ToolTip"));
                this.tagsLabel = new JLabel(Messages.getMsg("export.pdfTagsDescription"));
                var jComboBox2 = new JComboBox(this.tagOptions);
                exportDialog.comboOption2 = jComboBox2;
                exportDialog.comboOption2.setToolTipText(Messages.getMsg("export.pdfTagsToolTip"));
                exportDialog.comboOption2.setMinimumSize(exportDialog.comboOption2.getPreferredSize());
                // A missing key gives getProperty null, and Integer.parseInt(null) throws
                // NumberFormatException, so both absent and non-numeric values fall back to index
                // 2 (none). The parsed value must lie in 0..2 to match navigationOptions.
                int navview;
                try {
                    navview = Integer.parseInt(exportDialog.defaultProperties.getProperty("navview"));
                }
                catch (NumberFormatException) {
                    navview = 2;
                }
                exportDialog.comboOption1.setSelectedIndex(navview);
                // Same fallback as navview: a missing or non-numeric pdftags value gives index 2,
                // the server-default entry of tagOptions.
                int pdftags;
                try {
                    pdftags = Integer.parseInt(exportDialog.defaultProperties.getProperty("pdftags"));
                }
                catch (NumberFormatException) {
                    pdftags = 2;
                }
                exportDialog.comboOption2.setSelectedIndex(pdftags);
                // Boolean.valueOf accepts only "true" in any letter case; every other string,
                // including the "false" default, gives false.
                var boolean1 = java.lang.Boolean.valueOf(exportDialog.defaultProperties.getProperty("pdfa", "false"));
                bool pdfa = boolean1.booleanValue();
                var boolean2 = java.lang.Boolean.valueOf(exportDialog.defaultProperties.getProperty("fastwebview", "false"));
                bool fastwebview = boolean2.booleanValue();
                var boolean3 = java.lang.Boolean.valueOf(exportDialog.defaultProperties.getProperty("pdfencryption", "false"));
                bool pdfencryption = boolean3.booleanValue();
                // PDF/A excludes the other two options in both directions. If pdfa=false and
                // fastwebview=true, the PDF/A box is disabled and the others stay enabled. If
                // pdfa=true with both others false, fast web view and encryption are disabled. If
                // pdfa and another flag are both stored true, no box is disabled.
                exportDialog.checkBoxOption1.setSelected(pdfa);
                if (!pdfa) {
                    if (fastwebview || pdfencryption) {
                        exportDialog.checkBoxOption1.setEnabled(false);
                    }
                }
                exportDialog.checkBoxOption2.setSelected(fastwebview);
                if (!fastwebview && pdfa) {
                    exportDialog.checkBoxOption2.setEnabled(false);
                }
                exportDialog.checkBoxOption3.setSelected(pdfencryption);
                if (!pdfencryption && pdfa) {
                    exportDialog.checkBoxOption3.setEnabled(false);
                }
                // Password labels and fields follow the encryption flag. Stored passwords are
                // loaded only when encryption is on, so with it off both fields stay empty and
                // disabled.
                this.userPasswordLabel.setEnabled(pdfencryption);
                exportDialog.passwordField1.setEnabled(pdfencryption);
                if (pdfencryption) {
                    exportDialog.passwordField1.setText(exportDialog.defaultProperties.getProperty("upass"));
                }
                this.ownerPasswordLabel.setEnabled(pdfencryption);
                exportDialog.passwordField2.setEnabled(pdfencryption);
                if (pdfencryption) {
                    exportDialog.passwordField2.setText(exportDialog.defaultProperties.getProperty("opass"));
                }
                SectionHeader.StaticInitialize();
                // Each section is a header row spanning four columns with a top inset of 7, then
                // its controls with a top inset of 10. The navigation combo sits in column 0 and
                // its description label starts at column 1 of the same row.
                this.add(new SectionHeader(Messages.getMsg("export.pdfNavigation")), new GridBagConstraints(0, 0, 4, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add(exportDialog.comboOption1, new GridBagConstraints(0, 1, 4, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                this.add(this.navigationLabel, new GridBagConstraints(1, 1, 4, 1, 0.0, 0.0, 18, 0, new Insets(14, 10, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add(new SectionHeader(Messages.getMsg("export.pdfa-titel")), new GridBagConstraints(0, 2, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                // Checkboxes get a left inset of 11 rather than the combos' 14, matching the
                // indentation used for the other checkbox rows.
                this.add(exportDialog.checkBoxOption1, new GridBagConstraints(0, 3, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add(new SectionHeader(Messages.getMsg("export.pdfFastWebView-titel")), new GridBagConstraints(0, 4, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add(exportDialog.checkBoxOption2, new GridBagConstraints(0, 5, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add(new SectionHeader(Messages.getMsg("export.pdfEncryption.Titel")), new GridBagConstraints(0, 6, 4, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                this.add(exportDialog.checkBoxOption3, new GridBagConstraints(0, 7, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                // Anchor 17 (WEST) and a left inset of 21 indent the user-password label under the
                // encryption checkbox. Its field starts at column 2, leaving column 1 free between
                // them.
                this.add(this.userPasswordLabel, new GridBagConstraints(0, 8, 1, 1, 0.0, 0.0, 17, 2, new Insets(10, 21, 0, 0), 0, 0));
                this.add(exportDialog.passwordField1, new GridBagConstraints(2, 8, 4, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                // The owner-password row carries weighty 1.0 on both cells, so it takes all spare
                // height instead of the last row. The tags section therefore stays directly below
                // the passwords only when no extra height is available.
                this.add(this.ownerPasswordLabel, new GridBagConstraints(0, 9, 1, 1, 0.0, 1.0, 18, 2, new Insets(12, 21, 0, 0), 0, 0));
                this.add(exportDialog.passwordField2, new GridBagConstraints(2, 9, 4, 1, 0.0, 1.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                SectionHeader.StaticInitialize();
                this.add(new SectionHeader(Messages.getMsg("export.pdfTags")), new GridBagConstraints(0, 10, 4, 1, 0.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                // Fill 0 (NONE) keeps the tags combo at its preferred width. Its description label
                // starts at column 1 of the same row, as in the navigation section.
                this.add(exportDialog.comboOption2, new GridBagConstraints(0, 11, 4, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                this.add(this.tagsLabel, new GridBagConstraints(1, 11, 4, 1, 0.0, 0.0, 18, 0, new Insets(14, 10, 0, 0), 0, 0));
            }
        }
    }
}
