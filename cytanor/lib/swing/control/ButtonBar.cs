/*
 * Builds a horizontal button strip for a dialog-like panel, with per-control custom buttons on the
 * left and standard OK, Cancel, Help and Apply buttons on the right. The constructor asks a
 * ControlManager which standard buttons its controls want and adds only those. The bar then works
 * both ways through Java bean property events. Pressing a standard button fires a COMMIT,
 * ROLLBACK, HELP or APPLY event from the bar with new value "FIRE". Incoming events with those
 * names and "ENABLE" or "DISABLE" switch the matching action on or off, and a "SELECTED" event
 * replaces the custom buttons with the selected control's extra actions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.lib.core;
using cytanor.lib.util;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.control
{
	/// <summary>
	/// The bar is a JPanel and also a PropertyChangeListener, so one instance can both listen for
	/// SELECTED, COMMIT, ROLLBACK, HELP and APPLY changes and publish its own through the normal
	/// JComponent property-change mechanism.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.lib.swing.control.ControlBar" })]
	public class ButtonBar : JPanel, ControlBar, PropertyChangeListener, java.util.EventListener
	{
		// Lets the nested HelpAction reach the bar's protected firePropertyChange; the three
		// helpers further down do the same for commit, rollback and apply.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(48)]
		internal static void firePropertyChangeHelp(ButtonBar bb, string str, object obj1, object obj2)
		{
			bb.firePropertyChange(str, obj1, obj2);
		}

		// Needs the four buttons to exist already, which is why the constructor calls it last. The
		// controls' button masks are ORed, so a button appears if any control asks for it: bit 1
		// is OK, 2 Cancel, 4 Help, 8 Apply. For example, masks 3 and 8 give 11, which adds OK,
		// Cancel and Apply but not Help; with no controls the mask stays 0 and the right panel is
		// empty.
		[LineNumberTable(new byte[]
		{
			159, 103, 162, 113, 113, 113, 177, 99, 108, 48,
			167, 103, 102, 142, 102, 142, 102, 142, 102, 142,
			120, 103, 106, 49, 201, 110, 110, 109, 110
		})]
		private void initialize(ControlManager cm)
		{
			// These component names are the same keys the actions pass to the message lookup for
			// their labels.
			this.okButton.setName("solrivik.lib.ok");
			this.cancelButton.setName("solrivik.lib.cancel");
			this.helpButton.setName("solrivik.lib.help");
			this.applyButton.setName("solrivik.lib.apply");
			int num = 0;
			for (int i = 0; i < cm.getControlCount(); i++)
			{
				num |= cm.getControl(i).getButtons();
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			bool flag = (num & 1) != 0;
			if (flag)
			{
				arrayList.add(this.okButton);
			}
			bool flag2 = (num & 2) != 0;
			if (flag2)
			{
				arrayList.add(this.cancelButton);
			}
			bool flag3 = (num & 4) != 0;
			if (flag3)
			{
				arrayList.add(this.helpButton);
			}
			bool flag4 = (num & 8) != 0;
			if (flag4)
			{
				arrayList.add(this.applyButton);
			}
			// The list is built in fixed OK, Cancel, Help, Apply order, and
			// SwingFunctions.sortButtons then decides the order in which they are shown.
			JButton[] array = (JButton[])arrayList.toArray(new JButton[arrayList.size()]);
			SwingFunctions.sortButtons(array);
			for (int j = 0; j < array.Length; j++)
			{
				this.standardPanel.add(array[j]);
			}
			// BoxLayout axis 0 lays the three parts out left to right, and the horizontal glue
			// takes the spare width, pushing the standard panel to the right edge.
			this.setLayout(new BoxLayout(this, 0));
			this.add(this.customPanel);
			this.add(Box.createHorizontalGlue());
			this.add(this.standardPanel);
		}

		// Both inner panels use FlowLayout with 10-pixel horizontal and vertical gaps. The actions
		// are created first because each JButton takes its label and enabled state from the action
		// it wraps.
		[LineNumberTable(new byte[]
		{
			159, 105, 66, 233, 159, 161, 251, 69, 251, 69,
			237, 81, 237, 81, 237, 81, 237, 80, 215, 215,
			215, 247, 71, 106
		})]
		public ButtonBar(ControlManager manager)
		{
			this.customPanel = new JPanel(new FlowLayout(FlowLayout.LEFT, 10, 10));
			this.standardPanel = new JPanel(new FlowLayout(FlowLayout.RIGHT, 10, 10));
			this.commitAction = new ButtonBar.CommitAction(this);
			this.rollbackAction = new ButtonBar.RollbackAction(this);
			this.helpAction = new ButtonBar.HelpAction(this);
			this.applyAction = new ButtonBar.ApplyAction(this);
			this.okButton = new JButton(this.commitAction);
			this.cancelButton = new JButton(this.rollbackAction);
			this.helpButton = new JButton(this.helpAction);
			this.applyButton = new JButton(this.applyAction);
			this.initialize(manager);
		}

		// Handles incoming events by property name, checking each name independently. For COMMIT,
		// ROLLBACK, HELP and APPLY only the values "ENABLE" and "DISABLE" change anything, so any
		// other value, including the "FIRE" the bar sends itself, leaves the action as it was.
		// Disabling an action also disables the button built on it and any key binding from
		// registerActions that maps to it.
		[LineNumberTable(new byte[]
		{
			159, 90, 66, 118, 109, 108, 104, 111, 107, 143,
			159, 14, 110, 240, 58, 234, 79, 115, 115, 111,
			115, 173, 115, 115, 111, 115, 173, 115, 115, 111,
			115, 173, 115, 115, 111, 115, 175
		})]
		public virtual void propertyChange(PropertyChangeEvent evt)
		{
			bool flag = "SELECTED".Equals(evt.getPropertyName());
			if (flag)
			{
				// The new value must be a Control; its additional actions become the custom
				// buttons.
				Control control = (Control)evt.getNewValue();
				// Listeners must be detached before removeAll, because releaseCustomButtons finds
				// them through the panel's current components.
				this.releaseCustomButtons();
				this.customPanel.removeAll();
				javax.swing.Action[] additionalActions = control.getAdditionalActions();
				// A null or empty array leaves the custom panel empty.
				bool flag2 = additionalActions != null && additionalActions.Length > 0;
				if (flag2)
				{
					for (int i = 0; i < additionalActions.Length; i++)
					{
						JButton jButton = new JButton(additionalActions[i]);
						// The name joins a fixed prefix with the action's Name value, so an action
						// named "Print" gives "cytanor.lib.buttonbar.custom.Print".
						jButton.setName("cytanor.lib.buttonbar.custom." + additionalActions[i].getValue("Name"));
						this.customPanel.add(jButton);
						// Each button gets its own listener on its action, keeping the button's
						// enabled state in step with the action while the button is shown.
						additionalActions[i].addPropertyChangeListener(new ButtonBar.ActionStateListener(this, jButton));
					}
				}
				// Revalidate and repaint are needed because components were removed and added
				// after the panel had been laid out.
				this.customPanel.revalidate();
				this.customPanel.repaint();
			}
			bool flag3 = "COMMIT".Equals(evt.getPropertyName());
			if (flag3)
			{
				bool flag4 = evt.getNewValue().Equals("ENABLE");
				if (flag4)
				{
					this.commitAction.setEnabled(true);
				}
				else
				{
					bool flag5 = evt.getNewValue().Equals("DISABLE");
					if (flag5)
					{
						this.commitAction.setEnabled(false);
					}
				}
			}
			bool flag6 = "ROLLBACK".Equals(evt.getPropertyName());
			if (flag6)
			{
				bool flag7 = evt.getNewValue().Equals("ENABLE");
				if (flag7)
				{
					this.rollbackAction.setEnabled(true);
				}
				else
				{
					bool flag8 = evt.getNewValue().Equals("DISABLE");
					if (flag8)
					{
						this.rollbackAction.setEnabled(false);
					}
				}
			}
			bool flag9 = "HELP".Equals(evt.getPropertyName());
			if (flag9)
			{
				bool flag10 = "ENABLE".Equals(evt.getNewValue());
				if (flag10)
				{
					this.helpAction.setEnabled(true);
				}
				else
				{
					bool flag11 = "DISABLE".Equals(evt.getNewValue());
					if (flag11)
					{
						this.helpAction.setEnabled(false);
					}
				}
			}
			bool flag12 = "APPLY".Equals(evt.getPropertyName());
			if (flag12)
			{
				bool flag13 = "ENABLE".Equals(evt.getNewValue());
				if (flag13)
				{
					this.applyAction.setEnabled(true);
				}
				else
				{
					bool flag14 = "DISABLE".Equals(evt.getNewValue());
					if (flag14)
					{
						this.applyAction.setEnabled(false);
					}
				}
			}
		}

		// Makes OK the root pane's default button and binds Enter, Escape and F1 to the commit,
		// rollback and help actions while the window has focus; Apply gets no key. The string keys
		// only link the input map to the action map.
		[LineNumberTable(new byte[]
		{
			159, 75, 162, 141, 105, 116, 116, 116, 104, 114,
			114, 116
		})]
		public virtual void registerActions(JRootPane rootPane)
		{
			rootPane.setDefaultButton(this.okButton);
			InputMap inputMap = rootPane.getInputMap(JComponent.WHEN_IN_FOCUSED_WINDOW);
			inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0), "COMMIT");
			inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0), "ROLLBACK");
			inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_F1, 0), "HELP");
			ActionMap actionMap = rootPane.getActionMap();
			actionMap.put("COMMIT", this.commitAction);
			actionMap.put("ROLLBACK", this.rollbackAction);
			actionMap.put("HELP", this.helpAction);
		}

		// Detaches the ActionStateListener instances added to the actions of the current custom
		// buttons. A listener is removed only when it points to that same button, so listeners for
		// other buttons sharing the action stay. Components that are not JButtons, or whose action
		// is not an AbstractAction, are skipped.
		private void releaseCustomButtons()
		{
			java.awt.Component[] components = this.customPanel.getComponents();
			for (int i = 0; i < components.Length; i++)
			{
				JButton button = components[i] as JButton;
				AbstractAction action = (button == null) ? null : (button.getAction() as AbstractAction);
				if (action == null)
				{
					continue;
				}
				PropertyChangeListener[] listeners = action.getPropertyChangeListeners();
				for (int j = 0; j < listeners.Length; j++)
				{
					ButtonBar.ActionStateListener listener = listeners[j] as ButtonBar.ActionStateListener;
					if (listener != null && listener.button == button)
					{
						action.removePropertyChangeListener(listener);
					}
				}
			}
		}

		[LineNumberTable(289)]
		public virtual void setBarProperties(Properties properties)
		{
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(48)]
		internal static void firePropertyChangeCommit(ButtonBar bb, string str, object obj1, object obj2)
		{
			bb.firePropertyChange(str, obj1, obj2);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(48)]
		internal static void firePropertyChangeRollback(ButtonBar bb, string str, object obj1, object obj2)
		{
			bb.firePropertyChange(str, obj1, obj2);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(48)]
		internal static void firePropertyChangeApply(ButtonBar bb, string str, object obj1, object obj2)
		{
			bb.firePropertyChange(str, obj1, obj2);
		}

		// Deserialization constructor for the Serializable attribute; it only passes the data on
		// to JPanel.
		[HideFromJava]
		protected ButtonBar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// Holds the buttons for the selected control's extra actions and is rebuilt on each
		// SELECTED event.
		private JPanel customPanel;

		private JPanel standardPanel;

		// The actions are shared by the buttons and the root pane key bindings, so enabling or
		// disabling one affects both.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AbstractAction commitAction;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AbstractAction rollbackAction;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AbstractAction helpAction;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AbstractAction applyAction;

		private JButton okButton;

		private JButton cancelButton;

		private JButton helpButton;

		private JButton applyButton;

		// Copies an action's enabled flag onto one custom button whenever the action reports any
		// property change. The button field is also how releaseCustomButtons tells which listener
		// belongs to which button.
		[InnerClass(null, default(Modifiers))]
		[SpecialName]
		[EnclosingMethod(null, "propertyChange", "(Ljava.beans.PropertyChangeEvent;)V")]
		[Implements(new string[] { "java.beans.PropertyChangeListener" })]
		internal class ActionStateListener : object, PropertyChangeListener, java.util.EventListener
		{
			[LineNumberTable(219)]
			internal ActionStateListener(ButtonBar bar, JButton button)
			{
				this.bar = bar;
				this.button = button;
			}

			[LineNumberTable(new byte[]
			{
				159, 87, 130, 126
			})]
			public virtual void propertyChange(PropertyChangeEvent e)
			{
				// Reads the state through the button's current action rather than the event, so
				// the result is right whichever property changed.
				this.button.setEnabled(this.button.getAction().isEnabled());
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JButton button;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ButtonBar bar;
		}

		// Takes its label from the message lookup for the help key; pressing it fires HELP from
		// the bar.
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		[Serializable]
		[SpecialName]
		internal class HelpAction : AbstractAction
		{
			[LineNumberTable(new byte[]
			{
				159, 118, 98, 144, 127, 2, 115
			})]
			internal HelpAction(ButtonBar bb)
			{
				this.bar = bb;
				base.putValue("Name", LibBase.getInstance().msg("solrivik.lib.help", new object[0]));
				base.putValue("ActionCommandKey", "HELP");
			}

			[LineNumberTable(new byte[]
			{
				159, 116, 162, 126
			})]
			public override void actionPerformed(ActionEvent e)
			{
				// The old value is the bar itself, which never equals "FIRE", so the change is
				// always delivered.
				ButtonBar.firePropertyChangeHelp(this.bar, "HELP", this.bar, "FIRE");
			}

			[HideFromJava]
			protected HelpAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ButtonBar bar;
		}

		// Backs the OK button, the default button and the Enter key; its ActionCommandKey is
		// COMMIT.
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		[Serializable]
		[SpecialName]
		internal class CommitAction : AbstractAction
		{
			[LineNumberTable(new byte[]
			{
				159, 127, 162, 144, 127, 2, 115
			})]
			internal CommitAction(ButtonBar bb)
			{
				this.bar = bb;
				base.putValue("Name", LibBase.getInstance().msg("solrivik.lib.ok", new object[0]));
				base.putValue("ActionCommandKey", "COMMIT");
			}

			[LineNumberTable(new byte[]
			{
				159, 124, 98, 121
			})]
			public override void actionPerformed(ActionEvent e)
			{
				// A null old value means the event is delivered every time, even when the same
				// COMMIT was fired before.
				ButtonBar.firePropertyChangeCommit(this.bar, "COMMIT", null, "FIRE");
			}

			[HideFromJava]
			protected CommitAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ButtonBar bar;
		}

		// Backs the Cancel button and the Escape key; either one fires ROLLBACK with new value
		// "FIRE".
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		[Serializable]
		[SpecialName]
		internal class RollbackAction : AbstractAction
		{
			[LineNumberTable(new byte[]
			{
				159, 122, 66, 144, 127, 2, 115
			})]
			internal RollbackAction(ButtonBar bb)
			{
				this.bar = bb;
				base.putValue("Name", LibBase.getInstance().msg("solrivik.lib.cancel", new object[0]));
				base.putValue("ActionCommandKey", "ROLLBACK");
			}

			[LineNumberTable(new byte[]
			{
				159, 120, 130, 121
			})]
			public override void actionPerformed(ActionEvent e)
			{
				// As with commit, the null old value keeps repeated presses from being dropped.
				ButtonBar.firePropertyChangeRollback(this.bar, "ROLLBACK", null, "FIRE");
			}

			[HideFromJava]
			protected RollbackAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ButtonBar bar;
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		[Serializable]
		[SpecialName]
		internal class ApplyAction : AbstractAction
		{
			[LineNumberTable(new byte[]
			{
				159, 114, 130, 144, 127, 2, 115
			})]
			internal ApplyAction(ButtonBar bb)
			{
				this.bar = bb;
				base.putValue("Name", LibBase.getInstance().msg("solrivik.lib.apply", new object[0]));
				base.putValue("ActionCommandKey", "APPLY");
			}

			[LineNumberTable(new byte[]
			{
				159, 111, 66, 126
			})]
			public override void actionPerformed(ActionEvent e)
			{
				// Passing the bar as the old value makes every press produce an event, as for
				// help.
				ButtonBar.firePropertyChangeApply(this.bar, "APPLY", this.bar, "FIRE");
			}

			[HideFromJava]
			protected ApplyAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ButtonBar bar;
		}
	}
}
