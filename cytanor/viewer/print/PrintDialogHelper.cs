using cytanor.viewer.i18n;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.awt.print;
using javax.print;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;

namespace cytanor.viewer.print
{
	/// <summary>
	/// The viewer's print dialog: page range and margins of the chosen printer, edited straight
	/// into the request's attribute set (requestAttributes). getPrintJob gives the job after Print, and null after
	/// Cancel or when there is no printer.
	/// </summary>
	[System.Serializable]
	public class PrintDialogHelper : JDialog, ActionListener
	{
		/// <summary>Space around every control of the dialog's panels.</summary>
		internal static readonly Insets ControlInsets = new Insets(6, 6, 6, 6);

		/// <summary>The printer the job prints to.</summary>
		internal PrintService printService;

		/// <summary>The request attributes the panels read and change.</summary>
		internal PrintRequestAttributeSet requestAttributes;

		/// <summary>The flavour the viewer prints in: a Pageable.</summary>
		internal DocFlavor flavor = DocFlavor.SERVICE_FORMATTED.PAGEABLE;

		private readonly PrinterJob printerJob;

		private PrinterJob chosenJob;

		private PageRangePanel rangePanel;

		private MarginsPanel marginsPanel;

		private JButton printButton;

		private JButton cancelButton;

		public static void Initialize()
		{
		}

		private PrintDialogHelper(Frame owner, PrinterJob job, PrintRequestAttributeSet attributes) : base(owner, Messages.getMsg("print"), true)
		{
			printerJob = job;
			printService = job.getPrintService();
			requestAttributes = attributes;
		}

		/// <summary>
		/// Shows the dialog for the job's printer. With format handling 0
		/// (PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR) a requested paper within 1% of the printer's
		/// default paper is replaced by that default; with 1 the report's paper is kept.
		/// </summary>
		public static PrintDialogHelper showDialog(Component parent, PrinterJob job, HashPrintRequestAttributeSet attributes, int defaultFormatHandling)
		{
			Window window = (parent == null) ? null : SwingUtilities.getWindowAncestor(parent);
			PrintDialogHelper dialog = new PrintDialogHelper((window is Frame frame) ? frame : null, job, attributes);
			if (dialog.printService == null)
			{
				JOptionPane.showMessageDialog(parent, Messages.getMsg("error.noprintservice"), Messages.getMsg("print"), JOptionPane.ERROR_MESSAGE);
				return dialog;
			}
			if (defaultFormatHandling == 0)
			{
				dialog.UsePrinterMediaIfSimilar();
			}
			dialog.BuildContent();
			dialog.pack();
			dialog.setLocationRelativeTo(parent);
			dialog.setVisible(true);
			return dialog;
		}

		private void UsePrinterMediaIfSimilar()
		{
			MediaSizeName requested = requestAttributes.get(ClassLiteral<Media>.Value) as MediaSizeName;
			MediaSizeName printerDefault = printService.getDefaultAttributeValue(ClassLiteral<Media>.Value) as MediaSizeName;
			MediaSize requestedSize = (requested == null) ? null : MediaSize.getMediaSizeForName(requested);
			MediaSize defaultSize = (printerDefault == null) ? null : MediaSize.getMediaSizeForName(printerDefault);
			if (requestedSize == null || defaultSize == null)
			{
				return;
			}
			float ratioX = requestedSize.getX(MediaSize.MM) / defaultSize.getX(MediaSize.MM);
			float ratioY = requestedSize.getY(MediaSize.MM) / defaultSize.getY(MediaSize.MM);
			if (ratioX >= 0.99f && ratioX <= 1.01f && ratioY >= 0.99f && ratioY <= 1.01f)
			{
				requestAttributes.add(printerDefault);
			}
		}

		private void BuildContent()
		{
			rangePanel = new PageRangePanel(this);
			marginsPanel = new MarginsPanel(this);
			rangePanel.RefreshFromAttributes();
			marginsPanel.RefreshFromAttributes();
			JPanel panels = new JPanel(new GridLayout(2, 1));
			panels.add(rangePanel);
			panels.add(marginsPanel);
			printButton = new JButton(Messages.getMsg("print"));
			printButton.addActionListener(this);
			cancelButton = new JButton(Messages.getMsg("cancel"));
			cancelButton.addActionListener(this);
			JPanel buttons = new JPanel(new FlowLayout(FlowLayout.RIGHT));
			buttons.add(printButton);
			buttons.add(cancelButton);
			getContentPane().setLayout(new BorderLayout());
			getContentPane().add(panels, BorderLayout.CENTER);
			getContentPane().add(buttons, BorderLayout.SOUTH);
		}

		public virtual void actionPerformed(ActionEvent e)
		{
			if (e.getSource() == printButton)
			{
				chosenJob = printerJob;
			}
			dispose();
		}

		/// <summary>The job to print with, or null when the dialog was cancelled.</summary>
		public virtual PrinterJob getPrintJob()
		{
			return chosenJob;
		}

		public virtual string getMsg(string key)
		{
			return Messages.getMsg(key);
		}

		/// <summary>
		/// The mnemonic stored under key: its one character as a key code, or 0 when the entry is
		/// missing.
		/// </summary>
		public virtual int getMnemonic(string key)
		{
			string text = getMsg(key);
			return (text != null && text.Length == 1) ? java.lang.Character.toUpperCase(text[0]) : 0;
		}

		/// <summary>
		/// The margin unit for the default locale: inches in the United States and Canada,
		/// millimetres elsewhere.
		/// </summary>
		internal static int GetDefaultMarginUnit()
		{
			string country = java.util.Locale.getDefault().getCountry();
			return (country == null || country.Length == 0 || country == "US" || country == "CA") ? MediaPrintableArea.INCH : MediaPrintableArea.MM;
		}

		internal static void AddComponent(Component component, Container parent, GridBagLayout layout, GridBagConstraints constraints)
		{
			layout.setConstraints(component, constraints);
			parent.add(component);
		}

		internal static JCheckBox CreateCheckBox(string command, string text, int mnemonic, ActionListener listener)
		{
			JCheckBox box = new JCheckBox(text);
			box.setActionCommand(command);
			box.setMnemonic(mnemonic);
			box.addActionListener(listener);
			return box;
		}

		internal static JRadioButton CreateRadioButton(string command, string text, int mnemonic, ActionListener listener)
		{
			JRadioButton button = new JRadioButton(text);
			button.setActionCommand(command);
			button.setMnemonic(mnemonic);
			button.addActionListener(listener);
			return button;
		}

		protected PrintDialogHelper(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
