/*
 * Builds a Swing toolbar that pairs a main button, showing the selected action, with an arrow
 * button that opens a popup menu of the actions that are not hidden. SetActions copies the action
 * list, rebuilds the popup, sizes the main button to fit the largest action and then applies the
 * selected one. Choosing a menu item makes its action the main button's action. One shared
 * ToolBarListener receives clicks from the main button, the arrow and each menu item, and tells
 * them apart by event source. FireActionPerformed passes events on to the listeners held in
 * actionListeners, with the toolbar as their source.
 */
namespace cytanor.viewer.widgets
{
    using IKVM.Runtime;
    using java.awt;
    using java.awt.@event;
    using java.util;
    using javax.swing;

    [System.Serializable]
    public class DropDownToolBar : JToolBar
    {
        /// <summary>
        /// Private copy of the actions last given to SetActions; it starts as an empty array so the
        /// loops never meet null.
        /// </summary>
        private Action[] actions;
        private JPopupMenu popupMenu;
        private JButton mainButton;
        private ArrowButton arrowButton;
        /// <summary>
        /// A single listener instance shared by both buttons and all menu items, so the same object
        /// can later be removed from the items.
        /// </summary>
        private DropDownToolBar.ToolBarListener listener;
        /// <summary>
        /// When true the popup opens at the toolbar's bottom edge; otherwise it opens at its top
        /// edge, over the toolbar.
        /// </summary>
        private bool popupBelow;
        private bool iconsOnly;
        private java.util.Vector actionListeners;
        private string actionCommand;
        private bool fireEvents;

        public DropDownToolBar()
        {
            // The popup is created before InitFields and InitComponents, and InitComponents needs
            // the listener that InitFields creates, so these calls must stay in this order.
            this.popupMenu = new JPopupMenu();
            this.setLayout(new java.awt.BorderLayout());
            this.InitFields();
            this.InitComponents();
        }

        public virtual void RebuildPopupMenu()
        {
            // Listeners are detached before removeAll so that the items being dropped no longer
            // hold the shared listener, and they are attached again once the menu is refilled.
            this.SetMenuItemListeners(false);
            this.popupMenu.removeAll();
            for (int i = 0; i < this.actions.Length; i++)
            {
                // An action whose HIDE value is Boolean true is left out of the menu; a missing
                // value or false keeps it.
                java.lang.Boolean hidden = (java.lang.Boolean) this.actions[i].getValue("HIDE");
                if ((hidden == null) || !hidden.booleanValue())
                {
                    // JPopupMenu.add(Action) creates a menu item bound to the action, so the item
                    // takes its text, icon and enabled state from it.
                    JMenuItem item = this.popupMenu.add(this.actions[i]);
                    item.setToolTipText(null);
                    // The item is named after the action's command key, the same value ApplyAction
                    // gives the main button.
                    item.setName((string) this.actions[i].getValue("ActionCommandKey"));
                }
            }
            this.SetMenuItemListeners(true);
        }

        private void AdjustButtonSize()
        {
            // Each bound starts at zero and takes the maximum over all actions, so an empty action
            // list leaves only the insets.
            int minWidth = 0;
            int minHeight = 0;
            int prefWidth = 0;
            int prefHeight = 0;
            int width = 0;
            int height = 0;
            int index = 0;
            while (index < this.actions.Length)
            {
                // Each action is applied to the main button in turn so that its size can be
                // measured with that action's text and icon. This leaves the last action on the
                // button, and SetActions applies the real selection afterwards.
                this.ApplyAction(this.actions[index]);
                if (this.iconsOnly)
                {
                    // In icons-only mode only icon dimensions count; actions with no small icon
                    // add nothing. For example, icons of 16x16 and 24x20 give 24x20.
                    Icon icon = (Icon) this.actions[index].getValue("SmallIcon");
                    if (icon != null)
                    {
                        minWidth = java.lang.Math.max(minWidth, icon.getIconWidth());
                        minHeight = java.lang.Math.max(minHeight, icon.getIconHeight());
                        prefWidth = java.lang.Math.max(prefWidth, icon.getIconWidth());
                        prefHeight = java.lang.Math.max(prefHeight, icon.getIconHeight());
                        width = java.lang.Math.max(width, icon.getIconWidth());
                        height = java.lang.Math.max(height, icon.getIconHeight());
                    }
                }
                else
                {
                    Dimension minimumSize = this.mainButton.getMinimumSize();
                    Dimension preferredSize = this.mainButton.getPreferredSize();
                    Dimension size = this.mainButton.getSize();
                    minWidth = java.lang.Math.max(minWidth, minimumSize.width);
                    minHeight = java.lang.Math.max(minHeight, minimumSize.height);
                    prefWidth = java.lang.Math.max(prefWidth, preferredSize.width);
                    prefHeight = java.lang.Math.max(prefHeight, preferredSize.height);
                    width = java.lang.Math.max(width, size.width);
                    height = java.lang.Math.max(height, size.height);
                }
                index++;
            }
            // Insets are added on top of the maxima, so in the example above, insets of 2 on every
            // side would make 28x24.
            Insets insets = this.mainButton.getInsets();
            if (insets != null)
            {
                minWidth += insets.left + insets.right;
                minHeight += insets.top + insets.bottom;
                prefWidth += insets.left + insets.right;
                prefHeight += insets.top + insets.bottom;
                width += insets.left + insets.right;
                height += insets.top + insets.bottom;
            }
            this.mainButton.setMinimumSize(new Dimension(minWidth, minHeight));
            this.mainButton.setPreferredSize(new Dimension(prefWidth, prefHeight));
            this.mainButton.setSize(new Dimension(width, height));
        }

