/*
 * Paints a view's text one character at a time, with each glyph turned according to a fixed
 * orientation code, and sizes the run to match. For codes 2 and below, calculateCharOffsets keeps
 * the base class's per-character offsets in charWidth and publishes equal steps of ascent plus
 * descent instead; calculateWidth sizes codes 1 and 2 from that same step. paint draws code 4 as
 * one upright string and sends all other codes through drawTabbedText. drawTabbedText reads glyph
 * widths from charWidth when it is set and from the font metrics otherwise.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;
using java.lang;
using javax.swing.text;

namespace cytanor.html.views
{
	public class RotationPainter : ContentPainter
	{
		/// <summary>
		/// Angle in radians, set in the static constructor; its sign picks the direction of the
		/// quarter turn.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static double NINETY_DEGREES;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static double ONE_EIGHTY_DEGREES;

		public const int GLYPH_RIGHT = 1;

		public const int GLYPH_LEFT = 2;

		public const int GLYPH_DOWN = 3;

		public const int GLYPH_UP = 4;

		/// <summary>
		/// Codes 1 and 2 turn glyphs a quarter turn, code 3 a half turn, and any other value draws
		/// them upright.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int glyphOrientation;

		private ContentView view;

		/// <summary>
		/// Cumulative unrotated offsets with one more entry than characters, so entry k+1 minus
		/// entry k is the natural width of character k; null until calculateCharOffsets runs with a
		/// code of 2 or less.
		/// </summary>
		private float[] charWidth;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		/// <summary>
		/// Ignores the character: a sideways glyph advances by the line height, e.g. ascent 12 plus
		/// descent 3 gives 15.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		private int getRotationCharWidth(char c)
		{
			return getAscent() + getDescent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			159, 111, 98, 99, 104, 171, 121, 108, 100, 105,
			106, 126, 99, 146, 111, 159, 0, 113, 127, 3,
			110, 134, 114, 127, 1, 110, 131, 113, 120, 102,
			131, 134, 110, 104, 228, 34, 236, 96
		})]
		private int drawTabbedText(Segment s, int x, int y, Graphics gr, int startOffset, int length)
		{
			// Running pen x, returned as the x just past the last glyph.
			int num = x;
			char[] array = s.array;
			int num2 = s.offset + startOffset;
			// The end is clamped to the segment's count, so an oversized length stops at the end
			// of the text.
			int num3 = s.offset + Math.min(startOffset + length, s.count);
			for (int i = num2; i < num3; i++)
			{
				int num4 = 0;
				if (this.charWidth != null)
				{
					// Equals i minus s.offset, the character's index within the segment.
					int num5 = i - num2 + startOffset;
					num4 = Math.round(this.charWidth[num5 + 1] - this.charWidth[num5]);
				}
				else
				{
					num4 = base.getFontMetrics().charWidth(array[i]);
				}
				// A fresh Graphics copy for each glyph keeps every rotation off gr; every branch
				// disposes it.
				Graphics2D graphics = (Graphics2D)gr.create();
				switch (this.glyphOrientation)
				{
					case 1:
						graphics.rotate(NINETY_DEGREES, (double)x, (double)y);
						// After turning about the pen point, this shift centres the glyph across
						// the line height and pulls it back by the descent.
						graphics.translate(-(num4 + base.getAscent() - base.getDescent()) / 2, -base.getDescent());
						num += this.getRotationCharWidth(array[i]);
						graphics.drawChars(array, i, 1, x, y);
						graphics.dispose();
						break;
					case 2:
						graphics.rotate(-NINETY_DEGREES, (double)x, (double)y);
						graphics.translate((base.getAscent() - base.getDescent() - num4) / 2, base.getAscent());
						num += this.getRotationCharWidth(array[i]);
						graphics.drawChars(array, i, 1, x, y);
						graphics.dispose();
						break;
					default:
						num += num4;
						graphics.drawChars(array, i, 1, x, y);
						graphics.dispose();
						break;
					case 3:
						// A half turn about the pen point puts the glyph left of x and below the
						// baseline; this shift moves it back over x to x plus its width.
						graphics.rotate(ONE_EIGHTY_DEGREES, (double)x, (double)y);
						graphics.translate(-num4, base.getAscent() - base.getDescent());
						num += num4;
						graphics.drawChars(array, i, 1, x, y);
						graphics.dispose();
						break;
				}
				// The next glyph turns about the new pen point.
				x = num;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 130, 106, 104, 104
		})]
		public RotationPainter(int glyphOrientation, ContentView view) : base(view)
		{
			this.glyphOrientation = glyphOrientation;
			this.view = view;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 104, 104
		})]
		public override void setView(ContentView view)
		{
			base.setView(view);
			// Keeps the local view, which paint and calculateWidth read, in step with the base.
			this.view = view;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 184, 158, 159, 0, 98
		})]
		protected internal override float calculateWidth()
		{
			try
			{
				switch (this.glyphOrientation)
				{
					case 1:
					case 2:
						// E.g. 4 characters at a line height of 15 give 60.
						return (float)(this.getRotationCharWidth(' ') * this.view.getSegment().count);
				}
				return base.calculateWidth();
			}
			catch (BadLocationException)
			{
				// A segment that cannot be read gives a width of 1 rather than 0.
				return 1f;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 66, 152, 104, 171, 109, 106, 145, 223,
			14, 3, 163
		})]
		public override void paint(Graphics g, Shape a, int start, int length, int baseline)
		{
			// A segment that cannot be read paints nothing.
			try
			{
				Rectangle bounds = (!(a is Rectangle)) ? a.getBounds() : ((Rectangle)a);
				int x = bounds.x;
				int num = bounds.y + baseline;
				Segment segment = this.view.getSegment();
				if (this.glyphOrientation == 4)
				{
					// Start and length index the segment's text; no per-glyph loop runs here.
					g.drawString(segment.toString().Substring(start, length), x, num);
				}
				else
				{
					this.drawTabbedText(segment, x, num, g, start, length);
				}
			}
			catch (BadLocationException)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 104, 109, 109, 111, 105, 108, 63,
			4, 167, 138
		})]
		protected internal override void calculateCharOffsets(Segment text)
		{
			base.calculateCharOffsets(text);
			// Codes 3 and 4 keep the base offsets and leave charWidth untouched.
			if (this.glyphOrientation <= 2)
			{
				this.charWidth = this.getCharOffsets();
				float[] array = new float[text.count + 1];
				array[0] = 0f;
				for (int i = 1; i <= text.count; i++)
				{
					// Entry i is i times the line height, e.g. 0, 15, 30 for two characters.
					array[i] = array[i - 1] + (float)this.getRotationCharWidth(text.array[text.offset + i - 1]);
				}
				this.setCharOffsets(array);
			}
		}

		[LineNumberTable(189)]
		public virtual int getGlyphOrientation()
		{
			return this.glyphOrientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(199)]
		public override ContentPainter copy(ContentView target)
		{
			// The copy binds to the target view, and its charWidth starts out null.
			return new RotationPainter(this.glyphOrientation, target);
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 71, 117
		})]
		static RotationPainter()
		{
			NINETY_DEGREES = Math.toRadians(90.0);
			ONE_EIGHTY_DEGREES = Math.toRadians(180.0);
		}
	}
}
