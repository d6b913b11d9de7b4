/*
 * Draws a progress bar sized 100x25 that either fills in proportion to currentValue over maximum
 * with centred text, or, in indeterminate mode, moves a 10-pixel block driven by a 35 ms Swing
 * timer. Setters for value, maximum, unit and separator rebuild the text through UpdateText and
 * repaint, and paint reads the same fields. Each timer tick repaints, and paint asks
 * ComputeAnimationOffset for the block's x position from the current time modulo animationPeriod.
 * StartAnimation, StopAnimation, setIndeterminate and SetMaximum start and stop the timer, and the
 * tick listener stops it once the panel has no root pane.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.viewer;

namespace cytanor.viewer.widgets
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class ProgressBarPanel : javax.swing.JPanel
	{
		// Class-initialisation trigger the converted callers issue; the static constructor does the work.
		internal static void InitStaticState()
		{
		}

		private java.awt.Color barColor;

		private java.awt.Color borderColor;

		/// <summary>
		/// Picks the motion in ComputeAnimationOffset: 0 sine sweep, 1 linear back and forth, 2 the
		/// same in 10-pixel steps, 3 one-way sweep; other values keep the block at x 0.
		/// </summary>
		private int animationStyle;

		/// <summary>
		/// Picks the text built by UpdateText: 0 percentage, 1 value and maximum with unit, 3
		/// indeterminateText; other values keep the last text.
		/// </summary>
		private int textMode;

		private bool indeterminate;

		private int currentValue;

		private int maximum;

		private string unit;

		private string separator;

		internal javax.swing.Timer timer;

		private string text;

		private string indeterminateText;

		private int textX;

		private int textY;

		/// <summary>
		/// Length of one animation cycle in milliseconds, 2500 by default.
		/// </summary>
		private int animationPeriod;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			76,
			98,
			108,
			159,
			2,
			127,
			61,
			131,
			127,
			29,
			131,
			205,
			137
		})]
		internal virtual void UpdateText()
		{
			// While indeterminate, nothing is rebuilt or repainted here; paint then shows
			// indeterminateText instead.
			if (!indeterminate)
			{
				switch (textMode)
				{
				// Example: value 3, unit "MB", separator "/", maximum 10 gives "3 MB/10 MB".
				case 1:
					text = new java.lang.StringBuilder().append(currentValue).append(" ").append(unit).append(separator).append(maximum).append(" ")
						.append(unit).toString();
					break;
				case 0:
					// The float percentage is truncated, e.g. 37 of 120 is 30.83 and shows "30%".
					text = new java.lang.StringBuilder().append(ByteCodeHelper.f2i((float)((float)(currentValue * 100f) / maximum))).append("%").toString();
					break;
				case 3:
					text = indeterminateText;
					break;
				}
				repaint();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			72,
			162,
			127,
			4,
			99,
			159,
			2,
			102,
			127,
			6,
			120,
			105,
			104,
			105,
			134,
			105,
			127,
			35,
			140,
			134,
			127,
			18,
			103,
			105,
			131,
			102,
			127,
			18,
			166
		})]
		private int ComputeAnimationOffset()
		{
			// Travel range: inner width less the 10-pixel block width.
			int width = getWidth() - getInsets().right - getInsets().left - 10;
			int offset = 0;
			switch (animationStyle)
			{
			// Triangle wave in 10-pixel steps over a width cut by 5 more; inner width 90 gives
			// width 75, and at 625 of 2500 ms 0.25·2·75 = 37.5 truncates to 37, step 3, offset
			// |30−75−5| = 50.
			case 2:
			{
				width -= 5;
				long elapsed = java.lang.System.currentTimeMillis() % animationPeriod;
				double phase = elapsed / (float)animationPeriod;
				int step = ByteCodeHelper.d2i(phase * 2.0 * width) / 10;
				offset = java.lang.Math.abs(step * 10 - width - 5);
				break;
			}
			case 0:
			{
				int elapsed = (int)java.lang.System.currentTimeMillis() % animationPeriod;
				// sin(elapsed·6.28/period)/2+0.5 stays within 0..1, so the block swings smoothly
				// across 0..width, near width at a quarter period.
				double position = java.lang.Math.sin(elapsed * 6.28 / animationPeriod) / 2.0 + 0.5;
				offset = ByteCodeHelper.d2i(position * width);
				break;
			}
			case 1:
			{
				long elapsed = java.lang.System.currentTimeMillis() % animationPeriod;
				// position runs 0..2·width, so |position − width| goes width→0→width; width 80 at
				// 625 of 2500 ms gives |40 − 80| = 40.
				int position = (int)(elapsed * 2L * width) / animationPeriod;
				offset = java.lang.Math.abs(position - width);
				break;
			}
			case 3:
			{
				// Uses the full inner width, so the offset runs from −width to +width and the
				// block starts left of the visible area and slides right; inner width 90 at 625 ms
				// gives 45 − 90 = −45.
				width += 10;
				long elapsed = java.lang.System.currentTimeMillis() % animationPeriod;
				int position = (int)(elapsed * width * 2L) / animationPeriod;
				offset = position - width;
				break;
			}
			}
			return offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			66,
			244,
			74,
			112,
			112,
			114
		})]
		internal virtual void InitializeLayout()
		{
			// The timer is created stopped; it fires only after StartAnimation,
			// setIndeterminate(true) or a nonzero SetMaximum in indeterminate mode.
			timer = new javax.swing.Timer(35, new AnimationTickListener(this));
			setMinimumSize(new java.awt.Dimension(100, 25));
			setPreferredSize(new java.awt.Dimension(100, 25));
			setMaximumSize(new java.awt.Dimension(100, 25));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			98,
			233,
			6,
			152,
			245,
			87,
			136,
			136,
			232,
			70,
			140,
			236,
			73,
			236,
			70,
			236,
			71,
			103
		})]
		public ProgressBarPanel()
		{
			barColor = new java.awt.Color(45, 130, 230);
			borderColor = new java.awt.Color(20, 80, 150);
			animationStyle = 0;
			textMode = 1;
			indeterminate = false;
			unit = "";
			separator = "/";
			indeterminateText = "";
			animationPeriod = 2500;
			// Defaults are sine motion, text mode 1, "/" separator, empty unit and indeterminate
			// text and a 2500 ms cycle; InitializeLayout then builds the timer.
			InitializeLayout();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			110
		})]
		public virtual void StopAnimation()
		{
			timer.stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			162,
			110,
			142
		})]
		public virtual void StartAnimation()
		{
			// Starts only a stopped timer.
			if (!timer.isRunning())
			{
				timer.start();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			97,
			67,
			104,
			100,
			142,
			142
		})]
		public virtual void setIndeterminate(bool newValue)
		{
			indeterminate = newValue;
			// The timer follows the flag directly: false stops it even if StartAnimation started
			// it.
			if (newValue)
			{
				timer.start();
			}
			else
			{
				timer.stop();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			107,
			130,
			104,
			103,
			105
		})]
		public virtual void setValue(int value)
		{
			// No range check: a value above maximum makes paint skip the bar and text.
			currentValue = value;
			UpdateText();
			repaint();
		}

		[LineNumberTable(152)]
		public virtual int getValue()
		{
			return currentValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			102,
			66,
			104,
			103,
			105,
			132,
			110,
			110,
			172,
			105
		})]
		public virtual void SetMaximum(int i)
		{
			maximum = i;
			// Text is rebuilt first; in indeterminate mode a maximum of 0 stops the timer and any
			// other value makes sure it runs, while in determinate mode the timer is left as it
			// is.
			UpdateText();
			if (indeterminate)
			{
				if (i == 0)
				{
					timer.stop();
				}
				else if (!timer.isRunning())
				{
					timer.start();
				}
			}
			repaint();
		}

		[LineNumberTable(178)]
		public virtual int GetMaximum()
		{
			return maximum;
		}

		[LineNumberTable(new byte[]
		{
			159,
			92,
			130,
			104
		})]
		public virtual void SetTextMode(int i)
		{
			// Stores the mode without rebuilding the text; it appears at the next call that runs
			// UpdateText.
			textMode = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			90,
			130,
			104,
			105
		})]
		public virtual void SetUnit(string str)
		{
			unit = str;
			UpdateText();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			89,
			162,
			104,
			105
		})]
		public virtual void SetSeparator(string str)
		{
			separator = str;
			UpdateText();
		}

		[LineNumberTable(new byte[]
		{
			159,
			87,
			66,
			104,
			104
		})]
		public virtual void SetColors(java.awt.Color c1, java.awt.Color c2)
		{
			// No repaint; new colours show at the next paint.
			barColor = c1;
			borderColor = c2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			85,
			98,
			104,
			105,
			162,
			136,
			120,
			103,
			105,
			100,
			105,
			139,
			111,
			130,
			105,
			127,
			15,
			169,
			109,
			113,
			109,
			113,
			140,
			113,
			127,
			14,
			122,
			151
		})]
		public override void paint(java.awt.Graphics graphics)
		{
			base.paint(graphics);
			// Maximum 0 draws only the plain panel, with no bar or text.
			if (maximum == 0)
			{
				return;
			}
			java.awt.Insets insets = getInsets();
			int height = getHeight() - insets.top - insets.bottom - 1;
			int barWidth;
			int barX;
			string label;
			if (indeterminate)
			{
				barWidth = 10;
				barX = ComputeAnimationOffset();
				label = indeterminateText;
			}
			else
			{
				// A value above maximum likewise draws nothing beyond the panel.
				if (maximum < currentValue)
				{
					return;
				}
				barX = insets.left;
				// Integer scaling of the inner width, e.g. width 100, insets 2 on each side, value
				// 30 of 120: 30·95/120 = 23 pixels.
				barWidth = currentValue * (getWidth() - 1 - insets.left - insets.right) / maximum;
				label = text;
			}
			graphics.setColor(barColor);
			graphics.fillRect(barX, insets.top, barWidth, height);
			graphics.setColor(borderColor);
			graphics.drawRect(barX, insets.top, barWidth, height);
			graphics.setColor(java.awt.Color.BLACK);
			java.awt.geom.Rectangle2D stringBounds = graphics.getFontMetrics().getStringBounds(label, graphics);
			// Text is centred across the inner width, and its baseline sits half the spare height
			// above the bottom, e.g. height 20 and text height 14 give y 17.
			textX = ByteCodeHelper.d2i(getWidth() - insets.left - insets.right - 1 - stringBounds.getWidth()) / 2;
			textY = height - ByteCodeHelper.d2i(height - stringBounds.getHeight()) / 2;
			graphics.drawString(label, textX, textY);
		}

		[HideFromJava]
		protected ProgressBarPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			63,
			66,
			103,
			110
		})]
		protected override void finalize()
		{
			base.finalize();
			// Stops the timer when the panel is finalized.
			timer.stop();
		}

		[SpecialName]
		[EnclosingMethod(null, "InitializeLayout", "()V")]
		[Implements(new string[]
		{
			"java.awt.event.ActionListener"
		})]
		internal class AnimationTickListener : java.lang.Object, java.awt.@event.ActionListener, java.util.EventListener
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(92)]
			internal AnimationTickListener(ProgressBarPanel panel)
			{
				owner = panel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				119,
				130,
				140,
				110,
				147
			})]
			public virtual void actionPerformed(java.awt.@event.ActionEvent actionEvent)
			{
				// Repaints on each tick; once getRootPane returns null, as after the panel leaves
				// its window, the timer stops itself until another start call.
				owner.repaint();
				if (owner.getRootPane() == null)
				{
					owner.timer.stop();
				}
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ProgressBarPanel owner;
		}
	}
}
