using System.Runtime.Serialization;
using cytanor.font.truetype;

namespace cytanor.font.layout
{
	/// <summary>
	/// Metrics read from a TrueType/OpenType font file (through TrueTypeFont): the advances of its
	/// glyphs, with fallback fonts for characters the font lacks, scaled to the size.
	/// </summary>
	[System.Serializable]
	public class GlyphLayout : FontMetrics, IFont
	{
		[System.NonSerialized]
		private readonly TrueTypeFont font;

		public GlyphLayout(TrueTypeFont font, string name, int style, int size) : base(name, style, size)
		{
			this.font = font;
		}

		protected GlyphLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>The font the metrics come from.</summary>
		public virtual TrueTypeFont GetTrueTypeFont()
		{
			return font;
		}

		/// <summary>The same font at another size.</summary>
		public virtual GlyphLayout AtSize(int size)
		{
			return new GlyphLayout(font, getName(), getStyle(), size);
		}

		private int Scale(int fontUnits)
		{
			return (fontUnits * GetSize() + 500) / 1000;
		}

		public override int GetCharWidth(int ch)
		{
			return Scale(font.GetCharWidth(ch, getStyle(), GetSize()));
		}

		public override int getAscent()
		{
			return Scale(font.getAscent());
		}

		public override int getDescent()
		{
			return Scale(font.getDescent());
		}

		public override int getLeading()
		{
			return LeadingOr(Scale(font.GetLineGap()));
		}

		/// <summary>Whether the font file may be embedded (subset) into the output.</summary>
		public virtual bool isEmbedded()
		{
			return font.isEmbedded();
		}

		/// <summary>
		/// The style bits (1 bold, 2 italic) the font face itself provides: a bold or italic
		/// face needs no synthetic emboldening or slanting for them.
		/// </summary>
		public virtual int GetFaceStyle()
		{
			return font.GetFontData().getStyle() & getStyle() & 3;
		}

		/// <summary>
		/// Measures a text through the font, so every glyph it uses is mapped (and kept in an
		/// embedded subset) even where the caller throws the width away, as vertical text does.
		/// With wordSpacing the spaces are left out of the width: the line's word spacing sets it.
		/// </summary>
		public virtual int MeasureText(string text, bool wordSpacing)
		{
			int width = 0;
			for (int i = 0; i < text.Length; i++)
			{
				int ch = text[i];
				if (char.IsHighSurrogate(text[i]) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					ch = char.ConvertToUtf32(text[i], text[i + 1]);
					i++;
				}
				int advance = GetCharWidth(ch);
				if (!(wordSpacing && ch == ' '))
				{
					width += advance;
				}
			}
			return width;
		}

		/// <summary>A font with no glyph for the letter 'a' is a symbol font.</summary>
		public override bool IsSymbolFont()
		{
			return !font.HasGlyph('a');
		}

		public override bool canDisplay(char ch)
		{
			return font.HasGlyph(ch);
		}
	}
}
