/*
 * Wraps the font returned by GetTarget of another FontMetrics and reports widths according to a
 * mode number given at construction. In modes 1 and 2 every character counts as the inner font's
 * ascent plus descent, so a string's width is its length times that. In other modes widths are
 * summed character by character from the inner font. Ascent, descent and leading come from the
 * inner font in every mode.
 */
using System;
using System.Runtime.Serialization;
using cytanor.font.layout;

namespace cytanor.report.layout
{
	[Serializable]
	public class FontModeWrapper : FontMetrics
	{
		protected FontModeWrapper(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual FontMetrics GetInnerFont()
		{
			return this.innerFont;
		}

		/// <summary>
		/// The wrapped font is the one returned by GetTarget on the original, not the original itself.
		/// </summary>
		public FontModeWrapper(FontMetrics orig, int style) : base(orig.getName(), orig.getStyle(), orig.GetSize())
		{
			this.innerFont = orig.GetTarget();
			// Whether the inner font is a GlyphLayout is decided once here, so the width methods
			// can make their extra calls only for that type.
			bool isGlyph = this.innerFont is GlyphLayout;
			if (isGlyph)
			{
				this.isGlyphLayout = true;
			}
			this.mode = style;
		}

		public override int stringWidth(string text)
		{
			bool flag = this.mode == 2 || this.mode == 1;
			int result;
			if (flag)
			{
				// Example: ascent 10, descent 3 and a text of 4 characters give 4 × 13 = 52.
				result = java.lang.String.instancehelper_length(text) * (this.innerFont.getAscent() + this.innerFont.getDescent());
			}
			else
			{
				int num = 0;
				int num2 = 0;
				while (true)
				{
					bool flag2 = num2 >= java.lang.String.instancehelper_length(text);
					if (flag2)
					{
						break;
					}
					int ch = java.lang.String.instancehelper_charAt(text, num2);
					num += this.innerFont.GetCharWidth(ch);
					num2++;
				}
				result = num;
			}
			return result;
		}

		public override int GetCharWidth(int i)
		{
			bool flag = this.mode == 2 || this.mode == 1;
			int result;
			if (flag)
			{
				bool flag2 = this.isGlyphLayout;
				if (flag2)
				{
					this.innerFont.GetCharWidth(i);
				}
				result = this.innerFont.getAscent() + this.innerFont.getDescent();
			}
			else
			{
				result = this.innerFont.GetCharWidth(i);
			}
			return result;
		}

		public override int getAscent()
		{
			return this.innerFont.getAscent();
		}

		public override int getDescent()
		{
			return this.innerFont.getDescent();
		}

		public override int getLeading()
		{
			return this.innerFont.getLeading();
		}

		public override int GetStringWidth(string str)
		{
			bool flag = this.isGlyphLayout;
			if (flag)
			{
				int word_spacing = 0;
				((GlyphLayout)this.innerFont).MeasureText(str, word_spacing != 0);
			}
			return this.stringWidth(str);
		}

		private FontMetrics innerFont;

		private bool isGlyphLayout;

		private int mode;
	}
}
