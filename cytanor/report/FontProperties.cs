/*
 * Declares font settings. Size, name, style, color, underline and strikeout each pair a plain
 * value with a FormulaField accessor, while bold and italic have plain flags only. Size can also
 * be set and read in twips.
 */
namespace cytanor.report
{
	public interface FontProperties
	{
		public const string FONT_SANS_SERIF = "sansserif";

		public const string FONT_SERIF = "serif";

		public const string FONT_MONOSPACED = "monospaced";

		public const string FONT_DIALOG = "dialog";

		/// <summary>
		/// Style flags are distinct bits and can be combined: bold plus italic is 1 | 2 = 3, and
		/// all four together give 15.
		/// </summary>
		public const int FONT_STYLE_BOLD = 1;

		public const int FONT_STYLE_ITALIC = 2;

		public const int FONT_STYLE_UNDERLINE = 4;

		public const int FONT_STYLE_STRIKETHROUGH = 8;

		void setFontSize(int i);

		int getFontSize();

		void setFontSizeFormula(FormulaField ff);

		FormulaField getFontSizeFormula();

		void setFontName(string str);

		string getFontName();

		void setFontNameFormula(FormulaField ff);

		FormulaField getFontNameFormula();

		void setFontStyle(int i);

		int getFontStyle();

		void setFontStyleFormula(FormulaField ff);

		FormulaField getFontStyleFormula();

		void setItalic(bool b);

		bool isItalic();

		bool isUnderline();

		FormulaField getUnderlineFormula();

		bool isStrikeout();

		FormulaField getStrikeoutFormula();

		void setUnderline(bool b);

		void setUnderlineFormula(FormulaField ff);

		void setStrikeout(bool b);

		void setStrikeoutFormula(FormulaField ff);

		bool isBold();

		void setBold(bool b);

		void setFontColor(int i);

		void setFontColorFormula(FormulaField ff);

		int getFontColor();

		FormulaField getFontColorFormula();

		/// <summary>
		/// A twip is a twentieth of a point, so 200 twips is 10 points.
		/// </summary>
		void setFontSizeTwips(int i);

		int getFontSizeTwips();
	}
}
