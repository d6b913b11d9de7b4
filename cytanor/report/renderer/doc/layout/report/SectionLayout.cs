/*
 * Lays out a section with a fixed position, size and gap, and works out the x offsets where its
 * content has edges. GetCellPositions gathers the section's own bounds and the absolute left and
 * right of every nested child. It then repeats that pattern across the parent's width in steps of
 * width plus gap.
 */
using java.lang;
using java.util;
namespace cytanor.report.renderer.doc.layout.report
{
	public class SectionLayout : LayoutShape
	{
		public SectionLayout(LayoutShape parent, Section s, int i1, int i2, int i3, int i4, int i5) : base(parent, false, true)
		{
			this.posX = i1;
			this.posY = i2;
			this.section = s;
			this.width = i3;
			this.height = i4;
			this.gap = i5;
		}
		private void ComputeCellPositions()
		{
			HashSet hashSet = new HashSet();
			hashSet.add(Integer.valueOf(0));
			hashSet.add(Integer.valueOf(this.width));
			List list = this.GetChildren();
			if (list != null)
			{
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					LayoutShape child = (LayoutShape)iterator.next();
					this.CollectPositions(child, hashSet);
				}
			}
			HashSet hashSet2 = new HashSet();
			int availableWidth = this.GetParent().getX2() - this.GetParent().Left();
			// With parent width 1000, width 300 and gap 50, the division gives 2 repeats with a
			// rest of 300. That rest still fits one more section without its gap, so there are 3
			// repeats at offsets 0, 350 and 700.
			int repeatCount = availableWidth / (this.width + this.gap);
			int rest = availableWidth - repeatCount * (this.width + this.gap);
			if (rest >= this.width)
			{
				repeatCount++;
			}
			int offset = 0;
			for (int i = 0; i < repeatCount; i++)
			{
				Iterator iterator2 = hashSet.iterator();
				while (iterator2.hasNext())
				{
					int position = offset + ((Integer)iterator2.next()).intValue();
					hashSet2.add(Integer.valueOf(position));
				}
				offset += this.width + this.gap;
			}
			this.cellPositions = LayoutUtils.ToSortedArray(hashSet2);
		}
		private void CollectPositions(LayoutShape m, Set s)
		{
			if (m != null)
			{
				List list = m.GetChildren();
				if (list != null)
				{
					Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						LayoutShape child = (LayoutShape)iterator.next();
						this.CollectPositions(child, s);
					}
				}
				// Children are visited before the shape itself, and only absolute edges are
				// recorded.
				int start = m.GetAbsoluteLeft();
				s.add(Integer.valueOf(start));
				int end = m.GetAbsoluteRight();
				s.add(Integer.valueOf(end));
			}
		}
		public override int[] GetCellPositions()
		{
			// The positions are computed on the first call and cached, so later changes to the
			// children are not reflected.
			if (this.cellPositions == null)
			{
				this.ComputeCellPositions();
			}
			return this.cellPositions;
		}
		public override int Left()
		{
			return this.posX;
		}
		public override int Top()
		{
			return this.posY;
		}
		public override int getX2()
		{
			return this.posX + this.width;
		}
		public override int getY2()
		{
			return this.posY + this.height;
		}
		private Section section;
		private int posX;
		private int posY;
		private int width;
		private int height;
		private int gap;
		private int[] cellPositions;
	}
}
