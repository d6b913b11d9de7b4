/*
 * A Swing text field for entering a search, with a clear icon drawn at its right end and a gray
 * italic hint shown while it is empty and unfocused. The nested listener classes each hold a
 * reference back to the field and call its methods. Releasing Enter raises two property-change
 * notifications, one at once and one deferred. Clicking in the icon area clears the text. The
 * menu-shortcut+F keystroke focuses the field and selects its text.
 */
namespace cytanor.lib.search
{
	public class SearchTextField : javax.swing.JTextField
	{
		public const string KEY_ENTER = "key_enter";

		private javax.swing.Icon SEARCH_ICON;

		private javax.swing.@event.MouseInputAdapter mouseHandler;

		public SearchTextField()
		{
			// Loaded before getInsets and the paint methods run, since they read its width and
			// height.
			SEARCH_ICON = cytanor.lib.core.LibBase.getInstance().getIcon("searchdelete.png");
			mouseHandler = new MouseHandler(this);
			addMouseListener(mouseHandler);
			addMouseMotionListener(mouseHandler);
			addKeyListener(new EnterKeyListener(this));
			setName("SearchTextField");
			addFocusListener(new RepaintFocusListener(this));
			// Bound with WHEN_IN_FOCUSED_WINDOW, so the shortcut works while any component in the
			// window has focus.
			javax.swing.KeyStroke findKey = javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_F, java.awt.Toolkit.getDefaultToolkit().getMenuShortcutKeyMask());
			getInputMap(WHEN_IN_FOCUSED_WINDOW).put(findKey, "Find");
			getActionMap().put("Find", new FindAction(this));
		}

		/// <summary>
		/// True when the point lies in the right inset, which includes the icon strip. With a width
		/// of 200 and a right inset of 20, x = 185 gives 15 ≤ 20, so it is true.
		/// </summary>
		private bool isValidXPosition(java.awt.Point p)
		{
			return getWidth() - p.x <= getInsets().right;
		}

		/// <summary>
		/// Widens the right inset by the icon width plus 2 pixels, so that text stops short of the
		/// icon.
		/// </summary>
		public override java.awt.Insets getInsets()
		{
			java.awt.Insets insets = base.getInsets();
			insets.right += SEARCH_ICON.getIconWidth() + 2;
			return insets;
		}

		protected override void paintComponent(java.awt.Graphics g)
		{
			base.paintComponent(g);
			// The icon's left edge is the start of the widened right inset, and it is centered
			// vertically.
			int x = getWidth() - getInsets().right;
			int y = (getHeight() - SEARCH_ICON.getIconHeight()) / 2;
			if (isEnabled() && getText().Length > 0)
			{
				SEARCH_ICON.paintIcon(this, g, x, y);
			}
		}

		public override void paint(java.awt.Graphics g)
		{
			base.paint(g);
			// Drawn after the normal painting so the hint sits on top of the empty field. The
			// baseline is at the font's line height from the top.
			if (!hasFocus() && getText().Length == 0)
			{
				java.awt.Font font = g.getFont();
				java.awt.Font italicFont = font.deriveFont(java.awt.Font.ITALIC);
				int height = g.getFontMetrics().getHeight();
				g.setColor(java.awt.Color.gray);
				java.awt.Graphics2D g2 = (java.awt.Graphics2D)g;
				g2.setRenderingHint(java.awt.RenderingHints.KEY_ANTIALIASING, java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
				g.setFont(italicFont);
				g.drawString(cytanor.lib.i18n.Msg.getMsg("Search.search"), getInsets().left, height);
			}
		}

		internal class EnterKeyListener : java.awt.@event.KeyListener
		{
			internal SearchTextField field;

			internal EnterKeyListener(SearchTextField field)
			{
				this.field = field;
			}

			public virtual void keyTyped(java.awt.@event.KeyEvent e)
			{
			}

			public virtual void keyReleased(java.awt.@event.KeyEvent e)
			{
				// Passing false and then true means the two values differ, so every Enter release
				// notifies listeners.
				if (e.getKeyCode() == java.awt.@event.KeyEvent.VK_ENTER)
				{
					field.firePropertyChange(KEY_ENTER, false, true);
					// The second notification runs later on the event dispatch thread, after
					// handlers of the first one have finished.
					javax.swing.SwingUtilities.invokeLater(new EnterEventRunnable(field));
				}
			}

			public virtual void keyPressed(java.awt.@event.KeyEvent e)
			{
			}
		}

		internal class EnterEventRunnable : java.lang.Runnable
		{
			internal SearchTextField field;

			internal EnterEventRunnable(SearchTextField field)
			{
				this.field = field;
			}

			public virtual void run()
			{
				field.firePropertyChange("filter_enter_event", false, true);
			}
		}

		internal class RepaintFocusListener : java.awt.@event.FocusListener
		{
			internal SearchTextField field;

			internal RepaintFocusListener(SearchTextField field)
			{
				this.field = field;
			}

			public virtual void focusLost(java.awt.@event.FocusEvent e)
			{
				// A repaint on each focus change shows or hides the placeholder hint.
				field.repaint();
			}

			public virtual void focusGained(java.awt.@event.FocusEvent e)
			{
				field.repaint();
			}
		}

		internal class MouseHandler : javax.swing.@event.MouseInputAdapter
		{
			internal SearchTextField field;

			internal MouseHandler(SearchTextField field)
			{
				this.field = field;
			}

			public override void mouseReleased(java.awt.@event.MouseEvent e)
			{
				if (field.isValidXPosition(e.getPoint()))
				{
					// Clears the text on any release in the icon area, even when the icon is not
					// drawn.
					field.setText("");
				}
			}

			public override void mouseMoved(java.awt.@event.MouseEvent e)
			{
				if (field.isValidXPosition(e.getPoint()))
				{
					field.setCursor(java.awt.Cursor.getDefaultCursor());
				}
				// Shows the default arrow cursor over the icon area and the text cursor elsewhere.
				field.setCursor(!field.isValidXPosition(e.getPoint()) ? java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.TEXT_CURSOR) : java.awt.Cursor.getDefaultCursor());
			}
		}

		internal class FindAction : javax.swing.AbstractAction
		{
			internal SearchTextField field;

			internal FindAction(SearchTextField field)
			{
				this.field = field;
			}

			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				// Falls back to requestFocus when focus cannot be granted within the window.
				if (!field.requestFocusInWindow())
				{
					field.requestFocus();
				}
				// Selecting everything lets the next keystrokes replace the old query.
				field.selectAll();
			}
		}
	}
}
