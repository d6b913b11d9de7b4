/*
 * Builds and wires the export dialog: a format list on the left, a stack of per-format option
 * cards above the save-path panel on the right, and Help, OK and Cancel buttons along the bottom.
 * The constructor stores its arguments and then calls InitializeComponents. That method builds the
 * layout and restores the last chosen format index from the default properties. Each settled
 * selection change reaches valueChanged, which rewrites the path's extension and shows the
 * matching options card. Closing the window goes through ConfirmExport. The static internal
 * accessors let code outside the instance store and read back the option controls on the dialog's
 * fields.
 */
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using cytanor.viewer.i18n;
using cytanor.viewer.exportdlg.check;
using cytanor.viewer.widgets;

namespace cytanor.viewer.exportdlg
{
	public partial class ExportDialog : JDialog, ActionListener, WindowListener, ListSelectionListener
	{
		/// <summary>
		/// Chooses between two PdfCharacterChecker conversions by the IsOptionA flag of the
		/// settings passed to the constructor: SanitizeText when it is set, ConvertToPdfEncoding
		/// otherwise.
		/// </summary>
		private string ConvertForDisplay(string text)
		{
			if (this.reportInfo.IsOptionA)
			{
				return PdfCharacterChecker.SanitizeText(text);
			}
			return PdfCharacterChecker.ConvertToPdfEncoding(text);
		}

		/// <summary>
		/// A null or empty path is left alone, so picking a format before any path exists does not
		/// invent a file name. Otherwise the whole text is rebuilt by BuildOutputPath with the new
		/// extension and true.
		/// </summary>
		private void ReplaceExtension(string extension)
		{
			string text = this.pathField.getText();
			if (text != null && text.Length > 0)
			{
				this.pathField.setText(this.BuildOutputPath(text, extension, true));
			}
		}

		/// <summary>
		/// The chooser is created and titled only on the first call, and later calls reuse it, so
		/// Swing state such as its current directory carries over between calls.
		/// </summary>
		private JFileChooser GetFileChooser(java.io.File file)
		{
			if (fileChooser == null)
			{
				fileChooser = new JFileChooser();
				fileChooser.setDialogTitle(Messages.getMsg("export.save_as_Title"));
			}
			JFileChooser result = fileChooser;
			if (file != null)
			{
				// A bare name with no parent is resolved against the working directory, so the
				// chooser is given a full path to select.
				if (file.getParent() == null)
				{
					file = file.getAbsoluteFile();
				}
				result.setSelectedFile(file);
			}
			return result;
		}

