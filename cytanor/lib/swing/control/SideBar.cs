using System;
using cytanor.lib.core;
using javax.swing;
using java.awt.@event;
using java.awt;

namespace cytanor.lib.swing.control
{

	/// <summary>
	/// SideBar render a central viewport with a scroll button on the top and bottom.
	/// By clicking on this button you can scroll the content in the viewport.
	/// </summary> 
	[Serializable]
	public class SideBar : JPanel
	{
    public const string KEY_NAVI_UP_DOWN_OFF = "KEY_NAVI_UP_DOWN_OFF";
		private JPanel content;

		private JScrollPane scrollPanel;

		private JButton upButton;

		private JButton downButton;

		private WheelListener listener;

		// The content is a JPanel which should grow. The parameter content is to specify the implementation
		// details of the SideBar. Normally you should set all Components in a JPanel and set this as parameter
		// content and add the SideBar in the parent.
		// @param content the JPanel for rendering the details
		//
		protected SideBar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public SideBar(JPanel content)
		{
  //MouseWheelListener
      this.listener = new WheelListener(this);
			this.content = content;
			// The scroll bars are never shown, so scrolling happens only through the buttons, the hover
			// timer and the wheel listener.
			this.scrollPanel = new ViewportScrollPane(this, this.content, ScrollPaneConstants.__Fields.VERTICAL_SCROLLBAR_NEVER, ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_NEVER);
			this.setupGUI();
		}

		protected internal virtual void setupGUI()
		{
			this.setLayout(new BorderLayout());
			this.upButton = SolrivikLookAndFeel.createScrollButton(new ScrollUpAction(this, null, LibBase.getInstance().getIcon("navi_up.gif")));
			this.downButton = SolrivikLookAndFeel.createScrollButton(new ScrollDownAction(this, null, LibBase.getInstance().getIcon("navi_down.gif")));
			this.content.addMouseWheelListener(this.listener);
			this.setBorder(LaF.getBorder(8));
      // Hovering over a button scrolls by 5 pixels every 100 ms, 50 pixels per second, while a
      // click moves 25 pixels at once.
      this.downButton.addMouseListener(new AutoScrollListener(this, 5));
			this.upButton.addMouseListener (new AutoScrollListener (this, -5));
			this.addComponentListener (new ResizeListener (this));
			this.content.setBorder (null);
			this.scrollPanel.setBorder (null);
      // The client property is read during construction, before a caller could set it, so on a
      // plain SideBar it is always null and both buttons are added; only a subclass that sets it
      // inside an overridden setupGUI before this point can suppress them.
      if (this.getClientProperty(KEY_NAVI_UP_DOWN_OFF) == null)
      {
        this.add(this.upButton, "North");
        this.add(this.downButton, "South");
      }
			this.add(this.scrollPanel, "Center");
		}

		public SideBar() : this(new JPanel())
		{
		}

		// Set the new content to the SideBar. The old content will removed. SideBar has no content the default
		// value is a JPanel.
		// @param content the new Content
		//
		public virtual void setContent(JPanel content)
		{
			// The wheel listener is moved to the new content so the old panel no longer scrolls
			// this bar and the new one does.
			this.content.removeMouseWheelListener(this.listener);
			this.content = content;
			this.content.addMouseWheelListener(this.listener);
			this.scrollPanel.setViewportView(content);
		}

		protected internal virtual void checkSize()
		{
			// validate is called before reading the preferred size so a content change since the
			// last layout is counted; the buttons hide once the panel is at least as tall as the
			// content, e.g. 300 >= 280 hides them and 300 < 320 shows them.
			double num = this.getSize().getHeight();
			this.content.validate();
			double height = this.content.getPreferredSize().getHeight();
			bool flag = num >= height;
			this.upButton.setVisible(!flag);
			this.downButton.setVisible(!flag);
		}

		internal sealed class WheelListener : java.lang.Object, MouseWheelListener, java.util.EventListener
		{
			internal SideBar sideBar;

			internal WheelListener(SideBar sb)
			{
        this.sideBar = sb;
			}

