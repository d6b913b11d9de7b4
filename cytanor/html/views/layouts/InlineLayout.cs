using cytanor.html.css;
using java.awt;
using javax.swing.text;
using Position = javax.swing.text.Position;

namespace cytanor.html.views.layouts
{
	/// <summary>
	/// Layout of a block whose children are inline boxes (text fragments, images, controls): they
	/// are set in lines from left to right, a line ends where the next box does not fit any more
	/// or after a line break; boxes of a line share its baseline, and the line is placed by the
	/// block's justification.
	/// </summary>
	public class InlineLayout : Layout
	{
		private Rectangle span = new Rectangle();

		public InlineLayout(BoxView view)
			: base(view)
		{
		}

		/// <summary>
		/// Splits the text views among the given views into one view per word (a word with the
		/// spaces after it), so lines can break between words; other views are kept as they are.
		/// The views are added to <paramref name="target"/> (a new list when null), which is returned.
		/// </summary>
		public static java.util.List reflow(java.util.Iterator views, BlockView block, bool allowTabs, java.util.List target)
		{
			java.util.List result = target ?? new java.util.ArrayList();
			while (views.hasNext())
			{
				View v = (View)views.next();
				java.util.List words = v is ContentView ? splitWords((ContentView)v, block, allowTabs) : null;
				if (words == null)
				{
					result.add(v);
				}
				else
				{
					result.addAll(words);
				}
			}
			return result;
		}

		/// <summary>
		/// The fragments of a text view, one per word (a word with the spaces after it); null when
		/// it holds only one word or is a space view.
		/// </summary>
		private static java.util.List splitWords(ContentView content, BlockView block, bool allowTabs)
		{
			if (content is VariableSpaceView || content.getEndOffset() - content.getStartOffset() < 2)
			{
				return null;
			}
			string text;
			try
			{
				text = content.getDocument().getText(content.getStartOffset(), content.getEndOffset() - content.getStartOffset());
			}
			catch (BadLocationException)
			{
				return null;
			}
			int start = content.getStartOffset();
			int wordStart = 0;
			java.util.ArrayList pieces = new java.util.ArrayList();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				bool breakAfter = c == ' ' || (c == '\t' && allowTabs) || c == '-';
				if (breakAfter && (i + 1 >= text.Length || text[i + 1] != ' '))
				{
					pieces.add(new int[] { wordStart, i + 1 });
					wordStart = i + 1;
				}
			}
			if (wordStart < text.Length)
			{
				pieces.add(new int[] { wordStart, text.Length });
			}
			if (pieces.size() < 2)
			{
				return null;
			}
			if (content.getParent() == null)
			{
				// A fragment takes its fonts from the render context, known once the view hangs in the tree.
				content.setParent(block);
			}
			java.util.ArrayList result = new java.util.ArrayList();
			for (int p = 0; p < pieces.size(); p++)
			{
				int[] piece = (int[])pieces.get(p);
				View fragment = content.createFragment(start + piece[0], start + piece[1]);
				if (fragment is ContentView)
				{
					((ContentView)fragment).setBreakable(true);
				}
				result.add(fragment);
			}
			return result;
		}

		public override void preLayout()
		{
			int prefWidth = 0;
			int minWidth = 0;
			int lineWidth = 0;
			int height = 0;
			for (int i = 0; i < view.getViewCount(); i++)
			{
				BoxView child = view.getView(i) as BoxView;
				if (child == null)
				{
					continue;
				}
				int w = (int)System.Math.Ceiling(child.getPreferredSpan(View.X_AXIS)) + marginsWidth(child);
				minWidth = System.Math.Max(minWidth, (int)System.Math.Ceiling(child.getMinimumSpan(View.X_AXIS)) + marginsWidth(child));
				lineWidth += w;
				height = System.Math.Max(height, (int)System.Math.Ceiling(child.getPreferredSpan(View.Y_AXIS)));
				if (isLineBreak(child))
				{
					prefWidth = System.Math.Max(prefWidth, lineWidth);
					lineWidth = 0;
				}
			}
			preferredWidth = System.Math.Max(prefWidth, lineWidth);
			minimumWidth = minWidth;
			setPreferredHeight(height);
			setPreLayouted();
		}

		private static int marginsWidth(BoxView child)
		{
			Insets margins = child.getBox() == null ? null : child.getMargins();
			return margins == null ? 0 : margins.left + margins.right;
		}

