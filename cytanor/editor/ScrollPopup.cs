#region using

using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.CompilerServices;
using javax.swing;
using java.awt;
using java.awt.@event;
using javax.swing.border;
using java.util;
using Action = javax.swing.Action;

#endregion

namespace cytanor.editor
{
	/// <summary>
	/// &lt;p>This popup class supports unlimited size for, say, a list of 100 items.
	/// It does this by putting the whole content of the popup menu into a
	/// scroller (scroll pane). If you have a static popup menu, as opposed
	/// to bean based, the content of any menu is by default put into a JPanel.
	/// This class wrapps that JPanel in a scroll pane. It then calculates how
	/// much space there is and sets the size of the popup so it fits, if
	/// there is too much content for the available space.&lt;/p>
	/// </summary>
	[Serializable()]
	public class ScrollPopup : JPopupMenu
	{
		public ScrollPopup()
									: this(null)
		{
			
		}
		
		// ------------
		public override void setVisible(bool b)
		{
			var vis = b?1:0;
			var inv = getInvoker();
			// The window listener is removed only on hide, pairing with the add in show; without
			// this every show would stack another listener on the window.
			if (inv != null && vis == 0)
			{
				var win = SwingUtilities.getWindowAncestor(inv);
				if (win != null)
				{
					win.removeWindowListener(windowAdapter);
				}
			}
			base.setVisible(vis != 0);
		}

		// ------------
		public ScrollPopup(string label)
		: base(label)
		{
			// The listener is created once and reused, so removeWindowListener in setVisible finds
			// the same instance that show added.
			windowAdapter = new PopupWindowListener(this);
			content = new MenuPanel(this);
			content.setLayout(new BoxLayout(content, BoxLayout.Y_AXIS));
			sp = new JScrollPane();
			sp.setBorder(null);
			sp.setViewportBorder(null);
			sp.setFocusable(false);
			sp.getVerticalScrollBar().setFocusable(false);
			// A throwaway menu item supplies the look and feel's menu font, so one wheel or arrow
			// step scrolls about one text line; 12 is used when no font is set.
			var font = new JMenuItem(" ").getFont();
			var increment = 12;
			if (font != null)
				increment = font.getSize();
			sp.getVerticalScrollBar().setUnitIncrement(increment);
			sp.setViewportView(content);
			// Only the scroll pane goes to the base popup; every other add overload is redirected
			// to the content panel inside it.
			base.add(sp);
		}

		// ------------
		public override Component add(Component comp, int index)
		{
			content.add(comp, index);
			return comp;
		}

		public override JMenuItem add(JMenuItem menuItem)
		{
			content.add(menuItem);
			return menuItem;
		}

		public override void addSeparator()
		{
			content.add(new JSeparator());
		}

		public virtual void setMenuPanelBackground(Color bg)
		{
			content.setBackground(bg);
		}

		/// <summary>
		/// Here we take care of setting the size of the popup, so that
		/// the whole content will fit, but if needed with a vertical scroll
		/// bar.
		/// </summary>
		/// <returns></returns>
		public override Dimension getPreferredSize()
		{
			var dim = base.getPreferredSize();
			if (getInvoker() != null)
			{
				// to find how much space we have left from where the
				// invoking component is, we take height of screen,
				// screen insets like for taskbars, height of invoker component
				// and the start location of the invoker
				var gc = getInvoker().getGraphicsConfiguration();
				var scrIns = Toolkit.getDefaultToolkit().getScreenInsets(gc);
				var scrRect = gc.getBounds();
				var conAbsPos = getInvoker().getLocationOnScreen();
				// Only a button's own height is subtracted, since the popup then opens below it;
				// other invokers count from their top edge.
				var invHeight = getInvoker() is AbstractButton ? getInvoker().getHeight() : 0;
				// Worked example: screen height 1080, taskbar inset bottom 40 and top 0, a button
				// invoker 25 high at y 100 gives 1080 - 25 - 100 - 40 - 0 - 2 = 913 pixels
				// available.
				var maxHeight = scrRect.y + scrRect.height - invHeight - conAbsPos.y - scrIns.bottom - scrIns.top - 2;
				// ensure we don't make the popup so small it looks odd and un-scrolllable!
				if (maxHeight < 50)
					maxHeight = 50;
				// Only when the content is too tall is the width widened, so short menus get no
				// scroll bar space.
				if (dim.height > maxHeight)
				{
					dim.height = maxHeight;
					// make space for the vertical scroll bar
					dim.width += sp.getVerticalScrollBar().getMinimumSize().width;
				}
			}
			return dim;
		}

		public override void insert(Component component, int index)
		{
			add(component, index);
		}

		public override JMenuItem add(Action a)
		{
			JMenuItem mi = base.createActionComponent(a);
			mi.setAction(a);
			add(mi);
			return mi;
		}

