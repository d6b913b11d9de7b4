// Stand-in for the javax.swing buttons and menus: AbstractButton with its model, JButton, toggles, check boxes, radio buttons, button groups, menu items, menus and popups.
using global::System.Collections.Generic;
using static javax.swing.SwingConstants;
using static javax.swing.ScrollPaneConstants;

namespace javax.swing
{
    public partial interface ButtonModel : java.awt.ItemSelectable
    {
        bool isArmed();
        bool isSelected();
        bool isEnabled();
        bool isPressed();
        bool isRollover();
        void setArmed(bool b);
        void setSelected(bool b);
        void setEnabled(bool b);
        void setPressed(bool b);
        void setRollover(bool b);
        void setMnemonic(int key);
        int getMnemonic();
        void setActionCommand(string s);
        string getActionCommand();
        void setGroup(ButtonGroup group);
        void addActionListener(java.awt.@event.ActionListener l);
        void removeActionListener(java.awt.@event.ActionListener l);
        void addChangeListener(javax.swing.@event.ChangeListener l);
        void removeChangeListener(javax.swing.@event.ChangeListener l);
    }

    public partial class DefaultButtonModel : java.lang.Object, ButtonModel, java.io.Serializable.__Interface
    {
        public const int ARMED = 1, SELECTED = 2, PRESSED = 4, ENABLED = 8, ROLLOVER = 16;
        protected int stateMask = ENABLED;
        protected string actionCommand;
        protected ButtonGroup group;
        protected int mnemonic;
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        protected javax.swing.@event.EventListenerList listenerList = new javax.swing.@event.EventListenerList();
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private readonly List<java.awt.@event.ItemListener> itemListeners = new List<java.awt.@event.ItemListener>();

