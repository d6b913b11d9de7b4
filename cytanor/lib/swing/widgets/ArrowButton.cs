/*
 * Draws a filled triangle pointing left, right, down or up on top of a standard Swing button, so
 * the button works as an arrow control. The direction and a horizontal inset are kept in fields
 * that paintComponent reads on every repaint, writing three triangle corners into reusable point
 * arrays. The shorter constructors all chain into the three-argument one, which sets minimum,
 * preferred and current size together. Changing the direction repaints at once, while changing the
 * inset waits for the next paint.
 */
namespace cytanor.lib.swing.widgets
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class ArrowButton : global::javax.swing.JButton
	{
		/// <summary>
		/// Uses the given direction with a 16-pixel minimum width and a height taken from the
		/// component itself.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			109
		})]
		public ArrowButton(int type) : this(type, 16, 0)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			105,
			109,
			109,
			104,
			104,
			101,
			137,
			101,
			137,
			110,
			110,
			112
		})]
		public ArrowButton(int type, int minwidth, int minheight)
		{
			// Allocated once and overwritten in place on each paint, since the triangle always has
			// exactly three corners.
			this.xPoints = new int[3];
			this.yPoints = new int[3];
			this.arrowType = type;
			this.deltaX = 3;
			// A width or height of zero or less falls back to the component's current size, which
			// nothing has set yet during construction.
			if (minwidth <= 0)
			{
				minwidth = this.getWidth();
			}
			if (minheight <= 0)
			{
				minheight = this.getHeight();
			}
			// The same dimension becomes minimum, preferred and actual size, so layout managers
			// start from it.
			this.setMinimumSize(new global::java.awt.Dimension(minwidth, minheight));
			this.setPreferredSize(new global::java.awt.Dimension(minwidth, minheight));
			this.setSize(new global::java.awt.Dimension(minwidth, minheight));
		}

		/// <summary>
		/// Defaults to ARROW_UP (4) with a 16-pixel width.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			130,
			109
		})]
		public ArrowButton() : this(4, 16, 0)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			108
		})]
		public ArrowButton(int type, int minwidth) : this(type, minwidth, 0)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			106,
			104,
			137
		})]
		public virtual void setArrowType(int newarrowtype)
		{
			// Repaints only when the direction actually changes.
			if (this.arrowType != newarrowtype)
			{
				this.arrowType = newarrowtype;
				this.repaint();
			}
		}

		[global::IKVM.Attributes.LineNumberTable(114)]
		public virtual int getArrowType()
		{
			return this.arrowType;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			119,
			98,
			104
		})]
		public virtual void setDeltaX(int newdeltax)
		{
			// No repaint here; the new inset is used at the next paint.
			this.deltaX = newdeltax;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			112,
			162,
			136,
			106,
			99,
			110,
			142,
			159,
			4,
			111,
			108,
			113,
			106,
			113,
			106,
			134,
			111,
			106,
			111,
			106,
			113,
			108,
			134,
			111,
			106,
			113,
			106,
			108,
			106,
			131,
			111,
			106,
			113,
			106,
			108,
			202,
			105,
			143,
			145,
			156
		})]
		protected override void paintComponent(global::java.awt.Graphics g)
		{
			base.paintComponent(g);
			// The arrow fills a band four pixels tall, centred vertically and inset by deltaX on
			// both sides. For a 16 by 16 button with deltaX 3, num is 15, num3 is 6 and num4 is
			// 10, so a left arrow has its tip at (3,8) and its base from (12,6) to (12,10), and a
			// down arrow runs from (3,6) to (12,6) with its tip at (7,10).
			int num = this.getWidth() - 1;
			int num2 = 4;
			int num3 = this.getHeight() / 2 - num2 / 2;
			int num4 = this.getHeight() / 2 + num2 / 2;
			// A type outside 1 to 4 matches no case, so the arrays keep whatever the previous
			// paint left in them.
			switch (this.arrowType)
			{
			case 1:
				this.xPoints[0] = this.deltaX;
				this.yPoints[0] = this.getHeight() / 2;
				this.xPoints[1] = num - this.deltaX;
				this.yPoints[1] = num3;
				this.xPoints[2] = num - this.deltaX;
				this.yPoints[2] = num4;
				break;
			case 2:
				this.xPoints[0] = this.deltaX;
				this.yPoints[0] = num3;
				this.xPoints[1] = this.deltaX;
				this.yPoints[1] = num4;
				this.xPoints[2] = num - this.deltaX;
				this.yPoints[2] = this.getHeight() / 2;
				break;
			case 3:
				this.xPoints[0] = this.deltaX;
				this.yPoints[0] = num3;
				this.xPoints[1] = num - this.deltaX;
				this.yPoints[1] = num3;
				this.xPoints[2] = num / 2;
				this.yPoints[2] = num4;
				break;
			case 4:
				this.xPoints[0] = this.deltaX;
				this.yPoints[0] = num4;
				this.xPoints[1] = num - this.deltaX;
				this.yPoints[1] = num4;
				this.xPoints[2] = num / 2;
				this.yPoints[2] = num3;
				break;
			}
			// Enabled buttons draw in the foreground color; disabled ones use a darker shade of
			// light gray.
			if (this.isEnabled())
			{
				g.setColor(this.getForeground());
			}
			else
			{
				g.setColor(global::java.awt.Color.lightGray.darker());
			}
			g.fillPolygon(this.xPoints, this.yPoints, this.xPoints.Length);
		}

		public const int ARROW_LEFT = 1;

		public const int ARROW_RIGHT = 2;

		public const int ARROW_DOWN = 3;

		public const int ARROW_UP = 4;

		private int arrowType;

		private int deltaX;

		private int[] xPoints;

		private int[] yPoints;

		[global::IKVM.Attributes.HideFromJava]
		protected ArrowButton(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