        private void ShowPopup()
        {
            Dimension preferredSize = this.popupMenu.getPreferredSize();
            // A popup narrower than the toolbar is widened to the toolbar's width. For a 120-pixel
            // toolbar and an 80x60 popup, the popup becomes 120x60, and its height is left as is.
            if (preferredSize.width < this.getSize().width)
            {
                this.popupMenu.setMinimumSize(new Dimension(this.getSize().width, preferredSize.height));
                this.popupMenu.setPreferredSize(new Dimension(this.getSize().width, preferredSize.height));
            }
            this.popupMenu.show(this, 0, !this.popupBelow ? 0 : this.getHeight());
        }

        public virtual void SetActions(Action[] newActions, Action selected)
        {
            // The array is copied so that later changes to the caller's array do not affect the
            // menu or the sizing.
            this.actions = new Action[newActions.Length];
            ByteCodeHelper.arraycopy(newActions, 0, this.actions, 0, newActions.Length);
            this.RebuildPopupMenu();
            this.AdjustButtonSize();
            // With no explicit selection the first action is used; with an empty list, selected
            // stays null.
            if ((selected == null) && (newActions.Length > 0))
            {
                selected = newActions[0];
            }
            this.ApplyAction(selected);
        }

        public virtual void ApplyAction(Action selected)
        {
            Action action = this.mainButton.getAction();
            int changed = 0;
            // The button is only updated when the action really changes. If selected is null while
            // an action is set, setAction(null) clears the button.
            if ((action != null) && !action.Equals(selected))
            {
                changed = 1;
            }
            else if ((action == null) && (selected != null))
            {
                changed = 1;
            }
            if (changed != 0)
            {
                this.mainButton.setAction(selected);
                if (selected != null)
                {
                    this.mainButton.setName((string) selected.getValue("ActionCommandKey"));
                    // An Icon stored under icon.invocation replaces the icon that setAction took
                    // from the action; a value of any other type is ignored.
                    object invocationIcon = selected.getValue("icon.invocation");
                    if (invocationIcon is Icon)
                    {
                        this.mainButton.setIcon((Icon) invocationIcon);
                    }
                }
            }
        }

        private void SetMenuItemListeners(bool attach)
        {
            int add = attach ? 1 : 0;
            // Only JMenuItem children are touched, so separators or other components in the popup
            // are skipped.
            for (int i = 0; i < this.popupMenu.getComponentCount(); i++)
            {
                if (this.popupMenu.getComponent(i) is JMenuItem)
                {
                    JMenuItem component = (JMenuItem) this.popupMenu.getComponent(i);
                    if (add != 0)
                    {
                        component.addActionListener(this.listener);
                    }
                    else
                    {
                        component.removeActionListener(this.listener);
                    }
                }
            }
        }

        public virtual string getActionCommand()
        {
            return this.actionCommand;
        }

        private void InitFields()
        {
            this.actions = new Action[0];
            this.listener = new DropDownToolBar.ToolBarListener(this, null);
            this.actionListeners = new java.util.Vector();
            this.popupBelow = true;
            this.iconsOnly = false;
            this.fireEvents = false;
            this.actionCommand = null;
        }

        private void InitComponents()
        {
            this.setFloatable(false);
            this.setRollover(true);
            this.setBorderPainted(false);
            this.setOpaque(false);
            this.mainButton = new DropDownToolBar.MainToolButton(this, null);
            this.arrowButton = new ArrowButton(3);
            this.arrowButton.setName("Vbtn_Selection");
            this.arrowButton.setFocusable(true);
            this.mainButton.addActionListener(this.listener);
            this.arrowButton.addActionListener(this.listener);
            this.arrowButton.addMouseListener(this.listener);
            this.arrowButton.SetMargin(4);
            this.mainButton.setRolloverEnabled(false);
            this.arrowButton.setRolloverEnabled(true);
            this.add(this.mainButton, "Center");
            this.add(this.arrowButton, "East");
        }

        /// <summary>
        /// The list is copied into an array of its own size and passed to SetActions, so selected
        /// may be null to select the first entry.
        /// </summary>
        public DropDownToolBar(java.util.List list, Action selected) : this()
        {
            Action[] destination = new Action[list.size()];
            list.toArray(destination);
            this.SetActions(destination, selected);
        }

