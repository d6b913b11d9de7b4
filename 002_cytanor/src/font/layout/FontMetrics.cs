using System.Runtime.Serialization;
using java.lang;

namespace cytanor.font.layout
{
	/// <summary>
	/// The metrics of one font at one style and size, as the report layout measures text with
	/// them. Values are in the units of the size (font units per 1000 em scaled by az(), rounded),
	/// as PdfFontMetrics computes them. Subclasses: GlyphLayout (a TrueType font file) and the
	/// report code's own metrics (PDF standard fonts, placeholders, wrappers).
	/// </summary>
	[System.Serializable]
	public abstract class FontMetrics : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private readonly string name;

		private readonly int style;

		private int size;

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
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("name", name);
			info.AddValue("style", style);
			info.AddValue("size", size);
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
		public virtual int az()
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

		public virtual java.awt.Font GetFont()
		{
			return new java.awt.Font(name, style, size);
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
