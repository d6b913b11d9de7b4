/*
 * Shows the data source configurations of one preference scope in a sortable table with a column
 * of buttons, and runs add, edit, remove, duplicate, import, export and copy or move between
 * scopes on them. The constructor stores the scope and flags. Then initialize builds the table
 * model, the listener lists and the shared ControlEventHandler, and makeComponents builds the
 * table, popup menu, key bindings and buttons, so initialize has to run first. Button clicks and
 * table selection changes go through that one ControlEventHandler, which calls the private
 * operations and enables buttons by the selection count. Outside listeners receive double-click
 * actions and selection changes later on the event queue, through the two dispatcher runnables.
 * Changes are written through DataSourceConfigurationManager and configuration save, and
 * afterwards rows are looked up again in the model with IndexOf.
 */
using System.Runtime.Serialization;
using cytanor.error;
using cytanor.lib.swing;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.table;
using Object = java.lang.Object;
using String = java.lang.String;

namespace cytanor.report.config.datasource.swing
{
	[System.Serializable]
	public class DataSourceEditor : JPanel
	{
		/// <summary>
		/// The chooser folder is static, so every editor shares it; it starts empty, and each
		/// import or export that gets a file replaces it with that file's parent folder.
		/// </summary>
		static DataSourceEditor()
		{
			lastFileChooserDirectory = "";
		}

		/// <summary>
		/// The list of all configurations (scope 3), for choosing one.
		/// </summary>
		public DataSourceEditor(bool excludeParameterizedUrls) : this(3, excludeParameterizedUrls)
		{
		}

		/// <summary>
		/// The configurations of one scope (1 system, 2 user, 4 temporary; 3 the list of all);
		/// they can be edited where the scope is writeable, else only shown. With
		/// excludeParameterizedUrls, configurations whose URL still holds {0}..{2} placeholders
		/// are left out.
		/// </summary>
		public DataSourceEditor(int preferenceScope, bool excludeParameterizedUrls) : base(new BorderLayout())
		{
			// resource supplies every localized label and message here, and also the error display
			// used by importConfiguration.
			this.resource = DialogUtils.getInstance(Locale.getDefault());
			this.preferenceScope = preferenceScope;
			this.renamed = excludeParameterizedUrls;
			// True for the list of all (scope 3) and for any writeable scope; when false the edit
			// button reads 'show', add and import start disabled, and remove and duplicate stay
			// disabled whatever is selected.
			this.listCommandAndEdit = preferenceScope == 3 || DataSourceConfigurationManager.isWriteable(preferenceScope);
			// makeComponents reads the model and internalListener, which initialize creates, so
			// the two calls must stay in this order.
			this.initialize();
			this.makeComponents();
		}

		/// <summary>
		/// Deserialization constructor; it runs neither initialize nor makeComponents, so the
		/// table, model and listener lists are left unset.
		/// </summary>
		protected DataSourceEditor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Listeners added here are told of double-clicks on a row, each carrying the current
		/// action command; the call reaches them later on the event queue.
		/// </summary>
		public virtual void addActionListener(ActionListener l)
		{
			this.actionListeners.add(l);
		}

		/// <summary>
		/// Uses the first selected row as the model index; returns null when no row is selected
		/// (-1).
		/// </summary>
		public virtual DataSourceConfiguration getSelectedConfiguration()
		{
			int selectedRow = this.table.getSelectedRow();
			if (selectedRow != -1)
			{
				return this.model.GetConfiguration(selectedRow);
			}
			return null;
		}

		/// <summary>
		/// Looks config up with the model's IndexOf, selects only that row and scrolls it into
		/// view. If it is absent (-1) the selection is cleared and false is returned; add and edit
		/// pass their dialog result here so the changed entry ends up selected.
		/// </summary>
		public virtual bool selectConfiguration(DataSourceConfiguration config)
		{
			int num = this.model.IndexOf(config);
			if (num != -1)
			{
				this.table.setRowSelectionInterval(num, num);
				this.table.scrollRectToVisible(this.table.getCellRect(num, 0, true));
				return true;
			}
			this.table.clearSelection();
			return false;
		}

		/// <summary>
		/// The listener list is copied before queuing, so adding or removing listeners after this
		/// call does not change who receives this event; delivery happens later through
		/// invokeLater.
		/// </summary>
		private void fireActionPerformed(ActionEvent ae)
		{
			object[] array = this.actionListeners.toArray();
			SwingUtilities.invokeLater(new DataSourceEditor.ActionEventDispatcher(this, array, ae));
		}

		/// <summary>
		/// Same copy-then-defer pattern as fireActionPerformed, for selection changes passed on
		/// from the table.
		/// </summary>
		private void fireListSelectionEvent(ListSelectionEvent lse)
		{
			object[] array = this.listSelectionListeners.toArray();
			SwingUtilities.invokeLater(new DataSourceEditor.SelectionEventDispatcher(this, array, lse));
		}

		/// <summary>
		/// num is a model row; getViewRow maps it to its sorted position, and a 1-pixel-wide
		/// rectangle of one row height is scrolled to. For example, view row 5 with height 16
		/// brings y 80 to 96 into view.
		/// </summary>
		private void scrollRowToVisible(int num)
		{
			int rowHeight = this.table.getRowHeight();
			this.table.scrollRectToVisible(new Rectangle(0, this.table.getViewRow(num) * rowHeight, 1, rowHeight));
		}

