using System.Runtime.Serialization;
using java.lang;

namespace cytanor.font.layout
{
	/// <summary>
	/// The metrics of one font at one style and size, as the report layout measures text with
	/// them. Values are in the units of the size (font units per 1000 em scaled by GetSize(), rounded),
	/// as PdfFontMetrics computes them. Subclasses: GlyphLayout (a TrueType font file) and the
	/// report code's own metrics (PDF standard fonts, placeholders, wrappers).
	/// </summary>
	[System.Serializable]
	public abstract class FontMetrics : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private readonly string name;

		private readonly int style;

		private int size;

		/// <summary>A leading set with SetLeading(), or -1 for the leading the font gives.</summary>
		private int leading = -1;

		protected FontMetrics(string name, int style, int size)
		{
			this.name = name;
			this.style = style;
			this.size = size;
		}

		protected FontMetrics(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("name");
			style = info.GetInt32("style");
			size = info.GetInt32("size");
			leading = info.GetInt32("leading");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("name", name);
			info.AddValue("style", style);
			info.AddValue("size", size);
			info.AddValue("leading", leading);
		}

		public virtual string getName()
		{
			return name;
		}

		/// <summary>The style bits: 1 bold, 2 italic.</summary>
		public virtual int getStyle()
		{
			return style;
		}

		public virtual int GetStyle()
		{
			return style;
		}

		/// <summary>The font size.</summary>
		public virtual int GetSize()
		{
			return size;
		}

		public virtual void SetSize(int size)
		{
			this.size = size;
		}

		public abstract int getAscent();

		public abstract int getDescent();

		public abstract int getLeading();

		/// <summary>Sets the leading these metrics report from now on (for fonts that give none).</summary>
		public virtual void SetLeading(int leading)
		{
			this.leading = leading;
		}

		/// <summary>The leading set with SetLeading(), else the measured one.</summary>
		protected int LeadingOr(int measured)
		{
			return leading >= 0 ? leading : measured;
		}

		/// <summary>The advance of one code point.</summary>
		public virtual int GetCharWidth(int ch)
		{
			return 0;
		}

		/// <summary>The advance of a text: the sum of its code points' advances.</summary>
		public virtual int stringWidth(string text)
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
				width += GetCharWidth(ch);
			}
			return width;
		}

		public virtual int GetStringWidth(string text)
		{
			return stringWidth(text);
		}

		/// <summary>The AWT font of the same name and style, sized as FontMapper.CreateFont sizes it (twips / 15).</summary>
		public virtual java.awt.Font GetFont()
		{
			return new java.awt.Font(name, style & 3, 1).deriveFont(size / 15f);
		}

		/// <summary>
		/// The room a right-aligned or justified line keeps free at its right end: the overhang of
		/// an italic font's slanted glyphs past their advance (a fifth of the ascent), none for an
		/// upright font.
		/// </summary>
		public virtual int GetItalicOverhang()
		{
			return (getStyle() & java.awt.Font.ITALIC) != 0 ? getAscent() / 5 : 0;
		}

		/// <summary>The size in points (the layout size is in twips).</summary>
		public virtual int GetPointSize()
		{
			return GetSize() / 20;
		}

		/// <summary>Whether these are the metrics for that name, style and size.</summary>
		public virtual bool Matches(string name, int style, int size)
		{
			return this.size == size && this.style == style && java.lang.String.instancehelper_equals(this.name, name);
		}

		/// <summary>Whether the font is a symbol font (its characters are not text letters).</summary>
		public virtual bool IsSymbolFont()
		{
			string lower = name == null ? "" : name.ToLowerInvariant();
			return lower == "symbol" || lower == "zapfdingbats" || lower.StartsWith("wingdings", System.StringComparison.Ordinal)
				|| lower == "webdings";
		}

		/// <summary>
		/// The metrics that actually measure: wrappers (per-session flyweights, styled layouts)
		/// give the metrics they wrap, plain metrics give themselves.
		/// </summary>
		public virtual FontMetrics GetTarget()
		{
			return this;
		}

		/// <summary>The index of the first character of the text the font cannot show, or -1.</summary>
		public virtual int GetTextIndex(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (!canDisplay(text[i]))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>The glyph index of a character; metrics without a glyph table use the code itself.</summary>
		public virtual int GetIndexFor(int ch)
		{
			return ch;
		}

		/// <summary>The style flags of the font: 1 bold, 2 italic.</summary>
		public virtual int GetFlags()
		{
			return style;
		}

		public virtual bool canDisplay(char ch)
		{
			return true;
		}

		/// <summary>Whether the metrics can be used now (a font still loading is not ready).</summary>
		public virtual bool IsReady()
		{
			return true;
		}

		public override string toString()
		{
			return new StringBuilder().append(name).append(',').append(style).append(',').append(size).toString();
		}
	}
}
