/*
 * Shows a modal dialog that hosts a DataSourceManager panel for a given DataSourceConfiguration,
 * with a title panel above it and Close and Help buttons below it. A static execute call builds
 * the dialog, which lays itself out in InitComponents, and then shows it. Because the dialog is
 * modal, execute returns only after the dialog is disposed. The Close button, the Escape key and
 * the window's close control each dispose the dialog, while Help opens a help topic and leaves the
 * dialog open.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.report;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.report.config.datasource.swing
{
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	[SourceFile("SourceFile")]
	[Serializable]
	public class DataSourceManagerDialog : JDialog, ActionListener

	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureTypeInitialized() {
		}

		// Supplies localized text and icons, looked up for the default locale when the dialog is
		// constructed.
		private DialogUtils dialogUtils;

		private JButton closeButton;

		private JButton helpButton;

		// Must be stored before InitComponents runs, since that method hands it to the
		// DataSourceManager panel.
		private DataSourceConfiguration configuration;

		[LineNumberTable(new byte[] {159, 127, 66, 235, 37, 241, 92, 104, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DataSourceManagerDialog(Dialog owner, DataSourceConfiguration dsc)
			: base(owner, true)
		{
			dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
			configuration = dsc;
			// InitComponents reads dialogUtils and configuration, so it has to run after both are
			// assigned.
			InitComponents();
		}

		// Does the same as the Dialog-owned constructor but for a Frame owner; passing true to the
		// base makes the dialog modal.
		[LineNumberTable(new byte[] {159, 130, 66, 235, 49, 241, 80, 104, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DataSourceManagerDialog(Frame owner, DataSourceConfiguration dsc)
			: base(owner, true)
		{
			dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
			configuration = dsc;
			InitComponents();
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 104, 140, 157, 177, 114, 127, 21,
			141, 116, 174, 104, 110, 114, 127, 8, 113, 111,
			127, 8, 113, 111, 142, 173, 109, 173, 107, 106,
			111, 247, 71, 114, 136, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitComponents()
		{
			Container contentPane = this.getContentPane();
			contentPane.setLayout(new BorderLayout());
			this.setTitle(dialogUtils.getMsg("dsm.title"));
			JPanel jPanel = new JPanel(new BorderLayout());
			Icon icon = dialogUtils.getIcon("defaultDriver.png");
			cytanor.lib.swing.SolrivikTitlePanel solrivikTitlePanel = cytanor.lib.swing.LaF.createNorthPanel(dialogUtils.getMsg("dsm.subtitle"), dialogUtils.getMsg("dsm.description"), icon);
			jPanel.add(solrivikTitlePanel, "North");
			// DataSourceManager.InitializeClass is called before the panel is constructed; the
			// panel receives the configuration and fills the center of the layout.
			DataSourceManager.InitializeClass();
			DataSourceManager component = new DataSourceManager(configuration, true);
			jPanel.add(component, "Center");
			JPanel jPanel2 = new JPanel();
			jPanel2.setBorder(cytanor.lib.swing.LaF.getBorder(1));
			// FlowLayout alignment 2 is RIGHT, so Close and Help sit at the right edge with
			// 10-pixel gaps.
			jPanel2.setLayout(new FlowLayout(2, 10, 10));
			closeButton = new JButton(dialogUtils.getMsg("close"));
			closeButton.setName("solrivik.lib.close");
			jPanel2.add(closeButton);
			helpButton = new JButton(dialogUtils.getMsg("help"));
			helpButton.setName("solrivik.lib.help");
			jPanel2.add(helpButton);
			jPanel.add(jPanel2, "South");
			contentPane.add(jPanel, "Center");
			closeButton.addActionListener(this);
			helpButton.addActionListener(this);
			// Key code 27 is VK_ESCAPE. Binding it in the WHEN_ANCESTOR_OF_FOCUSED_COMPONENT map
			// (condition 1) of the outer panel makes Escape close the dialog while focus is
			// anywhere inside that panel.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(27, 0);
			InputMap inputMap = jPanel.getInputMap(1);
			inputMap.put(keyStroke, "escape");
			jPanel.getActionMap().put("escape", new CloseDialogAction(this));
			// With Close as the root pane's default button, Enter presses Close.
			this.getRootPane().setDefaultButton(closeButton);
			this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
			cytanor.lib.swing.LaF.center(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 124, 66, 105, 106})]
		public static void execute(Frame owner, DataSourceConfiguration dsc)
		{
			// setVisible blocks on this modal dialog, so execute returns only after Close, Escape
			// or the window control disposes it.
			DataSourceManagerDialog dataSourceManagerDialog = new DataSourceManagerDialog(owner, dsc);
			dataSourceManagerDialog.setVisible(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 122, 130, 105, 106})]
		public static void execute(Dialog owner, DataSourceConfiguration dsc)
		{
			DataSourceManagerDialog dataSourceManagerDialog = new DataSourceManagerDialog(owner, dsc);
			dataSourceManagerDialog.setVisible(true);
		}

		[LineNumberTable(new byte[] {159, 106, 162, 104, 106, 137, 106, 142})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void actionPerformed(ActionEvent e)
		{
			// Both buttons share this listener, so the source is compared by reference; events
			// from any other source are ignored.
			Object source = e.getSource();
			if (source == closeButton)
			{
				this.dispose();
			}
			else if (source == helpButton)
			{
				HelpDialog.ShowHelp(this, "DataSourceManager");
			}
		}

		[HideFromJava]
		protected DataSourceManagerDialog(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// Bound to the Escape key. It keeps the dialog it was built with and disposes it, which
		// has the same effect as pressing Close.
		[Serializable]
		[SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "InitComponents", "()V")]
		internal class CloseDialogAction : AbstractAction
		
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DataSourceManagerDialog ownerDialog;

			[LineNumberTable(new byte[] {159, 110, 162, 110})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				ownerDialog.dispose();
			}

			[LineNumberTable(128)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CloseDialogAction(DataSourceManagerDialog dsmd)
			{
				ownerDialog = dsmd;
			}

			[HideFromJava]
			protected CloseDialogAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
