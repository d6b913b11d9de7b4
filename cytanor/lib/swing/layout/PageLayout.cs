/*
 * Arranges the visible components in wrapped rows, sizing each to its preferred size and aligning
 * all components in a row on a shared bottom edge. layoutContainer fills each row left to right
 * until the next component would exceed the usable width. It then hands the finished row to
 * layoutRow, which spends spare width on the gaps. After the last pass it stores the total height
 * for getPreferredSize. preferredLayoutSize instead measures all components as a single row.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using Runtime = IKVM.Runtime;

using java.awt;
using java.lang;

#pragma warning disable 1591

namespace cytanor.lib.swing.layout
{
	[Implements(new string[] { "java.awt.LayoutManager" })]
	[SourceFile("PageLayout.java")]
	public class PageLayout : Object, LayoutManager
	{
		private int hGap;

		private int vGap;

		// Total height reached by the latest layoutContainer pass; it stays 0 until a layout has
		// run.
		private int layoutHeight;

		// Selects layoutRow's gap mode: true widens every gap by the amount taken from the first
		// row, false justifies each row on its own.
		private bool equalGap;

		[LineNumberTable(new byte[] { 159, 132, 97, 67, 233, 42, 232, 87, 104, 104, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PageLayout(int hgap, int vgap, bool equalHGap)
		{
			bool flag = equalHGap;
			PageLayout pageLayout = this;
			equalGap = true;
			pageLayout.hGap = hgap;
			pageLayout.vGap = vgap;
			pageLayout.equalGap = flag;
		}

		// Places components start to end-1 starting at x, at y plus rowHeight minus each height,
		// so they share a bottom edge. x advances by each width, hGap and the extra gap.
		[LineNumberTable(new byte[] { 159, 104, 65, 68, 110, 108, 108, 105, 105, 108, 117, 244, 59, 239, 73, 105, 100, 111, 117, 
			106, 164, 110, 107, 109, 110, 109, 154, 120, 104, 102, 164, 246, 51, 236, 81, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void layoutRow(Container container, int x, int y, int remaining, int rowHeight, int start, int end, int gap)
		{
			object treeLock = container.getTreeLock();
			lock (treeLock)
			{
				if (equalGap)
				{
					for (int i = start; i < end; i++)
					{
						Component component = container.getComponent(i);
						if (component.isVisible())
						{
							// The extra gap adds up in x, so every gap after the first component
							// widens by the same gap.
							int num = i == start ? 0 : gap;
							component.setLocation(x + num, y + (rowHeight - component.getHeight()));
							x += component.getWidth() + hGap + num;
						}
					}
				}
				else
				{
					int componentCount = container.getComponentCount();
					int num2 = 0;
					// In justify mode the final row (end equal to the count) and single-component
					// rows get no extra space. Otherwise remaining is split evenly across the
					// gaps, at least 1 pixel while any space remains.
					if (componentCount != end && end - start != 1)
					{
						int n = remaining;
						int num3 = end - start - 1;
						
						int h;
						if (end - start - 1 == -1)
						{
							h = -n;
						}
						else
						{
							h = n / num3;
						}
						num2 = h;
						if (remaining > 0 && num2 == 0)
						{
							num2 = 1;
						}
					}
					for (int j = start; j < end; j++)
					{
						Component component2 = container.getComponent(j);
						if (component2.isVisible())
						{
							int num4 = j == start ? 0 : num2;
							// The last component is shifted by whatever remaining is left, which
							// absorbs rounding. For example, 10 pixels over 4 components gives a
							// share of 3: the second and third components shift 3 more each
							// (remaining 7, then 4), and the last shifts 4, totalling 10.
							if (num2 != 0 && j == end - 1)
							{
								component2.setLocation(x + remaining, y + (rowHeight - component2.getHeight()));
							}
							else
							{
								component2.setLocation(x + num4, y + (rowHeight - component2.getHeight()));
								remaining -= num4;
								if (remaining <= 0)
								{
									num2 = 0;
								}
							}
							x += component2.getWidth() + hGap + num4;
						}
					}
				}
			}
		}

		// Children are read from the container on each layout, so nothing needs recording when
		// components are added or removed.
		[LineNumberTable(52)]
		public virtual void addLayoutComponent(string name, Component comp)
		{
		}

		[LineNumberTable(58)]
		public virtual void removeLayoutComponent(Component comp)
		{
		}

		// Usable width excludes the insets and an hGap on each side. Only the first wrapped row
		// sets the extra gap, as its leftover width divided by i-1. For example, a usable 300 with
		// the row filling 240 and i=4 gives 60/3 = 20, which is then reused for every row.
		[LineNumberTable(new byte[] { 159, 117, 162, 110, 104, 127, 0, 104, 115, 103, 100, 108, 107, 109, 106, 150, 121, 102, 140, 
			109, 150, 106, 148, 127, 4, 106, 111, 106, 229, 44, 236, 88, 127, 3, 115, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void layoutContainer(Container target)
		{
			object treeLock = target.getTreeLock();
			lock (treeLock)
			{
				Insets insets = target.getInsets();
				int num = target.getWidth() - (insets.left + insets.right + hGap * 2);
				int componentCount = target.getComponentCount();
				int num2 = 0;
				int num3 = insets.top + vGap;
				int num4 = 0;
				int num5 = 0;
				int num6 = 0;
				for (int i = 0; i < componentCount; i++)
				{
					Component component = target.getComponent(i);
					if (component.isVisible())
					{
						Dimension preferredSize = component.getPreferredSize();
						component.setSize(preferredSize.width, preferredSize.height);
						// A component always fits into an empty row, so one wider than the usable
						// width still gets a row of its own.
						if (num2 == 0 || num2 + preferredSize.width + hGap <= num)
						{
							if (num2 > 0)
							{
								num2 += hGap;
							}
							num2 += preferredSize.width;
							num4 = Math.max(num4, preferredSize.height);
						}
						else
						{
							if (num5 == 0 && i > 1)
							{
								int n = num - num2;
								int num7 = i - 1;
								
								int h;
								if (i - 1 == -1)
								{
									h = -n;
								}
								else
								{
									h = n / num7;
								}
								num6 = h;
							}
							// Flushes the finished row, then starts a new row with this component,
							// moving y down by the row height plus vGap.
							layoutRow(target, insets.left + hGap, num3, num - num2, num4, num5, i, num6);
							num2 = preferredSize.width;
							num3 += vGap + num4;
							num4 = preferredSize.height;
							num5 = i;
						}
					}
				}
				// The last row ends at the component count, so in justify mode it stays
				// left-aligned.
				layoutRow(target, insets.left + hGap, num3, num - num2, num4, num5, componentCount, num6);
				layoutHeight = num3 + num4 + vGap;
			}
		}

		[LineNumberTable(65)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Dimension minimumLayoutSize(Container parent)
		{
			return preferredLayoutSize(parent);
		}

		// Measures one unwrapped row: widths joined by hGap, the height of the tallest component,
		// plus the insets and one gap on each side.
		[LineNumberTable(new byte[] { 159, 124, 98, 110, 105, 104, 131, 108, 107, 106, 106, 121, 100, 133, 148, 245, 54, 236, 77, 
			105, 127, 7, 127, 7, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Dimension preferredLayoutSize(Container target)
		{
			object treeLock = target.getTreeLock();
			lock (treeLock)
			{
				Dimension dimension = new Dimension(0, 0);
				int componentCount = target.getComponentCount();
				int num = 1;
				for (int i = 0; i < componentCount; i++)
				{
					Component component = target.getComponent(i);
					if (component.isVisible())
					{
						Dimension preferredSize = component.getPreferredSize();
						dimension.height = Math.max(dimension.height, preferredSize.height);
						if (num != 0)
						{
							num = 0;
						}
						else
						{
							dimension.width += hGap;
						}
						dimension.width += preferredSize.width;
					}
				}
				Insets insets = target.getInsets();
				dimension.width += insets.left + insets.right + hGap * 2;
				dimension.height += insets.top + insets.bottom + vGap * 2;
				return dimension;
			}
		}

		// Reports a fixed width of 100 and the height from the latest layout pass, so the height
		// means something only after layoutContainer has run.
		[LineNumberTable(200)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Dimension getPreferredSize(Container target)
		{
			return new Dimension(100, layoutHeight);
		}

		// Uses equal-gap mode by default.
		[LineNumberTable(new byte[] { 159, 135, 66, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PageLayout(int hgap, int vgap) : this(hgap, vgap, true)
		{
		}
	}
}
