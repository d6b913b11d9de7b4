/*
 * Shows a popup list of suggestions under a text component and lets the user pick one with the
 * keyboard or mouse, leaving subclasses to fill the list and to act on the choice in
 * applySuggestion. The constructor attaches one shared PopupListener to the text component and to
 * the list; it handles arrow, Enter and Escape keys, mouse presses, and moving, resizing or hiding
 * of the text component. A separate list mouse listener applies the selection after a set number
 * of clicks. In text fields, a further key listener opens the popup on Down. Every path that
 * closes the popup goes through hidePopup, which also gives focus back to the text component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.lang;
using ikvm.runtime;

using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.net;
using java.nio;
using java.security;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;


using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using javax.swing.text;


#pragma warning disable 109, 1591

namespace cytanor.lib.swing
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public abstract class SuggestionPopup : JPopupMenu
	{
		/// <summary>
		/// The component the popup is shown under and sized to; its own key, mouse and component
		/// events drive the popup.
		/// </summary>
		private JTextComponent textComponent;

		private JList list;

		private SuggestionPopup.PopupListener popupListener;

		/// <summary>
		/// Number of clicks on a list entry that applies it; defaults to 2, so a double click
		/// applies and a single click only selects.
		/// </summary>
		private int clickCount;

		/// <summary>
		/// When true, a mouse press on the hidden text component opens the popup; defaults to
		/// false, so a press there only hides it.
		/// </summary>
		private bool openOnClick;

		private MouseListener listMouseListener;

		public abstract void applySuggestion();

		[LineNumberTable(123)]
		public virtual JList getList()
		{
			JList result;
			result = this.list;
			return result;
		}

		[LineNumberTable(new byte[] { 159, 87, 162, 105, 136, 110, 173 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void hidePopup()
		{
			// Focus goes back to the text component only when the popup was actually open, so
			// calling this on a hidden popup does nothing.
			bool flag = this.isVisible();
			if (flag)
			{
				this.setVisible(false);
				JTextComponent jtextComponent = this.textComponent;
				bool flag2 = !jtextComponent.isFocusOwner();
				if (flag2)
				{
					jtextComponent = this.textComponent;
					jtextComponent.requestFocusInWindow();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 162, 109, 116, 104, 104, 153,
			99, 137
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void showPopup()
		{
			// Focus is requested before showing so that keys keep reaching the text component's
			// listeners.
			JTextComponent jtextComponent = this.textComponent;
			jtextComponent.requestFocusInWindow();
			int num = this.list.getModel().getSize();
			// An empty model hides the popup instead, so no empty box is shown.
			bool flag = num > 0;
			if (flag)
			{
				Point point = this.getPopupPosition();
				// The popup is made non-focusable so that showing it does not take focus away from
				// the text component.
				this.setFocusable(false);
				jtextComponent = this.textComponent;
				num = point.x;
				int num2 = point.y;
				Component c = jtextComponent;
				int x = num;
				int y = num2;
				this.show(c, x, y);
			}
			else
			{
				this.hidePopup();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 162, 114, 114, 178, 114, 105,
			173, 109, 142, 106
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initComponents()
		{
			Component c = this.textComponent;
			KeyListener l = this.popupListener;
			c.addKeyListener(l);
			c = this.textComponent;
			MouseListener l2 = this.popupListener;
			c.addMouseListener(l2);
			c = this.textComponent;
			ComponentListener l3 = this.popupListener;
			c.addComponentListener(l3);
			c = this.list;
			// The list goes inside a borderless scroll pane, so longer suggestion lists scroll
			// rather than grow the popup.
			JScrollPane jscrollPane = new JScrollPane(c);
			this.add(jscrollPane);
			c = this.list;
			jscrollPane.setViewportView(c);
			// One entry is selected at a time, which is what selectionUp and
			// selectionDown move.
			this.list.setSelectionMode(ListSelectionModel.__Fields.SINGLE_SELECTION);
			// Twelve rows are visible at once; ensureIndexIsVisible in selectionUp and
			// selectionDown scrolls to rows beyond these.
			this.list.setVisibleRowCount(12);
			jscrollPane.setBorder(null);
		}

		[LineNumberTable(115)]
		protected internal virtual MouseListener getListMouseListener()
		{
			MouseListener result;
			result = this.listMouseListener;
			return result;
		}

		[LineNumberTable(198), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Point getPopupPosition()
		{
			// The point is relative to the text component: x 0 and y equal to its height puts the
			// popup's top-left corner at the field's bottom-left corner.
			Point point = new Point(0, this.textComponent.getHeight());
			Point result;
			result = point;
			return result;
		}

		/// <summary>
		/// Empty hook called from the constructor before textComponent is set, so an override must
		/// not use the text component.
		/// </summary>
		[LineNumberTable(85)]
		protected internal virtual void initListener()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 233, 36, 108, 109, 104,
			200, 237, 86, 103, 108, 105, 237, 73,
			104, 103, 114, 116
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public SuggestionPopup(Window owner, JTextComponent textEditor)
		{
			list = new JList();
			popupListener = new PopupListener(this);
			clickCount = 2;
			openOnClick = false;
			listMouseListener = new ListMouseListener(this);
			// The listener fields are assigned before this hook runs, so an override can read or
			// replace them.
			this.initListener();
			this.setName("completionPopup");
			JTextComponent jtextComponent = textEditor;
			Component c = jtextComponent;
			// The Down-arrow opener is only added for single-line text fields.
			if (jtextComponent is JTextField)
			{
				KeyAdapter l = new OpenKeyListener(this);
				c.addKeyListener(l);
			}
			this.textComponent = textEditor;
			this.initComponents();
			c = this.list;
			// Read through the overridable getter, so a subclass can supply a different list mouse
			// listener.
			MouseListener l2 = this.getListMouseListener();
			c.addMouseListener(l2);
			c = this.list;
			KeyListener l3 = this.popupListener;
			c.addKeyListener(l3);
		}

		[LineNumberTable(new byte[] { 159, 119, 65, 67, 104 })]
		public virtual void setOpenOnClick(bool flag)
		{
			int num = flag ? 1 : 0;
			this.openOnClick = (num != 0);
		}

		[LineNumberTable(new byte[] { 159, 117, 66, 104 })]
		public virtual void setClickCount(int clickCount)
		{
			this.clickCount = clickCount;
		}

		[LineNumberTable(new byte[] { 159, 104, 98, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override Dimension getPreferredSize()
		{
			// Only the width is changed: a 240-pixel-wide field and a base size of 180 by 300 give
			// a popup of 240 by 300.
			Dimension preferredSize = base.getPreferredSize();
			Dimension dimension = preferredSize;
			double width = this.textComponent.getWidth();
			return new Dimension((int)width, dimension.height);
		}

		[LineNumberTable(162)]
		public virtual JTextComponent getTextComponent()
		{
			JTextComponent result;
			result = this.textComponent;
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 162, 109, 101, 111, 143, 105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void selectionUp()
		{
			int selectedIndex = this.list.getSelectedIndex();
			// With no selection the index is -1, and at the top it is 0; in both cases the
			// selection stays as it is.
			bool flag = selectedIndex >= 1;
			if (flag)
			{
				this.list.setSelectedIndex(selectedIndex - 1);
				this.list.ensureIndexIsVisible(selectedIndex - 1);
			}
			this.repaint();
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 66, 109, 116, 111, 143, 105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void selectionDown()
		{
			int selectedIndex = this.list.getSelectedIndex();
			// Reads the current index and moves the selection one row down, scrolling the new row
			// into view.
			bool flag = selectedIndex <= this.list.getModel().getSize();
			if (flag)
			{
				this.list.setSelectedIndex(selectedIndex + 1);
				this.list.ensureIndexIsVisible(selectedIndex + 1);
			}
			this.repaint();
		}

		/// <summary>
		/// Static accessors that let the nested listener classes read the private click settings.
		/// </summary>
		[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(29)]
		internal static int clickCountOf(SuggestionPopup sp)
		{
			int clickCount;
			clickCount = sp.clickCount;
			return clickCount;
		}

		[ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(29)]
		internal static bool openOnClickOf(SuggestionPopup sp)
		{
			bool openOnClick;
			openOnClick = sp.openOnClick;
			return openOnClick;
		}

		[HideFromJava]
		protected SuggestionPopup(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// One instance serves the text component and the list, so these keys behave the same
		/// whichever of them has focus.
		/// </summary>
		[Implements(new string[] { "java.awt.event.ComponentListener", "java.awt.event.KeyListener", "java.awt.event.MouseListener" })]
		internal class PopupListener : MouseAdapter, ComponentListener, EventListener, KeyListener, MouseListener
		{
			[LineNumberTable(new byte[]
			{
				159, 81, 162, 113, 107, 108, 105, 107,
				108, 105, 107, 108, 103, 110, 107, 103,
				174
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void keyPressed(KeyEvent e)
			{
				// Keys are only taken over while the popup is visible; otherwise they go to the
				// component as usual.
				bool flag = this.popup.isVisible();
				if (flag)
				{
					// Each key is consumed so the text field does not act on it as well.
					bool flag2 = e.getKeyCode() == KeyEvent.VK_UP;
					if (flag2)
					{
						this.popup.selectionUp();
						e.consume();
					}
					else
					{
						flag2 = (e.getKeyCode() == KeyEvent.VK_DOWN);
						if (flag2)
						{
							this.popup.selectionDown();
							e.consume();
						}
						else
						{
							flag2 = (e.getKeyCode() == KeyEvent.VK_ENTER);
							if (flag2)
							{
								// The suggestion is applied before hiding, while the list and its
								// selection are still those shown.
								this.popup.applySuggestion();
								e.consume();
								this.popup.hidePopup();
							}
							else
							{
								flag2 = (e.getKeyCode() == KeyEvent.VK_ESCAPE);
								if (flag2)
								{
									e.consume();
									this.popup.hidePopup();
								}
							}
						}
					}
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 75, 130, 110, 110, 110, 162, 110
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public override void mousePressed(MouseEvent e)
			{
				// With openOnClick off, or with the popup already showing, any press on the text
				// component closes the popup.
				bool flag = SuggestionPopup.openOnClickOf(this.popup) && !this.popup.isShowing();
				if (flag)
				{
					this.popup.showPopup();
				}
				else
				{
					this.popup.hidePopup();
				}
			}

			[LineNumberTable(282)]
			public virtual void keyReleased(KeyEvent e)
			{
			}

			[LineNumberTable(287)]
			public virtual void keyTyped(KeyEvent e)
			{
			}

			// Moving, resizing or hiding the text component closes the popup, because its position
			// was worked out from the component's old bounds and size.
			[LineNumberTable(new byte[] { 159, 69, 66, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void componentHidden(ComponentEvent e)
			{
				this.popup.hidePopup();
			}

			[LineNumberTable(new byte[] { 159, 68, 130, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void componentMoved(ComponentEvent e)
			{
				this.popup.hidePopup();
			}

			[LineNumberTable(new byte[] { 159, 66, 66, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void componentResized(ComponentEvent e)
			{
				this.popup.hidePopup();
			}

			[LineNumberTable(309)]
			public virtual void componentShown(ComponentEvent e)
			{
			}

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal SuggestionPopup popup;

			[LineNumberTable(239), MethodImpl(MethodImplOptions.NoInlining)]
			internal PopupListener(SuggestionPopup sp)
			{
				this.popup = sp;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Ljava.awt.Window;Ljavax.swing.text.JTextComponent;)V")]
		internal class OpenKeyListener : KeyAdapter
		{
			[LineNumberTable(new byte[]
			{
				159, 125, 98, 120, 142
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public override void keyPressed(KeyEvent e)
			{
				// Down only opens a hidden popup; while the popup is visible, Down goes to
				// PopupListener to move the selection.
				bool flag = !this.popup.isVisible() && e.getKeyCode() == KeyEvent.VK_DOWN;
				if (flag)
				{
					this.popup.showPopup();
				}
			}

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal SuggestionPopup popup;

			[LineNumberTable(66), MethodImpl(MethodImplOptions.NoInlining)]
			internal OpenKeyListener(SuggestionPopup sp)
			{
				this.popup = sp;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, null, null)]
		internal class ListMouseListener : MouseAdapter
		{
			[LineNumberTable(new byte[]
			{
				159, 131, 162, 104, 116, 108, 108, 137
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseClicked(MouseEvent e)
			{
				base.mouseClicked(e);
				int clickCount = e.getClickCount();
				int num = SuggestionPopup.clickCountOf(this.popup);
				// The count must match exactly: with the default of 2, a triple click reports 3
				// and does nothing.
				bool flag = clickCount == num;
				if (flag)
				{
					this.popup.applySuggestion();
					this.popup.hidePopup();
					e.consume();
				}
			}

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal SuggestionPopup popup;

			[LineNumberTable(41), MethodImpl(MethodImplOptions.NoInlining)]
			internal ListMouseListener(SuggestionPopup sp)
			{
				this.popup = sp;
			}
		}
	}
}
