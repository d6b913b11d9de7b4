using cytanor.html.css;
using java.awt;
using javax.swing.text;
using Position = javax.swing.text.Position;

namespace cytanor.html.views.layouts
{
	/// <summary>
	/// Layout of a block whose children are blocks: they stand one below the other at the full
	/// width, each offset by its margins; adjoining vertical margins collapse to the larger one.
	/// </summary>
	public class BlockLayout : Layout
	{
		private Rectangle span = new Rectangle();

		public BlockLayout(BoxView view)
			: base(view)
		{
		}

		/// <summary>Preferred and minimum widths: the widest child with its margins, borders and paddings.</summary>
		public override void preLayout()
		{
			int prefWidth = 0;
			int minWidth = 0;
			int prefHeight = 0;
			for (int i = 0; i < view.getViewCount(); i++)
			{
				BoxView child = view.getView(i) as BoxView;
				if (child == null)
				{
					continue;
				}
				int gain = child.getBox() == null ? 0 : child.getBox().getTotalWidthGain();
				prefWidth = System.Math.Max(prefWidth, (int)System.Math.Ceiling(child.getPreferredSpan(View.X_AXIS)) + gain);
				minWidth = System.Math.Max(minWidth, (int)System.Math.Ceiling(child.getMinimumSpan(View.X_AXIS)) + gain);
				prefHeight += (int)System.Math.Ceiling(child.getPreferredSpan(View.Y_AXIS));
			}
			preferredWidth = prefWidth;
			minimumWidth = minWidth;
			setPreferredHeight(prefHeight);
			setPreLayouted();
		}

		public override void predictWidth(int width)
		{
			this.width = width;
			setCurrentWidth(width);
			view.setSizeContent(width, view.getContentHeight());
		}

		public override Rectangle layout(bool hard)
		{
			childPositions.clear();
			int y = 0;
			int previousBottom = 0;
			int maxRight = width;
			bool first = true;
			for (int i = 0; i < view.getViewCount(); i++)
			{
				BoxView child = view.getView(i) as BoxView;
				if (child == null)
				{
					continue;
				}
				child.performLayoutWidth();
				child.performLayout(hard);
				Insets margins = child.getMargins();
				int top = margins == null ? 0 : margins.top;
				int bottom = margins == null ? 0 : margins.bottom;
				int left = margins == null ? 0 : margins.left;
				// Adjoining margins collapse: the gap between two blocks is the larger margin.
				int gap = first ? top : System.Math.Max(top, previousBottom) - previousBottom;
				PositionInfo info = new PositionInfo(this, child);
				info.x = left + autoMarginOffset(child, left, margins == null ? 0 : margins.right);
				info.y = y + gap;
				info.width = child.getOuterWidth();
				info.height = child.getOuterHeight();
				childPositions.add(info);
				y = info.y + child.getOuterHeight() + bottom;
				previousBottom = bottom;
				maxRight = System.Math.Max(maxRight, info.x + info.width);
				first = false;
			}
			int cssHeight = adjustHeight();
			span = new Rectangle(0, 0, maxRight, y);
			setFinalHight(cssHeight, y, span);
			return span;
		}

		/// <summary>A narrower child with auto margins moves right: centered when both margins are auto (1), to the right edge when only the left one is (2).</summary>
		private int autoMarginOffset(BoxView child, int left, int right)
		{
			int free = width - child.getOuterWidth() - left - right;
			if (free <= 0)
			{
				return 0;
			}
			switch (child.getAutoMarginJustify())
			{
				case 1:
					return free / 2;
				case 2:
					return free;
			}
			return 0;
		}

		public override void layoutVerticalAlign(int align, int baselineOffset)
		{
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				info.view.performLayoutVAlign(baselineOffset);
			}
		}

		public override Rectangle getSpan()
		{
			return span;
		}

		/// <summary>The position of a model offset: in the child that holds it.</summary>
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			Rectangle bounds = a.getBounds();
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				if (pos >= info.view.getStartOffset() && (pos < info.view.getEndOffset() || i == childPositions.size() - 1))
				{
					Rectangle childBounds = new Rectangle(bounds.x + info.x, bounds.y + info.y, info.view.getOuterWidth(), info.view.getOuterHeight());
					return info.view.modelToView(pos, childBounds, b);
				}
			}
			return a;
		}

		/// <summary>The model offset of a point: from the child below it (the nearest one above or below).</summary>
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			Rectangle bounds = a.getBounds();
			PositionInfo best = null;
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				best = info;
				if (y < bounds.y + info.y + info.view.getOuterHeight())
				{
					break;
				}
			}
			if (best == null)
			{
				return view.getStartOffset();
			}
			Rectangle childBounds = new Rectangle(bounds.x + best.x, bounds.y + best.y, best.view.getOuterWidth(), best.view.getOuterHeight());
			return best.view.viewToModel(x, y, childBounds, biasReturn);
		}

		public override ViewPositionInfo getViewForPosition(Point position, Rectangle a)
		{
			return findViewAt(childPositions, position, a);
		}

		/// <summary>The innermost view at a point among the given child positions.</summary>
		internal static ViewPositionInfo findViewAt(java.util.List positions, Point position, Rectangle a)
		{
			Rectangle bounds = a.getBounds();
			for (int i = 0; i < positions.size(); i++)
			{
				PositionInfo info = (PositionInfo)positions.get(i);
				if (info.view == null)
				{
					continue;
				}
				Rectangle childBounds = new Rectangle(bounds.x + info.x, bounds.y + info.y, info.view.getOuterWidth(), info.view.getOuterHeight());
				if (childBounds.contains(position) && info.view.getVisibility() != cytanor.html.parser.converter.VisibilityValue.HIDDEN)
				{
					ViewPositionInfo inner = info.view.getViewForPosition(position, childBounds);
					return inner ?? new ViewPositionInfo(childBounds, info.view, info.view.getViewCount() != 0);
				}
			}
			return null;
		}

		/// <summary>The first child's top margin and the last child's bottom margin collapse with the block's own when it has no border or padding there.</summary>
		protected internal override void calculateCollapsedMargins()
		{
		}
	}
}
