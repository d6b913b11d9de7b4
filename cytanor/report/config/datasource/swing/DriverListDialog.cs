/*
 * A modal dialog lists the drivers that DriverFinder loads in a sorted, read-only table, and turns
 * the user's choice into a DataSourceConfiguration. ShowDialog builds the dialog on a Dialog or
 * Frame owner, shows it, and returns the configuration field. Choosing a row with OK or a left
 * double-click goes through EditSelectedDriver to AcceptDriver. AcceptDriver disposes this dialog
 * and stores the result of a follow-up editor dialog. The search button scans the classpath behind
 * a progress dialog, then refills both the table and driverMap.
 */
using System;
using cytanor.lib.swing;
using cytanor.report.config.datasource.widget;
using cytanor.report.util;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.table;

namespace cytanor.report.config.datasource.swing
{
	[Serializable]
	public class DriverListDialog : JDialog, ActionListener, EventListener
	{
		/// <summary>
		/// The owner must be a Dialog or a Frame, because any other Window fails the Frame cast.
		/// The result stays null when the dialog closes through cancel or Escape, or when nothing
		/// was selected.
		/// </summary>
		internal static DataSourceConfiguration ShowDialog(Window w, int i)
		{
			DriverListDialog dialogUI;
			if (w is Dialog)
			{
				dialogUI = new DriverListDialog((Dialog)w, i);
			}
			else
			{
				dialogUI = new DriverListDialog((Frame)w, i);
			}
			dialogUI.setVisible(true);
			return dialogUI.configuration;
		}

		public DriverListDialog(Dialog d, int i) : base(d, true)
		{
			messages = DialogUtils.getInstance(Locale.getDefault());
			// Starts with 0 rows and 4 columns; the column titles are set later in
			// InitializeComponents.
			tableModel = new SortedDriverTableModel(this, 0, 4);
			driverMap = new HashMap();
			table = new JSortedTable(tableModel);
			okButton = new JButton(messages.getMsg("ok", new object[0]));
			cancelButton = new JButton(messages.getMsg("cancel", new object[0]));
			helpButton = new JButton(messages.getMsg("help", new object[0]));
			searchButton = new JButton(messages.getMsg("dl.searchInClasspath", new object[0]));
			Initialize(i);
		}

		public DriverListDialog(Frame f, int i) : base(f, true)
		{
			messages = DialogUtils.getInstance(Locale.getDefault());
			tableModel = new SortedDriverTableModel(this, 0, 4);
			driverMap = new HashMap();
			table = new JSortedTable(tableModel);
			okButton = new JButton(messages.getMsg("ok", new object[0]));
			cancelButton = new JButton(messages.getMsg("cancel", new object[0]));
			helpButton = new JButton(messages.getMsg("help", new object[0]));
			searchButton = new JButton(messages.getMsg("dl.searchInClasspath", new object[0]));
			Initialize(i);
		}

		/// <summary>
		/// The argument is the class name from column 1, while the stylesheet is looked up by the
		/// column 0 display name of the same selected row.
		/// </summary>
		internal virtual void AcceptDriver(string str)
		{
			this.dispose();
			string text = tableModel.getValueAt(table.getSelectedRow(), 0).ToString();
			DriverStyleSheet driverStylesheet = DriverStyleSheetFactory.getInstance(Locale.getDefault()).getDriverStylesheet(text);
			// The type test also fails when no stylesheet is found, so a null result falls back to
			// the generic editor, seeded only with the raw class name.
			if (driverStylesheet is DriverStyleSheet)
			{
				DataSourceConfiguration configuration = new DataSourceConfiguration("", 0);
				configuration.setDriverClassname(driverStylesheet.getDriverClassName());
				configuration.putStylesheetDefaultValues(driverStylesheet);
				// The follow-up dialog is owned by this dialog's owner rather than by the disposed
				// dialog. It receives the same mode that Initialize stored.
				this.configuration = CustomizedDataSourceDialog.ShowDialog(getOwner(), configuration, mode, driverStylesheet, true);
			}
			else
			{
				DataSourceConfiguration configuration2 = new DataSourceConfiguration("", 0);
				configuration2.setDriverClassname(str);
				this.configuration = ConfigurationEditorDialog.ShowDialog(getOwner(), configuration2, mode, true);
			}
		}

		private void Initialize(int i)
		{
			// The mode is kept only to be passed on to the editor dialogs that AcceptDriver opens.
			mode = i;
			setName("dldialog");
			InitializeComponents();
		}