		/// <summary>A box after which the line ends: a line break element or a forced break.</summary>
		private static bool isLineBreak(BoxView child)
		{
			if (child.isBreak())
			{
				return true;
			}
			Element elem = child.getElement();
			return elem != null && elem.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.BR;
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
			java.util.ArrayList line = new java.util.ArrayList();
			int x = 0;
			int y = 0;
			int maxRight = 0;
			int lineNumber = 0;
			for (int i = 0; i < view.getViewCount(); i++)
			{
				BoxView child = view.getView(i) as BoxView;
				if (child == null)
				{
					continue;
				}
				child.performLayoutWidth();
				child.performLayout(hard);
				if (child is ContentView && x + child.getOuterWidth() > width && view is BlockView)
				{
					// A text that does not fit is set word by word, so the line can break between words.
					java.util.List words = splitWords((ContentView)child, (BlockView)view, view.getRenderContext() != null && view.getRenderContext().allowTabs());
					if (words != null)
					{
						for (int w = 0; w < words.size(); w++)
						{
							BoxView word = (BoxView)words.get(w);
							if (x + word.getOuterWidth() > width && line.size() > 0)
							{
								y = finishLine(line, x, y, lineNumber++);
								maxRight = System.Math.Max(maxRight, x);
								x = 0;
							}
							PositionInfo wordInfo = new PositionInfo(this, word);
							wordInfo.x = x;
							wordInfo.width = word.getOuterWidth();
							wordInfo.height = word.getOuterHeight();
							childPositions.add(wordInfo);
							line.add(wordInfo);
							x += word.getOuterWidth();
						}
						continue;
					}
				}
				Insets margins = child.getBox() == null ? null : child.getMargins();
				int left = margins == null ? 0 : margins.left;
				int right = margins == null ? 0 : margins.right;
				int w2 = child.getOuterWidth() + left + right;
				if (x + w2 > width && line.size() > 0 && !(child is VariableSpaceView))
				{
					y = finishLine(line, x, y, lineNumber++);
					maxRight = System.Math.Max(maxRight, x);
					x = 0;
				}
				PositionInfo info = new PositionInfo(this, child);
				info.x = x + left;
				info.width = child.getOuterWidth();
				info.height = child.getOuterHeight();
				childPositions.add(info);
				line.add(info);
				x += w2;
				if (isLineBreak(child))
				{
					y = finishLine(line, x, y, lineNumber++);
					maxRight = System.Math.Max(maxRight, x);
					x = 0;
				}
			}
			if (line.size() > 0)
			{
				y = finishLine(line, x, y, lineNumber);
				maxRight = System.Math.Max(maxRight, x);
			}
			currentWidth = width;
			int cssHeight = adjustHeight();
			span = new Rectangle(0, 0, System.Math.Max(width, maxRight), y);
			setFinalHight(cssHeight, y, span);
			return span;
		}

		/// <summary>Sets the boxes of a line on a common baseline at height y, shifts them by the justification; returns the top of the next line.</summary>
		private int finishLine(java.util.ArrayList line, int lineWidth, int y, int lineNumber)
		{
			int ascent = 0;
			int descent = 0;
			for (int i = 0; i < line.size(); i++)
			{
				PositionInfo info = (PositionInfo)line.get(i);
				int a = baselineOf(info.view);
				ascent = System.Math.Max(ascent, a);
				descent = System.Math.Max(descent, info.view.getOuterHeight() - a);
			}
			int shift = 0;
			int free = width - lineWidth;
			if (free > 0)
			{
				switch (view.getJustification())
				{
					case StyleConstants.ALIGN_CENTER:
						shift = free / 2;
						break;
					case StyleConstants.ALIGN_RIGHT:
						shift = free;
						break;
				}
			}
			for (int i = 0; i < line.size(); i++)
			{
				PositionInfo info = (PositionInfo)line.get(i);
				info.baseline = (short)ascent;
				info.x += shift;
				info.y = y + ascent - baselineOf(info.view);
			}
			if (lineNumber == 0)
			{
				view.setFirstLineBaseLine((short)ascent);
			}
			line.clear();
			return y + ascent + descent;
		}

		/// <summary>The distance from a box's top to its baseline: the text ascent of text, the full height of anything else.</summary>
		private static int baselineOf(BoxView child)
		{
			if (child is ContentView)
			{
				return (int)child.getPreferredSpan(2);
			}
			return child.getOuterHeight();
		}

		public override void layoutVerticalAlign(int align, int baselineOffset)
		{
		}

		public override Rectangle getSpan()
		{
			return span;
		}

		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			Rectangle bounds = a.getBounds();
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				if (pos >= info.view.getStartOffset() && (pos < info.view.getEndOffset() || i == childPositions.size() - 1))
				{
					Rectangle childBounds = new Rectangle(bounds.x + info.x, bounds.y + info.y, info.view.getOuterWidth(), info.view.getOuterHeight());
					Shape shape = info.view.modelToView(pos, childBounds, b);
					return shape ?? childBounds;
				}
			}
			return new Rectangle(bounds.x, bounds.y, 1, bounds.height);
		}

		/// <summary>The model offset at a point: the box of the line at y that covers x (the line's nearest box otherwise).</summary>
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			Rectangle bounds = a.getBounds();
			PositionInfo best = null;
			for (int i = 0; i < childPositions.size(); i++)
			{
				PositionInfo info = (PositionInfo)childPositions.get(i);
				int top = bounds.y + info.y;
				if (y >= top && y < top + info.view.getOuterHeight())
				{
					best = info;
					if (x < bounds.x + info.x + info.view.getOuterWidth())
					{
						break;
					}
				}
				else if (best == null && y >= top)
				{
					best = info;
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
			return BlockLayout.findViewAt(childPositions, position, a);
		}

		protected internal override void calculateCollapsedMargins()
		{
		}
	}
}