        public DefaultButtonModel() { }
        protected DefaultButtonModel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public virtual void setActionCommand(string actionCommand) => this.actionCommand = actionCommand;
        public virtual string getActionCommand() => actionCommand;
        public virtual bool isArmed() => (stateMask & ARMED) != 0;
        public virtual bool isSelected() => (stateMask & SELECTED) != 0;
        public virtual bool isEnabled() => (stateMask & ENABLED) != 0;
        public virtual bool isPressed() => (stateMask & PRESSED) != 0;
        public virtual bool isRollover() => (stateMask & ROLLOVER) != 0;
        public virtual void setArmed(bool b)
        {
            if (isArmed() == b || !isEnabled()) return;
            stateMask = b ? stateMask | ARMED : stateMask & ~ARMED;
            fireStateChanged();
        }
        public virtual void setEnabled(bool b)
        {
            if (isEnabled() == b) return;
            stateMask = b ? stateMask | ENABLED : stateMask & ~(ENABLED | ARMED | PRESSED);
            fireStateChanged();
        }
        public virtual void setSelected(bool b)
        {
            if (isSelected() == b) return;
            stateMask = b ? stateMask | SELECTED : stateMask & ~SELECTED;
            fireStateChanged();
            fireItemStateChanged(new java.awt.@event.ItemEvent(this, java.awt.@event.ItemEvent.ITEM_STATE_CHANGED, this, b ? java.awt.@event.ItemEvent.SELECTED : java.awt.@event.ItemEvent.DESELECTED));
        }
        public virtual void setPressed(bool b)
        {
            if (isPressed() == b || !isEnabled()) return;
            stateMask = b ? stateMask | PRESSED : stateMask & ~PRESSED;
            // The event gets a time stamp and modifiers of zero, where Swing uses the time and
            // modifier keys of the AWT event being dispatched; ToggleButtonModel.setPressed below
            // does the same.
            if (!isPressed() && isArmed())
                fireActionPerformed(new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, getActionCommand(), 0L, 0));
            fireStateChanged();
        }
        public virtual void setRollover(bool b)
        {
            if (isRollover() == b || !isEnabled()) return;
            stateMask = b ? stateMask | ROLLOVER : stateMask & ~ROLLOVER;
            fireStateChanged();
        }
        public virtual void setMnemonic(int key) { mnemonic = key; fireStateChanged(); }
        public virtual int getMnemonic() => mnemonic;
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); }
        }
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) actionListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l) => actionListeners.Remove(l);
        public virtual java.awt.@event.ActionListener[] getActionListeners() => actionListeners.ToArray();
        protected virtual void fireActionPerformed(java.awt.@event.ActionEvent e)
        {
            for (int i = actionListeners.Count - 1; i >= 0; i--) actionListeners[i].actionPerformed(e);
        }
        public virtual void addItemListener(java.awt.@event.ItemListener l) { if (l != null) itemListeners.Add(l); }
        public virtual void removeItemListener(java.awt.@event.ItemListener l) => itemListeners.Remove(l);
        public virtual java.awt.@event.ItemListener[] getItemListeners() => itemListeners.ToArray();
        protected virtual void fireItemStateChanged(java.awt.@event.ItemEvent e)
        {
            for (int i = itemListeners.Count - 1; i >= 0; i--) itemListeners[i].itemStateChanged(e);
        }
        public virtual object[] getSelectedObjects() => null;
        public virtual void setGroup(ButtonGroup group) => this.group = group;
        public virtual ButtonGroup getGroup() => group;
    }

    public partial class JToggleButton : AbstractButton
    {
        public JToggleButton() : this(null, null, false) { }
        public JToggleButton(Icon icon) : this(null, icon, false) { }
        public JToggleButton(Icon icon, bool selected) : this(null, icon, selected) { }
        public JToggleButton(string text) : this(text, null, false) { }
        public JToggleButton(string text, bool selected) : this(text, null, selected) { }
        public JToggleButton(Action a) : this() { setAction(a); }
        public JToggleButton(string text, Icon icon) : this(text, icon, false) { }
        public JToggleButton(string text, Icon icon, bool selected)
        {
            setModel(new ToggleButtonModel());
            model.setSelected(selected);
            init(text, icon);
        }
        protected JToggleButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "ToggleButtonUI";

        public partial class ToggleButtonModel : DefaultButtonModel
        {
            public override bool isSelected() => (stateMask & SELECTED) != 0;
            public override void setSelected(bool b)
            {
                ButtonGroup g = getGroup();
                if (g != null)
                {
                    g.setSelected(this, b);
                    b = g.isSelected(this);
                }
                if (isSelected() == b) return;
                base.setSelected(b);
            }
            public override void setPressed(bool b)
            {
                if (isPressed() == b || !isEnabled()) return;
                if (!b && isArmed()) setSelected(!isSelected());
                stateMask = b ? stateMask | PRESSED : stateMask & ~PRESSED;
                fireStateChanged();
                if (!isPressed() && isArmed())
                    fireActionPerformed(new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, getActionCommand(), 0L, 0));
            }
        }
    }

    public abstract partial class AbstractButton : JComponent, java.awt.ItemSelectable, SwingConstants
    {
        public const string MODEL_CHANGED_PROPERTY = "model", TEXT_CHANGED_PROPERTY = "text", MNEMONIC_CHANGED_PROPERTY = "mnemonic",
            MARGIN_CHANGED_PROPERTY = "margin", ICON_CHANGED_PROPERTY = "icon", ROLLOVER_ENABLED_CHANGED_PROPERTY = "rolloverEnabled",
            BORDER_PAINTED_CHANGED_PROPERTY = "borderPainted", FOCUS_PAINTED_CHANGED_PROPERTY = "focusPainted", CONTENT_AREA_FILLED_CHANGED_PROPERTY = "contentAreaFilled";
        protected ButtonModel model;
        protected javax.swing.@event.ChangeListener changeListener;
        protected java.awt.@event.ActionListener actionListener;
        protected java.awt.@event.ItemListener itemListener;
        [global::System.NonSerialized] protected javax.swing.@event.ChangeEvent changeEvent;
        private string text = "";
        private java.awt.Insets margin;
        private Icon defaultIcon, pressedIcon, disabledIcon, selectedIcon, disabledSelectedIcon, rolloverIcon, rolloverSelectedIcon;
        private bool paintBorder = true, paintFocus = true, rolloverEnabled, contentAreaFilled = true, hideActionText;
        private int verticalAlignment = CENTER_, horizontalAlignment = CENTER_, verticalTextPosition = CENTER_, horizontalTextPosition = TRAILING_;
        private int iconTextGap = 4, mnemonicIndex = -1;
        private long multiClickThreshhold;
        private Action action;
        private java.beans.PropertyChangeListener actionPropertyChangeListener;
        private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();
        private readonly List<java.awt.@event.ActionListener> actionListeners = new List<java.awt.@event.ActionListener>();
        private readonly List<java.awt.@event.ItemListener> itemListeners = new List<java.awt.@event.ItemListener>();
        private const int CENTER_ = 0, TRAILING_ = 11;

        public AbstractButton() { }
        protected AbstractButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected virtual void init(string text, Icon icon)
        {
            if (text != null) setText(text);
            if (icon != null) setIcon(icon);
            updateUI();
        }
        public virtual void setHideActionText(bool hideActionText) { this.hideActionText = hideActionText; if (action != null) setText(hideActionText ? null : (string)action.getValue(Action.NAME)); }
        public virtual bool getHideActionText() => hideActionText;
        public virtual string getText() => text;
        public virtual void setText(string text)
        {
            string oldValue = this.text;
            this.text = text;
            firePropertyChange(TEXT_CHANGED_PROPERTY, oldValue, text);
            if (text == null || oldValue == null || text != oldValue) { revalidate(); repaint(); }
        }
        public virtual string getLabel() => getText();
        public virtual void setLabel(string label) => setText(label);
        public virtual bool isSelected() => model != null && model.isSelected();
        public virtual void setSelected(bool b) => model?.setSelected(b);
        public virtual void doClick() => doClick(68);
        /// <summary>
        /// pressTime is ignored and the four model calls run back to back, where Swing paints the
        /// pressed button at once and sleeps pressTime milliseconds between pressing and releasing.
        /// </summary>
        public virtual void doClick(int pressTime)
        {
            if (model == null) return;
            model.setArmed(true);
            model.setPressed(true);
            model.setPressed(false);
            model.setArmed(false);
        }
        public virtual void setMargin(java.awt.Insets m) { var old = margin; margin = m; firePropertyChange(MARGIN_CHANGED_PROPERTY, old, m); revalidate(); }
        public virtual java.awt.Insets getMargin() => margin == null ? null : (java.awt.Insets)margin.clone();
        public virtual Icon getIcon() => defaultIcon;
        /// <summary>
        /// The cached disabled icon is dropped only when it is an ImageIcon, so a user-set
        /// ImageIcon is lost too; Swing drops it only when it is a UIResource.
        /// </summary>
        public virtual void setIcon(Icon defaultIcon) { var old = this.defaultIcon; this.defaultIcon = defaultIcon; if (defaultIcon != old && disabledIcon is ImageIcon) disabledIcon = null; firePropertyChange(ICON_CHANGED_PROPERTY, old, defaultIcon); revalidate(); repaint(); }
        public virtual Icon getPressedIcon() => pressedIcon;
        public virtual void setPressedIcon(Icon pressedIcon) { var old = this.pressedIcon; this.pressedIcon = pressedIcon; firePropertyChange("pressedIcon", old, pressedIcon); }
        public virtual Icon getSelectedIcon() => selectedIcon;
        public virtual void setSelectedIcon(Icon selectedIcon) { var old = this.selectedIcon; this.selectedIcon = selectedIcon; firePropertyChange("selectedIcon", old, selectedIcon); }
        public virtual Icon getRolloverIcon() => rolloverIcon;
        public virtual void setRolloverIcon(Icon rolloverIcon) { var old = this.rolloverIcon; this.rolloverIcon = rolloverIcon; firePropertyChange("rolloverIcon", old, rolloverIcon); setRolloverEnabled(true); }
        public virtual Icon getRolloverSelectedIcon() => rolloverSelectedIcon;
        public virtual void setRolloverSelectedIcon(Icon rolloverSelectedIcon) { var old = this.rolloverSelectedIcon; this.rolloverSelectedIcon = rolloverSelectedIcon; firePropertyChange("rolloverSelectedIcon", old, rolloverSelectedIcon); setRolloverEnabled(true); }
        public virtual Icon getDisabledIcon()
        {
            if (disabledIcon == null && defaultIcon != null) disabledIcon = UIManager.getLookAndFeel()?.getDisabledIcon(this, defaultIcon);
            return disabledIcon;
        }
        public virtual void setDisabledIcon(Icon disabledIcon) { var old = this.disabledIcon; this.disabledIcon = disabledIcon; firePropertyChange("disabledIcon", old, disabledIcon); }
        public virtual Icon getDisabledSelectedIcon() => disabledSelectedIcon ?? getDisabledIcon();
        public virtual void setDisabledSelectedIcon(Icon disabledSelectedIcon) { var old = this.disabledSelectedIcon; this.disabledSelectedIcon = disabledSelectedIcon; firePropertyChange("disabledSelectedIcon", old, disabledSelectedIcon); }
        public virtual int getVerticalAlignment() => verticalAlignment;
        /// <summary>
        /// No range check here or in the other alignment and text-position setters: Swing throws
        /// IllegalArgumentException for values outside its allowed SwingConstants, while this stub
        /// stores any int.
        /// </summary>
        public virtual void setVerticalAlignment(int alignment) { int old = verticalAlignment; verticalAlignment = alignment; firePropertyChange("verticalAlignment", old, alignment); }
        public virtual int getHorizontalAlignment() => horizontalAlignment;
        public virtual void setHorizontalAlignment(int alignment) { int old = horizontalAlignment; horizontalAlignment = alignment; firePropertyChange("horizontalAlignment", old, alignment); }
        public virtual int getVerticalTextPosition() => verticalTextPosition;
        public virtual void setVerticalTextPosition(int textPosition) { int old = verticalTextPosition; verticalTextPosition = textPosition; firePropertyChange("verticalTextPosition", old, textPosition); }
        public virtual int getHorizontalTextPosition() => horizontalTextPosition;
        public virtual void setHorizontalTextPosition(int textPosition) { int old = horizontalTextPosition; horizontalTextPosition = textPosition; firePropertyChange("horizontalTextPosition", old, textPosition); }
        public virtual int getIconTextGap() => iconTextGap;
        public virtual void setIconTextGap(int iconTextGap) { int old = this.iconTextGap; this.iconTextGap = iconTextGap; firePropertyChange("iconTextGap", old, iconTextGap); }
        public virtual void setActionCommand(string actionCommand) => model?.setActionCommand(actionCommand);
        public virtual string getActionCommand() { string ac = model?.getActionCommand(); return ac ?? getText(); }
        public virtual void setAction(Action a)
        {
            Action oldValue = getAction();
            if (action == null || !action.Equals(a))
            {
                action = a;
                if (oldValue != null)
                {
                    removeActionListener(oldValue);
                    if (actionPropertyChangeListener != null) oldValue.removePropertyChangeListener(actionPropertyChangeListener);
                }
                configurePropertiesFromAction(action);
                if (action != null)
                {
                    if (!isListener(action)) addActionListener(action);
                    actionPropertyChangeListener = createActionPropertyChangeListener(action);
                    action.addPropertyChangeListener(actionPropertyChangeListener);
                }
                firePropertyChange("action", oldValue, action);
            }
        }
        private bool isListener(java.awt.@event.ActionListener a) => actionListeners.Contains(a);
        public virtual Action getAction() => action;
        /// <summary>
        /// Unlike Swing, a property the action lacks leaves the button's old value in place, and a
        /// null action keeps text and icon. Swing resets text, icon, tooltip and action command to
        /// the action's values or null, and prefers LARGE_ICON_KEY over SMALL_ICON.
        /// </summary>
        protected virtual void configurePropertiesFromAction(Action a)
        {
            setEnabled(a == null || a.isEnabled());
            if (a == null) return;
            if (!hideActionText && a.getValue(Action.NAME) is string name) setText(name);
            if (a.getValue(Action.SMALL_ICON) is Icon icon) setIcon(icon);
            if (a.getValue(Action.SHORT_DESCRIPTION) is string tip) setToolTipText(tip);
            if (a.getValue(Action.MNEMONIC_KEY) is java.lang.Integer m) setMnemonic(m.intValue());
            if (a.getValue(Action.ACTION_COMMAND_KEY) is string cmd) setActionCommand(cmd);
            if (a.getValue(Action.SELECTED_KEY) is java.lang.Boolean sel) setSelected(sel.booleanValue());
        }
        protected virtual void actionPropertyChanged(Action action, string propertyName)
        {
            if (propertyName == "enabled") setEnabled(action.isEnabled());
            else configurePropertiesFromAction(action);
        }
        protected virtual java.beans.PropertyChangeListener createActionPropertyChangeListener(Action a) => new ActionPropertyListener(this);
        private sealed class ActionPropertyListener : java.lang.Object, java.beans.PropertyChangeListener
        {
            private readonly AbstractButton button;
            public ActionPropertyListener(AbstractButton button) { this.button = button; }
            public void propertyChange(java.beans.PropertyChangeEvent e) => button.actionPropertyChanged((Action)e.getSource(), e.getPropertyName());
        }
        public virtual bool isBorderPainted() => paintBorder;
        public virtual void setBorderPainted(bool b) { bool old = paintBorder; paintBorder = b; firePropertyChange(BORDER_PAINTED_CHANGED_PROPERTY, old, b); }
        public virtual bool isFocusPainted() => paintFocus;
        public virtual void setFocusPainted(bool b) { bool old = paintFocus; paintFocus = b; firePropertyChange(FOCUS_PAINTED_CHANGED_PROPERTY, old, b); }
        public virtual bool isContentAreaFilled() => contentAreaFilled;
        public virtual void setContentAreaFilled(bool b) { bool old = contentAreaFilled; contentAreaFilled = b; firePropertyChange(CONTENT_AREA_FILLED_CHANGED_PROPERTY, old, b); }
        public virtual bool isRolloverEnabled() => rolloverEnabled;
        public virtual void setRolloverEnabled(bool b) { bool old = rolloverEnabled; rolloverEnabled = b; firePropertyChange(ROLLOVER_ENABLED_CHANGED_PROPERTY, old, b); }
        public virtual int getMnemonic() => model?.getMnemonic() ?? 0;
        /// <summary>
        /// Swing also derives the displayed mnemonic index from the text and revalidates and
        /// repaints; here mnemonicIndex stays -1 unless setDisplayedMnemonicIndex is called.
        /// </summary>
        public virtual void setMnemonic(int mnemonic) { int old = getMnemonic(); model?.setMnemonic(mnemonic); firePropertyChange(MNEMONIC_CHANGED_PROPERTY, old, mnemonic); }
        public virtual void setMnemonic(char mnemonic)
        {
            int vk = mnemonic;
            if (vk >= 'a' && vk <= 'z') vk -= 'a' - 'A';
            setMnemonic(vk);
        }
        /// <summary>
        /// No range check: Swing throws IllegalArgumentException when index is below -1 or not less
        /// than the text length.
        /// </summary>
        public virtual void setDisplayedMnemonicIndex(int index) { int old = mnemonicIndex; mnemonicIndex = index; firePropertyChange("displayedMnemonicIndex", old, index); }
        public virtual int getDisplayedMnemonicIndex() => mnemonicIndex;
        public virtual void setMultiClickThreshhold(long threshhold)
        {
            if (threshhold < 0) throw new java.lang.IllegalArgumentException("threshhold must be >= 0");
            multiClickThreshhold = threshhold;
        }
        public virtual long getMultiClickThreshhold() => multiClickThreshhold;
        public virtual ButtonModel getModel() => model;
        public virtual void setModel(ButtonModel newModel)
        {
            ButtonModel oldModel = getModel();
            if (oldModel != null)
            {
                oldModel.removeChangeListener(changeListener);
                oldModel.removeActionListener(actionListener);
                oldModel.removeItemListener(itemListener);
            }
            model = newModel;
            if (newModel != null)
            {
                changeListener ??= createChangeListener();
                actionListener ??= createActionListener();
                itemListener ??= createItemListener();
                newModel.addChangeListener(changeListener);
                newModel.addActionListener(actionListener);
                newModel.addItemListener(itemListener);
                if (!isEnabled()) newModel.setEnabled(false);
            }
            firePropertyChange(MODEL_CHANGED_PROPERTY, oldModel, newModel);
        }
        public virtual void setUI(plaf.ButtonUI ui) => base.setUI(ui);
        public new virtual plaf.ButtonUI getUI() => ui as plaf.ButtonUI;
        /// <summary>
        /// Empty, and no button class in this file overrides it, so no UI delegate is ever
        /// installed; in Swing, JButton, JToggleButton, JMenuItem and the others fetch theirs from
        /// UIManager here.
        /// </summary>
        public override void updateUI() { }
        public override void setEnabled(bool b)
        {
            if (!b && model != null && model.isRollover()) model.setRollover(false);
            base.setEnabled(b);
            model?.setEnabled(b);
        }
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
        public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
        protected virtual void fireStateChanged()
        {
            for (int i = changeListeners.Count - 1; i >= 0; i--) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); changeListeners[i].stateChanged(changeEvent); }
        }
        public virtual void addActionListener(java.awt.@event.ActionListener l) { if (l != null) actionListeners.Add(l); }
        public virtual void removeActionListener(java.awt.@event.ActionListener l)
        {
            if (l != null && getAction() == l) setAction(null); else actionListeners.Remove(l);
        }
        public virtual java.awt.@event.ActionListener[] getActionListeners() => actionListeners.ToArray();
        protected virtual javax.swing.@event.ChangeListener createChangeListener() => new Forwarder(this);
        protected virtual java.awt.@event.ActionListener createActionListener() => new Forwarder(this);
        protected virtual java.awt.@event.ItemListener createItemListener() => new Forwarder(this);
        protected virtual void fireActionPerformed(java.awt.@event.ActionEvent @event)
        {
            java.awt.@event.ActionEvent e = null;
            for (int i = actionListeners.Count - 1; i >= 0; i--)
            {
                if (e == null)
                {
                    string actionCommand = @event.getActionCommand() ?? getActionCommand();
                    e = new java.awt.@event.ActionEvent(this, java.awt.@event.ActionEvent.ACTION_PERFORMED, actionCommand, @event.getWhen(), @event.getModifiers());
                }
                actionListeners[i].actionPerformed(e);
            }
        }
        protected virtual void fireItemStateChanged(java.awt.@event.ItemEvent @event)
        {
            java.awt.@event.ItemEvent e = null;
            for (int i = itemListeners.Count - 1; i >= 0; i--)
            {
                e ??= new java.awt.@event.ItemEvent(this, java.awt.@event.ItemEvent.ITEM_STATE_CHANGED, this, @event.getStateChange());
                itemListeners[i].itemStateChanged(e);
            }
        }
        public virtual void addItemListener(java.awt.@event.ItemListener l) { if (l != null) itemListeners.Add(l); }
        public virtual void removeItemListener(java.awt.@event.ItemListener l) => itemListeners.Remove(l);
        public virtual java.awt.@event.ItemListener[] getItemListeners() => itemListeners.ToArray();
        public virtual object[] getSelectedObjects() => isSelected() ? new object[] { getText() } : null;

        private sealed class Forwarder : java.lang.Object, javax.swing.@event.ChangeListener, java.awt.@event.ActionListener, java.awt.@event.ItemListener
        {
            private readonly AbstractButton b;
            public Forwarder(AbstractButton b) { this.b = b; }
            public void stateChanged(javax.swing.@event.ChangeEvent e) { b.fireStateChanged(); b.repaint(); }
            public void actionPerformed(java.awt.@event.ActionEvent e) => b.fireActionPerformed(e);
            public void itemStateChanged(java.awt.@event.ItemEvent e) => b.fireItemStateChanged(e);
        }
    }

    public partial class JButton : AbstractButton
    {
        private bool defaultCapable = true;
        public JButton() : this(null, null) { }
        public JButton(Icon icon) : this(null, icon) { }
        public JButton(string text) : this(text, null) { }
        public JButton(Action a) : this() { setAction(a); }
        public JButton(string text, Icon icon)
        {
            setModel(new DefaultButtonModel());
            init(text, icon);
        }
        protected JButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "ButtonUI";
        public virtual bool isDefaultButton() { JRootPane root = SwingUtilities.getRootPane(this); return root != null && root.getDefaultButton() == this; }
        public virtual bool isDefaultCapable() => defaultCapable;
        public virtual void setDefaultCapable(bool defaultCapable) { bool old = this.defaultCapable; this.defaultCapable = defaultCapable; firePropertyChange("defaultCapable", old, defaultCapable); }
    }

    public partial class JCheckBox : JToggleButton
    {
        public const string BORDER_PAINTED_FLAT_CHANGED_PROPERTY = "borderPaintedFlat";
        private bool flat;
        public JCheckBox() : this(null, null, false) { }
        public JCheckBox(Icon icon) : this(null, icon, false) { }
        public JCheckBox(Icon icon, bool selected) : this(null, icon, selected) { }
        public JCheckBox(string text) : this(text, null, false) { }
        public JCheckBox(Action a) : this() { setAction(a); }
        public JCheckBox(string text, bool selected) : this(text, null, selected) { }
        public JCheckBox(string text, Icon icon) : this(text, icon, false) { }
        public JCheckBox(string text, Icon icon, bool selected) : base(text, icon, selected)
        {
            setBorderPainted(false);
            setHorizontalAlignment(SwingConstants.LEADING);
        }
        protected JCheckBox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual void setBorderPaintedFlat(bool b) { bool old = flat; flat = b; firePropertyChange(BORDER_PAINTED_FLAT_CHANGED_PROPERTY, old, b); }
        public virtual bool isBorderPaintedFlat() => flat;
        public override string getUIClassID() => "CheckBoxUI";
    }

    public partial class JRadioButton : JToggleButton
    {
        public JRadioButton() : this(null, null, false) { }
        public JRadioButton(Icon icon) : this(null, icon, false) { }
        public JRadioButton(Action a) : this() { setAction(a); }
        public JRadioButton(Icon icon, bool selected) : this(null, icon, selected) { }
        public JRadioButton(string text) : this(text, null, false) { }
        public JRadioButton(string text, bool selected) : this(text, null, selected) { }
        public JRadioButton(string text, Icon icon) : this(text, icon, false) { }
        public JRadioButton(string text, Icon icon, bool selected) : base(text, icon, selected)
        {
            setBorderPainted(false);
            setHorizontalAlignment(SwingConstants.LEADING);
        }
        protected JRadioButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string getUIClassID() => "RadioButtonUI";
    }

    public partial class ButtonGroup : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly List<AbstractButton> list = new List<AbstractButton>();
        private ButtonModel selection;

        public ButtonGroup() { }
        public virtual void add(AbstractButton b)
        {
            if (b == null) return;
            list.Add(b);
            if (b.isSelected()) { if (selection == null) selection = b.getModel(); else b.setSelected(false); }
            b.getModel().setGroup(this);
        }
        public virtual void remove(AbstractButton b)
        {
            if (b == null) return;
            list.Remove(b);
            if (b.getModel() == selection) selection = null;
            b.getModel().setGroup(null);
        }
        public virtual void clearSelection()
        {
            if (selection != null)
            {
                ButtonModel old = selection;
                selection = null;
                old.setSelected(false);
            }
        }
        public virtual java.util.Enumeration getElements() => new ListEnumeration(list);
        public virtual ButtonModel getSelection() => selection;
        public virtual void setSelected(ButtonModel m, bool b)
        {
            if (b && m != null && m != selection)
            {
                ButtonModel oldSelection = selection;
                selection = m;
                oldSelection?.setSelected(false);
                m.setSelected(true);
            }
        }
        public virtual bool isSelected(ButtonModel m) => m == selection;
        public virtual int getButtonCount() => list.Count;
    }

    public partial interface MenuElement
    {
        void processMouseEvent(java.awt.@event.MouseEvent @event, MenuElement[] path, MenuSelectionManager manager);
        void processKeyEvent(java.awt.@event.KeyEvent @event, MenuElement[] path, MenuSelectionManager manager);
        void menuSelectionChanged(bool isIncluded);
        MenuElement[] getSubElements();
        java.awt.Component getComponent();
    }

    public partial class MenuSelectionManager : java.lang.Object
    {
        private static readonly MenuSelectionManager instance = new MenuSelectionManager();
        private MenuElement[] selection = new MenuElement[0];
        private readonly List<javax.swing.@event.ChangeListener> listeners = new List<javax.swing.@event.ChangeListener>();
        public static MenuSelectionManager defaultManager() => instance;
        public virtual void setSelectedPath(MenuElement[] path)
        {
            MenuElement[] old = selection;
            selection = path ?? new MenuElement[0];
            // Old and new paths are compared by membership, not by position. Swing finds the first
            // index where the paths differ, notifies the dropped elements from the end backwards,
            // and then notifies the new ones in order.
            foreach (var e in old) if (global::System.Array.IndexOf(selection, e) < 0) e.menuSelectionChanged(false);
            foreach (var e in selection) if (global::System.Array.IndexOf(old, e) < 0) e.menuSelectionChanged(true);
            var ev = new javax.swing.@event.ChangeEvent(this);
            foreach (var l in listeners.ToArray()) l.stateChanged(ev);
        }
        public virtual MenuElement[] getSelectedPath() => (MenuElement[])selection.Clone();
        public virtual void clearSelectedPath() => setSelectedPath(null);
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => listeners.Remove(l);
        public virtual bool isComponentPartOfCurrentMenu(java.awt.Component c)
        {
            foreach (var e in selection) if (e.getComponent() == c || (e.getComponent() is java.awt.Container ct && ct.isAncestorOf(c))) return true;
            return false;
        }
    }

    public partial class JMenuItem : AbstractButton, MenuElement
    {
        private KeyStroke accelerator;
        private bool armedState;

        public JMenuItem() : this(null, (Icon)null) { }
        public JMenuItem(Icon icon) : this(null, icon) { }
        public JMenuItem(string text) : this(text, (Icon)null) { }
        public JMenuItem(Action a) : this() { setAction(a); }
        public JMenuItem(string text, Icon icon)
        {
            setModel(new DefaultButtonModel());
            init(text, icon);
        }
        public JMenuItem(string text, int mnemonic) : this(text, (Icon)null) { setMnemonic(mnemonic); }
        protected JMenuItem(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override void init(string text, Icon icon)
        {
            base.init(text, icon);
            setFocusPainted(false);
            setHorizontalTextPosition(SwingConstants.TRAILING);
            setHorizontalAlignment(SwingConstants.LEADING);
        }
        public override string getUIClassID() => "MenuItemUI";
        public virtual void setArmed(bool b) { armedState = b; getModel()?.setArmed(b); }
        public virtual bool isArmed() => getModel()?.isArmed() ?? armedState;
        public virtual void setAccelerator(KeyStroke keyStroke) { var old = accelerator; accelerator = keyStroke; firePropertyChange("accelerator", old, keyStroke); }
        public virtual KeyStroke getAccelerator() => accelerator;
        protected override void configurePropertiesFromAction(Action a)
        {
            base.configurePropertiesFromAction(a);
            if (a?.getValue(Action.ACCELERATOR_KEY) is KeyStroke ks) setAccelerator(ks);
        }
        /// <summary>
        /// Both handlers do nothing here, so mouse drags and menu keys reach no listener; Swing's
        /// JMenuItem turns them into MenuDragMouseEvent and MenuKeyEvent and handles mnemonics.
        /// </summary>
        public virtual void processMouseEvent(java.awt.@event.MouseEvent e, MenuElement[] path, MenuSelectionManager manager) { }
        public virtual void processKeyEvent(java.awt.@event.KeyEvent e, MenuElement[] path, MenuSelectionManager manager) { }
        public virtual void menuSelectionChanged(bool isIncluded) => setArmed(isIncluded);
        public virtual MenuElement[] getSubElements() => new MenuElement[0];
        public virtual java.awt.Component getComponent() => this;
    }

    public partial class JCheckBoxMenuItem : JMenuItem
    {
        public JCheckBoxMenuItem() : this(null, null, false) { }
        public JCheckBoxMenuItem(Icon icon) : this(null, icon, false) { }
        public JCheckBoxMenuItem(string text) : this(text, null, false) { }
        public JCheckBoxMenuItem(Action a) : this() { setAction(a); }
        public JCheckBoxMenuItem(string text, Icon icon) : this(text, icon, false) { }
        public JCheckBoxMenuItem(string text, bool b) : this(text, null, b) { }
        public JCheckBoxMenuItem(string text, Icon icon, bool b) : base(text, icon)
        {
            setModel(new JToggleButton.ToggleButtonModel());
            setSelected(b);
        }
        public virtual bool getState() => isSelected();
        public virtual void setState(bool b) => setSelected(b);
        public override string getUIClassID() => "CheckBoxMenuItemUI";
    }

    public partial class JRadioButtonMenuItem : JMenuItem
    {
        public JRadioButtonMenuItem() : this(null, null, false) { }
        public JRadioButtonMenuItem(Icon icon) : this(null, icon, false) { }
        public JRadioButtonMenuItem(string text) : this(text, null, false) { }
        public JRadioButtonMenuItem(Action a) : this() { setAction(a); }
        public JRadioButtonMenuItem(string text, Icon icon) : this(text, icon, false) { }
        public JRadioButtonMenuItem(string text, bool selected) : this(text, null, selected) { }
        public JRadioButtonMenuItem(Icon icon, bool selected) : this(null, icon, selected) { }
        public JRadioButtonMenuItem(string text, Icon icon, bool selected) : base(text, icon)
        {
            setModel(new JToggleButton.ToggleButtonModel());
            setSelected(selected);
        }
        public override string getUIClassID() => "RadioButtonMenuItemUI";
    }

    public partial class JMenu : JMenuItem
    {
        private JPopupMenu popupMenu;
        private int delay = 200;
        private readonly List<javax.swing.@event.MenuListener> menuListeners = new List<javax.swing.@event.MenuListener>();

        public JMenu() : this("") { }
        public JMenu(string s) : base(s) { }
        public JMenu(Action a) : this("") { setAction(a); }
        public JMenu(string s, bool b) : this(s) { }
        public override string getUIClassID() => "MenuUI";
        public virtual bool isPopupMenuVisible() => popupMenu != null && popupMenu.isVisible();
        /// <summary>
        /// Only toggles visibility: Swing shows the popup through show at a computed origin below
        /// or beside the menu, and only while the menu is showing.
        /// </summary>
        public virtual void setPopupMenuVisible(bool b) { if (b != isPopupMenuVisible()) getPopupMenu().setVisible(b); }
        public virtual int getDelay() => delay;
        public virtual void setMenuLocation(int x, int y) { getPopupMenu().setLocation(x, y); }
        public virtual void setDelay(int d) => delay = d;
        private JPopupMenu ensurePopupMenuCreated()
        {
            if (popupMenu == null) { popupMenu = new JPopupMenu(); popupMenu.setInvoker(this); }
            return popupMenu;
        }
        public virtual JMenuItem add(JMenuItem menuItem) { ensurePopupMenuCreated(); return popupMenu.add(menuItem); }
        public override java.awt.Component add(java.awt.Component c) { ensurePopupMenuCreated(); popupMenu.add(c); return c; }
        public override java.awt.Component add(java.awt.Component c, int index) { ensurePopupMenuCreated(); popupMenu.add(c, index); return c; }
        public virtual JMenuItem add(string s) => add(new JMenuItem(s));
        public virtual JMenuItem add(Action a) { var mi = new JMenuItem(a); add(mi); return mi; }
        public virtual void addSeparator() { ensurePopupMenuCreated(); popupMenu.addSeparator(); }
        /// <summary>
        /// No check on pos here or in getItem; Swing throws IllegalArgumentException for a negative
        /// index.
        /// </summary>
        public virtual void insert(string s, int pos) { ensurePopupMenuCreated(); popupMenu.insert(new JMenuItem(s), pos); }
        public virtual JMenuItem insert(JMenuItem mi, int pos) { ensurePopupMenuCreated(); popupMenu.insert(mi, pos); return mi; }
        public virtual void insertSeparator(int index) { ensurePopupMenuCreated(); popupMenu.insert(new JPopupMenu.Separator(), index); }
        public virtual JMenuItem getItem(int pos) => getMenuComponent(pos) as JMenuItem;
        public virtual int getItemCount() => getMenuComponentCount();
        public virtual bool isTearOff() => throw new java.lang.Error("boolean isTearOff() {} not yet implemented");
        public virtual void remove(JMenuItem item) => popupMenu?.remove(item);
        public override void remove(int pos) => popupMenu?.remove(pos);
        public override void remove(java.awt.Component c) => popupMenu?.remove(c);
        public override void removeAll() => popupMenu?.removeAll();
        public virtual int getMenuComponentCount() => popupMenu?.getComponentCount() ?? 0;
        public virtual java.awt.Component getMenuComponent(int n) => popupMenu?.getComponent(n);
        public virtual java.awt.Component[] getMenuComponents() => popupMenu?.getComponents() ?? new java.awt.Component[0];
        public virtual bool isTopLevelMenu() => getParent() is JMenuBar;
        public virtual bool isMenuComponent(java.awt.Component c) => c == this || (popupMenu != null && popupMenu.isAncestorOf(c));
        public virtual JPopupMenu getPopupMenu() => ensurePopupMenuCreated();
        public virtual void addMenuListener(javax.swing.@event.MenuListener l) { if (l != null) menuListeners.Add(l); }
        public virtual void removeMenuListener(javax.swing.@event.MenuListener l) => menuListeners.Remove(l);
        public virtual javax.swing.@event.MenuListener[] getMenuListeners() => menuListeners.ToArray();
        protected virtual void fireMenuSelected() { var e = new javax.swing.@event.MenuEvent(this); foreach (var l in menuListeners.ToArray()) l.menuSelected(e); }
        protected virtual void fireMenuDeselected() { var e = new javax.swing.@event.MenuEvent(this); foreach (var l in menuListeners.ToArray()) l.menuDeselected(e); }
        protected virtual void fireMenuCanceled() { var e = new javax.swing.@event.MenuEvent(this); foreach (var l in menuListeners.ToArray()) l.menuCanceled(e); }
        /// <summary>
        /// Menu events fire on every call, even when the selection is unchanged; Swing fires
        /// menuSelected or menuDeselected only when the model's selected state actually changes.
        /// </summary>
        public override void menuSelectionChanged(bool isIncluded) { setSelected(isIncluded); if (isIncluded) fireMenuSelected(); else fireMenuDeselected(); }
        public override MenuElement[] getSubElements() => popupMenu == null ? new MenuElement[0] : new MenuElement[] { popupMenu };
        public override void setAccelerator(KeyStroke keyStroke) => throw new java.lang.Error("setAccelerator() is not defined for JMenu.  Use setMnemonic() instead.");
    }

    public partial class JMenuBar : JComponent, MenuElement
    {
        public JMenuBar() { setLayout(new BoxLayout(this, BoxLayout.LINE_AXIS)); }
        public override string getUIClassID() => "MenuBarUI";
        public virtual JMenu add(JMenu c) { base.add(c); return c; }
        public virtual JMenu getMenu(int index) => getComponent(index) as JMenu;
        public virtual int getMenuCount() => getComponentCount();
        public virtual void setHelpMenu(JMenu menu) => throw new java.lang.Error("setHelpMenu() not yet implemented.");
        public virtual JMenu getHelpMenu() => throw new java.lang.Error("getHelpMenu() not yet implemented.");
        /// <summary>
        /// Always false here; Swing's JMenuBar answers from its single-selection model.
        /// </summary>
        public virtual bool isSelected() => false;
        public virtual void processMouseEvent(java.awt.@event.MouseEvent @event, MenuElement[] path, MenuSelectionManager manager) { }
        public virtual void processKeyEvent(java.awt.@event.KeyEvent e, MenuElement[] path, MenuSelectionManager manager) { }
        public virtual void menuSelectionChanged(bool isIncluded) { }
        public virtual MenuElement[] getSubElements()
        {
            var result = new List<MenuElement>();
            foreach (var c in getComponents()) if (c is MenuElement m) result.Add(m);
            return result.ToArray();
        }
        public virtual java.awt.Component getComponent() => this;
    }

    public partial class JPopupMenu : JComponent, MenuElement
    {
        private java.awt.Component invoker;
        private string label;
        private bool lightWeightPopup = true;
        private bool popupVisible;
        private int desiredLocationX, desiredLocationY;
        private readonly List<javax.swing.@event.PopupMenuListener> popupListeners = new List<javax.swing.@event.PopupMenuListener>();
        private SingleSelectionModel selectionModel = new DefaultSingleSelectionModel();

        public JPopupMenu() : this(null) { }
        public JPopupMenu(string label) { this.label = label; setFocusTraversalKeysEnabled(false); base.setVisible(false); }
        protected JPopupMenu(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The flag is ignored, and the getter always returns true; Swing keeps a static default
        /// that new popups start from.
        /// </summary>
        public static void setDefaultLightWeightPopupEnabled(bool aFlag) { }
        public static bool getDefaultLightWeightPopupEnabled() => true;
        public override string getUIClassID() => "PopupMenuUI";
        public virtual SingleSelectionModel getSelectionModel() => selectionModel;
        public virtual void setSelectionModel(SingleSelectionModel model) => selectionModel = model;
        public virtual JMenuItem add(JMenuItem menuItem) { base.add(menuItem); return menuItem; }
        public virtual JMenuItem add(string s) => add(new JMenuItem(s));
        public virtual JMenuItem add(Action a) { JMenuItem mi = createActionComponent(a); mi.setAction(a); add(mi); return mi; }
        protected virtual JMenuItem createActionComponent(Action a)
        {
            var mi = new JMenuItem();
            mi.setHorizontalTextPosition(SwingConstants.TRAILING);
            mi.setVerticalTextPosition(SwingConstants.CENTER);
            return mi;
        }
        public virtual void insert(Action a, int index) => insert(new JMenuItem(a), index);
        public virtual void insert(java.awt.Component component, int index) => base.add(component, index);
        public virtual void addSeparator() => add(new Separator());
        public virtual void setLightWeightPopupEnabled(bool aFlag) => lightWeightPopup = aFlag;
        public virtual bool isLightWeightPopupEnabled() => lightWeightPopup;
        public virtual string getLabel() => label;
        public virtual void setLabel(string label) { string old = this.label; this.label = label; firePropertyChange("label", old, label); }
        public virtual void addPopupMenuListener(javax.swing.@event.PopupMenuListener l) { if (l != null) popupListeners.Add(l); }
        public virtual void removePopupMenuListener(javax.swing.@event.PopupMenuListener l) => popupListeners.Remove(l);
        public virtual javax.swing.@event.PopupMenuListener[] getPopupMenuListeners() => popupListeners.ToArray();
        protected virtual void firePopupMenuWillBecomeVisible() { var e = new javax.swing.@event.PopupMenuEvent(this); foreach (var l in popupListeners.ToArray()) l.popupMenuWillBecomeVisible(e); }
        protected virtual void firePopupMenuWillBecomeInvisible() { var e = new javax.swing.@event.PopupMenuEvent(this); foreach (var l in popupListeners.ToArray()) l.popupMenuWillBecomeInvisible(e); }
        protected virtual void firePopupMenuCanceled() { var e = new javax.swing.@event.PopupMenuEvent(this); foreach (var l in popupListeners.ToArray()) l.popupMenuCanceled(e); }
        public virtual void pack() => setSize(getPreferredSize());
        /// <summary>
        /// No popup window is created, and the MenuSelectionManager path is left alone; Swing shows
        /// the menu in a Popup and, for a standalone popup menu, sets or clears the selected path.
        /// </summary>
        public override void setVisible(bool b)
        {
            if (b == isVisible()) return;
            if (b) firePopupMenuWillBecomeVisible(); else firePopupMenuWillBecomeInvisible();
            popupVisible = b;
            base.setVisible(b);
            firePropertyChange("visible", !b, b);
        }
        public override bool isVisible() => popupVisible;
        public virtual java.awt.Component getInvoker() => invoker;
        public virtual void setInvoker(java.awt.Component invoker) => this.invoker = invoker;
        /// <summary>
        /// x and y are used as the location as given; Swing treats them as coordinates in the
        /// invoker's space and adds the invoker's location on screen.
        /// </summary>
        public virtual void show(java.awt.Component invoker, int x, int y)
        {
            setInvoker(invoker);
            desiredLocationX = x; desiredLocationY = y;
            setLocation(x, y);
            setVisible(true);
        }
        public virtual void setPopupSize(java.awt.Dimension d) { setPreferredSize(d); }
        public virtual void setPopupSize(int width, int height) => setPopupSize(new java.awt.Dimension(width, height));
        public virtual void setSelected(java.awt.Component sel) => selectionModel.setSelectedIndex(getComponentIndex(sel));
        public virtual java.awt.Component getComponentAtIndex(int i) => getComponent(i);
        public virtual int getComponentIndex(java.awt.Component c)
        {
            for (int i = 0; i < getComponentCount(); i++) if (getComponent(i) == c) return i;
            return -1;
        }
        /// <summary>
        /// Fixed at true, and setBorderPainted ignores its argument, where Swing stores and returns
        /// the flag.
        /// </summary>
        public virtual bool isBorderPainted() => true;
        public virtual void setBorderPainted(bool b) { }
        public virtual java.awt.Insets getMargin() => new java.awt.Insets(0, 0, 0, 0);
        public virtual bool isPopupTrigger(java.awt.@event.MouseEvent e) => e.isPopupTrigger();
        public virtual void processMouseEvent(java.awt.@event.MouseEvent @event, MenuElement[] path, MenuSelectionManager manager) { }
        public virtual void processKeyEvent(java.awt.@event.KeyEvent e, MenuElement[] path, MenuSelectionManager manager) { }
        /// <summary>
        /// Only hides the popup; Swing also shows or hides the popup through the invoking JMenu's
        /// setPopupMenuVisible when the invoker is a JMenu.
        /// </summary>
        public virtual void menuSelectionChanged(bool isIncluded) { if (!isIncluded && isVisible()) setVisible(false); }
        public virtual MenuElement[] getSubElements()
        {
            var result = new List<MenuElement>();
            foreach (var c in getComponents()) if (c is MenuElement m) result.Add(m);
            return result.ToArray();
        }
        public virtual java.awt.Component getComponent() => this;

        public partial class Separator : JSeparator
        {
            public Separator() : base(HORIZONTAL_) { }
            private const int HORIZONTAL_ = 0;
            public override string getUIClassID() => "PopupMenuSeparatorUI";
        }
    }

    public partial class JSeparator : JComponent, SwingConstants
    {
        private int orientation;
        public JSeparator() : this(0) { }
        public JSeparator(int orientation)
        {
            if (orientation != 0 && orientation != 1) throw new java.lang.IllegalArgumentException("orientation must be one of: VERTICAL, HORIZONTAL");
            this.orientation = orientation;
            setFocusable(false);
        }
        public override string getUIClassID() => "SeparatorUI";
        public virtual int getOrientation() => orientation;
        /// <summary>
        /// No check and no revalidate or repaint: Swing returns early on an unchanged value, throws
        /// IllegalArgumentException for anything but HORIZONTAL or VERTICAL, and revalidates and
        /// repaints after the change.
        /// </summary>
        public virtual void setOrientation(int orientation) { int old = this.orientation; this.orientation = orientation; firePropertyChange("orientation", old, orientation); }
    }

    public partial interface SingleSelectionModel
    {
        int getSelectedIndex();
        void setSelectedIndex(int index);
        void clearSelection();
        bool isSelected();
        void addChangeListener(javax.swing.@event.ChangeListener listener);
        void removeChangeListener(javax.swing.@event.ChangeListener listener);
    }

    public partial class DefaultSingleSelectionModel : java.lang.Object, SingleSelectionModel, java.io.Serializable.__Interface
    {
        private int index = -1;
        private readonly List<javax.swing.@event.ChangeListener> listeners = new List<javax.swing.@event.ChangeListener>();
        public virtual int getSelectedIndex() => index;
        public virtual void setSelectedIndex(int index) { if (this.index != index) { this.index = index; fireStateChanged(); } }
        public virtual void clearSelection() => setSelectedIndex(-1);
        public virtual bool isSelected() => index != -1;
        public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) listeners.Add(l); }
        public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => listeners.Remove(l);
        protected virtual void fireStateChanged() { var e = new javax.swing.@event.ChangeEvent(this); for (int i = listeners.Count - 1; i >= 0; i--) listeners[i].stateChanged(e); }
    }
}
