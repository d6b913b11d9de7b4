/*
 * Sizes a view that hosts a Swing control panel. preLayout derives minimum and preferred sizes
 * from the panel's minimum and maximum sizes. layoutWidth picks the width from adjustWidth or from
 * the panel's preferred width, capped by the panel's maximum. layout then picks the height and
 * sets the content size inside the border padding. layout reads the width field set by
 * layoutWidth, so layoutWidth has to run first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.views.layouts
{
	public class ControlLayout : Layout
	{
		private ControlView view;

		/// <summary>
		/// Width chosen by layoutWidth; layout reads it for both the span and the content size.
		/// </summary>
		private int width;

		/// <summary>
		/// One Rectangle is reused: layout and getSpan both return it, so a later layout changes
		/// what earlier callers hold.
		/// </summary>
		private new Rectangle span;

		[LineNumberTable(new byte[] { 159, 134, 66, 234, 57, 236, 72, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ControlLayout(ControlView view)
			: base(view)
		{
			span = new Rectangle();
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 109, 103, 104, 104, 106, 141, 106,
			173, 109, 141, 120, 152, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void preLayout()
		{
			JComponent controlPanel = view.getControlPanel();
			if (controlPanel != null)
			{
				Dimension minimumSize = controlPanel.getMinimumSize();
				Dimension maximumSize = controlPanel.getMaximumSize();
				// A preferred size already set caps the maximum. With minimum width 20, maximum
				// 300 and preferredWidth 100, the preferred width ends as max(20, 100) = 100;
				// taking the max keeps it from dropping below the panel's minimum.
				if (preferredWidth > 0)
				{
					maximumSize.width = preferredWidth;
				}
				if (getPreferredHeight() > 0)
				{
					maximumSize.height = getPreferredHeight();
				}
				minimumHeight = minimumSize.height;
				minimumWidth = minimumSize.width;
				setPreferredHeight(java.lang.Math.max(minimumSize.height, maximumSize.height));
				preferredWidth = java.lang.Math.max(minimumSize.width, maximumSize.width);
			}
			// Pre-layout is marked done even with no control panel, and the sizes are then left as
			// they were.
			setPreLayouted();
		}

		[LineNumberTable(new byte[] { 159, 111, 98, 104, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPreferredSize(int width, int height)
		{
			preferredWidth = width;
			setPreferredHeight(height);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 104, 101, 104, 109, 114, 173, 127,
			4, 127, 4, 153, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Rectangle layout(bool hard)
		{
			int num = adjustHeight();
			// A negative adjusted height falls back to the preferred height, capped by the panel's
			// maximum height: preferred 50 with maximum 30 gives 30.
			if (num < 0)
			{
				num = getPreferredHeight();
				JComponent controlPanel = view.getControlPanel();
				if (controlPanel != null && num > controlPanel.getMaximumSize().height)
				{
					num = controlPanel.getMaximumSize().height;
				}
			}
			int num2 = view.getBox().getLeftBorderPadding() + view.getBox().getRightBorderPadding();
			int num3 = view.getBox().getTopBorderPadding() + view.getBox().getBottomBorderPadding();
			// Content size leaves out the border padding: width 120 with left and right padding of
			// 4 each gives a content width of 112.
			view.setSizeContent(width - num2, num - num3);
			span.setBounds(0, 0, width, num);
			return span;
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 109, 118, 175, 146, 115, 109, 146,
			141, 127, 24
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void layoutWidth()
		{
			JComponent controlPanel = view.getControlPanel();
			// Only an auto width with a panel present takes the panel's preferred width; explicit
			// widths, or a missing panel, go through adjustWidth.
			if (!view.getWidthUnit().isAuto() || controlPanel == null)
			{
				width = adjustWidth();
			}
			else
			{
				width = controlPanel.getPreferredSize().width;
			}
			// Buttons are exempt from the maximum-width clamp, so they keep the width chosen
			// above.
			if (!(controlPanel is JButton) && controlPanel != null && width > controlPanel.getMaximumSize().width)
			{
				width = controlPanel.getMaximumSize().width;
			}
			setCurrentWidth(width);
			view.setContentWidth(width - view.getBox().getLeftBorderPadding() - view.getBox().getRightBorderPadding());
		}

		[LineNumberTable(144)]
		public override void layoutVerticalAlign(int align, int baselineOffset)
		{
		}

		[LineNumberTable(83)]
		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			return null;
		}

		[LineNumberTable(116)]
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			return 0;
		}

		[LineNumberTable(new byte[] { 159, 109, 162, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void predictWidth(int width)
		{
			// The predicted width goes straight to the content, keeping the current content
			// height.
			view.setSizeContent(width, view.getContentHeight());
		}

		[LineNumberTable(151)]
		public override ViewPositionInfo getViewForPosition(Point position, Rectangle a)
		{
			return null;
		}

		[LineNumberTable(159)]
		public override Rectangle getSpan()
		{
			return span;
		}

		[LineNumberTable(167)]
		protected internal override void calculateCollapsedMargins()
		{
		}
	}
}