		private void initialize()
		{
			// The model is built from the scope and the flag held in renamed; every row lookup in
			// this class goes through it.
			this.model = new DataSourceConfigurationTableModel(this.preferenceScope, this.renamed);
			this.internalListener = new DataSourceEditor.ControlEventHandler(this);
			this.actionListeners = new Vector();
			this.listSelectionListeners = new Vector();
			// Kept as the empty string rather than null, so double-click events and
			// getActionCommand never carry null; setActionCommand follows the same rule.
			this.actionCommand = "";
			// Captured once here; the Tab and Shift+Tab actions use it to move focus out of the
			// table.
			this.focusManager = KeyboardFocusManager.getCurrentKeyboardFocusManager();
		}

		private void makeComponents()
		{
			// The table sorts the model's rows, so view rows and model rows can differ; the code
			// maps between them with getViewRow and getModelRow.
			this.table = new JSortedTable(this.model);
			this.table.setName("config.datasource.configtable");
			this.table.getSorter().setSortingStatus(0, 1);
			this.table.setShowGrid(false);
			this.table.setIntercellSpacing(new Dimension(0, 0));
			this.table.setDefaultRenderer(ClassLiteral<Object>.Value, new SelectionAwareCellRenderer());
			this.table.setPreferredScrollableViewportSize(new Dimension(300, 200));
			// Type-to-find: TableKeyListener jumps to rows whose first column starts with the
			// typed character.
			this.table.addKeyListener(new DataSourceEditor.TableKeyListener(this));
			// The copy/move popup is wired only in single-scope views; in the list view (scope 3)
			// the menu below is still built but nothing shows it.
			if (this.preferenceScope != 3)
			{
				this.table.addMouseListener(new DataSourceEditor.PopupMouseAdapter(this));
			}
			this.srcMenu = new JPopupMenu();
			// array holds the target scopes and array2 their labels at the same index. The entries
			// of array3 form the message keys 'dsc.copyTo' and 'dsc.moveTo', and also the item
			// names that CopyMoveAction compares against.
			int[] array = new int[]
			{
				1,
				2,
				4
			};
			string[] array2 = new string[3];
			array2[0] = this.resource.getMsg("dsm.systemtab", new object[0]);
			array2[1] = this.resource.getMsg("dsm.usertab", new object[0]);
			array2[2] = this.resource.getMsg("dsm.temptab", new object[0]);
			string[] array3 = new string[2];
			array3[0] = "copyTo";
			array3[1] = "moveTo";
			// One CopyMoveAction serves every item; it tells copy from move by the item's name,
			// and finds the target scope in the item's action command.
			DataSourceEditor.CopyMoveAction value = new DataSourceEditor.CopyMoveAction(this, array3);
			// Builds a copy group, then a separator, then a move group, each with one item per
			// writeable scope other than this editor's own. For example, in the user scope (2)
			// with all scopes writeable, the items are copy to system, copy to temporary, then
			// move to system, move to temporary.
			for (int i = 0; i < array3.Length; i++)
			{
				if (i > 0)
				{
					this.srcMenu.add(new JSeparator());
				}
				for (int j = 0; j < array.Length; j++)
				{
					int num = array[j];
					if (this.preferenceScope != num && DataSourceConfigurationManager.isWriteable(num))
					{
						JMenuItem jMenuItem = new JMenuItem(this.resource.getMsg("dsc." + array3[i], new object[]
						{
							array2[j]
						}));
						// The scope number travels as the command text and is read back with
						// Integer.parseInt.
						jMenuItem.setActionCommand(String.valueOf(num));
						jMenuItem.setName(array3[i]);
						jMenuItem.addActionListener(value);
						this.srcMenu.add(jMenuItem);
					}
				}
			}
			this.table.add(this.srcMenu);
			// These bindings are on the table's focused map (condition 0). Tab (9) and Shift+Tab
			// (9 with modifier 1) move focus out of the table in place of cell navigation, and
			// Enter (10) clicks the root pane's default button.
			InputMap inputMap = this.table.getInputMap(0);
			KeyStroke keyStroke = KeyStroke.getKeyStroke(9, 0);
			inputMap.put(keyStroke, "tab");
			this.table.getActionMap().put("tab", new DataSourceEditor.FocusNextAction(this));
			KeyStroke keyStroke2 = KeyStroke.getKeyStroke(9, 1);
			inputMap.put(keyStroke2, "tab_shift");
			this.table.getActionMap().put("tab_shift", new DataSourceEditor.FocusPreviousAction(this));
			KeyStroke keyStroke3 = KeyStroke.getKeyStroke(10, 0);
			inputMap.put(keyStroke3, "enter");
			this.table.getActionMap().put("enter", new DataSourceEditor.DefaultButtonAction(this));
			// Delete (127) is bound on the panel under condition 1 (ancestor of the focused
			// component), so it works while focus is anywhere inside this editor; the list view
			// gets no delete binding.
			if (this.preferenceScope != 3)
			{
				InputMap inputMap2 = base.getInputMap(1);
				KeyStroke keyStroke4 = KeyStroke.getKeyStroke(127, 0);
				inputMap2.put(keyStroke4, "remove");
				base.getActionMap().put("remove", new DataSourceEditor.RemoveAction(this));
			}
			JPanel jPanel;
			if (this.preferenceScope != 3)
			{
				this.addButton = new JButton(this.resource.getMsg("add", new object[0]));
				// In read-only scopes this button reads 'show'; EditSelectedConfiguration also
				// passes listCommandAndEdit on to the editor dialog.
				this.editButton = new JButton(this.listCommandAndEdit ? this.resource.getMsg("edit", new object[0]) : this.resource.getMsg("show", new object[0]));
				this.removeButton = new JButton(this.resource.getMsg("remove", new object[0]));
				this.duplicateButton = new JButton(this.resource.getMsg("duplicate", new object[0]));
				this.importButton = new JButton(this.resource.getMsg("import", new object[0]));
				this.exportButton = new JButton(this.resource.getMsg("export", new object[0]));
				this.addButton.setEnabled(this.listCommandAndEdit);
				this.editButton.setEnabled(false);
				this.removeButton.setEnabled(false);
				this.duplicateButton.setEnabled(false);
				this.importButton.setEnabled(this.listCommandAndEdit);
				this.exportButton.setEnabled(false);
				this.addButton.addActionListener(this.internalListener);
				this.editButton.addActionListener(this.internalListener);
				this.removeButton.addActionListener(this.internalListener);
				this.duplicateButton.addActionListener(this.internalListener);
				this.importButton.addActionListener(this.internalListener);
				this.exportButton.addActionListener(this.internalListener);
				this.addButton.setName("dseditor.button.add");
				this.editButton.setName("dseditor.button.edit");
				this.removeButton.setName("dseditor.button.remove");
				this.duplicateButton.setName("dseditor.button.duplicate");
				this.importButton.setName("dseditor.button.import");
				this.exportButton.setName("dseditor.button.export");
				jPanel = new JPanel(new GridLayout(6, 1, 3, 10));
				jPanel.setBorder(BorderFactory.createEmptyBorder(0, 0, 0, 0));
				jPanel.add(this.addButton);
				jPanel.add(this.editButton);
				jPanel.add(this.removeButton);
				jPanel.add(this.duplicateButton);
				jPanel.add(this.importButton);
				jPanel.add(this.exportButton);
				// Mode 2 allows several separate row ranges, which remove, export and copy/move
				// all work on.
				this.table.setSelectionMode(2);
			}
			else
			{
				// List view: one button that opens the manager dialog on the current selection,
				// with single-row selection (mode 0).
				this.editListButton = new JButton(this.resource.getMsg("editlist", new object[0]));
				this.editListButton.addActionListener(this.internalListener);
				this.editListButton.setName("dseditor.button.editlist");
				jPanel = new JPanel(new GridLayout(1, 1, 3, 10));
				jPanel.add(this.editListButton);
				this.table.setSelectionMode(0);
			}
			// The buttons sit at the north of the east column, with an empty filler panel in its
			// centre, so they keep their preferred height instead of stretching down the panel.
			JPanel jPanel2 = new JPanel(new BorderLayout(0, 0));
			jPanel2.add(jPanel, "North");
			jPanel2.add(new JPanel(), "Center");
			JScrollPane jScrollPane = new JScrollPane(this.table);
			// Gives the empty area below the last row the same colour as the table.
			jScrollPane.getViewport().setBackground(this.table.getBackground());
			this.add(jScrollPane, "Center");
			this.add(jPanel2, "East");
			// internalListener also listens on the viewport, so a click in the empty space below
			// the rows clears the selection (see ControlEventHandler.mousePressed).
			this.table.addMouseListener(this.internalListener);
			this.table.getSelectionModel().addListSelectionListener(this.internalListener);
			jScrollPane.getViewport().addMouseListener(this.internalListener);
		}

