/*
 * Gives every view painter one shared record of the highest cut-off view top, which HTMLDecoder
 * resets before each print and reads afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.encode.html
{
	[SourceFile("SourceFile")]
	internal class PainterFactory2 : java.lang.Object, cytanor.html.PainterFactory
	{
		[LineNumberTable(new byte[] { 159, 135, 98, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateMinY(int i)
		{
			// Keeps the smallest y seen, so the highest deferred view wins.
			minY = java.lang.Math.min(i, minY);
		}

		[LineNumberTable(new byte[] { 159, 140, 130, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PainterFactory2()
		{
			minY = int.MaxValue;
		}

		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual cytanor.html.ViewPainter createInstance()
		{
			return new HtmlViewPainter(this);
		}

		[LineNumberTable(new byte[] { 159, 133, 66, 108 })]
		public virtual void reset()
		{
			// MaxValue is the marker for "no view cut off" that HTMLDecoder.draw tests.
			minY = int.MaxValue;
		}

		[LineNumberTable(46)]
		public virtual int GetMinY()
		{
			return minY;
		}

		private int minY = int.MaxValue;
	}
}
