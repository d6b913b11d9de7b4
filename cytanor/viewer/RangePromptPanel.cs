/*
 * Edits a range prompt value through a lower-bound editor, an upper-bound editor, an "include"
 * checkbox for each bound, and a combo of the prompt's predefined range defaults. The constructor
 * fills the combo first, creates the editors, and seeds them from the prompt's current range or
 * its first range default. It then builds the layout and listeners and renders the summary text.
 * Typing in an editor or toggling a checkbox rewrites a summary string shown as the combo's
 * selection. Picking a predefined range copies its bounds back into the editors and checkboxes.
 * GetTitle validates the entered range and stores it in the prompt, returning an error message, or
 * null on success.
 */
using IKVM.Runtime;
using java.awt;
using java.util;
using javax.swing;
using javax.swing.@event;
using System;
using System.Runtime.Serialization;

namespace cytanor.viewer
{
	[Serializable]
	public class RangePromptPanel : JPanel, IPanelProvider, IRangePromptSource
	{
		private PromptData prompt;

		private PromptPanel lowerEditor;

		private PromptPanel upperEditor;

		private JComboBox rangeCombo;

		private JCheckBox includeLowCheck;

		private JCheckBox includeHighCheck;

		private java.awt.@event.ItemListener comboListener;

		public static void EnsureViewerInitialized()
		{
		}

		public RangePromptPanel(JDialog jDialog, PromptData promptData)
		{
			includeLowCheck = new JCheckBox(cytanor.viewer.i18n.Messages.getMsg("prompt.include_value"));
			includeHighCheck = new JCheckBox(cytanor.viewer.i18n.Messages.getMsg("prompt.include_value"));
			this.prompt = promptData;
			// Must run before the seeding below, which selects items in rangeCombo.
			PopulateCombo(prompt.getDefaultValuesField());
			lowerEditor = ViewerHelpers.CreatePromptDialog(jDialog, promptData, false);
			upperEditor = ViewerHelpers.CreatePromptDialog(jDialog, promptData, false);
			lowerEditor.GetEditor().setToolTipText(cytanor.viewer.i18n.Messages.getMsg("prompt.enter_lower_limit"));
			upperEditor.GetEditor().setToolTipText(cytanor.viewer.i18n.Messages.getMsg("prompt.enter_upper_limit"));
			includeLowCheck.setToolTipText(cytanor.viewer.i18n.Messages.getMsg("prompt.include_limit"));
			includeHighCheck.setToolTipText(cytanor.viewer.i18n.Messages.getMsg("prompt.include_limit"));
			includeLowCheck.setSelected(true);
			includeHighCheck.setSelected(true);
			// A current range value takes precedence over any defaults.
			if (prompt.currentValue != null && prompt.currentValue is RangePromptValue rangePromptValue)
			{
				includeLowCheck.setSelected(rangePromptValue.isIncludeLow());
				includeHighCheck.setSelected(rangePromptValue.isIncludeHigh());
				lowerEditor.GetEditor().SetValue(rangePromptValue.getStartValue());
				upperEditor.GetEditor().SetValue(rangePromptValue.getEndValue());
				// The combo is made editable briefly because a non-editable JComboBox only selects
				// items already in its list, and the current value need not be one of the
				// defaults.
				rangeCombo.setEditable(true);
				rangeCombo.setSelectedItem(rangePromptValue);
				rangeCombo.setEditable(false);
			}
			else if (prompt.getDefaultValuesField() != null && prompt.getDefaultValuesField().size() > 0)
			{
				Iterator iterator = prompt.getDefaultValuesField().iterator();
				while (iterator.hasNext())
				{
					// Only range-typed defaults count. The first one found is preselected, and its
					// bounds fill the editors and checkboxes directly, as no listener is attached yet.
					if (!((PromptValue)iterator.next() is RangePromptValue defaultRange))
					{
						continue;
					}
					includeLowCheck.setSelected(defaultRange.isIncludeLow());
					includeHighCheck.setSelected(defaultRange.isIncludeHigh());
					lowerEditor.GetEditor().SetValue(defaultRange.getStartValue());
					upperEditor.GetEditor().SetValue(defaultRange.getEndValue());
					rangeCombo.setSelectedItem(defaultRange);
					rangeCombo.setEditable(false);
					break;
				}
			}
			// RefreshRangeText must follow BuildLayout, since editor changes made during seeding
			// fired no document listener and comboListener is only created there.
			BuildLayout();
			RefreshRangeText();
		}