		private void addConfiguration()
		{
			// Only a single-scope view has an add button, so a call with scope 3 is rejected with
			// an exception.
			if (this.preferenceScope == 3)
			{
				throw new IllegalArgumentException("[DataSourceEditor - addConfiguration()] Invalid value for member 'preferenceScope'");
			}
			// The driver dialog returns the created configuration, or null if none was made; only
			// a non-null result gets selected.
			DataSourceConfiguration dataSourceConfiguration = DriverListDialog.ShowDialog(getRootWindow(), this.preferenceScope);
			if (dataSourceConfiguration != null)
			{
				selectConfiguration(dataSourceConfiguration);
			}
		}

		private void removeConfigurations()
		{
			// With nothing selected the method returns before any dialog, so Delete on an empty
			// table does nothing.
			int[] selectedRows = this.table.getSelectedRows();
			int num = selectedRows.Length;
			if (num == 0)
			{
				return;
			}
			DataSourceConfiguration[] array = new DataSourceConfiguration[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = this.model.GetConfiguration(selectedRows[i]);
			}
			// Option type 0 shows Yes/No; only Yes (0) removes, and every chosen configuration
			// goes to the manager in one call for this editor's scope.
			int num2 = JOptionPane.showConfirmDialog(this, this.resource.getMsg("dsm.remove.text", new object[0]), this.resource.getMsg("dsm.remove", new object[0]), 0);
			if (num2 == 0)
			{
				DataSourceConfigurationManager.removeDatasourceConfigurations(array, this.preferenceScope);
			}
		}

		private void duplicateConfiguration()
		{
			int selectedRow = this.table.getSelectedRow();
			if (selectedRow != -1)
			{
				DataSourceConfiguration dsConfiguration = this.model.GetConfiguration(selectedRow);
				// The new name is the localized 'copy of' text, a space and the source name,
				// passed through getUniqueName for this scope; its result becomes the new
				// configuration's name.
				string uniqueName = DataSourceConfigurationManager.getUniqueName(this.resource.getMsg("dsc.copyof", new object[0]) + " " + dsConfiguration.getConfigurationName(), this.preferenceScope);
				DataSourceConfiguration dataSourceConfiguration = DataSourceConfigurationManager.createDataSourceConfiguration(uniqueName, this.preferenceScope);
				// The new configuration takes all of the source's properties and is then saved
				// into the same scope.
				dataSourceConfiguration.addProperties(dsConfiguration.getProperties());
				dataSourceConfiguration.save(this.preferenceScope);
				// The saved configuration is looked up again with IndexOf, which needs the model
				// to list it already; it is then selected and scrolled to through the
				// model-to-view mapping in scrollRowToVisible.
				int num = this.model.IndexOf(dataSourceConfiguration);
				this.table.setRowSelectionInterval(num, num);
				scrollRowToVisible(num);
			}
		}

