/*
 * Declares paragraph indents and line spacing. Every setting has a FormulaField accessor beside
 * its plain value. Absolute spacing is an int and relative spacing is a double.
 */
namespace cytanor.report
{
	public interface ParagraphProperties
	{
		/// <summary>
		/// Set to the smallest int value and the smallest double value, respectively.
		/// </summary>
		public const int LINE_SPACING_RELATIVE = int.MinValue;

		public const double LINE_SPACING_ABSOLUTE = double.MinValue;

		/// <summary>
		/// Zero marks the default indent.
		/// </summary>
		public const int INDENT_DEFAULT = 0;

		int getFirstLineIndent();

		void setFirstLineIndent(int i);

		FormulaField getFirstLineIndentFormula();

		void setFirstLineIndentFormula(FormulaField ff);

		int getLeftIndent();

		void setLeftIndent(int i);

		FormulaField getLeftIndentFormula();

		void setLeftIndentFormula(FormulaField ff);

		int getRightIndent();

		void setRightIndent(int i);

		FormulaField getRightIndentFormula();

		void setRightIndentFormula(FormulaField ff);

		int getLineSpacingAbsolute();

		void setLineSpacingAbsolute(int i);

		FormulaField getLineSpacingAbsoluteFormula();

		void setLineSpacingAbsoluteFormula(FormulaField ff);

		double getLineSpacingRelative();

		void setLineSpacingRelative(double d);

		FormulaField getLineSpacingRelativeFormula();

		void setLineSpacingRelativeFormula(FormulaField ff);
	}
}
