using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.@event;

namespace cytanor.viewer
{
	/// <summary>
	/// Prompt input of the rich editor: a text field with the prompt's default values as a
	/// suggestion list. Typing shows the values that start with the typed text; clicking one takes
	/// it into the field.
	/// </summary>
	[System.Serializable]
	public class ValueEntryPanel : JPanel, DocumentListener, EventListener
	{
		private readonly JTextField textField;

		private readonly ArrayList values;

		private readonly DefaultListModel matches;

		private readonly JList matchList;

		private readonly JPopupMenu popup;

		private bool updatingText;

		public ValueEntryPanel() : base(new BorderLayout())
		{
			values = new ArrayList();
			matches = new DefaultListModel();
			matchList = new JList(matches);
			matchList.setSelectionMode(ListSelectionModel.__Fields.SINGLE_SELECTION);
			matchList.addMouseListener(new ChoiceClickListener(this));
			popup = new JPopupMenu();
			popup.add(new JScrollPane(matchList));
			textField = new JTextField();
			textField.getDocument().addDocumentListener(this);
			add(textField, BorderLayout.CENTER);
		}

		/// <summary>The text field the value is typed into.</summary>
		public virtual JTextField getTextField()
		{
			return textField;
		}

		/// <summary>Adds one default value to the suggestions.</summary>
		public virtual void addValue(SinglePromptValue value)
		{
			values.add(value);
		}

		/// <summary>Whether there are suggestions at all.</summary>
		public virtual bool hasValues()
		{
			return !values.isEmpty();
		}

		/// <summary>The suggestion popup.</summary>
		public virtual JPopupMenu getPopup()
		{
			return popup;
		}

		/// <summary>
		/// The values the entry stands for: the default value whose text equals the field's text,
		/// else the typed text itself; none when the field is empty.
		/// </summary>
		public virtual object[] getValues()
		{
			string text = textField.getText();
			if (text == null || text.Length == 0)
			{
				return new object[0];
			}
			for (int i = 0; i < values.size(); i++)
			{
				object value = values.get(i);
				if (java.lang.String.instancehelper_equals(java.lang.Object.instancehelper_toString(value), text))
				{
					return new object[] { value };
				}
			}
			return new object[] { text };
		}

		private void UpdateMatches()
		{
			if (updatingText || !hasValues())
			{
				return;
			}
			string text = java.lang.String.instancehelper_toLowerCase(textField.getText());
			matches.removeAllElements();
			for (int i = 0; i < values.size(); i++)
			{
				object value = values.get(i);
				if (java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toLowerCase(java.lang.Object.instancehelper_toString(value)), text))
				{
					matches.addElement(value);
				}
			}
			if (matches.size() > 0 && textField.isShowing())
			{
				popup.show(textField, 0, textField.getHeight());
			}
			else
			{
				popup.setVisible(false);
			}
		}

		private void TakeSelectedMatch()
		{
			object value = matchList.getSelectedValue();
			if (value != null)
			{
				updatingText = true;
				try
				{
					textField.setText(java.lang.Object.instancehelper_toString(value));
				}
				finally
				{
					updatingText = false;
				}
			}
			popup.setVisible(false);
		}

		public virtual void insertUpdate(DocumentEvent e)
		{
			UpdateMatches();
		}

		public virtual void removeUpdate(DocumentEvent e)
		{
			UpdateMatches();
		}

		public virtual void changedUpdate(DocumentEvent e)
		{
		}

		[System.Serializable]
		internal class ChoiceClickListener : MouseAdapter
		{
			private readonly ValueEntryPanel owner;

			internal ChoiceClickListener(ValueEntryPanel owner)
			{
				this.owner = owner;
			}

			public override void mouseClicked(MouseEvent e)
			{
				owner.TakeSelectedMatch();
			}
		}

		protected ValueEntryPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
