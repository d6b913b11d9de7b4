/*
 * Declares box styling settings. The border-close, drop-shadow and back-color settings each pair a
 * plain value with a FormulaField getter and setter, while the corner ellipse width and height are
 * plain integers only.
 */
namespace cytanor.report
{
	public interface BoxProperties
	{
		void setCloseBorderOnPageBreak(bool b);

		bool isCloseBorderOnPageBreak();

		void setCloseBorderOnPageBreakFormula(FormulaField ff);

		FormulaField getCloseBorderOnPageBreakFormula();

		void setDropShadow(bool b);

		bool isDropShadow();

		void setDropShadowFormula(FormulaField ff);

		FormulaField getDropShadowFormula();

		void setBackColor(int i);

		int getBackColor();

		void setBackColorFormula(FormulaField ff);

		FormulaField getBackColorFormula();

		int getCornerEllipseHeight();

		void setCornerEllipseHeight(int i);

		int getCornerEllipseWidth();

		void setCornerEllipseWidth(int i);
	}
}