		private void InitializeComponents()
		{
			// Document-modal only when the parent is showing and the toolkit supports it.
			// Otherwise the dialog keeps the modal flag passed to the base constructor.
			if (this.parentComponent.isVisible() && Toolkit.getDefaultToolkit().isModalityTypeSupported(Dialog.ModalityType.DOCUMENT_MODAL))
			{
				this.setModalityType(Dialog.ModalityType.DOCUMENT_MODAL);
			}
			this.getContentPane().setLayout(new GridBagLayout());
			this.addWindowListener(this);
			this.LoadFormats();
			this.formatList = new JList();
			this.formatList.setName("Vlst_ExportFormats");
			// Exactly one format drives the extension and the options
			// card.
			this.formatList.setSelectionMode(ListSelectionModel.__Fields.SINGLE_SELECTION);
			// Two rows more than there are formats, so the whole list shows without scrolling.
			this.formatList.setVisibleRowCount(FormatNames.size() + 2);
			// The viewport is measured with FormatNames in the list and widened by 30 pixels. The
			// list is then refilled with formatLabels, so the scroll pane's size comes from the
			// names, not the labels.
			this.formatList.setListData(FormatNames.toArray());
			Dimension preferredScrollableViewportSize = this.formatList.getPreferredScrollableViewportSize();
			preferredScrollableViewportSize.width += 30;
			this.formatList.setListData(formatLabels);
			this.formatList.addListSelectionListener(this);
			JScrollPane jScrollPane = new JScrollPane(this.formatList);
			jScrollPane.setPreferredSize(preferredScrollableViewportSize);
			jScrollPane.setMinimumSize(preferredScrollableViewportSize);
			JPanel jPanel = new JPanel(new GridBagLayout());
			jPanel.setBorder(PanelBorder);
			this.formatLabel = new JLabel(Messages.getMsg("export.save_as"));
			this.pathField = new JTextField(50);
			this.pathField.setName("Vtf_SaveAs");
			this.browseButton = new JButton("...");
			this.browseButton.addActionListener(this);
			this.optionCheckBox = new JCheckBox(Messages.getMsg("export.inApplication"));
			JCheckBox jCheckBox = this.optionCheckBox;
			// parseBoolean yields true only for the text "true" in any case, so a missing or
			// malformed property leaves the box unchecked.
			jCheckBox.setSelected(java.lang.Boolean.parseBoolean(this.defaultProperties.getProperty("exportInApplication", "false")));
			jPanel.add(new SectionHeader(Messages.getMsg("export.result")), new GridBagConstraints(0, 0, 4, 1, 1.0, 0.0, 11, 2, new Insets(0, 0, 10, 0), 0, 0));
			jPanel.add(this.formatLabel, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 17, 2, new Insets(2, 10, 5, 5), 0, 0));
			// The path field is the only control in this row with horizontal weight 1.0, so it
			// takes up any extra width.
			jPanel.add(this.pathField, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 11, 2, new Insets(2, 0, 5, 0), 0, 0));
			jPanel.add(this.browseButton, new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 11, 2, new Insets(0, 0, 5, 0), 0, 0));
			jPanel.add(this.optionCheckBox, new GridBagConstraints(0, 2, 3, 1, 0.0, 1.0, 11, 2, new Insets(5, 10, 0, 5), 0, 0));
			// Each card name must match a string shown in valueChanged. "emptyCard" is the
			// fallback for extensions with no options panel.
			this.cardPanel = new JPanel();
			this.cardPanel.setLayout(this.cardLayout);
			this.cardPanel.add(new PreviewScrollPane(this, new EmptyCardPanel(this, this)), "emptyCard");
			this.cardPanel.add(new PreviewScrollPane(this, new EncryptionOptionsPanel(this, this)), "pdfCard");
			this.cardPanel.add(new PreviewScrollPane(this, new DelimiterPanel(this, this)), "csvCard");
			this.cardPanel.add(new PreviewScrollPane(this, new LayoutPanel(this, this)), "htmlCard");
			this.cardPanel.add(new PreviewScrollPane(this, new EditablePanel(this, this)), "rtfCard");
			this.cardPanel.add(new PreviewScrollPane(this, new CellLayoutPanel(this, this)), "xlsCard");
			this.cardPanel.add(new PreviewScrollPane(this, new OptionGroupPanel(this, this)), "psCard");
			this.cardPanel.add(new PreviewScrollPane(this, new PageBreakPanel(this, this)), "txtCard");
			this.cardPanel.add(new PreviewScrollPane(this, new ButtonGroupPanel(this, this)), "imgCard");
			JPanel jPanel2 = new JPanel();
			// Axis 1 is the vertical box axis, so the options card sits above the save-as panel.
			jPanel2.setLayout(new BoxLayout(jPanel2, 1));
			jPanel2.add(this.cardPanel);
			jPanel2.add(jPanel);
			JPanel jPanel3 = new JPanel(new FlowLayout(FlowLayout.RIGHT, 10, 10));
			this.okButton = new JButton(Messages.getMsg("ok"));
			this.okButton.addActionListener(this);
			this.cancelButton = new JButton(Messages.getMsg("cancel"));
			this.cancelButton.addActionListener(this);
			this.helpButton = new JButton(Messages.getMsg("help"));
			this.helpButton.addActionListener(this);
			this.helpButton.setActionCommand("COMMAND_HELP");
			// Input map 2 binds it while the window has focus, so F1 opens
			// help from any field.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_F1, 0);
			this.helpButton.getInputMap(2).put(keyStroke, "help");
			this.helpButton.getActionMap().put("help", new HelpAction(this));
			// SortButtons may reorder the array, so the buttons are added in whatever order it
			// leaves.
			JButton[] array = new JButton[]
			{
				this.okButton,
				this.cancelButton
			};
			ViewerHelpers.SortButtons(array);
			jPanel3.add(array[0]);
			jPanel3.add(array[1]);
			// Help sits on the left and OK/Cancel on
			// the right.
			JPanel jPanel4 = new JPanel(new FlowLayout(FlowLayout.LEFT, 10, 10));
			jPanel4.add(this.helpButton);
			JPanel jPanel5 = new JPanel(new BorderLayout());
			jPanel5.add(jPanel4, "West");
			jPanel5.add(jPanel3, "Center");
			// Content grid: the format list is at column 0, row 1, and the options column spans
			// rows 0 to 1 in column 1. Row 2 holds a separator header and row 3 the button bar.
			this.getContentPane().add(jScrollPane, new GridBagConstraints(0, 1, 1, 1, 0.0, 1.0, 12, 1, new Insets(10, 10, 10, 10), 0, 0));
			this.getContentPane().add(jPanel2, new GridBagConstraints(1, 0, 1, 2, 0.0, 0.0, 12, 1, new Insets(0, 0, 0, 0), 0, 0));
			this.getContentPane().add(new SectionHeader(null), new GridBagConstraints(0, 2, 2, 1, 1.0, 0.0, 11, 2, new Insets(0, 10, 0, 10), 0, 0));
			this.getContentPane().add(jPanel5, new GridBagConstraints(0, 3, 2, 1, 1.0, 0.0, 15, 2, new Insets(0, 0, 0, 0), 0, 0));
			// A stored index equal to or beyond the number of labels falls back to the first
			// format. A non-numeric value makes parseInt throw. Selecting an index fires
			// valueChanged, and because the path field is still empty here, its extension rewrite
			// does nothing.
			int num = java.lang.Integer.parseInt(this.defaultProperties.getProperty("selected_exp_format", "0"));
			if (num < formatLabels.Length)
			{
				this.formatList.setSelectedIndex(num);
			}
			else
			{
				this.formatList.setSelectedIndex(0);
			}
			// Runs after the selection, so the path it sets is not altered by that first selection
			// event.
			this.ResolveSavePath();
			// Packing first gives the dialog its final size, so setLocationRelativeTo positions
			// the real bounds.
			this.pack();
			this.setLocationRelativeTo(this.parentComponent);
			this.RegisterCancelKey();
			this.RegisterOkKey();
			this.okButton.requestFocusInWindow();
		}

		/// <summary>
		/// Every field is assigned before InitializeComponents, which reads the parent component
		/// and the default properties.
		/// </summary>
		public ExportDialog(Dialog dialog, ViewerContext viewerContext, ViewerSettings settings, string savePath, Properties properties, int pages): base(dialog, Messages.getMsg("export.title"), true)
		{
			this.exportProperties = new Properties();
			this.cardLayout = new CardLayout();
			this.parentComponent = dialog;
			this.viewerContext = viewerContext;
			this.reportInfo = settings;
			this.defaultSavePath = savePath;
			this.defaultProperties = properties;
			this.pageCount = pages;
			this.InitializeComponents();
		}

		/// <summary>
		/// Events with the adjusting flag set, such as during a mouse drag, are skipped, so only
		/// the settled selection acts. The extension is rewritten for any source, but the card
		/// switches only for events from the format list. For example, choosing an entry whose
		/// extension is "xlsx" gives the path that extension and shows "xlsCard". Matching ignores
		/// case, and any extension not listed shows "emptyCard".
		/// </summary>
		public virtual void valueChanged(ListSelectionEvent e)
		{
			object source = e.getSource();
			if (!e.getValueIsAdjusting())
			{
				this.ReplaceExtension((string)formatExtensions[this.formatList.getSelectedIndex()]);
				string extension = (string)formatExtensions[this.formatList.getSelectedIndex()];
				if (source == this.formatList)
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "pdf"))
					{
						this.cardLayout.show(this.cardPanel, "pdfCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "csv"))
					{
						this.cardLayout.show(this.cardPanel, "csvCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "htm"))
					{
						this.cardLayout.show(this.cardPanel, "htmlCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "rtf"))
					{
						this.cardLayout.show(this.cardPanel, "rtfCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "xls") ||
					         java.lang.String.instancehelper_equalsIgnoreCase(extension, "xlsx") ||
					         java.lang.String.instancehelper_equalsIgnoreCase(extension, "ods"))
					{
						this.cardLayout.show(this.cardPanel, "xlsCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "ps"))
					{
						this.cardLayout.show(this.cardPanel, "psCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "txt"))
					{
						this.cardLayout.show(this.cardPanel, "txtCard");
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(extension, "jpg") ||
					         java.lang.String.instancehelper_equalsIgnoreCase(extension, "png") ||
					         java.lang.String.instancehelper_equalsIgnoreCase(extension, "bmp") ||
					         java.lang.String.instancehelper_equalsIgnoreCase(extension, "gif"))
					{
						this.cardLayout.show(this.cardPanel, "imgCard");
					}
					else
					{
						this.cardLayout.show(this.cardPanel, "emptyCard");
					}
				}
			}
		}

		/// <summary>
		/// Closing from the window frame makes the same ConfirmExport call with true that
		/// SetDialogResult makes with its argument.
		/// </summary>
		public virtual void windowClosing(WindowEvent e)
		{
			this.ConfirmExport(true);
		}

		/// <summary>
		/// The remaining WindowListener callbacks are empty; only windowClosing has behaviour.
		/// </summary>
		public virtual void windowActivated(WindowEvent e)
		{
		}

		public virtual void windowClosed(WindowEvent e)
		{
		}

		public virtual void windowDeactivated(WindowEvent e)
		{
		}

		public virtual void windowDeiconified(WindowEvent e)
		{
		}

		public virtual void windowIconified(WindowEvent e)
		{
		}

		public virtual void windowOpened(WindowEvent e)
		{
		}

		/// <summary>
		/// Lets callers outside the instance end the dialog through ConfirmExport with a chosen
		/// result.
		/// </summary>
		internal static void SetDialogResult(ExportDialog dialog, bool result)
		{
			dialog.ConfirmExport(result);
		}

		/// <summary>
		/// Returns the same shared border instance that the save-as panel uses.
		/// </summary>
		internal static EmptyBorder GetEmptyBorder()
		{
			return PanelBorder;
		}

		/// <summary>
		/// Each setter returns its argument, so a caller can store a control and keep using it in
		/// one expression. The ordinals in these names do not follow the fields in order; for
		/// example, SetFirstRadioButton stores radioCustomName and SetThirdRadioButton stores
		/// radioMultiFile. Pair getters and setters by the field they touch.
		/// </summary>
		internal static JComboBox SetFormatCombo(ExportDialog dialog, JComboBox comboBox)
		{
			dialog.comboOption1 = comboBox;
			return comboBox;
		}

		internal static JComboBox GetFormatCombo(ExportDialog dialog)
		{
			return dialog.comboOption1;
		}

		internal static JCheckBox SetFirstCheckBox(ExportDialog dialog, JCheckBox checkBox)
		{
			dialog.checkBoxOption1 = checkBox;
			return checkBox;
		}

		internal static JCheckBox GetFirstCheckBox(ExportDialog dialog)
		{
			return dialog.checkBoxOption1;
		}

		internal static JCheckBox SetSecondCheckBox(ExportDialog dialog, JCheckBox checkBox)
		{
			dialog.checkBoxOption2 = checkBox;
			return checkBox;
		}

		internal static JCheckBox GetSecondCheckBox(ExportDialog dialog)
		{
			return dialog.checkBoxOption2;
		}

		internal static JCheckBox SetThirdCheckBox(ExportDialog dialog, JCheckBox checkBox)
		{
			dialog.checkBoxOption3 = checkBox;
			return checkBox;
		}

		internal static JCheckBox GetThirdCheckBox(ExportDialog dialog)
		{
			return dialog.checkBoxOption3;
		}

		internal static JPasswordField SetPrimaryPasswordField(ExportDialog dialog, JPasswordField passwordField)
		{
			dialog.passwordField1 = passwordField;
			return passwordField;
		}

		internal static JPasswordField GetPrimaryPasswordField(ExportDialog dialog)
		{
			return dialog.passwordField1;
		}

		internal static JPasswordField SetSecondaryPasswordField(ExportDialog dialog, JPasswordField passwordField)
		{
			dialog.passwordField2 = passwordField;
			return passwordField;
		}

		internal static JPasswordField GetSecondaryPasswordField(ExportDialog dialog)
		{
			return dialog.passwordField2;
		}

		internal static JComboBox SetSecondComboBox(ExportDialog dialog, JComboBox comboBox)
		{
			dialog.comboOption2 = comboBox;
			return comboBox;
		}

		internal static JComboBox GetSecondComboBox(ExportDialog dialog)
		{
			return dialog.comboOption2;
		}

		/// <summary>
		/// Returns the properties passed to the constructor, not the exportProperties instance
		/// created there.
		/// </summary>
		internal static Properties GetSettings(ExportDialog dialog)
		{
			return dialog.defaultProperties;
		}

		/// <summary>
		/// Stores into radioMultiFile, the same field GetThirdRadioButton reads.
		/// </summary>
		internal static JRadioButton SetThirdRadioButton(ExportDialog dialog, JRadioButton radioButton)
		{
			dialog.radioMultiFile = radioButton;
			return radioButton;
		}

		internal static JRadioButton GetThirdRadioButton(ExportDialog dialog)
		{
			return dialog.radioMultiFile;
		}

		internal static JRadioButton SetFourthRadioButton(ExportDialog dialog, JRadioButton radioButton)
		{
			dialog.radioPerPageFile = radioButton;
			return radioButton;
		}

		internal static JRadioButton GetFourthRadioButton(ExportDialog dialog)
		{
			return dialog.radioPerPageFile;
		}

		internal static JRadioButton SetSecondRadioButton(ExportDialog dialog, JRadioButton radioButton)
		{
			dialog.radioSingleFile = radioButton;
			return radioButton;
		}

		internal static JRadioButton GetSecondRadioButton(ExportDialog dialog)
		{
			return dialog.radioSingleFile;
		}

		/// <summary>
		/// Stores into radioCustomName, read back by GetFirstRadioButton.
		/// </summary>
		internal static JRadioButton SetFirstRadioButton(ExportDialog dialog, JRadioButton radioButton)
		{
			dialog.radioCustomName = radioButton;
			return radioButton;
		}

		internal static JRadioButton GetFirstRadioButton(ExportDialog dialog)
		{
			return dialog.radioCustomName;
		}

		/// <summary>
		/// Stores into radioSeparateFolder, read back by GetFifthRadioButton.
		/// </summary>
		internal static JRadioButton SetFifthRadioButton(ExportDialog dialog, JRadioButton radioButton)
		{
			dialog.radioSeparateFolder = radioButton;
			return radioButton;
		}

		internal static JRadioButton GetFifthRadioButton(ExportDialog dialog)
		{
			return dialog.radioSeparateFolder;
		}

		/// <summary>
		/// Stores into customNameField; the matching SetSecondTextField pair holds
		/// customSuffixField.
		/// </summary>
		internal static JTextField SetFirstTextField(ExportDialog dialog, JTextField textField)
		{
			dialog.customNameField = textField;
			return textField;
		}

		internal static JTextField GetFirstTextField(ExportDialog dialog)
		{
			return dialog.customNameField;
		}

		internal static JTextField SetSecondTextField(ExportDialog dialog, JTextField textField)
		{
			dialog.customSuffixField = textField;
			return textField;
		}

		internal static JTextField GetSecondTextField(ExportDialog dialog)
		{
			return dialog.customSuffixField;
		}
	}
}
