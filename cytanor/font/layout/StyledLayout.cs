using System.Runtime.Serialization;

namespace cytanor.font.layout
{
	/// <summary>
	/// The metrics of a PDF standard font (Times, Helvetica, Courier, Symbol and their styles):
	/// FontCache.GetStyledLayout wraps the layout of the font on this machine that stands for it,
	/// measures with that, and gives the PDF writer the font descriptor values (IFont2, in
	/// thousandths of an em). The subclasses fix the face and its descriptor flags.
	/// </summary>
	[System.Serializable]
	public abstract class StyledLayout : FontMetrics, IFont, IFont2
	{
		/// <summary>PDF font descriptor flags.</summary>
		protected const int FixedPitch = 1, Serif = 2, Symbolic = 4, Italic = 64, Nonsymbolic = 32;

		private readonly FontMetrics baseLayout;

		protected StyledLayout(FontMetrics baseLayout) : base(baseLayout.getName(), baseLayout.getStyle(), baseLayout.GetSize())
		{
			this.baseLayout = baseLayout;
		}

		protected StyledLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>The character set the layout was made for (LayoutCache keys styled layouts by it).</summary>
		internal virtual long Decoration()
		{
			return 0L;
		}

		/// <summary>The descriptor flags of the face.</summary>
		protected abstract int FaceFlags();

		public override FontMetrics GetTarget()
		{
			return baseLayout.GetTarget();
		}

		public override int GetCharWidth(int ch)
		{
			return baseLayout.GetCharWidth(ch);
		}

		public override int stringWidth(string text)
		{
			return baseLayout.stringWidth(text);
		}

		public override int getAscent()
		{
			return baseLayout.getAscent();
		}

		public override int getDescent()
		{
			return baseLayout.getDescent();
		}

		public override int getLeading()
		{
			return LeadingOr(baseLayout.getLeading());
		}

		public override bool canDisplay(char ch)
		{
			return baseLayout.canDisplay(ch);
		}

		public override java.awt.Font GetFont()
		{
			return baseLayout.GetFont();
		}

		/// <summary>A layout value in thousandths of an em.</summary>
		protected int PerMille(int value)
		{
			int size = GetSize();
			return size <= 0 ? 0 : (int)((value * 1000L + size / 2) / size);
		}

		int IFont2.getAscent()
		{
			return PerMille(getAscent());
		}

		int IFont2.getDescent()
		{
			return -PerMille(getDescent());
		}

		/// <summary>The cap height (the descriptor reads it from here).</summary>
		int IFont2.GetMaxWidth()
		{
			return PerMille(getAscent());
		}

		int IFont2.GetStyleFlags()
		{
			return FaceFlags() | ((getStyle() & 2) != 0 ? Italic : 0);
		}

		int IFont2.GetMinX()
		{
			return 0;
		}

		int IFont2.GetMinY()
		{
			return -PerMille(getDescent());
		}

		int IFont2.GetMaxX()
		{
			return PerMille(GetCharWidth('W'));
		}

		int IFont2.GetMaxY()
		{
			return PerMille(getAscent());
		}

		/// <summary>The stem width (the descriptor reads it from here): heavier for bold faces.</summary>
		int IFont2.GetUnitsPerEm()
		{
			return (getStyle() & 1) != 0 ? 140 : 80;
		}
	}

	/// <summary>Helvetica (the sans-serif standard font), regular.</summary>
	[System.Serializable]
	public class PlainBaseLayout : StyledLayout
	{
		public PlainBaseLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected PlainBaseLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override int FaceFlags() => Nonsymbolic;
	}

	/// <summary>Helvetica-Bold.</summary>
	[System.Serializable]
	public class BoldBaseLayout : PlainBaseLayout
	{
		public BoldBaseLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected BoldBaseLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Helvetica-Oblique.</summary>
	[System.Serializable]
	public class ItalicBaseLayout : PlainBaseLayout
	{
		public ItalicBaseLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected ItalicBaseLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Helvetica-BoldOblique.</summary>
	[System.Serializable]
	public class BoldItalicBaseLayout : PlainBaseLayout
	{
		public BoldItalicBaseLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected BoldItalicBaseLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Times-Roman (the serif standard font, and the default for other names).</summary>
	[System.Serializable]
	public class PlainSynthLayout : StyledLayout
	{
		public PlainSynthLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected PlainSynthLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override int FaceFlags() => Serif | Nonsymbolic;
	}

	/// <summary>Times-Bold.</summary>
	[System.Serializable]
	public class BoldSynthLayout : PlainSynthLayout
	{
		public BoldSynthLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected BoldSynthLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Times-Italic.</summary>
	[System.Serializable]
	public class ItalicSynthLayout : PlainSynthLayout
	{
		public ItalicSynthLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected ItalicSynthLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>Times-BoldItalic.</summary>
	[System.Serializable]
	public class BoldItalicSynthLayout : PlainSynthLayout
	{
		public BoldItalicSynthLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected BoldItalicSynthLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// Courier (the monospaced standard font), one layout for every style: each character
	/// advances 600 thousandths of an em.
	/// </summary>
	[System.Serializable]
	public class SecondaryLayout : StyledLayout
	{
		public SecondaryLayout(FontMetrics baseLayout) : base(baseLayout) { }

		protected SecondaryLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override int FaceFlags() => FixedPitch | Nonsymbolic;

		public override int GetCharWidth(int ch)
		{
			return ch == 10 || ch == 13 ? 0 : (GetSize() * 600 + 500) / 1000;
		}

		public override int stringWidth(string text)
		{
			int width = 0;
			for (int i = 0; i < text.Length; i++)
			{
				width += GetCharWidth(text[i]);
			}
			return width;
		}
	}

	/// <summary>
	/// Symbol (the PDF standard symbol font), laid out with its own one-byte encoding.
	/// </summary>
	[System.Serializable]
	public class DecoratedLayout : StyledLayout
	{
		private readonly long decoration;

		public DecoratedLayout(FontMetrics baseLayout, long decoration) : base(baseLayout)
		{
			this.decoration = decoration;
		}

		protected DecoratedLayout(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override int FaceFlags() => Symbolic;

		/// <summary>
		/// Encodes text for a one-byte symbol font. Characters of the Private Use block F000-F0FF
		/// (where Windows puts symbol font glyphs) give their low byte. With winAnsi the other
		/// characters go through Windows-1252, without it (SymbolEncoding) those below 256 give
		/// their own code; anything else becomes '?'.
		/// </summary>
		public static byte[] EncodeSymbolText(string text, bool winAnsi)
		{
			byte[] bytes = new byte[text.Length];
			System.Text.Encoding cp1252 = null;
			for (int i = 0; i < text.Length; i++)
			{
				int ch = text[i];
				if (ch >= 0xF000 && ch <= 0xF0FF)
				{
					bytes[i] = (byte)(ch & 0xFF);
				}
				else if (!winAnsi && ch < 256)
				{
					bytes[i] = (byte)ch;
				}
				else if (winAnsi)
				{
					if (cp1252 == null)
					{
						System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
						cp1252 = System.Text.Encoding.GetEncoding(1252, System.Text.EncoderFallback.ReplacementFallback, System.Text.DecoderFallback.ReplacementFallback);
					}
					bytes[i] = cp1252.GetBytes(text.Substring(i, 1))[0];
				}
				else
				{
					bytes[i] = (byte)'?';
				}
			}
			return bytes;
		}

		internal override long Decoration()
		{
			return decoration;
		}
	}
}
