/*
 * Shows and edits the page position of the viewer's current report in two borderless fields side
 * by side: an editable current-page number and a read-only total. Pressing Enter in the
 * current-page field runs actionPerformed, which sends a valid number to the current report view
 * and otherwise restores the last known page. Losing focus resyncs the field from the view.
 * SetCurrentPage and SetTotalPages always store their values but only rewrite the text while the
 * panel is enabled, so setEnabled(true) is what shows values stored while disabled.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer.widgets
{
	public class PageNavigator : JPanel, ActionListener
	{
		/// <summary>
		/// Upper bound for page numbers typed into actionPerformed; SetTotalPages renders
		/// int.MaxValue without a number.
		/// </summary>
		private int totalPages;

		/// <summary>
		/// Last page given to SetCurrentPage; the field falls back to this text whenever typed
		/// input is rejected.
		/// </summary>
		private int currentPage;

		private JTextField currentPageField;

		private JTextField totalPagesField;

		private ReportViewer viewer;

		public PageNavigator(ReportViewer viewer)
		{
			this.currentPageField = new JTextField();
			this.totalPagesField = new JTextField();
			this.currentPage = 0;
			this.viewer = viewer;
			this.BuildLayout();
		}

		internal virtual void BuildLayout()
		{
			this.setLayout(new GridBagLayout());
			this.setBorder(BorderFactory.createLoweredBevelBorder());
			this.currentPageField.setMinimumSize(new Dimension(40, 20));
			this.currentPageField.setPreferredSize(new Dimension(40, 20));
			this.currentPageField.setHorizontalAlignment(SwingConstants.__Fields.TRAILING);
			this.currentPageField.addActionListener(this);
			this.currentPageField.setName("Vtf_currentPage");
			this.currentPageField.setToolTipText(i18n.Messages.getMsg("actions.current_page"));
			// When focus is lost, the typed text is replaced by the view's real page, so an
			// abandoned edit does not stay on screen.
			this.currentPageField.addFocusListener(new PageFieldFocusListener(this));
			this.totalPagesField.setBorder(null);
			this.currentPageField.setBorder(null);
			this.totalPagesField.setMinimumSize(new Dimension(40, 20));
			this.totalPagesField.setPreferredSize(new Dimension(40, 20));
			this.totalPagesField.setHorizontalAlignment(SwingConstants.__Fields.LEADING);
			this.totalPagesField.setFocusable(false);
			// The total field takes the current field's background colour, and both fields are
			// then made transparent so the panel's white background shows through.
			this.totalPagesField.setBackground(this.currentPageField.getBackground());
			this.currentPageField.setOpaque(false);
			this.totalPagesField.setOpaque(false);
			this.totalPagesField.setName("Vtf_totalPages");
			this.totalPagesField.setToolTipText(i18n.Messages.getMsg("actions.total_pages"));
			// Only listeners already registered on the current-page field at this point are
			// copied, so both fields react to the mouse in the same way.
			MouseListener[] listeners = this.currentPageField.getMouseListeners();
			for (int i = 0; i < listeners.Length; i++)
				this.totalPagesField.addMouseListener(listeners[i]);
			this.add(this.currentPageField, new GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, GridBagConstraints.WEST, GridBagConstraints.HORIZONTAL, new Insets(0, 0, 0, 0), 0, 0));
			this.add(this.totalPagesField, new GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, GridBagConstraints.EAST, GridBagConstraints.NONE, new Insets(0, 0, 0, 0), 0, 0));
			// The panel starts disabled, which also blanks both fields until it is enabled.
			this.setEnabled(false);
			this.setBackground(Color.WHITE);
		}

		public override void setEnabled(bool enabled)
		{
			int num = (enabled ? 1 : 0);
			base.setEnabled(num != 0);
			this.currentPageField.setEnabled(num != 0);
			this.totalPagesField.setEnabled(num != 0);
			// A disabled panel shows empty fields; enabling it writes the stored numbers back.
			this.currentPageField.setText((num == 0) ? "" : new java.lang.StringBuilder().append(this.currentPage).append("").toString());
			this.totalPagesField.setText((num == 0) ? "" : new java.lang.StringBuilder().append(this.totalPages).append("").toString());
		}

		public virtual void SetTotalPages(int pageCount, bool limitExceeded)
		{
			int num = (limitExceeded ? 1 : 0);
			this.totalPages = pageCount;
			if (this.isEnabled())
			{
				string text;
				// For example, 12 pages gives "/ 12", and int.MaxValue gives just "/ ".
				if (pageCount != int.MaxValue)
					text = new java.lang.StringBuilder().append("/ ").append(this.totalPages).toString();
				else
					text = "/ ";
				// A "+" suffix, as in "/ 500+", marks that the page limit was exceeded; the
				// tooltip changes to say so, and no later call here resets it.
				if (num != 0)
				{
					text = new java.lang.StringBuilder().append(text).append("+").toString();
					this.totalPagesField.setToolTipText(i18n.Messages.getMsg("PageLimitExceeded"));
				}
				this.totalPagesField.setText(text);
			}
		}

		public virtual void SetCurrentPage(int page)
		{
			this.currentPage = page;
			if (this.isEnabled())
				this.currentPageField.setText(new java.lang.StringBuilder().append(this.currentPage).append("").toString());
		}

		public virtual void actionPerformed(ActionEvent evt)
		{
			string text = this.currentPageField.getText();
			try
			{
				// Only 1..totalPages is accepted. With 10 pages, "12" or "0" restores the current
				// page text, and a non-number such as "abc" reaches the catch below with the same
				// result.
				int num = java.lang.Integer.parseInt(text);
				if (num <= this.totalPages && num > 0)
					this.viewer.getCurrentReportView().goToPage(num);
				else
					this.currentPageField.setText(new java.lang.StringBuilder().append(this.currentPage).append("").toString());
			}
			catch (java.lang.NumberFormatException)
			{
				this.currentPageField.setText(new java.lang.StringBuilder().append(this.currentPage).append("").toString());
			}
		}

		internal class PageFieldFocusListener : java.lang.Object, FocusListener
		{
			internal PageNavigator Owner;

			internal PageFieldFocusListener(PageNavigator owner)
			{
				this.Owner = owner;
			}

			public virtual void focusGained(FocusEvent evt)
			{
			}

			/// <summary>
			/// The page is taken from the view, not from the stored field, so the text matches what
			/// is shown; nothing happens when there is no current report view.
			/// </summary>
			public virtual void focusLost(FocusEvent evt)
			{
				ReportView view = this.Owner.viewer.getCurrentReportView();
				if (view != null)
					this.Owner.SetCurrentPage(view.getCurrentPage());
			}
		}
	}
}
