/*
 * Shows a modal dialog that lets the user run a data source configuration once or save it at one
 * of three storage levels. Four radio buttons share one ButtonGroup, and the order in which they
 * are added is the order the two keyboard actions move through, skipping disabled buttons. When OK
 * is pressed, the configuration is saved with the level that matches the selected button, and the
 * dialog is then disposed. execute blocks while the modal dialog is showing and then returns the
 * same configuration object it was given.
 */
namespace cytanor.report.config.datasource.swing
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using cytanor.lib.swing;
	using ikvm.lang;
	using ikvm.runtime;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using cytanor.config;
	using java.awt.@event;
	
	[SourceFile("SourceFile")]
	[Implements(new string[]{"java.awt.event.ActionListener"})]
	[Serializable]
	public class ReportDataSourceDialog : javax.swing.JDialog, java.awt.@event.ActionListener, java.util.EventListener
	{
		private DialogUtils dialogUtils;
		
		private javax.swing.JButton close;
		
		private javax.swing.JRadioButton run_once;
		
		private javax.swing.JRadioButton system_save;
		
		private javax.swing.JRadioButton user_save;
		
		private javax.swing.JRadioButton temp_save;
		
		private DataSourceConfiguration conf;
		
		// The base call makes the dialog modal, which is what makes execute wait. Every button is
		// created before setupDialog, because setupDialog wires and lays them out.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 126, 130, 235, 32, 145, 159, 8, 127, 8, 127, 8, 127, 8, 255, 8, 90, 104, 105})]
		private ReportDataSourceDialog(java.awt.Frame owner, DataSourceConfiguration dsc)
            : base(owner, true)
		{
			this.dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
			this.close = new javax.swing.JButton(dialogUtils.getMsg("ok", new object[]{}));
			this.run_once = new javax.swing.JRadioButton(dialogUtils.getMsg("rds.runonce", new object[]{}));
			this.system_save = new javax.swing.JRadioButton(dialogUtils.getMsg("rds.systemstore", new object[]{}));
			this.user_save = new javax.swing.JRadioButton(dialogUtils.getMsg("rds.userstore", new object[]{}));
			this.temp_save = new javax.swing.JRadioButton(dialogUtils.getMsg("rds.tempstore", new object[]{}));
			this.conf = dsc;
			this.setupDialog();
		}
		
		[LineNumberTable(new byte[]{159, 123, 130, 114, 210, 103, 109, 109, 109, 173, 233, 86, 233, 88, 119, 119, 119, 119, 119, 119, 119, 183, 106, 119, 119, 119, 119, 107, 120, 120, 120, 152, 173, 125, 147, 127, 37, 104, 136, 117, 111, 111, 111, 143, 110, 114, 143, 113, 115, 115, 147, 109, 146, 136, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setupDialog()
		{
			// Only the system and user options depend on write access. The run-once and temp
			// options stay enabled, so an enabled choice always remains.
			system_save.setEnabled(ConfigurationManager.isWriteable(1));
			user_save.setEnabled(ConfigurationManager.isWriteable(2));
			javax.swing.ButtonGroup buttonGroup = new javax.swing.ButtonGroup();
			// The order of these adds sets the order used by NextSelectionAction and
			// PreviousSelectionAction, so reordering them changes arrow navigation.
			buttonGroup.add(run_once);
			buttonGroup.add(system_save);
			buttonGroup.add(user_save);
			buttonGroup.add(temp_save);
			// One instance of each action is shared by all four buttons, since each action works
			// from the group rather than from its source button.
			NextSelectionAction v = new NextSelectionAction(this, buttonGroup);
			PreviousSelectionAction v2 = new PreviousSelectionAction(this, buttonGroup);
			run_once.getActionMap().put("nextSelection", v);
			system_save.getActionMap().put("nextSelection", v);
			user_save.getActionMap().put("nextSelection", v);
			temp_save.getActionMap().put("nextSelection", v);
			run_once.getActionMap().put("previousSelection", v2);
			system_save.getActionMap().put("previousSelection", v2);
			user_save.getActionMap().put("previousSelection", v2);
			temp_save.getActionMap().put("previousSelection", v2);
			javax.swing.KeyStroke keyStroke = javax.swing.KeyStroke.getKeyStroke(40, 0);
			// The buttons' default input map only applies while the button has focus, so these
			// keys move the selection only when a radio button is focused.
			run_once.getInputMap().put(keyStroke, "nextSelection");
			system_save.getInputMap().put(keyStroke, "nextSelection");
			user_save.getInputMap().put(keyStroke, "nextSelection");
			temp_save.getInputMap().put(keyStroke, "nextSelection");
			javax.swing.KeyStroke keyStroke2 = javax.swing.KeyStroke.getKeyStroke(38, 0);
			run_once.getInputMap().put(keyStroke2, "previousSelection");
			system_save.getInputMap().put(keyStroke2, "previousSelection");
			user_save.getInputMap().put(keyStroke2, "previousSelection");
			temp_save.getInputMap().put(keyStroke2, "previousSelection");
			// Run-once starts selected, so exactly one option is always selected and OK with no
			// change saves nothing.
			run_once.setSelected(true);
			setTitle(dialogUtils.getMsg("dsm.title", new object[]{}));
			javax.swing.Icon icon = dialogUtils.getIcon("defaultDriver.png");
			// The configuration's name is passed in as the first parameter of the description
			// message.
			cytanor.lib.swing.SolrivikTitlePanel north = cytanor.lib.swing.LaF.createNorthPanel(dialogUtils.getMsg("rds.subtitle", new object[]{}), dialogUtils.getMsg("rds.description", new object[]{conf.getConfigurationName()}), icon);
			javax.swing.Box center = javax.swing.Box.createVerticalBox();
			javax.swing.JPanel south = new javax.swing.JPanel();
			center.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
			center.add(run_once);
			center.add(system_save);
			center.add(user_save);
			center.add(temp_save);
			south.setBorder(cytanor.lib.swing.LaF.getBorder(1));
			south.setLayout(new java.awt.FlowLayout(2, 10, 10));
			south.add(close);
			getContentPane().setLayout(new java.awt.BorderLayout());
			getContentPane().add(north, "North");
			getContentPane().add(center, "Center");
			getContentPane().add(south, "South");
			close.addActionListener(this);
			// As the default button, close is also triggered by Enter.
			getRootPane().setDefaultButton(close);
			// Closing the window from its frame disposes it without calling actionPerformed, so
			// nothing is saved on that path.
			setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
			cytanor.lib.swing.LaF.center(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 129, 130, 105, 104})]
		public static DataSourceConfiguration execute(java.awt.Frame owner, DataSourceConfiguration dsc)
		{
			ReportDataSourceDialog d = new ReportDataSourceDialog(owner, dsc);
			// setVisible blocks until dispose because the dialog is modal. The returned reference
			// is the dsc passed in, and any save has already been done on it.
			d.setVisible(true);
			return dsc;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 93, 66, 104, 109, 144, 110, 111, 110, 111, 110, 141, 137})]
		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			object source = e.getSource();
			if (source == close)
			{
				// Run-once leaves the configuration unsaved. Each other option passes its matching
				// level to save: 1 for system, 2 for user, 4 for temp.
				if (run_once.isSelected())
				{
				}
				else
				{
					if (system_save.isSelected())
					{
						conf.save(1);
					}
					else
					{
						if (user_save.isSelected())
						{
							conf.save(2);
						}
						else
						{
							if (temp_save.isSelected())
							{
								conf.save(4);
							}
						}
					}
				}
				// The dialog is disposed only after the save call has returned.
				dispose();
			}
		}

		#region constructors
		
		[HideFromJava]
		protected ReportDataSourceDialog(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

		#endregion

        #region nested

		[EnclosingMethod(null, "setupDialog", "()V")]
		[Serializable]
		internal class NextSelectionAction : javax.swing.AbstractAction
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal javax.swing.ButtonGroup buttonGroup;
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ReportDataSourceDialog dialog;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(90)]
			internal NextSelectionAction(ReportDataSourceDialog dialog, javax.swing.ButtonGroup buttonGroup)
			{
				this.dialog = dialog;
				this.buttonGroup = buttonGroup;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 119, 162, 109, 99, 105, 109, 108, 103, 106, 98, 105, 131, 131})]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// The buttons are walked in group order, and once the selected one has been
				// passed, the first enabled button after it is chosen. For example, with run-once
				// selected and the system and user options disabled, temp becomes selected. If the
				// selected button is last, or no enabled button follows it, nothing changes,
				// because the walk does not wrap around.
				java.util.Enumeration enumeration = this.buttonGroup.getElements();
				bool flag = false;
				while (true)
				{
					if (!enumeration.hasMoreElements())
					{
						break;
					}
					javax.swing.AbstractButton abstractButton = (javax.swing.AbstractButton)enumeration.nextElement();
					if (flag && abstractButton.isEnabled())
					{
						abstractButton.requestFocus();
						abstractButton.setSelected(true);
						return;
					}
					if (abstractButton.isSelected())
					{
						flag = true;
					}
				}
			}
			
			[HideFromJava]
			protected NextSelectionAction(SerializationInfo info, StreamingContext context)
                : base(info, context)
			{
			}
		}
		
		[EnclosingMethod(null, "setupDialog", "()V")]
		[Serializable]
		internal class PreviousSelectionAction : javax.swing.AbstractAction
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal javax.swing.ButtonGroup buttonGroup;
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ReportDataSourceDialog dialog;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(112)]
			internal PreviousSelectionAction(ReportDataSourceDialog dialog, javax.swing.ButtonGroup buttonGroup)
			{
				this.dialog = dialog;
				this.buttonGroup = buttonGroup;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]{159, 113, 98, 109, 99, 105, 109, 105, 100, 103, 106, 162, 105, 131, 131})]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// The walk keeps the last enabled button seen, and when it reaches the selected
				// one it moves to that button. For example, with temp selected, user disabled and
				// system enabled, system becomes selected. If the selected button is first, no
				// earlier button exists and the selection stays as it is.
				java.util.Enumeration enumeration = this.buttonGroup.getElements();
				javax.swing.AbstractButton abstractButton = null;
				while (true)
				{
					if (!enumeration.hasMoreElements())
					{
						break;
					}
					javax.swing.AbstractButton abstractButton2 = (javax.swing.AbstractButton)enumeration.nextElement();
					if (abstractButton2.isSelected() && abstractButton != null)
					{
						abstractButton.requestFocus();
						abstractButton.setSelected(true);
						return;
					}
					// The check runs after the selection test, so the selected button itself is
					// never its own target.
					if (abstractButton2.isEnabled())
					{
						abstractButton = abstractButton2;
					}
				}
			}
			
			[HideFromJava]
			protected PreviousSelectionAction(SerializationInfo info, StreamingContext context)
                : base(info, context)
			{
			}
		}

        #endregion
    }
}