		/// <summary>
		/// Builds the summary as lower, "to", upper, with "_" marking an excluded bound. Lower "1"
		/// and upper "9" give "1 to 9" when both are included, and "1 _to_ 9" when both are
		/// excluded.
		/// </summary>
		internal virtual void RefreshRangeText()
		{
			string text = lowerEditor.getText() + " ";
			if (!includeLowCheck.isSelected())
			{
				text += "_";
			}
			text = text + "to" + ((!includeHighCheck.isSelected()) ? "_" : "") + " ";
			text += upperEditor.getText();
			// The item listener is detached while the string is selected; otherwise
			// ComboSelectionListener would receive a String and fail its cast to RangePromptValue.
			rangeCombo.removeItemListener(comboListener);
			rangeCombo.setEditable(true);
			rangeCombo.setSelectedItem(text);
			rangeCombo.setEditable(false);
			rangeCombo.addItemListener(comboListener);
		}

		public virtual RangePromptValue GetRangePrompt()
		{
			SinglePromptValue singlePromptValue = (SinglePromptValue)lowerEditor.GetPromptValue();
			SinglePromptValue singlePromptValue2 = (SinglePromptValue)upperEditor.GetPromptValue();
			RangePromptValue.ResetRangeStatics();
			// The range's value type is taken from the lower bound.
			return new RangePromptValue(singlePromptValue, singlePromptValue2, includeLowCheck.isSelected(), includeHighCheck.isSelected(), singlePromptValue.getType());
		}

		public virtual string ValidateRange()
		{
			try
			{
				SinglePromptValue singlePromptValue = (SinglePromptValue)lowerEditor.GetPromptValue();
				SinglePromptValue singlePromptValue2 = (SinglePromptValue)upperEditor.GetPromptValue();
				int num = 128;
				// Only the remainder of the prompt type modulo 128 is passed on; for example, a
				// type of 130 is checked as 2.
				int type = prompt.getType() % num;
				return ViewerUtils.checkRange(singlePromptValue.getValue(), singlePromptValue2.getValue(), type);
			}
			catch (System.Exception e) when (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) is java.lang.Exception ex)
			{
				// Any Java exception from the editors or the check becomes the returned message
				// instead of propagating.
				return ex.getMessage();
			}
		}

		/// <summary>
		/// Keeps only range-typed entries. num acts as a flag, so an empty, null, or range-free
		/// vector yields an empty, hidden combo.
		/// </summary>
		internal virtual void PopulateCombo(Vector vector)
		{
			Vector vector2 = new Vector();
			int num = 0;
			if (vector != null && !vector.isEmpty())
			{
				Iterator iterator = vector.iterator();
				while (iterator.hasNext())
				{
					if ((PromptValue)iterator.next() is RangePromptValue obj)
					{
						vector2.add(obj);
						num = 1;
					}
				}
			}
			if (num != 0)
			{
				rangeCombo = new JComboBox(vector2);
				return;
			}
			rangeCombo = new JComboBox();
			rangeCombo.setVisible(false);
		}

