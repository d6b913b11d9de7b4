/*
 * Asks the user for a password for a named data source configuration through a modal dialog and
 * returns what was typed. execute builds the dialog for the frame that holds the given component,
 * shows it, and reads the stored password once the modal call returns. OK, Enter and Cancel all
 * reach ButtonActionListener, which stores either the typed text or null and then disposes the
 * dialog. The static Get and Set helpers give the nested listener classes access to the dialog's
 * private fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.lib.swing;
using cytanor.report;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.report.config.datasource.swing
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class PasswordDialog : JDialog
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureTypeInitialized() {
		}

		private DialogUtils dialogUtils;

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(32)]
		internal static JButton GetOkButton(PasswordDialog dialog)
		{
			return dialog.okButton;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(32)]
		internal static string SetPassword(PasswordDialog dialog, string value)
		{
			dialog.password = value;
			return value;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(32)]
		internal static JTextField GetPasswordField(PasswordDialog dialog)
		{
			return dialog.passwordField;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(32)]
		internal static JButton GetCancelButton(PasswordDialog dialog)
		{
			return dialog.cancelButton;
		}

		/// <summary>
		/// Stays null unless OK is pressed, so Cancel and closing the window both make execute
		/// return null; OK with an empty field returns an empty string.
		/// </summary>
		private string password;

		/// <summary>
		/// Inserted into the localized description text shown at the top of the dialog.
		/// </summary>
		private string dataSourceConfigurationName;

		private JTextField passwordField;

		private JButton okButton;

		private JButton cancelButton;

		private ButtonActionListener buttonListener;

		[LineNumberTable(new byte[] {159, 110, 98, 110, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string execute(Component owner, string dataSourceConfigurationName)
		{
			// setVisible blocks because the dialog is modal (true is passed to the base), so
			// getPassword is read only after a button or the window control has disposed the
			// dialog.
			PasswordDialog passwordDialog = new PasswordDialog(GUIUtilities.getFrame(owner), dataSourceConfigurationName);
			passwordDialog.setVisible(true);
			return passwordDialog.getPassword();
		}

		[LineNumberTable(new byte[] {159, 130, 98, 235, 48, 241, 69, 127, 8, 255,
			8, 75, 104, 110, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private PasswordDialog(Frame owner, string dataSourceConfigurationName)
			: base(owner, true)
		{
			dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
			// The buttons and the listener are created here, before InitComponents, because
			// InitComponents adds the buttons to panels and wires the listener to them.
			okButton = new JButton(dialogUtils.getMsg("ok"));
			cancelButton = new JButton(dialogUtils.getMsg("cancel"));
			this.dataSourceConfigurationName = dataSourceConfigurationName;
			buttonListener = new ButtonActionListener(this, null);
			InitComponents();
		}

		[LineNumberTable(118)]
		private string getPassword()
		{
			return password;
		}

		[LineNumberTable(new byte[] {159, 128, 162, 157, 104, 172, 103, 127, 2, 127,
			17, 105, 173, 104, 114, 110, 142, 127, 4, 110, 107, 175,
			104, 114, 110, 110, 111, 143, 146, 107, 107, 111, 248, 71, 114, 146,
			103, 135, 104, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitComponents()
		{
			this.setTitle(dialogUtils.getMsg("pd.title"));
			Container contentPane = this.getContentPane();
			contentPane.setLayout(new BorderLayout());
			JPanel jPanel = new JPanel();
			string text = dialogUtils.getMsg("pd.description", new object[] {dataSourceConfigurationName});
			JLabel component = new JLabel("<html>" + text + "</html>");
			jPanel.add(component);
			contentPane.add(jPanel, "North");
			JPanel jPanel2 = new JPanel();
			// Alignment 0 is FlowLayout.LEFT for the label and password field; the button row
			// below uses 2, which is RIGHT.
			jPanel2.setLayout(new FlowLayout(0, 10, 10));
			jPanel2.setBorder(LaF.getBorder(1));
			contentPane.add(jPanel2, "Center");
			JLabel component2 = new JLabel(dialogUtils.getMsg("password"));
			// A JPasswordField masks the typed characters; it is stored as a JTextField, and the
			// listener later reads it with getText.
			passwordField = new JPasswordField(20);
			jPanel2.add(component2);
			jPanel2.add(passwordField);
			JPanel jPanel3 = new JPanel();
			jPanel3.setLayout(new FlowLayout(2, 10, 10));
			jPanel3.setBorder(LaF.getBorder(1));
			contentPane.add(jPanel3, "South");
			jPanel3.add(okButton);
			jPanel3.add(cancelButton);
			this.getRootPane().setDefaultButton(okButton);
			// Key code 10 is VK_ENTER, bound in the WHEN_IN_FOCUSED_WINDOW map (condition 2) so
			// that Enter anywhere in the dialog runs EnterKeyAction.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(10, 0);
			InputMap inputMap = jPanel2.getInputMap(2);
			inputMap.put(keyStroke, "enter");
			jPanel2.getActionMap().put("enter", new EnterKeyAction(this));
			okButton.addActionListener(buttonListener);
			cancelButton.addActionListener(buttonListener);
			LaF.center(this);
			this.pack();
			this.setResizable(false);
			this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
		}

		[HideFromJava]
		protected PasswordDialog(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		internal class ButtonActionListener : java.lang.Object, ActionListener
		
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal PasswordDialog dialog;

			[LineNumberTable(new byte[] {159, 106, 98, 136, 111, 125, 142, 111,
				110, 142})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void actionPerformed(ActionEvent ev)
			{
				Object source = ev.getSource();
				// Both buttons share this listener; the source is matched by reference, and other
				// sources do nothing.
				if (source == PasswordDialog.GetOkButton(dialog))
				{
					// OK copies the field's text before disposing, so execute finds it after the
					// modal call returns.
					PasswordDialog.SetPassword(dialog, PasswordDialog.GetPasswordField(dialog).getText());
					dialog.dispose();
				}
				else if (source == PasswordDialog.GetCancelButton(dialog))
				{
					// Cancel stores null, so execute returns null.
					PasswordDialog.SetPassword(dialog, null);
					dialog.dispose();
				}
			}

			[LineNumberTable(139)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ButtonActionListener(PasswordDialog pd1)
			{
				dialog = pd1;
			}

			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(139)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ButtonActionListener(PasswordDialog pd1, EnterKeyAction pd2)
				: this(pd1)
		
			{
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "InitComponents", "()V")]
		internal class EnterKeyAction : AbstractAction
		
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal PasswordDialog dialog;

			/// <summary>
			/// Enter simulates a click on OK, so it goes through ButtonActionListener and stores
			/// the field's text just as OK does.
			/// </summary>
			[LineNumberTable(new byte[] {159, 118, 130, 115})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				PasswordDialog.GetOkButton(dialog).doClick();
			}

			[LineNumberTable(95)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EnterKeyAction(PasswordDialog pd)
			{
				dialog = pd;
			}

			[HideFromJava]
			protected EnterKeyAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
