/*
 * Wraps a caller's component with a toggle button that marks the text field as having no value.
 * Selecting the toggle disables the field, saves its text and shows a placeholder. Clearing the
 * toggle restores the saved text and enables the field again. While the toggle is selected,
 * getText returns null, so callers can tell an explicit no-value apart from empty text. The toggle
 * can be taken out of the layout and put back at run time.
 */
namespace cytanor.viewer
{
	public class NoValuePanel : global::javax.swing.JPanel, global::java.awt.@event.ActionListener
	{
		// Class-initialisation trigger the converted callers issue; the static constructor does the work.
		internal static void RunStaticInit()
		{
		}

		private readonly global::javax.swing.text.JTextComponent textComponent;

		private global::javax.swing.JToggleButton noValueButton;

		private readonly string noValueText;

		private string savedText;

		private readonly global::java.awt.Component content;

		public NoValuePanel(global::javax.swing.text.JTextComponent textComponent, global::java.awt.Component content)
		{
			this.textComponent = textComponent;
			this.content = content;
			this.InitComponents();
			// This is set after InitComponents runs, and that order works because the placeholder
			// is read only when the toggle is clicked.
			this.noValueText = "<No Value>";
		}

		public virtual void SetContentVisible(bool visible)
		{
			if (visible)
			{
				// The isAncestorOf check keeps the button from being added a second time.
				if (!this.isAncestorOf(this.noValueButton))
				{
					this.add(this.noValueButton, "East");
					this.invalidate();
					this.revalidate();
				}
			}
			else if (this.isAncestorOf(this.noValueButton))
			{
				// When the toggle is hidden while selected, the text typed before it was selected
				// is put back and the field is re-enabled. The toggle itself is cleared.
				if (this.noValueButton.isSelected())
				{
					this.textComponent.setText(this.savedText);
					this.noValueButton.setSelected(false);
				}
				this.remove(this.noValueButton);
				this.invalidate();
				this.revalidate();
				this.textComponent.setEnabled(true);
			}
		}

		public virtual void SetNoValueSelected(bool selected)
		{
			if (this.noValueButton.isSelected() != selected)
			{
				// doClick fires actionPerformed, so the saved text and the field state follow the
				// button; only calling setSelected would skip that step.
				this.noValueButton.doClick();
			}
		}

		public virtual string getText()
		{
			if (this.noValueButton.isSelected())
			{
				return null;
			}
			return this.textComponent.getText();
		}

		private void InitComponents()
		{
			this.setLayout(new global::java.awt.BorderLayout(5, 5));
			this.setName("pnlContent");
			if (this.textComponent.getName() == null)
			{
				this.textComponent.setName("txtEntry");
			}
			global::javax.swing.ImageIcon icon = ViewerUtils.getImageIcon("icn_null.png");
			this.noValueButton = new global::javax.swing.JToggleButton(icon);
			this.noValueButton.setSize(new global::java.awt.Dimension(24, 24));
			this.noValueButton.setPreferredSize(new global::java.awt.Dimension(24, 24));
			this.noValueButton.setMaximumSize(new global::java.awt.Dimension(24, 24));
			this.noValueButton.setName("btnNoValue");
			this.noValueButton.addActionListener(this);
			this.noValueButton.setToolTipText(global::cytanor.viewer.i18n.Messages.getMsg("novalue.tooltip"));
			this.add(this.content, "Center");
			this.add(this.noValueButton, "East");
		}

		public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			if (this.noValueButton.isSelected())
			{
				this.textComponent.setEnabled(false);
				// The text is saved before the placeholder replaces it, so it can be put back when
				// the toggle is cleared.
				this.savedText = this.textComponent.getText();
				this.textComponent.setText(this.noValueText);
			}
			else
			{
				this.textComponent.setEnabled(true);
				this.textComponent.setText(this.savedText);
				this.textComponent.requestFocusInWindow();
			}
		}
	}
}
