/*
 * Builds a single prompt input panel whose inner component is chosen once in InitComponents from
 * the password, withChoices and richEditing flags. The choice is recorded in type: 0 is a combo
 * box, 1 a plain text field, 2 a password field and 3 a ValueEntryPanel. Later methods branch on
 * type and cast inputComponent to match, so the two must stay in step. In rich mode the component
 * is added directly. Otherwise a NoValuePanel wraps it, offers a no-value state when allowNoValue
 * is set, and serves text reads.
 */
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace cytanor.viewer
{
    [System.Serializable]
    public class PromptEditor : JPanel
    {
		public static void ResetStatics()
		{
		}

		internal virtual JTextField GetTextField()
        {
			return this.textField;
        }

		public virtual bool IsRichEditing()
        {
			return this.richEditing;
        }

		public virtual void SetValue(SinglePromptValue spv)
		{
			// Rich mode has no no-value panel, so the value goes straight into the text field.
			if (this.IsRichEditing())
			{
				this.GetTextField().setText((spv != null) ? spv.toString() : "");
				return;
			}
			// Outside rich mode, a null value or null inner value selects the no-value state only
			// when allowed. Otherwise the value goes to the combo box or text field, and for a
			// password field only the no-value state is cleared.
			if ((spv == null || spv.getValue() == null) && this.allowNoValue)
			{
				this.noValuePanel.SetNoValueSelected(true);
			}
			else
			{
				this.noValuePanel.SetNoValueSelected(false);
				if (this.type == 0)
				{
					((JComboBox)this.inputComponent).setSelectedItem(spv);
				}
				if (this.type == 1)
				{
					((JTextField)this.inputComponent).setText((spv != null) ? spv.toString() : "");
				}
			}
		}

		public PromptEditor(bool withChoices, bool password, int promptType, bool allowNoValue, bool richEditing)
		{
			// The flags are stored before InitComponents runs because it reads richEditing,
			// promptType and allowNoValue. This initial type of 0 is always overwritten there.
			this.type = 0;
			this.promptType = promptType;
			this.allowNoValue = allowNoValue;
			this.richEditing = richEditing;
			this.InitComponents(withChoices, password);
		}

		public virtual void AddValue(SinglePromptValue spv)
		{
			// Only the combo box and ValueEntryPanel hold value lists, so the call does nothing
			// for other types.
			if (this.type == 0)
			{
				JComboBox comboBox = (JComboBox)this.inputComponent;
				comboBox.addItem(spv);
			}
			else if (this.type == 3)
			{
				ValueEntryPanel panel = (ValueEntryPanel)this.inputComponent;
				panel.addValue(spv);
			}
		}

		public virtual void SetVisibleColumns(int i)
		{
			// Text-field types take i as a column count, and type 3 is left unchanged. The combo
			// box is sized through a prototype array of length i. A Java exception from that is
			// printed, and anything that does not map to one is rethrown.
			if (this.type != 0)
			{
				if (this.type != 3)
				{
					((JTextField)this.inputComponent).setColumns(i);
				}
				return;
			}
			if (!this.IsRichEditing())
			{
				try
				{
					Character[] array = new Character[i];
					((JComboBox)this.inputComponent).setPrototypeDisplayValue(array);
					return;
				}
				catch (System.Exception ex)
				{
					java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					ViewerUtils.printStackTrace(ex2);
				}
			}
		}

		public virtual void AddDocumentListener(DocumentListener dl)
		{
			this.textField.getDocument().addDocumentListener(dl);
		}

        public virtual void setEditable(bool editable)
		{
			bool flag = editable;
			if (this.type == 0)
			{
				((JComboBox)this.inputComponent).setEditable(flag);
				return;
			}
			if (this.type == 3)
			{
				this.GetTextField().setEditable(flag);
				return;
			}
			this.textField.setEditable(flag);
		}

		public virtual object getValue()
		{
			switch (this.type)
			{
				case 0:
					{
						object selectedItem = ((JComboBox)this.inputComponent).getSelectedItem();
						// For an editable combo box, text typed over a selected PromptValue wins:
						// if the editor text differs from the selection's string, that text is
						// returned. A null selection gives an empty string.
						if (this.textField != null && ((JComboBox)this.inputComponent).isEditable() && selectedItem is PromptValue)
						{
							string text = ((PromptValue)selectedItem).toString();
							if (!String.instancehelper_equals(text, this.getText()))
							{
								return this.getText();
							}
						}
						object result;
						if (selectedItem == null)
						{
							result = "";
						}
						else
						{
							result = selectedItem;
						}
						return result;
					}
				case 2:
					return String.newhelper(((JPasswordField)this.inputComponent).getPassword());
				case 3:
					{
						// A single entry is returned as is. Zero or several entries are wrapped
						// together in a MultiPromptValue with this editor's promptType.
						ValueEntryPanel panel = (ValueEntryPanel)this.inputComponent;
						object[] array = panel.getValues();
						if (array.Length == 1)
						{
							return array[0];
						}
						Vector vector = new Vector();
						vector.addAll(Arrays.asList(array));
						MultiPromptValue.InitializeStatics();
						return new MultiPromptValue(vector, null, this.promptType);
					}
				case 1:
					if (this.textField != null)
					{
						return this.getText();
					}
					return ((JTextField)this.inputComponent).getText();
				default:
					if (this.textField != null)
					{
						return this.getText();
					}
					return null;
			}
		}

		public virtual string getText()
		{
			if (this.IsRichEditing())
			{
				return (this.GetTextField()).getText();
			}
			return this.noValuePanel.getText();
		}

		internal static JTextField ExtractTextField(PromptEditor editor)
		{
			return editor.textField;
		}

		private void InitComponents(bool withChoices, bool password)
		{
			this.setLayout(new BorderLayout());
			KeyStroke enter = KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0);
			KeyStroke shortcutEnter = KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, ViewerUtils.GetMenuShortcutKeyMask());
			KeyStroke up = KeyStroke.getKeyStroke(KeyEvent.VK_UP, 0);
			KeyStroke down = KeyStroke.getKeyStroke(KeyEvent.VK_DOWN, 0);
			// Password takes priority over withChoices. Rich mode changes only the choice
			// component, so a rich editor without choices still gets a plain text field, added
			// without a NoValuePanel.
			if (password)
			{
				this.textField = new JPasswordField();
				this.inputComponent = this.textField;
				this.type = 2;
			}
			else if (withChoices)
			{
				if (this.IsRichEditing())
				{
					ValueEntryPanel panel = new ValueEntryPanel();
					this.textField = panel.getTextField();
					this.inputComponent = panel;
					RealtimeValidationPopup.Noop();
					new RealtimeValidationPopup(this.textField, null, this.promptType, false);
					this.type = 3;
				}
				else
				{
					JComboBox comboBox = new JComboBox();
					this.inputComponent = comboBox;
					this.textField = (JTextField)comboBox.getEditor().getEditorComponent();
					// The combo box follows the enabled state of its editor field through
					// EnabledSyncListener.
					this.textField.addPropertyChangeListener("enabled", new PromptEditor.EnabledSyncListener(this, comboBox));
					RealtimeValidationPopup.Noop();
					new RealtimeValidationPopup(this.textField, comboBox, this.promptType, false);
					this.type = 0;
				}
			}
			else
			{
				this.textField = new JTextField();
				RealtimeValidationPopup.Noop();
				new RealtimeValidationPopup(this.textField, null, this.promptType, false);
				this.inputComponent = this.textField;
				this.type = 1;
			}
			if (this.IsRichEditing())
			{
				this.add(this.inputComponent, "Center");
			}
			else
			{
				// Outside rich mode, Enter, menu-shortcut Enter, Up and Down are unbound from the
				// text field's keymap before the field is wrapped. Rich mode keeps these bindings.
				Keymap keymap = this.textField.getKeymap();
				keymap.removeKeyStrokeBinding(enter);
				keymap.removeKeyStrokeBinding(shortcutEnter);
				keymap.removeKeyStrokeBinding(up);
				keymap.removeKeyStrokeBinding(down);
				NoValuePanel.RunStaticInit();
				this.noValuePanel = new NoValuePanel(this.textField, this.inputComponent);
				this.noValuePanel.SetContentVisible(this.allowNoValue);
				this.add(this.noValuePanel, "Center");
			}
			this.textField.setName("promptDialog.inputBox");
		}

		public override bool requestFocusInWindow()
		{
			if (this.type == 0 || this.type == 3)
			{
				return this.inputComponent.requestFocusInWindow();
			}
			// For text types the caret is placed at the end and then moved to 0. This selects the
			// whole text with the caret at the start; for "abc" the selection runs from 3 back to
			// 0.
			JTextField field = (JTextField)this.inputComponent;
			field.setCaretPosition(field.getDocument().getLength());
			field.moveCaretPosition(0);
			return field.requestFocusInWindow();
		}

		public void AddValue(PromptValue bi)
		{
			AddValue((SinglePromptValue)bi);
		}

		public void SetValue(PromptValue bi)
		{
			SetValue((SinglePromptValue)bi);
		}

		/// <summary>
		/// For types 1 and 2 this is the same object as textField. For type 0, textField is the
		/// combo's editor component, and for type 3 it is the panel's own field.
		/// </summary>
		private JComponent inputComponent;

		private JTextField textField;

		private int type;

		private readonly int promptType;

		private NoValuePanel noValuePanel;

		private readonly bool allowNoValue;

		private readonly bool richEditing;

		/// <summary>
		/// Copies the text field's enabled state to the combo box each time that field's enabled
		/// property changes.
		/// </summary>
		internal class EnabledSyncListener : Object, PropertyChangeListener, EventListener
		{
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				this.comboBox.setEnabled(PromptEditor.ExtractTextField(this.owner).isEnabled());
			}

			internal readonly JComboBox comboBox;

			internal readonly PromptEditor owner;

			internal EnabledSyncListener(PromptEditor owner, JComboBox comboBox)
			{
			    this.owner = owner;
			    this.comboBox = comboBox;
			}
		}
    }
}
