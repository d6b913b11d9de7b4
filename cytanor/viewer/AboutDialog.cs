using System;
using System.Runtime.Serialization;
using javax.swing;
using java.awt;
using java.awt.@event;

namespace cytanor.viewer
{
	[Serializable]
	public class AboutDialog : JDialog
	{
		private JButton okButton;
		private JLabel ccVersionCaption;
		private JLabel ccVersionLabel;
		private JLabel viewerVersionCaption;
		private JLabel viewerVersionLabel;
		private JLabel javaVersionCaption;
		private JLabel javaVersionLabel;
		private JLabel javaVmCaption;
		private JLabel javaVmLabel;
		private JLabel protocolVersionCaption;
		private JLabel protocolVersionLabel;
		private JLabel copyrightLabel;
		/// <summary>
		/// Added to the current KeyboardFocusManager in InitComponents and removed there by
		/// setVisible(false).
		/// </summary>
		private KeyEventDispatcher escapeDispatcher;

		/// <summary>
		/// The class has no static fields, so there is nothing to reset.
		/// </summary>
		public static void ResetStatics()
		{
		}
		
		/// <summary>
		/// Passing true to the base constructor makes the dialog modal. The Java labels start empty
		/// and are filled by InitComponents. The dispatcher must be created before InitComponents,
		/// so the field is already set when it is registered.
		/// </summary>
		public AboutDialog(Dialog owner) : base(owner, true)
		{
			okButton = new JButton(i18n.Messages.getMsg("ok"));
			ccVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.cc"));
			ccVersionLabel = new JLabel(ViewerUtils.getCCVersion());
			viewerVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.viewer"));
			viewerVersionLabel = new JLabel(SwingReportViewer.getVersion());
			javaVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.java"));
			javaVersionLabel = new JLabel("");
			javaVmCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.javaVM"));
			javaVmLabel = new JLabel("");
			protocolVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.protocol"));
			protocolVersionLabel = new JLabel(ViewerUtils.getProtocolVersion());
			copyrightLabel = new JLabel("Copyright 2002-2021 Example Corp., Sampleville");
			InitEscapeKeyDispatcher();
			InitComponents();
		}

		/// <summary>
		/// Builds the same fields as the Dialog-owner constructor in the same order, so the two
		/// must be changed together.
		/// </summary>
		public AboutDialog(Frame owner) : base(owner, true)
		{
			okButton = new JButton(i18n.Messages.getMsg("ok"));
			ccVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.cc"));
			ccVersionLabel = new JLabel(ViewerUtils.getCCVersion());
			viewerVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.viewer"));
			viewerVersionLabel = new JLabel(SwingReportViewer.getVersion());
			javaVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.java"));
			javaVersionLabel = new JLabel("");
			javaVmCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.javaVM"));
			javaVmLabel = new JLabel("");
			protocolVersionCaption = new JLabel(i18n.Messages.getMsg("VersionInfo.protocol"));
			protocolVersionLabel = new JLabel(ViewerUtils.getProtocolVersion());
			copyrightLabel = new JLabel("Copyright 2002-2021 Example Corp., Sampleville");
			InitEscapeKeyDispatcher();
			InitComponents();
		}
		
		public override void setVisible(bool visible)
		{
			if (visible)
			{
				// The version may still be null here, as it may have been when the label was
				// built; null is shown as "unknown".
				if (ViewerUtils.getCCVersion() != null)
				{
					ccVersionLabel.setText(ViewerUtils.getCCVersion());
				}
				else
				{
					ccVersionLabel.setText("unknown");
				}
				if (ViewerUtils.getProtocolVersion() != null)
				{
					protocolVersionLabel.setText(ViewerUtils.getProtocolVersion());
				}
				else
				{
					protocolVersionLabel.setText("unknown");
				}
				// The dialog is centred on its parent again on every show, in case the parent has
				// moved.
				setLocationRelativeTo(getParent());
			}
			else
			{
				// Only hiding removes the global dispatcher. Without this, the closed dialog's
				// dispatcher would keep receiving Escape presses.
				KeyboardFocusManager.getCurrentKeyboardFocusManager().removeKeyEventDispatcher(escapeDispatcher);
			}
			// Runs for both showing and hiding, before the base call.
			okButton.requestFocusInWindow();
			base.setVisible(visible);
		}
		
		private void InitEscapeKeyDispatcher()
		{
			escapeDispatcher = new AboutDialog.EscapeKeyDispatcher(this);
		}
		