		/// <summary>
		/// Lays out row 0 as label, lower editor, and checkbox, and row 1 the same for the upper
		/// bound. Anchor 17 is WEST and fill 2 is HORIZONTAL, so the editors stretch through their
		/// 1.0 x-weight. Row 2 holds the combo spanning all three columns, anchored NORTH (11).
		/// </summary>
		internal virtual void BuildLayout()
		{
			comboListener = new ComboSelectionListener(this);
			rangeCombo.addItemListener(comboListener);
			setLayout(new GridBagLayout());
			JLabel jLabel = new JLabel(cytanor.viewer.i18n.Messages.getMsg("prompt.from") + ": ");
			JLabel jLabel2 = new JLabel(cytanor.viewer.i18n.Messages.getMsg("prompt.to") + ": ");
			add(jLabel, new GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 17, 2, new Insets(0, 0, 5, 0), 0, 0));
			add(lowerEditor, new GridBagConstraints(1, 0, 1, 1, 1.0, 0.0, 17, 2, new Insets(0, 5, 5, 5), 0, 0));
			add(includeLowCheck, new GridBagConstraints(2, 0, 1, 1, 0.0, 0.0, 17, 0, new Insets(0, 0, 5, 0), 0, 0));
			add(jLabel2, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 17, 2, new Insets(0, 0, 5, 0), 0, 0));
			add(upperEditor, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 17, 2, new Insets(0, 5, 5, 5), 0, 0));
			add(includeHighCheck, new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 17, 0, new Insets(0, 0, 5, 0), 0, 0));
			lowerEditor.AddDocumentListener(new LowerBoundDocumentListener(this));
			upperEditor.AddDocumentListener(new UpperBoundDocumentListener(this));
			includeHighCheck.addActionListener(new UpperBoundToggleListener(this));
			includeLowCheck.addActionListener(new LowerBoundToggleListener(this));
			if (rangeCombo != null)
			{
				add(rangeCombo, new GridBagConstraints(0, 2, 3, 1, 1.0, 0.0, 11, 2, new Insets(0, 0, 0, 0), 0, 0));
			}
		}

		/// <summary>
		/// Checks run in a fixed order: build the range (a failed cast throws), run the range
		/// check, test each bound against the prompt limits, then report the range-check message.
		/// Only when every check passes is the value stored through setValues.
		/// </summary>
		public virtual string GetTitle()
		{
			RangePromptValue rangePromptValue;
			string text;
			try
			{
				rangePromptValue = GetRangePrompt();
				text = ValidateRange();
				if (!prompt.withinLimits(lowerEditor.GetPromptValue()))
				{
					return cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits") + prompt.getRangeExplanationMsg();
				}
				if (!prompt.withinLimits(upperEditor.GetPromptValue()))
				{
					return cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits") + prompt.getRangeExplanationMsg();
				}
				if (text != null)
				{
					return text;
				}
				prompt.setValues(rangePromptValue);
			}
			catch (System.Exception e) when (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None) is java.lang.Exception ex)
			{
				return ex.getMessage();
			}
			return null;
		}

		public virtual JPanel GetPanel()
		{
			return this;
		}

		/// <summary>
		/// These static accessors let the nested listener classes reach the panel's private
		/// controls.
		/// </summary>
		internal static PromptPanel GetLowerEditor(RangePromptPanel panel)
		{
			return panel.lowerEditor;
		}

		internal static PromptPanel GetUpperEditor(RangePromptPanel panel)
		{
			return panel.upperEditor;
		}

		internal static JCheckBox GetIncludeLowCheck(RangePromptPanel panel)
		{
			return panel.includeLowCheck;
		}

		internal static JCheckBox GetIncludeHighCheck(RangePromptPanel panel)
		{
			return panel.includeHighCheck;
		}

		protected RangePromptPanel(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		internal class UpperBoundToggleListener : java.lang.Object, java.awt.@event.ActionListener, EventListener
		{
			internal RangePromptPanel owner;

			internal UpperBoundToggleListener(RangePromptPanel owner)
			{
				this.owner = owner;
			}

			public virtual void actionPerformed(java.awt.@event.ActionEvent actionEvent)
			{
				owner.RefreshRangeText();
			}
		}

		internal class LowerBoundToggleListener : java.lang.Object, java.awt.@event.ActionListener, EventListener
		{
			internal RangePromptPanel owner;

			internal LowerBoundToggleListener(RangePromptPanel owner)
			{
				this.owner = owner;
			}

			public virtual void actionPerformed(java.awt.@event.ActionEvent actionEvent)
			{
				owner.RefreshRangeText();
			}
		}

		internal class UpperBoundDocumentListener : java.lang.Object, DocumentListener, EventListener
		{
			internal RangePromptPanel owner;

			internal UpperBoundDocumentListener(RangePromptPanel owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Attribute changes leave the text untouched, so no refresh is needed.
			/// </summary>
			public virtual void changedUpdate(DocumentEvent documentEvent)
			{
			}

			public virtual void insertUpdate(DocumentEvent documentEvent)
			{
				owner.RefreshRangeText();
			}

			public virtual void removeUpdate(DocumentEvent documentEvent)
			{
				owner.RefreshRangeText();
			}
		}

		internal class LowerBoundDocumentListener : java.lang.Object, DocumentListener, EventListener
		{
			internal RangePromptPanel owner;

			internal LowerBoundDocumentListener(RangePromptPanel owner)
			{
				this.owner = owner;
			}

			public virtual void changedUpdate(DocumentEvent documentEvent)
			{
			}

			public virtual void insertUpdate(DocumentEvent documentEvent)
			{
				owner.RefreshRangeText();
			}

			public virtual void removeUpdate(DocumentEvent documentEvent)
			{
				owner.RefreshRangeText();
			}
		}

		internal class ComboSelectionListener : java.lang.Object, java.awt.@event.ItemListener, EventListener
		{
			internal RangePromptPanel owner;

			internal ComboSelectionListener(RangePromptPanel owner)
			{
				this.owner = owner;
			}

			public virtual void itemStateChanged(java.awt.@event.ItemEvent itemEvent)
			{
				// State change 1 is ItemEvent.SELECTED; deselection events are ignored.
				if (itemEvent.getStateChange() == 1)
				{
					// The cast holds because RefreshRangeText detaches this listener whenever it
					// selects a summary string.
					RangePromptValue rangePromptValue = (RangePromptValue)itemEvent.getItem();
					// Setting the editor values fires the document listeners, so the summary text
					// is rebuilt from the copied bounds.
					RangePromptPanel.GetLowerEditor(owner).GetEditor().SetValue(rangePromptValue.getStartValue());
					RangePromptPanel.GetUpperEditor(owner).GetEditor().SetValue(rangePromptValue.getEndValue());
					RangePromptPanel.GetIncludeLowCheck(owner).setSelected(rangePromptValue.isIncludeLow());
					RangePromptPanel.GetIncludeHighCheck(owner).setSelected(rangePromptValue.isIncludeHigh());
				}
			}
		}
	}
}