		private void export()
		{
			int[] selectedRows = this.table.getSelectedRows();
			int num = selectedRows.Length;
			DataSourceConfiguration[] array = new DataSourceConfiguration[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = this.model.GetConfiguration(selectedRows[i]);
			}
			JFileChooser jFileChooser = new JFileChooser();
			jFileChooser.setFileFilter(new DataSourceEditor.XmlExportFileFilter(this));
			jFileChooser.setMultiSelectionEnabled(false);
			// A single selection proposes its own name as the file name, several propose
			// 'MultipleDataSources'; the chooser starts in the last used folder.
			string text = (num == 1) ? array[0].getConfigurationName() : "MultipleDataSources";
			jFileChooser.setSelectedFile(new File(lastFileChooserDirectory, text));
			// Loops while the user approves a file (result 0). Each pass either exports and
			// breaks, returns on cancel, or shows the chooser again after a No to overwriting.
			while (0 == jFileChooser.showSaveDialog(getRootWindow()))
			{
				File selectedFile = jFileChooser.getSelectedFile();
				lastFileChooserDirectory = selectedFile.getParentFile().getAbsolutePath();
				string text2 = selectedFile.getAbsolutePath();
				// '.xml' is appended unless the path already ends in it, ignoring case; for
				// example 'out/ds' becomes 'out/ds.xml', while 'out/DS.XML' is kept as it is.
				File file = new File(text2.ToLower().EndsWith(".xml", System.StringComparison.Ordinal) ? text2 : (text2 + ".xml"));
				if (file.exists())
				{
					// Yes/No/Cancel: No (1) reopens the chooser for another name, Cancel (2) or
					// closing the dialog (-1) ends without writing, and Yes (0) falls through and
					// writes over the file.
					int num2 = JOptionPane.showConfirmDialog(this, this.resource.getMsg("emi.file_exists_overwrite", new object[0]), this.resource.getMsg("export", new object[0]), 1);//YESNOCANCEL_OPTION
					switch (num2)
					{
					case 1:
						continue;
					case -1:
					case 2:
						return;
					}
				}
				// A ReportException is rethrown as WrappedRuntimeException and is not shown here;
				// importConfiguration, by contrast, reports its errors through resource.showError.
				try
				{
					DataSourceConfigurationManager.exportDataSourceConfigurations(array, file);
				}
				catch (ReportException ex)
				{
					throw new WrappedRuntimeException(ex);
				}
				break;
			}
		}

