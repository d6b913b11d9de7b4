namespace cytanor.font.layout
{
	/// <summary>
	/// An AWT FontMetrics answered by a report font layout, for code that measures through AWT
	/// (HTML text, Graphics2D drawing into PDF). The layout measures in twips and the AWT font is
	/// sized in pixels (twips / 15), so layout values are divided by 15.
	/// </summary>
	public class LayoutFontMetrics : java.awt.FontMetrics
	{
		private readonly FontMetrics layout;

		public LayoutFontMetrics(FontMetrics layout, java.awt.Font font) : base(font)
		{
			this.layout = layout;
		}

		private static int ToAwt(int twips)
		{
			return (twips + 7) / 15;
		}

		public override int getAscent()
		{
			return ToAwt(layout.getAscent());
		}

		public override int getDescent()
		{
			return ToAwt(layout.getDescent());
		}

		public override int getLeading()
		{
			return ToAwt(layout.getLeading());
		}

		public override int charWidth(char ch)
		{
			return ToAwt(layout.GetCharWidth(ch));
		}

		public override int charWidth(int codePoint)
		{
			return ToAwt(layout.GetCharWidth(codePoint));
		}

		public override int stringWidth(string str)
		{
			if (str == null)
			{
				throw new java.lang.NullPointerException();
			}
			return ToAwt(layout.stringWidth(str));
		}

		public override int charsWidth(char[] data, int off, int len)
		{
			return stringWidth(new string(data, off, len));
		}
	}
}
