/*
 * A titled panel that sets the print range in the dialog's request attributes. It offers an
 * all-pages radio button and a page-range button with a text field. All pages is stored as a
 * PageRanges from 1 to int.MaxValue. Range text is committed when Enter is pressed in the field,
 * when the field loses focus, or when the range button is chosen. RefreshFromAttributes pulls the
 * state back from the print service and the current request, and turns the controls off where
 * ranges are not supported.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;
using javax.swing.border;

namespace cytanor.viewer.print
{
	[Serializable]
	internal class PageRangePanel : JPanel, ActionListener, EventListener, FocusListener
	{
		private readonly PrintDialogHelper helper;

		private readonly string title;

		private readonly PageRanges allPages;

		private JRadioButton allPagesButton;

		private JRadioButton pageRangeButton;

		private JTextField rangeField;

		private bool rangeSupported;

		/// <summary>
		/// The field is editable only when the range button is selected and the service supports
		/// page ranges.
		/// </summary>
		private void UpdateRangeFieldEnabled()
		{
			bool flag = (pageRangeButton.isSelected() && rangeSupported) ? true : false;
			rangeField.setEnabled(flag);
		}

		/// <summary>
		/// Semicolons become commas and the text is trimmed, so " 1-3;5 " is parsed as "1-3,5".
		/// Blank text stands for all pages. Text that PageRanges rejects leaves the stored
		/// attribute unchanged and shows a warning.
		/// </summary>
		private void ApplyPageRange()
		{
			string text = rangeField.getText();
			string text2 = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_replace(text, ';', ','));
			try
			{
				PageRanges value = (java.lang.String.instancehelper_length(text2) <= 0) ? allPages : new PageRanges(text2);
				helper.requestAttributes.add(value);
			}
			catch (IllegalArgumentException)
			{
				JOptionPane.showMessageDialog(this, helper.getMsg("error.pagerange"), helper.getMsg("radiobutton.rangepages"), JOptionPane.WARNING_MESSAGE);
			}
		}

		public PageRangePanel(PrintDialogHelper dialogHelper)
		{
			allPages = new PageRanges(1, int.MaxValue);
			helper = dialogHelper;
			title = dialogHelper.getMsg("border.printrange");
			GridBagLayout layout = new GridBagLayout();
			GridBagConstraints constraints = new GridBagConstraints();
			setLayout(layout);
			setBorder(BorderFactory.createTitledBorder(title));
			constraints.fill = GridBagConstraints.BOTH;
			constraints.insets = PrintDialogHelper.ControlInsets;
			constraints.gridwidth = GridBagConstraints.REMAINDER;
			ButtonGroup group = new ButtonGroup();
			allPagesButton = PrintDialogHelper.CreateRadioButton("radiobutton.rangeall", helper.getMsg("radiobutton.rangeall"), helper.getMnemonic("radiobutton.rangeall.mnemonic"), this);
			allPagesButton.setName("Vrb_All");
			allPagesButton.setSelected(true);
			group.add(allPagesButton);
			PrintDialogHelper.AddComponent(allPagesButton, this, layout, constraints);
			pageRangeButton = PrintDialogHelper.CreateRadioButton("radiobutton.rangepages", helper.getMsg("radiobutton.rangepages"), helper.getMnemonic("radiobutton.rangepages.mnemonic"), this);
			pageRangeButton.setName("Vrb_Pages");
			group.add(pageRangeButton);
			// RELATIVE and then REMAINDER put the range button and the field on one row; weightx
			// lets the field take the spare width.
			constraints.gridwidth = GridBagConstraints.RELATIVE;
			PrintDialogHelper.AddComponent(pageRangeButton, this, layout, constraints);
			rangeField = new JTextField();
			rangeField.setName("Vtf_RangeFrom");
			rangeField.setColumns(12);
			// All pages starts selected, so the field starts disabled.
			rangeField.setEnabled(false);
			rangeField.addActionListener(this);
			rangeField.addFocusListener(this);
			rangeField.getAccessibleContext().setAccessibleName(helper.getMsg("radiobutton.rangepages"));
			constraints.gridwidth = GridBagConstraints.REMAINDER;
			constraints.weightx = 1.0;
			PrintDialogHelper.AddComponent(rangeField, this, layout, constraints);
		}

		public virtual void actionPerformed(ActionEvent e)
		{
			object source = e.getSource();
			// The enabled state is updated first, so the field follows whichever radio button was
			// just chosen.
			UpdateRangeFieldEnabled();
			if (source == allPagesButton)
			{
				helper.requestAttributes.add(allPages);
			}
			else if (source == pageRangeButton || source == rangeField)
			{
				// Choosing the range button commits the current field text, which is all pages if
				// the field is blank.
				ApplyPageRange();
			}
		}

		public virtual void focusLost(FocusEvent e)
		{
			object source = e.getSource();
			if (source == rangeField)
			{
				// Committing on focus loss takes the typed range even when Enter is never pressed.
				ApplyPageRange();
			}
		}

		public virtual void focusGained(FocusEvent e)
		{
		}

		public virtual void RefreshFromAttributes()
		{
			Class value = ClassLiteral<PageRanges>.Value;
			rangeSupported = helper.printService.isAttributeCategorySupported(value);
			PageRanges pageRanges = (PageRanges)helper.requestAttributes.get(value);
			// Only a real sub-range is shown; otherwise the current text and button selection stay
			// as they are.
			if (pageRanges != null && !pageRanges.equals(allPages))
			{
				rangeField.setText(pageRanges.toString());
				pageRangeButton.setSelected(true);
			}
			// With no range support both buttons are disabled, and the field is disabled by the
			// next call.
			allPagesButton.setEnabled(rangeSupported);
			pageRangeButton.setEnabled(rangeSupported);
			UpdateRangeFieldEnabled();
		}

		protected PageRangePanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
