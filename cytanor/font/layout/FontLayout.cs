using java.lang;

namespace cytanor.font.layout
{
	/// <summary>
	/// A font as a text run draws it: the metrics, the colour (RGB) and the style bits
	/// (1 bold, 2 italic, 4 underline, 8 strike-through, as FontFormulas.GetFontStyleFlags gives
	/// them). Runs with equal metrics, colour and bits are one font for the writers' style tables.
	/// </summary>
	[System.Serializable]
	public class FontLayout : java.lang.Object, java.io.Serializable.__Interface
	{
		private readonly FontMetrics metrics;

		private readonly int color;

		private readonly int style;

		public FontLayout(FontMetrics metrics, int color, int style)
		{
			this.metrics = metrics;
			this.color = color;
			this.style = style;
		}

		public virtual FontMetrics GetMetrics()
		{
			return metrics;
		}

		public virtual int getColor()
		{
			return color;
		}

		/// <summary>The style bits: 1 bold, 2 italic, 4 underline, 8 strike-through.</summary>
		public virtual int GetStyle()
		{
			return style;
		}

		public virtual bool isBold()
		{
			return (style & 1) != 0;
		}

		public virtual bool isItalic()
		{
			return (style & 2) != 0;
		}

		public virtual bool isUnderline()
		{
			return (style & 4) != 0;
		}

		public virtual bool IsStrikethrough()
		{
			return (style & 8) != 0;
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (!(obj is FontLayout))
			{
				return false;
			}
			FontLayout other = (FontLayout)obj;
			return color == other.color && style == other.style && (metrics == null ? other.metrics == null : metrics.equals(other.metrics));
		}

		public override int hashCode()
		{
			return ((metrics == null ? 0 : metrics.hashCode()) * 31 + color) * 31 + style;
		}

		public override string toString()
		{
			return new StringBuilder().append(metrics).append(",color=").append(color).append(",style=").append(style).toString();
		}
	}
}