		private void InitComponents()
		{
			setTitle(i18n.Messages.getMsg("info"));
			JPanel panel = new JPanel();
			panel.setLayout(new GridBagLayout());
			JPanel panel2 = new JPanel();
			panel2.setLayout(new GridBagLayout());
			// Gives every version row 5 pixels above it and 10 pixels on the left and right.
			Insets insets = new Insets(5, 10, 0, 10);
			ccVersionCaption.setName("VlblCCVersion");
			viewerVersionCaption.setName("VlblViewerVersion");
			ccVersionLabel.setName("ccVersionValue");
			javaVersionCaption.setName("VlblJavaVersion");
			protocolVersionLabel.setName("VlblprotocolVersion");
			copyrightLabel.setName("VlblCopyright");
			try
			{
				// This produces text such as "1.8.0 (SomeVendor)". If getProperty throws, the
				// exception is caught and logged, and the labels stay empty. If the first line
				// succeeds and the second throws, only the Java row is filled.
				javaVersionLabel.setText(new java.lang.StringBuilder().append(java.lang.System.getProperty("java.version")).append(" (").append(java.lang.System.getProperty("java.vendor")).append(")").toString());
				javaVmLabel.setText(new java.lang.StringBuilder().append(java.lang.System.getProperty("java.vm.version")).append(" (").append(java.lang.System.getProperty("java.vm.name")).append(")").toString());
			}
			catch (System.Exception ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			// Captions go in column 0 and values in column 1, both with anchor 18 (NORTHWEST) and
			// no fill. Rows 1 to 3 are always added.
			panel2.@add(ccVersionCaption, new GridBagConstraints(0, 1, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			panel2.@add(ccVersionLabel, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			panel2.@add(viewerVersionCaption, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			panel2.@add(viewerVersionLabel, new GridBagConstraints(1, 2, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			panel2.@add(protocolVersionLabel, new GridBagConstraints(1, 3, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			panel2.@add(protocolVersionCaption, new GridBagConstraints(0, 3, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			// Rows 4 and 5 are added only when their text was set above, so a failed property read
			// hides those rows instead of leaving a blank value.
			if (javaVersionLabel.getText().Length != 0)
			{
				panel2.@add(javaVersionCaption, new GridBagConstraints(0, 4, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
				panel2.@add(javaVersionLabel, new GridBagConstraints(1, 4, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			}
			if (javaVmLabel.getText().Length != 0)
			{
				panel2.@add(javaVmCaption, new GridBagConstraints(0, 5, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
				panel2.@add(javaVmLabel, new GridBagConstraints(1, 5, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			}
			panel.@add(panel2, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 10, 0, new Insets(5, 0, 0, 0), 0, 0));
			// With weighty 1.0, this row takes any extra height, and anchor 16 (SOUTHWEST) keeps
			// the text at the bottom left.
			panel.@add(copyrightLabel, new GridBagConstraints(0, 3, 1, 1, 1.0, 1.0, 16, 0, new Insets(20, 10, 3, 10), 0, 0));
			// Fill 2 (HORIZONTAL) stretches the header across the width.
			panel.@add(new cytanor.viewer.widgets.SectionHeader(), new GridBagConstraints(0, 4, 1, 1, 1.0, 0.0, 10, 2, new Insets(0, 10, 0, 10), 0, 0));
			// Anchor 13 (EAST) aligns the OK button to the right.
			panel.@add(okButton, new GridBagConstraints(0, 5, 1, 1, 1.0, 0.0, 13, 0, new Insets(10, 10, 10, 10), 0, 0));
			okButton.setDefaultCapable(true);
			okButton.addActionListener(new AboutDialog.CloseButtonListener(this));
			KeyboardFocusManager.getCurrentKeyboardFocusManager().addKeyEventDispatcher(escapeDispatcher);
			getContentPane().@add(panel);
			// This must come after the panel is added, because only then does the button's root
			// pane belong to this dialog. Enter then triggers OK.
			okButton.getRootPane().setDefaultButton(okButton);
			// pack sets the size before the dialog is centred, since centring uses that size.
			pack();
			setLocationRelativeTo(getParent());
		}
		
		protected AboutDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		internal class EscapeKeyDispatcher : java.lang.Object, KeyEventDispatcher
		{
			internal AboutDialog dialog;

			internal EscapeKeyDispatcher(AboutDialog dialog)
			{
				this.dialog = dialog;
			}
			
			public virtual bool dispatchKeyEvent(KeyEvent e)
			{
				// Returning true consumes the event so no other
				// component sees it; any other key returns false and passes on.
				if (e.getKeyCode() == KeyEvent.VK_ESCAPE)
				{
					// Hiding the dialog also unregisters this dispatcher through setVisible.
					dialog.setVisible(false);
					return true;
				}
				return false;
			}
		}
		
		internal class CloseButtonListener : java.lang.Object, ActionListener, java.util.EventListener
		{
			internal AboutDialog dialog;
			
			internal CloseButtonListener(AboutDialog dialog)
			{
				this.dialog = dialog;
			}
			
			public virtual void actionPerformed(ActionEvent e)
			{
				dialog.setVisible(false);
			}
		}
	}
}