        protected internal virtual void FireActionPerformed(ActionEvent ae)
        {
            if (!this.actionListeners.isEmpty())
            {
                // Listeners are copied into an array first, so a listener that changes
                // actionListeners during dispatch does not upset the loop.
                ActionListener[] array = new ActionListener[this.actionListeners.size()];
                this.actionListeners.toArray(array);
                string command = ae.getActionCommand();
                // When the source event carries no command, the toolbar's own actionCommand is
                // used instead.
                if (command == null)
                {
                    command = this.getActionCommand();
                }
                // The event is re-created with the toolbar as source and id 1001
                // (ActionEvent.ACTION_PERFORMED), keeping the original time and modifiers.
                ActionEvent forwarded = new ActionEvent(this, 1001, command, ae.getWhen(), ae.getModifiers());
                for (int i = 0; i < array.Length; i++)
                {
                    array[i].actionPerformed(forwarded);
                }
            }
        }

        public override void setEnabled(bool enabled)
        {
            int on = enabled ? 1 : 0;
            // Enabling or disabling the toolbar also updates both child buttons.
            base.setEnabled(on != 0);
            this.mainButton.setEnabled(on != 0);
            this.arrowButton.setEnabled(on != 0);
        }

        public virtual void SetIconsOnly(bool value)
        {
            int on = value ? 1 : 0;
            if ((this.iconsOnly ? 1 : 0) != on)
            {
                this.iconsOnly = on != 0;
                // Re-applying the current actions rebuilds the menu, resizes the main button for
                // the new mode and keeps the current selection.
                this.SetActions(this.actions, this.mainButton.getAction());
            }
        }

        internal static bool IsIconsOnly(DropDownToolBar toolBar)
        {
            return toolBar.iconsOnly;
        }

        internal static ArrowButton GetArrowButton(DropDownToolBar toolBar)
        {
            return toolBar.arrowButton;
        }

        internal static void ShowPopupFor(DropDownToolBar toolBar)
        {
            toolBar.ShowPopup();
        }

        internal static JButton GetMainButton(DropDownToolBar toolBar)
        {
            return toolBar.mainButton;
        }

        /// <summary>
        /// Returns the fireEvents flag; the listener forwards events through FireActionPerformed
        /// only while it is true.
        /// </summary>
        internal static bool IsSuppressingEvents(DropDownToolBar toolBar)
        {
            return toolBar.fireEvents;
        }

        internal class AccessorTag : object
        {
            internal AccessorTag()
            {
            }
        }

        /// <summary>
        /// Sends clicks to the owning toolbar by comparing the event source with the arrow and main
        /// buttons. Any other source is treated as a popup menu item.
        /// </summary>
        internal class ToolBarListener : object, ActionListener, EventListener, MouseListener
        {
            internal DropDownToolBar owner;

            internal ToolBarListener(DropDownToolBar owner, DropDownToolBar.AccessorTag tag) : this(owner)
            {
            }

            private ToolBarListener(DropDownToolBar owner)
            {
                this.owner = owner;
            }

            public virtual void actionPerformed(ActionEvent evt)
            {
                object source = evt.getSource();
                // The arrow button opens the popup both here and from mousePressed.
                if (source == DropDownToolBar.GetArrowButton(this.owner))
                {
                    DropDownToolBar.ShowPopupFor(this.owner);
                }
                else if (source == DropDownToolBar.GetMainButton(this.owner))
                {
                    if (DropDownToolBar.IsSuppressingEvents(this.owner))
                    {
                        this.owner.FireActionPerformed(evt);
                    }
                }
                else
                {
                    // The cast assumes every other source is a menu item, as only those get this
                    // listener through SetMenuItemListeners.
                    JMenuItem item = (JMenuItem) source;
                    // Picking a menu item makes its action the main button's action before the
                    // event is passed on.
                    this.owner.ApplyAction(item.getAction());
                    if (DropDownToolBar.IsSuppressingEvents(this.owner))
                    {
                        this.owner.FireActionPerformed(evt);
                    }
                }
            }

            public virtual void mouseClicked(MouseEvent e)
            {
            }

            public virtual void mouseEntered(MouseEvent e)
            {
            }

            public virtual void mouseExited(MouseEvent e)
            {
            }

            public virtual void mousePressed(MouseEvent e)
            {
                if (e.getSource() == DropDownToolBar.GetArrowButton(this.owner))
                {
                    DropDownToolBar.ShowPopupFor(this.owner);
                }
            }

            public virtual void mouseReleased(MouseEvent e)
            {
            }
        }

        [System.Serializable]
        internal class MainToolButton : JButton
        {
            internal DropDownToolBar owner;

            internal MainToolButton(DropDownToolBar owner, DropDownToolBar.AccessorTag tag) : this(owner)
            {
            }

            private MainToolButton(DropDownToolBar owner)
            {
                this.owner = owner;
            }

            public override void setText(string text)
            {
                string shownText;
                // The mode is read on each call, so text set before SetIconsOnly changes stays
                // until the actions are applied again, which SetIconsOnly does through SetActions.
                if (DropDownToolBar.IsIconsOnly(this.owner))
                {
                    shownText = null;
                }
                else
                {
                    shownText = text;
                }
                base.setText(shownText);
            }
        }
    }
}
