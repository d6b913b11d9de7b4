/*
 * Builds a Swing panel in which the user gathers a list of values for one prompt and removes them
 * again. The constructor reads promptData.isDiscrete() and isRange() to decide whether to lay out
 * a single-value editor, a range editor or both, each with its own add button, above a scrolling
 * list that it seeds from the prompt's current value. The add paths check each new value against
 * promptData's limits, show an error dialog on failure and otherwise append to the list's
 * DefaultListModel. GetTitle checks every listed value and, when all pass, writes the list back
 * into promptData. The nested actions and listeners keep a reference to the panel and call back
 * through the internal static helpers.
 */
using System;

namespace cytanor.viewer
{
    [Serializable]
    public class PromptValuesPanel : javax.swing.JPanel, IPanelProvider
    {
        /// <summary>
        /// Shared with the caller: read for limits, type and defaults, and written back by
        /// GetTitle.
        /// </summary>
        private PromptData promptData;
        private javax.swing.JList valueList;
        private javax.swing.JScrollPane valueScrollPane;
        private javax.swing.JButton removeButton;
        private javax.swing.JButton addSingleButton;
        private javax.swing.JButton addRangeButton;
        /// <summary>
        /// Set only when the prompt is discrete; otherwise it stays null and the add-single button
        /// is never placed in the layout.
        /// </summary>
        private IPromptValueSource promptValueSource;
        /// <summary>
        /// Set only for range prompts; otherwise it stays null and the add-range button is never
        /// placed in the layout.
        /// </summary>
        private IRangePromptSource rangePromptSource;
        private javax.swing.JPanel inputPanel;
        private ViewerAction removeAction;

        private void RemoveSelected()
        {
            // The cast holds because the constructor installs a DefaultListModel before any action
            // can run.
            var defaultListModel = (javax.swing.DefaultListModel)(object)this.valueList.getModel();
            var selectedIndices = this.valueList.getSelectedIndices();
            if (selectedIndices.Length == 0)
                return;
            // getSelectedIndices is ascending, so removing from the end keeps the earlier indices
            // valid. With {1,3} selected in five items, 3 goes first and then 1, leaving items 0,
            // 2 and 4.
            for (var i = selectedIndices.Length - 1; i >= 0; i += -1)
                defaultListModel.removeElementAt(selectedIndices[i]);
            // Reselects the entry that moved into the first removed slot, clamped to the new last
            // index. With three items and {2} selected, the size becomes 2 and min(1, 2) selects
            // index 1; an emptied list passes -1.
            var index = java.lang.Math.min(defaultListModel.getSize() - 1, selectedIndices[0]);
            this.valueList.setSelectedIndex(index);
            this.valueScrollPane.repaint();
        }

