/*
 * Measures and draws a run of text for a ContentView, caching its ascent, descent, height, total
 * width and per-character x offsets. sync reads the font metrics and remeasures the width.
 * getCharOffsets fills the offsets lazily from the cumulative string bounds of the view's segment.
 * modelToView and viewToModel use those offsets to convert between document positions and x
 * coordinates, following the view's native direction and the reversed flag. reset and sync clear
 * the offsets flag, so the next query measures again.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.font;
using javax.swing;
using javax.swing.text;
using cytanor.html.utils;
using j = java.lang;
namespace cytanor.html.views
{
    public class ContentPainter : j.Object
    {
		private  ContentView view;
		
		/// <summary>
		/// This flag is set before measuring, so a failed or empty measurement is not retried until
		/// reset or sync clears it.
		/// </summary>
		private  bool charOffsetsSet;

		/// <summary>
		/// Entry i holds the width of the first i characters, so there are count + 1 entries; when
		/// reversed is set they are stored back to front.
		/// </summary>
		private  float[] charOffsets;

		private  float width;

		private  int ascend;

		private  int descend;

		private  bool reversed;

		private  int height;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static  Font FALLBACK_FONT;

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			233,
			51,
			236,
			78,
			104
		})]
		public ContentPainter(ContentView view)
		{
			// A negative width means the width has not been measured yet, and getSpan measures it
			// on demand.
			this.width = -1f;
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			104
		})]
		public virtual void setView(ContentView view)
		{
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			159,
			49,
			98,
			104,
			108
		})]
		public virtual void reset()
		{
			this.charOffsetsSet = false;
			this.width = -1f;
		}

		[LineNumberTable(new byte[]
		{
			159,
			76,
			98,
			104,
			109,
			109,
			109,
			109,
			104
		})]
		public virtual void sync()
		{
			FontMetrics fontMetrics = this.getFontMetrics();
			this.ascend = fontMetrics.getAscent();
			this.descend = fontMetrics.getDescent();
			this.height = fontMetrics.getHeight();
			// calculateWidth also overwrites height with the ceiling of the string-bounds height,
			// so the metrics height set just above does not survive.
			this.width = this.calculateWidth();
			this.charOffsetsSet = false;
		}

		[LineNumberTable(100)]
		public virtual int getAscent()
		{
			return this.ascend;
		}

		[LineNumberTable(new byte[]
		{
			159,
			127,
			98,
			105,
			105,
			146,
			167,
			110,
			141
		})]
		public virtual float getSpan()
		{
			float result;
			// Once offsets are set, the largest offset is the span, and it takes precedence over the
			// cached width. For reversed runs this is the first entry rather than the last.
			if (this.charOffsetsSet)
			{
				if (this.charOffsets != null)
				{
					result = this.reversed ? this.charOffsets[0] : this.charOffsets[this.charOffsets.Length - 1];
				}
				else
				{
					result = 0f;
				}
			}
			else
			{
				if (this.width < 0f)
				{
					this.width = this.calculateWidth();
				}
				result = this.width;
			}
			return result;
		}

		[LineNumberTable(117)]
		public virtual int getHeight() {
            return this.height;
        }

		[LineNumberTable(new byte[]
		{
			159,
			68,
			66,
			108,
			136,
			109,
			105,
			146,
			255,
			14,
			69,
			227,
			60,
			99,
			168,
			3,
			99,
			168
		})]
		public virtual float[] getCharOffsets()
		{
			if (!this.charOffsetsSet)
			{
				this.charOffsetsSet = true;
				try
				{
					Segment segment = this.view.getSegment();
					// An empty segment returns a single zero offset without storing it, so later
					// calls return whatever charOffsets already held.
					if (segment.count == 0)
					{
						var result = new float[]
						{
							0f
						};
						return result;
					}
					this.calculateCharOffsets(segment);
				}
				catch (BadLocationException e)
				{
					Logger.error(e);
				}
				catch (j.StringIndexOutOfBoundsException e2)
				{
					Logger.error(e2);
				}
			}
			return this.charOffsets;
		}

		[Throws(new string[]
		{
			"javax.swing.text.BadLocationException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			130,
			104,
			104,
			109,
			104,
			127,
			12,
			148,
			105,
			136,
			131,
			127,
			4,
			104
		})]
		public virtual Shape modelToView(int pos, Position.Bias bias, Shape a)
		{
			float[] offsets = this.getCharOffsets();
			var rect = a.getBounds();
			// Positions are relative to the view's start offset, which is read through a BoxView
			// cast.
			int startOffset = ((BoxView)this.view).getStartOffset();
			if (offsets == null || offsets.Length == 0)
			{
				// With no offsets, the caret goes to the right edge when the bias points against
				// the native direction, for example Backward in left-to-right text; a zero width
				// is raised to 1 so the rectangle is not empty.
				if (!this.view.isNativeLTR() && bias == Position.Bias.Forward || this.view.isNativeLTR() && bias == Position.Bias.Backward)
				{
					rect.x += rect.width;
				}
				if (rect.width == 0)
				{
					rect.width = 1;
				}
				return rect;
			}
			// Example: start offset 10, pos 12, offsets {0,7,14,20} gives x + 14; a pos past the
			// end is clamped to the last offset. The result is a zero-width caret.
			rect.x = (int)(rect.x + offsets[j.Math.min(pos - startOffset, offsets.Length - 1)]);
			rect.width = 0;
			return rect;
		}

		[LineNumberTable(new byte[]
		{
			159,
			91,
			98,
			104,
			108,
			159,
			10,
			116,
			159,
			10,
			104,
			109,
			104,
			163,
			99,
			102,
			102,
			113,
			123,
			101,
			102,
			105,
			112,
			123,
			106,
			135,
			106,
			165,
			101,
			134,
			123,
			101,
			102,
			105,
			112,
			123,
			106,
			135,
			106,
			165,
			101,
			134,
			102,
			135
		})]
		public virtual int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			var rect = a.getBounds();
			// Points left or right of the run snap to its start or end offset, swapped for
			// right-to-left views.
			if (x < (float)rect.x)
			{
				return this.view.isNativeLTR() ? ((BoxView)this.view).getStartOffset() : ((BoxView)this.view).getEndOffset();
			}
			if (x > (float)(rect.x + this.getSpan()))
			{
				return this.view.isNativeLTR() ? ((BoxView)this.view).getEndOffset() : ((BoxView)this.view).getStartOffset();
			}
			var offsets = this.getCharOffsets();
			int startOffset = ((BoxView)this.view).getStartOffset();
			if (offsets == null || offsets.Length == 0)
			{
				return startOffset;
			}
			int index = 1;
			float prevOffset = offsets[0];
			float offset = offsets[0];
			if (this.view.isNativeLTR())
			{
				// Left-to-right example: rect.x 0, offsets {0,7,14}, x 10. The first pass reaches
				// offset 14 ≥ 10, and the midpoint 7 + 3.5 = 10.5 ≥ 10, so the result is start + 1
				// with Forward bias.
				while ((float)((float)rect.x + offset) <= x && index < offsets.Length)
				{
					prevOffset = offset;
					offset = offsets[index];
					float charWidth = (float)(offset - prevOffset);
					if ((float)((float)rect.x + offset) >= x)
					{
						if ((float)((float)rect.x + prevOffset + charWidth / 2f) >= x)
						{
							biasReturn[0] = Position.Bias.Forward;
							return index + startOffset - 1;
						}
						biasReturn[0] = Position.Bias.Backward;
						return index + startOffset;
					}
					else
					{
						index++;
					}
				}
			}
			else
			{
				// This mirrors the left-to-right scan with the comparisons flipped, because
				// reversed offsets decrease from left to right.
				while ((float)((float)rect.x + offset) >= x && index < offsets.Length)
				{
					prevOffset = offset;
					offset = offsets[index];
					float charWidth = (float)(offset - prevOffset);
					if ((float)((float)rect.x + offset) < x)
					{
						if ((float)((float)rect.x + prevOffset + charWidth / 2f) < x)
						{
							biasReturn[0] = Position.Bias.Forward;
							return index + startOffset - 1;
						}
						biasReturn[0] = Position.Bias.Backward;
						return index + startOffset;
					}
					else
					{
						index++;
					}
				}
			}
			// The scan ran past the last offset, so the position after the last character is
			// returned.
			if (index == offsets.Length)
			{
				return index + startOffset - 1;
			}
			return startOffset;
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			162,
			152,
			104,
			171,
			109,
			114,
			191,
			14,
			3,
			163
		})]
		public virtual void paint(Graphics g, Shape a, int start, int length, int baseline)
		{
			try
			{
				// start and length index into the segment text, and the baseline is measured down
				// from the top of the rectangle.
				Rectangle rectangle = (!(a is Rectangle)) ? a.getBounds() : ((Rectangle)a);
				int x = rectangle.x;
				int y = rectangle.y + baseline;
				Segment segment = this.view.getSegment();
				g.setFont(this.view.getFont());
				g.drawString(segment.toString().Substring(start, length), x, y);
			}
			catch (BadLocationException)
			{
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			55,
			130,
			104
		})]
		public virtual ContentPainter copy(ContentView target)
		{
			// The copy starts with no cached metrics or offsets, and the reversed flag is not
			// carried over.
			return new ContentPainter(target);
		}

		[LineNumberTable(new byte[]
		{
			159,
			53,
			130,
			104
		})]
		public virtual void setReversed()
		{
			this.reversed = true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			109,
			191,
			28,
			119,
			126,
			99,
			105,
			136
		})]
		protected internal virtual float calculateWidth()
		{
			float result;
			try
			{
				Segment segment = this.view.getSegment();
				// The Java getStringBounds overload takes a begin index and a limit index, so the
				// limit is offset + count.
				Rectangle2D stringBounds = this.view.getFont().getStringBounds(segment.array, segment.offset, segment.offset + segment.count, this.view.getRenderContext().getFontRenderContext());
				this.height = (int)j.Math.ceil(stringBounds.getHeight());
				result = (float)stringBounds.getWidth();
			}
			catch (Exception e)
			{
				if (Logger.doesLog(1)) {
                    Logger.error(e);
                }
				// If measuring fails, the width falls back to 1 so the run keeps a nonzero span.
				result = 1f;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			130,
			141,
			114,
			121,
			178,
			125,
			153
		})]
		protected internal virtual FontMetrics getFontMetrics()
		{
			Font font = this.view.getFont();
			JEditorPane textContainer = this.view.getRenderContext().getTextContainer();
			FontMetrics fontMetrics = (textContainer != null) ? textContainer.getFontMetrics(font) : Toolkit.getDefaultToolkit().getFontMetrics(font);
			// A zero metrics height for a font with a positive size means the font gave no usable
			// metrics, so the metrics are taken again from the fallback font at the same size and
			// style.
			if (fontMetrics.getHeight() == 0 && font.getSize() > 0)
			{
				font = ContentPainter.FALLBACK_FONT.deriveFont(font.getSize2D()).deriveFont(font.getStyle());
				fontMetrics = ((textContainer != null) ? textContainer.getFontMetrics(font) : Toolkit.getDefaultToolkit().getFontMetrics(font));
			}
			return fontMetrics;
		}

		[LineNumberTable(new byte[]
		{
			159,
			63,
			130,
			232,
			71,
			137,
			105,
			104,
			44,
			167,
			132,
			104
		})]
		public virtual void setCharOffsets(float[] charOffsets)
		{
			this.charOffsetsSet = true;
			if (this.reversed)
			{
				// Example: {0,5,12} becomes {12,5,0}, so the first entry is the largest, which is
				// the entry getSpan reads for reversed runs.
				var reversed = new float[charOffsets.Length];
				for (int i = 0; i < charOffsets.Length; i++)
				{
					reversed[charOffsets.Length - i - 1] = charOffsets[i];
				}
				charOffsets = reversed;
			}
			this.charOffsets = charOffsets;
		}

		[LineNumberTable(new byte[]
		{
			159,
			73,
			130,
			111,
			105,
			109,
			114,
			108,
			63,
			11,
			231,
			69,
			106
		})]
		protected internal virtual void calculateCharOffsets(Segment text)
		{
			var offsets = new float[text.count + 1];
			offsets[0] = 0f;
			Font font = this.view.getFont();
			FontRenderContext fontRenderContext = this.view.getRenderContext().getFontRenderContext();
			for (int i = 1; i <= text.count; i++)
			{
				// Each entry measures the prefix from the segment start and is truncated to the
				// integer width of its bounding rectangle.
				offsets[i] = (float)font.getStringBounds(text.array, text.offset, text.offset + i, fontRenderContext).getBounds().width;
			}
			this.setCharOffsets(offsets);
		}

		[LineNumberTable(109)]
		public virtual int getDescent() {
            return this.descend;
        }

		[LineNumberTable(341)]
		public virtual bool isCharOffsetsSet()
		{
			return this.charOffsetsSet;
		}

		[LineNumberTable(366)]
		public virtual bool isReversed()
		{
			return this.reversed;
		}
		

		[LineNumberTable(38)]
		static ContentPainter() {
            // The fallback font is used only by getFontMetrics, when the view's font reports zero
            // height.
            ContentPainter.FALLBACK_FONT = new Font("Sans Serif", Font.PLAIN, 12);
		}
	}
}