			// @see java.awt.event.MouseWheelListener#mouseWheelMoved(java.awt.event.MouseWheelEvent)
			//
			public void mouseWheelMoved(MouseWheelEvent e)
			{
        if (e.getScrollType() == MouseWheelEvent.WHEEL_UNIT_SCROLL)
        {
          // One wheel unit moves a whole block increment; page-type scroll events are ignored. A
          // units value of -3 with a block increment of 10 moves the bar up by 30.
          int verticalScrollBar = e.getUnitsToScroll() * this.sideBar.scrollPanel.getVerticalScrollBar().getBlockIncrement();
          this.sideBar.scrollPanel.getVerticalScrollBar().setValue(this.sideBar.scrollPanel.getVerticalScrollBar().getValue() + verticalScrollBar);
        }
      }
		}

		internal class ResizeListener : ComponentAdapter
		{
			internal SideBar sideBar;

			internal ResizeListener(SideBar sb)
			{
				this.sideBar = sb;
			}

			// @see java.awt.event.ComponentAdapter#componentResized(java.awt.event.ComponentEvent)
			//
			public override void componentResized(ComponentEvent e)
			{
				this.sideBar.checkSize();
			}
		}

		[Serializable]
		internal class ViewportScrollPane : JScrollPane
		{
			/// <summary>
			/// The back reference is not serialized, so after deserialization it is null and any
			/// use would fail until it is set again.
			/// </summary>
			[NonSerialized]
			internal SideBar sideBar;

			internal ViewportScrollPane(SideBar sb, Component c, int i1, int i2) : base(c, i1, i2)
			{
				this.sideBar = sb;
			}

			// @see javax.swing.JComponent#getPreferredSize()
			//
			public override Dimension getPreferredSize()
			{
				Dimension preferredSize = base.getPreferredSize();
				// Reporting a preferred height of zero stops the content height from propagating
				// to the parent layout, so the SideBar takes the height it is given and scrolls
				// instead of growing.
				preferredSize.height = 0;
				return preferredSize;
			}
		}

		internal sealed class AutoScrollListener : MouseAdapter, java.awt.@event.ActionListener, java.util.EventListener
    {
      internal SideBar sideBar;
      private javax.swing.Timer timer;

      private int step;

			public AutoScrollListener(SideBar sb, int i)
			{
        this.sideBar = sb;
        this.timer = null;
        this.step = i;
			}

			// @see java.awt.event.MouseAdapter#mouseEntered(java.awt.event.MouseEvent)
			//
			public override void mouseEntered(MouseEvent e)
			{
				// Only one timer runs at a time; a repeated enter event does not start a second
				// one.
				if (this.timer == null)
				{
					this.timer = new javax.swing.Timer(100, this);
					this.timer.start();
				}
			}

			// @see java.awt.event.MouseAdapter#mouseExited(java.awt.event.MouseEvent)
			//
			public override void mouseExited(MouseEvent e)
			{
				if (this.timer != null)
				{
					this.timer.stop();
					// Clearing the reference lets the next mouseEntered start a fresh timer.
					this.timer = null;
				}
			}

			// @see java.awt.event.ActionListener#actionPerformed(java.awt.event.ActionEvent)
			//
			public void actionPerformed(java.awt.@event.ActionEvent e)
			{
      		// setValue clamps to the scroll bar range, so holding the pointer at either end does
      		// nothing further.
      		this.sideBar.scrollPanel.getVerticalScrollBar().setValue(this.sideBar.scrollPanel.getVerticalScrollBar().getValue() + this.step);
			}
		}

		[Serializable]
		internal class ScrollUpAction : AbstractAction
		{
			[NonSerialized]
			internal SideBar sideBar;

			internal ScrollUpAction(SideBar sb, string str, Icon i) : base(str, i)
			{
				this.sideBar = sb;
			}

			// @see java.awt.event.ActionListener#actionPerformed(ActionEvent)
			//
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				this.sideBar.scrollPanel.getVerticalScrollBar().setValue(this.sideBar.scrollPanel.getVerticalScrollBar().getValue() - 25);
			}
		}

		[Serializable]
	internal class ScrollDownAction : AbstractAction
		{
			[NonSerialized]
			internal SideBar sideBar;

			internal ScrollDownAction(SideBar sb, string str, Icon i) : base(str, i)
			{
				this.sideBar = sb;
			}

			// @see java.awt.event.ActionListener#actionPerformed(ActionEvent)
			//
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				this.sideBar.scrollPanel.getVerticalScrollBar().setValue(this.sideBar.scrollPanel.getVerticalScrollBar().getValue() + 25);
			}
		}
	}
}
