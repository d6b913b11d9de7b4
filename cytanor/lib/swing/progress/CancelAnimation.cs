/*
 * Animates a ring of rounded gray bars whose darkest shade steps round the ring. A Swing timer
 * started in the constructor calls actionPerformed every delay milliseconds, and that call only
 * requests a repaint. On its first call, paint builds the image buffer, the bar shapes and the
 * color table from the panel's size at that moment. Each paint then fills the bars into the
 * buffer, copies it to the screen and advances frame. Because frame moves on every paint, any
 * repaint steps the animation, not only a timer tick.
 */
using System;
namespace cytanor.lib.swing.progress
{
	[global::IKVM.Attributes.Implements(new string[] { "java.awt.event.ActionListener" })]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	internal class CancelAnimation : javax.swing.JPanel, global::java.awt.@event.ActionListener
	{
		[IKVM.Attributes.HideFromJava]
		static CancelAnimation() => javax.swing.JPanel.__clinit__();
		[IKVM.Attributes.HideFromJava]
		protected CancelAnimation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		private const int DEFAULT_BAR_COUNT = 12;

		private const double BAR_WIDTH_TO_HEIGHT = 2.5;

		private const double BAR_LENGTH_RATIO = 0.25;

		private const double ENDING_TO_BODY_RATIO = 0.5;

		private const int FPS = 15;

		// 66 ms is 1000 / 15 rounded down, about fifteen frames a second.
		private const int DEFAULT_DELAY = 66;

		private global::java.awt.image.BufferedImage buffer;

		// One gray per bar, stored twice over (length 2 × bar count), so colors[i + frame] stays
		// in range while i and frame are both below the bar count.
		private global::java.awt.Color[] colors;

		private global::java.awt.geom.Area[] bars;

		private int barCount;

		private global::javax.swing.Timer timer;

		private int frame;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 132, 98, 107
			})]
		public CancelAnimation() : this(DEFAULT_BAR_COUNT)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 96, 130, 110
			})]
		internal virtual void stopAnimation()
		{
			this.timer.stop();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 130, 98, 108
			})]
		public CancelAnimation(int barCount) : this(barCount, DEFAULT_DELAY)
		{
		}

		// The timer starts here, before the panel is shown, and repeats until stopAnimation; its
		// ticks arrive on the Swing event thread.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 128, 98, 233, 42, 232, 87, 104,
				110, 110
			})]
		public CancelAnimation(int barCount, int delay)
		{
			this.frame = 0;
			this.barCount = barCount;
			this.timer = new global::javax.swing.Timer(delay, this);
			this.timer.start();
		}

		// Bar i is built at the origin, shifted by the centre plus (barLength, −unit), then turned
		// about the centre by −i × 2π / count. With 12 bars each step is 30 degrees; a panel 42
		// wide gives barLength 10.5 and unit 2.625.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 111, 66, 104, 153, 116, 142, 144,
				113, 137, 116, 117, 154, 104, 106, 138,
				106, 138, 236, 50, 241, 81
			})]
		private global::java.awt.geom.Area[] createBars(int count)
		{
			global::java.awt.geom.Area[] result = new global::java.awt.geom.Area[count];
			// getWidth and getHeight are ints, so the halving truncates: a width of 43 puts the
			// centre at x 21.
			global::java.awt.geom.Point2D.Double center = new global::java.awt.geom.Point2D.Double(this.getWidth() / 2, this.getHeight() / 2);
			double barLength = this.getWidth() * BAR_LENGTH_RATIO;
			double unit = barLength / 4.0;
			double angle = 2 * global::System.Math.PI / count;
			for (double index = 0; index < count; index++)
			{
				global::java.awt.geom.Area bar = this.createBar();
				global::java.awt.geom.AffineTransform toCenter = global::java.awt.geom.AffineTransform.getTranslateInstance(center.getX(), center.getY());
				global::java.awt.geom.AffineTransform toBorder = global::java.awt.geom.AffineTransform.getTranslateInstance(unit / BAR_LENGTH_RATIO, -unit);
				global::java.awt.geom.AffineTransform rotation = global::java.awt.geom.AffineTransform.getRotateInstance(-index * angle, center.getX(), center.getY());
				global::java.awt.geom.AffineTransform transform = new global::java.awt.geom.AffineTransform();
				transform.concatenate(toCenter);
				transform.concatenate(toBorder);
				bar.transform(transform);
				// Rotating after the shift turns the already placed bar about the centre instead
				// of about its own origin.
				bar.transform(rotation);
				result[(int)index] = bar;
			}
			return result;
		}

		// Reads bars.Length, so bars must already exist, as paint arranges before calling this.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 117, 98, 112, 109, 121, 108, 239,
				61, 231, 69
			})]
		private global::java.awt.Color[] createColors()
		{
			global::java.awt.Color[] result = new global::java.awt.Color[this.bars.Length * 2];
			for (int i = 0; i < this.bars.Length; i++)
			{
				// i = 0 gives 224 − 128 = 96, the darkest; i = 1 gives 160, i = 2 gives 182, and i
				// = 11 gives 214, as 128 / 12 truncates to 10.
				int gray = 224 - 128 / (i + 1);
				result[i] = new global::java.awt.Color(gray, gray, gray);
				result[this.bars.Length + i] = result[i];
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 114, 130, 126
			})]
		private void createBuffer()
		{
			// BufferedImage rejects a zero width or height, so the first paint needs the panel
			// laid out to a nonzero size.
			this.buffer = new global::java.awt.image.BufferedImage(this.getWidth(), this.getHeight(), global::java.awt.image.BufferedImage.TYPE_INT_ARGB);
		}

		// Measured in units of a quarter of barLength, bodyLength always comes out 2 and
		// bodyHeight 0.8. The head circle spans x 0 to 0.8, the body 0.4 to 2.4 and the tail
		// circle 2.4 to 3.2, all 0.8 high; at width 42 that is 8.4 by 2.1 pixels.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 103, 98, 116, 110, 114, 142, 127,
				1, 120, 159, 5, 106, 111, 143
			})]
		private global::java.awt.geom.Area createBar()
		{
			double barLength = this.getWidth() * BAR_LENGTH_RATIO;
			double unit = barLength / 4.0;
			double bodyLength = (barLength - 2.0 * unit) / unit;
			double bodyHeight = bodyLength / BAR_WIDTH_TO_HEIGHT;
			global::java.awt.geom.Rectangle2D.Double body = new global::java.awt.geom.Rectangle2D.Double(unit * bodyHeight / 2.0, 0.0, unit * bodyLength, unit * bodyHeight);
			global::java.awt.geom.Ellipse2D.Double head = new global::java.awt.geom.Ellipse2D.Double(0.0, 0.0, unit * bodyHeight, unit * bodyHeight);
			global::java.awt.geom.Ellipse2D.Double tail = new global::java.awt.geom.Ellipse2D.Double(unit * bodyLength + unit * bodyHeight / 2.0, 0.0, unit * bodyHeight, unit * bodyHeight);
			global::java.awt.geom.Area bar = new global::java.awt.geom.Area(body);
			bar.add(new global::java.awt.geom.Area(head));
			bar.add(new global::java.awt.geom.Area(tail));
			return bar;
		}

		// The three caches are made only while null and are never rebuilt, so the size at the
		// first paint fixes the drawing.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 125, 66, 104, 105, 135, 105, 147,
				105, 141, 114, 113, 177, 108, 109, 118,
				15, 199, 113, 114, 138, 143
			})]
		public override void paint(global::java.awt.Graphics g)
		{
			base.paint(g);
			if (this.buffer == null)
			{
				this.createBuffer();
			}
			if (this.bars == null)
			{
				this.bars = this.createBars(this.barCount);
			}
			if (this.colors == null)
			{
				this.colors = this.createColors();
			}
			global::java.awt.Graphics2D graphics = (global::java.awt.Graphics2D)this.buffer.getGraphics();
			graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
			graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_FRACTIONALMETRICS, global::java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
			graphics.setColor(global::java.awt.Color.BLACK);
			for (int i = 0; i < this.bars.Length; i++)
			{
				// At frame f bar i takes shade i + f. The darkest shade therefore falls on bar 0
				// at frame 0, on the last bar at frame 1, and one bar lower each frame after.
				graphics.setColor(this.colors[i + this.frame]);
				graphics.fill(this.bars[i]);
			}
			g.drawImage(this.buffer, 0, 0, this);
			// With 12 bars, frame runs 0 to 11 and then wraps to 0.
			if (this.frame == this.bars.Length - 1)
			{
				this.frame = 0;
			}
			else
			{
				this.frame++;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 98, 130, 105
			})]
		public virtual void actionPerformed(global::java.awt.@event.ActionEvent evt)
		{
			this.repaint();
		}
	}
}
