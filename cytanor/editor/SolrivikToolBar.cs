/*
 * Wraps a JToolBar in a panel and moves toolbar buttons and separators that do not fit its width
 * into a popup menu, which opens from an expand button on the right edge. Container, component and
 * ancestor events on the toolbar and panel all feed into relayoutComponents. That method queues a
 * RelayoutRunnable on the Swing event thread. The runnable hides overflowing items and restores
 * ones that fit again, tracking each popup item's original component in extendMenus. The isWorking
 * and requireReLayout flags, together with the syncObj lock, stop event handlers from nesting a
 * pass inside a running one; they make the running pass repeat instead.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.@event;

namespace cytanor.editor
{
	/// <summary>
	/// Panel with a BorderLayout: the wrapped toolbar sits in the center, and the expand button is
	/// added to the east side only while at least one popup item is visible.
	/// </summary>
	[Serializable]
	public class SolrivikToolBar : JPanel
	{
		/// <summary>
		/// Opens the overflow popup when the expand button is clicked.
		/// </summary>
		[Serializable]
		internal class ExpandButtonAction : AbstractAction
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(137)]
			internal ExpandButtonAction(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[] { 159, 107, 130, 115, 159, 16 })]
			public override void actionPerformed(ActionEvent e)
			{
				// A click while the popup is already open does nothing. The popup is placed at x 0
				// and y equal to the button height, so it appears just below the button.
				if (!SolrivikToolBar.expandPopupOf(owner).isVisible())
				{
					SolrivikToolBar.expandPopupOf(owner).show(SolrivikToolBar.expandButtonOf(owner), 0, SolrivikToolBar.expandButtonOf(owner).getHeight());
				}
			}

			[HideFromJava]
			protected ExpandButtonAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Reacts to children being added to or removed from the wrapped toolbar.
		/// </summary>
		[Implements(new string[] { "java.awt.event.ContainerListener" })]
		internal class ToolBarContainerListener : ContainerListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(254)]
			internal ToolBarContainerListener(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[] { 159, 78, 130, 110, 110, 130, 115, 130, 115, 114, 112 })]
			public virtual void componentRemoved(ContainerEvent e)
			{
				// While a relayout pass runs, the handler only raises requireReLayout, so the
				// running loop does one more pass instead of starting another one.
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				// Nothing happens while the toolbar is not on screen, because its bounds are not
				// usable then; a later show or ancestor event schedules the relayout.
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				// syncObj is the same lock that RelayoutRunnable holds, so extendMenus and the
				// popup are not changed during a pass.
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					SolrivikToolBar.callRemovePopupComponent(owner, e.getChild());
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[] { 159, 74, 66, 110, 110, 130, 115, 130, 115, 114, 112 })]
			public virtual void componentAdded(ContainerEvent e)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					SolrivikToolBar.callAddPopupComponent(owner, e.getChild());
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// One relayout pass, queued through SwingUtilities.invokeLater. It loops until no event
		/// has asked for another pass while it was working.
		/// </summary>
		internal class RelayoutRunnable : java.lang.Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(319)]
			internal RelayoutRunnable(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[]
			{159, 61, 66, 115, 110, 145, 110, 110, 178, 146,
			109, 101, 134, 104, 134, 102, 115, 134, 118, 134,
			106, 106, 155, 104, 105, 109, 106, 106, 145, 147,
			106, 111, 127, 31, 111, 121, 175, 100, 127, 16,
			127, 2, 100, 131, 99, 101, 118, 245, 20, 234,
			115, 100, 124, 106, 131, 106, 108, 148, 237, 56,
			236, 76, 115, 109, 115, 134, 117, 122, 101, 134,
			106, 118, 117, 116, 110, 115, 100, 115, 237, 47,
			236, 86, 115, 109, 115, 134, 117, 122, 101, 131,
			106, 116, 110, 115, 100, 243, 50, 236, 81, 122,
			101, 100, 127, 9, 106, 100, 227, 61, 233, 71,
			101, 115, 190, 115, 183, 115, 110, 102, 112, 108,
			108
			})]
			public virtual void run()
			{
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					// The flag is raised first so the loop body runs at least once. Events that
					// arrive while isWorking is set raise it again and cause a repeat.
					SolrivikToolBar.setRequireReLayout(owner, true);
					while (SolrivikToolBar.requireReLayoutOf(owner))
					{
						SolrivikToolBar.setRequireReLayout(owner, false);
						SolrivikToolBar.setWorking(owner, true);
						Rectangle bounds = SolrivikToolBar.toolbarOf(owner).getBounds();
						Component[] components = SolrivikToolBar.toolbarOf(owner).getComponents();
						int i;
						// Scans from the right end and hides each button or separator whose x plus
						// preferred width goes past the toolbar width. It stops at the first one
						// that fits. For example, with a width of 300, a button at x 280 with a
						// preferred width of 30 reaches 310 and is hidden; one at x 250 reaches
						// 280 and ends the scan.
						for (i = components.Length - 1; i >= 0; i += -1)
						{
							if (components.Length == 0)
							{
								break;
							}
							if (i > components.Length - 1)
							{
								i = components.Length - 1;
							}
							Component component = components[i];
							// Only buttons and separators can overflow; any other component is
							// left where it is.
							if (!(component is AbstractButton) && !(component is JSeparator))
							{
								continue;
							}
							// A component with ignoreRepaint set is never moved here. When
							// restored or shown in the popup it stays hidden, because those steps
							// use !getIgnoreRepaint() as its visibility.
							if (component.getIgnoreRepaint())
							{
								continue;
							}
							if (!component.isVisible())
							{
								continue;
							}
							Rectangle bounds2 = component.getBounds();
							Dimension preferredSize = component.getPreferredSize();
							if (bounds2.x + preferredSize.width <= bounds.width)
							{
								break;
							}
							// A separator gets a plain menu item with no action; the popup
							// listener later disables it.
							JMenuItem jMenuItem = new JMenuItem();
							component.setVisible(false);
							if (component is AbstractButton)
							{
								AbstractButton abstractButton = (AbstractButton)component;
								// A button with an Action shares it with the menu item. Otherwise
								// extendAction forwards the item's clicks to the button's own
								// listeners.
								if (abstractButton.getAction() != null)
								{
									jMenuItem.setAction(abstractButton.getAction());
								}
								else
								{
									jMenuItem.addActionListener(SolrivikToolBar.extendActionOf(owner));
								}
								String text = abstractButton.getText();
								jMenuItem.setActionCommand(abstractButton.getActionCommand());
								// The label falls back to the tooltip and then to a single space.
								// An icon-only button with the tooltip "Bold" becomes the menu
								// text "Bold".
								jMenuItem.setText((text != null && text.Length != 0) ? text : ((abstractButton.getToolTipText() != null && abstractButton.getToolTipText().Length > 0) ? abstractButton.getToolTipText() : " "));
								jMenuItem.setIcon(abstractButton.getIcon());
								if (abstractButton.getToolTipText() != null && abstractButton.getToolTipText().Length > 0)
								{
									jMenuItem.setToolTipText(abstractButton.getToolTipText());
								}
							}
							// extendMenus is keyed by menu item, so checking whether a component
							// already has an item takes a linear scan of the values. The fresh
							// item is discarded if one exists.
							bool flag = false;
							Iterator iterator = SolrivikToolBar.extendMenusOf(owner).keySet().iterator();
							while (iterator.hasNext())
							{
								JMenuItem jMenuItem2 = (JMenuItem)iterator.next();
								if (SolrivikToolBar.extendMenusOf(owner).get(jMenuItem2).Equals(component))
								{
									flag = true;
									break;
								}
							}
							if (!flag)
							{
								SolrivikToolBar.extendMenusOf(owner).put(jMenuItem, component);
								// Inserting at index 0 while scanning right to left keeps the
								// popup in the same left-to-right order as the toolbar.
								SolrivikToolBar.expandPopupOf(owner).add(jMenuItem, 0);
							}
						}
						// Estimates the width used by the visible components. A component starting
						// beyond num moves num to its right edge; otherwise its width is added.
						// For example, buttons at x 0 and x 24, each 24 wide, give 0 then 24 and
						// then 48.
						int num = 0;
						Component[] array = components;
						for (int j = 0; j < array.Length; j++)
						{
							Component component2 = array[j];
							if (component2.isVisible())
							{
								Rectangle bounds3 = component2.getBounds();
								if (bounds3.x > num)
								{
									num = bounds3.x + bounds3.width;
								}
								else
								{
									num += component2.getWidth();
								}
							}
						}
						// Restores hidden components in popup order, leftmost first, while num
						// plus the preferred width stays below the toolbar width. It stops at the
						// first that does not fit; with num 48 and width 300, a 24-wide button
						// gives 72 and is restored.
						int count = SolrivikToolBar.expandPopupOf(owner).getComponentCount();
						for (int j = 0; j < count; j += 1)
						{
							if (SolrivikToolBar.expandPopupOf(owner).getComponentCount() == 0)
							{
								break;
							}
							Component component3 = SolrivikToolBar.expandPopupOf(owner).getComponent(j);
							Component component4 = (Component)SolrivikToolBar.extendMenusOf(owner).get(component3);
							if (component4 == null)
							{
								continue;
							}
							Dimension preferredSize2 = component4.getPreferredSize();
							if (num + preferredSize2.width >= bounds.width)
							{
								break;
							}
							component4.setVisible(!component4.getIgnoreRepaint());
							SolrivikToolBar.extendMenusOf(owner).remove(component3);
							((JMenuItem)component3).setAction(null);
							SolrivikToolBar.expandPopupOf(owner).remove(j);
							// Removing an item shifts the indexes, so j is set to -1 and the loop
							// increment restarts the scan at 0 with the new count.
							j = -1;
							count = SolrivikToolBar.expandPopupOf(owner).getComponentCount();
							num += preferredSize2.width;
						}
						// Drops popup items whose original component is visible again by some
						// other path, so no button appears both on the toolbar and in the popup.
						count = SolrivikToolBar.expandPopupOf(owner).getComponentCount();
						for (int j = 0; j < count; j += 1)
						{
							if (SolrivikToolBar.expandPopupOf(owner).getComponentCount() == 0)
							{
								break;
							}
							Component component5 = SolrivikToolBar.expandPopupOf(owner).getComponent(j);
							Component component6 = (Component)SolrivikToolBar.extendMenusOf(owner).get(component5);
							if (component6 == null)
							{
								continue;
							}
							if (!component6.isVisible())
							{
								continue;
							}
							SolrivikToolBar.extendMenusOf(owner).remove(component5);
							((JMenuItem)component5).setAction(null);
							SolrivikToolBar.expandPopupOf(owner).remove(j);
							j = -1;
							count = SolrivikToolBar.expandPopupOf(owner).getComponentCount();
						}
						// The expand button is needed only if at least one popup item is visible,
						// not just present.
						bool flag2 = SolrivikToolBar.expandPopupOf(owner).getComponentCount() > 0;
						if (flag2)
						{
							flag2 = false;
							Component[] array2 = SolrivikToolBar.expandPopupOf(owner).getComponents();
							for (int j = 0; j < array2.Length; j++)
							{
								Component component7 = array2[j];
								if (component7.isVisible())
								{
									flag2 = true;
									break;
								}
							}
						}
						if (flag2)
						{
							if (!SolrivikToolBar.expandButtonOf(owner).isVisible())
							{
								// The button is added to the layout only when it is currently
								// hidden. It is removed again when no longer needed, so it never
								// occupies the east side while invisible.
								owner.add(SolrivikToolBar.expandButtonOf(owner), "East");
							}
						}
						else if (SolrivikToolBar.expandButtonOf(owner).isVisible())
						{
							owner.remove(SolrivikToolBar.expandButtonOf(owner));
						}
						SolrivikToolBar.expandButtonOf(owner).setVisible(flag2);
						// isWorking is cleared at the end of each iteration; the while condition
						// then decides whether events that arrived during the pass require another
						// one.
						SolrivikToolBar.setWorking(owner, false);
					}
				}
				finally
				{
					Monitor.Exit(obj);
				}
				// Runs after the lock is released, so the BorderLayout picks up the added or
				// removed expand button.
				owner.validate();
				owner.repaint();
			}
		}

		/// <summary>
		/// Refreshes each popup item from its toolbar component just before the popup shows, since
		/// the button may have changed since it was hidden.
		/// </summary>
		[Implements(new string[] { "javax.swing.event.PopupMenuListener" })]
		internal class ExpandPopupListener : PopupMenuListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(79)]
			internal ExpandPopupListener(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[]
			{159, 122, 162, 103, 120, 127, 0, 120, 115, 123,
			108, 105, 106, 127, 30, 110, 127, 0, 41, 169,
			121, 174, 102
			})]
			public virtual void popupMenuWillBecomeVisible(PopupMenuEvent e)
			{
				// The walk runs over a copy of the keys rather than over the live map.
				HashSet hashSet = new HashSet();
				hashSet.addAll(SolrivikToolBar.extendMenusOf(owner).keySet());
				Iterator iterator = hashSet.iterator();
				while (iterator.hasNext())
				{
					JMenuItem jMenuItem = (JMenuItem)iterator.next();
					Component component = (Component)SolrivikToolBar.extendMenusOf(owner).get(jMenuItem);
					jMenuItem.setVisible(!component.getIgnoreRepaint());
					// Separators and disabled buttons produce disabled menu items.
					jMenuItem.setEnabled(component.isEnabled() && !(component is JSeparator));
					if (component is AbstractButton)
					{
						AbstractButton abstractButton = (AbstractButton)component;
						String text = abstractButton.getText();
						jMenuItem.setText((text != null && text.Length != 0) ? text : ((abstractButton.getToolTipText() != null && abstractButton.getToolTipText().Length > 0) ? abstractButton.getToolTipText() : " "));
						jMenuItem.setIcon(abstractButton.getIcon());
						MouseListener[] mouseListeners = abstractButton.getMouseListeners();
						for (int i = 0; i < mouseListeners.Length; i++)
						{
							MouseListener mouseListener = mouseListeners[i];
							// The button's mouse listeners are attached once; reopening replaces them.
							jMenuItem.removeMouseListener(mouseListener);
							jMenuItem.addMouseListener(mouseListener);
						}
						if (abstractButton.getToolTipText() != null && abstractButton.getToolTipText().Length > 0)
						{
							jMenuItem.setToolTipText(abstractButton.getToolTipText());
						}
					}
				}
			}

			// Items are left as they are on hiding; the next opening refreshes them.
			[LineNumberTable(106)]
			public virtual void popupMenuWillBecomeInvisible(PopupMenuEvent e)
			{
			}

			[LineNumberTable(110)]
			public virtual void popupMenuCanceled(PopupMenuEvent e)
			{
			}
		}

		/// <summary>
		/// Listener for menu items whose toolbar button has no Action; it replays the click on that
		/// button.
		/// </summary>
		[Serializable]
		internal class OverflowItemAction : AbstractAction
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(113)]
			internal OverflowItemAction(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[]
			{159, 113, 162, 104, 120, 103, 108, 104, 104, 105,
			104, 147, 126, 41, 233, 69
			})]
			public override void actionPerformed(ActionEvent e)
			{
				Object source = e.getSource();
				// The menu item that fired is the map key. Separators, or items no longer in the
				// map, produce no action.
				var component = (Component)SolrivikToolBar.extendMenusOf(owner).get(source);
				if (component != null && component is AbstractButton)
				{
					AbstractButton abstractButton = (AbstractButton)component;
					// The event source is changed to the toolbar button, so listeners that inspect
					// getSource see the button rather than the menu item.
					e.setSource(abstractButton);
					if (abstractButton is JToggleButton)
					{
						JToggleButton jToggleButton = (JToggleButton)abstractButton;
						// The listeners are called directly rather than through a click on the
						// button, so a toggle button's selection is flipped here first.
						jToggleButton.setSelected(!jToggleButton.isSelected());
					}
					ActionListener[] actionListeners = abstractButton.getActionListeners();
					for (int i = 0; i < actionListeners.Length; i++)
					{
						ActionListener actionListener = actionListeners[i];
						actionListener.actionPerformed(e);
					}
				}
			}

			[HideFromJava]
			protected OverflowItemAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Any show, resize, move or hide of the wrapped toolbar schedules a relayout, using the
		/// same guard as the container listener.
		/// </summary>
		[Implements(new string[] { "java.awt.event.ComponentListener" })]
		internal class ToolBarComponentListener : ComponentListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(147)]
			internal ToolBarComponentListener(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[]
			{
				159, 105, 162, 110, 110, 130, 115, 130, 115, 108,
				112
			})]
			public virtual void componentShown(ComponentEvent e)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					// relayoutComponents only queues the runnable, so the lock is held briefly;
					// the pass itself takes the lock again later on the event thread.
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[]
			{159, 101, 98, 110, 110, 130, 115, 130, 115, 108,
			112
			})]
			public virtual void componentResized(ComponentEvent e)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[]
			{159, 98, 162, 110, 110, 130, 115, 130, 115, 108,
			112
			})]
			public virtual void componentMoved(ComponentEvent e)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 94, 98, 110, 110, 130, 115, 130, 115, 108,
				112
			})]
			public virtual void componentHidden(ComponentEvent e)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Registered on the wrapper panel rather than on the toolbar, so adding, moving or
		/// removing any ancestor of the panel schedules a relayout.
		/// </summary>
		[Implements(new string[] { "javax.swing.event.AncestorListener" })]
		internal class ToolBarAncestorListener : AncestorListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikToolBar owner;

			[LineNumberTable(208)]
			internal ToolBarAncestorListener(SolrivikToolBar a)
			{
				owner = a;
			}

			[LineNumberTable(new byte[]
			{159, 89, 66, 110, 110, 130, 115, 130, 115, 108,
			112
			})]
			public virtual void ancestorRemoved(AncestorEvent @event)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 86, 130, 110, 110, 130, 115, 130, 115, 108,
				112
			})]
			public virtual void ancestorMoved(AncestorEvent @event)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}

			[LineNumberTable(new byte[]
			{159, 82, 66, 110, 110, 130, 115, 130, 115, 108,
			112
			})]
			public virtual void ancestorAdded(AncestorEvent @event)
			{
				if (SolrivikToolBar.isWorkingOf(owner))
				{
					SolrivikToolBar.setRequireReLayout(owner, true);
					return;
				}
				if (!SolrivikToolBar.toolbarOf(owner).isShowing())
				{
					return;
				}
				Object obj;
				Monitor.Enter(obj = SolrivikToolBar.syncObjOf(owner));
				try
				{
					owner.relayoutComponents();
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}
		}
		private const long serialVersionUID = 1L;

		private JButton expandbutton;

		private JToolBar toolbar;

		/// <summary>
		/// Popup holding one menu item for each component currently moved off the toolbar.
		/// </summary>
		private JPopupMenu expandPopup;

		/// <summary>
		/// Set during a relayout pass; event handlers that see it only raise requireReLayout.
		/// </summary>
		private volatile bool isWorking;

		private volatile bool requireReLayout;

		/// <summary>
		/// Lock shared by the event handlers and RelayoutRunnable around every change to
		/// extendMenus and expandPopup.
		/// </summary>
		private Object syncObj;

		/// <summary>
		/// Maps each popup menu item to the toolbar component it stands for.
		/// </summary>
		[Signature("Ljava/util/HashMap<Ljavax/swing/JMenuItem;Ljava/awt/Component;>;")]
		private HashMap extendMenus;

		private ActionListener extendAction;

		/// <summary>
		/// Static accessors and setters give the nested listener classes access to the private
		/// state.
		/// </summary>
		internal static bool isWorkingOf(SolrivikToolBar toolBar)
		{
			return toolBar.isWorking;
		}

		[LineNumberTable(new byte[] { 159, 133, 129, 67 })]
		internal static bool setRequireReLayout(SolrivikToolBar toolBar, bool value)
		{
			toolBar.requireReLayout = value;
			// The barrier follows the volatile write, so the new flag value is published before
			// the method returns.
			Thread.MemoryBarrier();
			return value;
		}

		internal static JToolBar toolbarOf(SolrivikToolBar toolBar)
		{
			return toolBar.toolbar;
		}

		internal static Object syncObjOf(SolrivikToolBar toolBar)
		{
			return toolBar.syncObj;
		}

		/// <summary>
		/// Each call queues a separate pass. Extra passes find nothing to change and end after one
		/// iteration.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 63, 162, 238, 160, 149 })]
		public virtual void relayoutComponents()
		{
			SwingUtilities.invokeLater(new RelayoutRunnable(this));
		}

		/// <summary>
		/// The new child is not examined. The next pass decides from its position whether it
		/// overflows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 65, 162, 105 })]
		private void addPopupComponent(Component comp)
		{
			relayoutComponents();
		}

		/// <summary>
		/// Uses a copy of the keys because entries are removed from extendMenus during the walk,
		/// which the live key set's iterator would not allow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 69, 66, 103, 115, 124, 115, 106, 104, 110,
			104, 141, 102, 105
		})]
		private void removePopupComponent(Component comp)
		{
			HashSet hashSet = new HashSet();
			hashSet.addAll(extendMenus.keySet());
			Iterator iterator = hashSet.iterator();
			while (iterator.hasNext())
			{
				JMenuItem jMenuItem = (JMenuItem)iterator.next();
				Component component = (Component)extendMenus.get(jMenuItem);
				if (component.Equals(comp))
				{
					// The removed child is made visible again, so it is not left hidden by the
					// overflow handling if it is added somewhere later.
					component.setVisible(true);
					extendMenus.remove(jMenuItem);
					jMenuItem.setAction(null);
					expandPopup.remove(jMenuItem);
				}
			}
			relayoutComponents();
		}

		/// <summary>
		/// extendAction is created here and must exist before any relayout pass, because the pass
		/// attaches it to items for buttons that have no Action.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 242, 98, 237, 88, 242, 74, 232,
			123, 141, 237, 110, 244, 95
		})]
		private void registerListeners()
		{
			expandPopup.addPopupMenuListener(new ExpandPopupListener(this));
			extendAction = new OverflowItemAction(this);
			expandbutton.addActionListener(new ExpandButtonAction(this));
			ToolBarComponentListener componentListener = new ToolBarComponentListener(this);
			toolbar.addComponentListener(componentListener);
			addAncestorListener(new ToolBarAncestorListener(this));
			toolbar.addContainerListener(new ToolBarContainerListener(this));
		}

		/// <summary>
		/// The constructor sets every field before calling registerListeners, so no listener can
		/// run against missing state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 238, 51, 106, 143, 140, 236, 74,
			104, 136, 104, 141, 123, 117, 141, 140, 105
		})]
		public SolrivikToolBar(JToolBar toolbar) : base(new BorderLayout())
		{
			isWorking = false;
			requireReLayout = false;
			Thread.MemoryBarrier();
			syncObj = new Object();
			extendMenus = new HashMap();
			this.toolbar = toolbar;
			// Floating is switched off so the toolbar cannot be dragged out of this panel.
			toolbar.setFloatable(false);
			setOpaque(false);
			add(toolbar, "Center");
			expandbutton = new JButton(HtmlEditorUtils.getResourceImage("expandtoolbar.gif"));
			expandbutton.setMargin(new Insets(0, 2, 0, 2));
			// The button starts hidden and is not added to the layout; RelayoutRunnable adds it to
			// the east side when items overflow.
			expandbutton.setVisible(false);
			expandPopup = new JPopupMenu();
			registerListeners();
		}

		/// <summary>
		/// A hidden toolbar reports 0 by 0. Otherwise the preferred width is capped at 100, so a
		/// toolbar that would like 450 pixels reports 100 with its height unchanged. This lets the
		/// surrounding layout give it less than its full width, which then triggers overflow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 24, 162, 110, 171, 104, 107, 137 })]
		public override Dimension getPreferredSize()
		{
			if (!toolbar.isVisible())
			{
				return new Dimension(0, 0);
			}
			Dimension preferredSize = base.getPreferredSize();
			if (preferredSize.width > 100)
			{
				preferredSize.width = 100;
			}
			return preferredSize;
		}

		/// <summary>
		/// The minimum width is capped at 40 in the same way, and a hidden toolbar again reports 0
		/// by 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 20, 162, 110, 171, 104, 107, 137 })]
		public override Dimension getMinimumSize()
		{
			if (!toolbar.isVisible())
			{
				return new Dimension(0, 0);
			}
			Dimension minimumSize = base.getMinimumSize();
			if (minimumSize.width > 40)
			{
				minimumSize.width = 40;
			}
			return minimumSize;
		}

		/// <summary>
		/// Buttons added to the returned toolbar fire the container listener and so take part in
		/// overflow handling.
		/// </summary>
		[LineNumberTable(507)]
		public virtual JToolBar getToolBar()
		{
			return toolbar;
		}

		internal static HashMap extendMenusOf(SolrivikToolBar toolBar)
		{
			return toolBar.extendMenus;
		}

		internal static JPopupMenu expandPopupOf(SolrivikToolBar toolBar)
		{
			return toolBar.expandPopup;
		}

		internal static JButton expandButtonOf(SolrivikToolBar toolBar)
		{
			return toolBar.expandbutton;
		}

		/// <summary>
		/// Bridges from the nested listener classes to the private add and remove handlers; callers
		/// hold syncObj.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void callRemovePopupComponent(SolrivikToolBar toolBar, Component comp)
		{
			toolBar.removePopupComponent(comp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void callAddPopupComponent(SolrivikToolBar toolBar, Component comp)
		{
			toolBar.addPopupComponent(comp);
		}

		internal static bool requireReLayoutOf(SolrivikToolBar toolBar)
		{
			return toolBar.requireReLayout;
		}

		[LineNumberTable(new byte[] { 159, 133, 129, 67 })]
		internal static bool setWorking(SolrivikToolBar toolBar, bool value)
		{
			toolBar.isWorking = value;
			Thread.MemoryBarrier();
			return value;
		}

		internal static ActionListener extendActionOf(SolrivikToolBar toolBar)
		{
			return toolBar.extendAction;
		}

		[HideFromJava]
		protected SolrivikToolBar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
