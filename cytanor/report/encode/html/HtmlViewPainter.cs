/*
 * Decides, for each view, whether it is painted into the current page slice. Views that start
 * inside the slice but run past its bottom are skipped, and their top is reported to the shared
 * PainterFactory2, which HTMLDecoder uses as the next page's offset.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.encode.html
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.html.ViewPainter" })]
	public class HtmlViewPainter : java.lang.Object, cytanor.html.ViewPainter
	{
		[LineNumberTable(new byte[] { 159, 137, 130, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HtmlViewPainter(PainterFactory2 factory)
		{
			this.factory = factory;
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 105, 131, 104, 145, 131, 104, 132, 
			104, 131, 143, 131, 189, 119, 163, 117 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool paint(java.awt.Graphics g, java.awt.Shape allocation)
		{
			bool flag;
			// Once done, this painter declines every later paint request.
			if (done)
			{
				flag = false;
			}
			else
			{
				java.awt.Rectangle bounds = allocation.getBounds();
				// Views with an empty allocation are never painted.
				if (bounds.width == 0 || bounds.height == 0)
				{
					flag = false;
				}
				else
				{
					java.awt.Rectangle clipBounds = g.getClipBounds();
					if (clipBounds == null)
					{
						// With no clip there is nothing to slice, so the view is painted once and
						// the painter stops.
						done = true;
						flag = true;
					}
					else
					{
						// A view that ends above the clip was shown on an earlier slice.
						if (bounds.getMaxY() < clipBounds.getMinY())
						{
							flag = false;
						}
						else
						{
							// The view starts below the clip top but runs past its bottom, so it
							// is deferred. Its top becomes a candidate start for the next slice.
							if (bounds.getMaxY() > clipBounds.getMaxY() && bounds.y > clipBounds.y)
							{
								factory.UpdateMinY(ByteCodeHelper.d2i(bounds.getMinY()));
								flag = false;
							}
							else
							{
								// After painting, the painter stops if the view is shorter than
								// the clip.
								done = bounds.height < clipBounds.height;
								flag = true;
							}
						}
					}
				}
			}
			return flag;
		}

		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		[LineNumberTable(65)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			// A clone starts with done false but reports to the same factory.
			return new HtmlViewPainter(factory);
		}

		private bool done = false;

		[Modifiers(Modifiers.Final)]
		private PainterFactory2 factory;
	}
}