		/// <summary>
		/// Here we do things that we don't want to do in `getPreferredSize()`,
		/// like adding a listener to the outer window that we append ourself to.
		/// Also, we set the X location for all submenus in the Content.
		/// </summary>
		/// <param name="invoker"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public override void show(Component invoker, int x, int y)
		{
			// invoker may be null, for a toplevel menu
			if (invoker != null)
			{
				Window win = SwingUtilities.getWindowAncestor(invoker);
				if (win != null)
				{
					win.addWindowListener(windowAdapter);
				}
			}
			int subOffsetX = UIManager.getInt("Menu.submenuPopupOffsetX");
			int subOffsetY = UIManager.getInt("Menu.submenuPopupOffsetY");
			// Keeps y at least the submenu vertical offset, so the popup is not placed above that
			// offset.
			if (y < subOffsetY)
				y = subOffsetY;
			base.show(invoker, x, y);
			// by now the content's preferredsize is set, so we fetch it
			int xpos = content.getPreferredSize().width;
			// make sure sub menus open somewhat overlapping rather than
			// just next to each other
			xpos += subOffsetX;
			// set the x location of all submenus
			Component[] comps = content.getComponents();
			// Runs after base.show so the content has been laid out and its preferred width is
			// final for placing submenus.
			for (int i = 0, c = comps.Length; i < c; i++)
			{
				Component comp = comps[i];
				if (comp is JMenu)
				{
					((JMenu)comp).setMenuLocation(xpos, subOffsetY);
				}
			}
		}

		public virtual void addSeparatorIfProper()
		{
			// only add separator (when used through JMenu addSeparator) when
			// list isn't empty or the last comp added wasn't a separator
			if (content.getComponentCount() == 0)
				return;
			// Skipping a trailing separator prevents two separators in a row.
			if (content.getComponent(content.getComponentCount() - 1) is JSeparator)
				return;
			addSeparator();
		}

		/// <summary>
		/// Append component to the content
		/// </summary>
		/// <param name="comp"></param>
		/// <returns></returns>
		public override Component add(Component comp)
		{
			content.add(comp);
			return comp;
		}

		/// <summary>
		/// Get the sub elements
		/// </summary>
		/// <returns></returns>
		public override MenuElement[] getSubElements()
		{
			// Menu navigation sees the items inside the content panel rather than the scroll pane
			// itself.
			return content.getSubElements();
		}

		public override void removeAll()
		{
			content.removeAll();
		}

		public override Component getComponent()
		{
			return content;
		}

		
		/// <summary>
		/// Hides the popup when its owner window is minimised or loses focus, since the popup would
		/// otherwise stay on screen.
		/// </summary>
		sealed class PopupWindowListener : WindowAdapter
		{
			internal ScrollPopup ROOT;

			internal PopupWindowListener(ScrollPopup aROOT)
			{
				ROOT = aROOT;
			}

			public override void windowIconified(WindowEvent windowEvent)
			{
				if (ROOT.isVisible())
				{
					ROOT.setVisible(false);
				}
			}

			public override void windowDeactivated(WindowEvent windowEvent)
			{
				if (ROOT.isVisible())
				{
					ROOT.setVisible(false);
				}
			}
		}

		[Serializable]
		internal sealed class MenuPanel : JPanel, MenuElement
		{
			private const long serialVersionUID = 1L;

			internal MenuPanel(ScrollPopup sp)
			{
				ROOT = sp;
			}

			public MenuElement[] getSubElements()
			{
				var arrayList = new ArrayList();
				var count = 0;
				var num = count;
				var componentCount = ROOT.content.getComponentCount();
				// The count is reread on each pass, so the loop stays within bounds if components
				// change during iteration.
				while (num < componentCount)
				{
					var component = ROOT.content.getComponent(count);
					if (component is MenuElement child)
					{
						arrayList.add(child);
					}
					count++;
					num = count;
					componentCount = ROOT.content.getComponentCount();
				}
				return (MenuElement[])arrayList.toArray(new MenuElement[arrayList.size()]);
			}

			public Component getComponent()
			{
				return this;
			}

			/// <summary>
			/// The panel is only a container; selection and events are handled by the menu items it
			/// holds.
			/// </summary>
			public void menuSelectionChanged(bool isIncluded)
			{
			}

			public void processKeyEvent(KeyEvent @event, MenuElement[] path, MenuSelectionManager manager)
			{
			}

			public void processMouseEvent(MouseEvent @event, MenuElement[] path, MenuSelectionManager manager)
			{
			}

			internal ScrollPopup ROOT;
		}
		private JScrollPane sp;
		
		private MenuPanel content;
		
		private WindowAdapter windowAdapter;
		
		private const long serialVersionUID = 1L;

		protected ScrollPopup(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
}