		private void importConfiguration()
		{
			// Any failure while choosing, reading or saving is caught as a whole and shown by
			// resource.showError; configurations saved before the failure stay saved.
			try
			{
				JFileChooser jFileChooser = new JFileChooser();
				jFileChooser.setFileFilter(new DataSourceEditor.XmlImportFileFilter(this));
				jFileChooser.setMultiSelectionEnabled(false);
				jFileChooser.setCurrentDirectory(new File(lastFileChooserDirectory));
				if (0 == jFileChooser.showOpenDialog(getRootWindow()))
				{
					File selectedFile = jFileChooser.getSelectedFile();
					lastFileChooserDirectory = selectedFile.getParentFile().getAbsolutePath();
					// Snapshot of the rows before import, used at the end to find and select the
					// rows that are new.
					DataSourceConfiguration[] dsConfigurations = this.model.GetConfigurationArray();
					DataSourceConfigurationXMLFileStore dataSourceConfigurationXMLFileStore = new DataSourceConfigurationXMLFileStore();
					DataSourceConfiguration[] array = dataSourceConfigurationXMLFileStore.readDataSourceConfigurationFromXML(new FileInputStream(selectedFile), this.preferenceScope);
					// Codes from ConfigExistsDialog: 0 skips an existing name, 1 saves over it, 2
					// saves a copy under a unique name. The decision resets to 1 before each entry
					// unless the user chose to remember it, and a name that does not exist yet
					// always takes the save path.
					int decision = 1;
					bool rememberDecision = false;
					for (int j = 0; j < array.Length; j++)
					{
						DataSourceConfiguration dataSourceConfiguration = array[j];
						string configurationName = dataSourceConfiguration.getConfigurationName();
						bool exists = DataSourceConfigurationManager.exists(configurationName, this.preferenceScope);
						if (!rememberDecision)
						{
							decision = 1;
						}
						if (exists && !rememberDecision)
						{
							// Shortening applies only to the dialog text: a name longer than 20
							// characters shows as its first 17 plus '...'. A 25-character name
							// therefore shows as 20 characters, and the full name is still used
							// for saving.
							if (configurationName.Length > 20)
							{
								configurationName = configurationName.Substring(0, 17) + "...";
							}
							// The third argument is true when the file holds more than one
							// configuration.
							ConfigExistsDialog dialog = new ConfigExistsDialog(this, configurationName, array.Length > 1);
							decision = dialog.GetResult();
							rememberDecision = dialog.GetRememberDecision();
						}
						if (decision == 0 && exists)
						{
							continue;
						}
						if (decision == 1 || !exists)
						{
							dataSourceConfiguration.save(this.preferenceScope);
							// Change listeners are told of an addition only when the name was new;
							// saving over an existing entry sends no added event from here.
							if (!exists)
							{
								DataSourceConfigurationChangeListener[] dataSourceConfigurationListeners = DataSourceConfigurationManager.getDataSourceConfigurationListeners();
								for (int k = 0; k < dataSourceConfigurationListeners.Length; k++)
								{
									DataSourceConfigurationChangeListener dataSourceConfigurationChangeListener = dataSourceConfigurationListeners[k];
									dataSourceConfigurationChangeListener.addedDataSourceConfiguration(dataSourceConfiguration);
								}
							}
						}
						else if (decision == 2 && exists)
						{
							// Copy path: a new configuration under the name from getUniqueName
							// takes the imported properties, is saved and is announced to every
							// change listener as added.
							DataSourceConfiguration dataSourceConfiguration2 = new DataSourceConfiguration(DataSourceConfigurationManager.getUniqueName(dataSourceConfiguration.getConfigurationName(), this.preferenceScope));
							dataSourceConfiguration2.addProperties(dataSourceConfiguration.getProperties());
							DataSourceConfiguration dataSourceConfiguration3 = dataSourceConfiguration2;
							dataSourceConfiguration3.save(this.preferenceScope);
							DataSourceConfigurationChangeListener[] dataSourceConfigurationListeners2 = DataSourceConfigurationManager.getDataSourceConfigurationListeners();
							for (int m = 0; m < dataSourceConfigurationListeners2.Length; m++)
							{
								DataSourceConfigurationChangeListener dataSourceConfigurationChangeListener2 = dataSourceConfigurationListeners2[m];
								dataSourceConfigurationChangeListener2.addedDataSourceConfiguration(dataSourceConfiguration3);
							}
						}
					}
					// Every model row not found in the snapshot by Equals is added to the current
					// selection and scrolled to, so the newly listed configurations end up
					// highlighted.
					DataSourceConfiguration[] dsConfigurations2 = this.model.GetConfigurationArray();
					for (int num7 = 0; num7 < dsConfigurations2.Length; num7++)
					{
						DataSourceConfiguration config = dsConfigurations2[num7];
						bool existedBefore = false;
						for (int n = 0; n < dsConfigurations.Length; n++)
						{
							if (config.Equals(dsConfigurations[n]))
							{
								existedBefore = true;
								break;
							}
						}
						if (!existedBefore)
						{
							int num8 = this.model.IndexOf(config);
							this.table.addRowSelectionInterval(num8, num8);
							scrollRowToVisible(num8);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				this.resource.showError(this, ex);
			}
		}

		/// <summary>
		/// Nearest Window ancestor, used as the parent of the dialogs and file choosers; it is null
		/// while the panel is not inside a window.
		/// </summary>
		private Window getRootWindow()
		{
			return (Window)SwingUtilities.getAncestorOfClass(ClassLiteral<Window>.Value, this);
		}

		/// <summary>
		/// Focus requests are passed to the table, so keyboard input lands on the rows.
		/// </summary>
		public override bool requestFocusInWindow()
		{
			return this.table.requestFocusInWindow();
		}

		/// <summary>
		/// null is stored as the empty string.
		/// </summary>
		public virtual void setActionCommand(string newcommand)
		{
			this.actionCommand = newcommand ?? "";
		}

		public virtual string getActionCommand()
		{
			return this.actionCommand;
		}

		public virtual void removeActionListener(ActionListener l)
		{
			this.actionListeners.remove(l);
		}

		public virtual void addListSelectionListener(ListSelectionListener l)
		{
			this.listSelectionListeners.add(l);
		}

		public virtual void removeListSelectionListener(ListSelectionListener l)
		{
			this.listSelectionListeners.remove(l);
		}

		/// <summary>
		/// Opens the editor dialog for the first selected row and does nothing when no row is
		/// selected; scope 3 is rejected only after a row is found. A non-null dialog result is
		/// selected afterwards.
		/// </summary>
		internal virtual void EditSelectedConfiguration()
		{
			int selectedRow = this.table.getSelectedRow();
			if (selectedRow != -1)
			{
				DataSourceConfiguration dsConfiguration = this.model.GetConfiguration(selectedRow);
				if (this.preferenceScope == 3)
				{
					throw new IllegalArgumentException("[DataSourceEditor - editConfiguration()] Invalid value for member 'preferenceScope'");
				}
				DataSourceConfiguration dataSourceConfiguration = ConfigurationEditorDialog.ShowDialog(getRootWindow(), dsConfiguration, this.preferenceScope, this.listCommandAndEdit);
				if (dataSourceConfiguration != null)
				{
					selectConfiguration(dataSourceConfiguration);
				}
			}
		}

		private DialogUtils resource;

		/// <summary>
		/// Created only in the list view; the six other buttons exist only in single-scope views,
		/// so the ones a view does not use stay unset.
		/// </summary>
		private JButton editListButton;

		private JButton addButton;

		private JButton editButton;

		private JButton removeButton;

		private JButton importButton;

		private JButton exportButton;

		private JButton duplicateButton;

		private JSortedTable table;

		private DataSourceConfigurationTableModel model;

		private DataSourceEditor.ControlEventHandler internalListener;

		/// <summary>
		/// Outside listeners; each fire copies them with toArray before the deferred delivery.
		/// </summary>
		private Vector actionListeners;

		private Vector listSelectionListeners;

		private string actionCommand;

		private int preferenceScope;

		private bool listCommandAndEdit;

		private KeyboardFocusManager focusManager;

		private static string lastFileChooserDirectory;

		/// <summary>
		/// Holds excludeParameterizedUrls and is only handed to the table model.
		/// </summary>
		private bool renamed;

		/// <summary>
		/// Copy/move popup, shown only by PopupMouseAdapter, which exists only in single-scope
		/// views.
		/// </summary>
		private JPopupMenu srcMenu;

		/// <summary>
		/// Copies or moves every selected configuration into the scope chosen from the popup,
		/// asking what to do when the name already exists there.
		/// </summary>
		[System.Serializable]
		private class CopyMoveAction : AbstractAction
		{
			internal CopyMoveAction(DataSourceEditor owner, string[] targetNames)
			{
				this.owner = owner;
				this.targetNames = targetNames;
			}

			/// <summary>
			/// The target scope is parsed from the item's command and checked for writeability
			/// again at click time; a read-only target does nothing.
			/// </summary>
			public override void actionPerformed(ActionEvent e)
			{
				if (e.getSource() is JMenuItem)
				{
					JMenuItem jMenuItem = (JMenuItem)e.getSource();
					string name = jMenuItem.getName();
					string actionCommand = jMenuItem.getActionCommand();
					int num = Integer.parseInt(actionCommand);
					if (!DataSourceConfigurationManager.isWriteable(num))
					{
						return;
					}
					// Selected rows are turned into configurations before any save or remove, so
					// the list being processed is fixed before the model changes.
					int[] selectedRows = this.owner.table.getSelectedRows();
					ArrayList arrayList = new ArrayList();
					int[] array = selectedRows;
					int num2 = array.Length;
					for (int i = 0; i < num2; i++)
					{
						int num3 = array[i];
						arrayList.add(this.owner.model.GetConfiguration(num3));
					}
					// Same codes and remember logic as importConfiguration: 0 skips, 1 saves into
					// the target under the same name, 2 saves a copy under a unique name; the
					// default before each entry is 1 unless the decision was remembered.
					int num4 = 1;
					bool rememberDecision = false;
					Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						DataSourceConfiguration dataSourceConfiguration = (DataSourceConfiguration)iterator.next();
						string configurationName = dataSourceConfiguration.getConfigurationName();
						bool exists = DataSourceConfigurationManager.exists(configurationName, num);
						if (!rememberDecision)
						{
							num4 = 1;
						}
						if (exists && !rememberDecision)
						{
							string displayName = configurationName;
							if (displayName.Length > 20)
							{
								displayName = displayName.Substring(0, 17) + "...";
							}
							ConfigExistsDialog dialog = new ConfigExistsDialog(this.owner, displayName, arrayList.size() > 1);
							num4 = dialog.GetResult();
							rememberDecision = dialog.GetRememberDecision();
						}
						if (num4 == 0 && exists)
						{
							continue;
						}
						if (num4 == 1 || !exists)
						{
							// Writes this configuration into the target scope; the source entry
							// stays until the move step below.
							dataSourceConfiguration.save(num);
							if (!exists)
							{
								DataSourceConfigurationChangeListener[] dataSourceConfigurationListeners2 = DataSourceConfigurationManager.getDataSourceConfigurationListeners();
								for (int j = 0; j < dataSourceConfigurationListeners2.Length; j++)
								{
									DataSourceConfigurationChangeListener dataSourceConfigurationChangeListener2 = dataSourceConfigurationListeners2[j];
									dataSourceConfigurationChangeListener2.addedDataSourceConfiguration(dataSourceConfiguration);
								}
							}
						}
						else
						{
							if (num4 == 2 && exists)
							{
								DataSourceConfiguration dataSourceConfiguration2 = new DataSourceConfiguration(DataSourceConfigurationManager.getUniqueName(dataSourceConfiguration.getConfigurationName(), num));
								dataSourceConfiguration2.addProperties(dataSourceConfiguration.getProperties());
								DataSourceConfiguration dataSourceConfiguration3 = dataSourceConfiguration2;
								dataSourceConfiguration3.save(num);
								DataSourceConfigurationChangeListener[] dataSourceConfigurationListeners = DataSourceConfigurationManager.getDataSourceConfigurationListeners();
								for (int k = 0; k < dataSourceConfigurationListeners.Length; k++)
								{
									DataSourceConfigurationChangeListener dataSourceConfigurationChangeListener = dataSourceConfigurationListeners[k];
									dataSourceConfigurationChangeListener.addedDataSourceConfiguration(dataSourceConfiguration3);
								}
							}
						}
						// For a move (an item named targetNames[1]) the source is removed from
						// this editor's scope by name after the save; a skipped entry reaches
						// continue above and is not removed.
						if (this.targetNames[1].Equals(name))
						{
							DataSourceConfigurationManager.removeDatasourceConfiguration(configurationName, this.owner.preferenceScope);
						}
					}
				}
			}

			protected CopyMoveAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal string[] targetNames;

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Shows the copy/move popup at the mouse position when the popup trigger occurs, checked
		/// on both press and release because platforms differ in which one triggers; with no
		/// selected row nothing appears.
		/// </summary>
		private class PopupMouseAdapter : MouseAdapter
		{
			internal PopupMouseAdapter(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override void mouseReleased(MouseEvent e)
			{
				if (e.isPopupTrigger())
				{
					if (this.owner.table.getSelectedRowCount() > 0)
					{
						this.owner.srcMenu.show((Component)e.getSource(), e.getX(), e.getY());
					}
				}
				else
				{
					base.mouseReleased(e);
				}
			}

			public override void mousePressed(MouseEvent e)
			{
				if (e.isPopupTrigger())
				{
					if (this.owner.table.getSelectedRowCount() > 0)
					{
						this.owner.srcMenu.show((Component)e.getSource(), e.getX(), e.getY());
					}
				}
				else
				{
					base.mousePressed(e);
				}
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Shift+Tab action: moves keyboard focus to the component before the table in the focus
		/// cycle.
		/// </summary>
		[System.Serializable]
		private class FocusPreviousAction : AbstractAction
		{
			internal FocusPreviousAction(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				this.owner.focusManager.focusPreviousComponent(this.owner.table);
			}

			protected FocusPreviousAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Export chooser filter: folders stay visible for navigation, and a file passes when its
		/// name ends in 'xml' exactly as written, in lowercase.
		/// </summary>
		private class XmlExportFileFilter : javax.swing.filechooser.FileFilter
		{
			internal XmlExportFileFilter(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override bool accept(File f)
			{
				if (f.isDirectory())
				{
					return true;
				}
				if (f.getName().EndsWith("xml", System.StringComparison.Ordinal))
				{
					return true;
				}
				return false;
			}

			public override string getDescription()
			{
				return "XML File";
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Runnable queued by fireActionPerformed; it calls each listener in the snapshot in order,
		/// all with the same event.
		/// </summary>
		private class ActionEventDispatcher : Object, Runnable
		{
			internal ActionEventDispatcher(DataSourceEditor owner, object[] listeners, ActionEvent actionEvent)
			{
				this.owner = owner;
				this.listeners = listeners;
				this.actionEvent = actionEvent;
			}

			public virtual void run()
			{
				for (int i = 0; i < this.listeners.Length; i++)
				{
					((ActionListener)this.listeners[i]).actionPerformed(this.actionEvent);
				}
			}

			internal object[] listeners;

			internal ActionEvent actionEvent;

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Runnable queued by fireListSelectionEvent; it calls valueChanged on each listener in the
		/// snapshot in order, all with the same event.
		/// </summary>
		private class SelectionEventDispatcher : Object, Runnable
		{
			internal SelectionEventDispatcher(DataSourceEditor owner, object[] listeners, ListSelectionEvent selectionEvent)
			{
				this.owner = owner;
				this.listeners = listeners;
				this.selectionEvent = selectionEvent;
			}

			public virtual void run()
			{
				for (int i = 0; i < this.listeners.Length; i++)
				{
					((ListSelectionListener)this.listeners[i]).valueChanged(this.selectionEvent);
				}
			}

			internal object[] listeners;

			internal ListSelectionEvent selectionEvent;

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Tab action: moves keyboard focus to the component after the table in the focus cycle.
		/// </summary>
		[System.Serializable]
		private class FocusNextAction : AbstractAction
		{
			internal FocusNextAction(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				this.owner.focusManager.focusNextComponent(this.owner.table);
			}

			protected FocusNextAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Import chooser filter: folders, plus files whose name ends in 'xml' once lower-cased, so
		/// both 'a.xml' and 'A.XML' show.
		/// </summary>
		private class XmlImportFileFilter : javax.swing.filechooser.FileFilter
		{
			internal XmlImportFileFilter(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override bool accept(File f)
			{
				if (f.isDirectory())
				{
					return true;
				}
				if (f.getName().ToLower().EndsWith("xml", System.StringComparison.Ordinal))
				{
					return true;
				}
				return false;
			}

			public override string getDescription()
			{
				return "XML File";
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Delete-key action; it goes through removeConfigurations, so it asks for confirmation
		/// just as the remove button does.
		/// </summary>
		[System.Serializable]
		private class RemoveAction : AbstractAction
		{
			internal RemoveAction(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				this.owner.removeConfigurations();
			}

			protected RemoveAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Keyboard search over the first column of the sorted table.
		/// </summary>
		private class TableKeyListener : KeyAdapter
		{
			internal TableKeyListener(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Selects the next row whose first column starts with the typed character, ignoring
			/// case. Example with rows Alpha, Apple, Beta: with Alpha selected, 'a' moves to Apple;
			/// with Apple selected, the following row Beta does not match, so the search restarts
			/// at the top and Alpha is chosen, and repeated presses cycle through the matches.
			/// </summary>
			public override void keyPressed(KeyEvent e)
			{
				// Backspace (key code 8), when there are rows, selects and shows the first row;
				// the character search below still runs afterwards.
				if (e.getKeyCode() == 8 && this.owner.model.getRowCount() > 0)
				{
					this.owner.table.getSelectionModel().setSelectionInterval(0, 0);
					this.owner.table.scrollRectToVisible(this.owner.table.getCellRect(0, 0, true));
				}
				int num = e.getKeyChar();
				int num2 = 0;
				if (this.owner.table.getSelectedRowCount() == 1)
				{
					int selectedRow = this.owner.table.getSelectedRow();
					string text = Object.instancehelper_toString(this.owner.model.getValueAt(selectedRow, 0));
					if (text.ToLower().StartsWith(((char)num).ToString().ToLower(), System.StringComparison.Ordinal))
					{
						num2 = this.owner.table.getViewRow(selectedRow) + 1;
						// Past the last row there is no next row to match, so the search restarts
						// at the top.
						string text2 = (num2 < this.owner.model.getRowCount()) ? Object.instancehelper_toString(this.owner.model.getValueAt(this.owner.table.getModelRow(num2), 0)) : "";
						if (!text2.ToLower().StartsWith(((char)num).ToString().ToLower(), System.StringComparison.Ordinal))
						{
							num2 = 0;
							while (num2 < this.owner.model.getRowCount())
							{
								string text3 = Object.instancehelper_toString(this.owner.model.getValueAt(this.owner.table.getModelRow(num2), 0));
								if (text3.ToLower().StartsWith(((char)num).ToString().ToLower(), System.StringComparison.Ordinal))
								{
									break;
								}
								num2++;
							}
						}
					}
				}
				// num2 is a view row here: values are read through getModelRow, while selection
				// and scrolling use the view index directly. If nothing from num2 onward matches,
				// the selection stays as it was.
				while (num2 < this.owner.model.getRowCount())
				{
					string text4 = Object.instancehelper_toString(this.owner.model.getValueAt(this.owner.table.getModelRow(num2), 0));
					if (text4.ToLower().StartsWith(((char)num).ToString().ToLower(), System.StringComparison.Ordinal))
					{
						this.owner.table.getSelectionModel().setSelectionInterval(num2, num2);
						this.owner.table.scrollRectToVisible(this.owner.table.getCellRect(num2, 0, true));
						break;
					}
					num2++;
				}
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// One handler for all buttons, for table and viewport mouse events, and for table
		/// selection changes.
		/// </summary>
		private class ControlEventHandler : MouseAdapter, ActionListener, EventListener, ListSelectionListener
		{
			internal ControlEventHandler(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A press on the table outside any row (rowAtPoint -1), or on the viewport below the
			/// rows, clears the selection; a press on a row is left to the table.
			/// </summary>
			public override void mousePressed(MouseEvent evt)
			{
				object source = evt.getSource();
				if (source == this.owner.table)
				{
					int num = this.owner.table.rowAtPoint(evt.getPoint());
					if (num == -1)
					{
						this.owner.table.getSelectionModel().clearSelection();
					}
				}
				else
				{
					this.owner.table.getSelectionModel().clearSelection();
				}
			}

			/// <summary>
			/// A double-click with the first button on a row fires ACTION_PERFORMED (1001) to
			/// outside listeners with the current action command; double-clicks elsewhere do
			/// nothing.
			/// </summary>
			public override void mouseClicked(MouseEvent evt)
			{
				if (evt.getButton() == 1 && evt.getClickCount() > 1)
				{
					int num = this.owner.table.rowAtPoint(evt.getPoint());
					if (num != -1)
					{
						this.owner.fireActionPerformed(new ActionEvent(this.owner, 1001, this.owner.getActionCommand()));
					}
				}
			}

			/// <summary>
			/// A release runs the same logic as a press.
			/// </summary>
			public override void mouseReleased(MouseEvent evt)
			{
				this.mousePressed(evt);
			}

			/// <summary>
			/// Dispatches by the source button. Remove, duplicate, import and export show the wait
			/// cursor while they run, and the cursor saved at the start is put back afterwards.
			/// </summary>
			public virtual void actionPerformed(ActionEvent evt)
			{
				object source = evt.getSource();
				Cursor cursor = this.owner.getCursor();
				if (source == this.owner.addButton)
				{
					this.owner.addConfiguration();
				}
				else if (source == this.owner.editButton)
				{
					this.owner.EditSelectedConfiguration();
				}
				else if (source == this.owner.removeButton)
				{
					this.owner.setCursor(Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR));
					this.owner.removeConfigurations();
				}
				else if (source == this.owner.duplicateButton)
				{
					this.owner.setCursor(Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR));
					this.owner.duplicateConfiguration();
				}
				else if (source == this.owner.editListButton)
				{
					DataSourceConfiguration selectedConfiguration = this.owner.getSelectedConfiguration();
					Window window = this.owner.getRootWindow();
					// The manager dialog gets the root window as its owner, cast to Dialog, or to
					// Frame for any other window.
					if (window is Dialog)
					{
						DataSourceManagerDialog.execute((Dialog)this.owner.getRootWindow(), selectedConfiguration);
					}
					else
					{
						DataSourceManagerDialog.execute((Frame)this.owner.getRootWindow(), selectedConfiguration);
					}
				}
				else if (source == this.owner.importButton)
				{
					this.owner.setCursor(Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR));
					this.owner.importConfiguration();
				}
				else if (source == this.owner.exportButton)
				{
					this.owner.setCursor(Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR));
					this.owner.export();
				}
				this.owner.setCursor(cursor);
			}

			/// <summary>
			/// In single-scope views the buttons follow the selection count: one row enables edit
			/// and export, plus duplicate and remove when editable; several rows allow only remove
			/// (when editable) and export; no row disables all four. In either view each change is
			/// then passed on as a new event from this editor with the same index range and
			/// adjusting flag.
			/// </summary>
			public virtual void valueChanged(ListSelectionEvent evt)
			{
				if (this.owner.preferenceScope != 3)
				{
					int num = this.owner.table.getSelectedRows().Length;
					if (num == 1)
					{
						this.owner.editButton.setEnabled(true);
						this.owner.duplicateButton.setEnabled(this.owner.listCommandAndEdit);
						this.owner.removeButton.setEnabled(this.owner.listCommandAndEdit);
						this.owner.exportButton.setEnabled(true);
					}
					else if (num > 1)
					{
						this.owner.removeButton.setEnabled(this.owner.listCommandAndEdit);
						this.owner.exportButton.setEnabled(true);
						this.owner.editButton.setEnabled(false);
						this.owner.duplicateButton.setEnabled(false);
					}
					else
					{
						this.owner.removeButton.setEnabled(false);
						this.owner.exportButton.setEnabled(false);
						this.owner.editButton.setEnabled(false);
						this.owner.duplicateButton.setEnabled(false);
					}
				}
				this.owner.fireListSelectionEvent(new ListSelectionEvent(this.owner, evt.getFirstIndex(), evt.getLastIndex(), evt.getValueIsAdjusting()));
			}

			internal DataSourceEditor owner;
		}

		/// <summary>
		/// Enter action: clicks the root pane's default button, so pressing Enter in the table
		/// confirms the surrounding dialog.
		/// </summary>
		[System.Serializable]
		private class DefaultButtonAction : AbstractAction
		{
			internal DefaultButtonAction(DataSourceEditor owner)
			{
				this.owner = owner;
			}

			public override void actionPerformed(ActionEvent e)
			{
				this.owner.getRootPane().getDefaultButton().doClick();
			}

			protected DefaultButtonAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			internal DataSourceEditor owner;
		}
	}
}
