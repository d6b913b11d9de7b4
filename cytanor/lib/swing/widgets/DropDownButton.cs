/*
 * Builds a split button: a main JButton shows one current Action, and an arrow button opens a
 * popup menu holding every Action given to setActions. One shared listener takes clicks from the
 * main button, the arrow and each menu item. Picking an item makes its Action current. When
 * propagation is on, clicks on the main button and on menu items are re-sent to the listeners
 * registered on this panel, with this panel as the source. setActions rebuilds the menu and sizes
 * the main button to fit the largest action before it picks the current one, so the button keeps
 * its size when the current action changes.
 */
using cytanor.lib.core;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.plaf.basic;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.widgets
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class DropDownButton : JPanel
	{
		[HideFromJava]
		static DropDownButton()
		{
		}

		[HideFromJava]
		protected DropDownButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Key looked up on the current Action; when its value is an Icon, setCurrentAction puts it
		/// on the main button after the Action has been set.
		/// </summary>
		public const string INVOCATION_ICON = "icon.invocation";
		/// <summary>
		/// Copy of the array passed to setActions; actionsmenu holds the menu item made for the
		/// Action at the same index.
		/// </summary>
		private Action[] actions;
		private JMenuItem[] actionsmenu;
		private JPopupMenu menu;
		private JButton button;
		private ArrowButton arrowbutton;
		/// <summary>
		/// Single listener shared by the main button, the arrow button and every menu item; it
		/// tells them apart by the event source.
		/// </summary>
		private DropDownButton.DropDownButtonListener listener;
		private bool menuBelow;
		private bool onlyIcons;
		/// <summary>
		/// External listeners notified by fireActionPerformed, kept apart from the listeners on the
		/// inner buttons.
		/// </summary>
		private Vector actionListenerList;
		private string actionCommand;
		/// <summary>
		/// While false, clicks on the main button or on a menu item are not forwarded to
		/// actionListenerList.
		/// </summary>
		private bool isButtonActionsEnabled;

		[LineNumberTable(new byte[]
		{
			159, 122, 162, 112, 103, 105
		})]
		public DropDownButton(): base(new BorderLayout(0, 0))
		{
			// init must run before setup, because setup registers the listener that init creates.
			this.init();
			this.setup();
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 105, 109, 105, 107
		})]
		public DropDownButton(List actions, Action defaction): this()
		{
			// The array is sized from the list first, so toArray fills it in list order.
			Action[] array = new Action[actions.size()];
			actions.toArray(array);
			this.setActions(array, defaction);
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 130, 109, 109, 110, 108, 104, 104, 104, 
			104
		})]
		private void init()
		{
			this.actions = new Action[0];
			this.actionsmenu = new JMenuItem[0];
			this.listener = new DropDownButton.DropDownButtonListener(this);
			this.actionListenerList = new Vector();
			this.menuBelow = true;
			this.onlyIcons = false;
			this.isButtonActionsEnabled = false;
			this.actionCommand = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 59, 97, 67, 109, 100, 150, 244, 60, 231,
			71
		})]
		private void setListeners(bool dolisten)
		{
			// Adds or removes the shared listener on every current menu item; setActions removes
			// it before replacing actionsmenu, so items of the old menu stop reporting.
			int num = dolisten ? 1 : 0;
			int num2 = 0;
			while (true)
			{
				if (num2 >= this.actionsmenu.Length)
				{
					break;
				}
				if (num != 0)
				{
					this.actionsmenu[num2].addActionListener(this.listener);
				}
				else
				{
					this.actionsmenu[num2].removeActionListener(this.listener);
				}
				num2++;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 66, 110, 109, 108, 109, 117, 117, 114,
			114, 109, 109, 109, 114, 114, 104, 114, 116
		})]
		private void setup()
		{
			// The main button drops its text in icon-only mode; see DropDownButtonButton.
			this.button = new DropDownButton.DropDownButtonButton(this);
			this.arrowbutton = new ArrowButton(3);
			this.menu = new JPopupMenu();
			this.arrowbutton.setFocusable(false);
			this.arrowbutton.setBorder(BorderFactory.createEmptyBorder(0, 2, 0, 2));
			this.button.setBorder(BorderFactory.createEmptyBorder(0, 2, 0, 2));
			this.button.addActionListener(this.listener);
			this.arrowbutton.addActionListener(this.listener);
			this.arrowbutton.setDeltaX(4);
			this.button.setRolloverEnabled(true);
			this.arrowbutton.setRolloverEnabled(true);
			// The empty borders set above are replaced here by a rollover border padded by one
			// pixel on each side.
			this.button.setBorder(this.createCompoundButtonBorder());
			this.arrowbutton.setBorder(this.createCompoundButtonBorder());
			this.setBorder(null);
			// With BorderLayout, the main button takes the remaining width and the arrow sits at
			// the right edge.
			this.add(this.button, "Center");
			this.add(this.arrowbutton, "East");
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 162, 99, 100, 99, 100, 100, 101, 114,
			112, 108, 123, 104, 111, 111, 111, 111, 113, 145,
			102, 110, 110, 110, 111, 111, 111, 111, 113, 241,
			43, 236, 88, 110, 104, 115, 115, 115, 115, 117,
			149, 115, 115, 119
		})]
		private void updateSizes()
		{
			// Widths start at 0 and heights at 16, so with no actions the button is only as wide
			// as its insets and 16 plus insets high.
			int num = 0;
			int num2 = 16;
			int num3 = 0;
			int num4 = 16;
			int num5 = 0;
			int num6 = 16;
			// The sizes stored by the previous call are cleared, so they are not read back and
			// padded with the insets again.
			this.button.setMinimumSize(null);
			this.button.setPreferredSize(null);
			this.button.setSize(0, 0);
			for (int i = 0; i < this.actions.Length; i++)
			{
				// Each action is made current in turn so the button measures with it; the loop
				// leaves the last action on the button, and setActions sets the real current
				// action afterwards.
				this.setCurrentAction(this.actions[i]);
				// In icon-only mode only the small icon counts, so minimum, preferred and current
				// size all get the same values.
				if (this.onlyIcons)
				{
					Icon icon = (Icon)this.actions[i].getValue("SmallIcon");
					if (icon != null)
					{
						num = Math.max(num, icon.getIconWidth());
						num2 = Math.max(num2, icon.getIconHeight());
						num3 = Math.max(num3, icon.getIconWidth());
						num4 = Math.max(num4, icon.getIconHeight());
						num5 = Math.max(num5, icon.getIconWidth());
						num6 = Math.max(num6, icon.getIconHeight());
					}
				}
				else
				{
					Dimension minimumSize = this.button.getMinimumSize();
					Dimension preferredSize = this.button.getPreferredSize();
					Dimension size = this.button.getSize();
					num = Math.max(num, minimumSize.width);
					num2 = Math.max(num2, minimumSize.height);
					num3 = Math.max(num3, preferredSize.width);
					num4 = Math.max(num4, preferredSize.height);
					num5 = Math.max(num5, size.width);
					num6 = Math.max(num6, size.height);
				}
			}
			// Insets are added once, after the loop. Example: icons of 24x20 and 16x12 with
			// 3-pixel insets on each side give 30x26 for all three sizes in icon-only mode.
			Insets insets = this.button.getInsets();
			if (insets != null)
			{
				num += insets.left + insets.right;
				num2 += insets.top + insets.bottom;
				num3 += insets.left + insets.right;
				num4 += insets.top + insets.bottom;
				num5 += insets.left + insets.right;
				num6 += insets.top + insets.bottom;
			}
			this.button.setMinimumSize(new Dimension(num, num2));
			this.button.setPreferredSize(new Dimension(num3, num4));
			this.button.setSize(new Dimension(num5, num6));
		}

		[LineNumberTable(new byte[]
		{
			159, 39, 98, 103
		})]
		private CompoundBorder createCompoundButtonBorder()
		{
			UIDefaults lookAndFeelDefaults = UIManager.getLookAndFeelDefaults();
			// Colors are read from the look and feel that is active when the border is built.
			return new CompoundBorder(new BasicBorders.RolloverButtonBorder(lookAndFeelDefaults.getColor("controlShadow"), lookAndFeelDefaults.getColor("controlDkShadow"), lookAndFeelDefaults.getColor("controlHighlight"), lookAndFeelDefaults.getColor("controlLtHighlight")), new EmptyBorder(1, 1, 1, 1));
		}

		[LineNumberTable(404)]
		public virtual string getActionCommand()
		{
			return this.actionCommand;
		}

		[LineNumberTable(new byte[]
		{
			159, 85, 130, 136, 110, 110, 177, 172, 104, 55,
			199, 167, 105, 166, 136, 138
		})]
		public virtual void setActions(Action[] newactions, Action defaction)
		{
			// Listeners come off the old items before actionsmenu is replaced, because afterwards
			// the old items can no longer be reached.
			this.setListeners(false);
			this.actionsmenu = new JMenuItem[newactions.Length];
			this.actions = new Action[newactions.Length];
			ByteCodeHelper.arraycopy(newactions, 0, this.actions, 0, newactions.Length);
			this.menu.removeAll();
			for (int i = 0; i < newactions.Length; i++)
			{
				// JPopupMenu.add(Action) creates a menu item bound to that Action and returns it;
				// setListeners needs it kept here.
				this.actionsmenu[i] = this.menu.add(newactions[i]);
			}
			// Sizing runs before the current action is chosen because updateSizes leaves the last
			// action on the button.
			this.updateSizes();
			// A null default falls back to the first action; with an empty array it stays null,
			// and setCurrentAction then clears the button's action.
			if (defaction == null && newactions.Length > 0)
			{
				defaction = newactions[0];
			}
			this.setCurrentAction(defaction);
			this.setListeners(true);
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 162, 109, 99, 109, 101, 103, 131, 100,
			109, 109, 105, 180
		})]
		public virtual void setCurrentAction(Action newcurrent)
		{
			// The button is changed only when the new Action differs by equals from the current
			// one: null to null does nothing, and non-null to null clears it.
			Action action = this.button.getAction();
			bool flag = false;
			if (action != null)
			{
				if (!Object.instancehelper_equals(action, newcurrent))
				{
					flag = true;
				}
			}
			else if (action == null && newcurrent != null)
			{
				flag = true;
			}
			if (flag)
			{
				this.button.setAction(newcurrent);
				// When the Action holds no Icon under INVOCATION_ICON, the icon set by setAction
				// stays.
				object value = (newcurrent != null) ? newcurrent.getValue("icon.invocation") : null;
				if (value is Icon)
				{
					this.button.setIcon((Icon)value);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 162, 107
		})]
		public DropDownButton(List actions): this(actions, null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 162, 110
		})]
		public virtual void addActionListener(ActionListener listener)
		{
			this.actionListenerList.add(listener);
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 66, 110
		})]
		public virtual void removeActionListener(ActionListener listener)
		{
			this.actionListenerList.remove(listener);
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 66, 113, 114, 110, 104, 100, 136, 127,
			0, 104, 42, 199
		})]
		protected internal virtual void fireActionPerformed(ActionEvent @event)
		{
			if (!this.actionListenerList.isEmpty())
			{
				// The listeners are copied to an array first, so a listener can add or remove
				// listeners while it is being notified.
				ActionListener[] array = new ActionListener[this.actionListenerList.size()];
				this.actionListenerList.toArray(array);
				// The incoming command is kept; the one given to setActionCommand applies only
				// when it is null.
				string text = @event.getActionCommand();
				if (text == null)
				{
					text = this.getActionCommand();
				}
				// 1001 is ActionEvent.ACTION_PERFORMED; the source becomes this panel, while the
				// time and modifiers come from the original click.
				ActionEvent newEvent = new ActionEvent(this, 1001, text, @event.getWhen(), @event.getModifiers());
				for (int i = 0; i < array.Length; i++)
				{
					ActionListener actionListener = array[i];
					actionListener.actionPerformed(newEvent);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 161, 67, 104
		})]
		public virtual void setMenuBelow(bool newmenubelow)
		{
			int num = newmenubelow ? 1 : 0;
			// Read when the arrow is clicked: true opens the menu under the panel, false opens it
			// at the panel's top edge.
			this.menuBelow = (num != 0);
		}

		[LineNumberTable(163)]
		public virtual bool isMenuBelow()
		{
			return this.menuBelow;
		}

		[LineNumberTable(208)]
		public virtual Action[] getActions()
		{
			// Returns the stored array itself.
			return this.actions;
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 130, 107
		})]
		public virtual void setActions(Action[] newactions)
		{
			// Passing null makes the first action the current one.
			this.setActions(newactions, null);
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 161, 67, 104, 109, 111
		})]
		public override void setEnabled(bool enabled)
		{
			// The inner buttons are set too, since setting the state of the panel alone does not
			// change its children.
			int num = enabled ? 1 : 0;
			base.setEnabled(num != 0);
			this.button.setEnabled(num != 0);
			this.arrowbutton.setEnabled(num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 53, 97, 67, 106, 104, 154
		})]
		public virtual void setOnlyIcons(bool newonlyicons)
		{
			int num = newonlyicons ? 1 : 0;
			// Rebuilds only on a real change; the button's current action is passed back so it
			// stays selected while sizes are worked out for the new mode.
			if (this.onlyIcons != (num != 0))
			{
				this.onlyIcons = (num != 0);
				this.setActions(this.actions, this.button.getAction());
			}
		}

		[LineNumberTable(368)]
		public virtual bool isOnlyIcons()
		{
			return this.onlyIcons;
		}

		[LineNumberTable(new byte[]
		{
			159, 48, 161, 67, 104
		})]
		public virtual void setPropagateActions(bool enable)
		{
			int num = enable ? 1 : 0;
			// True lets clicks on the main button and on menu items reach listeners added with
			// addActionListener.
			this.isButtonActionsEnabled = (num != 0);
		}

		[LineNumberTable(387)]
		public virtual bool isPropagateActions()
		{
			return this.isButtonActionsEnabled;
		}

		[LineNumberTable(new byte[]
		{
			159, 44, 162, 104
		})]
		public virtual void setActionCommand(string newactioncommand)
		{
			this.actionCommand = newactioncommand;
		}

		/// <summary>
		/// Main button whose text is hidden while the owner is in icon-only mode.
		/// </summary>
		[System.Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal class DropDownButtonButton : JButton
		{
			private DropDownButton owner;

			[LineNumberTable(421)]
			internal DropDownButtonButton(DropDownButton ddb)
			{
				this.owner = ddb;
			}

			[LineNumberTable(new byte[]
			{
				159, 35, 66, 122
			})]
			public override void setText(string text)
			{
				// setAction also sets the text through this method, so in icon-only mode the
				// Action's name never shows.
				base.setText((!this.owner.onlyIcons) ? text : null);
			}

			[HideFromJava]
			static DropDownButtonButton()
			{
			}

			[HideFromJava]
			protected DropDownButtonButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Sends events by source: the arrow opens the popup, the main button forwards, and any
		/// other source is handled as a menu item.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[] { "java.awt.event.ActionListener" })]
		internal class DropDownButtonListener : Object, ActionListener, EventListener
		{
			private DropDownButton owner;

			[LineNumberTable(new byte[]
			{
				159, 31, 66, 104, 178, 114, 121, 127, 18, 223,
				18, 159, 20, 113, 110, 239, 69, 104, 114, 110,
				207
			})]
			public virtual void actionPerformed(ActionEvent evt)
			{
				object objA = evt.getSource();
				if (objA == this.owner.arrowbutton)
				{
					// Stored sizes are cleared so getPreferredSize reflects the current items, not
					// a width forced on an earlier opening.
					this.owner.menu.setMinimumSize(null);
					this.owner.menu.setPreferredSize(null);
					Dimension preferredSize = this.owner.menu.getPreferredSize();
					// A menu narrower than the panel is widened to match. Example: a 120-wide
					// panel and a menu preferring 90x60 give a 120x60 menu, while a menu
					// preferring 150 keeps its own width.
					if (preferredSize.width < this.owner.getSize().width)
					{
						this.owner.menu.setMinimumSize(new Dimension(this.owner.getSize().width, preferredSize.height));
						this.owner.menu.setPreferredSize(new Dimension(this.owner.getSize().width, preferredSize.height));
					}
					// x is 0 so the menu lines up with the panel's left edge; y is the panel
					// height to open below, else 0.
					this.owner.menu.show(this.owner, 0, (!this.owner.menuBelow) ? 0 : this.owner.getHeight());
				}
				else if (objA == this.owner.button)
				{
					if (this.owner.isButtonActionsEnabled)
					{
						this.owner.fireActionPerformed(evt);
					}
				}
				else
				{
					// The listener is registered only on the two buttons and the menu items, so
					// any other source here is a menu item.
					JMenuItem jMenuItem = (JMenuItem)objA;
					// The picked item becomes the current action before forwarding, so later
					// clicks on the main button repeat it.
					this.owner.setCurrentAction(jMenuItem.getAction());
					if (this.owner.isButtonActionsEnabled)
					{
						this.owner.fireActionPerformed(evt);
					}
				}
			}

			[LineNumberTable(436)]
			internal DropDownButtonListener(DropDownButton ddb)
			{
				this.owner = ddb;
			}
		}
	}
}
