/*
 * Declares line geometry and appearance: start point x/y, end point x2/y2, width and height, plus
 * color, line width, style, an end Section and an extend-to-bottom flag. Only suppression offers a
 * FormulaField.
 */
namespace cytanor.report
{
	public interface LineProperties
	{
		void setForeColor(int i);

		int getForeColor();

		void setSuppress(bool b);

		bool isSuppress();

		void setSuppressFormula(FormulaField ff);

		FormulaField getSuppressFormula();

		Section getEndSection();

		void setEndSection(Section s);

		void setExtendToBottomOfSectionWhenPrinting(bool b);

		bool isExtendToBottomOfSectionWhenPrinting();

		void setLineWidth(int i);

		int getLineWidth();

		void setLineStyle(int i);

		int getLineStyle();

		void setX2(int i);

		int getX2();

		void setY2(int i);

		int getY2();

		void setX(int i);

		int getX();

		void setY(int i);

		int getY();

		void setWidth(int i);

		int getWidth();

		void setHeight(int i);

		int getHeight();
	}
}