		private void InitializeComponents()
		{
			DriverListActionListener en = new DriverListActionListener(this);
			cancelButton.addActionListener(en);
			helpButton.addActionListener(en);
			okButton.addActionListener(en);
			searchButton.addActionListener(en);
			cancelButton.setName("solrivik.lib.cancel");
			helpButton.setName("solrivik.lib.help");
			okButton.setName("solrivik.lib.ok");
			searchButton.setName("dldialog.search");
			driverMap.clear();
			ArrayList arrayList = new ArrayList();
			HashMap hashMap = new HashMap();
			// Fills the list with one object[] per table row and the map with driver data. The map
			// is copied into driverMap only after every row has been added.
			DriverFinder.getInstance(Locale.getDefault()).loadAllDrivers(arrayList, hashMap);
			Iterator iterator = ((List)arrayList).iterator();
			while (iterator.hasNext())
			{
				object[] array = (object[])iterator.next();
				// Goes through SortedDriverTableModel.addRow, so each row is placed in name order
				// and some duplicates are dropped, not appended.
				tableModel.addRow(array);
			}
			driverMap.putAll(hashMap);
			scrollPane = new JScrollPane(table);
			table.setDefaultRenderer(ClassLiteral<java.lang.Object>.Value, new SelectionAwareCellRenderer());
			table.addMouseListener(new DriverRowMouseAdapter(this));
			table.setName("dldialog.table");
			table.setShowVerticalLines(false);
			table.setShowHorizontalLines(false);
			table.setIntercellSpacing(new Dimension(0, 0));
			// Single selection means getSelectedRow is the one row acted on by OK and
			// double-click.
			table.setSelectionMode(ListSelectionModel.__Fields.SINGLE_SELECTION);
			table.setPreferredScrollableViewportSize(new Dimension(400, 260));
			tableModel.setColumnIdentifiers(new object[]
			{
				messages.getMsg("driver", new object[0]),
				messages.getMsg("dl.className", new object[0]),
				messages.getMsg("dl.driverCompany", new object[0]),
				messages.getMsg("dl.driverVersion", new object[0])
			});
			TableColumnModel columnModel = table.getColumnModel();
			columnModel.getColumn(0).setPreferredWidth(150);
			columnModel.getColumn(1).setPreferredWidth(130);
			columnModel.getColumn(2).setPreferredWidth(130);
			columnModel.getColumn(3).setPreferredWidth(50);
			setTitle(messages.getMsg("dl.title", new object[0]));
			Container contentPane = getContentPane();
			contentPane.setLayout(new GridBagLayout());
			Component northPanel = LaF.createNorthPanel(messages.getMsg("dl.subtitle", new object[0]), messages.getMsg("dl.description", new object[0]), messages.getIcon("defaultDriver.png"));
			contentPane.add(northPanel, new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, GridBagConstraints.NORTH, GridBagConstraints.HORIZONTAL, new Insets(0, 0, 0, 0), 0, 0));
			scrollPane.getViewport().setBackground(table.getBackground());
			scrollPane.setMinimumSize(new Dimension(300, 200));
			contentPane.add(scrollPane, new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, GridBagConstraints.CENTER, GridBagConstraints.BOTH, new Insets(10, 10, 10, 10), 0, 0));
			JPanel jpanel = new JPanel(new FlowLayout(FlowLayout.RIGHT, 10, 10));
			jpanel.setBorder(LaF.getBorder(1));
			jpanel.add(searchButton);
			jpanel.add(okButton);
			jpanel.add(cancelButton);
			jpanel.add(helpButton);
			contentPane.add(jpanel, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, GridBagConstraints.NORTH, GridBagConstraints.HORIZONTAL, new Insets(0, 0, 0, 0), 0, 0));
			// Escape anywhere in the window arrives at actionPerformed with the command "escape".
			jpanel.registerKeyboardAction(this, "escape", KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0), JComponent.WHEN_IN_FOCUSED_WINDOW);
			LaF.center(this);
		}

		internal virtual void ReloadDrivers()
		{
			// The classpath scan runs behind a progress dialog before the driver list is rebuilt.
			ProgressDialog.Show((Window)getParent(), ClassFinder.getClassFinderForDriverAndDatabaseClasses());
			driverMap.clear();
			// Emptying the rows first matters because addRow sorts and checks duplicates against
			// the rows already present.
			tableModel.setRowCount(0);
			ArrayList arrayList = new ArrayList();
			HashMap hashMap = new HashMap();
			DriverFinder.getInstance(Locale.getDefault()).loadAllDrivers(arrayList, hashMap);
			Iterator iterator = ((List)arrayList).iterator();
			while (iterator.hasNext())
			{
				object[] array = (object[])iterator.next();
				tableModel.addRow(array);
			}
			driverMap.putAll(hashMap);
		}

		internal virtual void EditSelectedDriver()
		{
			int selectedRow = table.getSelectedRow();
			// -1 means no row is selected, so OK and double-click do nothing in that case.
			if (selectedRow != -1)
			{
				string str = tableModel.getValueAt(table.getSelectedRow(), 1).ToString();
				AcceptDriver(str);
			}
		}

		public virtual void actionPerformed(ActionEvent e)
		{
			if (e.getActionCommand().Equals("escape"))
			{
				// doClick fires the cancel button's listener, so Escape closes the dialog exactly
				// like Cancel.
				cancelButton.doClick();
			}
		}

		/// <summary>
		/// These static accessors let the nested listener classes reach the private fields.
		/// </summary>
		internal static JButton GetOkButton(DriverListDialog l)
		{
			return l.okButton;
		}

		internal static JButton GetCancelButton(DriverListDialog l)
		{
			return l.cancelButton;
		}

		internal static JButton GetHelpButton(DriverListDialog l)
		{
			return l.helpButton;
		}

		internal static JButton GetSearchButton(DriverListDialog l)
		{
			return l.searchButton;
		}

		internal static HashMap GetDriverMap(DriverListDialog l)
		{
			return l.driverMap;
		}

		private DialogUtils messages;

		private DefaultTableModel tableModel;

		/// <summary>
		/// Stays null unless AcceptDriver runs; ShowDialog returns it.
		/// </summary>
		private DataSourceConfiguration configuration;

		private HashMap driverMap;

		private JTable table;

		private JScrollPane scrollPane;

		private JButton okButton;

		private JButton cancelButton;

		private JButton helpButton;

		private JButton searchButton;

		private int mode;

		internal class DriverRowMouseAdapter : MouseAdapter
		{
			internal DriverRowMouseAdapter(DriverListDialog dialog)
			{
				this.dialog = dialog;
			}

			public override void mouseClicked(MouseEvent e)
			{
				// Only a left-button click with a click count of 2 or more opens the selected
				// driver.
				if (e.getButton() == MouseEvent.BUTTON1 && e.getClickCount() > 1)
				{
					this.dialog.EditSelectedDriver();
				}
			}

			internal DriverListDialog dialog;
		}

		/// <summary>
		/// Keeps rows ordered case-insensitively by column 0 as they are added. It also shortens
		/// and deduplicates rows whose name equals their class name.
		/// </summary>
		[Serializable]
		internal class SortedDriverTableModel : DefaultTableModel
		{
			internal SortedDriverTableModel(DriverListDialog dialog, int i1, int i2) : base(i1, i2)
			{
				this.dialog = dialog;
			}

			public override void addRow(object[] rowData)
			{
				string text = rowData[0].ToString();
				string text2 = rowData[1].ToString();
				// num is 0 when the display name and the class name are the same string.
				int num = text.Equals(text2) ? 0 : 1;
				int rowCount = this.getRowCount();
				if (num == 0)
				{
					// Such a row is skipped when any existing row already has the same class name
					// in column 1. Rows with a separate display name are never checked for
					// duplicates.
					for (int num2 = 0; num2 < rowCount; num2++)
					{
						string text3 = this.getValueAt(num2, 1).ToString();
						if (text2.Equals(text3))
						{
							return;
						}
					}
					// The display name becomes the text after the last dot, for example
					// "org.x.Driver" becomes "Driver". A name without a dot is kept whole.
					if (text.IndexOf('.') != -1)
					{
						text = text.Substring(text.LastIndexOf('.') + 1);
					}
					rowData[0] = text;
				}
				// Inserts before the first row whose name compares greater, ignoring case, and
				// appends if none does. For example, adding "beta" to the rows "alpha" and "Gamma"
				// puts it at index 1.
				for (int num3 = 0; num3 < rowCount; num3++)
				{
					string sy = this.getValueAt(num3, 0).ToString();
					int num4 = string.Compare(sy, text, StringComparison.OrdinalIgnoreCase);
					if (num4 > 0)
					{
						this.insertRow(num3, rowData);
						return;
					}
				}
				base.addRow(rowData);
			}

			/// <summary>
			/// No cell is editable, so double-clicks reach the mouse adapter instead of starting an
			/// edit.
			/// </summary>
			public override bool isCellEditable(int row, int column)
			{
				return false;
			}

			internal DriverListDialog dialog;
		}

		internal class DriverListActionListener : java.lang.Object, ActionListener, EventListener
		{
			internal DriverListActionListener(DriverListDialog dialog)
			{
				this.dialog = dialog;
			}

			/// <summary>
			/// Picks the action by comparing the event source with each button reference. A source
			/// that matches no button is ignored.
			/// </summary>
			public virtual void actionPerformed(ActionEvent ev)
			{
				object source = ev.getSource();
				if (source == DriverListDialog.GetOkButton(this.dialog))
				{
					this.dialog.EditSelectedDriver();
				}
				else
				{
					if (source == DriverListDialog.GetCancelButton(this.dialog))
					{
						this.dialog.dispose();
					}
					else
					{
						if (source == DriverListDialog.GetHelpButton(this.dialog))
						{
							HelpDialog.ShowHelp(this.dialog, "DriverList");
						}
						else
						{
							if (source == DriverListDialog.GetSearchButton(this.dialog))
							{
								// Clears the map first, then ReloadDrivers rescans the classpath
								// and rebuilds the rows and the map.
								DriverListDialog.GetDriverMap(this.dialog).clear();
								this.dialog.ReloadDrivers();
							}
						}
					}
				}
			}

			internal DriverListDialog dialog;
		}
	}
}
