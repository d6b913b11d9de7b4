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
		public virtual TrueTypeFont aH()
		{
			return font;
		}

		/// <summary>The same font at another size.</summary>
		public virtual GlyphLayout m(int size)
		{
			return new GlyphLayout(font, getName(), getStyle(), size);
		}

		private int Scale(int fontUnits)
		{
			return (fontUnits * az() + 500) / 1000;
		}

		public override int GetCharWidth(int ch)
		{
			return Scale(font.GetCharWidth(ch, getStyle(), az()));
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
			return Scale(font.GetLineGap());
		}

		public override bool canDisplay(char ch)
		{
			return font.HasGlyph(ch);
		}
	}
}