        private void AddRangeValue()
        {
            try
            {
                // Failures from reading the range, from checkRange or from the limit test all end
                // in the one catch below, which shows them as a dialog.
                var rangePromptValue = this.rangePromptSource.GetRangePrompt();
                // checkRange returns null when start, end and type are acceptable and a message
                // otherwise; that message becomes the dialog text.
                var rangeError = ViewerUtils.checkRange(rangePromptValue.getStartValue().getValue(), rangePromptValue.getEndValue().getValue(), rangePromptValue.getType());
                if (rangeError != null)
                {
                    throw new global::java.lang.Exception(rangeError);
                }

                if (!this.promptData.withinLimits(rangePromptValue))
                {
                    var msg = cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits");
                    // The dialog names the prompt's min and max so the user can see the allowed
                    // range.
                    var message = msg + "\n" + cytanor.viewer.i18n.Messages.getMsg("min") + ": " + PromptValue.getValueString(this.promptData.minValue) + "  " + cytanor.viewer.i18n.Messages.getMsg("max") + ": " + PromptValue.getValueString(this.promptData.maxValue);
                    throw new global::java.lang.Exception(message);
                }

                this.AddValue(rangePromptValue);
            }
            catch (global::java.lang.Exception ex)
            {
                // Message type 0 is JOptionPane.ERROR_MESSAGE; the list is left unchanged.
                javax.swing.JOptionPane.showMessageDialog(this, ex.getMessage(), cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_value"), 0);
            }
        }

        private void AddSingleValue()
        {
            try
            {
                var promptValue = this.promptValueSource.GetPromptValue();
                // The limit check runs on the whole value before a multi-value is split into its
                // elements.
                if (!this.promptData.withinLimits(promptValue))
                {
                    var msg = cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits");
                    var message = msg + "\n" + cytanor.viewer.i18n.Messages.getMsg("min") + ": " + PromptValue.getValueString(this.promptData.minValue) + "  " + cytanor.viewer.i18n.Messages.getMsg("max") + ": " + PromptValue.getValueString(this.promptData.maxValue);
                    throw new global::java.lang.Exception(message);
                }

                // A value that is neither SinglePromptValue nor MultiPromptValue passes the checks
                // but is not added.
                if (promptValue is SinglePromptValue)
                    this.AddValue(promptValue);
                else if (promptValue is MultiPromptValue)
                    this.AddValues((MultiPromptValue)promptValue);
            }
            catch (global::java.lang.Exception ex)
            {
                javax.swing.JOptionPane.showMessageDialog(this, ex.getMessage(), cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_value"), 0);
            }
        }

        /// <summary>
        /// Adds each element as its own list entry, in the order getValues returns them.
        /// </summary>
        private void AddValues(MultiPromptValue mpv)
        {
            var values = mpv.getValues();
            for (var iterator = values.iterator(); iterator.hasNext();)
            {
                var obj = iterator.next();
                this.AddValue(obj);
            }
        }

        /// <summary>
        /// Appends at the end with no duplicate check, so the same value can be listed twice.
        /// </summary>
        private void AddValue(object obj)
        {
            ((javax.swing.DefaultListModel)(object)this.valueList.getModel()).addElement(obj);
        }

        /// <summary>
        /// Copies the list entries into a new Vector in display order; changing the Vector does not
        /// change the list.
        /// </summary>
        public virtual global::java.util.Vector getValues()
        {
            var vector = new global::java.util.Vector();
            var size = this.valueList.getModel().getSize();
            for (var index = 0; index < size; ++index)
                vector.add(this.valueList.getModel().getElementAt(index));

            return vector;
        }

        /// <summary>
        /// Fields are created before the layout is built, and the list model is filled last, after
        /// every component has been added.
        /// </summary>
        public PromptValuesPanel(javax.swing.JDialog jd, PromptData promptData)
        {
            this.valueList = new javax.swing.JList();
            this.valueScrollPane = new javax.swing.JScrollPane(this.valueList);
            this.inputPanel = new javax.swing.JPanel();
            this.removeAction = new RemoveAction(this, "prompt.remove_value", "delete.gif");
            // With a prototype cell value, JList sizes its cells from this string instead of
            // measuring every entry.
            this.valueList.setPrototypeCellValue("Blablablabalbalbalbalbalbalbalbalbla");
            this.promptData = promptData;
            this.setLayout(new java.awt.GridBagLayout());
            var viewerAction1 = (ViewerAction)new AddSingleAction(this, "prompt.add_single_value", "next.gif");
            var viewerAction2 = (ViewerAction)new AddRangeAction(this, "prompt.add_range_value", "next.gif");
            this.removeButton = ViewerHelpers.CreateButton(this.removeAction);
            this.addSingleButton = ViewerHelpers.CreateButton(viewerAction1);
            this.addSingleButton.setName("btnAddSingleValue");
            this.addRangeButton = ViewerHelpers.CreateButton(viewerAction2);
            this.addRangeButton.setName("btnAddRangeValue");
            this.inputPanel.setLayout(new java.awt.GridBagLayout());
            // row counts the input rows, so that a range editor lands below the single-value
            // editor when both are shown.
            var row = 0;
            if (promptData.isDiscrete())
            {
                var defaultValuesField = promptData.getDefaultValuesField();
                // The third argument is true only when the prompt has a non-empty default values
                // field.
                this.promptValueSource = ViewerHelpers.CreatePromptDialog(jd, promptData, defaultValuesField != null && defaultValuesField.size() > 0);
                // The cast assumes the returned prompt source is a PromptPanel.
                var promptPanel = (PromptPanel)(object)this.promptValueSource;
                // Anchor 18 is NORTHWEST and fill 2 is HORIZONTAL, so the editor stretches across
                // while the button beside it keeps its size.
                this.inputPanel.add(promptPanel, new java.awt.GridBagConstraints(0, row, 1, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(0, 0, 10, 5), 0, 0));
                this.inputPanel.add(this.addSingleButton, new java.awt.GridBagConstraints(1, row++, 1, 1, 0.0, 0.0, 11, 0, new java.awt.Insets(0, 0, 0, 0), 0, 0));
                // The Enter listener goes on the editor's inner component only when the editor
                // edits richly (a ValueEntryPanel).
                if (promptPanel.GetEditor().IsRichEditing())
                    promptPanel.GetEditor().GetTextField().addKeyListener(new EnterKeyListener(this));

                // When the prompt is both discrete and a range, a section header spans both
                // columns between the two editors.
                if (promptData.isRange())
                {
                    var header = new cytanor.viewer.widgets.SectionHeader();
                    this.inputPanel.add(header, new java.awt.GridBagConstraints(0, row++, 2, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(0, 0, 10, 0), 0, 0));
                }
            }

            if (promptData.isRange())
            {
                this.rangePromptSource = new RangePromptPanel(jd, promptData);
                var component = (java.awt.Component)(RangePromptPanel)(object)this.rangePromptSource;
                // The range row reuses the current row value, which is 0 when there is no discrete
                // editor and 2 when there is one with a header.
                this.inputPanel.add(component, new java.awt.GridBagConstraints(0, row, 1, 1, 1.0, 0.0, 17, 2, new java.awt.Insets(0, 0, 5, 5), 0, 0));
                this.inputPanel.add(this.addRangeButton, new java.awt.GridBagConstraints(1, row, 1, 1, 0.0, 0.0, 10, 0, new java.awt.Insets(0, 0, 5, 0), 0, 0));
            }

            // Remove stays disabled until SelectionChangeListener sees a selection.
            this.removeAction.setEnabled(false);
            this.valueList.addListSelectionListener(new SelectionChangeListener(this));
            // Header row: the label sits at the left, an empty panel with weight 1 takes up the
            // spare width, and the remove button is pushed to the right.
            var jpanel = new javax.swing.JPanel(new java.awt.GridBagLayout());
            jpanel.add(new javax.swing.JLabel(cytanor.viewer.i18n.Messages.getMsg("prompt.values")), new java.awt.GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 16, 0, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            jpanel.add(new javax.swing.JPanel(), new java.awt.GridBagConstraints(1, 0, 1, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            jpanel.add(this.removeButton, new java.awt.GridBagConstraints(2, 0, 1, 1, 0.0, 0.0, 14, 0, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            this.add(this.inputPanel, new java.awt.GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 11, 2, new java.awt.Insets(0, 0, 10, 0), 0, 0));
            this.add(jpanel, new java.awt.GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            // Weights of 1.0 and fill 1 (BOTH) give the list all the spare space in both
            // directions.
            this.add(this.valueScrollPane, new java.awt.GridBagConstraints(0, 2, 1, 2, 1.0, 1.0, 10, 1, new java.awt.Insets(5, 0, 0, 0), 0, 0));
            var defaultListModel = new javax.swing.DefaultListModel();
            var promptValueObject = promptData.getPromptValueObject();
            switch (promptValueObject)
            {
                case MultiPromptValue _:
                    // Each SinglePromptValue is swapped for its match from the default values via
                    // FindMatchingValue, so list entries line up with the editor's known values;
                    // other elements are added as they are.
                    var values = ((MultiPromptValue)promptValueObject).getValues();
                    for (var iterator = values.iterator(); iterator.hasNext();)
                    {
                        var o = iterator.next();
                        if (o is SinglePromptValue)
                            o = PromptPanel.FindMatchingValue(promptData.getDefaultValuesField(), (SinglePromptValue)o, this.promptData.isChangeable());

                        defaultListModel.addElement(o);
                    }

                    break;
                // With no current value the list starts empty.
                case null:
                    break;
                default:
                    // Any other single value becomes the only entry.
                    defaultListModel.addElement(promptValueObject);
                    break;
            }

            // Delete is bound on the list itself. It works only while
            // the list has focus and does the same as the remove button.
            this.valueList.setModel(defaultListModel);
            // The "delete" key ties this input-map entry to the action-map entry on the next line.
            this.valueList.getInputMap().put(javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_DELETE, 0), "delete");
            this.valueList.getActionMap().put("delete", new DeleteKeyAction(this));
            this.repaint();
        }

        /// <summary>
        /// Returns null when every listed value is within limits and a message otherwise;
        /// promptData is updated only on the null path.
        /// </summary>
        public virtual string GetTitle()
        {
            var vector = this.getValues();
            for (var iterator = vector.iterator(); iterator.hasNext();)
            {
                var promptValue = (PromptValue)iterator.next();
                // For example, one entry out of range stops the loop, returns the message and
                // leaves promptData's stored values as they were.
                if (!this.promptData.withinLimits(promptValue))
                {
                    var msg = cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits");
                    return msg + this.promptData.getRangeExplanationMsg();
                }
            }

            // getValues is called again here, so the stored MultiPromptValue holds its own copy of
            // the list.
            this.promptData.setValues(new MultiPromptValue(this.getValues(), "", this.promptData.getType()));

            return null;
        }

        /// <summary>
        /// The panel itself is the content that IPanelProvider hands out.
        /// </summary>
        public virtual javax.swing.JPanel GetPanel() => this;

        /// <summary>
        /// These static helpers let the nested action and listener classes reach the panel's
        /// private members.
        /// </summary>
        internal static void RemoveSelectedValues(PromptValuesPanel panel) => panel.RemoveSelected();

        internal static void AddSingleValueFrom(PromptValuesPanel panel) => panel.AddSingleValue();

        internal static void AddRangeValueFrom(PromptValuesPanel panel) => panel.AddRangeValue();

        internal static javax.swing.JList GetValueList(PromptValuesPanel panel) => panel.valueList;

        internal static ViewerAction GetRemoveAction(PromptValuesPanel panel) => panel.removeAction;

        /// <summary>
        /// Added only to a richly editing editor's text field, so Enter can add the typed value.
        /// </summary>
        internal class EnterKeyListener : java.awt.@event.KeyAdapter
        {
            internal PromptValuesPanel owner;

            internal EnterKeyListener(PromptValuesPanel panel)
            {
                this.owner = panel;
            }

            public override void keyReleased(java.awt.@event.KeyEvent e)
            {
                // Modifiers of 0 limit this to a plain Enter with no
                // Shift, Ctrl or Alt.
                if (e.getKeyCode() == java.awt.@event.KeyEvent.VK_ENTER && e.getModifiers() == 0)
                {
                    // The text field's parent is taken to be the ValueEntryPanel that owns its
                    // popup.
                    var parent = (ValueEntryPanel)(object)e.getComponent().getParent();
                    // Enter adds the value unless hasValues() is true while getPopup() is visible.
                    if (!parent.hasValues() || !parent.getPopup().isVisible())
                        PromptValuesPanel.AddSingleValueFrom(this.owner);
                }
            }
        }

        /// <summary>
        /// Bound to the list's Delete key; it runs the same removal as the remove button.
        /// </summary>
        [Serializable]
        internal class DeleteKeyAction : javax.swing.AbstractAction
        {
            internal PromptValuesPanel owner;

            public override void actionPerformed(java.awt.@event.ActionEvent arg0)
            {
                PromptValuesPanel.RemoveSelectedValues(this.owner);
            }

            internal DeleteKeyAction(PromptValuesPanel panel)
            {
                this.owner = panel;
            }
        }

        /// <summary>
        /// Triggered by the add-range button; ViewerAction receives the message key and icon name.
        /// </summary>
        [Serializable]
        internal class AddRangeAction : ViewerAction
        {
            internal PromptValuesPanel owner;

            internal AddRangeAction(PromptValuesPanel panel, string str1, string str2)
                : base(str1, str2)
            {
                this.owner = panel;
            }

            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                PromptValuesPanel.AddRangeValueFrom(this.owner);
            }
        }

        /// <summary>
        /// Triggered by the add-single button and, through EnterKeyListener's shared path, by
        /// Enter.
        /// </summary>
        [Serializable]
        internal class AddSingleAction : ViewerAction
        {
            internal PromptValuesPanel owner;

            internal AddSingleAction(PromptValuesPanel panel, string str1, string str2)
                : base(str1, str2)
            {
                this.owner = panel;
            }

            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                PromptValuesPanel.AddSingleValueFrom(this.owner);
            }
        }

        /// <summary>
        /// Runs on every selection change of the list, including the clearing that happens after a
        /// removal.
        /// </summary>
        internal class SelectionChangeListener : global::java.lang.Object, javax.swing.@event.ListSelectionListener, global::java.util.EventListener
        {
            internal PromptValuesPanel owner;

            public virtual void valueChanged(javax.swing.@event.ListSelectionEvent e)
            {
                // Enables remove exactly when at least one entry is selected, since
                // getSelectedIndex is -1 when nothing is.
                PromptValuesPanel.GetRemoveAction(this.owner).setEnabled(PromptValuesPanel.GetValueList(this.owner).getSelectedIndex() >= 0);
            }

            internal SelectionChangeListener(PromptValuesPanel panel)
            {
                this.owner = panel;
            }
        }

        /// <summary>
        /// Action behind the remove button; it is disabled at construction and toggled by
        /// SelectionChangeListener.
        /// </summary>
        [Serializable]
        internal class RemoveAction : ViewerAction
        {
            internal PromptValuesPanel owner;

            public override void actionPerformed(java.awt.@event.ActionEvent e)
            {
                PromptValuesPanel.RemoveSelectedValues(this.owner);
            }

            internal RemoveAction(PromptValuesPanel panel, string str1, string str2)
                : base(str1, str2)
            {
                this.owner = panel;
            }
        }
    }
}
