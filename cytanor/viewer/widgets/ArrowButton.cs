/*
 * Draws a small filled triangle on a Swing button that points in one of four directions, chosen by
 * an integer type. The constructors set the button's minimum, preferred and current size once. On
 * every paint, paintComponent recomputes the three triangle corners from the current width, height
 * and margin. It then fills the triangle in the foreground color, or in a darker light gray when
 * the button is disabled.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using j = IKVM.Runtime.JNI;


namespace cytanor.viewer.widgets
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class ArrowButton : javax.swing.JButton
	{
		/// <summary>
		/// Direction code read by paintComponent: 1 points left, 2 right, 3 down and 4 up; any
		/// other value leaves the corner arrays as they were.
		/// </summary>
		private int type;

		/// <summary>
		/// Horizontal inset of the triangle from each side, in pixels; it starts at 3, and a
		/// SetMargin change shows at the next paint.
		/// </summary>
		private int margin;

		private int[] xPoints;

		private int[] yPoints;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeArrowButton()
		{
		}

		[LineNumberTable(new byte[] { 159, 129, 66, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrowButton(int t) : this(t, 16)
		{
		}

		[LineNumberTable(new byte[] { 159, 118, 66, 104 })]
		public virtual void SetMargin(int w)
		{
			margin = w;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 130, 108 })]
		public ArrowButton(int t, int s) : this(t, s, 0)
		{
		}

		/// <summary>
		/// A non-positive width s or height w falls back to the component's current width or
		/// height; the same size becomes the minimum, preferred and actual size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 105, 109, 109, 104, 104, 101, 137,
			101, 137, 110, 110, 112
		})]
		public ArrowButton(int t, int s, int w)
		{
			xPoints = new int[3];
			yPoints = new int[3];
			type = t;
			margin = 3;
			if (s <= 0)
			{
				s = getWidth();
			}
			if (w <= 0)
			{
				w = getHeight();
			}
			setMinimumSize(new java.awt.Dimension(s, w));
			setPreferredSize(new java.awt.Dimension(s, w));
			setSize(new java.awt.Dimension(s, w));
		}

		/// <summary>
		/// Up-pointing arrow (type 4), 16 pixels wide.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 132, 162, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrowButton()
			: this(4, 16, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 162, 136, 106, 99, 110, 142, 159, 4,
			111, 108, 113, 106, 113, 106, 134, 111, 106, 111,
			106, 113, 108, 134, 111, 106, 113, 106, 108, 106,
			131, 111, 106, 113, 106, 108, 202, 105, 143, 145,
			156
		})]
		protected override void paintComponent(java.awt.Graphics g)
		{
			base.paintComponent(g);
			// The triangle spans 4 pixels vertically around the middle. For height 16, i is 6 and
			// num4 is 10, with the tip or centre at 8. For width 16, num2 is 15, so with margin 3
			// x runs from 3 to 12 and the apex for types 3 and 4 sits at x 7.
			int num2 = getWidth() - 1;
			int num = 4;
			int i = getHeight() / 2 - num / 2;
			int num4 = getHeight() / 2 + num / 2;
			switch (type)
			{
				case 1:
					xPoints[0] = margin;
					yPoints[0] = getHeight() / 2;
					xPoints[1] = num2 - margin;
					yPoints[1] = i;
					xPoints[2] = num2 - margin;
					yPoints[2] = num4;
					break;
				case 2:
					xPoints[0] = margin;
					yPoints[0] = i;
					xPoints[1] = margin;
					yPoints[1] = num4;
					xPoints[2] = num2 - margin;
					yPoints[2] = getHeight() / 2;
					break;
				case 4:
					xPoints[0] = margin;
					yPoints[0] = num4;
					xPoints[1] = num2 - margin;
					yPoints[1] = num4;
					xPoints[2] = num2 / 2;
					yPoints[2] = i;
					break;
				case 3:
					xPoints[0] = margin;
					yPoints[0] = i;
					xPoints[1] = num2 - margin;
					yPoints[1] = i;
					xPoints[2] = num2 / 2;
					yPoints[2] = num4;
					break;
			}
			if (isEnabled())
			{
				g.setColor(getForeground());
			}
			else
			{
				g.setColor(java.awt.Color.lightGray.darker());
			}
			g.fillPolygon(xPoints, yPoints, xPoints.Length);
		}

		[HideFromJava]
		protected ArrowButton(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
