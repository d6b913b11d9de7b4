/*
 * Border and frame settings for a report element, exposed as Java-style getters and setters. Each
 * setting has a plain value and a FormulaField counterpart with its own getter and setter: closing
 * on page break, drop shadow, back and fore colour, the style of each of the four sides, and tight
 * horizontal. Colours are plain ints, and side styles are int codes named by the constants below.
 */
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public interface BorderProperties
	{
		/// <summary>
		/// The side line style codes run from 0 (no line) to 4 (dotted), and the side getters and
		/// setters carry them as plain ints.
		/// </summary>
		public const int NO_LINE = 0;

		public const int LINE_STYLE_SINGLE = 1;

		public const int LINE_STYLE_DOUBLE = 2;

		public const int LINE_STYLE_DASHED = 3;

		public const int LINE_STYLE_DOTTED = 4;

		void setCloseBorderOnPageBreak(bool value);

		bool isCloseBorderOnPageBreak();

		void setCloseBorderOnPageBreakFormula(FormulaField formula);

		FormulaField getCloseBorderOnPageBreakFormula();

		void setDropShadow(bool value);

		bool isDropShadow();

		void setDropShadowFormula(FormulaField formula);

		FormulaField getDropShadowFormula();

		void setBackColor(int color);

		int getBackColor();

		void setBackColorFormula(FormulaField formula);

		FormulaField getBackColorFormula();

		void setForeColor(int color);

		int getForeColor();

		void setForeColorFormula(FormulaField formula);

		FormulaField getForeColorFormula();

		int getBottomLineStyle();

		void setBottomLineStyle(int style);

		FormulaField getBottomLineStyleFormula();

		void setBottomLineStyleFormula(FormulaField formula);

		int getTopLineStyle();

		void setTopLineStyle(int style);

		FormulaField getTopLineStyleFormula();

		void setTopLineStyleFormula(FormulaField formula);

		void setLeftLineStyle(int style);

		int getLeftLineStyle();

		void setLeftLineStyleFormula(FormulaField formula);

		FormulaField getLeftLineStyleFormula();

		void setRightLineStyle(int style);

		int getRightLineStyle();

		void setRightLineStyleFormula(FormulaField formula);

		FormulaField getRightLineStyleFormula();

		void setTightHorizontal(bool value);

		void setTightHorizontalFormula(FormulaField formula);

		bool isTightHorizontal();

		FormulaField getTightHorizontalFormula();

		/// <summary>
		/// Repeats the five constants with the same values in a nested class hidden from Java, so a
		/// change to one set has to be made in the other as well.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public const int NO_LINE = 0;

			public const int LINE_STYLE_SINGLE = 1;

			public const int LINE_STYLE_DOUBLE = 2;

			public const int LINE_STYLE_DASHED = 3;

			public const int LINE_STYLE_DOTTED = 4;
		}
	}
}
